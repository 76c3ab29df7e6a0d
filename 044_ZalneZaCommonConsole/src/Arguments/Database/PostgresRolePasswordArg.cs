/*
 * Declares the obsolete "db-role-password" password argument. Its help appends a Postgres-only
 * provider note after the PasswordArgument help.
 */
using System;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    [Obsolete]
    public sealed class PostgresRolePasswordArg : PasswordArgument
    {
        [Obsolete]
        public static readonly ArgId ID = ArgId.Create("db-role-password");

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            // This runs after base.DoBuildHelp.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Postgres);
        }
    }
}
