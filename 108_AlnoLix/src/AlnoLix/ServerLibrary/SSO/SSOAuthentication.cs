/*
 * Authenticates users against an SSO repository through a ClassFactory and returns serialized
 * AuthenticationTicket strings. The constructors choose the connection source: a connection
 * string, a repository name or a registration object. Initialize then builds the factory and may
 * swap it for one on a linked global SSO database. The login paths are user/password, ticket
 * string or object, custom provider, credentials dispatch, LoginAs and the helper-based update
 * logins. Each reconnects if needed, checks its input, fetches authorization objects, builds a
 * ticket, registers the internal user and serializes the ticket. Failures raise a static counter
 * that success resets, and Close releases the factory and restores the UI culture that the Culture
 * setter replaced.
 */
using System; 
using System.Linq;
using System.Collections;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Principal;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using AlnoLix.Tools;
using AlnoLix.IntegratedLogin;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.Tools.SSO.Exceptions;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
 
namespace AlnoLix.ServerLibrary.SSO 
{ 
  /// <summary> 
  /// Klasse welche eine Authentifizierung gegen unsere SSO Datenbank machen kann. 
  /// </summary> 
  internal sealed class SSOAuthentication : IDisposable 
  { 
    /// <summary>
    /// Prefix put in front of the user name when a user/password login is registered as an internal
    /// user, so "jdoe" is registered as "MU:jdoe"; custom logins register by the provider's user
    /// identifier without a prefix.
    /// </summary>
    private const string cstrUserPasswordPrefix = "MU:"; 
    private const string cstrManualGroupPrefix = "MG:"; 
 
    /// <summary>
    /// True when the factory is built from m_strConnectionString and m_tDBProviderType, either from
    /// a connection-string constructor or after Initialize has switched to the linked SSO database;
    /// while true, tickets carry an empty repository name.
    /// </summary>
    private bool m_bUseConnectionString; 
    private string m_strConnectionString; 
    /// <summary>
    /// Set once Initialize has switched to the linked global SSO database, so a later reconnect
    /// does not look for the link again.
    /// </summary>
    private bool m_bSSOConnection; 
    private DatabaseProviderType m_tDBProviderType; 
    /// <summary>
    /// Repository name used to build the factory when no connection string or registration object
    /// is given; it is also copied into issued tickets as the shortened repository name.
    /// </summary>
    private string m_strRepositoryName = string.Empty; 
    /// <summary>
    /// Registration object kept so that the parameterless Initialize can rebuild the factory from
    /// it; Login also reads its Database.IsOutOfDate flag when deciding whether to count a bad
    /// login.
    /// </summary>
    private IRepositoryRegistration m_CommonObjectStore; 
    /// <summary>
    /// Static, so one counter is shared by every instance in the process; each failed login
    /// increments it and each successful login sets it back to zero.
    /// </summary>
    private static int m_WrongTries; 
    /// <summary>
    /// Open factory for the SSO database; null means not connected, which Connected reports, and
    /// Close and a failed Initialize set it back to null.
    /// </summary>
    private ClassFactory m_refClassFactory=null; 
    /// <summary>
    /// Set by the user/password and custom logins from the first entry of the found user IDs; stays
    /// null until such a login gets that far, and GetTreeRootUserId parses it as a Guid.
    /// </summary>
    private string m_TreeRootUserId=null;
    /// <summary>
    /// While true, Login(userName, password, applicationContext) codes the password and checks
    /// password policy; only Login(AuthenticationTicket) sets it to false, around its nested call.
    /// </summary>
    private bool m_bLoginPlain = true; 
    /// <summary>
    /// UI culture of the thread as it was before the first Culture assignment; Close restores it
    /// and clears the field.
    /// </summary>
    private System.Globalization.CultureInfo m_oldUICulture;

    /// <summary>
    /// Connects with a connection string, follows the SSO link if one is stored and does not allow
    /// database updates.
    /// </summary>
    public SSOAuthentication(String strConnectionString, DatabaseProviderType tProviderType) 
      : this(strConnectionString, tProviderType, false) 
    { 
    } 
 
    /// <summary>
    /// Connects to a named repository, follows the SSO link and does not allow database updates.
    /// </summary>
    public SSOAuthentication(string strRepository) 
      : this(strRepository, false)
    {
    }

    /// <summary>
    /// Connects through a registration object, follows the SSO link and does not allow database
    /// updates.
    /// </summary>
    public SSOAuthentication(IRepositoryRegistration CommonObjectStore)
      : this(CommonObjectStore, false)
    {
    }

    /// <summary>
    /// resetSsoLink true keeps the connection on the given database even if it stores a link to a
    /// global SSO database.
    /// </summary>
    public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink) 
    { 
      m_bUseConnectionString = true; 
      m_strConnectionString = strConnectionString; 
      m_tDBProviderType = tProviderType; 
 
      Initialize(null, resetSsoLink, false);
    } 
 
