/*
 * Holds the history entries of a registered role-permission object. CreateHistory asks the
 * repository factory for a new entry bound to this collection's Repository and Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Common;
	
	public class ApplicationBookingStoreRegisterredRolePermissionHistories : HistoryCollectionBase<ApplicationBookingStoreRegisterredRolePermissionHistory>
	{
		#region Overrides

		protected override ApplicationBookingStoreRegisterredRolePermissionHistory CreateHistory()
		{
			return this.Repository.Factory.CreateApplicationBookingStoreRegisterredRolePermissionHistory(this.Repository, Parent);
		}

		#endregion
	}
}
