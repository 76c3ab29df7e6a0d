/*
 * Enumerates three table locking hints that a query may carry.
 */
namespace ZalneZa.Common.Database.Querying
{
    public enum TableHints
    {
        TableLock,
        HoldLock,
        NoLock
    }
}
