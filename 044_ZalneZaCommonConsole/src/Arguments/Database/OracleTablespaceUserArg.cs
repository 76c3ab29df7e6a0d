/*
 * Defines the obsolete tablespace-user argument, which names the tablespace user. Its help text
 * says so and ends with the Oracle-only provider note.
 */
using System;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete]
    public class OracleTablespaceUserArg : Argument
    {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("tablespace-user");

        public override string HelpDescription
        {
            get
            {
                return "Name of tablespace user";
            }
        }

        /// <summary>
        /// Null, empty and whitespace-only input is rejected; any other text is accepted unchanged.
        /// </summary>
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
