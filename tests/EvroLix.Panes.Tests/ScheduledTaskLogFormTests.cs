/*
 * Creates the non-public ScheduledTaskLogForm by reflection for a task with one run. The first
 * test shows the form and requires the log list and Close button to sit in the client area without
 * overlapping, with one row for the one run. The second test gives the run two report names and
 * requires a button cell in that row's Reports column. It never shows the form, so the rows must
 * already exist once the constructor returns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EltaNor.ObjectModel.bridaLor;
using Moq;
using QuaneRaControls;
using Xunit;

namespace EvroLix.Panes.Tests
{
    // The tests of this assembly share Windows Forms and its text drawing, which must not run on two threads at once.
    [Collection("Desktop client")]
    public class ScheduledTaskLogFormTests
    {
        [Fact]
        public void TheTaskLogOpensFromItsResourceSetWithItsListAndCloseButtonAndListsTheRunsOfTheTask()
        {
            Mock<IScheduledTaskActivity> run = new Mock<IScheduledTaskActivity> { DefaultValue = DefaultValue.Mock };
            run.Setup(a => a.Duration).Returns(1500);
            run.Setup(a => a.Message).Returns("Sent");
            // A real, empty information object gives the form an actual report list to read rather
            // than a default Moq value.
            run.Setup(a => a.ExtendedInformation).Returns(new ScheduleTaskActivityInformation());
            Mock<IScheduledTask> task = new Mock<IScheduledTask> { DefaultValue = DefaultValue.Mock };
            task.Setup(t => t.LocalizedName).Returns("Monthly sales");
            task.Setup(t => t.Activities).Returns(new[] { run.Object });

            // The task list opens the log with the task of the row whose button was clicked.
            Type type = typeof(EvroLix.Panes.ContentPane.ContentPane).Assembly.GetType("EvroLix.Panes.ContentPane.ScheduledTaskLogForm");
            // Activator.CreateInstance with arguments only uses public constructors, so the form
            // needs a public constructor that takes the task.
            using (Form log = (Form)Activator.CreateInstance(type, task.Object))
            {
                log.Show();
                // DoEvents lets the shown form finish its layout before the bounds are compared.
                System.Windows.Forms.Application.DoEvents();
                ListViewTree list = log.Controls.Find("lvLogs", true).OfType<ListViewTree>().Single();
                Button close = log.Controls.Find("buttonClose", true).OfType<Button>().Single();

                Assert.True(log.ClientRectangle.Contains(list.Bounds));
                Assert.True(log.ClientRectangle.Contains(close.Bounds));
                Assert.False(list.Bounds.IntersectsWith(close.Bounds));
                Assert.Equal("Close", close.Text);
                Assert.Equal(1, list.UsedDocument.RootNode.ChildCount);
            }
        }

        [Fact]
        public void ARunWithReportsGetsAButtonInItsReportsCell()
        {
            ScheduleTaskActivityInformation information = new ScheduleTaskActivityInformation();
            information.Reports.AddRange(new[] { "Sales", "Costs" });
            Mock<IScheduledTaskActivity> run = new Mock<IScheduledTaskActivity> { DefaultValue = DefaultValue.Mock };
            run.Setup(a => a.ExtendedInformation).Returns(information);
            Mock<IScheduledTask> task = new Mock<IScheduledTask> { DefaultValue = DefaultValue.Mock };
            task.Setup(t => t.Activities).Returns(new[] { run.Object });

            Type type = typeof(EvroLix.Panes.ContentPane.ContentPane).Assembly.GetType("EvroLix.Panes.ContentPane.ScheduledTaskLogForm");
            using (Form log = (Form)Activator.CreateInstance(type, task.Object))
            {
                ListViewTree list = log.Controls.Find("lvLogs", true).OfType<ListViewTree>().Single();
                // GetChild picks the row whose object is this run. The cast to ITreeNodeExt2 gives
                // access to per-column cell types.
                ITreeNodeExt2 row = (ITreeNodeExt2)list.UsedDocument.RootNode.GetChild<IScheduledTaskActivity>(a => a == run.Object);
                // The button of the Reports column (ID 6) opens the list of all the run's reports.
                Assert.Equal(ColumnType.Button, row.GetColumnType(6));
            }
        }
    }
}
