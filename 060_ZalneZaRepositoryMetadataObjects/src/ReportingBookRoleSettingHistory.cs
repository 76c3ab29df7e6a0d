using System;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// This class represents a ReportingBookRoleSettingHistory (ReportingBookRoleSetting History).
    /// </summary>
    public class ReportingBookRoleSettingHistory : HistoryBase
    {
        #region Constructors && Events

        /// <summary>
        /// Constructor: Initializes a new instance of the ReportingBookRoleSettingHistory class 
        /// </summary>
        internal ReportingBookRoleSettingHistory(DataObjectBase parent) : base(parent) { }
                
        #endregion
        #region Public Properties
        
        #region IDFolderReport

        /// <summary>
        /// Gets the IDFolderReport (IDFolderReport) value
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                // OnAccess runs before every read so that the base class can prepare the history
                // row's data first.
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRoleSetting.Properties.IDFolderReport);
            }
        }
        #endregion

        #region IDReportingRole

        /// <summary>
        /// Gets the IDReportingRole (ReportingRoleID) value
        /// </summary>
        public ObjectId IDReportingRole
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRoleSetting.Properties.IDReportingRole);
            }
        }
        #endregion

        #region IDSetting

        /// <summary>
        /// Gets the IDSetting (SettingID) value
        /// </summary>
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRoleSetting.Properties.IDSetting);
            }
        }
        #endregion

        #region Value

        /// <summary>
        /// Gets the Value (Value) value
        /// </summary>
        public String Value
        {
            get
            {
                OnAccess();
                // The Value text as recorded in this history entry, not the live object's current
                // value.
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBookRoleSetting.Properties.Value);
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
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookRoleSetting.Properties.IDProjectContent);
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
                return RawData.GetValue<int>(ObjectDescriptors.ReportingBookRoleSetting.Properties.ProjectContentState);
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
                return RawData.GetValue<bool>(ObjectDescriptors.ReportingBookRoleSetting.Properties.IsProjectContentProtected);
            }
        }
        #endregion

        #endregion
    }
}
