/*
 * Starts the registration service in process through its Windows service class by reflection. It
 * then drives that service from client configurations, from the tools configuration, and from the
 * admin console run as a separate mono process. Each test gets a fresh service in the constructor,
 * which Dispose stops, and a temporary folder for client, tools and console settings. Each test
 * adds a service configuration under a unique name, and its finally block removes it. Reload
 * builds a second client to show what the service holds, not what the writing client remembers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Log;
using ZalneZa.Repository.OldClient;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Repository.OldClient.Service;
using Xunit;

namespace ZalneZa.Repository.OldClient.Tests
{
    /// <summary>
    /// The client configuration's registration-service source, against the registration service (065) started from
    /// its own host class (WindowsService.OnStart, as mono-service starts it).
    /// </summary>
    public class RegistrationServiceClientTests : IDisposable
    {
        /// <summary>
        /// Loaded by name with throwOnError set, so a missing service assembly fails at type
        /// initialization instead of yielding null.
        /// </summary>
        private static readonly Type WindowsServiceType = Type.GetType("ZalneZa.Repository.RegistrationService.WindowsService, ZalneZa.Repository.RegistrationService", true);
        /// <summary>
        /// A temporary folder per instance; xUnit creates a new class instance for each test, so
        /// each test gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly object _service;
        private readonly int _port;

        public RegistrationServiceClientTests()
        {
            // Created only for its side effect and not kept; Dispose later closes the current
            // context through ApplicationContext.Close.
            new AdministrationContext();
            string serviceFolder = Path.GetDirectoryName(WindowsServiceType.Assembly.Location);
            // Deletes the service's config files, except its .exe.config, before the start, so the
            // service does not start with files an earlier run wrote.
            foreach (string file in Directory.GetFiles(serviceFolder, "ZalneZa.Repository.RegistrationService*.config").Where(f => !f.EndsWith(".exe.config")))
                File.Delete(file);
            // Passing true allows a non-public constructor.
            _service = Activator.CreateInstance(WindowsServiceType, true);
            // OnStart is non-public, hence the reflection call; it gets an empty argument array.
            WindowsServiceType.GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_service, new object[] { new string[0] });
            // Configuration is a static property, read with a null target; its Port is the one the
            // tests build their URLs with.
            object configuration = WindowsServiceType.GetProperty("Configuration").GetValue(null);
            _port = (int)configuration.GetType().GetProperty("Port").GetValue(configuration);
        }

        public void Dispose()
        {
            // Stops the service first, then closes the application context, then deletes the
            // temporary folder.
            WindowsServiceType.GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_service, null);
            ApplicationContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void ARegistrationIsAddedReadChangedAndRemoved()
        {
            var client = new ClientConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine"), new Callback());
            string name = "Service" + Guid.NewGuid().ToString("N");
            // The entry points the client at the in-process service on its configured port.
            IRepositoryConfiguration service = client.AddConfiguration(ConfigurationScope.Service, name, "Registration service", "http://localhost:" + _port);
            try
            {
                // Every client in these tests reaches the service as Administrator with an empty
                // password.
                service.SetAdministrationAccess("Administrator", string.Empty);
                service.Registrations.Add("Sales", ProviderType.PostgreSql, "Host=localhost;Database=sales;Username=suite;Password=suite");
                service.Save();

                // A second client reads what the service holds.
                IRepositoryConfiguration read = Reload(name);
                IRepositoryRegistrationOld sales = read.Registrations["Sales"];
                Assert.Equal(ProviderType.PostgreSql, sales.Provider);
                // The comparison ignores case, so a stored connection string that differs in case
                // from the one added still matches.
                Assert.Contains("database=sales", sales.ConnectionString, StringComparison.OrdinalIgnoreCase);
                // The registration lists only the basic authentication system, although none was
                // given when it was added.
                Assert.Equal(new[] { ZalneZa.Common.Security.AuthenticationSystems.Basic.Id }, sales.AuthenticationSystems);

                sales.Description = "Sales data";
                sales.Save();
                // Saving only the registration is enough: the fresh reload already sees the new
                // description.
                Assert.Equal("Sales data", Reload(name).Registrations["Sales"].Description);

                // Remove reports success, but the removal is saved to the service only by the
                // configuration's Save.
                Assert.True(sales.Remove());
                read.Save();
                IRepositoryConfiguration emptied = Reload(name);
                Assert.Equal(0, emptied.Registrations.Count);
                // A registration that does not exist is answered with null.
                Assert.Null(emptied.Registrations["Sales"]);
            }
            finally
            {
                // Runs whether the test passed or failed, so no entry is left behind for later
                // tests.
                client.RemoveConfiguration(ConfigurationScope.Service, name, false);
            }
        }

        [Fact]
        public void AServiceConfigurationTheClientAddsIsReadWithItsAdministratorByTheAlnoLixToolsConfiguration()
        {
            var client = new ClientConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine"), new Callback());
            string name = "Service" + Guid.NewGuid().ToString("N");
            IRepositoryConfiguration service = client.AddConfiguration(ConfigurationScope.Service, name, "Registration service", "http://localhost:" + _port);
            try
            {
                service.SetAdministrationAccess("Administrator", string.Empty);
                service.Save();

                // The repository tools (150, as the admin snap-in and the servers read it) decode the shared entry's credentials.
                var tools = new AlnoLix.Tools.Configuration.DWCoreConfiguration(Path.Combine(_folder, "tools-user"), Path.Combine(_folder, "tools-machine"));
                // The tools configuration, with its own folders, reads the administrator name from
                // the entry the client saved.
                Assert.Equal("Administrator", tools.GetConfiguration(AlnoLix.Tools.Configuration.ConfigurationScope.Service, name).AdminUserName);

                // The admin console starts with the entry present and lists it among its configuration sources.
                string tree = RunConsole("tree", out int exitCode);
                // The console reads the same entry; a zero exit code and the name at eight-space
                // indentation show that it is listed.
                Assert.Equal(0, exitCode);
                Assert.Contains("        " + name, tree);
            }
            finally
            {
                client.RemoveConfiguration(ConfigurationScope.Service, name, false);
            }
        }

        [Fact]
        public void TheAdminConsoleListsTheServicesRegistrationsAndRefusesAWrongAdministratorPassword()
        {
            var client = new ClientConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine"), new Callback());
            string name = "Service" + Guid.NewGuid().ToString("N");
            IRepositoryConfiguration service = client.AddConfiguration(ConfigurationScope.Service, name, "Registration service", "http://localhost:" + _port);
            try
            {
                service.SetAdministrationAccess("Administrator", string.Empty);
                // Registration names carry the configuration name so they stay unique on the
                // shared service.
                service.Registrations.Add("Sales" + name, ProviderType.PostgreSql, "Host=localhost;Database=sales;Username=suite;Password=suite");
                service.Registrations.Add("Stock" + name, ProviderType.PostgreSql, "Host=localhost;Database=stock;Username=suite;Password=suite");
                service.Save();

                // The snap-in reads the service's registrations through its ConfigurationService with the entry's administrator.
                string tree = RunConsole("tree", out _);
                // The service's registrations appear in the tree output at four-space indentation.
                Assert.Contains("    Sales" + name, tree);
                Assert.Contains("    Stock" + name, tree);

                // The service's password changes; the entry the console reads keeps the old one, which the service refuses.
                service.ChangeAdministrationCredentials(string.Empty, "changed");
                // Quoted so the console receives the path as one argument.
                string path = "\"Utilities/Configurations/Sources/" + name + "\"";
                string refresh = RunConsole("select " + path + " menu " + path + " Refresh", out _);
                // Only the service's password changed, so the entry's stored empty password is
                // refused and Refresh reports the service as unreachable.
                Assert.Contains("Error: The registration service http://localhost:" + _port + " cannot be accessed.", refresh);
                // The same password typed in the snap-in's credentials page is refused by the code as it is taken.
                var tools = new AlnoLix.Tools.Configuration.DWCoreConfiguration(Path.Combine(_folder, "tools-user"), Path.Combine(_folder, "tools-machine"));
                // The tools configuration refuses the old empty password as soon as it is set.
                Assert.Throws<AlnoLix.Tools.SSO.Exceptions.WrongUsernamePasswordException>(() => tools.GetConfiguration(AlnoLix.Tools.Configuration.ConfigurationScope.Service, name).SetAdministrationAccess("Administrator", string.Empty));
            }
            finally
            {
                client.RemoveConfiguration(ConfigurationScope.Service, name, false);
            }
        }

        private string RunConsole(string arguments, out int exitCode)
        {
            // Climbs four levels from the test output folder to a console host built in Debug, so
            // the host must sit at that path.
            string host = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/AdminSnapIn.Host/bin/Debug/AdminSnapIn.Host.exe"));
            var start = new ProcessStartInfo("mono", "\"" + host + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            // Pointing XDG_CONFIG_HOME into the test folder keeps the console's settings apart
            // from the user's and from other tests.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(_folder, "console");
            using (Process console = Process.Start(start))
            {
                // Output is read to the end before waiting, so the child cannot stall on a full
                // pipe.
                string output = console.StandardOutput.ReadToEnd();
                // Waits at most 60 seconds, so a hung console fails the test instead of blocking
                // it.
                Assert.True(console.WaitForExit(60000));
                exitCode = console.ExitCode;
                return output;
            }
        }

        private IRepositoryConfiguration Reload(string name)
        {
            var client = new ClientConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine"), new Callback());
            // A new client over the same folders finds the entry the writing client saved, then
            // sets credentials and refreshes it from the service.
            IRepositoryConfiguration configuration = client.GetConfiguration(ConfigurationScope.Service, name);
            configuration.SetAdministrationAccess("Administrator", string.Empty);
            configuration.Refresh();
            return configuration;
        }

        /// <summary>
        /// The client runs in the repository's administration, which reads and writes all registrations.
        /// </summary>
        private sealed class AdministrationContext : ApplicationContext
        {
            public AdministrationContext()
                : base(Applications.Get(ApplicationRealm.Repository, ApplicationType.Administration),
                       new FileLogClient { LogFileFolder = Path.GetTempPath(), Level = LogLevel.Error })
            {
            }

            protected override string RegistryRootPath
            {
                // A null root path gives the context no registry location.
                get { return null; }
            }

            protected override IApplicationInfo CreateApplicationInfo()
            {
                return new HostInfo();
            }
        }

        private sealed class HostInfo : ApplicationInfo
        {
            protected override Version GetVersion()
            {
                // The version reported is the test assembly's own.
                return typeof(HostInfo).Assembly.GetName().Version;
            }
        }

        private class Callback : IOldClientCallback
        {
            public IEnumerable<ObjectId> GetSsoProviders(ObjectId repositoryId)
            {
                // No SSO providers are offered: every repository gets null.
                return null;
            }
        }
    }
}
