/*
 * Keeps a service-scoped configuration whose repository registrations live on a remote
 * registration service reached over WCF. LoadInternal fills the registrations and stores a
 * deep-copied snapshot of each one in _cache under its name. Adds and removes are queued in
 * _pendingOperations and replayed by SaveInternal, which then compares each registration against
 * its snapshot and sends only the parts that changed. Reads without admin credentials go through
 * an unsecured registration client. Admin reads and all writes use a message-secured client that
 * logs in with AdminUserName/AdminUserPassword and pins the service certificate's thumbprint the
 * first time it connects.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using ZalneZa.Common.Application;
using AlnoLix.Tools.SSO.Exceptions;
using AlnoLix.Tools.Configuration.Service;

namespace AlnoLix.Tools.Configuration
{
    internal class RegistrationServiceConfiguration : Configuration
    {
        public RegistrationServiceConfiguration(DWCoreConfiguration parent, RegistrationServiceManager manager, string name, string path) :
            base(parent, ConfigurationScope.Service, name, path)
        {
            _manager = manager;
            _pendingOperations = new List<Tuple<RepositoryRegistration, bool>>();
            _cache = new Dictionary<string, RepositoryRegistration>();
        }

        #region Configuration implementation

        public override string Name
        {
            // The manager is told about a rename only when the name differs ignoring case, and it
            // receives the previous name so it can re-key this configuration.
            set
            {
                string previousName = base.Name;
                base.Name = value;

                if (_manager != null && string.Compare(previousName, value, true) != 0)
                {
                    _manager.OnConfigurationNameChange(previousName, this);
                    _manager.UpdateConfiguration(this, previousName);
                }
            }
        }

        public override bool HasAdministrationAccess
        {
            get
            {
                return !string.IsNullOrEmpty(AdminUserName);
            }
        }
        /// <summary>
        /// An empty user name just clears access without calling the service. Otherwise the
        /// fingerprint is reset so the next handshake pins whatever certificate the service
        /// presents, and one GetAllRegistrations call tests the credentials. Any failure, including
        /// a certificate error, clears both values and surfaces as WrongUsernamePasswordException.
        /// </summary>
        public override void SetAdministrationAccess(string user, string password)
        {
            AdminUserName = user;
            AdminUserPassword = password;

            if (!string.IsNullOrEmpty(AdminUserName))
            {
                try
                {
                    // Reset the certificate fingerprint to check the new one
                    CertificateFingerprint = null;

                    RepositoryConfigurationServiceClient configuration = GetConfigurationService();
                    configuration.GetAllRegistrations();
                    configuration.Close();
                }
                catch(Exception x)
                {
                    AdminUserName = AdminUserPassword = string.Empty;
                    throw new WrongUsernamePasswordException(x);
                }
            }
        }
        /// <summary>
        /// The stored password changes only after the service accepts the change. Certificate
        /// errors pass through unchanged so they are not mistaken for bad credentials.
        /// </summary>
        public override void ChangeAdministrationCredentials(string oldPassword, string newPassword)
        {
            if (string.IsNullOrEmpty(AdminUserName))
            {
                throw new WrongUsernamePasswordException();
            }
            try
            {
                Service.RepositoryConfigurationServiceClient configuration = GetConfigurationService();
                configuration.ChangePassword(AdminUserName, oldPassword, newPassword);
                configuration.Close();
                AdminUserPassword = newPassword;
            }
            catch(RegistrationServiceCertificateException)
            {
                throw;
            }
            catch(Exception x)
            {
                throw new WrongUsernamePasswordException(x);
            }
        }

        #endregion // Configuration implementation

        #region Internal properties

        internal string AdminUserPassword { get; set; }
        /// <summary>
        /// While this is null, the next certificate validation accepts the service certificate and
        /// stores its thumbprint. After that, it must match.
        /// </summary>
        internal string CertificateFingerprint { get; set; }

        #endregion // Internal properties

        #region Internal methods

        internal override void OnAddRegistration(RepositoryRegistration registration)
        {
            // Queued as true, meaning add. Nothing reaches the service until SaveInternal.
            _pendingOperations.Add(new Tuple<RepositoryRegistration, bool>(registration, true));
        }
        /// <summary>
        /// Removing an instance that is still queued for adding cancels the add, so adding and then
        /// removing before a save sends nothing. Matching is by reference, not by name.
        /// </summary>
        internal override void OnRemoveRegistration(RepositoryRegistration registration)
        {
            Tuple<RepositoryRegistration, bool> existingChange =
                _pendingOperations.FirstOrDefault((op) => { return object.ReferenceEquals(op.Item1, registration) && op.Item2; });
            if (existingChange != null)
            {
                _pendingOperations.Remove(existingChange);
            }
            else
            {
                _pendingOperations.Add(new Tuple<RepositoryRegistration, bool>(registration, false));
            }
        }

        protected override Configuration CreateInstance(string name, string source)
        {
            return new RegistrationServiceConfiguration(Parent, _manager, name, source);
        }
        /// <summary>
        /// Drops queued changes and snapshots so that the next load starts from the service's
        /// state.
        /// </summary>
        protected override void RefreshInternal()
        {
            _pendingOperations.Clear();
            _cache.Clear();
        }
        protected override void LoadInternal()
        {
            _registrations = new RepositoryRegistrations(this);
            Links = new Links(this);

            try
            {
                // The process counts as master only in the Repository realm with the
                // Administration application type. Only then can admin credentials load the full
                // registrations.
                bool isMaster = ZalneZa.Common.Application.ApplicationContext.Descriptor.Realm == ZalneZa.Common.ApplicationRealm.Repository &&
                    ZalneZa.Common.Application.ApplicationContext.Descriptor.Type == ZalneZa.Common.ApplicationType.Administration;

                // This path restores tenant and application filters from the service. An empty
                // application list from the service means all applications, and IDs that
                // Applications.Get cannot resolve are left out.
                if (isMaster && HasAdministrationAccess)
                {
                    // Load all registrations
                    Service.RepositoryConfigurationServiceClient configuration = GetConfigurationService();
                    foreach (Service.RepositoryRegistration reg in configuration.GetAllRegistrations())
                    {
                        RepositoryRegistration registration = RepositoryRegistration.ImportInternal(reg.Definition);
                        registration.Applications.Clear();
                        registration.AuthenticationSystems.Clear();
                        registration.Tenant = reg.Tenant;
                        registration.AuthenticationSystems.AddRange(reg.AuthenticationSystems);
                        registration.Applications.AddRange(
                            reg.Applications.Count == 0 ?
                            ZalneZa.Common.Applications.All :
                            reg.Applications.Select((id) => { return ZalneZa.Common.Applications.Get(new ZalneZa.Common.ObjectId(id)); }).Where((app) => { return app != null; }));
                        registration.IsDefault = reg.IsDefault;
                        registration.DefaultProject = reg.DefaultProject;
                        registration.DefaultProjectName = reg.DefaultProjectName;
                        registration.DefaultReportCatalog = reg.DefaultReportCatalog;
                        registration.DefaultReportCatalogName = reg.DefaultReportCatalogName;
                        _registrations.AddInternal(registration);
                        // The snapshot is keyed by name, so two registrations with the same name
                        // make Dictionary.Add throw.
                        _cache.Add(registration.Name, registration.DeepCopy());
                    }
                }
                else
                {
                    Service.RepositoryRegistrationServiceClient registrationService = GetRegistrationService();
                    // A master lists every registration, while other applications receive only
                    // those matching their own application ID. This path leaves Applications empty
                    // and does not set Tenant.
                    List<RepositoryRegistrationInfo> regInfo = isMaster ?
                        registrationService.GetRegistrations() :
                        registrationService.GetRegistrationsByApplication(new Guid(ZalneZa.Common.Application.ApplicationContext.Descriptor.Id.ToString()));
                    foreach (RepositoryRegistrationInfo info in regInfo)
                    {
                        RepositoryRegistration registration = RepositoryRegistration.ImportInternal(info.Definition);
                        registration.IsDefault = info.IsDefault;
                        registration.DefaultProject = info.DefaultProject;
                        registration.DefaultProjectName = info.DefaultProjectName;
                        registration.DefaultReportCatalog = info.DefaultReportCatalog;
                        registration.DefaultReportCatalogName = info.DefaultReportCatalogName;
                        registration.Applications.Clear();
                        registration.AuthenticationSystems.Clear();
                        registration.AuthenticationSystems.AddRange(info.AuthenticationSystems);
                        _registrations.AddInternal(registration);
                        _cache.Add(registration.Name, registration.DeepCopy());
                    }
                }
            }
            catch(System.ServiceModel.Security.SecurityNegotiationException x)
            {
                // Rethrows the inner exception so that errors raised during the handshake, such as
                // those from CustomCertificateValidator, reach the caller directly.
                throw x.InnerException;
            }
            catch(System.ServiceModel.FaultException x)
            {
                throw new RegistrationServiceAccessException(Source, x);
            }
            // Cleared after loading so that nothing loaded here counts as a pending change for the
            // next save.
            _pendingOperations.Clear();
        }
        protected override void SaveInternal()
        {
            // Saves are refused without admin credentials, because every write goes through the
            // configuration service.
            _manager.UpdateConfiguration(this, null); // Just in case the name has been changed abusively
            if (!HasAdministrationAccess)
            {
                throw new NoAdministrationAccessToRegistrationServiceException(Name);
            }

            try
            {
                Service.RepositoryConfigurationServiceClient configuration = GetConfigurationService();
                // Removals run before additions, and each drops its snapshot first. A name that
                // was removed and added again in one batch can therefore be re-added to _cache
                // without a duplicate-key error.
                foreach (RepositoryRegistration r in _pendingOperations.Where((op) => { return !op.Item2; }).Select((op) => { return op.Item1; }))
                {
                    configuration.RemoveRegistration(r.Name);
                    _cache.Remove(r.Name);
                }
                foreach (RepositoryRegistration r in _pendingOperations.Where((op) => { return op.Item2; }).Select((op) => { return op.Item1; }))
                {
                    // New registrations are sent in full and snapshotted right away, so the
                    // comparison loop below finds no difference for them.
                    configuration.AddRegistration(Convert(r, RegistrationUpdateMode.Full));
                    _cache.Add(r.Name, r.DeepCopy());
                }
                _pendingOperations.Clear();    
            
                foreach (RepositoryRegistration r in _registrations)
                {
                    RegistrationUpdateMode? updateMode = null;

                    // Every registration must have a snapshot under its current name, or this
                    // indexer throws.
                    RepositoryRegistration reference = _cache[r.Name];

                    // Definition
                    if (reference != r)
                    {
                        updateMode = RegistrationUpdateMode.Definition;
                    }

                    // Authentications
                    if (!reference.AuthenticationSystems.SequenceEqual(r.AuthenticationSystems))
                    {
                        // Flags are combined with bitwise OR. For example, changed authentication
                        // systems plus a changed default project give Authentications | Defaults,
                        // so Convert fills only those two parts.
                        updateMode = updateMode.HasValue ? updateMode.Value | RegistrationUpdateMode.Authentications : RegistrationUpdateMode.Authentications;
                    }

                    // Defaults
                    if (reference.IsDefault != r.IsDefault ||
                        reference.DefaultProject != r.DefaultProject ||
                        reference.DefaultReportCatalog != r.DefaultReportCatalog)
                    {
                        updateMode = updateMode.HasValue ? updateMode.Value | RegistrationUpdateMode.Defaults : RegistrationUpdateMode.Defaults;
                    }

                    // Filters
                    if (!reference.Applications.SequenceEqual(r.Applications) || reference.Tenant != r.Tenant)
                    {
                        updateMode = updateMode.HasValue ? updateMode.Value | RegistrationUpdateMode.Filters : RegistrationUpdateMode.Filters;
                    }

                    if (updateMode.HasValue)
                    {
                        // After a successful update, the snapshot is replaced so the same change
                        // is not sent again on the next save.
                        configuration.UpdateRegistration(r.Name, Convert(r, updateMode.Value), updateMode.Value);
                        _cache.Remove(r.Name);
                        _cache.Add(r.Name, r.DeepCopy());
                    }
                }
            }
            catch (System.ServiceModel.Security.SecurityNegotiationException x)
            {
                throw x.InnerException;
            }
            catch (System.ServiceModel.FaultException x)
            {
                throw new RegistrationServiceAccessException(Source, x);
            }
        }
        /// <summary>
        /// The service has already filtered the registrations per application before returning
        /// them, so nothing is removed here.
        /// </summary>
        protected override bool FilterInternal(RepositoryRegistration registration, bool isAdmin)
        {
            // Registrations are stored in the service - filtering is PRE
            return false;
        }

        #endregion // Internal methods

        #region Privates

        /// <summary>
        /// Used as the expected DNS identity, as the subject name of the default service
        /// certificate, and as the issuer name that the validator requires.
        /// </summary>
        const string ServiceCertificateName = "Dorveren_Repository_Registration_Service";

        /// <summary>
        /// Accepts the service certificate only when its issuer name matches ServiceCertificateName
        /// and its thumbprint matches the pinned one, or pins the thumbprint if none is stored yet.
        /// </summary>
        private class CustomCertificateValidator : X509CertificateValidator
        {
            public CustomCertificateValidator(RegistrationServiceConfiguration parent)
            {
                _parent = parent;
            }
            public override void Validate(X509Certificate2 certificate)
            {
                string issuer = certificate != null ? certificate.Issuer : null;
                // Keeps the text after the first '='. For example, an issuer of "CN=X" becomes
                // "X", which is then compared with ServiceCertificateName ignoring case.
                issuer = string.IsNullOrEmpty(certificate.Issuer) ? string.Empty : issuer.Substring(issuer.IndexOf('=') + 1);
                if (string.Compare(issuer, ServiceCertificateName, true) != 0)
                {
                    throw new SecurityTokenValidationException(string.Format("Certificate was not issued by a trusted issuer: {0}.", certificate.Issuer));
                }

                if (_parent.CertificateFingerprint == null)
                {
                    // Pins on first contact and asks the manager to store the configuration, so
                    // later connections are held to this thumbprint.
                    _parent.CertificateFingerprint = certificate.Thumbprint;
                    _parent._manager.UpdateConfiguration(_parent, null);
                }
                else if (string.Compare(certificate.Thumbprint, _parent.CertificateFingerprint, true) != 0)
                {
                    throw new RegistrationServiceCertificateException(_parent.Name);
                }
            }

            RegistrationServiceConfiguration _parent;
        }

        /// <summary>
        /// Read-only client with security off. TenantBehavior is attached to every call made
        /// through it.
        /// </summary>
        private RepositoryRegistrationServiceClient GetRegistrationService()
        {
            WSHttpBinding binding = new WSHttpBinding()
            {
                AllowCookies = false,
                BypassProxyOnLocal = false,
                TransactionFlow = false,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxReceivedMessageSize = Int32.MaxValue
            };

            binding.ReliableSession.Enabled = false;

            binding.Security.Mode = SecurityMode.None;

            EndpointAddress address = new EndpointAddress(Source + "/Repository/RegistrationService");

            RepositoryRegistrationServiceClient result = new RepositoryRegistrationServiceClient(binding, address);
            result.Endpoint.Behaviors.Add(new TenantBehavior());

            return result;
        }
        /// <summary>
        /// With message security, user-name credentials and no service-credential negotiation, the
        /// client must know the service certificate beforehand. It is taken from the LocalMachine
        /// Root store by subject name and then checked by CustomCertificateValidator. Callers close
        /// the client themselves.
        /// </summary>
        private RepositoryConfigurationServiceClient GetConfigurationService()
        {
            WSHttpBinding binding = new WSHttpBinding()
            {
                AllowCookies = false,
                BypassProxyOnLocal = false,
                TransactionFlow = false,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxReceivedMessageSize = Int32.MaxValue
            };

            binding.ReliableSession.Enabled = false;

            binding.Security.Mode = SecurityMode.Message;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            binding.Security.Transport.Realm = String.Empty;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            binding.Security.Message.EstablishSecurityContext = false;
            binding.Security.Message.NegotiateServiceCredential = false;

            EndpointAddress address = new EndpointAddress(
                new Uri(Source + "/Repository/ConfigurationService"), 
                EndpointIdentity.CreateDnsIdentity(ServiceCertificateName), 
                new AddressHeader[0]);

            RepositoryConfigurationServiceClient result = new RepositoryConfigurationServiceClient(binding, address);
            result.ClientCredentials.UserName.UserName = AdminUserName;
            result.ClientCredentials.UserName.Password = AdminUserPassword;
            result.ClientCredentials.ServiceCertificate.SetDefaultCertificate(StoreLocation.LocalMachine, StoreName.Root, X509FindType.FindBySubjectName, ServiceCertificateName);
            result.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
            result.ClientCredentials.ServiceCertificate.Authentication.CustomCertificateValidator = new CustomCertificateValidator(this);

            return result;
        }

        /// <summary>
        /// Builds a service record holding only the parts selected by mode, so UpdateRegistration
        /// receives just the changed fields. RegistrationUpdateMode.Full is passed for new
        /// registrations.
        /// </summary>
        private Service.RepositoryRegistration Convert(RepositoryRegistration registration, RegistrationUpdateMode mode)
        {
            Service.RepositoryRegistration info = new Service.RepositoryRegistration();

            if (mode.HasFlag(RegistrationUpdateMode.Definition))
            {
                info.Name = registration.Name;
                info.Description = registration.Description;
                info.Definition = registration.ExportInternal(false);
            }

            if (mode.HasFlag(RegistrationUpdateMode.Authentications))
            {
                info.AuthenticationSystems = new List<Guid>(registration.AuthenticationSystems);
            }

            if (mode.HasFlag(RegistrationUpdateMode.Defaults))
            {
                info.IsDefault = registration.IsDefault;
                info.DefaultProject = registration.DefaultProject;
                info.DefaultProjectName = registration.DefaultProjectName;
                info.DefaultReportCatalog = registration.DefaultReportCatalog;
                info.DefaultReportCatalogName = registration.DefaultReportCatalogName;
            }

            if (mode.HasFlag(RegistrationUpdateMode.Filters))
            {
                info.Tenant = registration.Tenant;
                // Sends an empty list when the registration holds at least as many applications as
                // Applications.All, which matches LoadInternal reading an empty list as all
                // applications. For example, with 5 applications in total, 5 selected gives an
                // empty list and 3 selected gives three GUIDs.
                info.Applications = registration.Applications.Count < ZalneZa.Common.Applications.All.Count() ? new List<Guid>(registration.Applications.Select((reg) => { return new Guid(reg.Id.ToString()); })) : new List<Guid>();
            }

            return info;
        }

        private RegistrationServiceManager _manager;
        /// <summary>
        /// Queued changes in call order, where Item2 true means add and false means remove.
        /// </summary>
        private List<Tuple<RepositoryRegistration, bool>> _pendingOperations;
        /// <summary>
        /// The registrations as last loaded from or saved to the service, keyed by name and used as
        /// the baseline for the change comparison.
        /// </summary>
        private Dictionary<string, RepositoryRegistration> _cache;

        #endregion // Privates
    }
}
