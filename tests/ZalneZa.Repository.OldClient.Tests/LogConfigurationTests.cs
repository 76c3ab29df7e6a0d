using System.Net;
using System.Net.Sockets;
using AlnoLix.LogAPI;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.OldClient.Configuration;
using Xunit;

namespace ZalneZa.Repository.OldClient.Tests
{
    /// <summary>
    /// The Log section of the client configuration, as the administration edits it: a filter's IDs and the log
    /// service a filter writes to.
    /// </summary>
    public class LogConfigurationTests
    {
        [Fact]
        public void AFilterKeepsItsIDsWhenNewIDsAreRefused()
        {
            var filter = new Filter("Repository", null, LogLevelType.Error, LogType.TextFilePool);
            filter.IDs.DisplayName = "1-10;20";

            Assert.Throws<RepositoryRegistrationConfigurationException>(() => filter.IDs.DisplayName = "-5");
            Assert.Equal("1-10;20", filter.IDs.DisplayName);
        }

        [Fact]
        public void AnUnreachableLogServiceFailsItsTest()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.False(new LogServerSink("localhost", closedPort).TestLogService());
        }
    }
}
