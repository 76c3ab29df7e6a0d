/*
 * Maps one row of a role table, keyed by ID and linked to a reporting through IDProjectOrModel,
 * onto a tree object with Name, Description and ChildOrder. RefreshMember copies a DataRow into
 * the fields, and UpdateMember writes them back into a value array by column name. The property
 * setters go through CanChange and SetChanged so the base class can track edits. Three child
 * collections (settings, authorization objects, permissions) are built lazily from this role's ID,
 * then refreshed, unloaded and saved along with the role. Clear drops them so the next getter
 * rebuilds them.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tree;
using DataObject = AlnoLix.Tree.DataObjectBase;

namespace AlnoLix.Tree
{
	public class ReportingRole : DataObjectBase
	{
		
		#region Member Names
		
		internal const string CLASSNAME = "ReportingRole";
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";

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
		/// <summary>
		/// These five names match exactly the columns that RefreshMember reads and UpdateMember
		/// writes.
		/// </summary>
		internal override StringCollection DataMembers ()
		{
			return new System.Collections.Specialized.StringCollection () { 
				MEMBER_ID, 
				MEMBER_IDPROJECTORMODEL, 
				MEMBER_NAME, 
				MEMBER_DESCRIPTION, 
				MEMBER_CHILDORDER};
		}
		
		#endregion  

		#region Attributes
		
		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private String m_Name = String.Empty;
		private String m_Description;
		/// <summary>
		/// Holds an instance from construction, so code here calls SetNull and Value on it without
		/// a null check; Clear and RefreshMember reuse this same instance rather than replacing it.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		/// <summary>
		/// The three child collections stay null until their getter first runs with a non-empty ID,
		/// and every method that uses them checks for null first.
		/// </summary>
		private ReportingRoleSettings m_ReportingRoleSettings;
		private ReportingRoleAuthorizationObjects m_RoleAuthorizationObjects;
		private ReportingRolePermissions m_RolePermissions;
		
		#endregion

		#region Constructor
		
		protected internal ReportingRole (DataCollectionBase Parent, System.Boolean ReadOnly): base(Parent, ReadOnly)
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
		/// Does nothing while the ID is empty. Otherwise it forces a reload only of child
		/// collections already created; ones never requested stay null and load fresh on first
		/// access.
		/// </summary>
		protected override void RefreshCollections ()
		{
			if (this.ID == System.Guid.Empty) {
				return;
			}

			if (m_ReportingRoleSettings != null) {
				m_ReportingRoleSettings.ForceRefresh ();
			}
			if (m_RoleAuthorizationObjects != null) {
				m_RoleAuthorizationObjects.ForceRefresh ();
			}
			if (m_RolePermissions != null) {
				m_RolePermissions.ForceRefresh ();
			}
		}

		protected override bool MakeNameUnique ()
		{
			return false;
		}

		/// <summary>
		/// Resets the fields to the defaults a new instance has and drops the child collections, so
		/// the next getter call recreates them with a fresh filter; m_ID is not touched here.
		/// </summary>
		protected internal override void Clear ()
		{
			base.Clear ();
			m_IDProjectOrModel = System.Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_ChildOrder.SetNull ();
			this.m_ReportingRoleSettings = null;
			this.m_RoleAuthorizationObjects = null;
			this.m_RolePermissions = null;
		}
		#endregion Constructor
		
		#region  Persistance
		
		internal override bool SupportLazyLoading ()
		{
			return false;
		}

		/// <summary>
		/// Description and ChildOrder accept DBNull and become null, but Name is cast straight to
		/// string, so the row must carry a non-null Name; both GUID columns go through their string
		/// form into DWConvertion.ToGuid.
		/// </summary>
		internal override void RefreshMember (System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString ());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString ());
			m_Name = (System.String) dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (System.String) dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}
			if (!(dr[MEMBER_CHILDORDER] is System.DBNull)) {
				m_ChildOrder.Value = Convert.ToDouble (dr[MEMBER_CHILDORDER]);
			} else {
				m_ChildOrder.SetNull ();
			}
		}

		/// <summary>
		/// Each value goes to the slot of its column found by name, so dt must contain all five
		/// names, since IndexOf returns -1 for a missing one. A null ChildOrder is written as
		/// DBNull.Value, while a null Description is stored as a plain null.
		/// </summary>
		protected override void UpdateMember (System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]  = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)]  = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]  = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]  = m_Description;
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)]  = m_ChildOrder.Value;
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
				if (m_ReportingRoleSettings != null) {
					m_ReportingRoleSettings.UnloadLazyProperties (recursive);
				}
				if (m_RoleAuthorizationObjects != null) {
					m_RoleAuthorizationObjects.UnloadLazyProperties (recursive);
				}
				if (m_RolePermissions != null) {
					m_RolePermissions.UnloadLazyProperties (recursive);
				}
			}
		}
		/// <summary>
		/// Saves the role itself first when it is checked out or new, then the child collections
		/// filtered by its ID. Authorization objects and permissions are saved whenever they are
		/// loaded, but settings only when recursive is true. The first failure returns false and
		/// skips every later step, and an invalid role saves nothing yet returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update (throwException)) {
						return false;
					}
				}
				if (m_RoleAuthorizationObjects != null) {
					if (!m_RoleAuthorizationObjects.UpdateChilds (recursive, throwException)) {
						return false;
					}
				}
				if (recursive && m_ReportingRoleSettings != null) {
					if (!m_ReportingRoleSettings.UpdateChilds (recursive, throwException)) {
						return false;
					}
				}
				if (m_RolePermissions != null) {
					if (!m_RolePermissions.UpdateChilds (recursive, throwException)) {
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
        public ReportingRoles Parent
        {
            get
            {
                OnAccess();
                return (ReportingRoles)m_Parent;
            }
        }
        public ReportingRoleHistories History
        {
            get
            {
                // Builds a new history collection on every access instead of caching one.
                ReportingRoleHistories History = this.Root().Factory.CreateReportingRoleHistories(this.Root(), this);
                return History;
            }
        }

		/// <summary>
		/// Reads and sets the raw IDProjectOrModel value with no OnAccess, CanChange or SetChanged
		/// call, unlike the Reporting setter.
		/// </summary>
		public System.Guid ReportingID {
			get { return m_IDProjectOrModel; }
			internal set { m_IDProjectOrModel = value; }
		}

		/// <summary>
		/// Looks the reporting up in the root cache first. On a miss it builds a fresh Reportings
		/// collection filtered by ID and returns the entry for that key. For ID
		/// 0f8fad5b-d9cb-469f-a165-70867728950e the filter is WC_PREFIX followed by
		/// ID='0F8FAD5B-D9CB-469F-A165-70867728950E'. An empty link throws instead of returning
		/// null.
		/// </summary>
		public Reporting Reporting {
			get {
				if (m_IDProjectOrModel != System.Guid.Empty) {
					ITreeBase obj = this.Root ().Cache.GetObject (m_IDProjectOrModel);
					if (obj is Reporting) {
						return (Reporting)obj;
					}

					Reportings objColl = this.Root ().Factory.CreateReportings (null, this.IsReadOnly);
					objColl.Init (WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString ().ToUpper () + "'");
					return objColl[m_IDProjectOrModel];
				} else {
 					throw new EmptyMemberPropertyException (this.ObjectType (), this.Identification (), "Reporting");
				}
			}
			// Accepts only a non-null reporting from the same Root; null or a foreign root throws
			// before the field changes. If CanChange refuses, the value is dropped and SetChanged
			// is not called.
			set {
                if (Root().AllowSetterToRefreshMember)
                {
					OnAccess ();
				}
				if (CanChange (true)) {
					if (value != null) {
						if (Root () == value.Root ()) {
							m_IDProjectOrModel = value.Identification ();
						} else {
							throw new InconsistentMemberPropertyException (InconsistentMemberPropertyException.Property.Root, ObjectType (), Root ().CosID, value.Root ().CosID);
						}
                    }
                    else
                    {
						throw new DWCoreEmptyArgumentException ("Reporting");
					}
					SetChanged ();
				}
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
		/// The getter hands out the stored instance itself, so changes made through its Value
		/// bypass CanChange and SetChanged; only assigning a new DoubleValue through the setter
		/// marks the role changed.
		/// </summary>
		public DoubleValue ChildOrder {
			get { 
				OnAccess ();
				return m_ChildOrder;
 
			}
			set {
                if (Root().AllowSetterToRefreshMember)
                {
					OnAccess ();
				}
				if (CanChange (true)) {
					m_ChildOrder = value;
					SetChanged ();
				}
			}
		}
		/// <summary>
		/// Returns null while the role has an empty ID. Otherwise the collection is created once,
		/// filtered on IDRole equal to this role's upper-case ID, and Init gets false for a new
		/// role and true for a stored one. The two getters below follow the same pattern.
		/// </summary>
		public ReportingRoleSettings ReportingRoleSettings {
			get {
				if (m_ReportingRoleSettings == null && this.Identification () != System.Guid.Empty) {
					m_ReportingRoleSettings = this.Root ().Factory.CreateReportingRoleSettings (this, this.IsReadOnly);
					m_ReportingRoleSettings.Init (WC_PREFIX + "IDRole='" + this.Identification ().ToString ().ToUpper () + "'", !IsNew);
				}

				return m_ReportingRoleSettings;
			}
		}
		public ReportingRoleAuthorizationObjects ReportingRoleAuthorizationObjects {
			get {
				if (m_RoleAuthorizationObjects == null && this.Identification () != System.Guid.Empty) {
					m_RoleAuthorizationObjects = this.Root ().Factory.CreateReportingRoleAuthorizationObjects (this, this.IsReadOnly);
					m_RoleAuthorizationObjects.Init (WC_PREFIX + "IDRole='" + this.Identification ().ToString ().ToUpper () + "'", !IsNew);
				}

				return m_RoleAuthorizationObjects;
			}
		}
		public ReportingRolePermissions ReportingRolePermissions {
			get {
				if (m_RolePermissions == null && this.Identification () != System.Guid.Empty) {
					m_RolePermissions = this.Root ().Factory.CreateReportingRolePermissions (this, this.IsReadOnly);
					m_RolePermissions.Init (WC_PREFIX + "IDRole='" + this.Identification ().ToString ().ToUpper () + "'", !IsNew);
				}

				return m_RolePermissions;
			}
		}
		#endregion
	}
}
