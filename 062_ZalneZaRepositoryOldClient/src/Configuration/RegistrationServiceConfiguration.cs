/*
 * Keeps a configuration's registrations in step with a remote registration service. Loading fills
 * the shared registration list and a name-keyed cache of deep copies, either from the
 * administrator's ConfigurationService or from the plain RegistrationService. Later edits to the
 * list arrive as OnAddRegistration and OnRemoveRegistration calls and are queued. Saving replays
 * the queue, then sends an update for every registration that differs from its cached copy.
 * Administrator calls carry user-name credentials over message security, and the nested validator
 * pins the service certificate's thumbprint on the first call, so administrator loading and saving
 * rely on credentials that SetAdministrationAccess has accepted.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.OldClient.Configuration.Service;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// The registrations a registration service (065) holds, at the service URL in Source. Reading goes through
    /// its RegistrationService; the administrator (AdminUserName) adds, changes and removes them through its
    /// ConfigurationService when the configuration is saved.
    /// </summary>
    internal class RegistrationServiceConfiguration : Configuration
    {
        /// <summary>
        /// Three places use this name, and they must stay equal: the endpoint's DNS identity, the
        /// subject name searched in the certificate store, and the name the validator checks.
        /// </summary>
        private const string ServiceCertificateName = "Dorveren_Repository_Registration_Service";

        /// <summary>
        /// May be null; the rename and save notifications to the manager are then skipped.
        /// </summary>
        private readonly RegistrationServiceManager _manager;
        // Registrations added (true) or removed (false) since the last load or save.
        private readonly List<Tuple<RepositoryRegistration, bool>> _pendingOperations = new List<Tuple<RepositoryRegistration, bool>>();
        // The registrations as the service last answered them, by name, to find what changed.
        private readonly Dictionary<string, RepositoryRegistration> _cache = new Dictionary<string, RepositoryRegistration>(StringComparer.OrdinalIgnoreCase);

        public RegistrationServiceConfiguration(ClientConfiguration parent, RegistrationServiceManager manager, string name, string path)
            : base(parent, ConfigurationScope.Service, name, path)
        {
            _manager = manager;
        }

        public override string Name
        {
            set
            {
                // The old name must be read before the base setter runs, because the manager is
                // given both names.
                string previousName = base.Name;
                base.Name = value;
                // The comparison ignores case, so changing only the case of the name (for example
                // "Main" to "MAIN") does not notify the manager.
                if (_manager != null && string.Compare(previousName, value, true) != 0)
                {
                    _manager.OnConfigurationNameChange(previousName, this);
                    _manager.UpdateConfiguration(this, previousName);
                }
            }
        }

        public override bool HasAdministrationAccess
        {
            // An empty user name, as left by a failed SetAdministrationAccess, counts as no
            // access.
            get { return !string.IsNullOrEmpty(AdminUserName); }
        }

        internal string AdminUserPassword { get; set; }

        internal string CertificateFingerprint { get; set; }

        /// <summary>
        /// The credentials are kept only when the ConfigurationService takes them.
        /// </summary>
        public override void SetAdministrationAccess(string user, string password)
        {
            AdminUserName = user;
            AdminUserPassword = password;
            // An empty user stores the empty credentials without contacting the service, which
            // withdraws administration access.
            if (string.IsNullOrEmpty(user))
                return;
            try
            {
                // Clearing the fingerprint lets the validator pin whatever certificate this probe
                // call presents, so a new server certificate is accepted once credentials are set
                // again.
                CertificateFingerprint = null;
                // A probe call: it fails if the service refuses the user name and password or if
                // the certificate check throws.
                GetConfigurationService().GetAllRegistrations();
            }
            catch (Exception)
            {
                // Both credentials are emptied before rethrowing, so HasAdministrationAccess turns
                // false and no later call uses the refused pair.
                AdminUserName = AdminUserPassword = string.Empty;
                throw;
            }
        }

        public override void ChangeAdministrationCredentials(string oldPassword, string newPassword)
        {
            if (!HasAdministrationAccess)
                ConfigurationExceptionThrower.NoAdministrationAccessToRegistrationService(GetType(), Name);
            var service = GetConfigurationService();
            service.ChangePassword(AdminUserName, oldPassword, newPassword);
            service.Close();
            // The stored password changes only after the service has accepted the change; if
            // ChangePassword throws, the old one stays in use.
            AdminUserPassword = newPassword;
        }

        internal override void OnAddRegistration(RepositoryRegistration registration)
        {
            // Only queued here; the service learns of it in SaveInternal.
            _pendingOperations.Add(Tuple.Create(registration, true));
        }

        /// <summary>
        /// Removing a registration added since the last save just drops the pending add.
        /// </summary>
        internal override void OnRemoveRegistration(RepositoryRegistration registration)
        {
            // Matched by reference, not by name. Adding a registration and then removing that same
            // object before a save cancels out, and nothing is sent. Removing a loaded
            // registration is queued instead.
            var added = _pendingOperations.FirstOrDefault(op => ReferenceEquals(op.Item1, registration) && op.Item2);
            if (added != null)
                _pendingOperations.Remove(added);
            else
                _pendingOperations.Add(Tuple.Create(registration, false));
        }

        protected override Configuration CreateInstance(string name, string source)
        {
            // Passes the same manager, so the new instance also reports renames and saves.
            return new RegistrationServiceConfiguration(Parent, _manager, name, source);
        }

        protected override void RefreshInternal()
        {
            // Drops queued changes and cached copies; the next load rebuilds the cache.
            _pendingOperations.Clear();
            _cache.Clear();
        }

        /// <summary>
        /// The administrator reads all registrations (with their applications and tenant); anyone else those the
        /// RegistrationService gives out, to the current application only unless it is the repository's
        /// administration.
        /// </summary>
        protected override void LoadInternal()
        {
            CreateDefaultConfiguration();
            _cache.Clear();
            try
            {
                // Without a valid application context, the descriptor is null and the caller
                // counts as master, so descriptor.Id below is read only when the descriptor
                // exists.
                var descriptor = ApplicationContext.IsValid ? ApplicationContext.Descriptor : null;
                bool isMaster = descriptor == null || (descriptor.Realm == ApplicationRealm.Repository && descriptor.Type == ApplicationType.Administration);
                if (isMaster && HasAdministrationAccess)
                {
                    var service = GetConfigurationService();
                    foreach (var info in service.GetAllRegistrations())
                    {
                        var registration = Import(info.Definition, info.AuthenticationSystems);
                        registration.Tenant = string.IsNullOrEmpty(info.Tenant) ? null : Tenant.Create(info.Tenant);
                        // Ids that the local Applications list does not know are dropped; a null
                        // list from the service yields an empty array.
                        registration.Applications = (info.Applications ?? new List<Guid>()).Select(id => Applications.Get(new ObjectId(id))).Where(a => a != null).ToArray();
                    }
                    service.Close();
                }
                else
                {
                    var service = GetRegistrationService();
                    // A non-master caller receives only the registrations given out for its own
                    // application id.
                    var infos = isMaster ? service.GetRegistrations() : service.GetRegistrationsByApplication(ToGuid(descriptor.Id));
                    foreach (var info in infos)
                        Import(info.Definition, info.AuthenticationSystems);
                    service.Close();
                }
            }
            catch (FaultException x)
            {
                // Only FaultException, the service's reported errors, is turned into a
                // configuration error; other exceptions, such as communication failures, pass
                // through unchanged.
                ConfigurationExceptionThrower.RegistrationServiceAccess(GetType(), Source, x);
            }
            // Imported registrations bypass OnAddRegistration, so this only discards operations
            // queued before the load.
            _pendingOperations.Clear();
        }

        /// <summary>
        /// Sends the pending removals and additions, then an update for each registration whose definition,
        /// authentications or filters (applications, tenant) differ from what the service last answered.
        /// </summary>
        protected override void SaveInternal()
        {
            if (_manager != null)
                _manager.UpdateConfiguration(this, null);
            if (!HasAdministrationAccess)
                ConfigurationExceptionThrower.NoAdministrationAccessToRegistrationService(GetType(), Name);

            try
            {
                var service = GetConfigurationService();
                // Removals go first, so a name freed by removing one registration can be taken by
                // an added one in the same save.
                foreach (var removed in _pendingOperations.Where(op => !op.Item2).Select(op => op.Item1))
                {
                    service.RemoveRegistration(removed.Name);
                    // Keeps the cache matching the service, so the update pass below does not
                    // compare against removed registrations.
                    _cache.Remove(removed.Name);
                }
                foreach (var added in _pendingOperations.Where(op => op.Item2).Select(op => op.Item1))
                {
                    service.AddRegistration(Convert(added, RegistrationUpdateMode.Full));
                    // Because a copy of each added registration is cached, it is found by id below
                    // with no differences and is not sent again as an update.
                    _cache[added.Name] = added.DeepCopy();
                }
                // Cleared only after every call has returned; if a call throws, the whole queue
                // stays for the next save.
                _pendingOperations.Clear();

                foreach (RepositoryRegistration registration in _registrations)
                {
                    // Matched by id, because the name itself may have changed since the load.
                    var reference = _cache.Values.FirstOrDefault(r => r.Id == registration.Id);
                    if (reference == null)
                        continue;
                    // Example: a renamed registration whose applications also changed gets
                    // Definition | Filters. Convert then fills name, description, definition,
                    // tenant and applications, and leaves the authentication list unset.
                    RegistrationUpdateMode mode = 0;
                    if (reference.Name != registration.Name || reference.Description != registration.Description || reference.Provider != registration.Provider || reference.ConnectionString != registration.ConnectionString)
                        mode |= RegistrationUpdateMode.Definition;
                    // SequenceEqual compares in order, so the same authentication systems in a
                    // different order also count as changed.
                    if (!reference.AuthenticationSystems.SequenceEqual(registration.AuthenticationSystems))
                        mode |= RegistrationUpdateMode.Authentications;
                    if (!reference.Applications.SequenceEqual(registration.Applications) || reference.Tenant != registration.Tenant)
                        mode |= RegistrationUpdateMode.Filters;
                    if (mode == 0)
                        continue;
                    // The service is addressed by the old name from the cache, because the
                    // registration may now carry a new one.
                    service.UpdateRegistration(reference.Name, Convert(registration, mode), mode);
                    // The old entry is removed first, so a rename leaves no entry under the
                    // previous name.
                    _cache.Remove(reference.Name);
                    _cache[registration.Name] = registration.DeepCopy();
                }
                service.Close();
            }
            catch (FaultException x)
            {
                ConfigurationExceptionThrower.RegistrationServiceAccess(GetType(), Source, x);
            }
        }

        /// <summary>
        /// The service filters the registrations itself.
        /// </summary>
        protected override bool FilterInternal(RepositoryRegistration registration, bool isAdmin)
        {
            return false;
        }

        private RepositoryRegistration Import(string definition, IEnumerable<Guid> authenticationSystems)
        {
            var registration = RepositoryRegistration.ImportInternal(definition);
            // A null list from the service becomes an empty sequence.
            registration.AuthenticationSystems = (authenticationSystems ?? new Guid[0]).Select(id => new ObjectId(id));
            // AddInternal skips the read-only check and OnAddRegistration, so loaded registrations
            // are not queued as additions.
            _registrations.AddInternal(registration);
            // A deep copy, so later edits to the listed registration show up as differences when
            // saving.
            _cache[registration.Name] = registration.DeepCopy();
            return registration;
        }

        /// <summary>
        /// Only the parts named in mode are filled; the others stay at their defaults in the sent
        /// object.
        /// </summary>
        private static Service.RepositoryRegistration Convert(RepositoryRegistration registration, RegistrationUpdateMode mode)
        {
            var info = new Service.RepositoryRegistration();
            if ((mode & RegistrationUpdateMode.Definition) != 0)
            {
                info.Name = registration.Name;
                info.Description = registration.Description;
                info.Definition = registration.ExportInternal(false);
            }
            if ((mode & RegistrationUpdateMode.Authentications) != 0)
                info.AuthenticationSystems = registration.AuthenticationSystems.Select(ToGuid).ToList();
            // Example: with five applications known and three selected, the three ids are sent;
            // with all five selected, the list is empty.
            if ((mode & RegistrationUpdateMode.Filters) != 0)
            {
                info.Tenant = registration.Tenant == null ? null : registration.Tenant.Name;
                // A registration open to every application goes with an empty list.
                info.Applications = registration.Applications.Length < Applications.All.Count() ? registration.Applications.Select(a => ToGuid(a.Id)).ToList() : new List<Guid>();
            }
            return info;
        }

        /// <summary>
        /// The service's contract carries ids as Guids.
        /// </summary>
        private static Guid ToGuid(ObjectId id)
        {
            // Goes through the string form, so an id whose text is not a Guid makes the Guid
            // constructor throw.
            return new Guid(id.ToString());
        }

        /// <summary>
        /// Checks that the service certificate is the registration service's and, once its fingerprint is known,
        /// that it stays the same.
        /// </summary>
        private class CertificateValidator : X509CertificateValidator
        {
            private readonly RegistrationServiceConfiguration _parent;

            public CertificateValidator(RegistrationServiceConfiguration parent)
            {
                _parent = parent;
            }

            public override void Validate(X509Certificate2 certificate)
            {
                // The subject's simple name is compared to the expected name ignoring case; a
                // missing certificate, or one with another name, is refused.
                if (certificate == null || string.Compare(certificate.GetNameInfo(X509NameType.SimpleName, true), ServiceCertificateName, true) != 0)
                    throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer: " + (certificate == null ? null : certificate.Issuer));
                // The first certificate accepted since the fingerprint was cleared is pinned;
                // later calls must present the same thumbprint, compared ignoring case.
                if (_parent.CertificateFingerprint == null)
                    _parent.CertificateFingerprint = certificate.Thumbprint;
                else if (string.Compare(certificate.Thumbprint, _parent.CertificateFingerprint, true) != 0)
                    ConfigurationExceptionThrower.RegistrationServiceCertificate(GetType(), _parent.Name);
            }
        }

        /// <summary>
        /// The RegistrationService endpoint. Mono's WCF has no Windows message security, so it is called without
        /// security, as the service offers it.
        /// </summary>
        private RepositoryRegistrationServiceClient GetRegistrationService()
        {
            // int.MaxValue lifts the default limit on received message size, so long registration
            // lists stay within it.
            var binding = new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReliableSession.Enabled = false;
            var client = new RepositoryRegistrationServiceClient(binding, new EndpointAddress(Source + "/Repository/RegistrationService"));
            client.Endpoint.Behaviors.Add(new AlnoLix.Tools.Configuration.TenantBehavior());
            return client;
        }

        /// <summary>
        /// The ConfigurationService endpoint: message security with the administrator's user name. Mono's WCF
        /// has no security context and no service-credential negotiation, so the service certificate is taken
        /// from the machine's Root store, where the service takes it from.
        /// </summary>
        private RepositoryConfigurationServiceClient GetConfigurationService()
        {
            var binding = new WSHttpBinding(SecurityMode.Message) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReliableSession.Enabled = false;
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            binding.Security.Message.EstablishSecurityContext = false;
            binding.Security.Message.NegotiateServiceCredential = false;

            // The expected identity is the certificate name, the same name the validator checks.
            var address = new EndpointAddress(new Uri(Source + "/Repository/ConfigurationService"), EndpointIdentity.CreateDnsIdentity(ServiceCertificateName));
            var client = new RepositoryConfigurationServiceClient(binding, address);
            client.ClientCredentials.UserName.UserName = AdminUserName;
            client.ClientCredentials.UserName.Password = AdminUserPassword;
            // Null when the store holds no matching certificate.
            client.ClientCredentials.ServiceCertificate.DefaultCertificate = FindServiceCertificate();
            // Custom mode hands every service certificate to CertificateValidator instead of chain
            // validation.
            client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
            client.ClientCredentials.ServiceCertificate.Authentication.CustomCertificateValidator = new CertificateValidator(this);
            return client;
        }

        private static X509Certificate2 FindServiceCertificate()
        {
            var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // validOnly is false, so expired or otherwise invalid certificates are also found;
                // the first match is used.
                var found = store.Certificates.Find(X509FindType.FindBySubjectName, ServiceCertificateName, false);
                // A new object built from the raw bytes stays usable after the store is closed.
                return found.Count == 0 ? null : new X509Certificate2(found[0].RawData);
            }
            finally
            {
                store.Close();
            }
        }
    }
}
