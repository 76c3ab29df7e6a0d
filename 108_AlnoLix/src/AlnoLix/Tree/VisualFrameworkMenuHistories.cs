/*
 * Supplies the menu history collection with new history entries, built by the root's factory for
 * this collection's root and parent.
 */
#region Using from FWAdapter

using ZalneZa.Common;
using ZalneZa.Common.Instrumentation;
using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.VisualObjects;

#endregion
namespace AlnoLix.Tree
{
	public class VisualFrameworkMenuHistories : HistoryCollectionBase<VisualFrameworkMenuHistory>
	{

		protected
		override
		VisualFrameworkMenuHistory 
			
			CreateHistory() 
		
		{
			// Every call asks the factory for a new entry and caches nothing here.
			return Root.Factory.CreateVisualFrameworkMenuHistory(Root, Parent);
		}
	}
}
