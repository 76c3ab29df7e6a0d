using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects {
  /// <summary>
  /// Represents the class for structuring bulkdata of ProjectDataSourceSetting object
  /// </summary>
  public sealed class ProjectDataSourceSettingBulkData : BulkDataBase {
    /// <summary>
    /// Every record of this type gets a 20-slot data array. It must cover every OrdinalIndex of the
    /// descriptor's properties.
    /// </summary>
    internal ProjectDataSourceSettingBulkData(int parentIndex,Func<ObjectId> parentGetter)
      : base(20,parentIndex,parentGetter) {
      }
    /// <summary>
    /// Gets or sets the bulkdata for property IDProjectDataSource
    /// </summary>
    public ObjectId ProjectDataSourceID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectDataSource.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectDataSource.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property UserName
    /// </summary>
    public string UserName {
      get { return (string)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UserName.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UserName.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property Password
    /// </summary>
    public string Password {
      get { return (string)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.Password.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.Password.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property UseNTAuthent
    /// </summary>
    public bool UseNTAuthent {
      // The bool getters unbox directly and throw on an empty slot. The defaults cover the flag
      // slots that InitializeDefaultValues fills.
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UseNTAuthent.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UseNTAuthent.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property StorePassword
    /// </summary>
    public bool StorePassword {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.StorePassword.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.StorePassword.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property StoreUserName
    /// </summary>
    public bool StoreUserName {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.StoreUserName.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.StoreUserName.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property DoConnect
    /// </summary>
    public bool DoConnect {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.DoConnect.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.DoConnect.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property UseSAPClient
    /// </summary>
    public bool UseSAPClient {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UseSAPClient.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UseSAPClient.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property UseSAPLanguage
    /// </summary>
    public bool UseSAPLanguage {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UseSAPLanguage.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.UseSAPLanguage.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property SAPClient
    /// </summary>
    public string SAPClient {
      get { return (string)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPClient.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPClient.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property SAPLanguage
    /// </summary>
    public string SAPLanguage {
      get { return (string)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPLanguage.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPLanguage.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDXMLDefinition
    /// </summary>
    public ObjectId XMLTypeID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDXMLDefinition.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDXMLDefinition.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property SAPConnectionString
    /// </summary>
    public string SAPConnectionString {
      get { return (string)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPConnectionString.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.SAPConnectionString.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDDatabaseAuthenticationType
    /// </summary>
    public ObjectId DatabaseAuthenticationTypeID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDDatabaseAuthenticationType.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDDatabaseAuthenticationType.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDProjectContent
    /// </summary>
    public ObjectId ProjectContentID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectContent.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IDProjectContent.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property ProjectContentState
    /// </summary>
    public ProjectContentState ProjectContentState {
      // The state is stored as an int and converted back through int. Slot 17 gets a default of 0,
      // so reading it before it is set does not throw.
      get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.ProjectContentState.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IsProjectContentProtected
    /// </summary>
    public bool IsProjectContentProtected {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IsProjectContentProtected.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property XML
    /// </summary>
    public string XML {
      get { return (string)Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.XML.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSourceSetting.Properties.XML.OrdinalIndex] = value; }
    }

    internal override ObjectDescriptor ObjectType {
      get { return ObjectDescriptors.ProjectDataSourceSetting; }
    }
    /// <summary>
    /// The indexes must line up with the descriptor's OrdinalIndex values. The six flags from slot
    /// 5 to slot 10 default to false.
    /// </summary>
    protected override void InitializeDefaultValues() {
      Data[5] = false;
      Data[6] = false;
      Data[7] = false;
      Data[8] = false;
      Data[9] = false;
      Data[10] = false;
      Data[17] = 0;
      Data[18] = false;
    }
    /// <summary>
    /// This type has no child collections, so only the record itself enters the batch.
    /// </summary>
    protected override void PrepareChildData(List<TypedObjectData> dataList) {
    }
  }
}
