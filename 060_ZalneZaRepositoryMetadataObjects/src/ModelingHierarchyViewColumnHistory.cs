using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Represents an Modeling Hierarchy View Column History object.
  /// </summary>
  public class ModelingHierarchyViewColumnHistory : HistoryBase
  {
    #region Properties

    #region Registered properties

    /// <summary>
    /// These positions must match those in ModelingHierarchyViewColumn so the same raw row layout
    /// reads correctly.
    /// </summary>
    private static readonly PropertyDescriptor IDModelingHierarchyViewProperty = new PropertyDescriptor("IDModelingHierarchyView", 1, false, 0);

    private static readonly PropertyDescriptor ColumnIdProperty = new PropertyDescriptor("ColumnId", 2, false, 255);

    private static readonly PropertyDescriptor WidthProperty = new PropertyDescriptor("Width", 3, false, 0);

    private static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, false, 0);

    /// <summary>
    /// Nullable, so IDProjectContent can be null for columns that are not linked to project
    /// content.
    /// </summary>
    private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);

    private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);

    private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

    #endregion Registered properties

    /// <summary>
    /// ID of the Modeling Hierarchy View that contains this Column 
    /// </summary>
    public ObjectId IDModelingHierarchyView
    {
      get
      {
        // OnAccess runs before every raw read so that the record's data is ready first; every
        // getter below follows this rule.
        this.OnAccess();
        return this.RawData.GetValue<ObjectId>(ModelingHierarchyViewColumnHistory.IDModelingHierarchyViewProperty);
      }
    }

    /// <summary>
    /// ID (must be unique for a Modeling Hierarchy View) of the column shown from the Modeling Hierarchy.
    /// Once defined, the value for a ModelingHierarchyViewColumn cannot be changed.
    /// </summary>
    public string ColumnId
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<string>(ModelingHierarchyViewColumnHistory.ColumnIdProperty);
      }
    }

    /// <summary>
    /// Width of the column in the Modeling Hierarchy View (width of 0 means the column is not wide enough to be visible in the Modeling Hierarchy View).
    /// </summary>
    public int Width
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<int>(ModelingHierarchyViewColumnHistory.WidthProperty);
      }
    }

    /// <summary>
    /// Position of the column in the Modeling Hierarchy View (columns with lowest ChildOrder values are displayed at the left of the view)
    /// </summary>
    public double ChildOrder
    {
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<double>(ModelingHierarchyViewColumnHistory.ChildOrderProperty);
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
        return this.RawData.GetValue<ObjectId>(ModelingHierarchyViewColumnHistory.IDProjectContentProperty);
      }
    }

    /// <summary>
    /// Current state for a custom object from a pfile.
    /// </summary>
    public int ProjectContentState
    {
      // Exposed as a plain int, unlike the ProjectContentState enum on the live column.
      get
      {
        this.OnAccess();
        return this.RawData.GetValue<int>(ModelingHierarchyViewColumnHistory.ProjectContentStateProperty);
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
        return this.RawData.GetValue<bool>(ModelingHierarchyViewColumnHistory.IsProjectContentProtectedProperty);
      }
    }

    #endregion Properties

    /// <summary>
    /// Only the internal factory path creates history records, and each needs the column it
    /// describes.
    /// </summary>
    internal ModelingHierarchyViewColumnHistory(DataObjectBase parent)
      : base(parent)
    {
    }
  }
}
