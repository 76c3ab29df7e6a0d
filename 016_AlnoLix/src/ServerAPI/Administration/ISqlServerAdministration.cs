using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI.Administration
{
    /// <summary>
    /// SQL Server administration: databases are handled as files that can be detached and attached
    /// again.
    /// </summary>
    public interface ISqlServerAdministration: IDatabaseAdministration
    {
        #region Operations
        /// <summary>
        /// this function is used to drop the associated database in the filesystem of the
        /// given microsoft sql server
        /// </summary>
        /// <param name="DBName">the physical database name on the server to drop</param>
        void DropDatabase(string DBName);

        /// <summary>
        /// this function is used to createOrReplace the associated database in the given
        /// microsoft sql server
        /// </summary>
        /// <param name="DBName">the physical database name on the server to createOrReplace</param>
        /// <param name="SqlScriptFilename">the physical script name on the filesystem to create the database</param>
        void CreateSchema(string DBName, string SqlScriptFilename);

        /// <summary>
        /// this function is called to createOrReplace the associated database in the given
        /// microsoft sql server. it is created in the filesystem given by the parameter
        /// </summary>
        /// <param name="DBName">the physical name of the database on the server to createOrReplace</param>
        /// <param name="SqlScriptFilename">the physical name on the filesystem used as script-file to create the database in the server</param>
        /// <param name="CreateInExistingDB">the flag indicating if a new path or an existing path will be used</param>
        void CreateSchema(string DBName, string SqlScriptFilename, bool CreateInExistingDB);

        /// <summary>
        /// this function is called to detache the associated database into its file located in the filesystem of the server
        /// </summary>
        /// <param name="DBName">the physical database name on the server to detach</param>
        /// <returns>the absolute file path and filename to the available active database in the given filesystem of the server including the logfile name</returns>
        string DetachDatabaseFile(string DBName);

        /// <summary>
        /// attaches and activates the database given by its DataFileName into the corresponding filesystem of the server to the given database name
        /// </summary>
        /// <param name="DBName">the physical database name on the server to attache and activate</param>
        /// <param name="DataFileName">the absolute file path and filename to the database including its logfile name</param>
        void AttachDatabaseFile(string DBName, string DataFileName);

        /// <summary>
        /// Gets the list of DWCore's or an empty list
        /// </summary>
        /// <returns>the list of DWCore's or an empty list</returns>
        string[] GetListOfDatabases();
        #endregion
    }
}
