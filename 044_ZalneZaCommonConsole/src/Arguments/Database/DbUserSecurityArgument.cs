using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    /// <summary>
    /// Represents database user security argument
    /// </summary>
    public abstract class DbUserSecurityArgument : EnumArgument<DbSecurity>
    {
        /// <summary>
        /// Single selection: one security mode per user.
        /// </summary>
        protected DbUserSecurityArgument() : base(SelectionType.Single)
        {
        }

        /// <summary>
        /// Defines the default value of the <see cref="DbUserSecurityArgument"/>
        /// </summary>
        /// <returns><see cref="DbSecurity.None"/></returns>
        protected override string DefaultValue
        {
            get
            {
                return DbSecurity.None.ToString();
            }
        }

        /// <summary>
        /// Represents the actual description
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "integrated security";
            }
        }

        /// <summary>
        ///  Builds the help line
        /// </summary>
        /// <param name="argdoc">Represents the help line</param>
        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            // With Sspi the name and password arguments are ignored; with None both must be given.
            argdoc.Notes.Add(
                new TextUnit("if '"),
                new HighlightUnit(DbSecurity.Sspi.ToString()),
                new TextUnit("' then name and password are ignored"));

            argdoc.Notes.Add(
                new TextUnit("if '"),
                new HighlightUnit(DbSecurity.None.ToString()),
                new TextUnit("' then name and password must be specified"));

            // Applies to SQL Server and PostgreSQL only.
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.MsSql, DbProviderArg.ProviderType.Postgres);
        }
    }
}
