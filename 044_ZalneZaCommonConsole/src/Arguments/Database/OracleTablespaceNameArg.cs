/*
 * Defines the obsolete tablespace-name argument. It accepts any value that is not null, empty or
 * whitespace, and its help appends the Oracle-only provider note after the base help content.
 */
using System;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete]
    public class OracleTablespaceNameArg : Argument
    {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("tablespace-name");

        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
