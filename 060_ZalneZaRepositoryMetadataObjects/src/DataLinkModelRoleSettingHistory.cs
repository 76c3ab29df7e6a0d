using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// A representation of a value stored in the history of changes for a specific DataLinkModelRoleSetting instance property.
	/// </summary>
	public class DataLinkModelRoleSettingHistory : HistoryBase
	{
        /// <summary>
        /// Bound to the setting whose property revisions it reports.
        /// </summary>
        internal DataLinkModelRoleSettingHistory(DataObjectBase parent)
            : base(parent)
		{
		}
        
        /// <summary>
        /// Returns the idrole property value for the current DataLinkModelRoleSetting History revision.
		/// </summary>
        /// <value>The idrole property value.</value>
        public ObjectId IDRole
		{
			get
			{
				// OnAccess runs before every read here, so each getter goes through it before
				// RawData is used.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDRole);
			}
		}
        
        /// <summary>
        /// Returns the idsetting property value for the current DataLinkModelRoleSetting History revision.
		/// </summary>
        /// <value>The idsetting property value.</value>
        public ObjectId IDSetting
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDSetting);
			}
		}
        
        /// <summary>
        /// Returns the value property value for the current DataLinkModelRoleSetting History revision.
		/// </summary>
        /// <value>The value property value.</value>
        public string Value
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.DataLinkModelRoleSetting.Properties.Value);
			}
		}
        
        /// <summary>
        /// Returns the contentidproject property value for the current DataLinkModelRoleSetting History revision.
		/// </summary>
        /// <value>The contentidproject property value.</value>
        public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DataLinkModelRoleSetting.Properties.IDProjectContent);
			}
		}
        
        /// <summary>
        /// Returns the projectcontentstate property value for the current DataLinkModelRoleSetting History revision.
		/// </summary>
        /// <value>The projectcontentstate property value.</value>
        public int ProjectContentState
		{
			get
			{
				OnAccess();
				// Returned as a raw int, unlike the enum-typed property on the live object.
				return RawData.GetValue<int>(ObjectDescriptors.DataLinkModelRoleSetting.Properties.ProjectContentState);
			}
		}
        
        /// <summary>
        /// Returns the isprojectcontentprotected property value for the current DataLinkModelRoleSetting History revision.
		/// </summary>
        /// <value>The isprojectcontentprotected property value.</value>
        public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.DataLinkModelRoleSetting.Properties.IsProjectContentProtected);
			}
		}
 	}
}
