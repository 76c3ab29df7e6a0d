using System;
using AlnoLix.Tools.Debug;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.TreeView;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
using ZalneZa.Common.BusinessObjects;
using AlnoLix.Emf;
using Torvodex.MM.ServiceHost.SSO.Client;

namespace AlnoLix.Tree
{
  /// <summary>
  ///  Represents a Alea object
  /// </summary>

  public class Alea : DataObjectBase
  {
    /// <summary>
    /// Class name for internal usage
    /// </summary>
    internal const string CLASSNAME = "Alea";

    /// <summary>
    ///  Object type property
    /// </summary>
    internal const string OBJECT_TYPE = "Alea";

    /// <summary>
    ///  SSO is for SSR System
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false;

    /// <summary>
    /// Member name ID
    /// </summary>
    internal const string MEMBER_ID = "ID";

    /// <summary>
    /// Member name IDProject
    /// </summary>
    internal const string MEMBER_IDPROJECT = "IDProject";

    /// <summary>
    /// Member name Name
    /// </summary>
    internal const string MEMBER_NAME = "Name";

    /// <summary>
    /// Member name Description
    /// </summary>
    internal const string MEMBER_DESCRIPTION = "Description";

    /// <summary>
    /// Member name VersionStamp
    /// </summary>
    internal const string MEMBER_VERSIONSTAMP = "VersionStamp";

    private ObjectId _id;

    /// <summary>
    /// Returns the name of the ID member
    /// </summary>
    /// <returns>Name of the ID member</returns>
    public static string Property_ID { get { return MEMBER_ID; } }

    /// <summary>
    /// Returns the name of the IDProject member
    /// </summary>
    /// <returns>Name of the IDProject member</returns>
    public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
    /// <summary>
    /// Returns the name of the Name member
    /// </summary>
    /// <returns>Name of the Name member</returns>
    public static string Property_Name { get { return MEMBER_NAME; } }
    /// <summary>
    /// Returns the name of the Description member
    /// </summary>
    /// <returns>Name of the Description member</returns>
    public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
    /// <summary>
    /// Returns the name of the VersionStamp member
    /// </summary>
    /// <returns>Name of the VersionStamp member</returns>
    public static string Property_VersionStamp { get { return MEMBER_VERSIONSTAMP; } }

