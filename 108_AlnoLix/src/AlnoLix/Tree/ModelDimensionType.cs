using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree {
  ///
  /// Abstraction of the DataObject ModelDimensionType to acces Tables of the database.
  /// 
  public class ModelDimensionType : DataObjectBase
  {
	/// <summary>
	/// Constructor : Only for Datafactory.
	/// </summary>
    protected internal ModelDimensionType(DataCollectionBase<ModelDimensionType> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
      // There are no child collections, so this returns in every case.
      if (ID == System.Guid.Empty) return;
    }

	/// <summary>
	/// Interface Function to get whether the object has a unique name.
	/// </summary>
	/// <returns>false</returns>
    protected override bool MakeNameUnique()
    {
        // Returning false means names are not made unique automatically, even though the Name
        // documentation asks for unique names.
        return false;
    }

	/// <summary>
	/// Clear Object
	/// </summary>
    protected internal override void Clear()
    {
        // m_ID is not reset here; only the base state, the name, the description and the enum
        // value are.
        base.Clear();
        m_Name = "";
        m_Description = null;
        m_Enum = 0;

    }

	/// <summary>
	/// Interface Function to get whether lazy loading is supported.
	/// </summary>
	/// <returns>false</returns>
    internal override bool SupportLazyLoading()
    {
        return false;
    }

	/// <summary>
	/// Interface Function to set Object-Members.
	/// </summary>
	/// <param name="dr">Refresh-Datarow</param>
    internal override void RefreshMember(DataRow dr)
    {
        this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
        // A DBNull name throws InvalidCastException; only Description handles null.
        this.m_Name = (string)dr[MEMBER_NAME];
        if (!(dr[MEMBER_DESCRIPTION] is DBNull))
        {
            m_Description = (string)dr[MEMBER_DESCRIPTION];
        }
        else
        {
            m_Description = null;
        }
        // Convert.ToInt32 accepts any numeric column type but throws on DBNull.
        this.m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
    }

	/// <summary>
	/// Initialize DataArray for write Access.
	/// </summary>
	/// <param name="dt">DataTable</param>
	/// <param name="arr">Empty Array for all Attributes from dt</param>
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
        arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
        arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
        arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
        arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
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
            if (this.IsCheckedout || this.IsNew)
            {
                // Only new or checked-out objects are written; every other case returns true.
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
      // The ObjectId is built once from the ID at first read and then cached.
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }

    /// <summary>
    ///   The name of the dimension.
		///   Use a unique name. Do not use special characters (such as '&'): see \"Object Names and Descriptions\".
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
            // An optional reload before the change keeps a later refresh from discarding the value
            // just assigned.
            if (Root().AllowSetterToRefreshMember )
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
    ///   The description of the type.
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
    ///   Used internally only by EPM Architect.
    /// </summary>
    public int Enum
    {
        get
        {
            this.OnAccess();
            return m_Enum;
        }
        set
        {
            if (Root().AllowSetterToRefreshMember)
            {
                this.OnAccess();
            }
            if (this.CanChange(true))
            {
                m_Enum = value;
                SetChanged();
            }
        }
    }
    /// <summary>
    /// Get the UID of the enum value.
    /// </summary>
    /// <param name="enumKey">Enum value</param>
    /// <returns>UID</returns>
    public static System.Guid GetEnumID(EModelDimensionType enumKey)
    {
        // Guid.Empty is the result when the enum value has no public static field or the field has
        // no EnumMetaIdentificationAttribute.
        System.Guid keyValue = System.Guid.Empty;

        System.Type type = enumKey.GetType();
        // The field is looked up by its name, so a combined flags value such as "A, B" finds no
        // field and returns Guid.Empty.
        System.Reflection.FieldInfo field = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        if (field != null)
        {
            object[] attributes = field.GetCustomAttributes(false);
            for (int i = 0; i < attributes.Length; i++)
            {
                // The type must match exactly; a subclass of the attribute is not recognised.
                if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                {
                    // The attribute's ID string must be a valid Guid format, or the Guid
                    // constructor throws FormatException.
                    keyValue = new System.Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
                    break;
                }
            }
        }
        return keyValue;
    }
    #endregion
    #region Member Variables
    private System.Guid m_ID;
    private ObjectId _id;
    private string m_Name = "";
    private string m_Description;
    private int m_Enum;

    #endregion
    #region Constants
    internal const string CLASSNAME = "ModelDimensionType";
    internal const string OBJECT_TYPE = "ModelDimensionType";
    internal const bool OBJECTGROUP_SSO = false;

    #region Member Strings

    #region ID
    public static string Property_ID => MEMBER_ID;
    internal const string MEMBER_ID = "ID";
    #endregion
    #region Name
    public static string Property_Name => MEMBER_NAME;
    internal const string MEMBER_NAME = "Name";
    #endregion
    #region Description
    public static string Property_Description => MEMBER_DESCRIPTION;
    internal const string MEMBER_DESCRIPTION = "Description";
    #endregion
    #region Enum
    public static string Property_Enum => MEMBER_ENUM;
    internal const string MEMBER_ENUM = "Enum";
    #endregion

    #region ServerApi
    internal override StringCollection DataMembers()
    {
      // The names must stay the same as the columns used in RefreshMember and UpdateMember.
      StringCollection strColl = new StringCollection {MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM};
      return strColl;
    }

    #endregion

    #endregion

    #endregion
  }
}
