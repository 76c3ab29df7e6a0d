using System;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{

  /// <summary>
  /// Determines how the auxiliary cubes are updated by delta.
  /// </summary>
  public class ModelSubcube : DataObjectBase
  {
    /// <summary>
    /// Keep this value for methods using Run Time Class Instantiation 
    /// </summary>
    internal const string CLASSNAME = "ModelSubcube";
    internal const string OBJECT_TYPE = "ModelSubcube";
    internal const bool OBJECTGROUP_SSO = false;
    #region Constants

    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDMODELCUBE = "IDModelCube";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_USEZEROOUT = "UseZeroOut";
    internal const string MEMBER_FACTFILL = "FactFill";
    internal const string MEMBER_DEFINITION = "Definition";
    internal const string MEMBER_FILLCHECK = "FillCheck";

    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }

    public static string Property_IDModelCube
    {
      get { return MEMBER_IDMODELCUBE; }
    }

    public static string Property_Name
    {
      get { return MEMBER_NAME; }
    }

    public static string Property_Description
    {
      get { return MEMBER_DESCRIPTION; }
    }

    public static string Property_UseZeroOut
    {
      get { return MEMBER_USEZEROOUT; }
    }

    public static string Property_FactFill
    {
      get { return MEMBER_FACTFILL; }
    }

    public static string Property_Definition
    {
      get { return MEMBER_DEFINITION; }
    }

    public static string Property_FillCheck
    {
      get { return MEMBER_FILLCHECK; }
    }
    #endregion


    #region Properties

    /// <summary>
    /// The ID property identifies an instance of the ModelSubcube object.
    /// Its data type is GUID. 
    /// It refers to the corresponding ID of a certain ModelSubcube.
    /// </summary>
    public System.Guid ID
    {
      get { return m_ID; }
    }


    /// <summary>
    /// Represents the Parent Collection ModelSubcubes object of a ModelSubcube object.
    /// This property exists in all the classes which represent an instance of ModelSubcube class.
    /// </summary>
    public ModelSubcubes Parent
    {
      get
      {
        this.OnAccess();
        return (ModelSubcubes)m_Parent;
      }
    }

    public ModelSubcubeHistories History
    {

      get
      {
        // A new histories collection is created on each read, so the value is not cached by this
        // object.
        ModelSubcubeHistories tmp = this.Root().Factory.CreateModelSubcubeHistories(this.Root(), this);

        return tmp;
      }
    }

    /// <summary>
    /// The IDModelCube property identifies an instance of the IDModelCube object.
    /// Its data type is GUID. It refers to the corresponding ID of a certain IDModelCube.
    /// </summary>
    public System.Guid IDModelCube
    {
      get
      {
        this.OnAccess();
        return m_IDModelCube;
      }
      set
      {
        // When the root allows it, the current database values are loaded before the change, so
        // the edit applies to fresh data.
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        // The value is kept only when CanChange allows it; otherwise the assignment is silently
        // ignored.
        if (this.CanChange(true))
        {
          m_IDModelCube = value;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// Represents the Parent ModelCube object of a ModelSubcube object.
    /// This property exists only in the classes which represent a field of ModelCube type of the Data Model.
    /// </summary>
    public ModelCube ModelCube
    {
      get
      {

        // An empty IDModelCube gives null. Otherwise the cube is taken from the cache first and
        // read from the database only when it is not cached there.
        if (m_IDModelCube != System.Guid.Empty)
        {
          ITreeBase obj = this.Root().Cache.GetObject(m_IDModelCube);
          if (obj is ModelCube)
            return (ModelCube)obj;

          ModelCubes rs = this.Root().Factory.CreateModelCubes(null, this.IsReadOnly);
          // Filters by the upper-case form of the ID; the returned collection is indexed by that
          // same ID.
          rs.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelCube.ToString().ToUpper() + "'");
          return rs[m_IDModelCube];
        }
        return null;
      }
    }

    /// <summary>
    /// The Name property specifies an instance of Name of ModelSubcube type.
    /// Its data type is a String. 
    /// There is an integrity constraint of the field length. 
    /// During the instance loading, the method automatically
    /// verifies if the length of the property Name is smaller than the one
    /// specified by the data model (128). This method makes also possible 
    /// to verify if User has enough privileges to modify this property
    /// and if its value has been changed since the last synchronization
    /// with the database.
    /// </summary>
    public string Name
    {
      get
      {
        this.OnAccess();
        return m_Name;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        if (this.CanChange(true))
        {
          m_Name = value;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// The Description property specifies an instance of Description of ModelSubcube type.
    /// Its data type is a String. 
    /// There is an integrity constraint of the field length. 
    /// During the instance loading, the method automatically
    /// verifies if the length of the property Description is smaller than the one
    /// specified by the data model (6000). This method makes also possible 
    /// to verify if User has enough privileges to modify this property
    /// and if its value has been changed since the last synchronization
    /// with the database.
    /// </summary>
    public string Description
    {
      get
      {
        this.OnAccess();
        return m_Description;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        if (this.CanChange(true))
        {
          m_Description = value;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// The UseZeroOut property specifies an instance of UseZeroOut of ModelSubcube type.
    /// Its data type is a BooleanString. 
    /// During the instance loading, the method also verifies
    /// if User has enough privileges to modify this property
    /// and if it has been changed since the last synchronization
    /// with the database.
    /// </summary>
    public bool UseZeroOut
    {
      get
      {
        this.OnAccess();
        return m_UseZeroOut;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        if (this.CanChange(true))
        {
          m_UseZeroOut = value;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// The FactFill property specifies an instance of FactFill of ModelSubcube type.
    /// Its data type is a BooleanString. 
    /// During the instance loading, the method also verifies
    /// if User has enough privileges to modify this property
    /// and if it has been changed since the last synchronization
    /// with the database.
    /// </summary>
    public bool FactFill
    {
      get
      {
        this.OnAccess();
        return m_FactFill;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        if (this.CanChange(true))
        {
          m_FactFill = value;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// The Definition property specifies an instance of Definition of ModelSubcube type.
    /// Its data type is a String. 
    /// During the instance loading, the method also verifies
    /// if User has enough privileges to modify this property
    /// and if it has been changed since the last synchronization
    /// with the database.
    /// </summary>
    /// <remarks>
    /// Definition is a lazy property. It means that this 
    /// property is loaded only when accessed.
    /// </remarks>
    public string Definition
    {
      get
      {
        this.OnAccess();
        // Loads Definition from the database on first read; once loaded or set, the field is
        // returned as is.
        if (!m_Lazy_Definition && !this.LazyLoaded())
          LoadLazyProperties(true);
    
        return m_Definition;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        if (this.CanChange(true))
        {
          m_Definition = value;
          // Marks the value as loaded and changed, so a later lazy load without refresh does not
          // replace it and unloading lazy properties keeps it.
          m_Lazy_Definition = true;
          m_Changed_Definition = true;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// The FillCheck property specifies an instance of FillCheck of ModelSubcube type.
    /// Its data type is a BooleanString. 
    /// During the instance loading, the method also verifies
    /// if User has enough privileges to modify this property
    /// and if it has been changed since the last synchronization
    /// with the database.
    /// </summary>
    public bool FillCheck
    {
      get
      {
        this.OnAccess();
        return m_FillCheck;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          this.OnAccess();

        }
        if (this.CanChange(true))
        {
          m_FillCheck = value;
          this.SetChanged();
        }
      }
    }

    /// <summary>
    /// The collection member ModelSubcubeSteps_IDModelSubcube represents 
    /// a collection of ModelSubcubeSteps objects which refer 
    /// to ModelSubcube by the property IDModelSubcube.
    /// Its ModelSubcubeSteps member is the one defined by the Data Model
    /// at the dw project DefinitionFile= Model.xml. 
    /// </summary>
    public ModelSubcubeSteps ModelSubcubeSteps
    {
      get
      {
        // Steps are created once, on first access, and only for an object that already has an ID;
        // before that the property returns null.
        if (m_ModelSubcubeSteps == null && this.Identification() != System.Guid.Empty)
        {
          m_ModelSubcubeSteps = this.Root().Factory.CreateModelSubcubeSteps(this, this.IsReadOnly);
          // The filter uses the ID in upper case. Steps of a new object are not read from the
          // database, since none can be stored yet.
          m_ModelSubcubeSteps.Init(WC_PREFIX + "IDModelSubcube='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);

        }
        return m_ModelSubcubeSteps;
      }

    }
    #endregion


    #region Class Factory

    /// <summary>
    /// Lists the column names this class reads and writes; it must match the members used in
    /// RefreshMember and UpdateMember.
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      System.Collections.Specialized.StringCollection dataMembers = new System.Collections.Specialized.StringCollection();
      dataMembers.Add(MEMBER_ID);
      dataMembers.Add(MEMBER_IDMODELCUBE);
      dataMembers.Add(MEMBER_NAME);
      dataMembers.Add(MEMBER_DESCRIPTION);
      dataMembers.Add(MEMBER_USEZEROOUT);
      dataMembers.Add(MEMBER_FACTFILL);
      dataMembers.Add(MEMBER_DEFINITION);
      dataMembers.Add(MEMBER_FILLCHECK);
      return dataMembers;
    }

    protected internal ModelSubcube(AlnoLix.Tree.DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }


    #endregion

    #region Private attributes
    private System.Guid m_ID;
    private System.Guid m_IDModelCube;
    private string m_Name = string.Empty;
    private string m_Description;
    private bool m_UseZeroOut;
    private bool m_FactFill;
    private string m_Definition;
    private bool m_Lazy_Definition = false;
    private bool m_Changed_Definition = false;
    private bool m_FillCheck;
    #endregion

    #region Overrided private methods
    public override System.Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(System.Guid ID)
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
    /// <summary>
    /// A ModelSubcube can belong to more than one kind of parent collection, so Parent is cast from
    /// the base parent.
    /// </summary>
    internal override bool MultipleParentType()
    {
      return true;
    }
    public override string IdentificationName()
    {
      this.OnAccess();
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
      // An object without an ID has no stored steps to refresh.
      if (ID == System.Guid.Empty)
        return;

      // Only steps that have already been loaded are refreshed; unloaded ones will be read fresh
      // on first access.
      if (m_ModelSubcubeSteps != null)
        m_ModelSubcubeSteps.ForceRefresh();

    }
    /// <summary>
    /// Names are saved as given; no suffix is added to make them unique.
    /// </summary>
    protected override bool MakeNameUnique()
    {
      return false;
    }
    /// <summary>
    /// Resets every field to its initial value; m_Name becomes an empty string, not null, matching
    /// its initializer.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();

      m_IDModelCube = System.Guid.Empty;
      m_Name = string.Empty;
      m_Description = null;
      m_UseZeroOut = false;
      m_FactFill = false;
      m_Definition = null;
      m_Lazy_Definition = false;
      m_Changed_Definition = false;
      m_FillCheck = false;
      m_ModelSubcubeSteps = null;
    }
    internal override bool SupportLazyLoading()
    {
      return true;
    }

    private ModelSubcubeSteps m_ModelSubcubeSteps;

    /// <summary>
    /// Fills the fields from a database row. Definition is not read here because it is loaded
    /// lazily in LoadLazy.
    /// </summary>
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDModelCube = DWConvertion.ToGuid(dr[MEMBER_IDMODELCUBE].ToString());
      // Name is cast directly, so the column is expected never to be DBNull; Description may be
      // null and is mapped to null.
      m_Name = (string)dr[MEMBER_NAME];
      if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
        m_Description = (string)dr[MEMBER_DESCRIPTION];
      else
        m_Description = null;
      // The three flags go through DWConvertion.ToBoolean rather than a cast, since the columns
      // are stored as boolean strings.
      m_UseZeroOut = DWConvertion.ToBoolean(dr[MEMBER_USEZEROOUT]);
      m_FactFill = DWConvertion.ToBoolean(dr[MEMBER_FACTFILL]);
      m_FillCheck = DWConvertion.ToBoolean(dr[MEMBER_FILLCHECK]);
    }

    /// <summary>
    /// Writes the fields into the column positions of the target table, found by column name, so
    /// column order in the table does not matter.
    /// </summary>
    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {

      // Loads the lazy Definition first if it has not been loaded, so the row written below
      // carries the stored text instead of a null that would overwrite it.
      if (!LazyLoaded())
        base.LoadLazyProperties(true);
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = m_IDModelCube;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
      arr[dt.Columns.IndexOf(MEMBER_USEZEROOUT)] = m_UseZeroOut;
      arr[dt.Columns.IndexOf(MEMBER_FACTFILL)] = m_FactFill;
      arr[dt.Columns.IndexOf(MEMBER_DEFINITION)] = m_Definition;
      arr[dt.Columns.IndexOf(MEMBER_FILLCHECK)] = m_FillCheck;
    }
    /// <summary>
    /// Runs after a save; from here the saved Definition counts as unchanged and may be freed
    /// again.
    /// </summary>
    protected override void UpdateMemberFinished()
    {
      m_Changed_Definition = false;
    }

    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
      if (this.IsValid == false)
        return;
      // Reads Definition from the row when it is not yet loaded, or when refresh is requested; a
      // loaded value is otherwise kept, so an unsaved edit survives a non-refresh load.
      if (!m_Lazy_Definition || (m_Lazy_Definition && refresh != false))
      {
        if (!(dr[MEMBER_DEFINITION] is System.DBNull))
          m_Definition = (string)dr[MEMBER_DEFINITION];
        else
          m_Definition = null;
        m_Lazy_Definition = true;
        m_Changed_Definition = false;
      }

    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      // Only an unchanged Definition is dropped; an edited one is kept so the edit is not lost
      // before the next save, and it will be reloaded on the next read otherwise.
      if (m_Lazy_Definition && !m_Changed_Definition)
      {
        m_Lazy_Definition = false;
        m_Definition = null;
      }

      // Only steps that are already loaded are unloaded; a recursive call does not create the
      // collection.
      if (recursive)
      {
        if (m_ModelSubcubeSteps != null)
          m_ModelSubcubeSteps.UnloadLazyProperties(true);
      }

    }



    /// <summary>
    /// Saves this row only when it is checked out or new, then its already-loaded steps when
    /// recursive; returns false as soon as one save fails, and true for an invalid object without
    /// writing anything.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (this.IsValid)
      {
        if (this.IsCheckedout || this.IsNew)
        {
          if (!base.Update(throwException))
            return false;
        }

        if (recursive)
          if (m_ModelSubcubeSteps != null)
            if (!m_ModelSubcubeSteps.UpdateChilds(recursive, throwException))
              return false;



      }
      return true;
    }

    #endregion
  }
}
