/*
 * Describes an Oracle data source by server, instance, service, protocol and port, and yields a
 * matching connection string builder.
 */
using ZalneZa.Common.Database.Oracle;

namespace ZalneZa.Common.Database.Connection
{
    public interface IOracleDataSource
    {
        string InstanceName { get; }
        string ServerName { get; }
        string ServiceName { get; }
        OracleNetServiceProtocol Protocol { get; }
        int Port { get; }
        IOracleConnectionStringBuilder GetConnectionStringBuilder();
    }
}
