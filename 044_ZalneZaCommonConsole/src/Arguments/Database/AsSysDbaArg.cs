/*
 * Declares a boolean switch with ID "as-sys-dba", accepted under the long names "sysdba" and
 * "sys-dba", whose help is marked as applying to the Oracle provider only.
 */
using System.Collections.Generic;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database {
	public class AsSysDbaArg : BooleanArgument {
		public static readonly ArgId ID = ArgId.Create("as-sys-dba");

		public static readonly string[] LongNamesList = new string[] {
			"sysdba",
			"sys-dba"
		};

		protected override IEnumerable<string> LongNames => LongNamesList;

		/// <summary>
		/// The base help is built first, then the provider note is appended.
		/// </summary>
		protected override void DoBuildHelp(IArgumentDocument argdoc) {
			base.DoBuildHelp(argdoc);
			KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
		}
	}
}
