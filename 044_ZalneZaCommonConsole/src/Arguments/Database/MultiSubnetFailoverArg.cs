/*
 * Declares the boolean "multi-subnet-failover" argument, marked Obsolete in favour of
 * DbClusterSupportArg. It has its own help description, and its help adds an MsSql-only provider
 * note.
 */
using System;

using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// The Obsolete message appears in compiler warnings wherever this class or its ID is used.
    /// </summary>
    [Obsolete("Use DbClusterSupportArg")]
    public class MultiSubnetFailoverArg : BooleanArgument
    {
        [Obsolete("Use DbClusterSupportArg")]
        public static readonly ArgId ID = ArgId.Create("multi-subnet-failover");

        public override string HelpDescription
        {
            get
            { 
                return "Provides faster detection of and connection to the (currently) active server when connecting to an AlwaysOn availability group";
            }
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            // This comes after the base boolean values note.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql);
        }
    }
}
