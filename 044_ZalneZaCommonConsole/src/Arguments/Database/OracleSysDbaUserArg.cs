/*
 * Declares the "sysdba-user" argument, marked Obsolete in favour of DbSystemUserNameArg. It
 * rejects blank values and its help adds an Oracle-only provider note.
 */
using System;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete("Use DbSystemUserNameArg")]
    public class OracleSysDbaUserArg : Argument
    {
        /// <summary>
        /// Defines the description of the <see cref="OracleSysDbaUserArg"/>
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Name of the oracle system administrator (SYSDBA)";
            }
        }

        [Obsolete("Use DbSystemUserNameArg")]
        public static readonly ArgId ID = ArgId.Create("sysdba-user");

        protected override bool IsValueValid(string value)
        {
            // Null, an empty string and whitespace-only input such as "   " are all invalid. Any
            // other text is accepted.
            return !string.IsNullOrWhiteSpace(value);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            // This is appended after the base help notes.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
