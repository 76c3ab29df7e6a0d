/*
 * Log entry kinds, numbered 0 to 3 in declaration order.
 */
namespace ZalneZa.Log
{
    public enum EntryType
    {
        General = 0,
        TimeStart,
        TimeEnd,
        Performance
    }
}
