/*
 * History collection for reporting user settings; each entry is created by the root's factory from
 * the collection's root and parent.
 */
namespace AlnoLix.Tree
{
    #region ReportingUserSettingHistories

    public class ReportingUserSettingHistories :
        HistoryCollectionBase<ReportingUserSettingHistory>
    {
        protected override ReportingUserSettingHistory CreateHistory()
        {
            return Root.Factory.CreateReportingUserSettingHistory(Root, Parent);
        }

        #region Constructor

        public ReportingUserSettingHistories()
        {
        }

        #endregion
    }
    #endregion
}
