/*
 * Maps one reporting-folder row onto typed fields and exposes them through properties. Getters
 * call OnAccess first, and setters write only when CanChange allows, then call SetChanged.
 * RefreshMember fills the fields from a DataRow, and UpdateMember writes them back into a value
 * array, turning Guid.Empty into DBNull for nullable references. Referenced IDs are turned into
 * objects through the root's cache, falling back to a factory collection filtered on that ID.
 * Child collections are created on first read, filtered on this folder's ID, and are refreshed,
 * unloaded or saved only once they exist. The permission helpers turn rows from the data layer
 * into an OR-joined filter for a permissions object.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using AlnoLix.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;


namespace AlnoLix.Tree
{
	public partial class ReportingFolder: DataObjectBase
	{
		/// <summary>
		/// OBJECT_TYPE is the string returned by both ObjectType() and the static ObjectName(), so
		/// both report the same type name.
		/// </summary>
		internal const string CLASSNAME = "ReportingFolder";
		internal const String OBJECT_TYPE = "ReportingFolder";
		/// <summary>
		/// Returned unchanged by IsSsoMember, so this type always answers false there.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember, UpdateMember and the static
		/// Property_ accessors, so each one must match the real column name in the table.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDREPORTINGPARENTFOLDER = "IDReportingParentFolder";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_IDPROJECTLANGUAGE = "IDProjectLanguage";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const string MEMBER_IDREPORTING = "IDReporting";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		internal const string MEMBER_IDREPORTINGPOVAREABACKGROUND = "IDReportingPOVAreaBackground";
		internal const string MEMBER_ISADHOC = "IsAdhoc";
		internal const string MEMBER_ISLISTDEPENDENT = "IsListDependent";
		internal const string MEMBER_ISPRIVATE = "IsPrivate";
		internal const string MEMBER_ISTEMPLATE = "IsTemplate";
		internal const string MEMBER_IDREPORTINGFOLDERTYPE = "IDReportingFolderType";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";
		internal const string MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";
		/// <summary>
		/// Built by Oid on its first read from the m_ID value at that moment, then returned as is;
		/// nothing else in this class resets it.
		/// </summary>
		private ObjectId _id;

// BEGIN SECTION Custom Additions ReportingFolder

/// <summary>
/// returns the effective permissions the user or group has:
/// the effective permissions are the ones which are to use in the gui.
/// </summary>
public Permissions GetEffectivePermissions(  AuthorizationObject userOrGroup, bool whatIf){
    // A null user or group yields null rather than an empty permissions object, so callers must
    // check the result.
    if (userOrGroup == null) return null; 
    // The factory creates the permissions object empty; it is filled by Init below with a filter
    // built from the rows the data layer returns.
    Permissions ret = Root().Factory.CreatePermissions(this,true);
    // All three IDs go to the data layer as upper-case strings and whatIf is passed through; the
    // using block disposes the table once Init has run.
    using (DataTable dtPermissions = Root().Data.GetReportPermissions(this.Identification().ToString().ToUpper(),PermissionTypeID.ObjectPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf))
    {
        StringBuilder sb = new StringBuilder(); 
        foreach (DataRow dr in dtPermissions.Rows)
        {
            // Each row adds one ID clause, joined by " or ". For example, rows with IDs A and B
            // give WC_PREFIX + "ID='A' or " + WC_PREFIX + "ID='B'".
            string s = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'"; 
            if (sb.Length > 0) sb.Append(" or ");
            sb.Append(s);
        }
        string ids = sb.ToString();
        // With no rows, the filter becomes "0=1", a condition that no row meets, so Init always
        // gets a non-empty filter.
        if (ids.Length <= 0) ids = "0=1"; 
        ret.Init(ids);
    }
    return ret;
}

/// <summary>
/// Role counterpart of the user overload: the same null rule, the same filter building and the same
/// "0=1" fallback, but the rows come from the role query.
/// </summary>
public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
{
    if (role == null) return null;
    Permissions ret = Root().Factory.CreatePermissions(this, true);
    // The argument order differs from the user overload: folder, role, permission type and then
    // whatIf, instead of folder, permission type, user and then whatIf.
    using (DataTable dtPermissions = Root().Data.GetReportRolePermissions(this.Identification().ToString().ToUpper(), role.Identification().ToString().ToUpper(), PermissionTypeID.ObjectPermission.ToString().ToUpper(), whatIf))
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in dtPermissions.Rows)
        {
            string s = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
            if (sb.Length > 0) sb.Append(" or ");
            sb.Append(s);
        }
        string ids = sb.ToString();
        if (ids.Length <= 0) ids = "0=1";
        ret.Init(ids);
    }
    return ret;
}

/// <summary>
/// returns the exact permission the user has on this report
/// </summary>
public ReportingFolderUserPermissions GetUserPermissions(AuthorizationObject user)
{
    // Returns null for a null user instead of an empty collection.
    if (user == null) return null;
   
    // Unlike the effective-permission methods, which pass true, this passes the folder's own
    // IsReadOnly flag to the factory.
    ReportingFolderUserPermissions ret = Root().Factory.CreateReportingFolderUserPermissions(this, IsReadOnly);
    // ANDs two clauses: the IDFolderReport column equal to this folder and IDAuthorizationObject
    // equal to the user. It is the same column the ReportingFolderUserPermissions property filters
    // on, narrowed to one user.
    string condition = "(" + WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "') and ("
    + WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";
    ret.Init(condition);
    return ret;
    
}

/// <summary>
/// Returns null for a null setting; otherwise the data layer looks up the value by the upper-cased
/// folder and setting IDs.
/// </summary>
public string GetInheritedSetting(Setting source) {
    if (source == null) return null;
    return Root().Data.GetReportSetting(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
}

/// <summary>
/// A null permission yields false, meaning not granted, rather than throwing.
/// </summary>
public bool GetInheritedPermission(Permission source)
{
    if (source == null) return false;
    return Root().Data.HasReportPermission(Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
}

/// <summary>
/// Overload taking a raw Guid, which needs no null check because Guid is a value type; Guid.Empty
/// is sent as its upper-cased string like any other ID.
/// </summary>
public bool GetInheritedPermission(Guid  permissionID)
{
    return Root().Data.HasReportPermission(Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
}

// END SECTION Custom Additions ReportingFolder

		private Properties m_Properties;

		/// <summary>
		/// Backing fields for the columns. For nullable reference columns, Guid.Empty stands for a
		/// database null in both RefreshMember and UpdateMember.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDReportingParentFolder;
		private String m_Name;
		private Guid m_IDProjectLanguage;
		private String m_Description;
		private Guid m_IDProjectNameSharedString;
		private Guid m_IDReporting;
		private double m_ChildOrder;
		private Guid m_IDReportingPOVAreaBackground;
		private bool m_IsAdhoc;
		private bool m_IsListDependent;
		private bool m_IsPrivate;
		private bool m_IsTemplate;
		private Guid m_IDReportingFolderType;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;
		private Guid m_IDProjectDescSharedString;
		
		/// <summary>
		/// Each child collection stays null until its property is first read. RefreshCollections,
		/// FreeUnchangedLazyProperties and UpdateWithChildCollections skip the null ones, so
		/// collections never read are never touched.
		/// </summary>
		private ReportingPOVs m_ReportingPOVs;
		private ReportingFolderPrints m_ReportingFolderPrints;
		private ReportingFolders m_ReportingFolders;
		private ReportingReports m_ReportingReports;
		private ReportingFolderUserPermissions m_ReportingFolderUserPermissions;
		private ReportingFolderRoleSettings m_ReportingFolderRoleSettings;
		private ReportingFolderRolePermissions m_ReportingFolderRolePermissions;
		private ReportingFolderUserSettings m_ReportingFolderUserSettings;
		
		
		/// <summary>
		/// Resolves the parent folder from m_IDReportingParentFolder. The setter also moves this
		/// folder into the new parent's child collection, while the IDReportingParentFolder
		/// property only changes the ID.
		/// </summary>
		public ReportingFolder ReportingParentFolder
		{
			get
			{
				// An empty parent ID returns null, so a folder without a parent is not an error.
				// Otherwise the root cache is tried first and a database load is the fallback.
				if (m_IDReportingParentFolder != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDReportingParentFolder);
					if (cachedObject is ReportingFolder)
						return (ReportingFolder)cachedObject;
					// The lookup collection is created with a null parent, so it is not one of
					// this folder's child collections, and it is indexed by the parent ID after
					// Init.
					ReportingFolders par = Root().Factory.CreateReportingFolders(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDReportingParentFolder.ToString().ToUpper() + "'");
					return par[m_IDReportingParentFolder];
				}
				return null;
			}
			set
			{
				// When the root allows it, OnAccess runs before CanChange so the current values
				// are loaded before they are overwritten.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					if (value != null)
					{
						// The new parent must belong to the same root object. A folder from
						// another root throws, and the exception reports both roots' CosID values.
						if (Root() == value.Root()) {
							// The ID is set before the log call because the log reads the
							// ReportingParentFolder getter, which resolves the new ID to the new
							// parent.
							m_IDReportingParentFolder = value.Identification();  
							ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingFolder {0} is changing Parent to {1}", Identification(), ReportingParentFolder.Identification());
							// Parent becomes the new parent's ReportingFolders collection, the one
							// filtered on IDReportingParentFolder, so this folder is listed under
							// the new parent.
							Parent = value.ReportingFolders; // changes are already set 
						}
						else 
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ReportingParentFolder");
					// Only reached when no exception was thrown, so a rejected value leaves both
					// the ID and the changed flag untouched.
					SetChanged();
				}
			}
		}
		
		

		/// <summary>
		/// Read-only navigation: the same cache-then-load lookup as the parent, returning null for
		/// an empty ID. The link can only be changed through IDReporting.
		/// </summary>
		public Reporting Reporting
		{
			get
			{
				if (m_IDReporting != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDReporting);
					if (cachedObject is Reporting)
						return (Reporting)cachedObject;
					Reportings par = Root().Factory.CreateReportings(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() + "'");
					return par[m_IDReporting];
				}
				return null;
			}
		}


		#region Property Names
		
        /// <summary>
        /// Static accessors give callers the column names without an instance; each one returns the
        /// matching MEMBER_ constant.
        /// </summary>
        public static string Property_ID
		{
            get { return MEMBER_ID; }
        }

        public static string Property_IDReportingParentFolder
		{
            get { return MEMBER_IDREPORTINGPARENTFOLDER; }
        }

        public static string Property_Name
		{
            get { return MEMBER_NAME; }
        }

        public static string Property_IDProjectLanguage
		{
            get { return MEMBER_IDPROJECTLANGUAGE; }
        }

        public static string Property_Description
		{
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_IDProjectNameSharedString
		{
            get { return MEMBER_IDPROJECTNAMESHAREDSTRING; }
        }

        public static string Property_IDReporting
		{
            get { return MEMBER_IDREPORTING; }
        }

        public static string Property_ChildOrder
		{
            get { return MEMBER_CHILDORDER; }
        }

        public static string Property_IDReportingPOVAreaBackground
		{
            get { return MEMBER_IDREPORTINGPOVAREABACKGROUND; }
        }

        public static string Property_IsAdhoc
		{
            get { return MEMBER_ISADHOC; }
        }

        public static string Property_IsListDependent
		{
            get { return MEMBER_ISLISTDEPENDENT; }
        }

        public static string Property_IsPrivate
		{
            get { return MEMBER_ISPRIVATE; }
        }

        public static string Property_IsTemplate
		{
            get { return MEMBER_ISTEMPLATE; }
        }

        public static string Property_IDReportingFolderType
		{
            get { return MEMBER_IDREPORTINGFOLDERTYPE; }
        }

        public static string Property_IDProjectContent
		{
            get { return MEMBER_IDPROJECTCONTENT; }
        }

        public static string Property_ProjectContentState
		{
            get { return MEMBER_PROJECTCONTENTSTATE; }
        }

        public static string Property_IDProjectDescSharedString
		{
            get { return MEMBER_IDPROJECTDESCSHAREDSTRING; }
        }
        
		#endregion
		
        /// <summary>
        /// Builds a new list on each call, in declaration order. It must name every column that
        /// RefreshMember and UpdateMember use, or those lookups fail.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection members = new StringCollection();
			
            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDREPORTINGPARENTFOLDER);
            members.Add(MEMBER_NAME);
            members.Add(MEMBER_IDPROJECTLANGUAGE);
            members.Add(MEMBER_DESCRIPTION);
            members.Add(MEMBER_IDPROJECTNAMESHAREDSTRING);
            members.Add(MEMBER_IDREPORTING);
            members.Add(MEMBER_CHILDORDER);
            members.Add(MEMBER_IDREPORTINGPOVAREABACKGROUND);
            members.Add(MEMBER_ISADHOC);
            members.Add(MEMBER_ISLISTDEPENDENT);
            members.Add(MEMBER_ISPRIVATE);
            members.Add(MEMBER_ISTEMPLATE);
            members.Add(MEMBER_IDREPORTINGFOLDERTYPE);
            members.Add(MEMBER_IDPROJECTCONTENT);
            members.Add(MEMBER_PROJECTCONTENTSTATE);
            members.Add(MEMBER_IDPROJECTDESCSHAREDSTRING);
			
            return members;
        }
		
		/// <summary>
		/// All setup is done by the base class; the fields keep their defaults until RefreshMember
		/// or the setters fill them.
		/// </summary>
		protected internal ReportingFolder(DataCollectionBase<ReportingFolder> Parent, bool ReadOnly): base(Parent, ReadOnly)
        {
        }
		
		/// <summary>
		/// Returns the raw m_ID without OnAccess, so it works on an object whose other members are
		/// not loaded yet.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>
		/// Internal way to assign the ID. The lazily created child collections use this value as
		/// their filter, so it must be set before they are first read.
		/// </summary>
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

		/// <summary>
		/// Always true for this type.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;		
		}
		
		/// <summary>
		/// Calls OnAccess first so the name is loaded before it is returned.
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
		
		/// <summary>
		/// Properties is only updated if the Properties getter has already created it; otherwise
		/// there is nothing to write.
		/// </summary>
		protected override void UpdateProperties()
		{
			if (m_Properties != null)
			{
				m_Properties.Update();
			}
			
		}

		/// <summary>
		/// A folder with an empty ID returns at once. Otherwise only collections that already exist
		/// are refreshed, so none is created here.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) return;
			if (m_ReportingPOVs != null)
			{
				m_ReportingPOVs.ForceRefresh();
			}
			if (m_ReportingFolderPrints != null)
			{
				m_ReportingFolderPrints.ForceRefresh();
			}
			if (m_ReportingFolders != null)
			{
				m_ReportingFolders.ForceRefresh();
			}
			if (m_ReportingReports != null)
			{
				m_ReportingReports.ForceRefresh();
			}
			if (m_ReportingFolderUserPermissions != null)
			{
				m_ReportingFolderUserPermissions.ForceRefresh();
			}
			if (m_ReportingFolderRoleSettings != null)
			{
				m_ReportingFolderRoleSettings.ForceRefresh();
			}
			if (m_ReportingFolderRolePermissions != null)
			{
				m_ReportingFolderRolePermissions.ForceRefresh();
			}
			if (m_ReportingFolderUserSettings != null)
			{
				m_ReportingFolderUserSettings.ForceRefresh();
			}
		}
		
		
		/// <summary>
		/// Always true for this type.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// After base.Clear, resets the data fields and drops the child collections. m_ID,
		/// m_ChildOrder, m_Properties and _id keep their values.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDReportingParentFolder = Guid.Empty;
			m_Name = null;
			m_IDProjectLanguage = Guid.Empty;
			m_Description = null;
			m_IDProjectNameSharedString = Guid.Empty;
			m_IDReporting = Guid.Empty;
			m_IDReportingPOVAreaBackground = Guid.Empty;
			m_IsAdhoc = false;
			m_IsListDependent = false;
			m_IsPrivate = false;
			m_IsTemplate = false;
			m_IDReportingFolderType = Guid.Empty;
			m_IDProjectContent = Guid.Empty;
			m_ProjectContentState = 0;
			m_IDProjectDescSharedString = Guid.Empty;

			// Setting the collections to null makes the next property read build a fresh
			// collection from the database.
			m_ReportingPOVs = null;
			m_ReportingFolderPrints = null;
			m_ReportingFolders = null;
			m_ReportingReports = null;
			m_ReportingFolderUserPermissions = null;
			m_ReportingFolderRoleSettings = null;
			m_ReportingFolderRolePermissions = null;
			m_ReportingFolderUserSettings = null;
		}

		/// <summary>
		/// Lazy loading is off for this type, which matches LoadLazy doing nothing beyond its
		/// IsValid check.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Copies one DataRow into the fields; the columns must be present in the row, since each
		/// is read by name.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDProjectLanguage, ChildOrder, the four flags, IDReportingFolderType and
			// ProjectContentState are read without a DBNull check, so the row is expected to hold
			// values for them.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// Nullable reference columns are read with an explicit DBNull check: DBNull becomes
			// Guid.Empty for IDs and null for strings.
			if (!(dr[MEMBER_IDREPORTINGPARENTFOLDER] is System.DBNull)) {
				m_IDReportingParentFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPARENTFOLDER].ToString());
			}
			else
			{
				m_IDReportingParentFolder = Guid.Empty;
			}
			if (!(dr[MEMBER_NAME] is System.DBNull)) {
				m_Name = (string)dr[MEMBER_NAME];
			}
			else
			{
				m_Name = null;
			}
			m_IDProjectLanguage = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLANGUAGE].ToString());

			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull)) {
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			}
			else
			{
				m_IDProjectNameSharedString = Guid.Empty;
			}
			if (!(dr[MEMBER_IDREPORTING] is System.DBNull)) {
				m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
			}
			else
			{
				m_IDReporting = Guid.Empty;
			}
			m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);

			if (!(dr[MEMBER_IDREPORTINGPOVAREABACKGROUND] is System.DBNull)) {
				m_IDReportingPOVAreaBackground = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOVAREABACKGROUND].ToString());
			}
			else
			{
				m_IDReportingPOVAreaBackground = Guid.Empty;
			}
			m_IsAdhoc = DWConvertion.ToBoolean(dr[MEMBER_ISADHOC]);

			m_IsListDependent = DWConvertion.ToBoolean(dr[MEMBER_ISLISTDEPENDENT]);

			m_IsPrivate = DWConvertion.ToBoolean(dr[MEMBER_ISPRIVATE]);

			m_IsTemplate = DWConvertion.ToBoolean(dr[MEMBER_ISTEMPLATE]);
			m_IDReportingFolderType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGFOLDERTYPE].ToString());

			if (!(dr[MEMBER_IDPROJECTCONTENT] is System.DBNull)) {
				m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			}
			else
			{
				m_IDProjectContent = Guid.Empty;
			}
			// Convert.ToInt32 throws on DBNull in the same way as ChildOrder above.
			m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);
			if (!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is System.DBNull)) {
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			}
			else
			{
				m_IDProjectDescSharedString = Guid.Empty;
			}
		}
		
		/// <summary>
		/// Writes each field into arr at the index of its column in dt. This is the reverse of
		/// RefreshMember: Guid.Empty goes out as DBNull.Value for the nullable reference IDs.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Every column must exist in dt. IndexOf returns -1 for a missing name, and the array
			// write then throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			if (m_IDReportingParentFolder == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTFOLDER)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTFOLDER)] = m_IDReportingParentFolder;			}
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// IDProjectLanguage and IDReportingFolderType are written as Guids even when empty,
			// matching RefreshMember, which reads them with no DBNull branch.
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLANGUAGE)] = m_IDProjectLanguage;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			if (m_IDProjectNameSharedString == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;			}
			if (m_IDReporting == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;			}
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
			if (m_IDReportingPOVAreaBackground == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVAREABACKGROUND)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVAREABACKGROUND)] = m_IDReportingPOVAreaBackground;			}
			arr[dt.Columns.IndexOf(MEMBER_ISADHOC)] = m_IsAdhoc;
			arr[dt.Columns.IndexOf(MEMBER_ISLISTDEPENDENT)] = m_IsListDependent;
			arr[dt.Columns.IndexOf(MEMBER_ISPRIVATE)] = m_IsPrivate;
			arr[dt.Columns.IndexOf(MEMBER_ISTEMPLATE)] = m_IsTemplate;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDERTYPE)] = m_IDReportingFolderType;
			if (m_IDProjectContent == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;			}
			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;
			if (m_IDProjectDescSharedString == Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = DBNull.Value;
			}
			else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;			}
		}

		/// <summary>
		/// No work to do after UpdateMember for this type.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Returns early for an invalid object; there is no lazy data to load, as
		/// SupportLazyLoading returns false.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid) return;
		}

		/// <summary>
		/// Unloads the lazy loaded members of the child collections when called recursively
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Without recursive, nothing is unloaded. With it, the request is passed to each child
			// collection that already exists.
			if (recursive)
			{
				if (m_ReportingPOVs != null) m_ReportingPOVs.UnloadLazyProperties(recursive);
				if (m_ReportingFolderPrints != null) m_ReportingFolderPrints.UnloadLazyProperties(recursive);
				if (m_ReportingFolders != null) m_ReportingFolders.UnloadLazyProperties(recursive);
				if (m_ReportingReports != null) m_ReportingReports.UnloadLazyProperties(recursive);
				if (m_ReportingFolderUserPermissions != null) m_ReportingFolderUserPermissions.UnloadLazyProperties(recursive);
				if (m_ReportingFolderRoleSettings != null) m_ReportingFolderRoleSettings.UnloadLazyProperties(recursive);
				if (m_ReportingFolderRolePermissions != null) m_ReportingFolderRolePermissions.UnloadLazyProperties(recursive);
				if (m_ReportingFolderUserSettings != null) m_ReportingFolderUserSettings.UnloadLazyProperties(recursive);
			}

		}
		
		/// <summary>
		/// Saves this folder and then its child collections. The first failure returns false at
		/// once, so later collections in the sequence are not saved. An invalid folder returns true
		/// without saving anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// The folder's own row is written only when it is checked out or new. An unchanged
				// folder skips its own Update, but its collections are still processed.
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
				// Prints are saved only on a recursive save, and only after the folder itself.
				if (recursive) {
					if (m_ReportingFolderPrints != null) {
						if  (!m_ReportingFolderPrints.UpdateChilds(recursive, throwException)) return false;
					}
				}

				// POVs and the user and role permission collections are saved on every call,
				// whether recursive or not.
				if (m_ReportingPOVs != null) {
					if  (!m_ReportingPOVs.UpdateChilds(recursive, throwException)) return false;
				}
				if (m_ReportingFolderUserPermissions != null) {
					if  (!m_ReportingFolderUserPermissions.UpdateChilds(recursive, throwException)) return false;
				}
				if (m_ReportingFolderRolePermissions != null) {
					if  (!m_ReportingFolderRolePermissions.UpdateChilds(recursive, throwException)) return false;
				}
				// Reports and subfolders are saved only on a recursive save, which passes
				// recursive down so that the whole subtree is written.
				if (recursive) {
					if (m_ReportingReports != null) {
						if  (!m_ReportingReports.UpdateChilds(recursive, throwException)) return false;
					}
					if (m_ReportingFolders != null) {
						if  (!m_ReportingFolders.UpdateChilds(recursive, throwException)) return false;
					}
				}

				// Role and user settings come last, after the reports and subfolders of a
				// recursive save.
				if (m_ReportingFolderRoleSettings != null) {
					if  (!m_ReportingFolderRoleSettings.UpdateChilds(recursive, throwException)) return false;
				}
				if (m_ReportingFolderUserSettings != null) {
					if  (!m_ReportingFolderUserSettings.UpdateChilds(recursive, throwException)) return false;
				}
			}
			return true;
		}

		#region Public Getter/Setter
		
		/// <summary>
		/// The ID - part of the primary key of the ReportingFolder instance.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		/// <summary>
		/// Created on first read from m_ID and cached in _id, so later changes to m_ID do not show
		/// up here.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				if (_id == null) {
					_id = new ObjectId(m_ID);
				}
				return _id;
			}
		}

        // Begin Factory
        public ReportingFolderHistories History
        {
            get
            {
              // A new history collection is created on every read and not cached, so each access
              // queries through the factory again.
              ReportingFolderHistories ret = Root().Factory.CreateReportingFolderHistories(Root(), this);
                return ret;
            }
        }
        // End Factory

		public Properties Properties {
			get {
				// Created on first read and bound to this folder through Init, then cached.
				// UpdateProperties writes it only after this has happened.
				if (m_Properties == null) {
					m_Properties = new Properties(Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}

		/// <summary>
		/// The IDReportingParentFolder of the ReportingFolder instance.
		/// </summary>
		public Guid IDReportingParentFolder
		{
			// Raw ID access. The setter changes only the ID and neither checks the root nor moves
			// the folder to another parent collection, unlike the ReportingParentFolder setter.
			get
			{
					OnAccess();
					return m_IDReportingParentFolder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_IDReportingParentFolder = value;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The Name of the ReportingFolder instance.
		/// </summary>
		public String Name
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
				if (CanChange())
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		


		
		
		/// <summary>
		/// Returns the field without OnAccess. The internal setter skips CanChange and SetChanged,
		/// so a change made through it is not marked as changed.
		/// </summary>
		public Guid ProjectLanguageID
		{
			get{ return m_IDProjectLanguage; }
            internal set { m_IDProjectLanguage = value; }
		}
		
		/// <summary>
		/// A required reference: an empty ID throws EmptyMemberPropertyException instead of
		/// returning null, unlike the optional references below.
		/// </summary>
		public ProjectLanguage ProjectLanguage
		{
			get
			{
				OnAccess();
				if (m_IDProjectLanguage != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDProjectLanguage);
					if (cachedObject is ProjectLanguage)
						return (ProjectLanguage)cachedObject;
					ProjectLanguages par = Root().Factory.CreateProjectLanguages(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDProjectLanguage.ToString().ToUpper() + "'");
					return par[m_IDProjectLanguage];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectLanguage");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					// Null throws, and an object from another root throws with both CosID values;
					// only a same-root language is stored.
					if (value != null)
					{
						if (Root() == value.Root()) 
							m_IDProjectLanguage = value.Identification();
						else 
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectLanguage");
					SetChanged();
				}
			}
		}
		

		
		/// <summary>
		/// The Description of the ReportingFolder instance.
		/// </summary>
		public String Description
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
				if (CanChange())
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		


		
		
		public Guid ProjectNameSharedStringID
		{
			get{ return m_IDProjectNameSharedString; }
            internal set { m_IDProjectNameSharedString = value; }
		}
		
		/// <summary>
		/// Optional reference: an empty ID returns null from the getter.
		/// </summary>
		public ProjectSharedString ProjectNameSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectNameSharedString != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (cachedObject is ProjectSharedString)
						return (ProjectSharedString)cachedObject;
					ProjectSharedStrings par = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
					return par[m_IDProjectNameSharedString];
				}
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					// Unlike the required references, a null value or an object from another root
					// does not throw here. It clears the ID to Guid.Empty, and SetChanged is still
					// called.
					if (value != null)
					{
						if (Root() == value.Root()) 
							m_IDProjectNameSharedString = value.Identification();
						else
							m_IDProjectNameSharedString = Guid.Empty;
					}
					else
						m_IDProjectNameSharedString = Guid.Empty;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The IDReporting of the ReportingFolder instance.
		/// </summary>
		public Guid IDReporting
		{
			get
			{
					OnAccess();
					return m_IDReporting;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_IDReporting = value;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The ChildOrder of the ReportingFolder instance.
		/// </summary>
		public double ChildOrder
		{
			get
			{
					OnAccess();
					return m_ChildOrder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		


		
		
		/// <summary>
		/// Same pattern as the other ID accessors: no OnAccess, and the internal setter skips
		/// change tracking.
		/// </summary>
		public Guid ReportingPOVAreaBackgroundID
		{
			get{ return m_IDReportingPOVAreaBackground; }
            internal set { m_IDReportingPOVAreaBackground = value; }
		}
		
		/// <summary>
		/// Optional reference: the cache is tried first, then a load filtered by ID, and null is
		/// returned when the ID is empty.
		/// </summary>
		public ReportingPOVAreaBackground ReportingPOVAreaBackground
		{
			get
			{
				OnAccess();
				if (m_IDReportingPOVAreaBackground != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDReportingPOVAreaBackground);
					if (cachedObject is ReportingPOVAreaBackground)
						return (ReportingPOVAreaBackground)cachedObject;
					ReportingPOVAreaBackgrounds par = Root().Factory.CreateReportingPOVAreaBackgrounds(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDReportingPOVAreaBackground.ToString().ToUpper() + "'");
					return par[m_IDReportingPOVAreaBackground];
				}
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					// As with the shared strings, a null value or an object from another root
					// quietly sets Guid.Empty.
					if (value != null)
					{
						if (Root() == value.Root()) 
							m_IDReportingPOVAreaBackground = value.Identification();
						else
							m_IDReportingPOVAreaBackground = Guid.Empty;
					}
					else
						m_IDReportingPOVAreaBackground = Guid.Empty;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The IsAdhoc of the ReportingFolder instance.
		/// </summary>
		public bool IsAdhoc
		{
			get
			{
					OnAccess();
					return m_IsAdhoc;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_IsAdhoc = value;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The IsListDependent of the ReportingFolder instance.
		/// </summary>
		public bool IsListDependent
		{
			get
			{
					OnAccess();
					return m_IsListDependent;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_IsListDependent = value;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The IsPrivate of the ReportingFolder instance.
		/// </summary>
		public bool IsPrivate
		{
			get
			{
					OnAccess();
					return m_IsPrivate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_IsPrivate = value;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The IsTemplate of the ReportingFolder instance.
		/// </summary>
		public bool IsTemplate
		{
			get
			{
					OnAccess();
					return m_IsTemplate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_IsTemplate = value;
					SetChanged();
				}
			}
		}
		



		
		/// <summary>
		/// The ReportingFolderTypeEnum of the ReportingFolder instance.
		/// </summary>
		public EReportingFolderType ReportingFolderTypeEnum
		{
			// Maps the stored type ID to the enum. Each public static field of
			// EReportingFolderType is scanned for an EnumMetaIdentificationAttribute whose ID
			// equals the upper-cased ID, and Unknown is returned when none matches.
			get
			{
				OnAccess();
				Type t = typeof(EReportingFolderType);
				foreach (System.Reflection.FieldInfo pi in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
				{
					object[] attributes = pi.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++)//have to check all custom attributes as required by System.Attribute
					{
						// A plain case-sensitive string compare against Guid.ToString().ToUpper(),
						// the hyphenated upper-case form. An attribute ID in any other form or
						// case never matches, and the getter then returns Unknown.
						if ((attributes[i].GetType() ==typeof(EnumMetaIdentificationAttribute)) && (m_IDReportingFolderType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attributes[i]).ID))
						{
							// For a static field, FieldInfo.GetValue ignores its argument, so
							// passing pi still returns the field's enum value.
							return (EReportingFolderType)pi.GetValue(pi);
						}
					}
				}
				return EReportingFolderType.Unknown;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				// This setter returns early when CanChange fails, like the other setters. A value without
				// the attribute leaves the ID unchanged and doesn't call SetChanged.
				if (!CanChange()) return;
				// The field is found by the value's name. An undefined numeric value or a
				// combination of flags turns into a name that no field has, so GetField returns
				// null.
				Type enumType = value.GetType();
				System.Reflection.FieldInfo pi = enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
				if (pi != null)
				{
					object[] attributes = pi.GetCustomAttributes(false);
					for (int i = 0; i < attributes.Length; i++)//have to check all custom attributes as required by System.Attribute
					{
						if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// new Guid throws FormatException if the attribute's ID is not a valid
							// Guid string.
							m_IDReportingFolderType = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}

		
		/// <summary>
		/// The internal setter changes the type ID without CanChange or SetChanged, like the other
		/// raw ID setters.
		/// </summary>
		public Guid ReportingFolderTypeID
		{
			get{ return m_IDReportingFolderType; }
            internal set { m_IDReportingFolderType = value; }
		}
		
		/// <summary>
		/// A required reference like ProjectLanguage: an empty ID throws
		/// EmptyMemberPropertyException, and the setter throws on null or on an object from another
		/// root.
		/// </summary>
		public ReportingFolderType ReportingFolderType
		{
			get
			{
				OnAccess();
				if (m_IDReportingFolderType != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDReportingFolderType);
					if (cachedObject is ReportingFolderType)
						return (ReportingFolderType)cachedObject;
					ReportingFolderTypes par = Root().Factory.CreateReportingFolderTypes(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDReportingFolderType.ToString().ToUpper() + "'");
					return par[m_IDReportingFolderType];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingFolderType");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root()) 
							m_IDReportingFolderType = value.Identification();
						else 
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ReportingFolderType");
					SetChanged();
				}
			}
		}
		


		
		
		public Guid ProjectContentID
		{
			get{ return m_IDProjectContent; }
            internal set { m_IDProjectContent = value; }
		}
		
		/// <summary>
		/// Optional reference: null for an empty ID. Its setter clears the ID on null or an object
		/// from another root, as the shared-string setters do.
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				OnAccess();
				if (m_IDProjectContent != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDProjectContent);
					if (cachedObject is ProjectContent)
						return (ProjectContent)cachedObject;
					ProjectContents par = Root().Factory.CreateProjectContents(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDProjectContent.ToString().ToUpper() + "'");
					return par[m_IDProjectContent];
				}
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root()) 
							m_IDProjectContent = value.Identification();
						else
							m_IDProjectContent = Guid.Empty;
					}
					else
						m_IDProjectContent = Guid.Empty;
					SetChanged();
				}
			}
		}
		


		
		/// <summary>
		/// The ProjectContentState of the ReportingFolder instance.
		/// </summary>
		public int ProjectContentState
		{
			// An integer column that RefreshMember reads without a DBNull check and UpdateMember
			// writes as is.
			get
			{
					OnAccess();
					return m_ProjectContentState;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					m_ProjectContentState = value;
					SetChanged();
				}
			}
		}
		


		
		
		public Guid ProjectDescSharedStringID
		{
			get{ return m_IDProjectDescSharedString; }
            internal set { m_IDProjectDescSharedString = value; }
		}
		
		/// <summary>
		/// The description counterpart of ProjectNameSharedString, with the same lookup and the
		/// same clear-to-empty rule on null or an object from another root.
		/// </summary>
		public ProjectSharedString ProjectDescSharedString
		{
			get
			{
				OnAccess();
				if (m_IDProjectDescSharedString != Guid.Empty) {
					ITreeBase cachedObject = Root().Cache.GetObject(m_IDProjectDescSharedString);
					if (cachedObject is ProjectSharedString)
						return (ProjectSharedString)cachedObject;
					ProjectSharedStrings par = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					par.Init(WC_PREFIX + "ID='" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
					return par[m_IDProjectDescSharedString];
				}
					return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange())
				{
					if (value != null)
					{
						if (Root() == value.Root()) 
							m_IDProjectDescSharedString = value.Identification();
						else
							m_IDProjectDescSharedString = Guid.Empty;
					}
					else
						m_IDProjectDescSharedString = Guid.Empty;
					SetChanged();
				}
			}
		}
		

		/// <summary>
		/// Child collections are created on first read, but only once the folder has a non-empty
		/// ID; before that they return null. The second Init argument is false for a new folder.
		/// </summary>
		public ReportingPOVs ReportingPOVs
		{
			get
			{
				if (m_ReportingPOVs == null && Identification() != Guid.Empty)
				{
					m_ReportingPOVs = Root().Factory.CreateReportingPOVs(this, IsReadOnly);
					m_ReportingPOVs.Init(WC_PREFIX + "IDReportingFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingPOVs;
			}
		}
		
		public ReportingFolderPrints ReportingFolderPrints
		{
			get
			{
				if (m_ReportingFolderPrints == null && Identification() != Guid.Empty)
				{
					m_ReportingFolderPrints = Root().Factory.CreateReportingFolderPrints(this, IsReadOnly);
					m_ReportingFolderPrints.Init(WC_PREFIX + "IDReportingFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingFolderPrints;
			}
		}
		
		/// <summary>
		/// Subfolders are the folders whose IDReportingParentFolder is this ID. The
		/// ReportingParentFolder setter assigns exactly this collection as a child folder's Parent.
		/// </summary>
		public ReportingFolders ReportingFolders
		{
			get
			{
				if (m_ReportingFolders == null && Identification() != Guid.Empty)
				{
					m_ReportingFolders = Root().Factory.CreateReportingFolders(this, IsReadOnly);
					m_ReportingFolders.Init(WC_PREFIX + "IDReportingParentFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingFolders;
			}
		}
		
		/// <summary>
		/// Reports are selected by the same IDReportingParentFolder column as the subfolders,
		/// filtered on this folder's ID.
		/// </summary>
		public ReportingReports ReportingReports
		{
			get
			{
				if (m_ReportingReports == null && Identification() != Guid.Empty)
				{
					m_ReportingReports = Root().Factory.CreateReportingReports(this, IsReadOnly);
					m_ReportingReports.Init(WC_PREFIX + "IDReportingParentFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReports;
			}
		}
		
		/// <summary>
		/// The four permission and setting collections all filter on IDFolderReport.
		/// GetUserPermissions narrows the same column to a single user.
		/// </summary>
		public ReportingFolderUserPermissions ReportingFolderUserPermissions
		{
			get
			{
				if (m_ReportingFolderUserPermissions == null && Identification() != Guid.Empty)
				{
					m_ReportingFolderUserPermissions = Root().Factory.CreateReportingFolderUserPermissions(this, IsReadOnly);
					m_ReportingFolderUserPermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingFolderUserPermissions;
			}
		}
		
		public ReportingFolderRoleSettings ReportingFolderRoleSettings
		{
			get
			{
				if (m_ReportingFolderRoleSettings == null && Identification() != Guid.Empty)
				{
					m_ReportingFolderRoleSettings = Root().Factory.CreateReportingFolderRoleSettings(this, IsReadOnly);
					m_ReportingFolderRoleSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingFolderRoleSettings;
			}
		}
		
		public ReportingFolderRolePermissions ReportingFolderRolePermissions
		{
			get
			{
				if (m_ReportingFolderRolePermissions == null && Identification() != Guid.Empty)
				{
					m_ReportingFolderRolePermissions = Root().Factory.CreateReportingFolderRolePermissions(this, IsReadOnly);
					m_ReportingFolderRolePermissions.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingFolderRolePermissions;
			}
		}
		
		public ReportingFolderUserSettings ReportingFolderUserSettings
		{
			get
			{
				if (m_ReportingFolderUserSettings == null && Identification() != Guid.Empty)
				{
					m_ReportingFolderUserSettings = Root().Factory.CreateReportingFolderUserSettings(this, IsReadOnly);
					m_ReportingFolderUserSettings.Init(WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingFolderUserSettings;
			}
		}
		
		
		#endregion
	}
}
