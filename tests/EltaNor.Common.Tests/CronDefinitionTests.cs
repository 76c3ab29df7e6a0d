/*
 * Checks that a schedule built with CronDefinition, once stored on a scheduled task, gives the run
 * times the task computes. StoredTask builds a reporting-schedule row from the definition string,
 * the start, the optional end and the zone. It then constructs the internal ScheduledTask by
 * reflection and refreshes it from that row, so each test reads GetNextRun from a task set up the
 * way the repository loads one. The tests compare the returned times, all in the Berlin zone, with
 * runs counted by hand.
 */
using System;
using System.Data;
using System.Reflection;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using Xunit;

namespace EltaNor.Common.Tests
{
    public class CronDefinitionTests
    {
        /// <summary>
        /// Every stored task and every expected time uses this zone; if the host knows no zone by
        /// this id, the type initializer throws and every test in the class fails.
        /// </summary>
        private static readonly TimeZoneInfo Zone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");

        // A stored scheduled task as the reporting objects build it: the factory's `new ScheduledTask(collection, readOnly)`
        // with its ID, then filled from the repository's row (ReportingSchedules.CreateMember -> Refresh(row)).
        private static IScheduledTask StoredTask(string schedule, DateTime start, DateTime? end)
        {
            // Each column is typed object, so a string, a number or a DateTime can be stored in it
            // without conversion.
            DataTable table = new DataTable(ReportingSchedule.ObjectName());
            foreach (string column in new[] { ReportingSchedule.Property_ID, ReportingSchedule.Property_IDReporting, ReportingSchedule.Property_IDAuthorizationObject,
                ReportingSchedule.Property_IDProjectNameSharedString, ReportingSchedule.Property_Description, ReportingSchedule.Property_IsEnabled,
                ReportingSchedule.Property_LoggingLevel, ReportingSchedule.Property_IDScheduleDeliveryType, ReportingSchedule.Property_IDScheduleFormatType,
                ReportingSchedule.Property_IDReportingBook, ReportingSchedule.Property_RunAsSSOType, ReportingSchedule.Property_RunAsUserName,
                ReportingSchedule.Property_RunAsUserPassword, ReportingSchedule.Property_Schedule, ReportingSchedule.Property_StartTime,
                ReportingSchedule.Property_EndTime, ReportingSchedule.Property_IDXMLDeliveryDefinition, ReportingSchedule.Property_IDXMLNotificationDefinition,
                ReportingSchedule.Property_TimeZone, ReportingSchedule.Property_IDProjectDescSharedString })
                table.Columns.Add(column, typeof(object));
            Guid id = Guid.NewGuid();
            DataRow row = table.NewRow();
            // Every column starts as DBNull. Below, only the ID, the required references, the
            // enabled flag, the logging level, the schedule, the start and the zone are filled,
            // and the end only when one is given.
            foreach (DataColumn column in table.Columns)
                row[column] = DBNull.Value;
            // The row's ID is the same Guid that is handed to Identification below, so the object
            // and its row describe one task.
            row[ReportingSchedule.Property_ID] = id.ToString();
            row[ReportingSchedule.Property_IDReporting] = Guid.NewGuid().ToString();
            row[ReportingSchedule.Property_IDAuthorizationObject] = Guid.NewGuid().ToString();
            row[ReportingSchedule.Property_IsEnabled] = "1";
            row[ReportingSchedule.Property_LoggingLevel] = 0;
            row[ReportingSchedule.Property_IDScheduleDeliveryType] = Guid.NewGuid().ToString();
            row[ReportingSchedule.Property_IDScheduleFormatType] = Guid.NewGuid().ToString();
            row[ReportingSchedule.Property_Schedule] = schedule;
            row[ReportingSchedule.Property_StartTime] = start;
            // A null end leaves EndTime as DBNull, which is a task with no end.
            if (end != null)
                row[ReportingSchedule.Property_EndTime] = end.Value;
            // The zone is stored as the hash of its id.
            row[ReportingSchedule.Property_TimeZone] = Zone.Id.GetHashCode();
            table.Rows.Add(row);

            // ScheduledTask is looked up by name, and its members are reached with non-public
            // flags; passing true to GetType makes a missing type throw instead of returning null.
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(IScheduledTask).Assembly.GetType("EltaNor.ObjectModel.bridaLor.ScheduledTask", true);
            // The null collection and the false read-only flag give a writable task that belongs
            // to no collection.
            object task = type.GetConstructor(new[] { typeof(AlnoLix.Tree.DataCollectionBase), typeof(bool) }).Invoke(new object[] { null, false });
            // Identification runs before Refresh: first the ID, then the row's values.
            typeof(ReportingSchedule).GetMethod("Identification", any, null, new[] { typeof(Guid) }, null).Invoke(task, new object[] { id });
            typeof(DataObjectBase).GetMethod("Refresh", any, null, new[] { typeof(DataRow) }, null).Invoke(task, new object[] { row });
            return (IScheduledTask)task;
        }

