/*
 * Wraps one single sign-on provider assembly, described by a database record, behind the
 * repository's provider-information interface. The core provider, its UI part and optional log
 * sources are found in the assembly by reflection. They come either from properties on matching
 * custom attributes or from exported classes that implement the provider interfaces.
 * SetUserContext, called directly or through Configure, must load them before member lookups,
 * dialogs and most descriptive properties return provider data; until then these fall back to
 * database data, defaults or null. Members are converted both ways between repository and provider
 * types, provider exceptions are wrapped, and provider log events are forwarded to the application
 * log.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ServiceModel;

using ZalneZa.Repository.SsoApi;

using AlnoLix.Tools;

using AlnoLix.ServerLibrary.SSO;

using AlnoLix.SsoProvider;
using AlnoLix.Tools.SSO;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Configuration;

using SsoMember = ZalneZa.Repository.SsoApi.SsoMember;
using SsoGroup = ZalneZa.Repository.SsoApi.SsoGroup;
using SsoUser = ZalneZa.Repository.SsoApi.SsoUser;
using SsoMemberType = ZalneZa.Repository.SsoApi.SsoMemberType;
using ISsoProviderHelp = ZalneZa.Repository.SsoApi.ISsoProviderHelp;
using ISsoProviderMessage = ZalneZa.Repository.SsoApi.ISsoProviderMessage;
using ApplicationContext = ZalneZa.Common.Application.ApplicationContext;

namespace ZalneZa.Repository.Sso
{
    /// <summary>
    /// Sso Provider Informationen.
    /// </summary>
    internal sealed class SsoProviderInformationOld : ISsoProviderInformation
    {
        #region AssemblyCheck Definitions

        /// <summary>
        /// Matched against attribute.ToString(), not against the type name. The default ToString
        /// gives the namespace-qualified type name, so an attribute matches only if its ToString
        /// returns exactly this text.
        /// </summary>
        private const string SsoAttributeName = "SsoAttribute";
        private const string SsoAttributeUiName = "SsoAttributeUI";
        /// <summary>
        /// Property names read by reflection from a matching attribute. The log property is tried
        /// first, because the object it returns may also implement the provider or UI interface and
        /// is then reused.
        /// </summary>
        private const string SsoProviderPropertyName = "ISsoProvider";
        private const string SsoProviderUiPropertyName = "ISsoProviderUI";
        private const string SsoProviderLogPropertyName = "ISsoProviderLog";

        #endregion

        #region Private Member

        /// <summary>
        /// SSO Provider Verwaltung
        /// </summary>
        private SsoProviderManager _manager;
        /// <summary>
        /// Informationen zum Provider (Datenbank Daten).
        /// </summary>
        private SsoProvider _data;
        /// <summary>
        /// SSO Provider.
        /// </summary>
        private ISsoProvider _provider;
        /// <summary>
        /// SSO Provider Log.
        /// </summary>
        private ISsoProviderLog _providerLog;
        /// <summary>
        /// SSO Provider Ui Implementation.
        /// </summary>
        private ISsoProviderUI _providerUi;
        /// <summary>
        /// SSO Provider Ui Log Implementation.
        /// </summary>
        private ISsoProviderLog _providerUiLog;
        /// <summary>
        /// Angegebener Benutzername.
        /// </summary>
        private string _userName;
        /// <summary>
        /// Angegebenes Passwort.
        /// </summary>
        private string _password;
        /// <summary>
        /// Weitere Anmeldeparameter.
        /// </summary>
        private string[] _additionalParameters;

        /// <summary>
        /// Set in Configure from the UI factory service and left null when no factory is
        /// registered. The help object is wrapped in ProviderHelp before it is handed to provider
        /// dialogs.
        /// </summary>
        private ISsoProviderMessage _messages;
        private ISsoProviderHelp _providerHelp;

        #endregion

        #region Ctor.

        /// <summary>
        /// Only stores the manager and the database record and loads no assembly. IsWorking
        /// therefore stays false until SetUserContext or Configure succeeds. A null argument is
        /// rejected with ArgumentException.
        /// </summary>
        public SsoProviderInformationOld(SsoProviderManager ssoManager, SsoProvider providerData)
        {
            if (ssoManager == null)
            {
                throw new ArgumentException("Manager is null");
            }
            if (providerData == null)
            {
                throw new ArgumentException("Provider _data are null");
            }
            _manager = ssoManager;
            _data = providerData;
        }

        #endregion

        #region ISsoProviderConfiguration Member

        /// <summary>
        /// Type des Providers.
        /// </summary>
        public SsoDefinition.Provider Type
        {
            get
            {
                // Maps the GUID from the database record to the provider enumeration, so it works
                // even when the assembly was never loaded.
                return SsoDefinition.GetProvider(ProviderType);
            }
        }
        /// <summary>
        /// Eindeutige ID des Providers.
        /// </summary>
        public Guid ProviderType
        {
            get 
            {
                return _data.ProviderType;
            }
        }
        /// <summary>
        /// Eindeutige ID des Benutzer des Providers.
        /// </summary>
        public Guid ProviderUserType
        {
            get 
            {
                // Guid.Empty until SetUserContext has loaded a provider; the same holds for
                // ProviderGroupType.
                if (_provider == null)
                {
                    return Guid.Empty;
                }
                return _provider.ProviderUserType;
            }
        }
        /// <summary>
        /// Eindeutige ID der Gruppe des Providers.
        /// </summary>
        public Guid ProviderGroupType
        {
            get 
            {
                if (_provider == null)
                {
                    return Guid.Empty;
                }
                return _provider.ProviderGroupType;
            }
        }
        /// <summary>
        /// Steht für das der Benutzername benötigt wird.
        /// </summary>
        public bool NeedsUserName 
        { 
            get
            {
                // Without a loaded UI part the defaults are the most demanding ones: user name and
                // password are both required, and current-user support is reported as off.
                if (_providerUi == null)
                {
                    return true;
                }
                return _providerUi.NeedUserName;
            }
        }
        /// <summary>
        /// Steht fuer das der Passwort benötigt wird.
        /// </summary>
        public bool NeedsUserPassword 
        { 
            get
            {
                if (_providerUi == null)
                {
                    return true;
                }
                return _providerUi.NeedPassword;
            }
        }
        /// <summary>
        /// Steht für das der Provider der aktuelle Benutzer (Windows , NT) unterstützt.
        /// </summary>
        public bool SupportsCurrentUser 
        { 
            get
            {
                if (_providerUi == null)
                {
                    return false;
                }
                return _providerUi.SupportCurrentUser;
            }
        }
        /// <summary>
        /// Anzeigename des Providers.
        /// </summary>
        public string Name
        {
            get 
            {
                // The UI part localizes by the current thread's UI culture name, for example
                // "de-DE". Without it, the short assembly name from the database record is shown.
                if (_providerUi != null)
                {
                    return _providerUi.GetProviderName(Thread.CurrentThread.CurrentUICulture.Name);
                }
                return _data.AssemblyFullName.Name;
            }
        }
        /// <summary>
        /// Beschreibung des Providers.
        /// </summary>
        public string Description
        {
            get 
            {
                if (_providerUi == null)
                {
                    return null;
                }
                return _providerUi.GetProviderDescription(Thread.CurrentThread.CurrentUICulture.Name);
            }
        }
        /// <summary>
        /// Fasst Versionsinformationen zusammen.
        /// </summary>
        public string Version
        {
            get 
            {
                // Falls back to the assembly version stored in the database record, so a version
                // string exists even when loading failed.
                if (_providerUi == null)
                {
                    return _data.AssemblyFullName.Version.ToString();
                }
                return _providerUi.GetProviderVersion();
            }
        }
        /// <summary>
        /// Firma.
        /// </summary>
        public string Company
        {
            get 
            {
                if (_providerUi == null)
                {
                    return null;
                }
                return _providerUi.GetProviderCompany();
            }
        }
        /// <summary>
        /// Erweiterte  Informationen.
        /// </summary>
        public string ExtendedInformation
        {
            get 
            {
                if (_providerUi == null)
                {
                    return null;
                }
                return _providerUi.GetProviderInformation();
            }
        }
        /// <summary>
        /// Provider Assembly.
        ///  Vollständige Identifizierung der Provider Assembly.
        /// </summary>
        public string AssemblyName
        {
            get
            {
                return _data.AssemblyFullName.FullName;
            }
        }
        /// <summary>
        /// Grosses Icon des Providers.
        /// </summary>
        public Image ProviderIconLarge
        {
            get 
            {
                if  (_providerUi == null)
                {
                    return null;
                }
                // Every icon getter converts on each access through IconToImage, so each read
                // creates a new Image that the caller owns.
                return IconToImage(_providerUi.ProviderIconLarge);
            }
        }
        /// <summary>
        /// Kleines Icon des Providers.
        /// <remarks>
        /// Image wird auf beliebige Grösse skaliert...:(
        /// </remarks>
        /// </summary>
        public Image ProviderIconSmall
        {
            get 
            {
                if  (_providerUi == null)
                {
                    return null;
                }
                return IconToImage(_providerUi.ProviderIconSmall);
            }
        }
        /// <summary>
        /// Grosses Icon für den Benutzertyp des Providers.
        /// </summary>
        public Image UserIconLarge
        {
            get 
            {
                if  (_providerUi == null)
                {
                    return null;
                }
                return IconToImage(_providerUi.UserIconLarge);
            }
        }
        /// <summary>
        /// Kleines Icon für den Benutzertyp des Providers.
        /// <remarks>
        /// Image wird auf beliebige Grösse skaliert...:(
        /// </remarks>
        /// </summary>
        public Image UserIconSmall
        {
            get 
            {
                if  (_providerUi == null)
                {
                    return null;
                }
                return IconToImage(_providerUi.UserIconSmall);
            }
        }
        /// <summary>
        /// Grosses Icon für den Benutzertyp des Providers.
        /// </summary>
        public Image GroupIconLarge
        {
            get 
            {
                if  (_providerUi == null)
                {
                    return null;
                }
                return IconToImage(_providerUi.GroupIconLarge);
            }
        }
        /// <summary>
        /// Kleines Icon für den Benutzertyp des Providers.
        /// <remarks>
        /// Image wird auf beliebige Grösse skaliert...:(
        /// </remarks>
        /// </summary>
        public Image GroupIconSmall
        {
            get 
            {
                if  (_providerUi == null)
                {
                    return null;
                }
                return IconToImage(_providerUi.GroupIconSmall);
            }
        }

        /// <summary>
        /// Steht für das der Provider geladen werden konnte.
        /// </summary>
        public bool IsWorking
        {
            get
            {
                // True as soon as a provider object is held; the UI part is not checked here.
                return (_provider != null);
            }
        }

        #region Not Supported -- Sso provider configuration has to be done in .dll

        /// <summary>
        /// This provider generation keeps its configuration inside the provider assembly and edits
        /// it through ShowSettingsDialog, so both configuration-definition members throw
        /// InvalidOperationException.
        /// </summary>
        public List<Tuple<string, Type>> GetConfigurationDefinition()
        {
            throw new InvalidOperationException("This provider version does not support external configuration.");
        }

        public void SaveConfiguration(List<Tuple<string, string>> values)
        {
            throw new InvalidOperationException("This provider version does not support external configuration.");
        }

        #endregion

        /// <summary>
        /// Benutzer für den der Provider ausgelegt ist.
        /// </summary>
        /// <param name="ssoUserName">SSO Benutzer.</param>
        /// <param name="ssoPassword">SSO Kennwort.</param>
        /// <param name="ssoAdditionalParameters">Weitere Anmeldeparameter</param>
        /// <returns>True, falls der Benutzer vom Provider verwendet werden kann, ansonsten False.</returns>
        public bool SetUserContext(string ssoUserName, string ssoPassword, string[] ssoAdditionalParameters)
        {
            // A reload is needed when any credential differs from the last stored one. Strings are
            // compared by value, and arrays are compared element by element in
            // AdditionalParamsChanged. Example: a fresh instance called with ("a", "p", null) gets
            // true, because "a" differs from the stored null.
            bool openProvider = ((ssoUserName != _userName) || (ssoPassword != _password) || AdditionalParamsChanged(ssoAdditionalParameters));
            // Also loads when nothing is loaded yet. This covers a first call with all-null
            // credentials, where openProvider is false; Configure on a fresh instance passes
            // exactly null, null, null.
            if (((_provider == null) && (_providerUi == null)) || (openProvider))
            {
                // Previous instances are closed and their log handlers removed before the out
                // arguments overwrite the fields, so no old provider keeps a handler attached.
                CloseProvider();
                // The out arguments write straight into the fields. False means the assembly
                // yielded no provider/UI pair, and in that case the new credentials are not
                // stored.
                if (!GetProviderImplementation(_data.Assembly, out _provider, out _providerUi, out _providerLog, out _providerUiLog))
                {
                    return false;
                }
                // Both log sources feed the same handler. They may be the same objects as the
                // provider and UI part (see GetProviderImplementation).
                if (_providerLog != null)
                {
                    _providerLog.WriteLog += OnProviderLog;
                }
                if (_providerUiLog != null)
                {
                    _providerUiLog.WriteLog += OnProviderLog;
                }
                // Credentials are stored before Init so later calls can compare against them. The
                // parameter array is kept by reference.
                _userName = ssoUserName;
                _password = ssoPassword;
                _additionalParameters = ssoAdditionalParameters;
                // Both parts receive the same configuration string and credentials. Exceptions
                // thrown by Init are not wrapped here and reach the caller.
                _provider.Init(_data.Configuration, _userName, _password, _additionalParameters);
                _providerUi.Init(_data.Configuration, _userName, _password, _additionalParameters);
            }
            return true;
        }

        /// <summary>
        /// The ticket is used only if it deserializes to a non-null ticket issued for this
        /// provider's GUID. Otherwise all credentials stay null and the call acts like
        /// SetUserContext(null, null, null). For example, a ticket for another provider on a fresh
        /// instance still loads the provider with empty credentials.
        /// </summary>
        public bool SetUserContext(string ticket)
        {
            string userName = null;
            string password = null;
            string[] additonalParameters = null;

            AlnoLix.Tools.SSO.AuthenticationTicket authenticationTicket = AlnoLix.Tools.SSO.TicketFormatter.Deserialize(ticket);
            if ((authenticationTicket != null) && (authenticationTicket.SsoProviderType == this.ProviderType))
            {
                userName = authenticationTicket.Name;
                password = authenticationTicket.Password;
                additonalParameters = authenticationTicket.AdditionParameters;
            }
            return SetUserContext(userName, password, additonalParameters);
        }
        /// <summary>
        /// Prüft ob Gruppe/Benutzer vorhanden ist.
        /// </summary>
        /// <param name="member"><see cref="SsoMember"/>.</param>
        /// <returns>True, falls Gruppe/Benutzer vorhanden ist, ansonsten False.</returns>
        public bool IsValid(SsoMember member)
        {
            // The member is converted to the provider type inside the try block, so conversion
            // errors are wrapped in DWCoreSsoProviderException as well. Without a loaded provider
            // the result is false and nothing throws.
            if (_provider != null)
            {
                try
                {
                    return _provider.IsValid(Convert(member));
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            return false;
        }
        /// <summary>
        /// Liefert den vom Provider extern ermittelten Benutzernamen bzw.
        /// den aktuellen Benutzernamen aus dem Sso File.
        /// </summary>
        /// <param name="providerTicket">
        /// Provider Artefakt zur Identifizierung des Benutzers.
        /// </param>
        public SsoUser GetCurrentUser(out string providerTicket)
        {
            // Cleared first so the out parameter is defined even when no provider is loaded.
            providerTicket = null;
            if (_provider != null)
            {
                try
                {
                    // The provider fills providerTicket and returns its user, which is converted
                    // to the repository type.
                    return Convert(_provider.GetCurrentUser(out providerTicket));
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            return null;
        }
        /// <summary>
        /// Liefert alle Gruppen zum angegebenen Benutzer und den übergebenen Gruppen.
        /// </summary>
        /// <param name="user">Benutzer der Gruppen ermittelt werden sollen.</param>
        /// <param name="registeredGroups">
        /// Sollten Gruppen in der Sso-Hive registriert sein, so werden diese an den 
        /// Provider übergeben. Hier könnte der Provider dann lediglich bestimmte
        /// Rechte zuweisen.
        /// </param>
        /// <returns>
        /// Gruppen.
        /// </returns>
        public IEnumerable<SsoGroup> GetUserGroups(SsoUser user, IEnumerable<SsoGroup> registeredGroups)
        {
            if (_provider != null)
            {
                try
                {
                    // Registered groups are converted and passed as an array. A null sequence is
                    // passed as null, not as an empty array.
                    AlnoLix.SsoProvider.SsoGroup[] groups  = _provider.GetUserGroups(Convert(user), 
                        (registeredGroups != null ? registeredGroups.Select<SsoGroup,AlnoLix.SsoProvider.SsoGroup>(Convert).ToArray() : null));
                    if (groups != null)
                    {
                        // Select is lazy: each group is converted only when the caller enumerates,
                        // outside this try block, so errors at that point are not wrapped.
                        return groups.Select<AlnoLix.SsoProvider.SsoGroup, SsoGroup>(Convert);
                    }
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            // Null rather than an empty sequence when no provider is loaded or the provider
            // returns null.
            return null;
        }
        /// <summary>
        /// Liefert alle Benutzer zur angegebenen Gruppe.
        /// </summary>
        /// <param name="group">Gruppe der Benutzer ermittelt werden sollen.</param>
        /// <returns>Benutzer.</returns>
        public IEnumerable<SsoUser> GetGroupUsers(SsoGroup group)
        {
            if (_provider != null)
            {
                try
                {
                    // An empty user array is always passed as the second argument. As in
                    // GetUserGroups, conversion happens later, during enumeration.
                    AlnoLix.SsoProvider.SsoUser[] users = _provider.GetGroupUsers(Convert(group), new AlnoLix.SsoProvider.SsoUser[] { });
                    if (users != null)
                    {
                        return users.Select<AlnoLix.SsoProvider.SsoUser, SsoUser>(Convert);
                    }
                }
                catch (Exception ex)
                {
                    throw new DWCoreSsoProviderException(ex);
                }
            }
            return null;
        }
        /// <summary>
        /// Aktualisiert die Benutzerdaten.
        /// </summary>
        /// <param name="member">Benutzerdaten der Aktualisiert werden sollen.</param>
        public SsoMember UpdateMember(SsoMember member)
        {
            return member;
        }

        /// <summary>
        /// Oeffnet den Einstellungsdialog des Providers.
        /// </summary>
        /// <returns>True, bei Erfolg, ansonsten False</returns>
        public bool ShowSettingsDialog(IRepositoryRegistration repository)
        {
            if (_providerUi != null)
            {
                string configuration;
                try
                {
                    // The UI part shows its own dialog localized to the current UI culture and
                    // returns the edited configuration as one string. Only DialogResult.OK leads
                    // to saving.
                    if (_providerUi.ShowSettingsDialog(Thread.CurrentThread.CurrentUICulture.Name, new ProviderHelp(_providerHelp), out configuration) == DialogResult.OK)
                    {
                        Dictionary<IDatabaseInterfaceInfo, string> dbConfig = new Dictionary<IDatabaseInterfaceInfo, string>();

                        // The connection is cast to IGeneralAdministration with as. The same
                        // configuration string is recorded for each of its database interfaces.
                        foreach (IDatabaseInterfaceInfo info in (_data.Manager.Connection as IGeneralAdministration).DatabaseInterfaces)
                        {
                            dbConfig.Add(info, configuration);
                        }

                        // Saving goes through the manager, which receives this instance together
                        // with the per-interface values.
                        _manager.UpdateSsoProviderConfiguration(this, dbConfig );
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
        /// Oeffnet den Hinzufuegen Dialog des Providers.
        /// </summary>
        /// <param name="members">Benutzerinformationen der Hinzugefügt werden sollen.</param>
        /// <returns>True, falls der Benutzer hinzugefügt werden sollte, ansonsten False</returns>
        public bool ShowAddDialog(out IEnumerable<SsoMember> members)
        {
            // Stays null unless the dialog ends with OK.
            members = null;
            if (_providerUi != null)
            {
                try
                {
                    AlnoLix.SsoProvider.SsoMember[] ssoMembers;
                    string configuration;
                    // An empty array is passed as the preselected members. The dialog returns the
                    // chosen members and a possibly changed configuration.
                    if (_providerUi.ShowAddDialog(new AlnoLix.SsoProvider.SsoMember[] { }, Thread.CurrentThread.CurrentUICulture.Name, new ProviderHelp(_providerHelp), out ssoMembers, out configuration) == DialogResult.OK)
                    {
                        // Saved only when the returned string differs from the one in the database
                        // record. For example, a dialog that only picks users writes nothing.
                        if (_data.Configuration != configuration)
                        {
                            Dictionary<IDatabaseInterfaceInfo, string> dbConfig = new Dictionary<IDatabaseInterfaceInfo, string>();

                            foreach (IDatabaseInterfaceInfo info in (_data.Manager.Connection as IGeneralAdministration).DatabaseInterfaces)
                            {
                                dbConfig.Add(info, configuration);
                            }

                            _manager.UpdateSsoProviderConfiguration(this, dbConfig); 
                        }

                        // Lazy conversion of the selected members; each is mapped to a group or a
                        // user by its MemberType when enumerated.
                        members = ssoMembers.Select<AlnoLix.SsoProvider.SsoMember, SsoMember>(Convert);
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
        /// Lookup by exact type equality. ISsoProviderConfiguration yields this instance and
        /// SsoProvider yields the database record (null after Dispose). Any other type, including
        /// other interfaces this class implements, yields null.
        /// </summary>
        public T Service<T>() where T : class
        {
            if (typeof(T) == typeof(ISsoProviderConfiguration))
            {
                return this as T;
            }
            else if (typeof(T) == typeof(SsoProvider))
            {
                return _data as T;
            }
            return null;
        }
        #endregion

        #region IDisposable Member

        public void Dispose()
        {
            // References are dropped before the parts are closed. CloseProvider checks every field
            // for null, so Dispose can run more than once.
            _manager = null;
            _data  = null;
            CloseProvider();
        }

        #endregion  

        #region Implementation

        public void Configure()
        {   
            // Already fully loaded: repeated calls keep the current provider and credentials.
            if ((_provider != null) && (_providerUi != null))
            {
                return;
            }

            // The UI factory is an optional application service; without it _messages and
            // _providerHelp stay null.
            ISsoProviderUiFactory uiFactory = ApplicationContext.Service<ISsoProviderUiFactory>();

            if (uiFactory != null)
            {
                _messages = uiFactory.CreateSsoProviderMessage();
                _providerHelp = uiFactory.CreateSsoProviderHelp();
            }

            // Reuses the stored credentials, which are null on a fresh instance. The result is
            // ignored, so IsWorking shows whether loading succeeded.
            SetUserContext(_userName,_password,_additionalParameters);
        }

        #endregion

        #region AssemblyCheck

        /// <summary>
        /// Static check of an assembly: the provider parts are created only to read the provider
        /// GUID, and they are neither initialized nor closed here.
        /// </summary>
        public static bool CheckAssembly(Assembly providerAssembly, out Guid type)
        {
            type = Guid.Empty;

            ISsoProvider provider;
            ISsoProviderUI providerUi;
            ISsoProviderLog log;
            ISsoProviderLog logUi;
            if (!GetProviderImplementation(providerAssembly, out provider, out providerUi, out log, out logUi))
            {
                return false;
            }
            // Reached only on success, where provider is non-null because both parts were found.
            type = provider.ProviderType;
            return true;
        }

        /// <summary>
        /// Attributes are searched first and exported classes second. For each matching attribute
        /// the log property is read first; if that object also implements the provider or UI
        /// interface it is used as that part, otherwise the dedicated property is read. Later
        /// matching attributes can overwrite the log results of earlier ones.
        /// </summary>
        private static bool GetProviderImplementation(Assembly providerAssembly, out ISsoProvider provider, out ISsoProviderUI providerUi, out ISsoProviderLog log, out ISsoProviderLog logUi)
        {
            provider = null;
            providerUi = null;
            log = null;
            logUi = null;
            // GetCustomAttributes creates the attribute instances, so attribute constructors run
            // during this loop.
            foreach ( Attribute attribute in providerAssembly.GetCustomAttributes(false) )
            {
                if ( attribute.ToString() == SsoAttributeName )
                {
                    PropertyInfo logProperty = attribute.GetType().GetProperty(SsoProviderLogPropertyName);
                    if (logProperty != null)
                    {
                        try
                        {
                            // Reading the property can load types from other assemblies.
                            // InvalidCastException and FileLoadException are rethrown as
                            // DWCoreOutdatedSsoProviderException carrying the assembly's short
                            // name.
                            log = logProperty.GetValue(attribute, null) as ISsoProviderLog;
                            if (log is ISsoProvider)
                            {
                                provider = log as ISsoProvider;
                            }
                        }
                        catch (InvalidCastException ex)
                        {
                            throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
                        }
                        catch (FileLoadException ex)
                        {
                            throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
                        }
                    }
                    if (provider == null)
                    {
                        PropertyInfo providerProperty = attribute.GetType().GetProperty(SsoProviderPropertyName);
                        if (providerProperty != null)
                        {
                            try
                            {
                                provider = providerProperty.GetValue(attribute, null) as ISsoProvider;
                            }
                            catch (InvalidCastException ex)
                            {
                                throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
                            }
                            catch
                            {
                                // Any other failure while reading the provider property falls back
                                // to AssemblySsoProviderWrapper built around the attribute itself.
                                provider = new AssemblySsoProviderWrapper(attribute);
                            }                            
                        }
                    }
                }
                // The UI attribute is handled the same way, with two differences. Only
                // InvalidCastException is mapped while reading its log property, and the fallback
                // wrapper comes from the UI factory service.
                if ( attribute.ToString() == SsoAttributeUiName )
                {
                    PropertyInfo logProperty = attribute.GetType().GetProperty(SsoProviderLogPropertyName);
                    if (logProperty != null)
                    {
                        try
                        {
                            logUi = logProperty.GetValue(attribute, null) as ISsoProviderLog;
                            if (logUi is ISsoProviderUI)
                            {
                                providerUi = logUi as ISsoProviderUI;
                            }
                        }
                        catch (InvalidCastException ex)
                        {
                            throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
                        }
                    }
                    if (providerUi == null)
                    {
                        PropertyInfo providerProperty = attribute.GetType().GetProperty(SsoProviderUiPropertyName);
                        if (providerProperty != null)
                        {
                            try
                            {
                                providerUi = providerProperty.GetValue(attribute, null) as ISsoProviderUI;
                            }
                            catch (InvalidCastException ex)
                            {
                                throw new DWCoreOutdatedSsoProviderException(ex, providerAssembly.GetName().Name);
                            }
                            catch
                            {
                                providerUi = ApplicationContext.Service<ISsoProviderUiFactory>().CreateAssemblySsoProviderUiWrapper(attribute);
                            }
                        }
                    }
                }
            }
            // The class scan runs only when no provider came from attributes, so a UI part found
            // there is kept unless an exported ISsoProviderUI class replaces it. Every matching
            // public class is instantiated through Activator, and the last one found wins.
            if (provider == null)
            {
                foreach (Type type in providerAssembly.GetExportedTypes())
                {
                    if (type.IsClass)
                    {
                        foreach (Type interfaceType in type.GetInterfaces())
                        {
                            if (interfaceType == typeof(ISsoProvider))
                            {
                                provider = Activator.CreateInstance(type) as ISsoProvider;
                            }
                            else if (interfaceType == typeof(ISsoProviderUI))
                            {
                                providerUi = Activator.CreateInstance(type) as ISsoProviderUI;
                            }
                        }
                    }
                }
            }
            // Success needs both parts. The out values are still assigned on failure, for example
            // a provider without a UI part.
            return ((provider != null) && (providerUi != null));
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Prüft ob die eine der Parameter geändert wurde.
        /// </summary>
        /// <param name="ssoAdditionalParameter">Neuer String.</param>
        /// <returns>True, falls die Parameter sich geändert haben, ansonsten False.</returns>
        private bool AdditionalParamsChanged(IEnumerable<string> ssoAdditionalParameter)
        {
            // Null on exactly one side counts as a change, and two nulls count as equal. Example:
            // stored null and new empty array means changed. Stored {"a"} and new {"a"} means
            // unchanged, because SequenceEqual compares the elements in order.
            if (((ssoAdditionalParameter != null) && (_additionalParameters == null)) || 
                ((ssoAdditionalParameter == null) && (_additionalParameters != null)))
            {
                return true;
            }
            if (((ssoAdditionalParameter != null) && (_additionalParameters != null)) && 
                (!_additionalParameters.SequenceEqual(ssoAdditionalParameter)))
            {
                return true;
            }            
            return false;
        }
        /// <summary>
        /// Kapselt alle Objekte fuer den Providezugriff und setzt dieses zurück.
        /// </summary>
        private void CloseProvider()
        {
            // Each part is closed and its log handler removed before the reference is cleared.
            // When the log object is the provider itself, Close and the unsubscribe act on the
            // same object.
            if (_provider != null)
            {
                _provider.Close();
            }
            _provider = null;
            if (_providerLog != null)
            {
                _providerLog.WriteLog -= OnProviderLog;
            }
            _providerLog = null;
            if (_providerUi != null)
            {
                _providerUi.Close();
            }
            _providerUi = null;
            if (_providerUiLog != null)
            {
                _providerUiLog.WriteLog -= OnProviderLog;
            }
            _providerUiLog = null;
        }


        /// <summary>
        /// Konvertiert ein <see cref="Icon"/> in ein <see cref="Image"/>.
        /// </summary>
        /// <param name="icon"><see cref="Icon"/></param>
        /// <returns><see cref="Image"/></returns>
        private Image IconToImage(Icon icon)
        {
            // Converts through a GDI handle: Icon to Bitmap, Bitmap to HBITMAP, then FromHbitmap
            // creates a separate Image. The temporary Bitmap can therefore be disposed and the
            // handle released afterwards.
            if (icon == null)
            {
                return null;
            }
            using (Bitmap bitmap = icon.ToBitmap())
            {
                // The finally block releases the handle after the copy is made, even if
                // FromHbitmap throws.
                IntPtr hBitmap = bitmap.GetHbitmap();
                try
                {
                    return Image.FromHbitmap(hBitmap);
                }
                finally
                {
                    // The handle is a native HBITMAP only on Windows.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        DeleteObject(hBitmap);
                }
            }
        }

        /// <summary>
        /// GDI function that releases the HBITMAP created by GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        #endregion

        #region SsoMember Convert

        /// <summary>
        /// Dispatches by MemberType, not by runtime type. The object is cast with as, so one whose
        /// type does not match its MemberType reaches the overload as null.
        /// </summary>
        private SsoMember Convert(AlnoLix.SsoProvider.SsoMember member)
        {
            if (member.MemberType == AlnoLix.SsoProvider.SsoMemberType.Group)
            {
                return Convert(member as AlnoLix.SsoProvider.SsoGroup);
            }
            return Convert(member as AlnoLix.SsoProvider.SsoUser);
        }

        /// <summary>
        /// The four values ProviderType, Name, Description and Identifier are copied one to one, in
        /// both directions.
        /// </summary>
        private SsoGroup Convert(AlnoLix.SsoProvider.SsoGroup group)
        {
            return new SsoGroup(group.ProviderType, group.Name, group.Description, group.Identifier);
        }

        private SsoUser Convert(AlnoLix.SsoProvider.SsoUser user)
        {
            return new SsoUser(user.ProviderType, user.Name, user.Description, user.Identifier); ;
        }


        /// <summary>
        /// Same dispatch by MemberType in the opposite direction, from repository to provider
        /// types.
        /// </summary>
        private AlnoLix.SsoProvider.SsoMember Convert(SsoMember member)
        {
            if (member.MemberType == SsoMemberType.Group)
            {
                return Convert(member as SsoGroup);
            }
            return Convert(member as SsoUser);
        }

        private AlnoLix.SsoProvider.SsoGroup Convert(SsoGroup group)
        {
            return new AlnoLix.SsoProvider.SsoGroup(group.ProviderType, group.Name, group.Description, group.Identifier);
        }

        private AlnoLix.SsoProvider.SsoUser Convert(SsoUser user)
        {
            // Compares through the base type SsoMember, so any == operator declared for SsoUser is
            // not used. A null user maps to null, for example when GetUserGroups receives no user.
            if ((SsoMember)user == null)
            {
                return null;
            }
            return new AlnoLix.SsoProvider.SsoUser(user.ProviderType, user.Name, user.Description, user.Identifier); ;
        }

        /// <summary>
        /// Adapter that forwards the provider's help requests to the repository help service. Each
        /// dialog call wraps _providerHelp in a new instance.
        /// </summary>
        private class ProviderHelp : AlnoLix.SsoProvider.ISsoProviderHelp
        {
            ISsoProviderHelp _help;

            public ProviderHelp(ISsoProviderHelp help)
            {
                _help = help;
            }

            #region ISsoProviderHelp Member

            public void ShowHelpTopic(string helpTopic)
            {
                _help.ShowHelpTopic(helpTopic);
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// An event with an exception is always written as an error, whatever its level. Otherwise
        /// the level selects the log method, and only Info and Debug pass the LogId. Any other
        /// level value is not logged.
        /// </summary>
        void OnProviderLog(object sender, SsoProviderLogEventArgs e)
        {
            if (e.Exception != null)
            {
                ApplicationContext.Log.Error(GetType(), e.Exception, e.LogText);
                return;
            }
            switch (e.LogLevelType)
            {
                case LogLevelType.CriticalError:
                    ApplicationContext.Log.Critical(GetType(), e.LogText );
                    break;                    
                case LogLevelType.Error:
                    ApplicationContext.Log.Error(GetType(), e.LogText);
                    break;
                case LogLevelType.Warning:
                    ApplicationContext.Log.Warning(GetType(), e.LogText);
                    break;
                case LogLevelType.Info:
                    ApplicationContext.Log.Info(GetType(), e.LogId, e.LogText);
                    break;
                case LogLevelType.Debug:
                    ApplicationContext.Log.Debug(GetType(), e.LogId, e.LogText);
                    break;
            }
        }
    }
}
