/*
 * Exposes a read-only record of a role setting's stored values as one history entry. Every getter
 * first calls OnAccess and then reads the raw data through the ReportingRoleSetting descriptor's
 * properties. The history therefore shares that descriptor's property layout rather than defining
 * its own.
 */
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects 
{
	public class ReportingRoleSettingHistory : HistoryBase
	{
        /// <summary>
        /// Only callable inside the assembly; ReportingRoleSettingHistories obtains instances
        /// through the repository factory.
        /// </summary>
        internal ReportingRoleSettingHistory(DataObjectBase parent)
            : base(parent)
		{
		}
        
        public ObjectId IDRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingRoleSetting.Properties.IDRole);
			}
		}
        
        public ObjectId IDSetting
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingRoleSetting.Properties.IDSetting);
			}
		}
        
        public string Value
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingRoleSetting.Properties.Value);
			}
		}
        
        public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingRoleSetting.Properties.IDProjectContent);
			}
		}
        
        /// <summary>
        /// Returned as the raw int that ReportingRoleSetting casts to ProjectContentState.
        /// </summary>
        public int ProjectContentState
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.ReportingRoleSetting.Properties.ProjectContentState);
			}
		}
        
        public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingRoleSetting.Properties.IsProjectContentProtected);
			}
		}
 	}
}
