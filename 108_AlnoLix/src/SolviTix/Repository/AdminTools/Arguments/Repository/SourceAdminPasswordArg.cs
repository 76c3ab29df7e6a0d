/*
 * Password argument for the source administrator. It is matched by the long name
 * sourceadminpassword, and its help text adds a note on when it is required.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using AlnoLix.Tools.Configuration;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	/// <summary>
	/// The repository administrator's password
	/// </summary>
	class SourceAdminPasswordArg : PasswordArgument
	{
		/// <summary>
		/// Exposes the first entry of the long-name list, so callers can print the name without an
		/// instance.
		/// </summary>
		public static string LongName { get{ return longNames[0];} }

		protected override IEnumerable<string> LongNames
		{
			get { return longNames; }
		}

		public new static readonly ArgId ID = ArgId.Create("source-admin-password");

		private static readonly string[] longNames = new[]{"sourceadminpassword"};

		public override void WriteHelp(HelpContext ctx)
		{
			base.WriteHelp(ctx);
			// The base help is written first; this paragraph is appended after it.
			using (ctx.Text.AppendPara())
			{
				ctx.Text.AppendLine("Only required when creating new {0} source", ConfigurationScope.Service);
			}
		}
	}
}
