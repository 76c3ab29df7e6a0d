/*
 * Holds one Oracle instance's connection details, either passed in directly or read by position
 * from a DataRow, and turns them into a connection string builder keyed on the instance name.
 */
namespace ZalneZa.Database.Oracle
{
    using System.Data;

    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Oracle;

    internal class OracleDataSource : IOracleDataSource
    {
        public OracleDataSource(string instanceName, string serverName, string serviceName, OracleNetServiceProtocol protocol, int port)
        {
            this.InstanceName = instanceName;
            this.ServerName = serverName;
            this.ServiceName = serviceName;
            this.Protocol = protocol;
            this.Port = port;
        }

        public OracleDataSource(DataRow row)
        {
            this.LoadFromDataRow(row);
        }

        public string InstanceName { get; private set; }

        public string ServerName { get; private set; }

        public string ServiceName { get; private set; }

        public OracleNetServiceProtocol Protocol { get; private set; }

        public int Port { get; private set; }

        public IOracleConnectionStringBuilder GetConnectionStringBuilder()
        {
            // Only the instance name reaches the builder; server, service, protocol and port are
            // kept on this object but not written into it.
            var builder = ConnectionStrings.GetOracleConnectionStringBuilder(null);
            builder.DataSource.Update(this.InstanceName);
            return builder;
        }

        private void LoadFromDataRow(DataRow row)
        {
            // Columns are read by position: 0 instance, 1 server, 2 service, 3 protocol, 4 port.
            this.InstanceName = row[0].ToString();
            this.ServerName = row[1].ToString();
            this.ServiceName = row[2].ToString();
            this.Protocol = new OracleNetServiceProtocol(row[3] as string);

            // A blank port leaves Port at 0, while a non-numeric value such as "abc" makes
            // int.Parse throw FormatException.
            if (!string.IsNullOrWhiteSpace(row[4].ToString()))
            {
                this.Port = int.Parse(row[4].ToString());
            }
        }

        public override string ToString()
        {
            return this.InstanceName;
        }
    }
}
