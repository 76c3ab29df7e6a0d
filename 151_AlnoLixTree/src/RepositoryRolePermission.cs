using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree
{
	   /// <summary>
	   /// Summary description for RepositoryRolePermission.
	   /// </summary>
public class RepositoryRolePermission : DataObjectBase
{
	//Database's Class name
	internal const string CLASSNAME = "RepositoryRolePermission";

	//RepositoryRolePermission's type and SSO enable
	internal const bool OBJECTGROUP_SSO = false;
	internal const string OBJECT_TYPE = "RepositoryRolePermission";

	//Defined property names
	internal const string MEMBER_ID = "ID";
	/// <summary>
	/// These names must match the DataTable column names exactly. RefreshMember reads rows by them
	/// and UpdateMember looks up column positions with them.
	/// </summary>
	internal const string MEMBER_IDREPOSITORYROLE = "IDRepositoryRole";
	internal const string MEMBER_IDPERMISSION = "IDPermission";

		/// <summary>A member variable that contains property 'ID'</summary>
	Guid m_ID;

		/// <summary>A member variable that contains property 'IDRepositoryRole'</summary>
	Guid m_IDRepositoryRole;

		/// <summary>A member variable that contains property 'IDPermission'</summary>
	Guid m_IDPermission;

		//Childs..
	RegisterredRolePermissions m_RegisterredRolePermissions=null;

    /// <summary>
    /// This static property returns member identification
    /// </summary>
    public static string Property_ID
    {
        get { return MEMBER_ID; }
    }

    /// <summary>
    /// This static property returns member identification
    /// </summary>
    public static string Property_IDRepositoryRole
    {
        get { return MEMBER_IDREPOSITORYROLE; }
    }

    /// <summary>
    /// This static property returns member identification
    /// </summary>
    public static string Property_IDPermission
    {
        get { return MEMBER_IDPERMISSION; }
    }

   #region Overrided functions...
   /// <summary>
   /// Any new persisted field has to be added here and also in RefreshMember and UpdateMember.
   /// </summary>
   override internal StringCollection DataMembers()
   {
      //Initialize data adapter...
      return new StringCollection() 
      {
         MEMBER_ID, 
         MEMBER_IDREPOSITORYROLE, 
         MEMBER_IDPERMISSION, 
      };
   }

	protected internal RepositoryRolePermission(DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly)
	{
	}
	public override Guid Identification()
	{
		return m_ID;
	}
	internal override void Identification(Guid ID)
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
	
	public override string IdentificationName()
	{
		return string.Empty;
	}

    /// <summary>
    /// Retrieves property id to caller as a string value ex. RepositoryRolePermission
    /// </summary>
    /// <returns>string</returns>
	public override string ObjectType()
	{
        return OBJECT_TYPE;
	}

	public static string ObjectName()
	{
		return CLASSNAME;
	}

	protected override void RefreshCollections()
   {
      // An unsaved object with an empty ID has no child list, because the getter below only builds
      // one once an ID exists.
      if (this.ID == Guid.Empty) return;

      if(m_RegisterredRolePermissions != null)
      {
         m_RegisterredRolePermissions.ForceRefresh();
      }
   }

	protected override bool MakeNameUnique()
	{
		return false;
	}

	// Overridden to handle references..
	protected internal override void Clear()
	{
		base.Clear();

		// After Clear both references are empty, so the RepositoryRole and Permission getters
		// throw until the row is loaded again. Dropping the child list makes the next access
		// rebuild it.
		m_IDRepositoryRole = Guid.Empty;
		m_IDPermission = Guid.Empty;

		m_RegisterredRolePermissions = null;
	}

	internal override bool SupportLazyLoading()
	{
		return false;
	}

	internal override void RefreshMember(DataRow dr)
	{
		m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
		m_IDRepositoryRole = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLE].ToString());
		m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
	}
        
	protected override void UpdateMember(DataTable dt, ref object[] arr)
   {
      //Modify the changed data members...
      arr[dt.Columns.IndexOf(MEMBER_ID)]= m_ID;
      arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLE)]= m_IDRepositoryRole;
      arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)]= m_IDPermission;
   }

   protected override void UpdateMemberFinished()
   {

   }
	protected override void LoadLazy(DataRow dr, bool refresh)
	{
		if( !IsValid )
		{
		}
	}
	
	protected override void FreeUnchangedLazyProperties(bool recursive)
	{
		if(recursive)
		{
			if (this.m_RegisterredRolePermissions != null)
			{
				this.m_RegisterredRolePermissions.UnloadLazyProperties(true);
			}
		}
	}

	internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
	{
		//Update itself!
		if (this.IsValid)
		{
			//check if even this is changed..
			if (this.IsCheckedout || IsNew) if( !this.Update(throwException) ) return false;
			
			// Children are saved only after this object's own Update succeeds, and the first
			// failure stops the save with false. A valid but unchanged object skips its own Update
			// and still saves its children. An invalid object saves nothing and still returns
			// true.
			if (recursive)
			{
				// A null child list was never accessed, so it has nothing to save.
				if (this.m_RegisterredRolePermissions != null && !this.m_RegisterredRolePermissions.UpdateChilds(recursive,throwException) ) return false;
			}
		}
		return true;
	}
   #endregion

   #region Public members...
	/// <summary>
	///  This is an identification of object ex. 8FF7559B-D5EC-4311-AD91-0C3BCE499756
	/// </summary>
	public Guid ID
	{
		get
		{
			return m_ID;
		}
	}
		
	/// <summary>
	/// Access to parent object... ( RepositoryRolePermissions )
	/// </summary>
	public RepositoryRolePermissions Parent
	{
		get
		{
			OnAccess(); //check access clearence
			return (RepositoryRolePermissions)m_Parent;
		}
	}

	/// <summary>
	/// Access to object's RepositoryRolePermissionHistory...
	/// </summary>
   public RepositoryRolePermissionHistories History
   {
      // A new history collection is built on every access; nothing is cached.
      get
      {
         //Create child list and initialize it...
         RepositoryRolePermissionHistories m_h = this.Root().Factory.CreateRepositoryRolePermissionHistories(Root(), this);
         return m_h;
      }
   }