    /// <summary>
    /// Column names this object reads and writes; RefreshMember and UpdateMember index the data row
    /// by exactly these names, so a new member must be added here and in both methods.
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_VERSIONSTAMP };
    }

    // Data members
    private Guid m_ID;
    private Guid m_IDProject;
    private string m_Name = "";
    private string m_Description;
    /// <summary>
    /// Starts as null rather than zero, so an unsaved model writes DBNull for VersionStamp until a
    /// value is set.
    /// </summary>
    private IntValue m_VersionStamp = new IntValue(IntValue.DefaultValue, false);

    // Childs
    private AleaPreferredRoles m_AleaPreferredRoles;
    private AleaUserPermissions m_AleaUserPermissions;
    private AleaRoles m_AleaRoles;
    private AleaUserSettings m_AleaUserSettings;

    // Constructor
    protected internal Alea(DataCollectionBase<Alea> Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Returns the ID of the member/history
    /// </summary>
    /// <returns>ID of the member/history</returns>
    public override Guid Identification()
    {
      return m_ID;
    }

    internal override void Identification(Guid ID)
    {
      m_ID = ID;
    }

    /// <summary>
    /// Returns the ID-column name of the member/history
    /// </summary>
    /// <returns>ID column name of the member/history</returns>
    internal override string IdentificationColumn()
    {
      return MEMBER_ID;
    }/// <summary>
    /// Returns what kind of daba is this type: SSR (static reference object)
    /// </summary>
    /// <returns>true is this object type is static</returns>
    internal override bool IsSsoMember()
    {
      return OBJECTGROUP_SSO;
    }

    /// <summary>
    /// Returns what kind of daba is this type: having multiple/single allowed parent object
    /// </summary>
    /// <returns>true is multiple allowed parent</returns>
    internal override bool MultipleParentType()
    {
      // True lets IDProject move the model under another project's collection instead of fixing
      // its parent for life.
      return true;
    }

    /// <summary>
    /// Returns the name of the member/history
    /// </summary>
    /// <returns>Name of the member</returns>
    public override string IdentificationName()
    {
      OnAccess();
      return m_Name;
    }

    /// <summary>
    /// Returns type of the member
    /// </summary>
    /// <returns>Type of the member</returns>
    public override string ObjectType()
    {
      return OBJECT_TYPE;
    }

    /// <summary>
    /// Returns name of the object
    /// </summary>
    /// <returns>Object name</returns>
    public static string ObjectName()
    {
      return CLASSNAME;
    }

    protected override void RefreshCollections()
    {
      // If the object is new there is nothing to refresh
      if (ID == Guid.Empty)
      {
        return;
      }

      if (m_AleaPreferredRoles != null)
      {
        m_AleaPreferredRoles.ForceRefresh();
      }

      if (m_AleaUserPermissions != null)
      {
        m_AleaUserPermissions.ForceRefresh();
      }

      if (m_AleaRoles != null)
      {
        m_AleaRoles.ForceRefresh();
      }

      if (m_AleaUserSettings != null)
      {
        m_AleaUserSettings.ForceRefresh();
      }

    }

    /// <summary>
    /// Returning false leaves Name as entered; duplicates are not renamed automatically here.
    /// </summary>
    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// Resets every field except the ID, and drops the child collections so the next access reloads
    /// them.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_IDProject = Guid.Empty;
      m_Name = "";
      m_Description = null;
      m_VersionStamp.SetNull();
      m_AleaPreferredRoles = null;
      m_AleaUserPermissions = null;
      m_AleaRoles = null;
      m_AleaUserSettings = null;
    }

    internal override bool SupportLazyLoading()
    {
      // Lazy loading is off: RefreshMember fills every column at once and LoadLazy has nothing to
      // fetch.
      return false;
    }

    /// <summary>
    /// Name is cast without a DBNull check, so the column must never be null; Description and
    /// VersionStamp may be null.
    /// </summary>
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
      m_Name = (string)dr[MEMBER_NAME];
      if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
      {
        m_Description = (string)dr[MEMBER_DESCRIPTION];
      }
      else
      {
        m_Description = null;
      }
      if (!(dr[MEMBER_VERSIONSTAMP] is System.DBNull))
      {
        m_VersionStamp.Value = System.Convert.ToInt32(dr[MEMBER_VERSIONSTAMP]);
      }
      else
      {
        m_VersionStamp.SetNull();
      }
    }

    /// <summary>
    /// Each value is placed by column index, so the order of columns in the table does not matter,
    /// only their names.
    /// </summary>
    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
      if (m_VersionStamp.Null)
      {
        arr[dt.Columns.IndexOf(MEMBER_VERSIONSTAMP)] = System.DBNull.Value;
      }
      else
      {
        arr[dt.Columns.IndexOf(MEMBER_VERSIONSTAMP)] = m_VersionStamp.Value;
      }
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
      
      var Ignore = IsValid; // avoid warning
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (recursive)
      {
        if (m_AleaPreferredRoles != null)
        {
          m_AleaPreferredRoles.UnloadLazyProperties(true);
        }
        if (m_AleaUserPermissions != null)
        {
          m_AleaUserPermissions.UnloadLazyProperties(true);
        }
        if (m_AleaRoles != null)
        {
          m_AleaRoles.UnloadLazyProperties(true);
        }
        if (m_AleaUserSettings != null)
        {
          m_AleaUserSettings.UnloadLazyProperties(true);
        }
      }
    }

    /// <summary>
    /// The model row is saved before any child, since child rows refer to its ID; the first failure
    /// stops the rest and returns false.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // Just save the child collection for this object, if the object is valid
      if (IsValid)
      {
        // First, save the updated and newly created object, the parent object, if it's changed
        if (IsCheckedout || IsNew)
        {
          if (!Update(throwException))
          {
            return (false);
          }
        }
        // Roles are saved even when recursive is false, ahead of preferred roles, settings and
        // permissions, which may point at roles.
        if (m_AleaRoles != null)
        {
          if (!m_AleaRoles.UpdateChilds(recursive, throwException))
          {
            return (false);
          }
        }
        if (recursive)
        {
          if (m_AleaPreferredRoles != null)
          {
            if (!m_AleaPreferredRoles.UpdateChilds(recursive, throwException))
            {
              return (false);
            }
          }
        }
        if (recursive)
        {
          if (m_AleaUserSettings != null)
          {
            if (!m_AleaUserSettings.UpdateChilds(recursive, throwException))
            {
              return (false);
            }
          }
        }
        if (recursive)
        {
          if (m_AleaUserPermissions != null)
          {
            if (!m_AleaUserPermissions.UpdateChilds(recursive, throwException))
            {
              return (false);
            }
          }
        }
      }
      return (true);
    }

    public Guid ID {
      get {
        return m_ID;
      }
    }

    public ObjectId Oid
    {
      get
      {
        // Created once from the ID and cached; changing m_ID afterwards would leave this stale.
        return (this._id ?? (this._id = new ObjectId(m_ID)));
      }
    }

    public AleaHistories History
    {
      get
      {
        // A new history collection is built on every access, so callers should keep the result
        // instead of reading the property repeatedly.
        AleaHistories colAleaHistories = this.Root().Factory.CreateAleaHistories(this.Root(), this);
        return colAleaHistories;
      }
    }

    public Guid IDProject {
      get {
        OnAccess();
        return m_IDProject;
      }
      set {
        // The refresh before the change is optional, so a setter may write over values that were
        // never loaded.
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (CanChange(true))
        {
          // The parent is moved only after the new project ID is stored, because Project looks the
          // project up by m_IDProject.
          m_IDProject = value;
          // Reparent only when the model sits in another project's Aleas collection; an unknown
          // project ID leaves the parent unchanged.
          if (this.Project != null && Parent.Equals(this.Project.Aleas) == false)
          {
            Application.ApplicationContext.Log.Debug(this.GetType(), 101, "Alea {0} is changing Parent to {1}", this.Identification(), this.Project.Identification());
            Parent = this.Project.Aleas;
          }
          SetChanged();
        }
      }
    }

    public Project Project {
      get {
        if (m_IDProject != Guid.Empty)
        {
          // The cache is tried first; a cached object of another type falls through to a database
          // load.
          ITreeBase fromCache = Root().Cache.GetObject(m_IDProject);
          if (fromCache is Project) {
            return (Project)fromCache;
          }
          else 
          {
            Projects colProjects = Root().Factory.CreateProjects(null, IsReadOnly);
            // IDs are upper-cased in every filter so they match the stored text form; for example
            // a project ID ending in "ab" is searched as "AB".
            colProjects.Init("" + WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
            return colProjects[m_IDProject];
          }
        }
        else
        {
          return (null);
        }
      }
    }

    public string Name {
      get {
        OnAccess();
        return m_Name;
      }
      set {
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (CanChange(true))
        {
          m_Name = value;
          SetChanged();
        }
      }
    }

    public string Description {
      get {
        OnAccess();
        return m_Description;
      }
      set {
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (CanChange(true))
        {
          m_Description = value;
          SetChanged();
        }
      }
    }

    public IntValue VersionStamp {
      get {
        OnAccess();
        return m_VersionStamp;
      }
      set {
        if (this.Root().AllowSetterToRefreshMember)
        {
          OnAccess();
        }
        if (CanChange(true))
        {
          m_VersionStamp = value;
          SetChanged();
        }
      }
    }

  #region Childs

  /// <summary>
  /// Returns PreferredRole collection for this model
  /// </summary>
  public Tree.AleaPreferredRoles AleaPreferredRoles {
    get {
      // Created on first access only once the model has an ID; before that the property returns
      // null.
      if (m_AleaPreferredRoles == null
        && Identification() != Guid.Empty)
      {
        m_AleaPreferredRoles = Root().Factory.CreateAleaPreferredRoles(this, IsReadOnly);
        // The second argument is !IsNew, so a newly created model does not load rows from the
        // database.
        m_AleaPreferredRoles.Init("" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
      }
      return m_AleaPreferredRoles;
    }
  }

  /// <summary>
  /// Returns UserPermission collection for this model
  /// </summary>
  public Tree.AleaUserPermissions AleaUserPermissions {
    get {
      if (m_AleaUserPermissions == null
        && Identification() != Guid.Empty)
      {
        m_AleaUserPermissions = Root().Factory.CreateAleaUserPermissions(this, IsReadOnly);
        m_AleaUserPermissions.Init("" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
      }
      return m_AleaUserPermissions;
    }
  }

  /// <summary>
  /// Returns Role collection for this model
  /// </summary>
  public Tree.AleaRoles AleaRoles {
    get {
      if (m_AleaRoles == null
        && Identification() != Guid.Empty)
      {
        m_AleaRoles = Root().Factory.CreateAleaRoles(this, IsReadOnly);
        m_AleaRoles.Init("" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
      }
      return m_AleaRoles;
    }
  }

  /// <summary>
  /// Returns UserSetting collection for this model
  /// </summary>
  public Tree.AleaUserSettings AleaUserSettings {
    get {
      if (m_AleaUserSettings == null
        && Identification() != Guid.Empty)
      {
        m_AleaUserSettings = Root().Factory.CreateAleaUserSettings(this, IsReadOnly);
        m_AleaUserSettings.Init("" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
      }
      return m_AleaUserSettings;
    }
  }

  #endregion

    /// <summary>
    /// Returns the calculated effective permission for a specific User or Group
    /// </summary>
    /// <param name="userOrGroup">User or Group (must be User or Group)</param>
    /// <param name="whatIf">if true, only static permissions are returned</param>
    /// <returns>Permissions collection</returns>
    public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
    {
      if (userOrGroup == null)
      {
        return (null);
      }
      // The result is read-only and filled only through the filter built below from the IDs the
      // data layer returns.
      Permissions colPermissions = Root().Factory.CreatePermissions(this, true);
      IDWCoreDataObject obj = Root().Data;
      using (System.Data.DataTable dt = obj.GetModelPermissions(Identification().ToString().ToUpper(), PermissionTypeID.AleaPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf))
      {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (System.Data.DataRow dr in dt.Rows)
        {
          string sWhere = "" + WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
          // Each ID becomes its own equality term joined by " or "; two rows produce "ID='A' or
          // ID='B'" with the prefix applied.
          if (sb.Length > 0) { sb.Append(" or "); }
          sb.Append(sWhere);
        }
        string strWhere = sb.ToString();
        if (strWhere.Length <= 0)
        {
          // "0=1" matches nothing, so an empty result gives an empty collection rather than an
          // unfiltered load of all permissions.
          strWhere = "0=1";
        }
        colPermissions.Init(strWhere);
      }
      return (colPermissions);
    }

    /// <summary>
    /// Returns the calculated effective permission for a specific Role
    /// </summary>
    /// <param name="role">Role</param>
    /// <param name="whatIf">if true, only static permissions are returned</param>
    /// <returns>Permissions collection</returns>
    public Permissions GetEffectivePermissions(AleaRole role, bool whatIf)
    {
      if (role == null)
      {
        return (null);
      }
      // A role from another model yields null instead of a collection of its permissions.
      if (role.Alea.Identification() != this.Identification())
      {
        return (null);
      }
      Permissions colPermissions = Root().Factory.CreatePermissions(this, true);
      IDWCoreDataObject obj = Root().Data;
      using (System.Data.DataTable dt = obj.GetModelRolePermissions(role.Identification().ToString().ToUpper(), PermissionTypeID.AleaPermission.ToString().ToUpper(), whatIf))
      {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (System.Data.DataRow dr in dt.Rows)
        {
          string sWhere = "" + WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
          if (sb.Length > 0) { sb.Append(" or "); }
          sb.Append(sWhere);
        }
        string strWhere = sb.ToString();
        if (strWhere.Length <= 0)
        {
          strWhere = "0=1";
        }
        colPermissions.Init(strWhere);
      }
      return (colPermissions);
    }

    /// <summary>
    /// Returns the available roles for a UserOrGroup
    /// </summary>
    /// <param name="userOrGroup">User or UserGroup (must be User or Group)</param>
    /// <returns>Role collection</returns>
    public AleaRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
    {
      if (userOrGroup == null)
      {
        return (null);
      }
      AleaRoles colRoles = Root().Factory.CreateAleaRoles(this, true);
      IDWCoreDataObject obj = Root().Data;
      using (System.Data.DataTable dt = obj.GetModelRoles(Identification().ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper()))
      {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (System.Data.DataRow dr in dt.Rows)
        {
          // Parsing to Guid makes each row value a well-formed ID before it is quoted into the IN
          // list.
          Guid id = new Guid(dr[MEMBER_ID].ToString());
          string part = "'" + id.ToString().ToUpper() + "'";
          if (sb.Length > 0)
          {
            sb.Append(",");
          }
          sb.Append(part);
        }
        string strWhere = sb.ToString();
        if (strWhere.Length > 0)
        {
          // Two roles give "ID in ('A','B')" with the prefix; the IN form is used only when at
          // least one ID was returned.
          strWhere = "" + WC_PREFIX + "ID in (" + strWhere + ")";
        }
        if (strWhere.Length <= 0)
        {
          strWhere = "0=1";
        }
        colRoles.Init(strWhere);
      }
      return (colRoles);
    }

    /// <summary>
    /// Retrieve all user permissions for this model and user
    /// </summary>
    /// <param name="user">User</param>
    /// <returns>User permissions (ignores group)</returns>
    public AleaUserPermissions GetUserPermissions(AuthorizationObject user)
    {
      if (user == null)
      {
        return (null);
      }
      // Filters on the exact authorization object, so permissions a user gets through a group are
      // not included.
      AleaUserPermissions colPermissions = Root().Factory.CreateAleaUserPermissions(this, IsReadOnly);
      string strWhere = "(" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
      colPermissions.Init(strWhere);
      return (colPermissions);
    }

    public string GetInheritedSetting(Setting Source)
    {
      if (Source == null)
      {
        return null;
      }
      // The setting value comes straight from the data layer for this model and setting; a null
      // source gives null without a query.
      return Root().Data.GetModelSetting(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
    }

    public bool GetInheritedPermission(Permission Source)
    {
      if (Source == null)
      {
        // A null permission counts as not granted.
        return false;
      }
      return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
    }

    public bool GetInheritedPermission(Guid PermissionID)
    {
      return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
    }

  #region Export

    /// <summary>
    /// Export Object from Database
    /// </summary>
    /// <param name="Filename">Filename of the XML-Export</param>
    /// <returns>Returns true if the object was exported</returns>
    public bool Export(string Filename)
    {
      Replication R = new Replication();
      DatabaseProviderType SourceDatabasProvider = ((DWCoreDataObject)Root().Data).DatabaseType;
      string SourceConnection = ((DWCoreDataObject)Root().Data).ConnectionString;

      R.SetSourceConnection(SourceConnection, SourceDatabasProvider);
      // Exports from the same database and provider this tree is connected to; both casts fail if
      // Root().Data is not a DWCoreDataObject.
      return R.Export(OBJECT_TYPE, this.m_ID, Filename);
    }

    /// <summary>
    /// Export Object from Database
    /// </summary>
    /// <param name="forceUpdate">Export without compare result</param>
    /// <param name="additionalComment">Additional information for the replication object</param>
    /// <param name="Filename">Filename of the XML-Export</param>
    /// <returns>Returns true if the object was exported</returns>
    public bool Export(bool forceUpdate, string additionalComment, string Filename)
    {
      Replication R = new Replication();
      DatabaseProviderType SourceDatabasProvider = ((DWCoreDataObject)Root().Data).DatabaseType;
      string SourceConnection = ((DWCoreDataObject)Root().Data).ConnectionString;

      R.SetSourceConnection(SourceConnection, SourceDatabasProvider);
      // The current in-memory name is recorded with the export, even if it has not been saved yet.
      ReplicationInfo oNewRI = new ReplicationInfo(forceUpdate, this.m_ID, OBJECT_TYPE, this.m_Name, additionalComment);
      return R.Export(oNewRI, Filename);
    }

  #endregion

  }
}
