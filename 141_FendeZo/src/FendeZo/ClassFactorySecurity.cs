/*
 * Creates the security-related data objects and their collections through one pair of virtual
 * methods per type. In each pair, the item creator receives the owning collection as parent and
 * the collection creator receives the owning data object. Both forward the ReadOnly flag to the
 * new instance's constructor. The factory keeps no state, so calls may come in any order and each
 * call returns a fresh instance. Because every creator is virtual, a derived factory can override
 * one method to substitute its own type without changing the callers.
 */
using AlnoLix.ServerConnect;

namespace FendeZo
{
    /// <summary>
	/// ClassFactorySecurity is used internal by COM to implement a factory method to create instance of objects class.
	/// </summary>
	internal class ClassFactorySecurity
	{
		/// <summary>
		/// Being protected internal, the factory can be constructed only by code in this assembly
		/// or by derived classes.
		/// </summary>
		protected internal ClassFactorySecurity(){}
		
		/// <summary>
		/// Parent is the collection that will hold the new item, and ReadOnly goes straight to the
		/// item's constructor, so the caller decides the item's read-only state here.
		/// </summary>
		protected internal virtual AuthorizationObject CreateAuthorizationObject(DataCollectionBase Parent,bool ReadOnly)
		{
			return new AuthorizationObject(Parent,ReadOnly);
		}

	    /// <summary>
	    /// Collection creators take a DataObjectBase parent, which is the object that owns the
	    /// collection, rather than another collection.
	    /// </summary>
	    protected internal  virtual AuthorizationObjects CreateAuthorizationObjects(DataObjectBase Parent,bool ReadOnly)
	    {
		    return new AuthorizationObjects(Parent,ReadOnly);
	    }
	
	
		
		
		/// <summary>
		/// The two methods of a pair do not call each other, so overriding only the item creator
		/// leaves the matching collection creator as it is.
		/// </summary>
		protected internal virtual RegisterredApplication CreateRegisterredApplication(DataCollectionBase Parent,bool ReadOnly)
		{
			return new RegisterredApplication(Parent,ReadOnly);
		}

	    protected internal  virtual RegisterredApplications CreateRegisterredApplications(DataObjectBase Parent,bool ReadOnly)
	    {
		    return new RegisterredApplications(Parent,ReadOnly);
	    }
	
	
		
		
		protected internal virtual RegisterredRolePermission CreateRegisterredRolePermission(DataCollectionBase Parent,bool ReadOnly)
		{
			return new RegisterredRolePermission(Parent,ReadOnly);
		}

	    protected internal  virtual RegisterredRolePermissions CreateRegisterredRolePermissions(DataObjectBase Parent,bool ReadOnly)
	    {
		    return new RegisterredRolePermissions(Parent,ReadOnly);
	    }
	
        #region Multiple parents

        /// <summary>
        /// The types in these regions are built with the same item and collection signatures as
        /// those above; the region label does not change how they are created.
        /// </summary>
        protected internal virtual AuthorizationObjectType CreateAuthorizationObjectType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AuthorizationObjectType(Parent,ReadOnly);
		}

        protected internal  virtual AuthorizationObjectTypes CreateAuthorizationObjectTypes(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new AuthorizationObjectTypes(Parent,ReadOnly);
	    }
	
        #endregion
        #region Multiple parents

        protected internal virtual AuthorizationObjectRepositoryRole CreateAuthorizationObjectRepositoryRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AuthorizationObjectRepositoryRole(Parent,ReadOnly);
		}

        protected internal  virtual AuthorizationObjectRepositoryRoles CreateAuthorizationObjectRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new AuthorizationObjectRepositoryRoles(Parent,ReadOnly);
	    }
	
        #endregion

		#region Multiple parents

        protected internal virtual PermissionType CreatePermissionType(DataCollectionBase Parent, bool ReadOnly)
		{
			return new PermissionType(Parent,ReadOnly);
		}

        protected internal  virtual PermissionTypes CreatePermissionTypes(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new PermissionTypes(Parent,ReadOnly);
	    }
	
        #endregion

		#region Multiple parents

        protected internal virtual ProjectRegisterredRolePermission CreateProjectRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new ProjectRegisterredRolePermission(Parent,ReadOnly);
		}

        protected internal  virtual ProjectRegisterredRolePermissions CreateProjectRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new ProjectRegisterredRolePermissions(Parent,ReadOnly);
	    }
	
        #endregion

		#region Multiple parents

        protected internal virtual AleaRegisterredRolePermission CreateAleaRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new AleaRegisterredRolePermission(Parent,ReadOnly);
		}

        protected internal  virtual AleaRegisterredRolePermissions CreateAleaRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new AleaRegisterredRolePermissions(Parent,ReadOnly);
	    }
	
        #endregion

		#region Multiple parents

        protected internal virtual Permission CreatePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new Permission(Parent,ReadOnly);
		}

        protected internal  virtual Permissions CreatePermissions(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new Permissions(Parent,ReadOnly);
	    }
	
        #endregion

		#region Multiple parents

        protected internal virtual RepositoryRole CreateRepositoryRole(DataCollectionBase Parent, bool ReadOnly)
		{
			return new RepositoryRole(Parent,ReadOnly);
		}

        protected internal  virtual RepositoryRoles CreateRepositoryRoles(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new RepositoryRoles(Parent,ReadOnly);
	    }
	
        #endregion

		#region Multiple parents

        /// <summary>
        /// As with every creator here, the new instance is only returned to the caller and is not
        /// registered anywhere by the factory.
        /// </summary>
        protected internal virtual RepositoryRolePermission CreateRepositoryRolePermission(DataCollectionBase Parent, bool ReadOnly)
		{
			return new RepositoryRolePermission(Parent,ReadOnly);
		}

        protected internal  virtual RepositoryRolePermissions CreateRepositoryRolePermissions(DataObjectBase Parent, bool ReadOnly)
	    {
		    return new RepositoryRolePermissions(Parent,ReadOnly);
	    }
	
        #endregion
	}
}
