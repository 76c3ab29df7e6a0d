/*
 * Picks the replication connection for a database provider type: both Oracle values get theirs
 * from the server library's Oracle loader, while SQL Server 2000 gets a new SqlReplicationConnect.
 */
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using ZalneZa.Repository.SqlServer;

namespace AlnoLix.Replication
{
    public static class ConnectionHandler
    {
        public static IReplicationConnect GetConnection(DatabaseProviderType providerType)
        {
            switch (providerType)
            {
                case DatabaseProviderType.Oracle8i:
                case DatabaseProviderType.Oracle9i:
                    return ServerLibrary.OracleLoader.GetReplicationConnection();
                case DatabaseProviderType.SqlServer2000:
                    // Each call here builds a separate instance, so callers never receive the same
                    // SQL Server connection object.
                    return new SqlReplicationConnect();
                // Any value not listed, Combined included, throws UnsupportedProviderTypeException
                // carrying the provider name.
                default:
                    throw new UnsupportedProviderTypeException(providerType.ToString());
            }
        }
    }
}
