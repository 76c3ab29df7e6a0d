/*
 * Maps one role row, with columns ID, IDProjectOrModel, Name, Description and a nullable
 * ChildOrder, onto a data object that also owns three child collections: settings, permissions and
 * authorization objects. The child collections are created lazily on first read, filtered by this
 * role's id, and are refreshed, unloaded, cleared and saved together with the role. Getters call
 * OnAccess before returning, setters pass through CanChange and SetChanged, and the Project
 * property resolves the owning project from the cache or by loading it.
 */
namespace AlnoLix.Tree
{
  using System;
  using System.Data;
  using System.Collections.Specialized;
  using AlnoLix;
  using AlnoLix.Tools;
  using ZalneZa.Common.Application;

  public class ProjectRole : DataObjectBase
  {
    internal const string CLASSNAME = "ProjectRole";
    /// <summary>
    /// The object type name differs from CLASSNAME and is what both ObjectType and ObjectName
    /// report.
    /// </summary>
    internal const string OBJECT_TYPE = "ProjectOrModelRole";
    internal const bool OBJECTGROUP_SSO = false;

    // MEMBERS
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    internal const string MEMBER_CHILDORDER = "ChildOrder";

    public static string Property_ID { get { return ProjectRole.MEMBER_ID; } }
    public static string Property_IDProjectOrModel { get { return ProjectRole.MEMBER_IDPROJECTORMODEL; } }
    public static string Property_Name { get { return ProjectRole.MEMBER_NAME; } }
    public static string Property_Description { get { return ProjectRole.MEMBER_DESCRIPTION; } }
    public static string Property_ChildOrder { get { return ProjectRole.MEMBER_CHILDORDER; } }

    private global::ZalneZa.Common.ObjectId _id = null;
    // Code-O-Matic
    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
      sc.Add(MEMBER_ID);
      sc.Add(MEMBER_IDPROJECTORMODEL);
      sc.Add(MEMBER_NAME);
      sc.Add(MEMBER_DESCRIPTION);
      sc.Add(MEMBER_CHILDORDER);
      return sc;
    }

    // MEMBER VARIABLES
    private System.Guid m_ID;
    private System.Guid m_IDProjectOrModel;
    private string m_Name = "";
    private string m_Description;
    // Small helper structure to handle nullable values
    // <column name="ChildOrder" nullable="yes" />
    DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

    /// <summary>
    /// Each child collection stays null until its property is first read, and null ones are skipped
    /// by refresh, unload and save.
    /// </summary>
    private ProjectRoleSettings m_ProjectRoleSettings;
    private ProjectRolePermissions m_RolePermissions;
    private ProjectRoleAuthorizationObjects m_RoleAuthorizationObjects;

    // INITIALIZE INSTANCE

    protected internal ProjectRole(DataCollectionBase<ProjectRole> Parent, bool ReadOnly)
      : base(Parent, ReadOnly)
    {
    }

