/*
 * Defines the "tablespace-name" argument, which accepts any non-blank value, sets no
 * HelpDescription of its own, and whose help is marked as applying to the Oracle provider only.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class TablespaceNameArg : Argument {
		public static readonly ArgId ID = ArgId.Create("tablespace-name");

		protected override bool IsValueValid(string value) => !string.IsNullOrWhiteSpace(value);

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
