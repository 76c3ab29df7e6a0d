/*
 * Creates Oracle provider objects by class name through reflection from a provider assembly that
 * is loaded on first use. Every public method first calls AssureDriverLoader, which fills the
 * shared static driver field once so later calls reuse it. The created objects come back typed as
 * server API interfaces or as the connection-string builder base class.
 */
namespace AlnoLix.ServerLibrary
{
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerAPI.Administration;
    using AlnoLix.ServerAPI.Provider;
    using System;
    using System.Reflection;

    public static class OracleLoader
    {
        private static Assembly driver;
        private const string DriverAssembly = "AlnoLix.ProviderODP";
        private const string AdministrationClass = "AlnoLix.ProviderODP.OracleAdministration";
        private const string ConnectorClass = "AlnoLix.ProviderODP.OracleOPDConnector";
        private const string ConnectionStringBuilderClass = "AlnoLix.ProviderODP.DWCoreOracleConnectionStringBuilder";
        private const string ReplicationClass = "AlnoLix.ProviderODP.OracleReplicationConnect";

        public static IDatabaseConnector GetConnector()
        {
            AssureDriverLoader();
            // CreateInstance returns null when the class is absent, and the as cast gives null on
            // a type mismatch, so callers get null rather than an exception.
            return driver.CreateInstance(OracleLoader.ConnectorClass) as IDatabaseConnector;
        }

        public static IDatabaseAdministration GetDatabaseAdmin()
        {
            AssureDriverLoader();
            return driver.CreateInstance(OracleLoader.AdministrationClass) as IDatabaseAdministration;
        }

        public static DWCoreConnectionStringBuilderBase GetConnectionStringBuilder(string connectionString)
        {
            AssureDriverLoader();
            if (string.IsNullOrEmpty(connectionString))
            {
                return (driver.CreateInstance(ConnectionStringBuilderClass) as DWCoreConnectionStringBuilderBase);
            }
            // A non-empty string is passed to a one-argument constructor, and the class name is
            // matched ignoring case.
            return (driver.CreateInstance(ConnectionStringBuilderClass, true, BindingFlags.CreateInstance, null, new object[] { connectionString }, null, null) as DWCoreConnectionStringBuilderBase);
        }

        public static IReplicationConnect GetReplicationConnection()
        {
            AssureDriverLoader();
            // This getter uses a direct cast, so a wrong type throws InvalidCastException instead
            // of returning null.
            IReplicationConnect replicationInterface = (IReplicationConnect)driver.CreateInstance(OracleLoader.ReplicationClass);
            return replicationInterface;
        }

        private static void AssureDriverLoader()
        {
            if (driver == null)
            {
                try
                {
                    Assembly myAssembly = Assembly.GetExecutingAssembly();

                    byte[] publicKeyToken =  myAssembly.GetName().GetPublicKey();
                    if (publicKeyToken != null && publicKeyToken.Length > 0) //make dependencies dynamic only if a strong named assembly 
                    {
                        // Only the simple name is swapped in the display name, so the provider
                        // loads with this assembly's version, culture and public key token.
                        string driverFilename = myAssembly.FullName.Replace(myAssembly.GetName().Name, OracleLoader.DriverAssembly);
                        driver = Assembly.Load(driverFilename);
                    }
                    else
                    {
                        // Without a strong name, the provider classes are looked up in this
                        // assembly itself.
                        driver = myAssembly;
                    }                    
                }
                catch (Exception)
                {
                    // Any load failure, such as a missing provider file, is reported as a missing
                    // Oracle provider.
                    throw new AlnoLix.Tools.DWCoreOracleProviderMissingException("AlnoLix.ProviderODP.dll");
                }
            }
        }
    }
}
