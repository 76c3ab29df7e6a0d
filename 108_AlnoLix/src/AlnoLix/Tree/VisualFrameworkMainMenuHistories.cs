/*
 * Creates each history entry of the collection through the root's factory, passing the root and
 * the collection's parent object.
 */
using AlnoLix.Tree;
using AlnoLix.Collection;
using AlnoLix.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkMainMenuHistories : HistoryCollectionBase<VisualFrameworkMainMenuHistory>
	{
		
		protected override VisualFrameworkMainMenuHistory CreateHistory()
		{
			return this.Root.Factory.CreateVisualFrameworkMainMenuHistory(this.Root, Parent);
		}
	}
}
