/*
 * Supplies the status bar item action history collection with new entries, which the root's
 * factory creates for this collection's root and parent.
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
	public class VisualFrameworkStatusBarItemActionHistories : HistoryCollectionBase<VisualFrameworkStatusBarItemActionHistory>
	{

		protected
		override
		VisualFrameworkStatusBarItemActionHistory 
			
			CreateHistory() 
		
		{
			// Each call yields a separate history object and nothing is cached here.
			return Root.Factory.CreateVisualFrameworkStatusBarItemActionHistory(Root, Parent);
		}
	}
}