    /// <summary>
    /// allowUpdateDatabase is handed to every ClassFactory that Initialize creates, including the
    /// one built for the linked SSO database.
    /// </summary>
    public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink, bool allowUpdateDatabase)
    {
      m_bUseConnectionString = true;
      m_strConnectionString = strConnectionString;
      m_tDBProviderType = tProviderType;

      Initialize(null, resetSsoLink, allowUpdateDatabase);
    }

    public SSOAuthentication(string strRepository, bool resetSsoLink) 
    { 
      // m_CommonObjectStore is cleared so that later reconnects through Initialize() build the
      // factory from the repository name.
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
    /// The repository name is set empty, so tickets issued over this connection carry an empty
    /// shortened name.
    /// </summary>
    public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink) 
    { 
      m_bUseConnectionString = false; 
      m_strRepositoryName = String.Empty; 
 
      m_CommonObjectStore = CommonObjectStore; 
      Initialize(CommonObjectStore, resetSsoLink, false);
    }

    public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
    {
      m_bUseConnectionString = false;
      m_strRepositoryName = String.Empty;

      m_CommonObjectStore = CommonObjectStore;
      Initialize(CommonObjectStore, resetSsoLink, allowUpdateDatabase);
    }

    /// <summary>
    /// Reconnect used by the login methods when the factory is null; it always follows the SSO link
    /// and never allows database updates, but after a switch m_bUseConnectionString is true and
    /// m_bSSOConnection blocks a second switch, so it reconnects straight to the global database.
    /// </summary>
    private void Initialize()
    {
      Initialize(m_CommonObjectStore, false, false);
    }

    /// <summary>
    /// Builds m_refClassFactory from the configured source, then, unless the link is reset or was
    /// already followed, asks the new factory for a stored link and rebuilds the factory on that
    /// database.
    /// </summary>
    private void Initialize(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase) 
    { 
      try 
      { 
        // normale Verbindung aufbauen 
        if (m_bUseConnectionString) 
        { 
          m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase); 
        } 
        else 
        { 
          // The branch tests the parameter but the factory is built from the field; the
          // constructors assign both the same value and Initialize() passes the field, so they
          // agree.
          if (CommonObjectStore == null) 
          { 
            m_refClassFactory = new ClassFactory(m_strRepositoryName, allowUpdateDatabase); 
          } 
          else 
          { 
            m_refClassFactory = new ClassFactory(m_CommonObjectStore, allowUpdateDatabase); 
          } 
        } 
 
        // check if the link to global sso exists 
        string strConnectionString; 
        DatabaseProviderType tProviderType; 
 
        // GetInternalSSOConnection returns true with the linked connection string and provider
        // type when a link exists; the first factory is closed before its replacement is built.
        if (!m_bSSOConnection && !resetSsoLink && m_refClassFactory.GetInternalSSOConnection(out strConnectionString, out tProviderType)) 
        { 
          // die Verbindung zur normalen DB wieder schlieÃen 
          m_refClassFactory.Close(); 
 
          // The link details overwrite the connection fields, so every later reconnect goes to the
          // global database instead of the original source.
          m_bUseConnectionString = true; 
          m_strConnectionString = strConnectionString; 
          m_tDBProviderType = tProviderType; 
          m_bSSOConnection = true; 
 
          // neu aufbauen von der globalen DB aus 
          try 
          { 
            m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase); 
          } 
          catch (DWCoreMissingRepositoryException missingRepositoryException) 
          { 
            // The wrapped exception names the database that holds the link: the registration
            // object's name if one is set, otherwise the repository name, which is empty when the
            // connection came from a connection string.
            if (m_CommonObjectStore != null) 
            { 
              throw new DWCoreMissingSsoLinkRepositoryException(m_CommonObjectStore.Name, missingRepositoryException); 
            } 
            else 
            { 
              throw new DWCoreMissingSsoLinkRepositoryException(m_strRepositoryName, missingRepositoryException); 
            } 
          } 
        } 
 
      } 
      catch (Exception ex) 
      { 
        // Any failure, including the wrapped missing-repository exception, closes a partly built
        // factory and restores the UI culture before ExceptionThrower passes the exception on, so
        // Connected is false afterwards.
        Close(); 
        ExceptionThrower.Throw(ex); 
      } 
    } 
 
    public bool Connected 
    { 
      // Reports only whether a factory object exists; it does not contact the database.
      get { return m_refClassFactory != null; } 
    } 

    public string Culture
    {
      set
      {
        // Null or empty values are ignored; the first assignment saves the original culture even
        // if the new name is then rejected, so repeated assignments still restore to the culture
        // before the first one.
        if (value != null && value != string.Empty)
        {
          if (m_oldUICulture == null)
            m_oldUICulture = Thread.CurrentThread.CurrentUICulture;
          try
          {
            // An unknown culture name makes CultureInfo throw an ArgumentException, which is
            // swallowed and leaves the current culture unchanged.
            CultureInfo ci = new CultureInfo(value);
            Thread.CurrentThread.CurrentUICulture = ci;
          }
          catch (ArgumentException)
          {
            // culture not supported
          }
        }
      }

      // The name returned here is what the logins pass to SSOSecurityValidator, so a value set
      // through the setter affects validator messages.
      get { return Thread.CurrentThread.CurrentUICulture.Name; }
    }
 
    /// <summary>
    /// Can be called more than once; each step acts only while its field is still set, and the
    /// culture is restored even when no factory exists.
    /// </summary>
    public void Close() 
    { 
      if (m_refClassFactory != null) 
      { 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Close"); 
 
        m_refClassFactory.Close(); 
        m_refClassFactory = null; 
      }

      if (m_oldUICulture!=null) 
        { 
          Thread.CurrentThread.CurrentUICulture = m_oldUICulture; 
          m_oldUICulture = null; 
        }
    } 
 
    /// <summary>
    /// Returns null instead of throwing when not connected.
    /// </summary>
    public ISsoProviderInformations GetSsoProviderInformations() 
    { 
      ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.GetSsoProviderInformations"); 
 
      if (m_refClassFactory != null) 
      { 
        return m_refClassFactory.SsoProviderInformations; 
      } 
      return null; 
    }

    /// <summary>
    /// Provider type GUIDs of all configured providers plus the basic SSO type; Union drops
    /// duplicates, so the basic type appears once even if a provider reports it too.
    /// </summary>
    public IEnumerable<Guid> SsoProviders
    {
      get
      {
        // Select and Union are deferred, so the catch covers only reading SsoProviderInformations
        // and building the query, for example a null factory, which gives null; errors raised
        // while the caller enumerates reach the caller.
        try
        {
          return
            m_refClassFactory.SsoProviderInformations.Select(provider => provider.ProviderType)
              .Union(new[] { SsoDefinition.BasicSsoProviderType });
        }
        catch
        {
        }
        return null;
      }
    } 
 
    /// <summary>
    /// Checks an already issued ticket string: deserializes it, rejects expired tickets and
    /// revalidates the stored credentials for its type, returning true on success.
    /// </summary>
    public bool Login(string ticket) 
    { 
      // Reconnects first if a previous Close or failure left no factory; the second test throws
      // NotConnectedException if that did not help.
      if (Connected == false) 
      { 
        Initialize(); 
      } 
 
      if (Connected == false) 
      { 
        throw new NotConnectedException(); 
      } 
 
      try 
      {
        WrongTriesDelay();
 
        // This check sits inside the try, so a null ticket is counted as a failed attempt.
        if (ticket == null) 
        { 
          throw new TicketNullException(); 
        } 
 
        GetRoleBasedPermissions(); 
 
        // den Ticket holen 
        AuthenticationTicket tticket =TicketFormatter.Deserialize(ticket); 
 
        // die Anmeldung prÃ¼fen 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "ticket", tticket.Name); 
 
        // one only login via ticket allowed 
        if (tticket.IsExpired == true) 
        { 
          // Expiry is checked before any repository call, so an expired ticket never reaches
          // validation.
          throw new TicketExpiredException(); 
        } 
 
        // UserPassword tickets are checked by name and the coded password they carry; the three
        // custom types hand the whole ticket to the factory.
        switch (tticket.AuthenticationType) 
        { 
          case AuthenticationTypeEnum.UserPassword: 
            m_refClassFactory.ValidateUserNamePassword(tticket.Name, tticket.Password); 
            // entry in sso_internal will be done in calling method (createvalidticket) 
            break; 
          case AuthenticationTypeEnum.CustomUser: 
          case AuthenticationTypeEnum.CustomGroups: 
          case AuthenticationTypeEnum.CustomUserAndGroups: 
            m_refClassFactory.ValidateCustomTicket(tticket); 
            // entry in sso_internal will be done in calling method (createvalidticket) 
            break; 
        }
        ApplicationContext.Log.Info(GetType(), 202, "Ticket SSO login user <" + tticket.Name + "> succeded");

        // Reset of the shared counter after a successful check.
        m_WrongTries = 0; 
      } 
      catch (Exception ex) 
      { 
        m_WrongTries++; 
        ApplicationContext.Log.Info(GetType(), 204, "SSO login via ticket failed"); 
        ExceptionThrower.Throw(ex); 
 
        // Reached only if ExceptionThrower.Throw returns instead of throwing.
        return false; 
      } 
      finally
      {
        // Clears Thread.CurrentPrincipal on success and on failure.
        ReleaseRoleBasedPermissions(); 
      }

      return true; 
    }

    /// <summary>
    /// Accepts a ticket object and returns a freshly issued ticket string. UserPassword tickets are
    /// replayed through the user/password Login; all other types are resolved through the provider
    /// registered for the ticket's SsoProviderType.
    /// </summary>
    internal string Login(AuthenticationTicket authenticationTicket)
    {
      if (Connected == false)
      {
        Initialize();
      }

      if (Connected == false)
      {
        throw new NotConnectedException();
      }

      string ticket = string.Empty;

      try
      {
        WrongTriesDelay();

        if (authenticationTicket == null)
        {
          throw new TicketNullException();
        }

        // die Anmeldung prÃ¼fen
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "ticket",
                                                      authenticationTicket.SsoProviderType);
        // Both values are cast to int, so the comparison is on the underlying enum numbers.
        if ((int)authenticationTicket.AuthenticationType == (int)AuthenticationTypeEnum.UserPassword)
        {
          // The password in an incoming ticket is passed through as it is. With m_bLoginPlain
          // false, the nested Login neither processes it nor checks password policy. The flag is
          // set back to true once that Login has returned or thrown.
          m_bLoginPlain = false;
          try
          {
            ticket = this.Login(authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.ApplicationContext);
          }
          finally
          {
            m_bLoginPlain = true;
          }
        }
        else
        {
          // A provider type unknown to the factory gives null here and ends in
          // UnknownCustomAuthenticationException.
          ISsoProviderInformation ssoProviderInformation = m_refClassFactory.SsoProviderInformations[authenticationTicket.SsoProviderType];
          if (ssoProviderInformation == null) throw new UnknownCustomAuthenticationException();

          // Providers that need user name and password log in again with the ticket's name,
          // password, additional parameters and application context.
          if (ssoProviderInformation.NeedsUserPassword)
          {
            ticket = this.LoginCustom(ssoProviderInformation, authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
          }
          else
          {
            // login the current user of the provider and check whether it is the requested one
            string authenticatedTicket = this.LoginCustom(ssoProviderInformation);
            // The provider's current user is read back from the issued ticket; if its name differs
            // from the requested one, the private LoginCustom is called with loginAsFallback true
            // and a fixed string as password, which skips the provider checks and the redirect to
            // the current-user login.
            AuthenticationTicket authenticatedUser = TicketFormatter.Deserialize(authenticatedTicket);
            if (authenticatedUser.Name != authenticationTicket.Name)
              authenticatedTicket = this.LoginCustom(ssoProviderInformation, authenticationTicket.Name, "#AlnoLix.ServerLibrary.SSO$", authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext, true);
            ticket = authenticatedTicket;
          }
        }
      }
      catch (Exception ex)
      {
        m_WrongTries++;
        ApplicationContext.Log.Info(GetType(), 204, "SSO login via authentication ticket failed");
        ExceptionThrower.Throw(ex);
      }
      return ticket;
    } 

    /// <summary>
    /// Logs in again with the given password taken as already coded and the account left enabled;
    /// Login uses the returned ticket string for DisableAccount and SetBadLoginCount.
    /// </summary>
    internal string LoginForUpdate(string userName, string password) 
    { 
      bool accountEnabled; 
 
      return LoginHelper(userName, password, null, null, false, false, out accountEnabled); 
    } 
 
    /// <summary>
    /// Codes the password, logs in, then disables the account through the new ticket; the result is
    /// DisableAccount's return value, not the ticket.
    /// </summary>
    public bool LoginAndDisableAccount(string userName, string password) 
    { 
      bool accountDisabled; 
 
      LoginHelper(userName, password, null, null, true, true, out accountDisabled); 

      return accountDisabled; 
    } 
 
    /// <summary>
    /// Codes the old password, logs in, changes the password and returns a ticket from a fresh
    /// Login with the new password.
    /// </summary>
    public string LoginAndChangePassword(string userName, string oldpassword, string newpassword) 
    { 
 
      bool accountEnabled; 
 
      return LoginHelper(userName, oldpassword, newpassword, null, true, false, out accountEnabled); 
    } 
 
    public string Login(string userName, string password) 
    {
      return Login(userName, password, string.Empty);
    }

    /// <summary>
    /// Main user/password login: codes the password, looks up the user's authorization objects,
    /// checks password policy, issues and registers a ticket and keeps the bad-login count in step
    /// in finally.
    /// </summary>
    public string Login(string userName, string password, string applicationContext)
    { 
      if (Connected == false) 
      { 
        Initialize(); 
      } 
 
      if (Connected == false) 
      { 
        throw new NotConnectedException(); 
      } 
 
      string ticketString = string.Empty; 
      // exceptionCaught, countBadLogin, accountDisabled, emergencyUser and badLoginCount are
      // declared outside the try because the finally block reads them to decide the bad-login
      // bookkeeping.
      bool exceptionCaught = false; 
      string plainPassword = string.Empty; 
      string Email = string.Empty; 
      int badLoginCount = 0;
      bool countBadLogin = true;
      bool emergencyUser = false;
      bool checkPassword = true;
      bool accountDisabled = false;
      SsoSetting securitySettings = null; 
 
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
 
        // die Anmeldung prÃ¼fen 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "user", userName); 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login user '" + userName + "' with password"); 
 
        
        // try to get security settings
        // and calculate new time
        securitySettings = this.SsoSetting;
        // SsoSetting reloads the settings from the factory on each access; the validator also gets
        // the database time and the current UI culture name.
        SSOSecurityValidator validator = new SSOSecurityValidator(securitySettings, m_refClassFactory.GetCurrentDBTime(), Culture);

        // has context to hash password
        if (m_bLoginPlain == true)
        {
          // The plain password is kept for the policy check and passed to the lookup next to the
          // coded one; SetUserSettings runs before CodePassword because the case sensitivity used
          // for coding comes from the user-adjusted settings.
          plainPassword = password;
          // get the settings of the user
          string environment = string.Empty;
          string phrase = m_refClassFactory.TryGetUserCulture(userName, out environment);
          // set security for user
          validator.SetUserSettings(environment);
          password = ZalneZa.Common.ah.CodePassword(userName, password, validator.SecuritySettings.PasswordCaseSensitive, phrase);
     
        }
        else // LoginPlain bypasses passwordcode mimic (already coded external)
          checkPassword = false;

        // Returned the root id of the authorized subtree
        // This is needed to determine if tickets for restricted users can be created
        string[] foundUserId;
        // userName is passed by ref and may come back changed, and the later steps, the ticket and
        // the registration use the returned name; the lookup also fills emergencyUser, Email and
        // badLoginCount, which the catch and finally blocks read.
        ArrayList TicketAuthorizationObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref userName, password, plainPassword, out foundUserId, ref validator, checkPassword, ref emergencyUser, ref Email, ref badLoginCount);

        // Runs after the lookup so that emergencyUser is known; emergency users and already-coded
        // passwords skip the policy check.
        if (m_bLoginPlain == true && !emergencyUser)
        {
          // check password setup
          validator.ValidatePassword(plainPassword, userName);
        }

        // Returned the root id of the authorized subtree
        // This is needed to determine if tickets for restricted users can be created
        m_TreeRootUserId=foundUserId[0];

        GetRoleBasedPermissions(); 
 
        string strShortendedName = string.Empty; 
        // The ticket names the repository only when the connection was made by name;
        // connection-string, registration-object and switched connections all give an empty
        // string.
        if (m_bUseConnectionString == false) 
        { 
          strShortendedName = m_strRepositoryName; 
        } 

        // An empty validated context becomes an empty array in the ticket, otherwise a one-element
        // array.
        string validatedApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

        // ein guten "Ticket" ausstellen 
        AuthenticationTicket ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid, 
                                                               m_refClassFactory.ValidMinutes, 
                                                               m_refClassFactory.GetCurrentTime(), 
                                                               strShortendedName, 
                                                               userName, 
                                                               password, 
                                                               (string[])TicketAuthorizationObjects.ToArray(typeof(string)), 
                                                               validator.PasswordLifeTime,
                                                               string.IsNullOrEmpty(validatedApplicationContext) ? new string[0] : new string[] { validatedApplicationContext });

        if (ticket != null) 
        { 
          // Registers the user as "MU:" plus the possibly changed user name, with all found user
          // IDs.
          m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + userName, foundUserId); 
        } 
 
        ticketString = TicketFormatter.Serialize(ticket); 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login user <" + userName + "> succeeded"); 
        m_WrongTries = 0; 
      } 
      catch (SsoSecurityValidatorException ex) 
      {
        // Types are compared exactly, so subclasses of these exceptions take neither branch. After
        // too many bad logins a non-emergency account is disabled, and accountDisabled keeps
        // finally from also raising the count.
        if (ex.GetType() == typeof(BadLoginCountException))
        {
          if (!emergencyUser)
          {
            m_refClassFactory.DisableAccount(true, LoginForUpdate(userName, Email));
            accountDisabled = true;
          }
        }
        else if (ex.GetType() == typeof(AccountDisabledException) ||
           ex.GetType() == typeof(ForceNewPasswordException) ||
           ex.GetType() == typeof(PasswordExpiredException))
        {
          // Disabled accounts, forced password changes and expired passwords are reported without
          // being counted as bad logins.
          countBadLogin = false;
        }
        ticketString = string.Empty; 
        exceptionCaught = true; 
        m_WrongTries++; 
        ApplicationContext.Log.Info(GetType(), 204, "SSO login user <" + userName + "> with password failed"); 
 
        // Validator exceptions are rethrown directly instead of through ExceptionThrower.
        throw ex; 
      } 
      catch (Exception ex) 
      { 
        ticketString = string.Empty; 
        exceptionCaught = true; 
        m_WrongTries++; 
        ApplicationContext.Log.Info(GetType(), 204, "SSO login user <" + userName + "> with password failed"); 
        ExceptionThrower.Throw(ex); 
      } 
      finally
      {
        // Bad-login bookkeeping runs after both the success and the failure paths.
        if (exceptionCaught)
        {
          // increase bad login count if account isn't disabled or emergency user
          if (countBadLogin && (m_CommonObjectStore == null || m_CommonObjectStore.Database == null ||
                             !m_CommonObjectStore.Database.IsOutOfDate) && !accountDisabled && !emergencyUser)
          {
            // The count is raised only for counted failures, when the registration database is not
            // out of date, the account was not just disabled and the user is not an emergency
            // user; the update uses a ticket obtained through LoginForUpdate.
            m_refClassFactory.SetBadLoginCount(LoginForUpdate(userName, Email), false);
          }
        }
        else
        {
          // set last successful login and reset bad login count if login didn't exceed amount
          if (badLoginCount > 0 && !emergencyUser)
          {
            // After a success with earlier bad logins, the new ticket is used to reset the count
            // and record the last successful login.
            m_refClassFactory.SetBadLoginCount(ticketString, true);
          }
        }
        // Clears Thread.CurrentPrincipal whatever the outcome.
        ReleaseRoleBasedPermissions();
      }

      return ticketString; 
    } 
 
    /// <summary>
    /// Shared by LoginForUpdate, LoginAndDisableAccount and LoginAndChangePassword: codePassword
    /// chooses whether the password is coded first, disableAccount disables the account after the
    /// ticket is issued, and a non-null newPassword triggers a password change.
    /// </summary>
    private string LoginHelper(string userName, string password, string newPassword, string applicationContext, bool codePassword, bool disableAccount, out bool accountDisabled) 
    { 
      accountDisabled = false; 
 
      if (Connected == false) 
      { 
        Initialize(); 
      } 
 
      if (Connected == false) 
      { 
        throw new NotConnectedException(); 
      } 
 
      string strReturnValue = string.Empty; 
      string Email = string.Empty; 
      int badLoginCount = 0;
      bool checkAccessExpires = false;
      string plainPassword = string.Empty;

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
 
        // die Anmeldung prÃ¼fen 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login", "user", userName); 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login user <" + userName + "> with password"); 
 
        // try to get security settings
        // and calculate new time
        SsoSetting securitySettings = this.SsoSetting;
        SSOSecurityValidator validator = new SSOSecurityValidator(securitySettings, m_refClassFactory.GetCurrentDBTime(), Culture);

        // has context to hash password
        if (codePassword == true)
        {
          // With codePassword false, plainPassword stays empty and the password is used exactly as
          // given.
          plainPassword = password;
          // get the settings of the user
          string environment = string.Empty;
          string phrase = m_refClassFactory.TryGetUserCulture(userName, out environment);
          // set security for user
          validator.SetUserSettings(environment);
          password = ZalneZa.Common.ah.CodePassword(userName, password, validator.SecuritySettings.PasswordCaseSensitive, phrase);
        }
 
        // Returned the root id of the authorized subtree
        // This is needed to determine if tickets for restricted users can be created
        string[] foundUserId;
        // Unlike Login, the lookup here receives false where Login passes checkPassword, and no
        // password policy check follows.
        ArrayList UserAuthorizationObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref userName, password, plainPassword, out foundUserId, ref validator, false, ref checkAccessExpires, ref Email, ref badLoginCount);

        GetRoleBasedPermissions(); 
 
        string strShortendedName = string.Empty; 
        if (m_bUseConnectionString == false) 
        { 
          strShortendedName = m_strRepositoryName; 
        } 

        // ein gÃ¼ltiges Ticket ausstellen 
        AuthenticationTicket ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid, 
                                                               m_refClassFactory.ValidMinutes, 
                                                               m_refClassFactory.GetCurrentTime(), 
                                                               strShortendedName, 
                                                               userName, 
                                                               password, 
                                                               (string[])UserAuthorizationObjects.ToArray(typeof(string)), 
                                                               validator.PasswordLifeTime,
                                                               null);

        if (ticket != null) 
        { 
          // Registered the same way as in Login, under "MU:" plus the user name.
          m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + userName, foundUserId); 
        } 
 
        strReturnValue = TicketFormatter.Serialize(ticket);

        // Disabling happens after serialization because DisableAccount takes the ticket string.
        if (disableAccount)
        {
          accountDisabled = m_refClassFactory.DisableAccount(true, strReturnValue);
        }

        // ChangePassword takes the ticket, the plain old password and the new password;
        // plainPassword is filled only when codePassword was true, which LoginAndChangePassword
        // passes.
        if (newPassword != null)
        {
          // changing password requires confirmation script 
          m_refClassFactory.ChangePassword(strReturnValue, plainPassword, newPassword);
          // A full Login with the new password replaces the returned ticket, so it carries the new
          // coded password and goes through policy and bad-login handling.
          strReturnValue = Login(userName, newPassword);
        }
      } 
      catch (SsoSecurityValidatorException ex)
      {
        // Validator exceptions increment the counter and are rethrown directly, without logging
        // here.
        strReturnValue = string.Empty;
        m_WrongTries++;
        throw ex;
      }
      catch (Exception ex) 
      { 
        strReturnValue = string.Empty; 
        m_WrongTries++; 
 
        ExceptionThrower.Throw(ex); 
      } 
      finally
      {
        ReleaseRoleBasedPermissions();
      }

      return strReturnValue; 
    } 
 
    /// <summary>
    /// Logs in the provider's current user without an application context.
    /// </summary>
    public string LoginCustom(ISsoProviderInformation SsoCustomProvider) 
    { 
      return LoginCustom(SsoCustomProvider, null); 
    }

    /// <summary>
    /// Logs in whoever the provider reports as its current user; the provider must support a
    /// current user.
    /// </summary>
    public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string applicationContext) 
    { 
      if (SsoCustomProvider == null) 
      { 
        throw new SsoProviderArgumentException(); 
      } 
 
      if (SsoCustomProvider.SupportsCurrentUser == false) 
      { 
        throw new SsoProviderArgumentException(); 
      } 
 
      if (Connected == false) 
      { 
        Initialize(); 
      } 
 
      if (Connected == false) 
      { 
        throw new NotConnectedException(); 
      } 
 
      try 
      { 
        WrongTriesDelay(); 
        string PasswordForTicket; 
        // The provider also returns the password to put into the ticket.
        SsoUser aUser = SsoCustomProvider.GetCurrentUser(out PasswordForTicket); 
 
        // die Anmeldung prÃ¼fen 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.LoginCustom", "user", aUser.Name); 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + aUser.Name + ">"); 
 
        string[] foundUserId; 
        bool bIsUser; 
        System.Collections.ArrayList TicketAuthorizationObjects; 
        AlnoLix.Tools.SSO.CustomGroups MissingGroups; 

        // No name, password or parameters are passed because the user comes from the provider;
        // aUser is passed by ref and may be replaced by the factory.
        m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, null, null, null, ref aUser, out bIsUser, out TicketAuthorizationObjects, out MissingGroups, out foundUserId); 
 
        // Returned the root id of the authorized subtree
        // This is needed to determine if tickets for restricted users can be created
        m_TreeRootUserId=foundUserId[0];

        GetRoleBasedPermissions(); 
 
        string strShortendedName = string.Empty; 
        if (m_bUseConnectionString == false) 
        { 
          strShortendedName = m_strRepositoryName; 
        } 

        string validatedApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

        // ein gÃ¼ltiges Ticket ausstellen 
        AuthenticationTicket ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid, 
                                                               m_refClassFactory.ValidMinutes, 
                                                               m_refClassFactory.GetCurrentTime(), 
                                                               strShortendedName, 
                                                               bIsUser, 
                                                               aUser, 
                                                               MissingGroups, 
                                                               TicketAuthorizationObjects, 
                                                               PasswordForTicket, 
                                                               SsoCustomProvider.ProviderUserType, 
                                                               SsoCustomProvider.Name,
                                                               null,
                                                               null,
                                                               string.IsNullOrEmpty(validatedApplicationContext) ? new string[0] : new string[] { validatedApplicationContext });

        if (ticket != null) 
        { 
          // Custom users are registered under the provider's user identifier, without a prefix.
          m_refClassFactory.RegisterInternalUser(aUser.Identifier, foundUserId); 
        } 
 
        string strRetVal = TicketFormatter.Serialize(ticket); 
 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + aUser.Name + "> succeeded"); 
        m_WrongTries = 0; 
 
        // das Ticket zurückliefern 
        return strRetVal; 
      } 
      catch (Exception ex) 
      { 
        m_WrongTries++; 
        // The provider is asked again only to name the user in the log; if that call fails too,
        // the provider name is logged instead.
        try 
        { 
          string PasswordForTicket; 
          SsoUser aUser = SsoCustomProvider.GetCurrentUser(out PasswordForTicket); 
          ApplicationContext.Log.Info(GetType(), 204, "SSO login custom user <" + aUser.Name + "> failed"); 
        } 
        catch (Exception) 
        { 
          ApplicationContext.Log.Info(GetType(), 204, "SSO login current custom user using provider " + SsoCustomProvider.Name + " failed"); 
        } 
        ExceptionThrower.Throw(ex); 
        // Reached only if ExceptionThrower.Throw returns.
        return string.Empty; 
      } 
      finally 
      {
        ReleaseRoleBasedPermissions(); 
      }
    } 
 
    public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
    {
      return LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, null);
    }

    public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, string applicationContext) 
    {
      // Public entry always goes through the provider checks, since loginAsFallback is false.
      return LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, applicationContext, false);
    }

    /// <summary>
    /// With loginAsFallback true, the provider null check and the redirect to the current-user
    /// login are skipped; Login(AuthenticationTicket) uses this to log in a named user that is not
    /// the provider's current user.
    /// </summary>
    private string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, string applicationContext, bool loginAsFallback) 
    {
      // satisfying fallback for LoginAs
      if (!loginAsFallback)
      {
        if (SsoCustomProvider == null)
        {
          throw new SsoProviderArgumentException();
        }

        // An empty or null name, or a provider that needs no name, turns into a current-user
        // login; password, parameters and application context are then not passed on.
        if (userName == null || userName.Length == 0 || SsoCustomProvider.NeedsUserName == false)
        {
          return LoginCustom(SsoCustomProvider);
        }

        if (SsoCustomProvider.NeedsUserName == false)
        {
          throw new SsoProviderArgumentException();
        }
      }
 
      if (Connected == false) 
      { 
        Initialize(); 
      } 
 
      if (Connected == false) 
      { 
        throw new NotConnectedException(); 
      } 
 
      try 
      { 
        WrongTriesDelay(); 
 
        // In fallback mode a null name gets here and throws inside the try, so it counts as a
        // failed attempt.
        if (userName == null) 
        { 
          throw new UserNameNullException(); 
        } 
 
        // A null password is rejected only for providers that need a password.
        if (SsoCustomProvider.NeedsUserPassword && password == null) 
        { 
          throw new PasswordNullException(); 
        } 
 
        // The user context must be set before GetCurrentUser, which reads the user from it; a null
        // user means the provider rejected the name or password.
        SsoCustomProvider.SetUserContext(userName, password, AdditionalParameters); 
        string PasswordForTicket; 
        SsoUser aUser = SsoCustomProvider.GetCurrentUser(out PasswordForTicket); 
        if (aUser == null)
          throw new WrongUsernamePasswordException(); 
 
        // die Anmeldung prÃ¼fen 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.LoginCustom", "user", userName); 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + userName + ">"); 
 
        string[] foundUserId; 
        bool bIsUser; 
        System.Collections.ArrayList TicketAuthorizationObjects; 
        CustomGroups MissingGroups; 
 
        // Unlike the current-user login, the user name, password and parameters are handed to the
        // lookup here.
        m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, userName, password, AdditionalParameters, ref aUser, out bIsUser, out TicketAuthorizationObjects, out MissingGroups, out foundUserId); 
 
        // Returned the root id of the authorized subtree
        // This is needed to determine if tickets for restricted users can be created
        m_TreeRootUserId=foundUserId[0];

        GetRoleBasedPermissions(); 
 
        string strShortendedName = string.Empty; 
        if (m_bUseConnectionString == false) 
        { 
          strShortendedName = m_strRepositoryName; 
        } 

        // Unlike the current-user login, the ticket here also stores the password and additional
        // parameters, so Login(AuthenticationTicket) can replay them.
        string validatedApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

        // ein gÃ¼ltiges Ticket ausstellen 
        AuthenticationTicket ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid, 
                                                               m_refClassFactory.ValidMinutes, 
                                                               m_refClassFactory.GetCurrentTime(), 
                                                               strShortendedName, 
                                                               bIsUser, 
                                                               aUser, 
                                                               MissingGroups, 
                                                               TicketAuthorizationObjects, 
                                                               PasswordForTicket, 
                                                               SsoCustomProvider.ProviderUserType, 
                                                               SsoCustomProvider.Name,
                                                               password,
                                                               AdditionalParameters,
                                                               string.IsNullOrEmpty(validatedApplicationContext) ? new string[0] : new string[] { validatedApplicationContext });

        if (ticket != null) 
        { 
          // Registered under the provider's identifier, as in the current-user login.
          m_refClassFactory.RegisterInternalUser(aUser.Identifier, foundUserId); 
        } 
 
        string strRetVal = TicketFormatter.Serialize(ticket); 
 
        ApplicationContext.Log.Info(GetType(), 202, "SSO login custom user <" + userName + "> succeeded"); 
        m_WrongTries = 0; 
 
        // das Ticket zurückliefern 
        return strRetVal; 
      } 
      catch (Exception ex) 
      { 
        m_WrongTries++; 
        ApplicationContext.Log.Info(GetType(), 204, "SSO login custom user <" + userName + "> failed"); 
        ExceptionThrower.Throw(ex); 
        return string.Empty; 
      } 
      finally 
      {
          ReleaseRoleBasedPermissions(); 
      }
    } 
 
    public string Login(AuthenticationCredentials Credentials)
    {
      return Login(Credentials, null);
    }

    /// <summary>
    /// Dispatches on the credential type; a null credential throws ArgumentException before any
    /// logging.
    /// </summary>
    public string Login(AuthenticationCredentials Credentials, string applicationContext) 
    { 
      if (Credentials != null) 
      { 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.Login with credentials"); 
 
        switch (Credentials.Authentication) 
        { 
          case AlnoLix.Tools.SSO.AuthenticationType.BasicAuthentication: 
            ApplicationContext.Log.Debug(GetType(), 202, "User:" + Credentials.UserName); 
            // Basic authentication uses the main user/password login, with coding and policy
            // checks.
            return Login(Credentials.UserName, Credentials.Password, applicationContext); 

          case AlnoLix.Tools.SSO.AuthenticationType.CustomAuthentication: 
            // Linear search for the first provider with a matching type; no match throws
            // NotConnectedException naming the type.
            ISsoProviderInformations providers = m_refClassFactory.SsoProviderInformations; 
            foreach (ISsoProviderInformation item in providers) 
            { 
              if (item.ProviderType == Credentials.SsoProviderType) 
              { 
                if (item.NeedsUserPassword) 
                {
                  ApplicationContext.Log.Debug(GetType(), 202, "Provider:" + item.ExtendedInformation + "  User:" + Credentials.UserName); 
                  // Providers that need a password get the credentials' name and password, but no
                  // additional parameters.
                  return LoginCustom(item, Credentials.UserName, Credentials.Password, null, applicationContext); 
                }
                else 
                {
                  ApplicationContext.Log.Debug(GetType(), 202, "Provider:" + item.ExtendedInformation); 
                  return LoginCustom(item, applicationContext); 
                }
              } 
            } 
            throw new NotConnectedException("Provider not found: " + Credentials.SsoProviderType); 
          default: 
            // Any other authentication type is rejected with its value in the message.
            throw new NotConnectedException("Invalid AuthenticationType: " + Credentials.Authentication); 
        } 
      } 
      else 
        throw new ArgumentException("credentials is null"); 
    } 

    /// <summary>
    /// Logs in as userName, checks that this user may log in as others, then issues a ticket for
    /// userNameLoginAs through SsoCustomProvider.
    /// </summary>
    public string LoginAs(string userName, string password, ISsoProviderInformation SsoCustomProvider, string userNameLoginAs) 
    {
      if (Connected == false)
      {
        Initialize();
      }

      if (Connected == false)
      {
        throw new NotConnectedException();
      }

      string ticket = string.Empty;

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

        // die Anmeldung prÃ¼fen 
        ApplicationContext.Log.EnterFunctionWithName(GetType(), "SSOAuthentication.LoginAs", "user", userName);

        // The returned ticket is discarded; Login throws on failure and on success sets
        // m_TreeRootUserId and registers the user, and only then is the LoginAs permission
        // checked.
        Login(userName, password); 
        m_refClassFactory.CheckLoginAsPermission();
        ApplicationContext.Log.Info(GetType(), 203, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + ">");
        ticket = CreateTicketForUser(SsoCustomProvider, userNameLoginAs);
        ApplicationContext.Log.Info(GetType(), 203, "SSO login user <" + userName + "> succeded with ticket for user <" + userNameLoginAs + ">");

        m_WrongTries = 0;
      }
      catch (Exception ex)
      {
        m_WrongTries++;
        ApplicationContext.Log.Info(GetType(), 204, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + "> failed");
        ExceptionThrower.Throw(ex);

        return string.Empty;
      }
      finally
      {
        ReleaseRoleBasedPermissions();
      }

      return ticket;
    }

    // Root id of the authorized subtree of the authenticated user
    public Guid GetTreeRootUserId()
    {
      // Throws if no login has set the field yet (null) or if the stored text is not a Guid.
      return new Guid(m_TreeRootUserId);
    }

    private void WrongTriesDelay() 
    { 
    } 
 
    /// <summary>
    /// Issues a ticket for another user without that user's password. The caller's admin status is
    /// taken before the target is looked up and compared with a second check afterwards.
    /// </summary>
    private string CreateTicketForUser(ISsoProviderInformation SsoCustomProvider, string UserName) 
    { 
      try 
      { 
        // CheckAdminPermission signals a non-admin caller with MissingPermissionException, which
        // is turned into false; any other exception passes on.
        bool bAdmin = false; 
        try 
        {
          m_refClassFactory.CheckAdminPermission(); 
          bAdmin = true; 
        }
        catch (MissingPermissionException) { bAdmin = false; } 
        catch (Exception ex) 
        { 
          throw ex; 
        } 
 
        if (UserName == null) 
        { 
          throw new UserNameNullException(); 
        } 
 
        // ist der Benutzernamen gÃ¼ltig
        string UserNamePassword = string.Empty; 
        SsoUser SsoUserObject; 
        // Resolves whether the target is a user/password or custom user and returns its stored
        // password and user object.
        AuthenticationTypeEnum tType = m_refClassFactory.TryGetTypeOfUser(SsoCustomProvider, UserName, out UserNamePassword, out SsoUserObject); 
 
        AuthenticationTicket ticket = null; 
        string Email = string.Empty; 
        int badLoginCount = 0;
        bool emergencyUser = false;
 
        switch (tType) 
        { 
          case AuthenticationTypeEnum.UserPassword: 
            string[] foundUserId; 
            // gÃ¼ltig ist sie in diesem Falle immer
            SSOSecurityValidator validator = new SSOSecurityValidator(this.SsoSetting, m_refClassFactory.GetCurrentDBTime(), Culture);
            ArrayList TicketAuthorizationObjects = null;
            // The stored password from the repository is used as given, with an empty plain
            // password, and the lookup receives false where Login passes checkPassword.
            TicketAuthorizationObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref UserName, UserNamePassword, string.Empty, out foundUserId, ref validator, false, ref emergencyUser, ref Email, ref badLoginCount);
 
            GetRoleBasedPermissions(); 
 
            string strShortendedName = string.Empty; 
            if (m_bUseConnectionString == false) 
            { 
              strShortendedName = m_strRepositoryName; 
            } 
 
            // ein gÃ¼ltiges Ticket ausstellen 
            ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid, 
                                              m_refClassFactory.ValidMinutes, 
                                              m_refClassFactory.GetCurrentTime(), 
                                              strShortendedName, 
                                              UserName, 
                                              UserNamePassword, 
                                              (string[])TicketAuthorizationObjects.ToArray(typeof(string)), 
                                              validator.PasswordLifeTime,
                                              null);
 
            if (ticket != null) 
            { 
              // Registers the target as "MU:" plus its name, as a direct login would.
              m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + UserName, foundUserId); 
            } 
            break; 
          // Only CustomUser targets are handled for custom providers; other returned types leave
          // ticket null before serialization.
          case AuthenticationTypeEnum.CustomUser: 
            string[] foundCustomUserId; 
            bool bIsUser; 
            System.Collections.ArrayList TicketAuthorizationObjects1; 
            AlnoLix.Tools.SSO.CustomGroups MissingGroups; 

            // The custom lookup works from the user object found above, with no name, password or
            // parameters.
            m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, null, null, null, ref SsoUserObject, out bIsUser, out TicketAuthorizationObjects1, out MissingGroups, out foundCustomUserId); 
 
            GetRoleBasedPermissions(); 
 
            string strShortendedName1 = string.Empty; 
            if (m_bUseConnectionString == false) 
            { 
              strShortendedName1 = m_strRepositoryName; 
            } 
 
            // ein gÃ¼ltiges Ticket ausstellen 
            ticket = new AuthenticationTicket(m_refClassFactory.SsoGuid, 
                                              m_refClassFactory.ValidMinutes, 
                                              m_refClassFactory.GetCurrentTime(), 
                                              strShortendedName1, 
                                              bIsUser, 
                                              SsoUserObject, 
                                              MissingGroups, 
                                              TicketAuthorizationObjects1, 
                                              null, 
                                              SsoCustomProvider.ProviderUserType, 
                                              SsoCustomProvider.Name, 
                                              null, 
                                              null,
                                              null);
 
            if (ticket != null) 
            { 
              m_refClassFactory.RegisterInternalUser(SsoUserObject.Identifier, foundCustomUserId); 
            } 
 
            break; 
        } 
 
        // The admin check is repeated after the target has been registered.
        bool bAdmin2 = false; 
        try
        {
          m_refClassFactory.CheckAdminPermission(); 
          bAdmin2 = true; 
        }
        catch (MissingPermissionException) { bAdmin2 = false; } 
        catch (Exception ex) 
        { 
          throw ex; 
        } 
 
        // nur bei dem Loginas-Benutzer wird explizit nur das zurückgeliefert, alle anderen auch bei Admins gibt den Ticket zurück 
        if (bAdmin2 && !bAdmin) 
        { 
          throw new MissingPermissionException(); 
        } 
 
        // Ticket als String serialisieren 
        return TicketFormatter.Serialize(ticket); 
      }
      catch (Exception ex) 
      { 
        ExceptionThrower.Throw(ex); 
        return null; 
      } 
      finally 
      { 
        // Clears the principal here as well; LoginAs's own finally clears it again.
        ReleaseRoleBasedPermissions(); 
      } 
    } 
 
    private void GetRoleBasedPermissions() 
    { 
    } 
 
    private void ReleaseRoleBasedPermissions() 
    {
        // Clears the thread's principal; every login method calls this in a finally block or
        // through its nested login.
        Thread.CurrentPrincipal = null; 
    }

    /// <summary>
    /// Loads the settings from the factory on each access; null when not connected.
    /// </summary>
    public SsoSetting SsoSetting
    {
      get
      {
        if (Connected == true)
        {
          return m_refClassFactory.LoadSsoSetting();
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Returns null if the factory is missing or the lookup fails; the user's environment string is
    /// deserialized into a new UserSecurity, and if Deserialize throws, the already created object
    /// is returned.
    /// </summary>
    public UserSecurity UserSetting(string userName)
    {
      UserSecurity result = null;

      try
      {
        string Environment = string.Empty;
        // Only the environment string is used; the returned phrase is ignored.
        m_refClassFactory.TryGetUserCulture(userName, out Environment);
        result = new UserSecurity();
        result.Deserialize(Environment);       
      }
      catch (Exception)
      {
        // ok here no user or setting needed
      }

      return result;
    }

    #region IDisposable Members

    private bool disposed = false;
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Close runs only on the first call and only when disposing is true; later calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!this.disposed)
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