/// <summary>
/// Reference to RepositoryRole object ( RepositoryRole )
/// </summary>
public RepositoryRole RepositoryRole
{
	get
	{
		if (m_IDRepositoryRole != Guid.Empty)
		{
			// The cache is tried first. On a miss, a collection filtered to this single ID is
			// loaded, with the GUID upper-cased in the filter.
			ITreeBase o = this.Root().Cache.GetObject(m_IDRepositoryRole);
			if( o is RepositoryRole )  return (RepositoryRole)o;
            RepositoryRoles m_c = this.Root().Factory.CreateRepositoryRoles(null, IsReadOnly);
            m_c.Init(WC_PREFIX + "ID='" + m_IDRepositoryRole.ToString().ToUpper() + "'");
            return m_c[m_IDRepositoryRole];
		}
		// An empty reference throws instead of returning null.
		throw new EmptyMemberPropertyException(this.ObjectType(),Identification(),"RepositoryRole");
	}
	set
	{
		//Refresh if needed...
		if(this.Root().AllowSetterToRefreshMember)
			OnAccess();
		if( CanChange(true) )
		{
			if (value != null)
			{
				// Both objects must belong to the same Root. Otherwise the exception reports both
				// CosIDs.
				if(Root()==value.Root())
					m_IDRepositoryRole = value.Identification();
				else
					throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(), Root().CosID,value.Root().CosID);
			}
			else
				throw new DWCoreEmptyArgumentException("RepositoryRole");
			// Only reached when a non-null value from the same Root was accepted. A rejected value
			// throws before the object is marked changed.
			SetChanged();
		}
	}
}
      
      /// <summary>
      /// Reference to RepositoryRole's ID ( RepositoryRole )
      /// </summary>
      public Guid RepositoryRoleID
      {
        get { return m_IDRepositoryRole; }
        // This setter skips CanChange and SetChanged, so the change is not tracked for saving.
        internal set { m_IDRepositoryRole = value; }
      }

/// <summary>
/// Reference to Permission object ( Permission )
/// </summary>
public Permission Permission
{
	get
	{
		if (m_IDPermission != Guid.Empty)
		{
			ITreeBase o = this.Root().Cache.GetObject(m_IDPermission);
			if( o is Permission )  return (Permission)o;
            Permissions m_c = this.Root().Factory.CreatePermissions(null, IsReadOnly);
            m_c.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
            return m_c[m_IDPermission];
		}
		throw new EmptyMemberPropertyException(this.ObjectType(),Identification(),"Permission");
	}
	set
	{
		//Refresh if needed...
		if(this.Root().AllowSetterToRefreshMember)
			OnAccess();
		if( CanChange(true) )
		{
			if (value != null)
			{
				if(Root()==value.Root())
					m_IDPermission = value.Identification();
				else
					throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType(), Root().CosID,value.Root().CosID);
			}
			else
				throw new DWCoreEmptyArgumentException("Permission");
			SetChanged();
		}
	}
}
      /// <summary>
      /// Reference to Permission's ID ( Permission )
      /// </summary>
      public Guid PermissionID
      {
        get { return m_IDPermission; }
        internal set { m_IDPermission = value; }
      }

	/// <summary>
	/// Property RegisterredRolePermissions returns list of RegisterredRolePermission objects..
	/// </summary>
	public RegisterredRolePermissions RegisterredRolePermissions
	{
		get
		{  
			// Returns null while the ID is empty. The second Init argument is false for a new
			// object, whose child rows cannot be in the database yet.
			if(m_RegisterredRolePermissions == null && this.Identification() != Guid.Empty)
			{
				m_RegisterredRolePermissions = this.Root().Factory.CreateRegisterredRolePermissions(this, IsReadOnly);
				m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRepositoryRolePermission='" + Identification().ToString().ToUpper()+"'", !IsNew );
			}
			return m_RegisterredRolePermissions;
		}
	}
	#endregion
}
}
