/*
 * Severity levels ordered from None up to Debug, the most detailed level.
 */
namespace EltaNor.Common
{
    public enum LogLevel
    {
        // Constants defining logging level
        None = 0,
        Critical = 1,
        Error = 2,
        Warning = 3,
        Information = 4,
        Debug = 5,
    }
}
