/*
 * Maps a database connection to a connection bridge.
 */
namespace EltaNor.DatabaseInterfaces
{
    public interface IDatabaseDriverBridge
    {
        IDatabaseConnectionBridge BridgeConnection (IDatabaseConnection connection);
    }
}
