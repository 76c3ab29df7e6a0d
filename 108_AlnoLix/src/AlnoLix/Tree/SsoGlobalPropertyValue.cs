/*
 * Maps one global SSO property value row onto a data-tree object: its ID, the property definition
 * it belongs to, and a value held as a string, XML text or binary. ID, definition and string are
 * read eagerly by RefreshMember, while XmlValue and BinaryValue are lazy. LoadLazy fills the lazy
 * values from a DataRow, FreeUnchangedLazyProperties drops them, and their getters load them on
 * first read. Each lazy field has a loaded flag and a changed flag: the setter raises both,
 * UpdateMemberFinished lowers the changed flag after a write, and only unchanged values are freed.
 * There are no child collections.
 */
namespace AlnoLix.Tree
{
  public class SsoGlobalPropertyValue : DataObjectBase
  {
    internal const string CLASSNAME = "SsoGlobalPropertyValue";
    internal const string OBJECT_TYPE = "SsoGlobalPropertyValue";
    internal const bool OBJECTGROUP_SSO = true;
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDSSOPROPERTYDEFINITION = "IDSsoPropertyDefinition";
    internal const string MEMBER_STRINGVALUE = "StringValue";
    internal const string MEMBER_XMLVALUE = "XmlValue";
    internal const string MEMBER_BINARYVALUE = "BinaryValue";
    /// <summary>
    /// Built from m_ID on the first read of Oid and kept afterwards.
    /// </summary>
    private global::ZalneZa.Common.ObjectId _id;
    private System.Guid m_ID;
    private System.Guid m_IDSsoPropertyDefinition;
    private string m_StringValue;
    private string m_XmlValue;
    /// <summary>
    /// True once m_XmlValue holds a loaded or assigned value; while it is false, the getter calls
    /// LoadLazyProperties.
    /// </summary>
    private bool m_Lazy_XmlValue;
    /// <summary>
    /// True when XmlValue was assigned since the last load or write; such a value survives
    /// FreeUnchangedLazyProperties and is replaced by LoadLazy only when refresh is requested.
    /// </summary>
    private bool m_Changed_XmlValue;
    private byte[] m_BinaryValue;
    /// <summary>
    /// Loaded flag for m_BinaryValue, with the same meaning as the one for XmlValue.
    /// </summary>
    private bool m_Lazy_BinaryValue;
    /// <summary>
    /// Changed flag for m_BinaryValue, with the same meaning as the one for XmlValue.
    /// </summary>
    private bool m_Changed_BinaryValue;
    #region Public Static Properities

    public static string Property_ID
    {
      get
      {
        return MEMBER_ID;
      }
    }

    public static string Property_IDSsoPropertyDefinition
    {
      get
      {
        return MEMBER_IDSSOPROPERTYDEFINITION;
      }
    }

    public static string Property_StringValue
    {
      get
      {
        return MEMBER_STRINGVALUE;
      }
    }

    public static string Property_XmlValue
    {
      get
      {
        return MEMBER_XMLVALUE;
      }
    }

