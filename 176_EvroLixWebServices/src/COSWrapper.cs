/*
 * Wraps a repository connection ("COS") for the web services and caches the logged-in view of it
 * as a CosRoot. Callers set COSName, UserName, Password, ProviderGuid and
 * AdditionalLogonParameters. The data methods (getCosProjects, getCosProjectByGuid,
 * getCosReportCatalogsByProjectGuid) call Connect on first use. Connect looks up the registration,
 * builds a Root, logs in with or without an SSO provider, wraps the Root in a CosRoot and logs the
 * Root out again. Every property setter and ClearCosRoot drop the cached CosRoot, so the next data
 * call connects again with the new values. Most public calls run between WSMutex.WaitOne and
 * ReleaseMutex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.Tree;
using EvroLix.WebServices.Services;
using ZalneZa.Repository.Sso;
using ZalneZa.Repository.SsoApi;
using System.ServiceModel;

namespace EvroLix.WebServices {
    /// <summary>
    /// Handles all security challenges from the client (login, reports, model...) against
    /// the COS object wrapper.
    /// </summary>
    public class COSWrapper {

        /// <summary>
        /// Cached machine configuration; GetCOSByName, getCurrentCOS and GetRepositories read
        /// registrations from it, and the CosConfiguration getter refreshes it.
        /// </summary>
        private IRepositoryConfiguration m_CosConfiguration;
        /// <summary>
        /// Root created for each connect or login; later property reads such as CurrentSsoSetting
        /// and CurrentUserSecurity still use it after Logout.
        /// </summary>
        private Root m_Root;
        private IRepositoryRegistration m_CurrentCOS;

        private string m_COSName; // The Name of the COS which was given to us by the web-server (see customization manual)
        private string m_UserName;
        private String m_Password;
        private string m_ProviderGuid;
        private string[] m_AdditionalLogonParametersArray;
        /// <summary>
        /// Cached result of a successful login; null means the next data call must run Connect
        /// first.
        /// </summary>
        private CosRoot m_refCosRoot;

        /// <summary>
        /// Readonly instance fields, compared against provider types in getSsoProviderInformation
        /// without regard to letter case.
        /// </summary>
        public readonly string DORVEREN_PROVIDER_GUID = "0BAB2C5B-5054-4686-8B80-84474B7B76E5";
        public readonly string IFS_PROVIDER_GUID = ZalneZa.Repository.Sso.SsoDefinition.DorverenFsSsoProviderType.ToString();

        public COSWrapper() {
            try {
                Log.WriteInfo(LogIDs.COSCreateInstance);
                // Only the configuration read runs under the mutex; a failure is logged and
                // rethrown to the caller.
                WSMutex.WaitOne();
                m_CosConfiguration = WebServicesEnvironment.Singleton.CosMachineConfiguration;
                m_Root = null;
                m_CurrentCOS = null;
            }
            catch (Exception ex) {
                string sMessage = Resources.Strings.ERROR_CANNOT_CREATE_COSWRAPPER;
                Log.WriteError(LogIDs.COSError, sMessage);
                Log.WriteDebug(ex);
                throw ex;
            }
            finally {
                WSMutex.ReleaseMutex();
            }
            return;
        }
        #region " Public Members "

        public IRepositoryConfiguration CosConfiguration { 
            get {
                // Re-reads the singleton on every get, so the field used by other methods follows
                // the current machine configuration.
                m_CosConfiguration = WebServicesEnvironment.Singleton.CosMachineConfiguration;
                return m_CosConfiguration;
            } 
        }

        public bool UserCanChangePassword {
            get {
                try {
                    // With no cached root this access throws, and the catch turns that into false.
                    return m_refCosRoot.CosUserCanChangePasswordPermission;
                }
                catch (Exception ex){
                    Log.WriteDebug(ex);
                    return false;
                }
            }
        }
        public string Ticket {
            // Reads the ticket from the cached root, so it needs a prior successful Connect,
            // LoginIFS or LoginDorverenSSO.
            get { return m_refCosRoot.CosTicket; }
        }
        public CosSsoSettings CurrentSsoSetting {
            get {
                try{
                    // Uses the Root from the last connect; if none exists yet, the exception is
                    // logged and null is returned.
                    SsoSetting ss = m_Root.GetSsoSetting(m_COSName);
                    CosSsoSettings retVal = new CosSsoSettings(ss);
                    return retVal;
                }
                catch (Exception ex){
                    Log.WriteDebug(ex);
                    return null;
                }
            }
        }
        public UserSecurity CurrentUserSecurity {
            get {
                try{
                    // Looks the user up by the current COS name and user name; any failure,
                    // including a missing Root, yields null.
                    SsoManualUser Me = m_Root.GetBasicUser(m_COSName, m_UserName);
                    UserSecurity retVal = Me.Security;
                    return retVal;
                }
                catch(Exception ex){
                    Log.WriteDebug(ex);
                    return null;
                }
            }
        }
        /// <summary>
        /// The Name of the COS which was given to us by the web-server (see customization manual)
        /// </summary>
        public string COSName { 
            get { return m_COSName; } 
            set { 
                m_COSName = value;
                // Every setter from here on clears the cached root, so credentials or targets
                // changed after a login take effect on the next data call.
                m_refCosRoot = null;
            } 
        }
        public string UserName {  
            get { return m_UserName; } 
            set { 
                m_UserName = value;
                m_refCosRoot = null;
            } 
        }
        /// <summary>
        /// Write-only; the value is read only by Connect and changePassword.
        /// </summary>
        public String Password { 
            set { 
                m_Password = value;
                m_refCosRoot = null;
            } 
        }
        public string ProviderGuid {
            get { return m_ProviderGuid; }
            set {
                m_ProviderGuid = value; 
                m_refCosRoot = null;
            }
        }
        public string[] AdditionalLogonParameters {
            get { return m_AdditionalLogonParametersArray; }
            set { 
                m_AdditionalLogonParametersArray = value;
                m_refCosRoot = null;
            }
        }
        #endregion

        public string GetCurrentUserName(ISsoProviderInformation provider){
            try{
                WSMutex.WaitOne();
                string sInformation = string.Empty;
                // The information text is returned through the out parameter and not used; only
                // the user's name is returned.
                SsoUser userName = provider.GetCurrentUser(out sInformation);
                return userName.Name;
            }
            catch(Exception ex){
                Log.WriteDebug(ex);
                throw ex;
            }
            finally{
                WSMutex.ReleaseMutex();
            }
        }

        public ISsoProviderInformations getSsoProvider(string CosName) {
            try {
                WSMutex.WaitOne();
                Log.WriteInfo(LogIDs.COSGetAllSsoProvider, CosName);
                // Any failure is wrapped in COSGetSsoProvidersException, with the repository name
                // and the original exception.
                return WebServicesEnvironment.Singleton.GetSsoProviderInformations(CosName);
            }
            catch (Exception ex) {
                Log.WriteDebug(ex);
                throw new COSGetSsoProvidersException(CosName, ex);
            }
            finally
            {
                WSMutex.ReleaseMutex();
            }
        }

        public CosRoot getCosProjects() {
            try {
                WSMutex.WaitOne();
                Log.WriteInfo(LogIDs.COSGetAllProjects, m_COSName);
                // Connect takes the mutex again while this method holds it, and it sets
                // m_refCosRoot on success.
                if (m_refCosRoot == null) {
                    if (!Connect()) {
                        Log.WriteError(LogIDs.LoginCantConnectToCOS, Resources.Strings.ERROR_CANNOT_CONNECT_TO_COS + m_COSName);
                        throw new CannotConnectToCOSException(m_COSName);
                    }
                    return m_refCosRoot;
                }
                else {
                    return m_refCosRoot;
                }
            }
            catch (CannotConnectToCOSException ccEx) {
                Log.WriteDebug(ccEx);
                throw ccEx;
            }
            catch (DWCoreException dwEx) {
                Log.WriteDebug(dwEx);
                throw dwEx;
            }
            catch(Exception ex){
                Log.WriteDebug(ex);
                throw new COSGetProjectsException(m_COSName);
            }
            finally{
                WSMutex.ReleaseMutex();
            }
        }

        public CosProject getCosProjectByGuid(string guid) {
            CosProject project = null;
            try {
                WSMutex.WaitOne();
                Log.WriteInfo(LogIDs.COSGetProjectByGuid, guid);
                if (m_refCosRoot == null) {
                    if (!Connect()) {
                        Log.WriteError(LogIDs.LoginCantConnectToCOS, Resources.Strings.ERROR_CANNOT_CONNECT_TO_COS + m_COSName);
                        throw new CannotConnectToCOSException(m_COSName);
                    }
                    // Both branches look the project up in the cached root; only the first one may
                    // have to connect.
                    project = m_refCosRoot.GetProjectByID(guid);
                }
                else {
                    project = m_refCosRoot.GetProjectByID(guid);
                }
            }
            catch (CannotConnectToCOSException ccEx) {
                Log.WriteDebug(ccEx);
                throw ccEx;
            }
            catch (Exception ex) {
                Log.WriteDebug(ex);
                throw new COSGetProjectsException(m_COSName);
            }
            finally {
                WSMutex.ReleaseMutex();
            }
            // Checked after the mutex is released, so this throw is not caught by the handlers
            // above and reaches the caller as a plain Exception.
            if (project == null) {
                string sErrorMessage = Resources.Strings.ERROR_NO_PROJECT_FOUND;
                Log.WriteError(LogIDs.COSError, sErrorMessage);
                throw (new Exception(sErrorMessage));
            }

            return project;
        }

        public List<CosReportCatalog> getCosReportCatalogsByProjectGuid(string name, string guid) {
            try {
                Log.WriteInfo(LogIDs.COSGetAllReportCatalogs, name);
                // This method does not take WSMutex itself; only Connect locks while it logs in.
                if (m_refCosRoot == null) {
                    bool connected = Connect();
                    if (!connected) {
                        Log.WriteError(LogIDs.LoginCantConnectToCOS, Resources.Strings.ERROR_CANNOT_CONNECT_TO_COS + m_COSName);
                        throw new CannotConnectToCOSException(m_COSName);
                    }
                    return m_refCosRoot.GetCosReportCatalogs(guid); 
                }
                else {
                    return m_refCosRoot.GetCosReportCatalogs(guid);
                }
            }
            catch (CannotConnectToCOSException ccEx) {
                Log.WriteDebug(ccEx);
                throw ccEx;
            }
            catch (Exception ex) {
                Log.WriteDebug(ex);
                // The name parameter is used only for logging and for this exception; the lookup
                // uses guid alone.
                throw new COSGetReportCatalogsException(m_COSName, name);
            }
        }

        /// <summary> Changes the password of the current ( logged in ) user.
        /// </summary>
        /// <param name="newPassword">New password for the current user.</param>
        /// <returns>bool - true if new password is assigned successfully or false otherwise.</returns>
        public bool changePassword(string newPassword) {
            try {
                WSMutex.WaitOne();
                Log.WriteInfo(LogIDs.CosWrapperChangePassword, m_UserName);
                // Logs in with the stored password and changes it in one call, using the Root from
                // the last connect.
                bool success = m_Root.LoginAndChangePassword(m_COSName, m_UserName, m_Password, newPassword);
                if (success) {
                    // Goes through the property setter, which also clears the cached root, so the
                    // next data call logs in again with the new password.
                    Password = newPassword;
                }
                return success;
            }
            catch (Exception ex) {
                Log.WriteDebug(ex);
                throw ex;
            }
            finally {
                WSMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// This method checks whether a certain repository has a provider with the specified guid
        /// </summary>
        /// <param name="repository">The repository the provider guid should be checked for</param>
        /// <param name="providerGuid">The guid of the provider</param>
        /// <returns>true - if provider with guid is found; false otherwise</returns>
        public bool HasProvider(string repository, string providerGuid) {

            // True only when getSsoProviderInformation returns a provider; a connect failure is
            // rethrown and any other exception gives false.
            ISsoProviderInformation sp = null;
            try {
                WSMutex.WaitOne();
                sp = getSsoProviderInformation(repository, providerGuid);
            }
            catch (CannotConnectToCOSException ccEx) {
                Log.WriteDebug(ccEx);
                throw ccEx;
            }
            catch (Exception) {
                return false;
            }
            finally {
                WSMutex.ReleaseMutex();
            }
            if (sp != null) {
                return true;
            }
            return false;
        }

        public bool HasIFSProvider(string repository) {
            return this.HasProvider(repository, this.IFS_PROVIDER_GUID);
        }

        public bool HasDorverenSSOProvider(string repository) {
            return this.HasProvider(repository, this.DORVEREN_PROVIDER_GUID);
        }

        private IRepositoryRegistration GetCOSByName(string repository) {
            // Returns the registration indexer's result; a null result is passed on to the caller
            // unchecked.
            IRepositoryRegistration registration = m_CosConfiguration.Registrations[repository];

            if (registration != null) {
                Log.WriteInfo(LogIDs.COSFoundCurrentCOS, registration.Name);
                return registration;
            }
            return null;
        }

        /// <summary>
        /// An existing cached root short-circuits to true, whatever repository is given; userName
        /// and ticket are not read here.
        /// </summary>
        public bool LoginIFS(string repository, string userName, string ticket) {

            try {
                WSMutex.WaitOne();
                if (m_refCosRoot == null) {
                    IRepositoryRegistration registration = this.GetCOSByName(repository);

                    Log.WriteInfo(LogIDs.COSCreateRoot, repository);
                    // If no registration exists, registration is null and this line throws; the
                    // bare catch below then returns false.
                    m_Root = new Root(registration.Database.ConnectionString,registration.Database.Type);

                    ISsoProviderInformation provider = null;
                    try {
                        // Provider lookup errors are wrapped in COSGetSsoProvidersException, which
                        // the bare catch below turns into false.
                        provider = this.getSsoProviderInformation(repository, IFS_PROVIDER_GUID);
                    }
                    catch (Exception ex) {
                        Log.WriteDebug(ex);
                        throw new COSGetSsoProvidersException(repository, ex);
                    }

                    bool result = false;

                    // Without an IFS provider, result stays false; Logout still runs and false is
                    // returned.
                    if (provider != null) {
                        Log.WriteInfo(LogIDs.COSLoginWithProvider);
                        try {
                            result = m_Root.Login(repository, provider);
                        }
                        catch (DWCoreException dwEx) {
                            Log.WriteDebug(dwEx);
                            throw;
                        }
                        catch (Exception ex) {
                            Log.WriteDebug(ex);
                            throw new COSRootLoginException();
                        }
                    }

                    if (result) {
                        m_refCosRoot = new CosRoot(m_Root);
                    }
                    // The Root is logged out whether the login succeeded or not; the CosRoot
                    // created above is what later calls use.
                    m_Root.Logout();
                    Log.WriteInfo(LogIDs.COSEndConnecting, result.ToString()); 
                                        
                    return result;
                }
                return true;
            }
            catch (DWCoreException dwEx) {
                throw dwEx;
            }
            catch (COSRootLoginException ex) {
                throw ex;
            }
            catch {
                return false;
            }
            finally {
                WSMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Same flow as LoginIFS, but uses the Dorveren provider and passes the user name and cosPT
        /// to Login.
        /// </summary>
        public bool LoginDorverenSSO(string repository, string userName, string cosPT) {
            try {
                WSMutex.WaitOne();
                if (m_refCosRoot == null) {
                    IRepositoryRegistration registration = this.GetCOSByName(repository);

                    Log.WriteInfo(LogIDs.COSCreateRoot, repository);
                    m_Root = new Root(registration.Database.ConnectionString, registration.Database.Type);

                    ISsoProviderInformation provider = null;
                    try {
                        provider = this.getSsoProviderInformation(repository, DORVEREN_PROVIDER_GUID);
                    }
                    catch (Exception ex) {
                        Log.WriteDebug(ex);
                        throw new COSGetSsoProvidersException(repository, ex);
                    }

                    bool result = false;

                    if (provider != null) {
                        // Passed to Login with an empty password; Connect builds the same
                        // two-element array from Cas when Dorveren SSO is enabled.
                        string[] additionalLogonParams = {"1", cosPT};
                        Log.WriteInfo(LogIDs.COSLoginWithProvider);
                        try {
                            result = m_Root.Login(repository, provider, userName, string.Empty, additionalLogonParams);
                        }
                        catch (DWCoreException dwEx) {
                            Log.WriteDebug(dwEx);
                            throw dwEx;
                        }
                        catch (Exception ex) {
                            Log.WriteDebug(ex);
                            throw new COSRootLoginException();
                        }
                    }
                    if (result) {
                        m_refCosRoot = new CosRoot(m_Root);
                    }
                    m_Root.Logout();
                    Log.WriteInfo(LogIDs.COSEndConnecting, result.ToString());
                    return result;
                }
                return true;
            }
            catch (DWCoreException dwEx) {
                throw dwEx;
            }
            catch (COSRootLoginException rootLoginEx) {
                throw rootLoginEx;
            }
            catch {
                return false;
            }
            finally {
                WSMutex.ReleaseMutex();
            }
        }

        private IRepositoryRegistration getCurrentCOS() {
            // Unlike GetCOSByName, a missing registration throws here, so Connect fails before
            // creating a Root.
            IRepositoryRegistration repository = m_CosConfiguration.Registrations[m_COSName];
            if (repository != null) {
                Log.WriteInfo(LogIDs.COSFoundCurrentCOS, repository.Name);
                return repository;
            }
            else {
                string sMessage = Resources.Strings.ERROR_NO_COS_FOUND;
                Log.WriteError(LogIDs.COSError, sMessage);
                throw (new Exception(sMessage));
            }
        }
        /// <summary>
        /// Gets the <see cref="ISsoProviderInformation"/> which matches the given CosName and ID<br/>
        /// </summary>
        /// <param name="CosName">Name of the repostory which contains the specified <paramref name="ProviderGuid"/></param>
        /// <param name="ProviderGuid">The id of the requested SsoProvider.</param>
        /// <returns>The specified provider if it is configured for the given repository; otherwise null.</returns> 
        public ISsoProviderInformation getSsoProviderInformation(string CosName, string ProviderGuid) {
            Log.WriteInfo(LogIDs.COSGetSsoProviderInfo, CosName);
            // Loads the provider list for the repository on every call; nothing is cached in this
            // class.
            ISsoProviderInformations providerInformations = WebServicesEnvironment.Singleton.GetSsoProviderInformations(CosName);

            foreach (ISsoProviderInformation si in providerInformations) {
                string sProvider = si.ProviderType.ToString();
                // The comparison ignores letter case, and the first provider whose type string
                // matches is returned.
                if (string.Compare(sProvider, ProviderGuid, true) == 0) {
                    Log.WriteInfo(LogIDs.COSFoundSsoProviderInfo, sProvider);
                    return si;
                }
            }
            Log.WriteInfo(LogIDs.COSFoundNoSsoProviderInfo);
            // Null means the repository has no such provider, and Connect then logs in without a
            // provider.
            return null;
        }

        /// <summary>
        /// Gets the COS registrations which support the specified provider
        /// </summary>
        /// <returns>list of strings containing the COS registration names</returns>
        public List<string> GetRepositories(string providerGuid) {
            //filter all registrations, leave only those that support the specified provider type
            List<IRepositoryRegistration> registrations = new List<IRepositoryRegistration>(m_CosConfiguration.Registrations);
            // Removes every registration that does not list the provider among its authentication
            // systems.
            registrations.RemoveAll(
                delegate(IRepositoryRegistration r) {
                    try {
                        // A null or malformed providerGuid makes the Guid constructor throw; the
                        // catch then removes the registration, so the result is an empty list.
                        return !r.AuthenticationSystems.Contains(new Guid(providerGuid));
                    }
                    catch {
                        return true;
                    }
                }
                );
            // Names keep the order of the configuration's registrations.
            IEnumerable<string> res = registrations.Select(r => r.Name);

            return new List<string>(res);
        }

        /// <summary>
        /// Connect to the current COS, whose registration is stored in the CosConfiguration.Registrations collection
        /// </summary>
        /// <returns>bool to indicate successful login</returns> 
        private bool Connect() {
            try {
                WSMutex.WaitOne();
                Log.WriteInfo(LogIDs.COSStartConnecting);

                Log.WriteInfo(LogIDs.COSGetCurrentCOS);
                // Resolved from m_COSName, so COSName must be set before any data call.
                m_CurrentCOS = getCurrentCOS();

                Log.WriteInfo(LogIDs.COSCreateRoot, m_CurrentCOS.Name);
                m_Root = new Root(m_CurrentCOS.Database.ConnectionString, m_CurrentCOS.Database.Type);

                ISsoProviderInformation provider = null;

                try {
                    // A null result is valid and selects the login path without a provider further
                    // down.
                    provider = getSsoProviderInformation(m_CurrentCOS.Name, m_ProviderGuid);
                }
                catch (Exception ex) {
                    Log.WriteDebug(ex);
                    throw new COSGetSsoProvidersException(m_CurrentCOS.Name, ex);
                }

                bool connected = false;

                if (provider != null) {
                    // The stored credentials are blanked when the provider does not use them, so
                    // they are not passed to Login.
                    if (!provider.NeedsUserName) { m_UserName = string.Empty; }
                    if (!provider.NeedsUserPassword) { m_Password = string.Empty; }

                    // With Dorveren SSO enabled, the user name and proxy ticket from Cas replace the
                    // values set through the properties.
                    if (Cas.Singleton.IsDorverenSsoEnabled()) {
                        m_UserName = Cas.Singleton.GetDorverenUserName();
                        m_AdditionalLogonParametersArray = new string[] { "1", Cas.Singleton.GetProxyTicket() };
                    }
                           
                    Log.WriteInfo(LogIDs.COSLoginWithProvider);
                    try {
                        // Federation mode needs both the IFS provider login and the repository
                        // login to succeed; the second is skipped if the first fails.
                        if(EvroLix.WebServices.Services.IFSProvider.IsFederationAuthentication) {
                            IFSProvider fProvider = ServiceLocator.Instance.GetService<IFSProvider>();
                            // The user signed in through the IFS provider logs in to the repository
                            // through its provider, as LoginIFS does, so that the root is cached.
                            connected = fProvider.Login(m_CurrentCOS.Name) && m_Root.Login(m_CurrentCOS.Name, provider);
                        }
                        else {
                            // Standard provider login, with the possibly blanked credentials and
                            // the additional logon parameters.
                            connected = m_Root.Login(m_CurrentCOS.Name, provider, m_UserName, m_Password, m_AdditionalLogonParametersArray);
                        }
                    }
                    catch (DWCoreException dwEx) {
                        Log.WriteDebug(dwEx);
                        throw dwEx;
                    }
                    catch (Exception ex) {
                       Log.WriteDebug(ex);
                        throw new COSRootLoginException();
                    }
                }
                else {
                    
                    Log.WriteInfo(LogIDs.COSLoginWithoutProvider);
                    try {
                        // Plain user name and password login, used when no provider matches
                        // m_ProviderGuid.
                        connected = m_Root.Login(m_CurrentCOS.Name, m_UserName, m_Password);
                    }
                    catch (DWCoreException dwEx) {
                        Log.WriteDebug(dwEx);
                        throw dwEx;
                    }
                    catch (Exception ex) {
                        Log.WriteDebug(ex);
                        throw new COSRootLoginException();
                    }                    
                }
                // Only a successful login fills the cache; false leaves m_refCosRoot null, so the
                // next data call tries again.
                if (connected) {
                    m_refCosRoot = new CosRoot(m_Root);
                }
                // Logout runs after the CosRoot has been built, so the cached view does not depend
                // on the Root staying logged in.
                m_Root.Logout();
                Log.WriteInfo(LogIDs.COSEndConnecting, connected.ToString());
                return connected;
            }
            catch (Exception ex) {
                // The message is logged as an error here, on top of the debug logging done by the
                // inner handlers, and the exception is rethrown.
                Log.WriteError(LogIDs.COSError, ex.Message);
                throw ex;
            }
            finally{
                WSMutex.ReleaseMutex();
            }
        }

        public void ClearCosRoot() {
            // Not locked; the next data call connects again with the current property values.
            m_refCosRoot = null;
        }
    }
}
