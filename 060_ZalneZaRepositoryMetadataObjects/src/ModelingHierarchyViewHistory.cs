using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Represents an Modeling Hierarchy View History object.
  /// </summary>
  public class ModelingHierarchyViewHistory : HistoryBase
  {
    #region Properties

    #region Registered properties

    /// <summary>
    /// These positions must match the live ModelingHierarchyView layout for the shared raw data.
    /// </summary>
    private static readonly PropertyDescriptor IDModelingHierarchyProperty = new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);

    /// <summary>
    /// Name is limited to 50 characters; Description, which may be null, is limited to 200.
    /// </summary>
    private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

    private static readonly PropertyDescriptor IDNameProjectSharedStringProperty = new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);

    private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);

    private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);

    private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);

    private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

    /// <summary>
    /// This maximum length is set far above the other text limits for the filter definition.
    /// </summary>
    private static readonly PropertyDescriptor FilterDefProperty = new PropertyDescriptor("FilterDef", 8, false, 1073741823);

    #endregion Registered properties

    /// <summary>
    /// ID of the Modeling Hierarchy to which the Modeling Hierarchy View belongs (mandatory at creation, non modifiable afterwards)
    /// </summary>
    public ObjectId IDModelingHierarchy
    {
      get
      {
        // OnAccess runs before every raw read so that the record's data is ready first.
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ModelingHierarchyViewHistory.IDModelingHierarchyProperty);
      }
    }

    /// <summary>
    /// Name of the Modeling Hierarchy View
    /// </summary>
    public string Name
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<string>(ModelingHierarchyViewHistory.NameProperty);
      }
    }

    /// <summary>
    /// ID of the Project Shared String containing the generated name of the Modeling Hierarchy View
    /// </summary>
    public ObjectId IDNameProjectSharedString
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ModelingHierarchyViewHistory.IDNameProjectSharedStringProperty);
      }
    }

    /// <summary>
    /// Textual description of the Modeling Hierarchy View
    /// </summary>
    public string Description
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<string>(ModelingHierarchyViewHistory.DescriptionProperty);
      }
    }

    /// <summary>
    /// Related ProjectContent ID
    /// </summary>
    public ObjectId IDProjectContent
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ModelingHierarchyViewHistory.IDProjectContentProperty);
      }
    }

    /// <summary>
    /// Current state for a custom object from a pfile.
    /// </summary>
    public int ProjectContentState
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<int>(ModelingHierarchyViewHistory.ProjectContentStateProperty);
      }
    }

    /// <summary>
    /// Set to true if the custom object is protected (in that case it cannot be modified nor deleted).
    /// </summary>
    public bool IsProjectContentProtected
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<bool>(ModelingHierarchyViewHistory.IsProjectContentProtectedProperty);
      }
    }

    /// <summary>
    /// Filter definition of the Modeling Hierarchy
    /// </summary>
    public string FilterDef
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<string>(ModelingHierarchyViewHistory.FilterDefProperty);
      }
    }

    #endregion Properties

    /// <summary>
    /// Only the internal factory path creates history records, and each needs the view it
    /// describes.
    /// </summary>
    internal ModelingHierarchyViewHistory(DataObjectBase parent)
      : base(parent)
    {
    }
  }
}
