/*
 * Checks that logging on to a store registered in the user's configuration fails with the object
 * model's own error when the security subsystem cannot be loaded. The test writes a one-store
 * configuration into a temporary folder, builds a desktop root on it and finds the store by an
 * upper-case name. It expects the logon to throw and to leave a message on the root's stack, and
 * it expects LoggedOn to be raised anyway, without a connection.
 */
using System;
using System.IO;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tools.Configuration;
using EltaNor.Common;
using Xunit;
using ZalneZa.Common;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Common.Tests
{
    public class ObjectModelTests : IDisposable
    {
        // The application's context derives from the root as the client's (182) does.
        private sealed class ClientRoot : ObjectModelRoot
        {
            public ClientRoot(ApplicationType type)
            {
                Initialize(type, null, null, null);
            }

            public override object GetService(Type serviceType)
            {
                // The root offers no services, so every service type it is asked for gives null.
                return null;
            }
        }

        /// <summary>
        /// Each test instance gets a fresh folder, which keeps the configuration written here apart
        /// from other runs; Dispose removes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-common-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The ZalneZa application context is closed first, since only one may be open at a
            // time and the next test creates its own.
            ZalneZaContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void LogonToARegisteredStoreWithoutTheSecuritySubsystemEndsInTheModelsError()
        {
            // The user's configuration stands in a folder of the test's own; its one store's database is not reachable.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            // The context is created only for its effect on the process; the instance is not kept.
            new ClientProgramContext(_folder);
            IRepositoryConfiguration user = DWCoreConfiguration.Singleton.UserConfiguration;
            user.Registrations.Add("Sales", ConfigurationFactory.CreateDatabase("Sales", DatabaseProviderType.SqlServer2000,
                "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=3"));
            user.Save();

            ObjectModelRoot root = new ClientRoot(ApplicationType.Desktop);
            // The store was registered as Sales and is found as SALES, so the lookup ignores case.
            ICommonObjectStore cos = root.CommonObjectStores["SALES"];
            Assert.NotNull(cos);
            COSConnectionEventArgs loggedOn = null;
            cos.LoggedOn += (sender, e) => loggedOn = e;

            // The security subsystem (EltaNor.SecurityObjectModel) is loaded by name before the logon and is not beside the model.
            InvalidOperationException error = Assert.Throws<InvalidOperationException>(() => cos.Logon("admin", "secret"));
            Assert.Equal("Error installing security subsystem.", error.Message);
            Assert.Contains(root.MessageStack, m => m.Text == "Cannot install security subsystem.");
            // LoggedOn is raised even though the logon failed, and its connection is null.
            Assert.NotNull(loggedOn);
            Assert.Null(loggedOn.Connection);
        }
    }
}
