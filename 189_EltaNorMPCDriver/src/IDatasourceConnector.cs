/*
 * Operations the MPC driver needs from its data source connector: MDX queries, connection
 * lifecycle, schema metadata, member lookup, cell write-back and warehouse datasets.
 */
using System.Data;

namespace EltaNor.MPCDriver
{
    public interface IDatasourceConnector
    {
        string GetData(string mdxQuery);
        bool TestConnection(string connectionString);
        bool Connect(string connectionString);
        bool Disconnect();

        DataSet GetMetaData(string schema, object[] restrictions);
        void WriteDataValue(string connectionString, string[] dimensions, string[] members, double value, string[] weightMembers);
        DataTable GetMembers(string cube, DataTable memberSet);

        DataSet GetDWDataset(string connectionString, string query, bool usesView);
        
    }
}
