/*
 * Loads the Oracle provider assembly on first use and creates its administration, connector,
 * connection-string-builder and replication objects by type name through reflection. Each public
 * factory calls AssureDriverLoader first, so _driver is set before CreateInstance runs.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.Reflection;

    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Administration;
    using AlnoLix.ServerAPI.Database;

    using Provider = AlnoLix.ServerAPI.Provider;

    public static class OracleLoader
    {
        private const string DriverAssembly = "AlnoLix.ProviderODP";
        private const string AdministrationClass = "AlnoLix.ProviderODP.OracleAdministration";
        private const string ConnectorClass = "AlnoLix.ProviderODP.OracleOPDConnector";
        private const string ConnectionStringBuilderClass = "AlnoLix.ProviderODP.OracleConnectionStringBuilder";
        private const string ReplicationClass = "AlnoLix.ProviderODP.OracleReplicationConnect";


        /// <summary>
        /// Cached provider assembly. It is null until the first factory call loads it, and every
        /// later call reuses it.
        /// </summary>
        private static Assembly _driver;

        public static Provider.IDatabaseConnector GetConnector()
        {
            AssureDriverLoader();
            // CreateInstance returns null when the type is not found, and the as cast gives null
            // when the object lacks the interface. Callers can therefore receive null.
            return _driver.CreateInstance(ConnectorClass) as Provider.IDatabaseConnector;
        }

        public static Provider.IDatabaseConnector GetConnector(string connectionString)
        {
            AssureDriverLoader();
            // The type lookup ignores case and passes connectionString to a one-argument
            // constructor.
            return _driver.CreateInstance(ConnectorClass, true, BindingFlags.CreateInstance, null, new object[] { connectionString }, null, null) as Provider.IDatabaseConnector;
        }

        public static IDatabaseAdministration GetDatabaseAdmin()
        {
            AssureDriverLoader();
            return _driver.CreateInstance(AdministrationClass) as IDatabaseAdministration;
        }

        public static IConnectionStringBuilder GetConnectionStringBuilder(string connectionString)
        {
            AssureDriverLoader();
            // A null or empty string uses the parameterless constructor instead.
            if (string.IsNullOrEmpty(connectionString))
                return _driver.CreateInstance(ConnectionStringBuilderClass) as IConnectionStringBuilder;

            return _driver.CreateInstance(ConnectionStringBuilderClass, true, BindingFlags.CreateInstance, null, new object[] { connectionString }, null, null) as IConnectionStringBuilder;
        }

        public static Provider.IReplicationConnect GetReplicationConnection()
        {
            AssureDriverLoader();

            // Unlike the other factories, this one uses a direct cast, so an object of the wrong
            // type throws InvalidCastException instead of returning null.
            Provider.IReplicationConnect replica = (Provider.IReplicationConnect)_driver.CreateInstance(ReplicationClass);
            return replica;
        }

        private static void AssureDriverLoader()
        {
            if (_driver == null)
            {
                try
                {
                    Assembly currentAssembly = Assembly.GetExecutingAssembly();
                    byte[] publicKey = currentAssembly.GetName().GetPublicKey();
                    // A signed assembly loads the provider by swapping the simple name inside its
                    // own full name, keeping version, culture and public key token. For example,
                    // "Name, Version=v, Culture=c, PublicKeyToken=t" becomes "AlnoLix.ProviderODP,
                    // Version=v, Culture=c, PublicKeyToken=t". An unsigned build looks for the
                    // provider classes in this assembly itself.
                    if (publicKey != null && publicKey.Length > 0)
                    {
                        String driverName = currentAssembly.FullName.Replace(currentAssembly.GetName().Name, DriverAssembly);
                        _driver = Assembly.Load(driverName);
                    }
                    else
                    {
                        _driver = currentAssembly;
                    }
                }
                catch (Exception)
                {
                    // Any load failure is reported as the provider-missing exception naming the
                    // provider DLL.
                    throw new AlnoLix.Tools.DWCoreOracleProviderMissingException("AlnoLix.ProviderODP.dll");
                }
            }
        }
    }
}
