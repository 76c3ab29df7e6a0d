/*
 * Declares what a cube or warehouse connector offers: MDX queries, connection tests, formula and
 * metadata reads, structure and data writes, member lookups, and relational datasets. Each
 * operation comes in two forms: one that takes a connection string on every call, and one that
 * works on the connection opened by Connect and kept until Disconnect.
 */
using System;
using System.Data;
using System.Net;

namespace Ixritra.PM.Database
{
    public interface IDataSourceConnector
    {
        string GetData(string connectionString, string mdxQuery);
        bool TestConnection(string connectionString);
        string[] GetFormulas(string connectionString, string mdxQuery, int rowOffset, int colOffset, CredentialCache mmsCredCache, string mmsURL);
        DataSet GetMetaData(string connectionString, string schema, object[] restrictions);
        void WriteStructureAndData(String connectionString, String cubeName, DataSet changes, string mmsURL, CredentialCache mmsCredCache);
        System.Data.DataTable GetMembers(string connectionString, string cube, DataTable memberSet);
        System.Data.DataSet GetDWDataset(string connectionString, string query, bool usesView);

        //Versions of the above methods that use the current state of the connector
        //instead of being passed a connection string.
        string ProcessConnectionString(string connectionString);
        void Connect(string connectionString);
        void Disconnect();
        string GetData(string mdxQuery);
        string[] GetFormulas(string mdxQuery, int rowOffset, int colOffset, CredentialCache mmsCredCache, string mmsURL);
        DataSet GetMetaData(string schema, object[] restrictions);
        void WriteStructureAndData(String cubeName, DataSet changes, string mmsURL, CredentialCache mmsCredCache);
        System.Data.DataTable GetMembers(string cube, DataTable memberSet);
        System.Data.DataSet GetDWDataset(string query, bool usesView);      
    }
}
