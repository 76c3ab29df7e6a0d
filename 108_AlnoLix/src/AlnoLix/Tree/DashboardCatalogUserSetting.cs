/*
 * Data object for one row that stores a setting value for a project-or-model owner, optionally
 * tied to an authorization object. RefreshMember copies the row's columns into private fields and
 * UpdateMember writes them back into an object array by column position. An absent authorization
 * object is Guid.Empty in memory and DBNull in the row. Related objects are resolved from their
 * IDs on demand: first from the root's cache, then through a new collection filtered by ID. Public
 * setters check CanChange and call SetChanged, and changing IDProjectOrModel can move the object
 * into the new owner's collection.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
	public class DashboardCatalogUserSetting : DataObjectBase
	{
		internal const string CLASSNAME = "DashboardCatalogUserSetting";
		/// <summary>
		/// This type string differs from CLASSNAME; ObjectType and ObjectName both return it.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelUserSetting";

		// ObjectGroup is not an SSO object
		internal const bool OBJECTGROUP_SSO = false;

		// Attribute names
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDSETTING = "IDSetting";
		internal const string MEMBER_VALUE = "Value";
		/// <summary>
		/// Cached ObjectId, built from m_ID the first time Oid is read.
		/// </summary>
		private ObjectId _id;

    /// <summary>
    /// Attribute for Guid id
    /// </summary>
    private System.Guid m_ID;
    /// <summary>
    /// Attribute for Guid idProjectOrModel
    /// </summary>
    private System.Guid m_IDProjectOrModel;
    /// <summary>
    /// Attribute for Guid? idAuthorizationObject
    /// </summary>
    private System.Guid m_IDAuthorizationObject;
    /// <summary>
    /// Attribute for Guid idSetting
    /// </summary>
    private System.Guid m_IDSetting;
    /// <summary>
    /// Attribute for string value
    /// </summary>
    private string m_Value;

/// <summary>
/// Static accessors that expose the member name constants, one for each column.
/// </summary>
static public string Property_ID { get { return MEMBER_ID; } }
static public string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
static public string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
static public string Property_IDSetting { get { return MEMBER_IDSETTING; } }
static public string Property_Value { get { return MEMBER_VALUE; } }

		/// <summary>
		/// Gives one entry per column name, in the same order as the constants.
		/// </summary>
		internal override StringCollection DataMembers()
    {
			StringCollection aColl = new StringCollection();
			aColl.Add(MEMBER_ID);
			aColl.Add(MEMBER_IDPROJECTORMODEL);
			aColl.Add(MEMBER_IDAUTHORIZATIONOBJECT);
			aColl.Add(MEMBER_IDSETTING);
			aColl.Add(MEMBER_VALUE);

      return aColl;
    }

    /// <summary>
    /// This constructor is only to be called when creating a new instance from nothing
    /// </summary>
    protected internal DashboardCatalogUserSetting(DataCollectionBase<DashboardCatalogUserSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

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
    internal override bool MultipleParentType()
    {
      return true;
    }
    /// <summary>
    /// The object has no name of its own, so the name is empty and MakeNameUnique returns false.
    /// </summary>
    public override string IdentificationName()
    {
      return "";
    }
    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }
    static public string ObjectName()
    {
      return OBJECT_TYPE;
    }
    /// <summary>
    /// Nothing to refresh when a new object is ready
    /// </summary>
    protected override void RefreshCollections()
    {
      if (this.ID == System.Guid.Empty)
      {
      }
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// Clear or load members
    /// </summary>
    protected internal override void Clear()
    {
      // m_ID is not reset here, so the identity survives while the other members go back to empty
      // values.
      base.Clear();
      m_IDProjectOrModel = System.Guid.Empty;
      m_IDAuthorizationObject = System.Guid.Empty;
      this.m_IDSetting = System.Guid.Empty;
      this.m_Value = null;
    }

    /// <summary>
    /// Returns true if it can do lazy loading at all
    /// </summary>
    internal override bool SupportLazyLoading()
    {
      return false;
    }

    internal override void RefreshMember(DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
      // A DBNull authorization column becomes Guid.Empty; UpdateMember reverses this mapping when
      // it writes the row.
      if (dr[MEMBER_IDAUTHORIZATIONOBJECT] is DBNull)
      {
        m_IDAuthorizationObject = System.Guid.Empty;
      }
      else
      {
        m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
      }
      m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
      // A DBNull value column becomes a null string rather than an empty one.
      if (dr[MEMBER_VALUE] is DBNull)
      {
        m_Value = null;
      }
      else
      {
        m_Value = (string)dr[MEMBER_VALUE];
      }
    }

    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
			// Each value goes to the index of its column in dt, so the array follows the table's
			// column order; a column missing from dt gives IndexOf -1 and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			if (m_IDAuthorizationObject == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = this.m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = this.m_Value;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      // Make sure this is ok to call now
      if (IsValid)
      {
      }
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
    }

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Saves only when the object is valid and either checked out or new; it returns false
			// only when that Update fails, and true when nothing needed saving.
			if (IsValid && (this.IsCheckedout || this.IsNew) && !this.Update(throwException))
			{
				return false;
			}
			return true;
		}

    /// <summary>
    /// The DashboardCatalogUserSetting ID
    /// </summary>
    public System.Guid ID
    {
      get
      {
				return m_ID;
      }
    }

		public ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new ObjectId(this.m_ID));
			}
		}

    /// <summary>
    /// Get all histories for this DashboardCatalogUserSetting
    /// </summary>
    public DashboardCatalogUserSettingHistories History
    {
      get
      {
        // A new history collection is created on every read of this property.
        DashboardCatalogUserSettingHistories Histories = this.Root().Factory.CreateDashboardCatalogUserSettingHistories(this.Root(), this);
        return Histories;
      }
    }

    /// <summary>
    /// Property for Guid idProjectOrModel
    /// </summary>
    public System.Guid IDProjectOrModel
    {
      get
      {
        OnAccess();
        return m_IDProjectOrModel;
      }
      set
      {
        // The member is refreshed before the change only when the root allows setters to refresh.
        if (this.Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          this.m_IDProjectOrModel = value;
          // After the ID changes, if the new owner resolves and the current Parent is not that
          // owner's DashboardCatalogUserSettings collection, the object is moved into it.
          if (this.ProjectOrModel != null && !this.Parent.Equals(this.ProjectOrModel.DashboardCatalogUserSettings))
          {
            ApplicationContext.Log.Debug(this.GetType(), 101, "DashboardCatalogUserSetting {0} is changing Parent to {1}", this.Identification() , this.ProjectOrModel.Identification());
            this.Parent = this.ProjectOrModel.DashboardCatalogUserSettings;
          }
          SetChanged();
        }
      }
    }

    /// <summary>
    /// The DashboardCatalog that this DashboardCatalogUserSetting belongs to
    /// </summary>
    public DashboardCatalog ProjectOrModel
    {
      get
      {
        // An empty ID gives null; a cached DashboardCatalog is returned directly; otherwise a new
        // collection is filtered by the upper-case Guid and indexed by that ID.
        if (m_IDProjectOrModel != System.Guid.Empty)
        {
          ITreeBase aProjectOrModel = this.Root().Cache.GetObject(m_IDProjectOrModel);
          if (aProjectOrModel is DashboardCatalog)
          {
            return ((DashboardCatalog)(aProjectOrModel));
          }
          DashboardCatalogs ProjectOrModels = this.Root().Factory.CreateDashboardCatalogs(null, this.IsReadOnly);
          ProjectOrModels.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
          return ProjectOrModels[m_IDProjectOrModel];
        }
        else
        {
          return null;
        }
      }
    }

		/// <summary>
		/// The internal setter writes the field directly, without CanChange or SetChanged.
		/// </summary>
		public Guid AuthorizationObjectID
		{
			get { return m_IDAuthorizationObject; }
			internal set { m_IDAuthorizationObject = value; }
		}

    /// <summary>
    /// Property for Guid? idAuthorizationObject
    /// </summary>
    public AuthorizationObject AuthorizationObject
    {
			get
			{
				OnAccess();
				if (m_IDAuthorizationObject != System.Guid.Empty)
				{
					ITreeBase aAuthorizationObject = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (aAuthorizationObject is AuthorizationObject)
					{
						return ((AuthorizationObject)(aAuthorizationObject));
					}
					AuthorizationObjects aAuthorizationObjects = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
					aAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return aAuthorizationObjects[m_IDAuthorizationObject];
				}
				return null;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						// An authorization object from another root, or null, clears the ID
						// instead of throwing, unlike the Setting setter.
						if (this.Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							m_IDAuthorizationObject = System.Guid.Empty;
						}
					}
					else
					{
						m_IDAuthorizationObject = System.Guid.Empty;
					}
					SetChanged();
				}
			}
    }

    /// <summary>
    /// Attribute for Guid ID
    /// </summary>
    public Guid SettingID
    {
      get { return m_IDSetting; }
      // The internal setter bypasses CanChange and SetChanged.
      internal set { m_IDSetting = value; }
    }

    public Setting Setting
    {
      get
      {
        OnAccess();
        // Resolution follows the same order as ProjectOrModel: cache first, then a collection
        // filtered by ID.
        if (m_IDSetting != System.Guid.Empty)
        {
          ITreeBase child = this.Root().Cache.GetObject(m_IDSetting);
          if (child is Setting)
          {
            return ((Setting)(child));
          }
          var Settings = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
          Settings.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
          return Settings[m_IDSetting];
        }
        // Unlike the other lookups, an empty setting ID throws instead of returning null.
        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (CanChange(true))
        {
          if (value != null)
          {
            // A setting from another root throws InconsistentMemberPropertyException, and a null
            // value throws DWCoreEmptyArgumentException, so the ID can never be cleared through
            // this setter.
            if (this.Root() == value.Root())
            {
              m_IDSetting = value.Identification();
            }
            else
            {
              throw new Exceptions.InconsistentMemberPropertyException(Exceptions.InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
            }
          }
          else
          {
            throw new Tools.DWCoreEmptyArgumentException("Setting");
          }
          SetChanged();
        }
      }
    }

    /// <summary>
    /// Attribute for string value
    /// </summary>
    public string Value
    {
      get
      {
        OnAccess();
        return m_Value;
      }
      set
      {
        // The same refresh, CanChange and SetChanged order as the other setters; null is allowed
        // and is stored as is.
        if (this.Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          this.m_Value = value;
          SetChanged();
        }
      }
    }
	}
}
