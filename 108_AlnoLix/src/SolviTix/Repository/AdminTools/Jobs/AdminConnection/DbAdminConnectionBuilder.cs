/*
 * Chooses and builds the SQL Server or Oracle administration connection for a job: RunMicrosoft
 * and RunOracle each store a connection object in Result. Connection arguments feed the connection
 * string. A second argument set, which defaults to the same one, supplies the Oracle user,
 * password, tablespace and create flag; the SQL Server variant reads everything from its
 * connection arguments. Each variant creates its administration object on first use and closes it
 * on Dispose only if it was created.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Logging;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Jobs.Execution;
using AlnoLix.ServerAPI.Administration;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Jobs.AdminConnection
{
    class DbAdminConnectionBuilder : ProviderArgService<Jobs.AdminConnection.DbAdminConnection>
    {
        private static readonly ILogger _logger
            = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IArgumentProvider _schemaArguments;
        private readonly IArgumentProvider _connectionArguments;

        /// <summary>
        /// Uses one argument set for both roles, for jobs whose schema values come from the same
        /// command line as the connection.
        /// </summary>
        public DbAdminConnectionBuilder(IArgumentProvider connectionArguments)
            : this(connectionArguments, connectionArguments)
        { }

        public DbAdminConnectionBuilder(IArgumentProvider connectionArguments, IArgumentProvider schemaArguments)
        {
            _schemaArguments = schemaArguments;
            _connectionArguments = connectionArguments;
        }

        public override void RunMicrosoft()
        {
            // The SQL Server variant is given only the connection arguments, so schema values such
            // as the catalog come from there too.
            Result = new MicrosoftAdminConnection(_connectionArguments);
        }

        public override void RunOracle()
        {
            Result = new OracleAdminConnection(_connectionArguments, _schemaArguments);
        }

        sealed class MicrosoftAdminConnection : DbAdminConnection
        {
            /// <summary>
            /// Null until Connection is first read; Close checks it, so disposing an unused
            /// connection does nothing.
            /// </summary>
            private ISqlServerAdministration _conn;

            public MicrosoftAdminConnection(IArgumentProvider arguments)
                : base(arguments)
            { }

            protected override DatabaseProviderType Provider
            {
                get
                {
                    return DatabaseProviderType.SqlServer2000;
                }
            }

            private ISqlServerAdministration Connection
            {
                get
                {
                    // Creates the administration object once and reuses it, so every operation on
                    // this instance shares one connection.
                    return _conn ?? (_conn = CreateConnection<ISqlServerAdministration>());
                }
            }

            protected override AlnoLix.ServerAPI.Database.ISqlExec SqlExecConnection
            {
                get
                {
                    return Connection;
                }
            }

            protected override void Close()
            {
                if (_conn != null)
                    _conn.Close();
            }

            public override void RunSqlScript(string scriptFile)
            {
                Connection.ExecuteNonQueries(scriptFile, true);
            }

            public override void CreateSchema(string scriptFile)
            {
                // Null means the create-in-existing argument was absent. That selects the overload
                // without the flag, so the library's own default applies instead of a forced
                // false.
                bool? createInExisting = null;
                if (IsPresent(CreateInExistingArg.ID))
                    createInExisting = GetArgument<CreateInExistingArg>().IsTrue;
                var schemaname = GetValue(DBCatalogArg.ID);
                if (createInExisting.HasValue)
                    Connection.CreateSchema(schemaname, scriptFile, createInExisting.Value);
                else
                    Connection.CreateSchema(schemaname, scriptFile);
            }

            public override void DropSchema()
            {
                var schemaname = GetValue(DBCatalogArg.ID);
                // DropSchema drops the whole database named by the catalog argument.
                Connection.DropDatabase(schemaname);
            }

            public override void AttachDatabase()
            {
                var dbname = GetValue(DBCatalogArg.ID);
                var filename = GetValue(FilenameArg.ID);
                // Dropping needs the flag argument to be present and true, and a database of that
                // name to exist; otherwise the attach runs without a drop.
                var drop = 
                        IsPresent(DropExistingArg.ID) 
                    &&  GetArgument<DropExistingArg>().IsTrue;
                var shrink = IsPresent(DBShrinkArg.ID) && GetArgument<DBShrinkArg>().IsTrue;

                if (drop && ExistsDatabase(dbname))
                {
                    _logger.Debug("Dropping old database...");
                    Connection.DropDatabase(dbname);
                    _logger.Debug("Dropping old database... done");
                }
                _logger.Debug("Attaching new database...");
                Connection.AttachDatabaseFile(dbname, filename);
                _logger.Debug("Attaching new database... done");

                if (shrink)
                {
                    _logger.Debug("Shrinking the database...");
                    // Lists the attached database's files by id. The catalog name is
                    // bracket-quoted because it comes from the command line.
                    var sql = string.Format("use {0} select file_id,physical_name from sys.database_files;", QuoteName(dbname));
                    var table = Connection.Execute(sql);
                    if (table != null && table.Rows.Count > 0)
                    {
                        var filenames = FileNames(table.Rows);

                        // Shrinks each file separately by its numeric file_id, switching to the
                        // database in the same batch. A null or empty result skips shrinking but
                        // still logs done.
                        foreach (var file in filenames)
                        {
                            _logger.Debug("Shrinking '{0}'", file[1]);
                            sql = string.Format("use {0}; dbcc shrinkfile ({1}) WITH NO_INFOMSGS;", QuoteName(dbname), file[0]);
                            Connection.ExecuteNonQuery(sql);
                        }
                    }
                    _logger.Debug("Shrinking the database... done");
                }
            }

            public override void DetachDatabase()
            {
                var dbname = GetValue(DBCatalogArg.ID);
                _logger.Debug("Detaching database...");
                Connection.DetachDatabaseFile(dbname);
                _logger.Debug("Detaching database... done");
            }

            private bool ExistsDatabase(string dbname)
            {
                // Compares names case-insensitively, so an existing 'Repo' counts as a match for
                // 'repo'.
                return Connection.GetListOfDatabases().Any(otherdb => string.Compare(otherdb, dbname, true) == 0);
            }

            /// <summary>
            /// Bracket-quotes an identifier by doubling each closing bracket, so a]b becomes [a]]b]
            /// and null becomes [].
            /// </summary>
            private static string QuoteName(string name)
            {
                return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
            }

            /// <summary>
            /// Yields id and physical-path pairs lazily from rows already loaded. physical_name is
            /// cast to string, so a DBNull there throws InvalidCastException.
            /// </summary>
            private static IEnumerable<string[]> FileNames(System.Data.DataRowCollection rows)
            {
                foreach (System.Data.DataRow row in rows)
                {
                    var fileid = row["file_id"].ToString();
                    var physicalName = (string)row["physical_name"];
                    yield return new[] { fileid, physicalName };
                }
            }
            
        }

        sealed class OracleAdminConnection : DbAdminConnection
        {
            /// <summary>
            /// Argument set for user, password, tablespace and create flag; it may be the same
            /// object as the connection arguments.
            /// </summary>
            private readonly IArgumentProvider _tablespaceArguments;
            private IOracleServerAdministration _conn;

            public OracleAdminConnection(IArgumentProvider connectionArguments, IArgumentProvider tablespaceArguments)
                : base(connectionArguments)
            {
                _tablespaceArguments = tablespaceArguments;
            }

            protected override DatabaseProviderType Provider
            {
                get
                {
                    return DatabaseProviderType.Oracle9i;
                }
            }

            private IOracleServerAdministration Connection
            {
                get
                {
                    return _conn ?? (_conn = CreateConnection<IOracleServerAdministration>());
                }
            }

            protected override AlnoLix.ServerAPI.Database.ISqlExec SqlExecConnection
            {
                get
                {
                    return Connection;
                }
            }

            protected override void Close()
            {
                if (_conn != null)
                    _conn.Close();
            }

            public override void RunSqlScript(string scriptFile)
            {
                Connection.ExecuteNonQueries(scriptFile, true);
            }

            public override void CreateSchema(string scriptFile)
            {
                var dbuser = _tablespaceArguments.GetValue(DBUserArg.ID);
                var dbpassword = _tablespaceArguments.GetArgument<DBPasswordArg>().Password;
                var dbtablespace = _tablespaceArguments.GetValue(TablespaceArg.ID);
                // Unlike the SQL Server variant, this reads the create-in-existing argument with a
                // false default and always passes a value.
                var createInExisting = _tablespaceArguments.GetValue(CreateInExistingArg.ID, false);
                Connection.CreateSchema(scriptFile, dbuser, dbpassword, dbtablespace, createInExisting);
            }

            public override void DropSchema()
            {
                // Drops by user and tablespace, without the password that the create step needs.
                var dbuser = _tablespaceArguments.GetValue(DBUserArg.ID);
                var dbtablespace = _tablespaceArguments.GetValue(TablespaceArg.ID);
                Connection.DropSchema(dbuser, dbtablespace);
            }

            public override void AttachDatabase()
            {
                // On Oracle, attaching and detaching only run a statement that switches the named
                // tablespace online or offline; the catalog and filename arguments are not read.
                var tablespace = _tablespaceArguments.GetValue(TablespaceArg.ID);
                var online = string.Format("alter tablespace {0} online", QuoteIdentifier(tablespace));
                Connection.ExecuteNonQuery(online);
            }

            public override void DetachDatabase()
            {
                var tablespace = _tablespaceArguments.GetValue(TablespaceArg.ID);
                // OFFLINE NORMAL is Oracle's normal offline mode, which checkpoints the
                // tablespace's data files before taking it offline.
                var offline = string.Format("alter tablespace {0} offline normal", QuoteIdentifier(tablespace));
                Connection.ExecuteNonQuery(offline);
            }

            /// <summary>
            /// Builds a double-quoted Oracle identifier: the name is upper-cased and any embedded
            /// double quotes are removed. So my"ts becomes "MYTS", and null becomes "".
            /// </summary>
            private static string QuoteIdentifier(string name)
            {
                return "\"" + (name ?? string.Empty).ToUpperInvariant().Replace("\"", string.Empty) + "\"";
            }
        }
    }
}
