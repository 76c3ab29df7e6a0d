using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a ReportingBookRoleSettingHistories (ReportingBookRoleSetting History Collection).
    /// </summary>
    public class ReportingBookRoleSettingHistories : HistoryCollectionBase<ReportingBookRoleSettingHistory>
    {
        #region Constructors
        /// <summary>
        /// Protected internal method to create different ReportingBookRoleSetting History objects.
        /// </summary>
        protected override ReportingBookRoleSettingHistory CreateHistory()
        {
            // Each history entry is bound to the same parent object as the collection.
            return this.Repository.Factory.CreateReportingBookRoleSettingHistory(this.Repository, this.Parent);
        }
        #endregion
    }
}
