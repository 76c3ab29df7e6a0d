/*
 * Builds every history entry of this collection through the root's factory, passing the root and
 * the owning parent object.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningRoleAuthorizationObjectHistories : HistoryCollectionBase<ApplicationPlanningRoleAuthorizationObjectHistory>
	{
		protected override ApplicationPlanningRoleAuthorizationObjectHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationPlanningRoleAuthorizationObjectHistory( Root, Parent );
		}
	}
}
