using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;
using EltaNor.Common.Quartz;
using Xunit;

namespace EltaNor.Common.Tests
{
    public class CronDefinitionTests
    {
        private static readonly TimeZoneInfo Zone = TimeZoneInfo.CreateCustomTimeZone("UTC+2", TimeSpan.FromHours(2), "UTC+2", "UTC+2");

        // The next run times of a stored schedule, as the scheduler reads them: each cron line in the task's zone, earliest first.
        private static List<DateTime> NextRuns(string storedSchedule, DateTime fromZoneTime, int count)
        {
            CronDefinition definition = new CronDefinition(storedSchedule);
            List<DateTime> runs = new List<DateTime>();
            DateTime after = TimeZoneInfo.ConvertTimeToUtc(fromZoneTime, Zone);
            for (int i = 0; i < count; i++)
            {
                DateTime next = definition.GetCron()
                    .Select(cron => new CronExpression(cron) { TimeZone = Zone }.GetTimeAfter(after))
                    .Where(d => d != null).Min().Value;
                runs.Add(TimeZoneInfo.ConvertTimeFromUtc(next, Zone));
                after = next;
            }
            return runs;
        }

        [Fact]
        public void OncePerDayOnWeekdaysGivesItsNextRunTimes()
        {
            CronDefinition schedule = new CronDefinition
            {
                DaysMode = DaysMode.DaysOfWeek,
                DaysOfWeek = "1,3",
                TimeMode = TimeMode.OncePerDay,
                OncePerDay = new DateTime(2000, 1, 1, 8, 30, 0)
            };

            // Monday 4 March 2024, 9:00 there: Wednesday, then Monday and Wednesday of the next week, at 8:30.
            Assert.Equal(new[] { new DateTime(2024, 3, 6, 8, 30, 0), new DateTime(2024, 3, 11, 8, 30, 0), new DateTime(2024, 3, 13, 8, 30, 0) },
                NextRuns(schedule.Definition, new DateTime(2024, 3, 4, 9, 0, 0), 3));
        }

        [Fact]
        public void RepeatEveryMinutesRunsFromItsStartToItsEndTime()
        {
            CronDefinition schedule = new CronDefinition
            {
                TimeMode = TimeMode.RepeatEvery,
                RepeatEvery = 20,
                RepeatEveryWhat = RepeatEveryMode.Minutes,
                TimeFrom = new DateTime(2000, 1, 1, 8, 0, 0),
                TimeTo = new DateTime(2000, 1, 1, 9, 0, 0)
            };

            Assert.Equal(new[] { new DateTime(2024, 3, 4, 8, 20, 0), new DateTime(2024, 3, 4, 8, 40, 0), new DateTime(2024, 3, 4, 9, 0, 0), new DateTime(2024, 3, 5, 8, 0, 0) },
                NextRuns(schedule.Definition, new DateTime(2024, 3, 4, 8, 0, 0), 4));
        }
    }
}
