using System;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Represents the class for structuring bulkdate of ProjectCubeAttribute object
  /// </summary>
  public sealed class ProjectCubeAttributeBulkData : BulkDataBase {
    /// <summary>
    /// Every record of this type gets a 12-slot data array. The count passed to the base must cover
    /// every OrdinalIndex used by the properties, or the getters and setters here go out of range.
    /// </summary>
    internal ProjectCubeAttributeBulkData(int parentIndex,Func<ObjectId> parentGetter)
      : base(12,parentIndex,parentGetter){
      }

    /// <summary>
    /// Gets or sets the bulkdata for property IDCube
    /// </summary>
    public ObjectId IDCube {
      // A direct cast like this needs the slot to hold a boxed value of exactly this type. For
      // value types such as DateTime, Int32 and Boolean, an unset (null) slot throws on read
      // unless InitializeDefaultValues filled it.
      get { return (ObjectId)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IDCube.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IDCube.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property CubeName
    /// </summary>
    public String CubeName {
      get { return (String)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.CubeName.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.CubeName.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property LastAccess
    /// </summary>
    public DateTime LastAccess {
      get { return (DateTime)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.LastAccess.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.LastAccess.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property DisplayLevel
    /// </summary>
    public Int32 DisplayLevel {
      get { return (Int32)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.DisplayLevel.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.DisplayLevel.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IsListResultCache
    /// </summary>
    public Boolean IsListResultCache {
      get { return (Boolean)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IsListResultCache.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IsListResultCache.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDProjectCacheType
    /// </summary>
    public ObjectId ProjectCacheTypeID {
      // The two id properties read through DataConversion.ToObjectId instead of a direct cast, so
      // the stored slot does not have to hold an ObjectId already.
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectCacheType.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectCacheType.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property RefreshDefinition
    /// </summary>
    public String RefreshDefinition {
      get { return (String)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.RefreshDefinition.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.RefreshDefinition.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IDProjectAlias
    /// </summary>
    public ObjectId IDProjectAlias {
      get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectAlias.OrdinalIndex]); }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IDProjectAlias.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property IsAttributeCache
    /// </summary>
    public Boolean IsAttributeCache {
      get { return (Boolean)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IsAttributeCache.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.IsAttributeCache.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property XMLDefaultView
    /// </summary>
    public String XMLDefaultView {
      get { return (String)Data[ObjectDescriptors.ProjectCubeAttribute.Properties.XMLDefaultView.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.XMLDefaultView.OrdinalIndex] = value; }
    }
    /// <summary>
    /// Gets or sets the bulkdata for property DefaultViewStream
    /// </summary>
    public Byte[] DefaultViewStream {
      get { return (Byte[])Data[ObjectDescriptors.ProjectCubeAttribute.Properties.DefaultViewStream.OrdinalIndex]; }
      set { Data[ObjectDescriptors.ProjectCubeAttribute.Properties.DefaultViewStream.OrdinalIndex] = value; }
    }

    internal override ObjectDescriptor ObjectType {
      get { return ObjectDescriptors.ProjectCubeAttribute; }
    }
    /// <summary>
    /// These hard-coded indexes must stay in step with the descriptor's OrdinalIndex values. The
    /// slots that are filled here can be read back through their casting getters before a caller
    /// sets them.
    /// </summary>
    protected override void InitializeDefaultValues() {
      // LastAccess defaults to the local time at which the defaults are applied, not UTC.
      Data[3] = DateTime.Now;
      Data[4] = 0;
      Data[5] = false;
      Data[7] = string.Empty;
      Data[9] = false;
    }
    /// <summary>
    /// This type has no child collections, so nothing is added to the batch beyond the record
    /// itself.
    /// </summary>
    protected override void PrepareChildData(List<TypedObjectData> dataList) {
    }
  }
}
