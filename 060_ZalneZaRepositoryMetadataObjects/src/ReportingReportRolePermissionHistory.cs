using System;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    ///     <para>
    ///         Represents a read only history record for a
    ///         <see cref="ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermission"/>
    ///         object at a specific version number.
    ///     </para>
    /// </summary>
    /// <remarks>
    /// This code is generated. Any changes made to this file may cause incorrect 
    /// behavior and will be lost if the code is regenerated.
    /// </remarks>
    /// <see cref="ZalneZa.Repository.Metadata.Objects.ReportingReportRolePermission"/>
    /// <see cref="Repository"/>
    public class ReportingReportRolePermissionHistory : HistoryBase
    {
        internal ReportingReportRolePermissionHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets the Reporting report ID.
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                // OnAccess runs before every read so that the history raw data can be prepared
                // first; it should stay ahead of the RawData call.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRolePermission.Properties.IDFolderReport);
            }
        }
        
        /// <summary>
        /// Gets the Reporting role ID.
        /// </summary>
        public ObjectId IDModelRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRolePermission.Properties.IDModelRole);
            }
        }
        
        /// <summary>
        /// Gets the permission ID.
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRolePermission.Properties.IDPermission);
            }
        }
        
        /// <summary>
        /// Gets the project content ID.
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingReportRolePermission.Properties.IDProjectContent);
            }
        }
        
        /// <summary>
        /// Gets the project content state.
        /// </summary>
        public Int32 ProjectContentState
        {
            get
            {
                OnAccess();
                // The state is returned as the raw stored int, while the live object casts it to
                // ProjectContentState.
                return RawData.GetValue<Int32>(ObjectDescriptors.ReportingReportRolePermission.Properties.ProjectContentState);
            }
        }
        
        /// <summary>
        /// Gets a Boolean indicating wheather the project content is protected or not.
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<Boolean>(ObjectDescriptors.ReportingReportRolePermission.Properties.IsProjectContentProtected);
            }
        }

        #endregion // Public Properties
    }
}
