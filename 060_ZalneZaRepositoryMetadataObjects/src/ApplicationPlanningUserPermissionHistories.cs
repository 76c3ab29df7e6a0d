/*
 * Creates the history entries of an ApplicationPlanningUserPermission through the repository
 * factory, passing the repository and the owning parent.
 */
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ApplicationPlanningUserPermissionHistories : HistoryCollectionBase<ApplicationPlanningUserPermissionHistory> {
		#region constructor and dispose implementation
		protected override ApplicationPlanningUserPermissionHistory CreateHistory() {
			return Repository.Factory.CreateApplicationPlanningUserPermissionHistory(Repository, Parent);
		}
		#endregion constructor and dispose implementation
	}
}
