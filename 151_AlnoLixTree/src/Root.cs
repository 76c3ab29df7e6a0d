/*
 * Manages one session against a repository database, opened either from a repository name or
 * registration or from a stored connection string. Every successful login ends in
 * LoginTicketHelper, which opens the main data object and logs in with a ticket. The username,
 * password and custom-provider paths first get that ticket as a security signature from an
 * SSOAuthentication instance. Collections built lazily through the factory read through the main
 * data object. A second SSO data object is opened on demand and follows transactions, while
 * CloseConnections and ClearInternal drop everything on logout or re-login.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Repository.Sso;
    using QuateTo.Tools.Authentication;
    using AlnoLix.LogAPI;
    using AlnoLix.SSO;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerConnect;
    using AlnoLix.ServerLibrary;
    using AlnoLix.Tools;
    using AlnoLix.Tools.Configuration;
    using AlnoLix.Tools.Log;
    using System;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    
    /// <summary>
    /// Administration members forward to the data object only while connected, and the IRootBase
    /// members let RootFactory either reuse this instance or rebuild an equivalent one from its
    /// encrypted connection info and ticket.
    /// </summary>
    public sealed class Root : IDWCoreAdministration, IRootBase
    {
        // Fields
        private ClassFactoryManager              m_FactoryManager;
        /// <summary>
        /// Chooses how every login opens its connection: false after the parameterless constructor,
        /// where a repository name or registration is used, and true after the two-argument
        /// constructor, where m_ConnString and m_ProviderType are used instead.
        /// </summary>
        private bool                             m_UseConnString = false;
        private AlnoLix.Tools.Configuration.DatabaseProviderType             m_ProviderType;
        private string                           m_ConnString = string.Empty;
        /// <summary>
        /// Repository name of the current session, taken from the registration or name given to a
        /// login; set to empty in connection-string mode and by Logout, returned by Name and packed
        /// into ConnectionInfo.
        /// </summary>
        private string                           m_CosName = string.Empty;
        private bool                             m_CreateUniqueNames;
        /// <summary>
        /// Created on first use of Cache and disposed and set to null by ClearInternal, so a new
        /// session gets a fresh cache.
        /// </summary>
        private CacheManager                     _cache;
        /// <summary>
        /// Main data object; null whenever no login has succeeded, so most members below check it
        /// or Connected before forwarding a call.
        /// </summary>
        private IDWCoreDataObject                m_Data;
        private bool                             m_IndexerThrowsException = true;
        /// <summary>
        /// SSO data object: either the same reference as m_Data or a separately opened object,
        /// which CloseConnections closes only in the second case.
        /// </summary>
        private IDWCoreDataObject                m_SsoData;
        /// <summary>
        /// Filled from m_Data.UserID() after a successful ticket or shared-connection login and
        /// reset to Guid.Empty by Logout.
        /// </summary>
        private Guid                             m_UserID;
        /// <summary>
        /// Filled from GetTreeRootUserId during the password and custom-provider logins, before the
        /// ticket login runs; UserObjectID returns it only while connected.
        /// </summary>
        private Guid                             m_UserObjectID;
        /// <summary>
        /// Set true only after a successful ticket or shared-connection login; cleared at the start
        /// of every ticket login and by Logout.
        /// </summary>
        private bool                             m_Connected;
        /// <summary>
        /// Lazily created collections and helpers, each built on first access and all set back to
        /// null by ClearInternal so the next session reloads them.
        /// </summary>
        private SsoManagement                    m_SsoMngt;
        private AuthorizationObjects             m_AuthObjs;
        private Projects                         m_Projects;
        private TypeInfo                         m_TypeInfo;
        private XMLTypes                         m_XMLTypes;
        private Settings                         m_Settings;
        private SettingValues                    m_SettingValues;
        private AuthorizationSettingValues       m_AuthorizationSettingValues;
        private Permissions                      m_Permissions;
        private DatabaseProviders                m_DatabaseProviders;
        private RepositoryRoles                  m_RepositoryRoles;
        /// <summary>
        /// Passed to every Login of a data object and pushed to already open data objects by the
        /// Culture setter.
        /// </summary>
        private string                           m_Culture = string.Empty;
        /// <summary>
        /// One-way switch set by AllowDatabaseUpdate and handed to every SSOAuthentication created
        /// by the login helpers; nothing here sets it back to false.
        /// </summary>
        private bool                             m_AllowDatabaseUpdate;
        /// <summary>
        /// When true, SsoData reuses m_Data instead of opening a separate SSO connection, and a
        /// ticket login succeeds only with the AdministerSSOLink permission; written only through
        /// the private UseLocalSSO setter.
        /// </summary>
        private bool                             m_resetSsoDataLink;
        /// <summary>
        /// Ticket of the current session; stored after a successful login, reused for the separate
        /// SSO login in SsoData and read by RootFactory through IRootBase.
        /// </summary>
        private string                           m_Ticket = string.Empty;
        private RegisterredApplications          m_RegisterredApplications;
        private bool                             m_AllowSetterToRefreshMember;
        
        // Methods
        public Root()
        {
            // Repository-name mode: the repository is supplied later to each login call.
            this.m_UseConnString = false;
            this.m_FactoryManager = new ClassFactoryManager(this);
        }
        
        /// <summary>
        /// Connection-string mode: every later login opens this connection, while repository
        /// arguments given to a login still decide which Login overload of the data object is
        /// called.
        /// </summary>
        public Root(string ConnectionString, AlnoLix.Tools.Configuration.DatabaseProviderType ProviderType)
        {
            this.m_ConnString = ConnectionString;
            this.m_ProviderType = ProviderType;
            this.m_UseConnString = true;
            this.m_FactoryManager = new ClassFactoryManager(this);
        }
        
        // Properties
        public static string[] ActualConfigurations => DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations
            .Select(registration => registration.Name).ToArray();

		public string Name => this.m_CosName;
        
        public ClassFactoryManager Factory => this.m_FactoryManager;
        
        /// <summary>
        /// Created on first access and recreated after ClearInternal has disposed it.
        /// </summary>
        internal CacheManager Cache => _cache ?? (_cache = new CacheManager());

        /// <summary>
        /// The setter updates the data objects that are already open; data objects opened later
        /// receive the value through their Login call.
        /// </summary>
        public string Culture
        {
            get { return this.m_Culture; }
            set
            {
                this.m_Culture = value;
                if (this.m_Data != null)
                {
                    this.m_Data.Culture(this.m_Culture);
                }
                if (this.m_SsoData != null)
                {
                    this.m_SsoData.Culture(this.m_Culture);
                }
            }
        }
        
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

        /// <summary>
        /// Reads the time through SsoData, so the first call can open the separate SSO connection;
        /// returns DateTime.MinValue when no session is open.
        /// </summary>
        public DateTime GetDatabaseTime()
        {
            if (SsoData != null)
            {
				return SsoData.GetCurrentDBTime();
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Returns an empty string instead of throwing when no data object is open; GetDBDateFormat
        /// below behaves the same way.
        /// </summary>
        public string GetDBDateConverter()
        {
            if (this.Data != null)
            {
                return this.Data.GetDBDateConverter();
            }
            return string.Empty;
        }

        public string GetDBDateFormat()
        {
            if (this.Data != null)
            {
                return this.Data.GetDBDateFormat();
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Returns 0 when no data object is open, which cannot be told apart from a session with
        /// nothing checked out.
        /// </summary>
        public int GetNumberOfCheckedOutObjects()
        {
            int num = 0;
            if (this.m_Data != null)
            {
                num = this.m_Data.GetNumberOfCheckedOutObjects();
            }
            return num;
        }

        /// <summary>
        /// Same fallback of 0 as above, but asks the data object for its overall count.
        /// </summary>
        public int GetTotalNumberOfCheckedOutObjects()
        {
            int num = 0;
            if (this.m_Data != null)
            {
                num = this.m_Data.GetNumberOfCheckedOutObjectsOverall();
            }
            return num;
        }
        
        /// <summary>
        /// The setter updates the open data objects right away, and LoginTicketHelper copies the
        /// stored value to each new m_Data after a successful login, so setting it before login
        /// also takes effect.
        /// </summary>
        public bool CreateUniqueNames
        {
            get
            {
                return this.m_CreateUniqueNames;
            }
            set
            {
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
        }
        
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
        
        internal IDWCoreDataObject Data => this.m_Data;


		/// <summary>
		/// Opens the SSO data object lazily on first access and returns null while m_Data is null.
		/// </summary>
		internal IDWCoreDataObject SsoData
        {
            get
            {
                if ((this.m_SsoData == null) && (this.m_Data != null))
                {
                    AlnoLix.Tools.Configuration.DatabaseProviderType type = ((IDWCoreAdmin)this.m_Data).SSODatabaseType();
                    // None means there is no separate SSO database; with the reset flag set, the
                    // main connection is reused as well, so both fields hold the same object and
                    // it is closed only once.
                    if ((type == AlnoLix.Tools.Configuration.DatabaseProviderType.None) || this.m_resetSsoDataLink)
                    {
                        this.m_SsoData = this.m_Data;
                    }
                    else
                    {
                        // A separate SSO database is opened from the connection string and
                        // provider type that the main data object reports, and it is logged in
                        // with an empty name, the current session ticket and the culture.
                        string connectionString = ((IDWCoreAdmin)this.m_Data).SSOConnectionString();
                        DWCoreDataConnect connect1 = new DWCoreDataConnect(connectionString, type);
                        this.m_SsoData = connect1.GetDataObject();
                        this.m_SsoData.Login(string.Empty, this.m_Ticket, this.m_Culture);
                    }
                }
                return this.m_SsoData;
            }
        }
        
        internal Guid UserID => this.m_UserID;
        
        /// <summary>
        /// Guid.Empty while disconnected, even if a password login has already stored a value in
        /// m_UserObjectID.
        /// </summary>
        public Guid UserObjectID
        {
            get
            {
                if (this.m_Connected)
                {
                    return this.m_UserObjectID;
                }
                return Guid.Empty;
            }
        }
        
        public bool Connected => this.m_Connected;
        
        /// <summary>
        /// Asks the main data object only while connected, so Guid.Empty means there is no session.
        /// </summary>
        public Guid CosID
        {
            get
            {
                if (this.Connected)
                {
                    return this.m_Data.CosID();
                }
                return Guid.Empty;
            }
        }
        
        /// <summary>
        /// Looks the current user up by UserID in the full AuthorizationObjects collection, which
        /// is loaded on the first call.
        /// </summary>
        public AuthorizationObject User()
        {
            if  (this.Connected)
            {
                return this.AuthorizationObjects[this.UserID];
            }
            return null;
        }
        
        /// <summary>
        /// Builds an OR filter over the user's own ID and the ID of every group returned for the
        /// user, then initialises a new collection with it. With user id abc and groups g1 and g2
        /// the filter is prefix+ID='ABC' OR prefix+ID='G1' OR prefix+ID='G2', where prefix is
        /// WC_PREFIX.
        /// </summary>
        public AuthorizationObjects AuthorizationObjectsOfUser()
        {
            if (!this.Connected)
            {
                return null;
            }
            // The user's own ID comes first, so each group can be appended with a leading " OR "
            // and no separator needs trimming.
            string sFilter = DataObjectBase.WC_PREFIX + @"ID='" + this.UserID.ToString().ToUpper() + @"'";
            AuthorizationObjects structure = this.Factory.CreateAuthorizationObjects(null, true);
            DataTable authorizationGroups = this.m_Data.GetAuthorizationGroups(this.UserID.ToString().ToUpper());
            // A null table leaves the filter with the user's own ID only.
            if (authorizationGroups != null)
            {
                StringBuilder builder = new StringBuilder();
                foreach (DataRow row in authorizationGroups.Rows)
                {
                    string str2 = DataObjectBase.WC_PREFIX + @"ID='" + row["ID"].ToString().ToUpper() + @"'";
                    builder.Append(" OR ");
                    builder.Append(str2);
                }
                sFilter = sFilter + builder.ToString();
            }
            structure.Init(sFilter);
            return structure;
        }
        
        /// <summary>
        /// Same filter construction as the overload above, but for the given object instead of the
        /// logged-in user; ao must not be null while connected, since ao.ID is read without a
        /// check.
        /// </summary>
        public AuthorizationObjects AuthorizationObjectsOfUser(AuthorizationObject ao)
        {
            if (!this.Connected)
            {
                return null;
            }
            string sFilter = DataObjectBase.WC_PREFIX + @"ID='" + ao.ID.ToString().ToUpper() + @"'";
            AuthorizationObjects objects3 = this.Factory.CreateAuthorizationObjects(null, true);
            DataTable authorizationGroups = this.m_Data.GetAuthorizationGroups(ao.ID.ToString().ToUpper());
            if (authorizationGroups != null)
            {
                StringBuilder builder = new StringBuilder();
                foreach (DataRow row in authorizationGroups.Rows)
                {
                    string str2 = DataObjectBase.WC_PREFIX + @"ID='" + row["ID"].ToString().ToUpper() + @"'";
                    builder.Append(" OR ");
                    builder.Append(str2);
                }
                sFilter = sFilter + builder.ToString();
            }
            objects3.Init(sFilter);
            return objects3;
        }
        
        /// <summary>
        /// Created directly with this instance rather than through the factory, and kept until
        /// ClearInternal.
        /// </summary>
        public SsoManagement SsoManagement
        {
            get
            {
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
                    this.m_TypeInfo = new TypeInfo(this);
                }
                return this.m_TypeInfo;
            }
        }
        
        /// <summary>
        /// Created through the factory and initialised once with an empty filter; later calls
        /// return the same cached instance until ClearInternal.
        /// </summary>
        public Projects Projects
        {
            get
            {
                if (this.m_Projects == null)
                {
                    this.m_Projects = this.Factory.CreateProjects(null, false);
                    this.m_Projects.Init(string.Empty);
                }
                return this.m_Projects;
            }
        }
        
        /// <summary>
        /// A null filter returns the shared cached collection, and any other filter builds a new
        /// collection that is not cached. Unlike SelectSettingValues, a non-null filter whose text
        /// is empty still builds a new collection.
        /// </summary>
        public Projects SelectProjects(SelectionFilters filters)
        {
            if (filters == null)
            {
                return this.Projects;
            }
            Projects projects = this.Factory.CreateProjects(null, false);
            projects.Init(filters.ToString());
            return projects;
        }

        public RegisterredApplications RegisterredApplications
        {
            get
            {
                if (this.m_RegisterredApplications == null)
                {
                    this.m_RegisterredApplications = this.Factory.CreateRegisterredApplications(null, false);
                    this.m_RegisterredApplications.Init(string.Empty);
                }
                return this.m_RegisterredApplications;
            }
        }
        
        public AuthorizationObjects AuthorizationObjects
        {
            get
            {
                if (this.m_AuthObjs == null)
                {
                    this.m_AuthObjs = this.Factory.CreateAuthorizationObjects(null, false);
                    this.m_AuthObjs.Init(string.Empty);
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
                    this.m_XMLTypes = this.Factory.CreateXMLTypes(null, false);
                    this.m_XMLTypes.Init(string.Empty);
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
                    this.m_Settings = this.Factory.CreateSettings(null, false);
                    this.m_Settings.Init(string.Empty);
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
                    this.m_SettingValues = this.Factory.CreateSettingValues(null, false);
                    this.m_SettingValues.Init(string.Empty);
                }
                return this.m_SettingValues;
            }
        }
        
        /// <summary>
        /// Both a null filter and a filter whose text is empty return the cached SettingValues; any
        /// other text builds a new collection on each call.
        /// </summary>
        public SettingValues SelectSettingValues(SelectionFilters filters)
        {
            string str = string.Empty;
            if (filters != null)
            {
                str = filters.ToString();
            }
            if (str == string.Empty)
            {
                return this.SettingValues;
            }
            SettingValues values = this.Factory.CreateSettingValues(null, false);
            values.Init(str);
            return values;
        }
        
        public AuthorizationSettingValues AuthorizationSettingValues
        {
            get
            {
                if (this.m_AuthorizationSettingValues == null)
                {
                    this.m_AuthorizationSettingValues = this.Factory.CreateAuthorizationSettingValues(null, false);
                    this.m_AuthorizationSettingValues.Init(string.Empty);
                }
                return this.m_AuthorizationSettingValues;
            }
        }
        
        /// <summary>
        /// Same rule as SelectSettingValues: null or empty filter text returns the cached
        /// collection, anything else a new one.
        /// </summary>
        public AuthorizationSettingValues SelectAuthorizationSettingValues(SelectionFilters filters)
        {
            string str = string.Empty;
            if (filters != null)
            {
                str = filters.ToString();
            }
            if (str == string.Empty)
            {
                return this.AuthorizationSettingValues;
            }
            AuthorizationSettingValues values = this.Factory.CreateAuthorizationSettingValues(null, false);
            values.Init(str);
            return values;
        }
        
        public Permissions Permissions
        {
            get
            {
                if (this.m_Permissions == null)
                {
                    this.m_Permissions = this.Factory.CreatePermissions(null, false);
                    this.m_Permissions.Init(string.Empty);
                }
                return this.m_Permissions;
            }
        }

		/// <summary>
		/// Unlike the collections above, the factory is called with true as the second argument.
		/// </summary>
		public DatabaseProviders DatabaseProviders
        {
            get
            {
                if (this.m_DatabaseProviders == null)
                {
                    this.m_DatabaseProviders = this.Factory.CreateDatabaseProviders(null, true);
                    this.m_DatabaseProviders.Init(string.Empty);
                }
                return this.m_DatabaseProviders;
            }
        }
        
        /// <summary>
        /// The factory's second argument is the negation of a permission check on the main data
        /// object, so m_Data must be open on the first access or the check throws.
        /// </summary>
        public RepositoryRoles RepositoryRoles
        {
            get
            {
                if (this.m_RepositoryRoles == null)
                {
                    bool flag = this.m_Data.HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E");
                    this.m_RepositoryRoles = this.Factory.CreateRepositoryRoles(null, !flag);
                    this.m_RepositoryRoles.Init(string.Empty);
                }
                return this.m_RepositoryRoles;
            }
        }
        
        public bool ResetSsoLink => this.m_resetSsoDataLink;
        
        /// <summary>
        /// Returns 0 and ignores the setter when no data object is open, so a timeout set before
        /// login is dropped, and each new login opens a new data object.
        /// </summary>
        public int CommandTimeout
        {
            get
            {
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
        /// Private wrapper over m_resetSsoDataLink; it is unrelated to the reflected UseLocalSSO
        /// property set in SetUseLocalSso.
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
        /// Reads the provider list through a short-lived SSOAuthentication for the named
        /// repository. The IsWorking of each provider is read while that connection is still open,
        /// before Close and the disposal at the end of the using block.
        /// </summary>
        public static ISsoProviderInformations GetCustomSsoProviders(string repositoryName)
        {
            using (SSOAuthentication authentication = new SSOAuthentication(repositoryName, false))
            {
                if (authentication != null)
                {
                    ISsoProviderInformations informations = authentication.GetSsoProviderInformations();
                    foreach (ISsoProviderInformation information in informations)
                    {
                        bool isWorking = information.IsWorking;
                    }
                    authentication.Close();
                    return informations;
                }
                return null;
            }
        }

        /// <summary>
        /// Same as the repository-name overload, but the authentication connects through a
        /// connection string and provider type.
        /// </summary>
        public static ISsoProviderInformations GetCustomSsoProviders(string ConnectionString, AlnoLix.Tools.Configuration.DatabaseProviderType ProviderType)
        {
            using (SSOAuthentication authentication = new SSOAuthentication(ConnectionString, ProviderType, false))
            {
                if (authentication != null)
                {
                    ISsoProviderInformations informations = authentication.GetSsoProviderInformations();
                    foreach (ISsoProviderInformation information in informations)
                    {
                        bool isWorking = information.IsWorking;
                    }
                    authentication.Close();
                    return informations;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Same as the repository-name overload, but the authentication connects through a
        /// repository registration.
        /// </summary>
        public static ISsoProviderInformations GetCustomSsoProviders(IRepositoryRegistration CommonObjectStore)
        {
            using (SSOAuthentication authentication = new SSOAuthentication(CommonObjectStore, false))
            {
                if (authentication != null)
                {
                    ISsoProviderInformations informations = authentication.GetSsoProviderInformations();
                    foreach (ISsoProviderInformation information in informations)
                    {
                        bool isWorking = information.IsWorking;
                    }
                    authentication.Close();
                    return informations;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the login control providers through a temporary SSOAuthentication, closed before
        /// the value is returned and disposed by the using block.
        /// </summary>
        public static COSLoginControlProviders GetCOSLoginControlProviders(string repositoryName)
        {
            using (SSOAuthentication authentication = new SSOAuthentication(repositoryName, false))
            {
                if (authentication != null)
                {
                    COSLoginControlProviders eProviders = authentication.COSLoginControlProviders;
                    authentication.Close();
                    return eProviders;
                }
                return null;
            }
        }

        /// <summary>
        /// Delegates with resetSsoLink set to false.
        /// </summary>
        public static COSLoginControlProviders GetCOSLoginControlProviders(string ConnectionString, AlnoLix.Tools.Configuration.DatabaseProviderType ProviderType)
        {
            return GetCOSLoginControlProviders(ConnectionString, ProviderType, false);
        }
        
        public static COSLoginControlProviders GetCOSLoginControlProviders(string ConnectionString, 
			AlnoLix.Tools.Configuration.DatabaseProviderType ProviderType, bool resetSsoLink)
        {
            using (SSOAuthentication authentication = new SSOAuthentication(ConnectionString, ProviderType, resetSsoLink))
            {
                if (authentication != null)
                {
                    COSLoginControlProviders eProviders = authentication.COSLoginControlProviders;
                    authentication.Close();
                    return eProviders;
                }
                return null;
            }
        }

       public static COSLoginControlProviders GetCOSLoginControlProviders(IRepositoryRegistration CommonObjectStore)
        {
            using (SSOAuthentication authentication = new SSOAuthentication(CommonObjectStore, false))
            {
                if (authentication != null)
                {
                    COSLoginControlProviders eProviders = authentication.COSLoginControlProviders;
                    authentication.Close();
                    return eProviders;
                }
                return null;
            }
        }
 
        /// <summary>
        /// Without an open session, opens a temporary data object, logs it in through LoginSso and
        /// points m_SsoData at it so SsoManagement reads through it, then closes it and clears both
        /// fields again. With a session, the repositoryName argument is ignored.
        /// </summary>
        public SsoManualUser GetBasicUser(string repositoryName, string userName)
        {
            SsoManualUser user = null;
            if (this.m_Data == null)
            {
                DWCoreDataConnect connect = null;
                connect = this.m_UseConnString ?
                              new DWCoreDataConnect(this.m_ConnString, this.m_ProviderType) :
                                  new DWCoreDataConnect(repositoryName);
                this.m_Data = connect.GetDataObject();
                ((IDWCoreSSO)this.m_Data).LoginSso(repositoryName, string.Empty, false);
                this.m_SsoData = this.m_Data;
                // ContainsName is checked before the indexer, so an unknown user name yields null
                // instead of an indexer lookup.
                if (this.SsoManagement.ManualUsers.ContainsName(userName))
                {
                    user = this.SsoManagement.ManualUsers[userName];
                }
                this.m_Data.Close();
                this.m_Data = null;
                this.m_SsoData = null;
                return user;
            }
            if (this.SsoManagement.ManualUsers.ContainsName(userName))
            {
                user = this.SsoManagement.ManualUsers[userName];
            }
            return user;
        }
        
        /// <summary>
        /// Follows the same temporary-connection pattern as GetBasicUser when no session is open;
        /// otherwise it reads the setting through the current session.
        /// </summary>
        public SsoSetting GetSsoSetting(string repositoryName)
        {
            if (this.m_Data == null)
            {
                DWCoreDataConnect connect = null;
	            connect = this.m_UseConnString ?
                              new DWCoreDataConnect(this.m_ConnString, this.m_ProviderType) :
                                  new DWCoreDataConnect(repositoryName);
                this.m_Data = connect.GetDataObject();
                ((IDWCoreSSO)this.m_Data).LoginSso(repositoryName, string.Empty, false);
                this.m_SsoData = this.m_Data;
                SsoSetting ssoSetting = this.SsoManagement.SsoSetting;
                this.m_Data.Close();
                this.m_Data = null;
                this.m_SsoData = null;
                return ssoSetting;
            }
            return this.SsoManagement.SsoSetting;
        }

        /// <summary>
        /// Disposes the cache and drops every lazily built collection, so the next access after a
        /// new login rebuilds them from the new data object.
        /// </summary>
        private void ClearInternal()
        {
            if (this._cache != null)
            {
                this._cache.Dispose();
                this._cache=null;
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
            this.m_RepositoryRoles = null;
        }
        
        /// <summary>
        /// Same as Logout; the result of Logout is discarded.
        /// </summary>
        public void Clear()
        {
            this.Logout();
        }
        
        public void AllowDatabaseUpdate()
        {
            this.m_AllowDatabaseUpdate = true;
        }
        
        public bool LoginTicket (string repositoryName, string ticket)
        {
            return LoginTicketHelper(null, repositoryName, ticket);
        }

        public bool LoginTicket(IRepositoryRegistration CommonObjectStore, string ticket)
        {
            return LoginTicketHelper(CommonObjectStore, null, ticket);
        }

        /// <summary>
        /// Common ticket login. It first clears the ticket and the connected flag and closes any
        /// previous connections, so a failed attempt leaves the Root logged out rather than in its
        /// earlier session. It then opens the data object, logs in, enforces the SSO-link
        /// permission when the reset flag is set, and stores the session data only on success.
        /// </summary>
        private bool LoginTicketHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string ticket)
        {
            bool succeed = false;
            this.m_Ticket = string.Empty;
            this.m_Connected = false;
            this.CloseConnections();
            // Connection-string mode takes precedence for opening the connection, even when a
            // registration or name is also given.
            if (this.m_UseConnString)
            {
                this.m_CosName = string.Empty;
                DWCoreDataConnect connect1 = new DWCoreDataConnect(this.m_ConnString, this.m_ProviderType);
                this.m_Data = connect1.GetDataObject();
            }
            else
            {
                DWCoreDataConnect connect2 = null;
                // In repository mode one of CommonObjectStore or repositoryName must be non-null;
                // otherwise connect2 stays null and GetDataObject throws.
                if (CommonObjectStore != null)
                {
                    this.m_CosName = CommonObjectStore.Name;
                    connect2 = new DWCoreDataConnect(CommonObjectStore);
                }
                else if (repositoryName != null)
                {
                    this.m_CosName = repositoryName;
                    connect2 = new DWCoreDataConnect(repositoryName);
                }
                this.m_Data = connect2.GetDataObject();
            }

            // The local-SSO switch is set on the new data object before Login, so the login itself
            // runs against the main database.
            if (this.m_resetSsoDataLink)
            {
                this.SetUseLocalSso(true);
            }

            // The registration wins over the name; in connection-string mode with neither given,
            // null is passed as the repository, and with no branch taken succeed stays false.
            if (CommonObjectStore != null)
            {
                succeed = this.m_Data.Login(CommonObjectStore, ticket, this.m_Culture);
            }
            else if (repositoryName != null)
            {
                succeed =  this.m_Data.Login(repositoryName, ticket, this.m_Culture);
            }
            else if (this.m_UseConnString)
            {
                succeed = this.m_Data.Login((string)null, ticket, this.m_Culture);
            }

            //Login must not be succeded if the sso connection must be redirected and the user doesn't have the corresponding permission for it
            if (this.m_resetSsoDataLink)
            {
                if (!GetInheritedPermission(PermissionID.RepositoryPermission.AdministerSSOLink))
                {
                    succeed = false;
                    this.Logout();
                }

                // Logout above sets m_Data to null, so the switch is turned back off only on a
                // data object that is still open.
                if (this.m_Data != null)
                {
                    this.SetUseLocalSso(false);
                }
            }

            // Ticket, user ID and the unique-names setting are taken over only here, so none of
            // them belong to a failed attempt.
            if (succeed)
            {
                this.m_Data.CreateUniqueNames = this.m_CreateUniqueNames;
                this.m_Ticket = ticket;
                this.m_UserID = this.m_Data.UserID();
                this.m_Connected = true;
                return true;
            }
            // On failure the data object is closed and dropped, while m_CosName keeps the name set
            // above.
            if (this.m_Data != null)
            {
                this.m_Data.Close();
                this.m_Data = null;
            }
            return false;
        }
        /// <summary>
        /// Sets the non-public instance bool property UseLocalSSO, without index parameters, on
        /// m_Data through reflection. If the property is not found nothing happens, and m_Data must
        /// derive from DWCoreDataObjectBase for Invoke to succeed.
        /// </summary>
        private void SetUseLocalSso(bool useLocalSso)
        {
            Type[] empty = Type.EmptyTypes;
            PropertyInfo property = typeof(DWCoreDataObjectBase).GetProperty("UseLocalSSO", BindingFlags.Instance | BindingFlags.NonPublic, null, typeof(bool), empty, null);
            if (property != null)
            {
                MethodInfo setMethod = property.GetSetMethod(true);
                setMethod.Invoke(m_Data, new object[] {useLocalSso});
            }
        }

        /// <summary>
        /// Ends the session and reports whether a data object was open to close.
        /// </summary>
        public bool Logout()
        {
            try
            {
                string changedObjectName = string.Empty;
                // Reading the user name can fail, since User() may load the whole authorization
                // collection, so any exception there is swallowed and the name stays empty in the
                // log line.
                try
                {
                    if (this.User() != null)
                    {
                        changedObjectName = this.User().Name;
                    }
                } catch
                {
                }
                LOG.WriteInfo(LogDWCore.Logout, "Root.Logout (" +  changedObjectName + ")");
                LOG.WriteDebug(LogDWCore.Debug, "Root.Logout");
                // Session state is cleared before the connections close, so Connected is already
                // false even if a Close call throws.
                this.m_CosName = string.Empty;
                this.m_Connected = false;
                this.m_Ticket = string.Empty;
                this.m_UserID = Guid.Empty;
	            this.m_UserObjectID = Guid.Empty;
                return this.CloseConnections();
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Closes and drops both data objects and the cached collections; shared by Logout and by a
        /// new ticket login. Returns false when there was no data object to close.
        /// </summary>
        private bool CloseConnections()
        {
            // A distinct SSO object is closed here; when it shares m_Data, the single Close below
            // covers both.
            if ((this.m_SsoData != null) && (this.m_SsoData != this.m_Data))
            {
                this.m_SsoData.Close();
            }
            this.m_SsoData = null;
            // ClearInternal runs only when m_Data was open, so the cached collections are dropped
            // only together with a live data object.
            if (this.m_Data == null)
            {
                return false;
            }
            this.m_Data.Close();
            this.m_Data = null;
            this.ClearInternal();
            return true;
        }
       
        public string Ticket => this.m_Ticket;
        
        /// <summary>
        /// Returns -1 when no data object is open.
        /// </summary>
        public int GetCurrentConnectionID()
        {
            if (this.m_Data != null)
            {
                return this.m_Data.CurrentConnectionID;
            }
            return -1;
        }
        
        /// <summary>
        /// Attaches a new data object to an existing connection given by its id and ticket, instead
        /// of opening a connection. The call is ignored while connected; m_CosName and
        /// m_UserObjectID are not set by this path.
        /// </summary>
        public bool LoginWithSharedConnection(string Ticket, int sharedConnectionID)
        {
            if (!this.m_Connected)
            {
                this.m_Data = new DWCoreDataObject();
                if (this.m_Data.SetSharedConnection(sharedConnectionID, Ticket))
                {
                    this.m_Ticket = Ticket;
                    this.m_UserID = this.m_Data.UserID();
                    this.m_Connected = true;
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// The repository-name and registration overloads below all route to LoginHelper with no
        /// new password, no change-password flag and an optional application context.
        /// </summary>
        public bool Login(string repositoryName, string userName, string password)
        {
            return this.LoginHelper(null, repositoryName, userName, password, null, false, null);
        }

        public bool Login(string repositoryName, string userName, string password, string applicationContext)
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
        
        /// <summary>
        /// Logs in with the old password and sets the new one in the same SSO call, then continues
        /// with the normal ticket login.
        /// </summary>
        public bool LoginAndChangePassword(string repositoryName, string userName, string oldPassword, string newPassword)
        {
            return this.LoginHelper(null, repositoryName, userName, oldPassword, newPassword, true, null);
        }
        public bool LoginAndChangePassword(IRepositoryRegistration CommonObjectStore, string userName, string oldPassword, string newPassword)
        {
            return this.LoginHelper(CommonObjectStore, null, userName, oldPassword, newPassword, true, null);
        }
        
        /// <summary>
        /// Forwards to the full helper with no custom provider, no additional parameters and
        /// isLoginCustom false, so only the password or change-password branch can run.
        /// </summary>
        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName, 
            string password, string newPassword, bool isChangePassword, string applicationContext)
        {
            return this.LoginHelper(CommonObjectStore, repositoryName, userName, password, newPassword, isChangePassword, 
                                    null, null, false, false, applicationContext);
        }
        public bool DisableAcount(string repositoryName, string userName, string password)
        {
            return this.DisableAcountHelper(null, repositoryName, userName, password);
        }

        public bool DisableAcount(IRepositoryRegistration CommonObjectStore, string userName, string password)
        {
            return this.DisableAcountHelper(CommonObjectStore, null, userName, password);
        }

        /// <summary>
        /// Opens an SSOAuthentication the same way as the login helper and lets it log in and
        /// disable the account. If the authentication object reports itself still connected, this
        /// Root's own session is logged out as well. The authentication object is disposed in
        /// finally, and m_CosName is set even though no session is opened.
        /// </summary>
        private bool DisableAcountHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName,
            string password)
        {
            SSOAuthentication authentication = null;
            bool flag = false;
            try
            {
                // Connection-string mode wins over a registration, and a registration wins over a
                // name; with none of them, flag stays false.
                if (this.m_UseConnString)
                {
                    this.m_CosName = string.Empty;
                    authentication = new SSOAuthentication(this.m_ConnString, this.m_ProviderType, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                else if (CommonObjectStore != null)
                {
                    this.m_CosName = CommonObjectStore.Name;

                    authentication = new SSOAuthentication(CommonObjectStore, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                else if (repositoryName != null)
                {
                    this.m_CosName = repositoryName;
                    authentication = new SSOAuthentication(repositoryName, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }

                if (authentication != null)
                {
                    flag = authentication.LoginAndDisableAccount(userName, password);
                }
                if (authentication != null && authentication.Connected)
                {
                    this.Logout();
                }
            }
            finally
            {
                if (authentication != null)
                {
                    authentication.Dispose();
                }
            }
            return flag;
        }
        
        /// <summary>
        /// The first four custom-provider overloads pass isUsernamePassword false, so the provider
        /// is asked to log in with only the application context.
        /// </summary>
        public bool Login(string repositoryName, ISsoProviderInformation SsoCustomProvider)
        {
            return this.LoginHelper(null, repositoryName, null, null, SsoCustomProvider, null, false, null);
        }

        public bool Login(string repositoryName, ISsoProviderInformation SsoCustomProvider, string applicationContext)
        {
            return this.LoginHelper(null, repositoryName, null, null, SsoCustomProvider, null, false,
                                    applicationContext);
        }
        
        public bool Login(IRepositoryRegistration CommonObjectStore, ISsoProviderInformation SsoCustomProvider)
        {
            return this.LoginHelper(CommonObjectStore, null, null, null, SsoCustomProvider, null, false, null);
        }
        
        public bool Login(IRepositoryRegistration CommonObjectStore, ISsoProviderInformation SsoCustomProvider, 
            string applicationContext)
        {
            return this.LoginHelper(CommonObjectStore, null, null, null, SsoCustomProvider, null, false,
                                    applicationContext);
        }
        
        /// <summary>
        /// These four overloads pass isUsernamePassword true, so the user name, password and
        /// additional parameters reach the provider.
        /// </summary>
        public bool Login(string repositoryName, ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
        {
            return this.LoginHelper(null, repositoryName, userName, password, SsoCustomProvider, AdditionalParameters, true, null);
        }

        public bool Login(string repositoryName, ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, 
            string applicationContext)
        {
            return this.LoginHelper(null, repositoryName, userName, password, SsoCustomProvider, AdditionalParameters, true, applicationContext);
        }

        public bool Login(IRepositoryRegistration CommonObjectStore, ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
        {
            return this.LoginHelper(CommonObjectStore, null, userName, password, SsoCustomProvider, AdditionalParameters, true, null);
        }

        public bool Login(IRepositoryRegistration CommonObjectStore, ISsoProviderInformation SsoCustomProvider,
            string userName, string password, string[] AdditionalParameters, string applicationContext)
        {
            return this.LoginHelper(CommonObjectStore, null, userName, password, SsoCustomProvider, AdditionalParameters, true, applicationContext);
        }
        
        /// <summary>
        /// Forwards with isLoginCustom true and no new password, so only the custom-provider branch
        /// of the full helper can run.
        /// </summary>
        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName,
            string password, ISsoProviderInformation SsoCustomProvider, string[] AdditionalParameters, bool isUsernamePassword, string applicationContext)
        {
			return this.LoginHelper(CommonObjectStore, repositoryName, userName, password, null, false, SsoCustomProvider,
									AdditionalParameters, isUsernamePassword, true, applicationContext);
         }

        /// <summary>
        /// Full login path. It authenticates through SSOAuthentication to get a security signature,
        /// takes the tree root user id, and closes the authentication. It then passes the signature
        /// as a ticket to LoginTicket, and the authentication is always disposed in finally.
        /// </summary>
        private bool LoginHelper(IRepositoryRegistration CommonObjectStore, string repositoryName, string userName,
            string password, string newPassword, bool isChangePassword, ISsoProviderInformation SsoCustomProvider,
            string[] AdditionalParameters, bool isUsernamePassword, bool isLoginCustom, string applicationContext)
        {
            SSOAuthentication sSO = null;
            string securitySignature = string.Empty;
            bool flag = false;
            try
            {
                // Same source precedence as in LoginTicketHelper; with neither a registration nor
                // a name in repository mode, sSO stays null and false is returned without an
                // exception.
                if (this.m_UseConnString)
                {
                    this.m_CosName = string.Empty;
                    sSO = new SSOAuthentication(this.m_ConnString, this.m_ProviderType, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                else if (CommonObjectStore != null)
                {
                    this.m_CosName = CommonObjectStore.Name;

                    sSO = new SSOAuthentication(CommonObjectStore, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                else if (repositoryName != null)
                {
                    this.m_CosName = repositoryName;
                    sSO = new SSOAuthentication(repositoryName, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                
                if (sSO != null)
                {
                    // Branch order: a custom provider beats a password change, which beats the
                    // plain user name and password login.
                    if (isLoginCustom)
                    {
                        if (isUsernamePassword)
                        {
                            securitySignature = sSO.LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, applicationContext);
                        }
                        else
                        {
                            securitySignature = sSO.LoginCustom(SsoCustomProvider, applicationContext);
                        }
                    }
                    else if (isChangePassword)
                    {
                        securitySignature = sSO.LoginAndChangePassword(userName, password, newPassword);
                    }
                    else
                    {
                        securitySignature = sSO.Login(userName, password, applicationContext);
                    }
                    // Read before Close; LoginTicketHelper does not touch m_UserObjectID, so this
                    // value survives the ticket login unless the SSO-link check logs out.
                    this.m_UserObjectID = sSO.GetTreeRootUserId();
                    sSO.Close();
                    if (CommonObjectStore != null)
                    {
                        flag = this.LoginTicket(CommonObjectStore, securitySignature);
                    }
                    else if (repositoryName != null)
                    {
                        flag = this.LoginTicket(repositoryName, securitySignature);
                    }
                    else if (this.m_UseConnString)
                    {
                        // The named arguments select the string overload, since a bare null would
                        // match both LoginTicket overloads.
                        flag = this.LoginTicket(repositoryName: null, ticket: securitySignature);
                    }
                }
            }
            catch (SSOSecurityValidatorException exception)
            {
                throw exception;
            }
            finally
            {
                if (sSO != null)
                {
                    sSO.Dispose();
                }
            }
            return flag;
        }
        
        /// <summary>
        /// Login as another user, checked through SSOAuthentication.LoginAs, with the resulting
        /// signature used as the ticket. There is no registration overload, and in
        /// connection-string mode repositoryName is still passed to LoginTicket and so to the data
        /// object's Login.
        /// </summary>
        public bool LoginAs(string repositoryName, string userName, string password, ISsoProviderInformation SsoCustomProvider, string LoginAsUserName)
        {
            SSOAuthentication authentication = null;
            string securitySignature = string.Empty;
            bool flag = false;
            try
            {
                if (this.m_UseConnString)
                {
                    this.m_CosName = string.Empty;
                    authentication = new SSOAuthentication(this.m_ConnString, this.m_ProviderType, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                else
                {
                    this.m_CosName = repositoryName;
                    authentication = new SSOAuthentication(repositoryName, this.m_resetSsoDataLink, this.m_AllowDatabaseUpdate);
                }
                
                if (authentication != null)
                {
                    securitySignature = authentication.LoginAs(userName, password, SsoCustomProvider, LoginAsUserName);
                    this.m_UserObjectID = authentication.GetTreeRootUserId();
                    authentication.Close();
                    flag = this.LoginTicket(repositoryName, securitySignature);
                }
            }
            catch (SSOSecurityValidatorException exception)
            {
                throw exception;
            }
            finally
            {
                if (authentication != null)
                {
                    authentication.Dispose();
                }
            }
            return flag;
        }
        
        /// <summary>
        /// Needs an open data object; unlike most members it has no Connected check.
        /// </summary>
        public bool CallIsCOSAdminSet()
        {
            return this.Data.CallIsCOSAdminSet();
        }
        
        /// <summary>
        /// A null permission returns false; otherwise its identification is sent as the upper-case
        /// hyphenated GUID text that Guid.ToString() produces, the same form used for IDs in
        /// AuthorizationObjectsOfUser. m_Data must be open.
        /// </summary>
        public bool GetInheritedPermission(Permission Source)
        {
            if (Source == null)
            {
                return false;
            }
            return this.m_Data.HasPermission(Source.Identification().ToString().ToUpper());
        }
        public bool GetInheritedPermission(Guid PermissionID)
        {
            return this.m_Data.HasPermission(PermissionID.ToString().ToUpper());
        }

        /// <summary>
        /// Returns null when not connected.
        /// </summary>
        public IDWCoreFastLoad ActivateFastLoad()
        {
            if (this.Connected)
            {
                return m_Data.ActivateFastLoad();
            }
            return null;
        }

        public void DeactivateFastLoad()
        {
            if (Connected)
            {
                m_Data.DeactivateFastLoad();
            }
        }

        /// <summary>
        /// The main transaction is started first, and the SSO data object gets its own only when
        /// the main database reports a separate SSO provider type.
        /// </summary>
        public void BeginTransaction()
        {
            if (this.Connected)
            {
                this.m_Data.BeginTransaction();
                if (((IDWCoreAdmin)this.m_Data).SSODatabaseType() != AlnoLix.Tools.Configuration.DatabaseProviderType.None)
                {
                    this.SsoData.BeginTransaction();
                }
            }
        }
        
        public void BeginTransaction(params string[] ObjectNames)
        {
            if (this.Connected)
            {
                this.m_Data.BeginTransaction(ObjectNames);
                if (((IDWCoreAdmin)this.m_Data).SSODatabaseType() != AlnoLix.Tools.Configuration.DatabaseProviderType.None)
                {
                    this.SsoData.BeginTransaction(ObjectNames);
                }
            }
        }
        
        /// <summary>
        /// num records progress: 0 means the main commit failed, 1 means it succeeded, and 2 means
        /// the SSO commit was started. Only a DWCoreInvalidOperationException with num 0 rolls the
        /// SSO transaction back. For example, a failure in the SSO commit leaves num at 2, so
        /// nothing is rolled back and the already committed main transaction stays. Other exception
        /// types pass through without any rollback.
        /// </summary>
        public void CommitTransaction()
        {
            if (this.Connected)
            {
                int num = 0;
                try
                {
                    this.m_Data.CommitTransaction();
                    num = 1;
                    if (((IDWCoreAdmin)this.m_Data).SSODatabaseType() != AlnoLix.Tools.Configuration.DatabaseProviderType.None)
                    {
                        num = 2;
                        this.SsoData.CommitTransaction();
                    }
                }
                catch (DWCoreInvalidOperationException exception)
                {
                    if ((num == 0) && (((IDWCoreAdmin)this.m_Data).SSODatabaseType() != AlnoLix.Tools.Configuration.DatabaseProviderType.None))
                    {
                        this.SsoData.RollbackTransaction();
                    }
                    throw exception;
                }
            }
        }

        /// <summary>
        /// Rolls back the main transaction, then the SSO one under the same provider-type condition
        /// used by BeginTransaction.
        /// </summary>
        public void RollbackTransaction()
        {
            if (this.Connected)
            {
                this.m_Data.RollbackTransaction();
                if (((IDWCoreAdmin)this.m_Data).SSODatabaseType() != AlnoLix.Tools.Configuration.DatabaseProviderType.None)
                {
                    this.SsoData.RollbackTransaction();
                }
            }
        }
        
        /// <summary>
        /// True if either data object has an open transaction; evaluating SsoData can open the
        /// separate SSO connection.
        /// </summary>
        public bool InTransaction()
        {
            return (this.Connected && (this.m_Data.InTransaction() || this.SsoData.InTransaction()));
        }

        /// <summary>
        /// Only the main data object is asked here.
        /// </summary>
        public bool InnerTransactionRollbacked()
        {
            return (this.Connected && this.m_Data.InnerTransactionRollbacked());
        }

        /// <summary>
        /// The explicit IDWCoreAdministration members forward to the data object only while
        /// connected and otherwise return Guid.Empty, false or null, or do nothing.
        /// </summary>
        Guid IDWCoreAdministration.CreateExtendedProperty(string ObjectType, string ColumnName, string DataTypeName, string PropertyName, string Description)
        {
            Guid empty = Guid.Empty;
            if (this.Connected)
            {
                empty = ((IDWCoreAdministration)m_Data).CreateExtendedProperty(ObjectType, ColumnName, DataTypeName, PropertyName, Description);
            }
            return empty;
        }
        
        void IDWCoreAdministration.DropExtendedProperty(Guid ObjectExtPropID, string ObjectType, string PropertyName)
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).DropExtendedProperty(ObjectExtPropID, ObjectType, PropertyName);
            }
        }

        Guid IDWCoreAdministration.CreateExtendedProperty(string ObjectType, string ColumnName, ExtendedPropertyDataType DataType, string PropertyName, string Description)
        {
            Guid empty = Guid.Empty;
            if (this.Connected)
            {
                empty = ((IDWCoreAdministration)m_Data).CreateExtendedProperty(ObjectType, ColumnName, DataType, PropertyName, Description);
            }
            return empty;
        }

        bool IDWCoreAdministration.ExistExtendedProperty(string ObjectType, string PropertyName)
        {
            return (this.Connected && ((IDWCoreAdministration)m_Data).ExistExtendedProperty(ObjectType, PropertyName));
        }
        
        void IDWCoreAdministration.ProtocolAdministrationAction(string UserName, string Action, string Module, string Status)
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).ProtocolAdministrationAction(UserName, Action, Module, Status);
            }
        }
        
        void IDWCoreAdministration.ChildNumberRangeReorganisation()
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).ChildNumberRangeReorganisation();
            }
        }
        void IDWCoreAdministration.InsertCultureInfos()
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).InsertCultureInfos();
            }
        }
        /// <summary>
        /// Also requires the AdministerCOS permission; without it the call is silently skipped.
        /// </summary>
        void IDWCoreAdministration.DatabaseInterfaceAction(string sVersion, DatabaseInterfaceActionStyle action)
        {
            if ((this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS)))
            {
                ((IDWCoreAdministration)m_Data).DatabaseInterfaceAction(sVersion, action);
            }
        }

        /// <summary>
        /// Returns null when disconnected or without AdministerCOS, which callers cannot tell apart
        /// from an empty result.
        /// </summary>
        System.Collections.Generic.IEnumerable<IDatabaseInterfaceInfo> IDWCoreAdministration.DatabaseInterfaces
        {
            get
            {
                if ((this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS)))
                {
                    return ((IDWCoreAdministration)m_Data).DatabaseInterfaces;
                }
                return null;
            }
        }
        IDatabaseInterfaceInfo IDWCoreAdministration.CurrentDatabaseInterface
        {
            get
            {
                if ((this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS)))
                {
                    return ((IDWCoreAdministration)m_Data).CurrentDatabaseInterface;
                }
                return null;
            }
        }
        
        System.Collections.Generic.IEnumerable<IDatabaseInfo> IDWCoreAdministration.LoadDatabaseInformation()
        {
            if ((this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS)))
            {
                return ((IDWCoreAdministration)m_Data).LoadDatabaseInformation();
            }
            return null;
        }
        /// <summary>
        /// Returns false both when the interface is missing and when the caller is disconnected or
        /// lacks AdministerCOS.
        /// </summary>
        bool IDWCoreAdministration.ExistDatabaseInterface(string sVersion)
        {
            bool flag = false;
            if ((this.Connected && this.GetInheritedPermission(PermissionID.RepositoryPermission.AdministerCOS)))
            {
                flag = ((IDWCoreAdministration)m_Data).ExistDatabaseInterface(sVersion);
            }
            return flag;
        }
        void IDWCoreAdministration.TransferAuthenticationObjectsToAuthorizationObjects()
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).TransferAuthenticationObjectsToAuthorizationObjects();
            }
        }
        void IDWCoreAdministration.SynchronizeAuthorizationObjectWithSso()
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).SynchronizeAuthorizationObjectWithSso();
            }
        }
        
        System.Collections.Generic.IEnumerable<IObjectHistoryInfo> IDWCoreAdministration.GetHistoryInformation(DateTime? time)
        {
            if (this.Connected)
            {
                return ((IDWCoreAdministration)m_Data).GetHistoryInformation(time);
            }
            return null;
        }
        void IDWCoreAdministration.EnableHistory(string objecttype)
        {
            if (this.Connected)
            {
                ((IDWCoreAdministration)m_Data).EnableHistory(objecttype);
            }
        }
        /// <summary>
        /// Has no Connected check: with no data object open, the cast yields null and the call
        /// throws NullReferenceException; DropHistory below behaves the same way.
        /// </summary>
        void IDWCoreAdministration.DisableHistory(string objecttype)
        {
            ((IDWCoreAdministration)m_Data).DisableHistory(objecttype);
        }
        bool IDWCoreAdministration.DropHistory(string objectType, DateTime toDate)
        {
            return ((IDWCoreAdministration)m_Data).DropHistory(objectType, toDate);
        }
        
        /// <summary>
        /// This member always throws NotSupportedException.
        /// </summary>
        void IDWCoreAdministration.InsertAuditEntry(int type, int application, string process, string message)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Forwards to SsoData rather than m_Data, so the call reaches the separate SSO database
        /// when one is configured.
        /// </summary>
        void IDWCoreAdministration.CheckAndRefreshObjectList()
        {
            if (this.SsoData != null)
            {
                this.SsoData.CheckAndRefreshObjectList();
            }
        }

        /// <summary>
        /// Reuses the given root when both run the same assembly version and sharing is requested;
        /// otherwise builds a new Root from the decrypted connection info. If decryption fails,
        /// null is returned. If the source is connected its ticket is replayed, and a failed ticket
        /// login leaves the new Root disconnected.
        /// </summary>
        public static Root RootFactory(IRootBase iroot, bool share)
        {
            Root factoryroot = null;
            Assembly where = new Root().GetType().Assembly;
            if ((where.GetName().Version.ToString() == iroot.AssemblyVersion.ToString()) && (share != false))
            {
                factoryroot = (Root)iroot;
            }
            else
            {
                ConnectionHelper helper = new ConnectionHelper();
                if (helper.Decrypt(iroot.ConnectionInfo))
                {
                    if (helper.UseConnectionString)
                    {
                        factoryroot = new Root(helper.ConnectionString, helper.DatabaseType);
                        if ((factoryroot != null) && iroot.Connected)
                        {
                            // In connection-string mode an empty repository name is passed; it is
                            // non-null, so LoginTicketHelper calls the data object's Login with
                            // that empty string.
                            factoryroot.LoginTicket(string.Empty, iroot.Ticket);
                        }
                    }
                    else
                    {
                        factoryroot = new Root();
                        if ((factoryroot != null) && iroot.Connected)
                        {
                            factoryroot.LoginTicket(helper.Repository, iroot.Ticket);
                        }
                    }
                }
            }
            return factoryroot;
        }
        bool IRootBase.Connected => this.m_Connected;

		/// <summary>
		/// Packs the connection string, provider type, repository name and mode into an encrypted
		/// string; RootFactory reads the same four values back through ConnectionHelper.Decrypt.
		/// </summary>
		string IRootBase.ConnectionInfo
        {
            get
            {
                ConnectionHelper helper = new ConnectionHelper();
                helper.ConnectionString = this.m_ConnString;
                helper.DatabaseType = this.m_ProviderType;
                helper.Repository = this.m_CosName;
                helper.UseConnectionString = this.m_UseConnString;
                return helper.Encrypt();
            }
        }
        
        /// <summary>
        /// Version of the assembly that contains this class, compared in RootFactory to decide
        /// whether an instance can be shared.
        /// </summary>
        Version IRootBase.AssemblyVersion
        {
            get
            {
                Assembly assembly = this.GetType().Assembly;
                return assembly.GetName().Version;
            }
        }
        
        string IRootBase.Ticket => this.m_Ticket;
        
        /// <summary>
        /// Replicates the import file into this session's own database, using the main data
        /// object's connection string and type as the target. Data must be open and be a
        /// DWCoreDataObject for the casts to succeed. On success the cached Projects collection is
        /// refreshed so it shows the imported objects.
        /// </summary>
        public bool Import(string importFile)
        {
            Replication repl = new Replication();
            AlnoLix.Tools.Configuration.DatabaseProviderType type = ((DWCoreDataObject)this.Data).DatabaseType;
            string connString = ((DWCoreDataObject)this.Data).ConnectionString;
            repl.SetTargetConnection(connString, type);
            if (repl.Import(Guid.Empty, null, Project.ObjectName(), importFile))
            {
                this.Projects.Refresh(true);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Requires a connected session and otherwise throws a no-database exception. It loads the
        /// target data for the given IDs and serializes it to the file. It returns true when it
        /// finishes, and every failure surfaces as an exception.
        /// </summary>
        public bool ExportDataForDesigner(string sAleaID, string sApplicationBookingStoreID, string sExportFilepath)
        {
            bool flag = true;
            DWCoreCopyData data = null;
            try
            {
                if (!this.Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                data = new DWCoreCopyData(this.Data);
                data.AleaID = sAleaID;
                data.ApplicationBookingStoreID = sApplicationBookingStoreID;
                data.LoadTargetData();
                data.Serialize(sExportFilepath);
            }
            catch (Exception exception)
            {
                flag = false;
                throw exception;
            }
            return flag;
        }

        /// <summary>
        /// Deserializes the import file as source data and sets a transfer operation for each of
        /// the four areas plus the IDs and password option. It then loads the target data and
        /// returns what TransferData reports. Not being connected throws, and every exception is
        /// passed on.
        /// </summary>
        public bool ImportDataForDesigner(string sAleaID, string sApplicationBookingStoreID, TransferOperation eSSOTransferOperation, TransferOperation eCOSTransferOperation, TransferOperation eAPMTransferOperation, TransferOperation eABSTransferOperation, string sImportFile, bool bAlwaysUpdatePassword)
        {
            bool flag = true;
            DWCoreCopyData data = null;
            try
            {
                if (!this.Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                data = new DWCoreCopyData(this.Data);
                data.SourceData = DWCoreCopyData.DeSerialize(sImportFile);
                data.SSOTransferOperation = eSSOTransferOperation;
                data.COSTransferOperation = eCOSTransferOperation;
                data.APMTransferOperation = eAPMTransferOperation;
                data.ABSTransferOperation = eABSTransferOperation;
                data.AleaID = sAleaID;
                data.ApplicationBookingStoreID = sApplicationBookingStoreID;
                data.AlwaysUpdatePassword = bAlwaysUpdatePassword;
                data.LoadTargetData();
                flag = data.TransferData();
            }
            catch (DWCoreNotSupportedDatabaseVersionException exception)
            {
                flag = false;
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                throw exception2;
            }
            return flag;
        }

        /// <summary>
        /// Same as ImportDataForDesigner, with Copy preset as the operation for all four areas.
        /// </summary>
        public bool ImportDataForDesignerCopyAll(string sAleaID, string sApplicationBookingStoreID, string sImportFile, bool bAlwaysUpdatePassword)
        {
            bool flag = true;
            DWCoreCopyData data = null;
            try
            {
                if (!this.Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                data = new DWCoreCopyData(this.Data);
                data.SourceData = DWCoreCopyData.DeSerialize(sImportFile);
                data.SSOTransferOperation = TransferOperation.Copy;
                data.COSTransferOperation = TransferOperation.Copy;
                data.APMTransferOperation = TransferOperation.Copy;
                data.ABSTransferOperation = TransferOperation.Copy;
                data.AleaID = sAleaID;
                data.ApplicationBookingStoreID = sApplicationBookingStoreID;
                data.AlwaysUpdatePassword = bAlwaysUpdatePassword;
                data.LoadTargetData();
                flag = data.TransferData();
            }
            catch (DWCoreNotSupportedDatabaseVersionException exception)
            {
                flag = false;
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                throw exception2;
            }
            return flag;
        }
        
        /// <summary>
        /// Same as ImportDataForDesigner, with Replace preset as the operation for all four areas.
        /// </summary>
        public bool ImportDataForDesignerReplaceAll(string sAleaID, string sApplicationBookingStoreID, string sImportFile, bool bAlwaysUpdatePassword)
        {
            bool flag = true;
            DWCoreCopyData data = null;
            try
            {
                if (!this.Connected)
                {
                    throw new DWCoreCopyDataToDesignerNoDatabaseConnectedException();
                }
                data = new DWCoreCopyData(this.Data);
                data.SourceData = DWCoreCopyData.DeSerialize(sImportFile);
                data.SSOTransferOperation = TransferOperation.Replace;
                data.COSTransferOperation = TransferOperation.Replace;
                data.APMTransferOperation = TransferOperation.Replace;
                data.ABSTransferOperation = TransferOperation.Replace;
                data.AleaID = sAleaID;
                data.ApplicationBookingStoreID = sApplicationBookingStoreID;
                data.AlwaysUpdatePassword = bAlwaysUpdatePassword;
                data.LoadTargetData();
                flag = data.TransferData();
            }
            catch (DWCoreNotSupportedDatabaseVersionException exception)
            {
                flag = false;
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                throw exception2;
            }
            return flag;
        }
    }
}
