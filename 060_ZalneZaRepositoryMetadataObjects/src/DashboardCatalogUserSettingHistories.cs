/*
 * Gives a dashboard catalog user setting its history records. The CreateHistory override from the
 * history collection base asks the repository factory for a DashboardCatalogUserSettingHistory
 * bound to the collection's Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk; 
using ZalneZa.Repository.Contracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardCatalogUserSettingHistories : HistoryCollectionBase<DashboardCatalogUserSettingHistory>
	{
        #region " Protected methods "
        /// <summary>
        /// Creates a history.
        /// </summary>
        /// <returns>Instance of DashboardCatalogUserSettingHistory history.</returns>
        protected override DashboardCatalogUserSettingHistory CreateHistory()
        {
            // The history type's constructor takes the owning object, so each entry is tied to the
            // setting that owns this collection.
            return Repository.Factory.CreateDashboardCatalogUserSettingHistory(Repository, Parent);
        }
        #endregion
	}
}
