/*
 * Keeps the history entries of a role permission. CreateHistory has the repository factory build
 * each entry from this collection's Repository and its Parent object.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Common;
	
	[global::System.CodeDom.Compiler.GeneratedCode("BI.Repository.Lib.Generator", "11.0.0.179")]
	public class ApplicationBookingStoreRolePermissionHistories : HistoryCollectionBase<ApplicationBookingStoreRolePermissionHistory>
	{
		#region Overrides

		protected override ApplicationBookingStoreRolePermissionHistory CreateHistory()
		{
			return this.Repository.Factory.CreateApplicationBookingStoreRolePermissionHistory(this.Repository, Parent);
		}

		#endregion
	}
}
