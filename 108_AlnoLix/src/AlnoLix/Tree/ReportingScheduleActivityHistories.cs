using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
	#region class ReportingScheduleActivityHistories
	
	/// <summary>
	/// This class represents a historic collection of ReportingScheduleActivityHistory.
	/// </summary>
	/// <remarks>
	/// </remarks>
	public class ReportingScheduleActivityHistories : HistoryCollectionBase<ReportingScheduleActivityHistory>
	{
		#region constructor parts

		/// <summary>
		/// Builds each history entry through the root's factory, bound to this collection's root
		/// and parent.
		/// </summary>
		protected override ReportingScheduleActivityHistory CreateHistory()
		{
			return this.Root.Factory.CreateReportingScheduleActivityHistory(this.Root,this.Parent);
		}

		#endregion
	}
	#endregion

}
