/*
 * Defines the "tablespace-user" argument, which takes the tablespace user name and whose help is
 * marked as applying to the Oracle provider only.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class TablespaceUserArg : Argument {
		public static readonly ArgId ID = ArgId.Create("tablespace-user");

		public override string HelpDescription => "Name of tablespace user";

		/// <summary>
		/// Null, empty and whitespace-only names are rejected.
		/// </summary>
		protected override bool IsValueValid(string value) => !string.IsNullOrWhiteSpace(value);

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
