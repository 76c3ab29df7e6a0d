/*
 * Supplies the history collection base with new entries by asking the root's factory, passing the
 * root and the collection's parent.
 */
namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ProjectContentConnectionHistory Objects.
    /// </summary>
    public class ProjectContentConnectionHistories : HistoryCollectionBase <ProjectContentConnectionHistory>
	{
		protected override ProjectContentConnectionHistory CreateHistory()
		{
			return Root.Factory.CreateProjectContentConnectionHistory(Root, Parent);
		}
	}
}
