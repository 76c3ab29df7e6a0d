/*
 * Provides the history collection for ReportingBookFolderUserPermission objects; its only override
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

	#region ReportingBookFolderUserPermissionHistories
	public class ReportingBookFolderUserPermissionHistories : HistoryCollectionBase<ReportingBookFolderUserPermissionHistory>
	{
		protected override ReportingBookFolderUserPermissionHistory CreateHistory()
		{
			return Root.Factory.CreateReportingBookFolderUserPermissionHistory(Root, Parent);
		}
	}
	#endregion
}
