using System.Xml.Serialization;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects {
  // -------------------- AleaUserSettingHistories

  /// <summary> Represents a collection of AleaUserSettingHistory objects. </summary>
  public class AleaUserSettingHistories : HistoryCollectionBase<AleaUserSettingHistory> {

    /// <summary>
    /// Every history entry is created for the same parent setting as this collection.
    /// </summary>
    protected override AleaUserSettingHistory CreateHistory() {
        return this.Repository.Factory.CreateAleaUserSettingHistory(this.Repository, Parent);
    }

      /// <summary> Constructor. </summary>
    public AleaUserSettingHistories()
    {
    }
  } // class AleaUserSettingHistories
  // -------------------- AleaUserSettingHistory

  /// <summary> Represents a history object for AleaUserSetting type. </summary>
  public class AleaUserSettingHistory : HistoryBase {
      /// <summary>
      /// A read-only snapshot of one AleaUserSetting version; the fields use the AleaUserSetting
      /// property descriptors.
      /// </summary>
      internal AleaUserSettingHistory(DataObjectBase parent) : base(parent) {}

      /// <summary> Gets the AleaUserSettingHistory IDProjectOrModel value. </summary>
      public ObjectId IDProjectOrModel {
          get {
              // OnAccess is called before every read so the snapshot data is available before
              // RawData is used.
              OnAccess();

              return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.IDProjectOrModel);
          }
      }

      /// <summary> Gets the AleaUserSettingHistory IDAuthorizationObject value. </summary>
      public ObjectId IDAuthorizationObject {
          get {
              OnAccess();

              return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.IDAuthorizationObject);
          }
      }

      /// <summary> Gets the AleaUserSettingHistory IDSetting value. </summary>
      public ObjectId IDSetting {
          get {
              OnAccess();

              return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.IDSetting);
          }
      }

      /// <summary> Gets the AleaUserSettingHistory Value value. </summary>
      public string Value {
          get {
              OnAccess();

              return RawData.GetValue<string>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.Value);
          }
      }

      /// <summary> Gets the AleaUserSettingHistory IDProjectContent value. </summary>
      public ObjectId IDProjectContent {
          get {
              OnAccess();

              return RawData.GetValue<ObjectId>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.IDProjectContent);
          }
      }

      /// <summary> Gets the AleaUserSettingHistory ProjectContentState value. </summary>
      public int ProjectContentState {
          get {
              OnAccess();

              // Returned as a raw int, not as ProjectContentState, unlike the live setting.
              return RawData.GetValue<int>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.ProjectContentState);
          }
      }

      /// <summary> Gets the AleaUserSettingHistory IsProjectContentProtected value. </summary>
      public bool IsProjectContentProtected {
          get {
              OnAccess();

              return RawData.GetValue<bool>(ZalneZa.Repository.Common.Metadata.ObjectDescriptors.AleaUserSetting.Properties.IsProjectContentProtected);
          }
      }
    
  }
} // namespace ZalneZa.Repository.Metadata.Objects
