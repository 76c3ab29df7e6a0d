using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Security.Authentication;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using AlnoLix.ServerLibrary;

namespace ZalneZa.Repository.Sso
{
    #region SsoProviderInformation

    /// <summary>
    /// Provider object that encapsulates the provider services and configuration
    /// </summary>
    internal sealed class SsoProviderInformation : ISsoProviderInformation, IDisposable, ISsoProviderConfiguration
    {
        #region Private Fields

        /// <summary>
        /// Maintains the client context SSO provider
        /// </summary>
        private SsoProviderManager _manager;

        /// <summary>
        /// Data (provider information and configuration parameters)
        /// </summary>
        private SsoProvider _data;

        /// <summary>
        /// Engine of the provider
        /// </summary>
        private ISsoProvider _provider;

        /// <summary>
        /// Optional user interface components of the provider
        /// </summary>
        private ISsoProviderUi _providerUi;

        /// <summary>
        /// Services that are made available to the provider
        /// </summary>
        private SsoProviderServices _services;

        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ssoManager">parent container instance</param>
        /// <param name="providerData">Private data for provider and repository</param>
        public SsoProviderInformation(SsoProviderManager ssoManager, SsoProvider providerData)
        {
            // Both constructor arguments are required; every later member reads _manager or _data
            // without a null check.
            if (ssoManager == null)
                throw new ArgumentException("_manager is null");

            if (providerData == null)
                throw new ArgumentException("Provider _data are null");

            _manager = ssoManager;
            _data = providerData;

            // The same services object is later handed to the provider and its user interface as
            // cryptography, logger and control factory.
            _services = new SsoProviderServices();
        }

        #endregion

        #region ISsoProviderInformation members

        /// <summary>
        /// Type of the provider
        /// </summary>
        public SsoDefinition.Provider Type
        {
            get { return SsoDefinition.GetProvider(ProviderType); }
        }

        /// <summary>
        /// Fixed Guid for the SSO provider represented by this information object
        /// </summary>
        public Guid ProviderType
        {
            get { return _data.ProviderType; }
        }

        /// <summary>
        /// Fixed Guid for the provider of authentication users (see ISsoProvider)
        /// </summary>
        public Guid ProviderUserType
        {
            // Guid.Empty means no provider engine is loaded, either because Configure was not
            // called or because it failed.
            get { return (_provider == null) ? Guid.Empty : _provider.ProviderUserType; }
        }

        /// <summary>
        /// Fixed Guid for the provider of authentication groups (see ISsoProvider)
        /// </summary>
        public Guid ProviderGroupType
        {
            get { return (_provider == null) ? Guid.Empty : _provider.ProviderGroupType; }
        }

        /// <summary>
        /// Indicates whether the provider uses standard user name or checks the operating system user
        /// </summary>
        public bool NeedsUserName
        {
            // Without a loaded user interface the caller is asked for a user name, since no
            // provider can supply one.
            get { return (_providerUi == null) ? true : _providerUi.NeedsUserName; }
        }

        /// <summary>
        /// Indicates whether the provider uses standard password or checks the operating system user
        /// </summary>
        public bool NeedsUserPassword
        {
            get { return (_providerUi == null) ? true : _providerUi.NeedsPassword; }
        }

        /// <summary>
        /// Indicates whether the provider supports the current user
        /// </summary>
        public bool SupportsCurrentUser
        {
            // Without a loaded user interface the current operating system user cannot be used.
            get { return (_providerUi == null) ? false : _providerUi.SupportsCurrentUser; }
        }

        /// <summary>
        /// Provider name
        /// </summary>
        public string Name
        {
            // Falls back to the simple assembly name, so a provider that failed to load still
            // shows in lists.
            get { return _providerUi == null ? _data.AssemblyFullName.Name : _providerUi.ProviderName; }
        }

        /// <summary>
        /// Provider description
        /// </summary>
        public string Description
        {
            get { return (_providerUi == null) ? string.Empty : _providerUi.ProviderDescription; }
        }

        /// <summary>
        /// Provider version
        /// </summary>
        public string Version
        {
            get { return (_providerUi == null) ? _data.AssemblyFullName.Version.ToString() : _providerUi.ProviderVersion; }
        }

        /// <summary>
        /// Provider company
        /// </summary>
        public string Company
        {
            get { return (_providerUi == null) ? string.Empty : _providerUi.ProviderCompany; }
        }

        /// <summary>
        /// Provider extended info (licensing, ...)
        /// </summary>
        public string ExtendedInformation
        {
            get { return (_providerUi == null) ? string.Empty : _providerUi.ProviderInformation; }
        }

