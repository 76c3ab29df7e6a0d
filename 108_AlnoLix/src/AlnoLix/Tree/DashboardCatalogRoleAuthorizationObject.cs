/*
 * Maps one row that links a dashboard catalog role to an authorization object, holding the row ID
 * and two foreign keys as Guids. RefreshMember fills the fields from a data row, and UpdateMember
 * writes them back by column name; both use the names that DataMembers lists. The navigation
 * properties resolve each key first through the root's cache and then through a filtered
 * collection load. Their setters accept only objects from the same root. The object has no child
 * collections or lazy members, so those overrides do nothing beyond their guards.
 */
using System.Collections.Specialized;
using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
public class DashboardCatalogRoleAuthorizationObject : DataObjectBase
{
	internal const string CLASSNAME = "DashboardCatalogRoleAuthorizationObject";
	/// <summary>
	/// ObjectType and ObjectName return this constant, not CLASSNAME, so any type lookups match on
	/// this value.
	/// </summary>
	internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
	internal const bool OBJECTGROUP_SSO = false;

	internal const string MEMBER_ID = "ID";
	internal const string MEMBER_IDROLE = "IDRole";
	internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
	public static string Property_ID => MEMBER_ID;
	public static string Property_IDRole => MEMBER_IDROLE;
	public static string Property_IDAuthorizationObject => MEMBER_IDAUTHORIZATIONOBJECT;

	/// <summary>
	/// Holds the ObjectId built on the first read of Oid.
	/// </summary>
	private ZalneZa.Common.ObjectId _id;
	private System.Guid m_ID = System.Guid.Empty;
	private System.Guid m_IDRole = System.Guid.Empty;
	private System.Guid m_IDAuthorizationObject = System.Guid.Empty;
	/// <summary>
	/// Lists the columns read and written by RefreshMember and UpdateMember, so a column added to
	/// one place has to be added to the others.
	/// </summary>
	internal override StringCollection DataMembers()
	{
		return new StringCollection
		{
			MEMBER_ID,
			MEMBER_IDROLE,
			MEMBER_IDAUTHORIZATIONOBJECT
		};
	}

    protected internal DashboardCatalogRoleAuthorizationObject(DataCollectionBase<DashboardCatalogRoleAuthorizationObject> Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
	/// Resets the two foreign keys but keeps m_ID, so the object keeps its identity after clearing.
	/// </summary>
	protected internal override void Clear()
	{
		base.Clear();
		m_IDRole = System.Guid.Empty;
		m_IDAuthorizationObject = System.Guid.Empty;
	}

	internal override bool SupportLazyLoading()
	{
		return false;
	}
	internal override void RefreshMember(System.Data.DataRow dr)
	{
		// Each cell is appended to an empty string before parsing, so a DBNull reaches
		// DWConvertion.ToGuid as an empty string rather than as a DBNull object.
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID] + "");
		m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE] + "");
		m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT] + "");
	}
	protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
	{
		// Values are placed at each column's index in the table, so the table must contain all
		// three columns; a missing one gives index -1 and the assignment throws.
		arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
		arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
		arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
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
    /// Only a valid object that is checked out or new is written. The result is false only when
    /// that Update fails, and recursive has no effect because there are no child collections.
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
	/// Built from the current ID on the first read and returned from _id on every later read.
	/// </summary>
	public ZalneZa.Common.ObjectId Oid { get { return (_id = _id ?? new ZalneZa.Common.ObjectId(m_ID)); } }

	public DashboardCatalogRoleAuthorizationObjectHistories History {
		get 
		{
			// Each read asks the factory for a new histories object for this row.
			DashboardCatalogRoleAuthorizationObjectHistories histories = this.Root().Factory.CreateDashboardCatalogRoleAuthorizationObjectHistories(this.Root(), this);
			return histories;
		}
	}
	/// <summary>
    /// The FK to the role defined in the Dashboard server 
    /// </summary>
    public System.Guid DashboardCatalogRoleID
    {
        get
        {
			return m_IDRole;
        }
        // Writes the key directly, without CanChange, OnAccess or SetChanged, so the change is not
        // marked.
        internal set
        {
			m_IDRole = value;
        }

    }  


    public DashboardCatalogRole DashboardCatalogRole
    {
        get
           {
			// An empty key throws EmptyMemberPropertyException instead of returning null.
			// Otherwise the cache is tried first, and on a miss a collection filtered to this
			// upper-case ID is loaded and indexed by the key.
			if( m_IDRole != System.Guid.Empty )
			{
				ITreeBase tmp1 = this.Root().Cache.GetObject(m_IDRole);
				if(tmp1 is DashboardCatalogRole)
				{
					return (DashboardCatalogRole)tmp1;
				}
				DashboardCatalogRoles c = this.Root().Factory.CreateDashboardCatalogRoles(null, this.IsReadOnly);
				c.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
				return c[m_IDRole];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DashboardCatalogRole");
		}
        set
        {
           // The setter refreshes the object only when the root allows it. If CanChange refuses,
           // nothing changes and no error is raised; a null value or an object from another root
           // throws before SetChanged runs.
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
						m_IDRole = value.Identification();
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
    /// The FK to the entry in the AutherizationObject table
    /// </summary>
    public System.Guid AuthorizationObjectID
    {
        get
        {
			return m_IDAuthorizationObject;
        }
        internal set
        {
			m_IDAuthorizationObject = value;
        }

    }  


    public AuthorizationObject AuthorizationObject
    {
        get
           {
			// Resolves the authorization object the same way as DashboardCatalogRole: the cache
			// first, then a load filtered by the upper-case key; an empty key throws.
			if( m_IDAuthorizationObject != System.Guid.Empty )
			{
				ITreeBase tmp1 = this.Root().Cache.GetObject(m_IDAuthorizationObject);
				if(tmp1 is AuthorizationObject)
				{
					return (AuthorizationObject)tmp1;
				}
				AuthorizationObjects c = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
				c.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
				return c[m_IDAuthorizationObject];
			}
			throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
		}
        set
        {
           // Follows the same rules as the role setter: an optional refresh, the CanChange gate, a
           // non-null object from the same root, and then SetChanged.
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
						m_IDAuthorizationObject = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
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
}
}
