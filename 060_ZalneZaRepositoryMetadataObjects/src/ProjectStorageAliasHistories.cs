/*
 * Fills a history collection by asking the repository factory for a ProjectStorageAlias history
 * tied to the collection's repository and parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectStorageAliasHistories : HistoryCollectionBase<ProjectStorageAliasHistory>
    {
        protected override ProjectStorageAliasHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectStorageAliasHistory(Repository, Parent);
        }
    }
}
