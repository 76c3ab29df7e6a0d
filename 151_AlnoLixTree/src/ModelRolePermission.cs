/*
 * Represents one stored row that pairs a role id with a permission id and belongs to a
 * ModelRolePermissions collection. DataMembers, RefreshMember and UpdateMember all use the same
 * three column names to move values between a DataRow and the fields. The ModelRole and Permission
 * properties resolve the stored ids to objects, first from the root's cache and then by a one-row
 * query. Their setters store only the id, after a null check and a same-root check. A child
 * collection of registered role permissions is created on first access and is then refreshed,
 * unloaded and saved along with this object.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    public class ModelRolePermission : DataObjectBase
    {
		#region Consts

		internal const string CLASSNAME = "ModelRolePermission";
		internal const string OBJECT_TYPE = "ProjectOrModelRolePermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		#endregion Consts
		#region Members

		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDPermission;
		/// <summary>
		/// Created on first read of ModelRoleRegisterredRolePermissions; it is null until then and
		/// again after Clear.
		/// </summary>
		private ModelRegisterredRolePermissions m_RegisterredRolePermissions;
		#endregion Members

		#region Properties

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDRole
		{
			get { return MEMBER_IDROLE; }
		}
		public static string Property_IDPermission
		{
			get { return MEMBER_IDPERMISSION; }
		}

		#endregion Properties

		/// <summary>
		/// Column names in the order ID, IDRole, IDPermission.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection col = new StringCollection();
			col.Add(MEMBER_ID);
			col.Add(MEMBER_IDROLE);
			col.Add(MEMBER_IDPERMISSION);
			return col;
		}

		protected internal ModelRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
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

		public override string IdentificationName()
		{
			return string.Empty;
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#region Children Initializatiom code

		protected override void RefreshCollections()
		{
			// An object without an id has nothing to refresh, and the child collection is
			// refreshed only if it was already created.
			if (ID == Guid.Empty) return;
			if (m_RegisterredRolePermissions != null)	m_RegisterredRolePermissions.ForceRefresh();
		}

		#endregion Children Initializatiom code
		protected override bool MakeNameUnique()
		{
			return false;
		}
		protected internal override void Clear()
		{
			base.Clear();
			m_IDRole = Guid.Empty;
			m_IDPermission = Guid.Empty;
		   	// Dropping the child collection makes the next property read build and initialize a
		   	// fresh one.
		   	m_RegisterredRolePermissions = null; 
		}

		
		
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read as text and converted with DWConvertion.ToGuid.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			m_IDPermission = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Values are placed at each column's index in dt, so they follow the table's own
			// column order.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
						
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a recursive call reaches the child collection, and only if that collection was
			// created.
			if (recursive && m_RegisterredRolePermissions != null) m_RegisterredRolePermissions.UnloadLazyProperties(true); 
		}

		/// <summary>
		/// Returns false as soon as saving this object or its children reports failure. An object
		/// that is not valid returns true without writing anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
            if (IsValid)
            {
                // This object is written only when it is checked out or new, but the child
                // collection is saved in either case.
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException)) return false;
                }
                if (this.m_RegisterredRolePermissions != null)
                   if (!this.m_RegisterredRolePermissions.UpdateChilds(recursive, throwException)) return false; 
            }
			return true;
		}

				
		public Guid ID
		{
			get	{	return m_ID;	}
		}
		
		public ModelRolePermissions Parent
		{
			get
			{
				OnAccess();
				return (ModelRolePermissions)(object)m_Parent;
			}
		}		
		public ModelRolePermissionHistories History
		{
            // Get information regarding when this DataObject was modified and by whom
			get
			{
				// A new history collection is built on every read.
				ModelRolePermissionHistories his = Root().Factory.CreateModelRolePermissionHistories(Root(), this);
				return his;
			}
		}
		public Guid ModelRoleID
		{
			get { return m_IDRole; }
			internal set { m_IDRole = value; }
		}
		public ModelRole ModelRole
		{
			get
			{
				// The cache is checked first. Otherwise a new collection is initialized with a
				// where clause of the form ID='<upper-case guid>', and the result comes from that
				// collection's Guid indexer.
				if (m_IDRole != Guid.Empty)
				{
					// considering if cache exists
					ITreeBase ob = Root().Cache.GetObject(m_IDRole);
					if (ob is ModelRole) return (ModelRole)ob;
					
					// do the query
					ModelRoles coll = Root().Factory.CreateModelRoles(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return coll[m_IDRole];
				}
				else
				{
					// An unset role id throws instead of returning null.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelRole");
				}
			}
			set
			{
				// OnAccess runs before the change only when the root allows setters to refresh the
				// member.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				// When CanChange(true) returns false, nothing is stored and SetChanged is not
				// called.
				if (this.CanChange(true))
				{
					if (value != null)
					{
						// The role must belong to the same root; otherwise the exception reports
						// the CosID values of both roots.
						if (this.Root() == value.Root())
						{
							m_IDRole = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelRole");
					}
					
					SetChanged();
				}
			}
		}
		
		public Guid PermissionID
		{
			// Permission to which Role is being given permissions
			get { return m_IDPermission; }
			internal set { m_IDPermission = value; }
		}
		public Permission Permission
		{
			get
			{
				// Uses the same cache-then-query lookup and the same empty-id exception as
				// ModelRole, applied to the permission id.
				if (m_IDPermission != Guid.Empty)
				{
					// considering if cache exists
					ITreeBase ob = Root().Cache.GetObject(m_IDPermission);
					if (ob is Permission) return (Permission)ob;
					
					// do the query
					Permissions coll = Root().Factory.CreatePermissions(null, IsReadOnly);
					coll.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
					return coll[m_IDPermission];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
				}
			}
			set
			{
				// Follows the ModelRole setter rules: a null value throws
				// DWCoreEmptyArgumentException, a permission from another root throws, and
				// otherwise the id is stored and the change is flagged.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if (this.CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),
								this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission");
					}
					
					SetChanged();
				}
			}
		}
		
		#region Parent-less Collections
		
		
		public ModelRegisterredRolePermissions ModelRoleRegisterredRolePermissions
		{
		// role permissions that are given by model roles
			get
			{
				// Created only once this object has an id; before that, the property returns null.
				if (m_RegisterredRolePermissions == null && Identification() != Guid.Empty)
				{
					
					m_RegisterredRolePermissions  = Root().Factory.CreateModelRegisterredRolePermissions(this, IsReadOnly);
					// Filters by IDRolePerm equal to this object's upper-case id. The second
					// argument is false for a new object.
					m_RegisterredRolePermissions.Init(WC_PREFIX + "IDRolePerm='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_RegisterredRolePermissions;
			}
		}
		#endregion Parent-less Collections
    }
	
}
