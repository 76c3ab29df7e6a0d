/*
 * Administers an Oracle database through one OracleOPDConnector, which every query, script run and
 * schema operation goes through. A connection string builder supplies the connection string. Init
 * rebuilds the string from the builder and initialises the connector, while Execute and
 * ExecuteNonQuery create a connector lazily after Close has dropped it. SQL script files are read,
 * split on lines holding only "/", stripped of comments and run one statement at a time.
 * CreateSchema switches to the schema's own user for a while, and ImportSchema switches to that
 * user for good, using the password stored by an earlier CreateSchema call. Export and import run
 * the exp and imp command-line tools as separate processes.
 */
namespace AlnoLix.ProviderODP
{
    #region usings

    using System;
    using System.Diagnostics;
    using System.Data;
    using System.IO;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Text;

    using ZalneZa.Common.Application;

    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Administration;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI.Agent;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;

    using AlnoLix.Tools.Logger;

    using global::ZalneZa.Common.Configuration.Entities;

    using global::Oracle.DataAccess.Client;

    using ClientItem = global::ZalneZa.Common.Configuration.Entities.Client;

    #endregion

    /// <summary>
    /// Holds one live connector plus the connection details it was built from; several members
    /// replace these fields, so the connector in use depends on the order of earlier calls.
    /// </summary>
    public sealed class OracleAdministration : IOracleServerAdministration
    {
        #region class variables

        /// <summary>
        /// Shared by all queries; null after Close, and recreated by Init or lazily by Execute and
        /// ExecuteNonQuery.
        /// </summary>
        private OracleOPDConnector m_Connector;
        private OracleConnectionStringBuilder m_ConnectionStringBuilder;
        /// <summary>
        /// Passed to every connector Init call; empty until Init is called.
        /// </summary>
        private string m_Culture = string.Empty;
        private string m_ConnectionString = string.Empty;
        /// <summary>
        /// Set only by CreateSchema when a non-empty password is given, and read by ImportSchema to
        /// log in as the imported schema's user.
        /// </summary>
        private string m_Password = string.Empty;

        #endregion

        #region constructors
        /// <summary>
        /// Leaves builder, connection string and connector unset; the ConnectionString getter
        /// throws NullReferenceException until a builder is assigned, and Init without a builder
        /// uses an empty connection string.
        /// </summary>
        public OracleAdministration()
        {
        }

