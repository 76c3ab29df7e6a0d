/*
 * Checks that DWCoreDataConnect hands out a data object whose Login fails against a registered SQL
 * Server repository that cannot be reached. The failure must be a missing-repository exception
 * that carries its cause, and the object must stay disconnected. The registration is saved to a
 * temporary machine configuration and read back through a second configuration object before use.
 */
using System;
using System.IO;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using Xunit;

namespace AlnoLix.ServerConnect.Tests
{
    public class DWCoreDataConnectTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "alnolix-connect-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void OpeningARegisteredRepositoryWithoutItsDatabaseReportsTheMissingRepository()
        {
            // No SQL Server runs here: the registration's database refuses the connection.
            DWCoreConfiguration configuration = new DWCoreConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine"));
            configuration.MachineConfiguration.Registrations.Add("Sales", ConfigurationFactory.CreateDatabase("Sales",
                DatabaseProviderType.SqlServer2000, "Data Source=localhost;Initial Catalog=Sales;User ID=sa;Password=pw;Connect Timeout=3"));
            configuration.MachineConfiguration.Save();
            IRepositoryRegistration registration = new DWCoreConfiguration(Path.Combine(_folder, "user"), Path.Combine(_folder, "machine")).GetRepositoryRegistration("Sales");

            // Getting the data object must not throw here; the failure is expected only once Login
            // tries the database.
            IDWCoreDataObject dataObject = new DWCoreDataConnect(registration).GetDataObject();
            DWCoreMissingRepositoryException error = Assert.Throws<DWCoreMissingRepositoryException>(() => dataObject.Login(registration, "ticket", "en-US"));
            Assert.NotNull(error.InnerException);
            // After the failed login Connected must remain false, so the object is not reported as
            // usable.
            Assert.False(dataObject.Connected);
        }
    }
}
