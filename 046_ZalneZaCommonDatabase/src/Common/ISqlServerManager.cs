using System.Collections.Generic;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.SqlServer;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// SQL Server management works with logins, databases, and attaching or detaching data files.
    /// </summary>
    public interface ISqlServerManager : IDatabaseManager
    {
        /// <summary>
        /// Gets the name of the host.
        /// </summary>
        /// <value>
        /// The name of the host.
        /// </value>
        string HostName { get; }

        /// <summary>
        /// Indicates whether it is local server.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this server is local; otherwise, <c>false</c>.
        /// </value>
        bool IsLocalServer { get; }

        bool DoesLoginExists(string loginName);
        void CreateLogin(SqlServerLoginDefinition definition);
        void CreateDatabase(SqlServerDatabaseDefinition definition);
        /// <summary>
        /// The filter receives each database name with a connector to it and keeps the name when it
        /// returns true. A null filter returns every database.
        /// </summary>
        IEnumerable<string> GetDatabases(System.Func<string, DatabaseConnector, bool> filter = null);
        IEnumerable<string> GetDatabasesByTableNames(params string[] tableNames);

        /// <summary>
        /// Names of the server's built-in databases, so callers can tell them apart from
        /// application databases.
        /// </summary>
        IEnumerable<string> SystemDatabases { get; }
        bool IsDatabaseNameValid(string databaseName);
        bool IsDatabaseNameValid(string databaseName, out string errorMessage); 
        /// <summary>
        /// With throwException true, an invalid name throws instead of returning false.
        /// </summary>
        bool IsDatabaseNameValid(string databaseName, bool throwException);

        bool DoesDatabaseExist(string databaseName);
        /// <summary>
        /// Detaches the database file.
        /// </summary>
        /// <returns>Database file name</returns>
        string DetachDatabaseFile(string databaseName);
        /// <summary>
        /// Takes the file name returned by DetachDatabaseFile to reattach the same data.
        /// </summary>
        void AttachDatabaseFile(string databaseName, string dataFileName);

        /// <summary>
        /// Drops database. During execution sets database in <see cref="SqlServerDatabaseState.Single"/> state.
        /// </summary>
        void DropDatabase(string databaseName);
        /// <summary>
        /// A login should be dropped only after the databases it owns are dropped or given a new
        /// owner with SetDatabaseOwner.
        /// </summary>
        void DropLogin(string loginName);
        void SetDatabaseOwner(string database, string owner);
        string GetDatabaseOwner(string database);
    }
}
