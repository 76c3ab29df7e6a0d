/*
 * Supplies history entries for one ReportingBookFolderRoleSetting, each created by the repository
 * factory and bound to the parent object.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingBookFolderRoleSettingHistories : HistoryCollectionBase<ReportingBookFolderRoleSettingHistory>
	{
        protected override ReportingBookFolderRoleSettingHistory CreateHistory()
		{
			return Repository.Factory.CreateReportingBookFolderRoleSettingHistory(Repository, Parent);
		}
	}
}
