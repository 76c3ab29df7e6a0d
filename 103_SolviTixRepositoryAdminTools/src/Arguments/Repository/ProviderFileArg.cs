/*
 * Defines the provider-file option, which points at the provider binary. Validation checks only
 * that the file exists, not what it contains.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class ProviderFileArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("provider-file");

		public override string HelpDescription { get { return "Provides location of the provider binary file"; } }

		protected override Boolean IsValueValid(String v)
		{
			return ArgumentValueValidator.IsFileExist(v);
		}
	}
}
