/*
 * Represents one project record as a data object and hangs its child collections off it. The
 * object maps a row with ID, Name, Description and UpgradeVersion columns. Each child collection
 * is built on first read from a filter on this project's ID. Refresh, unload and save calls pass
 * to the collections already built. The permission, role and setting queries send upper-cased ID
 * strings to Root().Data and wrap the rows they get back in new filtered collections. Replication
 * exports and imports the project, and VFPump.Configurator installs visual frameworks when the
 * given version is newer than the stored one.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Diagnostics;
using AlnoLix.Tree.Sso;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.Filters;
using AlnoLix.Tools.Configuration;
namespace AlnoLix.Tree {
	/// <summary>
	/// Every child collection field stays null until its getter first runs with a non-empty ID.
	/// RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections act only on
	/// collections that are already built.
	/// </summary>
	public class Project : DataObjectBase {
		internal const string CLASSNAME = "Project";
		internal const string OBJECT_TYPE = "Project";
		/// <summary>
		/// Returned by IsSsoMember, so projects are reported as not belonging to the SSO object
		/// group.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Column names shared by DataMembers, RefreshMember and UpdateMember and exposed through
		/// the Property_* accessors; renaming one changes the column looked up in every data row.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_UPGRADEVERSION = "UpgradeVersion";
		
		/// <summary>
		/// Built on the first read of Oid from m_ID and then kept, so a later Identification(Guid)
		/// call does not change it.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id;
		private Properties m_Properties = null;
		/// <summary>
		/// new Guid() equals Guid.Empty, which every collection getter treats as "no ID yet" and
		/// answers with null.
		/// </summary>
		private Guid m_ID = new Guid();
		private string m_Name = "";
		private string m_Description = null;
		private int m_UpgradeVersion = 0;
		/// <summary>
		/// Child collections stay null until first built by their getters. Clear sets them back to
		/// null, which forces a fresh build on the next read.
		/// </summary>
		private ProjectStringHierarchys m_ProjectStringHierarchys = null;
		private VisualFrameworks m_VisualFrameworks = null;
		private ProjectLists m_ProjectLists = null;
		private DashboardCatalogs m_DashboardCatalogs = null;
		private ProjectTasks m_ProjectTasks = null;
		private Reportings m_Reportings = null;
		private DatabaseProviderTypes m_DatabaseProviderTypes = null;
		private ApplicationPlannings m_ApplicationPlannings = null;
		private Aleas m_Aleas = null;
		private ProjectLanguages m_ProjectLanguages = null;
		private ProjectDataSources m_ProjectDataSources = null;
		private ApplicationBookingStores m_ApplicationBookingStores = null;
		private ProjectContentConnections m_ProjectContentConnections = null;
		private Models m_Models = null;
		private ApplicationProcesss m_ApplicationProcesss = null;
		private ProjectContents m_ProjectContents = null;
		private ProjectCommands m_ProjectCommands = null;
		private ProjectVariables m_ProjectVariables = null;
		private ApplicationBookingModules m_ApplicationBookingModules = null;
		private ProjectSharedMedias m_ProjectSharedMedias = null;
		private ProjectSharedStrings m_ProjectSharedStrings = null;
		private ProjectPreferredRoles m_ProjectPreferredRoles = null;
		private ProjectUserPermissions m_ProjectUserPermissions = null;
		private ProjectRoles m_ProjectRoles = null;
		private ProjectUserSettings m_ProjectUserSettings = null;

		/// <summary>
		/// Held only in memory: it is not in DataMembers, and neither RefreshMember nor
		/// UpdateMember touches it.
		/// </summary>
		private string _sharedStringCulture = "";

		/// <summary>
		/// The parent collection and the read-only flag go straight to DataObjectBase; all members
		/// keep their field defaults until RefreshMember fills them.
		/// </summary>
		protected internal Project(DataCollectionBase<Project> Parent, bool ReadOnly)
			: base(Parent, ReadOnly) { }
		public override Guid Identification() {
			return m_ID;
		}
		/// <summary>
		/// Overwrites m_ID only, leaving Oid unchanged if it was already built and leaving existing
		/// collections on their old filter.
		/// </summary>
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}		internal override StringCollection DataMembers() {
			return new StringCollection {
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_UPGRADEVERSION
			};
		}
		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType() {
			return true;
		}
		public override string IdentificationName() {
			OnAccess();
			return m_Name;
		}
		public override string ObjectType() {
			return OBJECT_TYPE;
		}
		public static new string ObjectName() {
			return OBJECT_TYPE;
		}
		/// <summary>
		/// Properties is built on demand, so there is nothing to update unless the Properties
		/// getter has run at least once.
		/// </summary>
		protected override void UpdateProperties() {
			if (m_Properties != null) {
				m_Properties.Update();
			}
		}		protected override void RefreshCollections() {
			// Without an ID no collection could have been built, because every getter needs a
			// non-empty Identification(), so there is nothing to refresh.
			if (ID == Guid.Empty) return;
			// Only collections already built are forced to refresh. Unbuilt ones stay null and
			// load current data when their getter first runs.
			if (m_ProjectStringHierarchys != null) {
				m_ProjectStringHierarchys.ForceRefresh();
			}
			if (m_VisualFrameworks != null) {
				m_VisualFrameworks.ForceRefresh();
			}
			if (m_ProjectLists != null) {
				m_ProjectLists.ForceRefresh();
			}
			if (m_DashboardCatalogs != null) {
				m_DashboardCatalogs.ForceRefresh();
			}
			if (m_ProjectTasks != null) {
				m_ProjectTasks.ForceRefresh();
			}
			if (m_Reportings != null) {
				m_Reportings.ForceRefresh();
			}
			if (m_DatabaseProviderTypes != null) {
				m_DatabaseProviderTypes.ForceRefresh();
			}
			if (m_ApplicationPlannings != null) {
				m_ApplicationPlannings.ForceRefresh();
			}
			if (m_Aleas != null) {
				m_Aleas.ForceRefresh();
			}
			if (m_ProjectLanguages != null) {
				m_ProjectLanguages.ForceRefresh();
			}
			if (m_ProjectDataSources != null) {
				m_ProjectDataSources.ForceRefresh();
			}
			if (m_ApplicationBookingStores != null) {
				m_ApplicationBookingStores.ForceRefresh();
			}
			if (m_ProjectContentConnections != null) {
				m_ProjectContentConnections.ForceRefresh();
			}
			if (m_Models != null) {
				m_Models.ForceRefresh();
			}
			if (m_ApplicationProcesss != null) {
				m_ApplicationProcesss.ForceRefresh();
			}
			if (m_ProjectContents != null) {
				m_ProjectContents.ForceRefresh();
			}
			if (m_ProjectCommands != null) {
				m_ProjectCommands.ForceRefresh();
			}
			if (m_ProjectVariables != null) {
				m_ProjectVariables.ForceRefresh();
			}
			if (m_ApplicationBookingModules != null) {
				m_ApplicationBookingModules.ForceRefresh();
			}
			if (m_ProjectSharedMedias != null) {
				m_ProjectSharedMedias.ForceRefresh();
			}
			if (m_ProjectSharedStrings != null) {
				m_ProjectSharedStrings.ForceRefresh();
			}
			if (m_ProjectPreferredRoles != null) {
				m_ProjectPreferredRoles.ForceRefresh();
			}
			if (m_ProjectUserPermissions != null) {
				m_ProjectUserPermissions.ForceRefresh();
			}
			if (m_ProjectRoles != null) {
				m_ProjectRoles.ForceRefresh();
			}
			if (m_ProjectUserSettings != null) {
				m_ProjectUserSettings.ForceRefresh();
			}
		}
		protected override bool MakeNameUnique() {
			return true;
		}
		/// <summary>
		/// Clearing the collection fields makes each getter rebuild its collection on the next read
		/// instead of serving stale children. This override leaves m_ID, m_Properties and
		/// _sharedStringCulture unchanged.
		/// </summary>
		protected internal override void Clear() {
			// The base reset runs before the project's own members are set back to their field
			// defaults.
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_UpgradeVersion = 0;
			m_ProjectStringHierarchys = null;
			m_VisualFrameworks = null;
			m_ProjectLists = null;
			m_DashboardCatalogs = null;
			m_ProjectTasks = null;
			m_Reportings = null;
			m_DatabaseProviderTypes = null;
			m_ApplicationPlannings = null;
			m_Aleas = null;
			m_ProjectLanguages = null;
			m_ProjectDataSources = null;
			m_ApplicationBookingStores = null;
			m_ProjectContentConnections = null;
			m_Models = null;
			m_ApplicationProcesss = null;
			m_ProjectContents = null;
			m_ProjectCommands = null;
			m_ProjectVariables = null;
			m_ApplicationBookingModules = null;
			m_ProjectSharedMedias = null;
			m_ProjectSharedStrings = null;
			m_ProjectPreferredRoles = null;
			m_ProjectUserPermissions = null;
			m_ProjectRoles = null;
			m_ProjectUserSettings = null;
		}
		internal override bool SupportLazyLoading() {
			return false;
		}
		/// <summary>
		/// Copies one data row into the fields. The ID goes through DWConvertion.ToGuid on the
		/// column's string form, and the other three columns are read directly.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// The direct cast needs a string in the Name column; a DBNull there makes the cast
			// throw InvalidCastException.
			m_Name = (string) dr[MEMBER_NAME];
			// Description is the only nullable column, so DBNull becomes a null field and any
			// other value is cast to string.
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			}
			else {
				m_Description = null;
			}
			// Convert.ToInt32 accepts any numeric column type, for example a long 3 gives 3. A
			// DBNull value throws InvalidCastException.
			m_UpgradeVersion = Convert.ToInt32(dr[MEMBER_UPGRADEVERSION]);
		}

		/// <summary>
		/// Places each field at its column's position in the row array. The table must contain all
		/// four columns, because IndexOf returns -1 for a missing one and the assignment then
		/// fails.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr){
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = m_UpgradeVersion;
		}
		protected override void UpdateMemberFinished() {
		}
		protected override void LoadLazy(DataRow dr, bool refresh) {
			bool valid = IsValid;
		}
		/// <summary>
		/// Nothing of the project's own is released; with recursive true, the unload request goes
		/// to each collection that has been built.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive) {
			if (recursive) {
				if (m_ProjectStringHierarchys != null) {
					m_ProjectStringHierarchys.UnloadLazyProperties(recursive);
				}
				if (m_VisualFrameworks != null) {
					m_VisualFrameworks.UnloadLazyProperties(recursive);
				}
				if (m_ProjectLists != null) {
					m_ProjectLists.UnloadLazyProperties(recursive);
				}
				if (m_DashboardCatalogs != null) {
					m_DashboardCatalogs.UnloadLazyProperties(recursive);
				}
				if (m_ProjectTasks != null) {
					m_ProjectTasks.UnloadLazyProperties(recursive);
				}
				if (m_Reportings != null) {
					m_Reportings.UnloadLazyProperties(recursive);
				}
				if (m_DatabaseProviderTypes != null) {
					m_DatabaseProviderTypes.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationPlannings != null) {
					m_ApplicationPlannings.UnloadLazyProperties(recursive);
				}
				if (m_Aleas != null) {
					m_Aleas.UnloadLazyProperties(recursive);
				}
				if (m_ProjectLanguages != null) {
					m_ProjectLanguages.UnloadLazyProperties(recursive);
				}
				if (m_ProjectDataSources != null) {
					m_ProjectDataSources.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationBookingStores != null) {
					m_ApplicationBookingStores.UnloadLazyProperties(recursive);
				}
				if (m_ProjectContentConnections != null) {
					m_ProjectContentConnections.UnloadLazyProperties(recursive);
				}
				if (m_Models != null) {
					m_Models.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationProcesss != null) {
					m_ApplicationProcesss.UnloadLazyProperties(recursive);
				}
				if (m_ProjectContents != null) {
					m_ProjectContents.UnloadLazyProperties(recursive);
				}
				if (m_ProjectCommands != null) {
					m_ProjectCommands.UnloadLazyProperties(recursive);
				}
				if (m_ProjectVariables != null) {
					m_ProjectVariables.UnloadLazyProperties(recursive);
				}
				if (m_ApplicationBookingModules != null) {
					m_ApplicationBookingModules.UnloadLazyProperties(recursive);
				}
				if (m_ProjectSharedMedias != null) {
					m_ProjectSharedMedias.UnloadLazyProperties(recursive);
				}
				if (m_ProjectSharedStrings != null) {
					m_ProjectSharedStrings.UnloadLazyProperties(recursive);
				}
				if (m_ProjectPreferredRoles != null) {
					m_ProjectPreferredRoles.UnloadLazyProperties(recursive);
				}
				if (m_ProjectUserPermissions != null) {
					m_ProjectUserPermissions.UnloadLazyProperties(recursive);
				}
				if (m_ProjectRoles != null) {
					m_ProjectRoles.UnloadLazyProperties(recursive);
				}
				if (m_ProjectUserSettings != null) {
					m_ProjectUserSettings.UnloadLazyProperties(recursive);
				}
			}
		}
		/// <summary>
		/// Saves the project, then its built child collections in the fixed order below. It returns
		/// false at the first failure, so collections after the failing one are not saved. An
		/// invalid object does nothing and returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if (IsValid) {
				// The project row is written only when it is new or checked out; otherwise the
				// walk goes straight to the collections.
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
				// Every collection except ProjectRoles is visited only for a recursive save.
				if (recursive) {
					if (m_DatabaseProviderTypes != null && !m_DatabaseProviderTypes.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectContents != null && !m_ProjectContents.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ApplicationBookingModules != null && !m_ApplicationBookingModules.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				// ProjectRoles is saved even when recursive is false; the flag is passed through
				// to its own UpdateChilds call.
				if (m_ProjectRoles != null && !m_ProjectRoles.UpdateChilds(recursive, throwException)) {
					return false;
				}
				if (recursive) {
					if (m_ProjectUserPermissions != null && !m_ProjectUserPermissions.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectSharedMedias != null && !m_ProjectSharedMedias.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectLanguages != null && !m_ProjectLanguages.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectUserSettings != null && !m_ProjectUserSettings.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectTasks != null && !m_ProjectTasks.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectSharedStrings != null && !m_ProjectSharedStrings.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectContentConnections != null && !m_ProjectContentConnections.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectStringHierarchys != null && !m_ProjectStringHierarchys.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectLists != null && !m_ProjectLists.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectDataSources != null && !m_ProjectDataSources.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_DashboardCatalogs != null && !m_DashboardCatalogs.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ApplicationProcesss != null && !m_ApplicationProcesss.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ApplicationPlannings != null && !m_ApplicationPlannings.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ApplicationBookingStores != null && !m_ApplicationBookingStores.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectCommands != null && !m_ProjectCommands.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_VisualFrameworks != null && !m_VisualFrameworks.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_Reportings != null && !m_Reportings.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectVariables != null && !m_ProjectVariables.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_Models != null && !m_Models.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_Aleas != null && !m_Aleas.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if (recursive) {
					if (m_ProjectPreferredRoles != null && !m_ProjectPreferredRoles.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
			}
			// Reached when the object is invalid or when every visited collection reported
			// success.
			return true;
		}
		/// <summary>
		/// ProjectInit runs only after an insert, with the same throwException setting; check-ins
		/// with any other status do nothing here.
		/// </summary>
		protected override void Checkedin(EObjectStatus status, bool throwException, bool recursive) {
			if (status == EObjectStatus.Inserted) {
				ProjectInit init = new ProjectInit(this, throwException);
				init.Initialize();
			}
		}
		public Guid ID {
			get {
				return m_ID;
			}
		}
		/// <summary>
		/// The null-coalescing assignment creates the ObjectId once and returns the cached instance
		/// on every later read.
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid {
			get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
		}

		/// <summary>
		/// Not cached: each read asks the factory for a new ProjectHistories bound to this project.
		/// </summary>
		public ProjectHistories History {
			get {
				ProjectHistories histories = Root().Factory.CreateProjectHistories(Root(), this);
				return histories;
			}
		}
		/// <summary>
		/// Each of these static accessors returns the matching column-name constant, so callers can
		/// name the columns without using the internal constants.
		/// </summary>
		public static string Property_ID {
			get { return MEMBER_ID; }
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
		/// <summary>
		/// Created and initialised with this project on first read, then reused; UpdateProperties
		/// forwards to it once it exists.
		/// </summary>
		public Properties Properties {
			get {
				if (m_Properties == null) {
					m_Properties = new Properties(Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}
		/// <summary>
		/// The getter calls OnAccess before returning the stored value.
		/// </summary>
		public string Name {
			get {
				OnAccess();
				return m_Name;
			}
			set {
				// When the root allows it, the setter first calls OnAccess so the change is
				// applied to current member data.
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// When CanChange(true) is false the new value is dropped without an error;
				// otherwise SetChanged marks the object so the next save writes it.
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Same guarded setter pattern as Name; null is a valid value and is written to the
		/// Description column as is.
		/// </summary>
		public string Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Same guarded pattern as Name, for the value stored in the UpgradeVersion column.
		/// </summary>
		public int UpgradeVersion {
			get {
				OnAccess();
				return m_UpgradeVersion;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_UpgradeVersion = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// All collection getters follow this pattern. The factory builds the collection with this
		/// project as parent and the project's read-only flag. Init then gets an ID filter and
		/// !IsNew.
		/// </summary>
		public ProjectStringHierarchys ProjectStringHierarchys {
			get {
				if (m_ProjectStringHierarchys == null) {
					// While the ID is Guid.Empty the getter returns null and builds nothing; a
					// later read after an ID is set builds the collection.
					if (Identification() != Guid.Empty) {
						m_ProjectStringHierarchys = Root().Factory.CreateProjectStringHierarchys(this, IsReadOnly);
						// The filter is WC_PREFIX followed by IDProject='<ID>' with the GUID in
						// upper case, for example
						// IDProject='1B4E28BA-2FA1-11D2-883F-0016D3CCA427'.
						m_ProjectStringHierarchys.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectStringHierarchys;
			}
		}
		
		/// <summary>
		/// Same lazy pattern and IDProject filter as ProjectStringHierarchys.
		/// </summary>
		public VisualFrameworks VisualFrameworks {
			get {
				if (m_VisualFrameworks == null) {
					if (Identification() != Guid.Empty) {
						m_VisualFrameworks = Root().Factory.CreateVisualFrameworks(this, IsReadOnly);
						m_VisualFrameworks.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_VisualFrameworks;
			}
		}
		
		public ProjectLists ProjectLists {
			get {
				if (m_ProjectLists == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectLists = Root().Factory.CreateProjectLists(this, IsReadOnly);
						m_ProjectLists.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectLists;
			}
		}
		
		public DashboardCatalogs DashboardCatalogs {
			get {
				if (m_DashboardCatalogs == null) {
					if (Identification() != Guid.Empty) {
						m_DashboardCatalogs = Root().Factory.CreateDashboardCatalogs(this, IsReadOnly);
						m_DashboardCatalogs.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_DashboardCatalogs;
			}
		}
		
		public ProjectTasks ProjectTasks {
			get {
				if (m_ProjectTasks == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectTasks = Root().Factory.CreateProjectTasks(this, IsReadOnly);
						m_ProjectTasks.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectTasks;
			}
		}
		
		public Reportings Reportings {
			get {
				if (m_Reportings == null) {
					if (Identification() != Guid.Empty) {
						m_Reportings = Root().Factory.CreateReportings(this, IsReadOnly);
						m_Reportings.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_Reportings;
			}
		}
		
		/// <summary>
		/// Same lazy pattern; this collection is the first one saved by a recursive
		/// UpdateWithChildCollections.
		/// </summary>
		public DatabaseProviderTypes DatabaseProviderTypes {
			get {
				if (m_DatabaseProviderTypes == null) {
					if (Identification() != Guid.Empty) {
						m_DatabaseProviderTypes = Root().Factory.CreateDatabaseProviderTypes(this, IsReadOnly);
						m_DatabaseProviderTypes.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_DatabaseProviderTypes;
			}
		}
		
		public ApplicationPlannings ApplicationPlannings {
			get {
				if (m_ApplicationPlannings == null) {
					if (Identification() != Guid.Empty) {
						m_ApplicationPlannings = Root().Factory.CreateApplicationPlannings(this, IsReadOnly);
						m_ApplicationPlannings.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ApplicationPlannings;
			}
		}
		
		public Aleas Aleas {
			get {
				if (m_Aleas == null) {
					if (Identification() != Guid.Empty) {
						m_Aleas = Root().Factory.CreateAleas(this, IsReadOnly);
						m_Aleas.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_Aleas;
			}
		}
		
		public ProjectLanguages ProjectLanguages {
			get {
				if (m_ProjectLanguages == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectLanguages = Root().Factory.CreateProjectLanguages(this, IsReadOnly);
						m_ProjectLanguages.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectLanguages;
			}
		}
		
		public ProjectDataSources ProjectDataSources {
			get {
				if (m_ProjectDataSources == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectDataSources = Root().Factory.CreateProjectDataSources(this, IsReadOnly);
						m_ProjectDataSources.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectDataSources;
			}
		}
		
		public ApplicationBookingStores ApplicationBookingStores {
			get {
				if (m_ApplicationBookingStores == null) {
					if (Identification() != Guid.Empty) {
						m_ApplicationBookingStores = Root().Factory.CreateApplicationBookingStores(this, IsReadOnly);
						m_ApplicationBookingStores.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ApplicationBookingStores;
			}
		}
		
		public ProjectContentConnections ProjectContentConnections {
			get {
				if (m_ProjectContentConnections == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectContentConnections = Root().Factory.CreateProjectContentConnections(this, IsReadOnly);
						m_ProjectContentConnections.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectContentConnections;
			}
		}
		
		public Models Models {
			get {
				if (m_Models == null) {
					if (Identification() != Guid.Empty) {
						m_Models = Root().Factory.CreateModels(this, IsReadOnly);
						m_Models.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_Models;
			}
		}
		
		public ApplicationProcesss ApplicationProcesss {
			get {
				if (m_ApplicationProcesss == null) {
					if (Identification() != Guid.Empty) {
						m_ApplicationProcesss = Root().Factory.CreateApplicationProcesss(this, IsReadOnly);
						m_ApplicationProcesss.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ApplicationProcesss;
			}
		}
		
		/// <summary>
		/// Same lazy pattern; saved second in a recursive UpdateWithChildCollections, after
		/// DatabaseProviderTypes.
		/// </summary>
		public ProjectContents ProjectContents {
			get {
				if (m_ProjectContents == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectContents = Root().Factory.CreateProjectContents(this, IsReadOnly);
						m_ProjectContents.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectContents;
			}
		}
		
		public ProjectCommands ProjectCommands {
			get {
				if (m_ProjectCommands == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectCommands = Root().Factory.CreateProjectCommands(this, IsReadOnly);
						m_ProjectCommands.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectCommands;
			}
		}
		
		public ProjectVariables ProjectVariables {
			get {
				if (m_ProjectVariables == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectVariables = Root().Factory.CreateProjectVariables(this, IsReadOnly);
						m_ProjectVariables.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectVariables;
			}
		}
		
		public ApplicationBookingModules ApplicationBookingModules {
			get {
				if (m_ApplicationBookingModules == null) {
					if (Identification() != Guid.Empty) {
						m_ApplicationBookingModules = Root().Factory.CreateApplicationBookingModules(this, IsReadOnly);
						m_ApplicationBookingModules.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ApplicationBookingModules;
			}
		}
		
		public ProjectSharedMedias ProjectSharedMedias {
			get {
				if (m_ProjectSharedMedias == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectSharedMedias = Root().Factory.CreateProjectSharedMedias(this, IsReadOnly);
						m_ProjectSharedMedias.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectSharedMedias;
			}
		}
		
		public ProjectSharedStrings ProjectSharedStrings {
			get {
				if (m_ProjectSharedStrings == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectSharedStrings = Root().Factory.CreateProjectSharedStrings(this, IsReadOnly);
						m_ProjectSharedStrings.Init(WC_PREFIX + "IDProject" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectSharedStrings;
			}
		}
		
		/// <summary>
		/// This getter and the three after it filter on the IDProjectOrModel column instead of
		/// IDProject.
		/// </summary>
		public ProjectPreferredRoles ProjectPreferredRoles {
			get {
				if (m_ProjectPreferredRoles == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectPreferredRoles = Root().Factory.CreateProjectPreferredRoles(this, IsReadOnly);
						m_ProjectPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectPreferredRoles;
			}
		}
		
		public ProjectUserPermissions ProjectUserPermissions {
			get {
				if (m_ProjectUserPermissions == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectUserPermissions = Root().Factory.CreateProjectUserPermissions(this, IsReadOnly);
						m_ProjectUserPermissions.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectUserPermissions;
			}
		}
		
		public ProjectRoles ProjectRoles {
			get {
				if (m_ProjectRoles == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectRoles = Root().Factory.CreateProjectRoles(this, IsReadOnly);
						m_ProjectRoles.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectRoles;
			}
		}
		
		public ProjectUserSettings ProjectUserSettings {
			get {
				if (m_ProjectUserSettings == null) {
					if (Identification() != Guid.Empty) {
						m_ProjectUserSettings = Root().Factory.CreateProjectUserSettings(this, IsReadOnly);
						m_ProjectUserSettings.Init(WC_PREFIX + "IDProjectOrModel" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ProjectUserSettings;
			}
		}

		/// <summary>
		/// Asks the data layer for the project permissions that apply to a user or group. The
		/// returned IDs are turned into an OR filter, and a read-only Permissions collection is
		/// built from it. whatIf is passed straight to GetModelPermissions.
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
		{
			// A null user or group gives null rather than an empty collection.
			if (userOrGroup == null) {
				return null;
			}

			// The true flag makes the result read-only, whatever the project's own flag is.
			Permissions permissions = this.Root().Factory.CreatePermissions(this, true);

			string body;

			IDWCoreDataObject rawData = this.Root().Data;
			// The project ID, the ProjectPermission type ID and the user or group ID are each sent
			// as upper-case GUID strings.
			DataTable table = rawData.GetModelPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.ProjectPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf);
			StringBuilder bodyBuilder = new StringBuilder();
			foreach (DataRow row in table.Rows)
			{
				// Each row adds WC_PREFIX + ID='<ID>', and rows after the first are joined with "
				// or ". Two rows A and B give ID='A' or ID='B' after the prefix.
				string item = AlnoLix.Tree.DataObjectBase.WC_PREFIX + Project.MEMBER_ID + "='" + row[Project.MEMBER_ID].ToString().ToUpper() + "'";
				if (bodyBuilder.Length > 0)
				{
					bodyBuilder.Append(" or ");
				}
				bodyBuilder.Append(item);
			}
			// The table is disposed once its IDs have been copied into the builder.
			table.Dispose();
			body = bodyBuilder.ToString();

			// With no rows the filter would be empty, so the always-false 0=1 is used instead.
			if (body.Length <= 0)
			{
				body = "0=1";
			}

			permissions.Init(body);

			return permissions;
		}
		
		/// <summary>
		/// Same filter building as the user overload, but the permissions come from one role
		/// through GetModelRolePermissions.
		/// </summary>
		public Permissions GetEffectivePermissions(ProjectRole role, bool whatIf)
		{
			if (role == null) {
				return null;
			}

			// A role that belongs to another project gives null, as does a null role.
			if (role.Project.Identification() != this.Identification()) {
				return null;
			}

			Permissions permissions = this.Root().Factory.CreatePermissions(this, true);

			string body;

			IDWCoreDataObject rawData = this.Root().Data;
			// Only the role ID and permission type are sent; the project ID is not part of this
			// query.
			DataTable table = rawData.GetModelRolePermissions(role.Identification().ToString().ToUpper(), PermissionTypeID.ProjectPermission.ToString().ToUpper(), whatIf);
			StringBuilder bodyBuilder = new StringBuilder();
			foreach (DataRow row in table.Rows)
			{
				string item = AlnoLix.Tree.DataObjectBase.WC_PREFIX + Project.MEMBER_ID + "='" + row[Project.MEMBER_ID].ToString().ToUpper() + "'";
				if (bodyBuilder.Length > 0)
				{
					bodyBuilder.Append(" or ");
				}
				bodyBuilder.Append(item);
			}
			table.Dispose();
			body = bodyBuilder.ToString();

			if (body.Length <= 0)
			{
				body = "0=1";
			}

			permissions.Init(body);

			return permissions;
		}
		
		/// <summary>
		/// Collects the IDs of the project roles the data layer returns for a user or group. They
		/// go into one IN filter on a read-only ProjectRoles collection.
		/// </summary>
		public ProjectRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
		{
			if (userOrGroup == null) {
				return null;
			}

			// Built read-only and, like the permission results, not stored in m_ProjectRoles.
			ProjectRoles filteredRoles = this.Root().Factory.CreateProjectRoles(this, true);

			string body;

			IDWCoreDataObject rawData = this.Root().Data;
			DataTable table = rawData.GetModelRoles(this.Identification().ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper());
			StringBuilder bodyBuilder = new StringBuilder();
			foreach (DataRow row in table.Rows)
			{
				// Each ID is parsed into a Guid and written back in upper case, so a value that is
				// not a GUID throws FormatException.
				Guid key = new Guid(row[Project.MEMBER_ID].ToString());
				string item = "'" + key.ToString().ToUpper() + "'";
				if (bodyBuilder.Length > 0)
				{
					bodyBuilder.Append(",");
				}
				bodyBuilder.Append(item);
			}
			table.Dispose();
			body = bodyBuilder.ToString();

			// Quoted IDs are joined with commas and wrapped, for example two rows give WC_PREFIX +
			// ID in ('A','B').
			if (body.Length > 0) {
				body = AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID" + " in (" + body + ")";
			}

			if (body.Length <= 0)
			{
				body = "0=1";
			}

			filteredRoles.Init(body);

			return filteredRoles;
		}
		
		/// <summary>
		/// Builds a new ProjectUserPermissions collection that keeps the project's read-only flag.
		/// It is filtered on both this project and the given authorization object.
		/// </summary>
		public ProjectUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			if (user == null) {
				return null;
			}

			ProjectUserPermissions permissions = this.Root().Factory.CreateProjectUserPermissions(this, this.IsReadOnly);
			// The filter is (IDProjectOrModel='<project>') and (IDAuthorizationObject='<user>')
			// with prefixes, both GUIDs upper-cased.
			string body = "(" + AlnoLix.Tree.DataObjectBase.WC_PREFIX + "IDProjectOrModel" + "='" + this.Identification().ToString().ToUpper() + "') and (" + AlnoLix.Tree.DataObjectBase.WC_PREFIX + "IDAuthorizationObject" + "='" + user.Identification().ToString().ToUpper() + "')";
			permissions.Init(body);
			return permissions;
		}
		
		/// <summary>
		/// Returns the string GetModelSetting gives for this project and setting; a null setting
		/// gives null without a query.
		/// </summary>
		public string GetInheritedSetting(Setting source)
		{
			if (source == null)
			{
				return null;
			}
			return this.Root().Data.GetModelSetting(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}
		
		/// <summary>
		/// A null permission counts as not granted; otherwise HasModelPermission decides for this
		/// project.
		/// </summary>
		public bool GetInheritedPermission(Permission source)
		{
			if (source == null)
			{
				return false;
			}

			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}
		
		/// <summary>
		/// Same query by raw ID, with no guard; Guid.Empty is sent like any other ID.
		/// </summary>
		public bool GetInheritedPermission(Guid permissionID)
		{
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
		}
		
		/// <summary>
		/// Looks up which setting applies to a data source in this project. It tries the cache
		/// first, then a query by the returned ID, and gives null when there is none.
		/// </summary>
		public ProjectDataSourceSetting GetInheritedDataSourceSetting(ProjectDataSource source)
		{
			if (source == null) {
				return null;
			}

			ProjectDataSourceSetting setting = null;

			IDWCoreDataObject rawData = this.Root().Data;
			string targetidstring = rawData.GetProjectDataSourceSetting(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
			// The returned string must be in GUID format or the Guid constructor throws;
			// Guid.Empty means no setting applies and leads to null.
			Guid targetid = new Guid(targetidstring);
			if (targetid != Guid.Empty)
			{
				// An object already in the root cache under that ID is returned directly, but only
				// if it is a ProjectDataSourceSetting.
				ITreeBase storedObject = this.Root().Cache.GetObject(targetid);
				if (storedObject is ProjectDataSourceSetting) {
					return (ProjectDataSourceSetting)storedObject;
				}

				// Otherwise a collection filtered on that single ID is loaded, keeping the
				// project's read-only flag.
				ProjectDataSourceSettings collection = this.Root().Factory.CreateProjectDataSourceSettings(this, this.IsReadOnly);
				collection.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID" + "='" + targetid.ToString().ToUpper() + "'");
				// Exactly one match is required; zero or several matches leave the result null.
				if (collection.Count == 1)
				{
					setting = collection[0];
				}
			}

			return setting;
		}
		
		/// <summary>
		/// The getter calls OnAccess like the persisted members do.
		/// </summary>
		public string SharedStringCulture {
			get
			{
				this.OnAccess();
				return this._sharedStringCulture;
			}
			// The setter skips CanChange and SetChanged, so assigning a value never marks the
			// project as changed.
			set {
				this._sharedStringCulture = value;
			}
		}
		
		/// <summary>
		/// Finds a project variable by ID, first in the root cache and then through a one-row
		/// query. Guid.Empty returns null without any lookup.
		/// </summary>
		public ProjectVariable GetProjectVariable(Guid variableid)
		{
			if (variableid != Guid.Empty)
			{
				// A cached object is used only when it is a ProjectVariable; an object of another
				// type under the same ID goes on to the query.
				ITreeBase storedObject = this.Root().Cache.GetObject(variableid);
				if (storedObject is ProjectVariable) {
					return (ProjectVariable)storedObject;
				}
				// The query collection is created with a null parent, so it is not tied to this
				// project and any variable with that ID can match.
				ProjectVariables variables = this.Root().Factory.CreateProjectVariables(null, this.IsReadOnly);
				variables.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID" + "='" + variableid.ToString().ToUpper() + "'");
				return variables[variableid];
			}

			return null;
		}

		/// <summary>
		/// Exports this project by type name and ID to a file through Replication, using the root
		/// data object's connection as the source. The result is Replication's success flag.
		/// </summary>
		public bool Export(string filename)
		{
			Replication replication = new Replication();
			// Root().Data must be a DWCoreDataObject, or this cast throws InvalidCastException.
			DatabaseProviderType type = ((DWCoreDataObject)this.Root().Data).DatabaseType;
			string connectionString = ((DWCoreDataObject)this.Root().Data).ConnectionString;
			replication.SetSourceConnection(connectionString, type);
			bool result = replication.Export(Project.OBJECT_TYPE, this.m_ID, filename);
			return result;
		}

		/// <summary>
		/// Same source setup, but the export is described by a ReplicationInfo holding forceUpdate,
		/// the ID, the type, the current name and the extra comment.
		/// </summary>
		public bool Export(bool forceUpdate, string additionalComment, string filename)
		{
			Replication replication = new Replication();
			DatabaseProviderType type = ((DWCoreDataObject)this.Root().Data).DatabaseType;
			string connectionString = ((DWCoreDataObject)this.Root().Data).ConnectionString;
			replication.SetSourceConnection(connectionString, type);
			ReplicationInfo criteria = new ReplicationInfo(forceUpdate, m_ID, Project.OBJECT_TYPE, m_Name, additionalComment);
			bool result = replication.Export(criteria, filename);
			return result;
		}

		/// <summary>
		/// Imports from a file into the current database, using the root connection as the
		/// replication target.
		/// </summary>
		public bool Import(string importFile)
		{
			Replication replication = new Replication();
			DatabaseProviderType type = ((DWCoreDataObject)this.Root().Data).DatabaseType;
			string connectionString = ((DWCoreDataObject)this.Root().Data).ConnectionString;
			// Import uses SetTargetConnection where Export uses SetSourceConnection.
			replication.SetTargetConnection(connectionString, type);
			if (replication.Import(this.m_ID, Project.OBJECT_TYPE, "Alea", importFile))
			{
				// After a successful import the project refreshes itself, with true passed to
				// Refresh, so the object reflects the imported rows; a failed import returns false
				// without refreshing.
				this.Refresh(true);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Without filters, returns the project's own lazily built ApplicationBookingStores, which
		/// is null while the ID is empty.
		/// </summary>
		public ApplicationBookingStores SelectApplicationBookingStores(SelectionFilters filters)
		{
			if (filters == null) {
				return this.ApplicationBookingStores;
			}

			// With filters, a new parentless, writable collection is filtered only by
			// filters.ToString(), with no condition on this project's ID.
			ApplicationBookingStores collection = this.Root().Factory.CreateApplicationBookingStores(null, false);
			collection.Init(filters.ToString());
			return collection;
		}

		/// <summary>
		/// Installs a visual framework from XML unless one with the same name already has an equal
		/// or newer version. It returns whether the install ran, and all three arguments must be
		/// non-empty.
		/// </summary>
		public bool CheckAndReplaceVisualFramework(string vfname, string xml, string version)
		{
			if (vfname == null || vfname.Length <= 0) {
				throw new DWCoreEmptyArgumentException("vfname");
			}
			if (xml == null || xml.Length <= 0) {
				throw new DWCoreEmptyArgumentException("xml");
			}
			if (version == null || version.Length <= 0) {
				throw new DWCoreEmptyArgumentException("version");
			}
			bool shouldSave = true;
			try {
				// Both versions go through AlignVersion with 4 so the stored and the requested
				// version are compared in the same form.
				string vfversion = DWConvertion.AlignVersion(version, 4);

				// The framework list is reloaded so the name and version check sees the current
				// stored state.
				this.VisualFrameworks.Refresh();

				// When no framework has this name, shouldSave stays true and the XML is installed.
				if (this.VisualFrameworks.ContainsName(vfname)) {
					VisualFramework stored = this.VisualFrameworks[vfname];
					string storedVis = "";
					// Each subsystem's version overwrites storedVis, so the last subsystem that
					// has one decides; the break leaves only the inner loop.
					foreach (VisualFrameworkSubSystem subsystem in stored.VisualFrameworkSubSystems) {
						if (subsystem.AssemblyName.Length > 0) {
							string[] items = subsystem.AssemblyName.Split(',');
							foreach (string item in items) {
								string trimmed = item.Trim().ToUpper();
								if (trimmed.StartsWith("VERSION=")) {
									storedVis = trimmed.Substring("VERSION=".Length);
									storedVis = DWConvertion.AlignVersion(storedVis, 4);
									break;
								}
							}
						}
					}

					// Strings are compared, not numbers; an empty storedVis, when no subsystem has
					// a version, sorts before any non-empty new version.
					shouldSave = (String.Compare(storedVis, vfversion) < 0);
				}
				// The configurator receives the raw XML, this project and the framework name and
				// runs Create.
				if (shouldSave) {
					VFPump.Configurator configurator = new VFPump.Configurator(xml, this, vfname);
					configurator.Create();
				}
			} catch (FormatException exc) {
				// A FormatException raised inside the block is rethrown as
				// DWCoreArgumentException, with the original as inner exception and the same
				// message.
				throw new DWCoreArgumentException(exc, exc.Message);
			}
			return shouldSave;
		}
		/// <summary>
		/// Like the three-argument version, but only subsystems matching subsystemname decide the
		/// version check; if none matches, the install runs.
		/// </summary>
		public bool CheckAndReplaceVisualFramework(string vfname, string xml, string version, string subsystemname)
		{
			if (vfname == null || vfname.Length <= 0) {
				throw new DWCoreEmptyArgumentException("vfname");
			}
			if (xml == null || xml.Length <= 0) {
				throw new DWCoreEmptyArgumentException("xml");
			}
			if (version == null || version.Length <= 0) {
				throw new DWCoreEmptyArgumentException("version");
			}
			if (subsystemname == null || subsystemname.Length <= 0) {
				throw new DWCoreEmptyArgumentException("subsystemname");
			}

			bool shouldSave = true;
			try {
				string vfversion = DWConvertion.AlignVersion(version, 4);

				this.VisualFrameworks.Refresh();

				if (this.VisualFrameworks.ContainsName(vfname)) {
					VisualFramework stored = this.VisualFrameworks[vfname];
					// isWorkerSubSystem is reset for every subsystem, so a match on one subsystem
					// never carries over to the next.
					for (int i = 0; i < stored.VisualFrameworkSubSystems.Count; i++) {
						bool isWorkerSubSystem = false;
						VisualFrameworkSubSystem subsystem = stored.VisualFrameworkSubSystems[i];
						// A subsystem matches when its Name equals subsystemname, ignoring case.
						if (subsystem.Name.ToUpper() == subsystemname.ToUpper()) {
							isWorkerSubSystem = true;
						}
						if (subsystem.AssemblyName.Length > 0) {
							string[] items = subsystem.AssemblyName.Split(',');
							for (int j = 0; j < items.Length; j++) {
								// It also matches when the first comma-separated part of
								// AssemblyName, the assembly name itself, equals subsystemname,
								// ignoring case.
								if (j == 0) {
									if (items[j].Trim().ToUpper() == subsystemname.ToUpper()) {
										isWorkerSubSystem = true;
									}
								} else {
								// The later parts are searched for VERSION= only on a matching
								// subsystem.
								if (isWorkerSubSystem) {
									string trimmed = items[j].Trim().ToUpper();
									if (trimmed.StartsWith("VERSION=")) {
										string storedVis = trimmed.Substring("VERSION=".Length);
										storedVis = DWConvertion.AlignVersion(storedVis, 4);
										// Each matching subsystem with a version overwrites
										// shouldSave, so the last such subsystem decides.
										shouldSave = (String.Compare(storedVis, vfversion) < 0);
										break;
									}
								}
								}
							}
						}
					}
				}
				// Install runs when no framework of this name exists, when no subsystem matched,
				// or when the matching stored version sorts before the requested one.
				if (shouldSave) {
					VFPump.Configurator configurator = new VFPump.Configurator(xml, this, vfname);
					configurator.Create();
				}
			} catch (FormatException exc) {
				throw new DWCoreArgumentException(exc, exc.Message);
			}
			return shouldSave;
		}
	}
}
