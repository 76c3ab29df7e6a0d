/*
 * Keeps one project or model role row in memory and lazily opens three child collections filtered
 * by the role's ID. RefreshMember copies a DataRow into the fields, and UpdateMember writes them
 * back into a row array by column name. UpdateWithChildCollections writes the role itself before
 * its collections. Clear resets the fields and drops the collections, so the next access to a
 * collection property builds it again. Project resolves the stored project GUID through the root's
 * cache, or failing that through a filtered Projects query.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerConnect;
using AlnoLix.Tools;
#pragma warning disable 1591

namespace AlnoLix.Tree
{
	/// <summary>
	/// ProjectRole: Datacontainer definition
	/// </summary>
	public class ProjectRole : DataObjectBase
	{
		#region definition
		internal const string CLASSNAME = "ProjectRole";
		/// <summary>
		/// OBJECT_TYPE differs from CLASSNAME, and both ObjectType and the static ObjectName return
		/// OBJECT_TYPE.
		/// </summary>
		internal const string OBJECT_TYPE = "ProjectOrModelRole";
		internal const bool OBJECTGROUP_SSO = false;
		internal bool SSO_OBJECTGROUP { get { return OBJECTGROUP_SSO; } }

		#region MembersNames

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CHILDORDER = "ChildOrder";

		#endregion

		#region DataClass attributes

		private System.Guid m_ID;
		private System.Guid m_IDProjectOrModel;
		private string m_Name = string.Empty;
		private string m_Description;
		/// <summary>
		/// The DoubleValue keeps a null flag beside the number, which lets a DBNull ChildOrder be
		/// read and written back as DBNull.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		/// <summary>
		/// These stay null until the matching collection property is first read with a non-empty
		/// ID; Clear sets them back to null.
		/// </summary>
		private ProjectRoleSettings m_ProjectRoleSettings;
		private ProjectRoleAuthorizationObjects m_RoleAuthorizationObjects;
		private ProjectRolePermissions m_RolePermissions;

		#endregion

		#region DataCollection attributes

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }

		#endregion

		/// <summary>
		/// Lists the same five column names that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection{MEMBER_ID, MEMBER_IDPROJECTORMODEL, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_CHILDORDER};
		}

		#endregion

		protected internal ProjectRole(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly){}


		/// <summary>
		/// Returns m_ID directly without OnAccess, unlike IdentificationName, which calls OnAccess
		/// before returning the name.
		/// </summary>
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
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}


		/// <summary>
		/// A role with an empty ID returns at once. Otherwise only collections that were already
		/// created are refreshed; one never opened stays null and is built fresh on its first
		/// access.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == System.Guid.Empty) {return;};

			if (m_ProjectRoleSettings != null)
			{
				this.m_ProjectRoleSettings.ForceRefresh();
			}
			if (m_RoleAuthorizationObjects != null)
			{
				this.m_RoleAuthorizationObjects.ForceRefresh();
			}
			if (m_RolePermissions != null)
			{
				this.m_RolePermissions.ForceRefresh();
			}
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// m_ID is not reset here. The collection fields are nulled, so their properties build them
		/// again from the current ID.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProjectOrModel = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_ChildOrder.SetNull();

			m_ProjectRoleSettings = null;
			m_RoleAuthorizationObjects = null;
			m_RolePermissions = null;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Name is cast straight to string, so the row must hold a non-null Name; Description and
		/// ChildOrder accept DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description = (string)dr[MEMBER_DESCRIPTION]; else m_Description = null;
			if (!(dr[MEMBER_CHILDORDER] is System.DBNull)) m_ChildOrder.Value = System.Convert.ToDouble(dr[MEMBER_CHILDORDER]); else m_ChildOrder.SetNull();
		}

		/// <summary>
		/// Each value goes to the index that its column name has in dt, so the array matches the
		/// table whatever the column order is.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// A ChildOrder with its null flag set is written as DBNull.Value, which mirrors the
			// DBNull check in RefreshMember.
			if (m_ChildOrder.Null) arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = System.DBNull.Value; else arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
		}

		/// <summary>
		/// A role has no lazily loaded member, so after a write there is no change flag to clear.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// SupportLazyLoading returns false for roles, so no row value is read here.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid){}
		}

		/// <summary>
		/// The role has no lazy fields of its own; only when recursive are already created child
		/// collections asked to unload theirs.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_ProjectRoleSettings != null) m_ProjectRoleSettings.UnloadLazyProperties(true);
				if (m_RoleAuthorizationObjects != null) m_RoleAuthorizationObjects.UnloadLazyProperties(true);
				if (m_RolePermissions != null) m_RolePermissions.UnloadLazyProperties(true);
			}
		}


		/// <summary>
		/// An invalid role returns true without writing anything. Otherwise the role row is written
		/// first when it is checked out or new, then authorization objects and permissions are
		/// always saved, and settings only when recursive. The first failure returns false and
		/// skips the rest.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}

				if (m_RoleAuthorizationObjects != null)
				{
					if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
						return false;
				}
				if (recursive && m_ProjectRoleSettings != null)
				{
					if (!m_ProjectRoleSettings.UpdateChilds(recursive, throwException))
						return false;
				}
				if (m_RolePermissions != null)
				{
					if (!m_RolePermissions.UpdateChilds(recursive, throwException))
						return false;
				}
			}

			return true;
		}

		#region public Members properties

		public System.Guid ID
		{
			get 
			{ 
				return m_ID; 
			}
		}
		
		public ProjectRoles Parent
		{
			get 
			{
				OnAccess();
				return (ProjectRoles)m_Parent; 
			}
		}


		/// <summary>
		/// Each read asks the factory for a new history collection; nothing is cached on the role.
		/// </summary>
		public ProjectRoleHistories History
		{
			get
			{
				ProjectRoleHistories h = this.Root().Factory.CreateProjectRoleHistories(this.Root(), this);
				return h;
			}
		}


		/// <summary>
		/// The getter skips OnAccess, and the internal setter does not call SetChanged, so changing
		/// it alone does not mark the role changed.
		/// </summary>
		public System.Guid ProjectID
		{
			get
			{
				return m_IDProjectOrModel;
			}
			internal set
			{
				m_IDProjectOrModel = value;
			}
		}
		/// <summary>
		/// With an empty project ID the getter throws EmptyMemberPropertyException. Otherwise it
		/// returns the cached Project, or queries a Projects collection filtered to that one ID and
		/// indexes it by the GUID.
		/// </summary>
		public Project Project
		{
			get
			{
				if (m_IDProjectOrModel != System.Guid.Empty)
				{
					ITreeBase temp = this.Root().Cache.GetObject(m_IDProjectOrModel);
					if (temp is Project)
						return (Project)temp;
					else
					{
						Projects c = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
						// For a project GUID ab12… the filter is WC_PREFIX followed by ID='AB12…',
						// because the GUID is upper-cased before it is quoted.
						c.Init(WC_PREFIX + Project.Property_ID + "='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
						return c[m_IDProjectOrModel];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
				}
			}
			set
			{
				// The setter refreshes members first only when the root allows it. When CanChange
				// returns false the new value is ignored.
				if (Root().AllowSetterToRefreshMember)	OnAccess();
				if (CanChange(true))
				{
					// A null project throws DWCoreEmptyArgumentException, and a project from
					// another root throws InconsistentMemberPropertyException. SetChanged runs
					// only after the ID has been accepted.
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDProjectOrModel = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Project");
					}
					SetChanged();
				}
			}
		}
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)	OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)	OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		public DoubleValue ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)	OnAccess();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		#region Collection properties

		/// <summary>
		/// The collection is created once, filtered on IDRole equal to the upper-cased role ID, and
		/// passes !IsNew to Init. A role with an empty ID gets null back.
		/// </summary>
		public ProjectRoleSettings ProjectRoleSettings
		{
			get
			{
				if (m_ProjectRoleSettings == null && Identification() != System.Guid.Empty)
				{
					m_ProjectRoleSettings = this.Root().Factory.CreateProjectRoleSettings(this, this.IsReadOnly);
					m_ProjectRoleSettings.Init(WC_PREFIX + ProjectRoleSetting.Property_IDRole + "='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ProjectRoleSettings;
			}
		}
		public ProjectRoleAuthorizationObjects ProjectRoleAuthorizationObjects
		{
			get
			{
				if (m_RoleAuthorizationObjects == null && Identification() != System.Guid.Empty)
				{
					m_RoleAuthorizationObjects = this.Root().Factory.CreateProjectRoleAuthorizationObjects(this, this.IsReadOnly);
					m_RoleAuthorizationObjects.Init(WC_PREFIX + ProjectRoleAuthorizationObject.Property_IDRole + "='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_RoleAuthorizationObjects;
			}
		}
		public ProjectRolePermissions ProjectRolePermissions
		{
			get
			{
				if (m_RolePermissions == null && Identification() != System.Guid.Empty)
				{
					m_RolePermissions = this.Root().Factory.CreateProjectRolePermissions(this, this.IsReadOnly);
					m_RolePermissions.Init(WC_PREFIX + ProjectRolePermission.Property_IDRole + "='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_RolePermissions;
			}
		}

		#endregion

		#endregion
	}
}
