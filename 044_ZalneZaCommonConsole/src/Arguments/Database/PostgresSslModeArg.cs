/*
 * Enum argument "db-ssl-mode" over the console's PostgreSqlSslMode. It allows one value, defaults
 * to Disable, and its help adds a Postgres-only provider note.
 */
using System;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    public sealed class PostgresSslModeArg : EnumArgument<PostgreSqlSslMode>
    {
        /// <summary>
        /// SelectionType.Single is passed to EnumArgument, which handles parsing of the chosen
        /// value.
        /// </summary>
        public PostgresSslModeArg()
            : base(SelectionType.Single)
        {
        }

        public static readonly ArgId ID = ArgId.Create("db-ssl-mode");

        protected override string DefaultValue
        {
            get
            {
                // With no value given, the default is the name of Disable.
                return PostgreSqlSslMode.Disable.ToString();
            }
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Postgres);
        }
    }
}
