/*
 * Creates each history entry for a project preferred role through the root's factory, bound to
 * this collection's root and parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Collections;

namespace AlnoLix.Tree
{
	public class ProjectPreferredRoleHistories : HistoryCollectionBase<ProjectPreferredRoleHistory>
	{

    
		protected override ProjectPreferredRoleHistory CreateHistory()
		{
			return (Root.Factory.CreateProjectPreferredRoleHistory(Root, Parent));
		}

	}
}
