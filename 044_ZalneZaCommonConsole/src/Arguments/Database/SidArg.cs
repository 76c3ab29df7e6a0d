/*
 * Defines the "sid" argument, which takes an Oracle system ID and whose help marks it as applying
 * to the Oracle provider only.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
	public class SidArg : Argument {
		public static readonly ArgId ID = ArgId.Create("sid");

		public override string HelpDescription => "Oracle System ID. Used to uniquely identify a particular database on a system";

		/// <summary>
		/// Null, empty and whitespace-only values are rejected.
		/// </summary>
		protected override bool IsValueValid(string value) => !string.IsNullOrWhiteSpace(value);

		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
