/*
 * Supplies the SQL Server parts of schema administration: the provider type, the initial and
 * update scripts from ScriptLoader, and a SqlServerConnector built from the connection string.
 */
using ZalneZa.Common.Database;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.SqlScripts;

namespace ZalneZa.Repository.SqlServer
{
    internal class SqlServerRepositorySchemaAdministration : RepositorySchemaAdministrationBase
    {
        public override ProviderType Provider
        {
            get { return ProviderType.SqlServer; }
        }

        protected override string GetUpdateScript(Common.DatabaseVersion currentVersion)
        {
            // The update script is looked up by the version's string form.
            return ScriptLoader.GetUpdateScript(currentVersion.ToString());
        }

        protected override string GetInitialScript()
        {
            return ScriptLoader.GetInitialScript();
        }

        protected override IDatabaseConnector CreateConnector(string connectionString)
        {
            return new SqlServerConnector(connectionString, true);
        }
    }
}
