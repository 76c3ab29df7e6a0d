/*
 * Keeps the history entries of a role-authorization object. CreateHistory has the repository
 * factory build each entry from this collection's Repository and its Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Common;
	
	[global::System.CodeDom.Compiler.GeneratedCode("BI.Repository.Lib.Generator", "11.0.0.179")]
	public class ApplicationBookingStoreRoleAuthorizationObjectHistories : HistoryCollectionBase<ApplicationBookingStoreRoleAuthorizationObjectHistory>
	{
		#region Overrides

		protected override ApplicationBookingStoreRoleAuthorizationObjectHistory CreateHistory()
		{
			return this.Repository.Factory.CreateApplicationBookingStoreRoleAuthorizationObjectHistory(this.Repository, Parent);
		}

		#endregion
	}
}
