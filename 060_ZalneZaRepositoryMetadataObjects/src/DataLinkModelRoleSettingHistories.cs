using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// A collection of value versions stored in the history of changes for DataLinkModelRoleSetting instances.
	/// </summary>
    public class DataLinkModelRoleSettingHistories : HistoryCollectionBase<DataLinkModelRoleSettingHistory>
	{
		/// <summary>
		/// Creates a history entry for the parent object.
		/// </summary>
        protected override DataLinkModelRoleSettingHistory CreateHistory()
		{
			// Each history entry is created for the same parent object the collection belongs to.
			return Repository.Factory.CreateDataLinkModelRoleSettingHistory(Repository, Parent);
		}
	}
}
