using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a ReportingBookRolePermissionHistories (ReportingBookRolePermission History Collection).
    /// </summary>
    public class ReportingBookRolePermissionHistories : HistoryCollectionBase<ReportingBookRolePermissionHistory>
    {
        #region Constructors
        /// <summary>
        /// Protected internal method to create different ReportingBookRolePermission History objects.
        /// </summary>
        protected override ReportingBookRolePermissionHistory CreateHistory()
        {
            // Each history entry is bound to the same parent object as the collection.
            return this.Repository.Factory.CreateReportingBookRolePermissionHistory(this.Repository, this.Parent);
        }
        #endregion
    }
}
