using System;
using EltaNor.Common.Quartz;
using Xunit;

namespace SolviTix.Reporting.Scheduler.Tests
{
    public class CronExpressionTests
    {
        [Fact]
        public void ScheduleIsDueAtItsTimeInItsZone()
        {
            // 9:00 on weekdays, in a zone three hours east of UTC with no daylight saving.
            TimeZoneInfo zone = TimeZoneInfo.CreateCustomTimeZone("UTC+3", TimeSpan.FromHours(3), "UTC+3", "UTC+3");
            CronExpression cron = new CronExpression("0 0 9 ? * MON-FRI") { TimeZone = zone };

            DateTime nineThere = TimeZoneInfo.ConvertTime(new DateTime(2024, 3, 4, 6, 0, 0, DateTimeKind.Utc), TimeZoneInfo.Local);
            Assert.True(cron.IsSatisfiedByLocal(DateTime.SpecifyKind(nineThere, DateTimeKind.Unspecified)));
            Assert.False(cron.IsSatisfiedByLocal(nineThere.AddMinutes(1)));

            // Friday 9:00 there, then Monday 9:00 there (6:00 UTC).
            Assert.Equal(new DateTime(2024, 3, 11, 6, 0, 0), cron.GetTimeAfter(new DateTime(2024, 3, 8, 6, 0, 0)));
        }
    }
}
