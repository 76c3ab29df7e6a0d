using ZalneZa.Common;
using AlnoLix;
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Auto generated class: 'RepositoryRolePermission'.
	/// ObjectGroup defined as SSOObjectGroup = 'false'.
	/// </summary>
	public class RepositoryRolePermission : DataObjectBase
	{
		#region Class Constants

		// frequently used strings as constants for better performance
		internal const string CLASSNAME = "RepositoryRolePermission";
		internal new const string OBJECT_TYPE = "RepositoryRolePermission";
		/// <summary>
		/// Marks this type as outside the single sign-on group.
		/// </summary>
		internal new const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPOSITORYROLE = "IDRepositoryRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		#endregion


		#region Load time  variables "Property_<member-names>"
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}


		public static string Property_IDRepositoryRole
		{
			get { return MEMBER_IDREPOSITORYROLE; }
		}


		public static string Property_IDPermission
		{
			get { return MEMBER_IDPERMISSION; }
		}

		#endregion

		
		#region Definition of 'RepositoryRolePermission'

		/// <summary>
		/// Returns definition of all database stored data members and users private shared variables.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// These names must match the columns read in RefreshMember and written in
			// UpdateMember.
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDREPOSITORYROLE,
				MEMBER_IDPERMISSION
			};
		}
		#endregion


		protected internal RepositoryRolePermission(DataCollectionBase<RepositoryRolePermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
        {}

		#region Identification Members
		// note: identifying properties should not have de methodes CanChange() and SetChanged() in the 'set' statement.

        private ZalneZa.Common.ObjectId _id;

		private Guid m_ID;
		#endregion

		#region Optional Members 
		#endregion
		
		#region Collection Members 
		/// <summary>
		/// This collection stays null until the getter first loads it, and Clear sets it back to
		/// null.
		/// </summary>
		private RegisterredRolePermissions m_RegisterredRolePermissions;
		#endregion

        #region Parent Members 
        private Guid m_IDRepositoryRole;
        private Guid m_IDPermission;
        #endregion


		#region Members defined as StampMembers

		#endregion 


		#region Base Object Members with out setter methodes

		/// <summary>
		/// Returns the Object Identification in Guid-type.
		/// </summary>
		public override Guid Identification()
		{
			return this.m_ID;
		}
		#endregion

        #region Virtual/Runtime Methodes

        /// <summary>
        /// Set Identification of this Object.
        /// </summary>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

        /// <summary>
        /// This methode returns the name of the primary key member
        /// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

        /// <summary>
        /// RepositoryRolePermission is not a sso table
        /// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// This methode returns the Object identifierer.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}


        /// <summary>
        /// This methode returns the Object type.
        /// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// This static methode returns the Object type.
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}



		/// <summary>
		/// Refresh's all loaded collections of that object.
		/// </summary>
		protected override void RefreshCollections()
		{
			// With an empty ID there is no key to filter children by, so nothing is refreshed.
			if (this.ID == Guid.Empty)
				return;  // if member not initialized/empty: nothing to do
			try
			{
				// Only a child collection that has already been loaded is refreshed, so this call
				// never triggers a load.
				if (this.m_RegisterredRolePermissions != null)
					this.m_RegisterredRolePermissions.ForceRefresh();
			}
			finally{}
		}


		/// <summary>
		///  Makes the member's name unique.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}


		/// <summary>
		/// Reset members of current instance
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
            m_IDRepositoryRole = Guid.Empty;
            m_IDPermission = Guid.Empty;
            // Dropping the child collection makes the next access load it again using the current
            // ID.
            this.m_RegisterredRolePermissions = null;
		}


		internal override bool SupportLazyLoading()
		{
			return false;
		}


		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDRepositoryRole = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLE].ToString());
            this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }


        /// <summary>
        /// Update member to database
        /// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLE)] = m_IDRepositoryRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
	
		}


        /// <summary>
        /// Perform any after update task.
        /// </summary>
		protected override void UpdateMemberFinished()
		{   
		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			}
		}


        protected override void FreeUnchangedLazyProperties(bool recursive) 
		{
			// Child collections are only unloaded on a recursive call.
			if (recursive)
			{
				try
				{
		    		if (this.m_RegisterredRolePermissions != null)
						this.m_RegisterredRolePermissions.UnloadLazyProperties(true);
				}	finally{}
			}
        }


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
		    bool result = true;
			if (this.IsValid)
            {
                // The member itself is saved before its children, so the child rows refer to a row
                // that already exists.
                if (this.IsCheckedout || this.IsNew)
                {
				    result = this.Update(throwException);
				    if (!result)
				        return false;  // something went wrong, member was probably invalid
			    }
				// Children are saved even when the member itself is unchanged, and the first
				// failing child stops the save with false.
				if (recursive)
				{
					if (this.m_RegisterredRolePermissions != null && !(m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)))
						return false;
				}
			}
			return true;
		}

        #endregion

		#region Public Members

		/// <summary>
		/// Gets the Identification('Guid') member of 'RepositoryRolePermission'
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Gets the Object Identification of 'RepositoryRolePermission'
		/// </summary>
		public ObjectId Oid
		{
		    get 
		    {
		        // The ObjectId is built once and kept, so it does not follow later changes to
		        // m_ID.
		        return _id ?? (_id = new ObjectId(m_ID));
		    }
		}


		/// <summary>
		/// Get's history 'RepositoryRolePermissionHistories'.
		/// </summary>
		public RepositoryRolePermissionHistories History
		{
			get
			{
				// Each read creates a new history collection.
				RepositoryRolePermissionHistories _hist = Root().Factory.CreateRepositoryRolePermissionHistories(this.Root(), this);
                return _hist;
			}
		}


        /// <summary>
        /// 'RepositoryRoleID' of 'RepositoryRolePermission', 'this' instance belongs to.
        /// </summary>
        public Guid RepositoryRoleID
        {
            get
            {
				return m_IDRepositoryRole;
            }
			internal set
			{
				m_IDRepositoryRole = value;
			}
        }


        /// <summary>
        /// Gets or sets 'RepositoryRole' instance, 'this' instance belongs to.
        /// throws exception on empty argument
        /// </summary>
        public RepositoryRole RepositoryRole
        {
            get
            {
                if (m_IDRepositoryRole != Guid.Empty)
                {
	                // The cache is checked first, and the database is queried only when the role
	                // is not there.
	                ITreeBase parent = this.Root().Cache.GetObject(m_IDRepositoryRole); 
                    if (parent is RepositoryRole)
                        return (RepositoryRole)parent;

                    RepositoryRoles col = Root().Factory.CreateRepositoryRoles(null, this.IsReadOnly);
				    // The Guid goes into the filter in upper case, for example "ID='1A2B...'".
				    col.Init(WC_PREFIX + "ID='" + m_IDRepositoryRole.ToString().ToUpper() + "'");
				    return col[m_IDRepositoryRole];
	            }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RepositoryRole");
            }
            set
            {

                if (this.Root().AllowSetterToRefreshMember)
				    this.OnAccess();

				// A rejected change is ignored; a null value or a value from another root throws.
				if (CanChange(true))
				{
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDRepositoryRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }   
		            else
                        throw new DWCoreEmptyArgumentException("RepositoryRole");
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// 'PermissionID' of 'RepositoryRolePermission', 'this' instance belongs to.
        /// </summary>
        public Guid PermissionID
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


        /// <summary>
        /// Gets or sets 'Permission' instance, 'this' instance belongs to.
        /// throws exception on empty argument
        /// </summary>
        public Permission Permission
        {
            get
            {
                if (m_IDPermission != Guid.Empty)
                {
	                // The permission is resolved the same way as the role: cache first, then a
	                // filtered query.
	                ITreeBase parent = this.Root().Cache.GetObject(m_IDPermission); 
                    if (parent is Permission)
                        return (Permission)parent;

                    Permissions col = Root().Factory.CreatePermissions(null, this.IsReadOnly);
				    col.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
				    return col[m_IDPermission];
	            }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
            }
            set
            {

                if (this.Root().AllowSetterToRefreshMember)
				    this.OnAccess();

				// This follows the same rules as the RepositoryRole setter.
				if (CanChange(true))
				{
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDPermission = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }   
		            else
                        throw new DWCoreEmptyArgumentException("Permission");
                    SetChanged();
                }
            }
        }

        #endregion

		#region Member Collections

		/// <summary>
		/// Get's 'RegisterredRolePermissions'.
		/// </summary>
		public RegisterredRolePermissions RegisterredRolePermissions
		{
			get
			{
				// Children are loaded on first access, but only once the member has an ID; before
				// that the getter returns null.
				if (this.m_RegisterredRolePermissions == null && this.Identification() != Guid.Empty)
				{
					this.m_RegisterredRolePermissions = Root().Factory.CreateRegisterredRolePermissions(this, this.IsReadOnly);
					// New members pass false, so no rows are loaded for a key that has not been
					// saved yet.
					this.m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRepositoryRolePermission='" + this.Identification().ToString().ToUpper() + "'" , !IsNew);
				}
               	
				return this.m_RegisterredRolePermissions;
			}
		}
		#endregion
	}
}
