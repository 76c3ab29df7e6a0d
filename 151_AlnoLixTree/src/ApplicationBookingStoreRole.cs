/*
 * Holds one role row tied to a parent store through IDProjectOrModel, and maps its five columns
 * between DataRow and fields. Most getters call OnAccess before reading, and setters go through
 * CanChange and SetChanged. RefreshMember fills the fields from a row, and UpdateMember writes
 * them back into an array ordered by the table's columns. Both use the MEMBER_ constants that
 * DataMembers also lists. Three child collections (settings, authorization objects and
 * permissions) are built lazily on first access once the role has an ID. They are refreshed,
 * unloaded, saved or dropped together by the overrides below.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using DWC = AlnoLix.Tree;
using DWT = AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents the ApplicationBookingStoreRole data object
	/// </summary>
	public class ApplicationBookingStoreRole : DataObjectBase
	{

		#region Class Constants

		internal const string CLASSNAME = "ApplicationBookingStoreRole";
		/// <summary>
		/// ObjectType and ObjectName return this string rather than CLASSNAME. The history
		/// collections pass ObjectType() to SelectHistoryIDs, so this string also selects which
		/// history rows belong to a role.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		
		#endregion

		#region Fields
		
		// Primary Key Members
		private Guid m_ID = Guid.Empty;
		
		// Members
		private Guid m_IDProjectOrModel = Guid.Empty;
		private string m_Name = String.Empty;
		private string m_Description = null;
		/// <summary>
		/// Clear nulls this value in place with SetNull, while the ChildOrder setter replaces the
		/// whole instance.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		
		// Relation Collections
		private ApplicationBookingStoreRoleSettings m_ApplicationBookingStoreRoleSettings = null;
		/// <summary>
		/// These collections stay null until their getters first build them. RefreshCollections,
		/// FreeUnchangedLazyProperties and UpdateWithChildCollections skip a null collection
		/// instead of loading it.
		/// </summary>
		private ApplicationBookingStoreRoleAuthorizationObjects m_RoleAuthorizationObjects = null;
		private ApplicationBookingStoreRolePermissions m_RolePermissions = null;
		
		#endregion

		#region Constructors

		/// <summary>
		/// Protected constructor
		/// </summary>
		/// <param name="Parent">Parent collection of this ApplicationBookingStoreRole object</param>
		/// <param name="ReadOnly">Whether this ApplicationBookingStoreRole object is read only</param>
		/// <returns>None</returns>
		protected internal ApplicationBookingStoreRole(DataCollectionBase Parent, Boolean ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion

		#region Property Names

		public static string Property_ID { get { return ApplicationBookingStoreRole.MEMBER_ID; } }
		public static string Property_IDProjectOrModel { get { return ApplicationBookingStoreRole.MEMBER_IDPROJECTORMODEL; } }
		public static string Property_Name { get { return ApplicationBookingStoreRole.MEMBER_NAME; } }        
        public static string Property_Description { get { return ApplicationBookingStoreRole.MEMBER_DESCRIPTION; } } 
		public static string Property_ChildOrder { get { return ApplicationBookingStoreRole.MEMBER_CHILDORDER; } } 
		#endregion

		#region ITreeBase Interface Methods

		internal override StringCollection DataMembers()
		{
            // Lists the same five column names that RefreshMember reads and UpdateMember writes,
            // so a column added to one of them must be added to all three.
            return new StringCollection() 
            { 
                    ApplicationBookingStoreRole.MEMBER_ID,
					ApplicationBookingStoreRole.MEMBER_IDPROJECTORMODEL,
					ApplicationBookingStoreRole.MEMBER_NAME,
                    ApplicationBookingStoreRole.MEMBER_DESCRIPTION,
                    ApplicationBookingStoreRole.MEMBER_CHILDORDER 
            };
		}

		/// <summary>
		/// Returns the unique identification of this ApplicationBookingStoreRole object
		/// </summary>
		/// <returns>ApplicationBookingStoreRole object's unique identification</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Assigns a new unique identification to this ApplicationBookingStoreRole object
		/// </summary>
		/// <param name="ID">New unique identification for this ApplicationBookingStoreRole object</param>
		/// <returns>None</returns>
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

		/// <summary>
		/// Returns all identication data for this ApplicationBookingStoreRole object
		/// </summary>
		/// <returns>This ApplicationBookingStoreRole object's identification</returns>
		public override string IdentificationName()
		{
			// OnAccess runs before m_Name is read, as in the Name, Description, ChildOrder and
			// Parent getters. The ID getter reads m_ID directly.
			this.OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Returns the object type for this ApplicationBookingStoreRole object
		/// </summary>
		/// <returns>ApplicationBookingStoreRole type</returns>
		public override string ObjectType()
		{
			return ApplicationBookingStoreRole.OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the object type for this ApplicationBookingStoreRole object
		/// </summary>
		/// <returns>ApplicationBookingStoreRole type</returns>
		public static string ObjectName()
		{
			return ApplicationBookingStoreRole.OBJECT_TYPE;
		}

		/// <summary>
		/// Refreshes the collections to remove all existing staged data except default data
		/// and temporary new objects.
		/// </summary>
		protected override void RefreshCollections()
		{
			// New or unsaved objects can't have collections
			if (ID == Guid.Empty) { return; }

			// Only collections that are already built get ForceRefresh. An unbuilt one is created
			// and initialised by its getter on first access.
			if (m_ApplicationBookingStoreRoleSettings != null)
				m_ApplicationBookingStoreRoleSettings.ForceRefresh();

			if (m_RoleAuthorizationObjects != null)
				m_RoleAuthorizationObjects.ForceRefresh();

			if (m_RolePermissions != null)
				m_RolePermissions.ForceRefresh();


		}

		#endregion
			

		#region Unique Constraint

		protected override Boolean MakeNameUnique()
		{
			return false;
		}

		#endregion
		#region Inherited DataObjectBase methods

		/// <summary>
		/// Clears all data in this ApplicationBookingStoreRole.
		/// </summary>
		/// <returns>None</returns>
		protected internal override void Clear()
		{
			// base.Clear runs first. Dropping the three collections makes their getters build new
			// ones on the next access.
			base.Clear();
			m_IDProjectOrModel = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_ChildOrder.SetNull();

			m_ApplicationBookingStoreRoleSettings = null;
			m_RoleAuthorizationObjects = null;
			m_RolePermissions = null;
		}		

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWT.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWT.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString()); 
			m_Name = (String)dr[MEMBER_NAME];
			// Description may be DBNull and maps to null. Name is cast directly, so the row must
			// supply a non-null Name string.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull)) m_Description = (String)dr[MEMBER_DESCRIPTION]; else m_Description = null;
            if (!(dr[MEMBER_CHILDORDER] is DBNull)) m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]); else m_ChildOrder.SetNull();
		}

		protected override void UpdateMember(DataTable dt, ref  object[] arr)
		{
			// Each value goes to its column's index in dt. IndexOf returns -1 for a missing
			// column, which makes the assignment throw, so dt must contain all five MEMBER_
			// columns.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            // A null ChildOrder is written as DBNull.Value, so the column stays empty instead of
            // holding the DoubleValue's stored number.
            if (m_ChildOrder.Null) arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value; else arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}

		protected override void UpdateMemberFinished()
		{

		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Make sure valid
			if (!IsValid) return;
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{
			// Child collections are unloaded only when recursive is true. A non-recursive call
			// leaves all three untouched.
			if (recursive)
			{
				if (m_ApplicationBookingStoreRoleSettings != null) m_ApplicationBookingStoreRoleSettings.UnloadLazyProperties(true);
				if (m_RoleAuthorizationObjects != null) m_RoleAuthorizationObjects.UnloadLazyProperties(true);
				if (m_RolePermissions != null) m_RolePermissions.UnloadLazyProperties(true);

			}

		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid role returns true without saving itself or any child.
			if (IsValid)
			{
				// Update self depending on flags
				if (IsCheckedout || IsNew)
				{
					// The role saves itself only when checked out or new, and before any child
					// collection. If that save fails, the method returns false and no child is
					// saved.
					if (!Update(throwException)) return false;
				}

				// Authorization objects and permissions are saved on every call, and settings only
				// when recursive is true. The first collection that fails stops the chain and
				// returns false.
				if ((m_RoleAuthorizationObjects != null) && (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))) return false;

				if (recursive)
				{
					if ((m_ApplicationBookingStoreRoleSettings != null) && (!m_ApplicationBookingStoreRoleSettings.UpdateChilds(recursive, throwException))) return false;
				}

				if ((m_RolePermissions != null) && (!m_RolePermissions.UpdateChilds(recursive, throwException))) return false;

			}
			return true;
		}
		#endregion

		#region Properties

		#region Primary Key Stuff
		
		public Guid ID 
		{ 
			get {return m_ID; }
		}

		public ApplicationBookingStoreRoles Parent 
		{ 
			get	{ this.OnAccess(); return (ApplicationBookingStoreRoles)m_Parent; }
		}
		
		#endregion

		public ApplicationBookingStoreRoleHistories History
		{
			// Each read calls the factory again. The result is not kept in a field.
			get { return this.Root().Factory.CreateApplicationBookingStoreRoleHistories(this.Root(), this); }
		}
			
		#region Properties

		#region IDProjectOrModel
		public Guid ApplicationBookingStoreID
		{
			// Reads the stored key without OnAccess. The internal setter changes it without
			// CanChange or SetChanged.
			get	{ return m_IDProjectOrModel; }
			internal set { m_IDProjectOrModel = value; }
		}

		public ApplicationBookingStore ApplicationBookingStore
		{
			get	
			{ 
				// An empty key means no store is assigned, and the getter throws
				// EmptyMemberPropertyException instead of returning null.
				if (m_IDProjectOrModel != Guid.Empty)
				{
					// The cache is checked first. A store collection is queried only when the
					// cache holds no ApplicationBookingStore under this ID.
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (obj is ApplicationBookingStore) return (ApplicationBookingStore)obj;
                    ApplicationBookingStores objs = this.Root().Factory.CreateApplicationBookingStores(null,IsReadOnly);
					// The filter compares the ID column with the upper-case key text, so
					// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes
					// ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'. The store is then looked up by
					// Guid in that collection.
					objs.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return objs[m_IDProjectOrModel];
				}
				else
                    throw new AlnoLix.Tree.EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ApplicationBookingStore");
			}
			set	
			{ 
				// OnAccess runs first only when the root allows setters to refresh members.
				// CanChange(true) then decides whether anything is written.
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
				if (CanChange(true))
				{
					if (value != null)
					{
						// A store from another Root throws InconsistentMemberPropertyException,
						// and a null store throws an empty-argument exception. Both happen before
						// the key or the changed flag is touched.
						if (this.Root() == value.Root())
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ApplicationBookingStore");

					SetChanged();
				}
			}
		}

		#endregion

		#region Name
		public string Name
		{
			get	{ this.OnAccess(); return m_Name; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
				if (CanChange(true))
				{
					// Any string, including null or empty, is stored. Only CanChange can block the
					// write.
					m_Name = value; 
					SetChanged();
				}
			}
		}
		#endregion
        
        #region Description
        public string Description
		{
			get	{ this.OnAccess(); return m_Description; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
				if (CanChange(true))
				{
					m_Description = value; 
					SetChanged();
				}
			}
		}
		#endregion
        
		#region ChildOrder
		public DoubleValue ChildOrder
		{
			get	{ this.OnAccess(); return m_ChildOrder; }
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember) { this.OnAccess(); }
				if (CanChange(true))
				{
					// The setter swaps the DoubleValue instance. Setting Value on the instance
					// returned by the getter goes through neither CanChange nor SetChanged.
					m_ChildOrder = value; 
					SetChanged();
				}
			}
		}
		#endregion        
        
		#endregion

		#region Get Objects
		
		public ApplicationBookingStoreRoleSettings ApplicationBookingStoreRoleSettings
		{
			get 
			{
				// The collection is built only once the role has a non-empty ID. Before that, the
				// getter returns null.
				if (m_ApplicationBookingStoreRoleSettings == null && this.Identification() != Guid.Empty)
				{
                    m_ApplicationBookingStoreRoleSettings = this.Root().Factory.CreateApplicationBookingStoreRoleSettings(this, this.IsReadOnly);
					// Child rows are filtered by IDRole against the upper-case role ID, and !IsNew
					// is passed so a role that is still new passes false.
					m_ApplicationBookingStoreRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ApplicationBookingStoreRoleSettings;
			}
		}

		public ApplicationBookingStoreRoleAuthorizationObjects ApplicationBookingStoreRoleAuthorizationObjects
		{
			get 
			{
				if (m_RoleAuthorizationObjects == null && this.Identification() != Guid.Empty)
				{
                    m_RoleAuthorizationObjects = this.Root().Factory.CreateApplicationBookingStoreRoleAuthorizationObjects(this, this.IsReadOnly);
					// Uses the same IDRole filter and !IsNew flag as the settings collection.
					m_RoleAuthorizationObjects.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_RoleAuthorizationObjects;
			}
		}

		public ApplicationBookingStoreRolePermissions ApplicationBookingStoreRolePermissions
		{
			get 
			{
				if (m_RolePermissions == null && this.Identification() != Guid.Empty)
				{
                    m_RolePermissions = this.Root().Factory.CreateApplicationBookingStoreRolePermissions(this, this.IsReadOnly);
					// Uses the same IDRole filter and !IsNew flag as the other two collections.
					m_RolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_RolePermissions;
			}
		}
		
		#endregion

		#endregion


	}
}
