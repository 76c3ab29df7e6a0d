namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Genereted Collection class that holds ApplicationBookingStoreUserPermissionHistory objects
	/// </summary>
	public class ApplicationBookingStoreUserPermissionHistories : HistoryCollectionBase<ApplicationBookingStoreUserPermissionHistory>
	{      
		/// <summary>
      /// Creates history object for this object
      /// </summary>
      protected override ApplicationBookingStoreUserPermissionHistory CreateHistory()
      {
      	// Each history entry is created for the same parent object that this collection belongs
      	// to.
      	return Repository.Factory.CreateApplicationBookingStoreUserPermissionHistory(Repository, Parent);
      }
	}
}
