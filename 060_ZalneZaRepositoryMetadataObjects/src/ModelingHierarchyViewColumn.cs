using ZalneZa.Common;

using PostSharp.Aspects;

using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Represents a BI Modeling Hierarchy View Column object.
  /// </summary>
  public class ModelingHierarchyViewColumn : DataObjectBase
  {
    #region Properties

    /// <summary>
    /// Descriptor arguments are name, position, nullable flag and maximum length; 0 is used for
    /// every non-string column. Positions 1 to 7 must match the order in AllDescriptors and the
    /// history class.
    /// </summary>
    public static readonly PropertyDescriptor IDModelingHierarchyViewProperty = new PropertyDescriptor("IDModelingHierarchyView", 1, false, 0);

    /// <summary>
    /// 255 is the maximum length for ColumnId, the only bounded string column of this object.
    /// </summary>
    public static readonly PropertyDescriptor ColumnIdProperty = new PropertyDescriptor("ColumnId", 2, false, 255);

    public static readonly PropertyDescriptor WidthProperty = new PropertyDescriptor("Width", 3, false, 0);

    public static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, false, 0);

    /// <summary>
    /// The only nullable column: a column need not belong to any project content, so
    /// IDProjectContent may be null.
    /// </summary>
    public static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);

    public static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);

    public static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

    #endregion Properties

    #region ObjectType

    /// <summary>
    /// The parent link is IDModelingHierarchyViewProperty, which IsMyParent and
    /// OnObjectParentChanged read. The last argument is passed as null.
    /// </summary>
    public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelingHierarchyViewColumn", "ModelingHierarchyViewColumn", IDModelingHierarchyViewProperty, (PropertyDescriptor)null);

    #endregion ObjectType

    #region All Data Descriptors

    /// <summary>
    /// Each descriptor's Index is used to address the raw data list in InitializeDefaultValues, so
    /// adding a descriptor here also needs a default there if it is not nullable.
    /// </summary>
    private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDModelingHierarchyViewProperty, ColumnIdProperty, WidthProperty, ChildOrderProperty, IDProjectContentProperty, ProjectContentStateProperty, IsProjectContentProtectedProperty };

    #endregion

    #region Construction

    /// <summary>
    /// Constructor, should never be called by client code. BIRepository.Factory should always be used
    /// instead.
    /// </summary>
    protected internal ModelingHierarchyViewColumn()
      : base() { }

    #endregion Construction

    #region Read Only Properties

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.ObjectTypeDescriptor"/>
    internal override ObjectDescriptor ObjectTypeDescriptor
    {
      get
      {
        return ObjectType;
      }
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.PropertyDescriptors"/>
    internal override PropertyDescriptor[] PropertyDescriptors
    {
      get
      {
        return AllDescriptors;
      }
    }

    #endregion

    #region Methods

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.InitialCapacity"/>
    internal override int InitialCapacity
    {
      get
      {
        // Room for the seven registered properties plus the id column, for eight slots.
        return 8;
      }
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.Cleanup"/>
    internal override void Cleanup()
    {
      // Only the raw values are dropped; this object owns no child collections to release.
      RawData.Invalidate();
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.InvalidateCollections"/>
    internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
    {
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.FreeChildUnchangedLazyProperties"/>
    protected override void FreeChildUnchangedLazyProperties()
    {
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.OnChildObjectAdded"/>
    internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
    {
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.AddChildObject"/>
    internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
    {
      // A column has no child objects, so nothing is ever added to it and the caller always gets
      // false.
      return false;
    }

    /// <seealso cref="DataObjectBase.UpdateWithChildCollections(bool, bool)"/>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // Invalid objects are skipped and count as success. Only checked-out or new columns are
      // written, and the result is true unless that write fails.
      if (this.IsValid)
      {
        if (this.IsCheckedout || this.IsNew)
        {
          if (!this.Update(throwException))
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <seealso cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase.IsMyParent"/>
    internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
    {
      // A null parent matches any column, so callers without a specific parent treat every column
      // as theirs.
      if (parentObject == null)
      {
        return true;
      }

      if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelingHierarchyViewProperty))
      {
        return true;
      }

      return false;
    }

    /// <seealso cref="DataObjectBase.OnObjectParentChanged"/>
    internal override void OnObjectParentChanged(UserDescriptor user)
    {
      // Reads the stored view id again rather than taking a value, so it must run after the new id
      // has been set.
      ApplyParentChanges(RawData.GetValue<ObjectId>(user, ModelingHierarchyViewColumn.IDModelingHierarchyViewProperty));
    }

    /// <summary>
    /// Gets the history objects of the current ModelingHierarchyViewColumn.
    /// </summary>
    public ModelingHierarchyViewColumnHistories History
    {
      get
      {
        // A new history collection is built on every access; callers that need it more than once
        // should keep the result.
        return Repository.Factory.CreateModelingHierarchyViewColumnHistories(this.Repository, this);
      }
    }

    #endregion Methods

    #region Properties

    /// <summary>
    /// ID of the Modeling Hierarchy View that contains this Column 
    /// Set this property from [IDModelingHierarchyView] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public ZalneZa.Common.ObjectId IDModelingHierarchyView
    {
      get
      {
        return this.GetValue<ObjectId>(ModelingHierarchyViewColumn.IDModelingHierarchyViewProperty);
      }
      set
      {
        // Validation runs before storing, and the parent notification runs only after the new id
        // is in place.
        ValidatePropertyValue(ModelingHierarchyViewColumn.IDModelingHierarchyViewProperty, value, "IDModelingHierarchyView");
        this.SetValue<ObjectId>(ModelingHierarchyViewColumn.IDModelingHierarchyViewProperty, value);
        this.OnObjectParentChanged(CurrentUser);
      }
    }

    /// <summary>
    /// ID of the Modeling Hierarchy View that contains this Column 
    /// Relation between [BIC_ModelingHierarchyView - ModelingHierarchyView] and [BIC_ModelingHierarchyViewColumn - ModelingHierarchyViewColumn]
    /// </summary>
    public ModelingHierarchyView ModelingHierarchyView
    {
      get
      {
        // Lazily resolved from the cache or loaded by id; a null or empty id gives null.
        return ModelingHierarchyViews.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDModelingHierarchyViewProperty), true);
      }
    }

    /// <summary>
    /// ID (must be unique for a Modeling Hierarchy View) of the column shown from the Modeling Hierarchy.
    /// Once defined, the value for a ModelingHierarchyViewColumn cannot be changed.
    /// Set this property from [ColumnId] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public string ColumnId
    {
      get
      {
        return this.GetValue<string>(ModelingHierarchyViewColumn.ColumnIdProperty);
      }
      set
      {
        // The 255 length limit from ColumnIdProperty applies here.
        ValidatePropertyValue(ModelingHierarchyViewColumn.ColumnIdProperty, value, "ColumnId");
        this.SetValue<string>(ModelingHierarchyViewColumn.ColumnIdProperty, value);
      }
    }

    /// <summary>
    /// Width of the column in the Modeling Hierarchy View (width of 0 means the column is not wide enough to be visible in the Modeling Hierarchy View).
    /// Set this property from [Width] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public int Width
    {
      get
      {
        return this.GetValue<int>(ModelingHierarchyViewColumn.WidthProperty);
      }
      set
      {
        this.ValidatePropertyValue<int>(ModelingHierarchyViewColumn.WidthProperty, value, "Width");
        this.SetValue<int>(ModelingHierarchyViewColumn.WidthProperty, value);
      }
    }

    /// <summary>
    /// Position of the column in the Modeling Hierarchy View (columns with lowest ChildOrder values are displayed at the left of the view)
    /// Set this property from [ChildOrder] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public double ChildOrder
    {
      get
      {
        return this.GetValue<double>(ModelingHierarchyViewColumn.ChildOrderProperty);
      }
      set
      {
        this.ValidatePropertyValue<double>(ModelingHierarchyViewColumn.ChildOrderProperty, value, "ChildOrder");
        this.SetValue<double>(ModelingHierarchyViewColumn.ChildOrderProperty, value);
      }
    }

    /// <summary>
    /// Related ProjectContent ID
    /// Set this property from [IDProjectContent] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public ZalneZa.Common.ObjectId ProjectContentID
    {
      get
      {
        return this.GetValue<ObjectId>(IDProjectContentProperty);
      }
      internal set
      {
        this.SetValue<ObjectId>(IDProjectContentProperty, value);
      }
    }

    /// <summary>
    /// Related ProjectContent
    /// Set this property from [IDProjectContent] column of [BIC_ModelingHierarchyViewColumn] table
    /// Relation between [BIC_ProjectContent - ProjectContent] and [BIC_ModelingHierarchyViewColumn - ModelingHierarchyViewColumn]
    /// </summary>
    public ProjectContent ProjectContent
    {
      get
      {
        // Returns null when IDProjectContent is empty, because GetOrSelect skips null or empty
        // ids.
        return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(IDProjectContentProperty), true);
      }
      set
      {
        ValidateObjectPropertyValue(IDProjectContentProperty, value, "ProjectContent");
        // Assigning null clears the link, which the nullable IDProjectContent column allows.
        ObjectId propertyValue = value != null ? value.Id : null;
        this.SetValue<ObjectId>(IDProjectContentProperty, propertyValue);
      }
    }

    /// <summary>
    /// Current state for a custom object from a pfile.
    /// Set this property from [ProjectContentState] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public ProjectContentState ProjectContentState
    {
      get
      {
        // Stored as an int column and cast on read; values outside the enum are passed through
        // unchanged.
        return (ProjectContentState)this.GetValue<int>(ModelingHierarchyViewColumn.ProjectContentStateProperty);
      }
      set
      {
        this.ValidatePropertyValue<int>(ModelingHierarchyViewColumn.ProjectContentStateProperty, (int)value, "ProjectContentState");
        this.SetValue<int>(ModelingHierarchyViewColumn.ProjectContentStateProperty, (int)value);
      }
    }

    /// <summary>
    /// Set to true if the custom object is protected (in that case it cannot be modified nor deleted).
    /// Set this property from [IsProjectContentProtected] column of [BIC_ModelingHierarchyViewColumn] table
    /// </summary>
    public bool IsProjectContentProtected
    {
      get
      {
        return this.GetValue<bool>(ModelingHierarchyViewColumn.IsProjectContentProtectedProperty);
      }
      set
      {
        this.ValidatePropertyValue<bool>(ModelingHierarchyViewColumn.IsProjectContentProtectedProperty, value, "IsProjectContentProtected");
        this.SetValue<bool>(ModelingHierarchyViewColumn.IsProjectContentProtectedProperty, value);
      }
    }

    /// <summary>
    /// Built fresh from the three project-content properties on each read, so it always reflects
    /// their current values.
    /// </summary>
    internal override ContentObjectSetting ContentSetting
    {
      get
      {
        return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
      }
    }

    #endregion Properties

    #region Default values

    internal override void InitializeDefaultValues(System.Collections.ArrayList data)
    {
      // Every non-nullable column gets a default here. IDModelingHierarchyView is left unset
      // because Add assigns it right after initialization.
      data[ColumnIdProperty.Index] = string.Empty;
      data[WidthProperty.Index] = 0;
      data[ChildOrderProperty.Index] = 0.0;
      data[ProjectContentStateProperty.Index] = 0;
      data[IsProjectContentProtectedProperty.Index] = false;
    }

    #endregion
  }
}
