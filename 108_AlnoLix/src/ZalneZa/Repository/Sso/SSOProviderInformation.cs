/*
 * Represents one registered single sign-on provider record. The provider and UI implementations
 * are loaded from the record's assembly by reflecting over its attributes. Provider metadata is
 * exposed with fallbacks for when nothing is loaded. Authentication, membership and settings calls
 * are forwarded to those implementations, with their exceptions wrapped. The instance must be
 * constructed with its manager and record, then Configure must succeed before IsWorking is true
 * and calls reach the implementations. Dispose closes both implementations and drops the manager
 * and record.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Repository.SsoApi;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;
using System.Drawing;
using System.Security.Authentication;
using AlnoLix.ServerAPI.Database;
using System.Reflection;
using ZalneZa.Common.Application;
using AlnoLix.ServerLibrary.SSO;
using AlnoLix.ServerLibraryExt;
using System.Diagnostics;

namespace ZalneZa.Repository.Sso
{
    internal sealed class SsoProviderInformation : ISsoProviderInformation, IDisposable, ISsoProviderConfiguration
    {
        /// <summary>
        /// GetProviderImplementation matches attributes by comparing their ToString text with
        /// SsoAttributeName, then reads the two implementations through properties with the other
        /// two names.
        /// </summary>
        private const String SsoAttributeName = "SsoAttribute";
        private const String SsoProviderPropertyName = "SsoProvider";
        private const String SsoProviderUiPropertyName = "SsoProviderUi";

        /// <summary>
        /// _manager and _data are set once by the constructor and cleared by Dispose. _provider and
        /// _providerUi start null, and after Configure returns they are either both non-null or
        /// both null.
        /// </summary>
        private SsoProviderManager _manager;
        private SsoProvider _data;
        private ISsoProvider _provider;
        private ISsoProviderUi _providerUi;
        /// <summary>
        /// A single services object is handed to both implementations as cryptography, logger and
        /// control factory.
        /// </summary>
        private SsoProviderServices _services;

        /// <summary>
        /// Both arguments are required, and a null one throws ArgumentException. No implementation
        /// is loaded here, so IsWorking stays false until Configure succeeds.
        /// </summary>
        public SsoProviderInformation(SsoProviderManager ssoManager, SsoProvider providerData)
        {
            if (ssoManager == null)
            {
                throw new ArgumentException("_manager is null");
            }
            if (providerData == null)
            {
                throw new ArgumentException("Provider _data are null");
            }

            _manager = ssoManager;
            _data = providerData;
            _services = new SsoProviderServices();
        }

        public SsoDefinition.Provider Type { get { return SsoDefinition.GetProvider(ProviderType); } }
        public Guid ProviderType { get { return _data.ProviderType; } }
        /// <summary>
        /// Before Configure succeeds, the user and group types read as Guid.Empty.
        /// </summary>
        public Guid ProviderUserType { get { return _provider == null ? Guid.Empty : _provider.ProviderUserType; } }
        public Guid ProviderGroupType { get { return _provider == null ? Guid.Empty : _provider.ProviderGroupType; } }

        /// <summary>
        /// Without a loaded UI implementation, a user name and password are treated as needed and
        /// current-user sign-in as unsupported.
        /// </summary>
        public Boolean NeedsUserName { get { return _providerUi == null || _providerUi.NeedsUserName; } }
        public Boolean NeedsUserPassword { get { return _providerUi == null || _providerUi.NeedsPassword; } }
        public Boolean SupportsCurrentUser { get { return _providerUi != null && _providerUi.SupportsCurrentUser; } }

        /// <summary>
        /// Name and Version fall back to the assembly's name and version when no UI is loaded.
        /// Description, Company and ExtendedInformation fall back to an empty string.
        /// </summary>
        public String Name { get { return _providerUi != null ? _providerUi.ProviderName : _data.AssemblyFullName.Name; } }
        public String Description { get { return _providerUi == null ? String.Empty : _providerUi.ProviderDescription; } }
        public String Version { get { return _providerUi == null ? _data.AssemblyFullName.Version.ToString() : _providerUi.ProviderVersion; } }
        public String Company { get { return _providerUi == null ? String.Empty : _providerUi.ProviderCompany; } }
        public String ExtendedInformation { get { return _providerUi == null ? String.Empty : _providerUi.ProviderInformation; } }
        public String AssemblyName { get { return _data.AssemblyFullName.FullName; } }

        /// <summary>
        /// Every icon reads as null until a UI implementation is loaded.
        /// </summary>
        public Image ProviderIconLarge { get { return _providerUi == null ? null : _providerUi.ProviderIconLarge; } }
        public Image ProviderIconSmall { get { return _providerUi == null ? null : _providerUi.ProviderIconSmall; } }
        public Image UserIconLarge { get { return _providerUi == null ? null : _providerUi.UserIconLarge; } }
        public Image UserIconSmall { get { return _providerUi == null ? null : _providerUi.UserIconSmall; } }
        public Image GroupIconLarge { get { return _providerUi == null ? null : _providerUi.GroupIconLarge; } }
        public Image GroupIconSmall { get { return _providerUi == null ? null : _providerUi.GroupIconSmall; } }

        #region ISsoProviderInformation Members

        /// <summary>
        /// True only after Configure has loaded and configured both implementations, and until
        /// Dispose or CloseProvider clears them.
        /// </summary>
        public Boolean IsWorking { get { return _provider != null; } }

        public List<Tuple<String, Type>> GetConfigurationDefinition()
        {
            return _provider == null ? null : _provider.GetConfigurationDefinition();
        }

        /// <summary>
        /// The provider turns one name/value list into a configuration string for each database
        /// interface of the record's connection. The manager then stores the whole map in one call.
        /// Nothing happens when no provider is loaded. Any exception in these steps, including from
        /// the manager, is rethrown as DWCoreSsoProviderException.
        /// </summary>
        public void SaveConfiguration(List<Tuple<String, String>> values)
        {
            if (_provider != null)
            {
                try
                {
                    Dictionary<IDatabaseInterfaceInfo, String> databaseInterface = new Dictionary<IDatabaseInterfaceInfo, string>();
                    foreach (IDatabaseInterfaceInfo database in (_data.Manager.Connection as IGeneralAdministration).DatabaseInterfaces)
                    {
                        databaseInterface.Add(database, _provider.TransformConfiguration(database.Name, values));
                    }
                    _manager.UpdateSsoProviderConfiguration(this, databaseInterface);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
        }

        /// <summary>
        /// Succeeds only when both implementations are loaded and each accepts the credentials. The
        /// provider is asked first, and if it refuses, the UI is never asked.
        /// </summary>
        public bool SetUserContext(string userName, string password, string[] additionalParameters)
        {
            if (_provider == null || _providerUi == null)
            {
                return false;
            }
            if (_provider.InitializeContext(userName, password) == false)
            {
                return false;
            }
            if (_providerUi.InitializeContext(userName, password) == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The ticket's name, password and parameters are used only when it deserializes and its
        /// SsoProviderType equals this record's ProviderType. Otherwise null name and password go
        /// to the overload above.
        /// </summary>
        public Boolean SetUserContext(String ticket)
        {
            String name = null;
            String password = null;
            String[] additionalParameters = null;
            AuthenticationTicket data = TicketFormatter.Deserialize(ticket);
            if (data != null)
            {
                if (data.SsoProviderType == ProviderType)
                {
                    name = data.Name;
                    password = data.Password;
                    additionalParameters = data.AdditionParameters;
                }
            }
            return SetUserContext(name, password, additionalParameters);
        }

        /// <summary>
        /// IsValid, GetCurrentUser, GetUserGroups, GetGroupUsers and UpdateMember follow one
        /// pattern. With no provider loaded, they return false or null without throwing. Otherwise
        /// they forward the call and wrap any exception in DWCoreSsoProviderException.
        /// </summary>
        public Boolean IsValid(SsoMember member)
        {
            if (_provider != null)
            {
                try
                {
                    return _provider.IsValid(member);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            else
            {
                return false;
            }
        }

        public SsoUser GetCurrentUser(out String providerTicket)
        {
            // The ticket is cleared first, so it is null whenever no provider is loaded.
            providerTicket = null;
            if (_provider != null)
            {
                try
                {
                    return _provider.GetCurrentUser(out providerTicket); ;
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            else
            {
                return null;
            }
        }

        public IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups)
        {
            if (_provider != null)
            {
                try
                {
                    return _provider.GetUserGroups(user, registeredGroups);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            else
            {
                return null;
            }
        }

        public IEnumerable<SsoUser> GetGroupUsers(SsoGroup group)
        {
            if (_provider != null)
            {
                try
                {
                    return _provider.GetGroupUsers(group);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The AuthenticationException catch must stay before the general one, since
        /// AuthenticationException is also an Exception. That order is what maps credential
        /// failures to DWCoreSsoProviderNotValidAuthentication instead of the general wrapper.
        /// </summary>
        public SsoMember UpdateMember(SsoMember member)
        {
            if (_provider != null)
            {
                try
                {
                    return _provider.UpdateMember(member);
                }
                catch (AuthenticationException aex)
                {
                    throw new DWCoreSsoProviderNotValidAuthentication(aex);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true only when a UI is loaded and its dialog returns true. In that case the UI's
        /// configuration for every database interface is stored through the manager, the tenant
        /// step below runs, and the provider is reconfigured. Any exception becomes
        /// DWCoreSsoProviderException.
        /// </summary>
        public Boolean ShowSettingsDialog(IRepositoryRegistration repository)
        {
            if (_providerUi != null)
            {
                try
                {
                    if (_providerUi.ShowSettingsDialog())
                    {
                        Dictionary<IDatabaseInterfaceInfo, String> databaseInterface = new Dictionary<IDatabaseInterfaceInfo, string>();
                        foreach (IDatabaseInterfaceInfo database in (_data.Manager.Connection as IGeneralAdministration).DatabaseInterfaces)
                        {
                            databaseInterface.Add(database, _providerUi.GetConfiguration(database.Name));
                        }
                        _manager.UpdateSsoProviderConfiguration(this, databaseInterface);
                        // Only the DorverenFs provider type carries a tenant, and it is read from
                        // the current database interface's configuration alone, not from the
                        // others saved above.
                        if(Type == SsoDefinition.Provider.DorverenFs)
                        {
                            String value = _providerUi.GetConfiguration((_data.Manager.Connection as IGeneralAdministration).CurrentDatabaseInterface.Name);
                            Int32 begin = value.IndexOf("Tenant=");
                            // A "Tenant=" anywhere in the value, including at the very start,
                            // is read.
                            if(begin >= 0)
                            {
                                // The tenant runs from just past the seven-character "Tenant="
                                // marker up to the next newline, or to the end of the value when
                                // no newline follows, trimmed.
                                Int32 end = value.IndexOf("\n", begin);
                                // For example, with value "Server=x\nTenant= abc \nMode=y", begin
                                // is 9, end is 21, and the length is 21 - 9 - 7 = 5. That gives "
                                // abc ", which trims to "abc".
                                String tenant = value.Substring(begin + 7, (end < 0 ? value.Length : end) - begin - 7).Trim();
                                // The tenant is written and the parent saved only with
                                // administration access. Without it the tenant is dropped, while
                                // the configurations stored above remain stored.
                                if(repository.Parent.HasAdministrationAccess)
                                {
                                    repository.Tenant = tenant;
                                    repository.Parent.Save();
                                }
                            }
                        }
                        // Only the provider, not the UI, is reconfigured here, and true is
                        // returned whatever Configure reports.
                        _provider.Configure(_data.Configuration);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// The out value is whatever the register dialog produced, even when it returns false, and
        /// stays null when no UI is loaded. Exceptions are mapped the same way as in UpdateMember.
        /// </summary>
        public Boolean ShowAddDialog(out IEnumerable<SsoMember> members)
        {
            members = null;
            if (_providerUi != null)
            {
                try
                {
                    if (_providerUi.ShowRegisterDialog(out members))
                    {
                        return true;
                    }
                }
                catch (AuthenticationException aex)
                {
                    throw new DWCoreSsoProviderNotValidAuthentication(aex);
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// Only two exact types are answered: ISsoProviderConfiguration yields this instance, and
        /// SsoProvider yields the record, which is null after Dispose. Any other type, including a
        /// base or derived type of either, yields null.
        /// </summary>
        public T Service<T>() where T : class
        {
            if (typeof(T) == typeof(ISsoProviderConfiguration))
            {
                return this as T;
            }
            if (typeof(T) == typeof(SsoProvider))
            {
                return _data as T;
            }
            return default(T);
        }

        #endregion

        /// <summary>
        /// The manager and record are dropped before the implementations are closed. Afterwards
        /// IsWorking is false, and members that read _data, such as ProviderType or Name's
        /// fallback, throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            _manager = null;
            _data = null;
            CloseProvider();
        }

        /// <summary>
        /// Does nothing when both implementations are already loaded, so repeated calls are cheap.
        /// Each failing step below sets both fields to null, so a failed Configure leaves the
        /// instance not working, and a later call retries from the assembly.
        /// </summary>
        public void Configure()
        {
            if ((null != _provider) && (null != _providerUi))
            {
                return;
            }

            if (!GetProviderImplementation(_data.Assembly, out _provider, out _providerUi))
            {
                _provider = null;
                _providerUi = null;
                return;
            }

            Debug.Assert(null != _provider);
            Debug.Assert(null != _providerUi);
            Debug.Assert(null != _services);

            // _provider passing service for entry
            _provider.Cryptography = _services;
            _provider.Logger = _services;

            // _providerUi passing service for configuration
            _providerUi.Cryptography = _services;
            _providerUi.Logger = _services;
            // Messages and Help come from an application-wide factory and are set only when one is
            // registered.
            ISsoProviderUiFactory uiFactory = ApplicationContext.Service<ISsoProviderUiFactory>();
            if (uiFactory != null)
            {
                _providerUi.Messages = uiFactory.CreateSsoProviderMessage();
                _providerUi.Help = uiFactory.CreateSsoProviderHelp();
            }

            // The provider is configured before the UI, and both must accept the record's
            // configuration. A refusal by either clears both fields.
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

            // The control factory is handed over only after both configurations have succeeded.
            _providerUi.ControlFactory = _services;
        }

        /// <summary>
        /// Reports whether an assembly carries both implementations and, if so, its provider type,
        /// without creating a record instance. The implementations obtained are not kept or closed.
        /// An outdated assembly throws DWCoreOutdatedSsoProviderException rather than returning
        /// false.
        /// </summary>
        public static Boolean CheckAssembly(Assembly providerAssembly, out Guid type)
        {
            type = Guid.Empty;
            ISsoProvider provider;
            ISsoProviderUi providerUi;
            if (!GetProviderImplementation(providerAssembly, out provider, out providerUi))
            {
                return false;
            }
            type = provider.ProviderType;
            return true;
        }

        /// <summary>
        /// Only the assembly's own attributes are scanned, not inherited ones. A later matching
        /// attribute that has one of the properties overwrites the value an earlier attribute set
        /// for it. The method succeeds only when both values end up non-null.
        /// </summary>
        private static Boolean GetProviderImplementation(Assembly providerAssembly, out ISsoProvider _provider, out ISsoProviderUi _providerUi)
        {
            _provider = null;
            _providerUi = null;

            Object[] attributes = providerAssembly.GetCustomAttributes(false);
            foreach (Attribute attribute in attributes)
            {
                if (attribute.ToString() == SsoAttributeName)
                {
                    PropertyInfo pi = attribute.GetType().GetProperty(SsoProviderPropertyName);
                    if (pi != null)
                    {
                        try
                        {
                            // A throwing property getter surfaces as TargetInvocationException,
                            // and both exception kinds are reported as an outdated provider naming
                            // the assembly. A value of another type becomes null through the as
                            // cast, which makes the method return false.
                            _provider = pi.GetValue(attribute, null) as ISsoProvider;
                        }
                        catch (InvalidCastException icex)
                        {
                            throw new DWCoreOutdatedSsoProviderException(icex, providerAssembly.GetName().Name);
                        }
                        catch (TargetInvocationException tiex)
                        {
                            throw new DWCoreOutdatedSsoProviderException(tiex, providerAssembly.GetName().Name);
                        }
                    }
                    pi = attribute.GetType().GetProperty(SsoProviderUiPropertyName);
                    if (pi != null)
                    {
                        try
                        {
                            // Only InvalidCastException is translated for the UI property, so a
                            // TargetInvocationException from its getter propagates unchanged.
                            _providerUi = pi.GetValue(attribute, null) as ISsoProviderUi;
                        }
                        catch (InvalidCastException icex)
                        {
                            throw new DWCoreOutdatedSsoProviderException(icex, providerAssembly.GetName().Name);
                        }
                    }
                }
            }
            return _provider != null && _providerUi != null;
        }

        // private helper method
        private void CloseProvider()
        {
            // Each implementation is closed only if loaded, and both fields end up null. A second
            // call therefore does nothing.
            if (_provider != null)
            {
                _provider.Close();
            }
            _provider = null;
            if (_providerUi != null)
            {
                _providerUi.Close();
            }
            _providerUi = null;
        }
    }
}
