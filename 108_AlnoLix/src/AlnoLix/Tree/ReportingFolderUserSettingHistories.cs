/*
 * Supplies the history collection for reporting folder user settings. CreateHistory asks the
 * root's factory for a new history entry, passing the root and the owning parent object.
 */
namespace AlnoLix.Tree
{
	#region Using directives
	#endregion

	/// <summary>
	///  
	/// </summary>
	/// <CreationDate>02.07.2013 11:17:48</CreationDate>	
	public class ReportingFolderUserSettingHistories : HistoryCollectionBase<ReportingFolderUserSettingHistory>
	{
		#region CreateHistory
		/// <summary>
		/// 
		/// </summary>
		/// <CreationDate>02.07.2013 11:17:48</CreationDate>
		protected override ReportingFolderUserSettingHistory CreateHistory()
		{
			// Each call asks the factory for a new entry. Root and Parent are inherited from the
			// base class.
			return Root.Factory.CreateReportingFolderUserSettingHistory(Root, Parent);
		}
		#endregion 
	}
}
