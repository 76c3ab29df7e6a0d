namespace AlnoLix.Tree {
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Security.Cryptography;
    using ZalneZa.Common;
    using AlnoLix.Common;
    using AlnoLix.Tools;
    using AlnoLix.ServerAPI.Database;

    /// <summary>
    /// Generated Object class for member property handling.
    /// </summary>
    public class ProjectRegisterredRolePermission : DataObjectBase {
		#region private declarations
		/// <summary>
		/// CLASSNAME and OBJECT_TYPE differ; exception messages and ObjectName use OBJECT_TYPE.
		/// </summary>
		internal const string CLASSNAME = "ProjectRegisterredRolePermission";
		
		internal const string OBJECT_TYPE = "RegisterredModelRolePermission";

		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLEPERM = "IDRolePerm";
		internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";






		private ObjectId _id;

		/// <summary>
		/// property for the MEMBER_ID
		/// </summary>
		private Guid m_ID;
		/// <summary>
		/// property for the MEMBER_IDROLEPERM
		/// </summary>
		private Guid m_IDRolePerm;
		/// <summary>
		/// property for the MEMBER_IDREGISTERREDAPPLICATION
		/// </summary>
		private Guid m_IDRegisterredApplication;

		#endregion

				#region public constants
		/// <summary>
		/// Class property for the property MEMBER_ID
		/// </summary>
		public static string Property_ID {
			get 
			{
				return MEMBER_ID;
			}
		}

		/// <summary>
		/// Class property for the property MEMBER_IDROLEPERM
		/// </summary>
		public static string Property_IDRolePerm {
			get 
			{
				return MEMBER_IDROLEPERM;
			}
		}

		/// <summary>
		/// Class property for the property MEMBER_IDREGISTERREDAPPLICATION
		/// </summary>
		public static string Property_IDRegisterredApplication {
			get 
			{
				return MEMBER_IDREGISTERREDAPPLICATION;
			}
		}
		#endregion
		#region implementation of abstract DataObjectBase members


	    internal override StringCollection DataMembers()
		{
				// These names must match both the DataRow columns read in RefreshMember and the
				// table columns written in UpdateMember.
				return new StringCollection() {MEMBER_ID,MEMBER_IDROLEPERM,MEMBER_IDREGISTERREDAPPLICATION};
		}

				#endregion


		#region constructor
		protected internal ProjectRegisterredRolePermission(DataCollectionBase<ProjectRegisterredRolePermission> Parent, bool ReadOnly): base(Parent, ReadOnly) 
		{
		}		
		#endregion
				#region abstract class memner implementation
		/// <summary>
		/// The unique identification for the Project RegisterredRolePermission
		/// </summary>
		/// <returns>Returns the Identification property.</returns>
		public override Guid Identification() {return m_ID;}
		
		internal override void Identification(Guid ID) {m_ID = ID;}

		/// <summary>
		/// Overridden
		/// </summary>
		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}

		internal override bool IsSsoMember() {
			return false;
		}

		internal override bool MultipleParentType() {
			return true;
		}

		/// <summary>
		/// Get the name (key property) of the object
		/// Used in the generation of exception messages
		/// </summary>
		/// <returns>Returns the object name</returns>
		public override string IdentificationName() {
			// This type has no name key, so exception messages carry an empty name.
			return "";
		}
		/// <summary>
		/// Get the name of the object (class)
		/// Used in the generation of exception messages
		/// </summary>
		/// <returns>Returns the object name</returns>
		public override string ObjectType() {
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Get the class name of the object
		/// Used in the generation of exception messages
		/// </summary>
		/// <returns>Returns the object name</returns>
		public static string ObjectName() {
			return OBJECT_TYPE;
		}

		
		/// <summary>
		/// Clear all member collections.
		/// </summary>
		protected override void RefreshCollections() {
		}

		#endregion
		#region abstract data object base implementation

		/// <summary>
		/// Overridden
		/// </summary>
		protected override bool MakeNameUnique() {
			return false;
		}
	
		/// <summary>
		/// Clear all property variables and the member collections.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			
			// m_ID is not reset here, so the object keeps its identity after Clear.
			m_IDRolePerm = Guid.Empty;
			m_IDRegisterredApplication = Guid.Empty;
		}
		
		internal override bool SupportLazyLoading() {
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// All three keys are converted through their string form; the row must contain every
			// column.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRolePerm = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
			m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
		}
		
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
		{
			// Column positions are looked up by name, so the table's column order does not matter,
			// but each column must exist.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
			arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
		}

		protected override void UpdateMemberFinished()
		{
		}
		


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}
		

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{		
			// Only valid objects that are checked out or new are written; others report success
			// without saving.
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					// A failed save returns false, unless Update throws itself when asked to.
					if(!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		#endregion
		#region properties

		/// <summary>
		/// Get the ID
		/// </summary>
		public Guid ID
		{ 
			get
			{
				return m_ID;
			}
		}

		#endregion
		/// <summary>
		/// Returns the Oid of the current instance
		/// </summary>
		public ObjectId Oid
		{
			get 
			{
				// The ObjectId is created once and cached; it reflects m_ID at first access, so
				// later ID changes do not update it.
				return _id ?? (_id = new ObjectId(this.m_ID));
			}
		}
		
		public ProjectRegisterredRolePermissionHistories History { 
			get
			{
				// A new history collection is built on every access.
				var history = Root().Factory.CreateProjectRegisterredRolePermissionHistories(Root(), this);
				return history;
			}
		}

		/// <summary>
		/// The object id of the referenced ProjectRolePermission.
		/// </summary>
		public Guid ProjectRolePermissionID {
			get {
				return m_IDRolePerm;
			}
			internal set {
				m_IDRolePerm = value;
			}
		}

		/// <summary>
		/// Direct getter/setter of the referenced ProjectRolePermission.
		/// </summary>
		public ProjectRolePermission ProjectRolePermission {
			get {
				
				// An empty ID means no reference; the getter throws rather than returning null.
				if (m_IDRolePerm != Guid.Empty)
				{
					// The root cache is checked first; a miss falls back to a single-row database
					// query by the upper-cased ID.
					ITreeBase obj = Root().Cache.GetObject(m_IDRolePerm);
					if (obj is ProjectRolePermission) {
						return (ProjectRolePermission)obj;
					} else {
						ProjectRolePermissions Collection = Root().Factory.CreateProjectRolePermissions(null, IsReadOnly);
						Collection.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
						return Collection[m_IDRolePerm];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectRolePermission");
			}
			set {
				// Whether the setter may reload the object first depends on the root setting.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// When CanChange is false the assignment is silently skipped.
				if (CanChange(true))
				{
					if (value != null)
					{
						// Objects from another root are rejected, so a reference never crosses
						// roots.
						if (Root() == value.Root())
						{
							m_IDRolePerm = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("ProjectRolePermission");
					}
					// Marked as changed only after a successful assignment; null or a foreign root
					// throws first.
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// The object id of the referenced RegisterredApplication.
		/// </summary>
		public Guid RegisterredApplicationID {
			get {
				return m_IDRegisterredApplication;
			}
			internal set {
				m_IDRegisterredApplication = value;
			}
		}

		/// <summary>
		/// Direct getter/setter of the referenced RegisterredApplication.
		/// </summary>
		public RegisterredApplication RegisterredApplication {
			get {
				
				// An empty ID throws instead of returning null.
				if (m_IDRegisterredApplication != Guid.Empty)
				{
					// The cache is checked first; on a miss the application is loaded by its
					// upper-cased ID.
					ITreeBase obj = Root().Cache.GetObject(m_IDRegisterredApplication);
					if (obj is RegisterredApplication) {
						return (RegisterredApplication)obj;
					} else {
						RegisterredApplications Collection = Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
						Collection.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
						return Collection[m_IDRegisterredApplication];
					}
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
			}
			set {
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// When CanChange is false the value is silently ignored.
				if (CanChange(true))
				{
					if (value != null)
					{
						// The referenced application must share this object's root.
						if (Root() == value.Root())
						{
							m_IDRegisterredApplication = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("RegisterredApplication");
					}
					SetChanged();
				}
			}
		}
	}
}
