/*
 * Creates PostgreSQL-specific connector and schema-administration objects by class name from a
 * separately loaded assembly, and returns PostgreSQL connection-string builders.
 */
namespace ZalneZa.Repository.Core.Connection
{
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Utils;
    using ZalneZa.Repository.Connector;

    internal static class PostgreSqlLoader
    {
    /// <summary>
    /// A single loader for the PostgreSQL assembly, shared by every call in this class.
    /// </summary>
    private static readonly AssemblyLoader Driver = new AssemblyLoader("ZalneZa.Repository.PostgreSql", true, null);

        public static IDatabaseConnector GetConnector(string connectionString, bool keepSingleConnection, ITransactionProvider transactionProvider)
        {
            // Availability is checked before each creation, so an unavailable provider fails here
            // and not in the class lookup.
            CommonDatabase.VerifyIsAvailable(ProviderType.PostgreSql);
            var instance = Driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.PostgreSql.PostgreSqlConnector", false, true, connectionString, keepSingleConnection, transactionProvider);
            return instance;
        }

        public static IRepositorySchemaAdministration GetRepositorySchemaAdmin()
        {
            CommonDatabase.VerifyIsAvailable(ProviderType.PostgreSql);
            var instance = Driver.CreateObjectByClassName<IRepositorySchemaAdministration>("ZalneZa.Repository.PostgreSql.PostgreSqlRepositorySchemaAdministration", false, true);
            return instance;
        }

        public static IConnectionStringBuilder GetConnectionStringBuilder(string connectionString)
        {
            // An empty string is passed on as null, so the builder receives one form for missing
            // input.
            if (string.IsNullOrEmpty(connectionString))
                return ConnectionStrings.GetPostgreConnectionStringBuilder(null);

            return ConnectionStrings.GetPostgreConnectionStringBuilder(connectionString);
        }
    }
}
