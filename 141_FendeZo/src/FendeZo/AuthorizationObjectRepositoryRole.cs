/*
 * Links one repository role to one authorization object by holding three GUIDs: its own ID and the
 * ID of each referenced object. RefreshMember fills these GUIDs from a DataRow, and UpdateMember
 * writes them back into a row array by column position, loading lazy properties first if they are
 * not loaded yet. The RepositoryRole and AuthorizationObject getters turn a stored GUID into an
 * object by building a collection from the root's factory, filtered on that ID. Their setters
 * store only the referenced object's identification, after checking that it shares this object's
 * root. Any failure inside these properties is rethrown as a COMTreeException.
 */
namespace FendeZo
{
	/// <summary>
	/// Map of authorization object to repository role
	/// </summary>
	[System.Runtime.InteropServices.Guid("0dd42dbb-1234-4848-9e8e-2dc1e3709a13"), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.ComVisible(true), System.ComponentModel.Description("Map of authorization object to repository role")]
	public class AuthorizationObjectRepositoryRole : DataObjectBase
	{

#region "constructor"

		internal const string OBJECT_TYPE = "AuthorizationObjectRepositoryRole";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These column names must match the DataTable columns read in RefreshMember and written in
		/// UpdateMember.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPOSITORYROLE = "IDRepositoryRole";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";


		//
		// factory / constructor
		//


		protected internal AuthorizationObjectRepositoryRole(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

#endregion

		[System.Runtime.InteropServices.ComVisible(false)]
		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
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

		//NOTE: CODEGEN: add memberproperties to declaration used by Tablecolumn
		private System.Guid m_ID;
		private System.Guid m_IDRepositoryRole;
		private System.Guid m_IDAuthorizationObject;

		[System.Runtime.InteropServices.ComVisible(false)]
		public override string IdentificationName()
		{
			// The link has no name field, so an empty string is returned.
			return string.Empty;
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public override string ObjectType()
		{
			return AuthorizationObjectRepositoryRole.OBJECT_TYPE;
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public static string ObjectName()
		{
			return AuthorizationObjectRepositoryRole.OBJECT_TYPE;
		}


		protected override void RefreshCollections()
		{
		}

#region Object name

		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear()
		{

			base.Clear();
			// Guid.Empty marks a reference as unset, so after Clear both getters throw
			// EmptyMemberPropertyException; m_ID is not reset here.
			m_IDRepositoryRole = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;

		}


		internal override void RefreshMember(System.Data.DataRow dr)
		{
			//NOTE: CODEGEN: Translate database member to assigned object member
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Each column value goes through its string form into ToGuid, so the columns can hold
			// GUIDs in either typed or text form.
			m_IDRepositoryRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLE].ToString());
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}


		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded()) {
				// Lazy properties are loaded before the row is written, so their values reach
				// storage.
				LoadLazyProperties(true);
			}

			//NOTE: CODEGEN: Translate assigned object member to database member
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			// Each value lands in the array slot at its column's index, so arr must be sized to
			// dt's columns; IndexOf gives -1 for a missing column.
			arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLE)] = m_IDRepositoryRole;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{

			// There are no lazy members to load, so this method does nothing even when the object
			// is valid.
			if (!IsValid)
				return;

		}

		/// <summary>
		/// With no child collections, only this object is saved, and only when it is valid and
		/// either checked out or new; recursive is ignored. False comes back only when Update
		/// fails, and every other case counts as success.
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

		// Access to membervariables
	   public string ID
		{
			[System.Runtime.InteropServices.DispId(50000), System.ComponentModel.Description("read-only ID of the data object")]
			get
			{
				return m_ID.ToString();
			}
		}

		public AuthorizationObjectRepositoryRoles Parent
		{
			[System.Runtime.InteropServices.DispId(50001), System.ComponentModel.Description("Returns the parent object.")]
			get
			{
				OnAccess();
				return (AuthorizationObjectRepositoryRoles)m_Parent;
			}
		}

	   public AuthorizationObjectRepositoryRoleHistories History
	   {
		   [System.Runtime.InteropServices.DispId(50002), System.ComponentModel.Description("return the AuthorizationObjectRepositoryRoleHistories collection")]
		   get
		   {
			   try
			   {

				   // A new history collection is built on each access, so callers get fresh data
				   // but should not expect the same instance twice.
				   AuthorizationObjectRepositoryRoleHistories history = new AuthorizationObjectRepositoryRoleHistories(Root);

				   history.Init(this);

				   return history;

			   }
			   catch (System.Exception exc)
			   {
				   throw new COMTreeException(exc);
			   }
		   }
	   }

		public RepositoryRole RepositoryRole
		{
			[System.Runtime.InteropServices.DispId(110), System.ComponentModel.Description("Referenced ID of the repository role")]
			get
			{
				try
				{
					if (m_IDRepositoryRole != System.Guid.Empty) {
						RepositoryRoles collection = Root.Factory.CreateRepositoryRoles(null, IsReadOnly);

						// The filter puts the GUID in upper case inside quotes after WC_PREFIX,
						// giving a clause of the form ID='XXXXXXXX-...'.
						collection.Init(WC_PREFIX + "ID='" + m_IDRepositoryRole.ToString().ToUpper() + "'");

						return collection.ItemByGuid(m_IDRepositoryRole);
					}
					// An unset reference throws here, and the catch below also wraps this
					// exception in a COMTreeException.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RepositoryRole");

				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
			set
			{
				try
				{
					// When CanChange returns false the setter does nothing, and SetChanged is not
					// called.
					if (CanChange(true)) {

						if (value != null) {
							if (Root == value.Root) {
								m_IDRepositoryRole = value.Identification();
							} else {
								// A referenced object from another root is rejected, and the
								// exception carries both CosIDs.
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
							}
						} else {
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("RepositoryRole");
						}


						// The object is marked changed only after the new GUID is stored, so
						// either exception path leaves the change flag untouched.
						SetChanged();
					}
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}

		public AuthorizationObject AuthorizationObject
		{
			[System.Runtime.InteropServices.DispId(120), System.ComponentModel.Description("Referenced ID of the authorization object")]
			get
			{
				try
				{
					// Same lookup pattern as RepositoryRole: filter a fresh collection by the
					// upper-case GUID, then fetch that item.
					if (m_IDAuthorizationObject != System.Guid.Empty) {
						AuthorizationObjects collection = Root.Factory.CreateAuthorizationObjects(null, IsReadOnly);

						collection.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");

						return collection.ItemByGuid(m_IDAuthorizationObject);
					}
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");

				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
			set
			{
				try
				{
					if (CanChange(true)) {

						if (value != null) {
							if (Root == value.Root) {
								m_IDAuthorizationObject = value.Identification();
							} else {
								throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root.CosID, value.Root.CosID);
							}
						} else {
							throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject");
						}


						SetChanged();
					}
				}
				catch (System.Exception exc)
				{
					throw new COMTreeException(exc);
				}
			}
		}
#endregion

	}

}
