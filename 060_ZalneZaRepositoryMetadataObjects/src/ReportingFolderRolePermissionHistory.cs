/*
 * Exposes one past state of a reporting-folder role permission as read-only values. Each getter
 * calls OnAccess before reading its field from the raw data. The reads use the property
 * descriptors of ReportingFolderRolePermission, so history entries and live objects share the same
 * keys. Unlike the live object, references come back only as ids, with no lookup, and
 * ProjectContentState comes back as its raw Int32, with no enum cast.
 */
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ReportingFolderRolePermissionHistory
    public class ReportingFolderRolePermissionHistory : HistoryBase
    {
        internal ReportingFolderRolePermissionHistory(DataObjectBase parent) : base(parent)
        {
        }

        public ZalneZa.Common.ObjectId IDFolderReport
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingFolderRolePermission.Properties.IDFolderReport);
            }
        }
        public ZalneZa.Common.ObjectId IDModelRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingFolderRolePermission.Properties.IDModelRole);
            }
        }
        public ZalneZa.Common.ObjectId IDPermission
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingFolderRolePermission.Properties.IDPermission);
            }
        }
        /// <summary>
        /// If this property is set to null then the ProjectContentState must be set
        /// to ProjectContentState.Rule
        /// </summary>
        public ZalneZa.Common.ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.ReportingFolderRolePermission.Properties.IDProjectContent);
            }
        }

        public System.Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                // Returned as the stored integer, so cast it to ProjectContentState before
                // comparing it with the live object's property.
                return RawData.GetValue<System.Int32>(ObjectDescriptors.ReportingFolderRolePermission.Properties.ProjectContentState);
            }
        }

        public System.Boolean IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<System.Boolean>(ObjectDescriptors.ReportingFolderRolePermission.Properties.IsProjectContentProtected);
            }
        }

    }
    #endregion
}
