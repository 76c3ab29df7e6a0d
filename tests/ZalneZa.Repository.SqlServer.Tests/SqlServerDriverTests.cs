using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Utils;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;
using Xunit;

namespace ZalneZa.Repository.SqlServer.Tests
{
    /// <summary>
    /// The SQL Server storage driver, loaded by name as the repository engine loads it. No SQL
    /// Server is on these machines, so nothing listens on the port the connection names.
    /// </summary>
    public class SqlServerDriverTests
    {
        [Fact]
        public void DriverLoadsByNameAndReportsTheRefusedConnection()
        {
            var builder = ConnectionStrings.GetSqlConnectionStringBuilder();
            builder.DataSource.Host = "localhost";
            builder.DataSource.Port = 1433;
            builder.InitialCatalog = "repository";
            builder.UserId = "repository";
            builder.Password = "repository";
            builder.ConnectTimeout = 2;
            var driver = new AssemblyLoader("ZalneZa.Repository.SqlServer", true, null);

            using (var connector = driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.SqlServer.SqlServerConnector", false, true, builder.GetFull(), false, null))
            {
                // Mono's client reports the refused connection without an error number, which the
                // connector hands to its exception factory.
                Assert.Throws<RepositoryDatabaseException>(() => connector.Init());
            }
            using (var admin = driver.CreateObjectByClassName<IRepositorySchemaAdministration>("ZalneZa.Repository.SqlServer.SqlServerRepositorySchemaAdministration", false, true))
            {
                Assert.Equal(ZalneZa.Common.Database.ProviderType.SqlServer, admin.Provider);
            }
        }
    }
}
