namespace AlnoLix.Tree
{
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.ServerAPI.Security;

	/// <summary>RegisterredRolePermission history collection object.
	/// <p class="header">Description</p>
	/// Current history collection object uses for overview RegisterredRolePermissions collection object's changes.</summary>
	public class RegisterredRolePermissionHistories : HistoryCollectionBase<RegisterredRolePermissionHistory>
	{
		/// <summary>
		/// History entries are created through the factory for this collection's parent object.
		/// </summary>
		protected override RegisterredRolePermissionHistory CreateHistory()
		{
			return this.Root.Factory.CreateRegisterredRolePermissionHistory(this.Root, Parent);
		}
	}
}
