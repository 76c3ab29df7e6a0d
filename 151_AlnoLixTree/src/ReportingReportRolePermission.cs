namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Specialized;

	using AlnoLix.Tools;
	using AlnoLix.Tools.Log;
	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// Link row tying one report, one role and one permission together. The report is kept in the
	/// IDFolderReport column and the role in IDModelRole.
	/// </summary>
	public class ReportingReportRolePermission:DataObjectBase
	{
		internal const string CLASSNAME = "ReportingReportRolePermission";
		/// <summary>
		/// ObjectType and ObjectName both return this value, not CLASSNAME, so filters and type
		/// checks go by this string.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
		internal const bool OBJECTGROUP_SSO = false;

		#region Members Declaration

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDMODELROLE = "IDModelRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";

		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDModelRole;
		private Guid m_IDPermission;

		#endregion // Members Declaration

		#region Properties Declaration

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDFolderReport
        {
            get { return MEMBER_IDFOLDERREPORT; }
        }

        public static string Property_IDModelRole
        {
            get { return MEMBER_IDMODELROLE; }
        }

        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }

		#endregion // Properties Declaration

		#region Implemented Abstract Methods

		/// <summary>
		/// Must list the same columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection	coll = new StringCollection()
									   {
										   MEMBER_ID, 
										   MEMBER_IDFOLDERREPORT, 
										   MEMBER_IDMODELROLE, 
										   MEMBER_IDPERMISSION
										   };
			return coll;
		}

		#endregion // Implemented Abstract Methods

		#region Collection Constructor

		protected internal ReportingReportRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{}

		#endregion // Collection Constructor

		#region Public Methods Implementation

		public override Guid Identification() 
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID=ID;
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
		/// There is no name member, so the name is always empty and MakeNameUnique has nothing to
		/// do.
		/// </summary>
		public override string IdentificationName() 
		{
			return string.Empty;
		}

		public override string ObjectType() 
		{
			return OBJECT_TYPE;
		}

        /// <summary>
        /// Static method to return the Object Name used in a WHERE CLAUSE
        /// </summary>
        /// <returns>Object Name</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

		protected override void RefreshCollections()
		{
			if (ID!=Guid.Empty) {
			}
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Only the three link IDs are reset here; m_ID is not touched by this override.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport=Guid.Empty;
			m_IDModelRole=Guid.Empty;
			m_IDPermission=Guid.Empty;
		}

		/// <summary>
		/// All four members come in through RefreshMember, so nothing is left to load later.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}


		#endregion // Public Methods Implementation

		#region Private Methods Implementation

		internal override void RefreshMember(DataRow dr)
		{
			// Each column must be present in the row, or the DataRow indexer throws.
			m_ID=DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport=DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDModelRole=DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
			m_IDPermission=DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}

		/// <summary>
		/// IndexOf returns -1 for a missing column, so the table must hold all four columns or the
		/// array write throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)]=m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)]=m_IDModelRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)]=m_IDPermission;

		}

		protected override void UpdateMemberFinished()
		{}

		#endregion // Private Methods Implementation

		#region Lazy Loading implementation

		protected override void LoadLazy(DataRow dr, bool refresh) 
		{
			if (! IsValid){
				return;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		#endregion // Lazy Loading implementation

		#region Cascade methods

		/// <summary>
		/// Writes only objects that are valid and either checked out or new; any other state counts
		/// as success. There are no child collections, so recursive has no effect.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					// False comes back only when Update fails without throwing, which depends on
					// throwException.
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}

		#endregion // Cascade methods

		#region Public Properties

		public Guid ID 
		{ 
			get
			{
				return m_ID;
			}
		}

		public ReportingReportRolePermissions Parent 
		{
			get
			{
				OnAccess();
				return (ReportingReportRolePermissions)m_Parent;
			}
		}

		public ReportingReportRolePermissionHistories History
		{
			get
			{
				ReportingReportRolePermissionHistories result;

				// A new history collection is built on every read, so keep the result rather than
				// reading the property in a loop.
				result = this.Root().Factory.CreateReportingReportRolePermissionHistories(this.Root(), this);
				
				return result;
			}
		}

		#endregion // Public Properties

		#region Referenced Object Member ReportingReportID

		/// <summary>ID Member for ReportingReportRolePermission ReportingReport Association</summary>
		public Guid ReportingReportID
		{
			get
			{
				return m_IDFolderReport;
			}
			// Stores the ID without CanChange or SetChanged, so the object is not marked as
			// changed.
			internal set
			{
				m_IDFolderReport=value;
			}
		}

		/// <summary>
		/// <para>Getter/Setter for External Association Property to/from ReportingReport</para>
		/// <para>Referential integrity is checked by the Server at Update Time</para>
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">Raised when trying to access a parent not set</exception>
		/// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">When setting the property a blank ReportingReport has been passed as argument</exception>
		/// <exception cref="AlnoLix.Tree.InconsistentMemberPropertyException">
		///		When setting the property a ReportingReport has been passed as argument that is not of the same server
		/// </exception>
		/// <remarks>Opening the Getter will break caching only if object (referenced) not already cached</remarks>
		public ReportingReport ReportingReport
		{
			get
			{
				// An empty ID means no report is linked and ends in EmptyMemberPropertyException.
				if (m_IDFolderReport!=Guid.Empty) {
					// Look for a cached object
					ITreeBase	ao=this.Root().Cache.GetObject(m_IDFolderReport);
					if (ao is ReportingReport) {
						return (ReportingReport)ao;
					}
					
					ReportingReports coll;
					// Object not found: Refetch it from Cosmos and cache it
					coll=this.Root().Factory.CreateReportingReports(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
					// The result is whatever that collection's Guid indexer gives when the server
					// returns no such row.
					return coll[m_IDFolderReport];
				} 
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
			}
			set
			{
				// This object is refreshed before the change only when the root allows setters to
				// do so.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// When CanChange is false the value is ignored and nothing is marked as changed.
				if (CanChange(true)) {
					if (value!=null) {
						// Only the report's ID is stored. The report must share this root, because
						// the getter resolves the ID through this root's cache and factory.
						if (this.Root()==value.Root()) {
							m_IDFolderReport=value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("ReportingReport");
					}
					// Reached only after the ID was stored. Null and foreign-root values throw
					// before this point.
					SetChanged();
				}
			}
		}

		#endregion // Referenced Object Member ReportingReportID

		#region Referenced Object Member ReportingRoleID

		/// <summary>ID Member for ReportingReportRolePermission ReportingRole Association</summary>
		public Guid ReportingRoleID
		{
			get
			{
				return m_IDModelRole;
			}
			// Like ReportingReportID, this bypasses CanChange and SetChanged.
			internal set
			{
				m_IDModelRole=value;
			}
		}

		/// <summary>
		/// <para>Getter/Setter for External Association Property to/from ReportingRole</para>
		/// <para>Referential integrity is checked by the Server at Update Time</para>
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">Raised when trying to access a parent not set</exception>
		/// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">When setting the property a blank ReportingRole has been passed as argument</exception>
		/// <exception cref="AlnoLix.Tree.InconsistentMemberPropertyException">
		///		When setting the property a ReportingRole has been passed as argument that is not of the same server
		/// </exception>
		/// <remarks>Opening the Getter will break caching only if object (referenced) not already cached</remarks>
		public ReportingRole ReportingRole
		{
			get
			{
				if (m_IDModelRole!=Guid.Empty) {
					// Look for a cached object
					ITreeBase	ao=this.Root().Cache.GetObject(m_IDModelRole);
					if (ao is ReportingRole) {
						return (ReportingRole)ao;
					}
					
					ReportingRoles coll;
					// Object not found: Refetch it from Cosmos and cache it
					coll=this.Root().Factory.CreateReportingRoles(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper() + "'");
					return coll[m_IDModelRole];
				} 
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// Same rules as the report setter: null or another root throws, and a refused
				// change is ignored.
				if (CanChange(true)) {
					if (value!=null) {
						if (this.Root()==value.Root()) {
							m_IDModelRole=value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("ReportingRole");
					}
					SetChanged();
				}
			}
		}

		#endregion // Referenced Object Member ReportingRoleID

		#region Referenced Object Member PermissionID

		/// <summary>ID Member for ReportingReportRolePermission Permission Association</summary>
		public Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			}
			// Like the other ID setters, this does not mark the object as changed.
			internal set
			{
				m_IDPermission=value;
			}
		}

		/// <summary>
		/// <para>Getter/Setter for External Association Property to/from Permission</para>
		/// <para>Referential integrity is checked by the Server at Update Time</para>
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">Raised when trying to access a parent not set</exception>
		/// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">When setting the property a blank Permission has been passed as argument</exception>
		/// <exception cref="AlnoLix.Tree.InconsistentMemberPropertyException">
		///		When setting the property a Permission has been passed as argument that is not of the same server
		/// </exception>
		/// <remarks>Opening the Getter will break caching only if object (referenced) not already cached</remarks>
		public Permission Permission
		{
			get
			{
				if (m_IDPermission!=Guid.Empty) {
					// Look for a cached object
					ITreeBase	ao=this.Root().Cache.GetObject(m_IDPermission);
					if (ao is Permission) {
						return (Permission)ao;
					}
					
					Permissions coll;
					// Object not found: Refetch it from Cosmos and cache it
					coll=this.Root().Factory.CreatePermissions(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
					return coll[m_IDPermission];
				} 
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true)) {
					if (value!=null) {
						if (this.Root()==value.Root()) {
							m_IDPermission=value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
				}
			}
		}

		#endregion // Referenced Object Member PermissionID

	}
}
