/*
 * Command-line argument for a content connection name; it accepts only values that contain a
 * non-whitespace character.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.ContentConnection;

namespace SolviTix.Repository.AdminTools.Arguments.ContentConnection
{
	/// <summary>
	/// Defines content connection name
	/// </summary>
	class ContentConnectionNameArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("content-connection-name");

		protected override IEnumerable<string> LongNames
		{
			get { return LongNamesList; }
		}

		/// <summary>
		/// The long name is compared to command-line names ignoring case, so
		/// "contentconnectionname" also matches.
		/// </summary>
		private static readonly string[] LongNamesList = new[]{"ContentConnectionName"};

		protected override bool IsValueValid(string v)
		{
			return !string.IsNullOrWhiteSpace(v);
		}
	}
}
