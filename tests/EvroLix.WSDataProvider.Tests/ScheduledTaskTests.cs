/*
 * Round-trips objects through their XML form: a scheduled task keeps its identity, owner, start
 * time and last run outcome, and a report book keeps a header colour set from RGB values. Loading
 * XML whose root is of another type yields null.
 */
using System;
using System.Drawing;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Books;
using EvroLix.WSDataProvider.Schedules;
using Xunit;

namespace EvroLix.WSDataProvider.Tests
{
    public class ScheduledTaskTests
    {
        [Fact]
        public void SavedTaskLoadsBackWithItsLastRun()
        {
            var task = new ScheduledTask { ID = Guid.NewGuid(), UniqueName = "Nightly", Owner = "anna", Enabled = true, StartTime = new DateTime(2026, 1, 2, 3, 4, 5), LastRunStatus = ExecutionStatus.Failed, LastRunMessage = "Report not found" };

            ScheduledTask loaded = XmlObject.Load<ScheduledTask>(task.Save());

            Assert.Equal(task.ID, loaded.ID);
            Assert.Equal("anna", loaded.Owner);
            Assert.Equal(task.StartTime, loaded.StartTime);
            Assert.Equal(ExecutionStatus.Failed, loaded.LastRunStatus);
            Assert.Equal("Report not found", loaded.LastRunMessage);
            // XML with another root element loads as null rather than throwing.
            Assert.Null(XmlObject.Load<ScheduledTask>("<ReportFilter />"));
        }

        [Fact]
        public void HeaderColorFromRgbValuesLoadsBackAsSaved()
        {
            var book = new ReportBook();
            book.Header.Color = Color.FromArgb(255, 18, 52, 86);

            ReportBook loaded = XmlObject.Load<ReportBook>(book.Save());

            // Compared through ToArgb because Color equality also weighs whether a colour is named
            // or known, not only its channel values.
            Assert.Equal(book.Header.Color.ToArgb(), loaded.Header.Color.ToArgb());
        }
    }
}
