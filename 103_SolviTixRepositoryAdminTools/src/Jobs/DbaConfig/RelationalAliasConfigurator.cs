/*
 * Alias configurator for relational data sources, whose driver-level properties are kept as XML on
 * the data source. ConfigureSpecific deserializes that XML into _props, applies the driver type,
 * the database provider type and the settings for the chosen driver, and then serializes _props
 * back into the XML. If deserialization fails, it logs an error and changes nothing, including the
 * provider type. The driver is set before the driver-specific step, so the switch uses the newly
 * chosen driver. That step fills the properties that driver uses and clears the ones it ignores.
 */
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Repository.Metadata.Objects;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using System;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    internal class RelationalAliasConfigurator : AliasConfigurator
    {
        /// <summary>
        /// Name used for the null provider type, in logs and as an accepted argument value.
        /// </summary>
        public const string DefaultDbTypeName = "Default";

        /// <summary>
        /// Assigned at the start of each ConfigureSpecific call and read by the helper methods, so
        /// it is only meaningful during that call.
        /// </summary>
        private RelationalProjectDataSourceSettings _props;

        internal RelationalAliasConfigurator(Job job, ProjectDataSource dataSource, ProjectAlias alias)
            : base(job, dataSource, alias)
        {
        }

        protected override void ConfigureSpecific()
        {
            _props = new RelationalProjectDataSourceSettings();
            if (_props.Deserialize(DataSource.XML))
            {
                ConfigureDriverType();
                ConfigureDatabaseProviderType();
                ConfigureDriverTypeSpecific();

                DataSource.XML = _props.Serialize();
            }
            else
            {
                Logger.Error("Failed to read DataSource.XML. Relational-driver specific properties cannot be configured.");
            }
        }

        private void ConfigureDriverType()
        {
            var rdArg = Job.GetArgument<DBARelationalDriverArg>();
            if (rdArg != null)
            {
                Logger.Debug("Configuring relational-driver: '{0}' -> '{1}'", _props.Driver, rdArg.Value);
                // The log shows the argument's text, while the stored driver comes from its parsed
                // Type.
                _props.Driver = rdArg.Type;
            }
        }

        private void ConfigureDatabaseProviderType()
        {
            var dbPrvArg = Job.GetArgument<DBADatabaseProviderTypeArg>();
            if (dbPrvArg != null)
            {
                string newDbPrv = dbPrvArg.Value;
                // Null stands for the default provider type; it is the value assigned unless the
                // project has a provider type with the given name.
                DatabaseProviderType dbProviderType = null;
                if (!string.IsNullOrEmpty(newDbPrv)
                    && DataSource.Project.DatabaseProviderTypes.ContainsName(newDbPrv))
                {
                    dbProviderType = DataSource.Project.DatabaseProviderTypes[newDbPrv];
                }

                // The warning appears only for a non-empty name other than Default that the
                // project does not know. For example, "foo" warns, while "" or "default" logs at
                // debug level, and all three assign null.
                if ((dbProviderType == null) &&
                    ((string.Compare(DefaultDbTypeName, newDbPrv, StringComparison.OrdinalIgnoreCase) != 0)
                     && !string.IsNullOrEmpty(newDbPrv)))
                {
                    Logger.Warn("Configuring database-provider-type: Unknown provider '{0}'. Using '{1}'.", newDbPrv,
                                DefaultDbTypeName);
                }
                else
                {
                    Logger.Debug("Configuring database-provider-type: '{0}' -> '{1}'",
                                 DataSource.DatabaseProviderType == null
                                     ? DefaultDbTypeName
                                     : DataSource.DatabaseProviderType.Name,
                                 dbProviderType == null ? DefaultDbTypeName : dbProviderType.Name);
                }

                // Assigned in every case once the argument is present, so an unknown name resets
                // the provider type to default.
                DataSource.DatabaseProviderType = dbProviderType;
            }
        }

        private void ConfigureDriverTypeSpecific()
        {
            // The cases map ODBC to the DSN; OLE DB to server, provider and database; and Custom
            // to the connection string. Any other driver value only logs an error.
            switch (_props.Driver)
            {
                case RelationalDriver.ODBC:
                    ConfigureOdbcDsn();
                    ResetOdbcUnused();
                    break;

                case RelationalDriver.OLEDB:
                    ConfigureOleDbServer();
                    ConfigureOleDbProvider();
                    ConfigureOleDbDatabase();
                    ResetOleDbUnused();
                    break;

                case RelationalDriver.Custom:
                    ConfigureCustomConnectionString();
                    ResetCustomUnused();
                    break;

                default:
                    Logger.Error("Cannot configure relational driver properties. Unsupported value '{0}' of type '{1}'",
                                 _props.Driver, _props.Driver.GetType().Name);
                    break;
            }
        }

        private void ConfigureOdbcDsn()
        {
            var dsnArg = Job.GetArgument<DBAOdbcDsnArg>();
            if (dsnArg != null)
            {
                Logger.Debug("Configuring DSN: '{0}' -> '{1}'", Alias.DatabaseName, dsnArg.Value);
                // For ODBC, the DSN is stored in the alias DatabaseName.
                Alias.DatabaseName = dsnArg.Value;
            }
        }

        private void ConfigureOleDbServer()
        {
            var serverArg = Job.GetArgument<DBAServerArg>();
            if (serverArg != null)
            {
                Logger.Debug("Configuring OleDb server-name: '{0}' -> '{1}'", _props.ServerName, serverArg.Value);
                _props.ServerName = serverArg.Value;
            }
        }

        private void ConfigureOleDbProvider()
        {
            var providerArg = Job.GetArgument<DBAOleDbProviderArg>();
            if (providerArg != null)
            {
                Logger.Debug("Configuring OleDb provider: '{0}' -> '{1}'", _props.Provider, providerArg.Value);
                _props.Provider = providerArg.Value;
            }
        }

        private void ConfigureOleDbDatabase()
        {
            var dbNameArg = Job.GetArgument<DBADatabaseArg>();
            if (dbNameArg != null)
            {
                Logger.Debug("Configuring OleDb database-name: '{0}' -> '{1}'", Alias.DatabaseName, dbNameArg.Value);
                Alias.DatabaseName = dbNameArg.Value;
            }
        }

        private void ConfigureCustomConnectionString()
        {
            var connectionArg = Job.GetArgument<DBACustomConnStringArg>();
            if (connectionArg != null)
            {
                Logger.Debug("Configuring custom connection-string:{2}'{0}'{2}->{2}'{1}'", DataSource.ConnectionString,
                             connectionArg.Value, Environment.NewLine);
                DataSource.ConnectionString = connectionArg.Value;
            }
        }


        private void ResetOdbcUnused()
        {
            // ODBC uses only the DSN, so the server and provider in _props are cleared.
            _props.ServerName = string.Empty;
            _props.Provider = string.Empty;
            //Must NOT reset Database name, because that is our DSN.
        }
        private void ResetOleDbUnused()
        {
            //Must NOT reset anything for Ole-Db connection.
        }

        /// <summary>
        /// A custom connection string replaces the server, the provider and the alias database
        /// name, so all three are cleared.
        /// </summary>
        private void ResetCustomUnused()
        {
            _props.ServerName = string.Empty;
            _props.Provider = string.Empty;
            Alias.DatabaseName = string.Empty;
        }
    }
}
