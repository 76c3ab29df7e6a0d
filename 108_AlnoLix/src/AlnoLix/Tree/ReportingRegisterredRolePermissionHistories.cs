namespace AlnoLix.Tree
{
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerAPI.Security;

	/// <summary>Reporting registered role permission history collection object.
	/// <p class="header">Description</p>
	/// Current history collection object uses for overview ReportingRegisterredRolePermissions collection object's changes.</summary>
	public class ReportingRegisterredRolePermissionHistories : HistoryCollectionBase<ReportingRegisterredRolePermissionHistory>
	{
		/// <summary>
		/// Histories are created through the factory with this collection's parent, so each entry
		/// is tied to the object whose changes it lists.
		/// </summary>
		protected override ReportingRegisterredRolePermissionHistory CreateHistory()
		{
			return this.Root.Factory.CreateReportingRegisterredRolePermissionHistory(this.Root, Parent);
		}
	}
}
