using AlnoLix.ProviderODP;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.ServerLibrary;
using Xunit;

namespace AlnoLix.ProviderODP.Tests
{
    public class OracleProviderTests
    {
        [Fact]
        public void OracleLoaderLoadsTheProviderByNameAndItsConnectionEndsAtTheMissingListener()
        {
            // No Oracle runs here: the Oracle.DataAccess stand-in refuses the connection with ORA-12541.
            IDatabaseConnector connector = OracleLoader.GetConnector();
            Assert.Equal("AlnoLix.ProviderODP", connector.GetType().Assembly.GetName().Name);

            connector.ConnectionString = "Data Source=localhost:1521/ORCL;User Id=dwcore;Password=pw";
            Assert.Throws<DWCoreOracleListenerIsNotSetException>(() => connector.Init("en-US"));
        }
    }
}
