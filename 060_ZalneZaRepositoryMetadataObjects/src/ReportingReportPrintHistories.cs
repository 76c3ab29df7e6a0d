/*
 * Print-history collection whose CreateHistory passes the repository and this collection's Parent
 * to the repository factory.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportPrintHistories : HistoryCollectionBase<ReportingReportPrintHistory>
    {
        protected override ReportingReportPrintHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingReportPrintHistory(Repository, Parent);
        }
    }    
}