    // DataObjectBase IMPLEMENTATION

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
      return ProjectRole.MEMBER_ID;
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
      return ProjectRole.OBJECT_TYPE;
    }

    public static string ObjectName()
    {
      return ProjectRole.OBJECT_TYPE;
    }

    protected override void RefreshCollections()
    {
      // Secure save by checking explicite if the Object exists.
      if (this.ID == System.Guid.Empty)
        return;

      // Only collections already loaded are forced to refresh; a role with an empty ID has nothing
      // to refresh.
      if (m_ProjectRoleSettings != null)
        m_ProjectRoleSettings.ForceRefresh();

      if (m_RolePermissions != null)
        m_RolePermissions.ForceRefresh();

      if (m_RoleAuthorizationObjects != null)
        m_RoleAuthorizationObjects.ForceRefresh();
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    // Code-O-Matic
    protected internal override void Clear()
    {
      // Do not call similar method, since this method should override
      base.Clear();

      // Setting member variables to default values
      m_IDProjectOrModel = System.Guid.Empty;
      m_Name = "";
      m_Description = null;
      m_ChildOrder.SetNull();
      
      // Dropping the child collections makes the next property read rebuild them for the current
      // id; m_ID itself is not reset.
      m_ProjectRoleSettings = null;
      m_RolePermissions = null;
      m_RoleAuthorizationObjects = null;
    }

    internal override bool SupportLazyLoading()
    {
      return false;
    }

    // Code-O-Matic
    internal override void RefreshMember(DataRow dr)
    {
      // Guid columns go through DWConvertion.ToGuid on their string form; Name is cast directly so
      // it must not be DBNull, and a DBNull ChildOrder sets the null flag instead of a value.
      m_ID = DWConvertion.ToGuid(dr[ProjectRole.MEMBER_ID].ToString());
      m_IDProjectOrModel = DWConvertion.ToGuid(dr[ProjectRole.MEMBER_IDPROJECTORMODEL].ToString());
      m_Name = (string) dr[ProjectRole.MEMBER_NAME];
      if (!(dr[ProjectRole.MEMBER_DESCRIPTION] is System.DBNull))
        m_Description = (string) dr[ProjectRole.MEMBER_DESCRIPTION];
      else
        m_Description = null;
      if (!(dr[ProjectRole.MEMBER_CHILDORDER] is System.DBNull))
        m_ChildOrder.Value = System.Convert.ToDouble(dr[ProjectRole.MEMBER_CHILDORDER]);
      else
        m_ChildOrder.SetNull();
    }

    // Code-O-Matic
    protected override void UpdateMember(DataTable dt, ref object[] arr)
    {
      arr[dt.Columns.IndexOf(ProjectRole.MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(ProjectRole.MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
      arr[dt.Columns.IndexOf(ProjectRole.MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(ProjectRole.MEMBER_DESCRIPTION)] = m_Description;
      // A null ChildOrder is written as DBNull.Value so the column stores a database null, while
      // Description is written as is, even when null.
      if (m_ChildOrder.Null)
        arr[dt.Columns.IndexOf(ProjectRole.MEMBER_CHILDORDER)] = System.DBNull.Value;
      else
        arr[dt.Columns.IndexOf(ProjectRole.MEMBER_CHILDORDER)] = m_ChildOrder.Value;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(DataRow dr, bool refresh)
    {
      // Do nothing since there are no lazy properties
      if (!IsValid)
        return;
    }

    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      // Without recursion nothing is freed; with it, each loaded child collection unloads its lazy
      // properties recursively.
      if (!recursive)
        return;

      // Empty the lazy properties to save memory

      if (m_ProjectRoleSettings != null)
        m_ProjectRoleSettings.UnloadLazyProperties(true);

      if (m_RolePermissions != null)
        m_RolePermissions.UnloadLazyProperties(true);

      if (m_RoleAuthorizationObjects != null)
        m_RoleAuthorizationObjects.UnloadLazyProperties(true);
    }

    // Code-O-Matic
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      // Saves the role first when it is checked out or new, then its children in a fixed order:
      // authorization objects, settings only when recursive, then permissions. The first failure
      // returns false and skips the remaining steps, and an invalid role saves nothing and returns
      // true.
      if (IsValid)
      {
        // Only update object if it is changed
        if (IsCheckedout || IsNew)
        {
          if (!Update(throwException))
            return false;
        }

        if (m_RoleAuthorizationObjects != null)
        {
          if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
            return false;
        }

        if (recursive)
        {
          if (m_ProjectRoleSettings != null)
          {
            if (!m_ProjectRoleSettings.UpdateChilds(recursive, throwException))
              return false;
          }
        }

        if (m_RolePermissions != null)
        {
          if (!m_RolePermissions.UpdateChilds(recursive, throwException))
            return false;
        }
      }

      return true;
    }

    // PROPERTIES / MEMBERS

    public System.Guid ID
    {
      get
      {
        return m_ID;
      }
    }

    /// <summary>
    /// Gets the ObjectID of this object.
    /// </summary>
    public global::ZalneZa.Common.ObjectId Oid
    {
      get
      {
        // Built once from m_ID and reused, so the ObjectId reflects the id as it was at the first
        // read.
        if (_id == null)
          _id = new global::ZalneZa.Common.ObjectId(m_ID);
        return _id;
      }
    }

    public ProjectRoleHistories History
    {
      get
      {
        // Each read creates a new history collection from the factory rather than caching one.
        ProjectRoleHistories item = this.Root().Factory.CreateProjectRoleHistories(this.Root(), this);
        return item;
      }
    } // Code-O-Matic

    // Code-O-Matic
    // <column name="IDProjectOrModel" />
    // <reference table="ProjectOrModel" column="ID" />
    public System.Guid ProjectID
    {
      get
      {
        return m_IDProjectOrModel;
      }
      // The internal setter changes the project id directly, without CanChange or SetChanged, so
      // the change is not tracked for saving.
      internal set
      {
        m_IDProjectOrModel = value;
      }
    }

    public Project Project
    {
      // An empty project id throws EmptyMemberPropertyException rather than returning null.
      get
      {
        // Do not call OnAccess since "m_IDProject" could have been changed
        // in "Identification()".
  
        if (m_IDProjectOrModel != System.Guid.Empty)
        {
          // A Project already in the root's cache is returned directly; otherwise a new Projects
          // collection is initialized with a where clause on the id text, upper-cased from
          // Guid.ToString's lower-case hex, and then indexed by that id.
          ITreeBase cachedObject = this.Root().Cache.GetObject(m_IDProjectOrModel);
          if (cachedObject is global::AlnoLix.Tree.Project)
            return (global::AlnoLix.Tree.Project) cachedObject;
          else
          {
            Projects plresult = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
            plresult.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
            return plresult[m_IDProjectOrModel];
          }
        }
        else
          throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          // Throws an exception if rootobject is not equal
          if (value != null) {
            // The project must share this role's root, else InconsistentMemberPropertyException
            // reports both CosID values; a null project throws DWCoreEmptyArgumentException, and
            // SetChanged runs only when no exception was thrown.
            if (this.Root() == value.Root())
              m_IDProjectOrModel = value.Identification();
            else
              throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                ObjectType(), this.Root().CosID,
                value.Root().CosID);
          }
          else
            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Project");
          
          SetChanged();
        }
      }
    }  // Code-O-Matic

    // Code-O-Matic
    public string Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        // As in the other setters, OnAccess runs only when the root allows setters to refresh, and
        // the value is stored and marked changed only when CanChange(true) returns true.
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          
          m_Name = value;
          SetChanged();
        }
      }
    }  // Code-O-Matic

    // Code-O-Matic
    public string Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          
          m_Description = value; SetChanged();
        }
      }
    }  // Code-O-Matic

    // Code-O-Matic
    // <column name="ChildOrder" nullable="Yes"/>
    public DoubleValue ChildOrder
    {
      get
      {
        OnAccess();
        return m_ChildOrder;
      }
      set
      {
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();

        if (CanChange(true))
        {
          // The DoubleValue passed in replaces the field as a whole, so a null-flagged value makes
          // the column null on the next save.
          m_ChildOrder = value; SetChanged();
        }
      }
    }  // Code-O-Matic

    public ProjectRoleSettings ProjectRoleSettings
    {
      get
      {
        if (m_ProjectRoleSettings == null)
        {
          // Child collections are only built once the role has an id; before that the property
          // returns null. Init filters rows by IDRole with the upper-cased id and receives false
          // as its second argument for a new role.
          if (this.Identification() != System.Guid.Empty)
          {
            m_ProjectRoleSettings = this.Root().Factory.CreateProjectRoleSettings(this, this.IsReadOnly);
            m_ProjectRoleSettings.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
          }
        }
        return m_ProjectRoleSettings;
      }
    }

    public ProjectRolePermissions ProjectRolePermissions
    {
      get
      {
        if (m_RolePermissions == null)
        {
          if (this.Identification() != System.Guid.Empty)
          {
            // Same lazy pattern as the settings, stored in m_RolePermissions, which the save,
            // refresh and unload steps also use.
            m_RolePermissions = this.Root().Factory.CreateProjectRolePermissions(this, this.IsReadOnly);
            m_RolePermissions.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
          }
        }
        return m_RolePermissions;
      }
    }

    public ProjectRoleAuthorizationObjects ProjectRoleAuthorizationObjects
    {
      get
      {
        if (m_RoleAuthorizationObjects == null)
        {
          if (this.Identification() != System.Guid.Empty)
          {
            // Same lazy pattern again; these authorization objects are saved before settings and
            // permissions in UpdateWithChildCollections.
            m_RoleAuthorizationObjects = this.Root().Factory.CreateProjectRoleAuthorizationObjects(this, this.IsReadOnly);
            m_RoleAuthorizationObjects.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
          }
        }
        return m_RoleAuthorizationObjects;
      }
    }
    
	}
}
