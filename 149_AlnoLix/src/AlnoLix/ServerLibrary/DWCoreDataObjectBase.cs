/*
 * Gives one session access to a repository database through a DatabaseConnections object. The
 * connection comes either from a connection string passed to the constructor or from a repository
 * name or registration passed at login. Each login method first calls an Initialize overload when
 * not yet Connected. That call builds m_DBConnections, loads the object-type list into m_Objects
 * and fills the map of encrypted columns. Later calls go through CheckState, which needs both
 * m_DBConnections and m_Objects and reconnects when the link has dropped. SSO settings are single
 * columns of oSetting: getters create a default row when none exists, and setters need the Admin
 * SSO permission and write only changed values. A static cache guarded by a lock lets one instance
 * hand its DatabaseConnections to another through CurrentConnectionID and SetSharedConnection.
 */
namespace AlnoLix.ServerLibrary {
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI.Provider;
    using AlnoLix.Tools                                                              ;
    using AlnoLix.Tools.Configuration                                                ;
    using AlnoLix.Tools.Log                                                          ;
    using AlnoLix.Tools.SSO                                                          ;
    using AlnoLix.Resource                                                           ;
    using AlnoLix.Tools.SSO.Exceptions                                               ;
    using AlnoLix.ServerLibrary.SSO                                                  ;
    using System;
    using System.Collections;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    /// <summary>
    /// Basis fuer den Datenbankzugriff eines Repositories: Verbindung, Anmeldung,
    /// Transaktionen und SSO-Einstellungen.
    /// </summary>
    public class DWCoreDataObjectBase : System.MarshalByRefObject
        , AlnoLix.ServerAPI.Database.IDWCoreDataObjectBase
        , AlnoLix.ServerAPI.Database.IDWCoreTransaction
        , AlnoLix.ServerAPI.Database.IDWCoreSQL
        , AlnoLix.ServerAPI.Database.IDWCoreSSO
        , AlnoLix.ServerAPI.Database.IDWCoreAdmin
    {
        #region Member

        /// <summary>
        /// Connection wrapper built by Initialize or taken over from the shared cache by
        /// SetSharedConnection. It is null before the first login and after Close. Members that use
        /// CheckState throw a DWCoreException while it is null, while the oSetting and sSsoLink
        /// members use it directly and so need a prior login.
        /// </summary>
        private DatabaseConnections m_DBConnections;

        /// <summary>
        /// Internal user ID returned by RegisterInternalUser or RegisterInternalSsoUser; Guid.Empty
        /// there means registration failed and the login returns false.
        /// </summary>
        private System.Guid m_InternalUserID;
        /// <summary>
        /// Official user ID set by LoginHelper and SetSharedConnection; UserID() returns it while
        /// connected.
        /// </summary>
        private System.Guid m_OfficialUserID;
        /// <summary>
        /// Current user name; SetUserName also copies it into m_DBConnections.UserName so the
        /// connection layer sees the same name.
        /// </summary>
        private string m_UserName = string.Empty;

        /// <summary>
        /// Session culture; an empty value makes Culture() fall back to the current thread's UI
        /// culture on first read.
        /// </summary>
        internal string m_Culture = string.Empty;

        /// <summary>
        /// Set to true only after a successful login or SetSharedConnection; login methods skip
        /// Initialize while it is true.
        /// </summary>
        private bool m_Connected;
        /// <summary>
        /// Set of lower-case object type names that own at least one encrypted column; the values
        /// are null, only the keys are used.
        /// </summary>
        private SortedList m_slCodedObjects = new SortedList();
        /// <summary>
        /// Maps "objecttype:COLUMN" keys (type lower-case, column upper-case, for example
        /// "person:PIN") to the encryption type read from sObjProp.CryptType.
        /// </summary>
        private System.Collections.Hashtable m_slCodeds = new System.Collections.Hashtable(30);

        /// <summary>
        /// Object-type list from RefreshObjectList; GenerateSPName appends the string stored under
        /// a type name to build stored procedure names, and CheckState throws while it is null.
        /// </summary>
        private System.Collections.SortedList m_Objects;

        /// <summary>
        /// Plain-text connection string produced by Plain; it is used by every Initialize call when
        /// m_UseConnectionString is true.
        /// </summary>
        private string m_ConnectionString;
        private DatabaseProviderType m_ProviderType;
        /// <summary>
        /// True only when the connection-string constructor was used; repository names and
        /// registrations passed to the login methods are then ignored when initializing.
        /// </summary>
        private bool m_UseConnectionString;
        /// <summary>
        /// Backing field of UseLocalSSO; when true, LoginHelper does not compare the ticket's SSO
        /// ID with the linked SSO store.
        /// </summary>
        private bool m_resetSsoDataLink;
        /// <summary>
        /// Static, so it is shared by all instances: it maps an int connection ID to a
        /// DatabaseConnections object waiting to be adopted. Every access locks on this list.
        /// </summary>
        private static System.Collections.SortedList m_tempConnectionCache = new System.Collections.SortedList();
        /// <summary>
        /// Next ID to hand out; it is read and incremented under the cache lock, so concurrent
        /// callers never get the same ID.
        /// </summary>
        private static int m_tempNextConnectionID = 0;
        /// <summary>
        /// Ticket used for the current login; LoginHelper replaces it with the re-signed ticket
        /// when the ticket came from another SSO store.
        /// </summary>
        internal string m_Ticket = string.Empty;

        /// <summary>
        /// Initialization type from the last Initialize call, reused by RefreshObjectList so a
        /// reload keeps the same mode.
        /// </summary>
        private EInititializeType m_initType;

        #endregion Member

        #region Konstruktor(en)

        /// <summary>
        /// Repository is chosen later, by name or registration, when one of the login methods runs.
        /// </summary>
        public DWCoreDataObjectBase()
        {
            // Makes sure the log router exists before the first LOG call below.
            InitLogRouter();

            this.m_UseConnectionString = false;

            LOG.WriteDebug(LogDWCore.Debug, "init DWCoreDataObject");
        }

        /// <summary>
        /// Null or empty strings throw DWCoreEmptyArgumentException; both plain and encrypted
        /// connection strings are accepted because Plain decides which one it got.
        /// </summary>
        public DWCoreDataObjectBase(string ConnectionString, DatabaseProviderType ProviderType)
        {
            InitLogRouter();

            if (ConnectionString == null || ConnectionString.Length <= 0)
            {
                throw new DWCoreEmptyArgumentException("ConnectionString");
            }

            // From here on all login paths initialize from this string instead of a repository
            // name.
            this.m_UseConnectionString = true;
            this.m_ConnectionString = Plain(ConnectionString);
            this.m_ProviderType = ProviderType;

            LOG.WriteDebug(LogDWCore.Debug, "init DWCoreDataObject");
        }

        #endregion Konstruktor(en)

        #region init methods

        /// <summary>
        /// Its only effect is touching LogRouter.Singleton so the router is created. Any exception
        /// is caught and its message discarded, so construction never fails here.
        /// </summary>
        private void InitLogRouter()
        {
            try
            {
                LogRouter lr = LogRouter.Singleton;
            }
            catch (Exception exc)
            {
                string message = exc.Message;
            }
        }

        /// <summary>
        /// A string whose first ';' is at index 1 or later is taken as plain text. For example
        /// "Server=a;Database=b" has ';' at index 8 and is returned unchanged. A string without ';'
        /// (IndexOf returns -1) or starting with ';' goes to DWCryptography.Decrypt. If decryption
        /// throws, the input is returned as it was.
        /// </summary>
        private string Plain(string ConnectionString)
        {
            string result = ConnectionString;
            if (ConnectionString.IndexOf(';') <= 0)
            {
                try
                {
                    result = DWCryptography.Decrypt(ConnectionString);
                }
                catch (Exception exc)
                {
                    string message = exc.Message;
                    result = ConnectionString;
                }
            }
            return result;
        }

        /// <summary>
        /// The order matters. DatabaseConnections is built with the current user name, Init opens
        /// the repository, and the object list is loaded for the given type. The encrypted-column
        /// map is filled last, because it queries through the new connection. The three overloads
        /// differ only in the source they pass to Init.
        /// </summary>
        private void Initialize(string RepositoryName, EInititializeType type, bool allowUpdateDatabase)
        {
            m_initType = type;

            // A new DatabaseConnections replaces any previous one; the old object is not closed
            // here.
            m_DBConnections = new DatabaseConnections(m_UserName);
            m_DBConnections.Init(RepositoryName, string.Empty, allowUpdateDatabase);

            m_Objects = m_DBConnections.RefreshObjectList(type);
            InitCodedPropertyList();
        }

        /// <summary>
        /// Same steps as the name overload, but Init receives the repository registration object.
        /// </summary>
        private void Initialize(IRepositoryRegistration CommonObjectStore, EInititializeType type, bool allowUpdateDatabase)
        {
            m_initType = type;

            m_DBConnections = new DatabaseConnections(m_UserName);
            m_DBConnections.Init(CommonObjectStore, string.Empty, allowUpdateDatabase);

            m_Objects = m_DBConnections.RefreshObjectList(type);
            InitCodedPropertyList();
        }

        /// <summary>
        /// Same steps again, with an explicit connection string and provider type.
        /// </summary>
        private void Initialize(string ConnectionString, DatabaseProviderType ProviderType, EInititializeType type, bool allowUpdateDatabase)
        {
            m_initType = type;

            m_DBConnections = new DatabaseConnections(m_UserName);
            m_DBConnections.Init(ConnectionString, ProviderType, string.Empty, allowUpdateDatabase);

            m_Objects = m_DBConnections.RefreshObjectList(type);
            InitCodedPropertyList();
        }

        #endregion init methods

        #region IDWCoreAdmin Members

        /// <summary>
        /// Does nothing before initialization, because m_DBConnections is still null then.
        /// </summary>
        void AlnoLix.ServerAPI.Database.IDWCoreAdmin.SetNextUserID(string UserID)
        {
            if (m_DBConnections != null)
                m_DBConnections.SetNextUserID(UserID);
        }

        #endregion IDWCoreAdmin Members

        #region IDWCoreSQL Members

        /// <summary>
        /// Rejects null or empty SQL and then passes it straight to the connection without
        /// CheckState, so a connection must already exist.
        /// </summary>
        void AlnoLix.ServerAPI.Database.IDWCoreSQL.ExecuteNonQuery(string Sql)
        {
            if (Sql == null || Sql.Length <= 0)
                throw new DWCoreEmptyArgumentException("Sql");
            Connections.ExecuteNoneQuery(Sql);
        }

        /// <summary>
        /// Same argument check as ExecuteNonQuery; the returned DataTable comes directly from the
        /// connection layer.
        /// </summary>
        System.Data.DataTable AlnoLix.ServerAPI.Database.IDWCoreSQL.Execute(string Sql)
        {
            if (Sql == null || Sql.Length <= 0)
                throw new DWCoreEmptyArgumentException("Sql");
            return Connections.Execute(Sql);
        }

        #endregion IDWCoreSQL Members

        #region IDWCoreSSO Members

        /// <summary>
        /// Initializes in SsoReadOnly mode when not connected, then registers the SSO user for the
        /// culture. It returns true only when RegisterSsoUser reports success. Unsupported database
        /// versions are rethrown as they are. Other initialization errors become
        /// DWCoreMissingRepositoryException naming the repository.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.LoginSso(
            string RepositoryName, string Culture, bool allowUpdateDatabase)
        {
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.LoginSso:" + RepositoryName);

            if (!this.Connected)
            {
                try
                {
                    if (this.m_UseConnectionString)
                        this.Initialize(this.m_ConnectionString, this.m_ProviderType, EInititializeType.SsoReadOnly, allowUpdateDatabase);
                    else
                        this.Initialize(RepositoryName, EInititializeType.SsoReadOnly, allowUpdateDatabase);
                }
                catch (Exception exc)
                {
                    string repname = "";
                    if (this.m_UseConnectionString)
                        repname = Regex.Replace(this.m_ConnectionString, "Password=[^;]{0,};{0,1}", string.Empty, RegexOptions.IgnoreCase);
                    else
                        repname = RepositoryName;
                    // Exact type comparison: only this exception type passes unwrapped, while
                    // derived types are wrapped like any other error.
                    if (exc.GetType() == typeof(DWCoreNotSupportedDatabaseVersionException))
                        throw exc;
                    throw new DWCoreMissingRepositoryException(repname, exc);
                }
            }

            // The culture is stored even when the registration below fails.
            this.m_Culture = Culture;

            string ssoID = string.Empty;

            try
            {
                // Reading SsoID creates the oSetting row when it is missing, so the store has an
                // SSO identity before the user is registered; the value itself is not used
                // further.
                ssoID = ((IDWCoreSSO)this).SsoID;

                if (this.m_DBConnections.RegisterSsoUser(Culture))
                {
                    this.m_Connected = true;
                    return true;
                }

                this.m_Connected = false;
                return false;
            }
            catch (Exception exc)
            {
                // Any failure during registration ends in the false return below, and m_Connected
                // keeps whatever value it had before.
                string message = exc.Message;
            }

            return false;
        }

