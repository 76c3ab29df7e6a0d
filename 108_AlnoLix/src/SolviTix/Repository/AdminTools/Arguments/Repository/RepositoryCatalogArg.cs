/*
 * Command-line argument for the repository catalog, matched by the long name repositorycatalog
 * ignoring case.
 */
using ZalneZa.Common.CommandLine;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	class RepositoryCatalogArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("repository-catalog");

		private static readonly string[] longNames = new[]{"repositorycatalog"};

		#region Overrides of Argument

		protected override IEnumerable<string> LongNames
		{
			get { return longNames; }
		}

		/// <summary>
		/// An empty or whitespace value is rejected and falls back to the null default.
		/// </summary>
		protected override bool IsValueValid(string value)
		{
			return !string.IsNullOrWhiteSpace(value);
		}

		#endregion
	}
}
