/*
 * User permission history entries come from the root's factory, each tied to the root and to this
 * collection's parent.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ApplicationPlanningUserPermissionHistories : HistoryCollectionBase<ApplicationPlanningUserPermissionHistory>
	{
		protected override ApplicationPlanningUserPermissionHistory CreateHistory()
		{
			return Root.Factory.CreateApplicationPlanningUserPermissionHistory( Root, Parent );
		}
	}
}
