using System;

// EltaNor.Common.Quartz stands in 180 (EltaNor.Common), whose project compiles this file.
namespace EltaNor.Common.Quartz
{
    /// <summary>
    /// A cron expression ("seconds minutes hours day-of-month month day-of-week [year]") read in
    /// its time zone; Quartz.NET's CronExpression does the work.
    /// </summary>
    public class CronExpression
    {
        private readonly global::Quartz.CronExpression expression;

        public CronExpression(string cronExpression)
        {
            this.expression = new global::Quartz.CronExpression(cronExpression);
        }

        /// <summary>The zone the expression's times are read in (the machine's own zone unless set).</summary>
        public TimeZoneInfo TimeZone
        {
            get { return this.expression.TimeZone; }
            set { this.expression.TimeZone = value; }
        }

        /// <summary>Whether this machine's local time is a time of the expression in its zone.</summary>
        public bool IsSatisfiedByLocal(DateTime localTime)
        {
            return this.expression.IsSatisfiedBy(new DateTimeOffset(DateTime.SpecifyKind(localTime, DateTimeKind.Local)));
        }

        /// <summary>The next time of the expression after the UTC time, in UTC; null when there is none.</summary>
        public DateTime? GetTimeAfter(DateTime utcTime)
        {
            DateTimeOffset? next = this.expression.GetTimeAfter(new DateTimeOffset(DateTime.SpecifyKind(utcTime, DateTimeKind.Utc)));
            return next.HasValue ? next.Value.UtcDateTime : null;
        }
    }
}
