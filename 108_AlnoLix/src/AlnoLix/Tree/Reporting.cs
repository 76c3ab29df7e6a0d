/*
 * Represents one reporting catalog that belongs to a project and keeps its column values (ID,
 * project, name, description, settings XML, XML definition, type, upgrade version) in private
 * fields. RefreshMember reads those values from a data row, SettingXML is loaded later by
 * LoadLazy, and UpdateMember writes everything back into a row array. Child collections are built
 * on first access from filter strings keyed on this object's upper-case ID. RefreshCollections,
 * FreeUnchangedLazyProperties and UpdateWithChildCollections act only on collections that already
 * exist. The Select* lookups check Root().Cache first and otherwise query a collection limited to
 * this catalog. The permission and role methods turn rows from the core data object into filter
 * strings, and an empty result becomes "0=1" so the collection selects nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Reflection;
using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.SkylineAuthServices;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Tree data object for one reporting catalog; the IDProject setter moves it into the matching
	/// Project's Reportings collection.
	/// </summary>
	public class Reporting : DataObjectBase 
	{
		/// <summary>
		/// Object type name returned by ObjectType and ObjectName.
		/// </summary>
		internal const string CLASSNAME = "Reporting";
		internal const string OBJECT_TYPE = "Reporting";
		/// <summary>
		/// Returned by IsSsoMember, so this type is never treated as an SSO member.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names used in three places: RefreshMember reads rows with them, UpdateMember
		/// finds array slots with them, and DataMembers lists them.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_SETTINGXML = "SettingXML";
		internal const string MEMBER_IDXMLDEFINITION = "IDXMLDefinition";
		internal const string MEMBER_TYPE = "Type";
		internal const string MEMBER_UPGRADEVERSION = "UpgradeVersion";

		#region Models

		/// <summary>
		/// Builds a permissions collection for this model and one user or group, of the report
		/// catalog permission type; whatIf is passed unchanged to GetModelPermissions. Each
		/// returned row adds one ID equality, joined with " or ", so rows A and B give
		/// "&lt;prefix&gt;ID='A' or &lt;prefix&gt;ID='B'". A null userOrGroup returns null without
		/// touching the data layer.
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			Permissions permissions;
			if (userOrGroup != null) {
				permissions = Root().Factory.CreatePermissions(this, true);
				IDWCoreDataObject core = Root().Data;
				// Every ID sent to the data layer or placed in a filter is upper-cased, so all
				// comparisons here use the same case.
				String modelID = Identification().ToString().ToUpper();
                String permissionTypeID = PermissionTypeID.ReportCatalogPermission.ToString().ToUpper();
                String authObjectID = userOrGroup.Identification().ToString().ToUpper();

				String filter;
				// The using block disposes the table as soon as the filter text has been built.
				using (DataTable dt = core.GetModelPermissions(modelID, permissionTypeID, authObjectID, whatIf)) {
					StringBuilder sb = new StringBuilder();
					foreach (DataRow row in dt.Rows) {
						String filterRow = WC_PREFIX + MEMBER_ID + "='" + row[MEMBER_ID].ToString().ToUpper() + "'";
						if (sb.Length > 0) {
							sb.Append(" or ");
						}
						sb.Append(filterRow);
					}
					filter = sb.ToString();
				}
				// With no rows, "0=1" is used; it is always false, so Init receives a filter that
				// selects no record.
				if (filter.Length <= 0) {
					filter = "0=1";
				}
				permissions.Init(filter);
			}
			else
				permissions = null;
			
			return permissions;
		}

		/// <summary>
		/// Same filter building as the user overload, but rows come from GetModelRolePermissions
		/// for the role. The method returns null when the role is null or belongs to a different
		/// Reporting, compared by Identification.
		/// </summary>
		public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
		{
			Permissions permissions;
			if (role != null && role.Reporting.Identification() == this.Identification()) {
				permissions = Root().Factory.CreatePermissions(this, true);
				IDWCoreDataObject core = Root().Data;
				String roleID = role.Identification().ToString().ToUpper();
                String permissionTypeID = PermissionTypeID.ReportCatalogPermission.ToString().ToUpper();

				String filter;
				using (DataTable dt = core.GetModelRolePermissions(roleID, permissionTypeID, whatIf)) {
					StringBuilder sb = new StringBuilder();
					foreach (DataRow row in dt.Rows) {
						String filterRow = WC_PREFIX + MEMBER_ID + "='" + row[MEMBER_ID].ToString().ToUpper() + "'";
						if (sb.Length > 0) {
							sb.Append(" or ");
						}
						sb.Append(filterRow);
					}
					filter = sb.ToString();
				}
				if (filter.Length <= 0) {
					filter = "0=1";
				}
				permissions.Init(filter);
			}
			else
				permissions = null;

			return permissions;
		}

		/// <summary>
		/// Returns the roles that apply to a user or group in this model, in the order the data
		/// layer returned them. Rows R1 and R2 give sortorder {0:R1, 1:R2} and the filter
		/// "&lt;prefix&gt;ID in ('R1','R2')". Each ID column is parsed with new Guid, which throws
		/// if the value is not a GUID. A null userOrGroup returns null.
		/// </summary>
		public ReportingRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
		{
			ReportingRoles roles;
			if (userOrGroup != null) {
				SortedList<int, Guid> sortorder = new SortedList<int,Guid>();
				roles = Root().Factory.CreateReportingRoles(this, true);
				IDWCoreDataObject core = Root().Data;
				String modelID = Identification().ToString().ToUpper();
				String authObjectID = userOrGroup.Identification().ToString().ToUpper();

				String filter;
				using (DataTable dt = core.GetModelRoles(modelID, authObjectID)) {
					StringBuilder sb = new StringBuilder();
					int index = 0;
					foreach (DataRow row in dt.Rows) {
						Guid id = new Guid(row[MEMBER_ID].ToString());
						// The key is the row position, so the SortedList keeps the query's row
						// order regardless of the GUID values.
						sortorder.Add(index, id);
						String filterRow = "'" + id.ToString().ToUpper() + "'";
						if (sb.Length > 0) {
							sb.Append(",");
						}
						sb.Append(filterRow);
						++index;
					}
					filter = sb.ToString();
					// The IN clause is wrapped around the list only when the list is not empty; an
					// empty list falls through to "0=1" below.
					if (filter.Length > 0) {
						filter = WC_PREFIX + MEMBER_ID + " in (" + filter + ")";
					}
				}
				if (filter.Length <= 0) {
					filter = "0=1";
				}
				roles.Init(filter);
				// Called after Init, with the row order captured in the loop above.
				roles.SetIndexOrder(sortorder);
			}
			else
				roles = null;
			
			return roles;
		}

		/// <summary>
		/// Loads the user-permission records stored directly for this catalog and one authorization
		/// object, matched on both IDProjectOrModel and IDAuthorizationObject. A null user returns
		/// null. Read-only mode follows this object.
		/// </summary>
		public ReportingUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			if (user != null) {
				ReportingUserPermissions userPermissions = Root().Factory.CreateReportingUserPermissions(this, IsReadOnly);
				String filter;
				filter = "(" + WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "') and (" +
					WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
				userPermissions.Init(filter);
				return userPermissions;
			}
			return null;
		}

        /// <summary>
        /// Returns the setting value the data layer resolves for this model and the setting's ID. A
        /// null source returns null without a query.
        /// </summary>
        public string GetInheritedSetting(Setting source)
        {
            if (source == null) {
                return null;
            }
            return Root().Data.GetModelSetting(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
        }

        /// <summary>
        /// Asks the data layer whether this model holds the permission. A null source gives false
        /// without a query.
        /// </summary>
        public bool GetInheritedPermission(Permission source)
		{
			if (source == null) {
				return false;
			}
			return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}

        /// <summary>
        /// Same check by raw GUID; no null case applies, and Guid.Empty is passed through as its
        /// text form.
        /// </summary>
        public bool GetInheritedPermission(Guid permissionID)
	    {
			return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
		}

        /// <summary>
        /// Resolves the data-source setting that applies to this model for the given data source.
        /// The ID string from GetProjectDataSourceSetting is parsed with new Guid, which throws on
        /// text that is not a GUID. Guid.Empty yields null. A cached object is returned as-is.
        /// Otherwise the object is queried by ID and returned only when exactly one row matches.
        /// </summary>
        public ProjectDataSourceSetting GetInheritedDataSourceSetting(ProjectDataSource source)
        {
            if (source == null)
            {
                return null;
            }

            ProjectDataSourceSetting dataSourceSetting = null;
            IDWCoreDataObject core = Root().Data;
            String modelID = Identification().ToString().ToUpper();
            String dataSourceID = source.Identification().ToString().ToUpper();
            String projDataSourceSettingID = core.GetProjectDataSourceSetting(modelID, dataSourceID);
            Guid id = new Guid(projDataSourceSettingID);
            if (id != Guid.Empty)
            {
                ITreeBase tb = Root().Cache.GetObject(id);
                if (tb is ProjectDataSourceSetting)
                {
                    return (ProjectDataSourceSetting)tb;
                }
                ProjectDataSourceSettings dataSourceSettings = Root().Factory.CreateProjectDataSourceSettings(this, IsReadOnly);
                dataSourceSettings.Init(WC_PREFIX + MEMBER_ID + "='" + id.ToString().ToUpper() + "'");
                if (dataSourceSettings.Count == 1)
                {
                    dataSourceSetting = dataSourceSettings[0];
                }
            }
            return dataSourceSetting;
        }

        /// <summary>
        /// Returns the role marked as preferred for this user in this catalog, or null when there
        /// is none or the user is null. If several rows match, the first is taken. The user is
        /// matched by its ID property.
        /// </summary>
        public ReportingRole GetPreferredRole(AuthorizationObject user)
		{
			ReportingRole role = null;
			if (user != null) {
				ReportingPreferredRoles preferredRole = Root().Factory.CreateReportingPreferredRoles(this, IsReadOnly);
				String filter = WC_PREFIX + "IDProjectOrModel" + " = '" + Identification().ToString().ToUpper() + "'" +
					" AND (" + WC_PREFIX + "IDAuthorizationObject" + " = '" + user.ID.ToString().ToUpper() + "')";
				preferredRole.Init(filter);
				if (preferredRole.Count > 0) {
					role = preferredRole[0].ReportingRole;
				}
			}
			return role;
		}
		#endregion

		/// <summary>
		/// Runs a raw SQL count of reports whose folder's IDModel equals this object's ID, and
		/// returns true when the count is above zero. The #NOLOCKHINT# tokens are passed unchanged
		/// to Execute. The explicit cast throws InvalidCastException if Root().Data does not
		/// implement ISqlExec.
		/// </summary>
		public bool ReportsAvailable()
		{
			bool reportsAvailable = false;
            String refFormat = "select count(coReport.StampStatus) from coReport #NOLOCKHINT#, coFolder #NOLOCKHINT# where (coReport.IDFolder=coFolder.IDFolder) and (coFolder.IDModel='{0}')";
			String modelID = (Identification().ToString().ToUpper());
			String refDef = String.Format(refFormat, modelID);
			// A null table or one with no rows leaves the result false.
			using (DataTable dt = ((ISqlExec)Root().Data).Execute(refDef)) {
				if ((dt != null) && (dt.Rows.Count > 0)) {
					int count = Convert.ToInt32(dt.Rows[0][0]);
					if (count > 0) {
						reportsAvailable = true;
					}
				}
			}
			return reportsAvailable;
		}

		/// <summary>
		/// After check-in, a newly inserted catalog is set up by ReportCatalogInit; every other
		/// status does nothing here.
		/// </summary>
		protected override void Checkedin(EObjectStatus status, bool throwException, bool recursive)
		{
			if (status == EObjectStatus.Inserted) {
				ReportCatalogInit rli = new ReportCatalogInit();
				rli.Initialize(this, throwException);
			}
		}

		#region Reporting Catalog
		///<summary>
		/// 在Reporting目录中根据flodID查找Folder
		///</summary>
		public ReportingFolder SelectFolder(Guid folderId)
		{
			// A cached folder is accepted only if its Reporting has this ID; a folder from another
			// catalog falls through to the query below, which is also limited to this catalog.
			ITreeBase tb = Root().Cache.GetObject(folderId);
			ReportingFolder rf;
			if (tb is ReportingFolder) {
				rf = tb as ReportingFolder;
				if (rf.Reporting.ID == ID) {
					return rf;
				}
			}
			ReportingFolders rfs = Root().Factory.CreateReportingFolders(this, IsReadOnly);
			// ReportingFilter("IDReporting") appends " AND <prefix>IDReporting='<this ID>'", so
			// only folders of this catalog can match.
			String filter = WC_PREFIX + MEMBER_ID + "='" + folderId.ToString().ToUpper() + "'" + ReportingFilter("IDReporting");
			rfs.Init(filter);
			if (rfs.Count > 0) {
				return rfs[0];
			}
			return null;
		}

		///<summary>
		/// 在Reporting目录中根据flodName查找Folder
		///</summary>
		public ReportingFolder SelectFolder(String folderName)
		{
			// Name lookups skip the cache. Single quotes are doubled so a name like O'Neil stays
			// inside the literal. The first match wins, and a null or empty name returns null.
			if (!String.IsNullOrEmpty(folderName)) {
				{
					ReportingFolders rfs = Root().Factory.CreateReportingFolders(this, IsReadOnly);
					String filter = WC_PREFIX + "Name" + "='" + folderName.Replace("'", "''") + "'" + ReportingFilter("IDReporting");
					rfs.Init(filter);
					if (rfs.Count > 0) {
						return rfs[0];
					}
				}
			}
			return null;
		}

		///<summary>
		/// 在Reporting目录中根据ReportId查找Report
		///</summary>
		public ReportingReport SelectReport(Guid reportId)
		{
			ITreeBase tb = Root().Cache.GetObject(reportId);
			ReportingReport rp;
			if (tb is ReportingReport) {
				rp = tb as ReportingReport;
				// A cached report is trusted only when it has a parent folder and that folder
				// belongs to this catalog.
				if (rp.ReportingParentFolder != null && rp.ReportingParentFolder.Reporting.ID == ID) {
					return rp;
				}
			}
			ReportingReports reports = Root().Factory.CreateReportingReports(this, IsReadOnly);
			// Reports are scoped through UCParentID rather than an IDReporting column; see the
			// parameterless ReportingFilter.
			String filter = WC_PREFIX + MEMBER_ID + "='" + reportId.ToString().ToUpper() + "'" + ReportingFilter();
			reports.Init(filter);
			if (reports.Count > 0) {
				return reports[0];
			}
			return null;
		}
		///<summary>
		/// 在Reporting目录中根据reportName查找Report
		///</summary>
		public ReportingReport SelectReport(String reportName)
		{
			if (!String.IsNullOrEmpty(reportName)) {
				ReportingReports reports = Root().Factory.CreateReportingReports(this, IsReadOnly);
				String filter = WC_PREFIX + "Name" + "='" + reportName.Replace("'", "''") + "'" + ReportingFilter();
				reports.Init(filter);
				if (reports.Count > 0) {
					return reports[0];
				}
			}
			return null;
		}

		///<summary>
		/// 在Reporting目录中根据ReportBookFolderId查找ReportBook Folder
		///</summary>
		public ReportingBookFolder SelectBookFolder(Guid bookFolderId)
		{
			// Cache-first lookup as for folders; a cached book folder must belong to this catalog.
			ITreeBase tb = Root().Cache.GetObject(bookFolderId);
			ReportingBookFolder bf;
			if (tb is ReportingBookFolder) {
				bf = tb as ReportingBookFolder;
				if (bf.Reporting.ID == ID) {
					return bf;
				}
			}
			ReportingBookFolders bfs = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
			String filter = WC_PREFIX + MEMBER_ID + "='" + bookFolderId.ToString().ToUpper() + "'" + ReportingFilter("IDReporting");
			bfs.Init(filter);
			if (bfs.Count > 0) {
				return bfs[0];
			}
			return null;
		}

		///<summary>
		/// 在Reporting目录中根据ReportBook Folder名称查找BookFolder
		///</summary>
		public ReportingBookFolder SelectBookFolder(String folderName)
		{
			// Book folder name lookup: same quoting, first-match and null/empty rules as
			// SelectFolder(String).
			if (!String.IsNullOrEmpty(folderName)) {
				ReportingBookFolders bfs = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
				String filter = WC_PREFIX + "Name" + "='" + folderName.Replace("'", "''") + "'" + ReportingFilter("IDReporting");
				bfs.Init(filter);
				if (bfs.Count > 0) {
					return bfs[0];
				}
			}
			return null;
		}

		///<summary>
		/// 在Reporting目录中根据ReportBookId查找ReportBook
		///</summary>
		public ReportingBook SelectBook(Guid bookId)
		{
			// A cached book is accepted only when its parent book folder exists and belongs to
			// this catalog; otherwise the query is scoped through UCParentID.
			ITreeBase tb = Root().Cache.GetObject(bookId);
			ReportingBook b;
			if (tb is ReportingBook) {
				b = tb as ReportingBook;
				if (b.ReportingParentBookFolder != null && b.ReportingParentBookFolder.Reporting.ID == ID) {
					return b;
				}
			}
			ReportingBooks books = Root().Factory.CreateReportingBooks(this, IsReadOnly);
			String filter = WC_PREFIX + MEMBER_ID + "='" + bookId.ToString().ToUpper() + "'" + ReportingFilter();
			books.Init(filter);
			if (books.Count > 0) {
				return books[0];
			}

			return null;
			
		}

		///<summary>
		/// 在Reporting目录中根据ReportBook名称查找Book
		///</summary>
		public ReportingBook SelectBook(String bookName)
		{
			// Book name lookup: same quoting, first-match and null/empty rules as the other name
			// lookups.
			if (!String.IsNullOrEmpty(bookName)) {
				ReportingBooks books = Root().Factory.CreateReportingBooks(this, IsReadOnly);
				String filter = WC_PREFIX + "Name" + "='" + bookName.Replace("'", "''") + "'" + ReportingFilter();
				books.Init(filter);
				if (books.Count > 0) {
					return books[0];
				}
			}
			return null;
		}

		///<summary>
		/// 在Report目录中根据ScheduleId查找Schedule
		///</summary>
		public ReportingSchedule SelectSchedule(Guid scheduleId)
		{
			// A cached schedule must have a non-null Reporting with this ID.
			ITreeBase tb = Root().Cache.GetObject(scheduleId);
			ReportingSchedule sd;
			if (tb is ReportingSchedule) {
				sd = tb as ReportingSchedule;
				if (sd.Reporting != null && sd.Reporting.ID == ID) {
					return sd;
				}
			}
			ReportingSchedules schedules = Root().Factory.CreateReportingSchedules(this, IsReadOnly);
			String filter = WC_PREFIX + MEMBER_ID + "='" + scheduleId.ToString().ToUpper() + "'" + ReportingFilter("IDReporting");
			schedules.Init(filter);
			if (schedules.Count > 0) {
				// The result is read through the collection's GUID indexer instead of by position.
				return schedules[scheduleId];
			}
			return null;
		}

		///<summary>
		/// Delete Schedule activities for this reporting
		///</summary>
		public void DeleteScheduleActivities()
		{
			// Hands this catalog's upper-case ID to the data layer, which drops its schedule
			// activities.
			IDWCoreDataObject core = Root().Data;
			String projId = Identification().ToString().ToUpper();
			core.DropScheduleActivities(projId);
		}

		///<summary>
		/// 在相关Report目录集合中添加Reporting过滤子句
		///</summary>
		private String ReportingFilter()
		{
			// Fragment appended to an existing filter; the leading " AND " means it must never be
			// used alone. For ID abc it yields " AND UCParentID='ABC'".
			return String.Format(" AND UCParentID='{0}'", Identification().ToString().ToUpper());
		}

		/// <summary>
		/// As above, but on a prefixed column: memberName "IDReporting" gives " AND
		/// &lt;prefix&gt;IDReporting='&lt;ID&gt;'".
		/// </summary>
		private String ReportingFilter(String memberName)
		{
			return String.Format(" AND {0}{1}='{2}'", WC_PREFIX, memberName, Identification().ToString().ToUpper());
		}
		#endregion


		#region Generated by DW


		#region Static Members
		/// <summary>
		/// Static accessors that expose the column names to callers outside this assembly.
		/// </summary>
		public static String Property_ID { get { return MEMBER_ID; } }
		public static String Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static String Property_Name { get { return MEMBER_NAME; } }
		public static String Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static String Property_SettingXML { get { return MEMBER_SETTINGXML; } }
		public static String Property_IDXMLDefinition { get { return MEMBER_IDXMLDEFINITION; } }
		public static String Property_Type { get { return MEMBER_TYPE; } }
		public static String Property_UpgradeVersion { get { return MEMBER_UPGRADEVERSION; } }

		/// <summary>
		/// Lists all eight columns, including the lazily loaded SettingXML.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_SETTINGXML, MEMBER_IDXMLDEFINITION, MEMBER_TYPE, MEMBER_UPGRADEVERSION };
		}

		#endregion	
	
		#region Constructors
		protected internal Reporting(DataCollectionBase<Reporting> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
		#endregion

		
		#region Abstract Methods
		/// <summary>
		/// Returns the raw ID without OnAccess, so reading it never triggers a load.
		/// </summary>
		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) { m_ID = ID; }
		internal override String IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
		/// <summary>
		/// True because this object type can have more than one kind of parent.
		/// </summary>
		internal override bool MultipleParentType() { return true; }

		/// <summary>
		/// Unlike Identification, this goes through OnAccess before returning the name.
		/// </summary>
		public override String IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		public override String ObjectType() { return OBJECT_TYPE; }
		public static String ObjectName() { return OBJECT_TYPE; }

		/// <summary>
		/// Properties are saved only if the Properties getter has already built them.
		/// </summary>
		protected override void UpdateProperties()
		{
			if (m_Properties != null) {
				m_Properties.Update();
			}
		}

		/// <summary>
		/// Refreshes only child collections that already exist; null ones are built fresh on their
		/// next access. An unsaved object with an empty ID has nothing to refresh.
		/// </summary>
		protected override void RefreshCollections()
		{

			if (ID == Guid.Empty) {
				return;
			}
			
			if (m_ReportingPOVLayouts != null) {
				m_ReportingPOVLayouts.ForceRefresh();
			}
			
			if (m_ReportingPOVAreaBackgrounds != null) {
				m_ReportingPOVAreaBackgrounds.ForceRefresh();
			}
			
			if (m_ReportingBookFolders != null) {
				m_ReportingBookFolders.ForceRefresh();
			}
			
			if (m_ReportingScripts != null) {
				m_ReportingScripts.ForceRefresh();
			}
			
			if (m_ReportingSchedules != null) {
				m_ReportingSchedules.ForceRefresh();
			}
			
			if (m_ReportingFolders != null) {
				m_ReportingFolders.ForceRefresh();
			}
			
			if (m_ReportingJoinedUsers != null) {
				m_ReportingJoinedUsers.ForceRefresh();
			}
			
			if (m_ReportingAliass != null) {
				m_ReportingAliass.ForceRefresh();
			}
			
			if (m_ReportingPreferredRoles != null) {
				m_ReportingPreferredRoles.ForceRefresh();
			}
			
			if (m_ReportingUserPermissions != null) {
				m_ReportingUserPermissions.ForceRefresh();
			}
			
			if (m_ReportingRoles != null) {
				m_ReportingRoles.ForceRefresh();
			}
			
			if (m_ReportingUserSettings != null) {
				m_ReportingUserSettings.ForceRefresh();
			}
			
		}

		protected override bool MakeNameUnique() { return true; }


		/// <summary>
		/// Resets every column field to its default and drops all child collections, so each
		/// collection getter rebuilds its collection on the next read.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_SettingXML = null;
			m_IDXMLDefinition = Guid.Empty;
			m_Type = Guid.Empty;
			m_UpgradeVersion = 0;
			m_ReportingPOVLayouts = null;
			m_ReportingPOVAreaBackgrounds = null;
			m_ReportingBookFolders = null;
			m_ReportingScripts = null;
			m_ReportingSchedules = null;
			m_ReportingFolders = null;
			m_ReportingJoinedUsers = null;
			m_ReportingAliass = null;
			m_ReportingPreferredRoles = null;
			m_ReportingUserPermissions = null;
			m_ReportingRoles = null;
			m_ReportingUserSettings = null;
		}

		internal override bool SupportLazyLoading() { return true; }

		/// <summary>
		/// Reads the columns that are not lazy; SettingXML is left to LoadLazy. Name is cast
		/// directly, so a DBNull there throws. Description and IDXMLDefinition map DBNull to null
		/// and Guid.Empty.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (String) dr[MEMBER_DESCRIPTION];
			} else {
				m_Description = null;
			}
			if (!(dr[MEMBER_IDXMLDEFINITION] is System.DBNull)) {
				m_IDXMLDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLDEFINITION].ToString());
			} else {
				m_IDXMLDefinition = Guid.Empty;
			}
			m_Type = DWConvertion.ToGuid(dr[MEMBER_TYPE].ToString());
			// Convert.ToInt32 throws on DBNull, so this column must hold a value.
			m_UpgradeVersion = Convert.ToInt32(dr[MEMBER_UPGRADEVERSION]);
		}

		/// <summary>
		/// Loads the lazy properties first; otherwise an unloaded SettingXML would be written as
		/// null over the stored value.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded()) {
				LoadLazyProperties(true);
			}
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_SETTINGXML)] = m_SettingXML;
			// Guid.Empty is written as DBNull, the reverse of the mapping in RefreshMember.
			if (m_IDXMLDefinition == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDXMLDEFINITION)] = m_IDXMLDefinition;
			}
			arr[dt.Columns.IndexOf(MEMBER_TYPE)] = m_Type;
			arr[dt.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = m_UpgradeVersion;
		}

		/// <summary>
		/// Once the row has been written, SettingXML is no longer marked as changed, so
		/// FreeUnchangedLazyProperties may drop it again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			m_Changed_SettingXML = false;
		}

		/// <summary>
		/// Loads SettingXML when it is not loaded yet, or when refresh is true; the condition
		/// reduces to "not loaded or refresh". Nothing is loaded while IsValid is false.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid) {
				if ((!m_Lazy_SettingXML) || (m_Lazy_SettingXML && refresh != false)) {
					if (!(dr[MEMBER_SETTINGXML] is System.DBNull)) {
						m_SettingXML = (String) dr[MEMBER_SETTINGXML];
					} else {
						m_SettingXML = null;
					}
					m_Lazy_SettingXML = true;
					m_Changed_SettingXML = false;
				}
			}
		}

		/// <summary>
		/// SettingXML is freed only when it is loaded and unchanged, so pending edits survive. With
		/// recursive set, the unload passes to every child collection that exists.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if ((m_Lazy_SettingXML) && (!m_Changed_SettingXML)) {
				m_Lazy_SettingXML = false;
				m_SettingXML = null;
			}
			if (recursive) {
				if (m_ReportingPOVLayouts != null) {
					m_ReportingPOVLayouts.UnloadLazyProperties(true);
				}
				
				if (m_ReportingPOVAreaBackgrounds != null) {
					m_ReportingPOVAreaBackgrounds.UnloadLazyProperties(true);
				}
				
				if (m_ReportingBookFolders != null) {
					m_ReportingBookFolders.UnloadLazyProperties(true);
				}
				
				if (m_ReportingScripts != null) {
					m_ReportingScripts.UnloadLazyProperties(true);
				}
				
				if (m_ReportingSchedules != null) {
					m_ReportingSchedules.UnloadLazyProperties(true);
				}
				
				if (m_ReportingFolders != null) {
					m_ReportingFolders.UnloadLazyProperties(true);
				}
				
				if (m_ReportingJoinedUsers != null) {
					m_ReportingJoinedUsers.UnloadLazyProperties(true);
				}
				
				if (m_ReportingAliass != null) {
					m_ReportingAliass.UnloadLazyProperties(true);
				}
				
				if (m_ReportingPreferredRoles != null) {
					m_ReportingPreferredRoles.UnloadLazyProperties(true);
				}
				
				if (m_ReportingUserPermissions != null) {
					m_ReportingUserPermissions.UnloadLazyProperties(true);
				}
				
				if (m_ReportingRoles != null) {
					m_ReportingRoles.UnloadLazyProperties(true);
				}
				
				if (m_ReportingUserSettings != null) {
					m_ReportingUserSettings.UnloadLazyProperties(true);
				}
				
			}
		}

		/// <summary>
		/// Saves this object first, when it is checked out or new, then each existing child
		/// collection in the order below. It stops and returns false at the first failure.
		/// ReportingRoles are saved even when recursive is false; every other collection only when
		/// it is true. An invalid object returns true without saving anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
				if (recursive && m_ReportingPreferredRoles != null && !m_ReportingPreferredRoles.UpdateChilds(recursive, throwException)) {
					return false;
				}

				if ((m_ReportingRoles != null) && !m_ReportingRoles.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingUserSettings != null && !m_ReportingUserSettings.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingUserPermissions != null && !m_ReportingUserPermissions.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingPOVLayouts != null && !m_ReportingPOVLayouts.UpdateChilds(recursive, throwException)) {
					return false;
				}

				if (recursive && m_ReportingPOVAreaBackgrounds != null && !m_ReportingPOVAreaBackgrounds.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if ((recursive) && (m_ReportingFolders != null) && !m_ReportingFolders.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingBookFolders != null && !m_ReportingBookFolders.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingSchedules != null && !m_ReportingSchedules.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingJoinedUsers != null && !m_ReportingJoinedUsers.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive && m_ReportingScripts != null && !m_ReportingScripts.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if ((recursive) && (m_ReportingAliass != null) && (!m_ReportingAliass.UpdateChilds(recursive, throwException))) {
					return false;
				}
			}
			return true;
		}
		#endregion	
	
		private String m_Name = "";

		#region Members
		private ObjectId _id;

		public Guid ID { get { return m_ID; } }

		/// <summary>
		/// Built from m_ID on first read and kept for later reads.
		/// </summary>
		public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }

		/// <summary>
		/// A new history collection is created on every read and is not cached.
		/// </summary>
		public ReportingHistories History
		{
			get
			{
				ReportingHistories histories = Root().Factory.CreateReportingHistories(this.Root(), this);
				return histories;
			}
		}

		private Properties m_Properties;
		/// <summary>
		/// Created and initialised for this object on first read; UpdateProperties saves it only
		/// after that.
		/// </summary>
		public Properties Properties {
			get {
				if (m_Properties == null) {
					m_Properties = new Properties(this.Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}	

		private Guid m_ID;		
		private Guid m_IDProject = Guid.Empty;
		/// <summary>
		/// Setting a project also changes the parent. When the new Project resolves and Parent is
		/// not its Reportings collection, the object is moved there and the move is logged.
		/// </summary>
		public Guid IDProject	
		{
			get 
			{
				OnAccess();
				return m_IDProject;
			}
			set
			{
				// The setter refreshes the member first only when the Root allows it; the same
				// pattern is used by every setter below.
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				// When CanChange returns false, the field keeps its old value and the object is
				// not marked changed.
				if (CanChange(true)) {
					m_IDProject = value;
					if (Project != null && !Parent.Equals(Project.Reportings)) {
						ApplicationContext.Log.Debug(this.GetType(), 101, "Reporting {0} is changing Parent to {1}", Identification() ,Project.Identification());
						Parent = Project.Reportings;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Resolves m_IDProject through the cache, then by a query with the GUID indexer; an empty
		/// ID returns null.
		/// </summary>
		public Project Project
		{
			get 
			{
				if (m_IDProject != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_IDProject);
					if (tb is Project) {
						return (Project)tb;
					}
					Projects c = this.Root().Factory.CreateProjects(null, IsReadOnly);
					c.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDProject.ToString().ToUpper() + "'");
					return c[m_IDProject];
				}
				return null;
			}
		}
		
		public String Name
		{
			get 
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}

			}
		}
		
		private String m_Description = null;
		public String Description
		{
			get 
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}

			}
		}
		
		private String m_SettingXML = null;
		private bool m_Lazy_SettingXML = false;
		private bool m_Changed_SettingXML = false;
		/// <summary>
		/// The getter loads the lazy column on first read. The setter marks the value as both
		/// loaded and changed, so a LoadLazy without refresh will not overwrite it and
		/// FreeUnchangedLazyProperties keeps it.
		/// </summary>
		public String SettingXML
		{
			get 
			{
				OnAccess();
				if (!m_Lazy_SettingXML && !LazyLoaded()) {
					LoadLazyProperties(true);
				}
				return m_SettingXML;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				if (CanChange(true)) {
					m_SettingXML = value;
					m_Lazy_SettingXML = true;
					m_Changed_SettingXML = true;
					SetChanged();
				}

			}
		}

		private Guid m_IDXMLDefinition = Guid.Empty;
		/// <summary>
		/// Raw access to the XML definition ID, without OnAccess or change tracking.
		/// </summary>
		public Guid XMLDefinitionID
		{
			get {
				return m_IDXMLDefinition;
			}
			internal set {
				m_IDXMLDefinition = value;
			}
		}

		/// <summary>
		/// Resolves the XML definition through the cache or a query. The setter stores Guid.Empty
		/// for null or for an object from another Root; Type throws in the same cases.
		/// </summary>
		public XMLType XMLDefinition
		{
			get 
			{
				OnAccess();
				if (m_IDXMLDefinition != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_IDXMLDefinition);
					if (tb is XMLType) {
						return (XMLType) tb;
					}
					XMLTypes c = this.Root().Factory.CreateXMLTypes(null, IsReadOnly);
					c.Init(WC_PREFIX + MEMBER_ID + "='" + m_IDXMLDefinition.ToString().ToUpper() + "'");
					return c[m_IDXMLDefinition];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_IDXMLDefinition = value.Identification();
						}
						else
						{
							m_IDXMLDefinition = Guid.Empty;
						}
					}
					else
					{
						m_IDXMLDefinition = Guid.Empty;
					}
					SetChanged();
				}

			}
		}

		/// <summary>
		/// The getter scans the enum's public static fields for an EnumMetaIdentificationAttribute
		/// whose ID equals the upper-case text of m_Type. It returns Unknown when none matches.
		/// GetValue ignores its argument for a static field.
		/// </summary>
		public EReportingType TypeEnum
		{
			get 
			{
				OnAccess();
				Type enumType = typeof(EReportingType);
				foreach (FieldInfo fi in enumType.GetFields(BindingFlags.Static | BindingFlags.Public)) {
					Object[] attributes = fi.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++) {
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
							if (m_Type.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) attributes[i]).ID) {
								return (EReportingType) fi.GetValue(fi);
							}
						}
					}
				}
				return EReportingType.Unknown;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				// The setter finds the enum field by the value's name and parses its attribute ID
				// into m_Type. A value without that attribute leaves m_Type unchanged and does not
				// mark a change.
				Type enumType = value.GetType();
				FieldInfo ed = enumType.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
				if (ed != null) {
					Object[] attributes = ed.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++) {
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute)) {
							m_Type = new Guid(((EnumMetaIdentificationAttribute) attributes[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}
		
		private Guid m_Type = Guid.Empty;
		/// <summary>
		/// Raw type ID, without OnAccess or change tracking.
		/// </summary>
		public Guid TypeID
		{
			get 
			{
				return m_Type;
			}
			internal set
			{
				m_Type = value;
			}
		}
		/// <summary>
		/// A type is required. The getter throws EmptyMemberPropertyException when m_Type is empty.
		/// The setter throws for null and for a value from another Root instead of clearing the ID.
		/// </summary>
		public ReportingType Type
		{
			get 
			{
				OnAccess();
				if (m_Type != Guid.Empty) {
					ITreeBase tb = this.Root().Cache.GetObject(m_Type);
					if (tb is ReportingType) {
						return (ReportingType) tb;
					}
					ReportingTypes c = this.Root().Factory.CreateReportingTypes(null, IsReadOnly);
					c.Init(WC_PREFIX + MEMBER_ID + "='" + m_Type.ToString().ToUpper() + "'");
					return c[m_Type];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_TYPE);
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				if (CanChange(true)) {
					if (value != null) {
						if (this.Root() == value.Root()) {
							m_Type = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException(MEMBER_TYPE);
					}
					SetChanged();
				}

			}
		}
		
		private int m_UpgradeVersion = 0;
		/// <summary>
		/// Integer column read and written without range checks; RefreshMember and UpdateMember
		/// carry it as is.
		/// </summary>
		public int UpgradeVersion
		{
			get 
			{
				OnAccess();
				return m_UpgradeVersion;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}

				if (CanChange(true)) {
					m_UpgradeVersion = value;
					SetChanged();
				}

			}
		}
		
		#region Collections

		/// <summary>
		/// Each child collection is created on first read, but only once this object has a
		/// non-empty ID; before that the getter returns null. The filter limits rows to this
		/// catalog's IDReporting, and new objects pass false as the second Init argument.
		/// </summary>
		private ReportingPOVLayouts m_ReportingPOVLayouts;
		public ReportingPOVLayouts ReportingPOVLayouts
		{
			get 
			{
				if (m_ReportingPOVLayouts == null && Identification() != Guid.Empty) {
					m_ReportingPOVLayouts = Root().Factory.CreateReportingPOVLayouts(this, IsReadOnly);
					m_ReportingPOVLayouts.Init(WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingPOVLayouts;
			}
		} 

		private ReportingPOVAreaBackgrounds m_ReportingPOVAreaBackgrounds;
		public ReportingPOVAreaBackgrounds ReportingPOVAreaBackgrounds
		{
			get 
			{
				if (m_ReportingPOVAreaBackgrounds == null && Identification() != Guid.Empty) {
					m_ReportingPOVAreaBackgrounds = Root().Factory.CreateReportingPOVAreaBackgrounds(this, IsReadOnly);
					m_ReportingPOVAreaBackgrounds.Init(WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingPOVAreaBackgrounds;
			}
		} 

		private ReportingBookFolders m_ReportingBookFolders;
		public ReportingBookFolders ReportingBookFolders
		{
			get 
			{
				if (m_ReportingBookFolders == null && Identification() != Guid.Empty) {
					m_ReportingBookFolders = Root().Factory.CreateReportingBookFolders(this, IsReadOnly);
					// Only top-level book folders, those with no parent book folder, belong to
					// this collection.
					String filter = "(" + WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "') and (@@IDReportingParentBookFolder IS NULL)";
					m_ReportingBookFolders.Init(filter, !IsNew);
				}
				return m_ReportingBookFolders;
			}
		} 

		private ReportingScripts m_ReportingScripts;
		public ReportingScripts ReportingScripts
		{
			get 
			{
				if (m_ReportingScripts == null && Identification() != Guid.Empty) {
					m_ReportingScripts = Root().Factory.CreateReportingScripts(this, IsReadOnly);
					m_ReportingScripts.Init(WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingScripts;
			}
		} 

		private ReportingSchedules m_ReportingSchedules;
		public ReportingSchedules ReportingSchedules
		{
			get 
			{
				if (m_ReportingSchedules == null && Identification() != Guid.Empty) {
					m_ReportingSchedules = Root().Factory.CreateReportingSchedules(this, IsReadOnly);
					m_ReportingSchedules.Init(WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingSchedules;
			}
		} 

		private ReportingFolders m_ReportingFolders;
		public ReportingFolders ReportingFolders
		{
			get 
			{
				if (m_ReportingFolders == null && Identification() != Guid.Empty) {
					m_ReportingFolders = Root().Factory.CreateReportingFolders(this, IsReadOnly);
					// Only root folders, those with no parent folder, are loaded; nested folders
					// are not part of this collection.
					String filter = "(" + WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "') and (@@IDReportingParentFolder is NULL)";
					m_ReportingFolders.Init(filter, !IsNew);
				}
				return m_ReportingFolders;
			}
		} 

		private ReportingJoinedUsers m_ReportingJoinedUsers;
		public ReportingJoinedUsers ReportingJoinedUsers
		{
			get 
			{
				if (m_ReportingJoinedUsers == null && Identification() != Guid.Empty) {
					m_ReportingJoinedUsers = Root().Factory.CreateReportingJoinedUsers(this, IsReadOnly);
					m_ReportingJoinedUsers.Init(WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingJoinedUsers;
			}
		} 

		private ReportingAliass m_ReportingAliass;
		public ReportingAliass ReportingAliass
		{
			get 
			{
				if (m_ReportingAliass == null && Identification() != Guid.Empty) {
					m_ReportingAliass = Root().Factory.CreateReportingAliass(this, IsReadOnly);
					m_ReportingAliass.Init(WC_PREFIX + "IDReporting" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingAliass;
			}
		}

        /// <summary>
        /// This collection and the three below filter on IDProjectOrModel instead of IDReporting,
        /// and match on this catalog's ID.
        /// </summary>
        private ReportingPreferredRoles m_ReportingPreferredRoles;
        public ReportingPreferredRoles ReportingPreferredRoles
        {
            get
            {
                if (m_ReportingPreferredRoles == null && Identification() != Guid.Empty)
                {
                    m_ReportingPreferredRoles = Root().Factory.CreateReportingPreferredRoles(this, IsReadOnly);
                    m_ReportingPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ReportingPreferredRoles;
            }
        }
		
		private ReportingUserPermissions m_ReportingUserPermissions;
		public ReportingUserPermissions ReportingUserPermissions
		{
			get 
			{
				if (m_ReportingUserPermissions == null && Identification() != Guid.Empty) {
					m_ReportingUserPermissions = Root().Factory.CreateReportingUserPermissions(this, IsReadOnly);
					m_ReportingUserPermissions.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingUserPermissions;
			}
		} 

		private ReportingRoles m_ReportingRoles;
        public ReportingRoles ReportingRoles
        {
            get
            {
                if (m_ReportingRoles == null && Identification() != Guid.Empty)
                {
                    m_ReportingRoles = Root().Factory.CreateReportingRoles(this, IsReadOnly);
                    m_ReportingRoles.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ReportingRoles;
            }
        }

        private ReportingUserSettings m_ReportingUserSettings;
        public ReportingUserSettings ReportingUserSettings
        {
            get
            {
                if (m_ReportingUserSettings == null && Identification() != Guid.Empty)
                {
                    m_ReportingUserSettings = Root().Factory.CreateReportingUserSettings(this, IsReadOnly);
                    m_ReportingUserSettings.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
                }
                return m_ReportingUserSettings;
            }
        }
		#endregion
		#endregion
		#endregion
	}
}
