/*
 * Holds one visual-framework record: its ID, owning project, name, description and an optional
 * shared-string link. RefreshMember fills these fields from a DataRow, and UpdateMember writes
 * them back, using the same five columns that DataMembers lists. Ten child collections are created
 * only when their property getter is first read, each filtered by this object's ID. The refresh,
 * unload and save methods then walk only the collections that already exist. Permission and role
 * lookups ask the root's data object for ID rows, build a filter condition from them and
 * initialise a new factory-made collection with it. Project and ProjectSharedString are looked up
 * in the root cache first, and otherwise in a collection filtered by ID.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Text;
	using System.Data;
	using System.Collections.Specialized;

	using ZalneZa.Common;
	using ZalneZa.Common.Application;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;
	using AlnoLix.Tree;



	public class VisualFramework : DataObjectBase
	{
		internal const string CLASSNAME = "VisualFramework";
		internal const string OBJECT_TYPE = "VisualFramework";

		/// <summary>
		/// IsSsoMember returns this constant, so this type always reports false.
		/// </summary>
		internal const bool OBJECTGROUP_SSO				= false;

		#region Internal Member Variables

		/// <summary>
		/// Built from m_ID on the first read of Oid and reused afterwards; neither Clear nor
		/// RefreshMember resets it.
		/// </summary>
		private ObjectId _id;
		/// <summary>
		/// Returned by both Identification() and ID; set by RefreshMember or by
		/// Identification(Guid).
		/// </summary>
		private Guid m_ID;
		private Guid m_IDProject;
			private string m_Description;
		/// <summary>
		/// Guid.Empty here means no shared string is assigned; UpdateMember stores that case as
		/// DBNull.
		/// </summary>
		private Guid m_IDProjectSharedString;

		#endregion

		#region Child collection member variables

		/// <summary>
		/// Each child collection stays null until its property getter runs on an object with a
		/// non-empty ID; Clear sets them all back to null, so the next read builds them again.
		/// </summary>
		private VisualFrameworkSubSystems m_VisualFrameworkSubSystems;
		private VisualFrameworkToolBars m_VisualFrameworkToolBars;
		private VisualFrameworkMenus m_VisualFrameworkMenus;
		private VisualFrameworkTreeNodes m_VisualFrameworkTreeNodes;
		private VisualFrameworkStatusBarItems m_VisualFrameworkStatusBarItems;
		private VisualFrameworkMainMenus m_VisualFrameworkMainMenus;
		private VisualFrameworkPreferredRoles m_VisualFrameworkPreferredRoles;
		private VisualFrameworkUserPermissions m_VisualFrameworkUserPermissions;
		private VisualFrameworkRoles m_VisualFrameworkRoles;
		private VisualFrameworkUserSettings m_VisualFrameworkUserSettings;

		#endregion

		#region Permission

		// Get all effective permissions for the user or user group
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			// A null user or group yields null, not an empty Permissions collection, so callers
			// must check the result.
			if (userOrGroup == null)
				return null;

			Permissions pms = this.Root().Factory.CreatePermissions(this, true);
			IDWCoreDataObject dal = this.Root().Data;
			// This object's ID, the permission type and the user or group ID are all passed as
			// upper-case strings; whatIf goes through unchanged.
			using (var dt = dal.GetModelPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.VisualFrameworkPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf))
			{
				StringBuilder strFilter = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					// Each row adds a clause WC_PREFIX + "ID='<GUID in upper case>'", and clauses
					// are joined with " or ". For example, two rows give "...ID='A…' or
					// ...ID='B…'".
					string condition = DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (strFilter.Length > 0)
						strFilter.Append(" or ");
					strFilter.Append(condition);
				}
				string strCondition = strFilter.ToString();
				// When the query returns no rows the filter is empty, so "0=1", which is always
				// false, is used and the collection matches nothing.
				if (strCondition.Length <= 0) strCondition = "0=1";
				pms.Init(strCondition);
			}
			return pms;
		}

		// Get all effective permissions for the model role
		public Permissions GetEffectivePermissions(VisualFrameworkRole role, bool whatIf)
		{
			if (role == null)
				return null;

			// Guids compare by value; a role that belongs to a different framework yields null,
			// just as a null role does.
			if (role.VisualFramework.Identification() != this.Identification())
				return null;

			Permissions pms = this.Root().Factory.CreatePermissions(this, true);
			IDWCoreDataObject dal = this.Root().Data;
			// Unlike the user overload, only the role ID and the permission type are sent; the
			// check above already ensured the role belongs to this framework.
			using (var dt = dal.GetModelRolePermissions(role.Identification().ToString().ToUpper(), PermissionTypeID.VisualFrameworkPermission.ToString().ToUpper(), whatIf))
			{
				StringBuilder strFilter = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					string condition = DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (strFilter.Length > 0)
						strFilter.Append(" or ");
					strFilter.Append(condition);
				}
				string strCondition = strFilter.ToString();
				if (strCondition.Length <= 0) strCondition = "0=1";
				pms.Init(strCondition);
			}
			return pms;
		}

		/// <summary>
		/// Builds its filter as an IN list rather than an or-chain, for the roles the data layer
		/// returns for this framework and the given user or group; a null argument yields null.
		/// </summary>
		public VisualFrameworkRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
		{
			if (userOrGroup == null)
				return null;

			VisualFrameworkRoles roles = this.Root().Factory.CreateVisualFrameworkRoles(this, true);
			IDWCoreDataObject dal = this.Root().Data;
			using (var dt = dal.GetModelRoles(this.Identification().ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper()))
			{
				StringBuilder strFilter = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					// Each ID is parsed into a Guid and written back in upper case, so three rows
					// give WC_PREFIX + "ID in ('A…','B…','C…')".
					Guid id = new Guid(dr[MEMBER_ID].ToString());
					string condition = "'" + id.ToString().ToUpper() + "'";
					if (strFilter.Length > 0)
						strFilter.Append(",");
					strFilter.Append(condition);
				}


				string strCondition = strFilter.ToString();
				if (strCondition.Length > 0)
				{
					strCondition = DataObjectBase.WC_PREFIX + MEMBER_ID + " in (" + strCondition + ")";
				}
				// With no rows the IN list is never built and "0=1" leaves the role collection
				// empty.
				if (strCondition.Length <= 0) strCondition = "0=1";
				roles.Init(strCondition);
			}
			return roles;
		}

		/// <summary>
		/// A null permission answers false without asking the data layer.
		/// </summary>
		public bool GetInheritedPermission(Permission source)
		{
			if (source == null)
				return false;
			// The data layer answers directly whether this framework holds the permission; the
			// result is not cached.
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}

		public bool GetInheritedPermission(Guid permissionID)
		{
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
		}

		#endregion


		#region ID strings

		/// <summary>
		/// These public accessors expose the internal column-name constants below for callers
		/// outside the assembly.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IDProjectSharedString { get { return MEMBER_IDPROJECTSHAREDSTRING; } }

		internal const string MEMBER_ID = "ID";

		internal const string MEMBER_IDPROJECT = "IDProject";

		internal const string MEMBER_NAME = "Name";

		internal const string MEMBER_DESCRIPTION = "Description";

		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
		#endregion

		#region Data Members / Store data

		/// <summary>
		/// Returns the same column names that RefreshMember reads and UpdateMember writes; a new
		/// persisted column must be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();

			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECT);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_IDPROJECTSHAREDSTRING);
			return members;
		}
		#endregion


		/// <summary>
		/// The parent collection and read-only flag go straight to the base class; all fields keep
		/// their defaults until RefreshMember or the setters fill them.
		/// </summary>
		protected internal VisualFramework(DataCollectionBase<VisualFramework> Parent, bool ReadOnly)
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
		/// Calls OnAccess before reading m_Name, the same way the Name getter does.
		/// </summary>
		public override string IdentificationName()
		{
			this.OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Starts as "", and Clear resets it to "" rather than null, unlike m_Description.
		/// </summary>
		private string m_Name = "";

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			// An object without an ID has no stored children to refresh.
			if (ID == System.Guid.Empty)
				return;
			// Only collections already created are refreshed; uncreated ones are built fresh on
			// their first read anyway.
			if (m_VisualFrameworkSubSystems != null) m_VisualFrameworkSubSystems.ForceRefresh();
			if (m_VisualFrameworkToolBars != null) m_VisualFrameworkToolBars.ForceRefresh();
			if (m_VisualFrameworkMenus != null) m_VisualFrameworkMenus.ForceRefresh();
			if (m_VisualFrameworkTreeNodes != null) m_VisualFrameworkTreeNodes.ForceRefresh();
			if (m_VisualFrameworkStatusBarItems != null) m_VisualFrameworkStatusBarItems.ForceRefresh();
			if (m_VisualFrameworkMainMenus != null) m_VisualFrameworkMainMenus.ForceRefresh();
			if (m_VisualFrameworkPreferredRoles != null) m_VisualFrameworkPreferredRoles.ForceRefresh();
			if (m_VisualFrameworkUserPermissions != null) m_VisualFrameworkUserPermissions.ForceRefresh();
			if (m_VisualFrameworkRoles != null) m_VisualFrameworkRoles.ForceRefresh();
			if (m_VisualFrameworkUserSettings != null) m_VisualFrameworkUserSettings.ForceRefresh();
		}


		protected override bool MakeNameUnique()
		{
			return false;
		}

		#region clear
		/// <summary>
		/// base.Clear runs first; m_ID and _id are left as they are, so the object keeps its
		/// identity.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProject = System.Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_IDProjectSharedString = System.Guid.Empty;
			m_VisualFrameworkSubSystems = null;
			m_VisualFrameworkToolBars = null;
			m_VisualFrameworkMenus = null;
			m_VisualFrameworkTreeNodes = null;
			m_VisualFrameworkStatusBarItems = null;
			m_VisualFrameworkMainMenus = null;
			m_VisualFrameworkPreferredRoles = null;
			m_VisualFrameworkUserPermissions = null;
			m_VisualFrameworkRoles = null;
			m_VisualFrameworkUserSettings = null;
		}
		#endregion

		#region load save
		/// <summary>
		/// Returning false goes with the empty LoadLazy body below: every column is read eagerly in
		/// RefreshMember.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast without a DBNull check, so the row must carry a name; a DBNull there
			// throws InvalidCastException.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			// Description and IDProjectSharedString are the nullable columns: DBNull maps to null
			// and to Guid.Empty respectively.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull))
			{
				m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			}
			else
			{
				m_IDProjectSharedString = Guid.Empty;
			}
		}

		/// <summary>
		/// Each value goes to the index of its column found by name, so the column order of dt does
		/// not matter. m_Description is written as is, so a null description goes in as null, not
		/// DBNull.Value.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			// Mirrors RefreshMember: Guid.Empty becomes DBNull and reads back as Guid.Empty, so
			// "no shared string" survives a round trip.
			if (this.m_IDProjectSharedString == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = this.m_IDProjectSharedString;
			}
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

		/// <summary>
		/// A non-recursive call does nothing here; with recursive set, only the collections already
		/// created are unloaded.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_VisualFrameworkSubSystems != null) m_VisualFrameworkSubSystems.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkToolBars != null) m_VisualFrameworkToolBars.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkMenus != null) m_VisualFrameworkMenus.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkTreeNodes != null) m_VisualFrameworkTreeNodes.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkStatusBarItems != null) m_VisualFrameworkStatusBarItems.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkMainMenus != null) m_VisualFrameworkMainMenus.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkPreferredRoles != null) m_VisualFrameworkPreferredRoles.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkUserPermissions != null) m_VisualFrameworkUserPermissions.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkRoles != null) m_VisualFrameworkRoles.UnloadLazyProperties(recursive);
				if (m_VisualFrameworkUserSettings != null) m_VisualFrameworkUserSettings.UnloadLazyProperties(recursive);
			}
		}

		/// <summary>
		/// Saves this row first when it is checked out or new, then the created child collections
		/// in the fixed order below. The first false return stops the whole save, so later
		/// collections are not written. An invalid object returns true without saving anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					// If this row fails to save, no child collection is touched.
					if (!this.Update(throwException)) return false;
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkSubSystems != null)
					{
						if (!this.m_VisualFrameworkSubSystems.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkMenus != null)
					{
						if (!this.m_VisualFrameworkMenus.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkTreeNodes != null)
					{
						if (!this.m_VisualFrameworkTreeNodes.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkMainMenus != null)
					{
						if (!this.m_VisualFrameworkMainMenus.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkStatusBarItems != null)
					{
						if (!this.m_VisualFrameworkStatusBarItems.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkToolBars != null)
					{
						if (!this.m_VisualFrameworkToolBars.UpdateChilds(recursive, throwException)) return false;
					}
				}
				// Always save own childrens
				if (this.m_VisualFrameworkRoles != null)
				{
					// Unlike the other collections, the roles are saved even when recursive is
					// false, as long as they have been created.
					if (!this.m_VisualFrameworkRoles.UpdateChilds(recursive, throwException)) return false;
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkUserSettings != null)
					{
						if (!this.m_VisualFrameworkUserSettings.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkUserPermissions != null)
					{
						if (!this.m_VisualFrameworkUserPermissions.UpdateChilds(recursive, throwException)) return false;
					}
				}
				if (recursive)
				{
					if (this.m_VisualFrameworkPreferredRoles != null)
					{
						if (!this.m_VisualFrameworkPreferredRoles.UpdateChilds(recursive, throwException)) return false;
					}
				}
			}
			// Reached both after every step succeeds and when IsValid is false.
			return true;
		}

		#endregion

		#region references

		#region Id

		public System.Guid ID { get { return m_ID; } }

		public ObjectId Oid
		{
			get
			{
				// Builds the ObjectId once from m_ID and keeps it in _id for later reads.
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}

		#endregion

		#region history
		public VisualFrameworkHistories History
		{
			get
			{
				// A new histories collection is made on every read; nothing is cached in this
				// object.
				VisualFrameworkHistories histories = Root().Factory.CreateVisualFrameworkHistories(Root(), this);
				return histories;
			}
		}
		#endregion

		#region IDProject
		public System.Guid IDProject
		{
			get
			{
				this.OnAccess();
				return m_IDProject;
			}


			set
			{
                // OnAccess runs in this setter only when the root allows it; CanChange(true)
                // decides whether the value is taken.
                if (Root().AllowSetterToRefreshMember)
				    this.OnAccess();
				if (this.CanChange(true))
				{
					m_IDProject = value;
                    // m_IDProject is assigned first so that Project resolves the new owner. If
                    // that project's VisualFrameworks collection is not the current Parent, the
                    // object moves into it, and debug message 101 is logged.
                    if (Project != null && !Parent.Equals(Project.VisualFrameworks))
                    {
                        ApplicationContext.Log.Debug(GetType(), 101, "VisualFramework {0} is changing Parent to {1}", Identification(), Project.Identification());
                        Parent = Project.VisualFrameworks;
                    }
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// Get the owner of visualframework Object
		/// </summary>
		public AlnoLix.Tree.Project Project
		{
			get
			{
				// An empty project ID returns null without a cache or database lookup. Unlike the
				// IDProject getter, this getter does not call OnAccess.
				if (m_IDProject == System.Guid.Empty) return null;

				// try cache the value
				var job = Root().Cache.GetObject(m_IDProject);
				if (job is AlnoLix.Tree.Project)
					return job as AlnoLix.Tree.Project;

				// retrieve from db
				Projects olst = Root().Factory.CreateProjects(null, this.IsReadOnly);
				// The collection is filtered to the single project ID in upper case, then indexed
				// by that Guid to pick the object.
				olst.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");

				return olst[m_IDProject];
			}
		}
		#endregion

		#region Name
		public string Name
		{
			get
			{
				this.OnAccess();
				return m_Name;
			}


			set
			{
                if (Root().AllowSetterToRefreshMember)
				    this.OnAccess();
				if (this.CanChange(true))
				{
					m_Name = value;
					this.SetChanged();
				}
			}
		}
		#endregion

		#region Description
		public string Description
		{
			get
			{
				this.OnAccess();
				return m_Description;
			}


			set
			{
                if (Root().AllowSetterToRefreshMember)
				    this.OnAccess();
				if (this.CanChange(true))
				{
					m_Description = value;
					this.SetChanged();
				}
			}
		}
		#endregion

		#region IDProjectSharedString
		/// <summary>
		/// Get the id of the Projectsharedstring
		/// </summary>
		public Guid ProjectSharedStringID
		{
			get
			{
				// Unlike ProjectSharedString, this getter skips OnAccess. The internal setter also
				// skips CanChange and SetChanged.
				return m_IDProjectSharedString;
			}

			internal set
			{
				m_IDProjectSharedString = value;
			}
		}

		/// <summary>
		/// Return ProjectSharedString or null if none is assigned.
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				this.OnAccess();
				// A Guid.Empty link returns null before any cache or database lookup.
				if (m_IDProjectSharedString == System.Guid.Empty) return null;

				// try cache the value
				var job = Root().Cache.GetObject(m_IDProjectSharedString);
				if (job is ProjectSharedString)
					return job as ProjectSharedString;

				// retrieve from db
				ProjectSharedStrings oProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
				oProjectSharedStrings.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");

				return oProjectSharedStrings[m_IDProjectSharedString];

			}

			set
			{
                if (Root().AllowSetterToRefreshMember)
				    this.OnAccess();
				if (this.CanChange(true))
				{
					if (value != null)
					{
						// A shared string from a different Root is treated like null, and the link
						// is cleared to Guid.Empty; SetChanged runs in all three cases.
						if (this.Root() == value.Root())
						{
							m_IDProjectSharedString = value.Identification();
						}
						else
						{
							m_IDProjectSharedString = Guid.Empty;
						}
					}
					else
					{
						m_IDProjectSharedString = Guid.Empty;
					}

					this.SetChanged();
				}
			}
		}
		#endregion

		#region VisualFrameworkSubSystems
		public AlnoLix.Tree.VisualFrameworkSubSystems VisualFrameworkSubSystems
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkSubSystems == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkSubSystems = Root().Factory.CreateVisualFrameworkSubSystems(this, this.IsReadOnly);
					// The extra "@@IDParentSubSystem IS NULL" clause limits the collection to
					// subsystems that have no parent subsystem.
					string strCondition = "(" + DataObjectBase.WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'" + ") and (" + "@@IDParentSubSystem IS NULL" + ")";
					m_VisualFrameworkSubSystems.Init(strCondition, !IsNew);
				}
				return m_VisualFrameworkSubSystems;
			}

		}
		#endregion

		#region VisualFrameworkToolBars
		public AlnoLix.Tree.VisualFrameworkToolBars VisualFrameworkToolBars
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkToolBars == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkToolBars = Root().Factory.CreateVisualFrameworkToolBars(this, this.IsReadOnly);
					// The filter matches every toolbar row whose IDVisualFramework equals this
					// object's ID in upper case, with no parent restriction.
					m_VisualFrameworkToolBars.Init(DataObjectBase.WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkToolBars;
			}

		}
		#endregion

		#region VisualFrameworkMenus
		public AlnoLix.Tree.VisualFrameworkMenus VisualFrameworkMenus
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkMenus == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkMenus = Root().Factory.CreateVisualFrameworkMenus(this, this.IsReadOnly);
					m_VisualFrameworkMenus.Init(DataObjectBase.WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkMenus;
			}

		}
		#endregion

		#region VisualFrameworkTreeNodes
		public AlnoLix.Tree.VisualFrameworkTreeNodes VisualFrameworkTreeNodes
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkTreeNodes == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkTreeNodes = Root().Factory.CreateVisualFrameworkTreeNodes(this, this.IsReadOnly);
					// As with subsystems, "@@IDParentTreeNode IS NULL" limits the collection to
					// tree nodes that have no parent node.
					string strCondition = "(" + DataObjectBase.WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'" + ") and (" + "@@IDParentTreeNode IS NULL" + ")";
					m_VisualFrameworkTreeNodes.Init(strCondition, !IsNew);
				}
				return m_VisualFrameworkTreeNodes;
			}

		}
		#endregion

		#region VisualFrameworkStatusBarItems
		public AlnoLix.Tree.VisualFrameworkStatusBarItems VisualFrameworkStatusBarItems
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkStatusBarItems == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkStatusBarItems = Root().Factory.CreateVisualFrameworkStatusBarItems(this, this.IsReadOnly);
					// Like the toolbar and menu collections, this one filters only on
					// IDVisualFramework.
					m_VisualFrameworkStatusBarItems.Init(DataObjectBase.WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkStatusBarItems;
			}

		}
		#endregion

		#region VisualFrameworkMainMenus
		public AlnoLix.Tree.VisualFrameworkMainMenus VisualFrameworkMainMenus
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkMainMenus == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkMainMenus = Root().Factory.CreateVisualFrameworkMainMenus(this, this.IsReadOnly);
					m_VisualFrameworkMainMenus.Init(DataObjectBase.WC_PREFIX + "IDVisualFramework='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkMainMenus;
			}

		}
		#endregion

		#region VisualFrameworkPreferredRoles
		public AlnoLix.Tree.VisualFrameworkPreferredRoles VisualFrameworkPreferredRoles
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkPreferredRoles == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkPreferredRoles = Root().Factory.CreateVisualFrameworkPreferredRoles(this, this.IsReadOnly);
					// This collection, like the user permissions, roles and user settings below,
					// filters on IDProjectOrModel rather than IDVisualFramework.
					m_VisualFrameworkPreferredRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkPreferredRoles;
			}

		}
		#endregion

		#region VisualFrameworkUserPermissions
		public AlnoLix.Tree.VisualFrameworkUserPermissions VisualFrameworkUserPermissions
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkUserPermissions == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkUserPermissions = Root().Factory.CreateVisualFrameworkUserPermissions(this, this.IsReadOnly);
					m_VisualFrameworkUserPermissions.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkUserPermissions;
			}

		}
		#endregion

		#region VisualFrameworkRoles
		public AlnoLix.Tree.VisualFrameworkRoles VisualFrameworkRoles
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkRoles == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkRoles = Root().Factory.CreateVisualFrameworkRoles(this, this.IsReadOnly);
					// GetEffectiveRoles does not use this cached collection; it builds a separate
					// one through the factory with each call.
					m_VisualFrameworkRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkRoles;
			}

		}
		#endregion

		#region VisualFrameworkUserSettings
		public VisualFrameworkUserSettings VisualFrameworkUserSettings
		{
			get
			{
				// Lazy loading for child collection
				if (m_VisualFrameworkUserSettings == null && Identification() != System.Guid.Empty)
				{
					m_VisualFrameworkUserSettings = Root().Factory.CreateVisualFrameworkUserSettings(this, this.IsReadOnly);
					// Built like the other IDProjectOrModel collections.
					// UpdateWithChildCollections saves it only when recursive is true.
					m_VisualFrameworkUserSettings.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkUserSettings;
			}
		}
		#endregion

		#endregion

	}
}
