/*
 * Creates role permission history items on demand through the root's factory, passing the root and
 * the owning object.
 */
using AlnoLix.Globalization;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	public class ModelRegisterredRolePermissionHistories : HistoryCollectionBase<ModelRegisterredRolePermissionHistory>
	{
	  protected override ModelRegisterredRolePermissionHistory CreateHistory()
	  {
		return this.Root.Factory.CreateModelRegisterredRolePermissionHistory(this.Root, this.Parent);
	  }

	}
}
