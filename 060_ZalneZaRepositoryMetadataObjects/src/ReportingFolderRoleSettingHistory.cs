/*
 * Exposes one past state of a ReportingFolderRoleSetting as read-only values. Each getter first
 * calls OnAccess and then reads the stored data with the same property descriptors as the live
 * object, so both types share the same slot layout. Unlike the live object, references come back
 * as plain ids with no lookup, and ProjectContentState comes back as a raw int.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ReportingFolderRoleSettingHistory : HistoryBase
  {
    public ObjectId IDFolderReport
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDFolderReport);
      }
    }

    public ObjectId IDReportingRole
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDReportingRole);
      }
    }

    public ObjectId IDSetting
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDSetting);
      }
    }

    public string Value
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<string>(ReportingFolderRoleSetting.ObjectType.Properties.Value);
      }
    }

    public ObjectId IDProjectContent
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ReportingFolderRoleSetting.ObjectType.Properties.IDProjectContent);
      }
    }

    public int ProjectContentState
    {
      get
      {
        this.OnAccess();
        // Returned as the stored int, with no cast to ProjectContentState.
        return this.RawData.GetValue<int>(ReportingFolderRoleSetting.ObjectType.Properties.ProjectContentState);
      }
    }

    public bool IsProjectContentProtected
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<bool>(ReportingFolderRoleSetting.ObjectType.Properties.IsProjectContentProtected);
      }
    }

    /// <summary>
    /// Internal constructor. Entries are made through the repository factory when the history
    /// collection calls CreateHistory.
    /// </summary>
    internal ReportingFolderRoleSettingHistory(DataObjectBase parent) : base(parent)
    {
    }
  }
}
