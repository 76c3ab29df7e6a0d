/*
 * Maps a stored integer hash of a time zone id to the matching system TimeZoneInfo, scanning the
 * system zones once per hash and caching the result.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace SolviTix.Reporting.SchedulerService
{
    internal class TimeZoneCache
    {
        private Dictionary<int, TimeZoneInfo> cache;

        public TimeZoneCache()
        {
            this.cache = new Dictionary<int, TimeZoneInfo>();
        }

        public TimeZoneInfo GetTimeZoneInfo(int hash)
        {
            TimeZoneInfo zone;
            if (cache.TryGetValue(hash, out zone))
            {
                return zone;
            }

            ReadOnlyCollection<TimeZoneInfo> zones = TimeZoneInfo.GetSystemTimeZones();
            // No match gives null, which is cached too, so later lookups return null without
            // scanning.
            zone = zones.FirstOrDefault((TimeZoneInfo zone2) => zone2.Id.GetHashCode() == hash);
            cache.Add(hash, zone);
            return zone;
        }
    }
}
