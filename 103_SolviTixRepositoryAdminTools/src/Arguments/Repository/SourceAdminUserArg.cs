/*
 * Defines the source-admin-user option. Values must pass the shared user-name check, and the help
 * gains one extra note.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class SourceAdminUserArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("source-admin-user");

		protected override Boolean IsValueValid(String value)
		{
			return ArgumentValueValidator.IsUserNameValid(value);
		}

		/// <summary>
		/// The base help is built first, so the added note follows the standard entries.
		/// </summary>
		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);
			// The help limits the requirement to creating a Service scope source.
			argdoc.Notes.Add(new TextUnit("Only required when creating new {0} source", ConfigurationScope.Service));
		}
	}
}
