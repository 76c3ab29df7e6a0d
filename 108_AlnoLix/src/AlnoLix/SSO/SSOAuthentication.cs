using ZalneZa.Common.Application;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using ZalneZa.Repository.SsoApi;
using ZalneZa.Repository.Sso;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.ErrorCoding;
using AlnoLix.Tools.SSO;
using AlnoLix.Tools.SSO.Exceptions;
using ZalneZa.Common;
using AlnoLix.ServerLibrary;
namespace AlnoLix.SSO
{
    /// <summary>
    /// To perform login and logout for Dorveren BI system for Enterprise users 
    /// </summary>
    public sealed class SSOAuthentication : IDisposable
    {
        #region constants

        // prefixes for user or group validation
        // use ':' for now to be able to convert strings back and forth
        // these should not appear in names, I think
        private const string cstrUserPasswordPrefix = "MU:";
        private const string cstrManualGroupPrefix = "MG:";

        #endregion constants

        #region members

        /// <summary>
        /// Flags that this instance uses a given connection string
        /// </summary>
        private bool m_bUseConnectionString;

        /// <summary>
        /// Database connection string
        /// </summary>
        private string m_strConnectionString;

        /// <summary>
        /// Flags that the connection string comes from the repository SSOLink
        /// </summary>
        private bool m_bSSOConnection;

        /// <summary>
        /// Database Provider Type
        /// </summary>
        private DatabaseProviderType m_tDBProviderType;

        /// <summary>
        /// Repository
        /// </summary>
        private IRepositoryRegistration m_CommonObjectStore = null;

        /// <summary>
        /// Repository name
        /// </summary>
        private string m_strRepositoryName = string.Empty;

        // bad login tries
        private static int m_WrongTries = 0;

        // class factory class which does all the work
        private ClassFactory m_refClassFactory = null;

        // 'root' user of the folder tree of a bob
        // this is the executing user = first one to get a security ticket
        private string m_TreeRootUserId = null;

        // original culture of the thread for resetting afterwards
        private System.Globalization.CultureInfo m_oldUICulture = null;

        #endregion members

        #region constructors

        #region Constructors for use with Connection string or Repository name including sso pass through

        /// <summary>
        /// This constructor uses a connection string rather then a repository
        /// 
        /// Normally we'd use the connection from the repository for the SSO system.
        /// But SSO may run remotely, or before a repository has been defined. In 
        /// this case we use this version.
        /// </summary>
        /// <param name="strConnectionString">connection string</param>
        /// <param name="tProviderType">repository database provider type</param>
        public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType)
            : this(strConnectionString, tProviderType, false)
        {
        }

        /// <summary>
        /// Login to Enterprise with repository name based logon
        /// </summary>
        /// <param name="strRepository">repository name</param>
        public SSOAuthentication(string strRepository)
            : this(strRepository, false)
        {
        }

        /// <summary>
        /// Login to Enterprise with Repository
        /// </summary>
        /// <param name="CommonObjectStore">repository object</param>
        public SSOAuthentication(IRepositoryRegistration CommonObjectStore)
            : this(CommonObjectStore, false)
        {
        }

        #endregion Constructors for use with Connection string or Repository name including sso pass through

