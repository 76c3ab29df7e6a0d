/*
 * Builds each history entry through the root's factory, passing it the root and the owning parent
 * object.
 */
using System.Data.Common;

namespace AlnoLix.Tree
{
	public class ProjectRoleHistories : HistoryCollectionBase<ProjectRoleHistory>
	{
		protected override ProjectRoleHistory CreateHistory()
		{
			return this.Root.Factory.CreateProjectRoleHistory(this.Root, this.Parent);
		}
	}
}
