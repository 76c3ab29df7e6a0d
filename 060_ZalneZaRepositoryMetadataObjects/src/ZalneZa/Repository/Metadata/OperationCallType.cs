/*
 * A public enum with three kinds of operation call: explicit, recursive and sync.
 */
namespace ZalneZa.Repository.Metadata
{
    public enum OperationCallType
    {
        Explicit,
        Recursive,
        Sync
    }
}
