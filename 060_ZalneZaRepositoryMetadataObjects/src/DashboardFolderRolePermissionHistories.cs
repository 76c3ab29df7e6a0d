/*
 * Gives each dashboard folder role permission its history records. The CreateHistory override from
 * the history collection base returns a DashboardFolderRolePermissionHistory that the repository
 * factory builds for the collection's Parent permission.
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
	public class DashboardFolderRolePermissionHistories : HistoryCollectionBase<DashboardFolderRolePermissionHistory>
	{
        #region " Protected methods "
        /// <summary>
        /// Creates a history.
        /// </summary>
        /// <returns>Instance of DashboardFolderRolePermissionHistory history.</returns>
        protected override DashboardFolderRolePermissionHistory CreateHistory()
        {
            // Both the repository and Parent go to the factory, so each history entry is bound to
            // the permission that owns this collection.
            return Repository.Factory.CreateDashboardFolderRolePermissionHistory(Repository, Parent);
        }
        #endregion
	}
}
