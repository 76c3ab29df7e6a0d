/*
 * Maps one row of a setting-value table onto an object that links a setting identifier to a
 * nullable string value. RefreshMember copies a DataRow's ID, IDSetting and Value columns into the
 * private fields. UpdateMember writes those same fields back into a row array by column index, so
 * DataMembers, the MEMBER_ constants and these two methods must name the same three columns. The
 * Setting getter looks in the root's cache first and otherwise loads the setting by ID through a
 * collection built by the factory. The Setting and Value setters go through CanChange and
 * SetChanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
  //Summary:
  //Represents a Management Studio SettingValue object. Do not use the constructor.
  /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="SettingValue"]/*' />
  public class SettingValue : DataObjectBase
  {
	#region Class Constants

    internal const string CLASSNAME = "SettingValue";
    internal const string OBJECT_TYPE = "SettingValue";
    /// <summary>
    /// Outside the SSO object group, matching IsSsoMember returning false.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false;

    /// <summary>
    /// Column names used both to read rows in RefreshMember and to find array slots in
    /// UpdateMember, so renaming one changes the database column it maps to.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDSETTING = "IDSetting";
    internal const string MEMBER_VALUE = "Value";

	#endregion

	#region Class Members

    /// <summary>
    /// Backing field for Oid, created on first read of Oid from the value m_ID has at that moment.
    /// </summary>
    private ObjectId _id;
    /// <summary>
    /// new Guid() equals Guid.Empty, so the object has no identity until RefreshMember or
    /// Identification(Guid) sets one; RefreshCollections treats Empty as having no identity.
    /// </summary>
    private Guid m_ID = new Guid();
    private Guid m_IDSetting = new Guid();
    private String m_Value;

    #endregion

    #region Property Names

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Property_ID"]/*' />
    public static string Property_ID
    {
      get { return MEMBER_ID; }
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Property_IDSetting"]/*' />
    public static string Property_IDSetting
    {
      get { return MEMBER_IDSETTING; }
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Property_Value"]/*' />
    public static string Property_Value
    {
      get { return MEMBER_VALUE; }
    }
    #endregion

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="DataMembers"]/*' />
    internal override StringCollection DataMembers()
    {
       // Lists the same three columns that RefreshMember reads and UpdateMember writes.
       return (new StringCollection { MEMBER_ID, MEMBER_IDSETTING, MEMBER_VALUE });
    }

    #region Constructors
    //Summary:
    //Create an isntance of class SettingValue. Do not use this constructor.
    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="SettingValue.#ctor"]/*' />
    protected internal SettingValue(DataCollectionBase<SettingValue> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
    }
	#endregion

    #region Identification

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Identification"]/*' />
    public override Guid Identification()
    {
      return m_ID;
    }

    /// <summary>
    /// Sets the identity returned by ID and Identification() without calling SetChanged.
    /// </summary>
    internal override void Identification(System.Guid ID)
    {
      this.m_ID = ID;
    }

    internal override String IdentificationColumn()
    {
      return MEMBER_ID;
    }

    internal override bool IsSsoMember()
    {
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="IdentificationName"]/*' />
    public override string IdentificationName()
    {
      // Returns an empty name because none of the three data columns holds a name.
      return "";
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="ObjectType"]/*' />
    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="ObjectName"]/*' />
    public static string ObjectName()
    {
      return OBJECT_TYPE;
    }
    #endregion

    #region Members handling

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="RefreshCollections"]/*' />
    protected override void RefreshCollections()
    {
      if (ID == System.Guid.Empty)
        return;

	
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="MakeNameUnique"]/*' />
    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Clear"]/*' />
    protected internal override void Clear()
    {
      // base.Clear runs first and then the two data fields are reset; this override leaves m_ID as
      // it is.
      base.Clear();
      m_IDSetting = System.Guid.Empty;
      m_Value = null;
	
    }
    #endregion

	#region DB Handling

    /// <summary>
    /// With no lazily loaded columns, UpdateMember writes every field directly and never calls
    /// LoadLazyProperties.
    /// </summary>
    internal override bool SupportLazyLoading()
    {
         return false;
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="RefreshMember"]/*' />
    internal override void RefreshMember(DataRow dr)
    {
      // Both GUID columns go through DWConvertion.ToGuid on their string form; Value is the only
      // column checked for DBNull here, and DBNull becomes null.
      this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      this.m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
      if ((!(dr[MEMBER_VALUE] is DBNull)))
      {
        // A direct cast, so a Value column that does not hold a string throws
        // InvalidCastException.
        m_Value = (String)dr[MEMBER_VALUE];
      }
      else
      {
        m_Value = null;
      }
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="UpdateMember"]/*' />
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // DataColumnCollection.IndexOf returns -1 for a column the table lacks, and writing to index
      // -1 throws IndexOutOfRangeException, so dt must contain all three columns.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = this.m_IDSetting;
      arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
    }
    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="UpdateMemberFinished"]/*' />
    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, Boolean refresh)
    {
      if (IsValid)
      {
      }
    }

    protected override void FreeUnchangedLazyProperties(Boolean recursive)
    {
    }


    #endregion

    #region Update Childs

    /// <summary>
    /// Saves this object only when it is valid and either checked out or new, and returns false if
    /// that Update fails. An invalid object returns true without saving, and recursive is not used
    /// because there are no child collections.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
          if (!Update(throwException)) return false;
      }
      return true;
    }
    #endregion

  #region Standard Member Properties

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="ID"]/*' />
    public Guid ID
    {
      get { return this.m_ID; }
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Oid"]/*' />
    public ObjectId Oid
    {
      // The ?? operator creates the ObjectId once and returns the same instance on later reads.
      get { return _id ?? (_id = new ObjectId(m_ID)); }
    }
    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="History"]/*' />
    public SettingValueHistories History
    {
      get
      {
        // The factory builds a new histories collection on every read, and nothing is cached.
        SettingValueHistories histories = (this.Root().Factory.CreateSettingValueHistories(this.Root(), this));
        return (histories);
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="SettingID"]/*' />
    public Guid SettingID
    {
      get { return this.m_IDSetting; }
      // The internal setter assigns directly and skips both CanChange and SetChanged, unlike the
      // Setting setter.
      internal set { this.m_IDSetting = value; }
    }

    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Setting"]/*' />
    public Setting Setting
    {
      get
      {
        OnAccess();
        if ((this.m_IDSetting != System.Guid.Empty))
        {
          // The root's object cache is tried first; an entry of another type under this GUID falls
          // through to the database lookup.
          ITreeBase m_Setting = this.Root().Cache.GetObject(m_IDSetting);
          if ((m_Setting is Setting))
            return (Setting)m_Setting;

          // A collection with a null parent is created, using this object's read-only flag.
          Settings m_Settings = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
          // The where clause is WC_PREFIX followed by the upper-cased GUID, for example
          // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'; the loaded collection is then indexed by
          // the same GUID.
          m_Settings.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
          return m_Settings[m_IDSetting];

        }
        // Reached only when no setting is linked, that is, when m_IDSetting is Guid.Empty.
        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
      }
      set
      {
        // AllowSetterToRefreshMember on the root decides whether the setter calls OnAccess before
        // CanChange is checked.
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
          if (value != null)
          {
            // The new setting must share this object's Root; otherwise an
            // InconsistentMemberPropertyException carrying both CosID values is thrown and
            // m_IDSetting stays as it was.
            if (this.Root() == value.Root())
              this.m_IDSetting = value.Identification();
            else
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                            this.ObjectType(), this.Root().CosID, value.Root().CosID);
          }
          else
            throw new DWCoreEmptyArgumentException("Setting");
          // Runs only after m_IDSetting was assigned. Both exception paths skip it, and so does a
          // false result from CanChange, in which case the value is dropped.
          SetChanged();
        }
      }
    }
    /// <include file='..\..\include_server_api.xml' path='SettingValue/Doc[@for="Value"]/*' />
    public String Value
    {
      get
      {
        OnAccess();
        return m_Value;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember) { OnAccess(); }
        if (CanChange(true))
        {
      
          // null is accepted and stored as is, and UpdateMember writes it unchanged.
          m_Value = value;
          SetChanged();
        }
      }
    }
    #endregion
  }
}
