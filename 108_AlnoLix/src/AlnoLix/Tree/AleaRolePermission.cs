/*
 * Represents one row that joins a role to a permission, read and written through the column names
 * in the MEMBER_ constants. RefreshMember loads the three Guids from a DataRow, UpdateMember
 * writes them back into a column-ordered array, and Clear resets them. The AleaRole and Permission
 * properties look up the stored Guid in Root().Cache first; if it is not there, they initialize a
 * new collection filtered on that ID. The child collection of registered role permissions is
 * created on first access and is then included in refresh, lazy unloading and
 * UpdateWithChildCollections.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using ZalneZa.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class AleaRolePermission : DataObjectBase
	{
		internal const string CLASSNAME = "AleaRolePermission";
		internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";

		private ObjectId _id = null;

		private Guid m_ID;	
	private Guid m_IDRole;	
	private Guid m_IDPermission;	
	/// <summary>
	/// Null until AleaRoleRegisterredRolePermissions is first read with a non-empty ID; Clear sets
	/// it back to null so the next read rebuilds it.
	/// </summary>
	private AleaRegisterredRolePermissions m_RegisterredRolePermissions;	
	

		/// <summary>
		/// These expose the column names, so callers can refer to members without using the
		/// internal constants.
		/// </summary>
		static public string Property_ID { get { return MEMBER_ID; } }
		static public string Property_IDRole { get { return MEMBER_IDROLE; } }
		static public string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

			//--------------------------------------------------------------------------------
			internal override StringCollection DataMembers()
			{
				// The columns read by RefreshMember and written by UpdateMember; each name must
				// exist as a column of the table.
				return new StringCollection() { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDPERMISSION };
			}
			//--------------------------------------------------------------------------------
			protected internal AleaRolePermission(DataCollectionBase<AleaRolePermission> Parent, bool ReadOnly): base(Parent, ReadOnly)
			{        
			}
			//--------------------------------------------------------------------------------
			public override Guid Identification()
			{
				return m_ID;
			}
			//--------------------------------------------------------------------------------
			internal override void Identification(Guid ID)
			{
				m_ID = ID;
			}
            //--------------------------------------------------------------------------------
            internal override string IdentificationColumn()
            {
                return MEMBER_ID;
            }

			//--------------------------------------------------------------------------------
			internal override bool IsSsoMember()
			{
				return false;
			}

			//--------------------------------------------------------------------------------
			internal override bool MultipleParentType()
			{
				return true;
			}

            //--------------------------------------------------------------------------------
            public override string IdentificationName()
            {
                return "";
            }

            //--------------------------------------------------------------------------------
            public override string ObjectType()
            {
                return OBJECT_TYPE;
            }

			//--------------------------------------------------------------------------------
			static public string ObjectName()
			{
				return OBJECT_TYPE;
			}

			//--------------------------------------------------------------------------------
			protected override void RefreshCollections()
			{
				// An object without an ID has no stored children to reload. A child collection
				// that was never read stays null and is skipped.
				if (ID == Guid.Empty)
					return;

                if (m_RegisterredRolePermissions != null)
				m_RegisterredRolePermissions.ForceRefresh(); 
			}

			//--------------------------------------------------------------------------------
			protected override bool MakeNameUnique()
			{ 
			return false;
			}

			//--------------------------------------------------------------------------------
			protected internal override void Clear()
			{
				// m_ID is not touched, so the object keeps its identity after being cleared.
				base.Clear();
				m_IDRole = Guid.Empty;
				m_IDPermission = Guid.Empty;
				m_RegisterredRolePermissions = null;
			}

			//--------------------------------------------------------------------------------
			internal override bool SupportLazyLoading () 
			{
				return false; //there are no lazy members
			}

			//--------------------------------------------------------------------------------
			internal override void RefreshMember(DataRow dr)
			{
				// Each column value is turned into text before ToGuid converts it.
				m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
				m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
				m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
			}

			//--------------------------------------------------------------------------------
			protected override void UpdateMember(DataTable dt, ref object[] arr)
			{
				// Each column's position is looked up by name, so the column order in dt does not
				// matter. IndexOf returns -1 for a missing column, and indexing the array with -1
				// throws.
				arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
				arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
				arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
			}

			//--------------------------------------------------------------------------------
			protected override void UpdateMemberFinished()
			{
			}

			//--------------------------------------------------------------------------------
			protected override void LoadLazy(DataRow dr, bool refresh)
			{
				if (!this.IsValid)
				{
				}
			}

			//--------------------------------------------------------------------------------
			protected override void FreeUnchangedLazyProperties(bool recursive)
			{
				// Only a recursive unload reaches the child collection, and only if that
				// collection has already been created.
				if (recursive && m_RegisterredRolePermissions != null)
				{
					m_RegisterredRolePermissions.UnloadLazyProperties(true);
				}
			}

			//--------------------------------------------------------------------------------
			internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
			{
				// An invalid object writes nothing and reports success. Otherwise this object is
				// saved first, but only when it is checked out or new, and its children are saved
				// after it. Any failed step returns false at once, so later steps are not
				// attempted.
				if (this.IsValid)
				{
					if (this.IsCheckedout || IsNew)
						if (!Update(throwException))
							return false;

					if (m_RegisterredRolePermissions != null)
						if (!m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
							return false;
				}
				return true;
			}
    //--------------------------------------------------------------------------------
		/// <summary>
		/// Gets the ID of this object.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Gets the object identifier object of this object.
		/// </summary>
			public ObjectId Oid
			{
				get
				{
					// The ObjectId is created on the first read and reused after that.
					if (_id == null)
						_id = new ObjectId(m_ID);
					return _id;
				}
			}

		/// <summary>
        /// Gets the flat history tree for object 'AleaRolePermissionHistory'.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore()]
		public AleaRolePermissionHistories History
		{
			get
			{
				// A new history collection is built on every read; it is not cached.
				AleaRolePermissionHistories hColl = Root().Factory.CreateAleaRolePermissionHistories(Root(), this);
				return hColl;
			}
		}

		public Guid AleaRoleID
		{
			get
			{
				return m_IDRole;
			}
			internal set
			{
				m_IDRole = value;
			}
		}

		public AleaRole AleaRole
		{
			get
			{
				// With m_IDRole set, a cached AleaRole is returned directly. If the cache holds
				// nothing, or an object of another type, a new AleaRoles collection is filtered on
				// the upper-case ID text and indexed by the Guid. An empty ID throws instead of
				// returning null.
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase treeb = Root().Cache.GetObject(m_IDRole);
					if (treeb is AleaRole)
						return treeb as AleaRole;

					AleaRoles AleaRoles = Root().Factory.CreateAleaRoles(null, IsReadOnly);
					AleaRoles.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return AleaRoles[m_IDRole];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AleaRole");
			}
			set
			{
				// When the root allows it, OnAccess runs before CanChange(true) is checked.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// If CanChange returns false, the assignment is skipped without an error.
				// Otherwise a null value, or a role from a different root, throws before
				// SetChanged marks the object.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("AleaRole");
					SetChanged();
				}
			}
		}

		public Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			}
			// This setter writes the field directly, without the CanChange check or SetChanged
			// that the Permission setter uses.
			internal set
			{
				m_IDPermission = value;
			}
		}

		public Permission Permission
		{
			get
			{
				// Resolves the same way as AleaRole: cache first, then a Permissions collection
				// filtered on the ID. An empty ID throws.
				if (m_IDPermission != Guid.Empty)
				{
					ITreeBase treeb = Root().Cache.GetObject(m_IDPermission);
					if (treeb is Permission)
						return treeb as Permission;

					Permissions permissions = Root().Factory.CreatePermissions(null, IsReadOnly);
					permissions.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
					return permissions[m_IDPermission];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
						throw new DWCoreEmptyArgumentException("Permission");
					SetChanged();
				}
			}
		}

		public AleaRegisterredRolePermissions AleaRoleRegisterredRolePermissions
		{
			get
			{
                // The collection is created only once this object has an ID, and it is filtered on
                // rows whose IDRolePerm equals that ID. The second Init argument is !IsNew, so a
                // new object's collection is initialized with false. While the ID is empty, the
                // getter returns null.
                if (m_RegisterredRolePermissions == null && Identification() != Guid.Empty)
				{
					 m_RegisterredRolePermissions = this.Root().Factory.CreateAleaRegisterredRolePermissions(this, IsReadOnly);
					 m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_RegisterredRolePermissions;
			}
		}
	}
}
