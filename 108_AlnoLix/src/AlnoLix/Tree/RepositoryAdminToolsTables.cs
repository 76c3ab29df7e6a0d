using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree 
{
	#region Collections

	#region MetaTableTypes

	public class MetaTableTypes : DataCollectionBase<MetaTableType> 
	{ 
		protected internal MetaTableTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#region Methods

		public MetaTableTypes RummageTrashcan()
		{
			CheckTimeStamp();
			this.OnAccess();

			// The trash view has no parent and is read-only. Items in it can be inspected, but
			// members cannot be added through it.
			MetaTableTypes allTrashMembers = new MetaTableTypes(null, true);
			allTrashMembers.IsTrash = true;
			// The root is copied so that the factory, cache and exception settings of this
			// collection also apply to the trash view.
			allTrashMembers.Root(this.Root());
			allTrashMembers.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, MetaTableType> kvp in TrashCan)
			{
				// Entries can hold null values; these are skipped so that Identification() is
				// never called on null.
				if (kvp.Value == null) continue;
				// Add throws on a duplicate key, so each trash entry must report a distinct
				// Identification().
				allTrashMembers.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
			// The database is queried only when the in-memory trash is empty. Once anything is
			// cached, items deleted later by other sessions are not picked up here.
			if (allTrashMembers.Count == 0)
			{
				try
				{
					// Refresh(true) loads the trashed rows using the copied WhereClause and
					// IsTrash flag. The results are cached back into TrashCan so that later calls
					// can skip the query.
					allTrashMembers.Refresh(true);
					foreach (MetaTableType member in allTrashMembers)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e) 
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
				}
			}
			// Callers get null, not an empty collection, when nothing is in the trash.
			if(allTrashMembers.Count == 0) return null;
			return allTrashMembers;
		}

		#endregion
		
		public new MetaTableType this[string memberName] 
		{
			get 
			{
				CheckTimeStamp();
				OnAccess();

                var member = Name(memberName);
                // A missing name returns null unless the root is configured to throw instead.
                if (member == null && this.Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				return member;
			}
		}

		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		private MetaTableType Name(string membername)
		{
		    if (membername == null) return null;
			foreach (MetaTableType temp in this)
			{
                // The comparison is case-insensitive through ToUpper, so two members whose names
                // differ only in case resolve to whichever comes first.
                if (temp != null && temp.Name != null && temp.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return temp;
				}
			}
			return null;
		}

		public MetaTableType this[EMetaTableType enumKey] 
		{
			get 
			{
				// The enum value is mapped to a fixed Guid and looked up through the Guid indexer.
				Guid EnumIdentification = MetaTableType.GetEnumID(enumKey);
				return(this[EnumIdentification]);
			}
		} 
      
		public override string ObjectType( )
		{
			return("MetaTableType");
		}
		 
		internal override string IdentificationColumn() 
		{
			return "ID";
		} 
		 
		internal override bool IsSsoMember() 
		{
			return false; 
		} 
		 
		internal override bool MultipleParentType() 
		{
			return true; 
		} 
		 
		internal override bool CheckoutEnabled( )
		{
			return false;
		}
      
		protected internal override MetaTableType CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			MetaTableType Member = this.Root().Factory.CreateMetaTableType(id, this, this.IsReadOnly);
			
			// Row data is applied only to members that are not yet valid and not checked out, so
			// the factory may return a cached instance whose unsaved or checked-out state must not
			// be overwritten by the row.
			if (Member != null && !Member.IsValid && !Member.IsCheckedout) 
			{
				Member.Refresh(dr);
			}

			// Status initialisation errors are swallowed. The member is still returned, even
			// though PostInitialize may not have run.
			try
			{
				EObjectStatus status = EObjectStatus.Normal;
				Member.InitStatus(status, false);
				Member.PostInitialize();
			}
			catch (Exception ) {}

			return(Member);
		}


		public MetaTableType Add()
		{
			return this.Add(Guid.NewGuid());
		}

		public MetaTableType Add( Guid id)
		{
			this.OnAccess();
			MetaTableType Member = null;

			if(!this.IsReadOnly)
			{
				MetaTableType newMember = this.Root().Factory.CreateMetaTableType(id, this, this.IsReadOnly);
				if( newMember != null)
				{
					// New members are marked Inserted so that the next update writes them as new
					// rows.
					newMember.InitStatus(EObjectStatus.Inserted, true);
					newMember.PostInitialize();
					AddMemberToCollection(newMember);
					Member = newMember;
				}
			} 
			else throw new CollectionIsReadOnlyException(this.ObjectType());

			return Member;
		}
	}
	#endregion
	#endregion

	#region Objects

	#region ApplicationPlanningUserPermission

