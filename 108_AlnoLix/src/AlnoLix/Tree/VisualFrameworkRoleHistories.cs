/*
 * Supplies role history entries by asking the root's factory, passing the root and this
 * collection's parent.
 */
using AlnoLix.Tree;
using AlnoLix.Collection;
using AlnoLix.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class VisualFrameworkRoleHistories : HistoryCollectionBase<VisualFrameworkRoleHistory>
	{
		
		protected override VisualFrameworkRoleHistory CreateHistory()
		{
			return this.Root.Factory.CreateVisualFrameworkRoleHistory(this.Root, Parent);
		}
	}
}
