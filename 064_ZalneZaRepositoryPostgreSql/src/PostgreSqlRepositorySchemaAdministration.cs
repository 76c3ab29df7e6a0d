/*
 * Supplies the PostgreSQL parts that the schema administration base class needs: the provider
 * type, the initial and per-version update scripts from ScriptLoader, and a PostgreSqlConnector
 * built from a connection string.
 */
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Connector;
using Npgsql;
using ZalneZa.Repository.PostgreSqlScripts;

namespace ZalneZa.Repository.PostgreSql
{
    sealed class PostgreSqlRepositorySchemaAdministration : RepositorySchemaAdministrationBase
    {
        public override ProviderType Provider
        {
            get { return ZalneZa.Common.Database.ProviderType.PostgreSql; }
        }

        protected override string GetInitialScript()
        {
            return ScriptLoader.GetInitialScript();
        }

        protected override string GetUpdateScript(DatabaseVersion currentVersion)
        {
            // The current version is passed to ScriptLoader as its string form to select the
            // update script.
            var resultScript = ScriptLoader.GetUpdateScript(currentVersion.ToString());
            return resultScript;
        }

        protected override IDatabaseConnector CreateConnector(string connectionString)
        {
            return new PostgreSqlConnector(connectionString, false);
        }
    }
}
