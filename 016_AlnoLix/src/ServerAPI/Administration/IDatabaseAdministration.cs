using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI.Administration
{
    /// <summary>
    /// Common administration contract for both SQL Server and Oracle; Init should be called with
    /// the culture before other operations, and ConnectionString with ConnectionStringBuilder
    /// describe the same endpoint.
    /// </summary>
    public interface IDatabaseAdministration : IDWCoreSQL
    {
        #region Properties

        /// <summary>
        /// Configures the system by following the given parameters
        /// </summary>
        /// <param name="Culture">Culture indicator</param>
        void Init(string Culture);

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the connection string builder.
        /// </summary>
        /// <value>The connection string builder.</value>
        DWCoreConnectionStringBuilderBase ConnectionStringBuilder { get; set; }

        /// <summary>
        /// Gets the identifier for the host name
        /// </summary>
        string HostName { get; }

        /// <summary>
        /// Gets the identifier for the instance name
        /// </summary>
        string InstanceName { get; }

        /// <summary>
        /// Gets the database version
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the minimal supported database version
        /// </summary>
        string MinimalSupportedVersion { get; }

        /// <summary>
        /// Gets a value indicating if the current database version is supported
        /// </summary>
        bool IsVersionSupported { get; }
        #endregion

        #region Operations

        /// <summary>
        /// closes the connection to the endpoint
        /// </summary>
        void Close();

        /// <summary>
        /// Gets the list of DWCore's or an empty list
        /// </summary>
        /// <returns>The list of DWCores or an empty list</returns>
        string[] GetListOfDWCores();

        /// <summary>
        /// the current database versions corresponding hashtable or null if not found, the result is empty
        /// if nested error happens or there is no active connection
        /// 
        /// Accessible properties are:
        /// - service, sql server version of service, 
        /// - database configuration parameters, 
        /// - release, full mwscore version string, 
        /// - scriptversion for the last completed sql-file, 
        /// - historyin, true if datahistoryin enabled, 
        /// - historyout, true if datahistoryout enabled, 
        /// - identity = the SSO identity of the database, 
        /// - application = the mwscore application name 
        /// - language = the mwscore language name, 
        /// - datasource = the mwscore primary server name, 
        /// - name = the mwscore name, 
        /// - transactiondate = the last date written to the database 
        /// - protocoldate = the last protocol date written to the database 
        /// </summary>
        /// <param name="throwException">if TRUE the appropriate exception is thrown in a nested case</param>
        /// <returns>true if the given connection string is valid, otherwise false</returns>
        bool IsValidConnection(bool throwException);

        /// <summary>
        /// Gets the database provider specific information
        /// </summary>
        /// <returns>a provider based connection string except the user-id and password, may be null</returns>
        string GetProviderInformation();

        /// <summary>
        /// Executes a given string of non queries
        /// </summary>
        /// <param name="statementsFile">the statements to Executes this statements</param>
        /// <param name="throwException">determines if an exception should be thrown</param>
        /// <returns>true if successfull, otherwise false</returns>
        bool ExecuteNonQueries(string statementsFile, bool throwException = true);
        #endregion
    }
}
