/*
 * Supplies the history collection for a role setting, creating each history entry through the
 * repository factory with the collection's parent.
 */
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingRoleSettingHistories : HistoryCollectionBase<ReportingRoleSettingHistory>
	{
        protected override ReportingRoleSettingHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingRoleSettingHistory(Repository, Parent);
		}
	}
}
