/*
 * Bridge contract for relational connections: connect with a connection string, disconnect, and
 * list the tables and views as string collections.
 */
using System.Collections.Specialized;

namespace EltaNor.DatabaseInterfaces.Relational
{
#pragma warning disable 1591
    public interface IRelationalConnectionBridge : IDatabaseConnectionBridge
    {
        bool Connect(string connectionString);

        bool Disconnect();

        StringCollection GetTables();

        StringCollection GetViews();
    }
#pragma warning restore 1591
}
