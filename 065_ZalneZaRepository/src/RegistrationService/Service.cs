/*
 * Hosts two service contracts, registration lookup and registration configuration, over one
 * shared, persisted set of repository registrations. It also holds the settings and credential
 * check the host relies on. Each client session gets its own RepositoryRegistrationServices
 * instance, but all instances read and change the same WindowsService.Registrations collection and
 * WindowsService.Configuration object. The add, update and remove calls each save the collection
 * after changing it. ServiceConfiguration loads or creates its settings file at construction and
 * keeps it open until disposal. SecurityValidator checks callers against the administrator
 * credentials held there. Failures reach clients as FaultException reasons and reach the local
 * event log through Log.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Configuration.Install;
using System.IdentityModel.Selectors;
using System.ServiceModel.Security;
using System.Reflection;

using AlnoLix;
using ZalneZa.Common.Xml;

using ZalneZa.Repository.Sso;
using AlnoLix.Tools.Configuration;

namespace ZalneZa.Repository.RegistrationService
{
    /// <summary>
    /// Writes formatted messages to the Windows event log under one fixed source name; the three
    /// methods differ only in entry type.
    /// </summary>
    internal static class Log
    {
        /// <summary>
        /// Arguments go through string.Format, so a message with literal braces must double them as
        /// {{ and }}, or the call throws FormatException.
        /// </summary>
        public static void Error(string format, params object[] args)
        {
            System.Diagnostics.EventLog.WriteEntry(
                "Dorveren10 ION BI Repository Registration Service",
                string.Format(format, args),
                System.Diagnostics.EventLogEntryType.Error);
        }

        public static void Warning(string format, params object[] args)
        {
            System.Diagnostics.EventLog.WriteEntry(
                "Dorveren10 ION BI Repository Registration Service",
                string.Format(format, args),
                System.Diagnostics.EventLogEntryType.Warning);
        }

        public static void Information(string format, params object[] args)
        {
            System.Diagnostics.EventLog.WriteEntry(
                "Dorveren10 ION BI Repository Registration Service",
                string.Format(format, args),
                System.Diagnostics.EventLogEntryType.Information);
        }
    }

    /// <summary>
    /// Per-session instancing with single concurrency serialises calls within one client session
    /// only. Separate sessions run at the same time against the shared registrations, which is why
    /// UpdateRegistration locks the entry it edits.
    /// </summary>
    [ServiceBehavior(
        ConcurrencyMode = ConcurrencyMode.Single,
        InstanceContextMode = InstanceContextMode.PerSession,
        AutomaticSessionShutdown = true)]
    internal class RepositoryRegistrationServices : IRepositoryRegistrationService, IRepositoryConfigurationService
    {
        public const string WindowsServiceName = "DorverenRepositoryRegistrationService";
        public const string WindowsServiceDisplayName = "Dorveren10 ION BI Repository Registration Service";
        public const string WindowsServiceDescription = "Recognizes and provides access to dedicated repositories in a multi-tenant environment for Dorveren10 ION Business Intelligence";

        public const string ServiceRoot = "Repository";
        public const string RegistrationService = "RegistrationService";
        public const string ConfigurationService = "ConfigurationService";

        /// <summary>
        /// Takes the shared collection itself rather than a copy, so a change made through any
        /// session is visible to all of them.
        /// </summary>
        public RepositoryRegistrationServices()
        {
            Registrations = WindowsService.Registrations;
        }

        /// <summary>
        /// Contract version reported to clients; it is fixed and does not follow the assembly
        /// version returned by GetImplementationVersion.
        /// </summary>
        public String GetVersion()
        {
            return "1.0";
        }

        public string GetImplementationVersion()
        {
            return GetType().Assembly.GetName().Version.ToString();
        }

        protected RepositoryRegistrations Registrations { get; private set; }

        public List<RepositoryRegistrationInfo> GetRegistrations()
        {
            return FilterRegistrations(null, null);
        }

        public List<RepositoryRegistrationInfo> GetRegistrationsByApplication(Guid application)
        {
            return FilterRegistrations(application, null);
        }

        public List<RepositoryRegistrationInfo> GetRegistrationsByAuthentication(Guid application, List<Guid> authentications)
        {
            return FilterRegistrations(application, authentications);
        }

        /// <summary>
        /// Builds three predicates that accept everything by default and are narrowed only when a
        /// criterion is given. It keeps registrations that pass all three and projects them into
        /// RepositoryRegistrationInfo, which leaves out Tenant and Applications.
        /// </summary>
        private List<RepositoryRegistrationInfo> FilterRegistrations(Guid? application, List<Guid> authentications)
        {
            var tenant = TenantInspector.GetTenant();
            var tenantFilter = (Func<RepositoryRegistration, bool>)(r => true);
            // A null or empty tenant from the caller context turns tenant filtering off; otherwise
            // tenant names are compared ignoring case.
            if (!string.IsNullOrEmpty(tenant))
                tenantFilter = r => string.Compare(r.Tenant, tenant, true) == 0;

            var appFilter = (Func<RepositoryRegistration, bool>)(r => true);
            // Guid.Empty selects only registrations with no applications; any other id also
            // accepts those unrestricted ones. Example: with A = {} and B = {g1}, asking for g1
            // returns A and B, asking for g2 returns A, and asking for Guid.Empty returns A.
            if (application != null)
                appFilter = r => application.Value == Guid.Empty ? r.Applications.Count == 0 : r.Applications.Count == 0 || r.Applications.Contains(application.Value);

            var authFilter = (Func<RepositoryRegistration, bool>)(r => true);
            // A null or empty list applies no authentication filter; otherwise a registration
            // needs at least one system in common with the list.
            if (authentications != null && authentications.Count > 0)
                authFilter = r => r.AuthenticationSystems.Intersect(authentications).Count() > 0;

            List<RepositoryRegistrationInfo> registrations = new List<RepositoryRegistrationInfo>();
            foreach (var r in Registrations.Where(r => tenantFilter(r) && appFilter(r) && authFilter(r)))
                registrations.Add(new RepositoryRegistrationInfo(r.Name, r.Description, r.DefaultProject, r.DefaultProjectName, r.DefaultReportCatalog, r.DefaultReportCatalogName, r.AuthenticationSystems, r.Definition));
            return registrations;
        }

        /// <summary>
        /// Checks run in this order, so a request with a wrong user reports Invalid user even when
        /// the password is wrong as well.
        /// </summary>
        public void ChangePassword(string user, string oldPassword, string newPassword)
        {
            if (String.IsNullOrEmpty(user) || oldPassword == null || newPassword == null)
                throw new FaultException(new FaultReason("Invalid arguments"));
            // Matches the fixed administrator name ignoring case, not the configured AdminUser
            // value.
            if (String.Compare(user, ServiceConfiguration.AdministratorUserName, true) != 0)
                throw new FaultException(new FaultReason("Invalid user"));
            if (WindowsService.Configuration.AdminPassword != oldPassword)
                throw new FaultException(new FaultReason("Wrong password"));
            if (oldPassword == newPassword)
                throw new FaultException(new FaultReason("Old and new passwords are same"));

            try
            {
                // The in-memory password is replaced before saving, so from here on the validator
                // accepts the new password whatever the save does.
                WindowsService.Configuration.AdminPassword = newPassword;
                // A failed file write is logged inside SaveInternal, so only other exceptions
                // reach this catch.
                WindowsService.Configuration.Save();
            }
            catch (Exception e)
            {
                throw new FaultException(new FaultReason(e.Message));
            }
        }

        /// <summary>
        /// Unlike GetRegistrations, returns full registrations, including tenant and applications,
        /// with no tenant filtering. ToList gives the caller its own list holding the same
        /// registration objects.
        /// </summary>
        public List<RepositoryRegistration> GetAllRegistrations()
        {
            return Registrations.ToList();
        }

        public void AddRegistration(RepositoryRegistration registration)
        {
            if (registration == null)
                throw new FaultException(new FaultReason("Registration is null"));

            // A null result means the collection refused the registration, and nothing is saved in
            // that case.
            RepositoryRegistration d = Registrations.Add(registration);
            if (d == null)
                throw new FaultException(new FaultReason("Cannot add registration"));
            if (!Registrations.Save())
                throw new FaultException(new FaultReason("Cannot save registrations"));
        }

        public void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode)
        {
            if (String.IsNullOrEmpty(originalName) || registration == null)
                throw new FaultException(new FaultReason("Invalid arguments"));

            // Looked up by the old name because a Definition update may rename the entry.
            RepositoryRegistration existing = Registrations[originalName];
            if (existing == null)
                throw new FaultException(new FaultReason("Registration not found"));

            // Locking the entry keeps two sessions from interleaving field updates on the same
            // registration. Flags combine: Definition | Filters changes name, description,
            // definition, tenant and applications, and leaves defaults and authentications as they
            // were.
            lock (existing)
            {
                if (mode.HasFlag(RegistrationUpdateMode.Definition))
                {
                    existing.Name = registration.Name;
                    existing.Description = registration.Description;
                    existing.Definition = registration.Definition;
                }
                if (mode.HasFlag(RegistrationUpdateMode.Defaults))
                {
                    existing.IsDefault = registration.IsDefault;
                    existing.DefaultProject = registration.DefaultProject;
                    existing.DefaultProjectName = registration.DefaultProjectName;
                    existing.DefaultReportCatalog = registration.DefaultReportCatalog;
                    existing.DefaultReportCatalogName = registration.DefaultReportCatalogName;
                }
                if (mode.HasFlag(RegistrationUpdateMode.Authentications))
                {
                    // Clear then AddRange replaces the list contents in place, keeping the
                    // existing list object.
                    existing.AuthenticationSystems.Clear();
                    existing.AuthenticationSystems.AddRange(registration.AuthenticationSystems);
                }
                if (mode.HasFlag(RegistrationUpdateMode.Filters))
                {
                    existing.Tenant = registration.Tenant;
                    existing.Applications.Clear();
                    existing.Applications.AddRange(registration.Applications);
                }
            }
            // Saves even when mode selects no flags, which rewrites the unchanged collection.
            if (!Registrations.Save())
                throw new FaultException(new FaultReason("Cannot save registrations"));
        }

        public void RemoveRegistration(string name)
        {
            // Remove reports false for an unknown name, which becomes a fault before any save.
            if (!Registrations.Remove(name))
                throw new FaultException(new FaultReason("Registration not found"));
            if (!Registrations.Save())
                throw new FaultException(new FaultReason("Cannot save registrations"));
        }
    }

    /// <summary>
    /// Holds the service name, port, certificate name and administrator credentials. They are
    /// backed by an XML file beside the executable, which stays open through LockedFile until
    /// Dispose.
    /// </summary>
    internal class ServiceConfiguration : IDisposable
    {
        private const string ConfigurationFile = "ZalneZa.Repository.RegistrationService.config";
        private const int Version = 1;

        private LockedFile _configFile;

        /// <summary>
        /// Static so ChangePassword can check the administrator name without an instance.
        /// </summary>
        static ServiceConfiguration()
        {
            AdministratorUserName = "Administrator";
        }

        /// <summary>
        /// Defaults are assigned first. A new file receives them, while the contents of an existing
        /// file are loaded over them.
        /// </summary>
        public ServiceConfiguration()
        {
            Name = RepositoryRegistrationServices.WindowsServiceName;
            Port = 8266;
            ServiceCertificateName = "Dorveren_Repository_Registration_Service";
            AdminUser = AdministratorUserName;
            AdminPassword = String.Empty;

            // The path comes from this assembly, the executable, also under a service host such as
            // mono-service, so the file sits in the program folder whatever the working directory is.
            string config = Path.GetDirectoryName(typeof(ServiceConfiguration).Assembly.Location) + '\\' + ConfigurationFile;
            // The file handle is kept for the object's lifetime, so later saves write to the same
            // file.
            _configFile = new LockedFile(config);
            if (_configFile.IsNew)
                SaveInternal();
            else
                Load();
        }

        public static string AdministratorUserName { get; private set; } 

        public string Name { get; set; }

        public int Port { get; set; }

        public string ServiceCertificateName { get; private set; }

        public string AdminUser { get; set; }

        public string AdminPassword { get; set; }

        public void Save()
        {
            SaveInternal();
        }

        public void Dispose()
        {
            if (_configFile != null)
            {
                _configFile.Dispose();
                _configFile = null;
            }
        }

        /// <summary>
        /// Any failure logs the message, releases the file and rethrows, so the constructor fails
        /// without leaving the file open.
        /// </summary>
        private void Load()
        {
            try
            {
                String buf = _configFile.Read();
                // An empty file leaves every constructor default in place.
                if (!String.IsNullOrEmpty(buf))
                {
                    XmlLoader loader = new XmlLoader(buf);
                    loader.ReadElement<String>("Name", value => Name = value);
                    loader.ReadElement<int>("Port", value => Port = value);
                    loader.ReadElement<String>("CertificateName", value => ServiceCertificateName = value);
                    // Each successful SelectElement is paired with UnselectElement, so reading
                    // returns to the enclosing element.
                    if (loader.SelectElement("Authentication"))
                    {
                        if (loader.SelectElement("User"))
                        {
                            // Decryption runs inside Load's try block. If the stored value is
                            // corrupt, the error is logged and rethrown.
                            loader.ReadAttribute<String>("ID", value => AdminUser = DWCryptography.Decrypt(value));
                            loader.ReadAttribute<String>("Password", value => AdminPassword = DWCryptography.Decrypt(value));
                            loader.UnselectElement();
                        }
                        loader.UnselectElement();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Cannot load configuration because: {0}", ex.Message);
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Rewrites the whole document from the current values, with user ID and password stored
        /// encrypted. Element names such as CertificateName must stay in step with those Load
        /// reads.
        /// </summary>
        private void SaveInternal()
        {
            XmlBuilder builder = new XmlBuilder("RepositoryRegistrationServicesConfiguration", Version);
            builder.AddElement<String>("Name", Name);
            builder.AddElement<int>("Port", Port);
            builder.AddElement<String>("CertificateName", ServiceCertificateName);
            builder.BeginElement("Authentication");
            builder.BeginElement("User");
            builder.AddAttribute<String>("ID", DWCryptography.Encrypt(AdminUser));
            builder.AddAttribute<String>("Password", DWCryptography.Encrypt(AdminPassword));
            builder.EndElement();
            builder.EndElement();

            try
            {
                // A failed write is logged to the event log and not thrown, so Save returns
                // normally either way.
                _configFile.Write(builder.Result);
            }
            catch (Exception ex)
            {
                Log.Error("Cannot save configuration because: {0}", ex.Message);
            }
        }
    }

    /// <summary>
    /// Checks client credentials against the administrator account in WindowsService.Configuration.
    /// It reads the live object, so a password set through ChangePassword applies at once.
    /// </summary>
    internal class SecurityValidator : UserNamePasswordValidator
    {
        public override void Validate(string userName, string password)
        {
            // User names match ignoring case, while passwords must match including case; with no
            // configuration, every caller is rejected.
            if (WindowsService.Configuration != null &&
                String.Compare(userName, WindowsService.Configuration.AdminUser, true) == 0 &&
                String.Compare(password, WindowsService.Configuration.AdminPassword, false) == 0)
                return;
            // The same exception covers a wrong user and a wrong password, giving the client no
            // hint which one failed.
            throw new System.IdentityModel.Tokens.SecurityTokenValidationException();
        }
    }
}
