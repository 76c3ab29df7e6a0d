using AlnoLix.ServerAPI.Provider;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Replication
{
    public static class ConnectionHandler
    {
        public static IReplicationConnect GetConnection(DatabaseProviderType providerType)
        {
            switch (providerType)
            {
                case DatabaseProviderType.Oracle:
                case DatabaseProviderType.OracleManaged:
                    // Both Oracle provider types share one connection, obtained from the Oracle
                    // loader rather than constructed here.
                    return ServerLibrary.OracleLoader.GetReplicationConnection();
                case DatabaseProviderType.SQLServer:
                    // SQL Server gets a new connection instance on every call.
                    return new SqlReplicationConnect();
                case DatabaseProviderType.ODBC:
                    throw new UnsupportedProviderTypeException(providerType.ToString());
                // Any value not listed, including ODBC, throws UnsupportedProviderTypeException
                // carrying the provider name.
                default:
                    throw new UnsupportedProviderTypeException(providerType.ToString());
            }
        }
    }
}
