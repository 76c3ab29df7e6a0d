// Stand-in for ODP.NET's OracleDataSourceEnumerator. The data sources are those the Oracle client is configured
// with; no Oracle client is on these machines, so the table of them comes back empty.
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public sealed class OracleDataSourceEnumerator : DbDataSourceEnumerator
    {
        public override DataTable GetDataSources()
        {
            var table = new DataTable("DataSources");
            table.Columns.Add("InstanceName");
            table.Columns.Add("ServerName");
            table.Columns.Add("ServiceName");
            table.Columns.Add("Protocol");
            table.Columns.Add("Port");
            return table;
        }
    }
}
