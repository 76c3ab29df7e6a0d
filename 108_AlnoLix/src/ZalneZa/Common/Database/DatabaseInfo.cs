namespace ZalneZa.Common.Database
{
    using System;
    using System.Data;

    /// <summary>
    /// Class that represents BI tables in Dorveren BI database.
    /// </summary>
    public sealed class DatabaseInfo
    {
        /// <summary>
        /// Holds the name for the table with system information
        /// </summary>
        private const string TableName = "SYSTEM_INFO";

        /// <summary>
        /// Holds the name for the name column
        /// </summary>
        private const string NameColumn = "NAME";

        /// <summary>
        /// Holds the name for the value column
        /// </summary>
        private const string ValueColumn = "VALUE";

        /// <summary>
        /// Holds the value for the owner name
        /// </summary>
        private const string OwnerInfo = "OWNER";

        /// <summary>
        /// Holds the value for the database schema version
        /// </summary>
        private const string SchemaVersionInfo = "SCHEMA VERSION";

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseInfo"/> class.
        /// </summary>
        /// <param name="databaseAccess">The underlying database access system.</param>
        /// <param name="connectionString">The string for connection to Database</param>
        public DatabaseInfo(IDatabaseAccessFactory databaseAccess, string connectionString)
        {
            // Both constructors read the whole table and fill the properties before returning.
            SelectCommand command = databaseAccess.CreateSelectCommand(TableName);

            // The command result is expected to be a collection of name/value pairs like: Tuple("OWNER", "<owner name>")
            var allResults = command.Execute(connectionString, TableMapping);

            Init(allResults);
        }

        public DatabaseInfo(IDatabaseAccessFactory databaseAccess, DatabaseConnector connector)
        {
            SelectCommand command = databaseAccess.CreateSelectCommand(TableName);

            var allResults = command.Execute(connector, TableMapping);

            Init(allResults);
        }

        /// <summary>
        /// Gets or sets the name of the owner.
        /// </summary>
        public string Owner { get; private set; }

        /// <summary>
        /// Gets or sets the version of schema.
        /// </summary>
        public Version SchemaVersion { get; private set; }

        private void Init(System.Collections.Generic.IEnumerable<Tuple<string, string>> values)
        {
            foreach (var item in values)
            {
                // Names are upper-cased by TableMapping, so the match ignores case in the table.
                // If a name repeats, the last row wins.
                if (item.Item1 == OwnerInfo)
                {
                    Owner = item.Item2;
                }

                if (item.Item1 == SchemaVersionInfo)
                {
                    // Version.Parse throws on a malformed value, which makes construction fail.
                    SchemaVersion = Version.Parse(item.Item2);
                }
            }

            if (SchemaVersion == null)
            {
                SchemaVersion = new Version(0, 0, 0, 0);
            }
        }

        private Tuple<string, string> TableMapping(IDataRecord rawData)
        {
            var name = Convert.ToString(rawData[NameColumn]).ToUpperInvariant();
            var value = Convert.ToString(rawData[ValueColumn]);
            return new Tuple<string, string>(name, value);
        }
    }
}
