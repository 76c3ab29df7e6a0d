namespace AlnoLix.Tree
{
	///<summary>
	///Collection of 
	/// AleaRegisterredRolePermissionHistory objects
	/// </summary>
	public class AleaRegisterredRolePermissionHistories : HistoryCollectionBase<AleaRegisterredRolePermissionHistory>
	{
		/// <summary>
		/// Creates a AleaRegisterredRolePermissionHistory object.
		/// </summary>
		protected override AleaRegisterredRolePermissionHistory CreateHistory()
		{
			// Each history is created through the root factory with this collection's parent as
			// owner.
			return Root.Factory.CreateAleaRegisterredRolePermissionHistory(Root, this.Parent);
		}
	}
}
