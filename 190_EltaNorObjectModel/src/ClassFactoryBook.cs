/*
 * Supplies the concrete collection and item objects for reporting books, book folders, book
 * reports, schedules and schedule activities. It does this by overriding the creation hooks of the
 * base book factory, so each of these objects the tree asks for is built as a bridaLor type. Every
 * method passes the parent and the readOnly flag on unchanged. The type Guid arguments are not
 * used, so one class serves all types of each kind.
 */
using System;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel
{
    internal class ClassFactoryBook : AlnoLix.Tree.ClassFactoryReportingBook
    {
        // ReportingBookFolders
        protected override ReportingBookFolders CreateReportingBookFolders(DataObjectBase parent, Boolean readOnly)
        {
            return new bridaLor.BookFolders(parent, readOnly);
        }

        protected override ReportingBookFolder CreateReportingBookFolder(DataCollectionBase parent, Guid idIDReportingBookFolderType, Boolean readOnly)
        {
            return new bridaLor.BookFolder(parent, readOnly);
        }

        // ReportingBooks
        protected override ReportingBooks CreateReportingBooks(DataObjectBase parent, Boolean readOnly)
        {
            return new bridaLor.Books(parent, readOnly);
        }

        protected override ReportingBook CreateReportingBook(DataCollectionBase parent, Guid idIDReportingBookType, Boolean readOnly)
        {
            return new bridaLor.Book(parent, readOnly);
        }

        // ReportingBookReports
        protected override ReportingBookReports CreateReportingBookReports(DataObjectBase parent, Boolean readOnly)
        {
            // The same kind of collection comes in two forms. Under a ReportingReport parent it is
            // built as ReportBookReports. Under any other parent, including null (which fails the
            // is test), it falls to BookReports.
            if (parent is ReportingReport)
            {
                return new bridaLor.ReportBookReports(parent, readOnly);
            }
            else
            {
                return new bridaLor.BookReports(parent, readOnly);
            }
        }

        protected override ReportingBookReport CreateReportingBookReport(DataCollectionBase parent, Guid idIDReportingBookReportType, Boolean readOnly)
        {
            return new bridaLor.BookReport(parent, readOnly);
        }

        // ReportingSchedules
        protected override ReportingSchedules CreateReportingSchedules(DataObjectBase parent, Boolean readOnly)
        {
            // Schedules are built as ScheduledTasks, so code walking the tree meets the task types
            // here.
            return new bridaLor.ScheduledTasks(parent, readOnly);
        }

        protected override ReportingSchedule CreateReportingSchedule(DataCollectionBase parent, Boolean readOnly)
        {
            return new bridaLor.ScheduledTask(parent, readOnly);
        }

        // ReportingScheduleActivities
        protected override ReportingScheduleActivity CreateReportingScheduleActivity(DataCollectionBase parent, Boolean readOnly)
        {
            return new bridaLor.ScheduledTaskActivity(parent, readOnly);
        }
    }
}
