/*
 * Bridge contract for MPC connections: connect with a connection string, then disconnect, each
 * reporting a bool.
 */
namespace EltaNor.DatabaseInterfaces.MPC
{
#pragma warning disable 1591
    public interface IMPCConnectionBridge : IDatabaseConnectionBridge
    {
        bool Connect(string connectionString);

        bool Disconnect();
    }
#pragma warning restore 1591
}
