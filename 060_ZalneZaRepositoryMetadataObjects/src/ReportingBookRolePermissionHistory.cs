using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a ReportingBookRolePermissionHistory (ReportingBookRolePermission History).
    /// </summary>
    public class ReportingBookRolePermissionHistory : HistoryBase
    {
        #region Constructors && Events

        /// <summary>
        /// Constructor: Initializes a new instance of the ReportingBookRolePermissionHistory class 
        /// </summary>
        internal ReportingBookRolePermissionHistory(DataObjectBase parent) : base(parent) { }
                
        #endregion
        #region Public Properties
        
        #region IDFolderReport

        /// <summary>
        /// Gets the IDFolderReport (ReportingBookID) value
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                // OnAccess runs before every read so that the base class can prepare the history
                // row's data first.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRolePermission.Properties.IDFolderReport);
            }
        }
        #endregion

        #region IDModelRole

        /// <summary>
        /// Gets the IDModelRole (ReportingRoleID) value
        /// </summary>
        public ObjectId IDModelRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRolePermission.Properties.IDModelRole);
            }
        }
        #endregion

        #region IDPermission

        /// <summary>
        /// Gets the IDPermission (PermissionID) value
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRolePermission.Properties.IDPermission);
            }
        }
        #endregion

        #region IDProjectContent

        /// <summary>
        /// Gets the IDProjectContent (ProjectContentID) value
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                // Gives the stored id without looking it up, so it stays usable even if the
                // project content no longer exists.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRolePermission.Properties.IDProjectContent);
            }
        }
        #endregion

        #region ProjectContentState

        /// <summary>
        /// Gets the ProjectContentState (ProjectContentState) value
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // Returned as the raw int, not the ProjectContentState enum used on the live
                // object.
                return RawData.GetValue<int>(ObjectDescriptors.ReportingBookRolePermission.Properties.ProjectContentState);
            }
        }
        #endregion

        #region IsProjectContentProtected

        /// <summary>
        /// Gets the IsProjectContentProtected (IsProjectContentProtected) value
        /// </summary>
        public Boolean IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingBookRolePermission.Properties.IsProjectContentProtected);
            }
        }
        #endregion

        #endregion
    }
}
