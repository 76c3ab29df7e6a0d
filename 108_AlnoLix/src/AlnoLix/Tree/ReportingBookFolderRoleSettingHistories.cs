using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	#region class ReportingBookFolderRoleSettingHistories
	
	/// <summary>
	/// This class represents a historic collection of ReportingBookFolderRoleSettingHistory.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class ReportingBookFolderRoleSettingHistories : HistoryCollectionBase<ReportingBookFolderRoleSettingHistory>
	{
		#region constructor parts

		protected override ReportingBookFolderRoleSettingHistory CreateHistory()
		{
			return this.Root.Factory.CreateReportingBookFolderRoleSettingHistory(this.Root,this.Parent);
		}

		#endregion

	}
	#endregion


}
