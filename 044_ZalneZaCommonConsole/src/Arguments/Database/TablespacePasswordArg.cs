/*
 * Defines the "tablespace-password" argument, a password argument for the tablespace user whose
 * help is marked as applying to the Oracle provider only.
 */
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class TablespacePasswordArg : PasswordArgument {
		public static readonly ArgId ID = ArgId.Create("tablespace-password");

		/// <summary>
		/// The inherited password goes through ConnectionStringEscaper.Escape on every read of this
		/// property.
		/// </summary>
		public override string Password => ConnectionStringEscaper.Escape(base.Password);

		public override string HelpDescription => "Password of tablespace user";

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
