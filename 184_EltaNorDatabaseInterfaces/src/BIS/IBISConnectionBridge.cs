/*
 * Bridge contract for BIS connections: connect with a connection string, then disconnect, each
 * reporting a bool.
 */
namespace EltaNor.DatabaseInterfaces.BIS
{
#pragma warning disable 1591
    public interface IBISConnectionBridge : IDatabaseConnectionBridge
    {
        bool Connect(string connectionString);

        bool Disconnect();
    }
#pragma warning restore 1591
}
