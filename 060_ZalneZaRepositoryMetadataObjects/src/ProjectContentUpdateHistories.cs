/*
 * Supplies the history collection base with ProjectContentUpdateHistory entries, each created by
 * the repository factory for this repository and parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectContentUpdateHistories : HistoryCollectionBase<ProjectContentUpdateHistory>
	{
        protected override ProjectContentUpdateHistory CreateHistory()
		{
			return Repository.Factory.CreateProjectContentUpdateHistory(Repository, Parent);
		}
	}
}
