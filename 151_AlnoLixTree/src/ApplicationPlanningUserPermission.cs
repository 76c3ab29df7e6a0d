//--------------------------------------------------------------------------------
//
// Warning: * Do NOT make changes in this file, as these are automatically regenerated
//          * every time, the Data Wizard Generator generates its classes...
//
// Generated: 2016/09/01 4:16 PM
//
//--------------------------------------------------------------------------------
//
using System;
using System.Data;
using System.Data.SqlTypes;

namespace AlnoLix.Tree
{
  //--------------------------------------------------------------------------------
  //
  // Class ApplicationPlanningUserPermission
  //
	//--------------------------------------------------------------------------------
  public class ApplicationPlanningUserPermission : DataObjectBase
  {
    /// <summary>
    /// Holds one record that links a permission, an authorization object and an application
    /// planning through their GUIDs, keyed by its own ID. RefreshMember fills the four GUID fields
    /// from a DataRow, and UpdateMember writes them back into a row array. Both find their columns
    /// through the MEMBER_ constants that DataMembers also lists. The three object-valued
    /// properties first look up their stored GUID in the root's cache and otherwise load a filtered
    /// collection through the root's factory. Their setters keep only the assigned object's
    /// identification, after checking that both objects share the same root.
    /// </summary>
    internal const string CLASSNAME = "ApplicationPlanningUserPermission";
    /// <summary>
    /// ObjectType and ObjectName return this value, not CLASSNAME.
    /// </summary>
    internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
    /// <summary>
    /// Returned by IsSsoMember, so these objects report false.
    /// </summary>
    internal const bool OBJECTGROUP_SSO = false;



    /// <summary>
    /// These column names are used to read the DataRow in RefreshMember, to find array positions in
    /// UpdateMember and to build DataMembers, so renaming one affects all three.
    /// </summary>
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDPERMISSION = "IDPermission";
    internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
    internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

    /// <summary>
    /// This is the record's key. It is assigned only through Identification(Guid) or RefreshMember
    /// and is exposed read-only through ID.
    /// </summary>
    private Guid m_ID;
    private Guid m_IDPermission;
    private Guid m_IDAuthorizationObject;
    private Guid m_IDProjectOrModel;