// ApplicationPlanningUserPermission: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	public class ApplicationPlanningUserPermission : DataObjectBase
	{
		#region Declarations
		internal const string CLASSNAME					= "ApplicationPlanningUserPermission";
		internal const string OBJECT_TYPE				= "ProjectOrModelUserPermission";
		internal const bool OBJECTGROUP_SSO  			= false;

		internal const string MEMBER_ID 					= "ID";
		internal const string MEMBER_IDPERMISSION 					= "IDPermission";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT 					= "IDAuthorizationObject";
		internal const string MEMBER_IDPROJECTORMODEL 					= "IDProjectOrModel";
		
		#endregion Declarations

		#region Instance Members

		private ZalneZa.Common.ObjectId _id;
		private Guid m_ID; 
		private Guid m_IDPermission; 
		private Guid m_IDAuthorizationObject; 
		private Guid m_IDProjectOrModel; 
		
		#endregion Instance Members

		#region Constructors
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDPermission
		{
			get { return MEMBER_IDPERMISSION; }
		}
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		public static string Property_IDProjectOrModel
		{
			get { return MEMBER_IDPROJECTORMODEL; }
		}
		#endregion Constructors
		#region DataMembers
		internal override StringCollection DataMembers()
		{
			StringCollection sc		= new StringCollection();
			sc.Add( MEMBER_ID);
			sc.Add( MEMBER_IDPERMISSION);
			sc.Add( MEMBER_IDAUTHORIZATIONOBJECT);
			sc.Add( MEMBER_IDPROJECTORMODEL);
			return(sc);
		}
		#endregion

		#region DataObjectBase Overrides

		protected internal ApplicationPlanningUserPermission(DataCollectionBase<ApplicationPlanningUserPermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly) 
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification( Guid ID)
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
 			// There are no child collections to refresh; only the empty-id guard is kept.
 			if(ID == Guid.Empty) 
			{
				return;
			}
		}

		protected override bool MakeNameUnique() 
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			// new Guid() is Guid.Empty, so the reference getters throw
			// EmptyMemberPropertyException until the references are reloaded or set.
			m_IDPermission = new Guid();
			m_IDAuthorizationObject = new Guid();
			m_IDProjectOrModel = new Guid();
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
			this.m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			this.m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
		}
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// Columns are located by name, so the column order in the table does not matter.
			// IndexOf returns -1 for an absent column, which makes the assignment throw.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid) return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written. Unchanged ones skip the database
				// round-trip.
				if (IsCheckedout || IsNew)
				{
					if(Update(throwException) == false) return false;
				}
			}
			return true;
		}
		#endregion

		#region Instance Properties

		public Guid ID
		{
			get { return this.m_ID; }
		}

		public ZalneZa.Common.ObjectId Oid
		{
			// The ObjectId is created once from m_ID. It does not follow later changes made
			// through Identification(Guid).
			get { return _id ??(_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		public ApplicationPlanningUserPermissionHistories History
		{
			get
			{
				// A new history collection is created on each access, not cached.
				ApplicationPlanningUserPermissionHistories History = this.Root().Factory.CreateApplicationPlanningUserPermissionHistories(this.Root(), this);
				return History;
			}
		}
		public Guid PermissionID
		{
			get { return this.m_IDPermission; }
			internal set { m_IDPermission = value; }
		}
		public Permission Permission
		{
			get 
			{ 
				// An empty reference id throws instead of returning null, so check PermissionID
				// first when the link is optional.
				if(m_IDPermission != Guid.Empty)
				{
					// The cache is tried first. On a miss, a single-row collection is loaded by
					// id.
					ITreeBase Object = this.Root().Cache.GetObject(m_IDPermission);
					if(Object is Permission) return((Permission)Object);
					Permissions returnProperty = this.Root().Factory.CreatePermissions(null, this.IsReadOnly) ;
					returnProperty.Init(WC_PREFIX + "ID='" + this.m_IDPermission.ToString().ToUpper() + "'");
					// This can return null or throw when the id no longer exists, depending on the
					// root's IndexerThrowsException setting.
					return returnProperty[m_IDPermission];
				}
				else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
			}
			set
			{ 
 				// Refreshing in the setter loads current data first, so that the later SetChanged
 				// does not mark a stale object.
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					if(value != null)
					{
						// Links across different roots are rejected, because the stored Guid would
						// not resolve in this root's cache.
						if(this.Root() == value.Root())
						{
							this.m_IDPermission = value.Identification();
						}
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("Permission");
					// SetChanged runs only after a successful assignment. The exceptions above
					// leave the object unchanged.
					this.SetChanged();
				}
			}
		}
		public Guid AuthorizationObjectID
		{
			get { return this.m_IDAuthorizationObject; }
			internal set { m_IDAuthorizationObject = value; }
		}
		public AuthorizationObject AuthorizationObject
		{
			get 
			{ 
				if(m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase Object = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if(Object is AuthorizationObject) return((AuthorizationObject)Object);
					AuthorizationObjects returnProperty = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly) ;
					returnProperty.Init(WC_PREFIX + "ID='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return returnProperty[m_IDAuthorizationObject];
				}
				else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
			}
			set
			{ 
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
						{
							this.m_IDAuthorizationObject = value.Identification();
						}
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("AuthorizationObject");
					this.SetChanged();
				}
			}
		}
		public Guid ApplicationPlanningID
		{
			get { return this.m_IDProjectOrModel; }
			internal set { m_IDProjectOrModel = value; }
		}
		public ApplicationPlanning ApplicationPlanning
		{
			get 
			{ 
				if(m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase Object = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if(Object is ApplicationPlanning) return((ApplicationPlanning)Object);
					ApplicationPlannings returnProperty = this.Root().Factory.CreateApplicationPlannings(null, this.IsReadOnly) ;
					returnProperty.Init(WC_PREFIX + "ID='" + this.m_IDProjectOrModel.ToString().ToUpper() + "'");
					return returnProperty[m_IDProjectOrModel];
				}
				else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationPlanning");
			}
			set
			{ 
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
						{
							this.m_IDProjectOrModel = value.Identification();
						}
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("ApplicationPlanning");
					this.SetChanged();
				}
			}
		}
 
		#endregion
	}
