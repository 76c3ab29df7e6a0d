/*
 * Builds history entries for a setting object. CreateHistory gets each entry from the repository
 * factory, bound to Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkUserSettingHistories : HistoryCollectionBase<VisualFrameworkUserSettingHistory>
	{
		protected override VisualFrameworkUserSettingHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkUserSettingHistory(Repository, Parent);
		}
	}
}
