/*
 * Applies a job's command-line arguments to a relational data source and its alias.
 * ConfigureSpecific reads the driver-specific properties from DataSource.XML into _props, then
 * applies the driver, the database provider type and the driver-dependent settings, and writes
 * _props back to the XML. Each setting changes only when its argument is present. The
 * driver-dependent step sets values for the chosen driver and clears the fields that driver does
 * not use. If the XML cannot be read, an error is logged and nothing is changed.
 */
using System;
using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig 
{
    internal class RelationalAliasConfigurator : AliasConfigurator
    {
        /// <summary>
        /// Name used in log messages and accepted, case-insensitively, as the provider-type
        /// argument meaning no specific type (null).
        /// </summary>
        public const string DefaultDbTypeName = "Default";
        private ProjectDataSourceDriverRelationalSpecificProperties _props;

        internal RelationalAliasConfigurator(Job job, ProjectDataSource dataSource, ProjectAlias alias) : 
            base(job, dataSource, alias) { }

        protected override void ConfigureSpecific()
        {
            _props = new ProjectDataSourceDriverRelationalSpecificProperties();
            // Only this branch changes anything, so a failed read leaves the data source and alias
            // untouched.
            if (_props.Deserialize(DataSource.XML)) 
            {
                // Runs before ConfigureDriverTypeSpecific, so the switch there sees the newly
                // requested driver rather than the one stored in the XML.
                ConfigureDriverType();
                ConfigureDatabaseProviderType();
                ConfigureDriverTypeSpecific();
                // Writes the changed _props back to the XML. Without this, driver, server and
                // provider changes would be lost. Alias and connection-string changes are made
                // directly and do not depend on this step.
                DataSource.XML = _props.Serialize();
            } 
            else 
                Logger.Error("Failed to read DataSource.XML. Relational-driver specific properties cannot be configured.");
        }

        private void ConfigureDriverType()
        {   
            var arg = this.Job.GetArgument<DBARelationalDriverArg>();
            if (arg != null) 
            {
                Logger.Debug("Configuring relational-driver: '{0}' -> '{1}'", _props.Driver, arg.Value);
                this._props.Driver = (RelationalDriver)arg.Type;
            }       
        }

        private void ConfigureDatabaseProviderType()
        {
            var arg = this.Job.GetArgument<DBADatabaseProviderTypeArg>();
            if (arg != null)
            {
                var typename = arg.Value;
                DatabaseProviderType type = null;

                // Looks up the name only when it is not empty, so the type stays null unless the
                // project defines that name.
                if (!string.IsNullOrEmpty(typename) && DataSource.Project.DatabaseProviderTypes.ContainsName(typename))
                    type = DataSource.Project.DatabaseProviderTypes[typename];

                // Examples: "default" gives null with a debug log, a defined name gives that type,
                // and "Foo" (undefined) logs a warning. Each case then assigns the result, so an
                // unknown name also clears the provider type.
                if (type != null || string.Compare(DefaultDbTypeName, typename, true) == 0 || string.IsNullOrEmpty(typename))
                {
                    Logger.Debug("Configuring database-provider-type: '{0}' -> '{1}'",
                        DataSource.DatabaseProviderType != null ? DataSource.DatabaseProviderType.Name : DefaultDbTypeName,
                        type != null ? type.Name : DefaultDbTypeName);
                }
                else
                {
                    Logger.Warn("Configuring database-provider-type: Unknown provider '{0}'. Using '{1}'.",
                        typename, DefaultDbTypeName);
                }

                DataSource.DatabaseProviderType = type;
            }
        }

        private void ConfigureDriverTypeSpecific()
        {
            // A driver not listed here leaves every driver-specific field unchanged.
            switch (_props.Driver)
            {
                case RelationalDriver.OLEDB:
                    ConfigureOleDbServer();
                    ConfigureOleDbProvider();
                    ConfigureOleDbDatabase();
                    ResetOleDbUnused();
                    break;
                case RelationalDriver.ODBC:
                    ConfigureOdbcDsn();
                    ResetOdbcUnused();
                    break;
                case RelationalDriver.Custom:
                    ConfigureCustomConnectionString();
                    ResetCustomUnused();
                    break;
            }
        }

        private void ConfigureOdbcDsn()
        {
            var arg = this.Job.GetArgument<DBAOdbcDsnArg>();
            if (arg != null) 
            {
                Logger.Debug("Configuring DSN: '{0}' -> '{1}'", this.Alias.DatabaseName, arg.Value);
                // ODBC stores its DSN in the same Alias.DatabaseName field that OLEDB uses for its
                // database name.
                this.Alias.DatabaseName = arg.Value;
            }
        }

        private void ConfigureOleDbServer()
        {
            var arg = this.Job.GetArgument<DBAServerArg>();
            if (arg != null) 
            {
                Logger.Debug("Configuring OleDb server-name: '{0}' -> '{1}'", this._props.ServerName, arg.Value);
                this._props.ServerName = arg.Value;
            }
        }

        private void ConfigureOleDbProvider()
        {
            var arg = this.Job.GetArgument<DBAOleDbProviderArg>();
            if (arg != null) 
            {
                Logger.Debug("Configuring OleDb provider: '{0}' -> '{1}'", this._props.Provider, arg.Value);
                this._props.Provider = arg.Value;
            }
        }

        private void ConfigureOleDbDatabase()
        {
            var arg = this.Job.GetArgument<DBADatabaseArg>();
            if (arg != null) 
            {
                Logger.Debug("Configuring OleDb database-name: '{0}' -> '{1}'", this.Alias.DatabaseName, arg.Value);
                this.Alias.DatabaseName = arg.Value;
            }
        }

        private void ConfigureCustomConnectionString()
        {
            var arg = this.Job.GetArgument<DBACustomConnStringArg>();
            if (arg != null) 
            {
                Logger.Debug("Configuring custom connection-string:\n'{0}'\n->\n'{1}'", 
                    DataSource.ConnectionString, arg.Value);
                DataSource.ConnectionString = arg.Value;
            }
        }

        private void ResetOdbcUnused()
        {
            // Clears the OLEDB-only fields so that values read from the XML are not written back
            // for an ODBC source.
            this._props.ServerName = string.Empty;
            this._props.Provider = string.Empty;
        }

        private void ResetOleDbUnused() {}

        /// <summary>
        /// Runs whether or not a connection-string argument was given. A custom driver uses only
        /// the connection string, so the server, the provider and the alias database name are all
        /// emptied.
        /// </summary>
        private void ResetCustomUnused()
        {
            this._props.ServerName = string.Empty;
            this._props.Provider = string.Empty;
            this.Alias.DatabaseName = string.Empty;
        }
    }
}
