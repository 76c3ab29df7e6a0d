/*
 * Authenticates users against a single sign-on repository and returns serialized authentication
 * tickets. A ClassFactory does the repository lookups. It is opened from a connection string, a
 * repository name or a registered object store, and during initialization it may be redirected to
 * a linked SSO connection. Each login path first checks the connection and reopens it if Close has
 * been called. It then authenticates with coded user/password data or a configured SSO provider,
 * builds an AuthenticationTicket and serializes it with TicketFormatter. The login methods also
 * update shared state: a process-wide failure counter, the thread's UI culture and the current
 * principal. Close or Dispose releases the factory and restores the culture.
 */
namespace AlnoLix.ServerLibrary.SSO
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Globalization;
  using System.Security.Principal;
  using System.Threading;
  using QuateTo.Tools.Authentication;
  using ZalneZa.Repository.SsoApi;
  using AlnoLix.Tools.SSO;
  using AlnoLix.Tools.SSO.Exceptions;
  using AlnoLix.Tools.Log;
  using AlnoLix.Tools.Configuration;
  using AlnoLix.Resource;
  using AlnoLix.Tools;

  /// <summary>
  /// Holds one ClassFactory at a time. Close releases it, and the next login call reopens it
  /// through the parameterless Initialize, so an instance can still be used after Close.
  /// </summary>
  internal sealed class SSOAuthentication : IDisposable
  {
    #region Fields
    /// <summary>
    /// When true, the factory is opened from m_strConnectionString and tickets carry an empty
    /// repository name. When false, tickets carry m_strRepositoryName. Initialize sets this to true
    /// after switching to a linked SSO connection.
    /// </summary>
    bool m_bUseConnectionString=false;
    string m_strConnectionString = null;

    /// <summary>
    /// Set once Initialize has switched to the linked SSO connection. A later reinitialization
    /// after Close then reopens that connection directly instead of asking the factory for the link
    /// again.
    /// </summary>
    bool m_bSSOConnection = false;
    DatabaseProviderType m_tDBProviderType = DatabaseProviderType.None;
    /// <summary>
    /// Object store used as the factory source. After a failed password login its database is
    /// checked for being out of date. Its name is used in the missing-link exception.
    /// </summary>
    IRepositoryRegistration m_CommonObjectStore = null;

    /// <summary>
    /// Static, so the count of failures is shared by every instance in the process. Each failed
    /// login path adds one, and each successful password, ticket, custom or login-as attempt resets
    /// it to zero.
    /// </summary>
    static int m_WrongTries = 0;

    /// <summary>
    /// Put before the user name when a user/password account is registered as an internal user, for
    /// example MU:user1 for user1. Custom-provider users are registered by their identifier without
    /// a prefix.
    /// </summary>
    private const string cstrUserPasswordPrefix = "MU:";
    private const string cstrManualGroupPrefix = "MG:";

    ClassFactory m_refClassFactory = null;
    /// <summary>
    /// Taken from the first user id returned by the last password or custom login.
    /// GetTreeRootUserId parses it, so it stays null until such a login has got that far.
    /// </summary>
    string m_TreeRootUserId = null;

    bool disposed = false;
    #endregion

    #region New
    /// <summary>
    /// Chains with resetSsoLink false, so a linked SSO connection reported by the repository is
    /// followed.
    /// </summary>
    public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType)
      : this(strConnectionString, tProviderType, false)
    {
    }

    /// <summary>
    /// Chains with resetSsoLink false, so a linked SSO connection reported by the named repository
    /// is followed.
    /// </summary>
    public SSOAuthentication(string strRepository)
      : this(strRepository, false)
    {
    }

    /// <summary>
    /// Chains with resetSsoLink false, so a linked SSO connection reported by the object store is
    /// followed.
    /// </summary>
    public SSOAuthentication(IRepositoryRegistration CommonObjectStore)
      : this(CommonObjectStore, false)
    {
    }

    /// <summary>
    /// Only the repository-name constructors set this; it stays empty in connection-string and
    /// object-store modes.
    /// </summary>
    string m_strRepositoryName = string.Empty;
    #endregion

    #region Aditional
    /// <summary>
    /// True for ordinary logins, where the caller's password arrives in clear text and is coded
    /// here. The relogin path clears it for one call, because its ticket already holds the coded
    /// password.
    /// </summary>
    bool m_bLoginPlain = true;
    /// <summary>
    /// Raised only while the relogin path calls LoginCustom with the fixed marker password. That
    /// lets the call skip the provider and user-name checks at its start.
    /// </summary>
    bool m_bSkipPasswordValidation;

    /// <summary>
    /// The UI culture in effect before the first Culture assignment. Close puts it back and clears
    /// this field.
    /// </summary>
    System.Globalization.CultureInfo m_oldUICulture = null;
    #endregion

    #region Setting connection informations
    /// <summary>
    /// Every constructor follows the same order: record the factory source, prepare logging, then
    /// Initialize. Initialize opens the factory, and on failure closes it again and hands the
    /// exception to ExceptionThrower.
    /// </summary>
    public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink)
    {
      this.m_bUseConnectionString = true;
      this.m_strConnectionString = strConnectionString;
      this.m_tDBProviderType = tProviderType;
      this.InitLogRouter();
      this.Initialize(null, resetSsoLink, false);
    }

    /// <summary>
    /// Same as the previous overload, but allowUpdateDatabase is passed to every ClassFactory that
    /// Initialize creates, including one opened for a linked SSO connection.
    /// </summary>
    public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink, bool allowUpdateDatabase)
    {
      this.m_bUseConnectionString = true;
      this.m_strConnectionString = strConnectionString;
      this.m_tDBProviderType = tProviderType;
      this.InitLogRouter();
      this.Initialize(null, resetSsoLink, allowUpdateDatabase);
    }

    public SSOAuthentication(string strRepository, bool resetSsoLink)
    {
      this.m_bUseConnectionString = false;
      this.m_strRepositoryName = strRepository;
      // Cleared so that Initialize takes the repository-name branch.
      m_CommonObjectStore = null;
      this.InitLogRouter();
      this.Initialize(null, resetSsoLink, false);
    }

    public SSOAuthentication(string strRepository, bool resetSsoLink, bool allowUpdateDatabase)
    {
      this.m_bUseConnectionString = false;
      this.m_strRepositoryName = strRepository;
      m_CommonObjectStore = null;
      this.InitLogRouter();
      this.Initialize(null, resetSsoLink, allowUpdateDatabase);
    }

    public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink)
    {
      this.m_bUseConnectionString = false;
      this.m_strRepositoryName = string.Empty;
      this.m_CommonObjectStore = CommonObjectStore;
      this.InitLogRouter();
      this.Initialize(CommonObjectStore, resetSsoLink, false);
    }

    public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
    {
      this.m_bUseConnectionString = false;
      this.m_strRepositoryName = string.Empty;
      this.m_CommonObjectStore = CommonObjectStore;
      this.InitLogRouter();
      this.Initialize(CommonObjectStore, resetSsoLink, allowUpdateDatabase);
    }

    /// <summary>
    /// Reads LogRouter.Singleton before Initialize writes any log entries. An exception from that
    /// access is caught and dropped, so construction continues.
    /// </summary>
    private void InitLogRouter()
    {
      try
      {
        var test = LogRouter.Singleton;
      }
      catch (Exception exc)
      {
        string foobar = exc.Message;
      }
    }

    /// <summary>
    /// Used by the login methods to reopen the factory after Close. It never resets the SSO link
    /// and never allows database updates.
    /// </summary>
    private void Initialize()
    {
      this.Initialize(m_CommonObjectStore, false, false);
    }


    /// <summary>
    /// Opens the factory from the connection string, the repository name or the object store, in
    /// that order of precedence. Then, unless resetSsoLink is set or a link was already followed,
    /// it asks the factory for an internal SSO connection. If one is reported, the first factory is
    /// closed, a new one is opened on that connection, and the instance stays in connection-string
    /// mode from then on. Any failure closes what was opened before the exception is handed to
    /// ExceptionThrower.
    /// </summary>
    private void Initialize(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
    {
      try
      {
        if (this.m_bUseConnectionString)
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
            m_refClassFactory = new ClassFactory(m_CommonObjectStore, allowUpdateDatabase);
          }
        }
        string strConn;
        DatabaseProviderType tDBProvider;
        // The link is followed at most once per instance. m_bSSOConnection is set below, so a
        // later Initialize after Close reuses the stored linked connection without looking it up
        // again.
        if (!this.m_bSSOConnection && !resetSsoLink && m_refClassFactory.GetInternalSSOConnection(out strConn, out tDBProvider))
        {
          // Closed before being replaced, so the connection to the first repository is not left
          // open.
          m_refClassFactory.Close();
          this.m_bUseConnectionString = true;
          this.m_strConnectionString = strConn;
          this.m_tDBProviderType = tDBProvider;
          this.m_bSSOConnection = true;
          try
          {
            m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase);
          }
          catch (DWCoreMissingRepositoryException dwEx)
          {
            if (m_CommonObjectStore != null)
            {
              throw new DWCoreMissingSsoLinkRepositoryException(m_CommonObjectStore.Name, dwEx);
            }
            else
            {
              throw new DWCoreMissingSsoLinkRepositoryException(m_strRepositoryName, dwEx);
            }
          }
        }
      }
      catch (Exception exc)
      {
        // Close nulls the factory, so Connected is false after a failed initialization.
        Close();
        ExceptionThrower.Throw(exc);
      }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Check if we are connected
    /// </summary>
    public bool Connected
    {
      get
      {
        // Only checks that a factory object is held; it does not test the database connection.
        return !(m_refClassFactory == null);
      }
    }

    public string Culture
    {
      get
      {
        return Thread.CurrentThread.CurrentUICulture.Name;
      }
      // Null or empty values are ignored. The culture is saved only on the first non-empty
      // assignment, so Close restores the one from before any change, even after several changes.
      // A name the framework rejects with ArgumentException leaves the current culture in place.
      // The change applies to the calling thread until Close.
      set
      {
        if (value != null && value != string.Empty)
        {
          if (m_oldUICulture == null)
          {
            m_oldUICulture = Thread.CurrentThread.CurrentUICulture;
          }
          try
          {
            System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo(value);
            Thread.CurrentThread.CurrentUICulture = cInfo;
          }
          catch (System.ArgumentException)
          { }
        }
      }
    }

    /// <summary>
    /// Close this
    /// </summary>
    public void Close()
    {
      // Can be called repeatedly. Each step is guarded and clears its field, so a second call does
      // nothing. Login methods reopen the factory afterwards through Initialize.
      if (m_refClassFactory != null)
      {
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Close");
        m_refClassFactory.Close();
        m_refClassFactory = null;
      }
      if (m_oldUICulture != null)
      {
        Thread.CurrentThread.CurrentUICulture = m_oldUICulture;
        m_oldUICulture = null;
      }
    }

    /// <summary>
    /// Get the configured SsoProvider(s)
    /// </summary>
    /// <returns>Collection of SsoProvider</returns>
    public ZalneZa.Repository.Sso.ISsoProviderInformations GetSsoProviderInformations()
    {
      // Returns null rather than throwing when the factory has been closed.
      LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.GetSsoProviderInformations");

      if (m_refClassFactory != null)
      {
        return m_refClassFactory.SsoProviderInformations;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Get the configured SsoProvider(s)
    /// </summary>
    public IEnumerable<Guid> SsoProviders
    {
      get
      {
        try
        {
          // Union adds the basic provider type to the configured provider types and drops
          // duplicates. If reading the providers throws here, for example because the factory is
          // null after Close, the property returns null.
          return m_refClassFactory.SsoProviderInformations.Select(provider => provider.ProviderType).Union(new[] { ZalneZa.Repository.Sso.SsoDefinition.BasicSsoProviderType });
        }
        catch { }
        return null;
      }
    }

    /// <summary>
    /// The available login providers, basic authentication first
    /// </summary>
    public COSLoginControlProviders COSLoginControlProviders
    {
      get
      {
        // Basic authentication is always the first entry, with Guid.Empty as its provider type and
        // a display name from the string resources. Configured providers follow only if their
        // IsWorking flag is true. An exception from any provider ends the loop, but the entries
        // already added are still returned.
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.COSLoginControlProviders");

        QuateTo.Tools.Authentication.COSLoginControlProviders Providers = new COSLoginControlProviders();
        //add Basic Provider
        Providers.Add(new COSLoginControlProvider(StringResource.Singleton.GetString("Res_Basic_Authentication"), Guid.Empty, null, true, true, string.Empty, null));

        if (m_refClassFactory != null)
          try
          {
            // Get the different available providers
            foreach (ZalneZa.Repository.Sso.ISsoProviderInformation ProviderInformation in m_refClassFactory.SsoProviderInformations)
            {
              if (ProviderInformation.IsWorking)
              {
                string strTopUserName;
                string currentUserName = null;
                // The current user's name is looked up only for providers that can identify the
                // current user without being given a user name. All other entries carry null as
                // the current user name.
                if (ProviderInformation.SupportsCurrentUser && !ProviderInformation.NeedsUserName)
                {
                  SsoUser topMember = ProviderInformation.GetCurrentUser(out strTopUserName);
                  if (topMember != null)
                  {
                    currentUserName = topMember.Name;
                  }
                }
                Providers.Add(new COSLoginControlProvider(
                                    ProviderInformation.Name,
                                    ProviderInformation.ProviderType,
                                    ProviderInformation.ProviderIconSmall,
                                    ProviderInformation.NeedsUserName,
                                    ProviderInformation.NeedsUserPassword,
                                    null,
                                    currentUserName));
              }
            }
          }
          catch (System.Exception)
          {
          }
        return Providers;
      }
    }

    /// <summary>
    /// Get the available Providers
    /// </summary>
    /// <returns>The available COSLoginConstrolProviders</returns>
    public COSLoginControlProviders GetCOSLoginControlProviders(string culture)
    {
      // Returns the same list the COSLoginControlProviders property builds.
      return COSLoginControlProviders;
    }
    #endregion

    #region Login by ticket
    /// <summary>
    /// Loggin Authentication by ticket
    /// </summary>
    /// <param name="ticket">ticket to check / description <see cref="AlnoLix.Tools.SSO.AuthenticationTicket"/></param>
    /// <returns>true if the ticket is valid</returns>
    public bool Login(string ticket)
    {
      // Every login entry point repeats this pattern. If Close was called it reopens once, then
      // throws NotConnectedException if the factory is still missing.
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }
      try
      {
        WrongTriesDelay();
        if (ticket == null)
        {
          throw new TicketNullException();
        }
        // Paired with ReleaseRoleBasedPermissions in the finally block, which clears
        // Thread.CurrentPrincipal whatever the outcome.
        GetRoleBasedPermissions();

        AuthenticationTicket _ticketInfo = TicketFormatter.Deserialize(ticket);
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with ticket user:" + _ticketInfo.Name);

        // Expiry is checked before any validation against the repository.
        if (_ticketInfo.IsExpired)
        {
          throw new TicketExpiredException();
        }

        // UserPassword tickets are checked against the stored user name and coded password. The
        // three custom types go to the factory's custom-ticket validator.
        switch (_ticketInfo.AuthenticationType)
        {
          case AuthenticationTypeEnum.UserPassword:
            //user/pass through external source
            m_refClassFactory.ValidateUserNamePassword(_ticketInfo.Name, _ticketInfo.Password);
            break;
          case AuthenticationTypeEnum.CustomUser:
          case AuthenticationTypeEnum.CustomGroups:
          case AuthenticationTypeEnum.CustomUserAndGroups:
            //custom authentication class (Directory,...)
            m_refClassFactory.ValidateCustomTicket(_ticketInfo);
            break;
        }

        LOG.WriteInfo(LogDWCore.Login, "Ticket SSO login user <" + _ticketInfo.Name + "> succeded");
        m_WrongTries = 0;
        return true;
      }
      catch (Exception exc)
      {
        // Every failure, including a null or expired ticket, is added to the shared counter before
        // the exception is handed on.
        m_WrongTries++;
        LOG.WriteInfo(LogDWCore.BadLogin, "SSO login via ticket failed");
        ExceptionThrower.Throw(exc);
        // Reached only if ExceptionThrower.Throw returns.
        return false;
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }
    }
    #endregion

    #region Relogin by authenticationTicket
    /// <summary>
    /// Loggin Authentication by relogin
    /// </summary>
    /// <param name="authenticationTicket">Ticket of the previous login</param>
    /// <returns>Ticket as string</returns>
    internal string Login(AuthenticationTicket authenticationTicket)
    {
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }
      // This method has no finally block; the nested login calls clear the principal themselves.
      string strReturn = string.Empty;
      try
      {
        WrongTriesDelay();
        if (authenticationTicket == null)
        {
          throw new TicketNullException();
        }

        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.ReLogin with authentication ticket, needed provider=" + authenticationTicket.SsoProviderType.ToString().ToUpper());

        // Password tickets already hold the coded password, so m_bLoginPlain is cleared for the
        // nested Login call. That call then skips coding and the password policy check and does
        // not ask for a forced new password store. The finally block restores the flag even if the
        // login throws.
        if (authenticationTicket.AuthenticationType == AuthenticationTypeEnum.UserPassword)
        {
          this.m_bLoginPlain = false;
          try
          {
            strReturn = Login(authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.ApplicationContext);
          }
          finally
          {
            this.m_bLoginPlain = true;
          }
          return strReturn;
        }

        // The provider is looked up by the type recorded in the ticket. A null result is reported
        // as UnknownCustomAuthenticationException.
        ZalneZa.Repository.Sso.ISsoProviderInformation ssoProvider =
        m_refClassFactory.SsoProviderInformations[authenticationTicket.SsoProviderType];

        if (ssoProvider == null)
        {
          throw new UnknownCustomAuthenticationException();
        }

        // Providers that need a password are run again with the ticket's stored credentials,
        // additional parameters and application context.
        if (ssoProvider.NeedsUserPassword)
        {
          return LoginCustom(ssoProvider, authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
        }

        // Otherwise the provider's current user is logged in first. If that user's name differs
        // from the ticket's, a second login is made for the ticket's user. It uses the fixed
        // marker password with m_bSkipPasswordValidation set, so LoginCustom proceeds without its
        // opening checks. For example, with a ticket for user A and current user B, the ticket
        // returned is for A. The flag is cleared in finally.
        string strTicket = LoginCustom(ssoProvider);

        AuthenticationTicket retTick = TicketFormatter.Deserialize(strTicket);
        if (retTick.Name != authenticationTicket.Name)
        {
          this.m_bSkipPasswordValidation = true;
          try
          {
            strTicket = LoginCustom(ssoProvider, authenticationTicket.Name, "#AlnoLix.ServerLibrary.SSO$", authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
          }
          finally
          {
            this.m_bSkipPasswordValidation = false;
          }
        }

        return strTicket;
      }
      catch (Exception exc)
      {
        m_WrongTries++;
        LOG.WriteInfo(LogDWCore.BadLogin, "SSO login via authentication ticket failed");
        ExceptionThrower.Throw(exc);
        return strReturn;
      }
    }
    #endregion

    /// <summary>
    /// Logs in with a password that is already coded (codePassword false) and leaves the account
    /// enabled. The password login uses this with the stored password to get a ticket for the
    /// account whose bad-login count or disabled state it updates.
    /// </summary>
    internal string LoginForUpdate(string userName, string password)
    {
      bool accountDisabled;
      return this.LoginHelper(userName, password, null, null, false, false, out accountDisabled);
    }

    /// <summary>
    /// Codes the clear-text password and logs in. It then asks the factory to disable the account
    /// with the resulting ticket and returns what DisableAccount reports.
    /// </summary>
    public bool LoginAndDisableAccount(string userName, string password)
    {
      bool accountDisabled = false;
      this.LoginHelper(userName, password, null, null, true, true, out accountDisabled);
      return accountDisabled;
    }

    /// <summary>
    /// Logs in with the old clear-text password and has the factory change it to newpassword. It
    /// then makes a full plain-text login with the new password and returns that ticket, not the
    /// one from the old password.
    /// </summary>
    public string LoginAndChangePassword(string userName, string oldpassword, string newpassword)
    {
      bool accountDisabled = false;
      return this.LoginHelper(userName, oldpassword, newpassword, null, true, false, out accountDisabled);
    }

    #region Login cleartext
    /// <summary>
    /// Loggin Authentication
    /// </summary>
    /// <param name="userName">Name of user</param>
    /// <param name="password">Password of user</param>
    /// <returns>Ticket as string</returns>
    public string Login(string userName, string password)
    {
      // Uses an empty application context.
      return Login(userName, password, string.Empty);
    }

    /// <summary>
    /// Loggin Authentication
    /// </summary>
    /// <param name="userName">Name of user</param>
    /// <param name="password">Password of user</param>
    /// <param name="applicationContext">Application context string</param>
    /// <returns>Ticket as string</returns>
    public string Login(string userName, string password, string applicationContext)
    {
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }

      // These locals are shared by the try, catch and finally blocks, so the finally block can
      // decide how to record the attempt.
      string strReturn = string.Empty;
      bool bBadLoginAttempt = false;
      string plainPass = string.Empty;
      string strStore = string.Empty;
      int badLoginCount = 0;
      bool saveBadLogins = true;
      bool forceNewPasswordStore = false;
      // Passed to the repository lookup and cleared when the password is already coded. The lookup
      // can set forceNewPasswordStore, which turns off the password policy check and all bad-login
      // counting and account disabling below.
      bool forceNewPasswordStoreIfPlain = true;
      SsoSetting ssoSettings = null;
      bool windowsAccountDisabled = false;
      try
      {
        WrongTriesDelay();
        if (userName == null)
        {
          throw new UserNameNullException();
        }

        if (password == null)
        {
          throw new PasswordNullException();
        }
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with user:" + userName);
        LOG.WriteInfo(LogDWCore.Login, "SSO login user <" + userName + "> with password");

        //Get System  Security Settings (needed when in plain mode activated)
        ssoSettings = this.SsoSetting;
        // Combines the system SSO settings, the database clock and the current UI culture. It is
        // passed by ref to the repository lookup, which can replace it.
        SSOSecurityValidator securityValidator = new SSOSecurityValidator(ssoSettings, m_refClassFactory.GetCurrentDBTime(), this.Culture);

        //encrypt password using local own method in plain mode
        if (m_bLoginPlain)
        {
          plainPass = password;
          string user = string.Empty;
          // In plain mode the user's stored culture and security settings are read first. The
          // coded password depends on the case-sensitivity setting from those settings and on the
          // culture name. The clear text stays in plainPass for the policy check and the lookup,
          // while the coded form goes into the ticket.
          string cultureName = m_refClassFactory.TryGetUserCulture(userName, out user);
          securityValidator.SetUserSettings(user);
          password = DWCryptography.CodePassword(userName, password, securityValidator.SecuritySettings.PasswordCaseSensitive, cultureName);  //Crypt paswword always
        }
        else
        {
          forceNewPasswordStoreIfPlain = false;
        }

        string[] userId;
        // userName is passed by ref, so the lookup can change it; the ticket and later log
        // messages use the value it leaves. strStore receives the stored password and
        // badLoginCount the earlier failures, both used by the bookkeeping in catch and finally.
        ArrayList permanentObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref userName, password, plainPass, out userId, ref securityValidator, forceNewPasswordStoreIfPlain, ref forceNewPasswordStore, ref strStore, ref badLoginCount);

        // The password policy check runs only on clear-text logins, and not when the lookup asked
        // for a new password store.
        if (m_bLoginPlain && !forceNewPasswordStore)
        {
          securityValidator.ValidatePassword(plainPass, userName);
        }
        // The first returned user id becomes the tree root user for GetTreeRootUserId.
        m_TreeRootUserId = userId[0];

        GetRoleBasedPermissions();

        string strRepository = string.Empty;
        if (!m_bUseConnectionString)
        {
          strRepository = m_strRepositoryName;
        }
        // The application context goes into the ticket only if the factory's validation returns a
        // non-empty value. Otherwise the ticket gets an empty array.
        string appContext = m_refClassFactory.ValidateApplicationContext(applicationContext);
        AuthenticationTicket _ticketInfo =
            new AuthenticationTicket(
                m_refClassFactory.SsoGuid,
                m_refClassFactory.ValidMinutes,
                m_refClassFactory.GetCurrentTime(),
                strRepository,
                userName,
                password,
                (string[])permanentObjects.ToArray(typeof(string)),
                securityValidator.PasswordLifeTime,
                (string.IsNullOrEmpty(appContext) ? new string[0] : new[] { appContext }));

        if (_ticketInfo != null)
        {
          //for Forget Password, see if the user is an internal one
          m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + userName, userId);
        }
        strReturn = TicketFormatter.Serialize(_ticketInfo);
        LOG.WriteInfo(LogDWCore.Login, "SSO login user <" + userName + "> succeeded");
        m_WrongTries = 0;
      }
      catch (SSOSecurityValidatorException validatEx)
      {
        // Exception types are compared exactly, so subclasses of these types get the general
        // handling. Too many failed attempts disable the account through a ticket built from the
        // stored password, unless a new password store is forced. windowsAccountDisabled then
        // keeps the finally block from counting this attempt again.
        if (validatEx.GetType() == typeof(BadLoginCountException))
        {
          if (!forceNewPasswordStore)
          {
            m_refClassFactory.DisableAccount(true, LoginForUpdate(userName, strStore));
            windowsAccountDisabled = true;
          }
        }
        else if (validatEx.GetType() == typeof(AccountDisabledException) || validatEx.GetType() == typeof(ForceNewPasswordException) || validatEx.GetType() == typeof(PasswordExpiredException))
        {
          saveBadLogins = false;
        }

        strReturn = string.Empty;
        bBadLoginAttempt = true;
        m_WrongTries++;
        LOG.WriteInfo(LogDWCore.BadLogin, "SSO login user <" + userName + "> with password failed");
        // Rethrown directly instead of through ExceptionThrower, after the same failure
        // bookkeeping as the general handler.
        throw validatEx;
      }
      catch (Exception exc)
      {
        strReturn = string.Empty;
        bBadLoginAttempt = true;
        m_WrongTries++;
        LOG.WriteInfo(LogDWCore.BadLogin, "SSO login user <" + userName + "> with password failed");
        ExceptionThrower.Throw(exc);
      }
      finally
      {
        if (bBadLoginAttempt)
        {
          // A failed attempt is counted only when four things hold: saveBadLogins is still true,
          // the account was not just disabled, and no new password store is forced. The fourth is
          // that there is no object store database, or it is not out of date. Counting logs in
          // again with the stored password through LoginForUpdate.
          if (saveBadLogins && ((this.m_CommonObjectStore == null || this.m_CommonObjectStore.Database == null) || (saveBadLogins && !this.m_CommonObjectStore.Database.IsOutOfDate)) && !windowsAccountDisabled && !forceNewPasswordStore)
          {
            m_refClassFactory.SetBadLoginCount(LoginForUpdate(userName, strStore), false);
          }
        }
        else if (badLoginCount > 0 && !forceNewPasswordStore)
        {
          m_refClassFactory.SetBadLoginCount(strReturn, true);
        }
        ReleaseRoleBasedPermissions();
      }
      return strReturn;
    }

    /// <summary>
    /// Same core as the plain-text Login, but driven by parameters. codePassword chooses whether
    /// the password is coded here. No password policy check runs, no application context is stored
    /// and the bad-login count is untouched. After the ticket is built it can disable the account
    /// or change the password. Failures add to the shared counter, which only the nested Login
    /// after a password change resets.
    /// </summary>
    private string LoginHelper(string userName, string password, string newPassword, string applicationContext, bool codePassword, bool disableAccount, out bool accountDisabled)
    {
      accountDisabled = false;
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }
      string strReturn = string.Empty;
      string strStore = string.Empty;
      int badLoginCount = 0;
      bool forceNewPasswordStore = false;
      string plainPass = string.Empty;
      try
      {
        WrongTriesDelay();
        if (userName == null)
        {
          throw new UserNameNullException();
        }

        if (password == null)
        {
          throw new PasswordNullException();
        }
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with user:" + userName);
        LOG.WriteInfo(LogDWCore.Login, "SSO login user <" + userName + "> with password");

        SsoSetting ssoSecurity = this.SsoSetting; //Get system  Security Settings

        SSOSecurityValidator securityValidator = new SSOSecurityValidator(ssoSecurity, m_refClassFactory.GetCurrentDBTime(), this.Culture);

        //encrypt password using local own method in plain mode
        if (codePassword)
        {
          plainPass = password;

          string user = string.Empty;
          string cultureName = m_refClassFactory.TryGetUserCulture(userName, out user);
          securityValidator.SetUserSettings(user);
          password = DWCryptography.CodePassword(userName, password, securityValidator.SecuritySettings.PasswordCaseSensitive, cultureName);
        }

        string[] userId;
        // Asks for no forced new password store; whatever the lookup reports in
        // forceNewPasswordStore is not used later here.
        ArrayList permanentObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref userName, password, plainPass, out userId, ref securityValidator, false, ref forceNewPasswordStore, ref strStore, ref badLoginCount);
        GetRoleBasedPermissions();

        string strRepository = string.Empty;
        if (!m_bUseConnectionString)
        {
          strRepository = m_strRepositoryName;
        }
        AuthenticationTicket _ticketInfo =
            new AuthenticationTicket(
                m_refClassFactory.SsoGuid,
                m_refClassFactory.ValidMinutes,
                m_refClassFactory.GetCurrentTime(),
                strRepository,
                userName,
                password,
                (string[])permanentObjects.ToArray(typeof(string)),
                securityValidator.PasswordLifeTime,
                (string[])null);

        if (_ticketInfo != null)
        {
          //for Forget Password, see if the user is an internal one
          m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + userName, userId);
        }
        strReturn = TicketFormatter.Serialize(_ticketInfo);

        if (disableAccount)
        {
          accountDisabled = m_refClassFactory.DisableAccount(true, strReturn);
        }

        // The ticket from the old password authorizes the change. The returned ticket comes from a
        // fresh plain-text login with newPassword, which runs the policy checks.
        if (newPassword != null)
        {
          m_refClassFactory.ChangePassword(strReturn, plainPass, newPassword);
          strReturn = Login(userName, newPassword);
        }
      }
      catch (SSOSecurityValidatorException validatEx)
      {
        strReturn = string.Empty;
        m_WrongTries++;
        throw validatEx;
      }
      catch (Exception exc)
      {
        strReturn = string.Empty;
        m_WrongTries++;
        ExceptionThrower.Throw(exc);
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }
      return strReturn;
    }
    #endregion

    #region Login COSLoginControlProvider
    /// <summary>
    /// Authenticate with any of the configured SsoProvider's 
    /// </summary>
    /// <param name="SsoControlProvider">The selected SsoControlProvider</param>
    /// <param name="userName">The user name</param>
    /// <param name="password">The password</param>
    /// <param name="AdditionalParameters">The additional parameters</param>
    /// <returns>The AuthenticationTicket</returns>
    public string Login(COSLoginControlProvider SsoControlProvider, string userName, string password, string[] AdditionalParameters)
    {
      LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with COSLoginControlProvider");

      if (SsoControlProvider == null)
      {
        throw new SsoProviderArgumentException();
      }
      // Basic authentication ignores AdditionalParameters and uses the user/password login with an
      // empty application context. Other types look up the provider by its type.
      if (SsoControlProvider.AuthenticationType == QuateTo.Tools.Authentication.AuthenticationType.BasicAuthentication)
      {
        return Login(userName, password);
      }
      else
      {
        ZalneZa.Repository.Sso.ISsoProviderInformations Providers = m_refClassFactory.SsoProviderInformations;
        return LoginCustom(Providers[SsoControlProvider.ProviderType], userName, password, AdditionalParameters);
      }
    }

    #endregion

    #region Login by SsoProvider
    /// <summary>
    /// Authenticate the current user with a specific choosen SsoProvider
    /// </summary>
    /// <param name="SsoCustomProvider">The selected SsoProvider</param>
    /// <returns>The AuthenticationTicket</returns>
    public string LoginCustom(ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider)
    {
      // Passes a null application context.
      return this.LoginCustom(SsoCustomProvider, null);
    }

    /// <summary>
    /// Logs in whichever user the provider reports as current. Only providers with
    /// SupportsCurrentUser are accepted, and these argument checks run before the connection is
    /// reopened.
    /// </summary>
    public string LoginCustom(ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string applicationContext)
    {
      if (SsoCustomProvider == null)
      {
        throw new SsoProviderArgumentException();
      }
      if (!SsoCustomProvider.SupportsCurrentUser)
      {
        throw new SsoProviderArgumentException();
      }
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }
      try
      {
        WrongTriesDelay();

        string strUserName;
        // Get top's informations - not trusted, but can be used as defining elements like individual user
        SsoUser topMember = SsoCustomProvider.GetCurrentUser(out strUserName);
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.LoginCustom with user:" + topMember.Name);
        LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + topMember.Name + ">");

        bool bIsWinNtUser;
        CustomGroups customGroups;
        System.Collections.ArrayList permanentObjects = null;
        string[] UserIds = null;
        // The factory maps the provider's user to repository objects and receives topMember by
        // ref, so it may replace it. The first returned id becomes the tree root user.
        m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, null, null, null, ref topMember, out bIsWinNtUser, out permanentObjects, out customGroups, out UserIds);
        m_TreeRootUserId = UserIds[0];
        GetRoleBasedPermissions();

        string strRepository = string.Empty;
        if (!m_bUseConnectionString)
        {
          strRepository = m_strRepositoryName;
        }
        
        string appContext = m_refClassFactory.ValidateApplicationContext(applicationContext);
        // Stores the user name returned by GetCurrentUser, but no password and no additional
        // parameters.
        AuthenticationTicket _ticketInfo =
            new AuthenticationTicket(
              m_refClassFactory.SsoGuid,
              m_refClassFactory.ValidMinutes,
              m_refClassFactory.GetCurrentTime(),
              strRepository,
              bIsWinNtUser,
              topMember,
              customGroups,
              permanentObjects,
              strUserName,
              SsoCustomProvider.ProviderUserType,
              SsoCustomProvider.Name,
              null,
              null,
              (string.IsNullOrEmpty(appContext) ? new string[0] : new[] { appContext }));
        if (_ticketInfo != null)
        {
          //for Forget Password, see if the user is an internal one
          m_refClassFactory.RegisterInternalUser(topMember.Identifier, UserIds);
        }
        string strReturn = TicketFormatter.Serialize(_ticketInfo);

        LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + topMember.Name + "> succeeded");
        m_WrongTries = 0;
        return strReturn;
      }
      catch (Exception exc)
      {
        // Every failure is counted. The current user is looked up again only to name it in the
        // log; if that lookup also fails, the provider name is logged instead.
        m_WrongTries++;
        try
        {
          string strTopUserName;
          SsoUser topMember = SsoCustomProvider.GetCurrentUser(out strTopUserName);
          LOG.WriteInfo(LogDWCore.BadLogin, "SSO login custom user <" + topMember.Name + "> failed");
        }
        catch (Exception)
        {
          LOG.WriteInfo(LogDWCore.BadLogin, "SSO login current custom user using provider " + SsoCustomProvider.Name + " failed");
        }

        ExceptionThrower.Throw(exc);
        return string.Empty;
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }
    }

    /// <summary>
    /// Authenticate with a specific choosen SsoProvider where credentials needed
    /// </summary>
    /// <param name="SsoCustomProvider">The selected SsoProvider</param>
    /// <param name="userName">The user name</param>
    /// <param name="password">The password</param>
    /// <param name="AdditionalParameters">Extra parameters needed by implementation</param>
    /// <returns>A ticket</returns>
    public string LoginCustom(ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
    {
      return LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, null);
    }

    /// <summary>
    /// Normally checks the provider, then falls back to the current-user login when no user name is
    /// given or the provider takes none. These checks are skipped only when
    /// m_bSkipPasswordValidation is set and the password equals the fixed marker, as the relogin
    /// path arranges. With the flag set but any other password, the checks still run.
    /// </summary>
    public string LoginCustom(ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, string applicationContext)
    {

      if (!m_bSkipPasswordValidation || password != "#AlnoLix.ServerLibrary.SSO$")
      {
        if (SsoCustomProvider == null)
        {
          throw new SsoProviderArgumentException();
        }
        if (userName == null || userName.Length == 0 || !SsoCustomProvider.NeedsUserName)
        {
          return LoginCustom(SsoCustomProvider);
        }
      }
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }
      try
      {
        WrongTriesDelay();
        if (userName == null)
        {
          throw new UserNameNullException();
        }
        if (SsoCustomProvider.NeedsUserPassword)
        {
          if (password == null)
          {
            throw new PasswordNullException();
          }
        }
        // The credentials go to the provider first; GetCurrentUser then reports the user for them.
        // A null result is turned into WrongUsernamePasswordException.
        SsoCustomProvider.SetUserContext(userName, password, AdditionalParameters);

        string laws;
        SsoUser currentUser = SsoCustomProvider.GetCurrentUser(out laws);

        if (currentUser == null)
        {
          throw new WrongUsernamePasswordException();
        }


        //Log mode on norm User logon
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.LoginCustom with user:" + userName);
        LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + userName + ">");

        bool bIsWinNtUser;
        CustomGroups customGroups;
        System.Collections.ArrayList permanentObjects = null;
        string[] UserIds = null;
        m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, userName, password, AdditionalParameters, ref currentUser, out bIsWinNtUser, out permanentObjects, out customGroups, out UserIds);
        m_TreeRootUserId = UserIds[0];

        GetRoleBasedPermissions();

        string strRepository = string.Empty;
        if (!m_bUseConnectionString)
        {
          strRepository = m_strRepositoryName;
        }

        string appContext = m_refClassFactory.ValidateApplicationContext(applicationContext);
        // Unlike the current-user ticket, this one also stores the password and additional
        // parameters. The relogin path passes them back to providers that need a password.
        AuthenticationTicket _ticketInfo =
            new AuthenticationTicket(
              m_refClassFactory.SsoGuid,
              m_refClassFactory.ValidMinutes,
              m_refClassFactory.GetCurrentTime(),
              strRepository,
              bIsWinNtUser,
              currentUser,
              customGroups,
              permanentObjects,
              laws,
              SsoCustomProvider.ProviderUserType,
              SsoCustomProvider.Name,
              password,
              AdditionalParameters,
              (string.IsNullOrEmpty(appContext) ? new string[0] : new[] { appContext }));

        if (_ticketInfo != null)
        {
          //for Forget Password, see if the user is an internal one
          m_refClassFactory.RegisterInternalUser(currentUser.Identifier, UserIds);
        }

        string strReturn = TicketFormatter.Serialize(_ticketInfo);
        LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + userName + "> succeeded");
        m_WrongTries = 0;
        return strReturn;
      }
      catch (Exception exc)
      {
        m_WrongTries++;
        LOG.WriteInfo(LogDWCore.BadLogin, "SSO login custom user <" + userName + "> failed");
        ExceptionThrower.Throw(exc);
        return string.Empty;
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }
    }
    #endregion

    #region Login AuthenticationCredentials
    public string Login(AuthenticationCredentials Credentials)
    {
      // Passes a null application context.
      return this.Login(Credentials, null);
    }

    /// <summary>
    /// Dispatches on the credentials' authentication type. For custom authentication, the first
    /// configured provider with a matching type is used, with or without the supplied credentials
    /// depending on whether it needs a password. An unknown provider or authentication type raises
    /// NotConnectedException with a message; null credentials raise ArgumentException.
    /// </summary>
    public string Login(AuthenticationCredentials Credentials, string applicationContext)
    {
      if (Credentials != null)
      {
        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with credentials");
        switch (Credentials.Authentication)
        {
          case QuateTo.Tools.Authentication.AuthenticationType.BasicAuthentication:
            LOG.WriteDebug(LogDWCore.Login, "User:" + Credentials.UserName);
            return Login(Credentials.UserName, Credentials.Password, applicationContext);
          case QuateTo.Tools.Authentication.AuthenticationType.CustomAuthentication:
            ZalneZa.Repository.Sso.ISsoProviderInformations Providers = m_refClassFactory.SsoProviderInformations;
            foreach (ZalneZa.Repository.Sso.ISsoProviderInformation ProviderObject in Providers)
            {
              if (ProviderObject.ProviderType == Credentials.SsoProviderType)
              {
                if (ProviderObject.NeedsUserPassword)
                {
                  LOG.WriteDebug(LogDWCore.Login, "Provider:" + ProviderObject.ExtendedInformation + "  User:" + Credentials.UserName);
                  return LoginCustom(ProviderObject, Credentials.UserName, Credentials.Password, null, applicationContext);
                }
                else
                {
                  LOG.WriteDebug(LogDWCore.Login, "Provider:" + ProviderObject.ExtendedInformation);
                  return LoginCustom(ProviderObject, applicationContext);
                }
              }
            }
            throw new NotConnectedException("Provider not found: " + Credentials.SsoProviderType);
          default:
            throw new NotConnectedException("Invalid AuthenticationType: " + Credentials.Authentication);
        }
      }
      throw new System.ArgumentException("credentials is null");
    }
    #endregion

    #region Login as ...
    /// <summary>
    /// Verifies the caller's own clear-text credentials and requires the login-as permission from
    /// the factory. It then builds a ticket for userNameLoginAs without that user's password.
    /// SsoCustomProvider is used only when the target is a custom-provider user.
    /// </summary>
    public string LoginAs(string userName, string password, ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string userNameLoginAs)
    {
      if (!Connected)
      {
        this.Initialize();
      }
      if (!Connected)
      {
        throw new NotConnectedException();
      }
      string strReturn = string.Empty;
      try
      {
        WrongTriesDelay();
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

        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.LoginAs with user:" + userName);

        //Validate CurrentUser
        Login(userName, password);

        // Runs only after the caller's own login has succeeded. The ticket from that login is
        // discarded.
        m_refClassFactory.CheckLoginAsPermission();
        LOG.WriteInfo(LogDWCore.LoginAs, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + ">");
        strReturn = CreateTicketForUser(SsoCustomProvider, userNameLoginAs);
        LOG.WriteInfo(LogDWCore.LoginAs, "SSO login user <" + userName + "> succeded with ticket for user <" + userNameLoginAs + ">");
        m_WrongTries = 0;
        return strReturn;
      }
      catch (Exception exc)
      {
        m_WrongTries++;
        LOG.WriteInfo(LogDWCore.BadLogin, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + "> failed");
        ExceptionThrower.Throw(exc);
        return string.Empty;
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }
    }
    #endregion

    #region GetTreeRootUserId
    /// <summary>
    /// m_TreeRootUserId is null until a password or custom login sets it, so the Guid constructor
    /// throws ArgumentNullException before then.
    /// </summary>
    public Guid GetTreeRootUserId()
    {
      return new Guid(m_TreeRootUserId);
    }
    #endregion

    #region Other Stuff
    private void WrongTriesDelay()
    {
    }

    /// <summary>
    /// Builds a ticket for another user from the repository alone; the user's type decides the
    /// path. Password users get a ticket carrying their stored coded password. Custom-provider
    /// users get one built from the provider's user record.
    /// </summary>
    private string CreateTicketForUser(ZalneZa.Repository.Sso.ISsoProviderInformation SsoCustomProvider, string UserName)
    {
      try
      {
        // The admin check runs before and after the ticket is built, and other exceptions from
        // either check are rethrown. If the check fails before but passes after, the ticket is
        // refused with MissingPermissionException. Example: a caller without admin whose second
        // check passes is refused, while a caller with admin always gets the ticket.
        bool doCheck = false;
        try
        {
          m_refClassFactory.CheckAdminPermission();
          doCheck = true;
        }
        catch (MissingPermissionException)
        {
          doCheck = false;
        }
        catch (Exception exp)
        {
          throw exp;
        }

        if (UserName == null)
        {
          throw new UserNameNullException();
        }

        string strStore = string.Empty;
        SsoUser user;
        // strStore receives the target user's stored password and user its SSO user record, for
        // whichever branch applies.
        AuthenticationTypeEnum typeOfUser = m_refClassFactory.TryGetTypeOfUser(SsoCustomProvider, UserName, out strStore, out user);

        AuthenticationTicket _ticketInfo = null;

        string strTopStore = string.Empty;
        int badLoginCount = 0;
        bool forceNewPasswordStore = false;
        switch (typeOfUser)
        {
          case AuthenticationTypeEnum.UserPassword:
            string[] UserIds = null;
            SSOSecurityValidator securityValidator = new SSOSecurityValidator(this.SsoSetting, m_refClassFactory.GetCurrentDBTime(), this.Culture);

            // The stored password is passed as the already-coded password, with an empty
            // clear-text password. No password policy check is made, and the target's real
            // password is never needed.
            ArrayList permanentObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref UserName, strStore, string.Empty, out UserIds, ref securityValidator, false, ref forceNewPasswordStore, ref strTopStore, ref badLoginCount);

            GetRoleBasedPermissions();

            string strRepository = string.Empty;
            if (!m_bUseConnectionString)
            {
              strRepository = m_strRepositoryName;
            }

            _ticketInfo =
              new AuthenticationTicket(
                m_refClassFactory.SsoGuid,
                m_refClassFactory.ValidMinutes,
                m_refClassFactory.GetCurrentTime(),
                strRepository,
                UserName,
                strStore,
                (string[])permanentObjects.ToArray(typeof(string)),
                securityValidator.PasswordLifeTime,
                (string[])null);

            if (_ticketInfo != null)
            {
              //for Forget Password, see if the user is an internal one
              m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + UserName, UserIds);
            }
            break;
          // Variables declared in the UserPassword section share the switch block's scope. This
          // section therefore assigns UserIds, permanentObjects and strRepository without
          // declaring them again.
          case AuthenticationTypeEnum.CustomUser:
            bool bIsWinNtUser;
            CustomGroups customGroups;
            UserIds = null;
            m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, null, null, null, ref user, out bIsWinNtUser, out permanentObjects, out customGroups, out UserIds);
            GetRoleBasedPermissions();

            strRepository = string.Empty;
            if (!m_bUseConnectionString)
            {
              strRepository = m_strRepositoryName;
            }

            _ticketInfo =
              new AuthenticationTicket(
                m_refClassFactory.SsoGuid,
                m_refClassFactory.ValidMinutes,
                m_refClassFactory.GetCurrentTime(),
                strRepository,
                bIsWinNtUser,
                user,
                customGroups,
                permanentObjects,
                null,
                SsoCustomProvider.ProviderUserType,
                SsoCustomProvider.Name,
                null,
                null,
                (string[])null);

            if (_ticketInfo != null)
            {
              //for Forget Password, see if the user is an internal one
              m_refClassFactory.RegisterInternalUser(user.Identifier, UserIds);
            }
            break;
        }
        bool doCheck2 = false;
        try
        {
          m_refClassFactory.CheckAdminPermission();
          doCheck2 = true;
        }
        catch (MissingPermissionException)
        {
          doCheck2 = false;
        }
        catch (Exception exp)
        {
          throw exp;
        }

        if (doCheck2 && !doCheck)
        {
          throw new MissingPermissionException();
        }

        return TicketFormatter.Serialize(_ticketInfo);
      }
      catch (Exception exc)
      {
        ExceptionThrower.Throw(exc);
        return null;
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }
    }

    private void GetRoleBasedPermissions()
    {
    }

    /// <summary>
    /// Called from the finally blocks of the login methods, so the thread's current principal is
    /// null after each attempt, whether or not it succeeded.
    /// </summary>
    private void ReleaseRoleBasedPermissions()
    {
      System.Threading.Thread.CurrentPrincipal = null;//To be able to set new current principal
    }

    /// <summary>
    /// Reloaded from the factory on every access rather than cached; returns null after Close.
    /// </summary>
    public SsoSetting SsoSetting
    {
      get
      {
        if (Connected)
        {
          return m_refClassFactory.LoadSsoSetting();
        }
        return null;
      }
    }
    #endregion

    /// <summary>
    /// Reads the user's stored security settings string and deserializes it, and never passes an
    /// exception on. If the factory lookup throws, null is returned. If only deserialization
    /// throws, the newly created UserSecurity object is still returned.
    /// </summary>
    public AlnoLix.Tools.SSO.UserSecurity UserSetting(string userName)
    {
      AlnoLix.Tools.SSO.UserSecurity settings = null;
      try
      {
        string user = string.Empty;
        m_refClassFactory.TryGetUserCulture(userName, out user);
        settings = new AlnoLix.Tools.SSO.UserSecurity();
        settings.Deserialize(user);
      }
      catch (Exception)
      { }
      return settings;
    }

    #region IDisposable
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose(false) is never called in this class, so the first Dispose always runs Close, and
    /// later calls do nothing because disposed is set. Calling Close directly leaves disposed
    /// false.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          Close();
        }
      }

      disposed = true;
    }
    #endregion
  }
}
