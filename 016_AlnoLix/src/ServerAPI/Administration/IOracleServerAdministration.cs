using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerAPI.Administration
{
    /// <summary>
    /// Oracle administration built on IDatabaseAdministration; schemas live in tablespaces, so drop
    /// and create take a tablespace name.
    /// </summary>
    public interface IOracleServerAdministration: IDatabaseAdministration
    {
        #region Operations
        /// <summary>
        /// this function is used to drop the associated schema in the given oracle server database
        /// </summary>
        /// <param name="SchemaName">the schema name</param>
        /// <param name="TablespaceName">the table-space name</param>
        void DropSchema(string SchemaName, string TablespaceName);

        /// <summary>
        /// this function is used to create the associated schema in the given oracle server database
        /// </summary>
        /// <param name="SchemaScriptFilename">the schema create file</param>
        /// <param name="UserName">the database user</param>
        /// <param name="Password">the database password</param>
        /// <param name="useExistingTS">the flag indicating if a new or existing TS should be createOrReplace</param>
        /// <param name="TablespaceName">the table-space name to create or to replace</param>
        void CreateSchema(string SchemaScriptFilename, string UserName, string Password, string TablespaceName, bool useExistingTS=false);

        /// <summary>
        /// Exports the schema with the given name to the given filename using the given user as export database user
        /// </summary>
        /// <param name="SchemaName">the schema name</param>
        /// <param name="DataFileName">the export file name</param>
        /// <param name="ExportConnectionString">the connectionstring from where to export</param>
        /// <returns>the logged information during export</returns>
        string ExportSchema(string SchemaName, string DataFileName, string ExportConnectionString);

        /// <summary>
        /// Imports the schema
        /// </summary>
        /// <param name="SchemaName">the schema name</param>
        /// <param name="DataFileName">the import file name</param>
        /// <param name="ImportConnectionString">the user connectionstring</param>
        void ImportSchema(string SchemaName, string DataFileName, string ImportConnectionString);

        /// <summary>
        /// Gets the default table-space for the given user
        /// </summary>
        /// <param name="username">the username</param>
        /// <returns>the default tablespace</returns>
        string GetDefaultTablespace(string username);

        /// <summary>
        /// Gets the list of table-spaces or an empty list
        /// </summary>
        /// <returns>the list of table-spaces or an empty list</returns>
        string[] GetListOfTablespaces();
        #endregion
    }
}
