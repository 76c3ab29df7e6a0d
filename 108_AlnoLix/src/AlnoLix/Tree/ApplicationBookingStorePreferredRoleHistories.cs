 

namespace AlnoLix.Tree
{
	/// <summary>
	/// History collection class for unqualifiedapplication_booking_store_register_history.
	/// </summary>
	/// <remarks>
	/// A collections contain zero or more history objects stored in a memory efficient way - that is, each history object
	/// contains its delta relative to the next in time history object,.
	/// 
	/// History objects are not discoverable by Find, and there is no way
	/// to obtain a history object by using indexers as known from TreeBase directly. To obtain a
	/// specific history object according a point in time, use the current() method with a discriminator
	/// that checks on the point in time.
	/// 
	/// Example: hist.Current(ITreeStructure.ExceptDeletedStateRootChildren) -
	/// 		 hist is a member of type ApplicationBookingStorePreferredRoleHistories or HistoriesCOS or ApplicationBookingStorePreferredRoleHistory and not null
	/// 		 ExceptDeletedStateRootChildren is a discriminator which excludes delete stamped history objects.
	/// </remarks>
	public class ApplicationBookingStorePreferredRoleHistories : HistoryCollectionBase<ApplicationBookingStorePreferredRoleHistory>
	{
		/// <summary>
		/// The factory builds each history entry for the same root and for the parent object of
		/// this collection, which holds ApplicationBookingStorePreferredRoleHistory items.
		/// </summary>
		protected override ApplicationBookingStorePreferredRoleHistory CreateHistory()
		{
			AlnoLix.ServerAPI.Database.IAPIFactory fact = this.Root.Factory;
			return fact.CreateApplicationBookingStorePreferredRoleHistory(this.Root,
			  													Parent);
		}
	}	
}
