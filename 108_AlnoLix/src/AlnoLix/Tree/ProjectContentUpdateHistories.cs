/*
 * Builds project content update history entries through the root's factory, passing the root and
 * the parent.
 */
using AlnoLix.Tools;

namespace AlnoLix.Tree 
{
	public class ProjectContentUpdateHistories : HistoryCollectionBase<ProjectContentUpdateHistory>
	{
		protected override ProjectContentUpdateHistory CreateHistory() 
		{
			return Root.Factory.CreateProjectContentUpdateHistory(Root, Parent);
		}
	}
}
