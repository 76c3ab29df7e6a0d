using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of ReportingReportRolePermission history objects.
    /// </summary>
    /// <remarks>
    /// This code is generated. Any changes made to this file may cause incorrect 
    /// behavior and will be lost if the code is regenerated.
    /// </remarks>
    /// <see cref="ReportingReportRolePermission" />
    public class ReportingReportRolePermissionHistories : HistoryCollectionBase<ReportingReportRolePermissionHistory>
    {
        protected override ReportingReportRolePermissionHistory CreateHistory()
        {
            // Each history entry is created through the factory and bound to this collection's
            // parent object.
            return Repository.Factory.CreateReportingReportRolePermissionHistory(Repository, Parent);
        }

        public ReportingReportRolePermissionHistories()
        {
        }
    }
}
