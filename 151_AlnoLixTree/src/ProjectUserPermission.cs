namespace AlnoLix.Tree
{
	/// <summary>
	/// M_PMMODELUSERPERMISSION Object Name :ModelUserPermission (Impure)
	///   Comment: Model user permission
	/// </summary>
	public class ProjectUserPermission : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectUserPermission";
		internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

		private System.Guid m_ID;
		private System.Guid m_IDPermission;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDProjectOrModel;

		/// <summary>PROPERTY : ID</summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary>PROPERTY : Permission ID</summary>
		public static string Property_IDPermission
		{
			get
			{
				return MEMBER_IDPERMISSION;
			}
		}

		/// <summary>PROPERTY : AuthorizationObject ID</summary>
		public static string Property_IDAuthorizationObject
		{
			get
			{
				return MEMBER_IDAUTHORIZATIONOBJECT;
			}
		}

		/// <summary>PROPERTY : Project or model ID</summary>
		public static string Property_IDProjectOrModel
		{
			get
			{
				return MEMBER_IDPROJECTORMODEL;
			}
		}

		/// <summary>
		/// These names must match the columns read in RefreshMember and written in UpdateMember.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection ()
			{MEMBER_ID, MEMBER_IDPERMISSION, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPROJECTORMODEL};
		}

		
        /// <summary>Create a <code>ModelUserPermission</code> instance.</summary>
		protected internal ProjectUserPermission(
			DataCollectionBase Parent, 
			bool ReadOnly):
			base(Parent, ReadOnly)
		{}
		
        /// <summary>This methos return a GUID that univoquely identify
		///          a ModelUserPermission object.</summary>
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

		/// <summary>Name of the ModelUserPermission object.</summary>
		public override string IdentificationName()
		{
			// The record has no name of its own.
			return string.Empty;
		}

		/// <summary>String identyfing the type of the ModelUserPermission object.</summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>String identyfing the type of the ModelUserPermission object.</summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>Set right parent identification for this elements in containment relationship</summary>
		protected override void RefreshCollections()
		{
		}
		
		/// <summary>This method is teh place where to put constraints to be checked before
		///          an object can be correctly recorded on the DB. It is mostly used as 
		///          a U.I. side constraint verification point.</summary>
		protected override bool MakeNameUnique()
		{
			// With no name, there is nothing to make unique.
			return false;
		}
		

		/// <summary>Clear the content of the object so that it can be reused.</summary>
		protected internal override void Clear()
		{
			// Empty link IDs make the Permission, AuthorizationObject and Project getters throw.
			base.Clear();
			m_IDPermission = System.Guid.Empty; 
			m_IDAuthorizationObject = System.Guid.Empty; 
			m_IDProjectOrModel = System.Guid.Empty; 
		}

		internal override bool SupportLazyLoading ()
		{
			// All four members are read in RefreshMember, so there is nothing to load lazily.
			return false;
		}

		/// <summary>Refresh the object with provided DB data</summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}
		
		/// <summary>Update the object's value on the provided table</summary>
		protected override void UpdateMember(
			System.Data.DataTable dt, 
			ref object[] arr)
		{
			// Values are placed by column name, so the table's column order does not matter. A
			// missing column gives IndexOf -1, and the assignment throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		}


		/// <summary>Called after Update is done</summary>
		protected override void UpdateMemberFinished()
		{}

		protected override void LoadLazy (System.Data.DataRow dr, bool refresh)
		{
			// Invalid records return at once. Valid ones have no lazy members to load either.
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties (bool recursive)
		{
		}

		/// <summary>Update the object data on DB including all children collections</summary>
		internal override bool UpdateWithChildCollections(
			bool recursive,
			bool throwException)
		{
			// Only valid records that are new or checked out are written. All others count as
			// success. The result is false only when Update fails without throwing.
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!Update(throwException))
						return false;
				}
			}
			return true;
		}
		
		#region Instance Properties

		/// <summary>ID of self</summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>Get this object parent object</summary>
		public ProjectUserPermissions Parent
		{
			get
			{
				// OnAccess runs before the parent is returned.
				OnAccess();
				return (ProjectUserPermissions)m_Parent;
			}
		}

		/// <summary>Get the associated history objects</summary>
		public ProjectUserPermissionHistories History
		{
			get
			{
				// A new history collection is built on every read and is not kept on the record.
				AlnoLix.Tree.ProjectUserPermissionHistories col = this.Root().Factory.CreateProjectUserPermissionHistories(this.Root(), this);

				return col;
			}
		}

	
		/// <summary>Unique ID of the parent Permission</summary>
		public System.Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			}

			// The internal setter skips CanChange and SetChanged, so the record is not marked as
			// changed.
			internal set
			{
				m_IDPermission = value;
			}
		}

		/// <summary>Get the parent Permission object containing this object</summary>
		public Permission Permission
		{
			get
			{
                
				// An empty ID means no link is set, so the getter throws rather than returning
				// null.
				if(m_IDPermission != System.Guid.Empty)
				{
					// The cache is tried first. Only when it holds no Permission under this ID is
					// a collection loaded, with no parent and the same read-only flag as this
					// record.
					ITreeBase obj = this.Root().Cache.GetObject(m_IDPermission);
                    
					if(obj is Permission)
						return (Permission)obj;
                    
					Permissions c = this.Root().Factory.CreatePermissions(null, IsReadOnly);
					// The filter uses the upper-case "D" form of the Guid, e.g. 0f8fad5b-...
					// becomes 0F8FAD5B-....
					c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    
					return c[m_IDPermission];
				}
				else
                    throw new AlnoLix.Tree.EmptyMemberPropertyException(
						ObjectType(),
						Identification(),
						"Permission");
			}

			set
			{
                // The member is refreshed before the edit only when the root allows setters to do
                // so.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                
				// When CanChange returns false, the field keeps its old value and SetChanged is
				// not called.
				if(CanChange(true))
				{
					if(value != null)
					{
						// The assigned object must share this record's root; otherwise the
						// exception carries both roots' CosIDs.
						if(this.Root() == value.Root())
							m_IDPermission = value.Identification();
						else
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(
								AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, 
								ObjectType(), 
								this.Root().CosID, 
								value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
					
					// This is reached only after a successful assignment, because null or
					// cross-root values throw before it.
					SetChanged();
				}
			}
		}

	
		/// <summary>Unique ID of the parent AuthorizationObject</summary>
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

		/// <summary>Get the parent AuthorizationObject object containing this object</summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
                
				// Same lookup as Permission: cache first, then a collection filtered by the
				// upper-case ID. An empty ID throws.
				if(m_IDAuthorizationObject != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    
					if(obj is AuthorizationObject)
						return (AuthorizationObject)obj;
                    
					AuthorizationObjects c = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    
					return c[m_IDAuthorizationObject];
				}
				else
                    throw new AlnoLix.Tree.EmptyMemberPropertyException(
						ObjectType(),
						Identification(),
						"AuthorizationObject");
			}

			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                
				// Same rules as the Permission setter: CanChange, a non-null value, and a shared
				// root.
				if(CanChange(true))
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
							m_IDAuthorizationObject = value.Identification();
						else
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(
								AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, 
								ObjectType(), 
								this.Root().CosID, 
								value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
					
					SetChanged();
				}
			}
		}

	
		/// <summary>Unique ID of the parent Project</summary>
		public System.Guid ProjectID
		{
			get
			{
				return m_IDProjectOrModel;
			}

			internal set
			{
				m_IDProjectOrModel = value;
			}
		}

		/// <summary>Get the parent Project object containing this object</summary>
		public Project Project
		{
			get
			{
                
				// Same lookup as Permission, but the stored project-or-model ID is resolved as a
				// Project.
				if(m_IDProjectOrModel != System.Guid.Empty)
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel);
                    
					if(obj is Project)
						return (Project)obj;
                    
					Projects c = this.Root().Factory.CreateProjects(null, IsReadOnly);
					c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    
					return c[m_IDProjectOrModel];
				}
				else
                    throw new AlnoLix.Tree.EmptyMemberPropertyException(
						ObjectType(),
						Identification(),
						"Project");
			}

			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                
				// Same rules as the Permission setter: CanChange, a non-null value, and a shared
				// root.
				if(CanChange(true))
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
							m_IDProjectOrModel = value.Identification();
						else
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(
								AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, 
								ObjectType(), 
								this.Root().CosID, 
								value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Project");
					
					SetChanged();
				}
			}
		}

		#endregion
	}
}
