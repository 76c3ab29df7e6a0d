using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Utils;
using ZalneZa.Repository.Connector;
using Xunit;

namespace ZalneZa.Repository.Oracle.Tests
{
    /// <summary>
    /// The Oracle storage driver, loaded by name as the repository engine loads it. No Oracle server
    /// is on these machines: the client stand-in refuses every connection with ORA-12541.
    /// </summary>
    public class OracleDriverTests
    {
        [Fact]
        public void DriverLoadsByNameAndReportsTheRefusedConnection()
        {
            var builder = ConnectionStrings.GetOracleConnectionStringBuilder();
            builder.DataSource.Host = "localhost";
            builder.DataSource.Port = 1521;
            builder.UserId = "repository";
            builder.Password = "repository";
            var driver = new AssemblyLoader("ZalneZa.Repository.Oracle", true, null);

            using (var connector = driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.Oracle.OracleConnector", false, true, builder.GetFull(), false, null))
            {
                // ORA-12541 (no listener) is the connector's DatabaseNotExistException.
                Assert.Throws<DatabaseNotExistException>(() => connector.Init());
            }
            using (var admin = driver.CreateObjectByClassName<IRepositorySchemaAdministration>("ZalneZa.Repository.Oracle.OracleRepositorySchemaAdministration", false, true))
            {
                Assert.Equal(ZalneZa.Common.Database.ProviderType.Oracle, admin.Provider);
            }
        }
    }
}
