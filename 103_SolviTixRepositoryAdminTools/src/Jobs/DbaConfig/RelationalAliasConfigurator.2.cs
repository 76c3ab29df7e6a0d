/*
 * Sets the relational-driver properties of a data source. It reads the properties from
 * DataSource.XML, applies the driver, the database provider type and the driver-specific fields,
 * then writes the XML back. If the XML cannot be read, an error is logged and the XML is left as
 * it was.
 */
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using QuateTo.Tools.CliTools.Jobs;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.DBAConfig {
	internal class RelationalAliasConfigurator : AliasConfigurator {
		/// <summary>
		/// Compared case-insensitively with the provider argument; choosing it stores a null
		/// provider type.
		/// </summary>
		public const string DefaultDBTypeName = "Default";

		private ProjectDataSourceDriverRelationalSpecificProperties _props;

		internal RelationalAliasConfigurator (Job job, ProjectDataSource dataSource, ProjectAlias alias)
			: base (job, dataSource, alias) {
		}

		protected override void ConfigureSpecific () {
			_props = new ProjectDataSourceDriverRelationalSpecificProperties ();
			if ( _props.Deserialize (DataSource.XML) ) {
				// The driver must be set first, because ConfigureDriverTypeSpecific chooses its
				// branch from _props.Driver.
				ConfigureDriverType ();
				ConfigureDatabaseProviderType ();
				ConfigureDriverTypeSpecific ();
				DataSource.XML = _props.Serialize ();
			}
			else {
				Logger.Error ("Failed to read DataSource.XML. Relational-driver specific properties cannot be configured.");
			}
		}

		private void ConfigureDriverType () {
			DBARelationalDriverArg driver = Job.GetArgument<DBARelationalDriverArg> ();
			if ( driver != null ) {
				Logger.Debug ("Configuring relational-driver: '{0}' -> '{1}'", _props.Driver, driver.Value);
				// The log shows the argument's Value, while the parsed Type is what gets stored.
				_props.Driver = driver.Type;
			}
		}

		private void ConfigureDatabaseProviderType () {
			DBADatabaseProviderTypeArg dbpArg = Job.GetArgument<DBADatabaseProviderTypeArg> ();
			// If the argument is absent, the provider type is left unchanged. Otherwise a name
			// found in the project's provider types selects that type. Any other name, including
			// "default" in any case, empty or unknown, stores null. Only an unknown name such as
			// Foo logs a warning.
			if ( dbpArg != null ) {
				string providerName = dbpArg.Value;
				DatabaseProviderType dbp = null;
				if ( !string.IsNullOrEmpty (providerName) && DataSource.Project.DatabaseProviderTypes.ContainsName (providerName) ) {
					dbp = DataSource.Project.DatabaseProviderTypes [providerName];
				}

				if ( dbp != null || string.Compare (DefaultDBTypeName, providerName, true) == 0 || string.IsNullOrEmpty (providerName) ) {
					Logger.Debug ("Configuring database-provider-type: '{0}' -> '{1}'", (DataSource.DatabaseProviderType != null ? DataSource.DatabaseProviderType.Name : DefaultDBTypeName), (dbp != null ? dbp.Name : DefaultDBTypeName));
				}
				else {
					Logger.Warn ("Configuring database-provider-type: Unknown provider: ('{0}'). Using {1}.", providerName, DefaultDBTypeName);
				}
				DataSource.DatabaseProviderType = dbp;
			}
		}

		private void ConfigureDriverTypeSpecific () {
			// A driver other than these three leaves the driver-specific fields untouched.
			switch ( _props.Driver ) {
				case RelationalDriver.Odbc:
					ConfigureOdbcDsn ();
					ResetOdbcUnused ();
					break;

				case RelationalDriver.OleDb:
					ConfigureOleDbServer ();
					ConfigureOleDbProvider ();
					ConfigureOleDbDatabase ();
					ResetOleDbUnused ();
					break;

				case RelationalDriver.Custom:
					ConfigureCustomConnectionString ();
					ResetCustomUnused ();
					break;
			}
		}

		#region DriverType ODBC

		private void ConfigureOdbcDsn () {
			DBAOdbcDsnArg dsn = Job.GetArgument<DBAOdbcDsnArg> ();
			if ( dsn != null ) {
				Logger.Debug ("Configuring DSN: '{0}' -> '{1}'", Alias.DatabaseName, dsn.Value);
				// The DSN is kept in Alias.DatabaseName, the same field OLE DB uses for the
				// database name.
				Alias.DatabaseName = dsn.Value;
			}
		}

		#endregion

		#region DriverType OleDb

		private void ConfigureOleDbServer () {
			DBAServerArg server = Job.GetArgument<DBAServerArg> ();
			if ( server != null ) {
				Logger.Debug ("Configuring OleDb server-name: '{0}' -> '{1}'", _props.ServerName, server.Value);
				_props.ServerName = server.Value;
			}
		}

		private void ConfigureOleDbProvider () {
			DBAOleDbProviderArg oleProv = Job.GetArgument<DBAOleDbProviderArg> ();
			if ( oleProv != null ) {
				Logger.Debug ("Configuring OleDb provider: '{0}' -> '{1}'", _props.Provider, oleProv.Value);
				_props.Provider = oleProv.Value;
			}
		}

		private void ConfigureOleDbDatabase () {
			DBADatabaseArg database = Job.GetArgument<DBADatabaseArg> ();
			if ( database != null ) {
				Logger.Debug ("Configuring OleDb database-name: '{0}' -> '{1}'", Alias.DatabaseName, database.Value);
				Alias.DatabaseName = database.Value;
			}
		}

		#endregion

		#region DriverType Custom

		private void ConfigureCustomConnectionString () {
			DBACustomConnStringArg connStr = Job.GetArgument<DBACustomConnStringArg> ();
			if ( connStr != null ) {
				Logger.Debug ("Configuring custom connection-string:\n'{0}'\n->\n'{1}'", DataSource.ConnectionString, connStr.Value);
				// The custom connection string lives on the data source itself, not in the
				// serialized properties.
				DataSource.ConnectionString = connStr.Value;
			}
		}

		#endregion

		/// <summary>
		/// ODBC uses only the DSN, so the OLE DB server and provider are cleared.
		/// </summary>
		private void ResetOdbcUnused () {
			_props.ServerName = string.Empty;
			_props.Provider = string.Empty;
		}

		/// <summary>
		/// OLE DB uses server, provider and database name, so nothing is cleared here.
		/// </summary>
		private void ResetOleDbUnused () {
		}

		/// <summary>
		/// A custom connection uses only its connection string, so the server, the provider and the
		/// alias database name are all cleared.
		/// </summary>
		private void ResetCustomUnused () {
			_props.ServerName = string.Empty;
			_props.Provider = string.Empty;
			Alias.DatabaseName = string.Empty;
		}

	}
}
