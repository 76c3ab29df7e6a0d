/*
 * Defines the "sysdba-user" argument, which takes a non-blank SYSDBA user name.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;
using ZalneZa.Common.Console.Help.TextUnits;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class SysDbaUserArg : Argument {
		public static readonly ArgId ID = ArgId.Create("sysdba-user");

		public override string HelpDescription => "Name of the oracle system administrator (SYSDBA).";

		protected override bool IsValueValid(string value) => !string.IsNullOrWhiteSpace(value);

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			// This builds the provider note from text units instead of calling KnownNotes: a
			// quote, the highlighted Oracle provider name, then "' provider only".
			argdoc.Notes.Add(new TextUnit[] {
				new TextUnit("'"),
				new HighlightUnit(DbProviderArg.ProviderType.Oracle.Name),
				new TextUnit("' provider only") });
		}
	}
}
