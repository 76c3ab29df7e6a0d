using ZalneZa.Repository.Connector;
using ZalneZa.Common.Utils;


namespace ZalneZa.Repository.Core.Connection
{
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;

    /// <summary>
    /// Loads the Oracle repository driver.
    /// </summary>
    internal static class OracleLoader
    {
        /// <summary>
        /// Driver for specific type of repository database
        /// </summary>
        private static readonly AssemblyLoader Driver = new AssemblyLoader("ZalneZa.Repository.Oracle", true, null);


        /// <summary>
        /// Gets the connector.
        /// </summary>
        /// <param name="connectionString">The connection string.</param><param name="keepSingleConnection">if set to <c>true</c> [keep single connection].</param><param name="transactionProvider">The transaction provider.</param>
        /// <returns></returns>
        public static IDatabaseConnector GetConnector(string connectionString, bool keepSingleConnection, ITransactionProvider transactionProvider)
        {
            // The check runs before the driver assembly is asked for any type, so a missing Oracle
            // client fails here and not inside the loaded driver.
            CommonDatabase.VerifyIsAvailable(ProviderType.Oracle);
            // The type is found by its full name in the driver assembly, so renaming the class
            // there breaks this call at run time, not at build time.
            return Driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.Oracle.OracleConnector", false, true, connectionString, keepSingleConnection, transactionProvider);
        }

        /// <summary>
        /// For initialize and check database objects
        /// </summary>
        /// <returns></returns>
        public static IRepositorySchemaAdministration GetRepositorySchemaAdmin()
        {
            // The schema administration tool needs the Oracle client as well, so it gets the same
            // availability check as the connector.
            CommonDatabase.VerifyIsAvailable(ProviderType.Oracle);
            return Driver.CreateObjectByClassName<IRepositorySchemaAdministration>("ZalneZa.Repository.Oracle.OracleRepositorySchemaAdministration", false, true);
        }

        /// <summary>
        /// Gets the connection string builder.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static IConnectionStringBuilder GetConnectionStringBuilder(string connectionString)
        {
            // Both null and an empty string reach the builder as null, so callers get the same
            // builder for either.
            return string.IsNullOrEmpty(connectionString) ? ConnectionStrings.GetOracleConnectionStringBuilder(null) : ConnectionStrings.GetOracleConnectionStringBuilder(connectionString);
        }
    }
}
