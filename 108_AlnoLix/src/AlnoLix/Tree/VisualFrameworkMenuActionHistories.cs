/*
 * Collection of menu-action history records, each created through Root.Factory with this
 * collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
	/// <summary>A collection of VisualFrameworkMenuActionHistory instances.</summary>
	public class VisualFrameworkMenuActionHistories : HistoryCollectionBase<VisualFrameworkMenuActionHistory>
	{
		protected override VisualFrameworkMenuActionHistory CreateHistory()
		{
			return Root.Factory.CreateVisualFrameworkMenuActionHistory(Root, Parent);
		}
	}
}
