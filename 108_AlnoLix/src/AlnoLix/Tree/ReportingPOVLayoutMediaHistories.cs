/*
 * Lets HistoryCollectionBase create ReportingPOVLayoutMediaHistory entries. CreateHistory hands
 * construction to the factory on Root, passing Root and the collection's Parent.
 */
#pragma warning disable 1591 


using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree 
{
	public class ReportingPOVLayoutMediaHistories : HistoryCollectionBase<ReportingPOVLayoutMediaHistory> 
	{


		#region CREATE HISTORY OBJECT
		/// <summary>
		/// Create History object
		/// </summary>
		protected override ReportingPOVLayoutMediaHistory CreateHistory() 
		{
            return this.Root.Factory.CreateReportingPOVLayoutMediaHistory(this.Root, this.Parent);
		}
		#endregion
	}
}
#pragma warning restore 1591
