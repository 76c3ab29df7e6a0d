namespace ZalneZa.Repository.Oracle
{
    using ZalneZa.Common.Database;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Connector;
    using ZalneZa.Repository.OracleScripts;

    /// <summary>
    /// Supplies the Oracle-specific scripts and connector; the base class decides when the initial
    /// or update script runs.
    /// </summary>
    internal sealed class OracleRepositorySchemaAdministration : RepositorySchemaAdministrationBase
    {
        /// <summary>
        /// Gets provider handled by this administration
        /// </summary>
        public override ProviderType Provider
        {
            get { return ProviderType.Oracle; }
        }

        /// <summary>
        /// Gets initial database script
        /// </summary>
        /// <returns>String containing initial database script</returns>
        protected override string GetInitialScript()
        {
            return ScriptLoader.GetInitialScript();
        }

        /// <summary>
        /// Gets database update script to go from current version to latest
        /// </summary>
        /// <param name="currentVersion">Current database version</param>
        /// <returns>String containing update scripts</returns>
        protected override string GetUpdateScript(DatabaseVersion currentVersion)
        {
            // The version's string form is the key the script loader uses to select update
            // scripts, so changing DatabaseVersion.ToString changes which upgrades run.
            string result = ScriptLoader.GetUpdateScript(currentVersion.ToString());
            return result;
        }

        /// <summary>
        /// Creates new database connector
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <returns>Database connector</returns>
        protected override IDatabaseConnector CreateConnector(string connectionString)
        {
            // Connectors for schema work are built with the second argument false and no third
            // argument.
            return new OracleConnector(connectionString, false, null);
        }
    }
}
