using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines a synchronous history collection. Provides a strongly typed view on history data collections used
    /// by Reporting Extensions objects.
    /// </summary>
    public class ReportingBookFolderRolePermissionHistories : HistoryCollectionBase<ReportingBookFolderRolePermissionHistory>
    {
        /// <inheritdoc />
        protected override ReportingBookFolderRolePermissionHistory CreateHistory()
        {
            // Built for the owning permission object, so entries are its past versions.
            return Repository.Factory.CreateReportingBookFolderRolePermissionHistory(Repository, Parent);
        }
    }


}
