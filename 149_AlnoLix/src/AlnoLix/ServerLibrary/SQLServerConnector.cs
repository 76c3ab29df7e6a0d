/*
 * Wraps one SQL Server connection and an optional local transaction behind the product's
 * database-provider interfaces. Each high-level request becomes a SqlCommand or SqlDataAdapter
 * call: user registration, permission and setting lookups, object stored procedures, history,
 * booking numbers, and audit or protocol writes. Nearly every public method builds its command,
 * takes the cached timeout from GetCommandTimeout, and hands execution to RetrieveNoValue,
 * RetrieveScalar or Retrieve. These three log each statement and either enlist the command in the
 * open transaction or, outside one, retry deadlock victims. SqlException failures are rewrapped as
 * DWCoreDatabaseException or the deadlock exception, and other failures as DWCoreException. Init
 * must run after construction to open the connection, and ListOfObjects fills the type names that
 * CallSPtoString and CallVoidSP may retry on unique-key collisions.
 */
using System;
using System.Collections;
using System.Data; 
using System.Data.SqlClient;
namespace AlnoLix.ServerLibrary
{
	/// <summary>
	/// All members share m_Connection and m_Transaction, and nothing in the class serializes access
	/// to them, so one instance carries one sequence of calls at a time. The same object that runs
	/// commands also hands out connection-string builders, the editor control and LOB objects,
	/// because it implements all the provider interfaces listed here.
	/// </summary>
	internal sealed class SQLServerConnector : 
        AlnoLix.ServerAPI.Provider.IDatabaseConnector,
        AlnoLix.ServerAPI.Database.IDWCoreTransaction,
        AlnoLix.ServerAPI.Provider.IDatabaseProtocol,
        AlnoLix.ServerAPI.Provider.IDatabaseCreateExtended,
        AlnoLix.ServerAPI.Provider.IImplementConnectionStringBuilderUserControl,
        AlnoLix.ServerAPI.Provider.IImplementConnectionStringBuilder
	{
        /// <summary>
        /// Counts attempts, not extra retries. The retry loops count failed attempts and give up
        /// when the count reaches this value, so a statement chosen as deadlock victim three times
        /// in a row runs three times and then throws the third SqlException.
        /// </summary>
        private const int MAXIMUM_DEADLOCK_RETRY = 3;
        /// <summary>
        /// Pause before each deadlock retry. With the limit of 3, a statement that deadlocks every
        /// time sleeps twice, about 400 ms in total, before the final exception is thrown.
        /// </summary>
        private const int DEADLOCK_DELAY_IN_MSEC = 200;

        /// <summary>
        /// The single connection every command in this class runs on, except DBName and ServerName,
        /// which open their own. Init creates it lazily from m_ConnectionString and Close sets it
        /// to null, so an Init after Close builds a fresh one.
        /// </summary>
        private SqlConnection m_Connection;
        /// <summary>
        /// Local transaction currently open on m_Connection, or null. While it is set,
        /// RetrieveNoValue, RetrieveScalar, Retrieve, CreateSqlCommand and InsertCultureInfos
        /// attach it to their command. SqlClient rejects a command on a connection with a pending
        /// local transaction unless the command carries that transaction.
        /// </summary>
        private SqlTransaction m_Transaction;
        /// <summary>
        /// Cached command timeout in seconds, read from the settings table by GetCommandTimeout and
        /// clamped to at least 0. An ADO.NET CommandTimeout of 0 means no limit, and the field
        /// stays 0 until the first successful read.
        /// </summary>
        private int m_commandTimeout;
        /// <summary>
        /// Depth of nested unique-name retries in CallSPtoString. It is incremented before each
        /// recursive call, so at most 100 nested retries follow one top-level call, and the finally
        /// block resets it to 0 as the calls unwind.
        /// </summary>
        private int m_countRecursionsCallSPtoString;
        /// <summary>
        /// Same retry-depth counter for the DataTable overload of CallVoidSP, kept apart from the
        /// CallSPtoString counter so the two methods cannot consume each other's limit.
        /// </summary>
        private int m_countRecursionsCallVoidSP;
        /// <summary>
        /// Guards GetCommandTimeout's reconnect path: the reopen-and-retry branch runs only while
        /// this is 0, and it is incremented before the retry. It is only ever incremented, so the
        /// reconnect path is taken at most once during the life of the instance.
        /// </summary>
        private int getCommandTimeoutRecursionCheck;
        /// <summary>
        /// Culture text given to Init or set through the Culture property; the class itself only
        /// stores and returns it.
        /// </summary>
        private string m_Culture = string.Empty;
        /// <summary>
        /// Plain connection string after normalizing through DWCoreSqlConnectionStringBuilder; the
        /// ConnectionString getter hands out only an encrypted form. It is used to create
        /// m_Connection, the separate connections of DBName and ServerName, and LOB objects when no
        /// connection exists.
        /// </summary>
        private string m_ConnectionString = string.Empty;
        /// <summary>
        /// Set of object-type short names, stored as keys with null values, whose stored procedures
        /// may be retried after a unique-key violation. Only ListOfObjects fills it and nothing
        /// clears it, so it grows across calls. It must be filled before CallSPtoString or
        /// CallVoidSP can retry anything.
        /// </summary>
        private Hashtable m_slUniques = new Hashtable(30);
        /// <summary>
        /// Starts true so the first GetCommandTimeout call reads the timeout from the database.
        /// SetCommandTimeout sets it again, and only a successful read clears it.
        /// </summary>
        private bool m_commandTimeoutChanged = true;

        /// <summary>
        /// Herstellung der Datenbankverbindung
        /// </summary>
        /// <param name="Connection">Die Verbindungs-Parameter</param>
        public SQLServerConnector(string Connection)
		{
            // Normalizes the given string through the SQL builder, so the string kept, and later
            // encrypted, is the builder's own rendering rather than the caller's text. No
            // connection is opened here; Init does that.
            m_ConnectionString = ((DWCoreSqlConnectionStringBuilder)this.GetConnectionStringBuilder(Connection)).ToString(true);
		}

        /// <summary>
        /// Initialisiert das Konnektor-Objekt
        /// </summary>
        /// <param name="Culture">Die Kultur-Informaion</param>
        public void Init(string Culture)
        {
            // Stored before connecting, so the culture is kept even when opening the connection
            // fails.
            m_Culture = Culture;
            try
            {
                // Reuses an existing connection object; only the first Init after construction or
                // after Close creates one. A ConnectionString change made after that has no effect
                // on m_Connection until Close and Init run again.
                if (m_Connection == null)
                {
                    m_Connection = new SqlConnection(m_ConnectionString);
                }
                // Opens only a Closed connection, so a second Init on an open connection changes
                // nothing but the stored culture.
                if (m_Connection.State == System.Data.ConnectionState.Closed)
                {
                    m_Connection.Open();
                }
            }
            catch (SqlException ex)
            {
                // Known SqlException numbers become specific product exceptions; the names of the
                // thrown types state each case. Exceptions thrown inside this catch block are not
                // caught by the catch (Exception) below, so they reach the caller unchanged.
                switch (ex.Number)
                {
                    case 4060:
                        DWCoreSQLServerDatabaseNotExistingException notExistingException = new DWCoreSQLServerDatabaseNotExistingException();
                        throw notExistingException;
                    case 17:
                        DWCoreSQLServerStoppedException serverStoppedException = new DWCoreSQLServerStoppedException();
                        throw serverStoppedException;
                    case 18452:
                        DWCoreSQLServerAuthenticationException authenticationException = new DWCoreSQLServerAuthenticationException();
                        throw authenticationException;
                    case 18456:
                        DWCoreSQLServerWrongUsernamePasswordException wrongUsernamePasswordException = new DWCoreSQLServerWrongUsernamePasswordException();
                        throw wrongUsernamePasswordException;
                    case 17142:
                        DWCoreSQLServerPausedException pausedExceptions = new DWCoreSQLServerPausedException();
                        throw pausedExceptions;
                    default:
                        // Every number not listed above becomes a general DWCoreDatabaseException
                        // that carries the original SqlException.
                        AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                        throw exception;
                }
            }
            catch (Exception ex)
            {
                // Non-SQL failures, such as a connection string that SqlConnection rejects, are
                // wrapped with the original exception passed along as an argument.
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
        }

        /// <summary>
        /// Gibt den DatabaseProviderType der aktuellen Instanz zurück (SqlServer oder Oracle)
        /// </summary>
        /// <returns>Provider als <see cref="AlnoLix.Tools.Configuration.DatabaseProviderType"/></returns>
        public AlnoLix.Tools.Configuration.DatabaseProviderType GetProviderType()
        {
            // Always reports this one provider value, whatever server version is actually
            // connected; GetProviderInformation returns the real version text.
            return AlnoLix.Tools.Configuration.DatabaseProviderType.SqlServer2000;
        }

        /// <summary>
        /// Gibt den Datenbank-Provider als String zurück.
        /// </summary>
        /// <returns>Gibt zum Beispiel SqlServer7.0, SqlServer2000 oder SqlServer2005 zurück</returns>
        public string GetProviderInformation()
        {
            // The enum name is the fallback answer if the version query returns no value.
            string sProvider = this.GetProviderType().ToString();

            try
            {
                string sql = "select @@version";
                // No CommandTimeout is set, so this query runs with the SqlCommand default. It
                // goes through RetrieveScalar, so it joins an open transaction or gets deadlock
                // retries like any other scalar query.
                using (SqlCommand Cmd = new SqlCommand(sql, m_Connection))
                {
                    object result = this.RetrieveScalar(Cmd);

                    if (result != null)
                    {
                        // @@version is a single text value describing the server build, and it
                        // replaces the enum name whenever the query returns something.
                        sProvider = (string)result;
                    }
                }
            }
            catch (SqlException ex)
            {
                // Database failures of the version query are wrapped with the original
                // SqlException; the finally-free using block has already disposed the command.
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }

            return sProvider;
        }

        /// <summary>
        /// Liest aus der Datenbank die dort eingestellte Kultur aus.
        /// </summary>
        /// <returns>Datenbankkultur als <see cref="System.Globalization.CultureInfo"/></returns>
        public System.Globalization.CultureInfo GetDatabaseLanguage()
        {
            System.Globalization.CultureInfo oCultureInfo = null;

            // Passes the session's current language to sp_helplanguage, which returns one row
            // describing that language, including an lcid column.
            string sql = "sp_helplanguage @@LANGUAGE";
            // RunSql wraps any failure, so an error here reaches the caller as an exception rather
            // than as a null culture. The using block disposes the returned table.
            using (DataTable tbl = this.RunSql(sql))
            {
                // Anything other than exactly one row with an lcid column leaves the result null,
                // so callers must handle a null culture.
                if (tbl != null && tbl.Rows.Count == 1 && tbl.Columns.Contains("lcid"))
                {
                    int lcid = Convert.ToInt32(tbl.Rows[0]["lcid"]);
                    // The lcid is a Windows locale identifier, which CultureInfo accepts directly.
                    // An identifier the runtime does not know makes this constructor throw, and
                    // that exception is not wrapped here.
                    oCultureInfo = new System.Globalization.CultureInfo(lcid);
                }
            }

            return oCultureInfo;
        }

        /// <summary>
        /// Schliesst die Datenbankverbindung
        /// </summary>
        public void Close()
        {
            if (m_Connection != null)
            {
                // State is tested as a flag, so any state that includes Open counts as open.
                if ((m_Connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open)
                {
                    // An open transaction is rolled back before closing, so work not committed
                    // through CommitTransaction is discarded.
                    this.RollbackTransaction();
                    try
                    {
                        // Close and Dispose both run; the object is not reused afterwards because
                        // the field is cleared below.
                        m_Connection.Close();
                        m_Connection.Dispose();
                    }
                    catch (System.InvalidOperationException e)
                    {
                        // An InvalidOperationException while closing is ignored; its message is
                        // only copied into a local.
                        string message = e.Message;
                    }
                }
                // Cleared even when the connection was not open, so the next Init always creates a
                // new SqlConnection.
                m_Connection = null;
            }
        }

        /// <summary>
        /// Gibt zurück, ob eine Datenbankverbindung besteht oder nicht
        /// </summary>
        /// <returns>Status der Verbindung</returns>
        public bool Connected()
        {
            bool bRet = false;

            if (m_Connection != null)
            {
                // True for any state that includes the Open flag. A null connection, before Init
                // or after Close, counts as not connected.
                bRet = (m_Connection.State & System.Data.ConnectionState.Open) == System.Data.ConnectionState.Open;
            }
            
            return bRet;
        }

        /// <summary>
        /// Gibt der verschlüsselte Connection-String zurück
        /// </summary>
        /// <returns>Verschlüsselter Connection-String</returns>
        /// <remarks>Anwendung: Erstellung der Worksheetverzeichnisfreigabe</remarks>
        public string ConnectionString
        {
            get
            {
                // Only the encrypted form leaves the object; DWCryptography performs the
                // encryption.
                return DWCryptography.Encrypt(m_ConnectionString);
            }
            set
            {
                // Normalizes like the constructor but leaves an existing m_Connection untouched.
                // DBName, ServerName and a new LOB object created without a connection pick up the
                // new string at once.
                m_ConnectionString = ((DWCoreSqlConnectionStringBuilder)this.GetConnectionStringBuilder(value)).ToString(true);
            }
        }

        /// <summary>
        /// NOLOCK-Hint
        /// </summary>
        public string NoLockHint
        {
            get
            {
                // The leading and trailing spaces let the hint be spliced between a table name and
                // the next keyword. RunSql, RunSqlScalar, RunSqlVoid, GetCommandTimeout and the
                // GetObjectsByQueryDef where clause replace the #NOLOCKHINT# placeholder with this
                // text.
                string hint = " with(NOLOCK) ";
                return hint;
            }
        }

        /// <summary>
        /// Gibt das aktuelle Datum des Datenbanksystems zurück
        /// </summary>
        /// <returns>Aktuelles Datum als System.DateTime</returns>
        public System.DateTime GetDBDate()
        {
            // GETUTCDATE returns the server clock in UTC, so the result compares with
            // DateTime.UtcNow rather than with local time.
            string sql = "select GETUTCDATE()";

            // RunSqlScalar wraps failures, so a broken connection surfaces as an exception and
            // does not reach the fallback below.
            object result = this.RunSqlScalar(sql);

            if (result != null)
            {
                // The cast needs the scalar to be a DateTime, which GETUTCDATE returns.
                return (System.DateTime)result;
            }

            // Used only when the query returns no value, and it reads the local machine's UTC
            // clock instead of the server's.
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Liest oder setzt die Kultur des Konnektors
        /// </summary>
        public string Culture
        {
            get
            {
                return m_Culture;
            }
            set
            {
                m_Culture = value;
            }
        }

        /// <summary>
        /// Gibt den Namen der Datenbank zurück
        /// </summary>
        /// <returns>Datenbank-Name als String</returns>
        public string DBName()
        {
            // Only the shared connection's state is checked; the name itself is read over a
            // separate connection.
            if (this.Connected())
            {
                string sDBName = string.Empty;
                string sql = string.Empty;
                // A separate connection built from the same string runs the query outside any
                // transaction open on m_Connection. It has none of the logging, deadlock retry or
                // exception wrapping of the Retrieve methods, so a SqlException here reaches the
                // caller as is.
                using (SqlConnection conn = new SqlConnection(m_ConnectionString))
                {
                    // Opened and closed within this method; the using block also disposes it if
                    // the query throws.
                    conn.Open();
                    sql = "select db_name()";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // Uses the cached field directly instead of GetCommandTimeout. Before the
                        // first timeout read the value is therefore 0, which means no time limit.
                        cmd.CommandTimeout = m_commandTimeout;
                        sDBName = (string)cmd.ExecuteScalar();
                        // Removes blanks around the returned name.
                        sDBName = sDBName.Trim();
                    }
                    conn.Close();
                }

                return sDBName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gibt den Servernamen zurück
        /// </summary>
        /// <returns>Servername als String</returns>
        public string ServerName()
        {
            // Works like DBName: the check uses the shared connection, while the query runs on a
            // separate one with the cached timeout.
            if (this.Connected())
            {
                string sServerName = string.Empty;
                string sql = string.Empty;
                using (SqlConnection conn = new SqlConnection(m_ConnectionString))
                {
                    conn.Open();
                    // serverproperty returns a sql_variant, so the query converts it to varchar to
                    // give a string that the cast below accepts.
                    sql = "select CONVERT(varchar(200), serverproperty('ServerName'))";
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.CommandTimeout = m_commandTimeout;
                        sServerName = (string)cmd.ExecuteScalar();
                        sServerName = sServerName.Trim();
                    }
                    conn.Close();
                }

                return sServerName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Öffnet eine geschlossene Datenbankverbindung erneut
        /// </summary>
        /// <returns>Status der Verbindung</returns>
        public bool ReConnect()
        {
            try
            {
                // Init must have created m_Connection first. Only a Closed connection is reopened.
                if (m_Connection.State == System.Data.ConnectionState.Closed)
                {
                    m_Connection.Open();
                }
                // Reports the resulting state through Connected, so an already open connection
                // returns true without reopening.
                return this.Connected();
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbak
        /// </summary>
        /// <param name="internalUserID">ID des Users</param>
        /// <param name="ApplicationIDs">Array der Anwendungen die registriert werden sollen</param>
        public void RegisterApplicationInternalUser(Guid internalUserID, Guid[] ApplicationIDs)
        {
            // Joins the application IDs into one comma-separated upper-case list. Two IDs give
            // "A…,B…" with no trailing comma, and an empty array gives an empty list.
            System.Text.StringBuilder applications = new System.Text.StringBuilder();

            for (int i = 0; i < ApplicationIDs.Length; i++)
            {
                if (i != 0)
                {
                    applications.Append(",");
                }
                applications.Append(ApplicationIDs[i].ToString().ToUpper());
            }

            // The user ID is embedded in Guid.ToString form, which is lower case, while the
            // application IDs were upper-cased above. Both are embedded as N'…' literals in the
            // procedure call.
            string sql = "sfSetRegAppUser N'" + internalUserID.ToString() + "',N'" + applications.ToString() + "'";

            // The command is not enlisted here; RetrieveNoValue attaches the open transaction, if
            // any, before executing.
            SqlCommand command = new SqlCommand(sql, m_Connection);
            // The timeout is read before the try, so a failure while reading it reaches the caller
            // with GetCommandTimeout's own wrapping.
            command.CommandTimeout = this.GetCommandTimeout();
            try
            {
                this.RetrieveNoValue(command);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbak
        /// </summary>
        /// <param name="UserName">Name des Users</param>
        /// <param name="Authobjs">Zugeordnete Sicherheitsobjekte</param>
        /// <param name="NewObjectID">ID für einen Fall das der Benutzer neu angelegt wird</param>
        /// <param name="AuthProviderType">ObjektType des Sso-Providers</param>
        /// <returns>ID des Users (ein neuer, wenn der User neu angelegt wurde)</returns>
        /// <remarks>Die Autorisierungs-Objekte müssen durch , getrennt werden.</remarks>
        public Guid RegisterInternalUser(string UserName, string Authobjs, Guid NewObjectID, Guid AuthProviderType)
        {
            try
            {
                // Authorization lists longer than 4000 characters go through the parameterized
                // procedure, which binds the list as NText; shorter lists are embedded as a
                // literal. For example, 120 GUIDs of 36 characters joined by 119 commas make 4439
                // characters and take the parameter path.
                if (Authobjs.Length > 4000)
                {
                    return this.RegisterInternalUserHelper(UserName, Authobjs, NewObjectID, AuthProviderType);
                }
                else
                {
                    // AdjustSqlString doubles single quotes in the name and list so they stay
                    // inside the N'…' literals; the two IDs are GUID text and carry no quotes.
                    string sql = string.Format("sfGetInternalUserID3 N'{0}',N'{1}',N'{2}',N'{3}'", this.AdjustSqlString(UserName), this.AdjustSqlString(Authobjs), NewObjectID.ToString(), AuthProviderType.ToString());
                    // The text helper rethrows error 2812 as a raw SqlException, so the catch
                    // below can try the older procedure.
                    return this.RegisterInternalUserHelper(sql);
                }
            }
            catch (SqlException sqlex)
            {
                // Prozedur nicht vorhanden (2812) --> Fallback auf sfGetInternalUserID2
                if (sqlex.Number == 2812) {
                    // Only the helpers' rethrown 2812 errors arrive here as SqlException; every
                    // other database error is already a DWCoreDatabaseException and passes through
                    // untouched. The older procedure takes no provider type, so AuthProviderType
                    // is dropped on this path, and a long list is then embedded inline as well.
                    string sqlnew = "sfGetInternalUserID2 N'" + this.AdjustSqlString(UserName) + "',N'"
                        + this.AdjustSqlString(Authobjs) + "',N'" + NewObjectID.ToString() + "'";
                    // The fallback's own failures follow the helper's rules: a 2812 leaves as a
                    // raw SqlException and anything else is wrapped. They are not caught again
                    // here.
                    return this.RegisterInternalUserHelper(sqlnew);
                }
                else { //sonstige Fehler weiterwerfen
                    throw sqlex; 
                }
            }
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbank mit Parametern
        /// </summary>
        /// <param name="UserName">Name des Users</param>
        /// <param name="Authobjs">Zugeordnete Sicherheitsobjekte</param>
        /// <param name="NewObjectID">ID für einen Fall das der Benutzer neu angelegt wird</param>
        /// <param name="AuthProviderType">ObjektType des Sso-Providers</param>
        /// <returns>ID des Users</returns>
        private Guid RegisterInternalUserHelper(string UserName, string Authobjs, Guid NewObjectID, Guid AuthProviderType)
        {
            Guid result;
            // Parameterized variant for long lists. The list is bound as NText, so a literal's
            // length does not limit it, and both IDs are sent as upper-case 36-character GUID
            // text.
            SqlCommand command = new SqlCommand("sfGetInternalUserID4", m_Connection);
            command.CommandTimeout = this.GetCommandTimeout();
            command.CommandTimeout = this.GetCommandTimeout();
            command.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter parameter = command.Parameters.Add("@sUser", System.Data.SqlDbType.NVarChar, 255);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = UserName;

            parameter = command.Parameters.Add("@sAuthObj", System.Data.SqlDbType.NText);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = Authobjs;
            parameter = command.Parameters.Add("@sNewID", System.Data.SqlDbType.Char, 36);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = NewObjectID.ToString().ToUpper();
            parameter = command.Parameters.Add("@sSSOType", System.Data.SqlDbType.Char, 36);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = AuthProviderType.ToString().ToUpper();

            try
            {
                // The procedure must return a uniqueidentifier as the first column of its first
                // row. A null or non-Guid value fails the cast and is wrapped as DWCoreException
                // below.
                result = (Guid)this.RetrieveScalar(command);
            }
            catch (SqlException ex)
            {
                // Error 2812 is rethrown as the original SqlException so RegisterInternalUser can
                // fall back to the older procedure; every other SQL error is wrapped.
                if (ex.Number == 2812) { 
                    throw ex;
                }
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                // The command is disposed whether the call succeeded, was rethrown or was wrapped.
                command.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbank ohne Parameter
        /// </summary>
        /// <param name="sql">Aufruf der Prozedur</param>
        /// <returns>ID des Users</returns>
        private Guid RegisterInternalUserHelper(string sql)
        {
            Guid result;
            // Runs a complete procedure call that the caller has already built as text. It uses
            // the same Guid cast and the same 2812 passthrough as the parameterized overload.
            SqlCommand command = new SqlCommand(sql, m_Connection);
            command.CommandTimeout = this.GetCommandTimeout();
            try
            {
                result = (Guid)this.RetrieveScalar(command);
            }
            catch (SqlException ex)
            {
                if ( ex.Number == 2812 ) { //für Fallback weiterleiten
                    throw ex; 
                }
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                command.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbak
        /// </summary>
        /// <param name="Identifier">Neue ID des OfficialUsers</param>
        /// <param name="UserName">Name des Users</param>
        /// <param name="NewObjectID">ID für einen Fall das der Benutzer neu angelegt wird</param>
        /// <param name="AuthObjType">ObjektType des Sso-Providers</param>
        /// <param name="AuthObjName">Name des Sso-Providers</param>
        /// <param name="SsoType">ObjektType des Sso-Users</param>
        /// <param name="UserID">ID des Sso-Users</param>
        /// <returns>ID des Users (ein neuer, wenn der User neu angelegt wurde)</returns>
        /// <remarks>Die Autorisierungs-Objekte müssen durch , getrennt werden.</remarks>
        public Guid RegisterOfficialUser(string Identifier, string UserName, Guid NewObjectID, Guid AuthObjType, string AuthObjName, Guid SsoType, string UserID)
        {
            Guid result;
            
            // Every string argument goes through AdjustSqlString to double embedded quotes, and
            // the three GUIDs are embedded as lower-case text. There is no fallback procedure
            // here, so a missing procedure is wrapped like any other error.
            string sql = "sfGetOfficialUserIDWithType N'" + this.AdjustSqlString(Identifier) + "',N'"
                + this.AdjustSqlString(UserName) + "',N'" + 
                AuthObjType.ToString() + "',N'" + this.AdjustSqlString(UserID) + "',N'" + NewObjectID.ToString() + "',N'" +
                SsoType.ToString() + "',N'" + this.AdjustSqlString(AuthObjName) +"'";
            
            SqlCommand command = new SqlCommand(sql, m_Connection);
            command.CommandTimeout = this.GetCommandTimeout();
            try
            {
                // Same rule as the registration helpers: the first column of the first row must be
                // a uniqueidentifier.
                result = (Guid)this.RetrieveScalar(command);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                command.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Registrierung eines User oder Rolle in der Datenbak
        /// </summary>
        /// <param name="ID">ID des Users oder der Rolle</param>
        /// <param name="Authobjs">Zugeordnete Sicherheitsobjekte</param>
        /// <param name="AuthProviderType">Authentifizierungstyp des Users</param>
        /// <returns>ID des Users (ein neuer, wenn der User neu angelegt wurde)</returns>
        /// <remarks>Die Autorisierungs-Objekte müssen durch , getrennt werden.</remarks>
        public Guid RegisterInternalAuthorizationObject(Guid ID, string Authobjs, Guid AuthProviderType)
        {
            // The object's GUID text serves as the user name and its GUID as the ID for a newly
            // created entry, so a new entry gets the same ID it is named by. All routing,
            // including the long-list path and the 2812 fallback, happens in RegisterInternalUser.
            return this.RegisterInternalUser(ID.ToString(), Authobjs, ID, AuthProviderType);
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbak
        /// </summary>
        /// <param name="UserName">Name des Users</param>
        /// <param name="AuthobjIDs">Zugeordnete Sicherheitsobjekte</param>
        /// <param name="NewObjectID">ID für einen Fall das der Benutzer neu angelegt wird</param>
        /// <returns>ID des Users (ein neuer, wenn der User neu angelegt wurde)</returns>
        /// <remarks>Die Autorisierungs-Objekte müssen durch , getrennt werden.</remarks>
        public Guid RegisterInternalSsoUser(string UserName, string AuthobjIDs, Guid NewObjectID)
        {
            string sql = string.Empty;
            Guid result = Guid.Empty;
            // Records whether the parameterized procedure already produced a result, so the
            // literal call below runs only when it did not.
            bool called = false;

            // Bei mehr als 4000 Zeichen die Prozedur mit Parametern verwenden
            if (AuthobjIDs.Length > 4000) {
                try
                {
                    // The helper rethrows only 2812 as a SqlException; other database errors
                    // arrive wrapped and pass straight out of this method.
                    result = RegisterInternalSsoUserHelper(UserName, AuthobjIDs, NewObjectID);
                    called = true;
                }
                catch (SqlException sqlex)
                {
                    // A 2812 error is swallowed here and leaves called false, so the long list is
                    // then sent inline to the older procedure.
                    if (sqlex.Number != 2812)
                    {
                        throw sqlex;
                    }
                }
            }
            
            // Wenn Prozedur nicht vorhanden (2812) oder nicht aufgerufen: Aufruf ohne Parameter
            if (!called) {
                // Used for lists of at most 4000 characters and as the fallback for longer ones.
                // NewObjectID is embedded as lower-case GUID text here, while the helper sends it
                // upper-cased.
                sql = "sfSetInternalSsoUserID2 N'" + this.AdjustSqlString(UserName) + "',N'"
                    + this.AdjustSqlString(AuthobjIDs) + "',N'" + NewObjectID.ToString() + "'";
                SqlCommand command = new SqlCommand(sql, m_Connection);
                command.CommandTimeout = this.GetCommandTimeout();
                try
                {
                    result = (Guid)this.RetrieveScalar(command);
                }
                catch (SqlException ex)
                {
                    AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                    throw exception;
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                    throw exception;
                }
                finally
                {
                    command.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Registrierung eines Users in der Datenbank (neue Prozedur mit Parametern)
        /// </summary>
        /// <param name="UserName">Name des Users</param>
        /// <param name="AuthobjIDs">Zugeordnete Sicherheitsobjekte</param>
        /// <param name="NewObjectID">ID für einen Fall das der Benutzer neu angelegt wird</param>
        /// <returns>ID des Users (ein neuer, wenn der User neu angelegt wurde)</returns>
        /// <remarks>Die Autorisierungs-Objekte müssen durch , getrennt werden.</remarks>
        private Guid RegisterInternalSsoUserHelper(string UserName, string AuthobjIDs, Guid NewObjectID)
        {
            Guid result;
            // Parameterized counterpart of sfSetInternalSsoUserID2 that binds the list as NText.
            string sql = "sfSetInternalSsoUserID3";

            SqlCommand command = new SqlCommand(sql, m_Connection);
            command.CommandTimeout = this.GetCommandTimeout();
            command.CommandTimeout = this.GetCommandTimeout();
            command.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter parameter = command.Parameters.Add("@sUser", System.Data.SqlDbType.NVarChar, 255);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = UserName;

            parameter = command.Parameters.Add("@sAuthObjID", System.Data.SqlDbType.NText);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = AuthobjIDs;
            parameter = command.Parameters.Add("@sNewID", System.Data.SqlDbType.Char, 36);
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = NewObjectID.ToString().ToUpper();

            try
            {
                result = (Guid)this.RetrieveScalar(command);
            }
            catch (SqlException ex)
            {
                // Error 2812 leaves as the raw SqlException so RegisterInternalSsoUser can switch
                // to the older procedure.
                if (ex.Number == 2812)
                {
                    throw ex;
                }

                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                command.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Laden der Attribute und Untertypen eines Objekts
        /// </summary>
        /// <param name="ObjectVersion">Version (900)</param>
        /// <param name="type">Auswahl der geladenen Objekt-Typen</param>
        /// <returns>Tabelle die die Untertypen enthält</returns>
        /// <remarks>Es wird die Tabelle ShortName und zusätzlich Name oder IDObjType zurück gegeben</remarks>
        public DataTable ListOfObjects(string ObjectVersion, AlnoLix.ServerAPI.Provider.EInititializeType type)
        {
            // Stays null whenever anything fails, because the catch below swallows every
            // exception, so callers must treat null as failure.
            DataTable result = null;
            try
            {
                string sql = string.Empty;

                #region Eindeutingekeit

                // Load Object Type
                sql = "select sObjType.ShortName from sObjType with(NOLOCK) where (sObjType.CreateUniqueName='1')";

                // RunSql rewrites ='1' to =N'1' before running. The first column of each row is
                // the short name.
                using (DataTable tbl = this.RunSql(sql))
                {
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        string name = tbl.Rows[i][0].ToString();
                        // Only new names are added, so repeated calls do not fail on duplicate
                        // keys. The set is never cleared, so a type that loses its
                        // CreateUniqueName flag stays in it for the life of the instance.
                        if (!m_slUniques.ContainsKey(name))
                        {
                            m_slUniques.Add(name, null);
                        }
                    }
                }
                #endregion

                // For a type value that no case handles, sql still holds the unique-name query
                // above. The returned table then has only the ShortName column of the types
                // flagged CreateUniqueName='1'.
                switch (type)
                {
                    case AlnoLix.ServerAPI.Provider.EInititializeType.DataReadWrite:
                        // Joins object types to the version table through sVerObjType and keeps
                        // the types assigned to the given version. The version text is
                        // quote-doubled by AdjustSqlString and then gets the N prefix from
                        // RunSql's rewrite of ='.
                        sql = "select sObjType.ShortName,sObjType.Name from sObjType with(NOLOCK),sVerObjType with(NOLOCK),sVersion with(NOLOCK) where (sVersion.Version='" + this.AdjustSqlString(ObjectVersion) + "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) order by sObjType.Name";
                        break;
                    case AlnoLix.ServerAPI.Provider.EInititializeType.SsoReadOnly:
                        // Same join as above, further limited to types whose subsystem name is one
                        // of the three listed.
                        sql = "select sObjType.ShortName,sObjType.Name from sObjType with(NOLOCK),sVerObjType with(NOLOCK),sVersion with(NOLOCK),sSubsystem with(NOLOCK) where (sVersion.Version='" + this.AdjustSqlString(ObjectVersion) + "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) and (sObjType.IDSubsystem = sSubsystem.IDSubsystem) and (sSubsystem.Name in ('SSO','Security','Internal'))order by sObjType.Name";
                        break;
                    case AlnoLix.ServerAPI.Provider.EInititializeType.AdminReadOnly:
                        //we do not want to retrieve object info information here - returning an empty selection
                        sql = "select sObjType.ShortName,sObjType.Name from sObjType with(NOLOCK) where (1=0)";
                        break;
                }
                // In every handled case the table has ShortName and Name columns, ordered by Name.
                result = this.RunSql(sql);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Ausführung des SQL-Statements und Rückgabe der Werte als DataTable
        /// </summary>
        /// <param name="Sql">SQL-Statement; {0}, {1}, ... stand for the values, bound as parameters</param>
        /// <returns>Result als DataTable</returns>
        public DataTable RunSql(string Sql, params object[] Values)
        {
            // Used as the result only inside an open transaction; outside one, Retrieve swaps in a
            // fresh table on every attempt.
            DataTable Table = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Turns string literals that follow an equals sign into Unicode literals:
                // "Name='x'", "Name= 'x'" and "Name=  'x'" all become "Name=N'x'". A literal
                // already written =N'x' does not match and stays as it is, and literals after
                // other operators such as LIKE or IN are not rewritten.
                string newSQL = Sql.Replace("='", "=N'");
                newSQL = newSQL.Replace("= '", "=N'");
                newSQL = newSQL.Replace("=  '", "=N'");
                // The placeholder is replaced after the rewrites; the hint text contains no quote,
                // so the order does not change the result.
                newSQL = newSQL.Replace("#NOLOCKHINT#", this.NoLockHint);

                // CreateCommand fills {0}, {1}, … with parameter names, and with no values the
                // text is used unchanged.
                Adapter.SelectCommand = CreateCommand(newSQL, Values);
                // The timeout is set here because CreateCommand leaves it at the SqlCommand
                // default.
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();

                // Retrieve may swap Table for a new instance, which is why it is passed by ref;
                // the table returned is the variable's value after this call.
                Retrieve(ref Adapter, ref Table);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return Table;
        }

        /// <summary>
        /// Ausführung des SQL-Statements mit Rückgabe eines einzelnen Wertes
        /// </summary>
        /// <param name="Sql">SQL-Statement; {0}, {1}, ... stand for the values, bound as parameters</param>
        public object RunSqlScalar(string Sql, params object[] Values)
        {
            // Only the placeholder is replaced here. The ='→=N' rewrite of RunSql and RunSqlVoid
            // is not applied, so string literals keep whatever prefix the caller wrote.
            string newSQL = Sql.Replace("#NOLOCKHINT#", this.NoLockHint);
            object result = null;

            try
            {
                using (SqlCommand Cmd = CreateCommand(newSQL, Values))
                {
                    Cmd.CommandTimeout = this.GetCommandTimeout();

                    // ExecuteScalar gives the first column of the first row, null for an empty
                    // result and DBNull.Value for a SQL NULL, and both reach the caller unchanged.
                    result = this.RetrieveScalar(Cmd);
                }
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }

            return result;
        }

        /// <summary>
        /// The command of a statement whose {0}, {1}, ... stand for the values, bound as the parameters @p0, @p1, ...
        /// </summary>
        private SqlCommand CreateCommand(string Sql, object[] Values)
        {
            // With no values, the SQL text does not pass through string.Format, so braces in it
            // stay literal. With values, literal braces must be doubled as {{ and }}.
            if (Values.Length == 0)
                return new SqlCommand(Sql, m_Connection);
            SqlCommand Cmd = new SqlCommand();
            // For Values { 5, "x" } and "… where a={0} and b={1}", the loop adds @p0=5 and
            // @p1="x", and Format produces "… where a=@p0 and b=@p1". AddWithValue infers each
            // parameter's SQL type from the .NET value.
            string[] marks = new string[Values.Length];
            for (int i = 0; i < Values.Length; i++)
            {
                marks[i] = "@p" + i;
                Cmd.Parameters.AddWithValue(marks[i], Values[i]);
            }
            // A placeholder index with no matching value, such as {2} with two values, makes
            // string.Format throw a FormatException, which the callers wrap as DWCoreException.
            Cmd.CommandText = string.Format(Sql, marks);
            Cmd.Connection = m_Connection;
            return Cmd;
        }

        /// <summary>
        /// Run simple SQL statement without returning any object
        /// </summary>
        /// <param name="Sql">SQL-Statement</param>
        public void RunSqlVoid(string Sql)
        {
            // Same literal and placeholder rewriting as RunSql, but without value binding, so the
            // statement must be complete text.
            string newSQL = Sql.Replace("='", "=N'");
            newSQL = newSQL.Replace("= '", "=N'");
            newSQL = newSQL.Replace("=  '", "=N'");
            newSQL = newSQL.Replace("#NOLOCKHINT#", this.NoLockHint);

            SqlCommand Cmd = new SqlCommand(newSQL, m_Connection);
            Cmd.CommandTimeout = this.GetCommandTimeout();

            try
            {
                // Goes through RetrieveNoValue, so it joins an open transaction or retries
                // deadlocks.
                this.RetrieveNoValue(Cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Cmd.Dispose();
            }
        }

        /// <summary>
        /// IDatabaseConnector.InsertCultureInfos
        /// </summary>
        public void InsertCultureInfos()
        {
            DataTable CultureInfos = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            // SELECT * lets SqlCommandBuilder derive insert commands from the table's own columns.
            string sqlCultureInfos = "SELECT * FROM sCulture with(NOLOCK)";
            try
            {
                Adapter.SelectCommand = new SqlCommand(sqlCultureInfos, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                // The fill runs directly on the adapter rather than through Retrieve. The
                // transaction is therefore attached here, and there is no deadlock retry or
                // logging.
                if (m_Transaction != null)
                {
                    Adapter.SelectCommand.Transaction = m_Transaction;
                }
                Adapter.Fill(CultureInfos);

                //Wenn bereits culture Daten vorhanden sind, dann Abbruch
                if (CultureInfos.Rows.Count > 0)
                {
                    return;
                }

                // DWCultureInfo adds rows to the loaded, empty table. They have Added state, which
                // Update turns into inserts.
                AlnoLix.ServerAPI.DWCultureInfo.InsertCultureInfos(ref CultureInfos);

                // Creating the builder registers it with the adapter, so Update can generate
                // INSERT commands from the SELECT; the builder object itself is not kept.
                new SqlCommandBuilder(Adapter);
                Adapter.Update(CultureInfos);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                // The table is disposed here, so the inserted rows are not available to anyone
                // afterwards.
                Adapter.Dispose();
                CultureInfos.Dispose();
            }
        }

        /// <summary>
        /// Aufruf einer Storage-Procedure und Rückgabe der Werte als DataTable
        /// </summary>
        /// <param name="SPName">Storage-Procedure (spXLR...)</param>
        /// <param name="UserID">ID des Users</param>
        /// <param name="Parameter">Parameterobjekt</param>
        /// <returns>Result als DataTable</returns>
        /// <remarks>Die Storage-Procedure befinden sich in den sfsp*.* - Files</remarks>
        public DataTable CallSPtoDataTable(string SPName, string UserID, ref AlnoLix.ServerAPI.Provider.SPParameter Parameter)
        {
            DataTable Table = new DataTable();
            SqlParameter Parm;

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // SPName is used as given as the procedure name. The parameters added below must
                // match that procedure's own parameter names.
                Adapter.SelectCommand = new SqlCommand(SPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                #region Parameter
                // Adds the parameters each procedure type needs. Types not listed get none, and
                // every type gets @sUser appended last.
                switch (Parameter.Type)
                {
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetObjectByID :  //SPNAME --> sfGetObjectByID
                        //@ID char(36)
                        Parm = Adapter.SelectCommand.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@bWithLazyFields bit
                        Parm = Adapter.SelectCommand.Parameters.Add("@bWithLazyFields", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.LazyLoad;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetObjectAndChildsByID :     //SPNAME --> sfGetObjChildrenByID
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetObjectHierarchyUpByID :   //sfGetObjHierarchyParentByID
                        //@ID char(36)
                        Parm = Adapter.SelectCommand.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetObjectHistoryByID :
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetObjectVersion :   //sfGetVersion
                        //@ID char(36)
                        Parm = Adapter.SelectCommand.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@iVersion int
                        Parm = Adapter.SelectCommand.Parameters.Add("@iVersion", System.Data.SqlDbType.Int);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.HistoryID;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetObjectsByQueryDef :
                        //SPNAME --> sfGetObjectsByQueryDef
                        //@Querydef nvarchar(1000),
                        string parameterSql = Parameter.WhereClause.Replace("='", "=N'");
                        parameterSql = parameterSql.Replace("= '", "=N'");
                        parameterSql = parameterSql.Replace("=  '", "=N'");
                        parameterSql = parameterSql.Replace("Upper('", "Upper(N'");
                        parameterSql = parameterSql.Replace("UPPER('", "UPPER(N'");
                        parameterSql = parameterSql.Replace("Lower('", "Lower(N'");
                        parameterSql = parameterSql.Replace("LOWER('", "LOWER(N'");
                        parameterSql = parameterSql.Replace("#NOLOCKHINT#", this.NoLockHint);

                        // Declared NVarChar without a size, so SqlClient sizes the parameter from
                        // the value.
                        Parm = Adapter.SelectCommand.Parameters.Add("@Querydef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = parameterSql;

                        //@Orderdef nvarchar (2000) = 'Name',
                        Parm = Adapter.SelectCommand.Parameters.Add("@Orderdef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.OrderDefinition;

                        //@bWithLazyFields bit
                        Parm = Adapter.SelectCommand.Parameters.Add("@bWithLazyFields", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.LazyLoad;

                        //@bDeleted bit
                        Parm = Adapter.SelectCommand.Parameters.Add("@bDeleted", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Deleted;

                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetIDPath:   //SPNAME --> sfGetIDPath
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.GetNamePath: //sfGetNamePath
                        //Keine
                        break;
                }

                //@sUser char(36)
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID;
                #endregion

                // Retrieve already retries deadlocks outside a transaction. A 1205 that reaches
                // the handler below either happened inside a transaction or failed on all three
                // attempts.
                Retrieve(ref Adapter, ref Table);
            }
            catch (SqlException ex)
            {
                // Every error in the collection is checked rather than only ex.Number, which
                // reflects just the first error, so a deadlock reported alongside other errors is
                // still recognized.
                foreach (SqlError err in ex.Errors)
                {
                    if (err.Number == 1205)
                    {
                        // The deadlock exception type lets callers tell a deadlock victim apart
                        // from other database failures.
                        throw new AlnoLix.Tools.DWCoreDeadlockInDatabaseException(ex);
                    }
                }

                // Any other database error is wrapped with the original SqlException.
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                // Non-SQL failures, for example a null Parameter, are wrapped as DWCoreException.
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return Table;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="PermissionTypeID">ID der Rechte-Typ</param>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallPermissionstoDataTable(string PermissionTypeID, string UserID)
        {
            DataTable result = new DataTable();
            SqlParameter Parm;

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Reads the permission list for one user and permission type; both IDs are
                // upper-cased before binding.
                string sp = "sfGetPermissions";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                // UserID is already a string, so ToString returns it unchanged, and ToUpper turns
                // lower-case GUID text into the upper-case form the other calls in this class also
                // send.
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sPermissionType", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionTypeID.ToString().ToUpper();
                
                Retrieve(ref Adapter, ref result);

            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="PermissionID">ID des Rechte-Typ</param>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Result als bool</returns>
        public bool CallHasPermission(string PermissionID, string UserID)
        {
            bool result = false;
            SqlParameter Parm;
            SqlParameter RetParm;

            string sp = "sfHasPermission";
            // The command is created before the try so the finally block can dispose it;
            // GetCommandTimeout also runs outside the try, so its own exception passes unwrapped.
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                // The procedure's return value is captured through a ReturnValue parameter named
                // RetVal; ProtocolCommandRetVal looks for exactly this name when logging.
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.Int);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sPermission", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionID.ToString().ToUpper();

                // RetrieveNoValue runs ExecuteNonQuery, and the return value is in the parameter
                // only after that.
                this.RetrieveNoValue(cmd);

                // Convert.ToBoolean maps 0 to false and any other integer to true, so a return
                // value of 1 and one of -1 both give true.
                result = Convert.ToBoolean(RetParm.Value);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Überprüft ob eine COS-Admin-Rechte-Struktur existiert
        /// </summary>
        /// <returns>True, wenn die Rechte-Struktur existiert</returns>
        public bool CallIsCOSAdminSet()
        {
            bool result = false;
            SqlParameter Parm;

            // The procedure takes no input, and only its return value is read.
            string hasCOSAdminsSetSP = "sfCOSPermSet";
            SqlCommand cmd = new SqlCommand(hasCOSAdminsSetSP, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                Parm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.Int);
                Parm.Direction = System.Data.ParameterDirection.ReturnValue;

                this.RetrieveNoValue(cmd);

                // A nonzero return value gives true, as in CallHasPermission.
                result = Convert.ToBoolean(Parm.Value);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallSsoPermissionstoDataTable(string UserID)
        {
            DataTable result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Reads the user's SSO permission list into a table.
                string sp = "sfGetSsoPermissions";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Retrieve(ref Adapter, ref result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="PermissionID">ID des Rechte-Typ</param>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Result als bool</returns>
        public bool CallHasSsoPermission(string PermissionID, string UserID)
        {
            bool result = false;
            // Same pattern as CallHasPermission against the SSO procedure.
            string sp = "sfHasSsoPermission";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.Int);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sPermission", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                result = Convert.ToBoolean(RetParm.Value);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="ModelID">ID des Modells</param>
        /// <param name="PermissionTypeID">ID der Rechte-Struktur</param>
        /// <param name="UserID">ID des Users dessen Rechte geprüft werden</param>
        /// <param name="ActorID">ID des Users dessen Rechte geprüft werden</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallModelPermissionstoDataTable(string ModelID, string PermissionTypeID, string UserID, string ActorID)
        {
            DataTable result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // UserID is bound as @sUser and ActorID as @sActor, two separate parameters.
                string sp = "sfGetModelPermissions";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sActor", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ActorID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sModel", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ModelID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sPermissionType", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionTypeID.ToString().ToUpper();

                Retrieve(ref Adapter, ref result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte einer Rolle/Userts
        /// </summary>
        /// <param name="RoleID">ID der Rolle deren Rechte geprüft werden</param>
        /// <param name="PermissionTypeID">ID der Rechte-Typ</param>
        /// <param name="UserID">ID des Users dessen Rechte geprüft werden</param>
        /// <param name="WhatIf">soll What-If Typ abgefragt werden?</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallModelRolePermissionstoDataTable(string RoleID, string PermissionTypeID, string UserID, bool WhatIf)
        {
            DataTable result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // @sWhatIf is bound as a bit from the bool flag; the other three IDs go as
                // upper-cased GUID text.
                string sp = "sfGetModelRolePerms";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sRole", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = RoleID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sPermissionType", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionTypeID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sWhatIf", System.Data.SqlDbType.Bit);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = WhatIf;

                Retrieve(ref Adapter, ref result);

            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="ModelID">ID des Modells für dessen Rollenzuordnungen die Rechte gelesen werden</param>
        /// <param name="UserID">ID des Users dessen Rechte geprüft werden</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallModelRolestoDataTable(string ModelID, string UserID)
        {
            DataTable result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Returns the role assignments for one model and user as a table.
                string sp = "sfGetModelRoles";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sModel", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ModelID.ToString().ToUpper();

                Retrieve(ref Adapter, ref result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="ModelID">ID des Modells</param>
        /// <param name="PermissionID">ID des Rechte-Typ</param>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Result als bool</returns>
        public bool CallHasModelPermission(string ModelID, string PermissionID, string UserID)
        {
            bool result = false;
            // Model-scoped form of CallHasPermission: the model ID is added, and a nonzero return
            // value gives true.
            string sp = "sfHasModelPermission";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.Int);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sModel", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ModelID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sPermission", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                result = Convert.ToBoolean(RetParm.Value);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="ReportID">ID des Berichts</param>
        /// <param name="PermissionTypeID">ID der Rechte-Struktur</param>
        /// <param name="UserID">ID des Users dessen Rechte geprüft werden</param>
        /// <param name="ActorID">ID des Users dessen Rechte geprüft werden</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallReportPermissionstoDataTable(string ReportID, string PermissionTypeID, string UserID, string ActorID)
        {
            DataTable result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Report counterpart of CallModelPermissionstoDataTable, with @sReport in place of
                // @sModel.
                string sp = "sfGetReportPermissions";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sActor", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ActorID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sReport", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ReportID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sPermissionType", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionTypeID.ToString().ToUpper();

                Retrieve(ref Adapter, ref result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte einer Rolle/Userts
        /// </summary>
        /// <param name="ReportID">ID des Berichts</param>
        /// <param name="RoleID">ID der Rolle deren Rechte geprüft werden</param>
        /// <param name="PermissionTypeID">ID der Rechte-Typ</param>
        /// <param name="UserID">ID des Users dessen Rechte geprüft werden</param>
        /// <param name="WhatIf">soll What-If Typ abgefragt werden?</param>
        /// <returns>Result als DataTable</returns>
        public DataTable CallReportRolePermissionstoDataTable(string ReportID, string RoleID, string PermissionTypeID, string UserID, bool WhatIf)
        {
            DataTable result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Report counterpart of CallModelRolePermissionstoDataTable, adding @sReport.
                string sp = "sfGetReportRolePerms";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sRole", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = RoleID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sReport", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ReportID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sPermissionType", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionTypeID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sWhatIf", System.Data.SqlDbType.Bit);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = WhatIf;

                Retrieve(ref Adapter, ref result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Aufruf zum Holen der Rechte
        /// </summary>
        /// <param name="ReportID">ID des Berichts</param>
        /// <param name="PermissionID">ID des Rechte-Typ</param>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Result als bool</returns>
        public bool CallHasReportPermission(string ReportID, string PermissionID, string UserID)
        {
            bool result = false;
            // Report-scoped form of CallHasPermission.
            string sp = "sfHasReportPermission";

            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.Int);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sReport", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ReportID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sPermission", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = PermissionID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                result = Convert.ToBoolean(RetParm.Value);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Liest die Einstellung für ein Model
        /// </summary>
        /// <param name="ModelID">ID des Models</param>
        /// <param name="SettingID">ID der Einstellung</param>
        /// <param name="UserID">Benutzer für den die Einstellungen geladen werden soll</param>
        /// <returns>Wert der Einstellung als String</returns>
        public string CallGetModelSetting(string ModelID, string SettingID, string UserID)
        {
            string result = string.Empty;
            // The setting comes back through the RetVal parameter rather than a result set, and
            // the method returns that parameter's ToString text.
            string sp = "sfGetModelSetting";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.NVarChar);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sModel", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ModelID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sSetting", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = SettingID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                result = RetParm.Value.ToString();
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Liest die Einstellung für einen Bericht
        /// </summary>
        /// <param name="ReportID">ID des Berichts</param>
        /// <param name="SettingID">ID der Einstellung</param>
        /// <param name="UserID">Benutzer für den die Einstellungen geladen werden soll</param>
        /// <returns>Wert der Einstellung als String</returns>
        public string CallGetReportSetting(string ReportID, string SettingID, string UserID)
        {
            string result = string.Empty;
            // Report counterpart of CallGetModelSetting; the value is read the same way from
            // RetVal.
            string sp = "sfGetReportSetting";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.NVarChar);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sReport", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ReportID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sSetting", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = SettingID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                result = RetParm.Value.ToString();
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Liest die DataSource-Einstellung für ein Modell
        /// </summary>
        /// <param name="DataSourceID">ID des DataSources</param>
        /// <param name="ModelID">ID des Models</param>
        /// <param name="UserID">Benutzer für den die Einstellungen geladen werden soll</param>
        /// <returns>Wert der Einstellung als String</returns>
        public string CallGetProjectDataSourceSetting(string DataSourceID, string ModelID, string UserID)
        {
            string result = string.Empty;
            // The data source ID is bound as @sDSAlias, and the value comes back through RetVal as
            // text.
            string sp = "sfGetProjectDsSetting";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.VarChar);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sModel", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ModelID.ToString().ToUpper();

                Parm = cmd.Parameters.Add("@sDSAlias", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = DataSourceID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                result = RetParm.Value.ToString();
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Liest die Einstellung für eine Project-Variable
        /// </summary>
        /// <param name="VariableID">ID der ModelVariable</param>
        /// <param name="UserID">Benutzer für den die Einstellungen geladen werden soll</param>
        /// <returns>Wert der Einstellung als String</returns>
        public string CallGetProjectVariable(string VariableID, string UserID)
        {
            string result = string.Empty;

            // This procedure returns its value as a result set, so the first column of the first
            // row is taken; with no rows the method returns string.Empty.
            DataTable ResultTable = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                string sp = "sfGetProjectVariableEx";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sVariable", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = VariableID.ToString().ToUpper();

                // Retrieve may replace ResultTable by ref, and the finally block disposes
                // whichever table is current.
                this.Retrieve(ref Adapter, ref ResultTable);

                // Only the first cell is read; other rows and columns are ignored.
                if (ResultTable.Rows.Count > 0)
                {
                    result = ResultTable.Rows[0][0].ToString();
                }
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
                ResultTable.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Liest die Einstellung für eine Report-Variable
        /// </summary>
        /// <param name="VariableID">ID der ReportVariable</param>
        /// <param name="UserID">Benutzer für den die Einstellungen geladen werden soll</param>
        /// <returns>Wert der Einstellung als String</returns>
        public string CallGetReportVariable(string VariableID, string UserID)
        {
            string result = string.Empty;

            DataTable ResultTable = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Report-variable counterpart of CallGetProjectVariable, with the same first-cell
                // rule.
                string sp = "sfGetReportVariable";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sVariable", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = VariableID.ToString().ToUpper();

                this.Retrieve(ref Adapter, ref ResultTable);

                if (ResultTable.Rows.Count > 0)
                {
                    result = ResultTable.Rows[0][0].ToString();
                }
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
                ResultTable.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Liest den String-Value für eine bestimmte SharedString für eine Sprache
        /// </summary>
        /// <param name="sharedStringID">ID der SharedString</param>
        /// <param name="cultureInfo">Sprach-String zum aktuellem Client</param>
        /// <param name="UserID">Benutzer für den die Einstellungen geladen werden soll</param>
        /// <returns>Wert der Einstellung als String</returns>
        public string CallGetStringValue(string sharedStringID, string cultureInfo, string UserID)
        {
            string result = string.Empty;
            string sp = "sfGetStringValueEx";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                SqlParameter RetParm;
                RetParm = cmd.Parameters.Add("RetVal", System.Data.SqlDbType.NVarChar);
                RetParm.Direction = System.Data.ParameterDirection.ReturnValue;

                Parm = cmd.Parameters.Add("@sSharedStringID", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = sharedStringID.ToString().ToUpper();

                // The culture is bound as varchar of size 10, so longer culture text is cut to ten
                // characters by the parameter.
                Parm = cmd.Parameters.Add("@sCulture", System.Data.SqlDbType.VarChar, 10);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = cultureInfo;

                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                this.RetrieveNoValue(cmd);
                // The string value comes from the procedure's return value through RetVal.
                result = RetParm.Value.ToString();
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Lesen des Checkout-Status eines Objekts
        /// </summary>
        /// <param name="ObjectID">ID des Objekts das gelesen werden soll</param>
        /// <param name="UserID">Id des Users der Aktion</param>
        /// <returns>Status als DataTable</returns>
        public DataTable CheckoutStatus(string ObjectID, string UserID)
        {
            DataTable Result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                // Returns the checkout status of the given object for the given user as a table.
                string sp = "sfGetObjectStatus";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = Adapter.SelectCommand.Parameters.Add("@sObject", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ObjectID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Retrieve(ref Adapter, ref Result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return Result;
        }

        /// <summary>
        /// Lesen eines Objekts anhand seiner Langtext-Version
        /// </summary>
        /// <param name="ShortName">ShortName das gelesen werden soll</param>
        /// <param name="Version">ShortName des Version</param>
        /// <param name="ObjectID">ID des Objekts das gelesen werden soll</param>
        /// <param name="UserID">Id des Users der Aktion</param>
        /// <returns>Ergebnis als DataTable</returns>
        public DataTable CallGetPublicObject(string ShortName, string Version, string ObjectID, string UserID)
        {
            DataTable Result = new DataTable();

            SqlDataAdapter Adapter = new SqlDataAdapter();

            try
            {
                string sp = "sfGetPublicObject";
                Adapter.SelectCommand = new SqlCommand(sp, m_Connection);
                Adapter.SelectCommand.CommandTimeout = this.GetCommandTimeout();
                Adapter.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                // Short name and version are bound as varchar(50), not nvarchar, and are not
                // upper-cased; only the two GUIDs are.
                Parm = Adapter.SelectCommand.Parameters.Add("@ObjectShortName", System.Data.SqlDbType.VarChar, 50);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ShortName;

                Parm = Adapter.SelectCommand.Parameters.Add("@version", System.Data.SqlDbType.VarChar, 50);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = Version;

                Parm = Adapter.SelectCommand.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = ObjectID.ToString().ToUpper();

                Parm = Adapter.SelectCommand.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToString().ToUpper();

                Retrieve(ref Adapter, ref Result);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Adapter.Dispose();
            }

            return Result;
        }

        /// <summary>
        /// Lesen der Anzahl der Objects
        /// </summary>
        /// <param name="ShortName">ShortName das gelesen werden soll</param>
        /// <param name="Version">ShortName des Version</param>
        /// <param name="ObjectID">ID des Objekts das gelesen werden soll</param>
        /// <param name="UserID">Id des Users der Aktion</param>
        /// <returns>Anzahl als int</returns>
        public int CallGetObjectCount(string ShortName, string Version, string ObjectID, string UserID)
        {
            int Result = 0;

            string sp = "sfGetObjectCount";

            // The using block disposes the command after a wrapped exception leaves the try.
            using (SqlCommand Cmd = new SqlCommand(sp, m_Connection))
            {
                try
                {
                    Cmd.CommandTimeout = this.GetCommandTimeout();
                    Cmd.CommandType = System.Data.CommandType.StoredProcedure;

                    SqlParameter Parm;
                    Parm = Cmd.Parameters.Add("@ObjectShortName", System.Data.SqlDbType.VarChar, 50);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = ShortName;

                    Parm = Cmd.Parameters.Add("@version", System.Data.SqlDbType.VarChar, 50);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = Version;

                    Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = ObjectID.ToString().ToUpper();

                    Parm = Cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = UserID.ToString().ToUpper();

                    // The first column of the first row must be an int. Unboxing a null or another
                    // numeric type fails and is wrapped as DWCoreException.
                    Result = (int)this.RetrieveScalar(Cmd);
                }
                catch (SqlException ex)
                {
                    AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                    throw exception;
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                    throw exception;
                }
            }
            return Result;
        }

        /// <summary>
        /// Aufruf einer Storage-Procedure und Rückgabe eines Wertes als String
        /// </summary>
        /// <param name="SPName">Storage-Procedure (spXLRAct...)</param>
        /// <param name="DataObject">Das zu speichernde Daten-Objekt</param>
        /// <param name="CreateUniqueName">Soll versucht werden einen eindeutigen Namen zu bilden?</param>
        /// <param name="UserID">Name des Users</param>
        /// <returns>Je nach Aktion neuer Name, ID</returns>
        /// <remarks>Die Storage-Procedure befinden sich in den sfsp*.* - Files</remarks>
        public string CallSPtoString(string SPName, ref DataTable DataObject, bool CreateUniqueName, string UserID)
        {
            string Result = string.Empty;

            // CreateSqlCommand is called before the try. An empty DataObject or an SPName shorter
            // than four characters therefore throws from here without wrapping.
            SqlCommand Command = CreateSqlCommand(ref SPName, ref DataObject, CreateUniqueName, ref UserID);
            Command.CommandTimeout = this.GetCommandTimeout();
            try
            {
                // The scalar is turned into text. A procedure that returns no row yields null, and
                // ToString on it throws a NullReferenceException, which is wrapped as
                // DWCoreException below.
                Result = this.RetrieveScalar(Command).ToString();
            }
            catch (SqlException ex)
            {
                // Deadlocks get the deadlock exception before any unique-name handling;
                // RetrieveScalar has already retried them outside a transaction.
                foreach (SqlError err in ex.Errors)
                {
                    if (err.Number == 1205)
                    {
                        throw new AlnoLix.Tools.DWCoreDeadlockInDatabaseException(ex);
                    }
                }

                // Strips two characters at each end of the procedure name to get the key looked up
                // in m_slUniques, which ListOfObjects fills. For a name such as "spOrderIn" (9
                // characters), Substring(2, 5) gives "Order".
                string objecttype = SPName.Substring(2, SPName.Length - 4);                    
                
                // Eindeutigkeitsprüfung
                // 2627 -> Violation of UNIQUE KEY constraint
                if (CreateUniqueName && ex.Number == 2627 && m_slUniques.ContainsKey(objecttype) && m_countRecursionsCallSPtoString < 100)
                {
                    // The retry repeats the same call with the same data row and flag. Nested
                    // calls can go 100 levels deep; at the 101st collision the count check fails
                    // and the violation is wrapped and thrown.
                    m_countRecursionsCallSPtoString++;                    
                    Result = this.CallSPtoString(SPName, ref DataObject, CreateUniqueName, UserID);
                }
                else
                {
                    // A unique-key violation is wrapped like any other error when CreateUniqueName
                    // is false, when the type is not in m_slUniques, or after 100 retries.
                    AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                    throw exception;
                }
                
            }
            catch (Exception ex)
            {
                // Non-SQL failures, such as the null result text above, are wrapped as
                // DWCoreException. The DWCoreDatabaseException thrown in the SqlException handler
                // is not caught here, because an exception from one catch block skips its sibling
                // handlers.
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                // Resetting in finally puts the counter back to 0 once the outermost call returns
                // or throws. Inner calls reset it only as they unwind, after all deeper retries
                // have run.
                m_countRecursionsCallSPtoString = 0;
                // Each call, including each nested retry, built its own command and disposes it
                // here.
                Command.Dispose();
            }

            return Result;
        }

        /// <summary>
        /// Auswahl der Historie vor einem Zeitpunkt in einer Datenbank-Tabelle
        /// </summary>
        /// <param name="TableName">Name der Tabelle</param>
        /// <param name="Date">Datum/Uhrzeit</param>
        /// <param name="UserId">User für den Eintrag</param>
        /// <returns>Ergebnis der Prozedur als int</returns>
        public int CallSelectHistory(string TableName, DateTime Date, string UserId)
        {
            int rows = 0;

            // convert to datetime
            string sp = "declare @date datetime " +
                        string.Format("set @date = N'{0}' ", Date.ToString("yyyyMMdd")) +
                        string.Format("set @date = dateadd(Hour,{0}, @date) ", Date.Hour.ToString()) +
                        string.Format("set @date = dateadd(minute,{0}, @date) ", Date.Minute.ToString()) +
                        string.Format("set @date = dateadd(second,{0}, @date) ", Date.Second.ToString()) + 
                        string.Format("exec sfSelectHistory '{0}', '{1}', @date", this.AdjustSqlString(UserId), this.AdjustSqlString(TableName));

            // The datetime is assembled in SQL from the date as yyyyMMdd text, which SQL Server
            // reads the same under any language setting, plus hours, minutes and seconds. A value
            // at 14:07:09.5 becomes that day plus 14 h, 7 min and 9 s, so fractions of a second
            // are dropped. The procedure gets the user ID first, then the table name, both
            // quote-doubled.
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();

            try
            {
                // The procedure must return an int as the first column of the first row.
                rows = (int)this.RetrieveScalar(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }

            return rows;
        }

        /// <summary>
        /// Löschen aller Objekte vor einem Zeitpunkt in einer Datenbank-Tabelle
        /// </summary>
        /// <param name="TableName">Name der Tabelle</param>
        /// <param name="Date">Datum/Uhrzeit</param>
        /// <param name="UserId">User für den Eintrag</param>
        public void CallDropHistory(string TableName, DateTime Date, string UserId)
        {
            // convert to datetime
            string sp = "declare @date datetime " +
                        string.Format("set @date = N'{0}' ", Date.ToString("yyyyMMdd")) +
                        string.Format("set @date = dateadd(Hour,{0}, @date) ", Date.Hour.ToString()) +
                        string.Format("set @date = dateadd(minute,{0}, @date) ", Date.Minute.ToString()) +
                        string.Format("set @date = dateadd(second,{0}, @date) ", Date.Second.ToString()) +
                        string.Format("exec sfDropHistory '{0}', '{1}', @date", this.AdjustSqlString(UserId), this.AdjustSqlString(TableName));

            // Same date assembly and argument order as CallSelectHistory; no result is read.
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();

            try
            {
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// löscht alle SchdActivities eines Modells unter Berücksichtigung des Benutzers
        /// </summary>
        /// <param name="reportingID">ID des Modells</param>
        /// <param name="userID">ID des Users</param>
        public void CallDropScheduleActivities(string reportingID, string userID) {

            // Unlike most calls here, the user and model IDs are bound exactly as given, without
            // upper-casing.
            SqlCommand cmd = new SqlCommand("sfDropSchdActivity", m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = userID;

                Parm = cmd.Parameters.Add("@sModel", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = reportingID;
                
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// löscht alle alten SchdActivities eines Modells unter Berücksichtigung des Aufbewahrungs-Limits
        /// </summary>
        /// <param name="scheduleID">ID des Modells</param>
        /// <param name="limit">Anzahl aufzbewahrender Datensätze</param>
        /// <param name="userID">ID des Users</param>
        public void CallDropScheduleActivities(string scheduleID, int limit, string userID) {

            // Binds the schedule ID as @sObject and the number of records to keep as @iLimit.
            SqlCommand cmd = new SqlCommand("sfLimitSchdActivity", m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = cmd.Parameters.Add("@sObject", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = scheduleID;

                Parm = cmd.Parameters.Add("@iLimit", System.Data.SqlDbType.Int);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = limit;
                
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Aufruf einer Storage-Procedure ohne Resultat
        /// </summary>
        /// <param name="SPName">Storage-Procedure (spXLRAct...)</param>
        /// <param name="UserID">Name des Users</param>
        /// <param name="Parameter">Parameterobjekt</param>
        /// <remarks>Die Storage-Procedure befinden sich in den sfsp*.* - Files</remarks>
        public void CallVoidSP(string SPName, string UserID, ref AlnoLix.ServerAPI.Provider.SPParameter Parameter)
        {
            SqlCommand Cmd = new SqlCommand(SPName, m_Connection);
            Cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                Cmd.CommandType = System.Data.CommandType.StoredProcedure;

                #region Parameter
                SqlParameter Parm = null;
                // Adds the parameters each procedure type needs. Unlisted types get none, and
                // every type gets @sUser appended last.
                switch (Parameter.Type)
                {
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.CheckinObject :  //SPNAME --> sfCheckinObject
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = AlnoLix.Global.DWCoreDefinition.NullObjectID;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.CopyObjectsByQueryDef :  //SPNAME --> sfCopyObjectsByQueryDef
                        //@Querydef nvarchar(1000)
                        Parm = Cmd.Parameters.Add("@Querydef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.WhereClause;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@iPass int
                        Parm = Cmd.Parameters.Add("@iPass", System.Data.SqlDbType.Int);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        // This method always sends @iPass as 0.
                        Parm.Value = 0;

                        //@Comment nvarchar (2000)
                        Parm = Cmd.Parameters.Add("@Comment", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Comment;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DeleteObjectsByQueryDef :    //SPNAME --> sfDeleteObjectsByQueryDef
                        //@Querydef nvarchar(1000)
                        Parm = Cmd.Parameters.Add("@Querydef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.WhereClause;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DestroyObjectsByQueryDef :   //SPNAME --> sfDestroyObjectsByQueryDef
                        //@Querydef nvarchar(1000)
                        Parm = Cmd.Parameters.Add("@Querydef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.WhereClause;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@bParent bit
                        Parm = Cmd.Parameters.Add("@bParent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        // DestroyObjectsByQueryDef and DestroyUndoDeletedObjectsByQueryDef send
                        // the same parameters and differ only in @bUndelete, false here and true
                        // in the next case; both always send @bParent false.
                        Parm.Value = false;

                        //@bUndelete bit
                        Parm = Cmd.Parameters.Add("@bUndelete", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = false;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DestroyUndoDeletedObjectsByQueryDef :    //sfDestroyUndoDeletedObjectsByQueryDef
                        //@Querydef nvarchar(1000)
                        Parm = Cmd.Parameters.Add("@Querydef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.WhereClause;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@bParent bit
                        Parm = Cmd.Parameters.Add("@bParent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = false;

                        //@bUndelete bit
                        Parm = Cmd.Parameters.Add("@bUndelete", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = true;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DeleteObjectsByQueryDefSilent :  //SPNAME --> sfDeleteObjectsByQueryDefSilent
                        //@Querydef nvarchar(1000)
                        Parm = Cmd.Parameters.Add("@Querydef", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.WhereClause;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@bSilent bit
                        Parm = Cmd.Parameters.Add("@bSilent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        // The silent variants add @bSilent from the parameter object and send
                        // @bParent false, but no @bUndelete.
                        Parm.Value = Parameter.Silent;

                        //@bParent bit
                        Parm = Cmd.Parameters.Add("@bParent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = false;

                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.CheckoutObject : //SPNAME --> sfCheckoutObject
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@iPass int
                        Parm = Cmd.Parameters.Add("@iPass", System.Data.SqlDbType.Int);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = 0;

                        //@Comment nvarchar (2000)
                        Parm = Cmd.Parameters.Add("@Comment", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Comment;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.CopyObject :    //sfCopyObject
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DestroyObject :  //sfDestroyObject
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@bParent bit
                        Parm = Cmd.Parameters.Add("@bParent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        // DestroyObject and DestroyUndoDeletedObject mirror the query-definition
                        // pair above: the same parameters, differing only in @bUndelete.
                        Parm.Value = false;

                        //@bUndelete bit
                        Parm = Cmd.Parameters.Add("@bUndelete", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = false;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DestroyUndoDeletedObject :   //SPNAME --> sfDestroyUndoDeletedObject
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@bParent bit
                        Parm = Cmd.Parameters.Add("@bParent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = false;

                        //@bUndelete bit
                        Parm = Cmd.Parameters.Add("@bUndelete", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = true;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.DeleteObjectSilent : //SPNAME --> sfDeleteObjectSilent
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@bRecursive bit
                        Parm = Cmd.Parameters.Add("@bRecursive", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Recursive;

                        //@bSilent bit
                        Parm = Cmd.Parameters.Add("@bSilent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Silent;

                        //@bParent bit
                        Parm = Cmd.Parameters.Add("@bParent", System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = false;
                        break;
                    case AlnoLix.ServerAPI.Provider.StoredProcedureType.UpdateObjectStampStatus :
                        //@ID char(36)
                        Parm = Cmd.Parameters.Add("@ID", System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.ObjectID;

                        //@Property nvarchar (2000)
                        Parm = Cmd.Parameters.Add("@Property", System.Data.SqlDbType.VarChar);
                        // The property name is bound as varchar and the value as nvarchar, both
                        // sized from their values.
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.PropertyName;

                        //@Value nchar (36)
                        Parm = Cmd.Parameters.Add("@Value", System.Data.SqlDbType.NVarChar);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = Parameter.Value;
                        break;
                }

                //@sUser char(36)
                Parm = Cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID;
                #endregion

                // Executes through RetrieveNoValue, so its transaction rule and deadlock retries
                // apply.
                this.RetrieveNoValue(Cmd);
            }
            catch (SqlException ex)
            {
                // A deadlock that survives RetrieveNoValue's retries, or happens inside a
                // transaction, gets the deadlock exception. This overload has no unique-name
                // retry.
                foreach (SqlError err in ex.Errors)
                {
                    if (err.Number == 1205)
                    {
                        throw new AlnoLix.Tools.DWCoreDeadlockInDatabaseException(ex);
                    }
                }
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                Cmd.Dispose();
            }
        }

        /// <summary>
        /// Runs a row-based procedure like CallSPtoString but discards any result. The unique-name
        /// retry works the same way, with its own counter.
        /// </summary>
        public void CallVoidSP(string SPName, ref DataTable DataObject, bool CreateUniqueName, string UserID)
        {
            SqlCommand Command = CreateSqlCommand(ref SPName, ref DataObject, CreateUniqueName, ref UserID);
            Command.CommandTimeout = this.GetCommandTimeout();
            try
            {
                this.RetrieveNoValue(Command);
            }
            catch (SqlException ex)
            {
                foreach (SqlError err in ex.Errors)
                {
                    if (err.Number == 1205)
                    {
                        throw new AlnoLix.Tools.DWCoreDeadlockInDatabaseException(ex);
                    }
                }

                // Same name-to-type stripping as in CallSPtoString; the key must be in m_slUniques
                // for a retry.
                string objecttype = SPName.Substring(2, SPName.Length - 4);          
                
                // Eindeutigkeitsprüfung
                // 2627 -> Violation of UNIQUE KEY constraint
                if (CreateUniqueName && ex.Number == 2627 && m_slUniques.ContainsKey(objecttype) && m_countRecursionsCallVoidSP < 100)
                {
                    m_countRecursionsCallVoidSP++;                    
                    // As in CallSPtoString, nesting stops at 100 retries, and the finally block
                    // resets the counter when the outermost call ends.
                    this.CallVoidSP(SPName, ref DataObject, CreateUniqueName, UserID);
                }
                else
                {
                    AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                    throw exception;
                }
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                m_countRecursionsCallVoidSP = 0;
                Command.Dispose();
            }
        }

        /// <summary>
        /// Reorganisiert die ChildNumbers derart, dass überall die ChildNumbers immer aufsteigend fortlaufend sind
        /// </summary>
        public void ChildNumberRangeReorganisation(string UserID)
        {
            // Takes only the user. UserID is upper-cased directly inside the try, so a null UserID
            // ends as a wrapped DWCoreException.
            string sp = "sfReorgChildOrder";

            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                Parm = cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = UserID.ToUpper();

                this.RetrieveNoValue(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Setzt die Zeitspanne nach der ein Query abgebrochen wird und eine Fehlermeldung ausgegeben wird (in Sekunden)
        /// </summary>
        /// <param name="commandTimeout">Zeiteinheit in Sekunden</param>
        /// <remarks>Achtung, nicht direkt im Objekt ändern, da dies nur intern und nicht applicationweit geschieht</remarks>
        public void SetCommandTimeout(int commandTimeout)
        {
            try
            {
                // The fixed ID in the WHERE clause selects the same setting row that
                // GetCommandTimeout reads. The integer is concatenated as its decimal text, so 120
                // gives Value=120.
                string sql = "UPDATE sObjSetting SET Value=" + commandTimeout + " where IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                // RunSqlVoid runs the update with the timeout cached before the change, and inside
                // the open transaction if there is one.
                this.RunSqlVoid(sql);

                // The cache is marked stale only after the update succeeded, so the next
                // GetCommandTimeout call rereads the stored value instead of trusting the one
                // passed in.
                m_commandTimeoutChanged = true;
            }
            catch (SqlException)
            {
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
        }

        /// <summary>
        /// Gibt die Zeitspanne zurück nach der ein Query abgebrochen wird und eine Fehlermeldung ausgegeben wird (in Sekunden)
        /// </summary>
        /// <returns>Zeiteinheit in Sekunden</returns>
        public int GetCommandTimeout()
        {
            // While the cache is fresh, no query runs and the field is returned directly.
            if (m_commandTimeoutChanged)
            {
                //Bestimmung der CommandTimeout aus der Datenbank
                try
                {
                    string sql = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                    sql = sql.Replace("#NOLOCKHINT#", this.NoLockHint);

                    // This lookup sets no CommandTimeout, so it runs with the SqlCommand default
                    // rather than the value it is computing.
                    using (SqlCommand cmd = new SqlCommand(sql, this.m_Connection))
                    {
                        object timeout = this.RetrieveScalar(cmd);
                        // With no matching row, the previous value is kept (0 on a new instance),
                        // and the flag is still cleared below.
                        if (timeout != null)
                        {
                            // The setting is stored as text, so the column value must be a string
                            // for this cast; Convert.ToInt32 then parses it. "60" gives 60, while
                            // non-numeric text throws a FormatException that is wrapped below.
                            string strTimeout = (string)timeout;
                            m_commandTimeout = Convert.ToInt32(strTimeout);
                        }

                        //Negative Werte sind nicht erlaubt
                        if (m_commandTimeout < 0)
                        {
                            m_commandTimeout = 0;
                        }

                        // Cleared only on success. If the query fails with a swallowed
                        // SqlException, the flag stays set and the next call queries again.
                        m_commandTimeoutChanged = false;
                    }

                }
                catch (SqlException ex)
                {
                    //Verbindungsfehler (wenn die Datenbank umgestartet wurde)
                    if (ex.Number == 4 || ex.Number == 233)
                    {
                        // Error numbers 4 and 233 on a closed connection lead to one reopen and a
                        // recursive retry. For any other SQL error the exception is swallowed and
                        // the cached value, possibly 0, is returned.
                        if(this.m_Connection.State == ConnectionState.Closed && getCommandTimeoutRecursionCheck == 0)
                        {
                            getCommandTimeoutRecursionCheck++;
                            // Reopens the shared connection itself, so commands issued after this
                            // run on a live connection again.
                            this.m_Connection.Open();
                            return this.GetCommandTimeout();
                        }
                    }
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                    throw exception;
                }
            }

            return m_commandTimeout;
        }

        /// <summary>
        /// Behandelt die Standard-Operationen für die Datenbank-Verwaltungsschnittstelle
        /// </summary>
        /// <param name="sVersion">Neue Version die aktiv geschaltet werden soll</param>
        /// <param name="action">Aktionstyp</param>
        public void DatabaseInterfaceAction(string sVersion, AlnoLix.ServerAPI.Database.DatabaseInterfaceActionStyle action)
        {
            try
            {
                string sql = string.Empty;
                switch (action)
                {
                    // Activate and Deactivate map to two procedures that take the quote-doubled
                    // version text; no other action value builds a call.
                    case AlnoLix.ServerAPI.Database.DatabaseInterfaceActionStyle.Activate :
                        sql = string.Format("sfCreateSpVersion '{0}'", this.AdjustSqlString(sVersion));
                        break;
                    case AlnoLix.ServerAPI.Database.DatabaseInterfaceActionStyle.Deactivate:
                        sql = string.Format("sfDeleteSpVersion '{0}'", this.AdjustSqlString(sVersion));
                        break;
                }
                this.RunSqlVoid(sql);
            }
            catch (AlnoLix.Tools.DWCoreDatabaseException ex)
            {
                // Errors already wrapped by RunSqlVoid are rethrown as they are. This handler must
                // stay ahead of catch (Exception), which would otherwise wrap them a second time.
                throw ex;
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
        }

        /// <summary>
        /// Prüft ob ein zu speichernder Technischer Name eindeutig ist und in eine Datenbank-Tabelle gepasst werden kann.
        /// Inkl. einer Ersatzstring if invalid
        /// </summary>
        /// <param name="checkString">Der zu prüfende und zu ändernder String</param>
        /// <param name="objectTypeID">Objekttype der zu prüfenden Tabelle</param>
        /// <param name="objectID">ObjektID der zu prüfenden Tabelle</param>
        /// <param name="parentID">ParentID der zu prüfenden Tabelle</param>
        /// <param name="noAsciiCheck">Soll auf Ascii-Werte geprüft werden?</param>
        /// <param name="techName">Datenbankeintrag-konformer String</param>
        /// <param name="invalidChars">Ungültige Zeichen werden konkateniert zurückgegeben.</param>
        /// <param name="isValidTechName">Soll auf gültigen Datenbankeintrag geprüft werden?</param>
        public void CallGetValidTechnicalName(string checkString, Guid objectTypeID, Guid objectID, Guid parentID, bool noAsciiCheck,
                                     out string techName, out string invalidChars, out bool isValidTechName)
        {
            // Object and parent IDs go as upper-case GUID text, like the type ID bound below.
            string s_objectID = objectID.ToString().ToUpper();
            string s_parentID = parentID.ToString().ToUpper();
            string sp = "sfGetValidTechName";
            SqlCommand cmd = new SqlCommand(sp, m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();

            try
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                SqlParameter Parm;
                //checkstring
                Parm = cmd.Parameters.Add("@pCheckString", System.Data.SqlDbType.NVarChar, 200);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = checkString;

                //objectTypeID
                Parm = cmd.Parameters.Add("@pObjectTypeID", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = objectTypeID.ToString().ToUpper();

                //objectID
                Parm = cmd.Parameters.Add("@pObjectID", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = s_objectID;

                //parentID
                Parm = cmd.Parameters.Add("@pParentID", System.Data.SqlDbType.Char, 36);
                Parm.Direction = System.Data.ParameterDirection.Input;
                Parm.Value = s_parentID;

                //noAsciiCheck
                Parm = cmd.Parameters.Add("@pNoAsciiCheck", System.Data.SqlDbType.NVarChar, 1);
                Parm.Direction = System.Data.ParameterDirection.Input;
                // The flag goes as "0" or "1" in a one-character nvarchar parameter: 0 is set
                // first and replaced by 1 only when noAsciiCheck is true.
                Parm.Value = 0;
                if (noAsciiCheck)
                {
                    Parm.Value = 1;
                }

                //techName
                Parm = cmd.Parameters.Add("@pTechName", System.Data.SqlDbType.NVarChar, 200);
                Parm.Direction = System.Data.ParameterDirection.Output; //Diese Parameter liefern Ergebnis zurück

                // invalidChars
                Parm = cmd.Parameters.Add("@pInvalidChars", System.Data.SqlDbType.NVarChar, 200);
                Parm.Direction = System.Data.ParameterDirection.Output; //Diese Parameter liefern Ergebnis zurück

                // isValidTechName
                Parm = cmd.Parameters.Add("@pIsValidTechName", System.Data.SqlDbType.NVarChar, 1);
                Parm.Direction = System.Data.ParameterDirection.Output; //Diese Parameter liefern Ergebnis zurück

                this.RetrieveNoValue(cmd);
                // The outputs are read by name only after execution. A NULL output gives an empty
                // string, because DBNull's ToString returns one.
                techName = cmd.Parameters["@pTechName"].Value.ToString();
                invalidChars = cmd.Parameters["@pInvalidChars"].Value.ToString();

                string isValid = cmd.Parameters["@pIsValidTechName"].Value.ToString();
                // Only the exact text "1" counts as valid; "0", NULL or any other text gives
                // false.
                if (isValid == "1")
                {
                    isValidTechName = true;
                }
                else
                {
                    isValidTechName = false;
                }
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Gibt die nächste Bestands-Buchungsnummer zurück
        /// </summary>
        /// <param name="ApplicationBookingStoreID">Der Bestand für den eine Nummer abgefragt werden soll</param>
        /// <param name="year">Das Jahr der Nummer</param>
        /// <param name="bookingType">Der Buchungstyp für den die Nummer genutzt werden soll</param>
        /// <param name="Periods">Die Periodenangabe der Nummer - wenn NULL dann kein Periodenbezug</param>
        /// <param name="Scenario">Die Szenarioangabe der Nummer - wenn NULL dann kein Periodenbezug</param>
        /// <returns>Die gewünschte Nummer</returns>
        public int CallGetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario)
        {
            int result = 0;

            string sp = "sfGetBookingNumber2";

            using (SqlCommand cmd = new SqlCommand(sp, m_Connection))
            {
                try
                {
                    cmd.CommandTimeout = this.GetCommandTimeout();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;

                    // ApplicationBookingStoreID CHAR(36),

                    SqlParameter Parm;
                    // Store and type GUIDs are upper-cased, and the year is bound as int.
                    Parm = cmd.Parameters.Add("@IDApplicationBookingStore", System.Data.SqlDbType.Char, 36);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = ApplicationBookingStoreID.ToString().ToUpper();

                    // iYear INT,
                    Parm = cmd.Parameters.Add("@iYear", System.Data.SqlDbType.Int);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = year;

                    // IDApplicationBookingType CHAR(36),
                    Parm = cmd.Parameters.Add("@IDApplicationBookingType", System.Data.SqlDbType.Char, 36);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = bookingType.ToString().ToUpper();

                    // Periods NVARCHAR (72),
                    Parm = cmd.Parameters.Add("@Periods", System.Data.SqlDbType.NVarChar, 72);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    // A null period or scenario is sent as SQL NULL, while an empty string is sent
                    // as an empty string.
                    if (Periods != null)
                    {
                        Parm.Value = Periods;
                    }
                    else
                    {
                        Parm.Value = System.DBNull.Value;
                    }

                    // Scenario NVARCHAR (72),
                    Parm = cmd.Parameters.Add("@Scenario", System.Data.SqlDbType.NVarChar, 72);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    if (Scenario != null)
                    {
                        Parm.Value = Scenario;
                    }
                    else
                    {
                        Parm.Value = System.DBNull.Value;
                    }

                    // Result INT OUTPUT
                    Parm = cmd.Parameters.Add("@Result", System.Data.SqlDbType.Int);
                    Parm.Direction = System.Data.ParameterDirection.Output;

                    // Runs through RetrieveNoValue, so inside an open transaction the number is
                    // read within that transaction.
                    this.RetrieveNoValue(cmd);
                    // The procedure must set @Result. A NULL output comes back as DBNull.Value,
                    // the int cast then throws, and the failure is wrapped as DWCoreException.
                    result = (int)cmd.Parameters["@Result"].Value;
                    
                }
                catch (SqlException ex)
                {
                    AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                    throw exception;
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                    throw exception;
                }
            }
            return result;
        }

        /// <summary>
        /// Setzt die nächste Bestands-Buchungsnummer
        /// </summary>
        /// <param name="ApplicationBookingStoreID">Der Bestand für den ein Wert gesetzt werden soll</param>
        /// <param name="year">Das Jahr der Nummer</param>
        /// <param name="bookingType">Der Buchungstyp für den die Nummer gesetzt werden soll</param>
        /// <param name="Periods">Die Periodenangabe der Nummer - wenn NULL dann kein Periodenbezug</param>
        /// <param name="Scenario">Die Szenarioangabe der Nummer - wenn NULL dann kein Periodenbezug</param>
        /// <param name="Value">Der zu setzende Wert</param>
        public void CallSetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario, int Value)
        {
            // Writes the number for the same store, year, type, period and scenario key that
            // CallGetNextBookingNumber reads, with the same NULL handling for period and scenario.
            string sp = "sfSetBookingNumber2";

            using (SqlCommand cmd = new SqlCommand(sp, m_Connection))
            {
                try
                {
                    cmd.CommandTimeout = this.GetCommandTimeout();
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;

                    // ApplicationBookingStoreID CHAR(36),

                    SqlParameter Parm;
                    Parm = cmd.Parameters.Add("@IDApplicationBookingStore", System.Data.SqlDbType.Char, 36);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = ApplicationBookingStoreID.ToString().ToUpper();

                    // iYear INT,
                    Parm = cmd.Parameters.Add("@iYear", System.Data.SqlDbType.Int);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = year;

                    // IDApplicationBookingType CHAR(36),
                    Parm = cmd.Parameters.Add("@IDApplicationBookingType", System.Data.SqlDbType.Char, 36);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = bookingType.ToString().ToUpper();

                    // Periods NVARCHAR (72),
                    Parm = cmd.Parameters.Add("@Periods", System.Data.SqlDbType.NVarChar, 72);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    if (Periods != null)
                    {
                        Parm.Value = Periods;
                    }
                    else
                    {
                        Parm.Value = System.DBNull.Value;
                    }

                    // Scenario NVARCHAR (72),
                    Parm = cmd.Parameters.Add("@Scenario", System.Data.SqlDbType.NVarChar, 72);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    if (Scenario != null)
                    {
                        Parm.Value = Scenario;
                    }
                    else
                    {
                        Parm.Value = System.DBNull.Value;
                    }

                    // Value INT
                    Parm = cmd.Parameters.Add("Value", System.Data.SqlDbType.Int);
                    Parm.Direction = System.Data.ParameterDirection.Input;
                    Parm.Value = Value;

                    this.RetrieveNoValue(cmd);

                }
                catch (SqlException ex)
                {
                    AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                    throw exception;
                }
                catch (Exception ex)
                {
                    AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Schreibt einen Eintrag in die Audit-Tabelle
        /// </summary>
        /// <param name="type">Typ der Meldung</param>
        /// <param name="application">ID der Anwendung</param>
        /// <param name="process">Process-ID</param>
        /// <param name="user">User-Name</param>
        /// <param name="message">Meldung</param>
        public void InsertAuditEntry(int type, int application, string process, string user, string message)
        {
            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            // The timestamp is the local machine's time, assembled in SQL from yyyyMMdd plus
            // hours, minutes and seconds, so milliseconds are dropped.
            sbSql.AppendFormat("declare @date datetime ");
            sbSql.AppendFormat("set @date = N'{0}' ", DateTime.Now.ToString("yyyyMMdd"));
            sbSql.AppendFormat("set @date = dateadd(Hour,{0}, @date) ", DateTime.Now.Hour);
            sbSql.AppendFormat("set @date = dateadd(minute,{0}, @date) ", DateTime.Now.Minute);
            sbSql.AppendFormat("set @date = dateadd(second,{0}, @date) ", DateTime.Now.Second);
            // VALUES without a column list relies on sAudit's column order: new upper-case GUID,
            // type, application, user, process, timestamp, message. Null or empty process and
            // message become SQL NULL; otherwise their quotes are doubled directly, while the user
            // goes through AdjustSqlString.
            sbSql.AppendFormat("INSERT INTO sAudit VALUES(N'{0}',{1},{2},N'{3}',{4},@date,{5})", 
                System.Guid.NewGuid().ToString().ToUpper(),
                type, 
                application, 
                this.AdjustSqlString(user), 
                string.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'", 
                string.IsNullOrEmpty(message) ? "NULL" : "'" + message.Replace("'", "''") + "'");

            SqlCommand cmd = new SqlCommand(sbSql.ToString(), m_Connection);
            // The timeout lookup sits outside the try, so only failures of the insert itself are
            // swallowed.
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException)
            {
                //kann abkapselt werden, da es sich hier um einen besonderen Eintrag handelt
            }
            catch (Exception)
            {
                //kann abkapselt werden, da es sich hier um einen besonderen Eintrag handelt
            }
            finally
            {
                // Disposal runs whether or not the insert failed.
                cmd.Dispose();
            }
        }


        /// <summary>
        /// Liefert ein initialisiertes Objekt des Typs IDatabaseLOB zurück
        /// </summary>
        /// <returns>Initialisiertes Objekt des Typs IDatabaseLOB</returns>
        public AlnoLix.ServerAPI.Provider.IDatabaseLOB GetInitializedLOBObject()
        {
            SqlServerLOB serverLOB = new SqlServerLOB();
            // The LOB object gets the live connection when one exists, and otherwise the plain
            // connection string so it can connect on its own.
            if (m_Connection != null)
            {
                serverLOB.InitConnection(m_Connection);
            }
            else
            {
                serverLOB.InitConnection(m_ConnectionString);
            }
            return serverLOB;
        }

        /// <summary>
        /// Gibt ein Format-String in zurück für DAte/Zeit Konvertierungen bzw. Where-Bedingungen
        /// </summary>
        /// <returns>Format-String</returns>
        /// <remarks>Argument0=Datum oder Datum/Zeit, Argument1=Datumsformat</remarks>
        public string GetDBDateConverter()
        {
            // Format template for callers: {0} takes the date text and {1} the style code from
            // GetDBDateFormat, giving for example convert(datetime, '<date text>', 120).
            return "convert(datetime, '{0}', {1})";
        }

        /// <summary>
        /// Gibt den Datums-Format-Code in zurück für DAte/Zeit Konvertierungen bzw. Where-Bedingungen
        /// </summary>
        /// <returns>Datums-Format-Code</returns>
        public string GetDBDateFormat()
        {
            return "120"; // YYYY-MM-DD HH24:MI:SS 120 oder YYYY-MM-DD HH24:MI:SS.mmm 121
        }

        /// <summary>
        /// Start der Transaktion lock aller Objekte für spezielle Aktionen
        /// </summary>
        public void BeginTransaction()
        {
            // A second BeginTransaction while one is open does nothing, so transactions are never
            // nested. Without an open connection nothing starts and m_Transaction stays null.
            if (m_Transaction == null && this.Connected() == true)
            {
                m_Transaction = m_Connection.BeginTransaction();
            }
        }

        /// <summary>
        /// Start der Transaktion lock aller Objekte für spezielle Aktionen
        /// </summary>
        public void BeginTransaction(string[] ObjectNames)
        {
            if (m_Transaction == null && this.Connected() == true)
            {
                // The lock procedure below runs inside this transaction, through the
                // Cmd.Transaction assignment.
                m_Transaction = m_Connection.BeginTransaction();

                //Erstellung des Lockstrings für die Tabellen
                System.Text.StringBuilder sbLock = new System.Text.StringBuilder();

                // Joins the names with commas, so { "A", "B" } gives "A,B", and null entries add
                // no name. With no usable names the lock call is skipped and only the transaction
                // is begun.
                for (int i = 0; i < ObjectNames.Length; i++)
                {
                    if (sbLock.Length > 0)
                    {
                        sbLock.Append(",");
                    }
                    if (ObjectNames[i] != null)
                    {
                        sbLock.Append(ObjectNames[i]);
                    }
                }

                string lockString = sbLock.ToString();
                if (lockString.Length > 0)
                {
                    //Sperren der Tabellen
                    string sp = "sfLockTables";

                    using (SqlCommand Cmd = new SqlCommand(sp, m_Connection))
                    {
                        // GetCommandTimeout may query the settings table here, and RetrieveScalar
                        // attaches the transaction just begun to that query.
                        Cmd.CommandTimeout = this.GetCommandTimeout();
                        try
                        {
                            Cmd.CommandType = System.Data.CommandType.StoredProcedure;

                            SqlParameter Parm;
                            // Declared varchar without a size, so SqlClient sizes it from the
                            // joined text.
                            Parm = Cmd.Parameters.Add("@sObjects", System.Data.SqlDbType.VarChar);
                            Parm.Direction = System.Data.ParameterDirection.Input;
                            Parm.Value = lockString;

                            // Always true at this point, because the transaction was just begun.
                            if (m_Transaction != null)
                            {
                                Cmd.Transaction = m_Transaction;
                            }

                            int nDeadlockRetry = 0;
                            while (true)
                            {
                                try
                                {
                                    // ExecuteNonQuery is called directly. RetrieveNoValue would
                                    // not retry here because m_Transaction is already set, while
                                    // this loop needs to replace the transaction on each deadlock.
                                    Cmd.ExecuteNonQuery();
                                    break;
                                }
                                catch (SqlException ex)
                                {
                                    if (ex.Number == 1205)
                                    {
                                        nDeadlockRetry++;
                                        // Three deadlocks in a row end the loop. The third
                                        // SqlException goes to the outer handler and is wrapped as
                                        // DWCoreDatabaseException, and m_Transaction still holds
                                        // the last transaction begun, for the caller to roll back.
                                        if (nDeadlockRetry == MAXIMUM_DEADLOCK_RETRY)
                                        {
                                            throw ex;
                                        }
                                        else
                                        {
                                            // Each retry is logged with its number, 1 and then 2.
                                            AlnoLix.Tools.Log.LOG.WriteDebug(
                                                AlnoLix.Tools.Log.LogDWCore.DeadlockRetry, 
                                                 new string[] { "Deadlock, retry " + nDeadlockRetry.ToString()});
                                            try
                                            {
                                                // SQL Server rolls back a deadlock victim's
                                                // transaction itself, so this rollback may fail; any
                                                // failure is ignored.
                                                m_Transaction.Rollback();                                                
                                            }
                                            catch (Exception)
                                            {}
                                            m_Transaction = null;                                            
                                            System.Threading.Thread.Sleep(DEADLOCK_DELAY_IN_MSEC);
                                            // A fresh transaction is begun after the pause and
                                            // assigned to the command, so the retry runs in a new
                                            // transaction.
                                            m_Transaction = m_Connection.BeginTransaction();
                                            Cmd.Transaction = m_Transaction;                                            
                                        }    
                                    }
                                    else
                                    { 
                                        throw ex; 
                                    }
                                }
                            }
                        }
                        catch (SqlException ex)
                        {
                            // Both the third deadlock and any other SQL error from the lock call
                            // are wrapped here.
                            AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                            throw exception;
                        }
                        catch (Exception ex)
                        {
                            AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                            throw exception;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Beendet eine offene Transaktion und speichert die durchgeführten Operationen
        /// </summary>
        public void CommitTransaction()
        {
            // Does nothing without a transaction or with the connection closed; in the latter case
            // m_Transaction stays set.
            if (m_Transaction != null && this.Connected() == true)
            {
                m_Transaction.Commit();
                // Cleared after commit, so BeginTransaction can start a new transaction and later
                // commands go back to deadlock-retry mode.
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Beendet eine offene Transaktion und verwirft die durchgeführten Operationen
        /// </summary>
        public void RollbackTransaction()
        {
            if (m_Transaction != null && this.Connected() == true)
            {
                // Close also calls this, so closing discards uncommitted work.
                m_Transaction.Rollback();
                // Cleared so later commands run outside a transaction, with deadlock retries
                // again.
                m_Transaction = null;
            }
        }

        /// <summary>
        /// Gibt True zurück, wenn sich der Konnektor noch in einer Transaktion befindet
        /// </summary>
        /// <returns>True, wenn eine Transaktion offen ist</returns>
        public bool InTransaction()
        {            
            // SqlTransaction.Connection becomes null once the transaction is no longer usable, for
            // example after commit, rollback or a rollback by the server. Such a transaction is
            // dropped and reported as not open.
            if (m_Transaction != null && m_Transaction.Connection==null)
            {                
                //Wenn man durch EXCEPT zurückspringtm wird der Transaktionshandler weiter hoch verschachtelt
                // und muss von jetzt auf immer als tot markiert werden!
                m_Transaction = null;                
                return false;
            }
            
            if (m_Transaction != null)
            {            
                // Asks the server: an @@trancount above 0 means a transaction is active on the
                // session. RunSqlScalar goes through RetrieveScalar, which attaches m_Transaction
                // to this query; at a count of 0 the method returns false and leaves m_Transaction
                // as it is.
                object result = RunSqlScalar("SELECT @@trancount");
                if ((int) result > 0)
                {
                    return true;
                }
                return false;
            }

            // Reached only when m_Transaction is null, so the result here is always false.
            return (m_Transaction != null && this.Connected() == true);
        }

        /// <summary>
        /// Wenn man innerhalb einer Transaktion ist, dann kann man damit abfragen,
        /// ob eine innere Transaktion zurückgerollt wurde.
        /// Ist dies der Fall, so muss man die innere Transaktion schließen.
        /// Parallel dazu muss man natürlich das Gespeicherte zurückrollen.
        /// </summary>
        /// <returns>Immer false</returns>
        public bool InnerTransactionRollbacked()
        {
            return false;
        }

        /// <summary>
        /// Creates a new extended property for an object type. 
        /// </summary>
        public void CreateExtendedProperty(Guid ObjectTypeID, string ColumnName, string DataTypeName, string PropertyName, string Description)
        {
            // Every text argument goes through AdjustSqlString before it is embedded in the call,
            // and the type ID is embedded as lower-case GUID text.
            SqlCommand cmd = new SqlCommand("sfCreateExtProp '" + ObjectTypeID.ToString() + "','" + this.AdjustSqlString(ColumnName) + "','" + this.AdjustSqlString(DataTypeName) + "','" + this.AdjustSqlString(PropertyName) + "','" + this.AdjustSqlString(Description) + "'", m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();

            try
            {
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Drops an existing extended property.
        /// </summary>
        public void DropExtendedProperty(Guid ObjectExtPropID)
        {
            // The property ID is embedded as GUID text in the procedure call.
            SqlCommand cmd = new SqlCommand("sfDropExtProp '" + ObjectExtPropID.ToString() + "'", m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();

            try
            {
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException ex)
            {
                AlnoLix.Tools.DWCoreDatabaseException exception = new AlnoLix.Tools.DWCoreDatabaseException(ex);
                throw exception;
            }
            catch (Exception ex)
            {
                AlnoLix.Tools.DWCoreException exception = new AlnoLix.Tools.DWCoreException(ex.Message, new object[] { ex });
                throw exception;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Schreibt ein Administrations-Ereignis in das Protokoll
        /// </summary>
        /// <param name="UserName">User-Name</param>
        /// <param name="Action">Aktion</param>
        /// <param name="Module">Bearbeitungs-Modul</param>
        /// <param name="Status">Status</param>
        public void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status)
        {
            //Status optional = NULL
            string sStatus = "NULL";
            // A null or empty status is written as SQL NULL; any other status becomes a
            // quote-doubled literal.
            if (Status != null && Status.Length > 0)
            {
                sStatus = "'" + this.AdjustSqlString(Status) + "'";
            }

            System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
            sbSql.AppendFormat("declare @date datetime ");
            sbSql.AppendFormat("set @date = N'{0}' ", DateTime.Now.ToString("yyyyMMdd"));
            sbSql.AppendFormat("set @date = dateadd(Hour,{0}, @date) ", DateTime.Now.Hour.ToString());
            sbSql.AppendFormat("set @date = dateadd(minute,{0}, @date) ", DateTime.Now.Minute.ToString());
            sbSql.AppendFormat("set @date = dateadd(second,{0}, @date) ", DateTime.Now.Second.ToString());
            // Positional insert into sProtocol: new upper-case GUID, action, module, user name,
            // local timestamp without milliseconds, status. Failures are swallowed below, as in
            // InsertAuditEntry.
            sbSql.AppendFormat("INSERT INTO sProtocol VALUES(N'{0}',N'{1}',N'{2}',N'{3}',@date,{4})", 
                System.Guid.NewGuid().ToString().ToUpper(),
                this.AdjustSqlString(Action), this.AdjustSqlString(Module), this.AdjustSqlString(UserName), sStatus);

            SqlCommand cmd = new SqlCommand(sbSql.ToString(), m_Connection);
            cmd.CommandTimeout = this.GetCommandTimeout();
            try
            {
                this.RetrieveNoValue(cmd);
            }
            catch (SqlException)
            {
                //kann abkapselt werden, da es sich hier um einen besonderen Eintrag handelt
            }
            catch (Exception)
            {
                //kann abkapselt werden, da es sich hier um einen besonderen Eintrag handelt
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Gibt ein Usercontrol für die Anzeige des ConnectionStringBuilders zurück
        /// </summary>
        /// <returns>UserControl für die Darstellung und Eingabe der Daten für den ConnectionString</returns>
        public AlnoLix.ServerAPI.DWCoreConnectionStringBuilderUserControlBase GetConnectionStringBuilderUserControl()
        {
            // Returns the editor control for a SQL Server connection string, starting empty.
            return new uscSQLConnectionStringBuilder();
        }

        /// <summary>
        /// Gibt ein Usercontrol für die Anzeige des ConnectionStringBuilders zurück, wobei gleichzeitig schon die Werte eines ConnectionStrings angezeigt werden können
        /// </summary>
        /// <param name="sConnectionString">ConnectionString dessen Daten im UserControl dargestellt werden sollen</param>
        /// <returns>UserControl für die Darstellung und Eingabe der Daten für den ConnectionString</returns>
        public AlnoLix.ServerAPI.DWCoreConnectionStringBuilderUserControlBase GetConnectionStringBuilderUserControl(string sConnectionString)
        {
            // Returns the same editor control, prefilled from the given connection string.
            return new uscSQLConnectionStringBuilder(sConnectionString);
        }

        /// <summary>
        /// Gibt ein DWCoreConnectionStringBuilderBase-Objekt nach Rückgabe-Wert zurück
        /// </summary>
        /// <returns>Objekt, welches von DWCoreConnectionStringBuilderBase abgeleitet ist</returns>
        public AlnoLix.ServerAPI.DWCoreConnectionStringBuilderBase GetConnectionStringBuilder()
        {
            // Returns an empty builder for a SQL Server connection string.
            return new DWCoreSqlConnectionStringBuilder();
        }

        /// <summary>
        /// Gibt ein DWCoreConnectionStringBuilderBase-Objekt nach Rückgabe-Wert zurück, wobei gleichzeitig schon die Werte des ConnectionStrings an das Objekt übertragen werden
        /// </summary>
        /// <param name="sConnectionString">Connectionstring aus dem die einzelnen Parameter verarbeitet und in das Objekt übertragen werden.</param>
        /// <returns>Objekt, welches von DWCoreConnectionStringBuilderBase abgeleitet ist</returns>
        public AlnoLix.ServerAPI.DWCoreConnectionStringBuilderBase GetConnectionStringBuilder(string sConnectionString)
        {
            // The constructor and the ConnectionString setter also use this overload to normalize
            // incoming strings.
            return new DWCoreSqlConnectionStringBuilder(sConnectionString);
        }


        #region Private-Mehoden-------------------------------------------------

        private string ProtocolCommand(SqlCommand cmd)
        {
            System.Text.StringBuilder sbParams = new System.Text.StringBuilder();
            if (cmd != null)
            {
                if (cmd.CommandText != null)
                {
                    sbParams.Append(cmd.CommandText);
                }
                for (int i = 0; i < cmd.Parameters.Count; i++)
                {
                    if (cmd.Parameters[i] != null)
                    {
                        sbParams.Append(string.Format(" P{0}:", i.ToString()));
                        if (cmd.Parameters[i].ParameterName != null)
                        {
                            sbParams.Append(cmd.Parameters[i].ParameterName);
                        }
                        sbParams.Append(":");
                        if (cmd.Parameters[i].Value != null)
                        {
                            sbParams.Append(cmd.Parameters[i].Value.ToString());
                        }
                    }
                }
            }
            return sbParams.ToString();
        }

        /// <summary>
        /// Renders only the parameter named RetVal, after execution, in the same "
        /// P&lt;index&gt;:RetVal:&lt;value&gt;" form; without such a parameter the result is empty.
        /// </summary>
        private string ProtocolCommandRetVal(SqlCommand cmd)
        {
            System.Text.StringBuilder sbParams = new System.Text.StringBuilder();
            if (cmd != null)
            {
                for (int i = 0; i < cmd.Parameters.Count; i++)
                {
                    if (cmd.Parameters[i] != null && cmd.Parameters[i].ParameterName == "RetVal")
                    {
                        sbParams.Append(string.Format(" P{0}:", i.ToString()));
                        if (cmd.Parameters[i].ParameterName != null)
                        {
                            sbParams.Append(cmd.Parameters[i].ParameterName);
                        }
                        sbParams.Append(":");
                        if (cmd.Parameters[i].Value != null)
                        {
                            sbParams.Append(cmd.Parameters[i].Value.ToString());
                        }
                        break;
                    }
                }
            }
            return sbParams.ToString();
        }

        /// <summary>
        /// Summarizes a filled table for the log as " Rows:n Columns:m", for example " Rows:3
        /// Columns:2"; a null table gives an empty string.
        /// </summary>
        private string ProtocolTable(DataTable table)
        {
            System.Text.StringBuilder sbTable = new System.Text.StringBuilder();
            if (table != null)
            {
                sbTable.Append(string.Format(" Rows:{0}", table.Rows.Count.ToString()));
                sbTable.Append(string.Format(" Columns:{0}", table.Columns.Count.ToString()));
            }
            return sbTable.ToString();
        }

        /// <summary>
        /// Behandelt den SQL-String so, dass doppelte Anführungszeichen wegfallen und keine Probleme im SQL entstehen
        /// </summary>
        /// <param name="sql">Eingabe-String</param>
        /// <returns>Modifizierter String</returns>
        private string AdjustSqlString(string sql)
        {
            // Doubles every single quote so the text fits inside a '…' literal, then collapses
            // each run of four quotes back to two, so already doubled quotes are not doubled
            // twice. "O'Hara" becomes "O''Hara", while "O''Hara" first becomes "O''''Hara" and
            // then "O''Hara" again. Null passes through as null.
            string result = sql;
            if (result != null)
            {
                result = result.Replace("'", "''");
                result = result.Replace("''''", "''");
            }
            return result;
        }

        /// <summary>
        /// Erstellung eines SqlCommand Befehls
        /// </summary>
        /// <param name="SPName">Storageprocedure</param>
        /// <param name="DataObject">Individuelles Datenobjekt</param>
        /// <param name="CreateUniqueName">Eindeutigkeitsprüfung</param>
        /// <param name="UserID">ID des Users</param>
        /// <returns>Fertige Value als SqlCommand</returns>
        private SqlCommand CreateSqlCommand(ref string SPName, ref DataTable DataObject, bool CreateUniqueName, ref string UserID)
        {
            // SPName must have at least four characters, or this Substring throws before any
            // command is built.
            string objecttype = SPName.Substring(2, SPName.Length - 4);

            // Befehl wird erstellt mit SPName
            SqlCommand Cmd = new SqlCommand(SPName, m_Connection);
            Cmd.CommandTimeout = this.GetCommandTimeout();
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            if (m_Transaction != null)
            {
                // Attached here as well as in RetrieveScalar and RetrieveNoValue, so either way
                // the command carries the open transaction.
                Cmd.Transaction = m_Transaction;
            }

            // Initialisierung der Parameter
            SqlParameter Parm;
            // Only the first row is used, so DataObject must contain at least one row; further
            // rows are ignored.
            DataRow rDataObject = DataObject.Rows[0];

            // Parameter werden gefüllt
            foreach (DataColumn col in DataObject.Columns)
            {
                // Column names are compared upper-cased, so stamp columns in any casing are left
                // out, and columns typed DBNull are skipped too. Each remaining column becomes a
                // parameter named @ plus its original name.
                string sColName = col.ColumnName.ToUpperInvariant();
                if (
                    sColName != "STAMPSTATUS"
                    && sColName != "STAMPACTOR"
                    && sColName != "STAMPTIME"
                    && col.DataType != typeof(System.DBNull)
                   )
                {
                    
                    // UniqueID
                    if (col.DataType == typeof(System.Guid))
                    {
                        // GUID columns go as upper-case char(36) text.
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.Char, 36);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        // Checks the cell's runtime type, so a DBNull cell in a GUID column is
                        // sent as SQL NULL rather than as text.
                        if (rDataObject[col.ColumnName].GetType() == typeof(System.DBNull))
                        {
                            Parm.Value = System.DBNull.Value;
                        }
                        else
                        {
                            Parm.Value = rDataObject[col.ColumnName].ToString().ToUpper();
                        }
                    }
                    // String
                    else if (col.DataType == typeof(string))
                    {
                        // Für Strings, die länger als 2000 sind, auf NText stellen, aufgrund SQL-Einschränkung bzw. Performance
                        if (rDataObject[col.ColumnName].ToString().Length > 2000)
                        {
                            Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.NText);
                        }
                        else
                        {
                            Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.NVarChar);
                        }
                        // The raw cell value is bound, so a DBNull string cell is sent as SQL
                        // NULL. The length test above uses its ToString, which is empty for DBNull
                        // and therefore picks NVarChar.
                        Parm.Value = rDataObject[col.ColumnName];
                        Parm.Direction = System.Data.ParameterDirection.Input;
                    }
                    // Bool
                    else if (col.DataType == typeof(bool))
                    {
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.Bit);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = rDataObject[col.ColumnName];
                    }
                    // Decimal, Integer, long, double
                    else if (col.DataType == typeof(decimal) || col.DataType == typeof(int))
                    {
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.Int);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = rDataObject[col.ColumnName];
                    }
                    else if (col.DataType == typeof(long))
                    {
                        // long goes as BigInt, double as Float, DateTime as DateTime and byte
                        // arrays as Image. A column of any type not covered by these branches gets
                        // no parameter at all.
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.BigInt);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = rDataObject[col.ColumnName];
                    }
                    else if (col.DataType == typeof(double))
                    {
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.Float);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = rDataObject[col.ColumnName];
                    }
                    // DateTime
                    else if (col.DataType == typeof(DateTime))
                    {
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.DateTime);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = rDataObject[col.ColumnName];
                    }
                    // Byte.
                    else if (col.DataType == typeof(byte[]))
                    {
                        Parm = Cmd.Parameters.Add("@" + col.ColumnName, System.Data.SqlDbType.Image);
                        Parm.Direction = System.Data.ParameterDirection.Input;
                        Parm.Value = rDataObject[col.ColumnName];
                    }
                }
            }
            
            // The unique-name flag and the user close every such call, so each procedure used here
            // must declare @bCreateUniqueName and @sUser.
            Parm = Cmd.Parameters.Add("@bCreateUniqueName", System.Data.SqlDbType.Bit);
            Parm.Direction = System.Data.ParameterDirection.Input;
            Parm.Value = CreateUniqueName;

            Parm = Cmd.Parameters.Add("@sUser", System.Data.SqlDbType.Char, 36);
            Parm.Direction = System.Data.ParameterDirection.Input;
            Parm.Value = UserID;
            
            return Cmd;
        }

        /// <summary>
        /// Ausführung des SQL-Statements
        /// </summary>
        /// <param name="cmd">SQL-Commando</param>
        private void RetrieveNoValue(SqlCommand cmd)
        {
            // The log text is built once, before execution, and reused for every retry.
            string sqlStatement = this.ProtocolCommand(cmd);
            // Inside a transaction the command is attached and run once. A deadlock there is not
            // retried and goes straight to the caller.
            if (m_Transaction != null)
            {
                AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommand, new string[] {
                    "SQLServerConnector.ExecuteNonQuery:" + sqlStatement});
                cmd.Transaction = m_Transaction;
                cmd.ExecuteNonQuery();
                AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                    "SQLServerConnector.ExecuteNonQuery: return" + this.ProtocolCommandRetVal(cmd) });
            }
            else
            {
                // Outside a transaction a deadlock (1205) is retried after a pause: failures 1 and
                // 2 sleep and loop, and failure 3 reaches the limit and rethrows, so there are at
                // most three executions. Any other SqlException is rethrown at once.
                int nDeadlockRetry = 0;
                while (true)
                {
                    try
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommand, new string[] {
                            "SQLServerConnector.ExecuteNonQuery:" + sqlStatement});
                        cmd.ExecuteNonQuery();
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                            "SQLServerConnector.ExecuteNonQuery: return" + this.ProtocolCommandRetVal(cmd) });
                    }
                    catch (SqlException ex)
                    {
                        if (ex.Number == 1205)
                        {
                            nDeadlockRetry++;
                            if (nDeadlockRetry == MAXIMUM_DEADLOCK_RETRY)
                            {
                                throw ex;
                            }
                            System.Threading.Thread.Sleep(DEADLOCK_DELAY_IN_MSEC);
                            AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.DeadlockRetry, 
                                new string[] { "Deadlock, retry " + nDeadlockRetry.ToString() });
                        }
                        else
                        {
                            throw ex;
                        }
                        continue;
                    }
                    // Reached only after a successful execution; the continue above skips it on a
                    // retry.
                    break;
                }
            }
        }

        /// <summary>
        /// Ausführung des SQL-Statements mit einem Rückgabe-Wert
        /// </summary>
        /// <param name="cmd">SQL-Commando</param>
        private object RetrieveScalar(SqlCommand cmd)
        {
            string sqlStatement = this.ProtocolCommand(cmd);
            object obj = null;
            // Same transaction rule as RetrieveNoValue: the command is attached and executed once,
            // with no retry.
            if (m_Transaction != null)
            {
                cmd.Transaction = m_Transaction;
                AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommand, new string[] {
                    "SQLServerConnector.ExecuteScalar:" + sqlStatement});
                obj = cmd.ExecuteScalar();
                if (obj != null)
                {
                    AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                        "SQLServerConnector.ExecuteScalar: return " + obj.ToString()});
                }
                else
                {
                    AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                        "SQLServerConnector.ExecuteScalar: return null" });
                }
                return obj;
            }

            // Same three-attempt deadlock loop as RetrieveNoValue, returning the scalar from
            // inside the loop.
            int nDeadlockRetry = 0;
            while (true)
            {
                try
                {
                    AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommand, new string[] {
                        "SQLServerConnector.ExecuteScalar:" + sqlStatement});
                    obj = cmd.ExecuteScalar();
                    if (obj != null)
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                            "SQLServerConnector.ExecuteScalar: return " + obj.ToString()});
                    }
                    else
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                            "SQLServerConnector.ExecuteScalar: return null" });
                    }
                    // Returns on the first successful attempt.
                    return obj;
                }
                catch (SqlException ex)
                {
                    if (ex.Number == 1205)
                    {
                        nDeadlockRetry++;
                        if (nDeadlockRetry == MAXIMUM_DEADLOCK_RETRY)
                        {
                            throw ex;
                        }
                        System.Threading.Thread.Sleep(DEADLOCK_DELAY_IN_MSEC);
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.DeadlockRetry, 
                            new string[] { "Deadlock, retry " + nDeadlockRetry.ToString() });
                    }
                    else
                    {
                        throw ex;
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Ausführung des SQL-Statements
        /// </summary>
        /// <param name="adapter">Data-Adapter</param>
        /// <param name="table">Result-DataTable</param>
        private void Retrieve(ref SqlDataAdapter adapter, ref DataTable table)
        {
            // Logs the select command before it runs.
            string sqlStatement = this.ProtocolCommand(adapter.SelectCommand);
            if (m_Transaction != null)
            {
                AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommand, new string[] {
                    "SQLServerConnector.Adapter.FillTable:" + sqlStatement});
                adapter.SelectCommand.Transaction = m_Transaction;
                // In the transaction path the caller's own table is filled, so the rows are added
                // to the table that was passed in.
                adapter.Fill(table);
                AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                    "SQLServerConnector.Adapter.FillTable: return" + this.ProtocolTable(table) });
            }
            else
            {
                int nDeadlockRetry = 0;
                while (true)
                {
                    try
                    {
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommand, new string[] {
                            "SQLServerConnector.Adapter.FillTable:" + sqlStatement});
                        // Each attempt fills a new table and assigns it through the ref parameter.
                        // Rows from a failed partial fill never reach the caller, and the caller's
                        // original table is replaced rather than filled.
                        table = new DataTable();
                        adapter.Fill(table);
                        AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.SqlServerCommandFinished, new string[] {
                            "SQLServerConnector.Adapter.FillTable: return" + this.ProtocolTable(table) });
                    }
                    catch (SqlException ex)
                    {
                        if (ex.Number == 1205)
                        {
                            nDeadlockRetry++;
                            if (nDeadlockRetry == MAXIMUM_DEADLOCK_RETRY)
                            {
                                throw ex;
                            }
                            System.Threading.Thread.Sleep(DEADLOCK_DELAY_IN_MSEC);
                            AlnoLix.Tools.Log.LOG.WriteDebug(AlnoLix.Tools.Log.LogDWCore.DeadlockRetry, 
                                new string[] { "Deadlock, retry " + nDeadlockRetry.ToString() });
                            // The failed attempt's table is disposed before the loop creates the
                            // next one.
                            table.Dispose();
                        }
                        else
                        {
                            throw ex;
                        }
                        continue;
                    }
                    break;
                }
            }
        }

        #endregion
    }
}
