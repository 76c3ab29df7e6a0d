namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;

    using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	
    /// <summary>
    /// Repository class to support read/write operations over 'ReportingBookFolderUserSetting' object
    /// </summary>

    public class ReportingBookFolderUserSettingHistory : HistoryBase
    {
        /// <summary>
        /// The parent is the setting whose past values this entry reads.
        /// </summary>
        internal ReportingBookFolderUserSettingHistory(DataObjectBase parent) : base(parent)
        {
        }

		#region IDFolderReport implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDFolderReport
        /// </summary>
        public ObjectId IDFolderReport
        {
            get
            {
                // OnAccess runs before every read so the raw data is ready before a value is
                // taken.
                OnAccess();
                // Read straight from raw data, so it is the folder id as stored at this point in
                // history, not the current one.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDFolderReport);
            }
        }
		#endregion

		#region IDAuthorizationUser implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDAuthorizationUser
        /// </summary>
        public ObjectId IDAuthorizationUser
        {
            get
            {
                OnAccess();
                // A past user id; no lookup is done, so it may name a user that no longer exists.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDAuthorizationUser);
            }
        }
		#endregion

		#region IDSetting implementation

		/// <summary>
        /// Gets the object of valid time corresponding to IDSetting
        /// </summary>
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                // Returned as a bare id; use a setting lookup if the name is needed.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderUserSetting.Properties.IDSetting);
            }
        }
		#endregion

		#region Value implementation

		/// <summary>
        /// Gets the object of valid time corresponding to Value
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                // The setting value as it stood in this history entry.
                return RawData.GetValue<string>(ObjectDescriptors.ReportingBookFolderUserSetting.Properties.Value);
            }
        }
		#endregion
    }
}
