/*
 * History collection for report user permissions; each history entry is created by the root's
 * factory from the collection's root and parent object.
 */
namespace AlnoLix.Tree
{
    #region ReportingReportUserPermissionHistories

    public class ReportingReportUserPermissionHistories :
        HistoryCollectionBase<ReportingReportUserPermissionHistory>
    {
        protected override ReportingReportUserPermissionHistory CreateHistory()
        {
            return Root.Factory.CreateReportingReportUserPermissionHistory(Root, Parent);
        }

        #region Constructor

        public ReportingReportUserPermissionHistories()
        {
        }

        #endregion
    }
    #endregion
}
