/*
 * Maps one row of a repository role table (ID, Name, Description) onto a tree object.
 * RefreshMember copies a DataRow into the fields, UpdateMember writes them back by column name,
 * and the setters go through CanChange and SetChanged. Two child collections, authorization
 * objects and permissions, are created lazily from the role's ID, then refreshed, unloaded and
 * saved along with the role. Clear drops them so the next getter rebuilds them.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tree;
using DataObject = AlnoLix.Tree.DataObjectBase;

namespace AlnoLix.Tree
{
	public class RepositoryRole : DataObjectBase
	{
		
		#region Member Names
		
		internal const string CLASSNAME = "RepositoryRole";
		internal const string OBJECT_TYPE = "RepositoryRole";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		/// <summary>
		/// The three names here are the columns RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers ()
		{
			return new System.Collections.Specialized.StringCollection () { 
				MEMBER_ID, 
				MEMBER_NAME, 
				MEMBER_DESCRIPTION};
		}
		
		#endregion  

		#region Attributes
		
		private System.Guid m_ID;
		private String m_Name = String.Empty;
		private String m_Description;
		/// <summary>
		/// Both child collections stay null until their getter runs with a non-empty ID; every
		/// method that uses them checks for null first.
		/// </summary>
		private AuthorizationObjectRepositoryRoles m_AuthorizationObjectRepositoryRoles;
		private RepositoryRolePermissions m_RepositoryRolePermissions;
		
		#endregion

		#region Constructor
		
		protected internal RepositoryRole (DataCollectionBase Parent, System.Boolean ReadOnly): base(Parent, ReadOnly)
		{
		}
		
		public override System.Guid Identification ()
		{
			return m_ID;
		}
		
		internal override void Identification (System.Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn ()
		{
			return MEMBER_ID;
		}

		internal override System.Boolean IsSsoMember ()
		{
			return OBJECTGROUP_SSO;
		}

		internal override System.Boolean MultipleParentType ()
		{
			return true;
		}
		public override string IdentificationName ()
		{
			OnAccess ();
			return m_Name;
		}
		
		public override string ObjectType ()
		{
			return OBJECT_TYPE;
		}
		
		public static string ObjectName ()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Skipped while the ID is empty; only child collections already created are
		/// force-refreshed, and the others load on first access.
		/// </summary>
		protected override void RefreshCollections ()
		{
			if (this.ID == System.Guid.Empty) {
				return;
			}

			if (m_AuthorizationObjectRepositoryRoles != null) {
				m_AuthorizationObjectRepositoryRoles.ForceRefresh ();
			}
			if (m_RepositoryRolePermissions != null) {
				m_RepositoryRolePermissions.ForceRefresh ();
			}
		}

		protected override bool MakeNameUnique ()
		{
			return false;
		}

		/// <summary>
		/// Drops both child collections so their getters rebuild them; m_ID is not touched here.
		/// </summary>
		protected internal override void Clear ()
		{
			base.Clear ();
			m_Name = String.Empty;
			m_Description = null;
			m_AuthorizationObjectRepositoryRoles = null;
			m_RepositoryRolePermissions = null;
		}
		#endregion Constructor
		
		#region  Persistance
		
		internal override bool SupportLazyLoading ()
		{
			return false;
		}

		/// <summary>
		/// Description may be DBNull and becomes null, but Name is cast straight to string, so the
		/// row must hold a non-null Name.
		/// </summary>
		internal override void RefreshMember (System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString ());
			m_Name = (System.String) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (System.String) dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}
		}

		/// <summary>
		/// Columns are found by name, so dt must contain all three; IndexOf gives -1 for a missing
		/// one. A null Description is written as a plain null.
		/// </summary>
		protected override void UpdateMember (System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]  = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]  = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]  = m_Description;
		}

		protected override void UpdateMemberFinished ()
		{
		}
		protected override void LoadLazy (DataRow dr, bool refresh)
		{
			if (IsValid) {}
		}
		
		protected override void FreeUnchangedLazyProperties (bool recursive)
		{
			if (recursive) {
				if (m_AuthorizationObjectRepositoryRoles != null) {
					m_AuthorizationObjectRepositoryRoles.UnloadLazyProperties (recursive);
				}
				if (m_RepositoryRolePermissions != null) {
					m_RepositoryRolePermissions.UnloadLazyProperties (recursive);
				}
			}
		}
		/// <summary>
		/// Saves the role first when it is checked out or new. Then, only when recursive is true,
		/// it saves permissions before authorization objects. The first failure returns false and
		/// skips the rest, and an invalid role skips everything and returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update (throwException)) {
						return false;
					}
				}
				if (recursive && m_RepositoryRolePermissions != null) {
					if (!m_RepositoryRolePermissions.UpdateChilds (recursive, throwException)) {
						return false;
					}
				}
				if (recursive && m_AuthorizationObjectRepositoryRoles != null) {
					if (!m_AuthorizationObjectRepositoryRoles.UpdateChilds (recursive, throwException)) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion  Persistance
		
		#region Non-Static Properties
		
		public System.Guid ID {
			get { return m_ID; }
		}
        public RepositoryRoles Parent
        {
            get
            {
                OnAccess();
                return (RepositoryRoles)m_Parent;
            }
        }
        public RepositoryRoleHistories History
        {
            get
            {
                // A new history collection is built through the factory on every read.
                RepositoryRoleHistories History = this.Root().Factory.CreateRepositoryRoleHistories(this.Root(), this);
                return History;
            }
        }

		public System.String Name {
			get { 
				OnAccess ();
				return m_Name;
 
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                {
					OnAccess ();
				}
				if (CanChange (true)) {
					m_Name = value;
					SetChanged ();
				}
			}
		}
		public System.String Description {
			get { 
				OnAccess ();
				return m_Description;
 
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                {
					OnAccess ();
				}
				if (CanChange (true)) {
					m_Description = value;
					SetChanged ();
				}
			}
		}
		/// <summary>
		/// Null while the ID is empty; otherwise created once, filtered on IDRepositoryRole equal
		/// to the upper-case ID, with Init given false for a new role. RepositoryRolePermissions
		/// works the same way.
		/// </summary>
		public AuthorizationObjectRepositoryRoles AuthorizationObjectRepositoryRoles {
			get {
				if (m_AuthorizationObjectRepositoryRoles == null && this.Identification () != System.Guid.Empty) {
					m_AuthorizationObjectRepositoryRoles = this.Root ().Factory.CreateAuthorizationObjectRepositoryRoles (this, this.IsReadOnly);
					m_AuthorizationObjectRepositoryRoles.Init (WC_PREFIX + "IDRepositoryRole='" + this.Identification ().ToString ().ToUpper () + "'", !IsNew);
				}

				return m_AuthorizationObjectRepositoryRoles;
			}
		}
		public RepositoryRolePermissions RepositoryRolePermissions {
			get {
				if (m_RepositoryRolePermissions == null && this.Identification () != System.Guid.Empty) {
					m_RepositoryRolePermissions = this.Root ().Factory.CreateRepositoryRolePermissions (this, this.IsReadOnly);
					m_RepositoryRolePermissions.Init (WC_PREFIX + "IDRepositoryRole='" + this.Identification ().ToString ().ToUpper () + "'", !IsNew);
				}

				return m_RepositoryRolePermissions;
			}
		}
		#endregion
	}
}
