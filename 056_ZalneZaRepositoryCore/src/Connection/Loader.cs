/*
 * Creates and initializes the database connector for the repository's provider type, and returns
 * the matching schema administration object. The two convenience overloads take the provider and
 * connection string from a ConnectionStringPacket or from an IConnectionStringBuilder (through
 * GetFull) and pass them to the third overload. That overload picks the SqlServer, Oracle or
 * PostgreSql loader.
 */
using System;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Connector;

namespace ZalneZa.Repository.Core.Connection
{
    internal static class Loader
    {
        #region Public and private methods

        public static IDatabaseConnector GetConnector(ConnectionStringPacket connection, ITransactionProvider transactionProvider = null)
        {
            return GetConnector(connection.Provider, connection.ConnectionString, transactionProvider);
        }

        public static IDatabaseConnector GetConnector(IConnectionStringBuilder connection, ITransactionProvider transactionProvider = null)
        {
            return GetConnector(connection.ProviderType, connection.GetFull(), transactionProvider);
        }

        public static IDatabaseConnector GetConnector(ProviderType provider, string connectionString, ITransactionProvider transactionProvider = null)
        {
            try
            {
                // Only the Administration application type gets false here, so every other
                // application tells the connector to ignore missing tables.
                var ignoreMissingTables = ApplicationContext.Descriptor.Type != ZalneZa.Common.ApplicationType.Administration;
                IDatabaseConnector connector;
                switch (provider)
                {
                    case ProviderType.SqlServer:
                        connector = SqlServerLoader.GetConnector(connectionString, ignoreMissingTables, transactionProvider);
                        break;
                    case ProviderType.Oracle:
                        connector = OracleLoader.GetConnector(connectionString, ignoreMissingTables, transactionProvider);
                        break;
                    case ProviderType.PostgreSql:
                        connector = PostgreSqlLoader.GetConnector(connectionString, ignoreMissingTables, transactionProvider);
                        break;
                    default:
                        // An unsupported provider throws here, but the catch below turns it into
                        // MissingRepositoryException like any other failure.
                        throw new ArgumentOutOfRangeException("type");
                }

                // Init runs before the connector is returned, so callers receive a connector that
                // is already initialized, and a failure inside Init is wrapped the same way.
                connector.Init();

                return connector;
            }
            catch (Exception exception)
            {
                // Every exception from choosing the loader, creating the connector or Init ends up
                // here and is passed on together with typeof(Loader).
                throw new MissingRepositoryException(typeof(Loader), exception);
            }
        }

        public static IRepositorySchemaAdministration GetRepositorySchemaAdmin(ProviderType provider)
        {
            switch (provider)
            {
                case ProviderType.SqlServer:
                    return SqlServerLoader.GetRepositorySchemaAdmin();
                case ProviderType.Oracle:
                    return OracleLoader.GetRepositorySchemaAdmin();
                case ProviderType.PostgreSql:
                    return PostgreSqlLoader.GetRepositorySchemaAdmin();
                default:
                    // Unlike GetConnector, this method reports an unsupported provider as a bare
                    // ArgumentOutOfRangeException, not wrapped in MissingRepositoryException.
                    throw new ArgumentOutOfRangeException("connector.ProviderType");
            }
        }

        #endregion
    }
}