        /// <summary>
        /// Same flow as the name overload, with a repository registration. A null registration is
        /// logged and reported as "-not defined-". In registration mode it is passed on to
        /// Initialize as it is.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.LoginSso(
            IRepositoryRegistration CommonObjectStore, string Culture, bool allowUpdateDatabase)
        {
            if (CommonObjectStore != null)
            {
                LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.LoginSso:" + CommonObjectStore.Name);
            }
            else
            {
                LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.LoginSso:-not defined-");
            }

            if (!this.Connected)
            {
                try
                {
                    if (this.m_UseConnectionString)
                        this.Initialize(this.m_ConnectionString, this.m_ProviderType, EInititializeType.SsoReadOnly, allowUpdateDatabase);
                    else
                        this.Initialize(CommonObjectStore, EInititializeType.SsoReadOnly, allowUpdateDatabase);
                }
                catch (Exception exc)
                {
                    string repname = "";
                    // Password segments are removed from the connection string as in the name
                    // overload; otherwise the registration name or a placeholder labels the error.
                    if (this.m_UseConnectionString)
                        repname = Regex.Replace(this.m_ConnectionString, "Password=[^;]{0,};{0,1}", string.Empty, RegexOptions.IgnoreCase);
                    else if (CommonObjectStore != null)
                        repname = CommonObjectStore.Name;
                    else
                        repname = "-not defined-";
                    // As in the name overload, only this exact exception type escapes unwrapped.
                    if (exc.GetType() == typeof(DWCoreNotSupportedDatabaseVersionException))
                        throw exc;
                    throw new DWCoreMissingRepositoryException(repname, exc);
                }
            }

            this.m_Culture = Culture;

            string ssoID = string.Empty;

            try
            {
                ssoID = ((IDWCoreSSO)this).SsoID;

                // Success marks the session connected. A false result leaves it disconnected, even
                // if it had been connected before.
                if (this.m_DBConnections.RegisterSsoUser(Culture))
                {
                    this.m_Connected = true;
                    return true;
                }

                this.m_Connected = false;
                return false;
            }
            catch (Exception exc)
            {
                string message = exc.Message;
            }

            return false;
        }

        /// <summary>
        /// Initialization here has no try block, so its exceptions reach the caller unwrapped.
        /// LoginSsoHelper then registers the named user with its authorization object IDs.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.LoginSso(string RepositoryName, string UserName, string[] AuthobjIDs, string Culture, bool allowUpdateDatabase)
        {
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.LoginSso:" + RepositoryName + ":" + UserName);

            if (!this.Connected)
            {
                if (this.m_UseConnectionString)
                    this.Initialize(this.m_ConnectionString, this.m_ProviderType, EInititializeType.SsoReadOnly, allowUpdateDatabase);
                else
                    this.Initialize(RepositoryName, EInititializeType.SsoReadOnly, allowUpdateDatabase);
            }

            return this.LoginSsoHelper(UserName, AuthobjIDs, Culture);
        }

        /// <summary>
        /// Registration variant of the user login. Like the name variant, it lets initialization
        /// exceptions through unchanged before delegating to LoginSsoHelper.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.LoginSso(IRepositoryRegistration CommonObjectStore, string UserName, string[] AuthobjIDs, string Culture, bool allowUpdateDatabase)
        {
            if (CommonObjectStore != null)
            {
                LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.LoginSso:" + CommonObjectStore.Name + ":" + UserName);
            }
            else
            {
                LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.LoginSso:-not defined-:" + UserName);
            }

            if (!this.Connected)
            {
                if (this.m_UseConnectionString)
                    this.Initialize(this.m_ConnectionString, this.m_ProviderType, EInititializeType.SsoReadOnly, allowUpdateDatabase);
                else
                    this.Initialize(CommonObjectStore, EInititializeType.SsoReadOnly, allowUpdateDatabase);
            }
            return this.LoginSsoHelper(UserName, AuthobjIDs, Culture);
        }

        /// <summary>
        /// CheckState must pass, which means a connection and an object list exist; the connection
        /// may be reopened on the way.
        /// </summary>
        System.Data.DataTable AlnoLix.ServerAPI.Database.IDWCoreSSO.GetSsoPermissions()
        {
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.GetSsoPermissions");

            if (this.CheckState())
                return this.m_DBConnections.CallSsoPermissionstoDataTable();

            return null;
        }

        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.HasSsoPermission(string PermissionID)
        {
            // Null or empty IDs are rejected before any database access.
            if (PermissionID == null || PermissionID.Length <= 0)
                throw new DWCoreEmptyArgumentException("PermissionID");

            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.HasSsoPermission:" + PermissionID);

            if (this.CheckState())
                return this.m_DBConnections.CallHasSsoPermission(PermissionID);

            return false;
        }

        /// <summary>
        /// Maps each known enum value to a fixed permission ID and checks it with the string
        /// overload. Enum values without a case return false.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.HasSsoPermission(AlnoLix.ServerAPI.Database.SsoPermissionType Permission)
        {
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreSSO.HasSsoPermission:" + Permission.ToString());

            switch (Permission)
            {
                case SsoPermissionType.Admin:
                    return (((IDWCoreSSO)this).HasSsoPermission("62ABC862-6B5C-4174-8EDE-2CE541A2402E"));

                case SsoPermissionType.Password:
                    return (((IDWCoreSSO)this).HasSsoPermission("9269B6EB-DA07-4966-8B2D-DC91AA876693"));

                case SsoPermissionType.LoginAs:
                    return (((IDWCoreSSO)this).HasSsoPermission("C02E701D-4A93-422A-B81E-8BB6A1250B50"));

                default:
                    return false;
            }
        }

        /// <summary>
        /// A null scalar means oSetting has no row, so InitialSSORecord inserts a default one and
        /// the query runs again. A row whose SSOGuid is NULL returns DBNull, whose ToString() is an
        /// empty string, so this getter can return "".
        /// </summary>
        string AlnoLix.ServerAPI.Database.IDWCoreSSO.SsoID
        {
            get
            {
                string sql = "select SSOGuid from oSetting #NOLOCKHINT#";
                string ssoId = string.Empty;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    ssoId = result.ToString();
                }
                else
                {
                    ssoId = result.ToString();
                }
                return ssoId;
            }
        }

        /// <summary>
        /// The stored value is parsed with Convert.ToInt32 and widened to long. A value outside the
        /// int range or an empty DBNull string throws. The default row created by InitialSSORecord
        /// holds 1440.
        /// </summary>
        long AlnoLix.ServerAPI.Database.IDWCoreSSO.SsoTimeoutMinutes
        {
            get
            {
                string sql = "select TicketTimeout from oSetting #NOLOCKHINT#";

                long nTimeout;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    nTimeout = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    nTimeout = System.Convert.ToInt32(result.ToString());
                }
                return nTimeout;
            }

            // Needs the Admin SSO permission, otherwise it throws DWCorePermissionException. The
            // getter runs first, so a missing row is created before the UPDATE. The UPDATE has no
            // WHERE clause and applies to every oSetting row.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    long val = ((IDWCoreSSO)this).SsoTimeoutMinutes;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET TicketTimeout={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Uses the same missing-row handling as SsoID; a NULL Name comes back as an empty string.
        /// </summary>
        string AlnoLix.ServerAPI.Database.IDWCoreSSO.SsoName
        {
            get
            {
                string sql = "select Name from oSetting #NOLOCKHINT#";
                string result = string.Empty;
                object result1 = this.m_DBConnections.ExecuteScalar(sql);

                if (result1 == null)
                {
                    InitialSSORecord();
                    result1 = this.m_DBConnections.ExecuteScalar(sql);
                    result = result1.ToString();
                }
                else
                    result = result1.ToString();

                return result;
            }

            // Single quotes are doubled and the value is written as an N'...' Unicode literal, so
            // "O'Neil" becomes N'O''Neil'. A null value is stored as an empty string. Only a
            // changed value is written.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    string val = ((IDWCoreSSO)this).SsoName;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET Name=N'{0}'", (value ?? string.Empty).Replace("'", "''"));

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Read like SsoName; NULL gives an empty string.
        /// </summary>
        string AlnoLix.ServerAPI.Database.IDWCoreSSO.SsoDescription
        {
            get
            {
                string sql = "select Description from oSetting #NOLOCKHINT#";

                string result = string.Empty;
                object result1 = this.m_DBConnections.ExecuteScalar(sql);

                if (result1 == null)
                {
                    InitialSSORecord();
                    result1 = this.m_DBConnections.ExecuteScalar(sql);
                    result = result1.ToString();
                }
                else
                    result = result1.ToString();

                return result;
            }

            // Same permission check and quote doubling as SsoName: null is stored as empty and an
            // unchanged value causes no write.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    string val = ((IDWCoreSSO)this).SsoDescription;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET Description=N'{0}'", (value ?? string.Empty).Replace("'", "''"));

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// An empty or non-numeric value throws from Convert.ToInt32 instead of returning a
        /// default.
        /// </summary>
        int AlnoLix.ServerAPI.Database.IDWCoreSSO.MinimumPasswordLength
        {
            get
            {
                string sql = "select PwdMinLen from oSetting #NOLOCKHINT#";

                int IntVal;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                return IntVal;
            }

            // Current and new values are compared after widening to long; the UPDATE runs only
            // when they differ.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    long val = ((IDWCoreSSO)this).MinimumPasswordLength;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdMinLen={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Same missing-row handling and integer parsing as MinimumPasswordLength.
        /// </summary>
        int AlnoLix.ServerAPI.Database.IDWCoreSSO.MaximumPasswordLength
        {
            get
            {
                string sql = "select PwdMaxLen from oSetting #NOLOCKHINT#";

                int IntVal;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                return IntVal;
            }

            // Admin-only, and the write is skipped when the value is unchanged.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    int val = ((IDWCoreSSO)this).MaximumPasswordLength;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdMaxLen={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Integer setting read from MaxBadLogins with the same missing-row handling as the other
        /// settings.
        /// </summary>
        int AlnoLix.ServerAPI.Database.IDWCoreSSO.MaximumBadLoginAttemps
        {
            get
            {
                string sql = "select MaxBadLogins from oSetting #NOLOCKHINT#";

                int IntVal;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                return IntVal;
            }

            // Admin-only; an unchanged value causes no UPDATE.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    int val = ((IDWCoreSSO)this).MaximumBadLoginAttemps;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET MaxBadLogins={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Integer setting read from PwdMaxLife; a missing oSetting row is created first.
        /// </summary>
        int AlnoLix.ServerAPI.Database.IDWCoreSSO.MaximumPasswordLifetime
        {
            get
            {
                string sql = "select PwdMaxLife from oSetting #NOLOCKHINT#";

                int IntVal;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                return IntVal;
            }

            // Admin-only; it writes only when the value differs from the stored one.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    int val = ((IDWCoreSSO)this).MaximumPasswordLifetime;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdMaxLife={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Integer setting read from PwdHistSize with the same pattern.
        /// </summary>
        int AlnoLix.ServerAPI.Database.IDWCoreSSO.MaximumPasswordHistorySize
        {
            get
            {
                string sql = "select PwdHistSize from oSetting #NOLOCKHINT#";

                int IntVal;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                return IntVal;
            }

            // Admin-only; no write for an unchanged value.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    int val = ((IDWCoreSSO)this).MaximumPasswordHistorySize;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdHistSize={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// The stored value is turned into text and passed to DWConvertion.ToBoolean; the boolean
        /// settings below follow the same pattern.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.UseCaseSensitivePassword
        {
            get
            {
                string sql = "select PwdCS from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Booleans are written as the literals 1 and 0; the write needs Admin and is skipped
            // when nothing changes.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).UseCaseSensitivePassword;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdCS={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Integer setting read from MaxRepChars; a missing row is created first.
        /// </summary>
        int AlnoLix.ServerAPI.Database.IDWCoreSSO.MaximumNumberOfRepeatedCharacters
        {
            get
            {
                string sql = "select MaxRepChars from oSetting #NOLOCKHINT#";

                int IntVal;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                else
                {
                    IntVal = System.Convert.ToInt32(result.ToString());
                }
                return IntVal;
            }

            // Admin-only; an unchanged value causes no write.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    int val = ((IDWCoreSSO)this).MaximumNumberOfRepeatedCharacters;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET MaxRepChars={0}", value.ToString());

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Boolean setting read from PwdStrongLChar; missing rows are created as for the other
        /// settings.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.RequestLowerCharInPassword
        {
            get
            {
                string sql = "select PwdStrongLChar from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Writes 1 or 0 only when the value changes, and only with the Admin permission.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).RequestLowerCharInPassword;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdStrongLChar={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Boolean setting read from PwdStrongUChar.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.RequestUpperCharInPassword
        {
            get
            {
                string sql = "select PwdStrongUChar from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Same Admin check and change test as the other boolean setters.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).RequestUpperCharInPassword;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdStrongUChar={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Boolean setting read from PwdStrongNumber.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.RequestNumberInPassword
        {
            get
            {
                string sql = "select PwdStrongNumber from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Admin-only; writes 1 or 0 on change.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).RequestNumberInPassword;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdStrongNumber={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Boolean setting read from PwdStrongSpecial.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.RequestSpeacialCharInPassword
        {
            get
            {
                string sql = "select PwdStrongSpecial from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Admin-only; writes 1 or 0 on change.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).RequestSpeacialCharInPassword;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdStrongSpecial={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Boolean setting read from PwdEqualName.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.AllowNameAsPassword
        {
            get
            {
                string sql = "select PwdEqualName from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Admin-only; writes 1 or 0 on change.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).AllowNameAsPassword;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET PwdEqualName={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        /// <summary>
        /// Boolean setting read from DisablePwdSec.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreSSO.DisablePasswordPolicy
        {
            get
            {
                string sql = "select DisablePwdSec from oSetting #NOLOCKHINT#";

                bool IsTrue;
                object result = this.m_DBConnections.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = this.m_DBConnections.ExecuteScalar(sql);
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                else
                {
                    IsTrue = DWConvertion.ToBoolean(result.ToString());
                }
                return IsTrue;
            }

            // Admin-only, and the write is skipped when the flag is unchanged.
            set
            {
                if (((IDWCoreSSO)this).HasSsoPermission(SsoPermissionType.Admin))
                {
                    bool val = ((IDWCoreSSO)this).DisablePasswordPolicy;

                    if (val != value)
                    {
                        string sql = string.Format("UPDATE oSetting SET DisablePwdSec={0}", value ? "1" : "0");

                        this.m_DBConnections.ExecuteNoneQuery(sql);
                    }
                }
                else
                {
                    throw new DWCorePermissionException("SsoAdministration");
                }
            }
        }

        #endregion IDWCoreSSO Members

        #region helper

        /// <summary>
        /// Looks up an SSOManualUser by name through the SelectWhere stored procedure and
        /// recomputes the password hash to compare it with the stored one. It returns true only for
        /// a single matching row whose stored value equals the recomputed one. Every exception,
        /// including an unknown object type in GenerateSPName, ends in false.
        /// </summary>
        private bool CheckUser(string Username, string Password)
        {
            try
            {
                string sObjType = "SSOManualUser";
                string sqlSP = GenerateSPName(EnumSelectSPCode.SelectWhere, sObjType);

                SPParameter sparams = new SPParameter();
                sparams.Type = StoredProcedureType.SelectWhere;
                // Quotes are doubled so the name stays inside the literal: O'Brien becomes
                // Name='O''Brien'. A null name searches for an empty name.
                sparams.WhereClause = "Name='" + (Username ?? string.Empty).Replace("'", "''") + "'";
                sparams.LazyLoad = true;

                using (DataTable table = this.Connections.CallSPtoDataTable(sObjType, sqlSP, ref sparams))
                {
                    // No match or several matches both fall through to false.
                    if (table.Rows.Count == 1)
                    {
                        string tPassword = string.Empty;
                        DataRow currentRow = table.Rows[0];
                        System.Object o = currentRow["AutoCreated"];
                        // For auto-created users tPassword stays empty, so the comparison uses an
                        // empty password whatever the caller passed.
                        if (!DWConvertion.ToBoolean(o))
                        {
                            tPassword = Password;
                        }
                        if (currentRow["Password"] != null)
                        {
                            string upass = currentRow["Password"].ToString();
                            // The row's culture, if not DBNull, is passed to CodePassword so the
                            // hash is computed the same way as when it was stored.
                            var culture = string.Empty;
                            if (!(currentRow["Culture"] is System.DBNull))
                                culture = currentRow["Culture"].ToString();
                            // The suffix on the stored value selects case-sensitive hashing; the
                            // upper-case form of the same suffix selects case-insensitive hashing.
                            // A value with neither suffix never matches.
                            if (upass.EndsWith("?pW:DwC?"))
                            {
                                //Passwort CaseSensitive
                                string _Password = DWCryptography.CodePassword(Username, tPassword, true, culture);
                                if (upass == _Password)
                                    return true;
                            }
                            else if (upass.EndsWith("?pW:DwC?".ToUpperInvariant()))
                            {
                                //Passwort CaseInsensitive
                                string _Password = DWCryptography.CodePassword(Username, tPassword, false, culture);
                                if (upass == _Password)
                                    return true;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string message = exc.Message;
            }
            return false;
        }

        /// <summary>
        /// Initializes in AdminReadOnly mode with database updates allowed and marks the session
        /// connected without registering any user. It returns true unless Initialize throws.
        /// </summary>
        bool AlnoLix.ServerAPI.Database.IDWCoreAdmin.LoginSso(string RepositoryName, string Culture)
        {
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreAdmin.LoginSso:" + RepositoryName);

            if (!this.Connected)
            {
                if (this.m_UseConnectionString)
                    this.Initialize(this.m_ConnectionString, this.m_ProviderType, EInititializeType.AdminReadOnly, true);
                else
                    this.Initialize(RepositoryName, EInititializeType.AdminReadOnly, true);
            }

            this.m_Culture = Culture;
            this.m_Connected = true;
            return true;
        }

        /// <summary>
        /// Gibt den SsoLink Connectionstring zurück
        /// </summary>
        string AlnoLix.ServerAPI.Database.IDWCoreAdmin.SSOConnectionString()
        {
            // Reads the encrypted link string from sSsoLink and inserts a placeholder row first
            // when there is none. Values of one character or less, such as the placeholder " ",
            // mean no link and give an empty string. Longer values are decrypted with DeCode, and
            // any decryption error becomes DWCoreSSOLinkException.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreAdmin.SSOConnectionString");

            string ConnectionString;
            string sql = "select Connectionstring from sSsoLink #NOLOCKHINT#";

            object result = m_DBConnections.ExecuteScalar(sql);

            if (result == null)
            {
                InitialSSOLinkRecord();
                result = m_DBConnections.ExecuteScalar(sql);
                ConnectionString = result.ToString();
            }
            else
                ConnectionString = result.ToString();

            if (ConnectionString.Length > 1)
            {
                try
                {
                    ConnectionString = DeCode(ConnectionString);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSSOLinkException(ex);
                }
            }
            else
            {
                ConnectionString = string.Empty;
            }

            return ConnectionString;
        }

        /// <summary>
        /// Liefert die Datenbankart des SSO-Links.
        /// </summary>
        DatabaseProviderType AlnoLix.ServerAPI.Database.IDWCoreAdmin.SSODatabaseType()
        {
            // Maps the IDDBType column to a provider type. The stored text is upper-cased before
            // matching, so lower-case stored IDs match too. NULL or unknown values give
            // DatabaseProviderType.None. A missing sSsoLink row is created first.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreAdmin.SSODatabaseType (get)");

            object result = null;
            string sql = "select IDDBType from sSsoLink #NOLOCKHINT#";

            result = m_DBConnections.ExecuteScalar(sql);

            if (result == null)
            {
                InitialSSOLinkRecord();
                result = m_DBConnections.ExecuteScalar(sql);
            }

            if (!(result is System.DBNull))
            {
                switch (result.ToString().ToUpper())
                {
                    case "F1C68944-CC04-4BD3-9050-32030C241ED3":
                        return DatabaseProviderType.SqlServer2000;

                    case "82296779-AB93-4AC7-991C-05B061FA0A2E":
                        return DatabaseProviderType.Oracle9i;

                    case "3FD895CD-3B9E-4BE5-B91A-724EC110C8C3":
                        return DatabaseProviderType.Combined;
                }

                return DatabaseProviderType.None;
            }
            else
            {
                return DatabaseProviderType.None;
            }
        }

        /// <summary>
        /// Setzt den SsoLink
        /// </summary>
        void AlnoLix.ServerAPI.Database.IDWCoreAdmin.SSOConnectionString(string ConnectionString, DatabaseProviderType Type, bool isSsoLinkAdmin)
        {
            // Allowed when the caller passes isSsoLinkAdmin or the user holds the named
            // permission; otherwise DWCorePermissionException is thrown. A null string throws.
            // Strings of one character or less are stored as the " " placeholder that the getter
            // reads back as empty. Longer ones are encrypted with Code.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreAdmin.SSOConnectionString (set)");

            if (isSsoLinkAdmin || HasPermission("9EBB6CDB-2885-4DCE-8B88-2540B0989451"))
            {
                if (ConnectionString == null)
                    throw new DWCoreEmptyArgumentException("ConnectionString");

                string encrypt = ConnectionString;
                if (encrypt.Length > 1)
                {
                    try
                    {
                        encrypt = Code(encrypt);
                    }
                    catch (Exception e)
                    {
                        throw new DWCoreSSOLinkException(e);
                    }
                }
                else
                {
                    encrypt = " ";
                }

                string sql;
                string sIDDBType;

                // Only the three known provider types get an ID; None and every other value store
                // NULL in IDDBType.
                switch (Type)
                {
                    case DatabaseProviderType.SqlServer2000:
                        sIDDBType = "F1C68944-CC04-4BD3-9050-32030C241ED3";

                        break;

                    case DatabaseProviderType.Oracle9i:
                        sIDDBType = "82296779-AB93-4AC7-991C-05B061FA0A2E";

                        break;

                    case DatabaseProviderType.Combined:
                        sIDDBType = "3FD895CD-3B9E-4BE5-B91A-724EC110C8C3";

                        break;

                    case DatabaseProviderType.None:
                        sIDDBType = string.Empty;

                        break;

                    default:
                        sIDDBType = string.Empty;

                        break;
                }

                if (sIDDBType.Length > 0)
                {
                    sql = string.Format("UPDATE sSsoLink SET Connectionstring='{0}', IDDBType='{1}'", encrypt, sIDDBType);
                }
                else
                {
                    sql = string.Format("UPDATE sSsoLink SET Connectionstring='{0}', IDDBType=NULL ", encrypt);
                }

                m_DBConnections.ExecuteNoneQuery(sql);
            }
            else
            {
                throw new DWCorePermissionException("SecurityAdmin");
            }
        }

        /// <summary>
        /// Creates the single sSsoLink row with a new upper-case ID, the " " placeholder and NULL
        /// type, which the getters read as no link configured.
        /// </summary>
        private void InitialSSOLinkRecord()
        {
            string ID_SsoLink = System.Guid.NewGuid().ToString().ToUpper();
            string ConnectionString = " ";

            string sql = string.Format("INSERT INTO sSsoLink (IDSsoLink,Connectionstring,IDDBType) VALUES ('{0}','{1}',NULL)", ID_SsoLink, ConnectionString);

            this.m_DBConnections.ExecuteNoneQuery(sql);
        }

        /// <summary>
        /// The key is the SHA-256 hash of the 16 bytes of SsoID, which gives 32 bytes, and the IV
        /// is those same 16 bytes. Data flows from UTF-8 bytes through the encryptor and
        /// ToBase64Transform into mOut. Closing c flushes the last block and closes the inner
        /// streams, and MemoryStream.ToArray still works after that. Text stored this way can be
        /// decoded only while oSetting.SSOGuid stays the same.
        /// </summary>
        private string Code(string Value)
        {
            //Erzeugt das SecretKey
            Guid g = new Guid(((IDWCoreSSO)this).SsoID);
            byte[] rkb = g.ToByteArray();

            Rijndael rm = Rijndael.Create();
            SHA256 sm = new SHA256Managed();

            rm.Key = sm.ComputeHash(rkb);
            rm.IV = rkb;

            MemoryStream mOut = new MemoryStream();
            CryptoStream b = new CryptoStream(mOut, new ToBase64Transform(), CryptoStreamMode.Write);
            CryptoStream c = new CryptoStream(b, rm.CreateEncryptor(), CryptoStreamMode.Write);
            byte[] bIn = System.Text.Encoding.UTF8.GetBytes(Value);

            c.Write(bIn, 0, bIn.Length);
            c.Close();

            return System.Text.Encoding.UTF8.GetString(mOut.ToArray());
        }

        /// <summary>
        /// Mirror of Code with the same key and IV derivation. Base64 text goes through
        /// FromBase64Transform and then the decryptor into mOut, so DeCode(Code(x)) gives x. SsoID
        /// must parse as a Guid, otherwise the Guid constructor throws.
        /// </summary>
        private string DeCode(string Value)
        {
            //Erzeugt das SecretKey
            Guid g = new Guid(((IDWCoreSSO)this).SsoID);
            byte[] rkb = g.ToByteArray();

            Rijndael rm = Rijndael.Create();
            SHA256 sm = new SHA256Managed();

            rm.Key = sm.ComputeHash(rkb);
            rm.IV = rkb;

            MemoryStream mOut = new MemoryStream();
            CryptoStream b = new CryptoStream(mOut, rm.CreateDecryptor(), CryptoStreamMode.Write);
            CryptoStream c = new CryptoStream(b, new FromBase64Transform(), CryptoStreamMode.Write);
            byte[] bIn = System.Text.Encoding.UTF8.GetBytes(Value);

            c.Write(bIn, 0, bIn.Length);
            c.Close();
            //memory mit der unverschluesselten info
            return System.Text.Encoding.UTF8.GetString(mOut.ToArray());
        }

        /// <summary>
        /// Sets the user name first so the connection registers under it, and reads SsoID so the
        /// oSetting row exists. RegisterInternalSsoUser returns Guid.Empty on failure.
        /// m_OfficialUserID is not set here. Exceptions end in false, with m_Connected left
        /// unchanged.
        /// </summary>
        private bool LoginSsoHelper(string UserName, string[] AuthobjIDs, string Culture)
        {
            SetUserName(UserName);
            this.m_Culture = Culture;

            string ssoID = string.Empty;

            try
            {
                ssoID = ((IDWCoreSSO)this).SsoID;

                this.m_InternalUserID = this.m_DBConnections.RegisterInternalSsoUser(UserName, AuthobjIDs);

                if (this.m_InternalUserID != System.Guid.Empty)
                {
                    this.m_Connected = true;
                    return true;
                }

                this.m_Connected = false;
                return false;
            }
            catch (Exception exc)
            {
                string message = exc.Message;
            }

            return false;
        }

        /// <summary>
        /// Inserts an oSettingO row and then an oSetting row with the same new upper-case ID. The
        /// name is the machine name plus ":" plus the database name, for example "HOST1:Repo". Each
        /// store gets a fresh SSOGuid and a 1440-minute ticket timeout.
        /// </summary>
        private void InitialSSORecord()
        {
            System.Guid guid = System.Guid.NewGuid();
            string ID = guid.ToString().ToUpper();
            string Name = System.Environment.MachineName + ":" + this.m_DBConnections.DBName();

            System.Guid gNew = System.Guid.NewGuid();
            string GUIDValue = gNew.ToString().ToUpper();

            long Timeout = 1440; //in Minuten (24*60=1440)

            string sql = string.Format("INSERT INTO oSettingO (IDSetting) VALUES ('{0}')", ID);
            this.m_DBConnections.ExecuteNoneQuery(sql);

            sql = string.Format("INSERT INTO oSetting (IDSetting,Name,SSOGuid,TicketTimeout) VALUES ('{0}','{1}','{2}',{3})",
                    ID, Name, GUIDValue, Timeout);
            this.m_DBConnections.ExecuteNoneQuery(sql);
        }

        /// <summary>
        /// When sSsoLink names a provider type, a temporary DatabaseConnections is opened with the
        /// decoded link string and SSOGuid is read there. Without a link it is read from this
        /// repository. The finally block closes only the temporary connection, never
        /// m_DBConnections.
        /// </summary>
        private string GetSsoLinkSsoID()
        {
            DatabaseConnections connection = this.m_DBConnections;
            DatabaseProviderType databaseType = ((IDWCoreAdmin)this).SSODatabaseType();
            if (databaseType != DatabaseProviderType.None)
            {
                string ConnectionString = ((IDWCoreAdmin)this).SSOConnectionString();
                DatabaseConnections connections = new DatabaseConnections(connection.UserName);
                connections.Init(ConnectionString, databaseType, string.Empty, false);
                connection = connections;
            }

            string sql = "select SSOGuid from oSetting #NOLOCKHINT#";
            string ssoId = string.Empty;
            try
            {
                object result = connection.ExecuteScalar(sql);

                if (result == null)
                {
                    InitialSSORecord();
                    result = connection.ExecuteScalar(sql);
                    ssoId = result.ToString();
                }
                else
                {
                    ssoId = result.ToString();
                }
            }
            finally
            {
                if (connection != this.m_DBConnections)
                {
                    connection.Close();
                }
            }
            return ssoId;
        }

        /// <summary>
        /// The name is the SPCode prefix, then the string stored in ObjectList for the type, then a
        /// version suffix. A DiffDBVersion of 0 uses the current DbVersion; any other value uses
        /// OffsetDbVersion of that difference. Types missing from ObjectList throw
        /// DWCoreNotSupportedArgumentException.
        /// </summary>
        internal string GenerateSPName(EnumSelectSPCode ecode, string ObjectType)
        {
            if (!ObjectList.ContainsKey(ObjectType))
                throw new DWCoreNotSupportedArgumentException("ObjectType", ObjectType);

            if (m_DBConnections.DiffDBVersion == 0)
                return Definition.SPCode(ecode) + (string)ObjectList[ObjectType] + AlnoLix.Global.DWCoreDefinition.DatabaseVersion.DbVersion;

            return Definition.SPCode(ecode) + (string)ObjectList[ObjectType] + AlnoLix.Global.DWCoreDefinition.DatabaseVersion.OffsetDbVersion(m_DBConnections.DiffDBVersion);
        }

        /// <summary>
        /// Unlike the select overload, this one does not check ObjectList membership. A missing key
        /// yields null from the SortedList, which adds nothing to the concatenated name.
        /// </summary>
        internal string GenerateSPName(EnumActionSPCode ecode, string ObjectType)
        {
            if (m_DBConnections.DiffDBVersion == 0)
                return Definition.SPCode(ecode) + (string)ObjectList[ObjectType] + AlnoLix.Global.DWCoreDefinition.DatabaseVersion.DbVersion;

            return Definition.SPCode(ecode) + (string)ObjectList[ObjectType] + AlnoLix.Global.DWCoreDefinition.DatabaseVersion.OffsetDbVersion(m_DBConnections.DiffDBVersion);
        }

        #endregion helper

        #region IDWCoreTransaction Members

        /// <summary>
        /// Beginnt ein "globale" Transaktion
        /// </summary>
        public void BeginTransaction()
        {
            // Starts a transaction on the whole connection once CheckState has confirmed or
            // restored the connection.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreTransaction.BeginTransaction");

            if (this.CheckState())
                Connections.BeginTransaction();
        }

        /// <summary>
        /// Beginnt ein Transaktion fuer die angegebenen Objekte
        /// </summary>
        public void BeginTransaction(string[] ObjectNames)
        {
            // Joins the names for the log only. A null entry after the first leaves an empty slot:
            // {"A", null, "B"} gives "A,,B". A leading null adds nothing: {null, "B"} gives "B".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (ObjectNames != null)
            {
                for (int i = 0; i < ObjectNames.Length; i++)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    if (ObjectNames[i] != null)
                        sb.Append(ObjectNames[i]);
                }
            }

            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreTransaction.BeginTransaction: ", sb.ToString());

            if (this.CheckState())
                Connections.BeginTransaction(ObjectNames);
        }

        /// <summary>
        /// Schliesst eine Transaktion ab, die davor begannen wurde
        /// </summary>
        public void CommitTransaction()
        {
            // Commits through the connection layer once CheckState passes.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreTransaction.CommitTransaction");

            if (this.CheckState())
                Connections.CommitTransaction();
        }

        /// <summary>
        /// Rollt die lokal gestartete Transaktion zurück
        /// </summary>
        public void RollbackTransaction()
        {
            // Rolls back through the connection layer once CheckState passes.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreTransaction.RollbackTransaction");

            if (this.CheckState())
                Connections.RollbackTransaction();
        }

        /// <summary>
        /// Prüft ob eine Transaktion läuft
        /// </summary>
        /// <returns></returns>
        public bool InTransaction()
        {
            // CheckState throws instead of returning false, so without a connection this raises a
            // DWCoreException.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreTransaction.InTransaction");

            if (this.CheckState())
                return Connections.InTransaction();

            return false;
        }

        /// <summary>
        /// Liefert true, wenn eine innere Transaktion zurückgerollt wurde
        /// </summary>
        /// <returns></returns>
        public bool InnerTransactionRollbacked()
        {
            // Passes through to the connection layer after CheckState.
            LOG.WriteDebug(LogDWCore.Debug, "IDWCoreTransaction.InnerTransactionRollbacked");

            if (this.CheckState())
                return Connections.InnerTransactionRollbacked();

            return false;
        }

        internal bool InTransactionAndNotInPreClaimObjectList(string ObjectName)
        {
            // Used by derived classes; it passes through to the connection layer after CheckState.
            if (this.CheckState())
                return Connections.InTransactionAndNotInPreClaimObjectList(ObjectName);

            return false;
        }

        #endregion IDWCoreTransaction Members

        /// <summary>
        /// Schliesst eine vorhandene Datenbankverbindung
        /// </summary>
        public void Close()
        {
            // Every cache entry pointing at this connection is removed first, so no later
            // SetSharedConnection can adopt a closed connection. The loop is needed because each
            // read of CurrentConnectionID adds another entry for the same connection. SetUserName
            // runs before m_DBConnections is cleared, so the reset reaches the connection too.
            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.Close");

            //remove my self from the list where to a shared connection can be found
            lock (m_tempConnectionCache)
            {
                while (m_tempConnectionCache.ContainsValue(m_DBConnections))
                {
                    m_tempConnectionCache.RemoveAt(m_tempConnectionCache.IndexOfValue(m_DBConnections));
                }
            }

            if (this.m_DBConnections != null)
            {
                this.m_DBConnections.Close();
            }

            SetUserName(string.Empty);
            this.m_DBConnections = null;
            this.m_Connected = false;
            this.m_Objects = null;
        }

        /// <summary>
        /// Liefert alle im System registrierten Repositories
        /// </summary>
        public string[] ListOfRepositoryNames()
        {
            // Names come from the configured repository registrations; in connection-string mode
            // there are none, so an empty array is returned.
            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.ListOfRepositoryNames");

            if (!this.m_UseConnectionString)
                return AlnoLix.Tools.Configuration.DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations.Select(cos => cos.Name).ToArray();

            return new string[0];
        }

        /// <summary>
        /// Liefert die Datenbank Version des Repositories
        /// </summary>
        public string DatabaseBuildVersion()
        {
            // Returns "?" when sObjStore has no "Build Version" row; a NULL Version gives an empty
            // string.
            string result = "?";

            string sql = "select Version from sObjStore #NOLOCKHINT# where (Name='Build Version')";

            System.Object n = m_DBConnections.ExecuteScalar(sql);

            if (n != null)
                result = n.ToString();

            return result;
        }

        /// <summary>
        /// Meldet einen Benutzer mit Ticket am System an
        /// </summary>
        public bool Login(string RepositoryName, string Ticket, string Culture)
        {
            // A null registration makes LoginHelper initialize by repository name.
            return this.LoginHelper(null, RepositoryName, Ticket, Culture);
        }

        /// <summary>
        /// Meldet einen Benutzer mit Ticket am System an
        /// </summary>
        public bool Login(IRepositoryRegistration CommonObjectStore, string Ticket, string Culture)
        {
            // A null registration is rejected here, because the helper would otherwise need its
            // name.
            if (CommonObjectStore == null)
            {
                throw new DWCoreEmptyArgumentException("CommonObjectStore");
            }

            return this.LoginHelper(CommonObjectStore, CommonObjectStore.Name, Ticket, Culture);
        }

        /// <summary>
        /// Logs in with a signed ticket. It initializes in DataReadWrite mode without database
        /// updates and stops on an expired ticket. A ticket from another SSO store is re-signed.
        /// The user is registered with all ticket identifiers, and on success the official user,
        /// application contexts and an audit entry are recorded. Unlike LoginSso, every
        /// initialization error is wrapped, including unsupported-version errors.
        /// </summary>
        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string RepositoryName, string Ticket, string Culture)
        {
            if (Ticket == null || Ticket.Length <= 0)
                throw new DWCoreEmptyArgumentException("Ticket");

            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.Login with ticket:" + RepositoryName + " length:" + Ticket.Length);

            if (!this.Connected)
            {
                try
                {
                    if (this.m_UseConnectionString)
                        this.Initialize(this.m_ConnectionString, this.m_ProviderType, EInititializeType.DataReadWrite, false);
                    else
                    {
                        if (CommonObjectStore != null)
                        {
                            this.Initialize(CommonObjectStore, EInititializeType.DataReadWrite, false);
                        }
                        else
                        {
                            this.Initialize(RepositoryName, EInititializeType.DataReadWrite, false);
                        }
                    }
                }
                catch (Exception exc)
                {
                    string repname = RepositoryName;

                    if (this.m_UseConnectionString)
                    {
                        repname = Regex.Replace(this.m_ConnectionString, "Password=[^;]{0,};{0,1}", string.Empty, RegexOptions.IgnoreCase);
                    }

                    throw new DWCoreMissingRepositoryException(repname, exc);
                }
            }

            // Cleared directly instead of through SetUserName, so the connection keeps its
            // previous user name until SetUserName runs on success.
            m_UserName = string.Empty;

            // A null culture keeps the previous session culture, but the null value is still
            // passed to RegisterInternalUser and RegisterOfficialUser below.
            if (Culture != null)
            {
                this.m_Culture = Culture;
            }
            string ssoID = string.Empty;

            try
            {
                this.m_Ticket = Ticket;

                #region Decryption

                AuthenticationTicket deTicket = TicketFormatter.Deserialize(Ticket);
                LOG.WriteInfo(LogDWCore.Warning, "Login user <" + deTicket.Name + "> into repository <" + RepositoryName + "> with ticket");

                #endregion Decryption

                #region check expired

                // Expiry is checked against the database clock, not the local one; the ticket
                // counts as expired once database time equals or passes ExpirationDateTime.
                if (System.DateTime.Compare(this.GetCurrentDBTime(), deTicket.ExpirationDateTime) >= 0)
                {
                    LOG.WriteInfo(LogDWCore.Warning, "Login user ticket expires: <" + deTicket.ExpirationDateTime.ToLongTimeString() + "> Current time in DB: " + this.GetCurrentDBTime().ToLongTimeString() + ">");

                    m_Connected = false;

                    throw new TicketExpiredException();
                }

                #endregion "check expired"

                #region ticket for other sso link?

                // The SSO IDs are compared upper-cased. GetSsoLinkSsoID may open a second
                // connection to the linked store for this check.
                if (!UseLocalSSO && (deTicket.SsoID.ToUpper() != GetSsoLinkSsoID().ToUpper()))
                {
                    LOG.WriteInfo(LogDWCore.Warning, "Login user <" + deTicket.Name + "> recreate ticket");

                    string newSignedTicket = string.Empty;
                    if (this.m_UseConnectionString)
                    {
                        // SSOAuthentication built from the same source as this session issues a
                        // new signed ticket for the decoded one and is disposed right after.
                        using (SSOAuthentication tctr = new SSOAuthentication(this.m_ConnectionString, this.m_ProviderType))
                        {
                            newSignedTicket = tctr.Login(deTicket);
                        }
                    }
                    else
                    {
                        // give new Ticket to an other CoS
                        if (CommonObjectStore != null)
                        {
                            using (SSOAuthentication tctr = new SSOAuthentication(CommonObjectStore))
                            {
                                newSignedTicket = tctr.Login(deTicket);
                            }
                        }
                        else
                        {
                            using (SSOAuthentication atr = new SSOAuthentication(RepositoryName))
                            {
                                newSignedTicket = atr.Login(deTicket);
                            }
                        }
                    }
                    // The stored ticket and the decoded ticket are both replaced, so all later
                    // steps use the re-signed data.
                    this.m_Ticket = newSignedTicket;
                    deTicket = TicketFormatter.Deserialize(newSignedTicket);
                }

                #endregion "ticket for other sso link?"

                #region register user in this repository

                // Builds the identifier list with the primary ID exactly once. For example, with
                // authorization objects {G1, G2} and primary U, IDs becomes {G1, G2, U}. If the
                // primary is G2, IDs stays {G1, G2}.
                string primaryID = deTicket.Identifier;
                bool primaryIsInList = false;
                for (int i = 0; i < deTicket.AuthorizationObjects.Count; i++)
                {
                    if (deTicket.AuthorizationObjects[i].Identifier == primaryID)
                    {
                        primaryIsInList = true;
                        break;
                    }
                }
                string[] IDs = null;
                if (primaryIsInList)
                {
                    IDs = new string[deTicket.AuthorizationObjects.Count];
                }
                else
                {
                    IDs = new string[deTicket.AuthorizationObjects.Count + 1];
                }
                for (int i = 0; i < deTicket.AuthorizationObjects.Count; i++)
                {
                    IDs[i] = deTicket.AuthorizationObjects[i].Identifier;
                }
                if (!primaryIsInList)
                {
                    IDs[IDs.Length - 1] = primaryID;
                }

                // A Guid.Empty result means the user could not be registered in this repository
                // and the login returns false.
                this.m_InternalUserID = this.m_DBConnections.RegisterInternalUser(primaryID, IDs, Culture, deTicket.SsoProviderType);

                #endregion "register user in this repository"

                if (this.m_InternalUserID != System.Guid.Empty)
                {
                    this.m_Connected = true;
                    // The name is set only after successful registration, so it also reaches the
                    // connection before the official user is registered with it.
                    SetUserName(deTicket.Name);

                    this.m_OfficialUserID = this.m_DBConnections.RegisterOfficialUser(
                            primaryID,
                            m_UserName,
                            deTicket.SsoProviderUserType,
                            deTicket.SsoProviderUserTypeName,
                            deTicket.SsoProviderType,
                            Culture);

                    this.m_DBConnections.RegisterApplicationInternalUser(deTicket.ApplicationContexts);

                    LOG.WriteInfo(LogDWCore.Warning, "Login user <" + deTicket.Name + "> into repository <" + RepositoryName + "> with ticket succeeded");

                    // The "as" cast passes null when the runtime type does not implement
                    // IDWCoreAdministration.
                    AuditHelper.AddAuditEntry(this as IDWCoreAdministration, AuditType.Login, "User has been logged in to this repository.");

                    // The returned value is ignored; GetCommandTimeout catches its own errors, so
                    // this call cannot fail the login.
                    this.GetCommandTimeout();

                    return true;
                }
                else
                {
                    this.m_Connected = false;
                    return false;
                }
            }
            catch (Exception exc)
            {
                // Every failure after initialization, including TicketExpiredException, reaches
                // the caller.
                string message = exc.Message;
                throw exc;
            }
        }

        /// <summary>
        /// Private switch read by LoginHelper; when true, tickets are accepted without matching the
        /// linked store's SSO ID.
        /// </summary>
        private bool UseLocalSSO
        {
            get { return m_resetSsoDataLink; }
            set { m_resetSsoDataLink = value; }
        }

        /// <summary>
        /// Liefert eine DataTable mit den verfügbaren Permissionen
        /// </summary>
        public System.Data.DataTable GetPermissions(string PermissionTypeID)
        {
            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.GetPermissions");

            // Only null is rejected here; an empty ID is passed on to the connection layer.
            if (PermissionTypeID == null)
            {
                throw new DWCoreEmptyArgumentException("PermissionTypeID");
            }

            if (CheckState())
            {
                return Connections.CallPermissionstoDataTable(PermissionTypeID);
            }

            return null;
        }

        /// <summary>
        /// Writes an administration action to the protocol of the connected repositories.
        /// </summary>
        public void ProtocolAdministrationAction(string UserName, string Action, string Module, string Status)
        {
            // Requires CheckState to pass; the entry is written through the connection layer.
            if (CheckState())
            {
                Connections.ProtocolAdministrationAction(UserName, Action, Module, Status);
            }
        }

        /// <summary>
        /// Prüft ob der User die Permission ausführen darf
        /// </summary>
        public bool HasPermission(string PermissionID)
        {
            // Null or empty IDs throw; otherwise the check goes to the connection after
            // CheckState.
            if (PermissionID == null || PermissionID.Length <= 0)
                throw new DWCoreEmptyArgumentException("PermissionID");

            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.HasPermission:" + PermissionID);

            if (CheckState())
            {
                return Connections.CallHasPermission(PermissionID);
            }

            return false;
        }

        /// <summary>
        /// Liest die Objekttypenliste neu ein
        /// </summary>
        public void RefreshObjectList()
        {
            // Reloads with the initialization type of the last Initialize call.
            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.RefreshObjectList:");

            if (this.CheckState())
                m_Objects = m_DBConnections.RefreshObjectList(m_initType);
        }

        /// <summary>
        /// Liest die Objekttypenliste ein, falls noch nicht vorhanden
        /// </summary>
        public void CheckAndRefreshObjectList()
        {
            LOG.WriteDebug(LogDWCore.Debug, "DWCoreObject.CheckAndRefreshObjectList:");

            // Returns early when the list already has entries; otherwise it delegates to
            // RefreshObjectList, which goes through CheckState.
            if (m_Objects != null && m_Objects.Count > 0)
                return;

            RefreshObjectList();
        }

        /// <summary>
        /// Gibt die Datenbankzeit des CoS
        /// </summary>
        /// <returns></returns>
        public System.DateTime GetCurrentDBTime()
        {
            // Without a connection the local clock is returned, so callers can get a time that
            // does not come from the database.
            if (this.m_DBConnections != null)
                return this.m_DBConnections.GetCurrentDBTime();

            return System.DateTime.Now;
        }

        /// <summary>
        /// Gibt die DateConvert SQL-Funktion der CoS Datenbank
        /// </summary>
        /// <returns></returns>
        public string GetDBDateConverter()
        {
            // Empty string when there is no connection.
            if (this.m_DBConnections != null)
                return this.m_DBConnections.GetDBDateConverter();

            return string.Empty;
        }

        /// <summary>
        /// Gibt das Datenbank Datumsformat
        /// </summary>
        /// <returns></returns>
        public string GetDBDateFormat()
        {
            // Empty string when there is no connection.
            if (this.m_DBConnections != null)
                return this.m_DBConnections.GetDBDateFormat();

            return string.Empty;
        }

        /// <summary>
        /// Liefert den Commandtimeout der Datenbank
        /// </summary>
        /// <returns></returns>
        public int GetCommandTimeout()
        {
            // Any failure, including a missing connection, gives 0.
            int result = 0;

            try
            {
                result = Connections.GetCommandTimeout();
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Gibt die ClassStoreID der aktullen Verbindung
        /// </summary>
        /// <returns></returns>
        public System.Guid CosID()
        {
            // Returns SsoID as a Guid while connected. Guid.Empty is returned when not connected
            // or when SsoID does not parse, for example the empty string from a NULL SSOGuid.
            if (m_Connected)
            {
                try
                {
                    Guid id = new Guid(((IDWCoreSSO)this).SsoID);

                    return id;
                }
                catch
                {
                }
            }

            return System.Guid.Empty;
        }

        /// <summary>
        /// Gibt die ID des aktuell am System angemeldeten Benutzer
        /// </summary>
        public System.Guid UserID()
        {
            // Throws instead of returning Guid.Empty when no user is logged in.
            if (m_Connected)
                return this.m_OfficialUserID;

            throw new DWCoreException(Strings_Exceptions.Exp_Library_UserIDNotSet);
        }

        /// <summary>
        /// Gibt den Namen des aktuell am System angemeldeten Benutzer
        /// </summary>
        public string Username()
        {
            // Throws while no session is connected.
            if (m_Connected)
                return m_UserName;

            throw new DWCoreException(Strings_Exceptions.Exp_Library_UserIDNotSet);
        }

        /// <summary>
        /// Setzt den Benutzernamensatz
        /// </summary>
        /// <param name="name"></param>
        private void SetUserName(string name)
        {
            // Keeps this object and the connection layer in step, and is safe to call before a
            // connection exists.
            m_UserName = name;

            if (m_DBConnections != null)
                m_DBConnections.UserName = m_UserName;
        }

        /// <summary>
        /// Each read adds a new cache entry with a new ID for the same connection. Entries stay
        /// until SetSharedConnection consumes them or Close removes them.
        /// </summary>
        public int CurrentConnectionID
        {
            get
            {
                return CacheConnectionTemporarily(ref m_DBConnections);
            }
        }

        /// <summary>
        /// The ID is taken and incremented inside the lock, so the add cannot collide with another
        /// instance's entry.
        /// </summary>
        private int CacheConnectionTemporarily(ref DatabaseConnections connections)
        {
            int connectionID = -1;

            lock (m_tempConnectionCache)
            {
                connectionID = m_tempNextConnectionID++;

                m_tempConnectionCache.Add(connectionID, connections);
            }

            return connectionID;
        }

        /// <summary>
        /// Adopts a connection cached by another instance. The entry is removed, so each ID works
        /// once, and the user IDs, name and culture come from the connection. The caller's ticket
        /// becomes m_Ticket. An unknown ID returns false and changes nothing. Afterwards both
        /// instances share one DatabaseConnections, and Close on either closes it.
        /// </summary>
        public bool SetSharedConnection(int connectionID, string ticket)
        {
            LOG.WriteDebug(LogDWCore.Debug, "DWCoreDataObject.SetSharedConnection");

            lock (m_tempConnectionCache)
            {
                if (m_tempConnectionCache.ContainsKey(connectionID))
                {
                    m_DBConnections = ((DatabaseConnections)m_tempConnectionCache[connectionID]);
                    m_tempConnectionCache.Remove(connectionID);

                    m_Ticket = ticket;

                    this.m_InternalUserID = m_DBConnections.InternalUserID;
                    this.m_OfficialUserID = m_DBConnections.OfficialUserID;
                    m_UserName = m_DBConnections.UserName;

                    this.m_Culture = m_DBConnections.Culture;

                    this.m_Connected = true;
                    // An empty list is set first because RefreshObjectList goes through
                    // CheckState, which throws while ObjectList is null.
                    this.m_Objects = new System.Collections.SortedList();

                    // Reloads with this instance's m_initType, not the type of the instance that
                    // cached the connection.
                    RefreshObjectList();
                    // Adds the new repository's encrypted columns to the existing maps; keys
                    // already present are kept.
                    InitCodedPropertyList();

                    return true;
                }
            }

            return false;
        }

        #region Properties

        /// <summary>
        /// Gibt an ob eine Verbindung zur Datenbank besteht
        /// </summary>
        public bool Connected
        {
            // Reflects only the flag set by logins, SetSharedConnection and Close, not whether the
            // database link is still open.
            get { return m_Connected; }
        }

        public string Culture()
        {
            // Filled once from the thread's UI culture and then kept, so later changes to the
            // thread culture have no effect.
            if (m_Culture == string.Empty)
                this.m_Culture = Thread.CurrentThread.CurrentUICulture.Name;
            return this.m_Culture;
        }

        /// <summary>
        /// Setzt die Kultur der Sitzung und gibt sie an die Datenbankverbindung weiter.
        /// </summary>
        /// <param name="cultureString"></param>
        public void Culture(string cultureString)
        {
            // Forwards to the connection only when the value changes and a connection exists.
            if (this.m_Culture != cultureString)
            {
                this.m_Culture = cultureString;
                if (this.m_DBConnections != null)
                {
                    this.m_DBConnections.Culture = cultureString;
                }
            }
        }

        public string CurrentUICulture()
        {
            // Always reads the calling thread's UI culture, independent of the session culture.
            return Thread.CurrentThread.CurrentUICulture.Name;
        }

        public string ConnectionString
        {
            get
            {
                // Null while not connected.
                if (this.Connected)
                    return m_DBConnections.ConnectionString;

                return null;
            }
        }

        public DatabaseProviderType DatabaseType
        {
            get
            {
                // None while not connected.
                if (this.Connected)
                    return this.m_DBConnections.DatabaseType;

                return DatabaseProviderType.None;
            }
        }

        /// <summary>
        /// Gibt an, ob die Datenbankverbindung eindeutige Namen erzeugt
        /// (nur bei bestehender Verbindung)
        /// </summary>
        public bool CreateUniqueNames
        {
            get
            {
                // Reading gives false while not connected; writing is ignored then.
                return (this.Connected == false) ? false : this.m_DBConnections.CreateUniqueNames;
            }
            set
            {
                if (this.Connected)
                    this.m_DBConnections.CreateUniqueNames = value;
            }
        }

        /// <summary>
        /// Setzt den Commandtimeout auf der Datenbank
        /// </summary>
        /// <param name="sec">Sekunden</param>
        public void SetCommandTimeout(int sec)
        {
            // Needs the named permission, which HasPermission checks after CheckState; without it
            // a DWCorePermissionException is thrown.
            if (HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E"))
            {
                Connections.SetCommandTimeout(sec);
            }
            else
            {
                throw new DWCorePermissionException("Administer COS");
            }
        }

        internal DatabaseConnections Connections
        {
            // Raw connection without any state check; callers needing a live link go through
            // CheckState first.
            get { return m_DBConnections; }
        }

        protected SortedList ObjectList
        {
            // Same object as m_Objects; CheckState relies on it being non-null.
            get { return m_Objects; }
        }

        internal ConnectionInformation ConnectionInformation
        {
            get
            {
                // Null when there is no connection.
                if (m_DBConnections != null)
                    return m_DBConnections.ConnectionInformation;

                return null;
            }
        }

        #endregion Properties

        /// <summary>
        /// The key is normalized as InitCodedPropertyList builds it: ("Person", "pin") becomes
        /// "person:PIN".
        /// </summary>
        protected bool IsCodedProperty(string objectType, string columnName)
        {
            string m_sKey = objectType.ToLowerInvariant() + ":" + columnName.ToUpperInvariant();

            return (m_slCodeds.ContainsKey(m_sKey));
        }

        /// <summary>
        /// Returns 0 for columns that are not encrypted, otherwise the stored type.
        /// </summary>
        protected int GetPropertyCodedType(string objectType, string columnName)
        {
            int encodingType = 0;
            string m_sKey = objectType.ToLowerInvariant() + ":" + columnName.ToUpperInvariant();

            if (m_slCodeds.ContainsKey(m_sKey))
            {
                encodingType = (int)m_slCodeds[m_sKey];
            }

            return encodingType;
        }

        /// <summary>
        /// Fills both maps with every column marked IsCrypted. If the query that reads CryptType
        /// throws DWCoreDatabaseException, a query without that column runs instead and every
        /// encrypted column gets type 1. Entries are never removed outside the fallback, and
        /// duplicate keys are skipped.
        /// </summary>
        private void InitCodedPropertyList()
        {
            string strQ = string.Empty;

            try
            {
                strQ = "select sObjType.Name, sObjProp.Name, sObjProp.CryptType from sObjType #NOLOCKHINT#, sObjProp #NOLOCKHINT# where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsCrypted='1')";       //info temporarily do not escape the literal string

                using (DataTable table = this.m_DBConnections.Execute(strQ))
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        string objectType = table.Rows[i][0].ToString().ToLowerInvariant();
                        string colName = table.Rows[i][1].ToString().ToUpperInvariant();
                        string m_sKey = objectType + ":" + colName;

                        if (!m_slCodeds.ContainsKey(m_sKey))
                        {
                            // A NULL CryptType makes Convert.ToInt16 throw, and that error is not
                            // caught here.
                            int cryptType = Convert.ToInt16(table.Rows[i][2]);
                            m_slCodeds.Add(m_sKey, cryptType);
                        }

                        if (!m_slCodedObjects.ContainsKey(objectType))
                        {
                            m_slCodedObjects.Add(objectType, null);
                        }
                    }
                }
            }
            catch (DWCoreDatabaseException)
            {
                strQ = "select sObjType.Name, sObjProp.Name from sObjType #NOLOCKHINT#, sObjProp #NOLOCKHINT# where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsCrypted='1')";       //info temporarily do not escape the literal string

                // Clears any entries the first attempt added before it failed, so both maps are
                // rebuilt only from the fallback query.
                this.m_slCodeds.Clear();
                this.m_slCodedObjects.Clear();

                using (DataTable table2 = this.m_DBConnections.Execute(strQ))
                {
                    for (int i = 0; i < table2.Rows.Count; i++)
                    {
                        string objectType = table2.Rows[i][0].ToString().ToLowerInvariant();
                        string colName = table2.Rows[i][1].ToString().ToUpperInvariant();
                        string m_sKey = objectType + ":" + colName;

                        if (!m_slCodeds.ContainsKey(m_sKey))
                        {
                            int cryptType = 1;
                            m_slCodeds.Add(m_sKey, cryptType);
                        }

                        if (!m_slCodedObjects.ContainsKey(objectType))
                        {
                            m_slCodedObjects.Add(objectType, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The name is lower-cased to match the keys stored by InitCodedPropertyList.
        /// </summary>
        protected bool IsCodedObject(string objectType)
        {
            return m_slCodedObjects.ContainsKey(objectType.ToLowerInvariant());
        }

        /// <summary>
        /// Checks in order: a connection object exists, the link is open or can be reopened, and an
        /// object list exists. It returns true or throws a DWCoreException; it never returns false.
        /// </summary>
        protected internal bool CheckState()
        {
            //Prüft auf die vorhandenseins einer Verbundung
            if (this.Connections == null)
            {
                throw new DWCoreException(Strings_Exceptions.Exp_Library_NoConnection);
            }
            if (!this.Connections.IsConnected())
            {
                if (!this.Connections.ReConnect())
                {
                    throw new DWCoreException(Strings_Exceptions.Exp_Library_CannotReconnect);
                }
            }

            if (ObjectList == null)
            {
                throw new DWCoreException(Strings_Exceptions.Exp_Library_NoObjectList);
            }

            return true;
        }

        /// <summary>
        /// Starts from the Connected flag instead of the connection object, and also requires
        /// ObjectType to be a key of ObjectList. Not being connected throws the no-connection
        /// exception.
        /// </summary>
        protected internal bool CheckState(string ObjectType)
        {
            if (Connected)
            {
                if (!this.Connections.IsConnected())
                {
                    if (!this.Connections.ReConnect())
                    {
                        throw new DWCoreException(Strings_Exceptions.Exp_Library_CannotReconnect);
                    }
                }

                if (ObjectList == null)
                {
                    throw new DWCoreException(Strings_Exceptions.Exp_Library_NoObjectList);
                }

                if (ObjectList.ContainsKey(ObjectType) == false)
                {
                    throw new DWCoreException(Strings_Exceptions.Exp_Library_InvalidObjectType, ObjectType);
                }

                return true;
            }

            throw new DWCoreException(Strings_Exceptions.Exp_Library_NoConnection);
        }
    }
}
