using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerConnect;
using AlnoLix.SSO;

namespace FendeZo
{
	// ### <summary>
	// ### 	This is the root object of the whole DWCore object tree.
	// ### 	It represents the complete object structure on the common object store including checkin/checkout, history and property collections.
	// ### </summary>
	[Guid("C20CAD18-EFF6-49e4-824E-7BF51E404AA9")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Description("This is the root object of the whole DWCore object tree. It represents the complete object structure on" +
		"the common object store including checkin/checkout, history and property collections.")]
	public sealed class Root
	{
		#region MemberMenagement

		/// ### <summary>
		/// ### The class factory object.
		/// ### </summary>
		private ClassFactoryManager m_FactoryManager;

		/// ### <summary>
		/// ### The Database interface type.
		/// ### </summary>
		private DatabaseProviderType m_ProviderType;

		/// ### <summary>
		/// ### The corenet object cache manager.
		/// ### </summary>
		private CacheManager m_CacheManager;

		#endregion
		#region global information

		/// ### <summary>
		/// ### The ODBC connection string
		/// ### </summary>
		private string m_ConnString = string.Empty;

		/// ### <summary>
		/// ### The culture used for creating the error messages.
		/// ### </summary>
		private string m_Culture = string.Empty;

		/// ### <summary>
		/// ### The data access object.
		/// ### </summary>
		private IDWCoreDataObject m_Data;

		/// ### <summary>
		/// ### The sso data access object.
		/// ### </summary>
		private IDWCoreDataObject m_SsoData;

		/// ### <summary>
		/// ### The database guid of the current connected user.
		/// ### </summary>
		private Guid m_UserID;

		/// ### <summary>
		/// ### The Bool member indicated if the object is connected to the data base.
		/// ### </summary>
		private bool m_Connected;

		/// ### <summary>
		/// ### The ticket for the connected user.
		/// ### </summary>
		private string m_Ticket = string.Empty;

		/// <summary>
		/// The user management object.
		/// </summary>
		private SsoManagement m_SsoMngt;

		/// ### <summary>
		/// ### The authorization objects for the current repository.
		/// ### </summary>
		private AuthorizationObjects m_AuthObjs;

		/// ### <summary>
		/// ### The projects for the current repository.
		/// ### </summary>
		private Projects m_Projects;

		/// ### <summary>
		/// ### Stores an instance of the TypeInfo collection object.
		/// ### </summary>
		private TypeInfo m_TypeInfo;

		/// ### <summary>
		/// ### Stores an instance of the XMLTypes collection object.
		/// ### </summary>
		private XMLTypes m_XMLTypes;

		/// ### <summary>
		/// ### Stores an instance of the Permissions collection object.
		/// ### </summary>
		private Permissions m_Permissions;

		/// ### <summary>
		/// ### Stores an instance of the RepositoryRoles collection object.
		/// ### </summary>
		private RepositoryRoles m_RepositoryRoles;

		/// <summary>
		/// Stores an instance of the RegisterredApplications collection object.
		/// </summary>
		private RegisterredApplications m_RegisterredApplications;

		/// <summary>
		/// for conditional security
		/// </summary>
		private string m_ApplicationContext;

		#endregion
		#region Constructor and Toolmethods

		/// ### <summary>
		/// ### This constructor is expecting a class factory which contains the methods to create the collection members.
		/// ### </summary>
		[Description("This constructor is expecting a class factory which contains the methods to create the collection members.")]
		public Root()
		{
			// The factory receives this root so the collections it creates can reach Data, Cache
			// and the other root members.
			m_FactoryManager = new ClassFactoryManager(this);
			m_CacheManager = new CacheManager();
		}

		/// <summary>
		/// The class factory object.
		/// </summary>
		internal ClassFactoryManager Factory { get { return m_FactoryManager; } }

		/// <summary>
		/// The cache is emptied by ClearInternal on every logout, so cached objects never outlive
		/// the connection they were read from.
		/// </summary>
		internal CacheManager Cache { get { return m_CacheManager; } }

