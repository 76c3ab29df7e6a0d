/*
 * Root is the session object of a repository client. It signs a user in through SSO
 * authentication, turns the resulting ticket into a logged-in main data object, and then offers
 * lazily built collections, permission checks, transactions and administration calls that run over
 * that data object. The name, registration, connection-string and custom-provider login paths all
 * end in LoginTicketHelper. LoginTicketHelper first drops the previous session through
 * CloseConnections and sets the connected state only after the data object accepted the ticket. A
 * second, SSO-side data object is created on first use of SsoData. Logout and every new ticket
 * login close both objects and empty the cached collections, and RootFactory rebuilds a Root from
 * encrypted connection settings plus the ticket.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Meta.Event;
    using AlnoLix.LogAPI;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerLibrary;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.Internal;
    using Oracle.DataAccess.Client;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    public sealed class Root : IGeneralAdministration, IRootBase
    {
        /// <summary>
        /// Set to true only by AllowDatabaseUpdate and passed into every SSOAuthentication built
        /// for a login or account disable; no member of this class turns it back off.
        /// </summary>
        private bool m_AllowDatabaseUpdate;
        private bool m_AllowSetterToRefreshMember;
        /// <summary>
        /// Used to reach the database only when m_UseConnString is true, together with
        /// m_ProviderType; both are also packed into the encrypted IRootBase.ConnectionInfo.
        /// </summary>
        private string m_ConnString = string.Empty;
        private bool m_Connected;
        /// <summary>
        /// Repository or registration name of the current login, exposed as Name; a
        /// connection-string login and Logout set it to an empty string.
        /// </summary>
        private string m_CosName = string.Empty;
        private bool m_CreateUniqueNames;
        private string m_Culture = string.Empty;
        private ClassFactoryManager m_FactoryManager;
        /// <summary>
        /// Only stored and returned by IndexerThrowsException in this class; no code here reads it
        /// for its own lookups.
        /// </summary>
        private bool m_IndexerThrowsException = true;
        /// <summary>
        /// Main data object of the session. It is null before login, after Logout and after a
        /// failed ticket login, and most forwarding members test it or Connected before use.
        /// </summary>
        private IDWCoreDataObject m_Data;
        /// <summary>
        /// Either the same reference as m_Data or a separate connection to the SSO database; filled
        /// lazily by the SsoData getter and emptied by CloseConnections.
        /// </summary>
        private IDWCoreDataObject m_SsoData;
        private DatabaseProviders m_DatabaseProviders;
        private AlnoLix.Tools.Configuration.DatabaseProviderType m_ProviderType;
        /// <summary>
        /// When true, SsoData shares m_Data, LoginTicketHelper switches UseLocalSso on the data
        /// object around the login and requires the AdministerSSOLink permission, and the flag is
        /// handed to every SSOAuthentication.
        /// </summary>
        private bool m_resetSsoDataLink;
        private RegisterredApplications m_RegisterredApplications;
        private RepositoryRoles m_RepositoryRoles;
        private SsoManagement m_SsoMngt;
        private Projects m_Projects;
        private TypeInfo m_TypeInfo;
        private XMLTypes m_XMLTypes;
        private Settings m_Settings;
        private AuthorizationObjects m_AuthObjs;
        private SettingValues m_SettingValues;
        private Permissions m_Permissions;
        /// <summary>
        /// Ticket of the live session, cleared at the start of each ticket login and by Logout. The
        /// separate SSO data object logs in with it, and Ticket and IRootBase.Ticket expose it so
        /// another Root can join the same session.
        /// </summary>
        private string m_Ticket = string.Empty;
        /// <summary>
        /// Chosen by the constructor and never changed afterwards; when true it overrides the
        /// repository name or registration passed to any login when deciding where to connect.
        /// </summary>
        private bool m_UseConnString;
        /// <summary>
        /// Read from the data object after a successful ticket or shared-connection login; User()
        /// and AuthorizationObjectsOfUser use it to find the signed-in user.
        /// </summary>
        private Guid m_UserID;
        /// <summary>
        /// Taken from the SSO authentication's GetTreeRootUserId by the password, custom-provider
        /// and LoginAs paths only; LoginTicket alone leaves whatever value was there.
        /// </summary>
        private Guid m_UserObjectID;

        private ContentProviders _contentProviders;
        private AuthorizationSettingValues m_AuthorizationSettingValues;
        /// <summary>
        /// Created on first read of Cache and disposed by ClearInternal, so every new session gets
        /// a fresh cache.
        /// </summary>
        private CacheManager _cache;

        #region Constructor
        /// <summary>
        /// Logins on an instance from this constructor locate the database through the repository
        /// name or registration given to each login call.
        /// </summary>
        public Root()
        {
            this.m_UseConnString = false;
            // The factory manager is built once per instance and survives Logout, because
            // ClearInternal only drops the collections it produced.
            this.m_FactoryManager = new ClassFactoryManager(this);
        }

        /// <summary>
        /// Fixes the database for every later login of this instance: LoginHelper,
        /// DisableAcountHelper, LoginAs and LoginTicketHelper all test m_UseConnString before any
        /// repository name or registration.
        /// </summary>
        public Root(string ConnectionString, DatabaseProviderType ProviderType)
        {
            this.m_ConnString = ConnectionString;
            this.m_ProviderType = ProviderType;
            this.m_UseConnString = true;
            this.m_FactoryManager = new ClassFactoryManager(this);
        }
        #endregion

        #region Repository
        public static string[] ActualConfigurations
        {
            get
            {
                // Static and independent of a login; each call reads the current configuration
                // again and returns a new array of registration names in the order the
                // configuration yields them.
                return DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations.Select(registration => registration.Name).ToArray();
            }
        }
        public string Name
        {
            get
            {
                return this.m_CosName;
            }
        }
        #endregion

        #region Properties
        public ClassFactoryManager Factory
        {
            get
            {
                return this.m_FactoryManager;
            }
        }

        internal CacheManager Cache
        {
            get
            {
                // Created lazily; ClearInternal disposes it and resets the field, so the next read
                // after a re-login builds a new one.
                return _cache ?? (_cache = new CacheManager());
            }
        }

        public string Culture
        {
            set
            {
                // The new culture is pushed into data objects that already exist; objects created
                // later receive m_Culture through the Login calls in LoginTicketHelper and
                // SsoData, so setting it before login is enough.
                this.m_Culture = value;
                if (this.m_Data != null)
                {
                    ((IDWCoreDataObjectBase)this.m_Data).Culture(this.m_Culture);
                }
                if (this.m_SsoData != null)
                {
                    ((IDWCoreDataObjectBase)this.m_SsoData).Culture(this.m_Culture);
                }
            }
            get
            {
                return this.m_Culture;
            }
        }

        /// <summary>
        /// If this is true an exception is thrown instead of returning null when an underlying object does not exist
        /// </summary>
        public bool IndexerThrowsException
        {
            get
            {
                return this.m_IndexerThrowsException;
            }
            set
            {
                this.m_IndexerThrowsException = value;
            }
        }

        public DateTime GetDatabaseTime()
        {
            // Goes through SsoData, so the first call after login may create and log in the
            // separate SSO connection; without a main data object SsoData is null and
            // DateTime.MinValue is returned.
            IDWCoreDataObject dataObj = this.SsoData;
            if (dataObj != null)
            {
                return dataObj.GetCurrentDbTime();
            }
            return DateTime.MinValue;
        }

        public string GetDBDateConverter()
        {
            // Returns an empty string when no data object exists; callers cannot tell that case
            // apart from an empty converter returned by the database layer.
            if (this.Data != null)
            {
                return this.Data.GetDbDateConverter();
            }
            return string.Empty;
        }

        public string GetDBDateFormat()
        {
            if (this.Data != null)
            {
                return this.Data.GetDbDateFormat();
            }
            return string.Empty;
        }

        /// <summary>
        /// Both counts forward to the data object (GetNumberOfCheckedOutObjects here,
        /// GetNumberOfCheckedOutObjectsOverall in the total variant) and give 0 without a data
        /// object, so 0 also means "not logged in".
        /// </summary>
        public int GetNumberOfCheckedOutObjects()
        {
            int anzahl = 0;
            if (this.m_Data != null)
            {
                anzahl = this.m_Data.GetNumberOfCheckedOutObjects();
            }
            return anzahl;
        }

        public int GetTotalNumberOfCheckedOutObjects()
        {
            int anzahl = 0;
            if (this.m_Data != null)
            {
                anzahl = this.m_Data.GetNumberOfCheckedOutObjectsOverall();
            }
            return anzahl;
        }

        /// <summary>
        /// This parameter controls if unique names should be created if the name exists (true)
        /// or and exception DWCoreNameExistsException is thrown (default)
        /// </summary>
        public bool CreateUniqueNames
        {
            set
            {
                // Pushed into both existing data objects; LoginTicketHelper also copies the stored
                // value onto m_Data after each successful login.
                this.m_CreateUniqueNames = value;
                if (this.m_Data != null)
                {
                    this.m_Data.CreateUniqueNames = this.m_CreateUniqueNames;
                }
                if (this.m_SsoData != null)
                {
                    this.m_SsoData.CreateUniqueNames = this.m_CreateUniqueNames;
                }
            }
            get
            {
                return this.m_CreateUniqueNames;
            }
        }

        /// <summary>
        /// Only stored and returned here; no member of this class reads it.
        /// </summary>
        public bool AllowSetterToRefreshMember
        {
            get
            {
                return this.m_AllowSetterToRefreshMember;
            }
            set
            {
                this.m_AllowSetterToRefreshMember = value;
            }
        }


        /// <summary>
        /// Returns m_Data unchanged, so members using Data without a null test require a login
        /// first.
        /// </summary>
        internal IDWCoreDataObject Data
        {
            get
            {
                return this.m_Data;
            }
        }

        /// <summary>
        /// Builds the SSO data object on first read and caches it in m_SsoData until
        /// CloseConnections. Without a main data object it stays null.
        /// </summary>
        internal IDWCoreDataObject SsoData
        {
            get
            {
                if ((this.m_SsoData == null) && (this.m_Data != null))
                {
                    // The main data object reports where the SSO tables live; this decides whether
                    // a second connection is needed at all.
                    DatabaseProviderType type = ((ISsoConnString)this.m_Data).SsoDatabaseType();
                    // Combined type, or the reset-link flag, makes the SSO side reuse the main
                    // data object, so both fields point at the same instance and CloseConnections
                    // closes it once.
                    if ((type == DatabaseProviderType.Combined) || this.m_resetSsoDataLink)
                    {
                        this.m_SsoData = this.m_Data;
                    }
                    else
                    {
                        // Otherwise a separate data object is opened on the SSO connection string
                        // and provider type reported by the main object.
                        string connString = ((ISsoConnString)this.m_Data).SsoConnectionString();
                        this.m_SsoData = new DWCoreDataObject(connString, type);
                        ((IDWCoreDataObjectBase)this.m_SsoData).Login(string.Empty, this.m_Ticket,this.m_Culture);
                    }
                }
                return this.m_SsoData;
            }
        }

        internal Guid UserID
        {
            get
            {
                return this.m_UserID;
            }
        }

        public Guid UserObjectID
        {
            get
            {
                // Reported only while connected; after Logout both the flag and the field are
                // reset, so Guid.Empty comes back either way.
                if (this.m_Connected)
                {
                    return this.m_UserObjectID;
                }
                return Guid.Empty;
            }
        }
        #endregion

        #region IDWCoreRoot Members

        public bool Connected
        {
            get
            {
                return this.m_Connected;
            }
        }

        public Guid CosID
        {
            get
            {
                // Asks the data object for the store ID on each read; Guid.Empty when not
                // connected.
                if (this.Connected)
                {
                    return this.m_Data.CosId();
                }
                return Guid.Empty;
            }
        }


        public AuthorizationObject User()
        {
            // Looks the signed-in user up in the cached AuthorizationObjects by UserID, which
            // builds the whole collection on the first call; null when not connected.
            if (this.Connected)
            {
                return this.AuthorizationObjects[this.UserID];
            }
            return null;
        }

        public AuthorizationObjects AuthorizationObjectsOfUser()
        {
            // Builds a new, uncached collection holding the user plus every authorization group
            // the data layer reports for that user.
            if (this.Connected )
            {
                // The GUID is upper-cased both here and for the group IDs below, keeping the case
                // in the filter the same as the string passed to GetAuthorizationGroups.
                string filtervalue = DataObjectBase.WC_PREFIX + "ID='" + this.UserID.ToString().ToUpper() + "'";
                AuthorizationObjects ObjectsR = this.Factory.CreateAuthorizationObjects(null, true);
                DataTable groups = this.m_Data.GetAuthorizationGroups(this.UserID.ToString().ToUpper());
                if (groups != null)
                {
                    StringBuilder sb = new StringBuilder();
                    // Each group row adds " OR <prefix>ID='<id>'"; for a user U in groups G1 and
                    // G2 the filter becomes "<prefix>ID='U' OR <prefix>ID='G1' OR
                    // <prefix>ID='G2'". A null table leaves only the user clause, and an empty
                    // table adds nothing.
                    foreach (DataRow dr in groups.Rows)
                    {
                        string tmp = DataObjectBase.WC_PREFIX + "ID='" + dr["ID"].ToString().ToUpper() + "'";
                        sb.Append(" OR ");
                        sb.Append(tmp);
                    }
                    filtervalue = filtervalue + sb.ToString();
                }
                // Init with the OR filter loads the matching objects; the result is never stored
                // in a field, so each call queries again.
                ObjectsR.Init(filtervalue);
                return ObjectsR;
            }
            return null;
        }

        public AuthorizationObjects AuthorizationObjectsOfUser(AuthorizationObject ao)
        {
            // Same filter building for an arbitrary authorization object instead of the current
            // user; ao is read only when connected, and ao must then be non-null.
            if (this.Connected)
            {
                string filtervalue = DataObjectBase.WC_PREFIX + "ID='" + ao.ID.ToString().ToUpper() + "'";
                AuthorizationObjects ObjectsR = this.Factory.CreateAuthorizationObjects(null, true);
                DataTable groups = this.m_Data.GetAuthorizationGroups( ao.ID.ToString().ToUpper());
                if (groups != null)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataRow dr in groups.Rows)
                    {
                        string tmp = DataObjectBase.WC_PREFIX + "ID='" + dr["ID"].ToString().ToUpper() + "'";
                        sb.Append(" OR ");
                        sb.Append(tmp);
                    }
                    filtervalue = filtervalue + sb.ToString();
                }
                ObjectsR.Init(filtervalue);
                return ObjectsR;
            }
            return null;
        }

        public SsoManagement SsoManagement
        {
            get
            {
                // Created on first read with this instance and cached; ClearInternal drops it so
                // the next session builds a new one.
                if (this.m_SsoMngt == null)
                {
                    this.m_SsoMngt = new SsoManagement(this);
                }
                return this.m_SsoMngt;
            }
        }

        public TypeInfo TypeInfo
        {
            get
            {
                if (this.m_TypeInfo == null)
                {
                    // Created on first read with this instance and cached until ClearInternal.
                    this.m_TypeInfo = new TypeInfo(this);
                }
                return this.m_TypeInfo;
            }
        }

        public Projects Projects
        {
            get
            {
                // Built through the factory on first read, initialised with an empty filter and
                // cached until ClearInternal; the collections below follow the same pattern.
                if (this.m_Projects == null)
                {
                    this.m_Projects = this.Factory.CreateProjects(null, false);
                    this.m_Projects.Init(String.Empty);
                }
                return this.m_Projects;
            }
        }

        public Projects SelectProjects(SelectionFilters filters)
        {
            // A null filter set returns the shared cached collection; any other set builds a new,
            // uncached collection initialised with the filter text.
            if (filters == null)
            {
                return this.Projects;
            }
            else
            {
                Projects projs = this.Factory.CreateProjects(null, false);
                projs.Init(filters.ToString());
                return projs;
            }
        }

        public RegisterredApplications RegisterredApplications
        {
            get
            {
                if (this.m_RegisterredApplications == null)
                {
                    // Cached after the first read and dropped by ClearInternal, like Projects.
                    this.m_RegisterredApplications = this.Factory.CreateRegisterredApplications(null, false);
                    this.m_RegisterredApplications.Init(String.Empty);
                }
                return this.m_RegisterredApplications;
            }
        }

        public AuthorizationObjects AuthorizationObjects
        {
            get
            {
                // Cached collection used by User(); the first read loads it with an empty filter.
                if (this.m_AuthObjs == null)
                {
                    this.m_AuthObjs = this.Factory.CreateAuthorizationObjects(null, false);
                    this.m_AuthObjs.Init(String.Empty);
                }
                return this.m_AuthObjs;
            }
        }

        public XMLTypes XMLDefinitions
        {
            get
            {
                if (this.m_XMLTypes == null)
                {
                    // Cached after the first read with an empty filter; dropped by ClearInternal.
                    this.m_XMLTypes = this.Factory.CreateXMLTypes(null, false);
                    this.m_XMLTypes.Init(String.Empty);
                }
                return this.m_XMLTypes;
            }
        }

        public Settings Settings
        {
            get
            {
                if (this.m_Settings == null)
                {
                    // Cached after the first read with an empty filter; dropped by ClearInternal.
                    this.m_Settings = this.Factory.CreateSettings(null, false);
                    this.m_Settings.Init(String.Empty);
                }
                return this.m_Settings;
            }
        }

        public SettingValues SettingValues
        {
            get
            {
                if (this.m_SettingValues == null)
                {
                    // Cached after the first read with an empty filter; SelectSettingValues falls
                    // back to this instance.
                    this.m_SettingValues = this.Factory.CreateSettingValues(null, false);
                    this.m_SettingValues.Init(String.Empty);
                }
                return this.m_SettingValues;
            }
        }

        public SettingValues SelectSettingValues(SelectionFilters filters)
        {
            // The decision uses the filter text, not the object: a non-null SelectionFilters whose
            // ToString yields "" also returns the cached SettingValues.
            string actFilters = String.Empty;
            if (filters != null)
            {
                actFilters = filters.ToString();
            }
            if (actFilters.Length > 0)
            {
                // Only a non-empty filter text builds a separate, uncached collection.
                SettingValues sv = this.Factory.CreateSettingValues(null, false);
                sv.Init(actFilters);
                return sv;
            }
            return this.SettingValues;
        }

        public AuthorizationSettingValues AuthorizationSettingValues
        {
            get
            {
                if (this.m_AuthorizationSettingValues == null)
                {
                    // Cached after the first read with an empty filter;
                    // SelectAuthorizationSettingValues falls back to this instance.
                    this.m_AuthorizationSettingValues = this.Factory.CreateAuthorizationSettingValues(null, false);
                    this.m_AuthorizationSettingValues.Init(String.Empty);
                }
                return this.m_AuthorizationSettingValues;
            }
        }

        public AuthorizationSettingValues SelectAuthorizationSettingValues(SelectionFilters filters)
        {
            // Same rule as SelectSettingValues: null filters or filters that render as "" return
            // the cached collection, any other text a new one.
            string actFilters = String.Empty;
            if (filters != null)
            {
                actFilters = filters.ToString();
            }
            if (actFilters.Length > 0)
            {
                AuthorizationSettingValues sv = this.Factory.CreateAuthorizationSettingValues(null, false);
                sv.Init(actFilters);
                return sv;
            }
            return this.AuthorizationSettingValues;
        }

        public Permissions Permissions
        {
            get
            {
                if (this.m_Permissions == null)
                {
                    // Cached after the first read with an empty filter; dropped by ClearInternal.
                    this.m_Permissions = this.Factory.CreatePermissions(null, false);
                    this.m_Permissions.Init(String.Empty);
                }
                return this.m_Permissions;
            }
        }

        public DatabaseProviders DatabaseProviders
        {
            get
            {
                if (this.m_DatabaseProviders == null)
                {
                    // Created with true as the second factory argument, as are ContentProviders
                    // and the per-user authorization collections, unlike the other cached
                    // collections here.
                    this.m_DatabaseProviders = this.Factory.CreateDatabaseProviders(null, true);
                    this.m_DatabaseProviders.Init(String.Empty);
                }
                return this.m_DatabaseProviders;
            }
        }

        public ContentProviders ContentProviders
        {
            get
            {
                if (this._contentProviders == null)
                {
                    // Cached after the first read with an empty filter; dropped by ClearInternal.
                    this._contentProviders = this.Factory.CreateContentProviders(null, true);
                    this._contentProviders.Init(String.Empty);
                }
                return this._contentProviders;
            }
        }
        public RepositoryRoles RepositoryRoles
        {
            get
            {
                // Reads m_Data without a null test, so the first read requires a login.
                if (this.m_RepositoryRoles == null)
                {
                    // The result of a permission check on a fixed identifier string is inverted
                    // and passed as the second factory argument, so the collection is created with
                    // false when the permission is held and true otherwise.
                    bool OrPermissionCheck = this.m_Data.HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E");
                    this.m_RepositoryRoles = this.Factory.CreateRepositoryRoles(null, !OrPermissionCheck);
                    this.m_RepositoryRoles.Init(String.Empty);
                }
                return this.m_RepositoryRoles;
            }
        }

        public bool ResetSsoLink
        {
            // Read-only view of m_resetSsoDataLink, the same field that backs the private
            // UseLocalSSO property.
            get
            {
                return this.m_resetSsoDataLink;
            }
        }

        public int CommandTimeout
        {
            get
            {
                // Returns 0 without a data object; the setter silently drops the value then, so a
                // timeout must be set after login and again after every re-login.
                if (this.m_Data != null)
                {
                    return this.m_Data.GetCommandTimeout();
                }
                return 0;
            }
            set
            {
                if (this.m_Data != null)
                {
                    this.m_Data.SetCommandTimeout(value);
                }
            }
        }

        /// <summary>
        /// Private accessor over the same field as ResetSsoLink.
        /// </summary>
        private bool UseLocalSSO
        {
            get
            {
                return this.m_resetSsoDataLink;
            }
            set
            {
                this.m_resetSsoDataLink = value;
            }
        }

        /// <summary>
        /// This method return the custom sso steps
        /// </summary>
        /// <returns></returns>
        public static ZalneZa.Repository.Sso.ISsoProviderInformations GetCustomSsoProviders(string repositoryName)
        {
            // Static and independent of any session: opens an SSO authentication by repository
            // name, collects its provider information, closes it and returns the list. The using
            // block disposes the authentication after the return value is taken.
            using (SSO.SSOAuthentication sso = new AlnoLix.SSO.SSOAuthentication(repositoryName, false))
            {
                if (sso != null)
                {
                    ZalneZa.Repository.Sso.ISsoProviderInformations providers = sso.GetSsoProviderInformations();
                    foreach (ZalneZa.Repository.Sso.ISsoProviderInformation provider in providers)
                    {
                        bool working = provider.IsWorking;
                    }
                    // Close runs before the method returns, so the caller receives only the
                    // provider information, not an open authentication.
                    sso.Close();
                    return providers;
                }
            }
            return null;
        }

        /// <summary>
        /// This method returns the custom sso steps base on the connection string properties
        /// </summary>
        /// <param name="ConnectionString">A valid connection string to the sso database</param>
        /// <param name="ProviderType">Valid value of the DatabaseProviderType</param>
        /// <returns></returns>
        public static ZalneZa.Repository.Sso.ISsoProviderInformations GetCustomSsoProviders(string ConnectionString, DatabaseProviderType ProviderType)
        {
            // Same sequence as the repository-name overload, but the SSO database is reached
            // through an explicit connection string and provider type.
            using (SSO.SSOAuthentication sso = new AlnoLix.SSO.SSOAuthentication(ConnectionString, ProviderType, false))
            {
                if (sso != null)
                {
                    ZalneZa.Repository.Sso.ISsoProviderInformations providers = sso.GetSsoProviderInformations();
                    foreach (ZalneZa.Repository.Sso.ISsoProviderInformation provider in providers)
                    {
                        bool working = provider.IsWorking;
                    }
                    sso.Close();
                    return providers;
                }
            }
            return null;
        }

        /// <summary>
        /// This method returns the custom sso steps base on the connection string properties
        /// </summary>
        /// <param name="CommonObjectStore">An IDWCoreCommonObjectStore reference</param>
        /// <returns></returns>
        public static ZalneZa.Repository.Sso.ISsoProviderInformations GetCustomSsoProviders(IRepositoryRegistration CommonObjectStore)
        {
            // Same sequence again, with the SSO database located through a repository
            // registration.
            using (SSO.SSOAuthentication sso = new AlnoLix.SSO.SSOAuthentication(CommonObjectStore, false))
            {
                if (sso != null)
                {
                    ZalneZa.Repository.Sso.ISsoProviderInformations providers = sso.GetSsoProviderInformations();
                    foreach (ZalneZa.Repository.Sso.ISsoProviderInformation provider in providers)
                    {
                        bool working = provider.IsWorking;
                    }
                    sso.Close();
                    return providers;
                }
            }
            return null;
        }


        /// <summary>
        /// This method returns the basic user object with all custom sso params
        /// </summary>
        /// <param name="repositoryName">A valid common object store name</param>
        /// <param name="userName">A valid user in the user object store</param>
        /// <returns></returns>
        public SsoManualUser GetBasicUser(string repositoryName, string userName)
        {
            SsoManualUser bUsr = null;
            // Without a login, a temporary data object is created from the constructor's settings
            // and logged into SSO only, then thrown away again; with a login the current session
            // is used.
            if (this.m_Data == null)
            {
                if (this.m_UseConnString)
                {
                    this.m_Data = new DWCoreDataObject(this.m_ConnString, this.m_ProviderType);
                }
                else
                {
                    this.m_Data = new DWCoreDataObject();
                }
                ((ISsoConnection)this.m_Data).LoginSso(repositoryName, String.Empty, false);
                // m_SsoData is set to the same object so that any read of SsoData during the
                // lookup returns it rather than opening a separate connection with an empty
                // ticket.
                this.m_SsoData = this.m_Data;

                // ContainsName is checked first so that an unknown user name returns null instead
                // of going to the indexer.
                if (this.SsoManagement.ManualUsers.ContainsName(userName))
                {
                    bUsr = this.SsoManagement.ManualUsers[userName];
                }
                // Closing and clearing both fields returns the instance to its logged-out state;
                // the SsoManagement created during the lookup stays in m_SsoMngt because
                // ClearInternal does not run here.
                this.m_Data.Close();
                this.m_Data = null;
                this.m_SsoData = null;
            }
            else
            {
                if (this.SsoManagement.ManualUsers.ContainsName(userName))
                {
                    bUsr = this.SsoManagement.ManualUsers[userName];
                }
            }
            return bUsr;
        }

        public SsoSetting GetSsoSetting(string repositoryName)
        {
            SsoSetting setting = null;
            // Same temporary SSO-only connection as GetBasicUser, used to read the SSO setting
            // when no session is open.
            if (this.m_Data == null)
            {
                if (this.m_UseConnString)
                {
                    this.m_Data = new DWCoreDataObject(this.m_ConnString, this.m_ProviderType);
                }
                else
                {
                    this.m_Data = new DWCoreDataObject();
                }
                ((ISsoConnection)this.m_Data).LoginSso(repositoryName, String.Empty, false);
                this.m_SsoData = this.m_Data;
                setting = this.SsoManagement.SsoSetting;
                this.m_Data.Close();
                this.m_Data = null;
                this.m_SsoData = null;
            }
            else
            {
                setting = this.SsoManagement.SsoSetting;
            }
            return setting;
        }

        private void ClearInternal()
        {
            // Disposes the cache and drops every lazily built collection so that the next read
            // after a login rebuilds it against the new data object; the factory manager is kept.
            if (_cache != null)
            {
                _cache.Dispose();
                _cache = null;
            }
            this.m_SsoMngt = null;
            this.m_AuthObjs = null;
            this.m_Projects = null;
            this.m_RegisterredApplications = null;
            this.m_TypeInfo = null;
            this.m_XMLTypes = null;
            this.m_Settings = null;
            this.m_SettingValues = null;
            this.m_AuthorizationSettingValues = null;
            this.m_Permissions = null;
            this.m_DatabaseProviders = null;
            this._contentProviders = null;
            this.m_RepositoryRoles = null;
        }

        public void Clear()
        {
            // Clear is a plain alias for Logout; its boolean result is discarded.
            this.Logout();
        }

        public void AllowDatabaseUpdate()
        {
            // One-way switch: later SSO authentications are created with database updates allowed.
            this.m_AllowDatabaseUpdate = true;
        }

        public bool LoginTicket(string repositoryName, string ticket)
        {
            // Public ticket logins pass exactly one of name or registration to the helper; the
            // other is null.
            return this.LoginTicketHelper(null, repositoryName, ticket);
        }

        public bool LoginTicket(IRepositoryRegistration CommonObjectStore, string ticket)
        {
            return this.LoginTicketHelper(CommonObjectStore, null, ticket);
        }

        private bool LoginTicketHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string ticket)
        {
            // Turns a ticket into a live session on a new main data object, replacing any previous
            // session.
            bool success = false;
            // The ticket and the connected flag are reset before anything else, so a failure at
            // any later step leaves the instance disconnected.
            this.m_Ticket = string.Empty;
            this.m_Connected = false;
            // Closing first drops the previous data objects and all cached collections, which may
            // belong to another repository.
            this.CloseConnections();
            // Priority is connection string, then registration, then name; for a connection-string
            // instance LoginTicket("X", t) still connects through the connection string but sets
            // m_CosName to "". If none applies, m_Data stays null.
            if (this.m_UseConnString)
            {
                this.m_CosName = String.Empty;
                this.m_Data = new DWCoreDataObject(this.m_ConnString, this.m_ProviderType);
            }
            else if (CommonObjectStore != null)
            {
                this.m_CosName = CommonObjectStore.Name;
                this.m_Data = new DWCoreDataObject();
            }
            else if (repositoryName != null)
            {
                this.m_CosName = repositoryName;
                this.m_Data = new DWCoreDataObject();
            }
            // UseLocalSso must be switched on the data object before Login runs, because it
            // affects how that login reaches SSO.
            if (this.m_resetSsoDataLink)
            {
                this.SetUseLocalSso(true);
            }
            // The login call follows registration, then name, then connection string; a
            // connection-string instance called with a name still passes that name to Login.
            if (CommonObjectStore != null)
            {
                success = ((IDWCoreDataObjectBase)this.m_Data).Login(CommonObjectStore, ticket,this.m_Culture);
            }
            else if (repositoryName != null)
            {
                success = ((IDWCoreDataObjectBase)this.m_Data).Login(repositoryName, ticket, this.m_Culture);
            }
            else if (this.m_UseConnString)
            {
                success = ((IDWCoreDataObjectBase)this.m_Data).Login((string)null, ticket, this.m_Culture);
            }
            // In reset-link mode a successful login is kept only if the user holds
            // AdministerSSOLink; otherwise Logout closes everything and the result becomes false.
            if (this.m_resetSsoDataLink)
            {
                if (! this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink))
                {
                    success = false;
                    this.Logout();
                }
                // After a rejecting Logout m_Data is null, so UseLocalSso is switched back only on
                // a data object that is still open.
                if (this.m_Data != null)
                {
                    this.SetUseLocalSso(false);
                }
            }

            // Only now are the ticket, user ID and connected flag stored; SsoData and the lazily
            // built collections depend on them.
            if (success)
            {
                this.m_Data.CreateUniqueNames = this.m_CreateUniqueNames;
                this.m_Ticket = ticket;
                this.m_UserID = this.m_Data.UserId();
                this.m_Connected = true;
                return true;
            }
            // On failure the data object is closed and dropped so that no half-open session
            // remains.
            if (this.m_Data != null)
            {
                this.m_Data.Close();
                this.m_Data = null;
            }
            return false;
        }

        private void SetUseLocalSso(bool useLocalSso)
        {
            // Looks up the non-public, non-indexed bool property UseLocalSso of
            // DWCoreDataObjectBase; when it cannot be found the call silently does nothing.
            Type[] empty = new Type[0];
            PropertyInfo pi = typeof(DWCoreDataObjectBase).GetProperty("UseLocalSso", BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(bool), empty, null);
            if (pi != null)
            {
                MethodInfo mi = pi.GetSetMethod(true);
                // Invoking the private setter needs a non-null m_Data, as reflection cannot call
                // an instance setter without a target.
                mi.Invoke(this.m_Data, new object[] { useLocalSso });
            }
        }

        public bool Logout()
        {
            // Logs the user name, resets all identity fields and closes both data objects; returns
            // whether a main data object was open.
            try
            {
                string username = string.Empty;
                // The name lookup may load AuthorizationObjects or fail on a broken session; any
                // error there only leaves the logged name empty so the logout itself continues.
                try
                {
                    if (this.User() != null)
                    {
                        username = this.User().Name;
                    }
                }
                catch { }
                ApplicationContext.Log.Info(this.GetType(), (int)EventID.Sys_Security, "Root.Logout for user '{0}'", username);
                ApplicationContext.Log.EnterFunction(this.GetType());
                // Identity fields are cleared before the connections close, so Connected reads
                // false even while CloseConnections is still running.
                this.m_CosName = string.Empty;
                this.m_Connected = false;
                this.m_Ticket = string.Empty;
                this.m_UserID = Guid.Empty;
                this.m_UserObjectID = Guid.Empty;
                return this.CloseConnections();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Closes and drops both data objects and the cached collections; shared by Logout and by a
        /// new ticket login. Returns true only when a main data object existed and was closed.
        /// </summary>
        private bool CloseConnections()
        {
            // The SSO object is closed separately only when it is a distinct connection; when it
            // shares m_Data, the close below covers both and the shared object is not closed
            // twice.
            if ((this.m_SsoData != null) && (!ReferenceEquals(this.m_SsoData, this.m_Data)))
            {
                this.m_SsoData.Close();
            }
            this.m_SsoData = null;
            if (this.m_Data != null)
            {
                this.m_Data.Close();
                this.m_Data = null;
                this.ClearInternal();
                return true;
            }
            return false;
        }

        public string Ticket
        {
            get
            {
                return this.m_Ticket;
            }
        }

        public int GetCurrentConnectionID()
        {
            // Returns -1 without a data object; the ID can be passed with the ticket to
            // LoginWithSharedConnection on another Root.
            if (this.m_Data != null)
            {
               return this.m_Data.CurrentConnectionId;
            }
            return -1;
        }

        /// <summary>
        /// Joins an existing database connection by ID instead of opening a new one, and runs only
        /// while this instance is not connected; otherwise it returns false and keeps the current
        /// session.
        /// </summary>
        public bool LoginWithSharedConnection(string Ticket, int sharedConnectionID)
        {
            if (!this.m_Connected)
            {
                this.m_Data = new DWCoreDataObject();
                // Unlike the ticket login, this path sets neither m_CosName nor m_UserObjectID,
                // and does not apply CreateUniqueNames.
                if (this.m_Data.SetSharedConnection(sharedConnectionID, Ticket))
                {
                    this.m_Ticket = Ticket;
                    this.m_UserID = this.m_Data.UserId();
                    this.m_Connected = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The plain password overloads all go through the seven-argument LoginHelper with no new
        /// password and no password change.
        /// </summary>
        public bool Login(string repositoryName, string userName, string password)
        {
            return this.LoginHelper(null, repositoryName, userName, password, null, false, null);
        }

        public bool Login(string repositoryName, string userName, string password,string applicationContext)
        {
            return this.LoginHelper(null, repositoryName, userName, password, null, false, applicationContext);
        }

        public bool Login(IRepositoryRegistration CommonObjectStore, string userName, string password)
        {
            return this.LoginHelper(CommonObjectStore, null, userName, password, null, false, null);
        }

        public bool Login(IRepositoryRegistration CommonObjectStore, string userName, string password, string applicationContext)
        {
            return this.LoginHelper(CommonObjectStore, null, userName, password, null, false, applicationContext);
        }

        public bool LoginAndChangePassword(string repositoryName, string userName, string oldPassword, string newPassword)
        {
            return this.LoginHelper(null, repositoryName, userName, oldPassword, newPassword, true, null);
        }

        public bool LoginAndChangePassword(IRepositoryRegistration CommonObjectStore, string userName, string oldPassword, string newPassword)
        {
            return this.LoginHelper(CommonObjectStore, null, userName, oldPassword, newPassword, true, null);
        }

        /// <summary>
        /// Fills in the custom-provider arguments as absent and isLoginCustom as false for the
        /// plain and change-password logins.
        /// </summary>
        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName, string password, string newPassword, bool isChangePassword, string applicationContext)
        {
            return LoginHelper(CommonObjectStore, repositoryName, userName, password, newPassword, isChangePassword, null, null, false, false, applicationContext);
        }

        public bool DisableAcount(string repositoryName, string userName, string password)
        {
            return DisableAcountHelper(null, repositoryName, userName, password);
        }
        public bool DisableAcount(IRepositoryRegistration CommonObjectStore, string userName, string password)
        {
            return DisableAcountHelper(CommonObjectStore, null, userName, password);
        }
        /// <summary>
        /// Authenticates against SSO only to disable the given account, then ends this Root's own
        /// session if the SSO side still reports a connection.
        /// </summary>
        private bool DisableAcountHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName, string password)
        {
            SSO.SSOAuthentication sso = null;
            bool success = false;
            try
            {
                // Same source priority as the logins: connection string, then registration, then
                // name; without any source the method returns false.
                if (this.m_UseConnString)
                {
                    this.m_CosName = String.Empty;
                    sso = new SSO.SSOAuthentication(this.m_ConnString, this.m_ProviderType, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                else if (CommonObjectStore != null)
                {
                    this.m_CosName = CommonObjectStore.Name;
                    sso = new SSO.SSOAuthentication(CommonObjectStore, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                else if (repositoryName != null)
                {
                    this.m_CosName = repositoryName;
                    sso = new SSO.SSOAuthentication(repositoryName, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                if (sso != null)
                {
                    success = sso.LoginAndDisableAccount(userName, password);
                }
                // Logout closes this Root's data objects and caches, not the SSO authentication,
                // which the finally block disposes.
                if (sso != null && sso.Connected)
                {
                    this.Logout();
                }
            }
            catch (SsoSecurityValidatorException e)
            {
                throw e;
            }
            finally
            {
                // The authentication is disposed on every path, including a rethrown validator
                // exception.
                if (sso != null)
                {
                    sso.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="repositoryName">A valid repository name</param>
        /// <param name="SsoCustomProvider">A Custom sso provider to perform the work </param>
        /// <returns>True if the login was successful, otherwise false</returns>
        public bool Login(string repositoryName, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider)
        {
            // Custom-provider login without credentials: isUsernamePassword false selects the
            // two-argument LoginCustom call.
            return LoginHelper(null, repositoryName, null, null, SsoCustomProvider, null, false, null);
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="repositoryName">A valid repository name</param>
        /// <param name="SsoCustomProvider">A Custom sso provider to perform the work </param>
        /// <param name="applicationContext">A valid viewpoint or application identification name</param>
        /// <returns>True if the login was successful, otherwise false</returns>
        public bool Login(string repositoryName, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string applicationContext)
        {
            return LoginHelper(null, repositoryName, null, null, SsoCustomProvider, null, false, applicationContext);
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="CommonObjectStore">An IDWCoreCommonObjectStoreReference</param>
        /// <param name="SsoCustomProvider">A Custom sso provider to perform the work </param>
        /// <returns></returns>
        public bool Login(IRepositoryRegistration CommonObjectStore, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider)
        {
            return LoginHelper(CommonObjectStore, null, null, null, SsoCustomProvider, null, false, null);
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="CommonObjectStore">An IDWCoreCommonObjectStoreReference</param>
        /// <param name="SsoCustomProvider">A Custom sso provider to perform the work </param>
        /// <param name="applicationContext">A valid viewpoint or application identification name</param>
        /// <returns></returns>
        public bool Login(IRepositoryRegistration CommonObjectStore, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string applicationContext)
        {
            return LoginHelper(CommonObjectStore, null, null, null, SsoCustomProvider, null, false, applicationContext);
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="repositoryName">A valid repository name</param>
        /// <param name="SsoCustomProvider">A custom sso provider</param>
        /// <param name="userName">The provider step usename</param>
        /// <param name="password">the provider step password</param>
        /// <returns></returns>
        public bool Login(string repositoryName, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
        {
            // Custom-provider login with step credentials: isUsernamePassword true makes
            // LoginCustom receive user name, password and additional parameters.
            return LoginHelper(null, repositoryName, userName, password, SsoCustomProvider, AdditionalParameters, true, null); ;
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="repositoryName">A valid repository name</param>
        /// <param name="SsoCustomProvider">A custom sso provider</param>
        /// <param name="userName">The provider step usename</param>
        /// <param name="password">the provider step password</param>
        /// <param name="applicationContext">A valid viewpoint or application identification name</param>
        /// <returns></returns>
        public bool Login(string repositoryName, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, string applicationContext)
        {
            return LoginHelper(null, repositoryName, userName, password, SsoCustomProvider, AdditionalParameters, true, applicationContext); ;
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="CommonObjectStore">An IDWCoreCommonObjectStore reference</param>
        /// <param name="SsoCustomProvider">A custom sso provider</param>
        /// <param name="userName">The provider step usename</param>
        /// <param name="password">the provider step password</param>
        /// <returns></returns>
        public bool Login(IRepositoryRegistration CommonObjectStore, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
        {
            return LoginHelper(CommonObjectStore, null, userName, password, SsoCustomProvider, AdditionalParameters, true, null);
        }
        /// <summary>
        /// This method will login with a custom sso provider
        /// </summary>
        /// <param name="CommonObjectStore">An IDWCoreCommonObjectStore reference</param>
        /// <param name="SsoCustomProvider">A custom sso provider</param>
        /// <param name="userName">The provider step usename</param>
        /// <param name="password">the provider step password</param>
        /// <param name="applicationContext">A valid viewpoint or application identification name</param>
        /// <returns></returns>
        public bool Login(IRepositoryRegistration CommonObjectStore, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters,string applicationContext)
        {
            return LoginHelper(CommonObjectStore, null, userName, password, SsoCustomProvider, AdditionalParameters, true, applicationContext);
        }

        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName, string password, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string[] AdditionalParameters, bool isUsernamePassword, string applicationContext)
        {
            // Adds the fixed values for the final helper: no new password, no password change,
            // isLoginCustom true.
            return LoginHelper(CommonObjectStore, repositoryName, userName, password, null, false, SsoCustomProvider, AdditionalParameters, isUsernamePassword, true, applicationContext);
        }

        /// <summary>
        /// Two phases: obtain a ticket from an SSO authentication, then open the repository session
        /// with LoginTicket. Success means the ticket login succeeded.
        /// </summary>
        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName, string password, string newPassword, bool isChangePassword, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string[] AdditionalParameters, bool isUsernamePassword, bool isLoginCustom,string applicationContext)
        {
            AlnoLix.SSO.SSOAuthentication sso = null;
            string ticket = String.Empty;
            bool success = false;
            try
            {
                // The connection string wins over registration and name; m_CosName is set here
                // already, before the ticket login sets it again.
                if (this.m_UseConnString)
                {
                    this.m_CosName = String.Empty;
                    sso = new AlnoLix.SSO.SSOAuthentication(this.m_ConnString, this.m_ProviderType, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                else if (CommonObjectStore != null)
                {
                    this.m_CosName = CommonObjectStore.Name;
                    sso = new AlnoLix.SSO.SSOAuthentication(CommonObjectStore, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                else if (repositoryName != null)
                {
                    this.m_CosName = repositoryName;
                    sso = new AlnoLix.SSO.SSOAuthentication(repositoryName, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                if (sso != null)
                {
                    // Four cases: custom with credentials, custom without, change password, plain
                    // login; Login(repo, provider) therefore ends in LoginCustom(provider,
                    // applicationContext).
                    if (isLoginCustom)
                    {
                        if (isUsernamePassword)
                        {
                            ticket = sso.LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, applicationContext);
                        }
                        else
                        {
                            ticket = sso.LoginCustom(SsoCustomProvider,applicationContext);
                        }
                    }
                    else
                    {
                        if (isChangePassword)
                        {
                            ticket = sso.LoginAndChangePassword(userName, password, newPassword);
                        }
                        else
                        {
                            ticket = sso.Login(userName, password,applicationContext);
                        }
                    }
                    // The tree root user ID is read while the authentication is still open; Close
                    // follows, and the ticket is used afterwards on a fresh data object.
                    this.m_UserObjectID = sso.GetTreeRootUserId();
                    sso.Close();
                    // The ticket login repeats the source choice; for a connection-string instance
                    // LoginTicketHelper again connects through the connection string whatever name
                    // or registration is given.
                    if (CommonObjectStore != null)
                    {
                        success = LoginTicket(CommonObjectStore, ticket);
                    }
                    else if (repositoryName != null)
                    {
                        success = LoginTicket(repositoryName, ticket);
                    }
                    else if (this.m_UseConnString)
                    {
                        success = LoginTicket((string)null, ticket);
                    }
                }
            }
            catch (SsoSecurityValidatorException e)
            {
                throw e;
            }
            finally
            {
                // Disposal happens whether the ticket login succeeded, returned false or threw.
                if (sso != null)
                {
                    sso.Dispose();
                }
            }
            return success;
        }

        /// <summary>
        /// Signs in with one account through the given provider and obtains a ticket for the
        /// LoginAsUserName user; only repository name or connection string are supported as
        /// sources.
        /// </summary>
        public bool LoginAs(string repositoryName, string userName, string password, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string LoginAsUserName)
        {
            AlnoLix.SSO.SSOAuthentication sso = null;
            string ticket = String.Empty;
            bool success = false;
            try
            {
                if (this.m_UseConnString)
                {
                    this.m_CosName = String.Empty;
                    sso = new AlnoLix.SSO.SSOAuthentication(this.m_ConnString, this.m_ProviderType, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                else
                {
                    this.m_CosName = repositoryName;
                    sso = new AlnoLix.SSO.SSOAuthentication(repositoryName, m_resetSsoDataLink, m_AllowDatabaseUpdate);
                }
                if (sso != null)
                {
                    ticket = sso.LoginAs(userName, password, SsoCustomProvider,LoginAsUserName);
                    this.m_UserObjectID = sso.GetTreeRootUserId();
                    sso.Close();
                    // Uses the repository name even for a connection-string instance, where
                    // LoginTicketHelper connects through the connection string instead.
                    success = LoginTicket(repositoryName,ticket);
                }
            }
            catch (SsoSecurityValidatorException e)
            {
                throw e;
            }
            finally
            {
                if (sso != null)
                {
                    sso.Dispose();
                }
            }
            return success;
        }

        public bool CallIsCOSAdminSet()
        {
            // Uses Data without a null test, so it requires a login.
            return this.Data.CallIsCosAdminSet();
        }

        public bool GetInheritedPermission(Permission Source)
        {
            // A null permission answers false without touching the data object.
            if (Source == null)
            {
                return false;
            }
            // The permission's identification is upper-cased before the check, matching the form
            // used for user and group IDs elsewhere in this class.
            return this.Data.HasPermission(Source.Identification().ToString().ToUpper());
        }

        public bool GetInheritedPermission(Guid PermissionID)
        {
            // Requires a login, as Data is dereferenced without a test.
            return this.Data.HasPermission(PermissionID.ToString().ToUpper());
        }

        #endregion

        #region Transactions
        public void BeginTransaction()
        {
            // Does nothing when not connected; otherwise starts a transaction on the main object,
            // then on the SSO side.
            if (this.Connected)
            {
                ((AlnoLix.ServerAPI.Database.IDbTransaction)this.m_Data).BeginTransaction();
                // With a Combined SSO database the SSO side is the main object itself, so a second
                // BeginTransaction is skipped.
                if (((ISsoConnString)this.m_Data).SsoDatabaseType() != DatabaseProviderType.Combined)
                {
                    ((AlnoLix.ServerAPI.Database.IDbTransaction)this.SsoData).BeginTransaction();
                }
            }
        }

        public void BeginTransaction(String[] ObjectNames)
        {
            // Same as the parameterless overload, passing the object names to both sides.
            if (this.Connected)
            {
                ((AlnoLix.ServerAPI.Database.IDbTransaction)this.m_Data).BeginTransaction(ObjectNames);
                if (((ISsoConnString)this.m_Data).SsoDatabaseType() != DatabaseProviderType.Combined)
                {
                    ((AlnoLix.ServerAPI.Database.IDbTransaction)this.SsoData).BeginTransaction(ObjectNames);
                }
            }
        }

        public void CommitTransaction()
        {
            if (this.Connected)
            {
                // Records how far the commit got: 0 main commit not done, 1 main done with a
                // combined database, 2 main done and SSO commit started.
                int errorState = 0;
                try
                {
                    this.m_Data.CommitTransaction();
                    errorState = 1;
                    if (((ISsoConnString)this.m_Data).SsoDatabaseType() != DatabaseProviderType.Combined)
                    {
                        errorState = 2;
                        this.SsoData.CommitTransaction();
                    }
                }
                catch (DWCoreInvalidOperationException e)
                {
                    // Only when the main commit failed (state 0) with a separate SSO database is
                    // the SSO transaction rolled back; at state 2 the main data is already
                    // committed and the exception simply propagates.
                    if ((errorState == 0) && (((ISsoConnString)this.m_Data).SsoDatabaseType() != DatabaseProviderType.Combined))
                    {
                        this.SsoData.RollbackTransaction();
                    }
                    throw e;
                }
            }
        }

        public void RollbackTransaction()
        {
            if (this.Connected)
            {
                // Main object first, then the separate SSO object if one exists; nothing happens
                // when not connected.
                this.m_Data.RollbackTransaction();
                if (((ISsoConnString)this.m_Data).SsoDatabaseType() != DatabaseProviderType.Combined)
                {
                    this.SsoData.RollbackTransaction();
                }
            }
        }

        public bool InTransaction()
        {
            // True when either side has an open transaction; reading SsoData here may open the
            // separate SSO connection.
            return this.Connected && ((this.m_Data.InTransaction()) || (this.SsoData.InTransaction()));
        }

        public bool InnerTransactionRollbacked()
        {
            // Only the main data object is asked; the SSO side is not checked.
            return this.Connected && (this.m_Data.InnerTransactionRollbacked());
        }

        #endregion

        #region IGeneralAdministration Members
        Guid IGeneralAdministration.CreateExtendedProperty(string objectType, string columnName, string dataTypeName, string propertyName, string description)
        {
            Guid result = Guid.Empty;
            if (this.Connected)
            {
                // The administration members forward to the main data object and, when not
                // connected, do nothing or return Guid.Empty, false or null.
                result = ((IGeneralAdministration)this.m_Data).CreateExtendedProperty(objectType, columnName, dataTypeName, propertyName, description);
            }
            return result;
        }

        void IGeneralAdministration.DropExtendedProperty(Guid objectExtPropId, string objectType, string propertyName)
        {
            if (this.Connected)
            {
                ((IGeneralAdministration)this.m_Data).DropExtendedProperty(objectExtPropId, objectType, propertyName);
            }
        }

        Guid IGeneralAdministration.CreateExtendedProperty(string ObjectType, string ColumnName, ExtendedPropertyDataType dataType, string PropertyName, string Description)
        {
            Guid result = Guid.Empty;
            if (this.Connected)
            {
                result = ((IGeneralAdministration)this.m_Data).CreateExtendedProperty(ObjectType, ColumnName, dataType, PropertyName, Description);
            }
            return result;
        }

        bool IGeneralAdministration.ExistExtendedProperty(string objectType, string propertyName)
        {
            return this.Connected && (((IGeneralAdministration)this.m_Data).ExistExtendedProperty(objectType, propertyName));
        }

        void IGeneralAdministration.ProtocolAdministrationAction(string userName, string action, string module, string status)
        {
            if (this.Connected)
            {
                ((IGeneralAdministration)this.m_Data).ProtocolAdministrationAction(userName, action, module, status);
            }
        }

        void IGeneralAdministration.ChildNumberRangeReorganisation()
        {
            if (this.Connected)
            {
                ((IGeneralAdministration)this.m_Data).ChildNumberRangeReorganisation();
            }
        }

        void IGeneralAdministration.InsertCultureInfos()
        {
            if (this.Connected)
            {
                ((IGeneralAdministration)this.m_Data).InsertCultureInfos();
            }
        }

        void IGeneralAdministration.DatabaseInterfaceAction(string version, DatabaseInterfaceActionStyle action)
        {
            // Database interface and database information members also require the AdministerCOS
            // permission; without it they silently do nothing or return null or false.
            if (this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS))
            {
                ((IGeneralAdministration)this.m_Data).DatabaseInterfaceAction(version, action);
            }
        }

        IEnumerable<IDatabaseInterfaceInfo> IGeneralAdministration.DatabaseInterfaces
        {
            get 
            {
                if (this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS))
                {
                    return ((IGeneralAdministration)this.m_Data).DatabaseInterfaces;
                }
                return null;
            }
        }

        IDatabaseInterfaceInfo IGeneralAdministration.CurrentDatabaseInterface
        {
            get 
            {
                if (this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS))                
                {
                    return ((IGeneralAdministration)this.m_Data).CurrentDatabaseInterface;
                }
                return null;
            }
        }

        IEnumerable<IDatabaseInfo> IGeneralAdministration.LoadDatabaseInformation()
        {
            if (this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS))
            {
                return ((IGeneralAdministration)this.m_Data).LoadDatabaseInformation();
            }
            return null;
        }

        bool IGeneralAdministration.ExistDatabaseInterface(string version)
        {           
            bool exists = false;
            if (this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS))
            {
                exists = ((IGeneralAdministration)this.m_Data).ExistDatabaseInterface(version);
            }

            return exists;
        }


        void IGeneralAdministration.TransferAuthenticationObjectsToAuthorizationObjects()
        {
            if (this.Connected)
            {
                ((IGeneralAdministration)this.m_Data).TransferAuthenticationObjectsToAuthorizationObjects();
            }
        }

        void IGeneralAdministration.SynchronizeAuthorizationObjectWithSso()
        {
            if (this.Connected)
            {
                (this.m_Data as IGeneralAdministration).SynchronizeAuthorizationObjectWithSso();
            }
        }

        IEnumerable<IObjectHistoryInfo> IGeneralAdministration.GetHistoryInformation(DateTime? time)
        {
            if (this.Connected)
            {
                return ((IGeneralAdministration)this.m_Data).GetHistoryInformation(time);
            }
            return null;
        }

        void IGeneralAdministration.EnableHistory(string objecttype)
        {
            if (this.Connected)
            {
                ((IGeneralAdministration)this.m_Data).EnableHistory(objecttype);
            }
        }

        void IGeneralAdministration.DisableHistory(string objecttype)
        {
            ((IGeneralAdministration)this.m_Data).DisableHistory(objecttype);
        }

        bool IGeneralAdministration.DropHistory(string objectType, DateTime tillDate)
        {
            return ((IGeneralAdministration)this.m_Data).DropHistory(objectType, tillDate);
        }

        void IGeneralAdministration.InsertAuditEntry(int type, int application, string process, string message)
        {
            // Audit entries cannot be written through Root; the call always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        void IGeneralAdministration.CheckAndRefreshObjectList()
        {
            // Runs on the SSO data object, which may be created by this read; without a login
            // nothing happens.
            if (this.SsoData != null)
            {
                this.SsoData.CheckAndRefreshObjectList();
            }
        }
        #endregion

        #region IDWCoreRootBase Members

        public static Root RootFactory(IRootBase iroot, bool share)
        {
            // Returns the given root itself or a new Root logged in with its ticket; null when the
            // connection info cannot be decrypted.
            Root newRoot = null;
            // A temporary Root is created only to read this assembly's name and version.
            AssemblyName name = (AssemblyName)new Root().GetType().Assembly.GetName();
            // Sharing is allowed only when share is true and both roots come from the same
            // assembly version; the instance is then cast to Root and returned as is.
            if ((name.Version.ToString() == iroot.AssemblyVersion.ToString()) && (share != false))
            {
                return (Root)iroot;
            }
            else
            {
                ConnectionHelper conn = new ConnectionHelper();

                // Decrypts the settings produced by IRootBase.ConnectionInfo; a failed decrypt
                // leaves newRoot null.
                if (conn.Decrypt(iroot.ConnectionInfo))
                {
                    if (conn.UseConnectionString)
                    {
                        newRoot = new Root(conn.ConnectionString, conn.DatabaseType);
                        if ((newRoot != null) && (iroot.Connected))
                        {
                            // The connection-string root joins the source session through its
                            // ticket; the empty name is passed on, but LoginTicketHelper connects
                            // through the connection string.
                            newRoot.LoginTicket(string.Empty, iroot.Ticket);
                        }

                    }
                    else
                    {
                        newRoot = new Root();
                        if ((newRoot != null) && (iroot.Connected))
                        {
                            // The repository root logs in with the stored repository name and the
                            // same ticket, so both roots share one SSO session.
                            newRoot.LoginTicket(conn.Repository, iroot.Ticket);
                        }
                    }
                }

            }
            return newRoot;
        }
        #endregion

        #region IDWCoreRootBase Members

        bool IRootBase.Connected
        {
            get
            {
                return this.Connected;
            }
        }

        string IRootBase.ConnectionInfo
        {
            get
            {
                // Packs connection string, provider type, repository name and the
                // connection-string flag and encrypts them; RootFactory decrypts the same fields
                // to rebuild a root.
                ConnectionHelper info = new ConnectionHelper();
                info.ConnectionString = this.m_ConnString;
                info.DatabaseType = this.m_ProviderType;
                info.Repository = this.m_CosName;
                info.UseConnectionString = this.m_UseConnString;
                return info.Encrypt();
            }
        }

        Version IRootBase.AssemblyVersion
        {
            get
            {
                // Version of the assembly defining this type; RootFactory compares it to decide
                // whether an instance can be shared.
                Assembly assembly = this.GetType().Assembly;
                return ((AssemblyName)assembly.GetName()).Version;
            }
        }

        string IRootBase.Ticket
        {
            get
            {
                return this.m_Ticket;
            }
        }
        #endregion

        #region IImportExport Members

        public bool Import(string importFile)
        {
            // Imports a project file into the database of the current session; the Data cast to
            // DWCoreDataObject requires a login.
            Replication rep = new Replication();
            DatabaseProviderType databaseType = ((DWCoreDataObject)Data).DatabaseType;
            string connectionString = ((DWCoreDataObject)Data).ConnectionString;
            rep.SetTargetConnection(connectionString, databaseType);
            // On success the cached Projects collection is refreshed so the imported project is
            // visible without a new login.
            if (rep.Import(Guid.Empty, null, Project.ObjectName(), importFile))
            {
                this.Projects.Refresh(true);
                return true;
            }
            return false;
        }

        #endregion

        #region Functions for designer
        public bool ExportDataForDesigner(string sAleaID, string sApplicationBookingStoreID, string sExportFilepath)
        {
            // Returns true or throws: any exception is rethrown, so false never reaches the
            // caller.
            bool bSuccess = true;
            DWCoreCopyData oCopyData = null;

            try
            {
                // Without a login the designer export throws a dedicated exception instead of
                // working on a null data object.
                if (!Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                oCopyData = new DWCoreCopyData(Data);
                oCopyData.AleaId = sAleaID;
                oCopyData.ApplicationBookingStoreId = sApplicationBookingStoreID;
                // Target data is loaded for the given IDs before Serialize writes the result to
                // the export path.
                oCopyData.LoadTargetData();
                oCopyData.Serialize(sExportFilepath);
            }
            catch (Exception ex)
            {
                bSuccess = false;
                throw ex;
            }
            return bSuccess;
        }

        public bool ImportDataForDesigner(string sAleaID, string sApplicationBookingStoreID, TransferOperation eSSOTransferOperation, TransferOperation eCOSTransferOperation, TransferOperation eAPMTransferOperation, TransferOperation eABSTransferOperation, string sImportFile, bool bAlwaysUpdatePassword)
        {
            // Imports a serialized designer file with a separate transfer operation for each of
            // the four data areas.
            bool bSuccess = true;
            DWCoreCopyData oCopyData = null;

            try
            {
                if (!Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                oCopyData = new DWCoreCopyData(Data);
                // The deserialized file becomes the source and the current session's data the
                // target.
                oCopyData.SourceDwCoreCopyData = DWCoreCopyData.DeSerialize(sImportFile);
                oCopyData.SsoTransferOperation = eSSOTransferOperation;
                oCopyData.CosTransferOperation = eCOSTransferOperation;
                oCopyData.ApmTransferOperation = eAPMTransferOperation;
                oCopyData.AbsTransferOperation = eABSTransferOperation;
                oCopyData.AleaId = sAleaID;
                oCopyData.ApplicationBookingStoreId = sApplicationBookingStoreID;
                oCopyData.AlwaysUpdatePassword = bAlwaysUpdatePassword;
                // LoadTargetData must run before TransferData, which returns the method's result;
                // exceptions are rethrown, not turned into false.
                oCopyData.LoadTargetData();
                bSuccess = oCopyData.TransferData();
            }
            catch (DWCoreNotSupportedDatabaseVersionException ex)
            {
                bSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                bSuccess = false;
                throw ex;
            }
            return bSuccess;
        }

        /// <summary>
        /// Same as ImportDataForDesigner with Copy chosen for all four areas.
        /// </summary>
        public bool ImportDataForDesignerCopyAll(string sAleaID, string sApplicationBookingStoreID, string sImportFile, bool bAlwaysUpdatePassword)
        {
            bool bSuccess = true;
            DWCoreCopyData oCopyData = null;

            try
            {
                if (!Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                oCopyData = new DWCoreCopyData(Data);
                oCopyData.SourceDwCoreCopyData = DWCoreCopyData.DeSerialize(sImportFile);
                oCopyData.SsoTransferOperation = TransferOperation.Copy;
                oCopyData.CosTransferOperation = TransferOperation.Copy;
                oCopyData.ApmTransferOperation = TransferOperation.Copy;
                oCopyData.AbsTransferOperation = TransferOperation.Copy;
                oCopyData.AleaId = sAleaID;
                oCopyData.ApplicationBookingStoreId = sApplicationBookingStoreID;
                oCopyData.AlwaysUpdatePassword = bAlwaysUpdatePassword;
                oCopyData.LoadTargetData();
                bSuccess = oCopyData.TransferData();
            }
            catch (DWCoreNotSupportedDatabaseVersionException ex)
            {
                bSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                bSuccess = false;
                throw ex;
            }
            return bSuccess;
        }

        /// <summary>
        /// Same as ImportDataForDesigner with Replace chosen for all four areas.
        /// </summary>
        public bool ImportDataForDesignerReplaceAll(string sAleaID, string sApplicationBookingStoreID, string sImportFile, bool bAlwaysUpdatePassword)
        {
            bool bSuccess = true;
            DWCoreCopyData oCopyData = null;

            try
            {
                if (!Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                oCopyData = new DWCoreCopyData(Data);
                oCopyData.SourceDwCoreCopyData = DWCoreCopyData.DeSerialize(sImportFile);
                oCopyData.SsoTransferOperation = TransferOperation.Replace;
                oCopyData.CosTransferOperation = TransferOperation.Replace;
                oCopyData.ApmTransferOperation = TransferOperation.Replace;
                oCopyData.AbsTransferOperation = TransferOperation.Replace;
                oCopyData.AleaId = sAleaID;
                oCopyData.ApplicationBookingStoreId = sApplicationBookingStoreID;
                oCopyData.AlwaysUpdatePassword = bAlwaysUpdatePassword;
                oCopyData.LoadTargetData();
                bSuccess = oCopyData.TransferData();
            }
            catch (DWCoreNotSupportedDatabaseVersionException ex)
            {
                bSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                bSuccess = false;
                throw ex;
            }
            return bSuccess;
        }

        #endregion
    }
}
