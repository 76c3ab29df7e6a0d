/*
 * Administers an Oracle server through an OracleOPDConnector built from a connection string. It
 * reads the server version and host, checks the version against a configured minimum, lists
 * schemas and tablespaces, and creates, fills, drops, exports and imports schemas. The connector,
 * the connection string builder and the culture are shared state: Init must run with a culture
 * before most queries, and only Init, Execute and ExecuteNonQuery rebuild the connector after
 * Close has cleared it. Script text goes through PrepareStatements, which marks slash separators,
 * strips comments with RemoveComments and splits the text into statements that ExecuteStatements
 * or ExecuteNonQueries trim and run in order. CreateSchema switches the connection to the new user
 * and restores the old one afterwards, while ImportSchema reconnects as the schema owner and then
 * closes.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Administration;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using Oracle.DataAccess.Client;

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// administration class
    /// </summary>
    public sealed class OracleAdministration : IOracleServerAdministration
    {
        /// <summary>
        /// Separator that PrepareStatements puts on its own line wherever a script line holds only
        /// a slash, and then splits on. It must not appear in script text, because every occurrence
        /// splits a statement.
        /// </summary>
        private const char CbTagCommentMultiStatement = '\0';
        private const string YingCommentTag = "--";
        private const string YangCommentTag = "/*";
        private const string YingCommentTag2 = "\n";
        private const string YangCommentTag2 = "*/";

        /// <summary>
        /// Connector used by every query. Close sets it to null, and only Init, Execute and
        /// ExecuteNonQuery create a new one from m_ConnectionString.
        /// </summary>
        private OracleOPDConnector m_Connector;
        private DWCoreOracleConnectionStringBuilder m_ConnectionStringBuilder;
        /// <summary>
        /// Culture handed to the connector's Init. It stays empty until Init(string) stores one.
        /// </summary>
        private string m_Culture = string.Empty;
        private string m_ConnectionString = string.Empty;
        /// <summary>
        /// Password remembered by CreateSchema so that ImportSchema can later reconnect as the
        /// schema owner. It stays empty if no non-empty password was ever passed in.
        /// </summary>
        private string m_Password = string.Empty;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleAdministration"/> class.
        /// </summary>
        public OracleAdministration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleAdministration"/> class.
        /// </summary>
        public OracleAdministration(DWCoreConnectionStringBuilderBase ConnectionStringBuilder)
        {
            // The cast requires an Oracle builder, so any other builder type throws
            // InvalidCastException here. The connector always receives the ToString(true)
            // rendering, while the ConnectionString getter returns ToString(false).
            m_ConnectionStringBuilder = (DWCoreOracleConnectionStringBuilder)ConnectionStringBuilder;
            m_ConnectionString = m_ConnectionStringBuilder.ToString(true);
            m_Connector = new OracleOPDConnector(m_ConnectionString);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OracleAdministration"/> class.
        /// </summary>
        public OracleAdministration(string ConnectionString)
        {
            // The raw text is parsed into a builder and rendered again with ToString(true), so the
            // connector gets the builder's form, not the caller's text.
            m_ConnectionStringBuilder = new DWCoreOracleConnectionStringBuilder(ConnectionString);
            m_ConnectionString = m_ConnectionStringBuilder.ToString(true);
            m_Connector = new OracleOPDConnector(m_ConnectionString);
        }

        #endregion

        #region IDatabaseAdministration Member

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version
        {
            get
            {
                string version = string.Empty;

                // Goes through Execute, so a connector cleared by Close is recreated here. Each
                // row of v$version holds one banner line.
                DataTable tbl = Execute("select * from v$version");

                var parser = new OracleVersionParser();
                // Stops at the first row whose single string column the parser accepts. Because
                // version is an out argument, when no row matches, the result is whatever the last
                // TryGet call wrote, or the empty string if no row reached TryGet.
                foreach (DataRow row in tbl.Rows)
                {
                    string item;
                    if (TryReadSingleValue(row, out item) && parser.TryGet(item, out version))
                    {
                        break;
                    }
                }

                return version;
            }
        }

        /// <summary>
        /// Gets the minimal supported version.
        /// </summary>
        /// <value>The minimal supported version.</value>
        public string MinimalSupportedVersion
        {
            get
            {
                // Comes from configuration as a dotted string that IsVersionSupported splits on
                // dots.
                return ConfigurationFactory.OracleServerVersion.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is version supported.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is version supported; otherwise, <c>false</c>.
        /// </value>
        public bool IsVersionSupported
        {
            get
            {
                var result = true;
                string[] minVersion = MinimalSupportedVersion.Split('.');
                string currentVersion = Version;
                // A missing or empty server version counts as unsupported.
                if (string.IsNullOrEmpty(currentVersion))
                {
                    return false;
                }
                string[] version = currentVersion.Split('.');
                for (int i = 0; i < minVersion.Length && i < version.Length; i++)
                {
                    if (int.Parse(version[i]) > int.Parse(minVersion[i]))
                    {
                        //bigger version da
                        break;
                    }
                    if (int.Parse(version[i]) < int.Parse(minVersion[i]))
                    {
                        //kleinere Version, nien da
                        result = false;
                        break;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Initializes the specified culture.
        /// </summary>
        /// <param name="Culture">The culture.</param>
        public void Init(string Culture)
        {
            // Init is the only point where the connection string is rebuilt from the builder.
            // Changes made through the ConnectionString or ConnectionStringBuilder setters reach
            // the connector only after this call.
            m_Culture = Culture;

            if (m_ConnectionStringBuilder != null)
            {
                m_ConnectionString =
                    m_ConnectionStringBuilder.ToString(true);
            }

            // An existing connector is reused and given the new string. A null one, for example
            // after Close, is created fresh.
            if (m_Connector == null)
            {
                m_Connector = new OracleOPDConnector(m_ConnectionString);
            }
            else
            {
                m_Connector.ConnectionString = m_ConnectionString;
            }

            // IsValidConnection treats a successful connector Init as proof that the connection
            // works.
            m_Connector.Init(m_Culture);
        }

        /// <summary>
        /// Get or set the db's connection string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Returns the builder's ToString(false) rendering, not the cached
                // m_ConnectionString.
                return m_ConnectionStringBuilder.ToString(false);
            }
            set
            {
                // Replaces only the builder. m_ConnectionString and the connector keep the old
                // value until Init runs.
                m_ConnectionStringBuilder = new DWCoreOracleConnectionStringBuilder(value);
            }
        }

        /// <summary>
        /// Gets or sets the connection string builder.
        /// </summary>
        /// <value>The connection string builder.</value>
        public DWCoreConnectionStringBuilderBase ConnectionStringBuilder
        {
            get
            {
                return m_ConnectionStringBuilder;
            }
            set
            {
                // The cast throws InvalidCastException for any builder that is not an Oracle
                // builder. As with the ConnectionString setter, the connector picks up the change
                // only at the next Init.
                m_ConnectionStringBuilder = (DWCoreOracleConnectionStringBuilder)value;
            }
        }

        /// <summary>
        /// Get the db server's host name.
        /// </summary>
        public string HostName
        {
            get
            {
                string returnValue;
                try
                {
                    // Tries UTL_INADDR first and, on any error, falls back to the SERVER_HOST
                    // context value. An error from the fallback query propagates to the caller.
                    try
                    {
                        var strSQL = "SELECT UPPER(UTL_INADDR.get_host_name) as HOST_NAME FROM dual";
                        returnValue = (string)m_Connector.RunSqlScalar(strSQL);
                    }
                    catch
                    {
                        var strSQL = "SELECT UPPER(SYS_CONTEXT('USERENV','SERVER_HOST')) as HOST_NAME FROM dual";
                        returnValue = (string)m_Connector.RunSqlScalar(strSQL);
                    }

                    // A null scalar becomes the empty string so that Trim cannot throw.
                    if (returnValue == null)
                    {
                        returnValue = string.Empty;
                    }

                    returnValue = returnValue.Trim();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get the db server's instance name.
        /// </summary>
        public string InstanceName
        {
            get
            {
                string returnValue;
                try
                {
                    // HostName is read again when the result is built, so the host is queried
                    // twice. The result joins host, host, database name and schema with
                    // backslashes, for example H\H\DB\APP.
                    string hostName = HostName;
                    string strSQL = @"SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') as SCHEMANAME FROM DUAL";
                    // The current schema and the database name are each read as scalars, mapped
                    // from null to empty, and trimmed.
                    var schemaName = (string)m_Connector.RunSqlScalar(strSQL);
                    if (schemaName == null)
                    {
                        schemaName = string.Empty;
                    }

                    schemaName = schemaName.Trim();
                    strSQL = @"SELECT SYS_CONTEXT ('USERENV', 'DB_NAME') FROM DUAL";
                    var dbname = (string)m_Connector.RunSqlScalar(strSQL);
                    if (dbname == null)
                    {
                        dbname = string.Empty;
                    }

                    dbname = dbname.Trim();
                    returnValue = hostName + "\\" + HostName + "\\" + dbname + "\\" + schemaName;
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Gets the provider information.
        /// </summary>
        /// <returns></returns>
        public string GetProviderInformation()
        {
            string returnValue = string.Empty;
            try
            {
                // Reads sys.v_$version directly rather than going through Execute. A null
                // connector therefore throws here instead of being recreated.
                using (DataTable reader = m_Connector.RunSql("select banner from sys.v_$version"))
                {
                    // Every banner row is joined with semicolons, so rows A and B give "A;B". A
                    // null table or a table without columns yields the empty string.
                    if (reader != null && reader.Columns.Count > 0)
                    {
                        var versionStr = new StringBuilder();

                        foreach (DataRow row in reader.Rows)
                        {
                            if (versionStr.Length > 0)
                            {
                                versionStr.Append(";");
                            }

                            versionStr.Append(row[0].ToString());
                        }

                        returnValue = returnValue + versionStr;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnValue;
        }

        /// <summary>
        /// Determines whether [is valid connection] [the specified throw exception].
        /// </summary>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <returns>
        /// 	<c>true</c> if [is valid connection] [the specified throw exception]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValidConnection(bool throwException)
        {
            try
            {
                // Validity means the connector's Init succeeds, and the connection is closed
                // straight after. A null connector left by Close raises NullReferenceException,
                // which is handled like any other error.
                m_Connector.Init(m_Culture);
                m_Connector.Close();
            }
            catch (Exception ex)
            {
                if (throwException)
                {
                    throw ex;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disconnect from the db.
        /// </summary>
        public void Close()
        {
            if (m_Connector != null)
            {
                m_Connector.Close();
                // Clearing the reference lets Execute, ExecuteNonQuery and Init build a fresh
                // connector later. Other members use m_Connector directly and need one to exist.
                m_Connector = null;
            }
        }

        /// <summary>
        /// Executes the non queries from a specified file
        /// </summary>
        /// <param name="statementsFile">The filepath.</param>
        /// <returns>true in case of success, otherwise false</returns>
        public bool ExecuteNonQueries(string statementsFile, bool throwException = true)
        {
            // A missing file or a null path is an argument error whatever throwException says.
            // That flag only governs failing statements.
            if (statementsFile == null || !File.Exists(statementsFile))
            {
                throw new DWCoreArgumentException(string.Format("There is no such file: '{0}'", statementsFile));
            }

            if (m_Connector == null)
            {
                throw new DWCoreException("Administration connection is not initialized");
            }

            bool returnValue = true;

            // The file is read with File.ReadAllText, not with the encoding fallback of ReadFile
            // that FillSchema uses.
            string tsData = File.ReadAllText(statementsFile);
            IEnumerable<string> statements = PrepareStatements(tsData);

            int index = -1;
            foreach (string statement in statements)
            {
                string query = statement.TrimEnd(' ');
                // Plain SQL loses its trailing semicolons, but text containing " begin " or
                // "create or replace package" keeps them, because a PL/SQL block needs its final
                // END;. Since PrepareStatements turned line feeds into spaces, a BEGIN on its own
                // line still matches " begin ".
                if (query.ToLowerInvariant().IndexOf(" begin ") == -1 && query.ToLowerInvariant().IndexOf("create or replace package") == -1)
                {
                    query = query.TrimEnd(';');
                }
                query = query.TrimStart(' ');
                // The index counts every piece, empty ones included, so the logged index equals
                // the statement's position in the split script.
                index += 1;
                try
                {
                    if (query.Length > 0)
                    {
                        m_Connector.RunSqlVoid(query);
                    }
                }
                catch (Exception ex)
                {
                    // The error message quotes at most the first 200 characters, followed by
                    // "(..)".
                    query = query.Length > 200 ? query.Substring(0, 200) + "(..)" : query;
                    var message =
                        string.Format("OracleAdministration.ExecuteNonQueries: Failed to execute statement (index:{0}):\n{1}",
                                      index, query);
                    LOG.WriteError(ex, message);
                    if (throwException)
                    {
                        throw new DWCoreException(ex, message);
                    }

                    // With throwException false, the first failure is logged, the loop stops, and
                    // later statements are never run.
                    returnValue = false;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the schemas that hold a DWCore (an sObjStore table).
        /// </summary>
        public string[] GetListOfDWCores()
        {
            // A schema is listed when it owns a table named SOBJSTORE that is visible through
            // ALL_TABLES. Owners come back sorted.
            DataTable table = m_Connector.RunSql("SELECT OWNER FROM ALL_TABLES WHERE TABLE_NAME='SOBJSTORE' ORDER BY OWNER");
            return table.Rows.Cast<DataRow>().Select(row => row["OWNER"].ToString()).ToArray();
        }

        /// <summary>
        /// Gets the list of tablespaces.
        /// </summary>
        public string[] GetListOfTablespaces()
        {
            // Reads tablespace names from DBA_TABLESPACES, sorted by name.
            DataTable table = m_Connector.RunSql("SELECT TABLESPACE_NAME FROM DBA_TABLESPACES ORDER BY TABLESPACE_NAME");
            return table.Rows.Cast<DataRow>().Select(row => row["TABLESPACE_NAME"].ToString()).ToArray();
        }

        /// <summary>
        /// Gets the default tablespace.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <returns></returns>
        public string GetDefaultTablespace(string username)
        {
            string result = null;
            try
            {
                // A null or empty username, an unknown user or any query error all give the empty
                // string.
                if (!string.IsNullOrEmpty(username))
                {
                    // Oracle's UPPER matches the name case-insensitively, and EscapeLiteral
                    // doubles any quotes inside it.
                    string sql =
                        string.Format("SELECT DEFAULT_TABLESPACE FROM SYS.DBA_USERS WHERE USERNAME=UPPER('{0}')",
                                      EscapeLiteral(username));
                    result = (string)m_Connector.RunSqlScalar(sql);
                }
            }
            catch
            {
                // nothing to do
            }

            return result ?? string.Empty;
        }

        /// <summary>
        /// Drop user(Schema) and its table space.
        /// </summary>
        public void DropSchema(string SchemaName, string TableSpaceName)
        {
            try
            {
                // Every session of the user is ended first, because Oracle refuses to drop a user
                // that is still connected. The loop pauses one second after each kill.
                string statement = string.Format("SELECT SID, SERIAL# FROM V$SESSION WHERE USERNAME=UPPER('{0}')", EscapeLiteral(SchemaName));
                DataTable reader = m_Connector.RunSql(statement);
                foreach (DataRow dataRow in reader.Rows)
                {
                    string qry = string.Format("ALTER SYSTEM KILL SESSION '{0}, {1}' IMMEDIATE", dataRow["SID"].ToString(), dataRow["SERIAL#"].ToString());
                    m_Connector.RunSqlVoid(qry);
                    Thread.Sleep(1000);
                }

                string sqlcountsess = string.Format("SELECT COUNT(*) FROM V$SESSION WHERE USERNAME=UPPER('{0}')", EscapeLiteral(SchemaName));
                // Polls the session count up to six times, ten seconds apart (at most about a
                // minute), and goes on to the drop whether or not the count reached zero.
                for (int i = 0; i < 6; i++)
                {
                    var nums = m_Connector.RunSqlScalar(sqlcountsess);
                    // The count is compared as the text "0", so the numeric type of the scalar
                    // does not matter.
                    if (nums != null && nums.ToString() == "0")
                    {
                        break;
                    }

                    Thread.Sleep(10000);
                }

                // CASCADE also removes the objects the user owns. The schema name is placed into
                // the statement unquoted.
                string sql = string.Format("DROP USER {0} CASCADE", SchemaName);
                m_Connector.RunSqlVoid(sql);

                //check Tablespacename
                if ((TableSpaceName != null) && (TableSpaceName.Length > 0))
                {
                    // The tablespace is dropped only after its user is gone, and only when a
                    // non-empty name was given.
                    sql = "DROP TABLESPACE " + TableSpaceName;
                    m_Connector.RunSqlVoid(sql);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the db schema and user.
        /// </summary>
        /// <param name="SchemaScriptFilename">SchemaScript filename.</param>
        /// <param name="UserName">Username of the DWCore.</param>
        /// <param name="Password">Password of the DWCore user.</param>
        /// <param name="TablespaceName">Tablespace name for DWCore.</param>
        /// <param name="useExistingTS">In case user try to create new schema the flag allows you use existing table space</param>
        public void CreateSchema(string SchemaScriptFilename, string UserName, string Password, string TablespaceName, bool useExistingTS = false)
        {
            LOG.WriteDebug(LogDWCore.System, "OracleAdministration.CreateSchema:" + SchemaScriptFilename + ":" + UserName);

            //storing the param in member only, to update the connection for ConfigurationWizzard (Backup)
            if (!string.IsNullOrEmpty(Password))
            {
                // Only a non-empty password replaces the stored one. ImportSchema later reconnects
                // with it.
                m_Password = Password;
            }

            //store the values to roll back (in case of error)
            string connectionString = m_ConnectionString;
            var connectionStringBuilder = m_ConnectionStringBuilder;
            var connector = m_Connector;

            try
            {
                //create tablespace
                if (UserExist(UserName))
                {
                    LOG.WriteDebug(LogDWCore.Info, string.Format("User '{0}' already exists.", UserName));
                }

                var tablespaceExists = false;
                if (TablespaceExist(TablespaceName))
                {
                    tablespaceExists = true;
                    LOG.WriteDebug(LogDWCore.Info, string.Format("Tablespace '{0}' already exists. UseExistingTS:{1}", TablespaceName, useExistingTS));
                }
                // CreateTablespace also creates the user. When the tablespace exists and
                // useExistingTS is true, neither the tablespace nor the user is created here.
                if (!tablespaceExists || !useExistingTS)
                {
                    CreateTablespace(UserName, Password, TablespaceName);
                }

                // Builds a connection as the new user with default privilege instead of the
                // administrator's, so that FillSchema creates its objects in that user's schema.
                m_ConnectionStringBuilder = new DWCoreOracleConnectionStringBuilder(m_ConnectionString);
                m_ConnectionStringBuilder.UserID = UserName;
                m_ConnectionStringBuilder.Password = Password;
                m_ConnectionStringBuilder.DBAPrivilege = OracleDBAPrivileg.Default;
                m_ConnectionString = m_ConnectionStringBuilder.ToString(true);

                m_Connector = new OracleOPDConnector(m_ConnectionString);
                m_Connector.Init(m_Culture);

                // Runs the schema script as the new user. The first failing statement throws and
                // lands in the catch below.
                FillSchema(SchemaScriptFilename);
            }
            catch (Exception ex)
            {
                // Any failure is wrapped in a DWCoreException that carries the inner exception's
                // message.
                throw new DWCoreException(ex.Message, ex);
            }
            finally
            {
                //roll back the values
                m_ConnectionString = connectionString;
                m_ConnectionStringBuilder = connectionStringBuilder;
                m_Connector = connector;
            }
        }

        /// <summary>
        /// Exports the db schema
        /// </summary>
        public string ExportSchema(string SchemaName, string DataFileName, string ExportConnectionString)
        {
            try
            {
                // Runs the exp command line, built from the arguments as given, and waits for it
                // to finish. A non-zero exit code becomes a DWCoreException naming the schema and
                // the code.
                var exeFile = new TempFileCollection("C:\\temp");

                string cmd = "exp " + ExportConnectionString + " FILE=" + DataFileName + " OWNER=" + SchemaName;
                string stdout = string.Empty;
                string stderr = string.Empty;
                int exitCode = Executor.ExecWaitWithCapture(cmd, exeFile, ref stdout, ref stderr);
                if (exitCode != 0)
                {
                    throw new DWCoreException("Export of schema '{0}' failed with exit code {1}", SchemaName, exitCode);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Returns the data file path exactly as it was passed in.
            return DataFileName;
        }

        /// <summary>
        /// Imports the db schema.
        /// </summary>
        public void ImportSchema(string SchemaName, string DataFileName, string ImportConnectionString)
        {
            // Records a real failure. It stays false on success and on a timeout, and only then
            // does the finally block reconnect.
            bool e = false;

            try
            {
                var exeFile = new TempFileCollection("C:\\temp");

                // Imports from and into the same schema name. The file path is quoted, and the
                // connect string is inserted unquoted.
                string cmd = "imp " + ImportConnectionString + " FILE=\"" + DataFileName + "\" FROMUSER=" + SchemaName + " TOUSER=" + SchemaName;
                string stdout = string.Empty;
                string stderr = string.Empty;
                int exitCode = Executor.ExecWaitWithCapture(cmd, exeFile, ref stdout, ref stderr);
                if (exitCode != 0)
                {
                    throw new DWCoreException("Import of schema '{0}' failed with exit code {1}", SchemaName, exitCode);
                }
            }
            catch (Exception ex)
            {
                //we busted also with timeoutexception this is ok
                if (!ex.Message.StartsWith("Timed out waiting for a "))
                {
                    // Any error that is not a timeout is flagged, so the reconnect is skipped, and
                    // then rethrown.
                    e = true;
                    throw ex;
                }
            }
            finally
            {
                if (!e)
                {
                    //after importing we reconnect as the schema owner
                    //and recompile dwbasic
                    string stmt = "DECLARE" + "\n";
                    stmt += "\t" + "iCount integer;" + "\n";
                    stmt += "BEGIN" + "\n";

                    // Reconnects as the schema owner using m_Password, which only an earlier
                    // CreateSchema call with a non-empty password sets. Init also overwrites
                    // m_Culture with de-DE.
                    m_ConnectionStringBuilder = new DWCoreOracleConnectionStringBuilder(m_ConnectionStringBuilder.ToString(true));
                    m_ConnectionStringBuilder.UserID = SchemaName;
                    m_ConnectionStringBuilder.Password = m_Password;
                    m_ConnectionStringBuilder.DBAPrivilege = OracleDBAPrivileg.Default;
                    Init("de-DE");

                    // The anonymous block calls DWBASIC.RECOMPILEALL only when exactly one valid
                    // DWBASIC package body exists among the user's objects.
                    stmt += "\t" + "SELECT COUNT(*) INTO iCount FROM USER_OBJECTS" + "\n";
                    stmt += "\t\t" + "WHERE OBJECT_NAME = 'DWBASIC'" + "\n";
                    stmt += "\t\t" + "AND OBJECT_TYPE = 'PACKAGE BODY'" + "\n";
                    stmt += "\t\t" + "AND STATUS = 'VALID';" + "\n";
                    stmt += "\t" + "IF (iCount = 1) THEN" + "\n";
                    stmt += "\t\t" + "DWBASIC.RECOMPILEALL;" + "\n";
                    stmt += "\t" + "END IF;" + "\n";
                    stmt += "END;";

                    m_Connector.RunSqlVoid(stmt);

                    // Close clears the connector, but the builder still points at the schema
                    // owner. A later Init therefore connects as that user.
                    Close();
                }
            }
        }

        /// <summary>
        /// Simply calls m_connector.RunSqlVoid()
        /// </summary>
        public void ExecuteNonQuery(string Sql)
        {
            // Null or empty SQL throws before the connection is touched.
            if (Sql == null || Sql.Length <= 0)
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            //check connection
            if (m_Connector == null)
            {
                // Recreates the connector after Close from the cached m_ConnectionString, not from
                // the builder.
                m_Connector = new OracleOPDConnector(m_ConnectionString);
                m_Connector.Init(m_Culture);
            }

            //execute
            m_Connector.RunSqlVoid(Sql);
        }

        /// <summary>
        /// Simply calls m_connector.RunSql(SQL)
        /// </summary>
        public DataTable Execute(string Sql)
        {
            // Has the same argument check and connector recreation as ExecuteNonQuery, but returns
            // the result table.
            if (Sql == null || Sql.Length <= 0)
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            //check connection
            if (m_Connector == null)
            {
                m_Connector = new OracleOPDConnector(m_ConnectionString);
                m_Connector.Init(m_Culture);
            }

            //execute
            DataTable result = m_Connector.RunSql(Sql);

            return result;
        }
        #endregion IDatabaseAdministration Member

        #region private member
        /// <summary>
        /// Creates the table space.
        /// </summary>
        private void CreateTablespace(string UserName, string Password, string TablespaceName)
        {
            //create tablespaces
            var sql = OracleConstants.CreateTablespaceQueries(TablespaceName);
            // The tablespace is created first, because CREATE USER names it as the user's default
            // tablespace and quota target.
            ExecuteStatements(sql);

            //create user
            sql = OracleConstants.CreateUserQueries(UserName, Password, TablespaceName);
            ExecuteStatements(sql);
        }

        /// <summary>
        /// Creates the DB schema.
        /// </summary>
        private void FillSchema(string SchemaFilename)
        {
            // Decodes the file through ReadFile's encoding fallback, splits it with
            // PrepareStatements, and stops at the first failing statement.
            string tsData = ReadFile(SchemaFilename);
            var sql = PrepareStatements(tsData);

            //execute all sql statements
            ExecuteStatements(sql);
        }

        /// <summary>
        /// Prepares the statements.
        /// </summary>
        /// <param name="sql">The SQL content of the file.</param>
        /// <returns></returns>
        private static IEnumerable<string> PrepareStatements(string sql)
        {
            //put every CREATE statement on one line followed by a special char
            //then we can easy parse the whole sql-file line by line
            //also we have to remove comments...
            //but first of all use an other lineandrowdelimiter, in case "/" is in the first line
            sql = sql.Replace("\r\n", "\n") + "\n";
            // Line endings were normalized and a line feed appended, so a slash on the last line
            // also matches "\n/\n". Both slash lines and existing "--~~~" lines become the
            // separator, and this happens before RemoveComments, which would otherwise delete
            // "--~~~" as a comment.
            sql = sql.Replace("\n/\n", "\n--~~~\n");
            sql = sql.Replace("\n--~~~\n", "\n" + CbTagCommentMultiStatement + "\n");

            //remove comments
            sql = RemoveComments(sql);

            //replace tabs and linefeeds with blanks for a better analysis
            sql = sql.Replace("\t", " ");
            // Line feeds turn into spaces only after comment removal, because "--" comments end at
            // a line feed. Example: "a;\n/\nb;" becomes "a; \0 b; ", which splits into "a; " and "
            // b; ".
            sql = sql.Replace("\n", " ");

            // The pieces are untrimmed and may be empty or blank. Callers trim them and skip the
            // empty ones.
            var stats = sql.Split(CbTagCommentMultiStatement);
            return stats;
        }

        /// <summary>
        /// Removes the comments.
        /// </summary>
        /// <param name="sSQL">The SQL.</param>
        /// <returns></returns>
        private static string RemoveComments(string sSQL)
        {
            string[] startCommentTags = { YingCommentTag, YangCommentTag };
            string[] endCommentTags = { YingCommentTag2, YangCommentTag2 };
            var oBuilder = new StringBuilder(sSQL);
            for (int iCommentTagTypeIndex = 0;
                   iCommentTagTypeIndex < startCommentTags.Length;
                   iCommentTagTypeIndex++)
            {
                // The position and offset restart for each pass, because the snapshot is rebuilt
                // from the builder after the previous pass.
                int iStartPosition = 0;
                int iOffSet = 0;
                string sStartCommentTag = startCommentTags[iCommentTagTypeIndex];
                string sEndCommentTag = endCommentTags[iCommentTagTypeIndex];
                sSQL = oBuilder.ToString();
                while (iStartPosition < sSQL.Length)
                {
                    try
                    {
                        // find index of starting comment tag
                        int iCommentStartIndex = sSQL.IndexOf(sStartCommentTag, iStartPosition);

                        // When no further start tag exists, the pass ends. A found comment is kept
                        // only when IsInlineComment reports an odd quote count in its span and the
                        // span also contains "||". Otherwise it is removed.
                        if (-1 == iCommentStartIndex)
                            break;

                        // find index of end tag
                        int iCommentEndIndex = sSQL.IndexOf(sEndCommentTag, iCommentStartIndex + 1);

                        // get the length of comment
                        int iCommentLength = (iCommentEndIndex - iCommentStartIndex) + 1 + (sEndCommentTag.Length - 1);

                        // check to see if the comment is "inline"
                        if (!IsInlineComment(sSQL.Substring(iCommentStartIndex, iCommentLength))
                            || (sSQL.IndexOf("||", iCommentStartIndex, iCommentLength) == -1))
                        {
                            // if the comment is not "inline" then it is ok to remove the comment
                            oBuilder.Remove(iCommentStartIndex - iOffSet, iCommentLength);

                            // incr offset to represent the number of characters removed
                            // from the comments
                            iOffSet += iCommentLength;
                            // Scanning resumes at the end tag's position in the snapshot. Removing
                            // a "--" comment also removes its line feed, so "a--c\nb" becomes
                            // "ab".
                            iStartPosition = iCommentEndIndex;
                        }
                        else
                        {
                            // if the comment is inline we leave the comment because we don't want to break the
                            // query, so move the starting position past the start tag
                            iStartPosition = iCommentStartIndex + sStartCommentTag.Length;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception, such as a missing end tag, ends only the current pass.
                        // Removals already made are kept.
                        break;
                    }
                }
            }
            return oBuilder.ToString();
        }

        /// <summary>
        /// Executes the query statements.
        /// </summary>
        /// <param name="stats">The arry of statements.</param>
        private void ExecuteStatements(IEnumerable<string> stats)
        {
            // Uses the same trimming rules as ExecuteNonQueries, but every statement is logged at
            // debug level, and the first failure is rethrown, so later statements are never run.
            int index = -1;
            foreach (string s in stats)
            {
                index += 1;
                string stat = s.TrimEnd(' ');
                if (stat.ToLowerInvariant().IndexOf(" begin ") == -1 && stat.ToLowerInvariant().IndexOf("create or replace package") == -1)
                {
                    stat = stat.TrimEnd(';');
                }
                stat = stat.TrimStart(' ');
                // Blank pieces from the split, such as the text after the last separator, are
                // skipped.
                if (stat.Length > 0)  // Skip empty strings
                {
                    try
                    {
                        LOG.WriteDebug(LogDWCore.OracleCommand, "OracleAdministration.ExecuteStatements: <{0}>", stat);
                        m_Connector.RunSqlVoid(stat);
                    }
                    catch (Exception ex)
                    {
                        if (200 < stat.Length)
                            stat = string.Format("{0} (...)", stat.Substring(0, 200));

                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether [is inline comment] [the specified my string].
        /// </summary>
        /// <param name="myString">My string.</param>
        /// <returns>
        /// 	<c>true</c> if [is inline comment] [the specified my string]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsInlineComment(string myString)
        {
            // Doubled quotes, the SQL escape for a quote, are dropped first. Splitting on single
            // quotes then turns n quotes into n+1 pieces, so an even piece count means an odd
            // number of quotes. For example, "-- it's\n" has one quote and two pieces, giving
            // true, while "-- 'x'\n" has two quotes and three pieces, giving false.
            myString = myString.Replace("''", string.Empty);
            var checker = myString.Split('\'');
            var totalSingle = checker.Length;
            return (totalSingle % 2 == 0);
        }

        /// <summary>
        /// Reads the file.
        /// </summary>
        /// <param name="Path">The path.</param>
        /// <returns></returns>
        private static string ReadFile(string Path)
        {
            // Reads all of the file's bytes into memory before trying any decoding.
            var fs = File.OpenRead(Path);
            var bin = new byte[fs.Length];
            fs.Read(bin, 0, (int)fs.Length);
            fs.Close();

            string content = string.Empty;
            var result = false;
            try
            {
                // Strict UTF-8, which throws on invalid bytes, is tried first. Invalid bytes send
                // the data to the UTF-16 fallback, and a leading byte order mark decoded as U+FEFF
                // is trimmed.
                var encoder = new UTF8Encoding(true, true);
                content = encoder.GetString(bin).TrimStart('\uFEFF');
                result = true;
            }
            catch
            {
            }

            if (!result)
            {
                try
                {
                    // The fallback decodes little-endian UTF-16 after skipping the first two
                    // bytes, a byte order mark. If that also throws, for example on a one-byte
                    // file, the empty string is returned.
                    var encoder = new UnicodeEncoding();
                    content = encoder.GetString(bin, 2, bin.Length - 2);

                    result = true;
                }
                catch (Exception)
                {
                }
            }

            return content;
        }

        /// <summary>
        /// Determines whether the specified tablespace is exist in this instance
        /// </summary>
        /// <param name="tablespace">The tablespace.</param>
        private bool TablespaceExist(string tablespace)
        {
            bool returnValue;
            try
            {
                // Matches the name as given, lower-cased and upper-cased, so "Data" checks Data,
                // data and DATA. Any error, including a null name failing in ToLower, counts as
                // not existing.
                string sql = string.Format("select count(*) from dba_tablespaces where tablespace_name='{0}' or tablespace_name='{1}' or tablespace_name='{2}'", EscapeLiteral(tablespace), EscapeLiteral(tablespace.ToLower()), EscapeLiteral(tablespace.ToUpper()));
                object cnt = m_Connector.RunSqlScalar(sql);
                returnValue = IsResultGreater(cnt, 0);
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Determines whether [is user exist] [the specified username].
        /// </summary>
        /// <param name="username">The username.</param>
        private bool UserExist(string username)
        {
            bool returnValue;

            try
            {
                // The username is compared exactly as given, without UPPER, unlike
                // GetDefaultTablespace. Any error counts as not existing.
                string sql = string.Format("select count(*) from dba_users where username='{0}'", EscapeLiteral(username));
                object cnt = m_Connector.RunSqlScalar(sql);
                returnValue = IsResultGreater(cnt, 0);
            }
            catch (Exception)
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL string literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes so the value fits inside a '...' literal, turning it's into
            // it''s. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Determines whether [is query result greater] [the specified result].
        /// </summary>
        private static bool IsResultGreater(object sqlResult, int expected)
        {
            bool returnValue = false;

            // Only int, decimal and long scalars are read. Any other type is logged and gives
            // false, and so does null. For example, decimal 1 against an expected value of 0 gives
            // true, and 0 gives false.
            if (sqlResult != null)
            {
                int value = 0;
                if (sqlResult is int)
                {
                    value = Convert.ToInt32(sqlResult);

                    returnValue = true;
                }
                else if (sqlResult is decimal)
                {
                    value = Convert.ToInt32(sqlResult);
                    returnValue = true;
                }
                else if (sqlResult is long)
                {
                    value = Convert.ToInt32(sqlResult);
                    returnValue = true;
                }
                else
                {
                    LOG.WriteDebug(LogDWCore.Debug, string.Format("Unexpected result type: {0}", sqlResult.GetType().Name));
                }

                if (returnValue)
                {
                    // The type check and the comparison share returnValue, so a recognised type
                    // still gives false unless the value exceeds expected.
                    returnValue = value > expected;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Try to read single value from oracle result row
        /// </summary>
        private static bool TryReadSingleValue(DataRow row, out string value)
        {
            bool returnValue = false;
            value = null;
            // Succeeds only for a row with exactly one column holding a string. DBNull or any
            // other type gives false, with value left null.
            if (row.ItemArray.Length == 1)
            {
                object item = row.ItemArray[0];
                if (item != null && item is string)
                {
                    value = Convert.ToString(item);

                    returnValue = true;
                }
            }

            return returnValue;
        }
        #endregion
    }
}
