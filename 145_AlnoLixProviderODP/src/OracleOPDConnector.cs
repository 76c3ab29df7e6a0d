/*
 * Wraps a single ODP.NET Oracle connection behind the repository's database interfaces: ad hoc and
 * parameterized SQL, calls into dwRetrieval and other stored procedures, one local transaction,
 * audit and protocol inserts, and connection-string builders. Init creates and opens m_Connection,
 * and the command methods build their commands on it, so Init must run before them; Close rolls
 * back a pending transaction and forgets the connection. Commands take their timeout from
 * GetCommandTimeout, which caches a value read from sObjSetting until SetCommandTimeout marks it
 * stale. ListOfObjects fills two property-name sets that CreateSqlCommand later consults to choose
 * CLOB or single-character parameters.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.Configuration;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;

namespace AlnoLix.ProviderODP
{
    /// <summary>
    /// Holds per-instance state (connection, transaction, cached timeout, culture and the two
    /// property sets), so one instance serves one session. Stored-procedure parameters are added
    /// without setting BindByName, which in ODP.NET means they bind by position: in every method
    /// below the order of the Parameters.Add calls must follow the procedure's own parameter order,
    /// not the C# argument order.
    /// </summary>
    public sealed class OracleOPDConnector : IDatabaseConnector, IDWCoreTransaction, IDatabaseProtocol, IDatabaseCreateExtended, IImplementConnectionStringBuilderUserControl, IImplementConnectionStringBuilder
    {
        /// <summary>
        /// Null until Init creates it; Close sets it back to null, so the next Init builds a fresh
        /// OracleConnection from m_ConnectionString. Commands below are created on this field as it
        /// stands at call time.
        /// </summary>
        private OracleConnection m_Connection;
        /// <summary>
        /// At most one transaction is tracked: BeginTransaction starts one only while this is null,
        /// and CommitTransaction or RollbackTransaction dispose it and reset it to null. Commands
        /// in this class are not handed this object; they are created on m_Connection alone.
        /// </summary>
        private OracleTransaction m_Transaction;
        /// <summary>
        /// Cached command timeout in seconds, handed to each command's CommandTimeout. It stays 0
        /// until GetCommandTimeout finds the setting row, and 0 means no limit for an ADO.NET
        /// command.
        /// </summary>
        private int m_commandTimeout;

        /// <summary>
        /// Set by Init and by the Culture property; no other code in this class reads it.
        /// </summary>
        private string m_Culture = string.Empty;
        /// <summary>
        /// The normalized connection string that Init passes to OracleConnection and that
        /// GetInitializedLOBObject falls back to when no connection object exists. The default
        /// constructor leaves it null, so the ConnectionString setter has to run before Init.
        /// </summary>
        private string m_ConnectionString = string.Empty;

        /// <summary>
        /// Used as a set: keys are "SHORTNAME:PROPERTYNAME" in upper case and values are null.
        /// ListOfObjects adds the properties flagged IsBoolean, and CreateSqlCommand checks string
        /// columns against it to send them as single '1'/'0' characters. The 50 is only the initial
        /// capacity.
        /// </summary>
        private Hashtable m_slBooleans = new Hashtable(50);
        /// <summary>
        /// The same kind of set as m_slBooleans, holding the properties flagged IsLargeText;
        /// CreateSqlCommand sends string columns found here as CLOB parameters instead of Varchar2.
        /// </summary>
        private Hashtable m_slXMls = new Hashtable(30);
        /// <summary>
        /// Starts true so that the first GetCommandTimeout call reads the setting from the
        /// database; GetCommandTimeout clears it after a successful read and SetCommandTimeout sets
        /// it again.
        /// </summary>
        private bool m_commandTimeoutChanged = true;

        /// <summary>
        /// Leaves the connection string null; a caller using this constructor must assign
        /// ConnectionString before calling Init.
        /// </summary>
        public OracleOPDConnector()
        {
            m_ConnectionString = null;
        }

        /// <summary>
        /// Normalizes the given string through the Oracle connection-string builder and keeps that
        /// form; no connection is opened until Init.
        /// </summary>
        public OracleOPDConnector(string Connection)
        {
            // The cast holds because GetConnectionStringBuilder(string) in this class constructs a
            // DWCoreOracleConnectionStringBuilder.
            m_ConnectionString = ((DWCoreOracleConnectionStringBuilder)GetConnectionStringBuilder(Connection)).ToString(true);
        }

        /// <summary>
        /// Stores the culture, then makes sure m_Connection exists and is open. Calling it again on
        /// an open connection only replaces the culture, so it can be repeated safely before other
        /// calls. Oracle errors are translated into the typed exceptions below; anything else is
        /// wrapped in DWCoreException.
        /// </summary>
        public void Init(string Culture)
        {
            m_Culture = Culture;

            try
            {
                // Reuses an existing connection object, so a connection string changed after the
                // first Init takes effect only after Close has cleared m_Connection.
                if (m_Connection == null)
                {
                    m_Connection = new OracleConnection(m_ConnectionString);
                }

                // Only the Closed state triggers Open; a connection in any other state is left
                // untouched.
                if (m_Connection.State == ConnectionState.Closed)
                {
                    m_Connection.Open();
                }
            }
            catch (OracleException e)
            {
                // Five Oracle error numbers get dedicated exception types so callers can react to
                // each setup problem separately; for example e.Number 1017 ends as
                // DWCoreOracleWrongUsernamePasswordException. Any other number falls to the
                // default branch, which keeps the number plus text and XML produced by
                // ODPErrorConversion.
                switch (e.Number)
                {
                    case 12500:
                        DWCoreOracleStoppedOrPausedException DWCoreOracleStoppedOrPausedException = new DWCoreOracleStoppedOrPausedException();
                        throw DWCoreOracleStoppedOrPausedException;
                    case 1017:
                        DWCoreOracleWrongUsernamePasswordException DWCoreOracleWrongUsernamePasswordException = new DWCoreOracleWrongUsernamePasswordException();
                        throw DWCoreOracleWrongUsernamePasswordException;
                    case 28000:
                        DWCoreOracleAccountIsLockedException DWCoreOracleAccountIsLockedException = new DWCoreOracleAccountIsLockedException();
                        throw DWCoreOracleAccountIsLockedException;
                    case 12541:
                        DWCoreOracleListenerIsNotSetException DWCoreOracleListenerIsNotSetException = new DWCoreOracleListenerIsNotSetException();
                        throw DWCoreOracleListenerIsNotSetException;
                    case 12154:
                        DWCoreOracleServicenameIsNotSetException DWCoreOracleServicenameIsNotSetException = new DWCoreOracleServicenameIsNotSetException();
                        throw DWCoreOracleServicenameIsNotSetException;
                    default:
                        // The same wrapping used throughout the class: the original exception, its
                        // number, a converted message and an XML form, so callers can handle
                        // database failures without referencing ODP.NET types.
                        DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                        throw DWCoreDatabaseException;
                }
            }
            catch (Exception e)
            {
                // The exceptions thrown from the OracleException handler above propagate past this
                // sibling clause; this one only wraps failures that are not OracleException,
                // keeping the original as the inner exception.
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
        }

        public DatabaseProviderType GetProviderType()
        {
            // Reported as a fixed value; it does not depend on the server that is actually
            // connected.
            return DatabaseProviderType.Oracle9i;
        }

        public string GetProviderInformation()
        {
            // The result starts with the provider type's name and the banner rows are appended
            // directly after it, joined by ';'. Two banner rows "X" and "Y" give "Oracle9iX;Y". If
            // the query returns no columns, only the type name comes back.
            string sReturn = GetProviderType().ToString();
            string sSql = "select banner from sys.v_$version";

            // RunSql throws a wrapped exception on failure, so a session without read access to
            // sys.v_$version makes this method throw rather than return only the type name.
            using (DataTable DataTable = RunSql(sSql))
            {
                if (DataTable != null && DataTable.Columns.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();

                    foreach (DataRow Row in DataTable.Rows)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(";");
                        }
                        sb.Append(Row[0].ToString());
                    }

                    sReturn += sb.ToString();
                }
            }

            return sReturn;
        }

        /// <summary>
        /// Retrieves the language setting of the connected database
        /// </summary>
        /// <returns>
        /// A culture info object containing the database culture
        /// </returns>
        public System.Globalization.CultureInfo GetDatabaseLanguage()
        {
            System.Globalization.CultureInfo Info = null;
            // Without an open connection the method skips the session lookup and returns null, the
            // same value it gives for an unmatched language name.
            if (Connected())
            {
                // GetSessionInfo reports the session's globalization settings; the using block
                // disposes that object once the language has been read.
                using (OracleGlobalization Props = m_Connection.GetSessionInfo())
                {
                    // Oracle names the language (AMERICAN, GERMAN, FRENCH, ...), not a culture: AMERICAN is
                    // US English, any other name is matched to a neutral culture's English name, else null.
                    string sLanguage = Props.Language;
                    Info = string.Equals(sLanguage, "AMERICAN", StringComparison.OrdinalIgnoreCase) ? new System.Globalization.CultureInfo("en-US")
                        : Array.Find(System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.NeutralCultures),
                            c => string.Equals(c.EnglishName, sLanguage, StringComparison.OrdinalIgnoreCase));
                }
            }
            return Info;
        }

        /// <summary>
        /// close database connection
        /// </summary>
        public void Close()
        {
            // Any open transaction is rolled back before the connection closes, so pending changes
            // are discarded rather than left to the driver. m_Connection is set to null in both
            // branches, so a later Init always creates a new connection object.
            if (m_Connection != null)
            {
                // State is tested as a flag so that an Open bit combined with other bits still
                // counts as open.
                if ((m_Connection.State & ConnectionState.Open) == ConnectionState.Open)
                {
                    RollbackTransaction();
                    m_Connection.Close();
                    m_Connection.Dispose();
                }
                m_Connection = null;
            }
        }

        /// <summary>
        /// connection status
        /// </summary>
        /// <returns></returns>		
        public bool Connected()
        {
            bool result;

            // Connected means the object exists and its State has the Open flag; InTransaction,
            // transaction control and the server-information methods rely on it.
            result = (m_Connection != null && ((m_Connection.State & ConnectionState.Open) == ConnectionState.Open));

            return result;
        }

        /// <summary>
        /// Database ConnectionString
        /// </summary>
        public string ConnectionString
        {
            // The getter does not hand back the stored string: it returns DWCryptography.Encrypt
            // of it, while the setter takes a plain string and normalizes it as the constructor
            // does.
            get { return DWCryptography.Encrypt(m_ConnectionString); }
            // Changing this on an instance whose connection is already created does not reconnect;
            // Init reuses the existing m_Connection until Close clears it.
            set { m_ConnectionString = ((DWCoreOracleConnectionStringBuilder)GetConnectionStringBuilder(value)).ToString(true); }
        }

        /// <summary>
        /// Returns the no lock how if the database supports this
        /// </summary>
        public string NoLockHint
        {
            // Oracle needs no lock hint, so every "#NOLOCKHINT#" placeholder this class replaces
            // simply disappears: "FROM sObjSetting #NOLOCKHINT# WHERE" becomes "FROM sObjSetting
            // WHERE".
            get { return string.Empty; }
        }

        /// <summary>
        /// Retrieve the database date
        /// </summary>
        /// <returns></returns>
        public DateTime GetDBDate()
        {
            // SYS_EXTRACT_UTC converts the server's current timestamp to UTC, whatever the
            // server's own time zone.
            string sSql = "select CAST(SYS_EXTRACT_UTC(SYSTIMESTAMP) AS DATE) from dual";
            // Returns the server's time converted to UTC as an Oracle DATE, which has no
            // fractional seconds; only when the query yields no row does it fall back to the local
            // machine's DateTime.UtcNow. A failing query throws from RunSql instead of falling
            // back.
            using (DataTable DataTable = RunSql(sSql))
            {
                if (DataTable.Rows.Count > 0)
                    return (DateTime)DataTable.Rows[0][0];
            }
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Databaseculture
        /// </summary>
        public string Culture
        {
            get { return m_Culture; }
            // Only stores the value; it does not change the session language that
            // GetDatabaseLanguage reads.
            set { m_Culture = value; }
        }

        #region Server information

        /// <summary>
        /// name of Database
        /// </summary>
        /// <returns></returns>
        public string DBName()
        {
            // Returns the current schema of the session, trimmed; a null scalar becomes an empty
            // string, and without an open connection no query is sent and the result is empty.
            if (Connected())
            {
                string sReturn = string.Empty;
                string sSql = string.Empty;
                try
                {
                    sSql = "SELECT SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA') as SCHEMANAME FROM DUAL";
                    // RunSqlScalar passes no values, so CreateCommand leaves the SQL text as
                    // written.
                    sReturn = (string)RunSqlScalar(sSql);
                    if (sReturn == null)
                    {
                        sReturn = string.Empty;
                    }
                    sReturn = sReturn.Trim();
                }
                catch (Exception e)
                {
                    throw e;
                }
                return sReturn;

            }
            return string.Empty;
        }

        /// <summary>
        /// name of server
        /// </summary>
        /// <returns></returns>
        public string ServerName()
        {
            // Same pattern as DBName, but reads the database name from USERENV DB_NAME; the result
            // is empty when not connected or when the scalar is null.
            if (Connected())
            {
                string sReturn = string.Empty;
                string sSql = string.Empty;
                try
                {
                    sSql = "SELECT SYS_CONTEXT ('USERENV', 'DB_NAME') FROM DUAL";
                    sReturn = (string)RunSqlScalar(sSql);
                    if (sReturn == null)
                    {
                        sReturn = string.Empty;
                    }
                    sReturn = sReturn.Trim();
                }
                catch (Exception e)
                {
                    throw e;
                }
                return sReturn;
            }
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// connect to the database
        /// </summary>
        /// <returns></returns>
        public bool ReConnect()
        {
            // Expects Init to have created m_Connection, since it opens the existing object and
            // never creates one. Returns the connection's open state afterwards; Oracle failures
            // are wrapped like everywhere else, without the typed mapping that Init applies.
            try
            {
                if (m_Connection.State == ConnectionState.Closed)
                {
                    m_Connection.Open();
                }
                // Reports the state after the attempt rather than assuming success, so the caller
                // learns whether the connection really is open.
                return Connected();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
        }

        #region corresponds to internal user

        /// <summary>
        /// This function registers an application as open for an internal user. To do this,
        /// the application ID of the applications added to the application ID list is
        /// compared with the applications entered in the registered internal user
        /// applications. Applications that are not in the internal user's list are added to the
        /// list. <br />
        /// This procedure needs no elevated authorization in the repository, but it needs an
        /// existing internal user in the repository.
        /// </summary>
        /// <param name="internalUserID">Internal user (ID)</param>
        /// <param name="ApplicationIDs">Applications with which the internal user is
        /// logged in (ID)</param>
        public void RegisterApplicationInternalUser(Guid internalUserID, Guid[] ApplicationIDs)
        {
            // Sends the internal user and its application IDs to dwretrieval.setregappuser as
            // text. Both GUIDs become upper-case 36-character strings, the form used for IDs
            // across this class. Only ExecuteNonQuery sits inside the wrapping handlers, so an
            // exception while building the parameters reaches the caller unwrapped; the finally
            // releases the command either way.
            OracleCommand Command = null;

            try
            {
                Command = new OracleCommand("dwretrieval.setregappuser", m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                // Guid.ToString() yields the lower-case hyphenated form; ToUpper makes it match
                // the upper-case IDs the procedures receive everywhere else in this class.
                Parameter.Value = internalUserID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pRegApps", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                StringBuilder sb = new StringBuilder();
                // Joins the IDs with commas and no spaces: two IDs give "ID1,ID2", and an empty
                // array binds an empty string.
                for (int i = 0; i < ApplicationIDs.Length; i++)
                {

                    if (i != 0)
                    {
                        sb.Append(",");
                    }
                    sb.Append(ApplicationIDs[i].ToString().ToUpper());
                }

                Parameter.Value = sb.ToString();

                try
                {
                    Command.ExecuteNonQuery();
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }
        #endregion

        #region corresponds to external user

        /// <summary>
        /// This function gives back the ID of the internal user at external user login. The
        /// internal user will be registered if necessary.
        /// This function can only be performed if the service user has the appropriate
        /// permissions in the repository.
        /// </summary>
        /// <param name="UserName">Name of the user (ID / User)</param>
        /// <param name="Authobjs">Authorization objects (IDs) of the futher internal user
        /// (for example list of groups of the user)</param>
        /// <param name="NewObjectID">ID of new internal user</param>
        /// <param name="AuthProviderType">Authorization provider type (ID of sSsoType). Used
        /// to register the internal user as SSO user</param>
        /// <returns>ID of internal user</returns>
        public Guid RegisterInternalUser(string UserName, string Authobjs, Guid NewObjectID, Guid AuthProviderType)
        {
            try
            {
                // Tries the newer procedure first, which also records the SSO type. Error 6550
                // from it is the one case handled here, by repeating the call through the older
                // procedure.
                return RegisterInternalUserHelper(UserName, Authobjs, NewObjectID, AuthProviderType, false);
            }
            catch (OracleException e)
            {
                // The IDL of dwRetrieval.getinternaluserid3 was not loaded publically.
                if (e.Number == 6550)
                {
                    // The fallback call uses dwretrieval.getinternaluserid2, which takes no
                    // pSSOType, so AuthProviderType is not sent on this path.
                    return RegisterInternalUserHelper(UserName, Authobjs, NewObjectID, AuthProviderType, true);
                }
                else
                {
                    // The helper wraps every other Oracle error itself, so only OracleExceptions
                    // it lets through unwrapped arrive here and are rethrown.
                    throw e;
                }
            }
        }

        /// <summary>
        /// Shared body of the two registration variants: fallback selects the older procedure and
        /// leaves out pSSOType, so the positional parameter list matches that procedure. The ID
        /// comes back in the pResult output and is parsed as a Guid.
        /// </summary>
        private Guid RegisterInternalUserHelper(string UserName, string Authobjs, Guid NewObjectID, Guid AuthProviderType, bool fallback)
        {
            string pSPName;
            if (fallback)
                pSPName = "dwretrieval.getinternaluserid2";
            else
                pSPName = "dwretrieval.getinternaluserid3";

            Guid result;

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserName;

                Parameter = Command.Parameters.Add("pAuthObjs", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Authobjs;

                // The new object ID is sent as 36 characters of text, the length of a hyphenated
                // GUID.
                Parameter = Command.Parameters.Add("pNewID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = NewObjectID.ToString().ToUpper();

                // pSSOType sits between pNewID and pResult only for the newer procedure; because
                // parameters bind by position, adding it in the fallback case would shift pResult.
                if (!fallback)
                {
                    Parameter = Command.Parameters.Add("pSSOType", OracleDbType.Char, 36);
                    Parameter.Direction = ParameterDirection.Input;
                    Parameter.Value = AuthProviderType.ToString().ToUpper();
                }

                // Output parameters need a size for Varchar2; 100 characters is room enough for
                // the 36-character GUID text the result is parsed as.
                Parameter = Command.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
                Parameter.Direction = ParameterDirection.Output;

                try
                {
                    Command.ExecuteNonQuery();
                    // The output text is turned into a Guid; text that is not a GUID raises a
                    // FormatException, which the second catch below wraps into DWCoreException.
                    string s = Parameter.Value.ToString();
                    result = new Guid(s);
                }
                catch (OracleException e)
                {
                    // Rethrown unchanged so that RegisterInternalUser can recognise the number and
                    // switch to the older procedure; every other Oracle error is wrapped here.
                    if (e.Number == 6550)
                        throw e;

                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Registration of the official user. If the user already exists then it is updated.
        /// </summary>
        /// <param name="Identifier">In the case of SSO users, the SSO token of the user. In the case of Analysis users, the user name of the user (if the Logon= parameter was added to the URL, this is the name of the logged in user)</param>
        /// <param name="UserName">If used, this parameter passes to the repository a user name that has been translated by the user. If the Identifier does not correspond to a user name, use this parameter. (e.g Indentifier = Identity of the user, UserName = Name of the user)</param>
        /// <param name="NewObjectID">ID of the new official user created from this function</param>
        /// <param name="AuthObjType">Authentication object type (SSUserID). Defaults to the AAUser object type.</param>
        /// <param name="AuthObjName">Authentication object name. Defaults to the user identifier.</param>
        /// <param name="SsoType">SSO type (sSsoType) of the sso user. Used to register the user as SSO user.</param>
        /// <param name="UserID">Repository user on whose behalf the external user will be registered (defaults to the Adminstrator). Used to register the user as sso user.</param>
        /// <returns>ID of the official user</returns>
        public Guid RegisterOfficialUser(string Identifier, string UserName, Guid NewObjectID, Guid AuthObjType, string AuthObjName, Guid SsoType, string UserID)
        {
            // Registers or updates the official user through dwretrieval.getofficialuserid2 with
            // seven inputs and reads the resulting ID back from pResult, parsed as a Guid. The
            // GUID arguments are sent upper-case, while Identifier, UserName and AuthObjName go
            // through unchanged.
            Guid result;

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand("dwretrieval.getofficialuserid2", m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Identifier;

                Parameter = Command.Parameters.Add("pName", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserName;

                Parameter = Command.Parameters.Add("pAuthType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = AuthObjType.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pInternalUserID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                // UserID arrives as a string and is only upper-cased, so its format is not checked
                // here; a null UserID fails before the inner try, and that exception reaches the
                // caller unwrapped.
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pNewID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = NewObjectID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pSSOType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = SsoType.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pAuthTypeName", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = AuthObjName;

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
                Parameter.Direction = ParameterDirection.Output;

                try
                {
                    Command.ExecuteNonQuery();
                    string s = Parameter.Value.ToString();
                    // A pResult that is not GUID text gives a FormatException, which the second
                    // catch wraps as DWCoreException.
                    result = new Guid(s);
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// This function is used to register authorization objects (user groups) of an internal user.
        /// </summary>
        /// <param name="ID">ID of the internal user</param>
        /// <param name="Authobjs">List of the authorization objects IDs separated by comma</param>
        /// <param name="AuthProviderType">Authorization provider (sso) type of the authorization objects</param>
        /// <returns></returns>
        public Guid RegisterInternalAuthorizationObject(Guid ID, string Authobjs, Guid AuthProviderType)
        {
            // Calls the same procedure as the non-fallback path of RegisterInternalUser, but with
            // the internal user's ID in pUser and again in pNewID, so the authorization objects
            // are registered for an existing user rather than a user name.
            Guid result;

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand("dwretrieval.getinternaluserid3", m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pAuthObjs", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Authobjs;

                Parameter = Command.Parameters.Add("pNewID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                // The same ID as pUser; the ID the procedure returns in pResult is parsed and
                // returned.
                Parameter.Value = ID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pSSOType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = AuthProviderType.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
                Parameter.Direction = ParameterDirection.Output;

                try
                {
                    Command.ExecuteNonQuery();
                    string tmpstr = Parameter.Value.ToString();
                    result = new Guid(tmpstr);
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// This function is used to register an internal SSO user. Is there an internal user for the affected current SSO user? If not, it is registered. The ID of the internal SSO user will be returned.
        /// </summary>
        /// <param name="UserName">ID of the internal user (SSOToken)</param>
        /// <param name="AuthobjIDs">List of IDs of the user groups separated by a comma (1979, 3562)</param>
        /// <param name="NewObjectID">New ID for the internal user</param>
        /// <returns>ID of the internal user</returns>
        public Guid RegisterInternalSsoUser(string UserName, string AuthobjIDs, Guid NewObjectID)
        {
            // Calls dwretrieval.setinternalssouserid2 with the SSO token, the comma-separated
            // group IDs and a candidate ID, and parses the returned text as a Guid. Unlike
            // RegisterInternalUser, there is no SSO type parameter and no fallback procedure.
            Guid result;

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand("dwretrieval.setinternalssouserid2", m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserName;

                Parameter = Command.Parameters.Add("pAuthObjs", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = AuthobjIDs;

                Parameter = Command.Parameters.Add("pNewID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = NewObjectID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Varchar2, 100);
                Parameter.Direction = ParameterDirection.Output;

                try
                {
                    Command.ExecuteNonQuery();
                    string tmpstr = Parameter.Value.ToString();
                    result = new Guid(tmpstr);
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// List objects that have an oversize property
        /// </summary>
        /// <param name="ObjectVersion">System version</param>
        /// <param name="type">Not initialized or for create?</param>
        /// <returns>DataTable</returns>
        public DataTable ListOfObjects(string ObjectVersion, EInititializeType type)
        {
            // Does three things in order: records the large-text properties in m_slXMls, records
            // the boolean properties in m_slBooleans, then returns the object types selected by
            // the initialization type. The two sets must be filled before CreateSqlCommand runs,
            // or string columns fall back to Varchar2.
            DataTable result = new DataTable();

            try
            {
                string sSql = string.Empty;
                sSql = "select sObjType.ShortName, sObjProp.Name from sObjType, sObjProp where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsLargeText ='1')";
                using (DataTable DataTable = RunSql(sSql))
                {
                    for (int i = 0; i < DataTable.Rows.Count; i++)
                    {
                        // Keys combine the type short name and the property name and are
                        // upper-cased, so a type "Report" with property "Layout" is stored as
                        // "REPORT:LAYOUT", the same form CreateSqlCommand builds.
                        string sName = DataTable.Rows[i][0].ToString() + ":" + DataTable.Rows[i][1].ToString();
                        sName = sName.ToUpper();
                        // Hashtable.Add throws on a key already present, so this check lets
                        // ListOfObjects run again on the same instance without failing on the
                        // properties it already recorded.
                        if (!m_slXMls.ContainsKey(sName))
                        {
                            m_slXMls.Add(sName, null);
                        }
                    }
                }

                sSql = "select sObjType.ShortName, sObjProp.Name from sObjType, sObjProp where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsBoolean='1')";
                using (DataTable DataTable = RunSql(sSql))
                {
                    for (int i = 0; i < DataTable.Rows.Count; i++)
                    {
                        string sName = DataTable.Rows[i][0].ToString() + ":" + DataTable.Rows[i][1].ToString();
                        sName = sName.ToUpper();
                        if (!m_slBooleans.ContainsKey(sName))
                        {
                            m_slBooleans.Add(sName, null);
                        }
                    }
                }

                // The version is spliced into the SQL text, so single quotes are doubled for the
                // literal: "4.0'x" becomes "4.0''x", and null becomes an empty literal.
                string sVersion = (ObjectVersion ?? string.Empty).Replace("'", "''");
                switch (type)
                {
                    case EInititializeType.DataReadWrite: //default type
                        // Lists every object type linked to the version through sVerObjType,
                        // ordered by type name.
                        sSql = "select sObjType.ShortName,sObjType.Name from sObjType,sVerObjType,sVersion where (sVersion.Version='" + sVersion + "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) order by sObjType.Name";
                        break;

                    case EInititializeType.SsoReadOnly:
                        // The same version filter, restricted to types whose subsystem is named
                        // SSO, Security or Internal.
                        sSql = "select sObjType.ShortName,sObjType.Name from sObjType,sVerObjType,sVersion,sSubsystem where (sVersion.Version='" + sVersion + "') and (sVersion.IDVersion=sVerObjType.IDVersion) and (sObjType.IDObjType=sVerObjType.IDObjType) and (sObjType.IDSubsystem = sSubsystem.IDSubsystem) and (sSubsystem.Name in ('SSO','Security','Internal')) order by sObjType.Name";
                        break;

                    case EInititializeType.AdminReadOnly: //Create and Migrate
                        // The condition 1=0 returns no rows but keeps the two-column shape, so
                        // callers get an empty table with ShortName and Name columns.
                        sSql = "select sObjType.ShortName,sObjType.Name from sObjType where (1=0)";
                        break;
                }

                result = RunSql(sSql);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// execute SQL-command
        /// </summary>
        /// <param name="Sql"></param>
        /// <returns></returns>
        public DataTable RunSql(string Sql, params object[] Values)
        {
            // A null Sql throws here, before the wrapping try block. The placeholder is removed
            // before logging, so the log shows the text actually sent.
            string pSql = Sql.Replace("#NOLOCKHINT#", NoLockHint);

            // The statement is logged at debug level before it runs; values passed separately are
            // bound later and do not appear in this text.
            LOG.WriteDebug(LogDWCore.OracleCommand, "AlnoLix.ProviderODP.RunSql: " + pSql);

            DataTable result = new DataTable();

            OracleDataAdapter Adapter = null;
            try
            {
                Adapter = new OracleDataAdapter();
                // With values, CreateCommand rewrites the {0}, {1} marks into bind names; without
                // values the text is used unchanged.
                Adapter.SelectCommand = CreateCommand(pSql, Values);
                // GetCommandTimeout may itself query sObjSetting the first time, before this
                // statement runs.
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                // Fill adds columns and rows to result as the query returns them; the caller owns
                // the returned table, and the callers in this class dispose it with using.
                Adapter.Fill(result);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    // Runs on success and failure alike, releasing the adapter and its select
                    // command.
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// executes SQL-command
        /// </summary>
        /// <param name="Sql"></param>
        /// <returns></returns>
        public object RunSqlScalar(string Sql, params object[] Values)
        {
            // Returns what ExecuteScalar gives: the first column of the first row, null when there
            // are no rows, or DBNull for a SQL NULL. Callers that cast the result, such as DBName,
            // depend on which of these arrives.
            object result = null;

            OracleCommand Command = null;
            try
            {
                string pSql = Sql.Replace("#NOLOCKHINT#", NoLockHint);
                Command = CreateCommand(pSql, Values);
                Command.CommandTimeout = GetCommandTimeout();
                // Placeholder removal, value binding and the timeout are applied before execution,
                // as in RunSql.
                result = Command.ExecuteScalar();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// The command of a statement whose {0}, {1}, ... stand for the values, bound as the parameters :p0, :p1, ...
        /// </summary>
        private OracleCommand CreateCommand(string Sql, object[] Values)
        {
            // Without values the text goes through as written, so braces in it are harmless; with
            // values string.Format is applied, and literal braces in the SQL must then be doubled.
            if (Values.Length == 0)
                return new OracleCommand(Sql, m_Connection);
            string[] marks = new string[Values.Length];
            OracleCommand Command = new OracleCommand();
            // Name binding lets one mark appear more than once: "where a={0} or b={0}" becomes
            // "where a=:p0 or b=:p0" and both places bind the single parameter p0, which
            // positional binding could not do.
            Command.BindByName = true;
            for (int i = 0; i < Values.Length; i++)
            {
                marks[i] = ":p" + i;
                // The Oracle type is inferred from each value's .NET type. For RunSql("select *
                // from t where a={0} and b={1}", 5, "x") the text becomes "... a=:p0 and b=:p1"
                // with p0=5 and p1="x".
                Command.Parameters.Add("p" + i, Values[i]);
            }
            Command.CommandText = string.Format(Sql, marks);
            Command.Connection = m_Connection;
            return Command;
        }

        /// <summary>
        /// Runs a statement without results and without bound values. A null Sql becomes an empty
        /// string and is still executed; errors are wrapped, and Oracle errors keep their number.
        /// </summary>
        public void RunSqlVoid(string Sql)
        {
            OracleCommand Command = null;
            string pSql = Sql == null ? String.Empty : Sql.Replace("#NOLOCKHINT#", NoLockHint);
            try
            {
                Command = new OracleCommand(pSql, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                if (200 < pSql.Length)
                {
                    pSql = String.Format("{0} (...)", pSql.Substring(0, 200));
                }
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                if (200 < pSql.Length)
                {
                    pSql = String.Format("{0} (...)", pSql.Substring(0, 200));
                }
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// inserst the cultue informations into database
        /// </summary>
        public void InsertCultureInfos()
        {
            // Seeds sCulture once: reads the whole table, leaves it alone if it already has rows,
            // otherwise lets DWCultureInfo put culture rows into the DataTable and writes them
            // back through the adapter. Even a table holding only some cultures counts as seeded.
            OracleDataAdapter Adapter = null;

            try
            {
                Adapter = new OracleDataAdapter();

                DataTable Table = null;
                try
                {
                    string sSql = "SELECT * FROM sCulture";
                    try
                    {
                        Table = new DataTable();
                        // The select over sCulture also serves as the template from which
                        // OracleCommandBuilder derives the insert statement used by Update below.
                        using (Adapter.SelectCommand = new OracleCommand(sSql, m_Connection))
                        {
                            Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                            Adapter.Fill(Table);
                        }

                        if (Table.Rows.Count > 0)
                        {
                            return;	// already added..
                        }

                        // The empty table is handed over by ref; the rows it holds afterwards are
                        // what Update inserts.
                        DWCultureInfo.InsertCultureInfos(ref Table);
                        // The command builder attaches itself to the adapter and supplies the
                        // insert command for the added rows; the using disposes it after Update.
                        using (OracleCommandBuilder Builder = new OracleCommandBuilder(Adapter))
                        {
                            Adapter.Update(Table);
                        }
                    }
                    catch (OracleException e)
                    {
                        DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                        throw DWCoreDatabaseException;
                    }
                    catch (Exception e)
                    {
                        DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                        throw DWCoreException;
                    }
                }
                finally
                {
                    // This finally also runs after the early return above, so the table is
                    // disposed whether or not seeding happened.
                    if (Table != null)
                    {
                        Table.Dispose();
                    }
                }
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
        }

        /// <summary>
        /// CALL A PROCEDURE,
        /// RETURNING A TABLE
        /// </summary>
        /// <param name="SPName">name of stored procedure</param>
        /// <param name="UserID">ID of the user</param>
        /// <param name="Parameter">Input arguments</param>
        /// <returns>DataTable object</returns>
        public DataTable CallSPtoDataTable(string SPName, string UserID, ref SPParameter Parameter)
        {
            // Calls a packaged procedure named SPName.SPName, for example "x" becomes "x.x". The
            // type-specific inputs come first, then pUser and a ref-cursor output pResult are
            // appended in that order; Fill reads the cursor's rows into the returned table.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {
                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(SPName + "." + SPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter1;
                // Each case adds the inputs its procedure expects, in its positional order; a type
                // not listed adds nothing, so the call carries only pUser and pResult.
                switch (Parameter.Type)
                {
                    case StoredProcedureType.GetObjectWithHistory:
                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pWithLazyFields", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        // Flags go to Char parameters as the characters '1' or '0'.
                        Parameter1.Value = Parameter.LazyLoad ? '1' : '0';
                        break;

                    case StoredProcedureType.GetObject:
                    case StoredProcedureType.GetObjectWithRollback:
                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;
                        break;

                    case StoredProcedureType.GetObjectForDetailQuery:
                    case StoredProcedureType.GetObjectForPropDetailQuery:
                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        // The history version is bound as a 32-bit integer after the object ID.
                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pVersion", OracleDbType.Int32);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.HistoryID;
                        break;

                    case StoredProcedureType.GetObjectsByQueryDef:
                        // The where clause is sent as procedure input rather than spliced into SQL
                        // here; only the lock-hint placeholder is removed first.
                        string sSql = Parameter.WhereClause.Replace("#NOLOCKHINT#", NoLockHint);
                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = sSql;

                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pOrderdef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.OrderDefinition;

                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pWithLazyFields", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.LazyLoad ? '1' : '0';

                        Parameter1 = Adapter.SelectCommand.Parameters.Add("pDeleted", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        // pDeleted is the last case-specific input, so pUser and pResult follow
                        // directly after it.
                        Parameter1.Value = Parameter.Deleted ? '1' : '0';
                        break;

                    default:
                        break;
                }

                Parameter1 = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter1.Direction = ParameterDirection.Input;
                // UserID is upper-cased and would throw on null inside the try, which the second
                // catch then wraps.
                Parameter1.Value = UserID.ToUpper();

                // A ref-cursor output: the procedure opens the cursor and the adapter fetches its
                // rows during Fill.
                Parameter1 = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter1.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                // These four Oracle numbers are raised as DWCoreDeadlockInDatabaseException so
                // callers can treat them apart from other database errors; every other number uses
                // the wrapper built above.
                if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                {
                    throw new DWCoreDeadlockInDatabaseException(e);
                }
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns all extended permissions of the user for a permission type, based on all roles the user has (from all user groups too).
        /// Restricted permissions are not overloaded by allowed, but permissions with higher integer values. 
        /// </summary>
        /// <param name="PermissionTypeID">Guid of the permission type (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallPermissionstoDataTable(string PermissionTypeID, string UserID)
        {
            // Fetches extended permissions of a user for one permission type from
            // dwRetrieval.permissions. Both IDs are sent upper-case in the order pUser,
            // pPermissionType, and the ref cursor pResult fills the returned table.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {

                string pSPName = "dwRetrieval.permissions";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionTypeID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether the specified extended permission for a permission type based on all roles the user has (from all user groups too) is positive or not.
        /// A negative permission overloads a positive permission on the same level.
        /// </summary>
        /// <param name="PermissionID">Extended permission (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Boolean as DataObject</returns>
        public bool CallHasPermission(string PermissionID, string UserID)
        {
            // Calls dwRetrieval.haspermission as a function: its value arrives in the ReturnValue
            // parameter, and a number above zero means granted. A return of 1 gives true; 0 or a
            // negative number gives false.
            bool result = false;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.haspermission";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                // The return-value parameter is added before the inputs; with positional binding
                // ODP.NET expects a function's return value first.
                OracleParameter ResultParameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                ResultParameter.Direction = ParameterDirection.ReturnValue;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pPermission", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionID.ToUpper();

                Command.ExecuteNonQuery();
                // The value goes through its string form before Convert.ToInt32; text that is not
                // an integer raises an exception that the second catch wraps.
                result = (Convert.ToInt32(ResultParameter.Value.ToString()) > 0);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether the COS administrator is set.
        /// </summary>
        /// <returns>System.Boolean as DataObject</returns>
        public bool CallIsCOSAdminSet()
        {
            // Same function pattern with no inputs: only the ReturnValue parameter is bound, and a
            // positive number means the administrator is set.
            bool result = false;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.iscosadministerset";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.ReturnValue;

                Command.ExecuteNonQuery();
                result = (Convert.ToInt32(Parameter.Value.ToString()) > 0);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns all extended permissions of the user for a permission type, based on all roles the user has from all user groups that belong to the Ssousers object of the user. 
        /// Restricted permissions are not overloaded by allowed, but permissions with higher integer values. 
        /// </summary>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallSsoPermissionstoDataTable(string UserID)
        {
            // Like CallPermissionstoDataTable but with the user as the only input; the procedure
            // works from the user's SSO groups as the summary describes.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {

                string pSPName = "dwRetrieval.ssopermissions";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether the specified extended permission for a permission type based on all roles the user has from all user groups that belong to the Ssousers object of the user is positive or not.
        /// A negative permission overloads a positive permission on the same level.
        /// </summary>
        /// <param name="PermissionID">Extended permission (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Boolean as DataObject</returns>
        public bool CallHasSsoPermission(string PermissionID, string UserID)
        {
            // Function call with the return value first, then pUser and pPermission, both
            // upper-cased; the result is true only for a positive number.
            bool result = false;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.hasssopermission";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter ResultParameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                ResultParameter.Direction = ParameterDirection.ReturnValue;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pPermission", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionID.ToUpper();

                Command.ExecuteNonQuery();
                result = (Convert.ToInt32(ResultParameter.Value.ToString()) > 0);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the extended permissions of the user for a permissiontype on a specified model based on all roles the user has (from all user groups too).
        /// Restricted permissions are not overloaded by allowed, but permissions with higher integer values. 
        /// </summary>
        /// <param name="ModelID">Guid of the Model ID as string</param>
        /// <param name="PermissionTypeID">Guid of the permission type (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <param name="ActorID">Guid of the actor ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallModelPermissionstoDataTable(string ModelID, string PermissionTypeID, string UserID, string ActorID)
        {
            // The binding order is pUser, pActor, pModel, pPermissionType, which differs from the
            // argument order of this method; the positional order must follow the procedure. Every
            // ID is upper-cased and a null one throws inside the try, which is wrapped.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {

                string pSPName = "dwRetrieval.modelpermissions";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pActor", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ActorID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pModel", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ModelID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionTypeID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the model model permissions of a permissiontype on a specified model  according to the view permission of the model and the roles of the user.
        /// Restricted permissions are not overloaded by allowed in the case of conflictŽs, but permissions with higher integer values. 
        /// Logic for model role model permissions:
        /// The role permissions gain priority as they were configured directly in the model. Permissions with higher integer values override permissions with lower integer values. 
        /// If in any user group with this role the model permission is disallowed or not configured, then the permission is disallowed as the most restrictive permission due to 
        /// the authorization concept of restrictive/disallowed default. The same applies to equally ranking permissions. If the role is not granted in any user group, then 
        /// the permission is disallowed as the most restrictive permission due to the authorization concept of restrictive/disallowed default.
        /// </summary>
        /// <param name="RoleID">Guid of the Role ID as string</param>
        /// <param name="PermissionTypeID">Guid of the permission type (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallModelRolePermissionstoDataTable(string RoleID, string PermissionTypeID, string UserID, bool WhatIf)
        {
            // Inputs go as pUser, pRole, pPermissionType and pWhatIf; the rows of the returned ref
            // cursor fill the result.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {
                string pSPName = "dwRetrieval.modelrolepermissions";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pRole", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = RoleID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionTypeID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pWhatIf", OracleDbType.Char);
                Parameter.Direction = ParameterDirection.Input;

                // WhatIf is sent as the integer 1 or 0 on a Char parameter, unlike the '1'/'0'
                // characters used for the flags in CallSPtoDataTable.
                if (WhatIf)
                {
                    Parameter.Value = 1;
                }
                else
                {
                    Parameter.Value = 0;
                }

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }


        /// <summary>
        /// Returns all allowed roles for a model according to the model's view permission and the usergroups. The allowed roles are those
        /// resulting from the intersection of the role's view permissions (see roles) and (if present) the model's roles.
        /// Roles may extend or restrict user permissions for some models.
        /// </summary>
        /// <param name="ModelID">Guid of the Model ID as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallModelRolestoDataTable(string ModelID, string UserID)
        {
            // Returns the roles allowed on a model for a user; only the user and model IDs are
            // sent, upper-cased, ahead of the ref-cursor output.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {
                string pSPName = "dwRetrieval.modelroles";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pModel", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ModelID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether the specified extended permission for a permission type on a specified model is positive or not.
        /// The permissions of the model are used with the highest priority and then the permissions of the user knowing
        /// that negative permission overload positive permissions (of the model or of the user itself).
        /// A negative permission overloads a positive permission on the same level.
        /// </summary>
        /// <param name="ModelID">Guid of the Model ID as string</param>
        /// <param name="PermissionID">Extended permission (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Boolean as DataObject</returns>
        public bool CallHasModelPermission(string ModelID, string PermissionID, string UserID)
        {
            // Function pattern with three inputs after the return value: pUser, pModel,
            // pPermission. A positive return value yields true.
            bool result = false;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.hasmodelpermission";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter ResultParameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                ResultParameter.Direction = ParameterDirection.ReturnValue;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pModel", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ModelID.ToUpper();

                Parameter = Command.Parameters.Add("pPermission", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionID.ToUpper();

                Command.ExecuteNonQuery();
                result = (Convert.ToInt32(ResultParameter.Value.ToString()) > 0);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the extended permissions of the user for a permissiontype on a specified report based on all roles the user has (from all user groups too).
        /// Restricted permissions are not overloaded by allowed, but permissions with higher integer values. 
        /// </summary>
        /// <param name="ReportID">Guid of the Report ID as string</param>
        /// <param name="PermissionTypeID">Guid of the permission type (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <param name="ActorID">Guid of the actor ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallReportPermissionstoDataTable(string ReportID, string PermissionTypeID, string UserID, string ActorID)
        {
            // Report counterpart of CallModelPermissionstoDataTable, with the same positional
            // order of user, actor, object and permission type.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {

                string pSPName = "dwRetrieval.reportpermissions";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pActor", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ActorID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pReport", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ReportID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionTypeID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the report permissions of a permissiontype on a specified report according to the view permission of the report and the roles of the user.
        /// Restricted permissions are not overloaded by allowed in the case of conflictŽs, but permissions with higher integer values. 
        /// Logic for report role permissions:
        /// The role permissions gain priority as they were configured directly in the report. Permissions with higher integer values override permissions with lower integer values. 
        /// If in any user group with this role the report permission is disallowed or not configured, then the permission is disallowed as the most restrictive permission due to 
        /// the authorization concept of restrictive/disallowed default. The same applies to equally ranking permissions. If the role is not granted in any user group, then 
        /// the permission is disallowed as the most restrictive permission due to the authorization concept of restrictive/disallowed default.
        /// </summary>
        /// <param name="ReportID">Guid of the Report ID as string</param>
        /// <param name="PermissionTypeID">Guid of the permission type (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CallReportRolePermissionstoDataTable(string ReportID, string RoleID, string PermissionTypeID, string UserID, bool WhatIf)
        {
            // Binds pUser, pRole, pReport, pPermissionType and pWhatIf in that order, which again
            // differs from the order of the method's arguments; WhatIf is sent as integer 1 or 0.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {
                string pSPName = "dwRetrieval.reportrolepermissions";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pRole", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = RoleID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pReport", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ReportID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pPermissionType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionTypeID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pWhatIf", OracleDbType.Char);
                Parameter.Direction = ParameterDirection.Input;

                if (WhatIf)
                {
                    Parameter.Value = 1;
                }
                else
                {
                    Parameter.Value = 0;
                }

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);

            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether the specified extended permission for a permission type on a specified report is positive or not.
        /// The permissions of the report are used with the highest priority and then the permissions of the user knowing
        /// that negative permission overload positive permissions (of the report or of the user itself).
        /// A negative permission overloads a positive permission on the same level.
        /// </summary>
        /// <param name="ReportID">Guid of the Report ID as string</param>
        /// <param name="PermissionID">Extended permission (ID) as string</param>
        /// <param name="UserID">Guid of the user ID as string</param>
        /// <returns>System.Boolean as DataObject</returns>
        public bool CallHasReportPermission(string ReportID, string PermissionID, string UserID)
        {
            // Report counterpart of CallHasModelPermission: the return value comes first, and the
            // result is true for a positive number.
            bool result = false;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.hasreportpermission";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter ResultParameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                ResultParameter.Direction = ParameterDirection.ReturnValue;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pReport", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ReportID.ToUpper();

                Parameter = Command.Parameters.Add("pPermission", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PermissionID.ToUpper();

                Command.ExecuteNonQuery();
                result = (Convert.ToInt32(ResultParameter.Value.ToString()) > 0);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the history state of a table as int
        /// </summary>
        /// <param name="TableName">Name of the history table</param>
        /// <param name="Date">Date of the timestamp</param>
        /// <param name="UserID">User ID of the actor ID as string</param>
        /// <returns>int</returns>
        public int CallSelectHistory(string TableName, DateTime Date, string UserID)
        {
            // Reads an integer from dwRetrieval.selecthistory. Unlike most calls here, UserID is
            // passed as given without upper-casing, and the table name is sent as Char of length
            // 100.
            int result = 0;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.selecthistory";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID;

                Parameter = Command.Parameters.Add("pTableName", OracleDbType.Char, 100);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = TableName;

                Parameter = Command.Parameters.Add("pDate", OracleDbType.Date);
                Parameter.Direction = ParameterDirection.Input;
                // OracleDate carries date and time down to whole seconds, so fractions of a second
                // in Date are not sent.
                Parameter.Value = new OracleDate(Date);

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                // The output is read back by name and converted through its string form;
                // non-numeric text raises an exception that is wrapped below.
                result = Convert.ToInt32(Command.Parameters["pResult"].Value.ToString());
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Drops all records inside a history table beginning on the Date 
        /// </summary>
        /// <param name="TableName">Name of the history table</param>
        /// <param name="Date">Date of the timestamp</param>
        /// <param name="UserID">User ID of the actor ID as string</param>
        /// <returns></returns>
        public void CallDropHistory(string TableName, DateTime Date, string UserID)
        {
            // Same inputs as CallSelectHistory without the output; the procedure deletes the
            // history rows from the given date on. UserID and TableName are sent unchanged.
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.drophistory";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID;

                Parameter = Command.Parameters.Add("pTableName", OracleDbType.Char, 100);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = TableName;

                Parameter = Command.Parameters.Add("pDate", OracleDbType.Date);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = new OracleDate(Date);

                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Drops all activities. Scheduled activities are not deleted.
        /// </summary>
        /// <param name="reportingID">Reporting ID</param>
        /// <param name="userID">User ID of the Actor</param>
        public void CallDropScheduleActivities(string reportingID, string userID)
        {
            // Binds reportingID to the pModel parameter, then userID; neither is upper-cased here,
            // so callers must pass the form the procedure stores.
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.dropschdactivity";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pModel", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = reportingID;

                Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = userID;

                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Drops all activities for a schedule exept the last limit. Scheduled activities are not deleted.
        /// </summary>
        /// <param name="scheduleID">Schedule ID</param>
        /// <param name="limit">Number of jobs to hold</param>
        /// <param name="userID">User ID of the Actor</param>
        public void CallDropScheduleActivities(string scheduleID, int limit, string userID)
        {
            // Calls dwRetrieval.limitschdactivity with the schedule ID and the number of
            // activities to keep; the bound values are pObject and pLimit.
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.limitschdactivity";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pObject", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = scheduleID;

                Parameter = Command.Parameters.Add("pLimit", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = limit;

                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Gets a user setting/variable from a user setting on a model. User settings can overload possible project settings. The sGUI component uses UserReportSettings for the views, queries, forms and style, UserEnviromentSettings for the
        /// general settings of sGUI and the model setting UseDistributedCaching to
        /// influence the activation of caching on server for a specific model.
        /// </summary>
        /// <param name="ModelID">Model ID as string</param>
        /// <param name="SettingID">Setting ID as string</param>
        /// <param name="UserID">User ID as string</param>
        /// <returns>Settingvalue as string</returns>
        public string CallGetModelSetting(string ModelID, string SettingID, string UserID)
        {
            // Reads a model setting into a Varchar2 output of up to 2000 characters; the three IDs
            // are sent upper-case as pUser, pModel, pSetting.
            string sReturn = string.Empty;
            string pSPName = "dwRetrieval.getmodelsetting";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pModel", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ModelID.ToUpper();

                Parameter = Command.Parameters.Add("pSetting", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = SettingID.ToUpper();

                Command.Parameters.Add("pResult", OracleDbType.Varchar2, 2000);
                Command.Parameters["pResult"].Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                // GetStringValue turns a null output into an empty string, so a missing setting
                // and an empty one look the same to callers.
                sReturn = GetStringValue(Command.Parameters["pResult"]);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Gets a user setting/variable from a user setting on a report. User settings can overload possible project settings. The sGUI component uses UserReportSettings for the views, queries, forms and style, UserEnviromentSettings for the
        /// general settings of sGUI and the model setting UseDistributedCaching to
        /// influence the activation of caching on server for a specific model.
        /// </summary>
        /// <param name="ReportID">Report ID as string</param>
        /// <param name="SettingID">Setting ID as string</param>
        /// <param name="UserID">User ID as string</param>
        /// <returns>Settingvalue as string</returns>
        public string CallGetReportSetting(string ReportID, string SettingID, string UserID)
        {
            // Report counterpart of CallGetModelSetting with the same 2000-character output and
            // the same conversion of the result.
            string sReturn = string.Empty;
            string pSPName = "dwRetrieval.getreportsetting";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pReport", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ReportID.ToUpper();

                Parameter = Command.Parameters.Add("pSetting", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = SettingID.ToUpper();

                Command.Parameters.Add("pResult", OracleDbType.Varchar2, 2000);
                Command.Parameters["pResult"].Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                sReturn = GetStringValue(Command.Parameters["pResult"]);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Gets a user setting for a Datasource connection
        /// </summary>
        /// <param name="DataSourceID">Guid as string</param>
        /// <param name="ModelID">Guid as string</param>
        /// <param name="UserID">Guid as string</param>
        /// <returns>Setting value as string</returns>
        public string CallGetProjectDataSourceSetting(string DataSourceID, string ModelID, string UserID)
        {
            // DataSourceID is bound to pDSAlias after the user and model; the output is limited to
            // 36 characters, the length of GUID text.
            string sReturn = string.Empty;
            string pSPName = "dwRetrieval.getdatasourcesetting";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pModel", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ModelID.ToUpper();

                Parameter = Command.Parameters.Add("pDSAlias", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = DataSourceID.ToUpper();

                // An output longer than this 36-character size would not fit the parameter, so the
                // procedure's value must stay within it.
                Command.Parameters.Add("pResult", OracleDbType.Varchar2, 36);
                Command.Parameters["pResult"].Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                sReturn = GetStringValue(Command.Parameters["pResult"]);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Gets a user setting/variable from a project setting. A setting variable defines
        /// a user setting which can be overloaded by the user itself. The sGUI component
        /// uses ProjectReportSettings for the views, queries, forms and style and
        /// ProjectEnviromentSettings for the general settings of sGUI and the model
        /// setting UseDistributedCaching to influence the activation of caching on
        /// server for a specific model.
        /// </summary>
        /// <param name="VariableID">Guid as string</param>
        /// <param name="UserID">Guid as string</param>
        /// <returns>Setting value as string</returns>
        public string CallGetProjectVariable(string VariableID, string UserID)
        {
            // Reads a project variable through dwRetrieval.getprojectvariable2, whose output is a
            // CLOB rather than Varchar2, so values beyond Varchar2 limits come back whole. An
            // empty string is returned when the CLOB is absent or null.
            string sReturn = string.Empty;
            string pSPName = "dwRetrieval.getprojectvariable2";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pVariable", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = VariableID.ToUpper();

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Clob);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                // Both checks are needed: the output may arrive as DBNull, which the cast would
                // reject, or as an OracleClob whose IsNull is set.
                if (Parameter.Value != DBNull.Value && !((OracleClob)Parameter.Value).IsNull)
                {
                    sReturn = ((OracleClob)Parameter.Value).Value;
                }
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Gets a user setting/variable from a report setting. A setting variable defines
        /// a user setting which can be overloaded by the user itself.
        /// The sGUI component uses ReportReportSettings for the views, queries, forms and style and
        /// ReportEnviromentSettings for the general settings of sGUI and the report
        /// setting UseDistributedCaching to influence the activation of caching on
        /// server for a specific report.
        /// </summary>
        /// <param name="VariableID">Guid as string</param>
        /// <param name="UserID">Guid as string</param>
        /// <returns>Setting value as string</returns>
        public string CallGetReportVariable(string VariableID, string UserID)
        {
            // Same CLOB handling as CallGetProjectVariable, against dwRetrieval.getreportvariable.
            string sReturn = string.Empty;
            string pSPName = "dwRetrieval.getreportvariable";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pVariable", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = VariableID.ToUpper();

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Clob);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                if (Parameter.Value != DBNull.Value && !((OracleClob)Parameter.Value).IsNull)
                {
                    sReturn = ((OracleClob)Parameter.Value).Value;
                }
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Gets a value from table SSharedStrings according to SharedStrinID and User-Culture.
        /// If there is no match then the strings are searched for according to
        /// SharedStrinID but without regard to the culture.
        /// If there is still no match then no string will be returned.
        /// </summary>
        /// <param name="sharedStringID">ID as string</param>
        /// <param name="cultureInfo">CultureInfo as string</param>
        /// <param name="UserID">User ID as string</param>
        /// <returns>Setting value as string</returns>
        public string CallGetStringValue(string sharedStringID, string cultureInfo, string UserID)
        {
            // Looks up a shared string for a culture; the culture name is upper-cased and sent as
            // up to 10 characters, so "de-DE" goes out as "DE-DE".
            string sReturn = string.Empty;
            string pSPName = "dwretrieval.getstringvalueex";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pSharedStringID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = sharedStringID.ToUpper();

                Parameter = Command.Parameters.Add("pCulture", OracleDbType.Varchar2, 10);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = cultureInfo.ToUpper();

                Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Varchar2, 2000);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                // The output is read with Value.ToString() directly, unlike the setting getters,
                // which go through GetStringValue.
                sReturn = Parameter.Value.ToString();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Used to check the status of a object (checkoutstatus)
        /// </summary>
        /// <param name="ObjectID">Guid as string</param>
        /// <param name="UserID">Guid as string</param>
        /// <returns>System.Data.DataTable as DataObject</returns>
        public DataTable CheckoutStatus(string ObjectID, string UserID)
        {
            // Returns the rows of the ref cursor from dwRetrieval.objectstatus for one object and
            // user, both sent upper-case.
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {
                string pSPName = "dwRetrieval.objectstatus";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pObject", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ObjectID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Fetches one object through dwRetrieval.getpublicobject. The short name and version are
        /// sent as given, at most 50 and 10 characters, while the object and user IDs are
        /// upper-cased; the ref cursor fills the table.
        /// </summary>
        public DataTable CallGetPublicObject(string ShortName, string Version, string ObjectID, string UserID)
        {
            DataTable result = new DataTable();
            OracleDataAdapter Adapter = null;

            try
            {
                string pSPName = "dwRetrieval.getpublicobject";

                Adapter = new OracleDataAdapter();
                Adapter.SelectCommand = new OracleCommand(pSPName, m_Connection);
                Adapter.SelectCommand.CommandTimeout = GetCommandTimeout();
                Adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Adapter.SelectCommand.Parameters.Add("pObjectShortName", OracleDbType.Varchar2, 50);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ShortName;

                Parameter = Adapter.SelectCommand.Parameters.Add("pVersion", OracleDbType.Varchar2, 10);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Version;

                Parameter = Adapter.SelectCommand.Parameters.Add("pID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ObjectID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Adapter.SelectCommand.Parameters.Add("pResult", OracleDbType.RefCursor);
                Parameter.Direction = ParameterDirection.Output;

                Adapter.Fill(result);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Same four inputs as CallGetPublicObject, but the procedure returns an integer in pResult
        /// instead of a cursor; the integer is returned as is.
        /// </summary>
        public int CallGetObjectCount(string ShortName, string Version, string ObjectID, string UserID)
        {
            int result = 0;
            OracleCommand Command = null;

            try
            {
                string pSPName = "dwRetrieval.getobjectcount";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pObjectShortName", OracleDbType.Varchar2, 50);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ShortName;

                Parameter = Command.Parameters.Add("pVersion", OracleDbType.Varchar2, 10);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Version;

                Parameter = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ObjectID.ToUpper();

                Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = UserID.ToUpper();

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                result = Convert.ToInt32(Command.Parameters["pResult"].Value.ToString());
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// CALL A FUNCTION,
        /// RETURNING A STRING
        /// </summary>
        /// <param name="SPName"></param>
        /// <param name="DataObject"></param>
        /// <param name="CreateUniqueName"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string CallSPtoString(string SPName, ref DataTable DataObject, bool CreateUniqueName, string UserID)
        {
            // Builds the procedure call from the first row of DataObject through CreateSqlCommand,
            // then appends pResult; since CreateSqlCommand ends with pCreateUniqueName and pUser,
            // pResult binds last. The string result passes through GetStringValue, so a null
            // becomes empty.
            string result = string.Empty;
            OracleCommand Command = null;

            try
            {
                Command = CreateSqlCommand(ref SPName, ref DataObject, CreateUniqueName, ref UserID);
                // CreateSqlCommand already set the timeout; this repeats it with the same cached
                // value.
                Command.CommandTimeout = GetCommandTimeout();

                // The output holds up to 4000 characters.
                OracleParameter Parameter = Command.Parameters.Add("pResult", OracleDbType.Varchar2, 4000);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                result = GetStringValue(Command.Parameters["pResult"]);
            }
            catch (OracleException e)
            {
                // Deadlock numbers are checked before the general wrapper is built, so they
                // surface as DWCoreDeadlockInDatabaseException.
                if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                {
                    throw new DWCoreDeadlockInDatabaseException(e);
                }
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// CALL A PROCEDURE,
        /// RETURNING NOTHING
        /// </summary>
        /// <param name="SPName">name of stored procedure</param>
        /// <param name="UserID">ID of the user</param>
        /// <param name="Parameter"></param>
        public void CallVoidSP(string SPName, string UserID, ref SPParameter Parameter)
        {
            OracleCommand Command = null;

            try
            {
                // Calls the packaged procedure SPName.SPName with inputs chosen by Parameter.Type,
                // then pUser; there is no output. A type without a case sends only pUser.
                Command = new OracleCommand(SPName + "." + SPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter1;
                switch (Parameter.Type)
                {
                    case StoredProcedureType.DeleteHard:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        // DeleteHard sends the fixed NullObjectID rather than Parameter.ObjectID.
                        Parameter1.Value = Global.DWCoreDefinition.NullObjectID;
                        break;

                    case StoredProcedureType.DeleteSearch:
                        Parameter1 = Command.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.WhereClause;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        // pPass is always sent as 0 from here.
                        Parameter1 = Command.Parameters.Add("pPass", OracleDbType.Int16);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = 0;

                        Parameter1 = Command.Parameters.Add("pComment", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Comment;
                        break;

                    case StoredProcedureType.DeleteSearchEx:
                        Parameter1 = Command.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.WhereClause;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';
                        break;

                    case StoredProcedureType.DeleteSearchParent:
                        Parameter1 = Command.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.WhereClause;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        // DeleteSearchParent and UndeleteSearchParent send the same inputs; only
                        // pUndelete, '0' here and '1' below, tells them apart. pParent is '0' in
                        // both.
                        Parameter1 = Command.Parameters.Add("pParent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';

                        Parameter1 = Command.Parameters.Add("pUndelete", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';
                        break;

                    case StoredProcedureType.UndeleteSearchParent:
                        Parameter1 = Command.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.WhereClause;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pParent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';

                        Parameter1 = Command.Parameters.Add("pUndelete", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '1';

                        break;

                    // DestroySearch adds pSilent taken from Parameter.Silent, ahead of pParent.
                    case StoredProcedureType.DestroySearch:
                        Parameter1 = Command.Parameters.Add("pQuerydef", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.WhereClause;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pSilent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Silent ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pParent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';

                        break;

                    // DeleteSoft mirrors DeleteSearch but addresses one object by ID instead of a
                    // where clause.
                    case StoredProcedureType.DeleteSoft:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pPass", OracleDbType.Int16);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = 0;

                        Parameter1 = Command.Parameters.Add("pComment", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Comment;
                        break;

                    case StoredProcedureType.DeleteExtended:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';
                        break;

                    // As with the search variants, DeleteExtendedParent and UndeleteExtendedParent
                    // differ only in pUndelete.
                    case StoredProcedureType.DeleteExtendedParent:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pParent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';

                        Parameter1 = Command.Parameters.Add("pUndelete", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';
                        break;

                    case StoredProcedureType.UndeleteExtendedParent:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pParent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';

                        Parameter1 = Command.Parameters.Add("pUndelete", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '1';

                        break;

                    case StoredProcedureType.DestroyExtended:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Command.Parameters.Add("pRecursive", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Recursive ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pSilent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Silent ? '1' : '0';

                        Parameter1 = Command.Parameters.Add("pParent", OracleDbType.Char);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = '0';
                        break;

                    // SetProperty sends the property name and its value as Varchar2 text.
                    case StoredProcedureType.SetProperty:
                        Parameter1 = Command.Parameters.Add("pID", OracleDbType.Char, 36);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.ObjectID;

                        Parameter1 = Command.Parameters.Add("pProperty", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.PropertyName;

                        Parameter1 = Command.Parameters.Add("pValue", OracleDbType.Varchar2);
                        Parameter1.Direction = ParameterDirection.Input;
                        Parameter1.Value = Parameter.Value;
                        break;

                    default:
                        break;
                }

                // pUser is appended after the case-specific inputs, so it is always the last
                // positional parameter.
                Parameter1 = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                Parameter1.Direction = ParameterDirection.Input;
                Parameter1.Value = UserID.ToUpper();

                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                {
                    throw new DWCoreDeadlockInDatabaseException(e);
                }
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// CALL A PROCEDURE,
        /// RETURNING NOTHING
        /// </summary>
        /// <param name="SPName">name of stored procedure</param>
        /// <param name="UserID">ID of the user</param>
        /// <param name="DataObject"></param>
        /// <param name="CreateUniqueName"></param>
        public void CallVoidSP(string SPName, ref DataTable DataObject, bool CreateUniqueName, string UserID)
        {
            OracleCommand Command = null;

            try
            {
                // Parameter names and order come from the first row of DataObject, followed by
                // pCreateUniqueName and pUser.
                Command = CreateSqlCommand(ref SPName, ref DataObject, CreateUniqueName, ref UserID);
                Command.CommandTimeout = GetCommandTimeout();
                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                {
                    throw new DWCoreDeadlockInDatabaseException(e);
                }
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                // DWCorePasswordTooLargeException is rethrown as its own type, so callers can
                // catch it directly instead of finding it inside a DWCoreException.
                if (e is DWCorePasswordTooLargeException)
                {
                    throw (DWCorePasswordTooLargeException)e;
                }
                else
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Repairs child order numbers and fills in missing parent order numbers. However, the procedure is no replacement for keeping the database consistent.
        /// </summary>
        public void ChildNumberRangeReorganisation(string UserID)
        {
            // Calls the standalone procedure sfReorgChildOrder with the upper-cased user; the
            // procedure is not looked up inside a package.
            string pSPName = "sfReorgChildOrder";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                try
                {
                    Command.CommandType = CommandType.StoredProcedure;

                    OracleParameter Parameter = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
                    Parameter.Direction = ParameterDirection.Input;
                    Parameter.Value = UserID.ToUpper();

                    Command.ExecuteNonQuery();
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Writes the new timeout into the sObjSetting row with the fixed ID and marks the cache
        /// stale, so the next GetCommandTimeout reads it again. SetCommandTimeout(120) sends
        /// "UPDATE SOBJSETTING SET VALUE=120 ..." and later commands get 120 if that row exists.
        /// </summary>
        public void SetCommandTimeout(int commandTimeout)
        {
            try
            {
                string sSql = "UPDATE SOBJSETTING SET VALUE=" + commandTimeout + " where IDOBJSETTING='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                RunSqlVoid(sSql);
                // Set only after the update succeeded; on failure the cached timeout stays as it
                // was.
                m_commandTimeoutChanged = true;
            }
            catch (OracleException e)
            {
                if (e.Number != 942)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
        }

        /// <summary>
        /// Returns the cached timeout and reads the sObjSetting row only while the stale flag is
        /// set. The read itself runs without a CommandTimeout. A missing row leaves the old value,
        /// 0 at first, and still clears the flag.
        /// </summary>
        public int GetCommandTimeout()
        {
            OracleDataAdapter Adapter = null;

            try
            {
                // After one successful read, later calls cost no database round trip until
                // SetCommandTimeout sets the flag again.
                if (m_commandTimeoutChanged)
                {
                    using (DataTable DataTable = new DataTable())
                    {
                        string sSql = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
                        sSql = sSql.Replace("#NOLOCKHINT#", NoLockHint);
                        Adapter = new OracleDataAdapter();
                        Adapter.SelectCommand = new OracleCommand(sSql, m_Connection);
                        Adapter.Fill(DataTable);
                        if (DataTable.Rows.Count > 0)
                        {
                            // The setting value is parsed as an integer; non-numeric text throws,
                            // which is wrapped below and leaves the flag set.
                            m_commandTimeout = Convert.ToInt32(DataTable.Rows[0][0].ToString());
                        }
                        m_commandTimeoutChanged = false;
                    }
                }
            }
            catch (OracleException e)
            {
                // With error 942 the exception is dropped, the flag stays set so the next call
                // tries again, and the current cached value is returned.
                if (e.Number != 942)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Adapter != null)
                {
                    Adapter.DisposeAll();
                }
            }
            return m_commandTimeout;
        }

        /// <summary>
        /// This function intends to create or delete the Database Interface procedures on a DAB3.0 to DB4.0.33 enhanced database.
        /// </summary>
        /// <param name="sVersion">String representation of the requested version string to create.</param>
        /// <param name="action">Create or Delete action to perform.</param>
        public void DatabaseInterfaceAction(string sVersion, DatabaseInterfaceActionStyle action)
        {
            // Runs an anonymous PL/SQL block that calls sfCreateSPVersion or sfDeleteSPVersion
            // with the version as a quoted literal: "4.0" gives "begin sfCreateSPVersion('4.0');
            // end;", and quotes inside the version are doubled.
            string sSql;
            try
            {
                sSql = string.Empty;
                switch (action)
                {
                    case DatabaseInterfaceActionStyle.Activate:
                        sSql = string.Format("begin sfCreateSPVersion('{0}'); end;", (sVersion ?? string.Empty).Replace("'", "''"));
                        break;
                    case DatabaseInterfaceActionStyle.Deactivate:
                        sSql = string.Format("begin sfDeleteSPVersion('{0}'); end;", (sVersion ?? string.Empty).Replace("'", "''"));
                        break;
                }
                RunSqlVoid(sSql);
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
        }

        /// <summary>
        /// This function checks the given string for valid technical name
        /// </summary>
        /// <param name="checkString">String to check</param>
        public void CallGetValidTechnicalName(string checkString, Guid objectTypeID, Guid objectID, Guid parentID, bool noAsciiCheck, out string techName, out string invalidChars, out bool isValidTechName)
        {
            // Asks dwTechName.GetValidTechName to check a candidate name and returns three
            // outputs: a technical name, the invalid characters found, and whether the name is
            // valid. The out values are assigned only when the call succeeds.
            string pID = objectID.ToString().ToUpper();
            string pParentID = parentID.ToString().ToUpper();

            string pSPName = "dwTechName.GetValidTechName";

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pCheckString", OracleDbType.Varchar2, 200);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = checkString;

                Parameter = Command.Parameters.Add("pObjectTypeID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = objectTypeID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pObjectID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = pID;

                Parameter = Command.Parameters.Add("pParentID", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = pParentID;

                // The flag travels as the number 0 or 1 in a one-character Varchar2 parameter.
                Parameter = Command.Parameters.Add("pnoAsciiCheck", OracleDbType.Varchar2, 1);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = 0;
                if (noAsciiCheck == true)
                {
                    Parameter.Value = 1;
                }

                Command.Parameters.Add("pTechName", OracleDbType.Varchar2, 200);
                Command.Parameters["pTechName"].Direction = ParameterDirection.Output;

                Command.Parameters.Add("pInvalidChars", OracleDbType.Varchar2, 200);
                Command.Parameters["pInvalidChars"].Direction = ParameterDirection.Output;

                Command.Parameters.Add("pIsValidTechName", OracleDbType.Varchar2, 1);
                Command.Parameters["pIsValidTechName"].Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                techName = Command.Parameters["pTechName"].Value.ToString();
                invalidChars = Command.Parameters["pInvalidChars"].Value.ToString();
                string retValue = Command.Parameters["pIsValidTechName"].Value.ToString();

                // The validity flag is true only for the text "1"; any other output, including an
                // empty one, means invalid.
                if (retValue == "1")
                {
                    isValidTechName = true;
                }
                else
                {
                    isValidTechName = false;
                }
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Reads the next booking number from sfGetBookingNumber2 for a store, year and booking
        /// type. Periods and Scenario may be null and are then sent as DBNull; both are limited to
        /// 72 characters.
        /// </summary>
        public int CallGetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario)
        {
            int result = 0;
            OracleCommand Command = null;

            try
            {
                string pSPName = "sfGetBookingNumber2";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pIDApplicationBookingStore", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ApplicationBookingStoreID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("in_Year", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = year;

                Parameter = Command.Parameters.Add("pIDApplicationBookingType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = bookingType.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pPeriods", OracleDbType.Varchar2, 72);
                Parameter.Direction = ParameterDirection.Input;
                // A plain null is replaced by DBNull.Value so the parameter is sent as SQL NULL.
                if (Periods != null)
                    Parameter.Value = Periods;
                else
                    Parameter.Value = DBNull.Value;

                Parameter = Command.Parameters.Add("pScenario", OracleDbType.Varchar2, 72);
                Parameter.Direction = ParameterDirection.Input;
                if (Scenario != null)
                    Parameter.Value = Scenario;
                else
                    Parameter.Value = DBNull.Value;

                Parameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Output;

                Command.ExecuteNonQuery();
                result = Convert.ToInt32(Command.Parameters["pResult"].Value.ToString());
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a booking number through sfSetBookingNumber2 using the same key inputs as
        /// CallGetNextBookingNumber.
        /// </summary>
        public void CallSetNextBookingNumber(Guid ApplicationBookingStoreID, int year, Guid bookingType, string Periods, string Scenario, int Value)
        {
            OracleCommand Command = null;

            try
            {
                string pSPName = "sfSetBookingNumber2";

                Command = new OracleCommand(pSPName, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pIDApplicationBookingStore", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ApplicationBookingStoreID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("in_Year", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = year;

                Parameter = Command.Parameters.Add("pIDApplicationBookingType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = bookingType.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pPeriods", OracleDbType.Varchar2, 72);
                Parameter.Direction = ParameterDirection.Input;
                if (Periods != null)
                    Parameter.Value = Periods;
                else
                    Parameter.Value = DBNull.Value;

                Parameter = Command.Parameters.Add("pScenario", OracleDbType.Varchar2, 72);
                Parameter.Direction = ParameterDirection.Input;
                if (Scenario != null)
                    Parameter.Value = Scenario;
                else
                    Parameter.Value = DBNull.Value;

                // Value travels in the parameter named pResult, here declared as input; its
                // position after pScenario is what matters for binding.
                Parameter = Command.Parameters.Add("pResult", OracleDbType.Int32);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Value;

                Command.ExecuteNonQuery();
            }
            catch (OracleException e)
            {
                DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                throw DWCoreDatabaseException;
            }
            catch (Exception e)
            {
                DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                throw DWCoreException;
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Insert a auditentry to the audit table
        /// </summary>
        /// <param name="type">Type of message</param>
        /// <param name="application">Application number</param>
        /// <param name="process">Name of the process that created the entry</param>
        /// <param name="user">Username</param>
        /// <param name="message">Message to log</param>
        public void InsertAuditEntry(int type, int application, string process, string user, string message)
        {
            // prepare Audit SQL statement
            StringBuilder Builder = new StringBuilder();
            // Builds a literal INSERT without a column list, so the value order must follow the
            // sAudit column order. user is always quoted, with null becoming ''; an empty process
            // or message becomes NULL. Quotes are doubled, so "it's" is sent as 'it''s'. The time
            // is the local machine's, formatted to match the to_date mask.
            Builder.AppendFormat("INSERT INTO sAudit VALUES('{0}',{1},{2},'{3}',{4},to_date('{5}','yyyy-mm-dd hh24:mi:ss'),{6})",
                Guid.NewGuid().ToString().ToUpper(), type, application, (user ?? string.Empty).Replace("'", "''"), String.IsNullOrEmpty(process) ? "NULL" : "'" + process.Replace("'", "''") + "'",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), String.IsNullOrEmpty(message) ? "NULL" : "'" + message.Replace("'", "''") + "'");
            string sSql = Builder.ToString();

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(sSql, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                try
                {
                    Command.ExecuteNonQuery();
                }
                catch (OracleException)
                {
                    // error on execution, ignore it here, because it is called from
                    // the dwbase constructor.
                }
                catch (Exception)
                {
                    // error on execution, ignore it here, because it is called from
                    // the dwbase constructor.
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Returns a lob object that do an additional connection
        /// </summary>
        /// <returns></returns>
        public IDatabaseLOB GetInitializedLOBObject()
        {
            // Hands the LOB helper the existing connection object when there is one; otherwise it
            // receives the stored connection string.
            OracleLOB Result = new OracleLOB();
            if (m_Connection != null)
            {
                Result.InitConnection((IDbConnection)m_Connection);
            }
            else
            {
                Result.InitConnection(m_ConnectionString);
            }
            return Result;
        }

        /// <summary>
        /// Returns a converter string for a date value
        /// </summary>
        ///  <returns></returns>
        public string GetDBDateConverter()
        {
            // A template for string.Format: {0} takes the date text and {1} the mask that
            // GetDBDateFormat returns.
            return "to_date('{0}', '{1}')";
        }

        /// <summary>
        /// Returns a format string for to_date
        /// </summary>
        ///  <returns></returns>
        public string GetDBDateFormat()
        {
            // The mask uses a 24-hour clock; date text built with .NET's "yyyy-MM-dd HH:mm:ss"
            // fits it.
            return "YYYY-MM-DD HH24:MI:SS";
        }

        #region transaction

        /// <summary>
        /// Begin a transaction for the connected database
        /// </summary>
        public void BeginTransaction()
        {
            // No nesting: while a transaction is tracked, or when not connected, the call does
            // nothing and later work joins the existing transaction.
            if (m_Transaction == null && Connected())
            {
                m_Transaction = m_Connection.BeginTransaction();
            }
        }

        /// <summary>
        /// Begin a transaction for the connected database
        /// </summary>
        /// <param name="ObjectNames">Object names that should lock</param>
        public void BeginTransaction(string[] ObjectNames)
        {
            // Starts a transaction and then locks the named object types through
            // dwretrieval.locktables. Names are joined with commas; a null entry after the first
            // name still adds a comma, so ["A", null, "B"] gives "A,,B", while [null, "A"] gives
            // "A".
            if (m_Transaction == null && Connected())
            {
                m_Transaction = m_Connection.BeginTransaction();

                // Lock all database objects 
                StringBuilder Builder = new StringBuilder();

                for (int i = 0; i < ObjectNames.Length; i++)
                {
                    if (Builder.Length > 0)
                    {
                        Builder.Append(",");
                    }
                    if (ObjectNames[i] != null)
                    {
                        Builder.Append(ObjectNames[i]);
                    }
                }
                string sObjects = Builder.ToString();

                // An empty array or one of only null names skips the lock call and leaves a plain
                // transaction.
                if (sObjects.Length > 0)
                {
                    OracleCommand Command = null;
                    try
                    {
                        // If the lock call fails, m_Transaction is already set, so the caller
                        // still has to roll back or commit.
                        Command = new OracleCommand("dwretrieval.locktables", m_Connection);
                        Command.CommandTimeout = GetCommandTimeout();
                        Command.CommandType = CommandType.StoredProcedure;

                        OracleParameter Parameter = Command.Parameters.Add("pObjectTypes", OracleDbType.Varchar2);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = sObjects;

                        Command.ExecuteNonQuery();
                    }
                    catch (OracleException e)
                    {
                        // Deadlock numbers on locking become DWCoreDeadlockInDatabaseException,
                        // the same mapping used for the procedure calls.
                        if (e.Number == 60 || e.Number == 2049 || e.Number == 4020 || e.Number == 18014)
                        {
                            throw new DWCoreDeadlockInDatabaseException(e);
                        }
                        DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                        throw DWCoreDatabaseException;
                    }
                    catch (Exception e)
                    {
                        DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                        throw DWCoreException;
                    }
                    finally
                    {
                        if (Command != null)
                        {
                            Command.DisposeAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// commit transaction
        /// </summary>
        public void CommitTransaction()
        {
            // Commits only when both a transaction and an open connection exist; afterwards the
            // transaction is disposed and the field reset, so BeginTransaction can start a new
            // one.
            if (m_Transaction != null && Connected())
            {
                m_Transaction.Commit();
                m_Transaction.Dispose();
                m_Transaction = null;
            }
        }

        /// <summary>
        /// roll back transaction
        /// </summary>
        public void RollbackTransaction()
        {
            // Same conditions as CommitTransaction; Close relies on this to discard pending work
            // before closing.
            if (m_Transaction != null && Connected())
            {
                m_Transaction.Rollback();
                m_Transaction.Dispose();
                m_Transaction = null;
            }
        }

        /// <summary>
        /// check if there is an open transaction
        /// </summary>
        /// <returns></returns>
        public bool InTransaction()
        {
            // True only while a transaction is tracked and the connection is still open.
            return (m_Transaction != null && Connected());
        }

        /// <summary>
        /// If true the last opened transaction is rollbacked without closing the connection
        /// </summary>
        /// <returns></returns>
        public bool InnerTransactionRollbacked()
        {
            // Always false for this provider.
            return false;
        }

        #endregion

        /// <summary>
        /// Insert a protcol entry to the protocol table
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Action"></param>
        /// <param name="Module"></param>
        /// <param name="Status"></param>
        public void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status)
        {
            // prepare message field
            string sMessage = "NULL";
            // A null or empty status becomes SQL NULL; any other text is quoted with its single
            // quotes doubled.
            if (Status != null && Status.Length > 0)
            {
                sMessage = "'" + Status.Replace("'", "''") + "'";
            }

            // prepare Protocol SQL statement
            StringBuilder Builder = new StringBuilder();
            // Like InsertAuditEntry, a literal INSERT whose value order must follow the sProtocol
            // columns; Action, Module and UserName are quoted, with null turned into ''. The
            // timestamp is local time in the to_date format.
            Builder.AppendFormat("INSERT INTO sProtocol VALUES('{0}','{1}','{2}','{3}',to_date('{4}','yyyy-mm-dd hh24:mi:ss'),{5})",
                Guid.NewGuid().ToString().ToUpper(), (Action ?? string.Empty).Replace("'", "''"), (Module ?? string.Empty).Replace("'", "''"), (UserName ?? string.Empty).Replace("'", "''"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), sMessage);
            string sSql = Builder.ToString();

            OracleCommand Command = null;
            try
            {
                Command = new OracleCommand(sSql, m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                try
                {
                    // Failures are swallowed, so a protocol row can be lost without the caller
                    // learning of it.
                    Command.ExecuteNonQuery();
                }
                catch (OracleException)
                {
                    // error on execution, ignore it here, because it is called from
                    // the dwbase constructor.
                }
                catch (Exception)
                {
                    // error on execution, ignore it here, because it is called from
                    // the dwbase constructor.
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.Dispose();
                }
            }
        }

        /// <summary>
        /// Create a new ext. object property
        /// </summary>
        /// <param name="ObjectTypeID"></param>
        /// <param name="ColumnName"></param>
        /// <param name="DataTypeName"></param>
        /// <param name="PropertyName"></param>
        /// <param name="Description"></param>
        public void CreateExtendedProperty(Guid ObjectTypeID, string ColumnName, string DataTypeName, string PropertyName, string Description)
        {
            // Creates an extended property through sfCreateExtProp; the object type ID is sent
            // upper-case, and the four texts go as Varchar2 in the procedure's order.
            OracleCommand Command = null;

            try
            {
                Command = new OracleCommand("sfCreateExtProp", m_Connection);
                Command.CommandTimeout = GetCommandTimeout();
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pObjectType", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ObjectTypeID.ToString().ToUpper();

                Parameter = Command.Parameters.Add("pColumnName", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ColumnName;

                Parameter = Command.Parameters.Add("pDataTypeName", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = DataTypeName;

                Parameter = Command.Parameters.Add("pPropertyName", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = PropertyName;

                Parameter = Command.Parameters.Add("pDescription", OracleDbType.Varchar2);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = Description;

                try
                {
                    Command.ExecuteNonQuery();
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        /// <summary>
        /// Drop a extended object property
        /// </summary>
        /// <param name="ObjectExtPropID"></param>
        public void DropExtendedProperty(Guid ObjectExtPropID)
        {
            OracleCommand Command = null;

            try
            {
                // No CommandTimeout is set here, so the command keeps the driver's default instead
                // of the cached setting.
                Command = new OracleCommand("sfDropExtProp", m_Connection);
                Command.CommandType = CommandType.StoredProcedure;

                OracleParameter Parameter = Command.Parameters.Add("pIDObjExtProp", OracleDbType.Char, 36);
                Parameter.Direction = ParameterDirection.Input;
                Parameter.Value = ObjectExtPropID.ToString().ToUpper();

                try
                {
                    Command.ExecuteNonQuery();
                }
                catch (OracleException e)
                {
                    DWCoreDatabaseException DWCoreDatabaseException = new AlnoLix.Tools.DWCoreDatabaseException(e, e.Number, ODPErrorConversion.Transform(e), ODPErrorConversion.TransformToXML(e));
                    throw DWCoreDatabaseException;
                }
                catch (Exception e)
                {
                    DWCoreException DWCoreException = new AlnoLix.Tools.DWCoreException(e.Message, e);
                    throw DWCoreException;
                }
            }
            finally
            {
                if (Command != null)
                {
                    Command.DisposeAll();
                }
            }
        }

        #region ConnectionStringBuilder

        /// <summary>
        /// Returns a new editor control for Oracle connection strings; the overload below starts it
        /// from an existing string.
        /// </summary>
        public DWCoreConnectionStringBuilderUserControlBase GetConnectionStringBuilderUserControl()
        {
            return new uscOracleConnectionStringBuilder();
        }

        public DWCoreConnectionStringBuilderUserControlBase GetConnectionStringBuilderUserControl(string sConnectionString)
        {
            return new uscOracleConnectionStringBuilder(sConnectionString);
        }

        public DWCoreConnectionStringBuilderBase GetConnectionStringBuilder()
        {
            return new DWCoreOracleConnectionStringBuilder();
        }

        public DWCoreConnectionStringBuilderBase GetConnectionStringBuilder(string sConnectionString)
        {
            // This overload also serves the constructor and the ConnectionString setter, which
            // cast its result and normalize with ToString(true).
            return new DWCoreOracleConnectionStringBuilder(sConnectionString);
        }

        #endregion

        #region private functions

        /// <summary>
        /// Create a sql command for the given data
        /// Remapping some functions:
        /// Decimal -> Numeric
        /// Bool -> bit
        /// </summary>
        /// <param name="SPName">procedure name</param>
        /// <param name="DataObject">mamanged object</param>
        /// <param name="CreateUniqueName"></param>
        /// <param name="UserID">user guid</param>
        /// <returns></returns>
        private OracleCommand CreateSqlCommand(ref string SPName, ref DataTable DataObject, bool CreateUniqueName, ref string UserID)
        {
            // Strips two characters from each end of SPName to get the name used in the
            // property-set keys: "abReportxy" gives "Report". SPName shorter than four characters
            // throws here. The full SPName still names the package and the procedure.
            string sOriginalSPName = SPName.Substring(2, SPName.Length - 4);
            OracleCommand Command = new OracleCommand(SPName + "." + SPName, m_Connection);
            Command.CommandTimeout = GetCommandTimeout();
            Command.CommandType = CommandType.StoredProcedure;
            // Only the first row is turned into parameters; an empty table throws at this index.
            DataRow DataRow = DataObject.Rows[0];
            foreach (DataColumn DataColumn in DataObject.Columns)
            {
                string sColumnName = DataColumn.ColumnName.ToUpperInvariant();
                // The stamp columns and columns typed as DBNull get no parameter. The others are
                // named "p" plus the column name and bind in column order, so the column order
                // must match the procedure's parameters.
                if (sColumnName != "STAMPSTATUS" && sColumnName != "STAMPTIME" && sColumnName != "STAMPACTOR" && DataColumn.DataType != typeof(System.DBNull))
                {
                    if (DataColumn.DataType == typeof(Guid))
                    {
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Char, 36);
                        Parameter.Direction = ParameterDirection.Input;
                        // DBNull in a Guid column is sent as NULL; otherwise the value's text is
                        // upper-cased.
                        if (DataRow[DataColumn.ColumnName].GetType() == typeof(System.DBNull))
                        {
                            Parameter.Value = DBNull.Value;
                        }
                        else
                        {
                            Parameter.Value = DataRow[DataColumn.ColumnName].ToString().ToUpper();
                        }
                    }
                    else if (DataColumn.DataType == typeof(String))
                    {
                        // The key takes the same "SHORTNAME:PROPERTY" form that ListOfObjects
                        // stores, so the stripped SPName has to equal the type's ShortName for the
                        // lookup to hit.
                        string sProp = sOriginalSPName + ":" + DataColumn.ColumnName;
                        sProp = sProp.ToUpper();
                        OracleParameter Parameter;
                        if (m_slXMls.ContainsKey(sProp))
                        {
                            Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Clob);
                            string sPropValue = DataRow[DataColumn.ColumnName].ToString();
                            // An empty large text is sent as NULL instead of an empty CLOB.
                            if (sPropValue.Length > 0)
                            {
                                Parameter.Value = DataRow[DataColumn.ColumnName];
                            }
                            else
                            {
                                Parameter.Value = DBNull.Value;
                            }
                        }
                        else if (m_slBooleans.ContainsKey(sProp))
                        {
                            Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Char);
                            object Data = DataRow[DataColumn.ColumnName];
                            if (Data.GetType() != typeof(System.DBNull))
                            {
                                // A boolean-flagged string column is sent as '1' for "TRUE" in any
                                // letter case or "1", and as '0' for any other text: "true" gives
                                // '1', "yes" gives '0'. DBNull is passed through.
                                if (Data.ToString().ToUpper() == "TRUE" || Data.ToString() == "1")
                                {
                                    Parameter.Value = '1';
                                }
                                else
                                {
                                    Parameter.Value = '0';
                                }
                            }
                            else
                            {
                                Parameter.Value = DataRow[DataColumn.ColumnName];
                            }
                        }
                        else
                        {
                            Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Varchar2);
                            Parameter.Value = DataRow[DataColumn.ColumnName];
                        }
                        Parameter.Direction = ParameterDirection.Input;
                    }
                    else if (DataColumn.DataType == typeof(bool))
                    {
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Char);
                        Parameter.Direction = ParameterDirection.Input;
                        // Convert.ToBoolean throws on DBNull, so a bool column holding NULL fails
                        // the call; true and false go out as 1 and 0.
                        bool boolValue = Convert.ToBoolean(DataRow[DataColumn.ColumnName]);
                        if (boolValue)
                        {
                            Parameter.Value = 1;
                        }
                        else
                        {
                            Parameter.Value = 0;
                        }
                    }
                    else if (DataColumn.DataType == typeof(int))
                    {
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Int32);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = DataRow[DataColumn.ColumnName];
                    }
                    else if (DataColumn.DataType == typeof(long))
                    {
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Int64);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = DataRow[DataColumn.ColumnName];
                    }
                    else if (DataColumn.DataType == typeof(decimal))
                    {
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Decimal);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = DataRow[DataColumn.ColumnName];
                    }
                    else if (DataColumn.DataType == typeof(double))
                    {
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Double);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = DataRow[DataColumn.ColumnName];
                    }
                    else if (DataColumn.DataType == typeof(DateTime))
                    {
                        // DateTime columns are sent as TimeStamp, which keeps fractions of a
                        // second.
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.TimeStamp);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = DataRow[DataColumn.ColumnName];
                    }
                    else if (DataColumn.DataType == typeof(byte[]))
                    {
                        // Columns of other .NET types, such as float or short, match none of these
                        // branches and get no parameter.
                        OracleParameter Parameter = Command.Parameters.Add("p" + DataColumn.ColumnName, OracleDbType.Blob);
                        Parameter.Direction = ParameterDirection.Input;
                        Parameter.Value = DataRow[DataColumn.ColumnName];
                    }
                }
            }
            // These two parameters follow the column parameters, so the procedure must declare
            // them after its property inputs and in this order.
            OracleParameter Parameter2 = Command.Parameters.Add("pCreateUniqueName", OracleDbType.Char);
            Parameter2.Direction = ParameterDirection.Input;
            if (CreateUniqueName)
            {
                Parameter2.Value = '1';
            }
            else
            {
                Parameter2.Value = '0';
            }
            Parameter2 = Command.Parameters.Add("pUser", OracleDbType.Char, 36);
            Parameter2.Direction = ParameterDirection.Input;
            // UserID is passed as given, without the upper-casing most other calls apply.
            Parameter2.Value = UserID;
            return Command;
        }

        /// <summary>
        /// converts stored procedure parameter value into a string value
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private string GetStringValue(OracleParameter parameter)
        {
            // A null parameter gives null, unlike the empty string returned for a null value.
            if (parameter == null)
            {
                return null;
            }
            // Anything other than an OracleString, such as DBNull, is replaced by a null
            // OracleString before the check below.
            OracleString oString = parameter.Value is OracleString ? (OracleString)parameter.Value : (OracleString)(string)null;
            // The null case becomes String.Empty, so callers of the setting getters receive an
            // empty string for a missing value; only a non-null OracleString reaches
            // oString.Value.
            if (oString == (OracleString)(string)null)
            {
                return String.Empty;
            }
            return oString.Value;
        }

        #endregion
    }
}
