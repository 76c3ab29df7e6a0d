using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>Is the builded <tt>DataObjet</tt> of ReportingBookFolderRolePermission.</summary>
	public class ReportingBookFolderRolePermission : DataObjectBase
	{
		// static references to DW repository.......................................
		internal const string CLASSNAME = "ReportingBookFolderRolePermission";
		/// <summary>
		/// ObjectType and ObjectName report "ReportingObjectRolePermission", not the class name.
		/// Lookups by type name must use this string.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// Column names differ from property names: IDFolderReport backs ReportingBookFolderID, and
		/// IDModelRole backs ReportingRoleID.
		/// </summary>
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDMODELROLE = "IDModelRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";


		// member accessors for DW repository.......................................
        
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
                

		internal override StringCollection DataMembers()
        {
			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDFOLDERREPORT,
				MEMBER_IDMODELROLE,
				MEMBER_IDPERMISSION
			};
        }


		// object constructor.......................................................

		// prevents direct creation, CreateObject should be used instead
		protected internal ReportingBookFolderRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		// gives identification of the object
		public override Guid Identification()
		{
			return m_ID;
		}

		// fix identification of the object (for internal use only)
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		// determines name of column used for identification
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		// determine if this class is supported by SSO
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		// determine if this class has multiple Parent types
		internal override bool MultipleParentType()
		{
			return true;
		}

		// gives internal name of identification of the object
		public override string IdentificationName()
		{
			return String.Empty;
		}

		// gives name of the object type
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		// gives object type name of the object
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		// refreshes all known collections dependent on this object
		protected override void RefreshCollections()
		{
		}

		// make the ObjectName unique
		protected override bool MakeNameUnique() 
		{
			return false;
		}

		// clears values of member variables
		protected internal override void Clear()
		{
			// The links are reset to Guid.Empty, which the reference getters treat as unset and
			// answer with EmptyMemberPropertyException.
			base.Clear();
			m_IDFolderReport = Guid.Empty;
			m_IDModelRole = Guid.Empty;
			m_IDPermission = Guid.Empty;
		}

		/// <summary>
		/// There are no lazy members because every column is read in RefreshMember. So LoadLazy,
		/// FreeUnchangedLazyProperties and UpdateMemberFinished have nothing to do.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		// update data member from DataRow
		internal override void RefreshMember(DataRow dr)
		{
			// No column has a DBNull branch, and all four links are treated as mandatory by their
			// getters.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDModelRole = DWConvertion.ToGuid(dr[MEMBER_IDMODELROLE].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}

		// fills data row with data from object members
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each column must exist in dt. IndexOf returns -1 for a missing one, and the
			// assignment then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELROLE)] = m_IDModelRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
		}

		protected override void UpdateMemberFinished()
		{
		}

		// loads lazy property values from datarow
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		// frees large lazy loaded properies that did not change
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		// update all modified objects (no specific Childs)
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written, and recursive is not used. The
				// method returns false only when Update fails without throwing.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
			}
			return true;
		}

		// internal member variables...............................................
		private Guid m_ID;

		private Guid m_IDFolderReport;

		private Guid m_IDModelRole;

		private Guid m_IDPermission;


        /// <summary>
		/// GUID identifier of item
		/// </summary>
		public Guid ID {
			get {
				return m_ID;
			}
		}

		// member properties........................................................

		/// <summary>Gives <tt>ReportingBookFolderRolePermissions</tt> Collection the object
		/// belongs to.</summary>
		public ReportingBookFolderRolePermissions Parent {
			get {
				OnAccess();
				return (ReportingBookFolderRolePermissions) m_Parent;
			}
		}

		/// <summary>Gives instance of  DataCollection of ItemsHistory..</summary>
		public ReportingBookFolderRolePermissionHistories History {
			get {
				// A new history collection is created on every read, so keep the result rather
				// than reading the property repeatedly.
				ReportingBookFolderRolePermissionHistories _CheckedData = this.Root().Factory.CreateReportingBookFolderRolePermissionHistories(this.Root(), this);
				return _CheckedData;
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #ReportingBookFolder ReportingBookFolder} for more work with object</p>
		/// </summary>
		public Guid ReportingBookFolderID {
			get {
				return m_IDFolderReport;
			}
			internal set {
				m_IDFolderReport = value;
			}
		}

		/// <summary>Reference to object on the <tt>ReportingBookFolder</tt> side of relation.<br>
		/// Mandatory property.</summary>
		public ReportingBookFolder ReportingBookFolder {
			get {
				// The cache is checked first. On a miss, a collection is loaded with a filter on
				// the upper-case ID text and indexed by ID. An empty ID throws because the link is
				// mandatory.
				if (m_IDFolderReport != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDFolderReport);
					if (_CheckedReference is AlnoLix.Tree.ReportingBookFolder)
					{
						return (ReportingBookFolder) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.ReportingBookFolders _CheckedDataSpecial = this.Root().Factory.CreateReportingBookFolders(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDFolderReport];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBookFolder");
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				// When CanChange refuses, the link is left as it was and SetChanged is not called.
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDFolderReport = value.Identification();
						} else {
							// The folder must come from the same Root, so a reference across roots
							// is rejected with an exception.
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingBookFolder");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #ReportingRole ReportingRole} for more work with object</p>
		/// </summary>
		public Guid ReportingRoleID {
			get {
				return m_IDModelRole;
			}
			internal set {
				m_IDModelRole = value;
			}
		}

		/// <summary>Reference to object on the <tt>ReportingRole</tt> side of relation.<br>
		/// Mandatory property.</summary>
		public ReportingRole ReportingRole {
			get {
				if (m_IDModelRole != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDModelRole);
					if (_CheckedReference is AlnoLix.Tree.ReportingRole)
					{
						return (ReportingRole) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.ReportingRoles _CheckedDataSpecial = this.Root().Factory.CreateReportingRoles(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelRole.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDModelRole];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDModelRole = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingRole");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// GUID identifier of  property.
		/// <p>See {@link #Permission Permission} for more work with object</p>
		/// </summary>
		public Guid PermissionID {
			get {
				return m_IDPermission;
			}
			internal set {
				m_IDPermission = value;
			}
		}

		/// <summary>Reference to object on the <tt>Permission</tt> side of relation.<br>
		/// Mandatory property.</summary>
		public Permission Permission {
			get {
				if (m_IDPermission != Guid.Empty) {
					ITreeBase _CheckedReference = this.Root().Cache.GetObject(m_IDPermission);
					if (_CheckedReference is AlnoLix.Tree.Permission)
					{
						return (Permission) _CheckedReference;
					}
					else
					{
						AlnoLix.Tree.Permissions _CheckedDataSpecial = this.Root().Factory.CreatePermissions(null, IsReadOnly);
						_CheckedDataSpecial.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
						return _CheckedDataSpecial[m_IDPermission];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDPermission = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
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
	}
}
