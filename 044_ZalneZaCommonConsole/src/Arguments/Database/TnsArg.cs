/*
 * Defines the "tns" argument, which takes a non-blank local Oracle Net name and whose help says it
 * replaces the SID and database server arguments.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;
using ZalneZa.Common.Console.Help.TextUnits;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class TnsArg : Argument {
		public static readonly ArgId ID = ArgId.Create("tns");
		
		public override string HelpDescription => $"Local Oracle Net name";

		protected override bool IsValueValid(string value) => !string.IsNullOrWhiteSpace(value);

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			// The two replaced arguments are referenced by their IDs through ArgUnit instead of
			// literal text. The Oracle-only note is added after this one.
			argdoc.Notes.Add(new TextUnit[] {
				new TextUnit("replaces "),
				new ArgUnit(SidArg.ID, false),
				new TextUnit(" and "),
				new ArgUnit(DbServerArg.ID, false) });

			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
