/*
 * Maps one permission row that ties a dashboard folder or dashboard to a catalog role and a
 * permission item, storing the row ID and three foreign keys as Guids. RefreshMember reads the
 * columns named in DataMembers from a data row, and UpdateMember writes the same fields back by
 * column index. Each key has a Guid property whose internal setter writes the field directly. It
 * also has an object property that looks the key up in the root's cache, falls back to a
 * collection filtered by ID, and accepts only non-null objects from the same root when set. The
 * class has no child collections or lazy data.
 */
using System.Collections.Specialized;
using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
public class DashboardFolderRolePermission : DataObjectBase
{
	internal const string CLASSNAME = "DashboardFolderRolePermission";
	/// <summary>
	/// Returned by ObjectType and ObjectName instead of CLASSNAME.
	/// </summary>
	internal const string OBJECT_TYPE = "DashboardObjectRolePermission";
	internal const bool OBJECTGROUP_SSO = false;

	internal const string MEMBER_ID = "ID";
	internal const string MEMBER_IDFOLDERORDASHBOARD = "IDFolderOrDashboard";
	internal const string MEMBER_IDMODELROLE = "IDModelRole";
	internal const string MEMBER_IDPERMISSION = "IDPermission";
	public static string Property_ID => MEMBER_ID;
	public static string Property_IDFolderOrDashboard => MEMBER_IDFOLDERORDASHBOARD;
	public static string Property_IDModelRole => MEMBER_IDMODELROLE;
	public static string Property_IDPermission => MEMBER_IDPERMISSION;

