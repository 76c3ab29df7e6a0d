
/*
 * Holds the history entries of one DataLinkModelUserSetting, each created by the repository
 * factory for the parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class DataLinkModelUserSettingHistories : HistoryCollectionBase<DataLinkModelUserSettingHistory>
    {
        protected override DataLinkModelUserSettingHistory CreateHistory()
        {
            return Repository.Factory.CreateDataLinkModelUserSettingHistory(Repository, Parent);
        }
    }
}
