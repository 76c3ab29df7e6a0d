/*
 * Supplies history entries for a reporting task report, creating each one through the root's
 * factory with this collection's Parent.
 */
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ReportingTaskReportHistories : HistoryCollectionBase<ReportingTaskReportHistory>
    {
        protected override ReportingTaskReportHistory CreateHistory()
        {
           return this.Root.Factory.CreateReportingTaskReportHistory(this.Root, Parent);
        }
    }
}
