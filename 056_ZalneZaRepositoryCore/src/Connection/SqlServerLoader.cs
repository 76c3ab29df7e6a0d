using ZalneZa.Repository.Connector;
using ZalneZa.Common.Utils;


namespace ZalneZa.Repository.Core.Connection
{
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;

    /// <summary>
    /// Loads the SQL Server repository driver.
    /// </summary>
    internal static class SqlServerLoader
    {
        /// <summary>
        /// Driver for specific type of repository database
        /// </summary>
        private static readonly AssemblyLoader Driver = new AssemblyLoader("ZalneZa.Repository.SqlServer", true, null);


        /// <summary>
        /// Gets the connector.
        /// </summary>
        /// <param name="connectionString">The connection string.</param><param name="keepSingleConnection">if set to <c>true</c> [keep single connection].</param><param name="transactionProvider">The transaction provider.</param>
        /// <returns></returns>
        public static IDatabaseConnector GetConnector(string connectionString, bool keepSingleConnection, ITransactionProvider transactionProvider)
        {
            // The connector is created by its full class name, and the arguments go in this order.
            // The constructor in the driver assembly must accept them in this order.
            return Driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.SqlServer.SqlServerConnector", false, true, connectionString, keepSingleConnection, transactionProvider);
        }

        /// <summary>
        /// Returns a builder for SQL Server connection strings, with no availability check first.
        /// </summary>
        public static IConnectionStringBuilder GetConnectionStringBuilder(string connectionString)
        {
            // An empty string is passed on as null, so null and "" give the same builder.
            return string.IsNullOrEmpty(connectionString) ? ConnectionStrings.GetSqlConnectionStringBuilder(null) : ConnectionStrings.GetSqlConnectionStringBuilder(connectionString);
        }

        /// <summary>
        /// For initialize and check database objects
        /// </summary>
        /// <returns></returns>
        public static IRepositorySchemaAdministration GetRepositorySchemaAdmin()
        {
            // This is found by its full class name. A rename in the SQL Server driver assembly
            // breaks it only at run time.
            return Driver.CreateObjectByClassName<IRepositorySchemaAdministration>("ZalneZa.Repository.SqlServer.SqlServerRepositorySchemaAdministration", false, true);
        }
    }
}
