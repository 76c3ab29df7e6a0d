/*
 * Bridge contract for data-link connections: connect with a connection string, then disconnect,
 * each reporting a bool.
 */
namespace EltaNor.DatabaseInterfaces.DataLink
{
#pragma warning disable 1591
    public interface IDataLinkConnectionBridge : IDatabaseConnectionBridge
    {
        bool Connect(string connectionString);

        bool Disconnect();
    }
#pragma warning restore 1591
}
