/*
 * Command-line argument for the target tenant name, matched by the long name tenant-name ignoring
 * case.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
	/// <summary>
	/// Name (URL) of the target tenant.
	/// </summary>
	class TenantNameArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("TenantName");

		private static readonly string[] LongNamesList = new[]{"tenant-name"};

		#region Overrides of Argument

		protected override IEnumerable<string> LongNames
		{
			get { return LongNamesList; }
		}

		/// <summary>
		/// A blank or whitespace-only value fails here, so the base RawArg setter replaces it with
		/// the default, which is null.
		/// </summary>
		protected override bool IsValueValid(string value)
		{
			return !string.IsNullOrWhiteSpace(value);
		}

		#endregion
	}
}
