/*
 * Password argument for "sysdba-password", marked Obsolete in favour of DbSystemUserPasswordArg.
 * It returns the password escaped by ConnectionStringEscaper, and its help adds an Oracle-only
 * provider note.
 */
using System;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete("Use DbSystemUserPasswordArg")]
    public class OracleSysDbaPasswordArg : PasswordArgument
    {
        /// <summary>
        /// Represents the password value
        /// </summary>
        public override string Password
        {
            get
            {
                // Value still returns the PasswordArgument mask. PasswordArgument.IsValid calls
                // the virtual Password, so validation runs on this escaped string, not on the raw
                // input.
                return ConnectionStringEscaper.Escape(base.Password);
            }
        }

        [Obsolete("Use DbSystemUserPasswordArg")]
        public static readonly ArgId ID = ArgId.Create("sysdba-password");

        /// <summary>
        /// Defines the description of the <see cref="OracleSysDbaPasswordArg"/>
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Password of oracle's system administrator user (SYSDBA)";
            }
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            // This follows the base password help.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
