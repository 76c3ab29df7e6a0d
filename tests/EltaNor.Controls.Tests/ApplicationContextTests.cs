using System;
using System.IO;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tools.Configuration;
using EltaNor.Common;
using EltaNor.Common.Tests;
using Xunit;
using ZalneZa.Common;
using ApplicationContext = EltaNor.Common.ApplicationContext;
using ApplicationType = EltaNor.Common.ApplicationType;
using ZalneZaContext = ZalneZa.Common.Application.ApplicationContext;

namespace EltaNor.Controls.Tests
{
    public class ApplicationContextTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "eltanor-controls-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            ZalneZaContext.Close();
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheContextStartsTheModelAndALogonToAnUnreachableStoreEndsInItsOwnError()
        {
            // The user's configuration stands in a folder of the test's own; its one store's database is not reachable.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
            new ClientProgramContext(_folder);
            IRepositoryConfiguration user = DWCoreConfiguration.Singleton.UserConfiguration;
            user.Registrations.Add("Sales", ConfigurationFactory.CreateDatabase("Sales", DatabaseProviderType.SqlServer2000,
                "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=3"));
            user.Save();

            ApplicationContext context = new ApplicationContext(ApplicationType.Desktop, null, null, IntPtr.Zero);
            Assert.NotNull(context.CommonObjectStores["SALES"]);
            Assert.NotNull(context.Messages);
            Assert.NotNull(context.ApplicationHelp.HelpPath);

            // A store that is not registered is reported (kept on the stack, not shown) and gives no connection.
            Assert.Null(context.WithNoMessages(() => context.CreateConnection("Purchases", "admin", "secret")));
            Assert.Contains(context.MessageStack, m => m.Text == "The repository 'Purchases' is not registered.");

            // The logon loads the security subsystem (EltaNor.SecurityObjectModel) by name and then ends in the repository's
            // own error, which the context turns into its message and no connection.
            Assert.Null(context.CreateConnection("Sales", "admin", "secret"));
            Assert.DoesNotContain(context.MessageStack, m => m.Text == "Cannot install security subsystem.");
            Assert.Contains(context.MessageStack, m => m.Text == "The repository could not be reached.");
        }
    }
}
