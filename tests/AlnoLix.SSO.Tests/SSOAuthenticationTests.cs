/*
 * Checks that an SSO login against a registration whose SQL Server endpoint has no listener ends
 * in a missing-repository exception wrapping the library's own exception. The registration is
 * saved into a temporary machine configuration and read back through a second configuration
 * object, so the login uses the persisted form.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using AlnoLix.Tools.Configuration;
using Xunit;

namespace AlnoLix.SSO.Tests
{
    public class SSOAuthenticationTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance keeps configuration files apart; Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "SSOAuthenticationTests" + Guid.NewGuid().ToString("N"));
        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        // A port on this machine that nothing listens on.
        private static int ClosedPort()
        {
            // Port 0 lets the OS pick a free loopback port; once the listener stops, nothing
            // listens there, so a connection is refused instead of waiting.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void LoginWithAnUnreachableRepositoryEndsInTheConnectionError()
        {
            string user = Path.Combine(_folder, "user"), machine = Path.Combine(_folder, "machine");
            DWCoreConfiguration configuration = new DWCoreConfiguration(user, machine);
            // The closed port follows the host after a comma, SQL Server's host,port form, and the
            // two-second timeout keeps the failure quick.
            configuration.MachineConfiguration.Registrations.Add("Sso", ConfigurationFactory.CreateDatabase("Sso", DatabaseProviderType.SqlServer2000,
                "Data Source=localhost," + ClosedPort() + ";Initial Catalog=Sso;User ID=sa;Password=secret;Connect Timeout=2"));
            configuration.MachineConfiguration.Save();
            IRepositoryRegistration registration = new DWCoreConfiguration(user, machine).GetRepositoryRegistration("Sso");

            // SQL Server is not here: the SSO database connection fails and the library reports the repository as missing.
            var error = Assert.Throws<AlnoLix.Tools.DWCoreMissingRepositoryException>(() => new SSOAuthentication(registration).Login("alice", "secret"));
            // IsType checks the exact type, so an inner exception of a type derived from
            // DWCoreException would fail this assertion.
            Assert.IsType<AlnoLix.Tools.DWCoreException>(error.InnerException);
        }
    }
}