        /// <summary>
        /// Assembly name for this provider
        /// </summary>
        public string AssemblyName
        {
            get { return _data.AssemblyFullName.FullName; }
        }

        /// <summary>
        /// Large provider icon
        /// </summary>
        public Image ProviderIconLarge
        {
            // Providers that are not loaded all show the shared unknown image; the same holds for
            // the other icon properties.
            get { return (_providerUi == null) ? ImageManager.Singleton.GetImage(Images.Unknown) : _providerUi.ProviderIconLarge; }
        }

        /// <summary>
        /// Small provider icon
        /// </summary>
        public Image ProviderIconSmall
        {
            get { return (_providerUi == null) ? ImageManager.Singleton.GetImage(Images.Unknown) : _providerUi.ProviderIconSmall; }
        }

        /// <summary>
        /// Large provider user icon
        /// </summary>
        public Image UserIconLarge
        {
            get { return (_providerUi == null) ? ImageManager.Singleton.GetImage(Images.Unknown) : _providerUi.UserIconLarge; }
        }

        /// <summary>
        /// Small provider user icon
        /// </summary>
        public Image UserIconSmall
        {
            get { return (_providerUi == null) ? ImageManager.Singleton.GetImage(Images.Unknown) : _providerUi.UserIconSmall; }
        }

        /// <summary>
        /// Large provider group icon
        /// </summary>
        public Image GroupIconLarge
        {
            get { return (_providerUi == null) ? ImageManager.Singleton.GetImage(Images.Unknown) : _providerUi.GroupIconLarge; }
        }

        /// <summary>
        /// Small provider group icon
        /// </summary>
        public Image GroupIconSmall
        {
            get { return (_providerUi == null) ? ImageManager.Singleton.GetImage(Images.Unknown) : _providerUi.GroupIconSmall; }
        }

        /// <summary>
        /// Indicates whether the provider is configured to work within the repository
        /// </summary>
        public bool IsWorking
        {
            // Configure clears both components on any failure, so a non-null engine means loading
            // and configuration both succeeded.
            get { return _provider != null; }
        }

        /// <summary>
        /// Provider configuration definition as (Name, Type) pair list
        /// </summary>
        /// <returns>
        /// (Name, Type) tuple with configuration variables definition for the provider,
        /// null indicates that the provider does not support configuration
        /// </returns>
        public List<Tuple<string, Type>> GetConfigurationDefinition()
        {
            // Null both when the engine is not loaded and when the provider has no configuration.
            return (_provider == null) ? null : _provider.GetConfigurationDefinition();
        }

        /// <summary>
        /// Saves values for the configuration variables
        /// </summary>
        /// <param name="values">Configuration values as (Name, Value) pair list</param>
        public void SaveConfiguration(List<Tuple<string, string>> values)
        {
            // Does nothing when the engine is not loaded, so the caller gets no sign that the
            // values were dropped.
            if (_provider != null)
            {
                try
                {
                    // One configuration string per database interface, since each database keeps
                    // its own provider settings.
                    Dictionary<IDatabaseInterfaceInfo, string> dataList = new Dictionary<IDatabaseInterfaceInfo, string>();

                    foreach (IDatabaseInterfaceInfo database in ((IDWCoreAdministration)_data.Manager.Connection).DatabaseInterfaces)
                    {
                        // Dictionary.Add throws on a duplicate database key; that exception is
                        // wrapped below like any provider failure.
                        dataList.Add(database, _provider.TransformConfiguration(database.Name, values));
                    }

                    _manager.UpdateSsoProviderConfiguration(this, dataList);
                }
                catch (Exception exc)
                {
                    // Every failure, including one from the manager update, leaves here as a
                    // provider exception with the cause inside.
                    throw new DWCoreSsoProviderException(exc);
                }
            }
        }

        /// <summary>
        /// Set provider information for authentication within current context
        /// </summary>
        /// <param name="userName">Provider specific user name</param>
        /// <param name="password">Provider specific password</param>
        /// <param name="additionalParameters">Provider specific additional parameters</param>
        /// <returns>Logical value indicating whether the information is valid</returns>
        public bool SetUserContext(string userName, string password, string[] additionalParameters)
        {
            // Both components must be loaded; a half-loaded provider cannot hold a user context.
            if (_provider == null || _providerUi == null)
                return false;

            if (!_provider.InitializeContext(userName, password))
                return false;

            // The engine is initialized first, so a failure here can leave the engine holding the
            // context while false is returned.
            if (!_providerUi.InitializeContext(userName, password))
                return false;

            return true;
        }

