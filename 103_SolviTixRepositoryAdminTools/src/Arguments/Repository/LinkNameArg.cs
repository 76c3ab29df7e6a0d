/*
 * Defines the link-name option for the name of a dependency link. Any non-empty string is
 * accepted, with no further format check.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class LinkNameArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("link-name");

		public override string HelpDescription { get { return "Name of the dependency link"; } }
		protected override Boolean IsValueValid(String value)
		{
			return !String.IsNullOrEmpty(value);
		}
	}
}
