/*
 * Creates each history entry for a project shared string value through the root's factory, bound
 * to this collection's root and parent.
 */
using ZalneZa.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Collections;

namespace AlnoLix.Tree
{
	public class ProjectSharedStringValueHistories : HistoryCollectionBase<ProjectSharedStringValueHistory>
	{

    
		protected override ProjectSharedStringValueHistory CreateHistory()
		{
			return (Root.Factory.CreateProjectSharedStringValueHistory(Root, Parent));
		}

	}
}
