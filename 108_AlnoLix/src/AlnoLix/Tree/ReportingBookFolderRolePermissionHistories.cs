/*
 * Provides the history collection for ReportingBookFolderRolePermission objects; its only override
 * creates each history entry through the root's factory, passing the root and the collection's
 * parent.
 */
using AlnoLix.Parameters;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.ManagedIndexing;
using AlnoLix.ServerAPI.Tools.CosIndexer;
using AlnoLix.Tools;
using StampStatus=AlnoLix.Tree.DataObjectBase.StampStatus;

namespace AlnoLix.Tree
{
	#region ReportingBookFolderRolePermissionHistories
	public class ReportingBookFolderRolePermissionHistories : HistoryCollectionBase<ReportingBookFolderRolePermissionHistory>
	{
		protected override ReportingBookFolderRolePermissionHistory CreateHistory()
		{
			return Root.Factory.CreateReportingBookFolderRolePermissionHistory(Root, Parent);
		}
	}
	#endregion
}