    public static string Property_BinaryValue
    {
      get
      {
        return MEMBER_BINARYVALUE;
      }
    }
    #endregion

    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDSSOPROPERTYDEFINITION, MEMBER_STRINGVALUE, MEMBER_XMLVALUE, MEMBER_BINARYVALUE };
    }

    // No additional code is allowed in this area.

    protected internal SsoGlobalPropertyValue(DataCollectionBase<SsoGlobalPropertyValue> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
 
    }

    #region Populate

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
      // Places the object in the SSO object group, in line with OBJECTGROUP_SSO.
      return true;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    // Unique Name for each instance
    public override string IdentificationName()
    {
      return "";
    }

    public override string ObjectType()
    {
      return "SsoGlobalPropertyValue";
    }

    public static string ObjectName()
    {
      return "SsoGlobalPropertyValue";
    }

    /// <summary>
    /// Returns early for an empty ID, and otherwise has no collections to refresh.
    /// </summary>
    protected override void RefreshCollections()
    {
      if (ID == System.Guid.Empty)
        return;
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// Clears the value fields but leaves m_ID and the loaded and changed flags as they are.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_IDSsoPropertyDefinition = System.Guid.Empty;
      m_StringValue = null;
      m_XmlValue = null;
      m_BinaryValue = null;
    }

    #endregion

    #region LazyLoaded

    internal override bool SupportLazyLoading()
    {
      return true;
    }

    /// <summary>
    /// Reads only the eager columns; the XML and binary columns are read in LoadLazy, not here.
    /// </summary>
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDSsoPropertyDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDSSOPROPERTYDEFINITION].ToString());
      // string
      if ((dr[MEMBER_STRINGVALUE] is System.DBNull) == false)
      {
        m_StringValue = (string)dr[MEMBER_STRINGVALUE];
      }
      else
      {
				m_StringValue = null;
      }
    }

    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {
      // LoadLazyProperties(true) is called when LazyLoaded() reports false, before the lazy fields
      // are copied. arr must follow dt's column layout.
      if (LazyLoaded() == false)
        LoadLazyProperties(true);
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDSSOPROPERTYDEFINITION)] = m_IDSsoPropertyDefinition;
      arr[dt.Columns.IndexOf(MEMBER_STRINGVALUE)] = m_StringValue;
      arr[dt.Columns.IndexOf(MEMBER_XMLVALUE)] = m_XmlValue;
      arr[dt.Columns.IndexOf(MEMBER_BINARYVALUE)] = m_BinaryValue;
    }

    /// <summary>
    /// Runs after a write; clearing the changed flags lets FreeUnchangedLazyProperties release both
    /// values again.
    /// </summary>
    protected override void UpdateMemberFinished()
    {
      m_Changed_XmlValue = false;
      m_Changed_BinaryValue = false;
    }

    /// <summary>
    /// For each lazy field, the test reduces to "not loaded yet, or refresh requested". Example:
    /// after XmlValue is set (loaded and changed both true), LoadLazy with refresh false skips it
    /// and keeps the new value, while refresh true overwrites it from dr and clears the changed
    /// flag.
    /// </summary>
    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
      if (IsValid == false)
        return;
      // XmlValue
      if (m_Lazy_XmlValue == false || m_Lazy_XmlValue && refresh != false)
      {
        if ((dr[MEMBER_XMLVALUE] is System.DBNull) == false)
        {
          m_XmlValue = (string) dr[MEMBER_XMLVALUE];
        }
        else
        {
          m_XmlValue = null;
        }
      m_Lazy_XmlValue = true;
      m_Changed_XmlValue = false;
      }
      // BinaryValue
      if (m_Lazy_BinaryValue == false || m_Lazy_BinaryValue && refresh != false)
      {
        if ((dr[MEMBER_BINARYVALUE] is System.DBNull) == false)
        {
          m_BinaryValue = (byte[]) dr[MEMBER_BINARYVALUE];
        }
        else
        {
          m_BinaryValue = null;
        }
      m_Lazy_BinaryValue = true;
      m_Changed_BinaryValue = false;
      }
    }

    /// <summary>
    /// Frees only values that were loaded and not changed, and lowers their loaded flag so the next
    /// getter loads them again; recursive has no effect because there are no children.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      // XmlValue
      if (m_Lazy_XmlValue && m_Changed_XmlValue == false)
      {
        m_Lazy_XmlValue = false;
        m_XmlValue = null;
      }
      // BinaryValue
      if (m_Lazy_BinaryValue && m_Changed_BinaryValue == false)
      {
        m_Lazy_BinaryValue = false;
        m_BinaryValue = null;
      }
    }

    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // Saves the object when it is valid and either checked out or new; with no child
      // collections, recursive changes nothing, and an invalid object returns true.
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if ( ! Update(throwException))
            return false;
        }
      }
      return true;
    }

    #endregion


    #region Getters and Setters

    #region ID

    public System.Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    public global::ZalneZa.Common.ObjectId Oid
    {
      get
      {
        return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
      }
    }
    #endregion
    public SsoGlobalPropertyValueHistories History
    {
      get
      {
        // A new history collection is built on every read.
        SsoGlobalPropertyValueHistories history = this.Root().Factory.CreateSsoGlobalPropertyValueHistories(this.Root(), this);
        return history;
      }
    }
    #region SsoPropertyDefinitionID

    /// <summary>
    /// Reads and writes the stored definition ID directly, bypassing OnAccess, CanChange and
    /// SetChanged.
    /// </summary>
    public System.Guid SsoPropertyDefinitionID
    {
      get
      {
        return m_IDSsoPropertyDefinition;
      }
      internal set
      {
        m_IDSsoPropertyDefinition = value;
      }
    }
    #endregion
    #region SsoPropertyDefinition

    public SsoPropertyDefinition SsoPropertyDefinition
    {
      get
      {
        // Calls OnAccess first, then looks in the root's cache, and otherwise queries
        // SsoPropertyDefinitions filtered on the upper-case ID; an empty ID throws
        // EmptyMemberPropertyException.
        OnAccess();
        if (m_IDSsoPropertyDefinition != System.Guid.Empty)
        {
          AlnoLix.Tree.ITreeBase Item = this.Root().Cache.GetObject(m_IDSsoPropertyDefinition);
          if (Item is SsoPropertyDefinition)
            return (SsoPropertyDefinition)Item;
          SsoPropertyDefinitions items = this.Root().Factory.CreateSsoPropertyDefinitions(null, IsReadOnly);
          items.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSsoPropertyDefinition.ToString().ToUpper() + "'");
          return items[m_IDSsoPropertyDefinition];
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "SsoPropertyDefinition");
      }
      set
      {
        // OnAccess runs only when the root allows it. When CanChange(true) fails, nothing changes;
        // null and a definition from another root throw before the ID is stored or SetChanged is
        // called.
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          if ((value != null))
          {
            if (this.Root() == value.Root())
            {
              m_IDSsoPropertyDefinition = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("SsoPropertyDefinition");
          }
          SetChanged();
        }
      }
    }

    #endregion
    #region StringValue

    public string StringValue
    {
      get
      {
        OnAccess();
        return m_StringValue;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_StringValue = value;
          SetChanged();
        }
      }
    }
    #endregion
    #region XmlValue - Lazy Loaded working

    public string XmlValue
    {
      get
      {
        OnAccess();
        // Loads only when this field is neither loaded nor assigned and LazyLoaded() is false.
        if (m_Lazy_XmlValue == false && LazyLoaded() == false)
          LoadLazyProperties(true);
        return m_XmlValue;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          // Raising the loaded flag keeps a later read from reloading over the new value, and the
          // changed flag keeps the value through FreeUnchangedLazyProperties until the next write.
          m_XmlValue = value;
          m_Lazy_XmlValue = true;
          m_Changed_XmlValue = true;
          SetChanged();
        }
      }
    }
    #endregion
    #region BinaryValue - Lazy Loaded working

    public byte[] BinaryValue
    {
      get
      {
        OnAccess();
        // Same lazy rules as XmlValue.
        if (m_Lazy_BinaryValue == false && LazyLoaded() == false)
          LoadLazyProperties(true);
        return m_BinaryValue;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          // The assigned array is stored by reference, so later edits to it by the caller show
          // through this property.
          m_BinaryValue = value;
          m_Lazy_BinaryValue = true;
          m_Changed_BinaryValue = true;
          SetChanged();
        }
      }
    }
    #endregion
    #endregion
  }
}
