/*
 * Declares the boolean "db-cluster-support" argument. Its help keeps the boolean values note from
 * BooleanArgument and then adds a note that limits it to the MsSql provider.
 */
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    internal class DbClusterSupportArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create("db-cluster-support");

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            // This runs after base.DoBuildHelp, so the MsSql provider note follows the boolean
            // available-values note.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql);
        }
    }
}
