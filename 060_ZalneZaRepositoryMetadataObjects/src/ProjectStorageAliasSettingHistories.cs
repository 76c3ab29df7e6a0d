/*
 * Creates each ProjectStorageAliasSetting history entry for the collection through the repository
 * factory, passing it the repository and the collection's parent.
 */
namespace ZalneZa.Repository.Metadata.Objects

{
    public class ProjectStorageAliasSettingHistories : HistoryCollectionBase<ProjectStorageAliasSettingHistory>
    {
        protected override ProjectStorageAliasSettingHistory CreateHistory()
        {
            return Repository.Factory.CreateProjectStorageAliasSettingHistory(Repository, Parent);
        }
    }
}
