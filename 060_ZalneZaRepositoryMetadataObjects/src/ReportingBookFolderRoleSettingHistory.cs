/*
 * Read-only snapshot of one stored version of a ReportingBookFolderRoleSetting, created for a
 * parent object. Each getter calls OnAccess and then reads its field from RawData. It uses the
 * same descriptor properties as the live object, so history values line up field for field with
 * it.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a ReportingBookFolderRoleSetting.
	/// </summary>
	public class ReportingBookFolderRoleSettingHistory : HistoryBase
	{
        internal ReportingBookFolderRoleSettingHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDFolderReport
		{
			get
			{
				// Every getter calls OnAccess before touching RawData; a new getter should keep
				// that order.
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDFolderReport);
			}
		}

        public ObjectId IDReportingRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDReportingRole);
			}
		}

        public ObjectId IDSetting
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDSetting);
			}
		}

        public string Value
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.Value);
			}
		}

        public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IDProjectContent);
			}
		}

        public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.ReportingBookFolderRoleSetting.Properties.IsProjectContentProtected);
			}
		}
	}
}