	/// <summary>
	/// Caches the ObjectId created by the first read of Oid.
	/// </summary>
	private ZalneZa.Common.ObjectId _id;
	private System.Guid m_ID = System.Guid.Empty;
	private System.Guid m_IDFolderOrDashboard = System.Guid.Empty;
	private System.Guid m_IDModelRole = System.Guid.Empty;
	private System.Guid m_IDPermission = System.Guid.Empty;
	/// <summary>
	/// The column order here does not matter to RefreshMember or UpdateMember, which address
	/// columns by name, but every name must exist in the table.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection
		{
			MEMBER_ID,
			MEMBER_IDFOLDERORDASHBOARD,
			MEMBER_IDMODELROLE,
			MEMBER_IDPERMISSION
		};
	}

	protected internal DashboardFolderRolePermission(DataCollectionBase<DashboardFolderRolePermission> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
		return false;
	}
	internal override bool MultipleParentType()
	{
		return true;
	}

	public override string IdentificationName()
	{
		return "";
	}

	public override string ObjectType()
	{
		return OBJECT_TYPE;
	}

	public static string ObjectName()
	{
		return OBJECT_TYPE;
	}

	protected override void RefreshCollections()
	{
		if (ID == System.Guid.Empty)
		{
			return;
		}
	}
	protected override bool MakeNameUnique()
	{
		return false;
	}
	/// <summary>
	/// Clears the three foreign keys after the base reset; m_ID is left as it is.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		m_IDFolderOrDashboard = System.Guid.Empty;
		m_IDModelRole = System.Guid.Empty;
		m_IDPermission = System.Guid.Empty;
	}

	internal override bool SupportLazyLoading()
	{
		return false;
	}
	/// <summary>
	/// Appending an empty string turns a DBNull cell into an empty string before
	/// DWConvertion.ToGuid parses it.
	/// </summary>
	internal override void RefreshMember(System.Data.DataRow dr)
	{
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID]+"");
		m_IDFolderOrDashboard = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERORDASHBOARD] + "");
		m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE] + "");
		m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION] + "");
	}
	/// <summary>
	/// Writes every field into the row array at its column's index; a column absent from dt yields
	/// index -1 and the write throws.
	/// </summary>
	protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
	{
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_IDFOLDERORDASHBOARD)] = m_IDFolderOrDashboard;
		arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = m_IDModelRole;
		arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
	}
	protected override void UpdateMemberFinished() {	}
    protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
	{
		if (!IsValid)
		{
			return;
		}
	}
	protected override void FreeUnchangedLazyProperties(bool recursive) 	{ }
    /// <summary>
    /// Writes the row only when the object is valid and is either checked out or new; a failed
    /// Update returns false, and every other case returns true.
    /// </summary>
    internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		if (IsValid && (IsCheckedout || IsNew) && !Update(throwException))
		{
			return false;
		}
		return true;
	}

	public System.Guid ID => m_ID;
	/// <summary>
	/// Created once from m_ID and then reused, so the value reflects the ID at the time of the
	/// first read.
	/// </summary>
	public ZalneZa.Common.ObjectId Oid { get { return (_id = _id ?? new ZalneZa.Common.ObjectId(m_ID)); } }

	public DashboardFolderRolePermissionHistories History {
		get 
		{
			// Returns a freshly created histories object from the factory on every read.
			DashboardFolderRolePermissionHistories histories = this.Root().Factory.CreateDashboardFolderRolePermissionHistories(this.Root(), this);
			return histories;
		}
	}
	/// <summary>
    /// The FK to the local FolderOrDashboard MemberFolder
    /// </summary>
    public System.Guid DashboardFolderID
    {
        get
        {
			return m_IDFolderOrDashboard;
        }
        internal set
        {
			// Bypasses CanChange and SetChanged, so this assignment is not recorded as a change.
			m_IDFolderOrDashboard = value;
        }

    }  


    public DashboardFolder DashboardFolder
    {
        get
           {
			// An empty key throws. Otherwise a cached DashboardFolder wins; if the cache holds
			// nothing or another type, a DashboardFolders collection filtered to the upper-case ID
			// is loaded and indexed by the key.
			if( m_IDFolderOrDashboard != System.Guid.Empty )
			{
				ITreeBase tmp1 = this.Root().Cache.GetObject(m_IDFolderOrDashboard);
				if(tmp1 is DashboardFolder)
				{
					return (DashboardFolder)tmp1;
				}
				DashboardFolders c = this.Root().Factory.CreateDashboardFolders(null, this.IsReadOnly);
				c.Init(WC_PREFIX + "ID='" + m_IDFolderOrDashboard.ToString().ToUpper() + "'");
				return c[m_IDFolderOrDashboard];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardFolder");
		}
        set
        {
           // The setter applies the new key only if CanChange(true) allows it. It throws for null
           // or for an object whose root differs, and marks the object changed only after a
           // successful assignment.
           if(this.Root().AllowSetterToRefreshMember)
			{
				OnAccess();
			}
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
					{
						m_IDFolderOrDashboard = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new AlnoLix.Tools.DWCoreEmptyArgumentException("DashboardFolder");
				}
				SetChanged();
			}
        }
    }  

	/// <summary>
    /// The FK to the PR_SRVR ModelRole server right
    /// </summary>
    public System.Guid DashboardCatalogRoleID
    {
        get
        {
			return m_IDModelRole;
        }
        internal set
        {
			m_IDModelRole = value;
        }

    }  


    public DashboardCatalogRole DashboardCatalogRole
    {
        get
           {
			// Looks up the role with the same rule as the folder: cache first, then a filtered
			// DashboardCatalogRoles load, and an exception when the key is empty.
			if( m_IDModelRole != System.Guid.Empty )
			{
				ITreeBase tmp1 = this.Root().Cache.GetObject(m_IDModelRole);
				if(tmp1 is DashboardCatalogRole)
				{
					return (DashboardCatalogRole)tmp1;
				}
				DashboardCatalogRoles c = this.Root().Factory.CreateDashboardCatalogRoles(null, this.IsReadOnly);
				c.Init(WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper() + "'");
				return c[m_IDModelRole];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardCatalogRole");
		}
        set
        {
           // The same checks as the folder setter guard this key: optional refresh, CanChange, a
           // non-null value and a matching root.
           if(this.Root().AllowSetterToRefreshMember)
			{
				OnAccess();
			}
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
					{
						m_IDModelRole = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new AlnoLix.Tools.DWCoreEmptyArgumentException("DashboardCatalogRole");
				}
				SetChanged();
			}
        }
    }

    
    /// <summary>
    /// The FK to the local permission item
    /// </summary>
    public System.Guid PermissionID
    {
        get
        {
			return m_IDPermission;
        }
        internal set
        {
			m_IDPermission = value;
        }

    }  


    public Permission Permission
    {
        get
           {
			// The permission is looked up in the cache and otherwise loaded through a Permissions
			// collection filtered by its upper-case ID; an empty key throws.
			if( m_IDPermission != System.Guid.Empty )
			{
				ITreeBase tmp1 = this.Root().Cache.GetObject(m_IDPermission);
				if(tmp1 is Permission)
				{
					return (Permission)tmp1;
				}
				Permissions c = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);
				c.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
				return c[m_IDPermission];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
		}
        set
        {
           // The setter keeps the permission key unchanged when CanChange refuses, and throws for
           // null or for a permission from another root.
           if(this.Root().AllowSetterToRefreshMember)
			{
				OnAccess();
			}
			if(CanChange(true))
			{
				if(value != null)
				{
					if(this.Root() == value.Root())
					{
						m_IDPermission = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
				}
				else
				{
					throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
				}
				SetChanged();
			}
        }
    }
}
}
