/*
 * Each CreateHistory call asks the root's factory for a new status bar item history entry tied to
 * this collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
	/// <summary>Collection class for the history of VisualFrameworkStatusBarItem.</summary>
	public class VisualFrameworkStatusBarItemHistories : HistoryCollectionBase<VisualFrameworkStatusBarItemHistory>
	{
		protected override VisualFrameworkStatusBarItemHistory CreateHistory()
		{
			return this.Root.Factory.CreateVisualFrameworkStatusBarItemHistory(this.Root, this.Parent);
		}
	}
}
