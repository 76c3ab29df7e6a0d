/*
 * Builds the provider-specific admin connection: RunMicrosoft or RunOracle stores a new connection
 * object in Result. Each nested connection creates its administration object on first use, caches
 * it and closes it only if it was created. The SQL Server variant reads every setting from the
 * connection arguments and works on a catalog. The Oracle variant connects with the connection
 * arguments but takes user, password and tablespace from the separate schema arguments.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;

namespace SolviTix.Repository.AdminTools.Jobs.AdminConnection {
	internal class DbAdminConnectionBuilder : ProviderArgService<DbAdminConnection> {
		private readonly IArgumentProvider _connectionArguments;
		private readonly IArgumentProvider _schemaArguments;

		/// <summary>
		/// With one provider, the same arguments serve both for connecting and for the schema
		/// settings.
		/// </summary>
		public DbAdminConnectionBuilder (IArgumentProvider connectionArguments)
			: this (connectionArguments, connectionArguments) {
		}

		public DbAdminConnectionBuilder (IArgumentProvider connectionArguments, IArgumentProvider schemaArguments) {
			_schemaArguments = schemaArguments;
			_connectionArguments = connectionArguments;
		}

		public override void RunMicrosoft () {
			Result = new MicrosoftAdminConnection (_connectionArguments);
		}

		public override void RunOracle () {
			Result = new OracleAdminConnection (_connectionArguments, _schemaArguments);
		}

		#region MicrosoftAdminConnection

		private sealed class MicrosoftAdminConnection : DbAdminConnection {
			private ISqlServerAdministration _conn;

			public MicrosoftAdminConnection (IArgumentProvider arguments)
				: base (arguments) {
			}

			protected override AlnoLix.Tools.Configuration.DatabaseProviderType Provider {
				get {
					return AlnoLix.Tools.Configuration.DatabaseProviderType.SqlServer;
				}
			}

			/// <summary>
			/// Created on first access and reused afterwards, so every operation on this object
			/// shares one administration connection.
			/// </summary>
			private ISqlServerAdministration Connection {
				get {
					return _conn ?? (_conn = CreateConnection<ISqlServerAdministration> ());
				}
			}

			protected override IDWCoreSQL SqlConnection {
				get {
					return Connection;
				}
			}

			/// <summary>
			/// Nothing is closed if no operation ever touched Connection, so disposing an unused
			/// object opens nothing.
			/// </summary>
			protected override void Close () {
				if ( _conn != null ) {
					_conn.Close ();
				}
			}

			public override void RunSqlScript (string scriptFile) {
				Connection.ExecuteNonQueries (scriptFile, true);
			}

			public override void CreateSchema (string scriptFile) {
				// Null when CreateInExisting was not given, which selects the two-argument
				// overload; when it was given, its true or false value is passed explicitly.
				bool? overrideTestFlag = null;
				if ( IsPresent (CreateInExistingArg.ID) ) {
					overrideTestFlag = GetArgument<CreateInExistingArg> ().IsTrue;
				}

				string databaseName = GetValue (DBCatalogArg.ID);
				if ( overrideTestFlag.HasValue ) {
					Connection.CreateSchema (databaseName, scriptFile, overrideTestFlag.Value);
				}
				else {
					Connection.CreateSchema (databaseName, scriptFile);
				}
			}

			public override void DropSchema () {
				string databaseName = GetValue (DBCatalogArg.ID);
				Connection.DropDatabase (databaseName);
			}

			/// <summary>
			/// The steps run in a fixed order: drop the existing database, attach the file, then
			/// shrink. The drop happens only if the drop flag is set and the catalog already
			/// exists.
			/// </summary>
			public override void AttachDatabase () {
				string databaseName = GetValue (DBCatalogArg.ID);
				string fileName = GetValue (FilenameArg.ID);
				bool dropOldDB = IsPresent (DropExistingArg.ID) && GetArgument<DropExistingArg> ().IsTrue;
				bool shrink = IsPresent (DBShrinkArg.ID) && GetArgument<DBShrinkArg> ().IsTrue;

				if ( dropOldDB && ExistsDatabase (databaseName) ) {
					Logger.Debug ("Dropping old database...");
					Connection.DropDatabase (databaseName);
					Logger.Debug ("Dropping old database... done");
				}
				Logger.Debug ("Attaching new database...");
				Connection.AttachDatabaseFile (databaseName, fileName);
				Logger.Debug ("Attaching new database... done");
				if ( shrink ) {
					Logger.Debug ("Shrinking the database...");
					// The "use" prefix makes sys.database_files list the files of the newly
					// attached database rather than the current one.
					string query = string.Format ("use {0} select file_id,physical_name from sys.database_files;", QuoteName (databaseName));
					DataTable filesInDB = SqlConnection.Execute (query);
					if ( filesInDB != null && filesInDB.Rows.Count > 0 ) {
						IEnumerable<string []> filenames = GetFilenames (filesInDB.Rows);
						foreach ( string [] fileAndPath in filenames ) {
							Logger.Debug ("Shrinking '{0}'", fileAndPath [1]);
							// Each file is shrunk by its file_id; the physical path is used only
							// for logging.
							query = string.Format ("use {0}; dbcc shrinkfile ({1}) WITH NO_INFOMSGS;", QuoteName (databaseName), fileAndPath [0]);
							SqlConnection.ExecuteNonQuery (query);
						}
					}
					Logger.Debug ("Shrinking the database... done");
				}
			}

			public override void DetachDatabase () {
				string databaseName = GetValue (DBCatalogArg.ID);

				Logger.Debug ("Detaching database...");
				Connection.DetachDatabaseFile (databaseName);
				Logger.Debug ("Detaching database... done");
			}

			private bool ExistsDatabase (string dbname) {
				// The name comparison ignores case, so "Repo" matches an existing "REPO".
				return Connection.GetListOfDatabases ().Any (otherdb => (string.Compare (otherdb, dbname, true) == 0));
			}

			/// <summary>
			/// Bracket-quotes a name and doubles any closing bracket, so a]b becomes [a]]b]; null
			/// becomes [].
			/// </summary>
			private static string QuoteName (string name) {
				return "[" + (name ?? string.Empty).Replace ("]", "]]") + "]";
			}

			/// <summary>
			/// Yields pairs of file_id as text and physical_name, lazily as the caller iterates.
			/// The cast to string throws if physical_name is DBNull.
			/// </summary>
			private static IEnumerable<string []> GetFilenames (DataRowCollection rows) {
				foreach ( DataRow row in rows ) {
					yield return new string [] { row ["file_id"].ToString (), (string) row ["physical_name"] };
				}
			}
		}

		#endregion

		#region OracleAdminConnection

		/// <summary>
		/// Oracle schemas are handled as a user plus a tablespace, so attach and detach take a
		/// tablespace online or offline.
		/// </summary>
		private sealed class OracleAdminConnection : DbAdminConnection {
			private readonly IArgumentProvider _tablespaceArguments;
			private IOracleServerAdministration _conn;

			public OracleAdminConnection (IArgumentProvider connectionArguments, IArgumentProvider tablespaceArguments)
				: base (connectionArguments) {
				_tablespaceArguments = tablespaceArguments;
			}

			protected override AlnoLix.Tools.Configuration.DatabaseProviderType Provider {
				get {
					return AlnoLix.Tools.Configuration.DatabaseProviderType.Oracle;
				}
			}

			private IOracleServerAdministration Connection {
				get {
					return _conn ?? (_conn = CreateConnection<IOracleServerAdministration> ());
				}
			}

			protected override IDWCoreSQL SqlConnection {
				get {
					return Connection;
				}
			}

			protected override void Close () {
				if ( _conn != null ) {
					_conn.Close ();
				}
			}

			public override void RunSqlScript (string scriptFile) {
				Connection.ExecuteNonQueries (scriptFile, true);
			}

			public override void CreateSchema (string scriptFile) {
				string username = _tablespaceArguments.GetValue (DBUserArg.ID);
				string password = _tablespaceArguments.GetArgument<DBPasswordArg> ().Password;
				string tablespace = _tablespaceArguments.GetValue (TablespaceArg.ID);
				// The false passed with CreateInExisting is handed to GetValue together with the
				// argument id.
				bool overrideTestFlag = _tablespaceArguments.GetValue (CreateInExistingArg.ID, false);

				Connection.CreateSchema (scriptFile, username, password, tablespace, overrideTestFlag);
			}

			public override void DropSchema () {
				string username = _tablespaceArguments.GetValue (DBUserArg.ID);
				string tablespace = _tablespaceArguments.GetValue (TablespaceArg.ID);

				Connection.DropSchema (username, tablespace);
			}

			public override void AttachDatabase () {
				string tablespace = _tablespaceArguments.GetValue (TablespaceArg.ID);
				string query = string.Format ("alter tablespace {0} online", QuoteIdentifier (tablespace));
				SqlConnection.ExecuteNonQuery (query);
			}

			public override void DetachDatabase () {
				string tablespace = _tablespaceArguments.GetValue (TablespaceArg.ID);
				string query = string.Format ("alter tablespace {0} offline normal", QuoteIdentifier (tablespace));
				SqlConnection.ExecuteNonQuery (query);
			}

			/// <summary>
			/// A name that starts with a letter and holds only letters, digits, _, $ or # is left
			/// unquoted, so USERS stays USERS. Any other name is wrapped in double quotes with
			/// inner quotes doubled, so my ts becomes "my ts" and null becomes "". Oracle matches
			/// quoted names case-sensitively and folds unquoted ones to upper case.
			/// </summary>
			private static string QuoteIdentifier (string name) {
				string value = name ?? string.Empty;
				if ( Regex.IsMatch (value, "^[A-Za-z][A-Za-z0-9_$#]*$") ) {
					return value;
				}

				return "\"" + value.Replace ("\"", "\"\"") + "\"";
			}
		}

		#endregion
	}
}
