/*
 * Defines the "sysdba-password" argument, a password argument whose help is marked as applying to
 * the Oracle provider only.
 */
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class SysDbaPasswordArg : PasswordArgument {
		public static readonly ArgId ID = ArgId.Create("sysdba-password");

		/// <summary>
		/// Each read passes the inherited password through ConnectionStringEscaper.Escape, so
		/// callers get the escaped form instead of the raw input.
		/// </summary>
		public override string Password => ConnectionStringEscaper.Escape(base.Password);

		public override string HelpDescription => "Password of oracle's system administrator user (SYSDBA)";

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
