using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	/// <summary>
	/// Name of the source; null or empty is rejected, whitespace passes.
	/// </summary>
	internal class SourceNameArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("source-name");

		protected override Boolean IsValueValid(String value)
		{
			return !String.IsNullOrEmpty(value);
		}

		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);
			// The help ties the requirement to the Service or Enterprise scope, naming the scope
			// option by its id.
			argdoc.Notes.Add(new TextUnit("Only required when "),
				 new ArgUnit("{0}={1}", SourceScopeArg.ID.AsString, ConfigurationScope.Service),
				 new TextUnit(" or "),
				 new ArgUnit("{0}={1}", SourceScopeArg.ID.AsString, ConfigurationScope.Enterprise));
		}
	}
}
