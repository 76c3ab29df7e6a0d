using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree {
  ///
  /// Abstraction of the DataObject ModelField to acces Tables of the database.
  /// 
	/// <br />Most Dorveren EPM processes use dimensional data rather than relational data, but
  /// some use relational databases to store and access data. The Relational Data Sources
  /// Node contains the tables, table indexes, and columns that comprise the star schema
  /// or any snowflake extensions as described in \"Dimensional Data - The Star Schema\" in the Dorveren EPM Repository Guide.
	/// 
  public class ModelField : DataObjectBase
  {
	/// <summary>
	/// Constructor : Only for Datafactory.
	/// </summary>
    protected internal ModelField(DataCollectionBase<ModelField> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

	#region ServerAPI Old


	/// <summary>
    ///   Implements the IObject2 Operator.
	/// </summary>
	/// <returns></returns>
    public override System.Guid Identification()
    {
        return m_ID;
    }

	/// <summary>
	/// Interface Function to get Object
	/// </summary>
	/// <returns>null</returns>
    internal override void Identification(System.Guid ID)
    {
        this.m_ID = ID;
    }

	/// <summary>
	/// Interface Function to get Object
	/// </summary>
	/// <returns>null</returns>
    internal override string IdentificationColumn()
    {
        return MEMBER_ID;
    }

	/// <summary>
	/// Interface Function to get object.
	/// </summary>
	/// <returns>false</returns>
    internal override bool IsSsoMember()
    {
        return false;
    }

	/// <summary>
	/// Interface Function to get object.
	/// </summary>
	/// <returns>true</returns>
    internal override bool MultipleParentType()
    {
        return true;
    }

	/// <summary>
	/// Implements the IObject2 Operator.
	/// </summary>
	/// <returns></returns>
    public override string IdentificationName()
    {
        OnAccess();
        return m_Name;
    }

	/// <summary>
	/// Interface Function to get ObjectType.
	/// </summary>
	/// <returns>ObjectType</returns>
    public override string ObjectType()
    {
        return OBJECT_TYPE;
    }


	/// <summary>
	/// Interface Function to get ObjectType.
	/// </summary>
	/// <returns>ObjectType</returns>
    public static string ObjectName()
    {
      return OBJECT_TYPE;
    }

	protected override void RefreshCollections()
    {
      // Guard kept from the common template; the method has no collections to load, so with or
      // without an ID it does nothing.
      if (ID == System.Guid.Empty) return;
    }

	/// <summary>
	/// Interface Function to get whether the object has a unique name.
	/// </summary>
	/// <returns>false</returns>
    protected override bool MakeNameUnique()
    {
        // Returning false means two fields may share a name, so a rename never gets a suffix added
        // to make it unique.
        return false;
    }

	/// <summary>
	/// Clear Object
	/// </summary>
    protected internal override void Clear()
    {
        // The base members are reset first and then each field goes back to the same default as
        // its declaration: empty strings, a null description, zero Guids and zero sizes.
        base.Clear();
        m_IDTable = System.Guid.Empty;
        m_IDDataType = System.Guid.Empty;
        m_Name = "";
        m_Description = null;
        m_AllowNull = false;
        m_Mandatory = false;
        m_DefaultValue = "";
        m_Width = 0;
        m_Precision = 0;

    }

	/// <summary>
	/// Interface Function to get whether lazy loading is supported.
	/// </summary>
	/// <returns>false</returns>
    internal override bool SupportLazyLoading()
    {
        // With lazy loading off, RefreshMember must fill every field from the row, and LoadLazy
        // and FreeUnchangedLazyProperties stay empty.
        return false;
    }

	/// <summary>
	/// Interface Function to set Object-Members.
	/// </summary>
	/// <param name="dr">Refresh-Datarow</param>
    internal override void RefreshMember(DataRow dr)
    {
        // The Guid columns go through ToString because the provider may return them as a Guid or
        // as a string.
        this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
        this.m_IDTable = DWConvertion.ToGuid(dr[MEMBER_IDTABLE].ToString());
        this.m_IDDataType = DWConvertion.ToGuid(dr[MEMBER_IDDATATYPE].ToString());
        // Name and DefaultValue are cast directly, so a DBNull in either column throws
        // InvalidCastException; only Description is checked for DBNull.
        this.m_Name = (string)dr[MEMBER_NAME];
        if (!(dr[MEMBER_DESCRIPTION] is DBNull))
        {
            m_Description = (string)dr[MEMBER_DESCRIPTION];
        }
        else
        {
            m_Description = null;
        }
        // The flags are read through DWConvertion so that a numeric column and a boolean column
        // both map to bool.
        this.m_AllowNull = DWConvertion.ToBoolean(dr[MEMBER_ALLOWNULL]);
        this.m_Mandatory = DWConvertion.ToBoolean(dr[MEMBER_MANDATORY]);
        this.m_DefaultValue = (string)dr[MEMBER_DEFAULTVALUE];
        this.m_Width = System.Convert.ToInt32(dr[MEMBER_WIDTH]);
        this.m_Precision = System.Convert.ToInt32(dr[MEMBER_PRECISION]);
    }

	/// <summary>
	/// Initialize DataArray for write Access.
	/// </summary>
	/// <param name="dt">DataTable</param>
	/// <param name="arr">Empty Array for all Attributes from dt</param>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
        // Each value is placed by column name rather than by position, so the DataTable's column
        // order does not matter; a missing column gives IndexOf = -1 and the write throws.
        arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
        arr[dt.Columns.IndexOf(MEMBER_IDTABLE)] = this.m_IDTable;
        arr[dt.Columns.IndexOf(MEMBER_IDDATATYPE)] = this.m_IDDataType;
        arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
        // A null description is stored as a null reference in the array, not as DBNull.Value.
        arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
        arr[dt.Columns.IndexOf(MEMBER_ALLOWNULL)] = m_AllowNull;
        arr[dt.Columns.IndexOf(MEMBER_MANDATORY)] = m_Mandatory;
        arr[dt.Columns.IndexOf(MEMBER_DEFAULTVALUE)] = m_DefaultValue;
        arr[dt.Columns.IndexOf(MEMBER_WIDTH)] = m_Width;
        arr[dt.Columns.IndexOf(MEMBER_PRECISION)] = m_Precision;
    }

	/// <summary>
	/// Interface Function to do operations after the object has been inserted or updated in the database.
	/// </summary>
    protected override void UpdateMemberFinished()
    {
    }

	/// <summary>
	/// Interface Function to set Object for lazy loading.
	/// </summary>
	/// <param name="dr">Refresh-Datarow</param>
	/// <param name="refresh">true, if the DataRow is a refresh; false, if the DataRow is from a datareader</param>
    protected override void LoadLazy(DataRow dr, bool refresh)
    {
        // This is a placeholder, because SupportLazyLoading returns false and there is nothing to
        // load later.
        if (!this.IsValid) return;
    }

	/// <summary>
	/// Interface Function to reset unchanged lazy loaded properties.
	/// </summary>
	/// <param name="recursive">true, load also recursive all sub collections.</param>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
    }

	/// <summary>
	/// Interface Function to update with child collections.
	/// </summary>
	/// <param name="recursive">true, update also recursive all sub collections.</param>
	/// <param name="throwException">true, throws exception if update isn't possible, otherwise false</param>
	/// <returns>true, if successful; false, otherwise</returns>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
        System.Boolean result = true;
        if (this.IsValid)
        {
            // Only new or checked-out fields are written; for any other state, and for an invalid
            // object, this returns true without touching the database.
            if (this.IsCheckedout || this.IsNew)
            {
                // The recursive flag is ignored because a field has no child collections.
                result &= Update(throwException);
                if (!result) return result;
            }
        }
        return result;
    }

	#endregion

	#region public

    /// <summary>
    ///   Read-Only Member-Property to get the ID.
    /// </summary>
    public System.Guid ID
    {
        get
        {
            return m_ID;
        }
    }

    /// <summary>
    ///   Read-Only Member-Property to get the oid.
    /// </summary>
    public ObjectId Oid
    {
      // The ObjectId is created on first read and cached; it is not rebuilt if m_ID changes later
      // through Identification(Guid).
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }

    /// <summary>
    ///   Read-Only Member-Property to get the history object.
    /// </summary>
    public ModelFieldHistories History
    {
      get
      {
        // Each read builds a new history collection through the factory, so callers should keep
        // the result instead of reading the property again.
        ModelFieldHistories h = Root().Factory.CreateModelFieldHistories(Root(), this);
        return h;
      }
    }
    /// <summary>
    ///   The ID association with this ModelFields ModelTable Parent
    /// </summary>
    public System.Guid IDTable
    {
        get
        {
            this.OnAccess();
            return m_IDTable;
        }
        set
        {
            // If the root allows it, the object is reloaded before the check, so a pending refresh
            // cannot later overwrite the new value.
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                // The ID has to be stored before Table is read, because Table resolves the new
                // m_IDTable.
                m_IDTable = value;

        // get and set parent memeber
        if(Table != null && !Parent.Equals(Table.ModelFields))
        {
          ApplicationContext.Log.Debug(this.GetType(), 101, "ModelField {0} is changing Parent to {1}", Identification(), Table.Identification());
          Parent = Table.ModelFields;
        }
                SetChanged();
            }
        }
    }

    /// <summary>
    ///  Reference to the ModelTable, this ModelField is connected.
		/// <br />Model Tables must always reside under a Database Provider node. Model Tables have one
    ///  or more table fields, which represent the column definitions of the table...
    /// </summary>
    public ModelTable Table
    {
      get
      {
        // This getter skips OnAccess, unlike DataType, so it reads m_IDTable as it currently
        // stands.
        if (m_IDTable != System.Guid.Empty)
        {
          // The object cache is checked first; a database query runs only on a cache miss.
          ITreeBase obj = Root().Cache.GetObject(m_IDTable);
          if (obj is ModelTable) return (ModelTable) obj;
          else
          {
            ModelTables coll = Root().Factory.CreateModelTables(null, this.IsReadOnly);
            // The Guid is upper-cased to match the format of the where clause. Example: WC_PREFIX
            // + "ID='1A2B...'".
            coll.Init(WC_PREFIX + "ID='" + m_IDTable.ToString().ToUpper() + "'");
            // If the query finds no row, the result depends on the collection's indexer, which may
            // return null or throw.
            return coll[m_IDTable];
          }
        }
        return null;
      }
    }
    /// <summary>
    ///   The ID association with DatabaseProviderDataType
    /// </summary>
    public System.Guid DataTypeID
    {
        get
        {
            return m_IDDataType;
        }
        internal set
        {
            this.m_IDDataType = value;
        }
    }

    /// <summary>
    ///  Reference to the DatabaseProviderDataType, this ModelField is connected.
		/// <br />The Database Provider_Data Types node under each provider contains the information associated
		/// with each Provider that helps to interpret data types or map properly to data types.
		/// <br />The default selection provides the best translations.
    /// </summary>
    public DatabaseProviderDataType DataType
    {
        get
        {
            this.OnAccess();
            if (m_IDDataType != System.Guid.Empty)
            {
              ITreeBase obj = Root().Cache.GetObject(m_IDDataType);
              if (obj is DatabaseProviderDataType) return (DatabaseProviderDataType) obj;
              else
              {
                DatabaseProviderDataTypes coll = Root().Factory.CreateDatabaseProviderDataTypes(null, this.IsReadOnly);
                coll.Init(WC_PREFIX + "ID='" + m_IDDataType.ToString().ToUpper() + "'");
                return coll[m_IDDataType];
              }
            } 
           // An unset data type is an error rather than a null; check DataTypeID against
           // Guid.Empty first to avoid the exception.
           throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DataType");
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }

            if (this.CanChange(true))
            {
                if (value != null)
                {
                  // References compare by object identity, so a data type loaded through a
                  // different root is rejected even if it has the same ID.
                  if ((object)Root() == (object)value.Root())
                  {
                    m_IDDataType = value.Identification();
                  }
                  else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                }
                else throw new DWCoreEmptyArgumentException("DataType");
                // SetChanged is only reached when a non-null data type from the same root was
                // assigned; both error cases throw before it.
                SetChanged();
            }
        }
    }
    /// <summary>
		///   Specify the name for the table field. Should correspond to the name of
    ///   a valid column in the corresponding relational table.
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
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_Name = value;
                SetChanged();
            }
        }
    }

    /// <summary>
    ///   Read a description of the table field.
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
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_Description = value;
                SetChanged();
            }
        }
    }
    /// <summary>
		///   Set or clear the Allow NULL setting for the column associated with the  table field.-
    /// </summary>
    public bool AllowNull
    {
        get
        {
            this.OnAccess();
            return m_AllowNull;
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_AllowNull = value;
                SetChanged();
            }
        }
    }
    /// <summary>
    ///   When checked, the Mandatory property forces the corresponding data value to be entered in the table before processing the table load (mandatory cells). The default is cleared (unchecked).
    ///   The Mandatory property is primarily used at the modeling level for anonymous CRE (Classification Rules Engine) tables. Dorveren EPM can use Mandatory information to trigger the creation of the CRE table with the correct columns as well as to generate the proper Primary Key constraints.
    ///   Configure the Mandatory property for model fields indicating that mappings for this Model Field will be provided using a CRE rule. When the Finalize operation is performed on a Model Cube that has Model Dimensions populated by a CRE rule, the table will be automatically created.
    ///   To maximize the performance of the Arbor Essbase OLAP aggregate storage database (ASO DB), identify all columns related to a business key (for example, Period.YYYYPP) as Mandatory.
    /// </summary>
    public bool Mandatory
    {
        get
        {
            this.OnAccess();
            return m_Mandatory;
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_Mandatory = value;
                SetChanged();
            }
        }
    }

    /// <summary>
		///   Read or specify a default value for the field of the table.
    /// </summary>
    public string DefaultValue
    {
        get
        {
            this.OnAccess();
            return m_DefaultValue;
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_DefaultValue = value;
                SetChanged();
            }
        }
    }

    /// <summary>
		///   For Character data type fields, specify the maximum length of the field. This setting is determined automatically for all other field data types.
    /// </summary>
    public int Width
    {
        get
        {
            this.OnAccess();
            return m_Width;
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_Width = value;
                SetChanged();
            }
        }
    }

    /// <summary>
		///   Read or specify the precision of the field.
    /// </summary>
    public int Precision
    {
        get
        {
            this.OnAccess();
            return m_Precision;
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_Precision = value;
                SetChanged();
            }
        }
    }
	#endregion
    #region Member Variables
    private System.Guid m_ID;
    private ObjectId _id;
    private System.Guid m_IDTable;
    private string m_Name = "";
    private System.Guid m_IDDataType;
    private string m_Description;
    private bool m_AllowNull;
    private bool m_Mandatory;
    private string m_DefaultValue = "";
    private int m_Width;
    private int m_Precision;

    #endregion
    #region Constants
    internal const string CLASSNAME = "ModelField";
    internal const string OBJECT_TYPE = "ModelField";
    internal const bool OBJECTGROUP_SSO = false;

    #region Member Strings

    #region ID
    public static string Property_ID => MEMBER_ID;
    internal const string MEMBER_ID = "ID";
    #endregion
    #region IDTable
    public static string Property_IDTable => MEMBER_IDTABLE;
    internal const string MEMBER_IDTABLE = "IDTable";
    #endregion
    #region IDDataType
    public static string Property_IDDataType => MEMBER_IDDATATYPE;
    internal const string MEMBER_IDDATATYPE = "IDDataType";
    #endregion
    #region Name
    public static string Property_Name => MEMBER_NAME;
    internal const string MEMBER_NAME = "Name";
    #endregion
    #region Description
    public static string Property_Description => MEMBER_DESCRIPTION;
    internal const string MEMBER_DESCRIPTION = "Description";
    #endregion
    #region AllowNull
    public static string Property_AllowNull => MEMBER_ALLOWNULL;
    internal const string MEMBER_ALLOWNULL = "AllowNull";
    #endregion
    #region Mandatory
    public static string Property_Mandatory => MEMBER_MANDATORY;
    internal const string MEMBER_MANDATORY = "Mandatory";
    #endregion
    #region DefaultValue
    public static string Property_DefaultValue => MEMBER_DEFAULTVALUE;
    internal const string MEMBER_DEFAULTVALUE = "DefaultValue";
    #endregion
    #region Width
    public static string Property_Width => MEMBER_WIDTH;
    internal const string MEMBER_WIDTH = "Width";
    #endregion
    #region Precision
    public static string Property_Precision => MEMBER_PRECISION;
    internal const string MEMBER_PRECISION = "Precision";
    #endregion

    #region ServerApi
    internal override StringCollection DataMembers()
    {
      // The order and names must match RefreshMember and UpdateMember; a column missing from this
      // list is neither read nor written.
      StringCollection strColl = new StringCollection {MEMBER_ID, MEMBER_IDTABLE, MEMBER_IDDATATYPE, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ALLOWNULL, MEMBER_MANDATORY, MEMBER_DEFAULTVALUE, MEMBER_WIDTH, MEMBER_PRECISION};
      return strColl;
    }

    #endregion

    #endregion

    #endregion
  }
}
