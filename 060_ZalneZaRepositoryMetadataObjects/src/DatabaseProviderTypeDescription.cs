using System.Collections.Generic;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines the database provider types that can be used for KPI datasources.
    /// </summary>
    public sealed class DatabaseProviderTypeDescription
    {
        #region Constructors

        /// <summary>
        /// Private, so the static fields below are the only instances and can be compared by
        /// reference.
        /// </summary>
        private DatabaseProviderTypeDescription( string name, string caption, string description, string testQuery )
        {
            Name = name;
            Caption = caption;
            Description = description;
            // TestQuery is a statement in the provider's own dialect, which is why each provider
            // carries a different one.
            TestQuery = testQuery;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the reference name per ILMS.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the caption being used in UI scenarios.
        /// </summary>
        public string Caption
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the description - longer version as the caption.
        /// </summary>
        public string Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the test query - used to check in the configurator if the connection string is valid.
        /// </summary>
        public string TestQuery
        {
            get;
            private set;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets a description as string.
        /// </summary>
        public override string ToString()
        {
            // Only Name appears here; caption and description are left out of the text.
            return string.Format( "DatabaseProviderType: {0}", Name );
        }

        #endregion

        #region Public Database Provider List

        /// <summary>
        /// Represents SQL Server database connection
        /// </summary>
        public static readonly DatabaseProviderTypeDescription SqlServer
            = new DatabaseProviderTypeDescription( "SQLServer", "SQL Server", "Microsoft SQL Server", "SELECT 1" );

        /// <summary>
        /// Represents Oracle database connection
        /// </summary>
        public static readonly DatabaseProviderTypeDescription Oracle
            = new DatabaseProviderTypeDescription( "Oracle", "Oracle", "Oracle Database Server", "SELECT 1 FROM DUAL" );

        /// <summary>
        /// Represents DB2 database connection
        /// </summary>
        public static readonly DatabaseProviderTypeDescription Db2
            = new DatabaseProviderTypeDescription( "DB2", "IBM DB2", "IBM DB2 Universal Database", "SELECT 1 FROM SYSIBM.SYSDUMMY1" );

        /// <summary>
        /// Represents Progress OpenEdge database connection
        /// </summary>
        public static readonly DatabaseProviderTypeDescription OpenEdge
            = new DatabaseProviderTypeDescription( "OpenEdge", "Progress OpenEdge", "Progress OpenEdge Advanced Business Language", "DISPLAY '1'." );

        /// <summary>
        /// Gets a list of all allowed Database Providers.
        /// </summary>
        public static readonly IEnumerable<DatabaseProviderTypeDescription> All
            = new DatabaseProviderTypeDescription[] { SqlServer, Oracle, Db2, OpenEdge };

        #endregion
    }
}
