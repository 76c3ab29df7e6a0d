using System.Collections.Generic;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects {
  /// <summary>
  /// Represents the class for structuring bulkdata of ProjectDataSource object
  /// </summary>
  public sealed class ProjectDataSourceBulkData : BulkDataBase {
    /// <summary>
    /// Every record of this type gets a 22-slot data array. It must be larger than the highest
    /// OrdinalIndex used below.
    /// </summary>
    internal ProjectDataSourceBulkData(int parentIndex,Func<ObjectId> parentGetter)
      : base(22,parentIndex,parentGetter) {
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDDatabaseProvider
    /// </summary>
    public ObjectId DatabaseProviderID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseProvider.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseProvider.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property Name
    /// </summary>
    public string Name {
      get { return (string)Data[ObjectDescriptors.ProjectDataSource.Properties.Name.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.Name.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property Description
    /// </summary>
    public string Description {
      get { return (string)Data[ObjectDescriptors.ProjectDataSource.Properties.Description.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.Description.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property ConnectionString
    /// </summary>
    public string ConnectionString {
      get { return (string)Data[ObjectDescriptors.ProjectDataSource.Properties.ConnectionString.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.ConnectionString.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property ConnectionTimeout
    /// </summary>
    public int? ConnectionTimeout {
      // The casts to int? allow an empty slot and give null instead of throwing. A boxed int
      // converts too, but a slot holding another numeric type would fail.
      get { return (int?)Data[ObjectDescriptors.ProjectDataSource.Properties.ConnectionTimeout.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.ConnectionTimeout.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property DatabasePath
    /// </summary>
    public string DatabasePath {
      get { return (string)Data[ObjectDescriptors.ProjectDataSource.Properties.DatabasePath.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.DatabasePath.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property ClusteringSlag
    /// </summary>
    public int ClusteringSlag {
      get { return (int)Data[ObjectDescriptors.ProjectDataSource.Properties.ClusteringSlag.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.ClusteringSlag.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property SchemaTSRequest
    /// </summary>
    public int? SchemaTSRequest {
      get { return (int?)Data[ObjectDescriptors.ProjectDataSource.Properties.SchemaTSRequest.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.SchemaTSRequest.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property UseLanguageOfUser
    /// </summary>
    public bool UseLanguageOfUser {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSource.Properties.UseLanguageOfUser.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.UseLanguageOfUser.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property WebLocalTrans
    /// </summary>
    public int WebLocalTrans {
      get { return (int)Data[ObjectDescriptors.ProjectDataSource.Properties.WebLocalTrans.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.WebLocalTrans.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property WinLocalTrans
    /// </summary>
    public int WinLocalTrans {
      get { return (int)Data[ObjectDescriptors.ProjectDataSource.Properties.WinLocalTrans.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.WinLocalTrans.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property PlatoPlaceHolder
    /// </summary>
    public int? PlatoPlaceHolder {
      get { return (int?)Data[ObjectDescriptors.ProjectDataSource.Properties.PlatoPlaceHolder.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.PlatoPlaceHolder.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property PlatoUIDGeneration
    /// </summary>
    public int? PlatoUIDGeneration {
      get { return (int?)Data[ObjectDescriptors.ProjectDataSource.Properties.PlatoUIDGeneration.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.PlatoUIDGeneration.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDProject
    /// </summary>
    public ObjectId IDProject {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSource.Properties.IDProject.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IDProject.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDXMLDefinition
    /// </summary>
    public ObjectId XMLDefinitionID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSource.Properties.IDXMLDefinition.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IDXMLDefinition.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDDatabaseAuthenticationType
    /// </summary>
    public ObjectId DatabaseAuthenticationTypeID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseAuthenticationType.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseAuthenticationType.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDDatabaseProviderType
    /// </summary>
    public ObjectId DatabaseProviderTypeID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseProviderType.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IDDatabaseProviderType.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDProjectContent
    /// </summary>
    public ObjectId ProjectContentID {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectDataSource.Properties.IDProjectContent.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IDProjectContent.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property ProjectContentState
    /// </summary>
    public ProjectContentState ProjectContentState {
      // The state is kept in the slot as a plain int, and the getter casts it back through int.
      // The getter throws if the slot is empty, which is why InitializeDefaultValues fills slot 19
      // with 0.
      get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectDataSource.Properties.ProjectContentState.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IsProjectContentProtected
    /// </summary>
    public bool IsProjectContentProtected {
      get { return (bool)Data[ObjectDescriptors.ProjectDataSource.Properties.IsProjectContentProtected.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property XML
    /// </summary>
    public string XML {
      get { return (string)Data[ObjectDescriptors.ProjectDataSource.Properties.XML.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectDataSource.Properties.XML.OrdinalIndex] = value; }
    }
    private ProjectDataSourceSettingBulk _bulkProjectDataSourceSetting;
    private ProjectAliasBulk _bulkProjectAlias;

    internal override ObjectDescriptor ObjectType {
      get { return ObjectDescriptors.ProjectDataSource; }
    }
    /// <summary>
    /// The indexes must match the descriptor's OrdinalIndex values. The non-nullable int and bool
    /// slots filled here can then be read before they are set.
    /// </summary>
    protected override void InitializeDefaultValues() {
      Data[2] = string.Empty;
      Data[7] = 0;
      Data[9] = false;
      Data[10] = 0;
      Data[11] = 0;
      Data[19] = 0;
      Data[20] = false;
    }
    /// <summary>
    /// Each child collection is added to the same batch list only if it was created. A collection
    /// whose property was never read adds nothing. The settings go in before the aliases.
    /// </summary>
    protected override void PrepareChildData(List<TypedObjectData> dataList) {
      if (_bulkProjectDataSourceSetting != null)
        _bulkProjectDataSourceSetting.PrepareBulkExecution(dataList);
      if (_bulkProjectAlias != null)
        _bulkProjectAlias.PrepareBulkExecution(dataList);
    }
    /// <summary>
    /// Gets the collection of ProjectDataSourceSettingBulk
    /// </summary>
    public ProjectDataSourceSettingBulk ProjectDataSourceSettingBulk {
      // This is created on first access. Index 1 and a getter that returns this record's Id are
      // passed along, so children take the parent's Id when the batch is prepared, not when they
      // are added.
      get { return _bulkProjectDataSourceSetting ?? (_bulkProjectDataSourceSetting = new ProjectDataSourceSettingBulk(1,() => Id)); }
    }
    /// <summary>
    /// Gets the collection of ProjectAliasBulk
    /// </summary>
    public ProjectAliasBulk ProjectAliasBulk {
      // This is created lazily, the same way as the settings collection, and also ties its
      // children to this record's Id.
      get { return _bulkProjectAlias ?? (_bulkProjectAlias = new ProjectAliasBulk(1,() => Id)); }
    }
  }
}
