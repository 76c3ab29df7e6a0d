using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents the argument that defines the collation of database
    /// </summary>
    public sealed class DbCollationArg : EnumArgument<SqlServerCollation>
    {
        /// <summary>
        /// Represents default database collation
        /// </summary>
        public const SqlServerCollation Default = SqlServerCollation.ServerDefault;

        public static readonly ArgId ID = ArgId.Create("db-collation");

        /// <summary>
        /// Single selection: only one collation may be chosen.
        /// </summary>
        public DbCollationArg() : base(SelectionType.Single)
        {
        }

        /// <summary>
        /// Defines the default value of the <see cref="DbCollationArg"/>
        /// </summary>
        /// <returns><see cref="SqlServerCollation.ServerDefault"/></returns>
        protected override string DefaultValue
        {
            get
            {
                return SqlServerCollation.ServerDefault.ToString();
            }
        }

        protected override void  DoBuildHelp(IArgumentDocument argdoc)
        {
 	        base.DoBuildHelp(argdoc);
            // The help marks collation as SQL Server only.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql);
        }
    }
}
