/*
 * Runs as an operating system service that hosts the registration services over WCF. OnStart loads
 * the service configuration and picks the first free TCP port at or above the configured one,
 * saving it back if it changed. It then opens a host on localhost with a registration endpoint, a
 * configuration endpoint and a metadata endpoint, and finally loads the registrations. OnStop
 * disposes the configuration and the registrations and closes the host.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Security;
    using System.ServiceProcess;
    using System.Threading;

    internal class WindowsService : ServiceBase
    {
        private ServiceHost _host;

        public WindowsService()
        {
            ServiceName = "DorverenRepositoryRegistrationService";
        }

        public static void Main(string[] args)
        {
            ServiceBase.Run(new WindowsService());
        }

        public static ServiceConfiguration Configuration
        {
            get;
            private set;
        }

        public static RepositoryRegistrations Registrations
        {
            get;
            private set;
        }

        protected override void OnStart(string[] args)
        {
            // Closes a host left over from an earlier start before building a new one.
            if (_host != null)
            {
                _host.Close();
                _host = null;
            }

            try
            {
                Configuration = new ServiceConfiguration();
                int port = FindNextAvailablePort(Configuration.Port);
                if (port == -1)
                {
                    throw new InvalidOperationException("Cannot find any free port to run the service.");
                }

                // Saving the chosen port makes later starts try it first. For example, if 8080 is
                // configured and busy and 8081 is free, 8081 is stored.
                if (Configuration.Port != port)
                {
                    Configuration.Port = port;
                    Configuration.Save();
                }

                string address = string.Format("http://localhost:{0}/{1}", Configuration.Port, "Repository");
                _host = new ServiceHost(typeof(RepositoryRegistrationServices), new Uri(address));
                // Publishes service metadata over HTTP GET at the base address.
                _host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });

                // The behaviors collection holds at most one item per type, so an existing debug
                // behavior is reused rather than added a second time.
                ServiceDebugBehavior debug = _host.Description.Behaviors[typeof(ServiceDebugBehavior)] as ServiceDebugBehavior;
                if (debug == null)
                {
                    debug = new ServiceDebugBehavior();
                    _host.Description.Behaviors.Add(debug);
                }

                // Clients receive exception details inside faults.
                debug.IncludeExceptionDetailInFaults = true;

                ServiceCredentials credentials = new ServiceCredentials();
                credentials.UserNameAuthentication.UserNamePasswordValidationMode = UserNamePasswordValidationMode.Custom;
                credentials.UserNameAuthentication.CustomUserNamePasswordValidator = new SecurityValidator();
                // Finds the certificate by subject name in the local machine's trusted root store.
                // If none matches, this throws and the start fails through the catch below.
                credentials.ServiceCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.Root, X509FindType.FindBySubjectName, Configuration.ServiceCertificateName);
                _host.Description.Behaviors.Add(credentials);

                // Mono's WCF has no message security with Windows credentials, which the default
                // binding asks for, so the registration endpoint runs without security.
                WSHttpBinding binding = new WSHttpBinding(SecurityMode.None);
                _host.AddServiceEndpoint(typeof(IRepositoryRegistrationService), binding, "RegistrationService");

                // The configuration endpoint gets its own binding with user name credentials,
                // which the custom validator checks. Mono's WCF has no secure conversation session
                // and no service credential negotiation: each message carries the user name token,
                // encrypted for the service certificate that the client holds.
                binding = new WSHttpBinding();
                binding.Security.Mode = SecurityMode.Message;
                binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                binding.Security.Message.EstablishSecurityContext = false;
                binding.Security.Message.NegotiateServiceCredential = false;
                _host.AddServiceEndpoint(typeof(IRepositoryConfigurationService), binding, "ConfigurationService");

                // Metadata exchange endpoint, used by clients that generate proxies.
                _host.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");
                _host.Open();

                // A registrations file that cannot be read throws here and fails the start through
                // the catch below.
                Registrations = new RepositoryRegistrations();
                Log.Information("Repository registration service has started successfully on port {0}.", Configuration.Port);
            }
            catch (Exception ex)
            {
                Log.Error("Unable to start the repository services. Reason: {0}", ex.Message);
                // Rethrowing makes the service controller report the start as failed.
                throw;
            }
        }

        protected override void OnStop()
        {
            if (Configuration != null)
            {
                Configuration.Dispose();
                Configuration = null;
            }

            // Disposing the registrations releases the lock on their file.
            if (Registrations != null)
            {
                Registrations.Dispose();
                Registrations = null;
            }

            if (_host != null)
            {
                _host.Close();
                _host = null;
                Log.Information("Repository registration service has stopped successfully.");
            }
        }

        /// <summary>
        /// Scans upward from startPort against one snapshot of active TCP listeners. For example,
        /// with listeners on 8080 and 8081 and a startPort of 8080, it returns 8082. It returns -1
        /// only when every port from startPort through 65535 is taken. A port counts as free only
        /// if nothing listens on it at scan time.
        /// </summary>
        private int FindNextAvailablePort(int startPort)
        {
            int port = startPort - 1;
            bool free;

            // A machine-wide named mutex serializes the scan among processes that use the same
            // name. It is held only during the scan, not until the port is bound.
            Mutex mutex = new Mutex(false, "Global/8875BD8E-4D5B-11DE-B2F4-691756D89593");
            mutex.WaitOne();
            try
            {
                IPEndPoint[] listeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
                do
                {
                    port++;
                    free = !listeners.Any(endPoint => endPoint.Port == port);
                }
                while (!free && port < 65535);

                if (!free)
                {
                    return -1;
                }

                return port;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    }
}
