/*
 * Defines the source-description option. Any non-empty text is accepted, and the help is left to
 * the base class unchanged.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class SourceDescriptionArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("source-description");

		protected override Boolean IsValueValid(String value)
		{
			return !String.IsNullOrEmpty(value);
		}
	}
}
