/*
 * Maps database rows onto tree objects and history records that are reached by ID. Each
 * DataObjectBase subclass lists its column names, copies a DataRow into private fields in
 * RefreshMember, and writes those fields back into a row array in UpdateMember. Each public
 * property getter calls OnAccess before reading. Each setter calls OnAccess only when Root()
 * allows it, stores the value only if CanChange() agrees, and then calls SetChanged. A related
 * object is looked up by ID in Root().Cache first; if that misses, a collection from the factory
 * is loaded with a WC_PREFIX filter on the ID. History records load their fields on first read
 * through GetMembers, and history collections create their entries through Root.Factory.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{

  /// <summary>
  /// One step row of a model dimension attribute table. It holds an ordinal, the owning table's ID,
  /// an optional project command ID, five nullable MDX strings and a nullable integer. Setting the
  /// owning table ID can move the object to another parent collection.
  /// </summary>
  public class ModelDimensionAttributeTableStep
    : DataObjectBase
  {
    #region Class and Table Constants

    internal const string CLASSNAME = "ModelDimensionAttributeTableStep";
    internal const string OBJECT_TYPE = "ModelDimensionAttributeTableStep";
    /// <summary>
    /// IsSsoMember returns this flag.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false; 

    /// <summary>
    /// The same strings are listed by DataMembers, used as DataRow keys in RefreshMember and used
    /// as DataTable column names in UpdateMember, so each one must match an existing column.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_ORDINAL = "Ordinal";
    internal const string MEMBER_IDMODELDIMENSIONATTRIBUTTABLE = "IDModelDimensionAttributTable";
    internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
    internal const string MEMBER_MDXCUBE = "MDXCube";
    internal const string MEMBER_MDXDIMENSION = "MDXDimension";
    internal const string MEMBER_MDXHIERARCHY = "MDXHierarchy";
    internal const string MEMBER_MDXPROPERTY = "MDXProperty";
    internal const string MEMBER_MDXATTRIBUTEMAP = "MDXAttributeMap";
    internal const string MEMBER_MDXELEMENTSOURCE = "MDXElementSource";

    #endregion

    #region Property Constants

    /// <summary>
    /// These static accessors give callers the column names without exposing the internal
    /// constants.
    /// </summary>
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }
    public static string Property_Ordinal
    {
      get { return MEMBER_ORDINAL; }
    }
    public static string Property_IDModelDimensionAttributTable
    {
      get { return MEMBER_IDMODELDIMENSIONATTRIBUTTABLE; }
    }
    public static string Property_IDProjectCommand
    {
      get { return MEMBER_IDPROJECTCOMMAND; }
    }
    public static string Property_MDXCube
    {
      get { return MEMBER_MDXCUBE; }
    }
    public static string Property_MDXDimension
    {
      get { return MEMBER_MDXDIMENSION; }
    }
    public static string Property_MDXHierarchy
    {
      get { return MEMBER_MDXHIERARCHY; }
    }
    public static string Property_MDXProperty
    {
      get { return MEMBER_MDXPROPERTY; }
    }
    public static string Property_MDXAttributeMap
    {
      get { return MEMBER_MDXATTRIBUTEMAP; }
    }
    public static string Property_MDXElementSource
    {
      get { return MEMBER_MDXELEMENTSOURCE; }
    }
    #endregion

    #region Implementation of DataObjectBase

    /// <summary>
    /// Builds a new collection on every call and lists all ten columns in the order they are
    /// declared.
    /// </summary>
    internal override StringCollection DataMembers()
    {
      return new StringCollection { MEMBER_ID,
                                    MEMBER_ORDINAL,
                                    MEMBER_IDMODELDIMENSIONATTRIBUTTABLE,
                                    MEMBER_IDPROJECTCOMMAND,
                                    MEMBER_MDXCUBE,
                                    MEMBER_MDXDIMENSION,
                                    MEMBER_MDXHIERARCHY,
                                    MEMBER_MDXPROPERTY,
                                    MEMBER_MDXATTRIBUTEMAP,
                                    MEMBER_MDXELEMENTSOURCE
    }; }

    #endregion

    /// <summary>
    /// Holds the ObjectId that Oid builds on first read.
    /// </summary>
    private ObjectId _id;
    private Guid m_ID;
    private int m_Ordinal;
    private Guid m_IDModelDimensionAttributTable;
    private Guid m_IDProjectCommand;
    private string m_MDXCube;
    private string m_MDXDimension;
    private string m_MDXHierarchy;
    private string m_MDXProperty;
    private string m_MDXAttributeMap;
    /// <summary>
    /// Starts from IntValue.DefaultValue. Clear and RefreshMember set it to null on the same
    /// instance, and UpdateMember uses its Null flag to choose between DBNull and the integer.
    /// </summary>
    private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue);
    
    /// <summary>
    /// The constructor is protected internal, so instances come from collection or factory code and
    /// are tied to a parent collection and a read-only flag.
    /// </summary>
    protected internal ModelDimensionAttributeTableStep(DataCollectionBase<ModelDimensionAttributeTableStep> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    #region Implementation of DataObjectBase

    /// <summary>
    /// Returns the field directly without calling OnAccess.
    /// </summary>
    public override Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    internal override string IdentificationColumn()
    {
      return MEMBER_ID;
    }

    internal override bool IsSsoMember()
    {
      return OBJECTGROUP_SSO;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    /// <summary>
    /// Returns an empty string because this class stores no name column.
    /// </summary>
    public override string IdentificationName()
    {
      return "";
    }

    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    public static string ObjectName()
    {
      return CLASSNAME;
    }

    protected override void RefreshCollections()
    {
      if (ID == Guid.Empty)
        return;
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    #endregion

    #region Loading / Clearing

    /// <summary>
    /// Calls base.Clear first and then resets every data field except m_ID and the cached _id. The
    /// existing IntValue is set to null in place rather than replaced.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      
      m_Ordinal = 0;
      m_IDModelDimensionAttributTable = Guid.Empty;
      m_IDProjectCommand = Guid.Empty;
      m_MDXCube = null;
      m_MDXDimension = null;
      m_MDXHierarchy = null;
      m_MDXProperty = null;
      m_MDXAttributeMap = null;
      m_MDXElementSource.SetNull();
    }
    #endregion

    #region DB-Functions

    internal override bool SupportLazyLoading()
    {
      return false;
    }
    
    /// <summary>
    /// ID, Ordinal and the owning table ID are read without a DBNull check, so they are required
    /// columns. Every later column maps DBNull to Guid.Empty, null or a null IntValue.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = dr[MEMBER_ID].ToString().ToGuid();
      m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
      m_IDModelDimensionAttributTable = dr[MEMBER_IDMODELDIMENSIONATTRIBUTTABLE].ToString().ToGuid();
      // DBNull becomes Guid.Empty here, and UpdateMember writes DBNull back for Guid.Empty, so an
      // empty project command round-trips as a database null.
      if (!(dr[MEMBER_IDPROJECTCOMMAND] is DBNull))
        m_IDProjectCommand = dr[MEMBER_IDPROJECTCOMMAND].ToString().ToGuid();
      else
        m_IDProjectCommand = Guid.Empty;
      if (!(dr[MEMBER_MDXCUBE] is DBNull))
        m_MDXCube = (string)dr[MEMBER_MDXCUBE];
      else
        m_MDXCube = null;
      if (!(dr[MEMBER_MDXDIMENSION] is DBNull))
        m_MDXDimension = (string)dr[MEMBER_MDXDIMENSION];
      else
        m_MDXDimension = null;
      if (!(dr[MEMBER_MDXHIERARCHY] is DBNull))
        m_MDXHierarchy = (string)dr[MEMBER_MDXHIERARCHY];
      else
        m_MDXHierarchy = null;
      if (!(dr[MEMBER_MDXPROPERTY] is DBNull))
        m_MDXProperty = (string)dr[MEMBER_MDXPROPERTY];
      else
        m_MDXProperty = null;
      if (!(dr[MEMBER_MDXATTRIBUTEMAP] is DBNull))
        m_MDXAttributeMap = (string)dr[MEMBER_MDXATTRIBUTEMAP];
      else
        m_MDXAttributeMap = null;
      if (!(dr[MEMBER_MDXELEMENTSOURCE] is DBNull))
        m_MDXElementSource.Value = Convert.ToInt32(dr[MEMBER_MDXELEMENTSOURCE]);
      else
        m_MDXElementSource.SetNull();
    }

    /// <summary>
    /// Finds each slot by column name with IndexOf, so the order of the table's columns does not
    /// matter. A missing column gives -1, and writing to arr[-1] throws IndexOutOfRangeException.
    /// </summary>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
      arr[dt.Columns.IndexOf(MEMBER_IDMODELDIMENSIONATTRIBUTTABLE)] = m_IDModelDimensionAttributTable;
      if (m_IDProjectCommand == Guid.Empty)
        arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = m_IDProjectCommand;
      // The five strings are stored as they are, so a null field goes into the array as null. The
      // GUID and integer columns instead receive DBNull.Value explicitly.
      arr[dt.Columns.IndexOf(MEMBER_MDXCUBE)] = m_MDXCube;
      arr[dt.Columns.IndexOf(MEMBER_MDXDIMENSION)] = m_MDXDimension;
      arr[dt.Columns.IndexOf(MEMBER_MDXHIERARCHY)] = m_MDXHierarchy;
      arr[dt.Columns.IndexOf(MEMBER_MDXPROPERTY)] = m_MDXProperty;
      arr[dt.Columns.IndexOf(MEMBER_MDXATTRIBUTEMAP)] = m_MDXAttributeMap;
      // A null IntValue is written as DBNull; otherwise its integer Value is written.
      if (m_MDXElementSource.Null)
        arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = DBNull.Value;
      else
        arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = m_MDXElementSource.Value;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      if (!IsValid)
        return;
    }

    #endregion

    #region Validate / Revert / Clean

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {

    }
    
    /// <summary>
    /// Saves only when the object is valid and is either checked out or new. It returns false only
    /// when Update fails and true otherwise, including for invalid or unchanged objects. The
    /// recursive flag has no effect because this class keeps no child collections.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
        if (IsCheckedout || IsNew)
          if (!Update(throwException))
            return false;
      return true;
    }
    #endregion

    #region Public Properties



    public Guid ID
    {
      get { return m_ID; }
    }
    /// <summary>
    /// Built from m_ID on first read and cached afterwards. A later call to Identification(Guid)
    /// does not rebuild it.
    /// </summary>
    public ObjectId Oid
    {
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }

    /// <summary>
    /// Asks the factory for a new history collection on every read, so callers should keep the
    /// result instead of reading the property repeatedly.
    /// </summary>
    public ModelDimensionAttributeTableStepHistories History
    {
      get { return Root().Factory.CreateModelDimensionAttributeTableStepHistories(Root(), this); }
    }


    /// <summary>
    /// Setting a value while CanChange() is false discards it silently and does not mark the object
    /// as changed.
    /// </summary>
    public int Ordinal
    {
      get
      {
        OnAccess();
        return m_Ordinal;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_Ordinal = value;
          SetChanged();
        }
      }
    }
    /// <summary>
    /// The new ID is stored first, and then the owning table is resolved from it. If this object's
    /// Parent is not that table's step collection, a debug entry with event 101 is logged and
    /// Parent is moved. Each read of ModelDimensionAttributTable here can hit the cache or load a
    /// collection.
    /// </summary>
    public Guid IDModelDimensionAttributTable
    {
      get
      {
        OnAccess();
        return m_IDModelDimensionAttributTable;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_IDModelDimensionAttributTable = value;
          if (ModelDimensionAttributTable != null)
            if (!Parent.Equals(ModelDimensionAttributTable.ModelDimensionAttributeTableSteps))
            {
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ModelDimensionAttributeTableStep {0} is changing Parent to {1}", Identification(), ModelDimensionAttributTable.Identification());
              Parent = ModelDimensionAttributTable.ModelDimensionAttributeTableSteps;
            }
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Returns null for Guid.Empty. Otherwise it returns the cached object when the cache holds a
    /// ModelDimensionAttributeTable. Failing that, it creates a collection with no parent and this
    /// object's read-only flag and filters it on ID='…' with the GUID in upper case. For example,
    /// 3fa2… becomes ID='3FA2…'. This getter does not call OnAccess.
    /// </summary>
    public ModelDimensionAttributeTable ModelDimensionAttributTable
    {
      get
      {
        if (m_IDModelDimensionAttributTable != Guid.Empty)
        {
          ITreeBase o = Root().Cache.GetObject(m_IDModelDimensionAttributTable);
          if (o is ModelDimensionAttributeTable)
            return (ModelDimensionAttributeTable)o;
          else
          {
            ModelDimensionAttributeTables lst = Root().Factory.CreateModelDimensionAttributeTables(null, IsReadOnly);
            lst.Init( WC_PREFIX+ "ID='" + m_IDModelDimensionAttributTable.ToString().ToUpper()+ "'");
            return lst[m_IDModelDimensionAttributTable];
          }
        }
        else
          return null;
      }
    }
    /// <summary>
    /// Reads and writes the raw field. It skips OnAccess and CanChange, and the internal setter
    /// does not call SetChanged.
    /// </summary>
    public Guid ProjectCommandID
    {
      get { return m_IDProjectCommand; }
      internal set { m_IDProjectCommand = value; }
    }

    /// <summary>
    /// Calls OnAccess first, then resolves the command the same way the owning-table getter does,
    /// using the cache and then a filtered collection.
    /// </summary>
    public ProjectCommand ProjectCommand
    {
      get
      {
        OnAccess();
        if (m_IDProjectCommand != Guid.Empty)
        {
          ITreeBase o = Root().Cache.GetObject(m_IDProjectCommand);
          if (o is ProjectCommand)
            return (ProjectCommand)o;
          else
          {
            ProjectCommands lst = Root().Factory.CreateProjectCommands(null, IsReadOnly);
            lst.Init(WC_PREFIX+"ID='" + m_IDProjectCommand.ToString().ToUpper()+ "'");
            return lst[m_IDProjectCommand];
          }
        }
        else
          return null;
      }
      // Stores a command's ID only when the result of value.Root() equals this object's Root(). A
      // command from another root, or null, sets Guid.Empty, which UpdateMember later writes as
      // DBNull.
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          if( value != null)
          {
            if (Root() == value.Root())
              m_IDProjectCommand = value.Identification();
            else
              m_IDProjectCommand = Guid.Empty;
          }
          else
            m_IDProjectCommand = Guid.Empty;
          SetChanged();
        }
      }
    }

    public string MDXCube
    {
      get
      {
        OnAccess();
        return m_MDXCube;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_MDXCube = value;
          SetChanged();
        }
      }
    }
    public string MDXDimension
    {
      get
      {
        OnAccess();
        return m_MDXDimension;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_MDXDimension = value;
          SetChanged();
        }
      }
    }
    public string MDXHierarchy
    {
      get
      {
        OnAccess();
        return m_MDXHierarchy;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_MDXHierarchy = value;
          SetChanged();
        }
      }
    }
    public string MDXProperty
    {
      get
      {
        OnAccess();
        return m_MDXProperty;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_MDXProperty = value;
          SetChanged();
        }
      }
    }
    public string MDXAttributeMap
    {
      get
      {
        OnAccess();
        return m_MDXAttributeMap;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_MDXAttributeMap = value;
          SetChanged();
        }
      }
    }
    /// <summary>
    /// The setter stores the given IntValue in place of the current one. Clear and RefreshMember
    /// then change whichever instance is stored.
    /// </summary>
    public IntValue MDXElementSource
    {
      get
      {
        OnAccess();
        return m_MDXElementSource;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_MDXElementSource = value;
          SetChanged();
        }
      }
    }
    #endregion
  }
  /// <summary>
  /// A named attribute table that belongs to a model and has an optional description. Its map
  /// collection is created on demand.
  /// </summary>
  public class ModelAttributeTable
    : DataObjectBase
  {
    #region Class and Table Constants

    internal const string CLASSNAME = "ModelAttributeTable";
    internal const string OBJECT_TYPE = "ModelAttributeTable";
    internal const bool OBJECTGROUP_SSO = false; 

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_IDMODEL = "IDModel";
    internal const string MEMBER_DESCRIPTION = "Description";
    
    #endregion

    #region Property Constants

    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }
    public static string Property_Name
    {
      get { return MEMBER_NAME; }
    }
    public static string Property_IDModel
    {
      get { return MEMBER_IDMODEL; }
    }
    public static string Property_Description
    {
      get { return MEMBER_DESCRIPTION; }
    }
    #endregion

    #region Implementation of DataObjectBase

    internal override StringCollection DataMembers()
    {
      return new StringCollection { MEMBER_ID,
                                    MEMBER_NAME,
                                    MEMBER_IDMODEL,
                                    MEMBER_DESCRIPTION
    }; }

    #endregion

    private ObjectId _id;
    /// <summary>
    /// Starts as an empty string, and Clear resets it to an empty string rather than null.
    /// </summary>
    private string m_Name = "";
    private Guid m_ID;
    private Guid m_IDModel;
    private string m_Description;
    /// <summary>
    /// Stays null until the ModelAttributeTableMaps getter first runs. RefreshCollections,
    /// FreeUnchangedLazyProperties and UpdateWithChildCollections act on it only after it exists.
    /// </summary>
    private ModelAttributeTableMaps m_ModelAttributeTableMaps;
    
    protected internal ModelAttributeTable(DataCollectionBase<ModelAttributeTable> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    #region Implementation of DataObjectBase

    public override Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    internal override string IdentificationColumn()
    {
      return MEMBER_ID;
    }

    internal override bool IsSsoMember()
    {
      return OBJECTGROUP_SSO;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    /// <summary>
    /// Unlike the step class, this calls OnAccess before returning the stored name.
    /// </summary>
    public override string IdentificationName()
    {
      OnAccess();
      return m_Name;
    }

    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    public static string ObjectName()
    {
      return CLASSNAME;
    }

    /// <summary>
    /// Skips objects without an ID, and forces a refresh only on a map collection that has already
    /// been created. It does not create one.
    /// </summary>
    protected override void RefreshCollections()
    {
      if (ID == Guid.Empty)
        return;
      if (m_ModelAttributeTableMaps != null)
        m_ModelAttributeTableMaps.ForceRefresh();
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    #endregion

    #region Loading / Clearing

    /// <summary>
    /// Dropping the map collection makes the next read of ModelAttributeTableMaps rebuild it from
    /// the current ID.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_Name = "";
      m_IDModel = Guid.Empty;
      m_Description = null;
      m_ModelAttributeTableMaps = null;
    }
    #endregion

    #region DB-Functions

    internal override bool SupportLazyLoading()
    {
      return false;
    }
    
    /// <summary>
    /// Name is cast directly, so a DBNull there throws InvalidCastException. Only Description is
    /// treated as optional.
    /// </summary>
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = dr[MEMBER_ID].ToString().ToGuid();
      m_Name = (string)dr[MEMBER_NAME];
      m_IDModel = dr[MEMBER_IDMODEL].ToString().ToGuid();
      if (!(dr[MEMBER_DESCRIPTION] is DBNull))
        m_Description = (string)dr[MEMBER_DESCRIPTION];
      else
        m_Description = null;
    }

    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
      // Description is written as it is, so a null field goes into the array as null.
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      if (!IsValid)
        return;
    }

    #endregion

    #region Validate / Revert / Clean

    /// <summary>
    /// Acts only on a recursive call, and then passes recursive true to the map collection if that
    /// collection was loaded.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (recursive)
      {
        if (m_ModelAttributeTableMaps != null)
          m_ModelAttributeTableMaps.UnloadLazyProperties(true);
      }
    }
    
    /// <summary>
    /// Saves this object before its children, and only saves when it is checked out or new. It
    /// returns false at the first failure, so the children are skipped if this object fails to
    /// save. An invalid object saves nothing and returns true.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
          if (! Update(throwException))
            return false;
        if (recursive)
        {
          if (m_ModelAttributeTableMaps != null)
            if (!m_ModelAttributeTableMaps.UpdateChilds(recursive, throwException))
              return false;
        }
      }
      return true;
    }
    #endregion

    #region Public Properties



    public Guid ID
    {
      get { return m_ID; }
    }
    public ObjectId Oid
    {
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }

    public ModelAttributeTableHistories History
    {
      get { return Root().Factory.CreateModelAttributeTableHistories(Root(), this); }
    }


    public string Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_Name = value;
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Follows the same reparenting rule as the step's owning-table ID. After storing the ID, the
    /// object moves into the resolved Model's ModelAttributeTables when it is not already there,
    /// and a debug event 101 is logged.
    /// </summary>
    public Guid IDModel
    {
      get
      {
        OnAccess();
        return m_IDModel;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_IDModel = value;
          if (Model != null)
            if (!Parent.Equals(Model.ModelAttributeTables))
            {
              ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ModelAttributeTable {0} is changing Parent to {1}", Identification(), Model.Identification());
              Parent = Model.ModelAttributeTables;
            }
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Returns null for Guid.Empty. Otherwise it tries the cache first, then a new Models
    /// collection filtered on the upper-case ID. It does not call OnAccess.
    /// </summary>
    public Model Model
    {
      get
      {
        if (m_IDModel != Guid.Empty)
        {
          ITreeBase o = Root().Cache.GetObject(m_IDModel);
          if (o is Model)
            return (Model)o;
          else
          {
            Models lst = Root().Factory.CreateModels(null, IsReadOnly);
            lst.Init( WC_PREFIX+ "ID='" + m_IDModel.ToString().ToUpper()+ "'");
            return lst[m_IDModel];
          }
        }
        else
          return null;
      }
    }
    public string Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_Description = value;
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Created only once Identification() is not Guid.Empty, so a table without an ID returns null.
    /// The collection is filtered on IDModelAttribueTable, and !IsNew is passed as the second Init
    /// argument. The collection is then reused until Clear resets it.
    /// </summary>
    public ModelAttributeTableMaps ModelAttributeTableMaps
    {
      get
      {
        if (m_ModelAttributeTableMaps == null && Identification() != Guid.Empty)
        {
          m_ModelAttributeTableMaps = Root().Factory.CreateModelAttributeTableMaps(this, IsReadOnly);
          m_ModelAttributeTableMaps.Init(WC_PREFIX + "IDModelAttribueTable='" + Identification().ToString().ToUpper()+ "'", !IsNew);
        }
        return m_ModelAttributeTableMaps;
      }
    }
    #endregion
  }

  /// <summary>
  /// Creates each history entry through the root's factory and passes this collection's Parent as
  /// the owner.
  /// </summary>
  public class ModelApplicationViewHistories
   : HistoryCollectionBase<ModelApplicationViewHistory>
  {
    protected override ModelApplicationViewHistory CreateHistory()
    {
      return Root.Factory.CreateModelApplicationViewHistory(Root, this.Parent);
    }
  }

  /// <summary>
  /// A named metadata type with an optional description and an integer Enum column. The static
  /// GetEnumID maps an EMetaDataType member to a GUID taken from an attribute.
  /// </summary>
  public class MetaDataType
    : DataObjectBase
  {
    #region Class and Table Constants

    internal const string CLASSNAME = "MetaDataType";
    internal const string OBJECT_TYPE = "MetaDataType";
    internal const bool OBJECTGROUP_SSO = false; 

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_ENUM = "Enum";
    
    #endregion

    #region Property Constants

    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }
    public static string Property_Name
    {
      get { return MEMBER_NAME; }
    }
    public static string Property_Description
    {
      get { return MEMBER_DESCRIPTION; }
    }
    public static string Property_Enum
    {
      get { return MEMBER_ENUM; }
    }
    #endregion

    #region Implementation of DataObjectBase

    internal override StringCollection DataMembers()
    {
      return new StringCollection { MEMBER_ID,
                                    MEMBER_NAME,
                                    MEMBER_DESCRIPTION,
                                    MEMBER_ENUM
    }; }

    #endregion

    private ObjectId _id;
    private string m_Name = "";
    private Guid m_ID;
    private string m_Description;
    private int m_Enum;
    
    protected internal MetaDataType(DataCollectionBase<MetaDataType> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    #region Implementation of DataObjectBase

    public override Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    internal override string IdentificationColumn()
    {
      return MEMBER_ID;
    }

    internal override bool IsSsoMember()
    {
      return OBJECTGROUP_SSO;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    public override string IdentificationName()
    {
      OnAccess();
      return m_Name;
    }

    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    public static string ObjectName()
    {
      return CLASSNAME;
    }

    protected override void RefreshCollections()
    {
      if (ID == Guid.Empty)
        return;
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    #endregion

    #region Loading / Clearing

    protected internal override void Clear()
    {
      base.Clear();
      m_Name = "";
      m_Description = null;
      m_Enum = 0;
    }
    #endregion

    #region DB-Functions

    internal override bool SupportLazyLoading()
    {
      return false;
    }
    
    internal override void RefreshMember(DataRow dr)
    {
      m_ID = dr[MEMBER_ID].ToString().ToGuid();
      // Name, and Enum further down, are read without a DBNull check. A DBNull in Name throws
      // InvalidCastException from the cast, and one in Enum throws it from Convert.ToInt32.
      m_Name = (string)dr[MEMBER_NAME];
      if (!(dr[MEMBER_DESCRIPTION] is DBNull))
        m_Description = (string)dr[MEMBER_DESCRIPTION];
      else
        m_Description = null;
      m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
    }

    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
      arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      if (!IsValid)
        return;
    }

    #endregion

    #region Validate / Revert / Clean

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {

    }
    
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
        if (IsCheckedout || IsNew)
          if (!Update(throwException))
            return false;
      return true;
    }
    #endregion

    #region Public Properties


    public Guid ID
    {
      get { return m_ID; }
    }
    public ObjectId Oid
    {
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }

    public string Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_Name = value;
          SetChanged();
        }
      }
    }
    public string Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_Description = value;
          SetChanged();
        }
      }
    }
    public int Enum
    {
      get
      {
        OnAccess();
        return m_Enum;
      }
      set
      {
        if (Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange())
        {
          m_Enum = value;
          SetChanged();
        }
      }
    }
    /// <summary>
    /// Finds the public static enum field whose name equals enumKey.ToString(). An undefined or
    /// combined value produces text that matches no field, so the result is Guid.Empty. Attributes
    /// are compared with GetType() ==, so only the exact EnumMetaIdentificationAttribute type
    /// matches and derived types are ignored. The first match's ID is passed to new Guid, and a
    /// member without the attribute also returns Guid.Empty.
    /// </summary>
    public static Guid GetEnumID( EMetaDataType enumKey)
    {
      Guid returnValue = Guid.Empty;
      Type enumType = enumKey.GetType();
      FieldInfo field = enumType.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);
      if (field != null)
      {
        var attrs = field.GetCustomAttributes(false);
        for (int i = 0; i < attrs.Length; i++)
        {
          if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
          {
            returnValue = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
            break;
          }
        }
      }
      return returnValue;
    }
    #endregion
  }

  /// <summary>
  /// Creates each history entry through the root's factory and passes this collection's Parent as
  /// the owner.
  /// </summary>
  public class DatabaseProviderAuthenticationHistories
   : HistoryCollectionBase<DatabaseProviderAuthenticationHistory>
  {
    protected override DatabaseProviderAuthenticationHistory CreateHistory()
    {
      return Root.Factory.CreateDatabaseProviderAuthenticationHistory(Root, this.Parent);
    }
  }

  

  /// <summary>
  /// A read-only history record of a role and authorization object link. Each getter calls
  /// GetMembers while Loaded is false, and that call fills the fields through RefreshMember.
  /// </summary>
  public class AuthorizationObjectRepositoryRoleHistory
  : HistoryBase
  {
    private Guid m_ID;
    private Guid m_IDRepositoryRole;
    private Guid m_IDAuthorizationObject;
    

    internal AuthorizationObjectRepositoryRoleHistory(DataObjectBase Parent) : base(Parent) { }

    #region History Properties

    internal override void RefreshMember(DataRow dr)
    {
      // All three columns are read without DBNull checks and converted with ToGuid.
      m_ID = dr["ID"].ToGuid();
      m_IDRepositoryRole = dr["IDRepositoryRole"].ToGuid();
      m_IDAuthorizationObject = dr["IDAuthorizationObject"].ToGuid();
    }
    
    #endregion



    public Guid ID
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_ID;
      }
    }

    public Guid IDRepositoryRole
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_IDRepositoryRole;
      }
    }
    public Guid IDAuthorizationObject
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_IDAuthorizationObject;
      }
    }
  }
  /// <summary>
  /// A read-only history record of a user setting for a project or model. The authorization object
  /// and the value are optional, and the fields are filled on first read through GetMembers.
  /// </summary>
  public class ApplicationPlanningUserSettingHistory
  : HistoryBase
  {
    private Guid m_ID;
    private Guid m_IDProjectOrModel;
    private Guid m_IDAuthorizationObject;
    private Guid m_IDSetting;
    private string m_Value;

    internal ApplicationPlanningUserSettingHistory(DataObjectBase Parent) : base(Parent) { }

    #region History Properties

    internal override void RefreshMember(DataRow dr)
    {
      m_ID = dr["ID"].ToGuid();
      m_IDProjectOrModel = dr["IDProjectOrModel"].ToGuid();
      // A DBNull authorization object becomes Guid.Empty, and a DBNull value becomes null. ID,
      // IDProjectOrModel and IDSetting have no such check.
      if (!(dr["IDAuthorizationObject"] is DBNull))
        m_IDAuthorizationObject = dr["IDAuthorizationObject"].ToGuid();
      else
        m_IDAuthorizationObject = Guid.Empty;
      m_IDSetting = dr["IDSetting"].ToGuid();
      if (!(dr["Value"] is DBNull))
        m_Value = (string)dr["Value"];
      else
        m_Value = null;
    }
    
    #endregion



    public Guid ID
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_ID;
      }
    }

    public Guid IDProjectOrModel
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_IDProjectOrModel;
      }
    }
    public Guid IDAuthorizationObject
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_IDAuthorizationObject;
      }
    }
    public Guid IDSetting
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_IDSetting;
      }
    }
    public string Value
    {
      get
      {
        if (!Loaded)
          GetMembers();
        return m_Value;
      }
    }
  }

  /// <summary>
  /// Creates each history entry through the root's factory and passes this collection's Parent as
  /// the owner.
  /// </summary>
  public class ApplicationPlanningUserSettingHistories
   : HistoryCollectionBase<ApplicationPlanningUserSettingHistory>
  {
    protected override ApplicationPlanningUserSettingHistory CreateHistory()
    {
      return Root.Factory.CreateApplicationPlanningUserSettingHistory(Root, this.Parent);
    }
  }
}
