/*
 * Tests the repository registration service end to end. Reflection creates the service's
 * non-public host class and calls its OnStart and OnStop. Tests then talk to it over HTTP with WCF
 * channels built from the service contracts. xUnit creates a new instance for every fact, so each
 * fact starts its own host: the constructor deletes leftover registration config files, keeping
 * only .exe.config, and Dispose stops the host. The port is read from the host's static
 * Configuration after each start. There are two endpoints. The registration listing is unsecured,
 * while the configuration endpoint uses message security with the "administrator" user name, its
 * password and the service certificate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ZalneZa.Repository.RegistrationService;
using ZalneZa.Repository.Sso;
using Xunit;

namespace ZalneZa.Repository.RegistrationService.Tests
{
    /// <summary>
    /// The registration service started from its own host class (WindowsService.OnStart, as mono-service starts it),
    /// called over HTTP by a plain WCF client built from the service's contracts.
    /// </summary>
    public class RegistrationServiceTests : IDisposable
    {
        private const string CertificateName = "Dorveren_Repository_Registration_Service";
        /// <summary>
        /// The host class is not public, so it is found by its full name in the service assembly.
        /// </summary>
        private static readonly Type WindowsServiceType = typeof(RepositoryRegistration).Assembly.GetType("ZalneZa.Repository.RegistrationService.WindowsService");
        private static readonly string Folder = Path.GetDirectoryName(typeof(RepositoryRegistration).Assembly.Location);
        /// <summary>
        /// Null when no matching certificate is installed; Configuration would then fail on
        /// _certificate.RawData.
        /// </summary>
        private readonly X509Certificate2 _certificate = FindCertificate();
        private object _service;
        private int _port;

        public RegistrationServiceTests()
        {
            // Removing these files makes each fact start from the service's defaults, including an
            // empty administrator password.
            foreach (string file in Directory.GetFiles(Folder, "ZalneZa.Repository.RegistrationService*.config").Where(f => !f.EndsWith(".exe.config")))
            {
                File.Delete(file);
            }
            Start();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Start()
        {
            // Passing true allows the non-public constructor to be used.
            _service = Activator.CreateInstance(WindowsServiceType, true);
            WindowsServiceType.GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_service, new object[] { new string[0] });
            // Configuration is static (GetValue(null)) and is read only after OnStart, so the port
            // is the one the running host uses.
            object configuration = WindowsServiceType.GetProperty("Configuration").GetValue(null);
            _port = (int)configuration.GetType().GetProperty("Port").GetValue(configuration);
        }

        private void Stop()
        {
            WindowsServiceType.GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_service, null);
        }

        /// <summary>
        /// The service certificate the host looks up (LocalMachine\Root, by subject name), with its key in Mono's
        /// machine key store; .ci/run makes it before the tests start.
        /// </summary>
        private static X509Certificate2 FindCertificate()
        {
            var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // FindBySubjectName with validOnly false also matches a certificate that does not
                // chain to a trusted root. FirstOrDefault yields null if none is found.
                return store.Certificates.Find(X509FindType.FindBySubjectName, CertificateName, false).Cast<X509Certificate2>().FirstOrDefault();
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// A client of one endpoint. Mono's HTTP bindings carry no session, so the contract is taken with
        /// SessionMode.Allowed, as the repository client (062) declares it.
        /// </summary>
        private T Client<T>(string endpoint, Binding binding, Action<ChannelFactory<T>> credentials = null)
        {
            // The DNS identity is the certificate name, so the client expects the service to
            // present a certificate for that name.
            var factory = new ChannelFactory<T>(binding, new EndpointAddress(new Uri("http://localhost:" + _port + "/Repository/" + endpoint), new DnsEndpointIdentity(CertificateName)));
            factory.Endpoint.Contract.SessionMode = SessionMode.Allowed;
            // The optional hook runs before CreateChannel, which is when the factory's credentials
            // must already be set.
            credentials?.Invoke(factory);
            return factory.CreateChannel();
        }

        private IRepositoryRegistrationService Registrations()
        {
            return Client<IRepositoryRegistrationService>("RegistrationService", new WSHttpBinding(SecurityMode.None));
        }

        private IRepositoryConfigurationService Configuration(string password)
        {
            // With no security context and no negotiation, every message is secured directly
            // against a service certificate the client already holds.
            var binding = new WSHttpBinding(SecurityMode.Message);
            binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
            binding.Security.Message.EstablishSecurityContext = false;
            binding.Security.Message.NegotiateServiceCredential = false;
            return Client<IRepositoryConfigurationService>("ConfigurationService", binding, factory =>
            {
                factory.Credentials.UserName.UserName = "administrator";
                factory.Credentials.UserName.Password = password;
                // A copy built from RawData holds only the public certificate, which is all the
                // client needs to encrypt for the service.
                factory.Credentials.ServiceCertificate.DefaultCertificate = new X509Certificate2(_certificate.RawData);
            });
        }

        [Fact]
        public void ARegistrationIsAddedReadChangedAndRemoved()
        {
            // The empty string is the starting administrator password, since the constructor
            // removed any saved configuration.
            IRepositoryConfigurationService configuration = Configuration(string.Empty);
            configuration.AddRegistration(new RepositoryRegistration { Name = "Sales", Description = "Sales data", Definition = "<Repository Database='sales' />" });

            RepositoryRegistrationInfo added = Registrations().GetRegistrations().Single();
            Assert.Equal("Sales", added.Name);
            // No authentication systems were given, so the registration lists the basic SSO
            // provider.
            Assert.Equal(new[] { SsoDefinition.BasicSsoProviderType }, added.AuthenticationSystems);

            // Updating in Definition mode replaces the name as well, as the check after the
            // restart shows.
            configuration.UpdateRegistration("Sales", new RepositoryRegistration { Name = "Finance", Description = "Finance data", Definition = "<Repository Database='finance' />" }, RegistrationUpdateMode.Definition);
            // Read again after a restart: the registrations file holds the change.
            Stop();
            Start();
            // A new client is needed, because Start may assign a different port and the earlier
            // channel pointed at the stopped host.
            RepositoryRegistration changed = Configuration(string.Empty).GetAllRegistrations().Single();
            Assert.Equal(new[] { "Finance", "Finance data", "<Repository Database='finance' />" }, new[] { changed.Name, changed.Description, changed.Definition });

            // Rebuilt for the same reason: the earlier configuration channel belonged to the host
            // before the restart.
            configuration = Configuration(string.Empty);
            configuration.RemoveRegistration("Finance");
            Assert.Empty(Registrations().GetRegistrations());
            // Removing a name that is no longer present faults with this message.
            Assert.Equal("Registration not found", Assert.ThrowsAny<FaultException>(() => configuration.RemoveRegistration("Finance")).Message);
        }

        [Fact]
        public void RegistrationsAreListedByApplicationAndThePasswordIsChanged()
        {
            Guid bi = Guid.NewGuid();
            IRepositoryConfigurationService configuration = Configuration(string.Empty);
            configuration.AddRegistration(new RepositoryRegistration { Name = "BI", Applications = new List<Guid> { bi } });
            configuration.AddRegistration(new RepositoryRegistration { Name = "Other", Applications = new List<Guid> { Guid.NewGuid() } });
            configuration.AddRegistration(new RepositoryRegistration { Name = "Shared" });

            // A registration without applications is open to every application.
            Assert.Equal(new[] { "BI", "Shared" }, Registrations().GetRegistrationsByApplication(bi).Select(r => r.Name).OrderBy(n => n));
            // Guid.Empty matches no application list, so only the unrestricted registration is
            // returned.
            Assert.Equal(new[] { "Shared" }, Registrations().GetRegistrationsByApplication(Guid.Empty).Select(r => r.Name));

            // A wrong current password faults and leaves the password unchanged; the next line
            // then changes it from the empty default.
            Assert.Equal("Wrong password", Assert.ThrowsAny<FaultException>(() => configuration.ChangePassword("Administrator", "guess", "secret")).Message);
            configuration.ChangePassword("Administrator", string.Empty, "secret");

            Assert.Equal(3, Configuration("secret").GetAllRegistrations().Count);
            // The old empty password is now refused during message security, before the call
            // reaches the service, so it surfaces as a CommunicationException rather than an
            // application fault.
            Assert.ThrowsAny<CommunicationException>(() => Configuration(string.Empty).GetAllRegistrations());
        }

        [Fact]
        public void ARegistrationsFileWithADuplicateNameStopsTheStartAndIsKept()
        {
            IRepositoryConfigurationService configuration = Configuration(string.Empty);
            configuration.AddRegistration(new RepositoryRegistration { Name = "Sales" });
            configuration.AddRegistration(new RepositoryRegistration { Name = "Finance" });
            Stop();
            string file = Path.Combine(Folder, "ZalneZa.Repository.RegistrationService.Registrations.config");
            // Renaming Finance to Sales leaves two registrations named Sales in the file.
            string registrations = File.ReadAllText(file).Replace("Finance", "Sales");
            // File.ReadAllText detects the UTF-16 byte order mark, so the check at the end reads
            // back the same text that was written.
            File.WriteAllText(file, registrations, System.Text.Encoding.Unicode);

            // The service does not run with the part of the file read before the duplicate, whose next save would drop the rest.
            Assert.Throws<TargetInvocationException>(() => Start());
            // The failed start left the file exactly as written.
            Assert.Equal(registrations, File.ReadAllText(file));
        }
    }
}
