/*
 * Describes one Oracle data source by server, instance, service, protocol and port, and yields a
 * builder for it.
 */
namespace ZalneZa.Common.Database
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