        /// <summary>
        /// Set provider information for authentication within current context
        /// </summary>
        /// <param name="ticket">Authentication ticket</param>
        /// <returns>Logical value indicating whether the information is valid</returns>
        public bool SetUserContext(string ticket)
        {
            string userName = null;
            string password = null;
            string[] parameters = null;

            // A ticket issued for a different provider type is ignored, and the null credentials
            // below are passed on.
            AuthenticationTicket t = TicketFormatter.Deserialize(ticket);
            if (t != null && t.SsoProviderType == ProviderType)
            {
                userName = t.Name;
                password = t.Password;
                parameters = t.AdditionParameters;
            }

            // The user name and password are null when the ticket did not deserialize or did not
            // match this provider.
            return SetUserContext(userName, password, parameters);
        }

        /// <summary>
        /// Validates the specified SSO member
        /// </summary>
        /// <param name="member">instance of SsoUser or SsoGroup</param>
        /// <returns>Value indicating whether member is valid</returns>
        public bool IsValid(SsoMember member)
        {
            try
            {
                // False rather than an exception when no engine is loaded; provider exceptions are
                // wrapped below.
                return (_provider != null) ? _provider.IsValid(member) : false;
            }
            catch (Exception exc)
            {
                throw new DWCoreSsoProviderException(exc);
            }
        }

        /// <summary>
        /// Provides the current user along with a provider-specific authentication ticket
        /// </summary>
        /// <param name="providerTicket">provider-specific authentication ticket</param>
        /// <returns>instance of SsoUser</returns>
        public SsoUser GetCurrentUser(out string providerTicket)
        {
            // Assigned first so the out value is null when no engine is loaded or the provider
            // throws.
            providerTicket = null;

            try
            {
                return (_provider != null) ? _provider.GetCurrentUser(out providerTicket) : null;
            }
            catch (Exception exc)
            {
                throw new DWCoreSsoProviderException(exc);
            }
        }

        /// <summary>
        /// Provides a list of groups to which the specified user belongs
        /// </summary>
        /// <param name="user">the specified user</param>
        /// <param name="registeredGroups">groups that have been registered by the repository</param>
        /// <returns>List of SsoGroup instances</returns>
        public IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups)
        {
            try
            {
                // Null, not an empty sequence, when no engine is loaded; callers must check before
                // enumerating.
                return (_provider != null) ? _provider.GetUserGroups(user, registeredGroups) : null;
            }
            catch (Exception exc)
            {
                throw new DWCoreSsoProviderException(exc);
            }
        }

        /// <summary>
        /// Provides a list of users for the specified group
        /// </summary>
        /// <param name="group">the specified group</param>
        /// <returns>List of SsoUser instances</returns>
        public IEnumerable<SsoUser> GetGroupUsers(SsoGroup group)
        {
            try
            {
                return (_provider != null) ? _provider.GetGroupUsers(group) : null;
            }
            catch (Exception exc)
            {
                throw new DWCoreSsoProviderException(exc);
            }
        }

        /// <summary>
        /// Updates the specified member identifier
        /// </summary>
        /// <param name="member">instance of SsoUser or SsoGroup</param>
        /// <returns>Instance of SsoUser or SsoGroup with updated Identifier property</returns>
        public SsoMember UpdateMember(SsoMember member)
        {
            try
            {
                // Authentication failures get their own exception type, so callers can tell a bad
                // login from other provider errors.
                return (_provider != null) ? _provider.UpdateMember(member) : null;
            }
            catch (AuthenticationException exc)
            {
                throw new DWCoreSsoProviderNotValidAuthentication(exc);
            }
            catch (Exception exc)
            {
                throw new DWCoreSsoProviderException(exc);
            }
        }