        #region Constructors for use with Connection string or Repository name including sso pass through + force reset from repository
        /// <summary>
        /// resetSsoLink true keeps the given connection even when it reports an internal SSO link;
        /// false lets Initialize switch to that link. The database is opened without permission to
        /// update it.
        /// </summary>
        public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink)
        {
            m_bUseConnectionString = true;
            m_strConnectionString = strConnectionString;
            m_tDBProviderType = tProviderType;

            // intialize with connection string; if we can go to the real repo
            // -> keep this for now in case we ever need to hand over a connection string
            Initialize(null, resetSsoLink, false);
        }

        /// <summary>
        /// allowUpdateDatabase is handed to the class factory for the first connection and again
        /// for any SSO link connection.
        /// </summary>
        public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink, bool allowUpdateDatabase)
        {
            m_bUseConnectionString = true;
            m_strConnectionString = strConnectionString;
            m_tDBProviderType = tProviderType;

            // intialize with connection string; if we can go to the real repo
            // -> keep this for now in case we ever need to hand over a connection string
            Initialize(null, resetSsoLink, allowUpdateDatabase);
        }

        /// <summary>
        /// This connects by repository name. Initialize receives null, so the name rather than a
        /// registration object selects the repository.
        /// </summary>
        public SSOAuthentication(string strRepository, bool resetSsoLink)
        {
            m_bUseConnectionString = false;
            m_strRepositoryName = strRepository;
            m_CommonObjectStore = null;

            Initialize(null, resetSsoLink, false);
        }

        public SSOAuthentication(string strRepository, bool resetSsoLink, bool allowUpdateDatabase)
        {
            m_bUseConnectionString = false;
            m_strRepositoryName = strRepository;
            m_CommonObjectStore = null;

            Initialize(null, resetSsoLink, allowUpdateDatabase);
        }

        /// <summary>
        /// The registration is stored before Initialize, which reads the field rather than the
        /// parameter when it builds the class factory.
        /// </summary>
        public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink)
        {
            m_bUseConnectionString = false;
            m_strRepositoryName = string.Empty;
            m_CommonObjectStore = CommonObjectStore;

            Initialize(CommonObjectStore, resetSsoLink, false);
        }

        public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
        {
            m_bUseConnectionString = false;
            m_strRepositoryName = string.Empty;
            m_CommonObjectStore = CommonObjectStore;

            Initialize(CommonObjectStore, resetSsoLink, allowUpdateDatabase);
        }

        #endregion Constructors for use with Connection string or Repository name including sso pass through + force reset from repository

        #endregion constructors

        #region construction helper

        // short cut for initialization with stored repository
        private void Initialize()
        {
            Initialize(m_CommonObjectStore, false, false);
        }

        // either connection string or repository attached to SSO instance
        private void Initialize(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
        {
            // try to connect to database via connection string or repository
            try
            {
                // A connection string takes precedence over both repository forms. After an SSO
                // link switch this flag is true, so a later reconnect through Initialize() opens
                // the link's connection directly.
                if (m_bUseConnectionString)
                {
                    m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase);
                }
                else
                {
                    if (CommonObjectStore == null)
                    {
                        m_refClassFactory = new ClassFactory(m_strRepositoryName, allowUpdateDatabase);
                    }
                    else
                    {
                        // This uses the field. The constructors set it to the same object as the
                        // parameter before calling here.
                        m_refClassFactory = new ClassFactory(m_CommonObjectStore, allowUpdateDatabase);
                    }
                }

                // if connection was not forced 
                // -> service constructor calls SSO connection string than an authority link
                // -> our own used constructors never force connection, get the default here
                // if connection is a pass through
                // -> store the sso link and create new connection
                string connectionString;
                // The instance switches to the SSO link at most once. m_bSSOConnection stays true
                // afterwards, and resetSsoLink true suppresses the switch entirely.
                DatabaseProviderType databaseConnect;
                // either called with forced sso user or forced standard connection
                if (!m_bSSOConnection && 
                    !resetSsoLink && 
                    m_refClassFactory.GetInternalSSOConnection(out connectionString, out databaseConnect))
                {
                    // close down connection to sso link
                    m_refClassFactory.Close();

                    // set new values for internal and further use
                    m_bUseConnectionString = true;
                    // From here on the instance behaves as if it had been built with the link's
                    // connection string. This includes writing an empty repository name into
                    // tickets.
                    m_strConnectionString = connectionString;
                    m_tDBProviderType = databaseConnect;
                    m_bSSOConnection = true;

                    // try connection to sso link and repo; throw exception if it doesn't run
                    try
                    {
                        // The link is reopened with the same allowUpdateDatabase value as the
                        // first connection.
                        m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase);
                    }
                    catch (DWCoreMissingRepositoryException ex)
                    {
                        // renew exception with better information
                        if (m_CommonObjectStore != null)
                        {
                            // A missing repository behind the link is reported under the
                            // repository the caller named. The name comes from the registration
                            // when one was given, otherwise from the stored repository name.
                            throw new DWCoreMissingSsoLinkRepositoryException(m_CommonObjectStore.Name, ex);
                        }
                        else
                        {
                            throw new DWCoreMissingSsoLinkRepositoryException(m_strRepositoryName, ex);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Any failure, including one during the link switch, releases a partly opened
                // factory and restores the culture before rethrowing. Connected is false
                // afterwards.
                Close();
                ExceptionThrower.Throw(Err);
            }
        }

        #endregion construction helper

        /// <summary>
        /// Determines the connection state.
        /// </summary>
        public bool Connected
        {
            // This is false before a successful Initialize and after Close, Dispose or a failed
            // Initialize. The login methods try one reconnect when it is false.
            get { return (m_refClassFactory != null); }
        }

        /// <summary>
        /// Gets or sets the UI culture of the thread the SSO runs in. Sets the old value on Close() or Dispose().
        /// </summary>
        public string Culture
        {
            get 
            {
                return Thread.CurrentThread.CurrentUICulture.Name; 
            }
            set 
            {
                // A null or empty name leaves the culture unchanged.
                if (value != null && value != string.Empty)
                {
                    // Only the first change records the original culture, so Close restores the
                    // value from before any change, not an intermediate one.
                    if (m_oldUICulture == null)
                    {
                        m_oldUICulture = Thread.CurrentThread.CurrentUICulture;
                    }

                    // An unknown culture name throws ArgumentException (CultureNotFoundException
                    // derives from it), which leaves the thread culture as it was. The original
                    // culture is still restored on Close.
                    try
                    {
                        // check if value is valid
                        // if not -> leave culture as can be
                        System.Globalization.CultureInfo UICulture = new System.Globalization.CultureInfo(value);
                        Thread.CurrentThread.CurrentUICulture = UICulture;
                    }
                    catch (ArgumentException)
                    {
                        // ignore
                    }
                }
            }
        }

        /// <summary>
        /// Closes the connection and clears the instance
        /// </summary>
        public void Close()
        {
            // close the Database if the Factory was created
            if (m_refClassFactory != null)
            {
                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Close");
                m_refClassFactory.Close();
                m_refClassFactory = null;
            }

            // reset culture
            if (m_oldUICulture != null)
            {
                // This restores the culture captured by the first Culture assignment. The field is
                // cleared so that a second Close does nothing here.
                Thread.CurrentThread.CurrentUICulture = m_oldUICulture;
                m_oldUICulture = null;
            }
        }

        /// <summary>
        /// returns access to SSO providers
        /// </summary>
        /// <returns>collection of providers</returns>
        public ISsoProviderInformations GetSsoProviderInformations()
        {
            //write logs
            ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.GetSsoProviderInformations");

            if (m_refClassFactory != null)
            {
                return m_refClassFactory.SsoProviderInformations;
            }
            else
            {
                // Null when the instance is not connected.
                return null;
            }
        }

        /// <summary>
        /// Return all the provider types configured in this SSO System
        /// </summary>
        public IEnumerable<Guid> SsoProviders
        {
            get
            {
                try
                {
                    // Union removes duplicates and always adds the basic provider type, even when
                    // no other provider is configured. The query is deferred: only errors raised
                    // while building it, such as a missing factory, become null here, while errors
                    // during enumeration reach the caller.
                    return m_refClassFactory.SsoProviderInformations.Select(provider => provider.ProviderType).Union(
                        new[] { SsoDefinition.BasicSsoProviderType }
                    );
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Validates a security ticket, to be used in conjunction with repository_logon
        /// </summary>
        /// <param name="ticket">serialized security ticket string</param>
        /// <returns>returns true for validation success</returns>
        public bool Login(string ticket)
        {
            // This reconnects once if Close() or Dispose() has run or an earlier Initialize
            // failed. The second check throws if that reconnect did not produce a factory.
            if (!Connected)
            {
                Initialize();
            }

            if (!Connected)
            {
                throw new NotConnectedException();
            }

            // Every failure inside the try, including a null ticket, counts as a wrong try. The
            // thread principal is cleared in finally on both outcomes.
            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                if (ticket == null)
                {
                    throw new TicketNullException();
                }

                //Set User Principal 
                GetRoleBasedPermissions();

                //Check SSOTicket
                AuthenticationTicket Ticket = TicketFormatter.Deserialize(ticket);

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "ticket", Ticket.Name);

                // Check if ticket is expired
                if (Ticket.IsExpired)
                {
                    // Expiry is checked before the user lookup, so an expired ticket fails without
                    // touching the user record.
                    throw new TicketExpiredException();
                }

                // Check if user exists and ticket is valid 
                switch (Ticket.AuthenticationType)
                {
                    // Authentication types not listed in this switch pass after the expiry check
                    // alone. A password ticket carries the coded password, which is validated
                    // again here.
                    case AuthenticationTypeEnum.UserPassword:
                        m_refClassFactory.ValidateUserNamePassword(Ticket.Name, Ticket.Password);
                        break;

                    case AuthenticationTypeEnum.CustomUser:
                    case AuthenticationTypeEnum.CustomGroups:
                    case AuthenticationTypeEnum.CustomUserAndGroups:
                        m_refClassFactory.ValidateCustomTicket(Ticket);
                        break;
                }

                //write logs
                ApplicationContext.Log.Info(GetType(), 202, "Ticket SSO login user <" + Ticket.Name + "> succeded");

                // m_WrongTries is static. A success on any instance resets the count for every
                // instance in the process.
                m_WrongTries = 0;

                return true;
            }
            catch (Exception Err)
            {
                m_WrongTries++;

                //write logs
                ApplicationContext.Log.Info(GetType(), 204, "SSO login via ticket failed");
                // The return below is reached only if ExceptionThrower.Throw returns instead of
                // throwing.
                ExceptionThrower.Throw(Err);

                return false;
            }
            finally
            {
                ReleaseRoleBasedPermissions();
            }
        }

        /// <summary>
        /// Creates a ticket for user from a given authentication ticket - used for BI services<br />
        /// Example Usage:<br />
        /// 1) user 'Hans' logs in with password: ticket = Login('Hans', 'geheim')<br />
        /// 2) the singular service is called with UserPasswordTicket.Deserialize(ticket) to get a ticket for BI access<br />
        /// 3) the singular service uses ticket = Login(DeserializeTicket('Hans', 'geheim') to get a BI access ticket<br />
        /// </summary>
        /// <param name="authenticationTicket"></param>
        /// <returns></returns>
        internal string Login(AuthenticationTicket authenticationTicket)
        {
            if (!Connected)
            {
                Initialize();
            }

            if (!Connected)
            {
                throw new NotConnectedException();
            }

            string strTicket = string.Empty;

            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                //check ticket
                if (authenticationTicket == null)
                {
                    throw new TicketNullException();
                }

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "ticket", authenticationTicket.SsoProviderType);

                // case for password authentication
                if (authenticationTicket.AuthenticationType == AuthenticationTypeEnum.UserPassword)
                {
                    // The ticket's password is already coded. With m_bLoginPlain false, Login
                    // neither codes it again nor runs the policy check. The finally block restores
                    // true, so later calls on this instance treat passwords as plain again.
                    m_bLoginPlain = false;
                    try
                    {
                        strTicket = Login(authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.ApplicationContext);
                    }
                    finally
                    {
                        m_bLoginPlain = true;
                    }

                    return strTicket;
                }
                else           // this is non-password authentication - only for dorveren security provider; get id before
                {
                    // check for provider
                    // if provider exists, it is an update to tenant login
                    ISsoProviderInformation provider = m_refClassFactory.SsoProviderInformations[authenticationTicket.SsoProviderType];
                    // The provider is looked up by the ticket's provider type. An unknown type is
                    // rejected.
                    if (provider == null)
                    {
                        throw new UnknownCustomAuthenticationException();
                    }

                    // if provider needs the password information; use it
                    if (provider.NeedsUserPassword)
                    {
                        // Providers that need credentials get the ticket's name, password,
                        // parameters and context passed through unchanged.
                        return LoginCustom(provider, authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
                    }
                    else
                    {
                        // for dorveren security provider and others who don't need the user's password
                        // -> get current user from provider without providing username or password
                        string curTicket = LoginCustom(provider);
                        // When the provider's current user already has the requested name, the
                        // current ticket is reused. On a name mismatch, the reserved password
                        // passed below makes LoginCustom skip its provider and user-name checks
                        // and hand the marker to the provider through SetUserContext.
                        AuthenticationTicket Ticket = TicketFormatter.Deserialize(curTicket);
                        //- usernames match
                        //        -> no change needed
                        if (Ticket.Name == authenticationTicket.Name)
                        {
                            return curTicket;
                        }
                        //- usernames don't match 
                        //        -> set active user for provider and get ticket for so
                        else
                        {
                            // ise special reserved word to tell provider that no sso login has been done,yet
                            // sso login regularly sets new name
                            return LoginCustom(provider, authenticationTicket.Name, "#AlnoLix.ServerLibrary.SSO$", authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                m_WrongTries++;

                //write logs
                ApplicationContext.Log.Info(GetType(), 204, "SSO login via authentication ticket failed");
                ExceptionThrower.Throw(Err);

                return string.Empty;
            }
        }

        #region Login for password validation

        /// <summary>
        /// get a ticket with proper lifetime even if account is disabled
        /// </summary>
        internal string LoginForUpdate(string userName, string password)
        {
            // The password is neither coded nor checked against the policy, and no account is
            // disabled. Callers pass the coded password taken from the server lookup.
            bool accountDisabled; // value unused

            return LoginHelper(userName, password, null, null, false, false, out accountDisabled);
        }

        /// <summary>
        /// Test validation for user_modify_with_ticket - disable account for a test user
        /// </summary>
        /// <param name="userName">username</param>
        /// <param name="password">password</param>
        /// <returns>true if account was disabled and valid at the same time</returns>
        public bool LoginAndDisableAccount(string userName, string password)
        {
            bool accountDisabled;

            // The password is coded as in a normal login. The result is whatever DisableAccount
            // reported; a failed login throws before any disabling takes place.
            LoginHelper(userName, password, null, null, true, true, out accountDisabled);

            return accountDisabled;
        }

        /// <summary>
        /// Test validation for user_modify_with_password - disable account for a test user
        /// </summary>
        /// <param name="userName">username</param>
        /// <param name="oldpassword">old password</param>
        /// <param name="newpassword">new password</param>
        /// <returns></returns>
        public string LoginAndChangePassword(string userName, string oldpassword, string newpassword)
        {
            bool accountDisabled;

            // After the change, LoginHelper logs in again through Login(userName, newPassword).
            // The returned ticket therefore belongs to the new password, and that login runs the
            // full coding and policy check.
            return LoginHelper(userName, oldpassword, newpassword, null, true, false, out accountDisabled);
        }

        /// <summary>
        /// Validates username and password of DW user
        /// </summary>
        /// <param name="userName">name of user</param>
        /// <param name="password">password of user</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string Login(string userName, string password)
        {
            return Login(userName, password, string.Empty);
        }

        /// <summary>
        /// This is true except while Login(AuthenticationTicket) forwards a password ticket. False
        /// means the password is already coded, is sent to the server without validation, and is
        /// not checked against the policy.
        /// </summary>
        private bool m_bLoginPlain = true;    // flags not cripted password

        /// <summary>
        /// Login method with applicationContext for Enterprise
        /// </summary>
        /// <param name="userName">name of user</param>
        /// <param name="password">password of user</param>
        /// <param name="applicationContext">name of user</param>
        /// <returns></returns>
        public string Login(string userName, string password, string applicationContext)
        {
            if (!Connected)
            {
                Initialize();
            }

            // check if initialization worked
            if (!Connected)
            {
                throw new NotConnectedException();
            }

            string strTicket = string.Empty;
            // bValidator false marks failures that must not count as bad logins. bNewPassword true
            // marks a failed attempt for the finally block. bBadLoginHandled marks an account the
            // catch block has already disabled.
            bool bValidator = true;
            string sLoginPass = string.Empty;
            String sCryptUsr = string.Empty;
            // iLoginTries receives the stored bad-login count. A success with a count above zero
            // resets that count in the finally block.
            int iLoginTries = 0;
            bool bNewPassword = false;
            bool bForceNewPassword = false;
            bool bValidateLogin = true;

            string reposName;

            SsoSetting securitySetting = null;
            bool bBadLoginHandled = false;

            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                if (userName == null)
                {
                    throw new UserNameNullException();
                }

                if (password == null)
                {
                    throw new PasswordNullException();
                }

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "user", userName);
                ApplicationContext.Log.Info(GetType(), 202, "SSO login user '" + userName + "' with password");

                //read sso settings
                securitySetting = SsoSetting;

                //create SSO security object
                SSOSecurityValidator Validator = new SSOSecurityValidator(securitySetting, m_refClassFactory.GetCurrentDBTime(), Culture);

                //construct user security object
                string usersettings;
                // For a plain password, the typed value is kept in sLoginPass for the policy
                // check, and the password is coded with the user's culture before the server
                // lookup.
                if (m_bLoginPlain)
                {
                    // keep for api_check_login_v2
                    sLoginPass = password;

                    usersettings = string.Empty;
                    // The user record supplies the culture and the personal settings. The settings
                    // are applied to the validator before its case-sensitivity flag is read for
                    // coding.
                    string culture = m_refClassFactory.TryGetUserCulture(userName, out usersettings);
                    Validator.SetUserSettings(usersettings);

                    // Validate USER
                    password = ZalneZa.Common.PasswordCoder.CodePassword(userName, password, Validator.SecuritySettings.PasswordCaseSensitive, culture);

                }
                else
                {
                    // An already coded password goes to the server without login validation.
                    bValidateLogin = false;
                }

                // call server 
                string[] authorizeObjectId;

                // The lookup may replace userName through ref. The name it returns is the one
                // written into the ticket and registered.
                ArrayList roles = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(
                    ref userName, password, sLoginPass, out authorizeObjectId,
                    ref Validator,
                    bValidateLogin,
                    ref bForceNewPassword, ref sCryptUsr, ref iLoginTries);

                // throws exception so that the code is not reached if invalid
                if (m_bLoginPlain)
                {
                    // This is the policy check on the typed password. It is skipped when the user
                    // must set a new password anyway. Failures throw SsoSecurityValidatorException
                    // subtypes, which are handled below.
                    if (!bForceNewPassword)
                    {
                        Validator.ValidatePassword(sLoginPass, userName);
                    }
                }

                // write the root
                m_TreeRootUserId = authorizeObjectId[0];

                //Sets User Principal
                GetRoleBasedPermissions();

                // Get reponame and version for new header format
                reposName = string.Empty;
                // Tickets carry the repository name only when the instance is connected by name.
                // Connection-string instances, including after an SSO link switch, write an empty
                // name.
                if (!m_bUseConnectionString)
                {
                    reposName = m_strRepositoryName;
                }

                // A null or empty confirmed context yields an empty context list in the ticket.
                string confirmedApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

                //Create Ticket
                AuthenticationTicket Ticket = new AuthenticationTicket(
                    m_refClassFactory.SsoGuid,
                    m_refClassFactory.ValidMinutes,
                    m_refClassFactory.GetCurrentTime(),
                    reposName,
                    userName,
                    password,
                    (string[])roles.ToArray(typeof(string)),
                    Validator.PasswordLifeTime,
                    String.IsNullOrEmpty(confirmedApplicationContext) ? new string[] { } : new string[] { confirmedApplicationContext });

                // Register the user
                if (Ticket != null)
                {
                    // Password users are registered under the "MU:" prefix. Custom users are
                    // registered by provider identifier alone, so the two kinds are kept apart.
                    m_refClassFactory.RegisterInternalUser(
                        cstrUserPasswordPrefix + userName,
                        authorizeObjectId);
                }

                strTicket = TicketFormatter.Serialize(Ticket);

                //write logs
                ApplicationContext.Log.Info(GetType(), 202, "SSO login user <" + userName + "> succeeded");

                m_WrongTries = 0;
            }
            catch (AlnoLix.ServerLibrary.SsoSecurityValidatorException securityException)
            {
                // The exception types are compared exactly rather than with 'is'. Subclasses of
                // these exceptions therefore take the general path below and count as ordinary bad
                // logins.
                if (securityException.GetType() == typeof(AlnoLix.ServerLibrary.BadLoginCountException))
                {
                    // user account is disabled
                    if (!bForceNewPassword)
                    {
                        // directly disable account
                        m_refClassFactory.DisableAccount(true, LoginForUpdate(userName, sCryptUsr));
                        bBadLoginHandled = true;
                    }
                }
                else if (securityException.GetType() == typeof(AlnoLix.ServerLibrary.AccountDisabledException) ||
                         securityException.GetType() == typeof(AlnoLix.ServerLibrary.ForceNewPasswordException) ||
                         securityException.GetType() == typeof(AlnoLix.ServerLibrary.PasswordExpiredException))
                {
                    // special cases: user logged in successfully and should change password
                    bValidator = false;
                }

                strTicket = string.Empty;
                // bNewPassword set to true marks the attempt as failed for the finally block.
                bNewPassword = true;
                m_WrongTries++;

                //write logs
                ApplicationContext.Log.Info(GetType(), 204, "SSO login user <" + userName + "> with password failed");

                throw securityException;
            }
            catch (Exception Err)
            {
                strTicket = string.Empty;
                bNewPassword = true;
                m_WrongTries++;

                //write logs
                ApplicationContext.Log.Info(GetType(), 204, "SSO login user <" + userName + "> with password failed");
                ExceptionThrower.Throw(Err);
            }
            finally
            {
                // bNewPassword is true exactly when one of the catch blocks ran.
                if (bNewPassword)
                {
                    // unsuccessful login and not forced to set new password
                    // indirectly disable account
                    if ((bValidator && (m_CommonObjectStore == null ||
                          m_CommonObjectStore.Database == null)) ||
                        (bValidator &&
                          (!m_CommonObjectStore.Database.IsOutOfDate)))
                    {
                        // This is skipped when the catch block already disabled the account for
                        // too many bad logins, so that failure is not counted twice. It is also
                        // skipped when the user must set a new password.
                        if (!bBadLoginHandled && !bForceNewPassword)
                        {
                            // LoginForUpdate passes sCryptUsr to the server as given and turns off
                            // validation there, so it can get a ticket for the user whose login
                            // just failed.
                            m_refClassFactory.SetBadLoginCount(LoginForUpdate(userName, sCryptUsr), false);
                        }
                    }
                }
                else
                {
                    // successful login
                    if (iLoginTries > 0)
                    {
                        // The reset is skipped while the user must set a new password.
                        if (!bForceNewPassword)
                        {
                            // The reset uses the ticket just issued. On this success path
                            // strTicket holds the serialized ticket.
                            m_refClassFactory.SetBadLoginCount(strTicket, true);
                        }
                    }
                }

                ReleaseRoleBasedPermissions();
            }

            return strTicket;
        }

        /// <summary>
        /// Login helper method for ClassFactory
        /// </summary>
        /// <param name="userName">userid</param>
        /// <param name="password">password</param>
        /// <param name="newPassword">new password if set</param>
        /// <param name="applicationContext">application context to which the user is logging in</param>
        /// <param name="codePassword">flag if password needs coding</param>
        /// <param name="disableAccount">disable account</param>
        /// <returns></returns>
        private string LoginHelper(string userName, string password, string newPassword, string applicationContext, bool codePassword, bool disableAccount, out bool accountDisabled)
        {
            // This stays false unless DisableAccount runs and reports success.
            accountDisabled = false;

            if (!Connected)
            {
                Initialize();
            }

            if (!Connected)
            {
                throw new NotConnectedException();
            }

            string strTicket = string.Empty;
            string sCryptUsr = string.Empty;
            int iLoginTries = 0;
            bool bForceNewPassword = false;
            string sLoginPass = string.Empty;

            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                if (userName == null)
                {
                    throw new UserNameNullException();
                }

                if (password == null)
                {
                    throw new PasswordNullException();
                }

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "user", userName);
                ApplicationContext.Log.Info(GetType(), 202, "SSO login user <" + userName + "> with password");

                //read sso settings
                //create SSO security object
                SSOSecurityValidator Validator = new SSOSecurityValidator(this.SsoSetting, m_refClassFactory.GetCurrentDBTime(), Culture);

                //construct user security object
                if (codePassword)
                {
                    // keep for api_check_login_v2
                    sLoginPass = password;

                    // The password is coded the same way as in a plain Login. Without
                    // codePassword, sLoginPass stays empty and the password is sent exactly as
                    // given.
                    string usersettings = string.Empty;
                    string culture = m_refClassFactory.TryGetUserCulture(userName, out usersettings);
                    Validator.SetUserSettings(usersettings);

                    // Validate USER
                    password = ZalneZa.Common.PasswordCoder.CodePassword(userName, password, Validator.SecuritySettings.PasswordCaseSensitive, culture);

                }

                // get ticket user, roles and so on 
                // do not check for password although we may have a ticket:
                //     1) don't want to differentiate between NoTicket, MaxTryPerSessionException, BadLoginCountException so that app doesn't need them
                //     2) don't want extra checks for invalid and disabled users if we already have a ticket

                // get sso database object
                string[] authorizeObjectId;

                // Validation is off here; the call only fetches the roles and ids needed for a
                // ticket.
                ArrayList roles = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(
                    ref userName, password, sLoginPass, out authorizeObjectId,
                    ref Validator,
                    false,
                    ref bForceNewPassword, ref sCryptUsr, ref iLoginTries);

                //Sets User Principal
                GetRoleBasedPermissions();

                // Get reponame and version for new header format
                string reposName = string.Empty;
                if (!m_bUseConnectionString)
                {
                    reposName = m_strRepositoryName;
                }

                //Create Ticket
                AuthenticationTicket Ticket = new AuthenticationTicket(
                    m_refClassFactory.SsoGuid,
                    m_refClassFactory.ValidMinutes,
                    m_refClassFactory.GetCurrentTime(),
                    reposName,
                    userName,
                    password,
                    (string[])roles.ToArray(typeof(string)),
                    Validator.PasswordLifeTime,
                    null);

                // Register the user
                if (Ticket != null)
                {
                    m_refClassFactory.RegisterInternalUser(
                        cstrUserPasswordPrefix + userName,
                        authorizeObjectId);
                }

                strTicket = TicketFormatter.Serialize(Ticket);

                // disable account if required after successful login
                if (disableAccount)
                {
                    // This runs only after the ticket was built, so a failed login throws before
                    // the account is touched.
                    accountDisabled = m_refClassFactory.DisableAccount(
                        true, // method used for disabling IS api-accessible / user_modify
                        strTicket);
                }

                // change and login again
                if (newPassword != null)
                {
                    // ChangePassword receives the ticket and the typed old password. sLoginPass is
                    // empty unless codePassword was set.
                    m_refClassFactory.ChangePassword(strTicket, sLoginPass, newPassword);

                    strTicket = Login(userName, newPassword);
                }
            }
            catch (AlnoLix.ServerLibrary.SsoSecurityValidatorException securityException)
            {
                strTicket = string.Empty;
                // Each failure here counts as a wrong try on its own, including failures during
                // the LoginForUpdate calls made from Login.
                m_WrongTries++;
                // just rethrow, detailed handling in outer method
                throw securityException;
            }
            catch (Exception Err)
            {
                strTicket = string.Empty;
                m_WrongTries++;
                ExceptionThrower.Throw(Err);
            }
            finally
            {
                ReleaseRoleBasedPermissions();
            }

            return strTicket;
        }

        #endregion Login for password validation

        #region Login for external authentication
        /// <summary>
        /// Login via custom provider - using current user  --> sends back valid ticket for logon via ticket
        /// </summary>
        /// <param name="SsoCustomProvider">provider name to use for validation</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string LoginCustom(ISsoProviderInformation SsoCustomProvider)
        {
            return LoginCustom(SsoCustomProvider, (string)null);
        }

        /// <summary>
        /// Login via custom provider - using current user --> sends back valid ticket for logon via ticket
        /// </summary>
        /// <param name="SsoCustomProvider">provider name to use for validation</param>
        /// <param name="applicationContext">application context to which the user is logging in</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string applicationContext)
        {
            //check SsoCustomProvider
            if (SsoCustomProvider == null)
            {
                // These argument checks run before connecting and outside the try block. They
                // therefore neither reconnect nor count as wrong tries.
                throw new SsoProviderArgumentException();
            }

            //check SsoProvider settings
            if (!SsoCustomProvider.SupportsCurrentUser)
            {
                throw new SsoProviderArgumentException();
            }

            //Check Connection
            if (!Connected)
            {
                Initialize();
            }

            if (!Connected)
            {
                throw new NotConnectedException();
            }

            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                //get sso user from custom sso provider
                string ticket;
                // The provider identifies the user itself and returns its own ticket. That ticket
                // is stored in the issued ticket for maintenance.
                SsoUser User = SsoCustomProvider.GetCurrentUser(out ticket);

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.LoginCustom", "user", User.Name);
                ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + User.Name + ">" );


                // call server 
                bool IsAdmin = false;
                ArrayList roles;
                CustomGroups customGroups;
                string[] authorizeObjectId = null;

                // Name, password and parameters are null, so the provider's current user is looked
                // up as it is.
                m_refClassFactory.TryGetCustomAuthenticationObjects(
                        SsoCustomProvider, null, null, null,
                        ref User, out IsAdmin, out roles, out customGroups, out authorizeObjectId);

                // write the root
                m_TreeRootUserId = authorizeObjectId[0];

                //Sets User Principal
                GetRoleBasedPermissions();

                // Get reponame and version for new header format
                string reposName = string.Empty;
                if (!m_bUseConnectionString)
                {
                    reposName = m_strRepositoryName;
                }

                string confirmedApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

                //Create Ticket
                AuthenticationTicket Ticket = new AuthenticationTicket(
                    m_refClassFactory.SsoGuid,
                    m_refClassFactory.ValidMinutes,
                    m_refClassFactory.GetCurrentTime(),
                    reposName,
                    IsAdmin,
                    User,
                    customGroups,
                    roles,
                    ticket, //SSO Ticket name for maintenance
                    SsoCustomProvider.ProviderUserType,
                    SsoCustomProvider.Name,
                    null,
                    null,
                    String.IsNullOrEmpty(confirmedApplicationContext) ? new string[] { } : new string[] { confirmedApplicationContext });


                // Register the user
                if (Ticket != null)
                {
                    // Custom users are registered by their provider identifier, without a prefix.
                    m_refClassFactory.RegisterInternalUser(
                        User.Identifier,
                        authorizeObjectId);
                }

                string strTicket = TicketFormatter.Serialize(Ticket);

                //write logs
                ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + User.Name + "> succeeded");

                m_WrongTries = 0;

                return strTicket;
            }
            catch (Exception Err)
            {
                m_WrongTries++;

                // The failure is logged with the user name if the provider can still report one,
                // and with the provider name otherwise. Errors raised by this logging attempt are
                // swallowed, so the original error is the one passed on.
                try
                {
                    //write logs
                    string ticket;
                    SsoUser User = SsoCustomProvider.GetCurrentUser(out ticket);

                    ApplicationContext.Log.Info(GetType(), 204, "SSO login custom user <" + User.Name + "> failed");
                }
                catch (Exception)
                {
                    ApplicationContext.Log.Info(GetType(), 204, "SSO login current custom user using provider " + SsoCustomProvider.Name + " failed");
                }

                ExceptionThrower.Throw(Err);

                return string.Empty;
            }
            finally
            {
                ReleaseRoleBasedPermissions();
            }
        }

        /// <summary>
        /// Login via custom provider - using a username and password -> if provider does not need them, username is ignored --> sends back valid ticket for logon via ticket
        /// </summary>
        /// <param name="SsoCustomProvider">provider name to use for validation</param>
        /// <param name="userName">name of user</param>
        /// <param name="password">password of user</param>
        /// <param name="AdditionalParameters">additional parameters for external validation</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
        {
            return LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, null);
        }

        /// <summary>
        /// Login via custom provider - using a username and password -> if provider does not need them, username is ignored --> sends back valid ticket for logon via ticket
        /// </summary>
        /// <param name="SsoCustomProvider">provider name to use for validation</param>
        /// <param name="userName">name of user</param>
        /// <param name="password">password of user</param>
        /// <param name="AdditionalParameters">additional parameters for external validation</param>
        /// <param name="applicationContext">application context to which the user is logging in</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, string applicationContext)
        {
            //Check params
            //special case for updating tenant with ticket
            if (password != "#AlnoLix.ServerLibrary.SSO$")
            {
                //-check SsoCustomProvider
                if (SsoCustomProvider == null)
                {
                    // This check runs only for a normal password. With the reserved marker, both
                    // this check and the current-user fallback below are skipped.
                    throw new SsoProviderArgumentException();
                }
                else if (userName == null || userName.Length == 0 || !SsoCustomProvider.NeedsUserName)
                {
                    // Without a user name, or when the provider does not use one, this becomes a
                    // current-user login. The password, the additional parameters and the
                    // application context are all dropped.
                    return LoginCustom(SsoCustomProvider);
                }
            }

            //Check Connection
            if (!Connected)
            {
                Initialize();
            }

            if (!Connected)
            {
                throw new NotConnectedException();
            }

            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                //-check userName,password
                if (userName == null)
                {
                    // The password may be null only for providers that do not need one.
                    throw new UserNameNullException();
                }
                else if (SsoCustomProvider.NeedsUserPassword && (password == null))
                {
                    throw new PasswordNullException();
                }

                // set active username and password for provider
                // user part is ignored by dorveren security provider
                SsoCustomProvider.SetUserContext(userName, password, AdditionalParameters);

                //get sso user from custom sso provider

                string ticket;
                // This must follow SetUserContext, because the provider resolves the user from the
                // context set just above. A null user means the credentials were rejected.
                SsoUser User = SsoCustomProvider.GetCurrentUser(out ticket);

                if (User == null)
                {
                    throw new WrongUsernamePasswordException();
                }

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.LoginCustom", "user", userName);
                ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + userName + ">");

                // call server 
                bool IsAdmin = false;
                ArrayList roles;
                CustomGroups customGroups;
                string[] authorizeObjectId = null;

                // Unlike the current-user path, the name, password and parameters are forwarded
                // here and are also written into the ticket.
                m_refClassFactory.TryGetCustomAuthenticationObjects(
                                SsoCustomProvider, userName, password, AdditionalParameters,
                                ref User, out IsAdmin, out roles, out customGroups, out authorizeObjectId);

                // write the root
                m_TreeRootUserId = authorizeObjectId[0];

                //Sets User Principal
                GetRoleBasedPermissions();

                // Get reponame and version for new header format
                string reposName = string.Empty;
                if (!m_bUseConnectionString)
                {
                    reposName = m_strRepositoryName;
                }

                string confirmedApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

                //Create Ticket
                AuthenticationTicket Ticket = new AuthenticationTicket(
                    m_refClassFactory.SsoGuid,
                    m_refClassFactory.ValidMinutes,
                    m_refClassFactory.GetCurrentTime(),
                    reposName,
                    IsAdmin,
                    User,
                    customGroups,
                    roles,
                    ticket,  //SSO Ticket name for maintenance
                    SsoCustomProvider.ProviderUserType,
                    SsoCustomProvider.Name,
                    password,
                    AdditionalParameters,
                    String.IsNullOrEmpty(confirmedApplicationContext) ? new string[] { } : new string[] { confirmedApplicationContext });

                // Register the user
                if (Ticket != null)
                {
                    m_refClassFactory.RegisterInternalUser(
                        User.Identifier,
                        authorizeObjectId);
                }

                string strTicket = TicketFormatter.Serialize(Ticket);

                //write logs
                ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + userName + "> succeeded");

                m_WrongTries = 0;

                return strTicket;
            }
            catch (Exception Err)
            {
                m_WrongTries++;

                //write logs
                ApplicationContext.Log.Info(GetType(), 204, "SSO login custom user <" + userName + "> failed");
                ExceptionThrower.Throw(Err);

                return string.Empty;
            }
            finally
            {
                ReleaseRoleBasedPermissions();
            }
        }
        #endregion Login for external authentication

        /// <summary>
        /// Login with credentials object
        /// </summary>
        /// <param name="Credentials">authentication credentials object for login</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string Login(AuthenticationCredentials Credentials)
        {
            return Login(Credentials, null);
        }

        /// <summary>
        /// Login with credentials object
        /// </summary>
        /// <param name="Credentials">authentication credentials object for login</param>
        /// <param name="applicationContext">application context to which the user is logging in</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string Login(AuthenticationCredentials Credentials, string applicationContext)
        {
            //check credentials
            if (Credentials != null)
            {
                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login with credentials");

                //select authentication
                switch (Credentials.Authentication)
                {
                    // Basic credentials take the password login path, where the password is coded
                    // and checked against the policy.
                    case AuthenticationType.BasicAuthentication:

                        //write logs
                        ApplicationContext.Log.Debug(GetType(), 202, "User:" + Credentials.UserName);

                        return Login(Credentials.UserName, Credentials.Password, applicationContext);

                    case AuthenticationType.CustomAuthentication:

                        //find provider type
                        foreach (ISsoProviderInformation SsoProvider in m_refClassFactory.SsoProviderInformations)
                        {
                            // The first provider whose type matches is used. Providers that need
                            // no password ignore the user name and password in the credentials.
                            if (SsoProvider.ProviderType == Credentials.SsoProviderType)
                            {
                                if (SsoProvider.NeedsUserPassword)
                                {
                                    //write logs
                                    ApplicationContext.Log.Debug(GetType(), 202, "Provider:" + SsoProvider.ExtendedInformation + "  User:" + Credentials.UserName);

                                    return LoginCustom(SsoProvider, Credentials.UserName, Credentials.Password, null, applicationContext);
                                }
                                else
                                {
                                    //write logs
                                    ApplicationContext.Log.Debug(GetType(), 202, "Provider:" + SsoProvider.ExtendedInformation);

                                    return LoginCustom(SsoProvider, applicationContext);
                                }
                            }
                        }

                        // A missing provider and an unknown authentication type both surface as
                        // NotConnectedException carrying the offending value.
                        throw new NotConnectedException("Provider not found: " + Credentials.SsoProviderType);

                    default:
                        throw new NotConnectedException("Invalid AuthenticationType: " + Credentials.Authentication);
                }
            }

            //if not return empty string
            throw new ArgumentException("credentials is null");
        }

        /// <summary>
        /// Security Admin users can get ticket for another user with SSOAdministrator to login BI<br />
        /// 1) get the update ticket for admin <br />
        /// 2) call user_modify_with_ticket to get the valid ticket <br />
        /// 3) use the ticket with login_as to get the ticket for the 'testuser'<br />
        /// </summary>
        /// <param name="userName">name of admin user</param>
        /// <param name="password">password of admin user</param>
        /// <param name="SsoCustomProvider">provider name to use for validation</param>
        /// <param name="userNameLoginAs">name of user</param>
        /// <returns>returns serialized AuthenticationTicket string</returns>
        public string LoginAs(string userName, string password, ISsoProviderInformation SsoCustomProvider, string userNameLoginAs)
        {
            //Check Connection
            if (!Connected)
            {
                Initialize();
            }

            if (!Connected)
            {
                throw new NotConnectedException();
            }

            string strTicket = string.Empty;

            try
            {
                //Delay if previous loggins failed
                WrongTriesDelay();

                //check 
                if (userName == null)
                {
                    throw new UserNameNullException();
                }
                if (password == null)
                {
                    throw new PasswordNullException();
                }

                if (userNameLoginAs == null)
                {
                    throw new UserNameNullException();
                }

                //write logs
                ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.LoginAs", "user", userName);

                //validate user/pwd
                Login(userName, password);  // check if user exists in sso

                // check admin permissions for user
                m_refClassFactory.CheckLoginAsPermission();


                //write logs
                ApplicationContext.Log.Info(GetType(), 203, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + ">");

                // Login above has already thrown on bad admin credentials, and
                // CheckLoginAsPermission on missing rights. A ticket for the target user is built
                // only after both have passed.
                strTicket = CreateTicketForUser(SsoCustomProvider, userNameLoginAs);

                //write logs
                ApplicationContext.Log.Info(GetType(), 203, "SSO login user <" + userName + "> succeded with ticket for user <" + userNameLoginAs + ">");

                m_WrongTries = 0;

                return strTicket;
            }
            catch (Exception Err)
            {
                m_WrongTries++;

                //write logs
                ApplicationContext.Log.Info(GetType(), 204, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + "> failed");
                ExceptionThrower.Throw(Err);

                return string.Empty;
            }
            finally
            {
                ReleaseRoleBasedPermissions();
            }
        }

        /// <summary>
        /// Gets the id of tree root  user
        /// 
        /// This is the guid of the first user who called an SSO method.
        /// Since this SSO system has to look up the sso link repository
        /// after connecting, it is the root user that called the first method.
        /// </summary>
        /// <returns>returns the id</returns>
        public Guid GetTreeRootUserId()
        {
            // new Guid throws ArgumentNullException before any successful password or custom
            // login, and FormatException if the stored id is not a GUID string. The field is
            // overwritten by each such login, not only by the first.
            return new Guid(m_TreeRootUserId);
        }

        /// <summary>
        /// Hook for delaying logins after failed tries
        /// </summary>
        private void WrongTriesDelay()
        {
        }

        #region IsAdmin helper

        //create ticket to fetch report names
        //for the given userid - if given user is admin
        //helps catching SSOAdmin's tickets
        private string CreateTicketForUser(ISsoProviderInformation SsoCustomProvider, string UserName)
        {
            try
            {
                // determine if the calling user is an admin
                bool IsAdmin = false;

                //check permissions
                try
                {
                    // This admin check runs before the target user is registered. Its result is
                    // compared with a second check made after the registration.
                    m_refClassFactory.CheckAdminPermission();

                    IsAdmin = true;
                }
                catch (MissingPermissionException)
                {
                    IsAdmin = false;
                }
                catch (Exception ex2)
                {
                    throw ex2;
                }

                if (UserName == null)       // this is used in ssoadmin only, could be checked there
                {
                    throw new UserNameNullException();
                }

                // determine the user's type and currently stored password
                string password = string.Empty;
                SsoUser User;
                // This returns the target's stored password, so a ticket can be built for the
                // target without the caller knowing that password. The lookup below runs with
                // validation off.
                AuthenticationTypeEnum AuthenticationType = m_refClassFactory.TryGetTypeOfUser(SsoCustomProvider, UserName, out password, out User);
                AuthenticationTicket Ticket = null;
                string sCryptUsr = string.Empty;
                int iLoginTries = 0;
                bool bForceNewPassword = false;

                switch (AuthenticationType)
                {
                    case AuthenticationTypeEnum.UserPassword:
                        {
                            string[] AuthorizeObjectId = null;
                            SsoSetting securitySetting = this.SsoSetting;

                            //create SSO security object
                            SSOSecurityValidator Validator = new SSOSecurityValidator(SsoSetting, m_refClassFactory.GetCurrentDBTime(), Culture);

                            // call sso directly from method
                            ArrayList roles = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(
                                ref UserName, password, string.Empty, out AuthorizeObjectId, ref Validator,
                                false, ref bForceNewPassword, ref sCryptUsr, ref iLoginTries);

                            //Sets User Principal
                            GetRoleBasedPermissions();

                            // Get reponame and version for new header format
                            string reposName = string.Empty;
                            if (!m_bUseConnectionString)
                            {
                                reposName = m_strRepositoryName;
                            }

                            //Create Ticket
                            Ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid,
                                                        m_refClassFactory.ValidMinutes,
                                                        m_refClassFactory.GetCurrentTime(),
                                                        reposName,
                                                        UserName,
                                                        password,
                                                        (string[])roles.ToArray(typeof(string)),
                                                        Validator.PasswordLifeTime,
                                                        null);

                            // Register the user
                            if (Ticket != null)
                            {
                                m_refClassFactory.RegisterInternalUser(
                                    cstrUserPasswordPrefix + UserName,
                                    AuthorizeObjectId);
                            }
                        }

                        break;

                    case AuthenticationTypeEnum.CustomUser:
                        {
                            string[] AuthorizeObjectId = null;
                            // call server 
                            bool IsAdmin2 = false;
                            ArrayList roles;
                            CustomGroups customGroups;

                            m_refClassFactory.TryGetCustomAuthenticationObjects(
                                SsoCustomProvider, null, null, null,
                                ref User, out IsAdmin2, out roles, out customGroups, out AuthorizeObjectId);

                            //Sets User Principal
                            GetRoleBasedPermissions();

                            // Get reponame and version for new header format
                            string reposName = string.Empty;
                            if (!m_bUseConnectionString)
                            {
                                reposName = m_strRepositoryName;
                            }

                            //Create Ticket
                            Ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid,
                                                        m_refClassFactory.ValidMinutes,
                                                        m_refClassFactory.GetCurrentTime(),
                                                        reposName,
                                                        IsAdmin2,
                                                        User,
                                                        customGroups,
                                                        roles,
                                                        null,
                                                        SsoCustomProvider.ProviderUserType,
                                                        SsoCustomProvider.Name,
                                                        null,
                                                        null,
                                                        null);

                            // Register the user
                            if (Ticket != null)
                            {
                                m_refClassFactory.RegisterInternalUser(
                                    User.Identifier,
                                    AuthorizeObjectId);
                            }
                        }
                        break;
                }

                // now see if an admin is logged in, with a ticket independent from that constructed above
                bool IsAdmin2_ = false;

                //check permissions
                try
                {
                    // If the check passes now but failed before the target was registered, the
                    // ticket is refused.
                    m_refClassFactory.CheckAdminPermission();

                    IsAdmin2_ = true;
                }
                catch (MissingPermissionException)
                {
                    IsAdmin2_ = false;
                }
                catch (Exception ex2)
                {
                    throw ex2;
                }

                if (IsAdmin2_ && !IsAdmin)
                {
                    throw new MissingPermissionException();
                }

                return TicketFormatter.Serialize(Ticket);
            }
            catch (Exception Err)
            {
                ExceptionThrower.Throw(Err);
                return null;
            }
            finally
            {
                ReleaseRoleBasedPermissions();
            }
        }
        #endregion IsAdmin helper

        private void GetRoleBasedPermissions()
        {
        }

        private void ReleaseRoleBasedPermissions()
        {
            // Every login path calls this in its finally block, so the thread principal is null
            // after each call, whether it succeeded or failed.
            Thread.CurrentPrincipal = null;
        }

        /// <summary>
        /// fetch settings as shown in the auth_setting screen
        /// </summary>
        public SsoSetting SsoSetting
        {
            get
            {
                if (Connected)
                {
                    // The settings are loaded from the repository on every read.
                    return m_refClassFactory.LoadSsoSetting();
                }
                return null;
            }
        }

        /// <summary>
        /// get user personal settings 
        /// </summary>
        /// <param name="userName">user name</param>
        /// <returns>UserSecurity object</returns>
        public UserSecurity UserSetting(string userName)
        {
            UserSecurity settings = null;
            try
            {
                string settingStr;

                // reading user record
                m_refClassFactory.TryGetUserCulture(userName, out settingStr);

                settings = new UserSecurity();
                // Any failure, including no connection, an unknown user or unreadable settings,
                // returns null instead of throwing.
                settings.Deserialize(settingStr);
            }
            catch (Exception)
            {
                // return null

            }
            return settings;
        }

        #region IDisposable Members

        /// <summary>
        /// Standard implementation of the IDisposable interface -  this is the public
        /// implementation of dispose, that can called deterministically to release 
        /// the unmanaged resources held by a class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The unmanaged resources have been freed. There's no need to call a finalizer,
            // so suppress finalization.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IDispose helper

        // disposed flag
        private bool disposed = false;

        /// <summary>
        /// "Real" implementation of the IDisposable interface, to use it according to guidelines + the special case
        /// for manual disposing of managed objects
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            //check if not disposed yet (to avoid double disposing, double calls to release
            //the unmanaged resources)
            if (!this.disposed)
            {
                // Close is called only from an explicit Dispose. The disposed flag keeps repeated
                // Dispose calls from closing again.
                if (disposing)
                {
                    Close();
                }
            }
            this.disposed = true;
        }

        #endregion IDisposable implementation
    }
}
