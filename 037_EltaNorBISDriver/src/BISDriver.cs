/*
 * Creates BIS connections for the host and routes error reports to the root message stack. When a
 * driver bridge is present, each new connection is wrapped in a bridge connection. Load finds the
 * Java runtime and provider files, reads optional heap sizes from the registry, initializes the
 * static ServicesFactory and records the version. BISConnection.Connect calls Load once and then
 * requires later connections to match that version. Dispose shuts down the shared factory.
 */
using System;
using System.Collections.Generic;
using Dorveren.Reporting.DataProvider;
using Microsoft.Win32;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.BIS;

namespace EltaNor.BISDriver
{
    /// <summary>
    /// IErrorReporter is implemented so that Load can pass this driver to
    /// ServicesFactory.Initialize as its error sink.
    /// </summary>
    internal class BISDriver : IDatabaseDriver, IErrorReporter
    {
        private readonly IObjectModelRoot root;
        private readonly IDatabaseDriverBridge bridge;
        
        /// <summary>
        /// Assigned only in Load, after the factory initializes successfully.
        /// </summary>
        private ProviderVersion version;

        public BISDriver(IObjectModelRoot _root, IDatabaseDriverBridge _bridge)
        {
            this.root = _root;
            this.bridge = _bridge;
        }

        public DatabaseDriverType Type { get { return DatabaseDriverType.BIS; } }

        public List<string> Servers { get { return null; } }

        public IDatabaseConnection CreateConnection(Guid id, string name)
        {
            BISConnection connection = new BISConnection(this, id, name);

            if (this.bridge != null)
            {
                // A null bridge connection makes CreateConnection return null. The as cast below
                // leaves the connection without a bridge if the result is not an
                // IBISConnectionBridge.
                IDatabaseConnectionBridge connectionBridge = this.bridge.BridgeConnection(connection);

                if (connectionBridge == null)
                    return null;

                connection.SetConnectionBridge(connectionBridge as IBISConnectionBridge);
            }

            return connection;
        }

        public void Dispose()
        {
            // Disposes the static factory, which is shared by every connection this driver
            // created.
            ServicesFactory.Dispose();
        }

        // IErrorReporter implementation

        public void Error(Exception e)
        {
            root.MessageStack.Add(e);
        }

        public void Error(string error)
        {
            root.MessageStack.Add(MessageLevel.Error, error);
        }

        public void Warning(string warning)
        {
            root.MessageStack.Add(MessageLevel.Warning, warning);
        }

        public void Information(string information)
        {
            root.MessageStack.Add(MessageLevel.Information, information);
        }

        // BISDriver specific methods

        public IObjectModelRoot Root { get { return this.root; } }

        public ProviderVersion Version { get { return version; } }

        public bool Load(ProviderVersion providerVersion)
        {
            // Load reports failure by throwing, not by returning false.
            JavaVersionDescriptor javaVersion = root.ApplicationInfo.PreferredJavaVersion;

            if (javaVersion == null)
                throw new InvalidOperationException("BISDriver: Required version of Java Virtual Machine is not available on this system.");

            // The folder name is appended directly, so ApplicationInfo.Path must already end with
            // a separator.
            string providerPath = root.ApplicationInfo.Path + "PMDataProvider";

            if (!System.IO.Directory.Exists(providerPath))
                throw new InvalidOperationException("BISDriver: PM Data Provider support files are not available on this system.");

            FactoryParameters parameters = new FactoryParameters(providerVersion, javaVersion.Path, providerPath);

            try
            {
                RegistryKey settingsKey = null;

                // The settings key depends on the application type. Any other type reads no heap
                // settings.
                if (root.ApplicationInfo.Type == ApplicationType.eMM || root.ApplicationInfo.Type == ApplicationType.WebServer)
                    settingsKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(root.ApplicationInfo.RegistryRoot + "\\Settings");
                else if (root.ApplicationInfo.Type == ApplicationType.iRXDesktop)
                    settingsKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(root.ApplicationInfo.RegistryRoot + "\\" + root.ApplicationInfo.ShortVersion);

                if (settingsKey != null)
                {
                    // Missing values give 0. Any registry or cast error is swallowed by the empty
                    // catch, leaving the FactoryParameters heap values untouched.
                    parameters.JavaHeapMinimumSize = (int)settingsKey.GetValue("JavaMinimumMemory", 0);
                    parameters.JavaHeapMaximumSize = (int)settingsKey.GetValue("JavaMaximumMemory", 0);
                }
            }
            catch { }

            if (!ServicesFactory.Initialize(parameters, this))
                throw new InvalidOperationException("BISDriver: Services factory initialization failed.");

            this.version = providerVersion;

            return true;
        }

        public static void TestBISProxyAvailability()
        {
            // Referencing the type makes the runtime resolve its assembly, so a missing assembly
            // surfaces as an exception to the caller.
            Type test = typeof(ServicesFactory);

            if (test == null)
                throw new InvalidOperationException();
        }
    }
}
