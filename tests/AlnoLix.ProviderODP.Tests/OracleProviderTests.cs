/*
 * Checks the Oracle provider without a database. The loader must return a connector from the
 * provider assembly whose Init fails with the listener exception. A descriptor with spaces must
 * parse as an advanced data source, and the options page must load a minimum pool size of 150.
 */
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
            // Comparing the assembly name proves the loader resolved the provider assembly itself
            // and not some other implementation of the interface.
            Assert.Equal("AlnoLix.ProviderODP", connector.GetType().Assembly.GetName().Name);

            connector.ConnectionString = "Data Source=localhost:1521/ORCL;User Id=dwcore;Password=pw";
            Assert.Throws<DWCoreOracleListenerIsNotSetException>(() => connector.Init("en-US"));
        }

        [Fact]
        public void ADescriptorWrittenWithSpacesIsReadAsANetServiceDescription()
        {
            // Spaces around every equals sign must not stop the descriptor from being recognised;
            // the assertions below show the host comes back upper-cased.
            var builder = new DWCoreOracleConnectionStringBuilder("Data Source=(DESCRIPTION = (ADDRESS = (PROTOCOL = TCP)(HOST = dbhost)(PORT = 1522))(CONNECT_DATA = (SERVICE_NAME = ORCL)));User Id=dwcore;Password=pw");
            Assert.True(builder.AdvanceDataSource);
            Assert.Equal("DBHOST", builder.GetOracleNetServiceDescription().Host);
            Assert.Equal(1522, builder.GetOracleNetServiceDescription().Port);
        }

        [Fact]
        public void TheOptionsPageTakesAMinimumPoolSizeAboveOneHundred()
        {
            // A NumericUpDown only holds values between its Minimum and Maximum, so 150 shows the
            // control's range reaches above 100; Find searches nested containers for the control
            // by name.
            using (var page = new uscOracleOptionsPage("Data Source=ORCL;User Id=dwcore;Password=pw;Pooling=true;Min Pool Size=150;Max Pool Size=200"))
                Assert.Equal(150m, ((System.Windows.Forms.NumericUpDown)page.Controls.Find("numMinPoolSize", true)[0]).Value);
        }
    }
}
