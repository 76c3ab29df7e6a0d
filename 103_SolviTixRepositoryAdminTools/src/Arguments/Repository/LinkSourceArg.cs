/*
 * Defines the link-source option. The value must name a directory that already exists when the
 * option is validated.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class LinkSourceArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("link-source");

		public override string HelpDescription { get { return "Source folder of the link."; } }

		protected override Boolean IsValueValid(String value)
		{
			return ArgumentValueValidator.IsDirExist(value);
		}
	}
}
