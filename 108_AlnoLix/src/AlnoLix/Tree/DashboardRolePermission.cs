/*
 * Maps one database row to a permission entry that ties a dashboard, a dashboard catalog role and
 * a permission together by Guid. RefreshMember fills the four Guid fields from a DataRow, and
 * UpdateMember writes them into a DataTable value array by column name. Each reference getter
 * resolves its ID through the root's cache, then through a factory-made collection filtered by ID,
 * and throws EmptyMemberPropertyException when the ID is empty. The reference setters require a
 * non-null object from the same root, while the internal ID setters store a Guid directly with no
 * change tracking.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Object that represents a persistant DashboardRolePermission
    /// </summary>
    public class DashboardRolePermission : DataObjectBase
    {
        #region Constants
		 
        internal const string CLASSNAME      = "DashboardRolePermission";
        /// <summary>
        /// ObjectType and ObjectName return this value, which differs from CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE    = "DashboardObjectRolePermission";
        /// <summary>
        /// Returned by IsSsoMember.
        /// </summary>
        internal const bool   OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names shared by DataMembers, RefreshMember and UpdateMember.
        /// </summary>
        internal const string MEMBER_ID      = "ID";
        internal const string MEMBER_IDFOLDERORDASHBOARD = "IDFolderOrDashboard";
        internal const string MEMBER_IDMODELROLE = "IDModelRole";
        internal const string MEMBER_IDPERMISSION = "IDPermission";

		#endregion Constants

        /// <summary>
        /// ObjectId for m_ID, created on the first read of Oid and reused after that.
        /// </summary>
        private ZalneZa.Common.ObjectId _id = null;

        #region Member Fields

        /// <summary>
        /// Primary key; Clear leaves it as it is.
        /// </summary>
        private System.Guid m_ID;			    //PK
        /// <summary>
        /// Stored in column IDFolderOrDashboard, exposed as DashboardID and resolved by the
        /// Dashboard property.
        /// </summary>
        private System.Guid m_IDFolderOrDashboard;
        /// <summary>
        /// Stored in column IDModelRole and exposed as DashboardCatalogRoleID.
        /// </summary>
        private System.Guid m_IDModelRole;
        private System.Guid m_IDPermission;
        
        #endregion Member Fields

        #region Enumeration of all Member Fields

        /// <summary>
        /// Property name for ID
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }

        /// <summary>
        /// Property name for IDFolderOrDashboard
        /// </summary>
        public static string Property_IDFolderOrDashboard { get { return MEMBER_IDFOLDERORDASHBOARD; } } 

        /// <summary>
        /// Property name for IDModelRole
        /// </summary>
        public static string Property_IDModelRole { get { return MEMBER_IDMODELROLE; } } 

        /// <summary>
        /// Property name for IDPermission
        /// </summary>
        public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } } 

		#endregion Enumeration of all Member Fields
        
		#region Support of Interface IDataObjectBase

        /// <summary>
        /// Returns all members of DashboardRolePermission
        /// </summary>
        internal override StringCollection DataMembers()
        {
            // The same four names, used as the row's columns.
            return new StringCollection { 
				MEMBER_ID,
                MEMBER_IDFOLDERORDASHBOARD,
                MEMBER_IDMODELROLE,
                MEMBER_IDPERMISSION
				};
        }

		#endregion Support of Interface IDataObjectBase

		/// <summary>
		/// Creates a DashboardRolePermission within the given collection
		/// </summary>
        protected internal DashboardRolePermission(DataCollectionBase<DashboardRolePermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{}

		#region Support for applications
 
        public override System.Guid Identification() { return m_ID; }
        internal override void Identification(System.Guid ID){ m_ID = ID; }
        internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
        internal override bool MultipleParentType() { return true; }
        public override string IdentificationName()
        {
            // No name identifies this object, so the result is an empty string.
            return "";
        }

        public override string ObjectType() { return OBJECT_TYPE; }

		public static string ObjectName() { return OBJECT_TYPE; }
		 

		/// <summary>
		/// For internal use only
		/// </summary>
		protected override void RefreshCollections()
		{
			// Nothing happens after this empty-ID check.
			if(ID == System.Guid.Empty) return;
			}

		/// <summary>
		/// do not use this - it is not intended to be overwritten anyway
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// each object of this type must make sure that once c
			// created, its name or another type definition member (parent)
			// never is altered in a way so that is not unique anymore

			// use the setter of IdentificationName or set any other 
			// unique type defining member in such cases

			// return true after obejct has been altered into unique
			return false;
		}

		protected internal override void Clear()
		{
			// m_ID survives Clear; only the three references go back to Guid.Empty.
			base.Clear();
			m_IDFolderOrDashboard = System.Guid.Empty;
			m_IDModelRole = System.Guid.Empty;
			m_IDPermission = System.Guid.Empty;
        }

		internal override bool SupportLazyLoading()
		{
			// No lazy members: all four columns are read in RefreshMember, so LoadLazy and
			// FreeUnchangedLazyProperties do nothing.
			return false;
		}

        internal override void RefreshMember(DataRow dr)
        {
            // Each Guid column is converted from its string text.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDFolderOrDashboard = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERORDASHBOARD].ToString());
            this.m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
            this.m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Slots are found by column name, so the DataTable's column order decides where each
            // value goes.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDFOLDERORDASHBOARD)] = this.m_IDFolderOrDashboard;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = this.m_IDModelRole;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = this.m_IDPermission;
        }

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new is written; the recursive argument is
			// not used.
			if (IsValid && (IsCheckedout || IsNew))
			{
				// A failed Update returns false at once; true covers both a successful write and
				// the case where no write was needed.
				if (!Update(throwException)) return false;
			}
			return true;
		}
		#endregion Support for applications

		#region Members


        public System.Guid ID { get { return m_ID; } }
        /// <summary>
        /// Returns the unique ID of the current object
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); } }

		/// <summary>
		/// Returns all historical versions of the current object
		/// </summary>
        public DashboardRolePermissionHistories History
		{ 
			get 
			{ 
				// Creates a new history collection for this object on every read.
				DashboardRolePermissionHistories c = Root().Factory.CreateDashboardRolePermissionHistories (Root(), this);
				return c;
			} 
		}
		/// <summary>
        /// Reference to IDFolderOrDashboard
		/// </summary>
        public System.Guid DashboardID 
		{ 
			// Unlike the Dashboard setter, this internal setter skips CanChange, the root check
			// and SetChanged.
			get {return this.m_IDFolderOrDashboard; } 
			internal set {this.m_IDFolderOrDashboard = value;} 
		}

        /// <summary>
        /// Getter/Setter for referenced object
        /// </summary>
        public Dashboard Dashboard
        {
            get 
			{
				// An empty ID makes this getter throw instead of returning null.
				if (this.m_IDFolderOrDashboard!= System.Guid.Empty)
				{
					ITreeBase child = Root().Cache.GetObject(this.m_IDFolderOrDashboard); 
					// A cached object of another type falls through to the database lookup.
					if (child is Dashboard) return (Dashboard)child; 
		
					Dashboards coll = Root().Factory.CreateDashboards(null, this.IsReadOnly);
					// The filter uses the upper-cased Guid string, so a Guid that prints as ab12…
					// is searched for as 'AB12…'.
					coll.Init(WC_PREFIX + "ID='" + this.m_IDFolderOrDashboard.ToString().ToUpper() + "'");
					return coll[this.m_IDFolderOrDashboard];

				}
				
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Dashboard");
			}
			set 
			{ 
			    var root = Root();
                // OnAccess runs before a change only when the root allows it.
                if (root.AllowSetterToRefreshMember)
				    OnAccess();

				// If CanChange(true) refuses, any value, null included, is ignored without an
				// exception.
				if (CanChange(true))
				{
					if (value != null)
					{
					    // Roots are compared by reference; an object from another root throws with
					    // both CosID values.
					    if (root == value.Root())
						{
							this.m_IDFolderOrDashboard = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), root.CosID, value.Root().CosID);
						}
					}
					else
					{
						// Null cannot clear this reference; it throws instead.
						throw new DWCoreEmptyArgumentException("Dashboard");
					}

					// Reached only after the new ID has been stored.
					SetChanged();
				}
			}
        }
		/// <summary>
        /// Reference to IDModelRole
		/// </summary>
        public System.Guid DashboardCatalogRoleID 
		{ 
			get {return this.m_IDModelRole; } 
			internal set {this.m_IDModelRole = value;} 
		}

        /// <summary>
        /// Getter/Setter for referenced object
        /// </summary>
        public DashboardCatalogRole DashboardCatalogRole
        {
            get 
			{
				// Same rules as Dashboard: an empty ID throws, the cache is tried first, then a
				// DashboardCatalogRoles query filtered by ID.
				if (this.m_IDModelRole!= System.Guid.Empty)
				{
					ITreeBase child = Root().Cache.GetObject(this.m_IDModelRole); 
					if (child is DashboardCatalogRole) return (DashboardCatalogRole)child; 
		
					DashboardCatalogRoles coll = Root().Factory.CreateDashboardCatalogRoles(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + this.m_IDModelRole.ToString().ToUpper() + "'");
					return coll[this.m_IDModelRole];

				}
				
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "DashboardCatalogRole");
			}
			set 
			{ 
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();

				if (CanChange(true))
				{
					if (value != null)
					{
					    if (root == value.Root())
						{
							this.m_IDModelRole = value.Identification();
						}
						else
						{
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), root.CosID, value.Root().CosID);
						}
					}
					else
					{
						// Null is rejected here as well, rather than clearing the role.
						throw new DWCoreEmptyArgumentException("DashboardCatalogRole");
					}

					SetChanged();
				}
			}
        }
		/// <summary>
		/// Reference to IDPermission
		/// </summary>
		public System.Guid PermissionID 
		{ 
			get {return this.m_IDPermission; } 
			internal set {this.m_IDPermission = value;} 
		}

		/// <summary>
		/// Getter/Setter for referenced object
		/// </summary>
		public Permission Permission 
		{ 
			get 
			{
				// An empty ID throws; otherwise the cache is tried, then a Permissions query
				// filtered by ID.
				if (this.m_IDPermission!= System.Guid.Empty)
				{
					ITreeBase child = Root().Cache.GetObject(this.m_IDPermission); 
					if (child is Permission) return (Permission)child; 
		
					Permissions coll = Root().Factory.CreatePermissions(null, this.IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + this.m_IDPermission.ToString().ToUpper() + "'");
					return coll[this.m_IDPermission];
				}
				
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
			}
			set 
			{ 
			    var root = Root();
                if (root.AllowSetterToRefreshMember)
				    OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
					    if (root == value.Root())
						{
							this.m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), root.CosID, value.Root().CosID);
						}
					} 
					else throw new DWCoreEmptyArgumentException("Permission");
					// Reached only after a permission from the same root has been stored.
					SetChanged();
				}
			} 
		}
		#endregion Members
	}
}
