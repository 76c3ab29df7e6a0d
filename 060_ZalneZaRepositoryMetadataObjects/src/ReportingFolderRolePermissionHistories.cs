/*
 * Supplies the history entries of one reporting-folder role permission, creating each entry
 * through the repository factory for the collection's parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    #region ReportingFolderRolePermissionHistories
    public class ReportingFolderRolePermissionHistories : HistoryCollectionBase<ReportingFolderRolePermissionHistory>
    {
        protected override ReportingFolderRolePermissionHistory CreateHistory()
        {
            return this.Repository.Factory.CreateReportingFolderRolePermissionHistory(this.Repository, Parent);
        }


    }
    #endregion
}
