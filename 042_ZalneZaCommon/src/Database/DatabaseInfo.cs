using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Retrieves and stores several housekeeping information from the database
    /// </summary>
    public sealed class DatabaseInfo
    {
        private const string TableName = "SYSTEM_INFO";

        private const string NameColumn = "NAME";

        private const string ValueColumn = "VALUE";

        // Housekeeping variables names in the "SYSTEM_INFO" table
        private const string OwnerInfo = "OWNER";

        private const string SchemaVersionInfo = "SCHEMA VERSION";

        /// <summary>
        /// Retrieves and stores several housekeeping information from the database
        /// </summary>
        /// <param name="databaseAccess">Database access factory</param>
        /// <param name="connectionString">Connection string to be used to access the database</param>
        public DatabaseInfo(IDatabaseAccessFactory databaseAccess, String connectionString)
        {
            // Reads every row of the table; the constructor throws if the query fails, so a
            // DatabaseInfo only exists after a successful read.
            var cmd = databaseAccess.CreateSelectCommand(TableName);
            var values = cmd.Execute(connectionString, TableMapping);
            Init(values);
        }

        /// <summary>
        /// Retrieves and stores several housekeeping information from the database
        /// </summary>
        /// <param name="databaseAccess">Database access factory</param>
        /// <param name="connector">Database connection</param>
        public DatabaseInfo(IDatabaseAccessFactory databaseAccess, DatabaseConnector connector)
        {
            var cmd = databaseAccess.CreateSelectCommand(TableName);
            var values = cmd.Execute(connector, TableMapping);
            Init(values);
        }

        /// <summary>
        /// Name of the database owner
        /// </summary>
        public String Owner { get; private set; }

        /// <summary>
        /// Version of the database schema
        /// </summary>
        public Version SchemaVersion { get; private set; }

        /// <summary>
        /// Initializes values from the list retrieved from the database
        /// </summary>
        /// <param name="values">List of records retrieved from the database</param>
        private void Init(IEnumerable<Tuple<String, String>> values)
        {
            foreach (var record in values)
            {
                // Names arrive upper-cased by TableMapping, so these comparisons use upper-case
                // constants; a repeated name keeps the last value read.
                if (record.Item1 == OwnerInfo)
                {
                    Owner = record.Item2;
                }
                if (record.Item1 == SchemaVersionInfo)
                {
                    // Version.Parse throws on a malformed value such as "1" or an empty string,
                    // which aborts construction.
                    SchemaVersion = Version.Parse(record.Item2);
                }
            }

            if (SchemaVersion == null)
            {
                SchemaVersion = new Version(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Maps a row from the "SYSTEM_INFO" table from the database to a Tuple[string, string]
        /// </summary>
        /// <param name="rawData">Row to be mapped</param>
        /// <returns>Tuple of strings representing the values inside the row. 
        /// The first element represens the variable name, and the second the variable value</returns>
        private Tuple<String, String> TableMapping(IDataRecord rawData)
        {
            // The variable name is not case sensitive within the application scope
            String variableName = Convert.ToString(rawData[NameColumn]).ToUpperInvariant();
            // Keeping the variable value case sensitive, since there are some values that require this (ie: Owner)
            String variableValue = Convert.ToString(rawData[ValueColumn]);

            return new Tuple<string, string>(variableName, variableValue);
        }
    }
}
