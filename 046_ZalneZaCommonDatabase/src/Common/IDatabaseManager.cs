using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Provides database access and manipulation operations specific for specific implementation of the database connector.
    /// </summary>
    public interface IDatabaseManager
    {
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        IConnectionStringBuilder ConnectionString { get; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        Version Version { get; }

        /// <summary>
        /// Indicates whether the version of database is supported.
        /// </summary>
        /// <value>
        ///   <c>true</c> if database is supported; otherwise, <c>false</c>.
        /// </value>
        bool IsSupported { get; }

        /// <summary>
        /// Throws the exception if the version of database is not supported.
        /// </summary>
        /// <exception cref="IncorrectDbVersionException">The version of database is not supported.</exception>
        void VerifyIsSupported();

        /// <summary>
        /// Gets the type of the provider.
        /// </summary>
        /// <value>
        /// The type of the provider.
        /// </value>
        ProviderType ProviderType { get; }

        /// <summary>
        /// Executes the SQL script.
        /// </summary>
        void ExecuteScript(string script);

        /// <summary>
        /// Executes the SQL script.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="inTransaction">if set to <c>true</c> script is executed in a transaction.</param>
        void ExecuteScript(string script, bool inTransaction);

        /// <summary>
        /// Executes the SQL query and returns the result as <see cref="System.Data.DataTable"/>.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <returns><see cref="System.Data.DataTable"/> that contains the result.</returns>
        DataTable ExecuteQuery(string query);

        /// <summary>
        /// Executes the SQL query and get first returned value.
        /// </summary>
        /// <param name="query">The query.</param>
        object ExecuteScalar(string query);

        /// <summary>
        /// Executes the non query
        /// </summary>
        /// <param name="sql">The SQL.</param>
        void ExecuteNonQuery(string sql);

        /// <summary>
        /// Gets tables.
        /// </summary>
        IEnumerable<string> GetTables();

        /// <summary>
        /// Indicates whether the selected database has tables with specified names.
        /// </summary>
        /// <param name="tables">The names of tables.</param>
        /// <returns>
        /// 	<c>true</c> if database has tables with specified names; otherwise, <c>false</c>.
        /// </returns>
        bool HasTables(IEnumerable<string> tables);
        /// <summary>
        /// Checks that the connected database is at least requiredVersion and belongs to the given
        /// application. It is meant to run before schema work, so that an unrelated or outdated
        /// database is not modified.
        /// </summary>
        void VerifyDatabaseInfo(Version requiredVersion, ApplicationDescriptor application);

        /// <summary>
        /// Clear all DB connection pools.
        /// </summary>
        /// <returns>
        /// Returns true if database connection pools were cleared and connection can be established. Otherwise false.
        /// </returns>
        bool ClearAllPools();
        /// <summary>
        /// Opens a test connection. When throwException is false, failure is reported only through
        /// the false result, so callers must check it.
        /// </summary>
        bool TryConnection(bool throwException);
        /// <summary>
        /// When true, a lost connection is reported straight away instead of going through the
        /// execution strategy's recovery attempts.
        /// </summary>
        bool DisableConnectionRecovery { get; set; }
        /// <summary>
        /// True when the database holds no user objects. It is meant to be checked before creating
        /// a schema into an existing database.
        /// </summary>
        bool CheckDatabaseIsEmpty();
    }
}
