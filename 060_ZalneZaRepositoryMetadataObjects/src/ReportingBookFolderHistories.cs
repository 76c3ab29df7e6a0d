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
    public class ReportingBookFolderHistories : HistoryCollectionBase<ReportingBookFolderHistory>
    {
        /// <inheritdoc />
        protected override ReportingBookFolderHistory CreateHistory()
        {
            // Histories are built for the owning folder object, so each history reads that
            // object's past versions.
            return Repository.Factory.CreateReportingBookFolderHistory(Repository, Parent);
        }
    }


}
