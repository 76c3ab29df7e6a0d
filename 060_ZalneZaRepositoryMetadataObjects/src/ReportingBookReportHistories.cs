/*
 * Supplies the history entries for one ReportingBookReport revision; whenever the base collection
 * needs a new entry, CreateHistory asks the repository factory for one bound to this repository
 * and the parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the ReportingBookReport histories of a specific revision. 
    /// </summary>
    public class ReportingBookReportHistories : HistoryCollectionBase<ReportingBookReportHistory>
    {
        /// <inheritdoc />
        protected override ReportingBookReportHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingBookReportHistory(this.Repository, Parent);
        }
    }
}