        /// <summary>
        /// Shows user interface for changing the provider settings
        /// </summary>
        /// <param name="messages">object that provides customized messages</param>
        /// <param name="providerHelp">object that displays related help</param>
        /// <param name="repository">Selected repository</param>
        /// <returns>Logical value indicating whether the settings were changed</returns>
        public bool ShowSettingsDialog(ISsoProviderMessage messages, ISsoProviderHelp providerHelp, IRepositoryRegistration repository)
        {
            if (_providerUi != null)
            {
                try
                {
                    // Messages and help are set on every call so the dialog uses the current
                    // caller's objects.
                    _providerUi.Messages = messages;
                    _providerUi.Help = providerHelp;

                    if (_providerUi.ShowSettingsDialog())
                    {
                        Dictionary<IDatabaseInterfaceInfo, string> dataList = new Dictionary<IDatabaseInterfaceInfo, string>();

                        // Settings are read back from the user interface once per database
                        // interface and stored together in one update.
                        foreach (IDatabaseInterfaceInfo database in ((IDWCoreAdministration)_data.Manager.Connection).DatabaseInterfaces)
                            dataList.Add(database, _providerUi.GetConfiguration(database.Name));

                        _manager.UpdateSsoProviderConfiguration(this, dataList);

                        // For this provider type only, the tenant name is also copied into the
                        // repository registration.
                        if (Type == SsoDefinition.Provider.DorverenSso)
                        {
                            // get tenant
                            string pluginConfig = _providerUi.GetConfiguration(((IDWCoreAdministration)this._data.Manager.Connection).CurrentDatabaseInterface.Name);
                            // A key anywhere in the value, including at index 0, is read.
                            int indexTenant = pluginConfig.IndexOf("Tenant=");
                            if (indexTenant >= 0)
                            {
                                int indexEnd = pluginConfig.IndexOf("\n", indexTenant);
                                if (indexEnd < 0)
                                    indexEnd = pluginConfig.Length;
                                // Seven is the length of "Tenant=". With "A=1\nTenant=xyz\n",
                                // indexTenant is 4, indexEnd is 14, and the value is "xyz".
                                string tenantName = pluginConfig.Substring(indexTenant + 7, indexEnd - indexTenant - 7).Trim();

                                // The registration is changed and saved only with administration
                                // access; otherwise the tenant is left unchanged.
                                if (repository.Parent.HasAdministrationAccess)
                                {
                                    repository.Tenant = tenantName;
                                    repository.Parent.Save();
                                }
                            }
                        }

                        // Reconfigures the engine after the settings update; _providerUi was
                        // non-null above, but _provider is used here without a check.
                        _provider.Configure(_data.Configuration);

                        return true;
                    }
                }
                catch (Exception exc)
                {
                    throw new DWCoreSsoProviderException(exc);
                }
            }

            return false;
        }

        /// <summary>
        /// Shows dialog for adding new members in provider database
        /// </summary>
        /// <param name="messages">object that provides customized messages</param>
        /// <param name="providerHelp">object that displays related help</param>
        /// <param name="members">Members added in provider database</param>
        /// <returns>Logical value indicating whether any account is added in provider database</returns>
        public bool ShowAddDialog(ISsoProviderMessage messages, ISsoProviderHelp providerHelp, out IEnumerable<SsoMember> members)
        {
            // Set first so members is null when there is no user interface or the dialog throws.
            members = null;

            if (_providerUi != null)
            {
                try
                {
                    _providerUi.Messages = messages;
                    _providerUi.Help = providerHelp;

                    // When the dialog returns false, members keeps whatever value the dialog set.
                    if (_providerUi.ShowRegisterDialog(out members))
                        return true;
                }
                catch (AuthenticationException exc)
                {
                    throw new DWCoreSsoProviderNotValidAuthentication(exc);
                }
                catch (Exception exc)
                {
                    throw new DWCoreSsoProviderException(exc);
                }
            }

            return false;
        }

