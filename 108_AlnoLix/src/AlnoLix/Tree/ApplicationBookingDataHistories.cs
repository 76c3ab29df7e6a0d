/*
 * Each history entry of this collection is created through the root's factory and bound to the
 * root and the parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree 
{ 
	public class ApplicationBookingDataHistories : HistoryCollectionBase<ApplicationBookingDataHistory>
	{
		protected override ApplicationBookingDataHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationBookingDataHistory( Root, Parent );
		}
	}
}
