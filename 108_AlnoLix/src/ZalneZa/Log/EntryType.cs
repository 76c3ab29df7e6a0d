/*
 * Log entry kinds; TimeEnd and Performance take the implicit values 2 and 3.
 */
namespace ZalneZa.Log {
    public enum EntryType {
        General = 0,
        TimeStart = 1,
        TimeEnd,
        Performance
    }
}
