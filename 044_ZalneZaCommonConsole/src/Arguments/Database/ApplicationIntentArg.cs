/*
 * Declares an obsolete single-choice argument, superseded by DbClusterSupportArg, whose value is
 * an ApplicationIntent member; it never reports its value as the default, and its help notes that
 * only the MsSql provider uses it.
 */
using System;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;


namespace ZalneZa.Common.Console.Arguments.Database {
    [Obsolete("Use DbClusterSupportArg")]
    public class ApplicationIntentArg : EnumArgument<ApplicationIntent> {
        [Obsolete("Use DbClusterSupportArg")]
        public static readonly ArgId ID = ArgId.Create("application-intent");

        public ApplicationIntentArg()
            : base(SelectionType.Single) {}

        /// <summary>
        /// Always false, so the value is not treated as the default regardless of what was given.
        /// </summary>
        protected override bool IsDefaultValue {
            get { return false; }
        }

        public override string HelpDescription {
            get {
                return
                    "Declares the application workload type when connecting to a database " +
                    "in an SQL Server Availability Group";
            }
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc) {
            base.DoBuildHelp(argdoc);
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql);
        }
    }
}
