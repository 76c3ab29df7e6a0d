using System;

namespace AlnoLix.Tree

{

	/// <summary>Model booking store role setting history collection object</summary>

	[Serializable]
	public class ApplicationBookingStoreRoleSettingHistories : HistoryCollectionBase<ApplicationBookingStoreRoleSettingHistory>

	{
		/// <summary>Not to be called directly</summary> 
		protected override ApplicationBookingStoreRoleSettingHistory CreateHistory()

		{
			// Uses the overridable root factory, so a derived factory controls the concrete
			// history type.
			return this.Root.Factory.CreateApplicationBookingStoreRoleSettingHistory(this.Root, Parent);
		}
	}
}
