/*
 * Holds one link between a role and a permission as three Guid columns (ID, IDRole, IDPermission).
 * RefreshMember reads them from a DataRow, and UpdateMember writes them back into a row array by
 * column name. The ReportingRole and Permission properties turn the stored Guids into objects,
 * first from the root's cache and otherwise by initializing a new collection filtered on that ID.
 * The child collection of registered role permissions is created on first read and then refreshed,
 * unloaded, saved and cleared through the base class overrides. UpdateWithChildCollections saves
 * this object before its children and stops at the first failure.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using System.Collections.Specialized;
	using AlnoLix.Tools;
	
    public class ReportingRolePermission : DataObjectBase
	{
        internal new const String CLASSNAME = "ReportingRolePermission";
		/// <summary>
		/// The type-system name, which differs from CLASSNAME; ObjectType and ObjectName both
		/// return it.
		/// </summary>
		internal const String OBJECT_TYPE = "ProjectOrModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_IDROLE = "IDRole";
		internal const String MEMBER_IDPERMISSION = "IDPermission";
		private Guid m_ID;
		private Guid m_IDRole; 
		private Guid m_IDPermission; 
        /// <summary>
        /// Stays null until ReportingRoleRegisterredRolePermissions first builds it, and Clear sets
        /// it back to null, so each use checks for null.
        /// </summary>
        private ReportingRegisterredRolePermissions m_RegisterredRolePermissions;
		
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		
		public static string Property_IDRole
		{
			get
			{
				return MEMBER_IDROLE;
			}
		}
		
		public static string Property_IDPermission
		{
			get
			{
				return MEMBER_IDPERMISSION;
			}
		}
		
		/// <summary>
		/// The same three column names that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID, MEMBER_IDROLE, MEMBER_IDPERMISSION};
		}
		
        protected internal ReportingRolePermission(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		
		public override Guid Identification()
		{
			return m_ID;
		}
		
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}
		
		internal override String IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>
		/// Contains the name of the 'identification' member.
		/// </summary>
		/// <returns>"" no idention column</returns>		
		public override String IdentificationName()
		{
			return String.Empty;
		}
		
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// Returns the name of the object within the DW type system
		/// </summary>
		/// <returns>
		/// "ProjectOrModelRolePermission"
		/// </returns>
		public static String ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		protected override void RefreshCollections()
		{
			// The child collection getter needs a non-empty identification before it creates
			// anything, so with an empty ID there is nothing to refresh.
			if (ID == Guid.Empty)
			{
				return;
			}
            // The child collection is refreshed only if it was read before; an unread collection
            // is not created just to refresh it.
            if (m_RegisterredRolePermissions != null)
            {
                m_RegisterredRolePermissions.ForceRefresh();
            }
        }
		
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
        protected internal override void Clear()
        {
            base.Clear();
            // The child collection is dropped so the next read builds it again with a filter on
            // the current identification.
            m_IDRole = Guid.Empty;
            m_IDPermission = Guid.Empty;
            m_RegisterredRolePermissions = null;
        }
		
        internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Each column is turned into a string and converted with DWConvertion.ToGuid, and all
			// three fields are overwritten.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Slots are found by column name, so the table's column order does not matter. A table
			// missing one of these columns gives index -1, and the assignment fails.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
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
            // Children are unloaded only on a recursive call and only if the collection exists;
            // passing true carries the unload further down.
            if (recursive && m_RegisterredRolePermissions != null)
            {
                m_RegisterredRolePermissions.UnloadLazyProperties(true);
            }
        }
		
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object returns true without saving itself or its children.
			if (IsValid)
			{
				// Only checked-out or new objects write their own row; others go straight to their
				// children, so the parent row is written before child rows that filter on its ID.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}					
				}
                // An unread child collection is skipped. A failure here returns false even though
                // this object's own update may already have run.
                if (m_RegisterredRolePermissions != null && !m_RegisterredRolePermissions.UpdateChilds(recursive, throwException))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Corresponds to the column in the table named "ID" mapped for objects of type "ProjectOrModelRolePermission".
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		
		/// <summary>
		/// Gets the parent collection containing the object.
		/// </summary>
        public new ReportingRolePermissions Parent
		{
			get
			{
				OnAccess();
                return (ReportingRolePermissions)m_Parent;
			}
		}
		
        public ReportingRolePermissionHistories History
		{
			get
			{
                // Each read builds a new history collection through the factory, and nothing is
                // cached between calls.
                ReportingRolePermissionHistories histories = Root().Factory.CreateReportingRolePermissionHistories(Root(), this);
                return histories;
			}
		}

		/// <summary>
		/// Corresponds to the column in the table named "IDRole" mapped for objects of type "ProjectOrModelRolePermission".
		/// </summary>
		public Guid ReportingRoleID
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
		
		/// <summary>
        /// Corresponds to the object in the column named "ReportingRoleID" mapped for objects of type "ProjectOrModelRolePermission".
		/// </summary>
        public ReportingRole ReportingRole
		{
			get
			{
				// An empty role ID throws EmptyMemberPropertyException instead of returning null.
				if (m_IDRole != Guid.Empty)
				{
					// A cache hit of the right type is returned directly. Otherwise a parentless
					// ReportingRoles collection is filtered with ID='<upper-case Guid>' and
					// indexed by the same Guid.
					ITreeBase obj = Root().Cache.GetObject(m_IDRole);
                    if (obj is ReportingRole)
					{
                        return (ReportingRole)obj;
                    }
                    else
					{
                        ReportingRoles roles = Root().Factory.CreateReportingRoles(null, IsReadOnly);
                        roles.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");						
                        return roles[m_IDRole];
                    }
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
			}
			set
			{
				// Refreshing the member before a set happens only when the root allows it.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				// When CanChange returns false, nothing is stored and SetChanged is not called.
				if (CanChange(true))
				{
					if (value != null)
					{
						// A role from another root is refused, and the exception carries both
						// roots' CosID.
						if (Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
							                                              ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
                        throw new DWCoreEmptyArgumentException("ReportingRole");
                    }
                    
					// Marks the object changed only after a successful assignment; the new ID
					// reaches the table through UpdateMember.
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Corresponds to the column in the table named "IDPermission" mapped for objects of type "ProjectOrModelRolePermission".
		/// </summary>
		public System.Guid PermissionID
		{
			get
			{
				return m_IDPermission;
			}
			internal set
			{
				m_IDPermission = value;
			}
		}
		
		/// <summary>
		/// Corresponds to the object in the column named "PermissionID" mapped for objects of type "ProjectOrModelRolePermission".
		/// </summary>
		public Permission Permission
		{
			get
			{
				// Same lookup as ReportingRole: the cache first, then a Permissions collection
				// filtered on the upper-case ID.
				if (m_IDPermission != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDPermission);
					if (obj is Permission)
					{
						return (Permission)obj;
					}
					else
					{
						Permissions allObjects = Root().Factory.CreatePermissions(null, IsReadOnly);
						allObjects.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
						return allObjects[m_IDPermission];
					}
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
							// Only the permission's Guid is kept; the object is looked up again on
							// each read of Permission.
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
							                                              ObjectType(), Root().CosID, value.Root().CosID);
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
		
        public ReportingRegisterredRolePermissions ReportingRoleRegisterredRolePermissions
		{
			get
			{
                // Built once and only when the identification is non-empty, so an object without
                // an ID returns null here.
                if (m_RegisterredRolePermissions == null && Identification() != Guid.Empty)
				{
                    m_RegisterredRolePermissions = Root().Factory.CreateReportingRegisterredRolePermissions(this, IsReadOnly);
                    // Filters child rows on IDRolePerm equal to this object's ID. The second
                    // argument is false for a new object.
                    m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_RegisterredRolePermissions;
			}
		}
		
	} // End of classes
} // End of namespace
