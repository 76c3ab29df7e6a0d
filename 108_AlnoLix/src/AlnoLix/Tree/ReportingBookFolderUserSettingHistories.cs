/*
 * Provides the history collection for ReportingBookFolderUserSetting objects; its only override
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

	#region ReportingBookFolderUserSettingHistories
	public class ReportingBookFolderUserSettingHistories : HistoryCollectionBase<ReportingBookFolderUserSettingHistory>
	{
		protected override ReportingBookFolderUserSettingHistory CreateHistory()
		{
			return Root.Factory.CreateReportingBookFolderUserSettingHistory(Root, Parent);
		}
	}
	#endregion
}
