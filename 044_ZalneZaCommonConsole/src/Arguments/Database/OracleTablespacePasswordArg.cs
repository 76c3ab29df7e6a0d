/*
 * Defines the obsolete tablespace-password argument as a password argument. Its Password getter
 * returns the base password run through ConnectionStringEscaper.Escape, so every reader gets the
 * escaped form. Its help describes the tablespace user's password and adds the Oracle-only note.
 */
using System;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete]
    public class OracleTablespacePasswordArg : PasswordArgument
    {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("tablespace-password");

        public override string Password
        {
            get
            {
                // Escaping is applied on each read, and the base value itself stays as entered.
                return ConnectionStringEscaper.Escape(base.Password);
            }
        }

        public override string HelpDescription
        {
            get
            {
                return "Password of tablespace user";
            }
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
