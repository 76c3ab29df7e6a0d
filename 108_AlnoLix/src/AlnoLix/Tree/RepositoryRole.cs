/*
 * Maps a row with the columns ID, Name and Description onto a data-tree object that owns two child
 * collections, RepositoryRolePermissions and AuthorizationObjectRepositoryRoles, both filtered on
 * IDRepositoryRole. RefreshMember fills the fields from a DataRow and UpdateMember writes them
 * back into an object array by column position. The Name and Description accessors call OnAccess
 * before use and SetChanged after an allowed change. The child collections are created on first
 * access once the role has an ID, and refresh, unload and save are passed down to whichever of
 * them exist.
 */
namespace AlnoLix.Tree
{
  public class RepositoryRole : DataObjectBase
  {
    internal const string CLASSNAME = "RepositoryRole";
    internal const string OBJECT_TYPE = "RepositoryRole";
    internal const bool OBJECTGROUP_SSO = false;
    internal const string MEMBER_ID = "ID";
    internal const string MEMBER_NAME = "Name";
    internal const string MEMBER_DESCRIPTION = "Description";
    /// <summary>
    /// Built from m_ID on the first read of Oid and kept afterwards, even if m_ID is later changed
    /// through Identification(Guid).
    /// </summary>
    private global::ZalneZa.Common.ObjectId _id;
    private System.Guid m_ID;
    /// <summary>
    /// Starts as an empty string, and Clear sets it back to empty rather than null.
    /// </summary>
    private string m_Name = "";
    private string m_Description;
    private RepositoryRolePermissions m_RepositoryRolePermissions;
    private AuthorizationObjectRepositoryRoles m_AuthorizationObjectRepositoryRoles;
    #region Public Static Properities

    public static string Property_ID
    {
      get
      {
        return MEMBER_ID;
      }
    }

    public static string Property_Name
    {
      get
      {
        return MEMBER_NAME;
      }
    }

    public static string Property_Description
    {
      get
      {
        return MEMBER_DESCRIPTION;
      }
    }
    #endregion

    internal override System.Collections.Specialized.StringCollection DataMembers()
    {
      return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION };
    }

    // No additional code is allowed in this area.

    protected internal RepositoryRole(DataCollectionBase<RepositoryRole> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
      return false;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }

    // Unique Name for each instance
    public override string IdentificationName()
    {
      // The role's Name serves as its identification name, so it goes through OnAccess just as the
      // Name getter does.
      OnAccess();
      return m_Name;
    }

    public override string ObjectType()
    {
      return "RepositoryRole";
    }

    public static string ObjectName()
    {
      return "RepositoryRole";
    }

    /// <summary>
    /// Does nothing for an empty ID; otherwise only collections already created are forced to
    /// refresh.
    /// </summary>
    protected override void RefreshCollections()
    {
      if (ID == System.Guid.Empty)
        return;
      if (m_RepositoryRolePermissions != null)
        m_RepositoryRolePermissions.ForceRefresh();
      if (m_AuthorizationObjectRepositoryRoles != null)
        m_AuthorizationObjectRepositoryRoles.ForceRefresh();
    }

    protected override bool MakeNameUnique()
    {
      return false;
    }

    /// <summary>
    /// Resets Name to empty and Description to null and drops both child collections so they are
    /// rebuilt on next access; m_ID is not touched here.
    /// </summary>
    protected internal override void Clear()
    {
      base.Clear();
      m_Name = "";
      m_Description = null;
      m_RepositoryRolePermissions = null;
      m_AuthorizationObjectRepositoryRoles = null;
    }

    #endregion

    #region LazyLoaded

    internal override bool SupportLazyLoading()
    {
      return false;
    }

    internal override void RefreshMember(System.Data.DataRow dr)
    {
      m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
      // Name is cast straight to string, so a DBNull in that column throws InvalidCastException;
      // Description maps DBNull to null.
      m_Name = (string)dr[MEMBER_NAME];
      // string
      if ((dr[MEMBER_DESCRIPTION] is System.DBNull) == false)
      {
        m_Description = (string)dr[MEMBER_DESCRIPTION];
      }
      else
      {
				m_Description = null;
      }
    }

    protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
    {
      // Each field goes into arr at the index of its column in dt, so arr must follow dt's layout
      // and every column must exist.
      arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
      arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
      arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
    }

    protected override void UpdateMemberFinished()
    {
    }

    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
    {
      if (IsValid == false)
        return;
    }

    /// <summary>
    /// With recursive set, only the child collections already created are asked to unload; the
    /// collections themselves are kept.
    /// </summary>
    protected override void FreeUnchangedLazyProperties(bool recursive)
    {
      if (recursive)
      {
        if (m_RepositoryRolePermissions != null)
          m_RepositoryRolePermissions.UnloadLazyProperties(true);
        if (m_AuthorizationObjectRepositoryRoles != null)
          m_AuthorizationObjectRepositoryRoles.UnloadLazyProperties(true);
      }
    }

    /// <summary>
    /// Saves the role when it is checked out or new, then the permissions, then the
    /// authorization-object roles. The first failure returns false and skips what follows; an
    /// invalid role returns true without saving.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
    {
      if (IsValid)
      {
        if (IsCheckedout || IsNew)
        {
          if ( ! Update(throwException))
            return false;
        }
        if (recursive && m_RepositoryRolePermissions != null && m_RepositoryRolePermissions.UpdateChilds(recursive, throwException) == false)
          return false;
        if (recursive && m_AuthorizationObjectRepositoryRoles != null && m_AuthorizationObjectRepositoryRoles.UpdateChilds(recursive, throwException) == false)
          return false;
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
    public RepositoryRoleHistories History
    {
      get
      {
        // A new history collection is built on every read.
        RepositoryRoleHistories history = this.Root().Factory.CreateRepositoryRoleHistories(this.Root(), this);
        return history;
      }
    }
    #region Name

    public string Name
    {
      get
      {
        OnAccess();
        return m_Name;
      }
      set
      {
        // OnAccess runs only when the root allows it. The value, null included, is stored and
        // SetChanged called only if CanChange(true) passes; otherwise the assignment is ignored.
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Name = value;
          SetChanged();
        }
      }
    }
    #endregion
    #region Description

    public string Description
    {
      get
      {
        OnAccess();
        return m_Description;
      }
      set
      {
        // Same setter rules as Name: an optional OnAccess, then store and SetChanged only when
        // CanChange(true) allows it.
        if (this.Root().AllowSetterToRefreshMember)
          OnAccess();
        if (CanChange(true))
        {
          m_Description = value;
          SetChanged();
        }
      }
    }
    #endregion
    #region RepositoryRolePermissions

    public RepositoryRolePermissions RepositoryRolePermissions
    {
      get
      {
        // Created once the role has an ID and null before that. The filter compares
        // IDRepositoryRole with the upper-case ID, and the second Init argument is true only when
        // the role is not new.
        if (m_RepositoryRolePermissions == null && Identification() != System.Guid.Empty)
        {
          m_RepositoryRolePermissions = this.Root().Factory.CreateRepositoryRolePermissions(this, IsReadOnly);
          m_RepositoryRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRepositoryRole='" + Identification().ToString().ToUpper() + "'", IsNew == false);
        }
        return m_RepositoryRolePermissions;
      }
    }
    #endregion
    #region AuthorizationObjectRepositoryRoles

    public AuthorizationObjectRepositoryRoles AuthorizationObjectRepositoryRoles
    {
      get
      {
        // Built like RepositoryRolePermissions, with the same IDRepositoryRole filter and the same
        // null result for an empty ID.
        if (m_AuthorizationObjectRepositoryRoles == null && Identification() != System.Guid.Empty)
        {
          m_AuthorizationObjectRepositoryRoles = this.Root().Factory.CreateAuthorizationObjectRepositoryRoles(this, IsReadOnly);
          m_AuthorizationObjectRepositoryRoles.Init(DataObjectBase.WC_PREFIX + "IDRepositoryRole='" + Identification().ToString().ToUpper() + "'", IsNew == false);
        }
        return m_AuthorizationObjectRepositoryRoles;
      }
    }
    #endregion
    #endregion
  }
}
