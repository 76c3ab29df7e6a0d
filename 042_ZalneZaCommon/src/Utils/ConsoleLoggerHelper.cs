/*
 * Maps a log level name to the console color used to print it, matching the name without regard to
 * case.
 */
using System;

namespace ZalneZa.Common.Utils
{
    public static class ConsoleLoggerHelper
    {
        public static ConsoleColor GetForegroundColor(string level)
        {
            // level must not be null, because ToLower is called on it; any unrecognized name falls
            // back to Gray, the same color as debug.
            switch (level.ToLower())
            {
                case "debug":
                    return ConsoleColor.Gray;
                case "info":
                    return ConsoleColor.White;
                case "warn":
                    return ConsoleColor.Yellow;
                case "error":
                    return ConsoleColor.Red;
                case "critical":
                    return ConsoleColor.Green;
                default:
                    return ConsoleColor.Gray;
            }
        }
    }
}
