namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
/// Represents HFApplicationBookingStoreUserSetting object history in the repository.
/// </summary>
/// <remarks>
/// <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettingHistories" /> represents HFApplicationBookingStoreUserSetting object history in the repository.
/// </remarks>
	public class ApplicationBookingStoreUserSettingHistories : HistoryCollectionBase<ApplicationBookingStoreUserSettingHistory>
	{
		/// <summary>
/// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettingHistory" /> in the collection.
/// </summary>
/// <returns>
/// A new instance of <see cref="T:ZalneZa.Repository.Metadata.ApplicationBookingStoreUserSettingHistory" />.
/// </returns>
		protected override ApplicationBookingStoreUserSettingHistory CreateHistory()
		{
			// Each history entry is bound to the same parent setting as this collection.
			return Repository.Factory.CreateApplicationBookingStoreUserSettingHistory(Repository, Parent);
		}
	}
}