        /// <summary>
        /// Provides provider-specific services to the authentication provider
        /// </summary>
        /// <typeparam name="T">Type of the requested service</typeparam>
        /// <returns>instance of requested service or null</returns>
        public T Service<T>()
            where T : class
        {
            // Exact type comparison only; asking for a base type or a derived type returns null.
            if (typeof(T) == typeof(ISsoProviderConfiguration))
                return this as T;

            if (typeof(T) == typeof(SsoProvider))
                return _data as T;

            return null;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Release provider resources
        /// </summary>
        public void Dispose()
        {
            // References are cleared before the components are closed; CloseProvider uses only
            // _provider and _providerUi.
            _manager = null;
            _data = null;

            // close provider
            CloseProvider();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Configures provider
        /// </summary>
        public void Configure()
        {
            // Does nothing when both components are already loaded, so repeated calls do not
            // reload the assembly.
            if (_provider != null && _providerUi != null)
                return;

            // Any failure leaves both fields null, which IsWorking and the other members read as
            // not loaded.
            if (!GetProviderImplementation(_data.Assembly, out _provider, out _providerUi))
            {
                _provider = null;
                _providerUi = null;
                return;
            }

            // Services are attached before Configure so the provider can log and encrypt while it
            // reads its settings.
            _provider.Cryptography = _services as ISsoCryptography;
            _provider.Logger = _services as ISsoProviderLog;
            _providerUi.Cryptography = _services as ISsoCryptography;
            _providerUi.Logger = _services as ISsoProviderLog;

            // The engine must accept the stored configuration before the user interface is
            // configured.
            if (!_provider.Configure(_data.Configuration))
            {
                _provider = null;
                _providerUi = null;
                return;
            }

            if (!_providerUi.Configure(_data.Configuration))
            {
                _provider = null;
                _providerUi = null;
                return;
            }

            // The control factory is set last, only after both components accepted the
            // configuration.
            _providerUi.ControlFactory = _services;
        }

        /// <summary>
        /// Check whether provider assembly is valid
        /// </summary>
        /// <param name="providerAssembly">provider assembly</param>
        /// <param name="type">return provider GUID type</param>
        /// <returns>Logical value indicating the validation result</returns>
        public static bool CheckAssembly(Assembly providerAssembly, out Guid type)
        {
            // Assigned first so the type is Guid.Empty whenever false is returned.
            type = Guid.Empty;

            ISsoProvider _provider;
            ISsoProviderUi _providerUi;
            // Loads the components only to read the provider type; these instances are never
            // closed here.
            if (!GetProviderImplementation(providerAssembly, out _provider, out _providerUi))
                return false;

            type = _provider.ProviderType;
            return true;
        }

        /// <summary>
        /// Load provider component(s) from an assembly
        /// </summary>
        /// <param name="providerAssembly">Provider assembly</param>
        /// <param name="_provider">Instance of the provider engine</param>
        /// <param name="_providerUi">Instance of the provider user interface</param>
        /// <returns>Logical value indicating whether provider components are available</returns>
        private static bool GetProviderImplementation(Assembly providerAssembly, out ISsoProvider _provider, out ISsoProviderUi _providerUi)
        {
            // Both outputs start as null so that an assembly without the marker attribute gives
            // false.
            _provider = null;
            _providerUi = null;

            // check all attributes to see if one with our specific property exists
            foreach (Attribute attribute in providerAssembly.GetCustomAttributes(false))
            {
                // Matched by the attribute's ToString text, not by type identity, so an attribute
                // defined in any assembly with that type name is found.
                if (attribute.ToString() == SsoAttributeName)
                {
                    // The property getter may build the provider instance; a cast or invocation
                    // failure is reported as an outdated provider assembly.
                    PropertyInfo pi = attribute.GetType().GetProperty(SsoProviderPropertyName);
                    if (pi != null)
                    {
                        try
                        {
                            _provider = pi.GetValue(attribute, null) as ISsoProvider;
                        }
                        catch (InvalidCastException exc)
                        {
                            throw new DWCoreOutdatedSsoProviderException(exc, providerAssembly.GetName().Name);
                        }
                        catch (TargetInvocationException exc)
                        {
                            throw new DWCoreOutdatedSsoProviderException(exc, providerAssembly.GetName().Name);
                        }
                    }

                    pi = attribute.GetType().GetProperty(SsoProviderUiPropertyName);
                    if (pi != null)
                    {
                        try
                        {
                            // Only InvalidCastException is translated here; a
                            // TargetInvocationException from this getter propagates unchanged.
                            _providerUi = pi.GetValue(attribute, null) as ISsoProviderUi;
                        }
                        catch (InvalidCastException exc)
                        {
                            throw new DWCoreOutdatedSsoProviderException(exc, providerAssembly.GetName().Name);
                        }
                    }
                }
            }

            // Both components are required; an assembly that supplies only one of them counts as
            // invalid.
            return (_provider != null && _providerUi != null);
        }

        /// <summary>
        /// Close and release resources of the specified provider
        /// </summary>
        private void CloseProvider()
        {
            // close provider engine
            if (_provider != null)
                _provider.Close();
            // Cleared even without a close call, so the instance cannot be used again after
            // disposal.
            _provider = null;

            // close provider user interface
            if (_providerUi != null)
                _providerUi.Close();
            _providerUi = null;
        }

        #endregion

        #region Constants

        /// <summary>
        /// Attribute Name on Assembly of provider
        /// </summary>
        private const string SsoAttributeName = "SsoAttribute";

        /// <summary>
        /// Property Name for provider in Attribute of provider's assembly
        /// </summary>
        private const string SsoProviderPropertyName = "SsoProvider";

        /// <summary>
        /// Property Name for user interface of provider in Attribute of provider's assembly
        /// </summary>
        private const string SsoProviderUiPropertyName = "SsoProviderUi";

        #endregion
    }

    #endregion
}
