/*
 * Collection of report-variable history entries; CreateHistory has the repository factory build
 * each entry for this collection's repository and parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportVariableHistories : HistoryCollectionBase<ReportingReportVariableHistory>
    {
        protected override ReportingReportVariableHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingReportVariableHistory(Repository, Parent);
        }
    }
}
