/*
 * Answers schema questions about a database from its connection settings alone. Each call wraps
 * the builder in a new ConnectionStringPacket and forwards it to the administration service that
 * ProxyFactory creates on first use. No state is kept between calls.
 */
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common.Metadata.Administration;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// The schema questions asked of a database before it is registered, answered by the repository administration service.
    /// </summary>
    public partial class RepositoryManager : IRepositorySchemaAccess
    {
        public RepositoryMode GetRepositoryMode(IConnectionStringBuilder connection)
        {
            return ProxyFactory.RepositoryServiceAdmin.GetRepositoryMode(new ConnectionStringPacket(connection));
        }

        /// <summary>
        /// Returns the service's boolean answer unchanged.
        /// </summary>
        public bool SetRepositoryMode(IConnectionStringBuilder connection, RepositoryMode mode)
        {
            return ProxyFactory.RepositoryServiceAdmin.SetRepositoryMode(new ConnectionStringPacket(connection), mode);
        }

        public CompatibilityErrorType GetCompatibilityError(IConnectionStringBuilder connection)
        {
            return ProxyFactory.RepositoryServiceAdmin.GetCompatibilityError(new ConnectionStringPacket(connection));
        }

        /// <summary>
        /// Forwards to the service call that reads the schema status from a connection.
        /// </summary>
        public RepositorySchemaStatusDescriptor GetSchemaStatus(IConnectionStringBuilder connection)
        {
            return ProxyFactory.RepositoryServiceAdmin.GetDatabaseSchemaStatusFromConnection(new ConnectionStringPacket(connection));
        }
    }
}
