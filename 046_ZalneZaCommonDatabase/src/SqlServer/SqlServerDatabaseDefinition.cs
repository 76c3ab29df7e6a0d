using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.SqlServer
{
    /// <summary>
    /// Holds definition of SQL Server database
    /// </summary>
    public class SqlServerDatabaseDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlServerDatabaseDefinition" /> class.
        /// </summary>
        /// <param name="database">Database name</param>
        public SqlServerDatabaseDefinition(string database)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace(nameof(database), database);

            Database = database;
            // A new database defaults to CreateNew, which throws if the database already exists.
            CreationMode = DatabaseCreationMode.CreateNew;
            Collation = SqlServerDatabaseCollation.ServerDefault;
        }

        /// <summary>
        /// Database name
        /// </summary>
        public string Database
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets database instance collation
        /// </summary>
        public SqlServerDatabaseCollation Collation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets database creation type
        /// </summary>
        public DatabaseCreationMode CreationMode
        {
            get;
            set;
        }
    }
}
