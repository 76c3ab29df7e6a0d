/*
 * Declares an obsolete argument naming the database associated with the connection; a value is
 * valid only if it has a non-whitespace character, and help marks it as MsSql only.
 */
using System;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;


namespace ZalneZa.Common.Console.Arguments.Database {
    /// <summary>
    /// Database name.
    /// </summary>
    [Obsolete]
    public class DbInitCatalogArg : Argument {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("init-catalog");

        public DbInitCatalogArg() {}

        public DbInitCatalogArg(RawArgument rawArg) : base(rawArg) {}

        public override string HelpDescription {
            get { return "Name of the database associated with the connection"; }
        }

        /// <summary>
        /// Null, empty and all-whitespace values such as "   " are rejected.
        /// </summary>
        protected override bool IsValueValid(string value) {
            return !string.IsNullOrWhiteSpace(value);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc) {
            base.DoBuildHelp(argdoc);
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql);
        }
    }
}
