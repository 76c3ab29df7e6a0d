using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Defines a Reporting Extensions Reporting Book Folder Role Permission History object. 
    /// </summary>
    /// <remarks>The Reporting Book Folder Role Permission History object is an object that tracks all of the changes done
    /// to <see cref="Model.Objects.ReportingBookFolderRolePermission"/> objects.</remarks>
    public class ReportingBookFolderRolePermissionHistory : HistoryBase
    {

        internal ReportingBookFolderRolePermissionHistory(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets the IDFolderReport property value.
        /// </summary>
        /// <value>The IDFolderReport property value.</value>
        public ObjectId IDFolderReport
        {
            get
            {
                OnAccess();
                // Reads use ReportingBookFolderRolePermission descriptors, matching the live
                // object's columns.
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDFolderReport);
            }
        }

        /// <summary>
        /// Gets the IDModelRole property value.
        /// </summary>
        /// <value>The IDModelRole property value.</value>
        public ObjectId IDModelRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDModelRole);
            }
        }

        /// <summary>
        /// Gets the IDPermission property value.
        /// </summary>
        /// <value>The IDPermission property value.</value>
        public ObjectId IDPermission
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>
                    (ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDPermission);
            }
        }

        public ObjectId IDProjectContent
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IDProjectContent);
            }
        }

        /// <summary>
        /// Returned as the raw int, not the ProjectContentState enum that the live object uses.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookFolderRolePermission.Properties.ProjectContentState);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                this.OnAccess();
                return this.RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.ReportingBookFolderRolePermission.Properties.IsProjectContentProtected);
            }
        }
    }

}
