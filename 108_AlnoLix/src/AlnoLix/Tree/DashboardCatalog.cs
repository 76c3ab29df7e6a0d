using System;
using System.Data;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This is a file generated file. All changes will be lost
	/// </summary>
	public class DashboardCatalog : DataObjectBase
	{

		#region Global constant 
		internal const string CLASSNAME = "DashboardCatalog";
		internal const string OBJECT_TYPE = "DashboardCatalog";
		internal const bool OBJECTGROUP_SSO = false;

		// member field constant 
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_UPGRADEVERSION = "UpgradeVersion";

		public static string Property_ID {
		    get { return MEMBER_ID; }
		}

		public static string Property_IDProject {
		    get { return MEMBER_IDPROJECT; }
		}

		public static string Property_Name {
		    get { return MEMBER_NAME; }
		}

		public static string Property_Description {
		    get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_UpgradeVersion {
		    get { return MEMBER_UPGRADEVERSION; }
		}

		#endregion 

		#region Private fields 
		private Guid m_ID;
		private Guid m_IDProject;
		private String m_Name = "";
		private String m_Description;
		private Int32 m_UpgradeVersion;
		
		// collection fields 
		private DashboardFolders m_DashboardFolders;
		private DashboardThemes m_DashboardThemes;
		private DashboardCatalogPreferredRoles m_DashboardCatalogPreferredRoles;
		private DashboardCatalogUserPermissions m_DashboardCatalogUserPermissions;
		private DashboardCatalogRoles m_DashboardCatalogRoles;
		private DashboardCatalogUserSettings m_DashboardCatalogUserSettings;
		#endregion 

		#region Methods and functions 

		/// <summary>
		/// Gets the Authorization Roles for the user or group.
		/// </summary>
		/// <param name="userOrGroup">The user or group for which to get the roles.</param>
		/// <returns>The corresponding Authorization Roles collection, or null if the userOrGroup is null.</returns>
		/// <remarks>
		/// At present the user/group memeber versioning is best effort. If the model or the user/group have changed then the same setting from the nearest 
		/// ancestor will be returned. That is, no exception will be thrown. 
		/// On the other hand the model member versioning is strict for model settings. That is, if the setting has not changed it will not be returned, even if
		/// the user/group has changed and provide a setting at a point nearer the root in the version set. An exception will be thrown in this case.
		/// </remarks>
		public DashboardCatalogRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
		{
		    // A null user or group gives null, not an empty collection.
		    if (userOrGroup == null) return null;

		    // Get the authorization roles including all inherited and aggregated ones in sorted order (nearest first)
		    var sortList = new System.Collections.Generic.SortedList<int,Guid>();
		    // The result collection is always read-only.
		    DashboardCatalogRoles authorizationRoles = Root().Factory.CreateDashboardCatalogRoles(this, true);
		    IDWCoreDataObject coreData = Root().Data;
			Guid cId = Identification();
			// Catalog and user IDs are passed to the data layer as upper-case Guid strings, the
			// same form used in every where clause here.
			string modelId = cId.ToString().ToUpperInvariant();
		    Guid usergrId = userOrGroup.Identification();
			string usergroupId = usergrId.ToString().ToUpperInvariant();
			string whereClause;
			using (DataTable modelRoles = coreData.GetModelRoles(modelId, usergroupId))
			{
				StringBuilder sb = new StringBuilder();
				int i = 0;
				foreach (DataRow drRole in modelRoles.Rows)
				{
					Guid roleId = new Guid(drRole[MEMBER_ID].ToString());
					// The key is the row position, so the list keeps the order in which the rows
					// were returned.
					sortList.Add(i, roleId); // Order column missing. Assuming returned in ascending order
					// Each role ID is quoted and joined with commas. Two rows give 'A…','B…'.
					string idstr = "'" + roleId.ToString().ToUpperInvariant() + "'"; // As Strings
					if (sb.Length > 0) sb.Append(",");
					sb.Append(idstr);
					i++;
				}

				whereClause = sb.ToString();
				if (whereClause.Length > 0)
				{
					// This gives a clause such as <prefix>ID in ('A…','B…').
					whereClause = WC_PREFIX + MEMBER_ID + " in (" + whereClause + ")"; // WHERE clause with roleId as strings
				}
			}

		    // With no role rows, "0=1" matches nothing, so Init loads an empty collection instead
		    // of an unfiltered one.
		    if (whereClause.Length <= 0) whereClause = "0=1";
			authorizationRoles.Init(whereClause);

			return authorizationRoles;
		}

        /// <summary>
        /// Gets the model preferred Authorization Role for the specified user.
        /// </summary>
        /// <param name="user">The user for which to get the model preferred role.</param>
        /// <returns>The model preferred Authorization Role for user, or null if no preference for user.</returns>
        public DashboardCatalogRole GetPreferredRole(AuthorizationObject user)
        {
            DashboardCatalogRole role = null;
            if (user != null)
            {
                //  Get the preferred model role for the specified user
                DashboardCatalogPreferredRoles preferredRoles = Root().Factory.CreateDashboardCatalogPreferredRoles(this, IsReadOnly);
                // This selects the preferred roles for this catalog and this user only. Both IDs
                // are upper-case quoted Guids.
                string whereClause = WC_PREFIX + "IDProjectOrModel" + " = " +
                       "'" + Identification().ToString().ToUpperInvariant() + "'" +
                       " AND (" + WC_PREFIX + "IDAuthorizationObject" +
                       " = " + "'" + user.ID.ToString().ToUpperInvariant() + "')";
                preferredRoles.Init(whereClause);
                if (preferredRoles.Count > 0)
                {
                    // If several preferences match, only the first one is used.
                    role = preferredRoles[0].DashboardCatalogRole;
                }
            }
            return role;
        }

		/// <summary>
		/// Gets the Permissions for the user or group.
		/// </summary>
		/// <param name="userOrGroup">The user or group for which to get the permissions.</param>
		/// <param name="whatIf">if set to <c>true</c> do not clear deny from other collections.</param>
		/// <returns>The corresponding Permissions collection, or null if the userOrGroup is null.</returns>
		/// <remarks>
		/// At present the user/group memeber versioning is best effort. If the model or the user/group have changed then the same setting from the nearest 
		/// ancestor will be returned. That is, no exception will be thrown. 
		/// On the other hand the model member versioning is strict for model settings. That is, if the setting has not changed it will not be returned, even if
		/// the user/group has changed and provide a setting at a point nearer the root in the version set. An exception will be thrown in this case.
		/// </remarks>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			// A null user or group gives null. Otherwise the result is read-only and holds only
			// dashboard-type permissions.
			if (userOrGroup == null) return null;

			// create return result
			Permissions permissions = Root().Factory.CreatePermissions(this, true);

			IDWCoreDataObject coreData = Root().Data;
			Guid cId = Identification();
			string modelId = cId.ToString().ToUpperInvariant();
			Guid ptId = PermissionTypeID.DashboardPermission;
			string permissiontypeId = ptId.ToString().ToUpperInvariant();
			Guid usergrId = userOrGroup.Identification();
			string usergroupId = usergrId.ToString().ToUpperInvariant();
			string whereClause;
			using(DataTable permissionTable = coreData.GetModelPermissions(modelId,permissiontypeId,usergroupId,whatIf))
			{
				StringBuilder sb = new StringBuilder();
			    foreach (DataRow drPermission in permissionTable.Rows)
			    {
		            // Each row becomes an equality term, and the terms are joined with " or ". Two
		            // rows give <prefix>ID='A…' or <prefix>ID='B…'.
		            string idstr = WC_PREFIX + MEMBER_ID + "='" + drPermission[MEMBER_ID].ToString().ToUpper() + "'";
		            if (sb.Length > 0) sb.Append(" or ");
		            sb.Append(idstr);
			    }
			    
			    whereClause = sb.ToString();
			}
			// With no permission rows, "0=1" keeps Init from loading an unfiltered collection.
			if (whereClause.Length <= 0) whereClause = "0=1";
			permissions.Init(whereClause);
			
			return permissions;
		}

		/// <summary>
		/// Gets the permissions for the Role.
		/// </summary>
		/// <param name="role">The role from which to get the permissions.</param>
		/// <param name="whatIf">if set to <c>true</c> do not clear deny from other collections.</param>
		/// <returns>The corresponding Permissions collection, or null if the role is null or doesn't belong to this model.</returns>
		/// <remarks>
		/// At present the role memeber versioning is best effort. If the model or the role have changed then the same setting from the nearest 
		/// ancestor will be returned. That is, no exception will be thrown. 
		/// On the other hand the model member versioning is strict for model settings. That is, if the setting has not changed it will not be returned, even if
		/// the role has changed and provide a setting at a point nearer the root in the version set. An exception will be thrown in this case.
		/// </remarks>
		public Permissions GetEffectivePermissions(DashboardCatalogRole role, bool whatIf)
		{
			if (role == null) return null;
			// A role from another catalog gives null, not an empty collection.
			if (role.DashboardCatalog.Identification() != Identification()) return null; // not our role

			// create return result
			Permissions permissions = Root().Factory.CreatePermissions(this, true);

			IDWCoreDataObject coreData = Root().Data;
			Guid rId = role.Identification();
			string roleId = rId.ToString().ToUpperInvariant();
			Guid ptId = PermissionTypeID.DashboardPermission;
			string whereClause;
			using(DataTable permissionTable = coreData.GetModelRolePermissions(roleId, ptId.ToString().ToUpperInvariant(), whatIf))
			{
				StringBuilder sb = new StringBuilder();
			    foreach (DataRow drPermission in permissionTable.Rows)
			    {
		            // This uses the same OR-joined equality terms as the user and group overload.
		            string idstr = WC_PREFIX + MEMBER_ID + "='" + drPermission[MEMBER_ID].ToString().ToUpper() + "'";
		            if (sb.Length > 0) sb.Append(" or ");
		            sb.Append(idstr);
			    }
			    
			    whereClause = sb.ToString();
			}
			if (whereClause.Length <= 0) whereClause = "0=1";
			permissions.Init(whereClause);
			
			return permissions;
		}

		/// <summary>
		/// Gets the inherited permission state. The state is not dependent on whether the permissaion has been cleared.
		/// </summary>
		/// <param name="permission">The permission to get the state for in this model.</param>
		/// <returns>False if the permission is neither defined nor inherited in the model.
		/// True if the permission is defined or inherited in the model.</returns>
		public bool GetInheritedPermission(Permission permission)
		{
			// A null permission gives false without any database call.
			if (permission == null) return false;
			return GetInheritedPermission(permission.Oid);
		}

		/// <summary>
		/// Gets the inherited permission state. The state is not dependent on whether the permissaion has been cleared.
		/// </summary>
		/// <param name="permissionId">The permissionId to get the state for in this model.</param>
		/// <returns>False if the permission is neither defined nor inherited in the model.
		/// True if the permission is defined or inherited in the model.</returns>
		public bool GetInheritedPermission(ObjectId permissionId)
		{
			// The catalog ID is upper-cased, but the permission ObjectId is passed in its own
			// string form.
			return Root().Data.HasModelPermission(Identification().ToString().ToUpperInvariant(), permissionId.ToString());
		}

		/// <summary>
		/// Gets the model setting for the current version
		/// If setting does not exist the system defalt value will be returned
		/// Returns null for Identification settings
		/// </summary>
		/// <param name="setting">The setting.</param>
		/// <returns></returns>
		/// <remarks>
		/// At present the user/group memeber versioning is best effort. If the model or the user/group have changed then the same setting from the nearest 
		/// ancestor will be returned. That is, no exception will be thrown. 
		/// On the other hand the model member versioning is strict for model settings. That is, if the setting has not changed it will not be returned, even if
		/// the user/group has changed and provide a setting at a point nearer the root in the version set. An exception will be thrown in this case.
		/// </remarks>
		public string GetInheritedSetting(Setting setting)
		{
		    // A null setting gives null without any database call.
		    if (setting == null) return null;
		    return Root().Data.GetModelSetting(Identification().ToString().ToUpperInvariant(), setting.Oid.ToString());
		}

		/// <summary>
		/// Returns the <see cref="ProjectContentConnectionSetting"/> being in this <see cref="DashboardCatalog"/> instance's scope for the specified <see cref="ProjectContentConnection"/>.
		/// </summary>
		/// <param name="connection">The <see cref="Tree.ProjectContentConnection"/> whose <see cref="ProjectContentConnectionSetting"/> should be returned</param>
		/// <returns>
		/// The <see cref="ProjectContentConnectionSetting"/> being in this <see cref="DashboardCatalog"/> instance's scope for the specified <see cref="ProjectContentConnection"/>.
		/// </returns>
		public ProjectContentConnectionSetting GetInheritedContentConnectionSetting(ProjectContentConnection connection)
		{
			if(connection == null) return null;
			ProjectContentConnectionSetting connectionSetting = null;

			IDWCoreDataObject dataRef = Root().Data;
			Guid dzId = Identification();
			string modelId = dzId.ToString().ToUpperInvariant();
			var result = dataRef.GetProjectContentConnectionSetting(modelId, connection.Oid.ToString());
			// The data layer must return a Guid string, or the constructor throws. Guid.Empty
			// means there is no setting in scope, and null is returned.
			Guid settingID = new Guid(result);
			if(settingID != Guid.Empty)
			{
				// The cache is checked first. An object of another type cached under the same ID
				// falls through to the query.
				ITreeBase obj = Root().Cache.GetObject(settingID);
				if(obj is ProjectContentConnectionSetting) return (ProjectContentConnectionSetting)obj;

				ProjectContentConnectionSettings connectionSettings = Root().Factory.CreateProjectContentConnectionSettings(this, IsReadOnly);
				connectionSettings.Init(WC_PREFIX + "ID='" + settingID.ToString().ToUpperInvariant() + "'");
				// The setting is taken only when exactly one row matches; otherwise null is
				// returned.
				if(connectionSettings.Count == 1) connectionSetting = connectionSettings[0];
			}
			return connectionSetting;
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public DashboardFolder SelectDashboardFolder(ObjectId folderId)
		{
            // A cached folder is returned only if it belongs to this catalog. Otherwise it is
            // queried with the catalog filter, so a folder from another catalog gives null.
            DashboardFolder folder = Root().Cache.GetObject(new Guid(folderId.ToString())) as DashboardFolder;
            if(folder != null)
			{
                if(folder.DashboardCatalog != null && folder.DashboardCatalog.Oid == this.Oid) return folder;
            }
			DashboardFolders c = Root().Factory.CreateDashboardFolders(this, this.IsReadOnly);
			string cond = WC_PREFIX + "ID='" + folderId + "'" + CatalogFilter("IDDashboardCatalog");
			c.Init(cond);
			if (c.Count > 0)
			{
				return c[0];
			}
			return null;
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public DashboardFolder SelectDashboardFolder(string folderName)
		{
            if(!string.IsNullOrEmpty(folderName))
            {
				DashboardFolders c = Root().Factory.CreateDashboardFolders(this, this.IsReadOnly);
				// Single quotes are doubled for the SQL literal. A null or empty name gives null.
				// If several folders share the name, the first one is returned.
				string cond = WC_PREFIX + "Name='" + folderName.Replace("'", "''") + "'" + CatalogFilter("IDDashboardCatalog");
				c.Init(cond);
				if (c.Count > 0)
				{
					return c[0];
				}
			}
			return null;
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public Dashboard SelectDashboard(ObjectId dashboardId)
		{
            Dashboard dashboard = Root().Cache.GetObject(new Guid(dashboardId.ToString())) as Dashboard;
            if(dashboard != null)
			{
                // A dashboard belongs to this catalog through its parent folder, so every link in
                // that chain must be set for the cached object to be used.
                if(dashboard.DashboardParentFolder != null && dashboard.DashboardParentFolder.DashboardCatalog != null && dashboard.DashboardParentFolder.DashboardCatalog.Oid == this.Oid) return dashboard;
            }
			Dashboards c = Root().Factory.CreateDashboards(this, this.IsReadOnly);
			// Dashboards are filtered on UCParentID with no WC_PREFIX, unlike folders.
			string cond = WC_PREFIX + "ID='" + dashboardId + "'" + CatalogFilter();
			c.Init(cond);
			if (c.Count > 0)
			{
				return c[0];
			}
			return null;
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public Dashboard SelectDashboard(string dashboardName)
		{
            if(!string.IsNullOrEmpty(dashboardName))
            {
				Dashboards c = Root().Factory.CreateDashboards(this, this.IsReadOnly);
				// Single quotes are doubled here as well. A null or empty name gives null, and the
				// first match wins.
				string cond = WC_PREFIX + "Name='" + dashboardName.Replace("'", "''") + "'" + CatalogFilter();
				c.Init(cond);
				if (c.Count > 0)
				{
					return c[0];
				}
			}
			return null;
		}

        protected override void Checkedin(EObjectStatus status, bool throwException, bool recursive)
        {
            // Only a first check-in of a newly inserted catalog runs DashboardCatalogInit. Updates
            // and deletes do nothing here.
            if (status == EObjectStatus.Inserted)
            {
                var cmd = new DashboardCatalogInit();
                cmd.Initialize(this, throwException);
            }
        }

        public static readonly ObjectId BuiltInContentConnectionProviderId = new ObjectId("0D8B4BA3-10DE-48BE-B106-6CC8E23707D4");
        public static readonly ObjectId AsWsContentConnectionProviderId = new ObjectId("ABBD673B-5E89-449D-83BD-54F834180F17");

        /// <summary>
        /// Creates a WHERE-clause condition for selecting dashboards of this catalog.
        /// </summary>
        /// <returns>A WHERE-clause condition for selecting this dashboard catalog.</returns>
        private string CatalogFilter()
        {
            // The result starts with " AND " so it can be appended to an existing condition, for
            // example " AND UCParentID='A…'".
            return string.Format(" AND UCParentID='{0}'", Identification().ToString().ToUpperInvariant());
        }

        /// <summary>
        /// Creates a WHERE-clause condition for selecting dashboard catalogs using a different DashboardCatalog reference.
        /// </summary>
        /// <returns>A WHERE-clause condition for selecting this dashboard catalog.</returns>
        private string CatalogFilter(string memberName)
        {
            // This gives " AND <prefix><memberName>='A…'" for child tables that reference the
            // catalog through a named column.
            return string.Format(" AND {0}{1}='{2}'", WC_PREFIX, memberName, Identification().ToString().ToUpperInvariant());
        }

        #endregion 

        #region Constructors 
		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected internal DashboardCatalog(DataCollectionBase<DashboardCatalog> Parent, bool ReadOnly) : 
		        base(Parent, ReadOnly)
        {
        }
		#endregion 

		#region property methods  

		/// <summary>
		/// Gets the identification value for this member.
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns>The identification value for this member.</returns>
		public override System.Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Method internal for recreation of object
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
		}

		/// <summary>
		/// Must be overridden, returns the name of column that holds the identification for this dataobject.
		/// For example eWUsers.ID or eWMembers.Name
		/// This is a file generated file. All changes will be lost
		/// </summary>
		internal override string IdentificationColumn()
		{
            return MEMBER_ID;
		}

		/// <summary>
		/// tells whether the object is a SSO object or not
		/// This is a file generated file. All changes will be lost
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO; // flag for version mode
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public override string IdentificationName()
		{
			this.OnAccess();
		    return m_Name;
		}
		
		/// <summary>
		/// returns the object type
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// returns the object name
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns></returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// returns the names of the data members
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns></returns>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection members = new System.Collections.Specialized.StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDPROJECT);
			members.Add(MEMBER_NAME);
			members.Add(MEMBER_DESCRIPTION);
			members.Add(MEMBER_UPGRADEVERSION);
			return members;
		}

		/// <summary>
		/// refresh any loaded collections on this object
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected override void RefreshCollections()
		{
			// A catalog with an empty ID has no children to reload.
			if (this.ID == System.Guid.Empty)
				return;

            // Only collections that are already loaded are refreshed. Unloaded ones stay null and
            // load on their next access.
            if(this.m_DashboardFolders != null)	this.m_DashboardFolders.ForceRefresh();
            if(this.m_DashboardThemes != null)	this.m_DashboardThemes.ForceRefresh();
            if(this.m_DashboardCatalogPreferredRoles != null)	this.m_DashboardCatalogPreferredRoles.ForceRefresh();
            if(this.m_DashboardCatalogUserPermissions != null)	this.m_DashboardCatalogUserPermissions.ForceRefresh();
            if(this.m_DashboardCatalogRoles != null)	this.m_DashboardCatalogRoles.ForceRefresh();
            if(this.m_DashboardCatalogUserSettings != null)	this.m_DashboardCatalogUserSettings.ForceRefresh();
        }
		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return true;
		}
			
		/// <summary>
		/// Clear all member variables
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected internal override void Clear()
		{
			// The ID is kept while the other fields reset. The collections are dropped so the next
			// access rebuilds them from the database.
			base.Clear();
			this.m_IDProject = Guid.Empty;
			this.m_Name = "";
			this.m_Description = null;
			this.m_UpgradeVersion = 0;
			this.m_DashboardFolders = null;
			this.m_DashboardThemes = null;
			this.m_DashboardCatalogPreferredRoles = null;
			this.m_DashboardCatalogUserPermissions = null;
			this.m_DashboardCatalogRoles = null;
			this.m_DashboardCatalogUserSettings = null;
		}

		/// <summary>
		/// Tells whether the object supports lazy loading
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <returns></returns>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
				
		/// <summary>
		/// Refreshes member variables from a datarow. 
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <param name="dr">The datarow with data.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Name is cast without a DBNull check, so the column must not be null. UpgradeVersion
			// goes through Convert.ToInt32.
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			this.m_Name = ((string)(dr[MEMBER_NAME]));
			if ((!(dr[MEMBER_DESCRIPTION] is System.DBNull)))
			{
				this.m_Description = ((string)(dr[MEMBER_DESCRIPTION]));
			}
			else
			{
				this.m_Description = null;
			}
			this.m_UpgradeVersion = System.Convert.ToInt32(dr[MEMBER_UPGRADEVERSION]);
		}
				
		/// <summary>
		/// Updates a datatable with current value for each property. 
		/// This is a file generated file. All changes will be lost
		/// </summary>
		/// <param name="dt">The datatable.</param>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Values are placed by column name, so the column order of the table does not matter,
			// but every member column must exist.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = this.m_UpgradeVersion;
		}

		/// <summary>
		/// Process all members after update
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Loads lazy members
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			// If object is not valid these members are unreachable for user code. Loading them is thus a waste of resourses
			if (!(this.IsValid))
				return;
		}

		/// <summary>
		/// Unloads lazy loaded properties that are not changed
		/// This is a file generated file. All changes will be lost
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// free all child collections
			if (recursive)
			{
				if ((this.m_DashboardFolders != null))
				{
					this.m_DashboardFolders.UnloadLazyProperties(true);
				}
				if ((this.m_DashboardThemes != null))
				{
					this.m_DashboardThemes.UnloadLazyProperties(true);
				}
				if ((this.m_DashboardCatalogPreferredRoles != null))
				{
					this.m_DashboardCatalogPreferredRoles.UnloadLazyProperties(true);
				}
				if ((this.m_DashboardCatalogUserPermissions != null))
				{
					this.m_DashboardCatalogUserPermissions.UnloadLazyProperties(true);
				}
				if ((this.m_DashboardCatalogRoles != null))
				{
					this.m_DashboardCatalogRoles.UnloadLazyProperties(true);
				}
				if ((this.m_DashboardCatalogUserSettings != null))
				{
					this.m_DashboardCatalogUserSettings.UnloadLazyProperties(true);
				}
			}
		}

		/// <summary>
		/// This is for internal use only
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				// The catalog row is saved before the children because their saving depends on the
				// New status. A failure stops the whole update.
				if ((this.IsCheckedout | this.IsNew))
				{
					// verifying existence of object 'New' only depends on non-static members
					// Dependent child collections updating depends on the 'New' status
					if ((this.Update(throwException) == false))
					{
						return false;
					}
				}
				
				// Children are saved in this order: preferred roles, roles, user settings, user
				// permissions, themes, folders. The first failure returns false and skips the
				// rest.
				if (recursive && m_DashboardCatalogPreferredRoles != null)
				{
					if (m_DashboardCatalogPreferredRoles.UpdateChilds(recursive, throwException) == false) return false;
				}
				// Roles are saved even when recursive is false, unlike the other child
				// collections.
				if (m_DashboardCatalogRoles != null)
				{
					if (m_DashboardCatalogRoles.UpdateChilds(recursive, throwException) == false) return false;
				}
				if (recursive && m_DashboardCatalogUserSettings != null)
				{
					if (m_DashboardCatalogUserSettings.UpdateChilds(recursive, throwException) == false) return false;
				}
				if (recursive && m_DashboardCatalogUserPermissions != null)
				{
					if (m_DashboardCatalogUserPermissions.UpdateChilds(recursive, throwException) == false) return false;
				}
				if (recursive && m_DashboardThemes != null)
				{
					if (m_DashboardThemes.UpdateChilds(recursive, throwException) == false) return false;
				}
				if (recursive && m_DashboardFolders != null)
				{
					if (m_DashboardFolders.UpdateChilds(recursive, throwException) == false) return false;
				}
			}
			return true;
		} 
		
		#endregion 

		#region properties 

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				// The ObjectId is built once from m_ID on first use and then reused.
				return _id ?? (_id = new ObjectId(this.m_ID));
			}
		}
		
		/// <summary>
		/// One member in a collection of historical information about the DashboardCatalog object
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public DashboardCatalogHistories History
		{
			get
			{
				// Each access builds a new history collection.
				DashboardCatalogHistories c = this.Root().Factory.CreateDashboardCatalogHistories(this.Root(), this);
				return c;
			}
		}

		#region MEMBER PROPERTIES 

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public System.Guid IDProject
		{
			get
			{
			    this.OnAccess();
		        return m_IDProject;
			}
			set
			{
			    // The setter loads the members first only when the root allows it. CanChange(true)
			    // decides whether the value is stored at all.
			    if (this.Root().AllowSetterToRefreshMember)
					    this.OnAccess();
			    
				if (this.CanChange(true))
				{
					this.m_IDProject = value;
					// After the project changes, the catalog moves into that project's
					// DashboardCatalogs collection if it is not already there.
					if (this.Project != null && !this.Parent.Equals(Project.DashboardCatalogs))
					{
                        ApplicationContext.Log.Debug(this.GetType(),101,"DashboardCatalog {0} is changing Parent to {1}",this.Identification(), this.Project.Identification());
                        Parent = Project.DashboardCatalogs;
                    }
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public Project Project
		{
			get
			{
			    // An empty project ID gives null. Otherwise the cache is tried before a database
			    // query.
			    if (this.m_IDProject != Guid.Empty)
			    {
			        ITreeBase member = this.Root().Cache.GetObject(this.m_IDProject);
			        if (member is Project)
			            return (Project) member;
			        Projects result = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
			        result.Init(WC_PREFIX + MEMBER_ID + "='" + this.m_IDProject.ToString().ToUpper() + "'");
			        return result[this.m_IDProject];
			    }
			    return null;
		    }
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public string Name
		{
			get
			{
			    this.OnAccess();
		        return m_Name;
		    }
			set
			{
			    if (this.Root().AllowSetterToRefreshMember)
					    this.OnAccess();
			    
				if (this.CanChange(true))
				{
					this.m_Name = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public string Description
		{
			get
			{
			    this.OnAccess();
		        return m_Description;
		    }
			set
			{
			    if (this.Root().AllowSetterToRefreshMember)
					    this.OnAccess();
			    
				if (this.CanChange(true))
				{
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// </summary>
		public int UpgradeVersion
		{
			get
			{
			    this.OnAccess();
		        return m_UpgradeVersion;
			}
			set
			{
			    if (this.Root().AllowSetterToRefreshMember)
					    this.OnAccess();
			    
				if (this.CanChange(true))
				{
					this.m_UpgradeVersion = value;
					this.SetChanged();
				}
			}
		}
		#endregion

		#region COLLECTIONS 

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// Returns a refrence to the Instantiated <seealso cref="DashboardFolders">DashboardFolders</seealso> collection.
		/// Instantiates a new object if it is not allready instantiated
		/// </summary>
		public DashboardFolders DashboardFolders
		{
			get
			{
				if ((this.m_DashboardFolders == null))
				{
					// While the ID is empty, the property returns null and nothing is cached, so a
					// later access tries again.
					if (this.Identification() != Guid.Empty)
					{
						this.m_DashboardFolders = this.Root().Factory.CreateDashboardFolders(this, this.IsReadOnly);
						// Only top-level folders, those with no parent folder, belong to this
						// collection.
						string lfname1 = "(" + WC_PREFIX + "IDDashboardCatalog='" + this.Identification().ToString().ToUpper() + "') and (@@IDDashboardParentFolder IS NULL)";
						// The second argument is true only for a catalog that is already saved.
						this.m_DashboardFolders.Init(lfname1, (this.IsNew == false));
					}
				}
				return this.m_DashboardFolders;
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// Returns a refrence to the Instantiated <seealso cref="DashboardThemes">DashboardThemes</seealso> collection.
		/// Instantiates a new object if it is not allready instantiated
		/// </summary>
		public DashboardThemes DashboardThemes
		{
			get
			{
				if ((this.m_DashboardThemes == null))
				{
					if (this.Identification() != Guid.Empty){
						this.m_DashboardThemes = this.Root().Factory.CreateDashboardThemes(this, this.IsReadOnly);
						this.m_DashboardThemes.Init(WC_PREFIX + "IDDashboardCatalog='" + this.Identification().ToString().ToUpper() + "'", (this.IsNew == false));
					}
				}
				return this.m_DashboardThemes;
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// Returns a refrence to the Instantiated <seealso cref="DashboardCatalogPreferredRoles">DashboardCatalogPreferredRoles</seealso> collection.
		/// Instantiates a new object if it is not allready instantiated
		/// </summary>
		public DashboardCatalogPreferredRoles DashboardCatalogPreferredRoles
		{
			get
			{
				if ((this.m_DashboardCatalogPreferredRoles == null))
				{
					if (this.Identification() != Guid.Empty){
						this.m_DashboardCatalogPreferredRoles = this.Root().Factory.CreateDashboardCatalogPreferredRoles(this, this.IsReadOnly);
						this.m_DashboardCatalogPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", (this.IsNew == false));
					}
				}
				return this.m_DashboardCatalogPreferredRoles;
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// Returns a refrence to the Instantiated <seealso cref="DashboardCatalogUserPermissions">DashboardCatalogUserPermissions</seealso> collection.
		/// Instantiates a new object if it is not allready instantiated
		/// </summary>
		public DashboardCatalogUserPermissions DashboardCatalogUserPermissions
		{
			get
			{
				if ((this.m_DashboardCatalogUserPermissions == null))
				{
					if (this.Identification() != Guid.Empty){
						this.m_DashboardCatalogUserPermissions = this.Root().Factory.CreateDashboardCatalogUserPermissions(this, this.IsReadOnly);
						this.m_DashboardCatalogUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", (this.IsNew == false));
					}
				}
				return this.m_DashboardCatalogUserPermissions;
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// Returns a refrence to the Instantiated <seealso cref="DashboardCatalogRoles">DashboardCatalogRoles</seealso> collection.
		/// Instantiates a new object if it is not allready instantiated
		/// </summary>
		public DashboardCatalogRoles DashboardCatalogRoles
		{
			get
			{
				if ((this.m_DashboardCatalogRoles == null))
				{
					if (this.Identification() != Guid.Empty){
						this.m_DashboardCatalogRoles = this.Root().Factory.CreateDashboardCatalogRoles(this, this.IsReadOnly);
						this.m_DashboardCatalogRoles.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", (this.IsNew == false));
					}
				}
				return this.m_DashboardCatalogRoles;
			}
		}

		/// <summary>
		/// This is a file generated file. All changes will be lost
		/// Returns a refrence to the Instantiated <seealso cref="DashboardCatalogUserSettings">DashboardCatalogUserSettings</seealso> collection.
		/// Instantiates a new object if it is not allready instantiated
		/// </summary>
		public DashboardCatalogUserSettings DashboardCatalogUserSettings
		{
			get
			{
				if ((this.m_DashboardCatalogUserSettings == null))
				{
					if (this.Identification() != Guid.Empty){
						this.m_DashboardCatalogUserSettings = this.Root().Factory.CreateDashboardCatalogUserSettings(this, this.IsReadOnly);
						this.m_DashboardCatalogUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", (this.IsNew == false));
					}
				}
				return this.m_DashboardCatalogUserSettings;
			}
		}

		private ObjectId _id;
        #endregion

		#endregion 
	}
}
