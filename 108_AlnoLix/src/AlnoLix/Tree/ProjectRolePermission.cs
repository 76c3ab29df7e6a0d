/*
 * Maps one row of a role-to-permission link table onto an object holding three Guids: its own key,
 * a role key and a permission key. RefreshMember copies a DataRow into the fields, and
 * UpdateMember writes them back into a value array by column position. Both use the column names
 * that DataMembers lists. The ProjectRole and Permission properties turn the stored keys into
 * objects, first from the root cache and then through a one-row query. A child collection of
 * registered role permissions is created on first access, and the refresh, unload and save paths
 * act on it only once it exists.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;

using ZalneZa.Common;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents an instance and a row of the following SQL-Server table:
	/// <br>[ProjectRolePermission]</br>
	/// </summary>
	public class ProjectRolePermission : DataObjectBase
	{
		#region consts

		internal const string CLASSNAME		= "ProjectRolePermission";
		/// <summary>
		/// ObjectType and ObjectName both report this value, not CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE	= "ProjectOrModelRolePermission";
		internal const bool OBJECTGROUP_SSO	= false;


		internal const string MEMBER_ID							= "ID";											//PK
  		internal const string MEMBER_IDROLE						= "IDRole";  		//FK
		internal const string MEMBER_IDPERMISSION						= "IDPermission";  		//FK




		#endregion consts

		private System.Guid m_ID;
		private System.Guid m_IDRole;
		private System.Guid m_IDPermission;

        #region properties
        public static string Property_ID {get{return MEMBER_ID;}}
        public static string Property_IDRole {get{return MEMBER_IDROLE;}}
        public static string Property_IDPermission {get{return MEMBER_IDPERMISSION;}}
		#endregion properties
		/// <summary>
		/// RefreshMember reads these same three names from the row and UpdateMember fills them as
		/// columns, so a new column has to be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection
			{
				MEMBER_ID,
				MEMBER_IDROLE,
				MEMBER_IDPERMISSION,
			};
		}

		#region constructor
		protected internal ProjectRolePermission(DataCollectionBase<ProjectRolePermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly) {
		}
		#endregion constructor

		#region	identification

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

		public override string IdentificationName()
		{
			return "";
		}

		#endregion	identification

		#region object type

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#endregion object type

		#region namework

		/// <summary>
		/// An object without a key has nothing to query, so nothing is refreshed. Otherwise only a
		/// child collection that already exists is refreshed; none is built here.
		/// </summary>
		protected override void RefreshCollections()
		{
			if( ID == System.Guid.Empty ) return;
			if( m_RegisterredRolePermissions != null ) m_RegisterredRolePermissions.ForceRefresh();
		}

		/// <summary>
		/// uniquifying the name member
		/// </summary>
		/// <returns>NameIsUnique</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clear the object.
		/// </summary>
		protected internal override void Clear()
		{
			// Resets both foreign keys and drops the child collection, so the next read of
			// ProjectRoleRegisterredRolePermissions builds and queries it again. m_ID is not reset
			// by this method.
			base.Clear();
			m_IDRole = System.Guid.Empty;
			m_IDPermission = System.Guid.Empty;

			m_RegisterredRolePermissions					= null;
		}

		#endregion namework

		#region base implementation

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Every column is read through ToString and then converted, so the row must carry all
		/// three columns listed in DataMembers.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());

		}

		/// <summary>
		/// Each value goes to the slot whose index matches its column in dt.
		/// DataColumnCollection.IndexOf returns -1 for a column that is absent, so dt must contain
		/// all three columns.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;

		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (this.IsValid) { }
		}

		/// <summary>
		/// The child collection is unloaded only on a recursive call, and only if it was ever
		/// created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive && m_RegisterredRolePermissions != null) m_RegisterredRolePermissions.UnloadLazyProperties(recursive);
		}

		/// <summary>
		/// Saves this row only when it is checked out or new, then saves the child collection if it
		/// exists, and returns false at the first failure. An invalid object is skipped and reports
		/// true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
				if (m_RegisterredRolePermissions != null && !m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)) return false;
			}
			return true;
		}

		#endregion base implementation


 		/// <summary>
 		/// Primary key: ID
		/// </summary> 
        public System.Guid ID { get { return m_ID; }}

        /// <summary>
        /// The ObjectId is built from the current m_ID on first read and kept, so every later read
        /// returns that same instance.
        /// </summary>
        private ZalneZa.Common.ObjectId _id; // lazy init for performance
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }


		/// <summary>
		/// Asks the factory for a new history collection on every read; nothing is cached on this
		/// object.
		/// </summary>
		public ProjectRolePermissionHistories History 
		{
			get
			{
				ProjectRolePermissionHistories histories = this.Root().Factory.CreateProjectRolePermissionHistories(this.Root(), this);
				return histories;
			}
		}

 		/// <summary>
 		/// Foreign key: 
		/// </summary> 
		public System.Guid ProjectRoleID 
		{
			get {
				return m_IDRole;
			}
			// Writes the key directly, without the CanChange check or SetChanged call that the
			// ProjectRole setter makes.
			internal set {
				m_IDRole = value;
			}
		}
		/// <summary>
		/// Dynamic parent group: ProjectRole
		/// </summary>
		public ProjectRole ProjectRole
		{
			// A cache hit of the right type is returned at once. Otherwise a role collection is
			// queried for the single row whose ID equals the key in upper case, and its Guid
			// indexer result is returned. An empty key throws rather than returning null.
			get 
			{
				if( m_IDRole != System.Guid.Empty )
				{
					// cache lookup
                    var obj = this.Root().Cache.GetObject(m_IDRole);
					if ( obj is ProjectRole )
					{
						return (ProjectRole)obj;
					}

					// create lookup
					var coll = Root().Factory.CreateProjectRoles(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'" );
					return coll[m_IDRole];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectRole");
			}
			// Runs OnAccess first when the root allows it. When CanChange(true) is false nothing
			// is stored. A null value, or one from another root, throws, and only a successful
			// assignment reaches SetChanged.
			set
			{
				if( Root().AllowSetterToRefreshMember ) OnAccess();
				if( CanChange( true ) )
				{
					if ( value != null )
					{
						if( this.Root() == value.Root() ) 
						{
							m_IDRole = value.Identification();
						} 
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectRole");
					}
					SetChanged();
				}
			}
		}

 		/// <summary>
 		/// Foreign key: 
		/// </summary> 
		public System.Guid PermissionID 
		{
			get {
				return m_IDPermission;
			}
			// Same unchecked write as the ProjectRoleID setter.
			internal set {
				m_IDPermission = value;
			}
		}
		/// <summary>
		/// Dynamic parent group: Permission
		/// </summary>
		public Permission Permission
		{
			// Same cache-then-query lookup as ProjectRole, run against the permission collection;
			// an empty key throws.
			get 
			{
				if( m_IDPermission != System.Guid.Empty )
				{
					// cache lookup
                    var obj = this.Root().Cache.GetObject(m_IDPermission);
					if ( obj is Permission )
					{
						return (Permission)obj;
					}

					// create lookup
					var coll = Root().Factory.CreatePermissions(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'" );
					return coll[m_IDPermission];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
			}
			// Same checks as the ProjectRole setter, here storing the permission's key.
			set
			{
				if( Root().AllowSetterToRefreshMember ) OnAccess();
				if( CanChange( true ) )
				{
					if ( value != null )
					{
						if( this.Root() == value.Root() ) 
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
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
				}
			}
		}

		#region CollectionLabel
		/// <summary>
		/// Stays null until the first read through ProjectRoleRegisterredRolePermissions, and Clear
		/// sets it back to null.
		/// </summary>
		private ProjectRegisterredRolePermissions m_RegisterredRolePermissions;
		public ProjectRegisterredRolePermissions ProjectRoleRegisterredRolePermissions
		{
			get
			{
				// Not built while the key is empty, so an object without a key returns null here.
				// The filter matches children whose IDRolePerm equals this object's key, and for a
				// new object Init receives false as its second argument.
				if( m_RegisterredRolePermissions == null && this.Identification() != System.Guid.Empty )
				{
					m_RegisterredRolePermissions = Root().Factory.CreateProjectRegisterredRolePermissions(this, IsReadOnly);
					m_RegisterredRolePermissions.Init( WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew );
				}
				return m_RegisterredRolePermissions;
			}
		}
		#endregion CollectionLabel

	}
}
