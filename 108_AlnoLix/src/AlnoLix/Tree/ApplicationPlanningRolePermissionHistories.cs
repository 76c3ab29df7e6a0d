/*
 * Role permission history entries are made on demand by the root's factory, each tied to the root
 * and to the parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningRolePermissionHistories : HistoryCollectionBase<ApplicationPlanningRolePermissionHistory>
	{
		protected override ApplicationPlanningRolePermissionHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationPlanningRolePermissionHistory( Root, Parent );
		}
	}
}
