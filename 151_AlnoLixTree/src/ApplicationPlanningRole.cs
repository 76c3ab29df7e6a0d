/*
 * Maps one role record between a DataRow and private fields, and hangs three child collections
 * (settings, authorization objects, permissions) off it. RefreshMember reads the row by column
 * name. UpdateMember writes the fields back into an object array placed by column index. Getters
 * call OnAccess before returning a field; setters pass through CanChange and then SetChanged. Each
 * child collection is built on first access, only once the role has an ID, and is filtered on
 * IDRole. After an update it is refreshed, unloaded or saved only if it has already been built.
 * The ApplicationPlanning property resolves IDProjectOrModel from the root cache or loads it on
 * demand.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Data;
namespace AlnoLix.Tree 
{
	/// <summary>
	///		Encapsulate a ApplicationPlanningRole
	/// </summary>
	public class ApplicationPlanningRole : DataObjectBase
	{
		#region Constant & Enumerations
		internal const string CLASSNAME ="ApplicationPlanningRole";
		/// <summary>
		/// ObjectType and ObjectName return this value rather than CLASSNAME, so the type string
		/// reported for a role is "ProjectOrModelRole".
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;//true if Access Rights can be defined
		#endregion
  		#region Initialization

		internal const string MEMBER_ID = "ID";
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			} 
		}
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		public static string Property_IDProjectOrModel
		{
			get
			{
				return MEMBER_IDPROJECTORMODEL;
			} 
		}
		internal const string MEMBER_NAME = "Name";
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			} 
		}
		internal const string MEMBER_DESCRIPTION = "Description";
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			} 
		}
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		public static string Property_ChildOrder
		{
			get
			{
				return MEMBER_CHILDORDER;
			} 
		}

		/// <summary>
		/// Returns the same five column names that RefreshMember reads and UpdateMember writes; a
		/// new persisted member has to be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECTORMODEL);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_CHILDORDER);
			return members;
		}
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private string m_Name = System.String.Empty;
		private string m_Description;
		/// <summary>
		/// Clear and RefreshMember mark this instance null with SetNull instead of replacing it,
		/// and UpdateMember turns a null value into DBNull.Value.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false );
		/// <summary>
		/// The three child collections stay null until their accessor is first read; Clear sets
		/// them back to null so the next read builds them again.
		/// </summary>
		private ApplicationPlanningRoleSettings m_ApplicationPlanningRoleSettings;
		private ApplicationPlanningRoleAuthorizationObjects m_RoleAuthorizationObjects;
		private ApplicationPlanningRolePermissions m_RolePermissions;
		#endregion
  		#region Constructors
		// only used with static Create factory function !
		protected internal ApplicationPlanningRole (DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
		#endregion
  		#region Properties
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
			return false;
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
		#endregion
  		#region Methods
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		// the other disconnected objects like subset or hierarchies in a dimension should be refreshed
		protected override void RefreshCollections()
		{
			// Child collections are only ever built for a non-empty ID, so a role without one has
			// nothing to refresh.
			if (m_ID == System.Guid.Empty) return;
			// force refresh child collections after update
			if( m_ApplicationPlanningRoleSettings != null ) m_ApplicationPlanningRoleSettings.ForceRefresh();
			// force refresh child collections after update
			if( m_RoleAuthorizationObjects != null ) m_RoleAuthorizationObjects.ForceRefresh();
			// force refresh child collections after update
			if( m_RolePermissions != null ) m_RolePermissions.ForceRefresh();
		}

		// set true if the name has to be unique during update
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		protected internal override void Clear()
		{
			// The base state is reset first. m_ID is left untouched, so the object keeps its
			// identity while its data members return to their defaults.
			base.Clear();
			m_IDProjectOrModel = System.Guid.Empty;
			m_Name = System.String.Empty;
			m_Description = null;
			m_ChildOrder.SetNull();
			m_ApplicationPlanningRoleSettings = null;
			m_RoleAuthorizationObjects = null;
			m_RolePermissions = null;
		}
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}		
		internal override void RefreshMember(System.Data.DataRow dr)
		{						
			// The ID columns go through ToString and DWConvertion.ToGuid. Name is cast directly,
			// so a DBNull in that column throws InvalidCastException.
			m_ID = Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			
			//nullable
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			
			//nullable
			if (dr[MEMBER_CHILDORDER] is System.DBNull)
				m_ChildOrder.SetNull();
			else
				m_ChildOrder.Value = System.Convert.ToDouble(dr[MEMBER_CHILDORDER]);
		}

		// called after the data row was added or modified
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Each value is placed by looking up its column by name, so the table's column order
			// does not matter. A missing column gives index -1, and writing at -1 throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID ;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel ;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name ;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description ;
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}

		protected override void UpdateMemberFinished()
		{
		}		

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(!IsValid) return;
			
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// The role itself has no lazy members (SupportLazyLoading returns false), so a
			// non-recursive call does nothing; only already-built children are unloaded.
			if( recursive ) 
			{
				// free unchanged lazy properties
				if( m_ApplicationPlanningRoleSettings != null ) m_ApplicationPlanningRoleSettings.UnloadLazyProperties(true);
				// free unchanged lazy properties
				if( m_RoleAuthorizationObjects != null ) m_RoleAuthorizationObjects.UnloadLazyProperties(true);
				// free unchanged lazy properties
				if( m_RolePermissions != null ) m_RolePermissions.UnloadLazyProperties(true);
			}
		}
		
		/// <summary>
		/// Saves the role only when it is checked out or new, then saves children in this order:
		/// authorization objects, settings (only when recursive), permissions. The first failure
		/// returns false and skips the rest. An invalid role returns true without saving anything.
		/// Collections never built are not loaded just to be saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) 
		{
			
			if (IsValid) 
			{ 
				if (IsCheckedout  || IsNew)	
				{
					if (!Update(throwException)) return false;		
				}
				
				// recursive update of child collection if exist
				if( m_RoleAuthorizationObjects != null ) 
					if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException)) return false;

				// recursive update of child collection if exist
				if( recursive && m_ApplicationPlanningRoleSettings != null ) 
					if (!m_ApplicationPlanningRoleSettings.UpdateChilds(recursive, throwException)) return false;

				// recursive update of child collection if exist
				if( m_RolePermissions != null ) 
					if (!m_RolePermissions.UpdateChilds(recursive, throwException)) return false;

			}
			return true;

		}
		#endregion
  		#region Accessors

		public Guid ID 
		{
			get 
			{
				return m_ID;
			}
		}

		public ApplicationPlanningRoles Parent 
		{
			get 
			{
				OnAccess();
				return ((ApplicationPlanningRoles)m_Parent);
			}
		}
		public  ApplicationPlanningRoleHistories History
		{
			get 
			{
				// A new history collection is created through the factory on every read; nothing
				// is cached in this object.
				ApplicationPlanningRoleHistories historyCltn = this.Root().Factory.CreateApplicationPlanningRoleHistories(this.Root(),this);
				return (historyCltn);
			}
		}
  		public Guid ApplicationPlanningID 
		{
			get 
			{
				return m_IDProjectOrModel;
			}
			// Unlike the ApplicationPlanning setter, this setter does not call CanChange or
			// SetChanged; it only stores the ID.
			internal set 
			{
				
				m_IDProjectOrModel = value;
			}
		}
  		public ApplicationPlanning ApplicationPlanning 
		{
			get 
			{
				// An empty reference throws EmptyMemberPropertyException. Otherwise the root cache
				// is tried first. If the cache does not hold an ApplicationPlanning under that ID,
				// a fresh collection is initialised with a filter on the upper-case ID, and the
				// object is taken from it by ID.
				if (m_IDProjectOrModel != System.Guid.Empty) 
				{
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel) ;
					if (obj is ApplicationPlanning ) 
					{
						return (ApplicationPlanning)obj;
					}
					else 
					{ // not loaded  - perform lazy loading
						ApplicationPlannings applicationPlannings= this.Root().Factory.CreateApplicationPlannings (null,IsReadOnly);
						applicationPlannings.Init(DataObjectBase.WC_PREFIX+MEMBER_ID+"='"+m_IDProjectOrModel.ToString().ToUpper()+"'");
						return applicationPlannings[m_IDProjectOrModel];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(),"ApplicationPlanning");
			}
			set 
			{
				// OnAccess runs only when the root allows setters to refresh. When CanChange
				// returns false, nothing is stored or marked changed.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
                
				if (CanChange(true))
				{
					if (value != null) 
					{
						// The planning must belong to the same Root as this role. A different root
						// throws InconsistentMemberPropertyException carrying both CosID values,
						// before any field changes.
						if ((this.Root() == value.Root()))
							{
							m_IDProjectOrModel = value.Identification();					
						} 
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID,value.Root().CosID);
						}
					} 
					else 
					{
						// A null value throws here, so SetChanged is reached only after a valid ID
						// has been stored.
						throw new DWCoreEmptyArgumentException("ApplicationPlanning");
					}
					SetChanged();
				}
			}
		}
  		public string Name 
		{
			get 
			{
				OnAccess();
				return m_Name;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
                
				if (CanChange(true))
				{
				
					// The name is stored as given with no null or duplicate check; MakeNameUnique
					// returns false for this type.
					m_Name = value;
					SetChanged();
				}
			}
		}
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
				
					m_Description = value;
					SetChanged();
				}
			}
		}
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
				
					// Replaces the whole DoubleValue instance rather than copying its value into
					// the existing one.
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		public ApplicationPlanningRoleSettings ApplicationPlanningRoleSettings 
		{
			get 
			{
				// Returns null while the role has no ID. Otherwise the collection is built once
				// and initialised with WC_PREFIX plus an IDRole filter on the upper-case ID,
				// passing !IsNew as the second argument. The other two child accessors follow the
				// same steps.
				if (m_ApplicationPlanningRoleSettings == null && Identification () != Guid.Empty) 
				{
					m_ApplicationPlanningRoleSettings = this.Root().Factory.CreateApplicationPlanningRoleSettings(this,IsReadOnly);
					m_ApplicationPlanningRoleSettings.Init(DataObjectBase.WC_PREFIX+"IDRole='"+Identification().ToString().ToUpper()+"'",!this.IsNew);
				}
				return m_ApplicationPlanningRoleSettings;
			}
		}
		public ApplicationPlanningRoleAuthorizationObjects ApplicationPlanningRoleAuthorizationObjects 
		{
			get 
			{
				if (m_RoleAuthorizationObjects == null && Identification () != Guid.Empty) 
				{
					m_RoleAuthorizationObjects = this.Root().Factory.CreateApplicationPlanningRoleAuthorizationObjects(this,IsReadOnly);
					m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX+"IDRole='"+Identification().ToString().ToUpper()+"'",!this.IsNew);
				}
				return m_RoleAuthorizationObjects;
			}
		}
		public ApplicationPlanningRolePermissions ApplicationPlanningRolePermissions 
		{
			get 
			{
				if (m_RolePermissions == null && Identification () != Guid.Empty) 
				{
					m_RolePermissions = this.Root().Factory.CreateApplicationPlanningRolePermissions(this,IsReadOnly);
					m_RolePermissions.Init(DataObjectBase.WC_PREFIX+"IDRole='"+Identification().ToString().ToUpper()+"'",!this.IsNew);
				}
				return m_RolePermissions;
			}
		}
		#endregion
	}
}
