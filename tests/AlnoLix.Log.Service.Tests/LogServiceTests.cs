/*
 * Runs the log service in-process against a configuration written to a temporary folder. It checks
 * that an entry sent through the client-side service sink reaches the service's text file, and
 * that an entry below the warning filter does not. The machine configuration is saved first. A
 * freshly read copy is then placed into the static fields the service and router use, so
 * Director.Start must come after both the save and that swap. Writes are one-way, so the test
 * polls the output file before it stops the director and asserts.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using AlnoLix.LogAPI;
using LogServiceSink = AlnoLix.Log.Service.LogServiceSink;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.Log;
using Xunit;

namespace AlnoLix.Log.Service.Tests
{
    public class LogServiceTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance, so tests never share configuration or log files; Dispose
        /// removes the whole tree.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "alnolix-logservice-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose an unused loopback port; the listener is stopped
        /// again so the service can bind that number itself.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void LogObjectSentByTheLogServerSinkIsWrittenByTheServiceTextSink()
        {
            // The machine configuration of this test: listening port, text sink and a warning filter.
            string user = Path.Combine(_folder, "user"), machine = Path.Combine(_folder, "machine"), logs = Path.Combine(_folder, "logs");
            Directory.CreateDirectory(logs);
            int port = FreePort();
            DWCoreConfiguration configuration = new DWCoreConfiguration(user, machine);
            AlnoLix.Tools.Configuration.LogService service = configuration.MachineConfiguration.LogService;
            service.ListeningPort = port;
            // The file name "service" is what the later checks combine with
            // TextPoolSink.Const_FileExtension to locate the output.
            service.LogServiceSinks.TextFileSink = new TextFileSink("service", logs, 2, 1);
            // Only entries at Warning or above should reach the text pool: the Error entry below
            // qualifies and the Debug one must be dropped.
            Filter filter = new Filter("warnings", "", LogLevelType.Warning, LogType.TextFilePool);
            filter.Enabled = true;
            service.Filters.Add(filter);
            // Saving before the second configuration object is built is what lets that object read
            // these settings back.
            configuration.MachineConfiguration.Save();

            // The service and its log router read the machine configuration from the program-data folder;
            // here they read this test's.
            DWCoreConfiguration read = new DWCoreConfiguration(user, machine);
            // Both static fields are overwritten by reflection so the service and router see this
            // test's configuration instead of loading their own; this has to happen before Start.
            typeof(DWCoreConfiguration).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, read);
            typeof(LogRouter).GetField("_config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, read);

            // Director is not public, so it is created and driven through reflection; Stop sits in
            // finally so the listener is released even if a write throws.
            Type directorType = typeof(LogServiceSink).Assembly.GetType("AlnoLix.Log.Service.Director");
            object director = Activator.CreateInstance(directorType);
            directorType.GetMethod("Start").Invoke(director, null);
            try
            {
                // The client side: 150's log service sink as LogRouter creates it for a LogServiceSink setting.
                Type clientType = typeof(LogRouter).Assembly.GetType("AlnoLix.Tools.Log.LogServiceSink");
                // The client sink wraps a LogServerSink aimed at the same port the service was
                // configured to listen on.
                ILogSink client = (ILogSink)Activator.CreateInstance(clientType, new LogServerSink("localhost", port));
                // Both entries share every source field; only level and message differ, so the
                // filter alone decides which one is written.
                client.Write(new LogObject(Environment.MachineName, "tests", 7, "tester", 100, false, LogLevelType.Error, "repository unreachable"));
                client.Write(new LogObject(Environment.MachineName, "tests", 7, "tester", 101, false, LogLevelType.Debug, "debug detail"));

                // The writes are one-way: wait until the service's cache has routed and flushed them.
                string file = Path.Combine(logs, "service" + TextPoolSink.Const_FileExtension);
                // Polls at most 60 times at 500 ms, about 30 seconds, and leaves as soon as the
                // error text appears; nothing waits for the Debug entry because it should never
                // arrive.
                for (int i = 0; i < 60 && !(File.Exists(file) && File.ReadAllText(file).Contains("repository unreachable")); i++)
                    Thread.Sleep(500);
            }
            finally
            {
                directorType.GetMethod("Stop").Invoke(director, null);
            }

            // Read after Stop; if the file never appeared, ReadAllText throws
            // FileNotFoundException and the test fails there rather than at an assertion.
            string text = File.ReadAllText(Path.Combine(logs, "service" + TextPoolSink.Const_FileExtension));
            Assert.Contains("repository unreachable", text);
            Assert.DoesNotContain("debug detail", text);
        }
    }
}
