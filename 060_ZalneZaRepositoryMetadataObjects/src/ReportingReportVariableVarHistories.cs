/*
 * Collection of history entries for variable values; CreateHistory has the repository factory
 * build each one, tied to the collection's repository and parent object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingReportVariableVarHistories : HistoryCollectionBase<ReportingReportVariableVarHistory>
    {
        protected override ReportingReportVariableVarHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingReportVariableVarHistory(Repository, Parent);
        }
    }
}
