namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Specialized;

	using AlnoLix.Tools;
	using AlnoLix.Tools.Log;
	using AlnoLix.ServerAPI.Database;

	/// <summary>
	/// Link row tying a role permission, kept in the IDRolePerm column, to a registered
	/// application, kept in IDRegisterredApplication.
	/// </summary>
	public class ReportingRegisterredRolePermission:DataObjectBase
	{
		internal const string CLASSNAME = "ReportingRegisterredRolePermission";
		/// <summary>
		/// ObjectType and ObjectName return this value rather than CLASSNAME, so keep both in step
		/// with it.
		/// </summary>
		internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;

		#region Members Declaration

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLEPERM = "IDRolePerm";
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

		private Guid m_ID;
		private Guid m_IDRolePerm;
		private Guid m_IDRegisterredApplication;

		#endregion // Members Declaration

		#region Properties Declaration

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDRolePerm
        {
            get { return MEMBER_IDROLEPERM; }
        }

        public static string Property_IDRegisterredApplication
        {
            get { return MEMBER_IDREGISTERREDAPPLICATION; }
        }

		#endregion // Properties Declaration

		#region Implemented Abstract Methods

		/// <summary>
		/// Must match the columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection	coll = new StringCollection()
									   {
										   MEMBER_ID, 
										   MEMBER_IDROLEPERM, 
										   MEMBER_IDREGISTERREDAPPLICATION
										   };
			return coll;
		}

		#endregion // Implemented Abstract Methods

		#region Collection Constructor

		protected internal ReportingRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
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
		/// There is no name member, so the name is always empty.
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
		/// Resets both link IDs; m_ID is not touched by this override.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRolePerm=Guid.Empty;
			m_IDRegisterredApplication=Guid.Empty;
		}

		/// <summary>
		/// Every member arrives through RefreshMember, so nothing is deferred.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}


		#endregion // Public Methods Implementation

		#region Private Methods Implementation

		internal override void RefreshMember(DataRow dr)
		{
			m_ID=DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRolePerm=DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
			m_IDRegisterredApplication=DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
		}

		/// <summary>
		/// IndexOf returns -1 for a missing column, so the table must contain all three columns or
		/// the array write throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)]=m_IDRolePerm;
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)]=m_IDRegisterredApplication;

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
		/// Writes only when the object is valid and either checked out or new; otherwise it reports
		/// success. No child collections exist, so recursive changes nothing.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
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

		public ReportingRegisterredRolePermissions Parent 
		{
			get
			{
				OnAccess();
				return (ReportingRegisterredRolePermissions)m_Parent;
			}
		}

		public ReportingRegisterredRolePermissionHistories History
		{
			get
			{
				ReportingRegisterredRolePermissionHistories result;

				// A new history collection is built on each read of History.
				result = this.Root().Factory.CreateReportingRegisterredRolePermissionHistories(this.Root(), this);
				
				return result;
			}
		}

		#endregion // Public Properties

		#region Referenced Object Member ReportingRolePermissionID

		/// <summary>ID Member for ReportingRegisterredRolePermission ReportingRolePermission Association</summary>
		public Guid ReportingRolePermissionID
		{
			get
			{
				return m_IDRolePerm;
			}
			// Sets the ID without CanChange or SetChanged, so the change is not tracked.
			internal set
			{
				m_IDRolePerm=value;
			}
		}

		/// <summary>
		/// <para>Getter/Setter for External Association Property to/from ReportingRolePermission</para>
		/// <para>Referential integrity is checked by the Server at Update Time</para>
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">Raised when trying to access a parent not set</exception>
		/// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">When setting the property a blank ReportingRolePermission has been passed as argument</exception>
		/// <exception cref="AlnoLix.Tree.InconsistentMemberPropertyException">
		///		When setting the property a ReportingRolePermission has been passed as argument that is not of the same server
		/// </exception>
		/// <remarks>Opening the Getter will break caching only if object (referenced) not already cached</remarks>
		public ReportingRolePermission ReportingRolePermission
		{
			get
			{
				// An empty ID means no role permission is linked and ends in
				// EmptyMemberPropertyException.
				if (m_IDRolePerm!=Guid.Empty) {
					// Look for a cached object
					ITreeBase	ao=this.Root().Cache.GetObject(m_IDRolePerm);
					if (ao is ReportingRolePermission) {
						return (ReportingRolePermission)ao;
					}
					
					ReportingRolePermissions coll;
					// Object not found: Refetch it from Cosmos and cache it
					coll=this.Root().Factory.CreateReportingRolePermissions(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
					return coll[m_IDRolePerm];
				} 
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRolePermission");
			}
			set
			{
				// OnAccess runs first only when the root allows setters to refresh the member.
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// A refused change is ignored without error. A null value throws
				// DWCoreEmptyArgumentException and a value from another root throws
				// InconsistentMemberPropertyException, both before SetChanged.
				if (CanChange(true)) {
					if (value!=null) {
						if (this.Root()==value.Root()) {
							m_IDRolePerm=value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("ReportingRolePermission");
					}
					SetChanged();
				}
			}
		}

		#endregion // Referenced Object Member ReportingRolePermissionID

		#region Referenced Object Member RegisterredApplicationID

		/// <summary>ID Member for ReportingRegisterredRolePermission RegisterredApplication Association</summary>
		public Guid RegisterredApplicationID
		{
			get
			{
				return m_IDRegisterredApplication;
			}
			// Like ReportingRolePermissionID, this is not tracked as a change.
			internal set
			{
				m_IDRegisterredApplication=value;
			}
		}

		/// <summary>
		/// <para>Getter/Setter for External Association Property to/from RegisterredApplication</para>
		/// <para>Referential integrity is checked by the Server at Update Time</para>
		/// </summary>
		/// <exception cref="AlnoLix.Tree.EmptyMemberPropertyException">Raised when trying to access a parent not set</exception>
		/// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">When setting the property a blank RegisterredApplication has been passed as argument</exception>
		/// <exception cref="AlnoLix.Tree.InconsistentMemberPropertyException">
		///		When setting the property a RegisterredApplication has been passed as argument that is not of the same server
		/// </exception>
		/// <remarks>Opening the Getter will break caching only if object (referenced) not already cached</remarks>
		public RegisterredApplication RegisterredApplication
		{
			get
			{
				if (m_IDRegisterredApplication!=Guid.Empty) {
					// Look for a cached object
					ITreeBase	ao=this.Root().Cache.GetObject(m_IDRegisterredApplication);
					if (ao is RegisterredApplication) {
						return (RegisterredApplication)ao;
					}
					
					RegisterredApplications coll;
					// Object not found: Refetch it from Cosmos and cache it
					coll=this.Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
					return coll[m_IDRegisterredApplication];
				} 
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				// Same setter rules as ReportingRolePermission; only the application's ID is kept.
				if (CanChange(true)) {
					if (value!=null) {
						if (this.Root()==value.Root()) {
							m_IDRegisterredApplication=value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("RegisterredApplication");
					}
					SetChanged();
				}
			}
		}

		#endregion // Referenced Object Member RegisterredApplicationID

	}
}
