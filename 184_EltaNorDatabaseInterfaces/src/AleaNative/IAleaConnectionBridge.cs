/*
 * Adds to the connection bridge Connect, taking a connection string, client slot and server
 * handle, and Disconnect.
 */
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseInterfaces.AleaNative
{
    public interface IAleaConnectionBridge : IDatabaseConnectionBridge
    {
        bool Connect(string connectionString, int clientSlot, int serverHandle);
        bool Disconnect();
    }
}
