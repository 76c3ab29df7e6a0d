/*
 * Collection of user permission history entries whose items are created through the root's factory
 * for the parent object.
 */
namespace AlnoLix.Tree
{
	#region Using
	#endregion Using

	public class ModelUserPermissionHistories : HistoryCollectionBase<ModelUserPermissionHistory>
	{
		protected override ModelUserPermissionHistory CreateHistory()
		{
			return this.Root.Factory.CreateModelUserPermissionHistory(this.Root, this.Parent);
		}
	}
}