#endif
	#endregion

	#region ApplicationPlanningRole

// ApplicationPlanningRole: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	public class ApplicationPlanningRole : DataObjectBase
	{
		#region Declarations
		internal const string CLASSNAME					= "ApplicationPlanningRole";
		internal const string OBJECT_TYPE				= "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO  			= false;

		internal const string MEMBER_ID 					= "ID";
		internal const string MEMBER_IDPROJECTORMODEL 					= "IDProjectOrModel";
		internal const string MEMBER_NAME 					= "Name";
		internal const string MEMBER_DESCRIPTION 					= "Description";
		internal const string MEMBER_CHILDORDER 					= "ChildOrder";
		
		#endregion Declarations

		#region Instance Members

		private ZalneZa.Common.ObjectId _id;
		private Guid m_ID; 
		private Guid m_IDProjectOrModel; 
		private string m_Name = ""; 
		private string m_Description; 
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		
		private ApplicationPlanningRoleSettings m_ApplicationPlanningRoleSettings;
		private ApplicationPlanningRolePermissions m_RolePermissions;
		private ApplicationPlanningRoleAuthorizationObjects m_RoleAuthorizationObjects;
		
		#endregion Instance Members

		#region Constructors
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDProjectOrModel
		{
			get { return MEMBER_IDPROJECTORMODEL; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_ChildOrder
		{
			get { return MEMBER_CHILDORDER; }
		}
		#endregion Constructors
		#region DataMembers
		internal override StringCollection DataMembers()
		{
			StringCollection sc		= new StringCollection();
			sc.Add( MEMBER_ID);
			sc.Add( MEMBER_IDPROJECTORMODEL);
			sc.Add( MEMBER_NAME);
			sc.Add( MEMBER_DESCRIPTION);
			sc.Add( MEMBER_CHILDORDER);
			return(sc);
		}
		#endregion

		#region DataObjectBase Overrides

		protected internal ApplicationPlanningRole(DataCollectionBase<ApplicationPlanningRole> Parent, bool ReadOnly)
			: base(Parent, ReadOnly) 
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification( Guid ID)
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
			// OnAccess ensures the name is loaded before it is returned.
			this.OnAccess();
			return m_Name;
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
 			// An unsaved role with an empty id has no children to reload. The later two refreshes
 			// are skipped with it.
 			if(ID == Guid.Empty) 
			{
				return;
			}
			else
			{
				if(m_ApplicationPlanningRoleSettings != null) this.m_ApplicationPlanningRoleSettings.ForceRefresh();
			}
			if(m_RolePermissions != null) this.m_RolePermissions.ForceRefresh();
			if(m_RoleAuthorizationObjects != null) this.m_RoleAuthorizationObjects.ForceRefresh();
		}

		protected override bool MakeNameUnique() 
		{
			return false;
		}

		protected internal override void Clear()
		{
			base.Clear();
			m_IDProjectOrModel = new Guid();
			m_Name = "";
			m_Description = null;
			m_ChildOrder.SetNull();
			m_ApplicationPlanningRoleSettings = null;
			m_RolePermissions = null;
			m_RoleAuthorizationObjects = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			// A DBNull Name makes the cast throw, so the column is expected to be non-null.
			this.m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull)) this.m_Description = (string)dr[MEMBER_DESCRIPTION]; else this.m_Description = null;
			if(!(dr[MEMBER_CHILDORDER] is System.DBNull)) this.m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]); else this.m_ChildOrder.SetNull();
		}
		protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = this.m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			// A null Description is stored as a null reference rather than DBNull.Value, so the
			// table must accept that when writing.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			// A null ChildOrder is written as DBNull; otherwise its double value is written.
			if(this.m_ChildOrder.Null) arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = this.m_ChildOrder.Value;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid) return;
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if(m_ApplicationPlanningRoleSettings != null) m_ApplicationPlanningRoleSettings.UnloadLazyProperties(true);
				if(m_RolePermissions != null) m_RolePermissions.UnloadLazyProperties(true);
				if(m_RoleAuthorizationObjects != null) m_RoleAuthorizationObjects.UnloadLazyProperties(true);
			}
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if(Update(throwException) == false) return false;
				}
				// The role's own row is written before its child collections, so children that
				// reference IDRole find it already saved. Any failing step stops the chain and
				// returns false.
				if(m_RoleAuthorizationObjects != null && m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException) == false) return false;
				// Settings are written only when recursive is true, unlike the other two child
				// collections.
				if(recursive && m_ApplicationPlanningRoleSettings != null && m_ApplicationPlanningRoleSettings.UpdateChilds(recursive, throwException) == false) return false;
				if(m_RolePermissions != null && m_RolePermissions.UpdateChilds(recursive, throwException) == false) return false;
			}
			return true;
		}
		#endregion

		#region Instance Properties

		public Guid ID
		{
			get { return this.m_ID; }
		}

		public ZalneZa.Common.ObjectId Oid
		{
			get { return _id ??(_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		public ApplicationPlanningRoleHistories History
		{
			get
			{
				ApplicationPlanningRoleHistories History = this.Root().Factory.CreateApplicationPlanningRoleHistories(this.Root(), this);
				return History;
			}
		}
		public Guid ApplicationPlanningID
		{
			get { return this.m_IDProjectOrModel; }
			internal set { m_IDProjectOrModel = value; }
		}
		public ApplicationPlanning ApplicationPlanning
		{
			get 
			{ 
				if(m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase Object = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if(Object is ApplicationPlanning) return((ApplicationPlanning)Object);
					ApplicationPlannings returnProperty = this.Root().Factory.CreateApplicationPlannings(null, this.IsReadOnly) ;
					returnProperty.Init(WC_PREFIX + "ID='" + this.m_IDProjectOrModel.ToString().ToUpper() + "'");
					return returnProperty[m_IDProjectOrModel];
				}
				else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationPlanning");
			}
			set
			{ 
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
						{
							this.m_IDProjectOrModel = value.Identification();
						}
						else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else throw new DWCoreEmptyArgumentException("ApplicationPlanning");
					this.SetChanged();
				}
			}
		}
		public string Name
		{
			get 
			{ 
				this.OnAccess();
				return this.m_Name;
			}
			set
			{ 
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					this.m_Name = value;
					this.SetChanged();
				}
			}
		}
		public string Description
		{
			get 
			{ 
				this.OnAccess();
				return this.m_Description;
			}
			set
			{ 
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}
		public DoubleValue ChildOrder
		{
			get 
			{ 
				this.OnAccess();
				return this.m_ChildOrder;
			}
			set
			{ 
 				if(this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if(CanChange(true)) 
				{
					// The DoubleValue instance is replaced, not copied, so later changes to the
					// caller's instance also affect this role.
					this.m_ChildOrder = value;
					this.SetChanged();
				}
			}
		}
 		public ApplicationPlanningRoleSettings ApplicationPlanningRoleSettings
		{
			get
			{
				// The child collection is created lazily on first access and kept. For an unsaved
				// role with an empty id, null is returned.
				if(this.m_ApplicationPlanningRoleSettings == null && this.Identification() != Guid.Empty)
				{
					this.m_ApplicationPlanningRoleSettings = this.Root().Factory.CreateApplicationPlanningRoleSettings(this, this.IsReadOnly);
					// The second Init argument is false for new roles, which presumably skips a
					// database load that could not match yet.
					this.m_ApplicationPlanningRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ApplicationPlanningRoleSettings;
			}
		}
 		public ApplicationPlanningRolePermissions ApplicationPlanningRolePermissions
		{
			get
			{
				if(this.m_RolePermissions == null && this.Identification() != Guid.Empty)
				{
					this.m_RolePermissions = this.Root().Factory.CreateApplicationPlanningRolePermissions(this, this.IsReadOnly);
					this.m_RolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_RolePermissions;
			}
		}
 		public ApplicationPlanningRoleAuthorizationObjects ApplicationPlanningRoleAuthorizationObjects
		{
			get
			{
				if(this.m_RoleAuthorizationObjects == null && this.Identification() != Guid.Empty)
				{
					this.m_RoleAuthorizationObjects = this.Root().Factory.CreateApplicationPlanningRoleAuthorizationObjects(this, this.IsReadOnly);
					this.m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_RoleAuthorizationObjects;
			}
		}
 
		#endregion
	}
#endif
	#endregion

	#endregion
	#region Collections

	#region ApplicationPlanningActivityLogs

// ApplicationPlanningActivityLogs: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	public class ApplicationPlanningActivityLogs : DataCollectionBase<ApplicationPlanningActivityLog> 
	{ 
		protected internal ApplicationPlanningActivityLogs(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#region Methods

		public ApplicationPlanningActivityLogs RummageTrashcan()
		{
			CheckTimeStamp();
			this.OnAccess();

			ApplicationPlanningActivityLogs allTrashMembers = new ApplicationPlanningActivityLogs(null, true);
			allTrashMembers.IsTrash = true;
			allTrashMembers.Root(this.Root());
			allTrashMembers.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationPlanningActivityLog> kvp in TrashCan)
			{
				if (kvp.Value == null) continue;
				allTrashMembers.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
			if (allTrashMembers.Count == 0)
			{
				try
				{
					allTrashMembers.Refresh(true);
					foreach (ApplicationPlanningActivityLog member in allTrashMembers)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e) 
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
				}
			}
			if(allTrashMembers.Count == 0) return null;
			return allTrashMembers;
		}

		#endregion
		
      
		public override string ObjectType( )
		{
			return("ApplicationPlanningActivityLog");
		}
		 
		internal override string IdentificationColumn() 
		{
			return "ID";
		} 
		 
		internal override bool IsSsoMember() 
		{
			return false; 
		} 
		 
		internal override bool MultipleParentType() 
		{
			return true; 
		} 
		 
		internal override bool CheckoutEnabled( )
		{
			return false;
		}
      
		internal ApplicationPlanning Parent
		{
			get { return (ApplicationPlanning)ParentObject; }
		}
      
		protected internal override ApplicationPlanningActivityLog CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationPlanningActivityLog Member = this.Root().Factory.CreateApplicationPlanningActivityLog(id, this, this.IsReadOnly);
			
			if (Member != null && !Member.IsValid && !Member.IsCheckedout) 
			{
				Member.Refresh(dr);
			}

			try
			{
				EObjectStatus status = EObjectStatus.Normal;
				Member.InitStatus(status, false);
				Member.PostInitialize();
			}
			catch (Exception ) {}

			return(Member);
		}


		public ApplicationPlanningActivityLog Add()
		{
			return this.Add(Guid.NewGuid());
		}

		public ApplicationPlanningActivityLog Add( Guid id)
		{
			this.OnAccess();
			ApplicationPlanningActivityLog Member = null;

			if(!this.IsReadOnly)
			{
				ApplicationPlanningActivityLog newMember = this.Root().Factory.CreateApplicationPlanningActivityLog(id, this, this.IsReadOnly);
				if( newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);
					// The new log entry is bound to the owning application planning. This assumes
					// ParentObject is set, which is not the case for the trash view.
					newMember.IDApplicationPlanning = this.ParentObject.Identification();
					newMember.PostInitialize();
					AddMemberToCollection(newMember);
					Member = newMember;
				}
			} 
			else throw new CollectionIsReadOnlyException(this.ObjectType());

			return Member;
		}
	}
#endif
	#endregion

	#region ApplicationBookingStoreUserPermissions

// ApplicationBookingStoreUserPermissions: 151_AlnoLixTree's copy builds.
#if ALNOLIX_TREE_108_COPY
	public class ApplicationBookingStoreUserPermissions : DataCollectionBase<ApplicationBookingStoreUserPermission> 
	{ 
		protected internal ApplicationBookingStoreUserPermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#region Methods

		public ApplicationBookingStoreUserPermissions RummageTrashcan()
		{
			CheckTimeStamp();
			this.OnAccess();

			ApplicationBookingStoreUserPermissions allTrashMembers = new ApplicationBookingStoreUserPermissions(null, true);
			allTrashMembers.IsTrash = true;
			allTrashMembers.Root(this.Root());
			allTrashMembers.WhereClause = this.WhereClause;

			foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationBookingStoreUserPermission> kvp in TrashCan)
			{
				if (kvp.Value == null) continue;
				allTrashMembers.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
			if (allTrashMembers.Count == 0)
			{
				try
				{
					allTrashMembers.Refresh(true);
					foreach (ApplicationBookingStoreUserPermission member in allTrashMembers)
					{
						TrashCan[member.Identification()] = member;
					}
				}
				catch (Exception e) 
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
				}
			}
			if(allTrashMembers.Count == 0) return null;
			return allTrashMembers;
		}

		#endregion
		
      
		public override string ObjectType( )
		{
			return("ProjectOrModelUserPermission");
		}
		 
		internal override string IdentificationColumn() 
		{
			return "ID";
		} 
		 
		internal override bool IsSsoMember() 
		{
			return false; 
		} 
		 
		internal override bool MultipleParentType() 
		{
			return true; 
		} 
		 
		/// <summary>
		/// Checkout is enabled for this collection only, and CreateMember leaves checked-out
		/// members untouched when rows reload.
		/// </summary>
		internal override bool CheckoutEnabled( )
		{
			return true;
		}
      
		protected internal override ApplicationBookingStoreUserPermission CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationBookingStoreUserPermission Member = this.Root().Factory.CreateApplicationBookingStoreUserPermission(id, this, this.IsReadOnly);
			
			if (Member != null && !Member.IsValid && !Member.IsCheckedout) 
			{
				Member.Refresh(dr);
			}

			try
			{
				// The member's status is read from the row's StampStatus column, unlike the other
				// collections here, which always start loaded members as Normal. If the column is
				// missing or cannot be converted, the exception is swallowed and the member keeps
				// whatever status the factory gave it.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				Member.InitStatus(status, false);
				Member.PostInitialize();
			}
			catch (Exception ) {}

			return(Member);
		}


		public ApplicationBookingStoreUserPermission Add()
		{
			return this.Add(Guid.NewGuid());
		}

		public ApplicationBookingStoreUserPermission Add( Guid id)
		{
			this.OnAccess();
			ApplicationBookingStoreUserPermission Member = null;

			if(!this.IsReadOnly)
			{
				ApplicationBookingStoreUserPermission newMember = this.Root().Factory.CreateApplicationBookingStoreUserPermission(id, this, this.IsReadOnly);
				if( newMember != null)
				{
					newMember.InitStatus(EObjectStatus.Inserted, true);
					// The parent is assigned only when the collection belongs to a booking store.
					// This goes through the property setter, so it can throw if the roots differ.
					if(this.ParentObject is ApplicationBookingStore) 
					{
						newMember.ApplicationBookingStore = (ApplicationBookingStore)this.ParentObject;
					}
					newMember.PostInitialize();
					AddMemberToCollection(newMember);
					Member = newMember;
				}
			} 
			else throw new CollectionIsReadOnlyException(this.ObjectType());

			return Member;
		}
	}
#endif
	#endregion
	#endregion
}
