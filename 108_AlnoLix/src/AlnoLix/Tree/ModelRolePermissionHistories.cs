/*
 * Collection of role permission history entries whose items are created through the root's factory
 * for the parent object.
 */
namespace AlnoLix.Tree
{
	#region Using
	#endregion Using

	public class ModelRolePermissionHistories : HistoryCollectionBase<ModelRolePermissionHistory>
	{
		protected override ModelRolePermissionHistory CreateHistory()
		{
			return this.Root.Factory.CreateModelRolePermissionHistory(this.Root, this.Parent);
		}
	}
}
