using System;

namespace FendeZo

{
	using System.Runtime.InteropServices;
	using System.ComponentModel;

	/// <summary>
	/// A repository wide Role definition
	/// </summary>
	[Guid("d97eff61-b43b-4565-b7bf-cb05603b43c2")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Description("Repository wide definition of a Role")]
	public class RepositoryRole : DataObjectBase
	{
		/// <summary>
		/// This string is the object type sent to the data server to select rows and is shared by
		/// ObjectType and ObjectName.
		/// </summary>
		internal const string OBJECT_TYPE = "RepositoryRole";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		private System.Guid m_ID = System.Guid.Empty;
		private string m_Name = System.String.Empty;
		private string m_Description = null;
		private AuthorizationObjectRepositoryRoles m_AuthorizationObjectRepositoryRoles = null;
		private RepositoryRolePermissions m_RepositoryRolePermissions = null;

		#region 1. protected members of DataObjectBase

		/// <summary>
		/// prepares an instance of this class, that is not initialized yet
		/// </summary>
		protected internal RepositoryRole(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// returns the ID of the object
		/// </summary>
		[ComVisible(false)]
		public override Guid Identification() {
			return m_ID;
		}


		/// <summary>
		/// Sets the ID of the object
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// column name the holds the ID information within dt
		/// </summary>
		internal override string IdentificationColumn()
		{
			return RepositoryRole.MEMBER_ID;
		}

		/// <summary>
		/// returns true if the module is a sso module or false if not
		/// </summary>
		internal override bool IsSsoMember()
		{
			return RepositoryRole.OBJECTGROUP_SSO;
		}

		/// <summary>
		/// returns if the object can have parent of different types
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <summary>
		/// returns the name of the object
		/// </summary>
		[ComVisible(false)]
		public override string IdentificationName() {
			OnAccess();
			return m_Name;
		}


		/// <summary>
		/// returns the object type of this object
		/// </summary>
		[ComVisible(false)]
		public override string ObjectType() {
			return RepositoryRole.OBJECT_TYPE;
		}


		/// <summary>
		/// returns the object type string
		/// </summary>
		[ComVisible(false)]
		public static string ObjectName() {
			return RepositoryRole.OBJECT_TYPE;
		}


		/// <summary>
		/// called after children are saved
		/// </summary>
		protected override void RefreshCollections()
		{
			// An object whose ID is still empty has no child rows, so there is nothing to refresh.
			if (this.ID == System.Guid.Empty.ToString())
				return;
			// Child collections that were never read stay null and are skipped; they load fresh on
			// first access.
			if (m_AuthorizationObjectRepositoryRoles != null)
				this.m_AuthorizationObjectRepositoryRoles.ForceRefresh();
			if (m_RepositoryRolePermissions != null)
				this.m_RepositoryRolePermissions.ForceRefresh();
		}


		/// <summary>
		/// called before a new object is saved to check for unique name
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// Returning false leaves the name as it is when a new object is saved.
			return false;
		}


		/// <summary>
		/// Clears the object and puts it into the NEW state.
		/// For internal use only!
		/// </summary>
		protected internal override void Clear()
		{
			// The base is cleared first, then the fields go back to the same defaults the
			// declarations give.
			base.Clear ();
			m_Name = System.String.Empty;
			m_Description = null;
			// Dropping the child collections makes the next property access build them again for
			// the current ID.
			m_AuthorizationObjectRepositoryRoles = null;
			m_RepositoryRolePermissions = null;
		}


		/// <summary>
		/// needed to refresh member attributes 
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// The ID column goes through its text form into a Guid, so the column may hold a Guid
			// or a string.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Name is cast straight to string, so a DBNull in that column throws
			// InvalidCastException; only Description allows DBNull.
			m_Name = (string) dr[MEMBER_NAME];
			if (! (dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
		}

		/// <summary>
		/// needed for Update statement
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Lazy properties are loaded before writing the row so the update array does not hold
			// unloaded values.
			if ( ! LazyLoaded())
				LoadLazyProperties(true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null Description is written as null into the array for the Description column.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid)
			{
				//no lazy loading properties available. 
				//no more db access needed
			}
		}
		#endregion

		#region 2. internal members of DataObjectBase

