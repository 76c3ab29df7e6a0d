/*
 * Turns user names and passwords, SSO provider identities and previously issued tickets into
 * serialized authentication tickets, validating each against a credential store reached through a
 * ClassFactory. The constructors record how to reach the store: a connection string with a
 * provider type, a repository name, or a registration object. Initialize then builds the factory,
 * and may redirect it to an internal SSO link connection. Every login path reconnects lazily if
 * needed, asks the factory for authorization objects, builds an AuthenticationTicket and registers
 * the internal user. It serializes the ticket through TicketFormatter and clears
 * Thread.CurrentPrincipal in its finally block. Failures bump a static counter shared by all
 * instances and are rethrown. Two instance flags, m_bLoginPlain and m_bSkipPasswordValidation, are
 * flipped only around nested login calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Globalization;

using AlnoLix.Tools;
using AlnoLix.Tools.SSO;
using AlnoLix.Tools.SSO.Exceptions;
using QuateTo.Tools.Authentication;
using ZalneZa.Repository.Sso;

using AlnoLix.ServerLibrary;
using AlnoLix.ServerLibrary.SSO;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Resource;
using AlnoLix.Tools.Log;


#pragma warning disable 618

namespace AlnoLix.SSO
{
	/// <summary>
	/// Summary description for SSOAuthentication.
	/// </summary>
	public sealed class SSOAuthentication : IDisposable
	{
		/// <summary>
		/// True selects the connection-string ClassFactory constructor; Initialize also sets it
		/// after switching to the SSO link. While it is true, tickets carry an empty repository
		/// name.
		/// </summary>
		private bool m_bUseConnectionString;
		private string m_strConnectionString;
		/// <summary>
		/// Stays empty unless a repository-name constructor was used; it is copied into tickets
		/// only when m_bUseConnectionString is false.
		/// </summary>
		private string m_strRepositoryName = string.Empty;
		/// <summary>
		/// Set once Initialize has redirected to the SSO link, so later reconnections through the
		/// parameterless Initialize never look for a link again.
		/// </summary>
		private bool m_bSSOConnection;
		private DatabaseProviderType m_tDBProviderType;
		/// <summary>
		/// Besides choosing the factory constructor, Login's finally block reads its Database and
		/// IsOutOfDate to decide whether a failed login is counted. Error messages for a missing
		/// link repository also use its Name.
		/// </summary>
		private IRepositoryRegistration m_CommonObjectStore;
		/// <summary>
		/// True by default, meaning the incoming password is plain text and must be coded with
		/// DWCryptography before lookup. Login(AuthenticationTicket) sets it false around a nested
		/// call because a ticket already holds the coded password.
		/// </summary>
		private bool m_bLoginPlain = true;
		/// <summary>
		/// Raised only around the nested LoginCustom call in Login(AuthenticationTicket). Together
		/// with the matching sentinel password, it lets that call skip the provider argument
		/// checks.
		/// </summary>
		private bool m_bSkipPasswordValidation;
		/// <summary>
		/// UI culture saved on the first Culture assignment; Close restores it to the thread and
		/// clears it.
		/// </summary>
		private CultureInfo m_oldUICulture;
		private bool disposed;

        /// <summary>
        /// Prefix put before the user name when a user/password login registers its internal user;
        /// custom logins register theUser.Identifier instead.
        /// </summary>
        private const string cstrUserPasswordPrefix = "MU:";
        private const string cstrManualGroupPrefix = "MG:";

        // destina a contar a qauntidade de tentativas falidas para o login
        private static int m_WrongTries = 0;

		/// <summary>
		/// Null means not connected: Connected tests it, Close sets it to null, and Initialize
		/// rebuilds it.
		/// </summary>
		ClassFactory m_refClassFactory;

		/// <summary>
		/// Delegates with resetSsoLink false, so a stored SSO link connection is followed.
		/// </summary>
		public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType)
			: this(strConnectionString, tProviderType, false)
		{
		}

		/// <summary>
		/// Delegates with resetSsoLink false, so a stored SSO link connection is followed.
		/// </summary>
		public SSOAuthentication(string strRepository)
			: this(strRepository, false)
		{
		}


		/// <summary>
		/// Delegates with resetSsoLink false, so a stored SSO link connection is followed.
		/// </summary>
		public SSOAuthentication(IRepositoryRegistration CommonObjectStore)
			: this(CommonObjectStore, false)
		{
		}

		/// <summary>
		/// Cosntructs a SSOAuthentication class instance.
		/// </summary>
		/// <param name="strConnectionString">The connection string your application will use to acess the autnehnticaition database</param>
		/// <param name="tProviderType">The database type of your authentication database</param>
		public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink)
		{
			// These fields must be set before Initialize runs, because Initialize reads them to
			// choose the ClassFactory constructor.
			m_bUseConnectionString = true;
			m_strConnectionString = strConnectionString;
			m_tDBProviderType = tProviderType;

			InitLogRouter();
			// Passing a null registration does not matter here: m_bUseConnectionString is already
			// true, so the connection-string branch is taken first.
			Initialize(null, resetSsoLink, false);
		}

		/// <summary>
		/// Same as the three-argument form, except allowUpdateDatabase is passed through to every
		/// ClassFactory that Initialize creates.
		/// </summary>
		public SSOAuthentication(string strConnectionString, DatabaseProviderType tProviderType, bool resetSsoLink, bool allowUpdateDatabase)
		{
			m_bUseConnectionString = true;
			m_strConnectionString = strConnectionString;
			m_tDBProviderType = tProviderType;

			InitLogRouter();
			Initialize(null, resetSsoLink, allowUpdateDatabase);
		}

		/// <summary>
		/// Cosntructs a Standard SSOAuthentication class instance.
		/// </summary>
		/// <param name="strRepository">The Standard repository name to use to access the autnehnticaition infos</param>
		public SSOAuthentication(string strRepository, bool resetSsoLink)
		{
			// With no registration object and no connection string, Initialize takes the
			// repository-name branch.
			m_bUseConnectionString = false;
			m_strRepositoryName = strRepository;
			m_CommonObjectStore = null;

            InitLogRouter();
			Initialize(null, resetSsoLink, false);
		}

        /// <summary>
        /// Same as the two-argument repository constructor, except allowUpdateDatabase is passed
        /// through to the ClassFactory.
        /// </summary>
        public SSOAuthentication(string strRepository, bool resetSsoLink, bool allowUpdateDatabase)
        {
            m_bUseConnectionString = false;
            m_strRepositoryName = strRepository;
            m_CommonObjectStore = null;

            InitLogRouter();
            Initialize(null, resetSsoLink, allowUpdateDatabase);
        }

		/// <summary>
		///  Cosntructs a SSOAuthentication class using a IRepositoryRegistration object.
		/// </summary>
		/// <param name="strRepository">An instance of object implementing IRepositoryRegistration</param>
		public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink)
		{
			// The repository name is cleared, so a missing-link error reports
			// m_CommonObjectStore.Name instead.
			m_bUseConnectionString = false;
			m_strRepositoryName = string.Empty;
			m_CommonObjectStore = CommonObjectStore;

			InitLogRouter();
			Initialize(CommonObjectStore, resetSsoLink, false);
		}

        /// <summary>
        /// Same as the two-argument registration constructor, except allowUpdateDatabase is passed
        /// through to the ClassFactory.
        /// </summary>
        public SSOAuthentication(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
        {
            m_bUseConnectionString = false;
            m_strRepositoryName = string.Empty;
            m_CommonObjectStore = CommonObjectStore;

            InitLogRouter();
            Initialize(CommonObjectStore, resetSsoLink, allowUpdateDatabase);
        }

		/// <summary>
		/// Reading LogRouter.Singleton forces the router to exist before any connection work. Any
		/// exception is swallowed, so construction continues even when the router cannot start.
		/// </summary>
		private void InitLogRouter()
		{
			//INIT LogRouter
			try
			{
				LogRouter logrouter = LogRouter.Singleton;
			}
			catch (Exception e)
			{
				string test = e.Message;
			}
		}

		/// <summary>
		/// Used by the login methods to reconnect lazily after Close or a failed start. It never
		/// resets the SSO link and never allows database updates, whatever the constructor asked
		/// for.
		/// </summary>
		private void Initialize()
		{
			Initialize(m_CommonObjectStore, false, false);
		}

		private void Initialize(IRepositoryRegistration CommonObjectStore, bool resetSsoLink, bool allowUpdateDatabase)
		{
			try
			{
				// The connection string is tested first, so after an SSO link switch every
				// reconnection goes straight to the link database, whichever constructor was used.
				if (m_bUseConnectionString)
					m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase);
				else if (CommonObjectStore == null)
					m_refClassFactory = new ClassFactory(m_strRepositoryName, allowUpdateDatabase);
				else
					m_refClassFactory = new ClassFactory(m_CommonObjectStore, allowUpdateDatabase);

				string strSsoConnectionString;
				DatabaseProviderType tSsoDatabaseProviderType;
				// The redirect happens at most once per instance: not after a previous switch, not
				// when the caller asked to reset the link, and only if the store reports an
				// internal SSO connection. Example: repository "R" reports a link, the fields are
				// rewritten to that connection string, and later Initialize() calls open the link
				// directly.
				if (!m_bSSOConnection && !resetSsoLink &&
					m_refClassFactory.GetInternalSSOConnection(out strSsoConnectionString, out tSsoDatabaseProviderType))
				{
					// The first factory is closed before the field is overwritten, so its
					// connection is not left open.
					m_refClassFactory.Close();
					m_bUseConnectionString = true;
					m_strConnectionString = strSsoConnectionString;
					m_tDBProviderType = tSsoDatabaseProviderType;
					m_bSSOConnection = true;
					try
					{
						m_refClassFactory = new ClassFactory(m_strConnectionString, m_tDBProviderType, allowUpdateDatabase);
					}
					catch (DWCoreMissingRepositoryException e)
					{
						// A missing repository on the link side is reported as a link error that
						// names the store the caller originally gave.
						if (m_CommonObjectStore != null)
							throw new DWCoreMissingSsoLinkRepositoryException(m_CommonObjectStore.Name, e);
						else
							throw new DWCoreMissingSsoLinkRepositoryException(m_strRepositoryName, e);
					}
				}
			}
			catch (Exception e)
			{
				// Close clears the factory and restores the UI culture, so Connected is false
				// after any startup failure; the exception is then handed to ExceptionThrower.
				Close();
				ExceptionThrower.Throw(e);
			}
		}

		/// <summary>
		/// Gets a value indicating if the SSOAuthentication instance is already connected to its supporting database.
		/// </summary>
		public bool Connected
		{
			// Only checks that the factory exists; it does not test the database connection.
			get { return m_refClassFactory != null; }
		}

		
		/// <summary>
		/// Gets/sets the current thread UI culture as a string.
		/// </summary>
		public string Culture
		{
			// Returns the Name of the thread's current UI culture, which is an empty string for
			// the invariant culture.
			get { return Thread.CurrentThread.CurrentUICulture.Name; }
			set
			{
				// Null or empty values are ignored and leave the thread culture unchanged.
				if (value != null && value != string.Empty)
				{
					// Only the first change saves the original culture, so Close always restores
					// the culture the thread had before any assignment.
					if (m_oldUICulture == null)
						m_oldUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
					try
					{
						// An unknown name throws an ArgumentException, which is ignored below, so
						// the thread keeps its previous UI culture.
						CultureInfo theCI = new CultureInfo(value);
						System.Threading.Thread.CurrentThread.CurrentUICulture = theCI;
					}
					catch (ArgumentException)
					{
						// ignore if name is not valid.
					}
				}
			}
		}

		/// <summary>
		/// Closes the connection to the credential database and releases all the resources used by the SSOAuthentication instance.
		/// </summary>
		public void Close()
		{
		    // Calling Close again is harmless: the factory part runs only while a factory exists,
		    // and the culture part only while a saved culture exists.
		    if (m_refClassFactory != null)
		    {
		        LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Close");
		        m_refClassFactory.Close();
		        m_refClassFactory = null;
		    }
            // The UI culture is restored even when no factory was open, which undoes any Culture
            // assignment.
            if (m_oldUICulture != null)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_oldUICulture;
                m_oldUICulture = null;
            }
		}

        /// <summary>
		/// Gets a custom SSO providers collection
		/// </summary>
		public ISsoProviderInformations GetSsoProviderInformations()
		{
			// Unlike the login methods, this does not reconnect; it returns null when no factory
			// is open.
			LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.GetSsoProviderInformations");
			if (m_refClassFactory != null)
				return m_refClassFactory.SsoProviderInformations;

			return null;
		}
        
		/// <summary>
		/// Gets the available combinations of provider Guid and user name
		/// </summary>
		public IEnumerable<Guid> SsoProviders
		{
			get 
			{
				try
				{
					// Provider types are projected and Union appends the basic provider type,
					// dropping duplicates. Only the factory access is inside the try block; the
					// projection itself runs when the caller enumerates the result.
					return this.m_refClassFactory.SsoProviderInformations.Select<ISsoProviderInformation, Guid>(delegate (ISsoProviderInformation provider) {
						return provider.ProviderType;
					}).Union<Guid>(new Guid[] { SsoDefinition.BasicSsoProviderType });				
				}
				catch
				{}

				// Returned when the factory is null or its provider list cannot be read.
				return null;

			}
		}

		/// <summary>
		/// Gets the COSLoginControl supported providers collection
		/// </summary>
		public COSLoginControlProviders COSLoginControlProviders
		{
			get
			{
				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.COSLoginControlProviders");
				COSLoginControlProviders providers = new COSLoginControlProviders();
				// The basic-authentication entry is always first, with Guid.Empty and both user
				// name and password required. It is present even when not connected.
				providers.Add(new COSLoginControlProvider(StringResource.Singleton.GetString("Res_Basic_Authentication"), Guid.Empty, null, true, true, string.Empty, null));
				if (m_refClassFactory != null)
				{
					// Any exception stops the loop but still returns the providers collected so
					// far.
					try
					{
						string strCurrentUserPassword;
						SsoUser cuUser;

						foreach (ISsoProviderInformation spi in m_refClassFactory.SsoProviderInformations)
						{
							// Providers that are not working are left out of the list entirely.
							if (spi.IsWorking)
							{
								string strCurrentUser = null;
								// The current user's name is only looked up for providers that can
								// supply a current user without a typed name; the password
								// returned with it is discarded.
								if (spi.SupportsCurrentUser && !spi.NeedsUserName)
								{
									cuUser = spi.GetCurrentUser(out strCurrentUserPassword);

									if (cuUser != null)
										strCurrentUser = cuUser.Name;
								}

								providers.Add(new COSLoginControlProvider(spi.Name, spi.ProviderType, spi.ProviderIconSmall, spi.NeedsUserName, spi.NeedsUserPassword, null, strCurrentUser));
							}
						}
					}
					catch (Exception)
					{}
				}
				return providers;
			}
		}

		/// <summary>
		/// Returns exactly what the COSLoginControlProviders property builds.
		/// </summary>
		public COSLoginControlProviders GetCOSLoginControlProviders(string culture)
		{
			return COSLoginControlProviders;
		}

		/// <summary>
		/// Makes an SSO login with informed ticket.
		/// </summary>
		/// <param name="ticket">The authentication ticket for revalidation</param>
		/// <returns>a Boolean value indicating if the login was successful or not</returns>
		public bool Login(string ticket)
		{
			// Reconnects lazily; if the factory still cannot be built, NotConnectedException is
			// thrown before any counter changes.
			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			try
			{
	            WrongTriesDelay();

		        if (ticket == null)
				{
					throw new TicketNullException();
				}

				GetRoleBasedPermissions();

				// Deserialized before the expiry check, so a malformed ticket fails in
				// TicketFormatter and is counted as a wrong try.
				AuthenticationTicket authenticationTicket = TicketFormatter.Deserialize(ticket);

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with ticket user:" + authenticationTicket.Name);
				if (authenticationTicket.IsExpired)
				{
					throw new TicketExpiredException();
				}

	            // User/password tickets are revalidated with the name and coded password stored in
	            // the ticket, and the three custom kinds go to ValidateCustomTicket. Any other
	            // authentication type skips both calls and reaches the success path.
	            switch (authenticationTicket.AuthenticationType)
				{
                    case AuthenticationTypeEnum.UserPassword:
                        m_refClassFactory.ValidateUserNamePassword(authenticationTicket.Name, authenticationTicket.Password);
                        break;
                    case AuthenticationTypeEnum.CustomUser:
                    case AuthenticationTypeEnum.CustomGroups:
                    case AuthenticationTypeEnum.CustomUserAndGroups:
                        m_refClassFactory.ValidateCustomTicket(authenticationTicket);
                        break;
				}

				LOG.WriteInfo(LogDWCore.Login, "Ticket SSO login user <" + authenticationTicket.Name + "> succeded");
				// Success resets the static counter, which is shared by every instance in the
				// process.
				m_WrongTries = 0;
			    return true;
			}
			catch(Exception e)
			{
				// Every failure, including a null or expired ticket, increments the shared counter
				// before being rethrown.
				m_WrongTries++;
				LOG.WriteInfo(LogDWCore.BadLogin, "SSO login via ticket failed");
				ExceptionThrower.Throw(e);
                return false;
			}
			finally
			{
				// Runs on success and failure alike, so the thread never keeps a principal after
				// this call.
				ReleaseRoleBasedPermissions();
			}
		}

		/// <summary>
		/// Makes a SSO login without electing an authentication provider, using a AthenticationTicket.
		/// </summary>
		/// <param name="authenticationTicket">The AthenticationTicket to be used in the login</param>
		/// <returns>an string value representing an authentication ticket created from the informed login inputs</returns>
		internal string Login(AuthenticationTicket authenticationTicket)
		{
			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			// Stays empty unless the user/password branch runs, because every other path returns
			// directly or rethrows.
			string returnValue = String.Empty;
			string strTicket;

			try
			{
	            WrongTriesDelay();

				if (authenticationTicket == null)
					throw new TicketNullException();

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.ReLogin with authentication ticket, needed provider=" + authenticationTicket.SsoProviderType.ToString().ToUpper());

				// A user/password ticket is replayed through Login(name, password, context) with
				// m_bLoginPlain false. That call skips coding the already coded password, skips
				// ValidatePassword and does not count a bad login. The finally block restores the
				// flag even when the nested login throws.
				if (authenticationTicket.AuthenticationType == AuthenticationTypeEnum.UserPassword)
				{
					m_bLoginPlain = false;
					try
					{
						returnValue = Login(authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.ApplicationContext);
					}
					finally
					{
						m_bLoginPlain = true;
					}
					return returnValue;
				}

				// Looks up the provider by the type recorded in the ticket; an unknown type gives
				// null and UnknownCustomAuthenticationException.
				ISsoProviderInformation provider = m_refClassFactory.SsoProviderInformations[authenticationTicket.SsoProviderType];

				if (provider == null)
					throw new UnknownCustomAuthenticationException();

				// Providers that need a password are replayed with the name, password and
				// additional parameters saved in the ticket.
				if (provider.NeedsUserPassword)
				{
					return LoginCustom(provider, authenticationTicket.Name, authenticationTicket.Password, authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
				}
				string strUserName;

				// Other providers first log in as the provider's current user. If that user
				// differs from the ticket's user, the login is repeated for the ticket's name with
				// the sentinel password under m_bSkipPasswordValidation. Example: the current user
				// is "a" and the ticket names "b", so the second call yields the ticket for "b".
				strTicket = LoginCustom(provider);
				AuthenticationTicket at = TicketFormatter.Deserialize(strTicket);
				strUserName = at.Name;
				if (strUserName != authenticationTicket.Name)
				{
					m_bSkipPasswordValidation = true;
					try
					{
						strTicket = LoginCustom(provider, authenticationTicket.Name, "#AlnoLix.ServerLibrary.SSO$", authenticationTicket.AdditionParameters, authenticationTicket.ApplicationContext);
					}
					finally
					{
						// Reset in finally so that a failing nested call cannot leave the bypass
						// enabled for later logins.
						m_bSkipPasswordValidation = false;
					}
				}

				return strTicket;
			}
			catch (Exception e)
			{
				m_WrongTries++;
				LOG.WriteInfo(LogDWCore.BadLogin, "SSO login via authentication ticket failed");
				ExceptionThrower.Throw(e);
			}
			return returnValue;
		}

		/// <summary>
		/// Logs in again with the password as stored in the database (codePassword false), without
		/// disabling or changing anything. The resulting ticket is what Login's failure handling
		/// hands to DisableAccount and SetBadLoginCount.
		/// </summary>
		internal string LoginForUpdate(string userName, string password)
		{
			bool updateOk;
			return LoginHelper(userName, password, null, null, false, false, out updateOk);
		}

		/// <summary>
		/// Makes an SSO login with informed user name, password, and disables user account if login is successfull.
		/// </summary>
		/// <param name="userName">The user name the application will use to make the login</param>
		/// <param name="password">The password the application will use to make the login</param>
		/// <returns>a Boolean value indicating if the account was successfully disabled</returns>
		public bool LoginAndDisableAccount(string userName, string password)
		{
			// Codes the plain password, logs in and disables the account; the ticket is discarded
			// and only DisableAccount's result is returned.
			bool updateOk;

			string ticket = LoginHelper(userName, password, null, null, true, true, out updateOk);

			return updateOk;
		}

		/// <summary>
		/// Makes an SSO login with informed user name, password, and sets a new password if login is successful.
		/// </summary>
		/// <param name="userName">The user name the application will use to make the login</param>
		/// <param name="oldpassword">The password the application will use to make the login</param>
		/// <param name="newpassword">The new password</param>
		/// <returns>a String value representing an authentication ticket created from the informed login inputs</returns>
		public string LoginAndChangePassword(string userName, string oldpassword, string newpassword)
		{
			// LoginHelper changes the password and then logs in again with the new one, so the
			// ticket returned carries the new coded password.
			bool updateOk;

			return LoginHelper(userName, oldpassword, newpassword, null, true, false, out updateOk);
		}

		/// <summary>
		/// Makes an SSO login with informed user name and password.
		/// </summary>
		/// <param name="userName">The user name the application will use to make the login</param>
		/// <param name="password">The password the application will use to make the login</param>
		/// <returns>a String value representing an authentication ticket created from the informed login inputs</returns>
		public string Login(string userName, string password)
		{
			// An empty application context lets ValidateApplicationContext decide the context, and
			// the ticket gets an empty context list if it returns nothing.
			return Login(userName, password, String.Empty);
		}

		public string Login(string userName, string password, string applicationContext)
		{
			// Reconnects lazily; if the factory still cannot be built, NotConnectedException is
			// thrown before the try block, so no counter changes.
			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			string returnValue = String.Empty;
			bool fails = false;

			string plainPassword = String.Empty;
			string dbPassword = String.Empty;
			// Filled by the factory; a positive count on a successful login makes the finally
			// block call SetBadLoginCount with the new ticket.
			int dbBadLoginCount = 0;

			// Controls whether a failure is added to the stored bad-login count in the finally
			// block. It is cleared for pre-coded logins and for validator errors where the
			// credentials themselves were right.
			bool incrementWrongTries = true;
		    bool userAccountDisabled = false;
            SsoSetting ssoSetting = null;
			bool accountDisabledByBadLogin = false;

			try
			{
				WrongTriesDelay();

				if (userName == null)
					throw new UserNameNullException();

				if (password == null)
					throw new PasswordNullException();

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with user:" + userName);
				LOG.WriteInfo(LogDWCore.Login, "SSO login user <" + userName + "> with password");

                ssoSetting = SsoSetting;

				// Combines the stored SSO settings, the database clock and the thread's UI culture
				// into the validator that enforces password rules.
				SSOSecurityValidator securitySettings = new SSOSecurityValidator(ssoSetting, m_refClassFactory.GetCurrentDBTime(), Culture);

				string dbPasswordUserSettings;
                // The plain password is kept only for plain logins; it feeds both the factory
                // lookup and ValidatePassword below.
                if (m_bLoginPlain)
					plainPassword = password;

				if (m_bLoginPlain)
				{
					string userCulture = string.Empty;
					// Reads the per-user password settings and culture. The culture is applied to
					// the validator before PasswordCaseSensitive is read for coding, so the coded
					// form follows the user's own settings.
					dbPasswordUserSettings = m_refClassFactory.TryGetUserCulture(userName, out userCulture);
					securitySettings.SetUserSettings(userCulture);
                    password = DWCryptography.CodePassword(userName, password, securitySettings.SecuritySettings.PasswordCaseSensitive, dbPasswordUserSettings);
				}
				else
				    incrementWrongTries = false;

				
				string[] authorizationObjectsCredentials;
				
                // The factory may replace userName and fills the account state, the stored
                // password and the bad-login count. The first credential becomes the tree-root
                // user id.
                ArrayList authorizationObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref userName, password, plainPassword, out authorizationObjectsCredentials,
				                                                                                          ref securitySettings, incrementWrongTries, 
                                                                                                          ref userAccountDisabled, 
				                                                                                          ref dbPassword, ref dbBadLoginCount);

				// Password rules run only on plain logins for accounts that are not disabled;
				// violations arrive as SSOSecurityValidatorException subtypes.
				if (m_bLoginPlain && (!userAccountDisabled))
				    securitySettings.ValidatePassword(plainPassword, userName);

				// GetTreeRootUserId parses this string as a Guid, so it holds the last identity
				// that logged in on this instance.
				m_TreeRootUserId = authorizationObjectsCredentials[0];

				GetRoleBasedPermissions();

				string strRepositoryName = String.Empty;

				if (!m_bUseConnectionString)
					strRepositoryName = m_strRepositoryName;

				// When the factory returns nothing usable, the ticket gets an empty context array
				// rather than one empty entry.
				string strCurrentApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

				// The ticket stores the coded password, which is why replaying it must not code it
				// a second time.
				AuthenticationTicket mpAuthenticationTicket = new AuthenticationTicket(
					m_refClassFactory.SsoGuid, m_refClassFactory.ValidMinutes, m_refClassFactory.GetCurrentTime(), strRepositoryName, userName, 
					password, (string[]) authorizationObjects.ToArray( typeof( string ) ), securitySettings.PasswordLifeTime, string.IsNullOrEmpty(strCurrentApplicationContext) ? new string[0] : new string[] { strCurrentApplicationContext });

				// Registration uses the prefixed name, so user/password logins are kept apart from
				// custom identities.
				if (mpAuthenticationTicket != null)
					/* INFR-1526 - Resolver a concatenação de string */
					m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + userName, authorizationObjectsCredentials);
				
				returnValue = TicketFormatter.Serialize(mpAuthenticationTicket);

				LOG.WriteInfo(LogDWCore.Login, "SSO login user <" + userName + "> succeeded");

				m_WrongTries = 0;
			}
			catch (SSOSecurityValidatorException e)
			{
				// Exact type comparisons are used, so subclasses of these exceptions take the
				// plain path. Reaching the bad-login limit disables the account, using a ticket
				// made from the stored password, unless it is already disabled. That case is
				// flagged so the finally block does not also count it.
				if (e.GetType() == typeof(BadLoginCountException))
				{
				    if (!userAccountDisabled)
				    {
                        m_refClassFactory.DisableAccount(true, LoginForUpdate(userName, dbPassword));
				        accountDisabledByBadLogin = true;
				    }
				}
				else
					if (e.GetType() == typeof(AccountDisabledException) || e.GetType() == typeof(ForceNewPasswordException) || e.GetType() == typeof(PasswordExpiredException))
						incrementWrongTries = false;

				returnValue = string.Empty;
				fails = true;
				m_WrongTries++;
				LOG.WriteInfo(LogDWCore.BadLogin, "SSO login user <" + userName + "> with password failed");
				
				throw e;
			}
			catch (Exception e)
			{
				returnValue = string.Empty;
				fails = true;
				m_WrongTries++;
				LOG.WriteInfo(LogDWCore.BadLogin, "SSO login user <" + userName + "> with password failed");
				ExceptionThrower.Throw(e);
			}
			finally
			{
			// A failure is counted through SetBadLoginCount only under three conditions.
			// incrementWrongTries must hold; there must be no registration, no registered
			// database, or a database that is not out of date; and the account must be neither
			// disabled nor just disabled. Example: a wrong plain password on a connection-string
			// instance with an enabled account is counted.
			if (fails)
			{
				/* INFR-3735 - Se o SetBadLoginCount não for executado no contexto de uma atualização, não há necessidade de verificar se o repositório é o mesmo para poder atualizar a senha */
				if ((incrementWrongTries && (m_CommonObjectStore == null || (m_CommonObjectStore != null && m_CommonObjectStore.Database == null))
					|| (incrementWrongTries && !m_CommonObjectStore.Database.IsOutOfDate))
				&& (!userAccountDisabled) && !accountDisabledByBadLogin) // bad login count reached
					m_refClassFactory.SetBadLoginCount(LoginForUpdate(userName, dbPassword), false);
			}
			else if (dbBadLoginCount > 0 && !userAccountDisabled)
			{
				m_refClassFactory.SetBadLoginCount(returnValue, true);
			}

			ReleaseRoleBasedPermissions();
			}
			return returnValue;
		}

		/// <summary>
		/// Shares its shape with Login but never counts bad logins in the database, applies no
		/// password rules and sets no application context. It also neither logs failures nor resets
		/// the shared counter on success. codePassword selects whether the password is plain and
		/// must be coded.
		/// </summary>
		private string LoginHelper(string userName, string password, string newPassword, string applicationContext, bool codePassword, bool disableAccount, out bool accountDisabled)
		{
			accountDisabled = false;
						
			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			string returnValue = String.Empty;

			string dbPassword = String.Empty;
			int dbBadLoginCount = 0;

			bool userAccountDisabled = false;

			string dbPasswordTemp = String.Empty;

			try
			{
                WrongTriesDelay();

				if (userName == null)
					throw new UserNameNullException();

				if (password == null)
					throw new PasswordNullException();

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with user:" + userName);
				LOG.WriteInfo(LogDWCore.Login, "SSO login user <" + userName + "> with password");

                SsoSetting ssoSetting = SsoSetting;
				SSOSecurityValidator securitySettings = new SSOSecurityValidator(ssoSetting, m_refClassFactory.GetCurrentDBTime(), Culture);

				string dbPasswordUserSettings;
                if (codePassword)
				{
					// The plain password is kept so it can be passed to the factory and later used
					// as the old password for ChangePassword.
					dbPasswordTemp = password;

					string userCulture = string.Empty;
					dbPasswordUserSettings = m_refClassFactory.TryGetUserCulture(userName, out userCulture);
					securitySettings.SetUserSettings(userCulture);
                    password = DWCryptography.CodePassword(userName, password, securitySettings.SecuritySettings.PasswordCaseSensitive, dbPasswordUserSettings);
				}
				
				string[] authorizationObjectsCredentials;
				
                // Passing false means a failed lookup here never increments the stored bad-login
                // count.
                ArrayList authorizationObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref userName, password, dbPasswordTemp, out authorizationObjectsCredentials,
				                                                                                       ref securitySettings, false, 
                                                                                                       ref userAccountDisabled, 
                                                                                                       ref dbPassword, ref dbBadLoginCount);

				GetRoleBasedPermissions();

				string strRepositoryName = String.Empty;

				if (!m_bUseConnectionString)
					strRepositoryName = m_strRepositoryName;

				AuthenticationTicket mpAuthenticationTicket = new AuthenticationTicket(m_refClassFactory.SsoGuid, m_refClassFactory.ValidMinutes, m_refClassFactory.GetCurrentTime(), 
						strRepositoryName, userName, password, (string[]) authorizationObjects.ToArray( typeof( string ) ), securitySettings.PasswordLifeTime, null);

				if (mpAuthenticationTicket!=null)
					/* INFR-1526 - Resolver a concatenação de string */
					m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + userName, authorizationObjectsCredentials);
				
				returnValue = TicketFormatter.Serialize(mpAuthenticationTicket);

				// The account is disabled with the ticket of the login that just succeeded, and
				// the result is reported through accountDisabled.
				if(disableAccount)
                    accountDisabled = m_refClassFactory.DisableAccount(true, returnValue);

				// Only LoginAndChangePassword passes a new password, always with codePassword
				// true, so dbPasswordTemp holds the plain old password here. The follow-up full
				// Login applies the password rules to the new password.
				if (newPassword != null)
				{
					m_refClassFactory.ChangePassword(returnValue, dbPasswordTemp, newPassword);
                    returnValue = this.Login(userName, newPassword);
				}
			}
			catch (SSOSecurityValidatorException e)
			{
				returnValue = string.Empty;
				m_WrongTries++;
				throw e;
			}
			catch (Exception e)
			{
				returnValue = string.Empty;
				m_WrongTries++;
				ExceptionThrower.Throw(e);
			}
			finally
			{
				ReleaseRoleBasedPermissions();
			}
			return returnValue;
		}

		/// <summary>
		/// Makes a SSO login electing an authentication provider.
		/// </summary>
		/// <param name="SsoControlProvider>The Sso COSLoginControlProvider</param>
		public string Login(
			COSLoginControlProvider SsoControlProvider,
			string userName,
			string password,
			string[] AdditionalParameters)
		{
			LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with COSLoginControlProvider");
			if (SsoControlProvider == null)
				throw new SsoProviderArgumentException();

			// Basic authentication ignores AdditionalParameters and goes through the plain
			// user/password login.
			if (SsoControlProvider.AuthenticationType == QuateTo.Tools.Authentication.AuthenticationType.BasicAuthentication)
				return Login(userName, password);
			else 
			{
				// An unknown provider type yields a null entry, which LoginCustom rejects with
				// SsoProviderArgumentException.
				ISsoProviderInformations SsoProviderInformations = m_refClassFactory.SsoProviderInformations;
				return LoginCustom(SsoProviderInformations[SsoControlProvider.ProviderType], userName, password, AdditionalParameters);
			}
		}

		/// <summary>
		/// Makes a SSO login electing an authentication provider informations (Guid, Key)
		/// using the current user of this provider.
		/// </summary>
		public string LoginCustom(ISsoProviderInformation SsoCustomProvider)
		{
			// Passes a null application context.
			return LoginCustom(SsoCustomProvider, null);
		}

        /// <summary>
		/// Makes a SSO login electing an authentication provider informations (Guid, Key)
		/// and an application context string using the current user of this provider.
		/// </summary>
		public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string applicationContext)
		{
			// Arguments are checked before connecting: the provider must exist and must be able to
			// supply a current user.
			if (SsoCustomProvider == null)
				throw new SsoProviderArgumentException();

			if (!SsoCustomProvider.SupportsCurrentUser)
				throw new SsoProviderArgumentException();

			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			try
			{
				WrongTriesDelay();

                #region INICIO DO PROCESSO DE VALIDAÇÃO (Login access)

				string provPass;
				// The provider decides who the current user is; the returned provider password
				// goes into the ticket.
				SsoUser theUser = SsoCustomProvider.GetCurrentUser(out provPass);

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.LoginCustom with user:" + theUser.Name);
				LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + theUser.Name + ">");
				string[] sl_result = null;
				bool isUserDisabled;

				ArrayList aGroups;
				CustomGroups customGroups;

				// No name, password or parameters are given, so the factory resolves the current
				// user's disabled state, groups and credentials from theUser alone.
				m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, null, null, null, ref theUser, out isUserDisabled, out aGroups, out customGroups, out sl_result);
				m_TreeRootUserId = sl_result[0];

				GetRoleBasedPermissions();
				AuthenticationTicket mpAuthenticationTicket;
				string strRepositoryName = String.Empty;

				if (!m_bUseConnectionString)
					strRepositoryName = m_strRepositoryName;

				string strCurrentApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

				// This ticket holds the provider password but no typed password or additional
				// parameters.
				mpAuthenticationTicket = new AuthenticationTicket(m_refClassFactory.SsoGuid, m_refClassFactory.ValidMinutes, m_refClassFactory.GetCurrentTime(),
					strRepositoryName, isUserDisabled, theUser, customGroups, aGroups, provPass, SsoCustomProvider.ProviderUserType, SsoCustomProvider.Name, null, null 
					, string.IsNullOrEmpty(strCurrentApplicationContext) ? new string[0] : new string[]{strCurrentApplicationContext});
				//username/password  [NullName] =  null for Integrated SSo Providers

				//logs this login 
				if (mpAuthenticationTicket != null)
					m_refClassFactory.RegisterInternalUser(theUser.Identifier, sl_result);

				string returnValue = TicketFormatter.Serialize(mpAuthenticationTicket);

				#endregion

				LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + theUser.Name + "> succeeded");
				m_WrongTries = 0;
				return returnValue;
			}
			catch(Exception e)
			{
				m_WrongTries++;
				try
				{
					// The current user is fetched again only to name them in the log. If that also
					// fails, the fallback message names the provider instead.
					SsoUser theUser = SsoCustomProvider.GetCurrentUser(out string provPass);
					LOG.WriteInfo(LogDWCore.BadLogin, "SSO login custom user <" + theUser.Name + "> failed");
				}
				catch (Exception)
				{
					LOG.WriteInfo(LogDWCore.BadLogin, "SSO login current custom user using provider " + SsoCustomProvider.Name + " failed");
				}
				ExceptionThrower.Throw(e);
				return String.Empty;
			}
			finally
			{
				ReleaseRoleBasedPermissions();
			}
		}

		/// <summary>
		/// Makes a SSO login electing an authentication provider informations (Guid, Key)
		/// </summary>
		public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters)
		{
            // Passes a null application context.
            return LoginCustom(SsoCustomProvider, userName, password, AdditionalParameters, null);
		}

		/// <summary>
		/// Makes a SSO login electing an authentication provider informations (Guid, Key)
		/// </summary>
		public string LoginCustom(ISsoProviderInformation SsoCustomProvider, string userName, string password, string[] AdditionalParameters, string applicationContext)
		{
			// This is the only way to no validate password (SSO WS)
			if (!m_bSkipPasswordValidation || password != "#AlnoLix.ServerLibrary.SSO$")
			{
				if (SsoCustomProvider == null)
					throw new SsoProviderArgumentException();

				// An empty user name, or a provider that does not take one, falls back to the
				// current-user login and drops the password, parameters and application context.
				// Example: a provider with NeedsUserName false and user "x" logs in as its current
				// user.
				if (userName == null || userName.Length == 0 || !SsoCustomProvider.NeedsUserName)
					return LoginCustom(SsoCustomProvider);

				if (!SsoCustomProvider.NeedsUserName)
					throw new SsoProviderArgumentException();
			}

			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			try
			{
				WrongTriesDelay();

				if (userName == null)
					throw new UserNameNullException();

				// The password is required only by providers that say they need one; others accept
				// null.
				if (SsoCustomProvider.NeedsUserPassword)
				{
					if (password == null)
						throw new PasswordNullException();
				}

				// The user context must be set before GetCurrentUser so that the provider resolves
				// the named user; no user means the name or password was rejected.
				SsoCustomProvider.SetUserContext(userName, password, AdditionalParameters);

				string provPass;
				SsoUser theUser = SsoCustomProvider.GetCurrentUser(out provPass);

				if (theUser == null)
					throw new WrongUsernamePasswordException();

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.LoginCustom with user:" + userName);
				LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + userName + ">");
				bool isUserDisabled;

				ArrayList aGroups;
				CustomGroups customGroups;
                string[] sl_result = null;

				// Unlike the current-user path, the typed name, password and parameters are passed
				// to the factory lookup.
				m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, userName, password, AdditionalParameters, ref theUser, out isUserDisabled, out aGroups, out customGroups, out sl_result);
				m_TreeRootUserId = sl_result[0];

				GetRoleBasedPermissions();
				AuthenticationTicket mpAuthenticationTicket;
				string strRepositoryName = String.Empty;

				if (!m_bUseConnectionString)
					strRepositoryName = m_strRepositoryName;

				string strCurrentApplicationContext = m_refClassFactory.ValidateApplicationContext(applicationContext);

				// The typed password and parameters are stored in the ticket so that
				// Login(AuthenticationTicket) can replay this login later.
				mpAuthenticationTicket = new AuthenticationTicket(m_refClassFactory.SsoGuid, m_refClassFactory.ValidMinutes, m_refClassFactory.GetCurrentTime(),
					strRepositoryName, isUserDisabled, theUser, customGroups, aGroups, provPass, SsoCustomProvider.ProviderUserType, SsoCustomProvider.Name, password, AdditionalParameters
					, string.IsNullOrEmpty(strCurrentApplicationContext) ? new string[0] : new string[]{strCurrentApplicationContext});
				//username/password  [NullName] =  null for Integrated SSo Providers

				//logs this login 
				if ((mpAuthenticationTicket != null))
					m_refClassFactory.RegisterInternalUser(theUser.Identifier, sl_result);

				string returnValue = TicketFormatter.Serialize(mpAuthenticationTicket);

				LOG.WriteInfo(LogDWCore.Login, "SSO login custom user <" + userName + "> succeeded");

				m_WrongTries = 0;
				return returnValue;
			}
			catch (Exception e)
			{
				m_WrongTries++;
				LOG.WriteInfo(LogDWCore.BadLogin, "SSO login custom user <" + userName + "> failed");
				ExceptionThrower.Throw(e);
				return String.Empty;
			}
			finally
			{
				ReleaseRoleBasedPermissions();
			}
		}

		/// <summary>
		/// Makes a SSO login from scratch without user test...
		/// This should be the method SSO WS should use to authenticate the client application.
		/// </summary>
		public string Login(AuthenticationCredentials Credentials)
		{
			return Login(Credentials, null);
		}

        /// <summary>
		/// Makes a SSO login from scratch without user test and with an application context.
		/// This should be the method SSO WS should use to authenticate the client application.
		/// </summary>
		public string Login(AuthenticationCredentials Credentials, string applicationContext)
		{
			// A null credentials object skips the switch and ends in the ArgumentException below.
			if (Credentials != null)
			{
				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.Login with credentials");
				switch (Credentials.Authentication)
				{
					// Basic credentials use the full user/password login, including password rules
					// and bad-login counting.
					case QuateTo.Tools.Authentication.AuthenticationType.BasicAuthentication:
						LOG.WriteDebug(LogDWCore.Login, "User:" + Credentials.UserName);
						return Login(Credentials.UserName, Credentials.Password, applicationContext);
						
					case QuateTo.Tools.Authentication.AuthenticationType.CustomAuthentication:
						ISsoProviderInformations SsoProviderInformations = m_refClassFactory.SsoProviderInformations;

						// A linear scan picks the first provider whose type matches the
						// credentials.
						foreach (ISsoProviderInformation ssoProviderInformation in SsoProviderInformations)
						{
							if (ssoProviderInformation.ProviderType == Credentials.SsoProviderType)
							{
								// Providers that need a password get the supplied name and
								// password; the others log in their current user and ignore both.
								if (ssoProviderInformation.NeedsUserPassword)
								{
									LOG.WriteDebug(LogDWCore.Login, "Provider:" + ssoProviderInformation.ExtendedInformation + "  User:" + Credentials.UserName);
									return LoginCustom(ssoProviderInformation, Credentials.UserName, Credentials.Password, null, applicationContext);
								}

								LOG.WriteDebug(LogDWCore.Login, "Provider:" + ssoProviderInformation.ExtendedInformation);
								return LoginCustom(ssoProviderInformation, applicationContext);
							}

						}
						// A provider type with no match, or an unsupported authentication type,
						// raises NotConnectedException with a message rather than an argument
						// error.
						throw new NotConnectedException("Provider not found: " + Credentials.SsoProviderType);

					default:
						throw new NotConnectedException("Invalid AuthenticationType: " + Credentials.Authentication);
				}
			}
			throw new ArgumentException("credentials is null");
		}

		/// <summary>
		/// Impersonation has three steps: the caller logs in with their own password, must pass
		/// CheckLoginAsPermission, and only then is a ticket built for the target user. A bad
		/// caller password is therefore counted by the inner Login and once more here.
		/// </summary>
		public string LoginAs(string userName, string password, ISsoProviderInformation SsoCustomProvider, string userNameLoginAs)
		{
			if (!Connected)
				Initialize();

			if (!Connected)
				throw new NotConnectedException();

			string returnValue = String.Empty;

			try
			{
                WrongTriesDelay();

				if (userName == null)
					throw new UserNameNullException();

				if (password == null)
					throw new PasswordNullException();

				// All three names and the password are checked before any database access.
				if (userNameLoginAs == null)
					throw new UserNameNullException();

				LOG.WriteDebug(LogDWCore.Login, "SSOAuthentication.LoginAs with user:" + userName);

				// The caller's ticket is discarded; this login only establishes the session that
				// CheckLoginAsPermission inspects.
				Login(userName, password);
				m_refClassFactory.CheckLoginAsPermission();

				LOG.WriteInfo(LogDWCore.LoginAs, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + ">");

				returnValue = CreateTicketForUser(SsoCustomProvider, userNameLoginAs);

				LOG.WriteInfo(LogDWCore.LoginAs, "SSO login user <" + userName + "> succeded with ticket for user <" + userNameLoginAs + ">");

				m_WrongTries = 0;
			}
			catch (Exception e)
			{
				returnValue = string.Empty;
				m_WrongTries++;
				LOG.WriteInfo(LogDWCore.BadLogin, "SSO login user <" + userName + "> with password to create ticket for user <" + userNameLoginAs + "> failed");
				ExceptionThrower.Throw(e);
			}
			finally
			{
				ReleaseRoleBasedPermissions();
			}
			return returnValue;
		}

		/// <summary>
		/// Stays null until a login succeeds; new Guid(null) then throws ArgumentNullException, and
		/// a non-Guid string throws FormatException.
		/// </summary>
		string m_TreeRootUserId;

		public Guid GetTreeRootUserId()
		{
			return new Guid(m_TreeRootUserId);
		}

        private void WrongTriesDelay()
        {
        }

		/// <summary>
		/// Checks admin permission before and after the target user is registered. If the check
		/// passes only after registration, the ticket is refused, so a caller without admin rights
		/// cannot get a ticket for an admin user.
		/// </summary>
		private string CreateTicketForUser(ISsoProviderInformation SsoCustomProvider, string UserName)
		{
			try
			{
				bool isUserAdmin = false;

				try
				{
					m_refClassFactory.CheckAdminPermission();
					isUserAdmin = true;
				}
				catch (MissingPermissionException)
				{
					// A missing permission only records the state; any other error aborts ticket
					// creation.
					isUserAdmin = false;
				}
				catch (Exception ex)
				{
					throw ex;
				}

				if (UserName == null)
					throw new UserNameNullException();

				string strPassword = string.Empty;

				// The factory reports how the target user authenticates, together with their
				// stored password and SsoUser, so no password from the caller is needed.
				AuthenticationTypeEnum authType = m_refClassFactory.TryGetTypeOfUser(SsoCustomProvider, UserName, out strPassword, out SsoUser theUser);

				//Gets Credential objects: Credential or AdditionalParameters
				AuthenticationTicket mpAuthenticationTicket = null;

				string dbPassword = string.Empty;
				int dbBadLoginCount = 0;
		
			    switch (authType)
				{
					// The stored password is used without coding, an empty plain password means no
					// password rules apply, and false keeps the stored bad-login count untouched.
					case AuthenticationTypeEnum.UserPassword:
						string[] authorizationObjectsCredentials = null;
						SsoSetting ssoSetting = this.SsoSetting;
					    SSOSecurityValidator securitySettings = new SSOSecurityValidator(SsoSetting, m_refClassFactory.GetCurrentDBTime(), Culture);
				        bool userAccountDisabled = false;

						ArrayList authorizationObjects = m_refClassFactory.TryGetUserPasswordAuthorizationObjects(ref UserName, strPassword, String.Empty, out authorizationObjectsCredentials,
                                                                                                                  ref securitySettings, false, 
                                                                                                                  ref userAccountDisabled, 
                                                                                                                  ref dbPassword, ref dbBadLoginCount);
						GetRoleBasedPermissions();

						string strRepositoryName = String.Empty;

						if (!m_bUseConnectionString)
							strRepositoryName = m_strRepositoryName;

						mpAuthenticationTicket = new AuthenticationTicket(
							m_refClassFactory.SsoGuid, m_refClassFactory.ValidMinutes, m_refClassFactory.GetCurrentTime(), strRepositoryName, UserName, strPassword, 
							(string[]) authorizationObjects.ToArray( typeof( string ) ), securitySettings.PasswordLifeTime, null);

						if (mpAuthenticationTicket != null)
							/* INFR-1526 - Resolver a concatenação de string */
							m_refClassFactory.RegisterInternalUser(cstrUserPasswordPrefix + UserName, authorizationObjectsCredentials);
						break;

					// Custom users are resolved from theUser alone, and their ticket carries no
					// password, parameters or application context.
					case AuthenticationTypeEnum.CustomUser:
						string[] sl_result = null;

						bool isUserDisabled;
						ArrayList aGroups;
						CustomGroups customGroups;

						//tries to get a valid credential object
						m_refClassFactory.TryGetCustomAuthenticationObjects(SsoCustomProvider, null, null, null, ref theUser, out isUserDisabled, out aGroups, out customGroups, out sl_result);
						GetRoleBasedPermissions();

						string strRepositoryName1 = String.Empty;

						if (!m_bUseConnectionString)
							strRepositoryName1 = m_strRepositoryName;

						mpAuthenticationTicket = new AuthenticationTicket(
							m_refClassFactory.SsoGuid, m_refClassFactory.ValidMinutes, m_refClassFactory.GetCurrentTime(), strRepositoryName1, isUserDisabled, theUser, 
							customGroups, aGroups, null, SsoCustomProvider.ProviderUserType, SsoCustomProvider.Name, null, null, null);

						if (mpAuthenticationTicket != null)
							m_refClassFactory.RegisterInternalUser(theUser.Identifier, sl_result);
						break;
				}

				//VALIDA PERMISSAO DE ADMIN DEPOIS DE GERAR O TICKET, POIS TESTAR USUARIOS COM SENHA (PLAIN)
				bool isUserAdmin2 = false;

				try
				{
					m_refClassFactory.CheckAdminPermission();
					isUserAdmin2 = true;
				}
				catch (MissingPermissionException)
				{
					isUserAdmin2 = false;
				}
				catch (Exception ex)
				{
					throw ex;
				}

				// Only a gain of admin rights caused by registering the target is refused; a
				// caller who was already admin may impersonate anyone.
				if ((isUserAdmin2) && (!isUserAdmin))
					throw new MissingPermissionException();

				string returnValue = TicketFormatter.Serialize(mpAuthenticationTicket);

				return returnValue;
			}
			catch (Exception e)
			{
				ExceptionThrower.Throw(e);
				return null;
			}
			finally
			{
				ReleaseRoleBasedPermissions();
			}
		}

		private void GetRoleBasedPermissions()
		{
			return;
		}

		private void ReleaseRoleBasedPermissions()
		{
			// Clears the principal of the calling thread; every login runs this in finally so the
			// principal never outlives the call.
			Thread.CurrentPrincipal = null;
		}

		/// <summary>
		/// Instantiates and retrieves all settings for SSO connection.
		/// </summary>
		public SsoSetting SsoSetting
		{
			// Loads the settings from the store on every access with no caching, and returns null
			// when not connected instead of reconnecting.
			get	{ return Connected ? m_refClassFactory.LoadSsoSetting() : null; }
		}

		public AlnoLix.Tools.SSO.UserSecurity UserSetting(string userName)
		{
			UserSecurity returnValue = null;
			try
            {
                string userCulture = string.Empty;
                // The culture output, not the return value, is deserialized into UserSecurity.
                m_refClassFactory.TryGetUserCulture(userName, out userCulture);

                // The object is assigned before Deserialize, so a deserialization failure still
                // returns it; null comes back only when the lookup itself throws.
                returnValue = new UserSecurity();
                returnValue.Deserialize(userCulture);
			}
			catch (Exception)
			{
			}
			return returnValue;
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes all SSOAuthentication instance references.
		/// </summary>
		public void Dispose()
		{
			// Close clears the factory and restores the UI culture; suppressing finalization
			// follows the standard dispose pattern.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// The disposed flag stops a second Dispose from closing again, although Close is
			// already harmless to repeat.
			if (!disposed)
			{
				if (disposing)  // Dispose Managed Objects
					Close();      // Close connections
			}

			disposed = true;
		}

		#endregion
	}
}
