namespace ZalneZa.Common.Utils
{
    using System;

    /// <summary>
    /// Conversions between UTC times and Unix epoch seconds (as OAuth timestamps are written).
    /// </summary>
    public static class DateTimeUtils
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ToEpochTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static DateTime FromEpochTime(long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }
    }
}
