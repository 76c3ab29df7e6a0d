/*
 * Collection of history records for a dashboard folder user permission; each entry is created
 * through the root's factory from the current root and parent.
 */
using System.Data.OleDb;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class DashboardFolderUserPermissionHistories : HistoryCollectionBase<DashboardFolderUserPermissionHistory>
    {
		#region Constructor
		protected override DashboardFolderUserPermissionHistory CreateHistory()
		{
			return Root.Factory.CreateDashboardFolderUserPermissionHistory(Root, Parent);
		}


		public DashboardFolderUserPermissionHistories()
			: base()
		{
		}        
		#endregion
    }
}