        public OracleAdministration(IConnectionStringBuilder ConnectionStringBuilder)
        {
            // A builder that is not an OracleConnectionStringBuilder makes this cast throw
            // InvalidCastException.
            m_ConnectionStringBuilder = (OracleConnectionStringBuilder)ConnectionStringBuilder;
            m_ConnectionString = m_ConnectionStringBuilder.ToString(true);
            // The connector is only constructed here; it is opened by Init or by the first lazy
            // use.
            m_Connector = new OracleOPDConnector(m_ConnectionString);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ConnectionString">Connection string to connect to a sql instance</param>
        public OracleAdministration(string ConnectionString)
        {
            // Parsing into a builder lets later members such as CreateSchema and ImportSchema swap
            // user and password on it.
            m_ConnectionStringBuilder = new OracleConnectionStringBuilder(ConnectionString);
            m_ConnectionString = m_ConnectionStringBuilder.ToString(true);
            m_Connector = new OracleOPDConnector(m_ConnectionString);
        }
        #endregion

        #region IOracleServerAdministration member

        /// <summary>
        /// Queries the sql server version
        /// </summary>
        /// <returns>Version Major.Minor.Build</returns>
        public string Version
        {
            get
            {
                string version = string.Empty;
                // v$version returns one banner row per component; the loop stops at the first row
                // the parser accepts.
                DataTable result = Execute("select * from v$version");
                OracleVersionParser parser = new OracleVersionParser();
                foreach (DataRow row in result.Rows)
                {
                    string value;
                    // A row is considered only if it has exactly one column holding a string, so
                    // DBNull values are skipped.
                    if (TryReadSingleValue(row, out value))
                    {
                        if (parser.TryGet(value, out version))
                        {
                            break;
                        }
                    }
                }

                // If no row parses, this is whatever the last TryGet call put into version, or
                // empty when no row had a single string column.
                return version;
            }
        }

        /// <summary>
        /// Queries the minimal supported version
        /// </summary>
        /// <returns>Version Major.Minor.Build</returns>
        public string MinimalSupportedVersion
        {
            // Taken from configuration; IsVersionSupported compares the server version against
            // this string.
            get { return ConfigurationFactory.OracleServerVersion.ToString(); }
        }

        /// <summary>
        /// Queries if the sql server version is valid e.g. &gt;= MinimalSupportedVersion
        /// </summary>
        public bool IsVersionSupported
        {
            get
            {
                bool IsVersionAccepted = true;
                string[] version = MinimalSupportedVersion.Split('.');
                string[] currentVersion = Version.Split('.');

                for (int i = 0; i < version.Length && i < currentVersion.Length; ++i)
                {
                    // int.Parse throws FormatException on a non-numeric component, such as one
                    // taken from an empty Version.
                    if (int.Parse(currentVersion[i]) > int.Parse(version[i]))
                    {
                        break;
                    }

                    if (int.Parse(currentVersion[i]) < int.Parse(version[i]))
                    {
                        IsVersionAccepted = false;
                        break;
                    }
                }

                return IsVersionAccepted;
            }
        }
        #endregion

        #region IDatabaseAdministration member
        /// <summary>
        /// Initializes the administrationclass
        /// </summary>
        /// <param name="culture">Culture</param>
        public void Init(string culture)
        {
            m_Culture = culture;

            // Changes made through ConnectionString or ConnectionStringBuilder reach the connector
            // only here.
            if (m_ConnectionStringBuilder != null)
            {
                m_ConnectionString = m_ConnectionStringBuilder.ToString(true);
            }

            // After Close the connector is null, so a new one is built; otherwise the existing
            // object gets the new connection string before being initialised again.
            if (m_Connector == null)
            {
                m_Connector = new OracleOPDConnector(m_ConnectionString);
            }
            else
            {
                m_Connector.ConnectionString = m_ConnectionString;
            }

            m_Connector.Init(m_Culture);
        }

        public string ConnectionString
        {
            get { return m_ConnectionStringBuilder.ToString(false); }
            // Replaces the builder only; the live connector keeps its old connection string until
            // Init runs.
            set { m_ConnectionStringBuilder = new OracleConnectionStringBuilder(value); }
        }

        public IConnectionStringBuilder ConnectionStringBuilder
        {
            get { return m_ConnectionStringBuilder; }
            // A value that is not an OracleConnectionStringBuilder makes this cast throw
            // InvalidCastException.
            set { m_ConnectionStringBuilder = (OracleConnectionStringBuilder) value; }
        }

        /// <summary>
        /// Gets the name of the connected host
        /// </summary>
        public string HostName
        {
            get
            {
                string sql;
                string result;
                try
                {
                    try
                    {
                        // Any exception from this query falls back to the SERVER_HOST value of the
                        // session context below.
                        sql = @"SELECT UPPER(UTL_INADDR.get_host_name) as HOST_NAME FROM dual";

                        result = (string)m_Connector.RunSqlScalar(sql);
                    }
                    catch
                    {
                        sql = @"SELECT UPPER(SYS_CONTEXT('USERENV','SERVER_HOST')) as HOST_NAME FROM dual";

                        result = (string)m_Connector.RunSqlScalar(sql);
                    }

                    // A null scalar becomes empty, so the result is never null, and surrounding
                    // whitespace is trimmed.
                    if(null == result)
                    {
                        result = string.Empty;
                    }

                    result = result.Trim();
                }
                catch(Exception e)
                {
                    throw e;
                }

                return result;
            }
        }

        /// <summary>
        /// Oracle does not have the notion of named instances like SQL Server has. However, it is a common practice in the
        /// development community to name schemas by the product using them and what schema they hold. In case of Business Accelerator all
        /// DWStorage schemas are named the same: DwStorage_&lt;Version&gt;, the same applies for DWDataEng, DWGDEngine and DWSpace schemas.
        /// Hence, we chose to construct ourselfs an "instance name" that contains the name of the host (twice), the
        /// database name and the schema in that order. This becomes something like (for @"Dwstorage_7_4_0"): 
        /// [db server name]\[db server name]\[oracle instance name]\[schema name] 
        /// </summary>
        public string InstanceName
        {
            get
            {
                try
                {
                    // Reading HostName runs its query; it is read again when the result is
                    // assembled below, so the host name is queried twice.
                    string hostName = HostName;

                    string sql = "SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') as SCHEMANAME FROM DUAL";

                    string schemaName = (string)m_Connector.RunSqlScalar(sql);
                    if(null == schemaName)
                    {
                        schemaName = string.Empty;
                    }

                    schemaName = schemaName.Trim();

                    sql = @"SELECT SYS_CONTEXT ('USERENV', 'DB_NAME') FROM DUAL";

                    string instanceName = (string)m_Connector.RunSqlScalar(sql);
                    if(null == instanceName)
                    {
                        instanceName = string.Empty;
                    }

                    instanceName = instanceName.Trim();

                    // Example: host "DBHOST", database "ORCL" and schema "DWSTORAGE_7_4_0" give
                    // "DBHOST\DBHOST\ORCL\DWSTORAGE_7_4_0"; a null from either query contributes
                    // an empty segment.
                    return hostName + @"\" + HostName + @"\" + instanceName + @"\" + schemaName;
                }
                catch(Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Returns the connector's own description; the catch rethrows unchanged, so callers see
        /// the connector's exception.
        /// </summary>
        public string GetProviderInformation()
        {
            try
            {
                return m_Connector.GetProviderInformation();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Queries whether we can connect to the database or not
        /// </summary>
        /// <param name="throwException">Indicates whether or not an exception should be thrown</param>        
        /// <returns></returns>
        public bool IsValidConnection(bool throwException)
        {
            // Validity is tested by initialising the connector and closing it again; the connector
            // object stays in place for later calls.
            try
            {
                // After Close the connector is null, so this throws NullReferenceException, which
                // is reported like any connection failure.
                m_Connector.Init(m_Culture);
                m_Connector.Close();
            }
            catch(Exception e)
            {
                if (throwException)
                {
                    throw e;

                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Releases the connection
        /// </summary>
        public void Close()
        {
            // Setting the field to null makes Execute and ExecuteNonQuery create a fresh connector
            // on their next call, while ExecuteNonQueries throws until Init runs.
            if (m_Connector != null)
            {
                m_Connector.Close();
                m_Connector = null;
            }
        }


         /// <summary>
        /// Executes a batch of statements
        /// </summary>
        /// <param name="statementsFile">The file name that contains the statements</param>
        /// <param name="throwException">Indicates whether or not an exception should be thrown</param>
        /// <returns></returns>
        public bool ExecuteNonQueries(string statementsFile, bool throwException = true)
        {
            // A missing file always throws, whatever throwException says; throwException only
            // governs failures of single statements.
            if (statementsFile == null || !File.Exists(statementsFile))
            {
                throw new DWCoreArgumentException(string.Format("There is no such file: '{0}'", statementsFile));
            }
            if (m_Connector == null)
            {
                throw new DWCoreException("Administration connection is not initialized");
            }
            bool success = true;
            string sql = File.ReadAllText(statementsFile);
            // Statements are split the same way as for FillSchema; see PrepareStatements.
            IEnumerable<string> stats = PrepareStatements(sql);
            int index = -1;
            foreach (string st in stats)
            {
                string stTrimmed = st.TrimEnd(' ');

                // Plain SQL statements lose their trailing semicolons, which Oracle rejects when
                // sent through the client, while PL/SQL blocks and package definitions keep them
                // because the semicolon after END belongs to the block.
                if (stTrimmed.ToLowerInvariant().IndexOf(" begin ") == -1 && stTrimmed.ToLowerInvariant().IndexOf("create or replace package") == -1)
                {
                    stTrimmed = stTrimmed.TrimEnd(';');
                }
                stTrimmed = stTrimmed.TrimStart(' ');
                // index counts every split segment, including the empty ones skipped below, so the
                // logged index is the segment's position in the split script.
                index++;
                try
                {
                    if (stTrimmed.Length > 0)
                    {
                        m_Connector.RunSqlVoid(stTrimmed);
                    }
                }
                catch (Exception ex)
                {
                    // Only the first 200 characters are logged, followed by "(..)".
                    stTrimmed = stTrimmed.Length > 200 ? stTrimmed.Substring(0, 200) + "(..)" : stTrimmed;
                    ApplicationContext.Log.Error(GetType(), ex, "OracleAdministration.ExecuteNonQueries: Failed to execute statement (index:{0}):\n{1}", index, stTrimmed);
                    // With throwException the error is wrapped and thrown; otherwise execution
                    // stops at the first failing statement and false is returned, with earlier
                    // statements already run.
                    if (throwException)
                    {
                        throw new DWCoreException(ex, (string)null);
                    }
                    success = false;
                    break;
                }
            }
            return success;
        }

        public string GetDefaultTablespace(string username)
        {
            string retVal = null;
            try
            {
                // A null or empty username, or any failure of the query, yields an empty string
                // rather than null.
                if (!string.IsNullOrEmpty(username))
                {
                    // Quotes are doubled, so "O'Brien" becomes 'O''Brien' in the literal; UPPER
                    // matches the upper-case names the dictionary stores for unquoted identifiers.
                    string sql = string.Format("SELECT DEFAULT_TABLESPACE FROM SYS.DBA_USERS WHERE USERNAME=UPPER('{0}')", EscapeSqlLiteral(username));
                    retVal = (string)m_Connector.RunSqlScalar(sql);
                }
            }
            catch
            {
            }
            return retVal ?? string.Empty;
        }

        public void DropSchema(string schemaName, string tablespaceName)
        {
            try
            {
                // Every session logged in as the schema user is killed first, because Oracle will
                // not drop a user that is connected.
                string sql = string.Format("SELECT SID, SERIAL# FROM V$SESSION WHERE USERNAME=UPPER('{0}')", EscapeSqlLiteral(schemaName));
                DataTable dt = m_Connector.RunSql(sql);
                foreach (DataRow dr in dt.Rows)
                {
                    // The kill clause takes 'sid, serial#' from each V$SESSION row; IMMEDIATE asks
                    // Oracle to end the session at once. After each kill the loop pauses for one
                    // second.
                    string sqlAlter = string.Format("ALTER SYSTEM KILL SESSION '{0}, {1}' IMMEDIATE", dr["SID"].ToString(), dr["SERIAL#"].ToString());
                    m_Connector.RunSqlVoid(sqlAlter);
                    System.Threading.Thread.Sleep(1000);
                }

                sql = string.Format("SELECT COUNT(*) FROM V$SESSION WHERE USERNAME=UPPER('{0}')", EscapeSqlLiteral(schemaName));
                // Polls the session count up to six times, 10 seconds apart, so at most about a
                // minute is spent waiting; the drop is attempted afterwards even if sessions
                // remain.
                for (int i = 0; i < 6; i++)
                {
                    object result = m_Connector.RunSqlScalar(sql);
                    // The count is compared as text, so any numeric type whose string form is "0"
                    // ends the wait.
                    if (result != null && result.ToString() == "0")
                        break;
                    System.Threading.Thread.Sleep(10000);
                }

                // The name is reduced to identifier characters before going unquoted into DDL,
                // e.g. "dw-storage" becomes "dwstorage"; CASCADE drops the user's objects too.
                string sqlDrop = string.Format("DROP USER {0} CASCADE", SanitizeIdentifier(schemaName));
                m_Connector.RunSqlVoid(sqlDrop);

                // The tablespace is dropped only when a name is given, and only after its owner is
                // gone.
                if (!string.IsNullOrEmpty(tablespaceName))
                {
                    sqlDrop = "DROP TABLESPACE " + SanitizeIdentifier(tablespaceName);
                    m_Connector.RunSqlVoid(sqlDrop);
                }
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public void CreateSchema(string schemaScriptFilename, string userName, string password, string tablespaceName, bool useExistingTs = false)
        {
            ApplicationContext.Log.EnterFunction(GetType(), "schemaScriptFilename", schemaScriptFilename, "username", userName);

            // An empty password leaves the one stored by an earlier call in place for
            // ImportSchema.
            if (!string.IsNullOrEmpty(password))
            {
                m_Password = password;
            }

            // The admin connection state is saved here and restored in finally, so after the call,
            // successful or not, the caller's connector is back in the field.
            string connectionStringBackup = m_ConnectionString;
            OracleConnectionStringBuilder connectionStringBuilderBackup = m_ConnectionStringBuilder;
            OracleOPDConnector connectorBackup = m_Connector;

            try
            {
                bool userExist = false;
                bool tablespaceExist = false;

                // Both existence checks return false on any query error, which then leads to an
                // attempt to create the object.
                if (UserExist(userName))
                {
                    userExist = true;
                    ApplicationContext.Log.Debug(GetType(), 100, "User '{0}' already exists.", userName);
                }

                if (TablespaceExist(tablespaceName))
                {
                    tablespaceExist = true;
                    ApplicationContext.Log.Debug(GetType(), 100, "Tablespace '{0}' already exists. UseExistingTS: {1}", tablespaceName, useExistingTs);
                }

                // Creation statements run when the tablespace is missing, and also when it exists
                // but useExistingTs is false.
                if (!tablespaceExist || !useExistingTs)
                {
                    ApplicationContext.Log.Debug(GetType(), 100, string.Format("Creating tablespace '{0}'.", tablespaceName));
                    IEnumerable<string> stats = OracleConstants.CreateTablespaceQueries(tablespaceName);
                    ExecuteStatements(stats);
                }

                // An existing user is left as it is, including its password and default
                // tablespace.
                if (!userExist)
                {
                    ApplicationContext.Log.Debug(GetType(), 100, string.Format("Creating user '{0}'.", userName));
                    IEnumerable<string> stats = OracleConstants.CreateUserQueries(userName, password, tablespaceName);
                    ExecuteStatements(stats);
                }

                // The script runs under the user's own login, so its objects land in the user's
                // default tablespace; an existing user whose default differs aborts the call here.
                if (!IsDefaultTablespace(tablespaceName, userName))
                {
                    ApplicationContext.Log.Error(GetType(), "Can only create schema in user's default tablespace. '{0}' is not default tablespace of user '{1}'", tablespaceName, userName);
                    throw new DWCoreException("Can only create schema in user's default tablespace. '{0}' is not default tablespace of user '{1}'", tablespaceName, userName);
                }

                // Starts from the admin connection string and swaps in the schema user's
                // credentials with no DBA privilege, so the script's objects are owned by that
                // user.
                m_ConnectionStringBuilder = new OracleConnectionStringBuilder(m_ConnectionString);
                m_ConnectionStringBuilder.UserId = userName;
                m_ConnectionStringBuilder.Password = password;
                m_ConnectionStringBuilder.DbaPrivilege = OracleDBAPrivileg.Default;
                m_ConnectionString = m_ConnectionStringBuilder.ToString(true);

                // A new connector for the schema user; the admin connector saved above is left
                // untouched.
                m_Connector = new OracleOPDConnector(m_ConnectionString);
                m_Connector.Init(m_Culture);

                FillSchema(schemaScriptFilename);
            }
            catch (Exception e)
            {
                // Every failure, the tablespace mismatch included, is rethrown as a
                // DWCoreException carrying the original message and exception.
                throw new DWCoreException(e.Message, new object[] { e });
            }
            finally
            {
                m_ConnectionString = connectionStringBackup;
                m_ConnectionStringBuilder = connectionStringBuilderBackup;
                m_Connector = connectorBackup;
            }
        }
        /// <summary>
        /// Exports a schema to file
        /// </summary>
        /// <param name="schemaName">The name of the schema to export</param>
        /// <param name="dataFileName">The data filename</param>
        /// <param name="exportConnectionString">The connectionstring to be used to connect to the datastore to export from</param>
        /// <returns>The filename</returns>
        public string ExportSchema(string schemaName, string dataFileName, string exportConnectionString)
        {
            try
            {
                // The temporary files of the exp run are kept in C:\temp.
                TempFileCollection tempFiles = new TempFileCollection(@"C:\temp");
                string cmd = "exp " + exportConnectionString + " FILE=\"" + StripQuotes(dataFileName) + "\" OWNER=" + SanitizeIdentifier(schemaName);
                string StdOut = string.Empty;
                string StdErr = string.Empty;
                int exitCode = Executor.ExecWaitWithCapture(cmd, tempFiles, ref StdOut, ref StdErr);
                // A non-zero exit code of the tool becomes an exception; the captured output is
                // not inspected.
                if (exitCode != 0)
                {
                    throw new DWCoreException("Export of schema '{0}' failed with exit code {1}", schemaName, exitCode);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Returns the name as passed in, quotes included.
            return dataFileName;
        }

        /// <summary>
        /// Imports a schema from file
        /// </summary>
        /// <param name="schemaName">The name of the schema</param>
        /// <param name="dataFileName">The data filename to import from</param>
        /// <param name="importConnectionString">The connectionstring to be used to connect to the datastore to import to</param>
        public void ImportSchema(string schemaName, string dataFileName, string importConnectionString)
        {

            bool bException = false;
            try
            {
                TempFileCollection tempFiles = new TempFileCollection(@"C:\temp");
                // Imports the schema's objects into a user of the same name.
                string cmd = "imp " + importConnectionString + " FILE=\"" + StripQuotes(dataFileName) + "\" FROMUSER=" + SanitizeIdentifier(schemaName) + " TOUSER=" + SanitizeIdentifier(schemaName);
                string StdOut = string.Empty;
                string StdErr = string.Empty;
                // Runs the imp command and waits for it, capturing its output into StdOut and
                // StdErr.
                int exitCode = Executor.ExecWaitWithCapture(cmd, tempFiles, ref StdOut, ref StdErr);
                if (exitCode != 0)
                {
                    throw new DWCoreException("Import of schema '{0}' failed with exit code {1}", schemaName, exitCode);
                }
            }
            catch (Exception e)
            {
                // A failure whose message starts with "Timed out waiting for a " is swallowed and
                // treated like success, so the recompile in finally still runs; any other failure
                // sets bException first, so finally skips it.
                if (!e.Message.StartsWith("Timed out waiting for a "))
                {
                    bException = true;
                    throw e;
                }
            }
            finally
            {
                if (!bException)
                {
                    string sql = "DECLARE\n\tiCount integer;\nBEGIN\n";

                    // The builder is rebuilt with the imported schema's user and the password from
                    // the last CreateSchema call; Init takes the connection string from it. The admin
                    // connection string is not restored afterwards.
                    m_ConnectionStringBuilder = new OracleConnectionStringBuilder(m_ConnectionStringBuilder.ToString(true));
                    m_ConnectionStringBuilder.UserId = schemaName;
                    m_ConnectionStringBuilder.Password = m_Password;
                    m_ConnectionStringBuilder.DbaPrivilege = OracleDBAPrivileg.Default;
                    // The culture is fixed to "de-DE" here rather than taken from m_Culture, and
                    // Init also replaces m_ConnectionString and the connector's connection string.
                    Init("de-DE");

                    // The anonymous block calls DWBASIC.RECOMPILEALL only when exactly one valid
                    // DWBASIC package body exists in the user's schema, so imports without that
                    // package run nothing.
                    sql = sql + "\tSELECT COUNT(*) INTO iCount FROM USER_OBJECTS\n"
                        + "\t\tWHERE OBJECT_NAME = 'DWBASIC'\n"
                        + "\t\tAND OBJECT_TYPE = 'PACKAGE BODY'\n"
                        + "\t\tAND STATUS = 'VALID';\n"
                        + "\tIF (iCount = 1) THEN\n"
                        + "\t\tDWBASIC.RECOMPILEALL;\n"
                        + "\tEND IF;\nEND;";
                    m_Connector.RunSqlVoid(sql);
                    // Closes and nulls the schema-user connector; a later Execute builds a new one
                    // from m_ConnectionString.
                    Close();
                }
            }
        }

        /// <summary>
        /// Executes the statement against the DataSource from the underlying schema.
        /// </summary>
        /// <param name="sql">The SQL string to execute on the data source.</param>
        public void ExecuteNonQuery(string sql)
        {
            // Null or empty SQL throws before any connection is made.
            if (string.IsNullOrEmpty(sql))
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            // Recreates the connector after Close from the current m_ConnectionString.
            if (m_Connector == null)
            {
                // we connect to shared exec connector
                m_Connector = new OracleOPDConnector(m_ConnectionString);
                m_Connector.Init(m_Culture);
            }
            m_Connector.RunSqlVoid(sql);
        }

        /// <summary>
        /// Executes the select statement against the DataSource from the underlying schema and returns a <see cref="DataTable"/> holding the result set.
        /// </summary>
        /// <param name="sql">The SQL string to execute on the data source.</param>
        public DataTable Execute(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                throw new DWCoreEmptyArgumentException("Sql");
            }

            // Same lazy reconnection as ExecuteNonQuery, so a query after Close works without
            // calling Init.
            if (m_Connector == null)
            {
                // we connect to shared exec connector
                m_Connector = new OracleOPDConnector(m_ConnectionString);
                m_Connector.Init(m_Culture);
            }

            DataTable dt = m_Connector.RunSql(sql);
            return dt;
        }
        #endregion

        #region private functions

        /// <summary>
        /// Fill Schema with content from Schema-file
        /// </summary>
        /// <param name="SchemaFilename">Content file</param>
        private void FillSchema(string SchemaFilename)
        {
            // Runs the script with whatever connector is current, in CreateSchema the schema
            // user's; the first failing statement stops the run and its exception propagates.
            string sql = ReadFile(SchemaFilename);
            IEnumerable<string> stats = PrepareStatements(sql);
            ExecuteStatements(stats);
        }
        /// <summary>
        /// Turns a script into statements: a line holding only "/" becomes a "~" separator,
        /// comments are removed, tabs and line breaks become spaces, and the text is split on "~".
        /// Example: "CREATE TABLE t (a INT);\n/\nBEGIN x; END;\n/\n" yields "CREATE TABLE t (a
        /// INT); ", " BEGIN x; END; " and a blank tail.
        /// </summary>
        private static IEnumerable<string> PrepareStatements(string sql)
        {
            // replace \n/\n before replacing line-breacks
            sql = sql.Replace("\r\n", "\n") + "\n";
            // The "\n" appended above lets a final "/" line without a trailing line break match as
            // well.
            sql = sql.Replace("\n/\n", "\n--~~~\n");
            sql = sql.Replace("\n--~~~\n", "\n" + '~' + "\n");

            // remove comments (expect inline comments)
            sql = RemoveComments(sql);
            // Comments are removed before line breaks turn into spaces, because a "--" comment
            // ends at its line break.
            sql = sql.Replace("\t", " ");
            sql = sql.Replace("\n", " ");
            string[] stats = sql.Split('~');
            return stats;
        }
        
        private static string RemoveComments(string sSQL)
        {
            // without comment-handling for sql-server

            string[] Open = new String[] { @"/*", @"--" };
            string[] Close = new String[] { @"*/", "\n" };

            StringBuilder sb = new StringBuilder(sSQL);

            // remove comments
            for (int comment = 0; comment < 2; ++comment)
            {
                int pos = 0;
                int offset = 0;
                string openTag = Open[comment];
                string closeTag = Close[comment];
                // Each pass scans a snapshot of the text while removing from the builder; offset
                // counts characters already removed, mapping snapshot positions to builder
                // positions.
                sSQL = sb.ToString();

                while (pos < sSQL.Length)
                {
                    try
                    {
                        // get next open tag
                        int start = sSQL.IndexOf(openTag, pos);
                        if (-1 == start)
                        {
                            // no comment found
                            break;
                        }
                        int end = sSQL.IndexOf(closeTag, start + 1);

                        // compute comment length:
                        // len includes opentag and closetag
                        int len = end - start + 1 + (closeTag.Length - 1);


                        // don't remove inline comments
                        if (IsInlineComment(sSQL.Substring(start, len)) && sSQL.IndexOf("||", start, len) != -1)
                        {
                            //inline comment, skip
                            pos = start + openTag.Length;
                        }
                        else
                        {
                            // remove comment
                            sb.Remove(start - offset, len);
                            offset += len;
                            // Scanning resumes at end, a snapshot position, so the next search
                            // starts inside the removed span's original text.
                            pos = end;
                        }
                    }
                    catch (Exception)
                    {
                        // this should never happen in normal logic flow
                        // so we do not log something
                        break;
                    }

                } // while (pos < strSql.Length)
            } // for (int i = 0; i < 2; ++i)
            return sb.ToString();
        }

        /// <summary>
        /// Executes an array of statements
        /// </summary>
        /// <param name="stats">The enumerable collection containing the statements to execute</param>
        private void ExecuteStatements(IEnumerable<string> stats)
        {
            int index = -1;
            foreach (string st in stats)
            {
                index++;
                // remove trailing blanks && semicolons
                string stTrimmed = st.TrimEnd(' ');

                // we do not want to remove semicolons after END-statements
                if (stTrimmed.ToLowerInvariant().IndexOf(" begin ") == -1 && stTrimmed.ToLowerInvariant().IndexOf("create or replace package") == -1)
                {
                    stTrimmed = stTrimmed.TrimEnd(';');
                }
                stTrimmed = stTrimmed.TrimStart(' ');

                // Empty segments, such as the tail after the last separator, are skipped.
                if (stTrimmed.Length > 0)
                {
                    try
                    {
                        ApplicationContext.Log.Debug(GetType(), 511, "OracleAdministration.ExecuteStatements: <{0}>", stTrimmed);
                        m_Connector.RunSqlVoid(stTrimmed);
                    }
                    catch (Exception e)
                    {
                        if(200 < stTrimmed.Length)
                        {
                            stTrimmed = string.Format("{0} (...)", stTrimmed.Substring(0, 200));
                        }

                        // The original exception propagates and the remaining statements are not
                        // run.
                        throw e;
                    }
                }
            }
        }
        /// <summary>
        /// Doubled quotes are removed first; n remaining quotes split the text into n+1 parts, so
        /// an even part count means an odd, unbalanced number of quotes. Example: "--' || c" has
        /// one quote, two parts, and returns true.
        /// </summary>
        private static bool IsInlineComment(string myString)
        {
            myString = myString.Replace("''", string.Empty);
            string[] split = myString.Split('\'');
            int sum = split.Length;
            return (sum % 2 == 0);
        }
        /// <summary>
        /// Decodes the whole file as strict UTF-8 with any byte-order mark removed; if the bytes
        /// are not valid UTF-8, it falls back to UTF-16 little-endian, skipping the first two bytes
        /// as a byte-order mark, and returns empty if both fail.
        /// </summary>
        private static string ReadFile(string Path)
        {
            FileStream fs = File.OpenRead(Path);
            byte[] data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);
            fs.Close();

            string ret = string.Empty;
            bool setToRet = false;

            try
            {
                UTF8Encoding enc = new UTF8Encoding(true, true);
                ret = enc.GetString(data).TrimStart('\uFEFF');
                setToRet = true;
            }
            catch
            {
            }

            if (setToRet == false)
            {
                try
                {
                    UnicodeEncoding enc = new UnicodeEncoding();
                    ret = enc.GetString(data, 2, data.Length - 2);
                    setToRet = true;
                }
                catch (Exception)
                {
                }
            }

            return ret;
        }

        private bool TablespaceExist(string tablespace)
        {
            try
            {
                // Matches the name as given, lower-cased and upper-cased; a null name throws in
                // ToLower, and the catch returns false.
                string sql = string.Format("select count(*) from dba_tablespaces where tablespace_name='{0}' or tablespace_name='{1}' or tablespace_name='{2}'", EscapeSqlLiteral(tablespace), EscapeSqlLiteral(tablespace.ToLower()), EscapeSqlLiteral(tablespace.ToUpper()));
                object result = m_Connector.RunSqlScalar(sql);
                return IsResultGreater(result, 0);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private bool UserExist(string username)
        {
            try
            {
                // A null name is inserted as an empty literal, which counts no rows and gives
                // false.
                string sql = string.Format("select count(*) from dba_users where username=upper('{0}')", EscapeSqlLiteral(username));
                object result = m_Connector.RunSqlScalar(sql);
                return IsResultGreater(result, 0);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private bool IsDefaultTablespace(string tablespaceName, string username)
        {
            try
            {
                string defaultTablespace = GetDefaultTablespace(username);
                // Compares case-insensitively; the empty string returned for an unknown user or a
                // failed query never matches a non-empty name.
                return string.Equals(defaultTablespace, tablespaceName, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts int, decimal and long scalars as counts, decimal being the type Oracle NUMBER
        /// values arrive as. Any other type, or null, gives false, logging only unexpected types.
        /// Example: decimal 3 against expected 0 gives true; values beyond int range make
        /// Convert.ToInt32 throw OverflowException.
        /// </summary>
        private static bool IsResultGreater(object sqlResult, int expected)
        {
            bool retVal = false;
            if (sqlResult != null)
            {
                int number = 0;
                if (sqlResult is int)
                {
                    number = Convert.ToInt32(sqlResult);
                    retVal = true;
                }
                else if (sqlResult is decimal)
                {
                    number = Convert.ToInt32(sqlResult);
                    retVal = true;
                }
                else if (sqlResult is long)
                {
                    number = Convert.ToInt32(sqlResult);
                    retVal = true;
                }
                else
                {
                    ApplicationContext.Log.Debug(typeof(OracleAdministration), 501, "Unexpected result type: {0}", sqlResult.GetType().Name);
                }
                if (retVal)
                {
                    retVal = number > expected;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Succeeds only for a row with exactly one column whose value is a string; DBNull or other
        /// types leave value null and return false.
        /// </summary>
        private static bool TryReadSingleValue(DataRow row, out string value)
        {
            bool readSuccessfull = false;
            value = null;
            if (row.ItemArray.Length == 1)
            {
                object rowValue = row.ItemArray[0];
                if (rowValue != null && rowValue is string)
                {
                    value = Convert.ToString(rowValue);
                    readSuccessfull = true;
                }
            }
            return readSuccessfull;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' literal; null passes through,
        /// and string.Format then inserts nothing.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only Unicode letters, digits, '_', '$' and '#', the characters of an unquoted
        /// Oracle identifier, and silently drops the rest; e.g. "dw_user; drop" becomes
        /// "dw_userdrop". Null stays null.
        /// </summary>
        private static string SanitizeIdentifier(string value)
        {
            if (value == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                if (char.IsLetterOrDigit(ch) || ch == '_' || ch == '$' || ch == '#')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Removes every double quote so the value cannot end the quoted FILE= argument of the exp
        /// or imp command line.
        /// </summary>
        private static string StripQuotes(string value)
        {
            return value == null ? null : value.Replace("\"", string.Empty);
        }

        #endregion
    }
}
