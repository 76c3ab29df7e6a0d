/*
 * Declares the administration contract for a database server and two provider-specific extensions
 * of it. The common base adds initialization, connection settings, version reporting, repository
 * listing and script execution to ISqlExec. The SQL Server extension works on whole databases
 * (drop, create, detach, attach, list). The Oracle extension works on schemas and tablespaces
 * (drop, create, export, import, list).
 */
using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Global;

namespace AlnoLix.ServerAPI.Administration {

    #region IDatabaseAdministration

    /// <summary>
    /// Inherits ExecuteNonQuery and Execute from ISqlExec, so every administration object can also
    /// run single SQL statements.
    /// </summary>
    public interface IDatabaseAdministration : ISqlExec {
        
		#region Methods:Public

		void Init(string culture);

		#endregion Methods:Public

		#region Properties:Public

		#region Dynamic Tests

        string ConnectionString { get; set; }
        IConnectionStringBuilder ConnectionStringBuilder { get; set; }
        string HostName { get; }
		string InstanceName { get; }

		string Version { get; }
		string MinimalSupportedVersion { get; }
		bool IsVersionSupported { get; }

		void Close();

		IEnumerable<string> GetListOfRepositories();
		
	    bool IsValidConnection(bool throwException);
        string GetProviderInformation();

	    #region ExecuteNonQueries

        /// <summary>
        /// The default value of throwException is compiled into each caller, so changing it here
        /// affects only callers that are rebuilt afterwards.
        /// </summary>
        bool ExecuteNonQueries(string statementsFile, bool throwException = true);

	    #endregion ExecuteNonQueries


	    #endregion Dynamic tests

	    #endregion Properties:Public
    }

    #endregion IDatabaseAdministration

    #region ISqlServerAdministration

    public interface ISqlServerAdministration : IDatabaseAdministration {
		
		#region Methods

		void DropDatabase(string databaseName);

		void CreateSchema(string databaseName, string sqlScriptFilename);

		void CreateSchema(string databaseName, string sqlScriptFilename, bool createInExistingDb);

		string DetachDatabaseFile(string databaseName);

		void AttachDatabaseFile(string databaseName, string dataFileName);

		IEnumerable<string> GetListOfDatabases();

		#endregion Methods
	}

	#endregion ISqlServerAdministration

	#region IOracleServerAdministration

	public interface IOracleServerAdministration : IDatabaseAdministration {
		
		#region Methods

		void DropSchema(string schemaName, string tablespaceName);

		/// <summary>
		/// useExistingTs defaults to false when callers omit it, and that default is fixed in each
		/// caller at compile time.
		/// </summary>
		void CreateSchema(string schemaScriptFilename, string userName, string password, string tablespaceName, bool useExistingTs = false);

		string ExportSchema(string schemaName, string dataFileName, string exportConnectionString);

		void ImportSchema(string schemaName, string dataFileName, string importConnectionString);

		string GetDefaultTablespace(string username);

		IEnumerable<string> GetListOfTablespaces();

		#endregion Methods
	}

	#endregion IOracleServerAdministration
}
