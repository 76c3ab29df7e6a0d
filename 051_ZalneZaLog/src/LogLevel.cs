/*
 * Severity levels ordered from Critical (0) down to Debug (4).
 */
namespace ZalneZa.Log
{
    public enum LogLevel
    {
        Critical = 0,
        Error,
        Warn,
        Info,
        Debug
    }
}
