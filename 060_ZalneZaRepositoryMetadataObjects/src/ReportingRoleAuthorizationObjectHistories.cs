/*
 * Collection of history entries for role authorization objects; CreateHistory has the repository
 * factory build each entry, passing the collection's repository and parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingRoleAuthorizationObjectHistories : HistoryCollectionBase<ReportingRoleAuthorizationObjectHistory>
    {
        protected override ReportingRoleAuthorizationObjectHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingRoleAuthorizationObjectHistory(Repository, Parent);
        }
    }
}