		/// <summary>
		/// calls Update of all child members
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Only checked-out or new objects are written; children are still visited when
				// this object itself is unchanged.
				if (IsCheckedout || IsNew)
					if (! this.Update(throwException))
						return false;

                // Permissions are saved before authorization links, and the first failure stops
                // the rest.
                if ((recursive) && (m_RepositoryRolePermissions != null))
					if (!m_RepositoryRolePermissions.UpdateChilds(recursive, throwException))
						return false;
                if ((recursive) && (m_AuthorizationObjectRepositoryRoles != null))
					if (!m_AuthorizationObjectRepositoryRoles.UpdateChilds(recursive, throwException))
						return false;
			}
			// An invalid object reports true, so the caller carries on with its siblings.
			return true;
		}

		#endregion


		#region properties

		/// <summary>
		/// read-only ID of the data object
		/// </summary>
		[DispId(50000)]
		[Description("read-only ID of the data object")]
		public string ID {
			get { 
				return m_ID.ToString(); 
			}
		}


		/// <summary>
		/// Returns the parent object.
		/// </summary>
		[DispId(50001)]
		[Description("Returns the parent object.")]
		public RepositoryRoles Parent {
			get { 
				OnAccess();
                return (RepositoryRoles)m_Parent;
			}
		}

		/// <summary>
		/// return the RepositoryRoleHistories collection
		/// </summary>
		[DispId(50002)]
		[Description("return the RepositoryRoleHistories collection")]
		public RepositoryRoleHistories History {
			get {
                try
                {
                    // A new history collection is built on every read, so each access queries the
                    // database again.
                    RepositoryRoleHistories histories = new RepositoryRoleHistories(this.Root);
                    histories.Init(this);
                    return histories;
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
			}
		}
		
		/// <summary>
		/// unique name of the role
		/// Sets or returns the value of the Name-property.
		/// </summary>
		[DispId(100)]
		[Description("unique name of the role")]
		public string Name {
			get { 
				OnAccess();
				return m_Name;
			}
			set {
				// CanChange decides if a write is allowed; when it refuses, the value is dropped
				// without error.
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}


		/// <summary>
		/// Description of the role
		/// Sets or returns the value of the Description-property.
		/// </summary>
		[DispId(110)]
		[Description("Description of the role")]
		public string Description {
			get { 
				OnAccess();
				return m_Description;
			}
			set {
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns the main AuthorizationObjectRepositoryRoles collection.
		/// </summary>
		[DispId(100700)]
		[Description("Returns the main AuthorizationObjectRepositoryRoles collection.")]
		public AuthorizationObjectRepositoryRoles AuthorizationObjectRepositoryRoles{
			get {

				try
				{
					if (m_AuthorizationObjectRepositoryRoles == null)
					{
						// Until the role has an ID the collection stays null, and callers must
						// handle a null result.
						if (this.Identification() != System.Guid.Empty )
						{
							m_AuthorizationObjectRepositoryRoles = this.Root.Factory.CreateAuthorizationObjectRepositoryRoles(this, this.IsReadOnly);
							// The where-clause ties the children to this role by its upper-case
							// ID.
							m_AuthorizationObjectRepositoryRoles.Init(DataObjectBase.WC_PREFIX + "IDRepositoryRole='" + this.Identification().ToString().ToUpper() + "'");
						}
					}
					return m_AuthorizationObjectRepositoryRoles;
				}
				catch(Exception ex)
				{
                    throw new COMTreeException(ex);
				}

			}
		}

		/// <summary>
		/// Returns the main RepositoryRolePermissions collection.
		/// </summary>
		[DispId(112300)]
		[Description("Returns the main RepositoryRolePermissions collection.")]
		public RepositoryRolePermissions RepositoryRolePermissions{
			get {

				try
				{
					if (m_RepositoryRolePermissions == null)
					{
						if (this.Identification() != System.Guid.Empty )
						{
							m_RepositoryRolePermissions = this.Root.Factory.CreateRepositoryRolePermissions(this, this.IsReadOnly);
							// Same parent filter as the authorization links, built from the
							// upper-case role ID.
							m_RepositoryRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDRepositoryRole='" + this.Identification().ToString().ToUpper() + "'");
						}
					}
					return m_RepositoryRolePermissions;
				}
				catch(Exception ex)
				{
                    throw new COMTreeException(ex);
				}
			}
		}


		#endregion
	}
}