		/// ### <summary>
		/// ### Sets / Gets the culture code used for creating the error messages.
		/// ### </summary>
		public string Culture
		{
			[DispId(300000)]
			[Description("Sets / Gets the culture code used for creating the error messages. ")]
			get { return m_Culture; }
			set
			{
				try
				{
					// The culture is stored before the data objects are updated, so a data object
					// created later by a login or by SsoData still picks it up.
					m_Culture = value;
					if (m_Data != null)
						m_Data.Culture(m_Culture);
					if (m_SsoData != null)
						m_SsoData.Culture(m_Culture);
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		/// <summary>
		/// The data access object.
		/// </summary>
		internal IDWCoreDataObject Data { get { return m_Data; } }

		/// <summary>
		/// The data access object for the sso database.
		/// </summary>
		internal IDWCoreDataObject SsoData
		{
			get
			{
				// The SSO data object is created lazily on first use and only after a repository
				// login, because its connection string and provider type come from the repository
				// data object.
				if (m_SsoData == null && m_Data != null)
				{
					DatabaseProviderType sso = ((IDWCoreAdmin)m_Data).SSODatabaseType();
					// A repository without a separate SSO store (None) shares the repository connection, so m_SsoData
					// becomes the same object as m_Data; Logout and the transaction methods depend
					// on this to avoid closing or committing that connection twice.
					if (sso != DatabaseProviderType.None)
					{
						string SsoConn = ((IDWCoreAdmin)m_Data).SSOConnectionString();
						DWCoreDataConnect commonConnect = new DWCoreDataConnect(SsoConn, sso);
						m_SsoData = commonConnect.GetDataObject();
						// The separate SSO connection logs in with the current ticket and an empty
						// repository name, so it is only valid while m_Ticket holds the ticket of
						// the active login.
						m_SsoData.Login(string.Empty, m_Ticket, m_Culture);
					}
					else
						// if we connect to an MDB for sso we have to share the same connection
						m_SsoData = m_Data;
				}
				return m_SsoData;
			}
		}

		/// <summary>
		/// The database guid of the current connected user.
		/// </summary>
		internal Guid UserID { get { return m_UserID; } }

		/// <summary>
		/// The ODBC connection string
		/// </summary>
		internal string ConnectionString { get { return ((IDWCoreAdmin)m_Data).SSOConnectionString(); } }

		/// <summary>
		/// The Database interface type.
		/// </summary>
		internal DatabaseProviderType ProviderType { get { return ((IDWCoreAdmin)m_Data).SSODatabaseType(); } }

		/// ### <summary>
		/// ### The Bool member indicated if the object is connected to the data base.
		/// ### </summary>
		public bool Connected
		{
			[DispId(300001)]
			[Description("The property returns true if a user logged in within valid credentials.")]
			get { return m_Connected; }
		}

		/// ### <summary>
		/// ### The property returns the unique COS ID. If not connected or in case of errors an Empty value is returned.
		/// ### </summary>
		public Guid CosID
		{
			[DispId(300002)]
			[Description("The property returns the unique COS ID. If not connected or in case of errors an Empty value is returned.")]
			get
			{
				// CosID returns Guid.Empty instead of throwing when no user is logged in.
				if (Connected)
					return m_Data.CosID();
				return Guid.Empty;
			}
		}

		/// ### <summary>
		/// ### The method returns the curretn logged in user object.
		/// ### </summary>
		public AuthorizationObject User
		{
			[Description("The method returns the curretn logged in user object.")]
			[DispId(300003)]
			get
			{
				try
				{
					// The user is looked up by UserID in the AuthorizationObjects collection, so
					// the first call after login also loads that collection.
					if (Connected)
						return AuthorizationObjects.ItemByGuid(UserID);
					return null;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		#endregion

		#region SSOManagement

		/// <summary>
		/// Returns the user management object. It's containing all users, groups and roles defined in the repository.
		/// </summary>
		public SsoManagement SsoManagement
		{
			[Description("Returns the user management object. It's containing all users, groups and roles defined in the repository.")]
			[DispId(300004)]
			get
			{
				try
				{
					if (m_SsoMngt == null)
						m_SsoMngt = new SsoManagement(this);
					return m_SsoMngt;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		#endregion

		#region TypeInfo Methods

		/// ### <summary>
		/// ### Returns the type info object. It is containg all different type informations within the repository.
		/// ### </summary>
		public TypeInfo TypeInfo
		{
			[DispId(300005)]
			[Description("Returns the type info object. It is containg all different type informations within the repository.")]
			get
			{
				try
				{
					if (m_TypeInfo == null)
						m_TypeInfo = new TypeInfo(this);
					return m_TypeInfo;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		#endregion
		#region Stockwork Methods

		/// ### <summary>
		/// ### Return the collection of all projects.
		/// ### </summary>
		public Projects Projects
		{
			[Description("Return the collection of all projects.")]
			[DispId(300006)]
			get
			{
				try
				{
					if (m_Projects == null)
					{
						// Each collection is created on first access and kept until logout, when
						// ClearInternal drops it so the next access reloads it from the new
						// connection.
						m_Projects = Factory.CreateProjects(null, false);
						m_Projects.Init(string.Empty);
					}
					return m_Projects;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		/// ### <summary>
		/// ### Returns the collection of all available authorization objects.
		/// ### </summary>
		public AuthorizationObjects AuthorizationObjects
		{
			[DispId(300007)]
			[Description("Returns the collection of all available authorization objects.")]
			get
			{
				try
				{
					if (m_AuthObjs == null)
					{
						m_AuthObjs = Factory.CreateAuthorizationObjects(null, false);
						m_AuthObjs.Init(string.Empty);
					}
					return m_AuthObjs;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		/// ### <summary>
		/// ### Returns the main collection of all XML definitions.
		/// ### </summary>
		public XMLTypes XMLDefinitions
		{
			[DispId(300008)]
			[Description("Returns the main collection of all XML definitions.")]
			get
			{
				try
				{
					if (m_XMLTypes == null)
					{
						m_XMLTypes = Factory.CreateXMLTypes(null, true);
						m_XMLTypes.Init(string.Empty);
					}
					return m_XMLTypes;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		/// ### <summary>
		/// ### Returns the main collection of permissions.
		/// ### </summary>
		public Permissions Permissions
		{
			[Description("Returns the main collection of permissions.")]
			[DispId(300009)]
			get
			{
				try
				{
					if (m_Permissions == null)
					{
						m_Permissions = Factory.CreatePermissions(null, true);
						m_Permissions.Init(string.Empty);
					}
					return m_Permissions;
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		/// <summary>
		/// Returns the main collection of repository roles.
		/// </summary>
		public RepositoryRoles RepositoryRoles
		{
			[Description("Returns the main collection of repository roles.")]
			[DispId(300031)]
			get
			{
				if (m_RepositoryRoles == null)
				{
					// The permission is checked only when the collection is first built; the
					// second factory argument is the negated result, so a user lacking the
					// permission gets a collection created with true, and the flag stays fixed
					// until logout.
					bool isEditable = m_Data.HasPermission("F79BFBC2-D0A9-4968-81C1-72779697845E");
					m_RepositoryRoles = Factory.CreateRepositoryRoles(null, !isEditable);
					m_RepositoryRoles.Init(string.Empty);
				}
				return m_RepositoryRoles;
			}
		}

		/// <summary>
		/// Returns the main collection of registerred applications.
		/// </summary>
		public RegisterredApplications RegisterredApplications
		{
			[Description("Returns the main collection of registerred applications.")]
			[DispId(300032)]
			get
			{
				if (m_RegisterredApplications == null)
				{
					m_RegisterredApplications = Factory.CreateRegisterredApplications(null, false);
					m_RegisterredApplications.Init(string.Empty);
				}
				return m_RegisterredApplications;
			}
		}

		/// ### <summary>
		/// ### Return the actual configurations into a variant containing a list of configuration names.
		/// ### </summary>
		public string[] ActualConfigurations
		{
			[DispId(300010)]
			[Description("Return the actual configurations into a variant containing a list of configuration names.")]
			get
			{
				try
				{
					// The configuration names are read from the current configuration on every
					// call and do not depend on a login.
					return (from registration in DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations
							select registration.Name).ToArray();
				}
				catch (Exception error)
				{
					throw new COMTreeException(error);
				}
			}
		}

		#endregion
		#region Connect/Disconnect

		/// <summary>
		/// for conditional security
		/// </summary>
		public string ApplicationContext { get { return m_ApplicationContext; } [DispId(300040)] [Description("set or get the optional application context for conditional security. usage: 'app1 name=password;app2 name=password'")]set { m_ApplicationContext = value; } }

		/// ### <summary>
		/// ### Clears the member objects.
		/// ### </summary>
		private void ClearInternal()
		{
			// Reset all collections
			m_SsoMngt = null;
			// Every cached collection is dropped so that nothing loaded under the previous user or
			// connection can be reached after a new login.
			m_AuthObjs = null;
			m_Projects = null;				// container costs, will be recreated on demand
			m_TypeInfo = null;
			m_XMLTypes = null;
			m_Permissions = null;
			m_RepositoryRoles = null;
			m_RegisterredApplications = null;

			// Clear cache also, here after the data access object has been reseted!
			if (m_CacheManager != null) m_CacheManager.Clear();
		}

		/// <summary>
		/// clear all resources
		/// </summary>
		[DispId(300011)]
		[Description("clear all resources")]
		public void Clear()
		{
			// Clear is only a COM-visible alias for Logout.
			Logout();
		}

		/// <summary>
		/// initialize
		/// </summary>
		private void Init()
		{
			// Any existing session is closed before a new login, so a Root instance never holds
			// two repository connections at once.
			if (m_Connected) Logout();
		}

		/// <summary>
		/// init connection parameters
		/// </summary>
		/// <param name="ConnectionString">the repository connection string</param>
		/// <param name="ProviderType">the repository provider type</param>
		private void Init(string ConnectionString, EDatabaseProviderType ProviderType)
		{
			// check first
			if (m_Connected) Logout();
			// The connection string is kept so the SSO authentication and the later ticket login
			// use the same value.
			m_ConnString = ConnectionString;

			// Only the two listed provider types are accepted; any other value throws after the
			// previous session has already been logged out.
			switch (ProviderType)
			{
				case EDatabaseProviderType.SqlServer2000:
					m_ProviderType = DatabaseProviderType.SqlServer2000;
					break;

				case EDatabaseProviderType.Oracle9i:
					m_ProviderType = DatabaseProviderType.Oracle9i;
					break;

				default:
					throw new InvalidDatabaseProviderType();
			}
		}

		#region connection

		/// <summary>
		/// Login using an encrypted sso-ticket and he name of the repository defined in the config file.
		/// </summary>
		/// <param name="repositoryName">the repository name</param>
		/// <param name="Ticket">the encrypted sso-ticket</param>
		/// <returns>true if connection has been established</returns>
		[Description("Login using an encrypted sso-ticket and he name of the repository defined in the config file.")]
		[DispId(300012)]
		public bool LoginTicket(string repositoryName, string Ticket)
		{
			try
			{
				Init();

				bool isConnected = false;
				// The ticket is cleared before the login attempt, so a failed login leaves no
				// stale ticket behind.
				m_Ticket = string.Empty;
				// Clear previous data access object
				DWCoreDataConnect commonConnect = new DWCoreDataConnect(repositoryName);
				m_Data = commonConnect.GetDataObject();
				// connect to database
				isConnected = m_Data.Login(repositoryName, Ticket, m_Culture);

				// we connect to repository if no exception occured
				if (isConnected)
				{
					// The ticket is stored only after a successful login, since SsoData uses it
					// later to log in to a separate SSO database.
					m_Ticket = Ticket;
					m_UserID = m_Data.UserID();

					m_Connected = true;

					// return result
					return true;
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			// False is returned when Login reports failure without throwing; m_Data then still
			// holds the unconnected data object.
			return false;
		}

		/// <summary>
		/// Login using an encrypted sso-ticket and he name of the repository defined in the config file.
		/// </summary>
		/// <param name="ConnectionString">the repository connction string</param>
		/// <param name="ProviderType">the database provider type</param>
		/// <param name="Ticket">the encrypted sso-ticket</param>
		/// <returns>true if connection has been established</returns>
		[DispId(300013)]
		[Description("Login using an encrypted sso-ticket and he name of the repository defined in the config file.")]
		public bool LoginTicketDirect(string ConnectionString, EDatabaseProviderType ProviderType, string Ticket)
		{
			try
			{
				Init(ConnectionString, ProviderType);

				bool isConnected = false;
				m_Ticket = string.Empty;

				// Clear previous data access object
				DWCoreDataConnect commonConnect = new DWCoreDataConnect(m_ConnString, m_ProviderType);
				m_Data = commonConnect.GetDataObject();

				// connect to database
				isConnected = m_Data.Login(string.Empty, Ticket, m_Culture);

				// we connect to repository if no exception occured
				if (isConnected)
				{
					m_Ticket = Ticket;
					m_UserID = m_Data.UserID();

					m_Connected = true;

					// return result
					return true;
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return false;
		}

		/// <summary>
		/// Basic-Authentication login. Needs a valid user-name/password pair and the name of the repository defined in the config file.
		/// </summary>
		/// <param name="repositoryName">the repository name</param>
		/// <param name="userName">the users username</param>
		/// <param name="password">the user password</param>
		/// <returns>true if connection has been established</returns>
		[Description("Basic-Authentication login. Needs a valid user-name/password pair and the name of the repository defined in the config file.")]
		[DispId(300014)]
		public bool LoginBasic(string repositoryName, string userName, string password)
		{
			try
			{
				Init();
				using (SSOAuthentication ssoAuth = new SSOAuthentication(repositoryName))
				{
					if (ssoAuth != null)
					{
						// The ticket obtained here is handed to LoginTicket, which calls Init
						// again; that second call does nothing because no session is connected at
						// that point.
						string Ticket = ssoAuth.Login(userName, password, this.m_ApplicationContext);
						// close after usage
						ssoAuth.Close();
						return LoginTicket(repositoryName, Ticket);
					}
				}
				return false;
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// Basic-Authentication login. Needs a valid user-name/password pair and the name of the repository defined in the config file.
		/// </summary>
		/// <param name="ConnectionString">the repository connection string</param>
		/// <param name="ProviderType">the database provider type</param>
		/// <param name="userName">the users username</param>
		/// <param name="password">the user password</param>
		/// <returns>true if connection has been established</returns>
		[DispId(300015)]
		[Description("Basic-Authentication login. Needs a valid user-name/password pair and the name of the repository defined in the config file.")]
		public bool LoginBasicDirect(string ConnectionString, EDatabaseProviderType ProviderType, string userName, string password)
		{
			try
			{
				Init(ConnectionString, ProviderType);
				using (SSOAuthentication ssoAuth = new SSOAuthentication(m_ConnString, m_ProviderType))
				{
					if (ssoAuth != null)
					{
						string Ticket = ssoAuth.Login(userName, password, this.m_ApplicationContext);
						// close after usage
						ssoAuth.Close();
						// The original parameters are passed on, so LoginTicketDirect maps the
						// provider type again and stores the same connection string.
						return LoginTicketDirect(ConnectionString, ProviderType, Ticket);
					}
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return false;
		}

		/// <summary>
		/// Login the User with his old Password and change it to new Password.
		/// </summary>
		/// <param name="repositoryName">the repository name</param>
		/// <param name="userName">the users username</param>
		/// <param name="oldPassword">the users old password</param>
		/// <param name="newPassword">the users new password</param>
		/// <returns></returns>
		[DispId(300027)]
		[Description(" Login the User with his old Password and change it to new Password.")]
		public bool LoginAndChangePassword(string repositoryName, string userName, string oldPassword, string newPassword)
		{
			try
			{
				Init();

				using (SSOAuthentication ssoAuth = new SSOAuthentication(repositoryName))
				{
					if (ssoAuth != null)
					{
						// A new ticket is obtained with the changed password and then used for a
						// normal ticket login.
						string Ticket = ssoAuth.LoginAndChangePassword(userName, oldPassword, newPassword);	
						// close after usage
						ssoAuth.Close();
						// return result
						return LoginTicket(repositoryName, Ticket);
					}
				}
				return false;
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// Disables the user acount.
		/// </summary>
		/// <param name="repositoryName">the repository name</param>
		/// <param name="userName">the username</param>
		/// <param name="Password">the userpassword</param>
		/// <returns></returns>
		[DispId(300028)]
		[Description("Disables the user acount.")]
		public bool DisableAcount(string repositoryName, string userName, string Password)
		{
			// Only the result of LoginAndDisableAccount is returned; no repository session is
			// opened, but Init still logs out any current session.
			bool returnVal = false;
			try
			{
				Init();
				using (SSOAuthentication ssoAuth = new SSOAuthentication(repositoryName))
				{
					if (ssoAuth != null)
					{
						returnVal = ssoAuth.LoginAndDisableAccount(userName, Password);
						// close after usage
						ssoAuth.Close();
					}
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return returnVal;
		}

		/// <summary>
		/// Custom-Authentication login. Logs in with current custom user account (e.g. NT-User). Needs a configuration name defined in the config file.
		/// </summary>
		/// <param name="repositoryName">the repository name</param>
		/// <param name="providerInfo">the provider information obejct for external login</param>
		/// <returns>true if connection has been established</returns>
		[DispId(300016)]
		[Description("Custom-Authentication login. Logs in with current custom user account (e.g. NT-User). Needs a configuration name defined in the config file.")]
		public bool LoginCustom(string repositoryName, SsoProviderInfo providerInfo)
		{
			try
			{
				Init();
				using (SSOAuthentication ssoAuth = new SSOAuthentication(repositoryName))
				{
					if (ssoAuth != null)
					{
						// providerInfo is dereferenced without a null check, so a null argument
						// surfaces as a COMTreeException.
						string Ticket = ssoAuth.LoginCustom(providerInfo.ISsoProviderInformation, m_ApplicationContext);
						// close after usage
						ssoAuth.Close();
						return LoginTicket(repositoryName, Ticket);
					}
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return false;
		}

		/// <summary>
		/// Custom-Authentication login. Logs in with current custom user account (e.g. NT-User).
		/// </summary>
		/// <param name="ConnectionString">the repository connection string</param>
		/// <param name="ProviderType">the database provider type</param>
		/// <param name="providerInfo">the provider information obejct for external login</param>
		/// <returns>true if connection has been established</returns>
		[DispId(300017)]
		[Description("Custom-Authentication login. Logs in with current custom user account (e.g. NT-User).")]
		public bool LoginCustomDirect(string ConnectionString, EDatabaseProviderType ProviderType, SsoProviderInfo providerInfo)
		{
			try
			{
				Init(ConnectionString, ProviderType);

				using (SSOAuthentication ssoAuth = new SSOAuthentication(m_ConnString, m_ProviderType))
				{
					if (ssoAuth != null)
					{
						string Ticket = ssoAuth.LoginCustom(providerInfo.ISsoProviderInformation, m_ApplicationContext);
						// close after usage
						ssoAuth.Close();
						return LoginTicketDirect(ConnectionString, ProviderType, Ticket);
					}
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return false;
		}

		/// <summary>
		/// Custom-Authentication login. Logs in with current custom user account (e.g. NT-User). Needs a configuration name defined in the config file.
		/// </summary>
		/// <param name="repositoryName">the repository name</param>
		/// <param name="providerInfo">the provider information obejct for external login</param>
		/// <param name="userName">the users username</param>
		/// <param name="password">the user password</param>
		/// <param name="AdditionalParameters">any additional Parameters</param>
		/// <returns>true if connection has been established</returns>
		[DispId(300018)]
		[Description("Custom-Authentication login. Logs in with current custom user account (e.g. NT-User). Needs a configuration name defined in the config file.")]
		public bool LoginUserCustom(string repositoryName, SsoProviderInfo providerInfo, string userName, string password, ref string[] AdditionalParameters)
		{
			try
			{
				Init();
				using (SSOAuthentication ssoAuth = new SSOAuthentication(repositoryName))
				{
					if (ssoAuth != null)
					{
						// AdditionalParameters is passed by reference for COM callers, while
						// LoginUserCustomDirect takes it by value.
						string Ticket = ssoAuth.LoginCustom(providerInfo.ISsoProviderInformation, userName, password, AdditionalParameters, m_ApplicationContext);
						// close after usage
						ssoAuth.Close();
						return LoginTicket(repositoryName, Ticket);
					}
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return false;
		}

		/// <summary>
		/// Custom-Authentication login. Logs in with current custom user account (e.g. NT-User).
		/// </summary>
		/// <param name="ConnectionString">the repository connction string</param>
		/// <param name="ProviderType">the database provider type</param>
		/// <param name="providerInfo">the provider information obejct for external login</param>
		/// <param name="userName">the users username</param>
		/// <param name="password">the user password</param>
		/// <param name="AdditionalParameters">any additional Parameters</param>
		/// <returns>true if connection has been established</returns>
		[DispId(300019)]
		[Description("Custom-Authentication login. Logs in with current custom user account (e.g. NT-User).")]
		public bool LoginUserCustomDirect(string ConnectionString, EDatabaseProviderType ProviderType, SsoProviderInfo providerInfo, string userName, string password, string[] AdditionalParameters)
		{
			try
			{
				Init(ConnectionString, ProviderType);

				using (SSOAuthentication ssoAuth = new SSOAuthentication(m_ConnString, m_ProviderType))
				{
					if (ssoAuth != null)
					{
						string Ticket = ssoAuth.LoginCustom(providerInfo.ISsoProviderInformation, userName, password, AdditionalParameters, m_ApplicationContext);
						// close after usage
						ssoAuth.Close();
						return LoginTicketDirect(ConnectionString, ProviderType, Ticket);
					}
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
			return false;
		}

		/// <summary>
		/// Logs out the connected user. Unsafed changes is going to be lost!
		/// </summary>
		/// <returns>true if successfull</returns>
		[DispId(300020)]
		[Description("Logs out the connected user. Unsafed changes is going to be lost!")]
		public bool Logout()
		{
			try
			{
				LOG.WriteDebug(LogDWCore.Logout, "Root.Logout");
				// The state flags are reset first, so the object reads as disconnected even if
				// closing a connection throws.
				m_Connected = false;
				m_Ticket = string.Empty;
				if (m_SsoData != null)
				{
					// A shared connection is only dereferenced here; it is closed once,
					// through m_Data, below.
					if (m_SsoData == m_Data)
						// nothing to do
						m_SsoData = null;
					else
					{
						m_SsoData.Close();
						m_SsoData = null;
					}
				}

				if (m_Data != null)
				{
					// The collections are cleared only when a repository connection existed, and
					// true is returned only in that case.
					m_Data.Close();
					m_Data = null;
					// clear all local references
					ClearInternal();

					return true;
				}
				return false;
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// return the current authentication ticket
		/// </summary>
		public string Ticket
		{
			[DispId(300021)]
			[Description("return the current authentication ticket")]
			get { return m_Ticket; }
		}

		#endregion

		#region combined user information

		/// <summary>
		/// The method returns true if the current user inherits the defined repository permission.The current state of the permission will be inherited from all relevant authorization objects the user is assigned to depending on the sso ticket.
		/// </summary>
		/// <param name="Source">the Permission on which the repository write will depend</param>
		/// <returns>true if the current user inherits the defined repository permission</returns>
		[DispId(300022)]
		[Description("The method returns true if the current user inherits the defined repository permission. The current state of the permission will be inherited from all relevant authorization objects the user is assigned to depending on the sso ticket.")]
		public bool GetInheritedPermission(Permission Source)
		{
			try
			{
				if (Source == null) return false;
				// Permission identifiers are compared as upper-case GUID strings, the same form
				// used for the permission check in RepositoryRoles.
				return Data.HasPermission(Source.Identification().ToString().ToUpper());
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		#endregion

		#region Transaction

		/// <summary>
		/// Starts a database transaction.
		/// </summary>
		[DispId(300023)]
		[Description("Starts a database transaction.")]
		public void BeginTransaction()
		{
			try
			{
				if (Connected)
				{
					// The repository transaction is started first; a separate SSO transaction is
					// started only when the SSO store is not the shared connection.
					m_Data.BeginTransaction();
					// we have to make sure the sso connection not has the same connection
					if (((IDWCoreAdmin)m_Data).SSODatabaseType() != DatabaseProviderType.None)
						SsoData.BeginTransaction();
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// Commits the current database transaction.
		/// </summary>
		[DispId(300024)]
		[Description("Commits the current database transaction.")]
		public void CommitTransaction()
		{
			try
			{
				if (Connected)
				{
					// state records how far the commit got: 0 means the repository commit threw, 1
					// means it succeeded with a shared connection, and 2 means the SSO
					// commit was under way.
					int state = 0;
					try
					{
						m_Data.CommitTransaction();
						state = 1;
						// we have to make sure the sso connection not has the same connection
						if (((IDWCoreAdmin)m_Data).SSODatabaseType() != DatabaseProviderType.None)
						{
							state = 2;
							SsoData.CommitTransaction();
						}
					}
					catch (DWCoreInvalidOperationException ex)
					{
						// Only when the repository commit fails is the separate SSO transaction
						// rolled back; once the repository has committed, nothing is undone here.
						if(state == 0 && ((IDWCoreAdmin)m_Data).SSODatabaseType() != DatabaseProviderType.None)
							SsoData.RollbackTransaction();
						// we have to rollback and close the outter transaction
						throw ex;
					}
				}
			}
			catch (Exception error)
			{
				// re-throw the com-exception
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// Rolls back the current database transaction.
		/// </summary>
		[DispId(300025)]
		[Description("Rolls back the current database transaction.")]
		public void RollbackTransaction()
		{
			try
			{
				if (Connected)
				{
					m_Data.RollbackTransaction();
					// we have to make sure the sso connection not has the same connection
					if (((IDWCoreAdmin)m_Data).SSODatabaseType() != DatabaseProviderType.None)
						SsoData.RollbackTransaction();
				}
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// The method returns true if there is currently an active transaction.
		/// </summary>
		/// <returns>true if there is currently an active transaction</returns>
		[DispId(300026)]
		[Description("The method returns true if there is currently an active transaction.")]
		public bool InTransaction()
		{
			try
			{
				if (Connected)
				{
					// When the SSO store shares the repository connection, both calls query the
					// same object.
					return (m_Data.InTransaction() || SsoData.InTransaction());
				}
				return false;
			}
			catch (Exception error)
			{
				throw new COMTreeException(error);
			}
		}

		/// <summary>
		/// The method returns true if at least one inner transaction has been rollbacked.
		/// In this case the outer transaction has to rollback also.
		/// </summary>
		/// <returns>true if at least one inner transaction has been rollbacked</returns>
		[DispId(300030)]
		[Description("The method returns true if at least one inner transaction has been rollbacked." +
			"In this case the outer transaction has to rollback also.")]
		public bool InnerTransactionRollbacked()
		{
			// Only the repository data object is asked; inner rollbacks on a separate SSO
			// connection are not reported.
			if (Connected)
				return m_Data.InnerTransactionRollbacked();
			return false;
		}

		#endregion
		#endregion
	}

}
