/*
 * Ties dashboard folder history entries to their folder: the CreateHistory override has the
 * repository factory build a DashboardFolderHistory for the collection's Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class DashboardFolderHistories : HistoryCollectionBase<DashboardFolderHistory>
	{
        #region " Protected methods "
        /// <summary>
        /// Creates a history.
        /// </summary>
        /// <returns>Instance of DashboardFolderHistory history.</returns>
        protected override DashboardFolderHistory CreateHistory()
        {
            return Repository.Factory.CreateDashboardFolderHistory(Repository, Parent);
        }
        #endregion
	}
}
