/*
 * Each CreateHistory call asks the repository factory for a ReportingReportHistory tied to this
 * collection's Parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportHistories : HistoryCollectionBase<ReportingReportHistory>
    {
        protected override ReportingReportHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingReportHistory(Repository, Parent);
        }
    }    
}