        [Fact]
        public void OncePerDayOnWeekdaysGivesTheTasksNextRunTimes()
        {
            // Days 1 and 3 are the Monday and Wednesday of the test's week. Only the clock part of
            // OncePerDay shows in the results, which is 8:30.
            CronDefinition schedule = new CronDefinition
            {
                DaysMode = DaysMode.DaysOfWeek,
                DaysOfWeek = "1,3",
                TimeMode = TimeMode.OncePerDay,
                OncePerDay = new DateTime(2000, 1, 1, 8, 30, 0)
            };

            // Starting Monday 2 March 2099, 9:00 in the task's zone: Wednesday at 8:30; from 8:30 on Monday the same day's run counts.
            IScheduledTask task = StoredTask(schedule.Definition, new DateTime(2099, 3, 2, 9, 0, 0), null);
            // The result is in the task's zone. The Monday 9:00 start is past that day's 8:30, so
            // the next listed day, Wednesday, is taken.
            Assert.Equal(new DateTime(2099, 3, 4, 8, 30, 0), task.GetNextRun());
            // The local-time variant converts that same Berlin time into the machine's zone, so
            // this assert holds on any host.
            Assert.Equal(TimeZoneInfo.ConvertTime(new DateTime(2099, 3, 4, 8, 30, 0), Zone, TimeZoneInfo.Local), task.GetNextRunInLocalTime());
            // A start exactly at 8:30 still counts that run, so the comparison with the start is
            // inclusive.
            Assert.Equal(new DateTime(2099, 3, 2, 8, 30, 0), StoredTask(schedule.Definition, new DateTime(2099, 3, 2, 8, 30, 0), null).GetNextRun());

            // A task that ends before its next run has none.
            Assert.Null(StoredTask(schedule.Definition, new DateTime(2099, 3, 2, 9, 0, 0), new DateTime(2099, 3, 4, 8, 0, 0)).GetNextRun());
        }

        [Fact]
        public void RepeatEveryMinutesRunsFromItsStartToItsEndTime()
        {
            // No days are set, and the assert with a 9:10 start shows every day runs. The schedule
            // repeats every 20 minutes from 8:00 to 9:00.
            CronDefinition schedule = new CronDefinition
            {
                TimeMode = TimeMode.RepeatEvery,
                RepeatEvery = 20,
                RepeatEveryWhat = RepeatEveryMode.Minutes,
                TimeFrom = new DateTime(2000, 1, 1, 8, 0, 0),
                TimeTo = new DateTime(2000, 1, 1, 9, 0, 0)
            };

            // The earliest of the schedule's cron lines wins: 8:40, then the 9:00 end of the range, then 8:00 the next day.
            Assert.Equal(new DateTime(2099, 3, 2, 8, 40, 0), StoredTask(schedule.Definition, new DateTime(2099, 3, 2, 8, 30, 0), null).GetNextRun());
            // From 8:50 the next run falls at 9:00, where the range ends.
            Assert.Equal(new DateTime(2099, 3, 2, 9, 0, 0), StoredTask(schedule.Definition, new DateTime(2099, 3, 2, 8, 50, 0), null).GetNextRun());
            // 9:10 lies past the range, so the next run is the first one on the following day, at
            // 8:00.
            Assert.Equal(new DateTime(2099, 3, 3, 8, 0, 0), StoredTask(schedule.Definition, new DateTime(2099, 3, 2, 9, 10, 0), null).GetNextRun());
        }
    }
}
