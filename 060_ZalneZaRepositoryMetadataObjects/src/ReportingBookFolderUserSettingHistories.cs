/*
 * Lets the base history collection obtain history objects for the folder user setting type.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    public class ReportingBookFolderUserSettingHistories : HistoryCollectionBase<ReportingBookFolderUserSettingHistory>
    {
        protected override ReportingBookFolderUserSettingHistory CreateHistory()
        {
            // The factory receives the collection's repository and parent, so the new history is
            // tied to that parent object.
            return Repository.Factory.CreateReportingBookFolderUserSettingHistory(Repository, Parent);
        }
    }
}