    /// <summary>
    /// These static accessors give callers the column names without needing an instance.
    /// </summary>
    public static string Property_ID { get { return MEMBER_ID; } }
    public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }
    public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
    public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }

    #region Data Members
    /// <summary>
    /// Builds a new collection on every call, in the order ID, permission, authorization object,
    /// project or model.
    /// </summary>
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      System.Collections.Specialized.StringCollection attr = new System.Collections.Specialized.StringCollection();
      attr.Add(MEMBER_ID);
      attr.Add(MEMBER_IDPERMISSION);
      attr.Add(MEMBER_IDAUTHORIZATIONOBJECT);
      attr.Add(MEMBER_IDPROJECTORMODEL);
      return attr;
    }
    #endregion Data Members

    #region Constructors

    /// <summary>
    /// Instances are created with a parent collection and a read-only flag, and both are handed to
    /// the base class.
    /// </summary>
    protected internal ApplicationPlanningUserPermission(DataCollectionBase Parent, bool ReadOnly)
      : base(Parent, ReadOnly) { }

    #endregion Constructors

    #region Identification

    public override Guid Identification() { return m_ID; }
    internal override void Identification(Guid ID) { m_ID = ID; }
    internal override string IdentificationColumn() { return MEMBER_ID; }
    internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
    internal override bool MultipleParentType() { return true; }

    /// <summary>
    /// There is no name column, so the identification name is empty.
    /// </summary>
    public override string IdentificationName() { return String.Empty; }
    public override string ObjectType() { return OBJECT_TYPE; }
    public static string ObjectName() { return OBJECT_TYPE; }
    #endregion Identification

    #region Logical Members

    /// <summary>
    /// There are no child collections, so there is nothing to refresh.
    /// </summary>
    protected override void RefreshCollections()
    {
    }

    protected override bool MakeNameUnique() { return false; }
    #endregion Logical Members

    #region Parent and Child Objects

    public Guid ID { get { return m_ID; } }
    /// <summary>
    /// Calls OnAccess, then casts the base parent to the plural collection type; the cast throws if
    /// the parent is some other collection type.
    /// </summary>
    public ApplicationPlanningUserPermissions Parent { get { OnAccess(); return (ApplicationPlanningUserPermissions)m_Parent; } }
    public ApplicationPlanningUserPermissionHistories History
    {
      get
      {
        // Each read creates a new histories collection through the factory; nothing is kept on
        // this object.
        ApplicationPlanningUserPermissionHistories aoHistories = Root().Factory.CreateApplicationPlanningUserPermissionHistories(Root(), this);
        return aoHistories;
      }
    }

    #endregion Parent and Child Objects

    #region Member permission

    /// <summary>
    /// The internal setter skips CanChange and SetChanged, so it replaces the GUID without marking
    /// the object as changed.
    /// </summary>
    public Guid PermissionID { get { return m_IDPermission; } internal set { m_IDPermission = value; } }
    public Permission Permission
    {
      get
      {
        // When the GUID is empty the getter throws EmptyMemberPropertyException instead of
        // returning null.
        if (m_IDPermission != Guid.Empty)
        {
          // A cache hit of the right type is returned directly; a cached object of another type
          // falls through to loading.
          ITreeBase ao = Root().Cache.GetObject(m_IDPermission);
          if (ao is Permission) { return (Permission)ao; }
          // Loads a collection with no parent and this object's read-only flag, filtered on ID by
          // the upper-case GUID string, then indexes it by that same GUID.
          Permissions aos = Root().Factory.CreatePermissions(null, IsReadOnly);
          aos.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
          return aos[m_IDPermission];
        }
        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
      }
      set
      {
        // OnAccess runs first only when the root allows it, so the member may be reloaded before
        // the change check.
        if (Root().AllowSetterToRefreshMember) OnAccess();
        // If CanChange returns false, the assignment is silently ignored: no exception is thrown
        // and no change flag is set.
        if (CanChange(true))
        {
          if (value != null)
          {
            // Roots are compared by reference; an object from a different root throws, reporting
            // both roots' CosID.
            if (Root() == value.Root())
            {
              m_IDPermission = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else

          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
          }
          // The object is marked changed only after a successful assignment; both exception paths
          // leave it untouched.
          SetChanged();
        }
      }
    }

    #endregion Member permission

    #region Member authorizationobject

    public Guid AuthorizationObjectID { get { return m_IDAuthorizationObject; } internal set { m_IDAuthorizationObject = value; } }
    public AuthorizationObject AuthorizationObject
    {
      get
      {
        // Uses the same cache-then-load order and the same empty-GUID exception as Permission.
        if (m_IDAuthorizationObject != Guid.Empty)
        {
          ITreeBase ao = Root().Cache.GetObject(m_IDAuthorizationObject);
          if (ao is AuthorizationObject) { return (AuthorizationObject)ao; }
          AuthorizationObjects aos = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
          aos.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
          return aos[m_IDAuthorizationObject];
        }
        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            if (Root() == value.Root())
            {
              m_IDAuthorizationObject = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else

          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
          }
          SetChanged();
        }
      }
    }

    #endregion Member authorizationobject

    #region Member projectormodel

    /// <summary>
    /// The property is named ApplicationPlanning, but it stores and reads the IDProjectOrModel
    /// column.
    /// </summary>
    public Guid ApplicationPlanningID { get { return m_IDProjectOrModel; } internal set { m_IDProjectOrModel = value; } }
    public ApplicationPlanning ApplicationPlanning
    {
      get
      {
        if (m_IDProjectOrModel != Guid.Empty)
        {
          ITreeBase ao = Root().Cache.GetObject(m_IDProjectOrModel);
          if (ao is ApplicationPlanning) { return (ApplicationPlanning)ao; }
          ApplicationPlannings aos = Root().Factory.CreateApplicationPlannings(null, IsReadOnly);
          aos.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
          return aos[m_IDProjectOrModel];
        }
        throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationPlanning");
      }
      set
      {
        if (Root().AllowSetterToRefreshMember) OnAccess();
        if (CanChange(true))
        {
          if (value != null)
          {
            if (Root() == value.Root())
            {
              m_IDProjectOrModel = value.Identification();
            }
            else
            {
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
            }
          }
          else

          {
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ApplicationPlanning");
          }
          SetChanged();
        }
      }
    }

    #endregion Member projectormodel
    #region Manage Data

    /// <summary>
    /// Resets only the three reference GUIDs here; m_ID is left unchanged by this method.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_IDPermission = Guid.Empty;
      m_IDAuthorizationObject = Guid.Empty;
      m_IDProjectOrModel = Guid.Empty;
    }

    /// <summary>
    /// Returns false, and LoadLazy and FreeUnchangedLazyProperties load and free nothing.
    /// </summary>
    internal override bool SupportLazyLoading() { return false; }
    internal override void RefreshMember(DataRow dr)
    {
      // Each column is converted through its string form with DWConvertion.ToGuid; a missing
      // column makes the DataRow indexer throw.
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
      m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
      m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
    }

    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      // IndexOf returns -1 for a column that is absent from the table, and writing to that index
      // throws, so the table must contain all four columns.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
      arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
      arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
    }
    protected override void UpdateMemberFinished() { }

    /// <summary>
    /// Saves only a valid object that is checked out or new, and returns false only when Update
    /// fails. Any other case returns true without saving, and there are no child collections to
    /// recurse into.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if (!Update(throwException))
            return false;
        }
      }
      return true;
    }

    protected override void LoadLazy(DataRow dr, bool refresh) { bool valid = IsValid; }

    protected override void FreeUnchangedLazyProperties(bool recursive) { }

    #endregion Manage Data
  }
}
