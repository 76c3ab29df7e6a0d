/*
 * Collection of ProjectContentHistory entries, each created by the repository factory for this
 * collection's parent.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectContentHistories : HistoryCollectionBase<ProjectContentHistory>
	{
        protected override ProjectContentHistory CreateHistory()
		{
			return Repository.Factory.CreateProjectContentHistory(Repository, Parent);
		}
	}
}
