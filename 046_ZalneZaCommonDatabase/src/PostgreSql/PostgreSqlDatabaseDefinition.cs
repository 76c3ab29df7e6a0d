/*
 * Describes a PostgreSQL database, requiring a non-blank name and defaulting to create-new mode
 * with UTF8 encoding.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.PostgreSql
{
    public class PostgreSqlDatabaseDefinition
    {
        public PostgreSqlDatabaseDefinition(string database)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("database", database);

            Database = database;
            CreationMode = DatabaseCreationMode.CreateNew;
            Encoding = "UTF8";
            // In PostgreSQL, -1 as a connection limit means no limit.
            ConnectionLimit = -1;
        }

        public string Database { get; private set; }

        public string Encoding { get; set; }

        public int ConnectionLimit { get; set; }

        public DatabaseCreationMode CreationMode { get; set; }
    }
}
