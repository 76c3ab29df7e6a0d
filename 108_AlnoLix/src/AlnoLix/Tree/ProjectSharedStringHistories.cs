/*
 * Creates each history entry for a project shared string through the root's factory, bound to this
 * collection's root and parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Collections;

namespace AlnoLix.Tree
{
	public class ProjectSharedStringHistories : HistoryCollectionBase<ProjectSharedStringHistory>
	{

    
		protected override ProjectSharedStringHistory CreateHistory()
		{
			return (Root.Factory.CreateProjectSharedStringHistory(Root, Parent));
		}

	}
}
