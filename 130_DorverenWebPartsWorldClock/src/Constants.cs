namespace Dorveren.WebParts.WorldClock
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The World Clock's own names: its resource file, log event id, the list that keeps each user's
    /// clocks, and the time zones a clock can show.
    /// </summary>
    public static class Constants
    {
        public static string ResourceName => "Dorveren.WorldClock";

        public static int WorldClockLoggingEventId => 1013;

        public static string CustomListName => "Dorveren WorldClock Configuration";

        /// <summary>The server's time zones: id to display name, in the server's order.</summary>
        public static Dictionary<string, string> TimeZoneList()
        {
            return TimeZoneInfo.GetSystemTimeZones().GroupBy(z => z.Id).ToDictionary(g => g.Key, g => g.First().DisplayName);
        }
    }
}
