/*
 * Declares a single Close call, whose outcome is a bool.
 */
namespace EltaNor.DatabaseInterfaces
{
    public interface IDatabaseConnectionBridge
    {
        bool Close ();
    }
}
