/*
 * Defines the repository-catalog option. It rejects null, empty and whitespace-only values, so a
 * blank catalog name never passes.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class RepositoryCatalogArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("repository-catalog");

		protected override Boolean IsValueValid(String value)
		{
			return !String.IsNullOrWhiteSpace(value);
		}
	}
}
