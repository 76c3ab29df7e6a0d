/*
 * Maps one visual framework record to a data row and exposes its child collections. RefreshMember
 * copies row columns into the private fields, and UpdateMember writes them back into an object
 * array whose slots are found by column name. Ten child collections are built on first access from
 * this record's ID and cached in fields. RefreshCollections, Clear, FreeUnchangedLazyProperties
 * and UpdateWithChildCollections walk those same fields and skip any that were never built. The
 * permission and role queries turn data-layer rows into filter strings for new read-only
 * collections.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
#pragma warning disable 1591
	public class VisualFramework: DataObjectBase
	{
		#region "Private constant"
		internal const string CLASSNAME = "VisualFramework";
		internal const string OBJECT_TYPE = "VisualFramework";
		/// <summary>
		/// Returned by IsSsoMember, so this type reports that it is not an SSO member.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		
		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember and UpdateMember. MEMBER_ID
		/// also reads the ID column of the permission and role rows returned by the data layer.
		/// </summary>
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
		#endregion
		
		#region "Private fields"
		private Guid m_IDProject;
		private Guid m_ID;
		/// <summary>
		/// Name starts and resets to an empty string, while Description starts and resets to null.
		/// This matches RefreshMember, which casts Name directly but maps a DBNull Description to
		/// null.
		/// </summary>
		private string m_Name = string.Empty;
		private string m_Description;
		/// <summary>
		/// Guid.Empty means no shared string is linked. UpdateMember stores it as DBNull, and
		/// RefreshMember turns DBNull back into Guid.Empty.
		/// </summary>
		private Guid m_IDProjectSharedString;
		
		/// <summary>
		/// Child collection caches stay null until their property getter first runs with a
		/// non-empty ID. Every bulk method checks each one for null and skips the unloaded ones.
		/// </summary>
		private VisualFrameworkTreeNodes m_VisualFrameworkTreeNodes;
		private VisualFrameworkStatusBarItems m_VisualFrameworkStatusBarItems;
		private VisualFrameworkSubSystems m_VisualFrameworkSubSystems;
		private VisualFrameworkMenus m_VisualFrameworkMenus;
		private VisualFrameworkToolBars m_VisualFrameworkToolBars;
		private VisualFrameworkMainMenus m_VisualFrameworkMainMenus;
		private VisualFrameworkUserPermissions m_VisualFrameworkUserPermissions;
		private VisualFrameworkRoles m_VisualFrameworkRoles;
		private VisualFrameworkPreferredRoles m_VisualFrameworkPreferredRoles;
		private VisualFrameworkUserSettings m_VisualFrameworkUserSettings;
		#endregion
		
		#region "Member properties"
		
		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT; }
		}
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_IDProjectSharedString
		{
			get { return MEMBER_IDPROJECTSHAREDSTRING; }
		}
		
		#endregion

		/// <summary>
		/// Must list the same five columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection(){MEMBER_IDPROJECT,
			MEMBER_ID,MEMBER_NAME,MEMBER_DESCRIPTION,MEMBER_IDPROJECTSHAREDSTRING};
		}
		#region "Constructors"
		
		/// <summary>
		/// All fields keep their defaults here, so ID stays Guid.Empty until RefreshMember or
		/// Identification(Guid) sets it. Until then the child collection getters return null.
		/// </summary>
		protected internal VisualFramework(
			DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		#endregion
		
		#region "Identification section"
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

		/// <summary>
		/// Calls OnAccess before returning the name, unlike Identification(), which returns m_ID
		/// directly.
		/// </summary>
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
		
		#endregion

		#region "Internal methods"
		/// <summary>
		/// An object without an ID has no stored children to reload. Only collections already built
		/// are refreshed; unbuilt ones read current data when their getter first runs.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;
			if (m_VisualFrameworkTreeNodes != null)
				m_VisualFrameworkTreeNodes.ForceRefresh();
			if (m_VisualFrameworkStatusBarItems != null)
				m_VisualFrameworkStatusBarItems.ForceRefresh();
			if (m_VisualFrameworkSubSystems != null)
				m_VisualFrameworkSubSystems.ForceRefresh();
			if (m_VisualFrameworkMenus != null)
				m_VisualFrameworkMenus.ForceRefresh();
			if (m_VisualFrameworkToolBars != null)
				m_VisualFrameworkToolBars.ForceRefresh();
			if (m_VisualFrameworkMainMenus != null)
				m_VisualFrameworkMainMenus.ForceRefresh();
			if (m_VisualFrameworkUserPermissions != null)
				m_VisualFrameworkUserPermissions.ForceRefresh();
			if (m_VisualFrameworkRoles != null)
				m_VisualFrameworkRoles.ForceRefresh();
			if (m_VisualFrameworkPreferredRoles != null)
				m_VisualFrameworkPreferredRoles.ForceRefresh();
			if (m_VisualFrameworkUserSettings != null)
				m_VisualFrameworkUserSettings.ForceRefresh();
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Resets the four data fields but not m_ID. Nulling the child caches makes the next getter
		/// call rebuild each collection with a fresh Init.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProject = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_IDProjectSharedString = Guid.Empty;

			m_VisualFrameworkTreeNodes = null;
			m_VisualFrameworkStatusBarItems = null;
			m_VisualFrameworkSubSystems = null;
			m_VisualFrameworkMenus = null;
			m_VisualFrameworkToolBars = null;
			m_VisualFrameworkMainMenus = null;
			m_VisualFrameworkUserPermissions = null;
			m_VisualFrameworkRoles = null;
			m_VisualFrameworkPreferredRoles = null;
			m_VisualFrameworkUserSettings = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// The GUID columns go through ToString and DWConvertion.ToGuid, so they are read from
		/// their string form. Name is cast directly, so a DBNull in that column throws
		/// InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			m_Description = dr[MEMBER_DESCRIPTION] is DBNull ? null : (string) dr[MEMBER_DESCRIPTION];
			m_IDProjectSharedString = dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull ? Guid.Empty : DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
		}

		/// <summary>
		/// Each value goes to the slot given by dt.Columns.IndexOf, so the array follows the
		/// table's column order rather than DataMembers order. A column missing from dt gives index
		/// -1 and throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// Mirrors RefreshMember. For example, an unlinked shared string (Guid.Empty) is
			// written as DBNull.Value, not as an all-zero GUID.
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString == Guid.Empty ? DBNull.Value : m_IDProjectSharedString;
		}
		protected override void UpdateMemberFinished()
		{
		}
		
		#endregion

		#region "Internal implementation - Lazy loading"
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool temp = IsValid;
		}
		/// <summary>
		/// This object has no lazy properties of its own, so a non-recursive call does nothing. A
		/// recursive call passes the unload down into each collection that was already built.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive == false)
				return;
				
			if (m_VisualFrameworkTreeNodes != null)
				m_VisualFrameworkTreeNodes.UnloadLazyProperties(true);
			if (m_VisualFrameworkStatusBarItems != null)
				m_VisualFrameworkStatusBarItems.UnloadLazyProperties(true);
			if (m_VisualFrameworkSubSystems != null)
				m_VisualFrameworkSubSystems.UnloadLazyProperties(true);
			if (m_VisualFrameworkMenus != null)
				m_VisualFrameworkMenus.UnloadLazyProperties(true);
			if (m_VisualFrameworkToolBars != null)
				m_VisualFrameworkToolBars.UnloadLazyProperties(true);
			if (m_VisualFrameworkMainMenus != null)
				m_VisualFrameworkMainMenus.UnloadLazyProperties(true);
			if (m_VisualFrameworkUserPermissions != null)
				m_VisualFrameworkUserPermissions.UnloadLazyProperties(true);
			if (m_VisualFrameworkRoles != null)
				m_VisualFrameworkRoles.UnloadLazyProperties(true);
			if (m_VisualFrameworkPreferredRoles != null)
				m_VisualFrameworkPreferredRoles.UnloadLazyProperties(true);
			if (m_VisualFrameworkUserSettings != null)
				m_VisualFrameworkUserSettings.UnloadLazyProperties(true);
		}
		
		#endregion

		#region "Update"
		/// <summary>
		/// If IsValid is false, the method returns true and saves nothing. Otherwise the own row is
		/// saved first, then the child collections in a fixed order. The first failure returns
		/// false, and collections later in the order are not saved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid == false)
				return true;
				
			// The && makes Update run only for a checked-out or new object. An unchanged,
			// checked-in object goes straight to its children.
			if ((IsCheckedout || IsNew) && Update(throwException) == false)
				return false;
			if (recursive && m_VisualFrameworkSubSystems != null)
				if (m_VisualFrameworkSubSystems.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkMenus != null)
				if (m_VisualFrameworkMenus.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkTreeNodes != null)
				if (m_VisualFrameworkTreeNodes.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkMainMenus != null)
				if (m_VisualFrameworkMainMenus.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkStatusBarItems != null)
				if (m_VisualFrameworkStatusBarItems.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkToolBars != null)
				if (m_VisualFrameworkToolBars.UpdateChilds(recursive, throwException) == false)
					return false;
			// Unlike its siblings, the roles collection is updated even when recursive is false,
			// as long as it has been built. It still receives the caller's recursive flag.
			if (m_VisualFrameworkRoles != null)
				if (m_VisualFrameworkRoles.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkUserSettings != null)
				if (m_VisualFrameworkUserSettings.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkUserPermissions != null)
				if (m_VisualFrameworkUserPermissions.UpdateChilds(recursive, throwException) == false)
					return false;
			if (recursive && m_VisualFrameworkPreferredRoles != null)
				if (m_VisualFrameworkPreferredRoles.UpdateChilds(recursive, throwException) == false)
					return false;
				
			return true;
		}
		
		#endregion
		#region "Public properties"
		/// <summary>
		/// Definition: Id generated by Oracle database<br />
		/// Type String(36)<br />
		/// Not Null<br />
		/// </summary>
		public Guid ID
		{
			// Returns m_ID without OnAccess, the same as Identification().
			get
			{
				return m_ID;
			}
		}
		
		/// <summary>The collection of items</summary>
		public VisualFrameworks Parent
		{
			// OnAccess runs first, then the base m_Parent is cast to VisualFrameworks.
			get 
			{
				OnAccess();
				return (VisualFrameworks) m_Parent;
			}
		}
		
		/// <summary>
		/// Definition: <br />
		/// The collection of records in VisualFrameworkHistory table.
		/// </summary>
		public VisualFrameworkHistories History
		{
			get
			{
				// A new history collection is created through the factory on every access and is
				// never cached, so callers should keep the result instead of reading the property
				// repeatedly.
				VisualFrameworkHistories temp = Root().Factory.CreateVisualFrameworkHistories(Root(), this);
				return temp;
			}
		}
		/// <summary>
		/// Definition:Project ID This row Belongs to<br />
		/// Type String(36)<br />
		/// Not Null<br />
		/// </summary>
		public Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			// OnAccess runs first only when the root's AllowSetterToRefreshMember is set. The
			// value is stored and marked changed only if CanChange(true) returns true; otherwise
			// the assignment is dropped without an error.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}
		public Project Project
		{
			// Unlike ProjectSharedString, this getter does not call OnAccess first. It checks the
			// root cache before loading. On a miss it builds a Projects collection filtered by the
			// upper-cased ID, for example WC_PREFIX + "ID='ABCD-…'", and indexes it by the GUID.
			get
			{				
				if (m_IDProject != Guid.Empty)
				{
					ITreeBase temp = Root().Cache.GetObject(m_IDProject);
					// The type test also rejects a cached object with the same GUID that is not a
					// Project, which then falls through to a fresh load.
					if (temp is Project)
						return (Project) temp;
					
					Projects col = Root().Factory.CreateProjects(null, IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					return col[m_IDProject];
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Definition:Visual Framework Name<br />
		/// Type String(50)<br />
		/// Not Null<br />
		/// </summary>
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Definition:Description<br />
		/// Type String(255)<br />
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Reads and writes the raw link directly. It skips OnAccess, CanChange and SetChanged, so
		/// an assignment here is not flagged as a change.
		/// </summary>
		public Guid ProjectSharedStringID
		{
			get { return m_IDProjectSharedString; }
			internal set { m_IDProjectSharedString = value; }
		}
		public ProjectSharedString ProjectSharedString
		{
			get
			{ 
				OnAccess();
				if (m_IDProjectSharedString != Guid.Empty)
				{
					ITreeBase temp = Root().Cache.GetObject(m_IDProjectSharedString);
					if (temp is ProjectSharedString)
						return (ProjectSharedString) temp;
					
					ProjectSharedStrings col = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
					return col[m_IDProjectSharedString];
				}
				else
					return null;
			}
			// A shared string from a different Root, or null, clears the link to Guid.Empty.
			// SetChanged is called in all three branches once CanChange(true) passes.
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDProjectSharedString = value.Identification();
						else
							m_IDProjectSharedString = Guid.Empty;
					}
					else
						m_IDProjectSharedString = Guid.Empty;

					SetChanged();
				}
			}
		}

		public VisualFrameworkTreeNodes VisualFrameworkTreeNodes
		{
			get
			{
				// The collection is built only once and only when the ID is set; for an unsaved
				// object the getter returns null. Init gets !IsNew as its second argument, so a
				// new object's collection is initialised with false.
				if (m_VisualFrameworkTreeNodes == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkTreeNodes = Root().Factory.CreateVisualFrameworkTreeNodes(this, IsReadOnly);
					// The extra condition keeps only top-level nodes, those whose IDParentTreeNode
					// is NULL.
					string sourceCollection  = "(" + WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "') and (@@IDParentTreeNode is NULL)";
					m_VisualFrameworkTreeNodes.Init(sourceCollection, !IsNew);
				}
				return m_VisualFrameworkTreeNodes;
			}
		}

		public VisualFrameworkStatusBarItems VisualFrameworkStatusBarItems
		{
			get
			{
				if (m_VisualFrameworkStatusBarItems == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkStatusBarItems = Root().Factory.CreateVisualFrameworkStatusBarItems(this, IsReadOnly);
					m_VisualFrameworkStatusBarItems.Init(WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkStatusBarItems;
			}
		}
		public VisualFrameworkSubSystems VisualFrameworkSubSystems
		{
			get
			{
				if (m_VisualFrameworkSubSystems == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkSubSystems = Root().Factory.CreateVisualFrameworkSubSystems(this, IsReadOnly);
					// As with tree nodes, only subsystems without an IDParentSubSystem are loaded
					// here.
					string sourceCollection  = "(" + WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "') and (@@IDParentSubSystem is NULL)";
					m_VisualFrameworkSubSystems.Init(sourceCollection, !IsNew);
				}
				return m_VisualFrameworkSubSystems;
			}
		}
		public VisualFrameworkMenus VisualFrameworkMenus
		{
			get
			{
				if (m_VisualFrameworkMenus == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkMenus = Root().Factory.CreateVisualFrameworkMenus(this, IsReadOnly);
					m_VisualFrameworkMenus.Init(WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkMenus;
			}
		}
		public VisualFrameworkToolBars VisualFrameworkToolBars
		{
			get
			{
				if (m_VisualFrameworkToolBars == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkToolBars = Root().Factory.CreateVisualFrameworkToolBars(this, IsReadOnly);
					m_VisualFrameworkToolBars.Init(WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkToolBars;
			}
		}
		public VisualFrameworkMainMenus VisualFrameworkMainMenus
		{
			get
			{
				if (m_VisualFrameworkMainMenus == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkMainMenus = Root().Factory.CreateVisualFrameworkMainMenus(this, IsReadOnly);
					m_VisualFrameworkMainMenus.Init(WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkMainMenus;
			}
		}
		public VisualFrameworkUserPermissions VisualFrameworkUserPermissions
		{
			get
			{
				if (m_VisualFrameworkUserPermissions == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkUserPermissions = Root().Factory.CreateVisualFrameworkUserPermissions(this, IsReadOnly);
					// The four authorization collections filter on IDProjectOrModel rather than
					// IDVisualFramework. The framework's own ID is passed as that value.
					m_VisualFrameworkUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkUserPermissions;
			}
		}
		public VisualFrameworkRoles VisualFrameworkRoles
		{
			get
			{
				if (m_VisualFrameworkRoles == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkRoles = Root().Factory.CreateVisualFrameworkRoles(this, IsReadOnly);
					m_VisualFrameworkRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkRoles;
			}
		}
		public VisualFrameworkPreferredRoles VisualFrameworkPreferredRoles
		{
			get
			{
				if (m_VisualFrameworkPreferredRoles == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkPreferredRoles = Root().Factory.CreateVisualFrameworkPreferredRoles(this, IsReadOnly);
					m_VisualFrameworkPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkPreferredRoles;
			}
		}
		public VisualFrameworkUserSettings VisualFrameworkUserSettings
		{
			get
			{
				if (m_VisualFrameworkUserSettings == null && Identification()!= Guid.Empty)
				{
					m_VisualFrameworkUserSettings = Root().Factory.CreateVisualFrameworkUserSettings(this, IsReadOnly);
					m_VisualFrameworkUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkUserSettings;
			}
		}

		#endregion

		#region "Methods"
		/// <summary>
		/// Get all the permissions the User or Group has
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			// A null user or group gives null, not an empty collection.
			if (UserOrGroup == null)
				return null;

			string ids = string.Empty;
			// The read-only collection is created before the query and is filled only by the Init
			// call at the end.
			Permissions p = Root().Factory.CreatePermissions(this, true);
			using (DataTable dtPermissions = Root().Data.GetModelPermissions(Identification().ToString().ToUpper(),
							PermissionTypeID.VisualFrameworkPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf))
			{
				StringBuilder sb = new StringBuilder();
				// Each row becomes one equality term, joined with " or ". For example, rows A and
				// B give WC_PREFIX + "ID='A' or " + WC_PREFIX + "ID='B'".
				foreach (DataRow dr in dtPermissions.Rows)
				{
					string s = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (sb.Length > 0)
						sb.Append(" or ");
					sb.Append(s);
				}
				ids = sb.ToString();
			}
			// With no rows the filter would be empty, so "0=1" is used instead to make Init match
			// no rows.
			if (ids.Length <= 0)
				ids = "0=1";
			p.Init(ids);

			return p;
		}
		
		/// <summary>
		/// Get all the permissions the Role has
		/// </summary>
		public Permissions GetEffectivePermissions(VisualFrameworkRole Role, bool WhatIf)
		{
			if (Role == null)
				return null;
			// A role belonging to another framework gives null instead of querying its
			// permissions.
			if (Role.VisualFramework.Identification() != Identification())
				return null;

			string ids = string.Empty;
			Permissions p = Root().Factory.CreatePermissions(this, true);
			using (DataTable dtPermissions = Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(),
							PermissionTypeID.VisualFrameworkPermission.ToString().ToUpper(), WhatIf))
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dr in dtPermissions.Rows)
				{
					string s = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (sb.Length > 0)
						sb.Append(" or ");
					sb.Append(s);
				}
				ids = sb.ToString();
			}
			if (ids.Length <= 0)
				ids = "0=1";
			p.Init(ids);

			return p;
		}
		
		/// <summary>
		/// Get all the Roles a User or Group has
		/// </summary>
		public VisualFrameworkRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if (UserOrGroup == null)
				return null;

			string ids = string.Empty;
			// Built read-only, separate from the cached VisualFrameworkRoles property, so results
			// here do not touch that cache.
			VisualFrameworkRoles r = Root().Factory.CreateVisualFrameworkRoles(this, true);
			using (DataTable dtRoles = Root().Data.GetModelRoles(Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper()))
			{
				StringBuilder sb = new StringBuilder();
				Guid roleID;
				string id;
				foreach (DataRow dr in dtRoles.Rows)
				{
					// Each ID is parsed with new Guid, which throws FormatException if the text is
					// not a GUID, then upper-cased. Two roles give WC_PREFIX + "ID in ('A','B')".
					roleID =new Guid(dr[MEMBER_ID].ToString());
					id = "'" + roleID.ToString().ToUpper() + "'";
					if (sb.Length > 0)
						sb.Append(",");
					sb.Append(id);
				}
				ids = sb.ToString();
				if (ids.Length > 0)
					ids = WC_PREFIX + "ID in (" + ids + ")";
			}
			if (ids.Length <= 0)
				ids = "0=1";
			r.Init(ids);

			return r;
		}
		
		/// <summary>
		/// Check if the visual framework inherits the permission
		/// </summary>
		public bool GetInheritedPermission(Permission Source)
		{
			// A null permission returns false without calling the data layer.
			if (Source == null)
				return false;

			return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}
		/// <summary>
		/// Check if the visual framework inherits the permission
		/// </summary>
		public bool GetInheritedPermission(Guid PermissionID)
		{
			// The GUID goes to the data layer as-is, so Guid.Empty is still sent as a query.
			return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
		}
		#endregion

	}
#pragma warning restore 1591
} // AlnoLix.Tree
