/*
 * Declares an obsolete yes/no argument, replaced by DbCollationArg, whose help adds a note that
 * only the MsSql provider uses it.
 */
using System;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;


namespace ZalneZa.Common.Console.Arguments.Database {

    [Obsolete("Replaced by DbCollationArg")]
    public class CaseSensitiveDatabaseArg : BooleanArgument {
        [Obsolete("Replaced by DbCollationArg")]
        public static readonly ArgId ID = ArgId.Create("case-sensitive-database");

        protected override void DoBuildHelp(IArgumentDocument argdoc) {
            base.DoBuildHelp(argdoc);
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql);
        }
    }
}
