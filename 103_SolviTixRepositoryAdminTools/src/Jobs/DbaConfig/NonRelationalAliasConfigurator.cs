/*
 * Alias configurator for non-relational data sources: it sets the alias database name, delegates
 * server-name changes to ServerNameConfigurator, and writes BIS credentials into the first default
 * data-source setting. Each step acts only when its argument is present.
 */
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Repository.Metadata.Objects;
using SolviTix.Repository.AdminTools.Arguments.BIS;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using System.Linq;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    internal class NonRelationalAliasConfigurator : AliasConfigurator
    {
        internal NonRelationalAliasConfigurator(Job job, ProjectDataSource dataSource, ProjectAlias alias)
            : base(job, dataSource, alias)
        {
        }

        /// <summary>
        /// Runs inside the base Configure, so the alias and data source are already checked out
        /// here.
        /// </summary>
        protected override void ConfigureSpecific()
        {
            ConfigureDatabaseName();
            ConfigureServerName();
            ConfigureBisUser();
        }

        private void ConfigureDatabaseName()
        {
            var dbNameArg = Job.GetArgument<DBADatabaseArg>();
            if (dbNameArg != null)
            {
                Logger.Debug("Configuring database-name: '{0}' -> '{1}'", Alias.DatabaseName, dbNameArg.Value);
                Alias.DatabaseName = dbNameArg.Value;
            }
        }

        private void ConfigureServerName()
        {
            var serverNameArg = Job.GetArgument<DBAServerArg>();
            if (serverNameArg != null)
            {
                // The server name is handed to ServerNameConfigurator, which is built from the job
                // and data source and not from the alias.
                var configurator = ServerNameConfigurator.Create(Job, DataSource);
                configurator.Configure(serverNameArg.Value);
            }
        }

        private void ConfigureBisUser()
        {
            var userArg = Job.GetArgument<BisUserArg>();
            if (userArg != null)
            {
                string userName = userArg.Value;
                // Tenant and password default to empty strings when their arguments are absent.
                string tenantId = string.Empty;

                var tenantArg = Job.GetArgument(BisTenantArg.ID);
                if (tenantArg != null)
                {
                    tenantId = tenantArg.Value;
                }

                string password = string.Empty;

                var passArg = Job.GetArgument<BisPasswordArg>();
                if (passArg != null)
                {
                    password = passArg.Password;
                }

                ProjectDataSourceSettings prjDsProps = DataSource.ProjectDataSourceSettings;
                // Only the first default setting is changed, and if there is none the BIS
                // arguments have no effect.
                ProjectDataSourceSetting prjDsSetting = prjDsProps.FirstOrDefault(t => t.IsDefault);
                if (prjDsSetting != null)
                {
                    var checkoutData = new CheckableManager(prjDsSetting);
                    try
                    {
                        // Credentials are stored as tenant and user joined by a colon. For
                        // example, tenant t1 and user bob give "t1:bob", and with no tenant
                        // argument the result is ":bob".
                        string newUser = string.Format("{0}:{1}", tenantId, userName);

                        Logger.Debug("Configuring bis-user: '{0}' -> '{1}'", prjDsSetting.UserName, newUser);
                        Logger.Debug("Configuring bis-password: '****' -> '*****'");

                        prjDsSetting.UserName = newUser;
                        // With no password argument the stored password becomes an empty string.
                        prjDsSetting.Password = password;
                    }
                    finally
                    {
                        checkoutData.Dispose();
                    }
                }
            }
        }
    }
}
