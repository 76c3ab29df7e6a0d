using System;
using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a folder in a report
	/// </summary>
	public class ReportingFolder : DataObjectBase
	{
		/// <summary>
		/// A folder is loaded from and saved to one row. Optional GUID references map between
		/// Guid.Empty and DBNull. Child collections are created lazily, and only once the folder
		/// has an ID.
		/// </summary>
		internal const string CLASSNAME = "ReportingFolder";
		internal const string OBJECT_TYPE = "ReportingFolder";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID						= "ID";
		internal const string MEMBER_IDREPORTINGPARENTFOLDER = "IDReportingParentFolder";
		internal const string MEMBER_NAME					= "Name";
		internal const string MEMBER_IDPROJECTLANGUAGE		= "IDProjectLanguage";
		internal const string MEMBER_DESCRIPTION			= "Description";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const string MEMBER_IDREPORTING				= "IDReporting";
		internal const string MEMBER_CHILDORDER				= "ChildOrder";
		internal const string MEMBER_IDREPORTINGPOVAREABACKGROUND = "IDReportingPOVAreaBackground";
		internal const string MEMBER_ISADHOC					= "IsAdhoc";
		internal const string MEMBER_ISLISTDEPENDENT			= "IsListDependent";
		internal const string MEMBER_ISPRIVATE				= "IsPrivate";
		internal const string MEMBER_ISTEMPLATE				= "IsTemplate";
		internal const string MEMBER_IDREPORTINGFOLDERTYPE = "IDReportingFolderType";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE		= "ProjectContentState";
		internal const string MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";

		private Properties m_Properties = null;
		private System.Guid m_ID;
		private System.Guid m_IDReportingParentFolder;
		private string m_Name = null;
		private System.Guid m_IDProjectLanguage;
		private string m_Description = null;
		private System.Guid m_IDProjectNameSharedString;
		private System.Guid m_IDReporting;
		private double m_ChildOrder;
		private System.Guid m_IDReportingPOVAreaBackground;
		private bool m_IsAdhoc;
		private bool m_IsListDependent;
		private bool m_IsPrivate;
		private bool m_IsTemplate;
		private System.Guid m_IDReportingFolderType;
		private System.Guid m_IDProjectContent;
		private int m_ProjectContentState;
		private System.Guid m_IDProjectDescSharedString;
		private ReportingReports m_ReportingReports = null;
		private ReportingFolders m_ReportingFolders = null;
		private ReportingPOVs m_ReportingPOVs = null;
		private ReportingFolderPrints m_ReportingFolderPrints = null;
		private ReportingFolderUserPermissions m_ReportingFolderUserPermissions = null;
		private ReportingFolderUserSettings m_ReportingFolderUserSettings = null;
		private ReportingFolderRolePermissions m_ReportingFolderRolePermissions = null;
		private ReportingFolderRoleSettings m_ReportingFolderRoleSettings = null;

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ID"/> member.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return ReportingFolder.MEMBER_ID;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.IDReportingParentFolder"/> member.
		/// </summary>
		public static string Property_IDReportingParentFolder
		{
			get
			{
				return ReportingFolder.MEMBER_IDREPORTINGPARENTFOLDER;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.Name"/> member.
		/// </summary>
		public static string Property_Name
		{
			get
			{
				return ReportingFolder.MEMBER_NAME;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ProjectLanguageID"/> member.
		/// </summary>
		public static string Property_IDProjectLanguage
		{
			get
			{
				return ReportingFolder.MEMBER_IDPROJECTLANGUAGE;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.Description"/> member.
		/// </summary>
		public static string Property_Description
		{
			get
			{
				return ReportingFolder.MEMBER_DESCRIPTION;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ProjectNameSharedStringID"/> member.
		/// </summary>
		public static string Property_IDProjectNameSharedString
		{
			get
			{
				return ReportingFolder.MEMBER_IDPROJECTNAMESHAREDSTRING;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.IDReporting"/> member.
		/// </summary>
		public static string Property_IDReporting
		{
			get
			{
				return ReportingFolder.MEMBER_IDREPORTING;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ChildOrder"/> member.
		/// </summary>
		public static string Property_ChildOrder
		{
			get
			{
				return ReportingFolder.MEMBER_CHILDORDER;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ReportingPOVAreaBackgroundID"/> member.
		/// </summary>
		public static string Property_IDReportingPOVAreaBackground
		{
			get
			{
				return ReportingFolder.MEMBER_IDREPORTINGPOVAREABACKGROUND;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.IsAdhoc"/> member.
		/// </summary>
		public static string Property_IsAdhoc
		{
			get
			{
				return ReportingFolder.MEMBER_ISADHOC;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.IsListDependent"/> member.
		/// </summary>
		public static string Property_IsListDependent
		{
			get
			{
				return ReportingFolder.MEMBER_ISLISTDEPENDENT;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.IsPrivate"/> member.
		/// </summary>
		public static string Property_IsPrivate
		{
			get
			{
				return ReportingFolder.MEMBER_ISPRIVATE;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.IsTemplate"/> member.
		/// </summary>
		public static string Property_IsTemplate
		{
			get
			{
				return ReportingFolder.MEMBER_ISTEMPLATE;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ReportingFolderTypeID"/> member.
		/// </summary>
		public static string Property_IDReportingFolderType
		{
			get
			{
				return ReportingFolder.MEMBER_IDREPORTINGFOLDERTYPE;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ProjectContentID"/> member.
		/// </summary>
		public static string Property_IDProjectContent
		{
			get
			{
				return ReportingFolder.MEMBER_IDPROJECTCONTENT;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ProjectContentState"/> member.
		/// </summary>
		public static string Property_ProjectContentState
		{
			get
			{
				return ReportingFolder.MEMBER_PROJECTCONTENTSTATE;
			}
		}

		/// <summary>
		/// Returns the name of the property identifing the <see cref="ReportingFolder.ProjectDescSharedStringID"/> member.
		/// </summary>
		public static string Property_IDProjectDescSharedString
		{
			get
			{
				return ReportingFolder.MEMBER_IDPROJECTDESCSHAREDSTRING;
			}
		}

		/// <summary>
		/// These are the columns RefreshMember reads and UpdateMember writes. A new column has to
		/// be added in all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection
			{
				MEMBER_ID, 
				MEMBER_IDREPORTINGPARENTFOLDER, 
				MEMBER_NAME, 
				MEMBER_IDPROJECTLANGUAGE, 
				MEMBER_DESCRIPTION, 
				MEMBER_IDPROJECTNAMESHAREDSTRING, 
				MEMBER_IDREPORTING, 
				MEMBER_CHILDORDER, 
				MEMBER_IDREPORTINGPOVAREABACKGROUND, 
				MEMBER_ISADHOC,
				MEMBER_ISLISTDEPENDENT,
				MEMBER_ISPRIVATE,
				MEMBER_ISTEMPLATE,
				MEMBER_IDREPORTINGFOLDERTYPE, 
				MEMBER_IDPROJECTCONTENT, 
				MEMBER_PROJECTCONTENTSTATE, 
				MEMBER_IDPROJECTDESCSHAREDSTRING
			};
		}

		#region Constructors
		/// <summary>
		/// Creates an instance of the ReportingFolder object
		/// </summary>
		/// <param name="Parent">Parent of the object.</param>
		/// <param name="ReadOnly">Sets the object to read-only.</param>
		protected internal ReportingFolder(DataCollectionBase Parent, bool ReadOnly)
			:
			base(Parent, ReadOnly)
		{
		}
		#endregion // Constructors

		#region Public functions


		/// <summary>
		/// Returns the object's unique identification.
		/// </summary>
		public override System.Guid Identification()
		{
			return this.m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return ReportingFolder.MEMBER_ID;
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
		/// Returns the identification name of the object. This name may not be unique.
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return this.m_Name;
		}

		/// <summary>
		/// Returns the object type as a string.
		/// </summary>
		public override string ObjectType()
		{
			return ReportingFolder.OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the object type of the object
		/// </summary>
		public static string ObjectName()
		{
			return ReportingFolder.OBJECT_TYPE;
		}

		#endregion // Public functions

		#region CRUD

		/// <summary>
		/// Updates member objects of this object.
		/// </summary>
		protected override void UpdateProperties()
		{
			if (this.m_Properties != null)
			{
				this.m_Properties.Update();
			}
		}

		/// <summary>
		/// Refresh child collections
		/// </summary>
		protected override void RefreshCollections()
		{
			// A folder without an ID has nothing to refresh. Only collections that were already
			// created are refreshed here; the others are built on their first access.
			if (this.ID == System.Guid.Empty)
			{
				return;
			}

			if (this.m_ReportingReports != null)
			{
				this.m_ReportingReports.ForceRefresh();
			}

			if (this.m_ReportingFolders != null)
			{
				this.m_ReportingFolders.ForceRefresh();
			}
			if (this.m_ReportingPOVs != null)
			{
				this.m_ReportingPOVs.ForceRefresh();
			}

			if (this.m_ReportingFolderPrints != null)
			{
				this.m_ReportingFolderPrints.ForceRefresh();
			}

			if (this.m_ReportingFolderUserPermissions != null)
			{
				this.m_ReportingFolderUserPermissions.ForceRefresh();
			}
			if (this.m_ReportingFolderUserSettings != null)
			{
				this.m_ReportingFolderUserSettings.ForceRefresh();
			}

			if (this.m_ReportingFolderRolePermissions != null)
			{
				this.m_ReportingFolderRolePermissions.ForceRefresh();
			}
			if (this.m_ReportingFolderRoleSettings != null)
			{
				this.m_ReportingFolderRoleSettings.ForceRefresh();
			}
		}
		#endregion // CRUD

		#region Helper functions

		/// <summary>
		/// Do we have to force a unique name on the top-level of this objects name.
		/// </summary>
		/// <returns>True if force a unique name</returns>
		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// Clears the contents of this instance.
		/// </summary>
        protected internal override void Clear()
		{
			// Child collections are set to null rather than emptied, so the next getter access
			// builds them again. m_ID, m_ChildOrder and m_Properties are not reset here.
			base.Clear();
			this.m_IDReportingParentFolder = System.Guid.Empty;
			this.m_Name = null;
			this.m_IDProjectLanguage = System.Guid.Empty;
			this.m_Description = null;
			this.m_IDProjectNameSharedString = System.Guid.Empty;
			this.m_IDReporting = System.Guid.Empty;
			this.m_IDReportingPOVAreaBackground = System.Guid.Empty;
			this.m_IsAdhoc = false;
			this.m_IsListDependent = false;
			this.m_IsPrivate = false;
			this.m_IsTemplate = false;
			this.m_IDReportingFolderType = System.Guid.Empty;
			this.m_IDProjectContent = System.Guid.Empty;
			this.m_ProjectContentState = 0;
			this.m_IDProjectDescSharedString = System.Guid.Empty;
			this.m_ReportingReports = null;
			this.m_ReportingFolders = null;
			this.m_ReportingPOVs = null;
			this.m_ReportingFolderPrints = null;
			this.m_ReportingFolderUserPermissions = null;
			this.m_ReportingFolderUserSettings = null;
			this.m_ReportingFolderRolePermissions = null;
			this.m_ReportingFolderRoleSettings = null;
		}

		/// <summary>
		/// Tells if the object supports lazy loading
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Refreshes the member variables of the object from the DataBase. This function is called from the Refresh() function.
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			// ID, IDProjectLanguage and IDReportingFolderType are read without a DBNull check, so
			// those columns must hold values.
			this.m_ID = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_ID].ToString());
			if (!(dr[ReportingFolder.MEMBER_IDREPORTINGPARENTFOLDER] is System.DBNull))
			{
				this.m_IDReportingParentFolder = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDREPORTINGPARENTFOLDER].ToString());
			}
			else
			{
				this.m_IDReportingParentFolder = System.Guid.Empty;
			}
			// A DBNull name or description loads as null, not as an empty string. UpdateMember
			// writes the field back as it is.
			if (!(dr[ReportingFolder.MEMBER_NAME] is System.DBNull))
			{
				this.m_Name = (string)dr[ReportingFolder.MEMBER_NAME];
			}
			else
			{
				this.m_Name = null;
			}
			this.m_IDProjectLanguage = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDPROJECTLANGUAGE].ToString());
			if (!(dr[ReportingFolder.MEMBER_DESCRIPTION] is System.DBNull))
			{
				this.m_Description = (string)dr[ReportingFolder.MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}
			if (!(dr[ReportingFolder.MEMBER_IDPROJECTNAMESHAREDSTRING] is System.DBNull))
			{
				this.m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			}
			else
			{
				this.m_IDProjectNameSharedString = System.Guid.Empty;
			}
			if (!(dr[ReportingFolder.MEMBER_IDREPORTING] is System.DBNull))
			{
				this.m_IDReporting = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDREPORTING].ToString());
			}
			else
			{
				this.m_IDReporting = System.Guid.Empty;
			}
			this.m_ChildOrder = System.Convert.ToDouble(dr[ReportingFolder.MEMBER_CHILDORDER]);
			if (!(dr[ReportingFolder.MEMBER_IDREPORTINGPOVAREABACKGROUND] is System.DBNull))
			{
				this.m_IDReportingPOVAreaBackground = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDREPORTINGPOVAREABACKGROUND].ToString());
			}
			else
			{
				this.m_IDReportingPOVAreaBackground = System.Guid.Empty;
			}
			this.m_IsAdhoc = DWConvertion.ToBoolean(dr[ReportingFolder.MEMBER_ISADHOC]);
			this.m_IsListDependent = DWConvertion.ToBoolean(dr[ReportingFolder.MEMBER_ISLISTDEPENDENT]);
			this.m_IsPrivate = DWConvertion.ToBoolean(dr[ReportingFolder.MEMBER_ISPRIVATE]);
			this.m_IsTemplate = DWConvertion.ToBoolean(dr[ReportingFolder.MEMBER_ISTEMPLATE]);
			this.m_IDReportingFolderType = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDREPORTINGFOLDERTYPE].ToString());
			if (!(dr[ReportingFolder.MEMBER_IDPROJECTCONTENT] is System.DBNull))
			{
				this.m_IDProjectContent = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDPROJECTCONTENT].ToString());
			}
			else
			{
				this.m_IDProjectContent = System.Guid.Empty;
			}
			this.m_ProjectContentState = System.Convert.ToInt32(dr[ReportingFolder.MEMBER_PROJECTCONTENTSTATE]);
			if (!(dr[ReportingFolder.MEMBER_IDPROJECTDESCSHAREDSTRING] is System.DBNull))
			{
				this.m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[ReportingFolder.MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			}
			else
			{
				this.m_IDProjectDescSharedString = System.Guid.Empty;
			}
		}

		/// <summary>
		/// Updates the database
		/// </summary>
		/// <param name="dt">Datatable</param>
		/// <param name="arr">Data array</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each slot is found by column name, so the column order in dt does not matter. Every
			// column named here must exist, though: IndexOf returns -1 for a missing column, and
			// the array write then throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_ID)] = this.m_ID;
			// Optional references are stored as DBNull when they are Guid.Empty, and RefreshMember
			// turns DBNull back into Guid.Empty, so an empty reference survives a save and reload.
			// IDProjectLanguage and IDReportingFolderType are always written as GUIDs.
			if (this.m_IDReportingParentFolder == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTINGPARENTFOLDER)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTINGPARENTFOLDER)] = this.m_IDReportingParentFolder;
			}
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTLANGUAGE)] = this.m_IDProjectLanguage;
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_DESCRIPTION)] = this.m_Description;
			if (this.m_IDProjectNameSharedString == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTNAMESHAREDSTRING)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTNAMESHAREDSTRING)] = this.m_IDProjectNameSharedString;
			}
			if (this.m_IDReporting == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTING)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTING)] = this.m_IDReporting;
			}
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_CHILDORDER)] = this.m_ChildOrder;
			if (this.m_IDReportingPOVAreaBackground == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTINGPOVAREABACKGROUND)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTINGPOVAREABACKGROUND)] = this.m_IDReportingPOVAreaBackground;
			}
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_ISADHOC)] = this.m_IsAdhoc;
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_ISLISTDEPENDENT)] = this.m_IsListDependent;
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_ISPRIVATE)] = this.m_IsPrivate;
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_ISTEMPLATE)] = this.m_IsTemplate;
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDREPORTINGFOLDERTYPE)] = this.m_IDReportingFolderType;
			if (this.m_IDProjectContent == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTCONTENT)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTCONTENT)] = this.m_IDProjectContent;
			}
			arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_PROJECTCONTENTSTATE)] = this.m_ProjectContentState;
			if (this.m_IDProjectDescSharedString == System.Guid.Empty)
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTDESCSHAREDSTRING)] = System.DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(ReportingFolder.MEMBER_IDPROJECTDESCSHAREDSTRING)] = this.m_IDProjectDescSharedString;
			}
		}

		/// <summary>
		/// Update member objects.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Loads properties that are loaded lazy
		/// </summary>
		/// <param name="dr">Datarow</param>
		/// <param name="refresh">True if it is refresh</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
			}
		}

		/// <summary>
		/// Frees unchanged lazy properties
		/// </summary>
		/// <param name="recursive">True to recursively free</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// SupportLazyLoading returns false, so this object has nothing of its own to unload.
			// Only child collections that are already loaded are asked to unload, and only when
			// recursive is true.
			if (recursive)
			{
				if (m_ReportingReports != null)
					m_ReportingReports.UnloadLazyProperties(true);
				if (m_ReportingFolders != null)
					m_ReportingFolders.UnloadLazyProperties(true);
				if (m_ReportingPOVs != null)
					m_ReportingPOVs.UnloadLazyProperties(true);
				if (m_ReportingFolderPrints != null)
					m_ReportingFolderPrints.UnloadLazyProperties(true);
				if (m_ReportingFolderUserPermissions != null)
					m_ReportingFolderUserPermissions.UnloadLazyProperties(true);
				if (m_ReportingFolderUserSettings != null)
					m_ReportingFolderUserSettings.UnloadLazyProperties(true);
				if (m_ReportingFolderRolePermissions != null)
					m_ReportingFolderRolePermissions.UnloadLazyProperties(true);
				if (m_ReportingFolderRoleSettings != null)
					m_ReportingFolderRoleSettings.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Saves this folder before any child collection, so children are written after the row
		/// they belong to. The folder itself is written only when it is checked out or new. Prints,
		/// reports and subfolders are saved only when recursive is true. POVs, user and role
		/// permissions and user and role settings are saved whenever they have been loaded, and
		/// they receive the recursive flag themselves. The first step that returns false stops the
		/// walk and the method returns false; steps already done are not undone here. An invalid
		/// object saves nothing and still returns true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// Save this object
				if (IsCheckedout || IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}
				if (recursive && m_ReportingFolderPrints != null)
					if (!m_ReportingFolderPrints.UpdateChilds(recursive, throwException))
						return false;
				if (m_ReportingPOVs != null)
					if (!m_ReportingPOVs.UpdateChilds(recursive, throwException))
						return false;
				if (m_ReportingFolderUserPermissions != null)
					if (!m_ReportingFolderUserPermissions.UpdateChilds(recursive, throwException))
						return false;
				if (m_ReportingFolderRolePermissions != null)
					if (!m_ReportingFolderRolePermissions.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_ReportingReports != null)
					if (!m_ReportingReports.UpdateChilds(recursive, throwException))
						return false;
				if (recursive && m_ReportingFolders != null)
					if (!m_ReportingFolders.UpdateChilds(recursive, throwException))
						return false;
				if (m_ReportingFolderRoleSettings != null)
					if (!m_ReportingFolderRoleSettings.UpdateChilds(recursive, throwException))
						return false;
				if (m_ReportingFolderUserSettings != null)
					if (!m_ReportingFolderUserSettings.UpdateChilds(recursive, throwException))
						return false;
			}
			return true;
		}
		#endregion // Helper functions

        /// <summary>
        /// This is the unique identification of this object. It is generated when the object is created and committed to the server.
        /// </summary>
        public System.Guid ID
        {
        	get { return this.m_ID; }
        }


		#region Get parents

        /// <summary>
        /// Returns the parent of the object.
        /// </summary>
        public ReportingFolders Parent
        {
        	get
        	{ 
				OnAccess();
				return (ReportingFolders)m_Parent; 
			}
        }

        /// <summary>
        /// Returns the history of the object.
        /// </summary>
        public ReportingFolderHistories History
        {
        	get
        	{ 
				// A new history collection is created on every access and is not cached on this
				// object.
				ReportingFolderHistories History;
				History = this.Root().Factory.CreateReportingFolderHistories(this.Root(), this);
				return History; 
			}
        }

        #endregion // Get parents


		#region Member variables

		/// <summary>
		/// Properties for this object. The property-object is used for getting and setting object related properties.
		/// </summary>
        public Properties Properties
        {
        	get
        	{
				// Created on first access. UpdateProperties saves it only if it has been created.
				if (this.m_Properties == null)
				{
					this.m_Properties = new Properties(this.Root());
					this.m_Properties.Init(this);
				}
				return this.m_Properties; 
			}
        }

		/// <summary>
		/// Identification of parent folder
		/// </summary>
        public System.Guid IDReportingParentFolder
        {
        	get
        	{ 
				OnAccess();
				return this.m_IDReportingParentFolder; 
			}
        	// All setters in this class follow this pattern. OnAccess runs only when the root
        	// allows setters to refresh members. The value is stored and marked changed only when
        	// CanChange(true) returns true; otherwise the assignment has no effect.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_IDReportingParentFolder = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Name of folder
		/// </summary>
        public string Name
        {
        	get
        	{ 
				OnAccess();
				return this.m_Name; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_Name = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Identification of language of content
		/// </summary>
        public System.Guid ProjectLanguageID
        {
        	// Returns the field without calling OnAccess. The other ...ID properties below follow
        	// the same rule.
        	get
        	{ 
				return this.m_IDProjectLanguage; 
			}
			// The internal setter skips CanChange and SetChanged, so an assignment here does not
			// mark the object changed. The same holds for the other internal ID setters.
			internal set
			{
				this.m_IDProjectLanguage = value;
			}
        }

		/// <summary>
		/// Returns the language of content object
		/// </summary>
        /// <exception cref="EmptyMemberPropertyException">Thrown when the member ProjectLanguage ID is empty.</exception>
        public ProjectLanguage ProjectLanguage
        {
        	// Checks the cache first, then builds a collection filtered on the ID. An empty ID is
        	// an error here and throws EmptyMemberPropertyException, while the shared string, POV
        	// background and content getters return null.
        	get
        	{ 
				OnAccess();
				if (m_IDProjectLanguage != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDProjectLanguage);
					if (obj is AlnoLix.Tree.ProjectLanguage)
					{
						return (AlnoLix.Tree.ProjectLanguage)obj;
					}

					AlnoLix.Tree.ProjectLanguages coll = this.Root().Factory.CreateProjectLanguages(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectLanguage.ToString().ToUpper() + "'");
					return coll[this.m_IDProjectLanguage];
				}

				throw new EmptyMemberPropertyException(
                    ObjectType(), 
                    Identification(), 
                    "ProjectLanguage");
			}
        	// Both null and an object from a different root throw, so the language can never be
        	// cleared through this property.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDProjectLanguage = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType(), 
								this.Root().CosID, 
								value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectLanguage");
					}
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Description of the folder
		/// </summary>
        public string Description
        {
        	get
        	{ 
				OnAccess();
				return this.m_Description; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_Description = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Identification of language of name
		/// </summary>
        public System.Guid ProjectNameSharedStringID
        {
        	get
        	{ 
				return this.m_IDProjectNameSharedString; 
			}
			internal set
			{
				this.m_IDProjectNameSharedString = value;
			}
        }

		/// <summary>
		/// Returns the language of name object
		/// </summary>
        public ProjectSharedString ProjectNameSharedString
        {
        	get
        	{ 
				OnAccess();
				if (m_IDProjectNameSharedString != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDProjectNameSharedString);
					if (obj is AlnoLix.Tree.ProjectSharedString)
					{
						return (AlnoLix.Tree.ProjectSharedString)obj;
					}

					AlnoLix.Tree.ProjectSharedStrings coll = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectNameSharedString.ToString().ToUpper() + "'");
					return coll[this.m_IDProjectNameSharedString];
				}

				return null; 
			}
        	// Unlike ProjectLanguage, a null value or an object from another root is not an error.
        	// The ID is reset to Guid.Empty and the object is still marked changed.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDProjectNameSharedString = value.Identification();
						}
						else
						{
							this.m_IDProjectNameSharedString = System.Guid.Empty;
						}
					}
					else
					{
						this.m_IDProjectNameSharedString = System.Guid.Empty;
					}
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Identification of report
		/// </summary>
        public System.Guid IDReporting
        {
        	get
        	{ 
				OnAccess();
				return this.m_IDReporting; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_IDReporting = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Order
		/// </summary>
        public double ChildOrder
        {
        	get
        	{ 
				OnAccess();
				return this.m_ChildOrder; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_ChildOrder = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Identification of POV Area Background
		/// </summary>
        public System.Guid ReportingPOVAreaBackgroundID
        {
        	get
        	{ 
				return this.m_IDReportingPOVAreaBackground; 
			}
			internal set
			{
				this.m_IDReportingPOVAreaBackground = value;
			}
        }

		/// <summary>
		/// Returns the POV Area Background object
		/// </summary>
        public ReportingPOVAreaBackground ReportingPOVAreaBackground
        {
        	get
        	{ 
				OnAccess();
				if (m_IDReportingPOVAreaBackground != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDReportingPOVAreaBackground);
					if (obj is AlnoLix.Tree.ReportingPOVAreaBackground)
					{
						return (AlnoLix.Tree.ReportingPOVAreaBackground)obj;
					}

					AlnoLix.Tree.ReportingPOVAreaBackgrounds coll = this.Root().Factory.CreateReportingPOVAreaBackgrounds(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReportingPOVAreaBackground.ToString().ToUpper() + "'");
					return coll[this.m_IDReportingPOVAreaBackground];
				}

				return null; 
			}
        	// Null or a foreign root clears the ID and still marks the object changed, as for
        	// ProjectNameSharedString.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDReportingPOVAreaBackground = value.Identification();
						}
						else
						{
							this.m_IDReportingPOVAreaBackground = System.Guid.Empty;
						}
					}
					else
					{
						this.m_IDReportingPOVAreaBackground = System.Guid.Empty;
					}
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Adhoc Folder
		/// </summary>
        public bool IsAdhoc
        {
        	get
        	{ 
				OnAccess();
				return this.m_IsAdhoc; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_IsAdhoc = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Listdependent
		/// </summary>
        public bool IsListDependent
        {
        	get
        	{ 
				OnAccess();
				return this.m_IsListDependent; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_IsListDependent = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Private
		/// </summary>
        public bool IsPrivate
        {
        	get
        	{ 
				OnAccess();
				return this.m_IsPrivate; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_IsPrivate = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Indicates if the folder is a template
		/// </summary>
        public bool IsTemplate
        {
        	get
        	{ 
				OnAccess();
				return this.m_IsTemplate; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_IsTemplate = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Gets or sets the <see cref="EReportingFolderType">EReportingFolderType</see> value of the property.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public EReportingFolderType ReportingFolderTypeEnum
        {
        	// Compares the stored folder type ID with the EnumMetaIdentificationAttribute on each
        	// public static field of EReportingFolderType. The stored ID is upper-cased first, so
        	// an attribute ID only matches when it is written in upper case. For example,
        	// 0f8fad5b-d9cb-469f-a165-70867728950e is compared as
        	// 0F8FAD5B-D9CB-469F-A165-70867728950E. An ID that no attribute carries yields
        	// EReportingFolderType.Unknown instead of an exception.
        	get
        	{ 
				OnAccess();
				System.Type enumType=typeof(EReportingFolderType);
				foreach(System.Reflection.FieldInfo fi in enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					object [] aclAttributes=fi.GetCustomAttributes(false);
					for(int i=0;i<aclAttributes.Length;i++)
					{
						if (aclAttributes[i].GetType()==typeof(EnumMetaIdentificationAttribute))
						{
							if(this.m_IDReportingFolderType.ToString().ToUpper()==((EnumMetaIdentificationAttribute)aclAttributes[i]).ID)
							{
								return (EReportingFolderType)fi.GetValue(fi);
							}
						}
					}
				}
				return EReportingFolderType.Unknown; 
			}
        	// Looks up the enum field named by value.ToString(). If there is no such field or it
        	// has no EnumMetaIdentificationAttribute, the ID and the change flag stay as they
        	// were. new Guid throws FormatException when the attribute ID is not a GUID string.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				System.Type enumType=value.GetType();
				System.Reflection.FieldInfo fi=enumType.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (fi!=null && CanChange(true))
				{
					object [] aclAttributes=fi.GetCustomAttributes(false);
					for(int i=0;i<aclAttributes.Length;i++)
					{
						if (aclAttributes[i].GetType()==typeof(EnumMetaIdentificationAttribute))
						{
							this.m_IDReportingFolderType = new System.Guid(((EnumMetaIdentificationAttribute)aclAttributes[i]).ID);
							SetChanged();
						}
					}
				}
			}
        }

		/// <summary>
		/// Identification of folder type
		/// </summary>
        public System.Guid ReportingFolderTypeID
        {
        	get
        	{ 
				return this.m_IDReportingFolderType; 
			}
			internal set
			{
				this.m_IDReportingFolderType = value;
			}
        }

		/// <summary>
		/// Returns the folder type object
		/// </summary>
        public ReportingFolderType ReportingFolderType
        {
        	// Like ProjectLanguage, an empty type ID throws instead of returning null.
        	get
        	{ 
				OnAccess();
				if (m_IDReportingFolderType != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDReportingFolderType);
					if (obj is AlnoLix.Tree.ReportingFolderType)
					{
						return (AlnoLix.Tree.ReportingFolderType)obj;
					}

					AlnoLix.Tree.ReportingFolderTypes coll = this.Root().Factory.CreateReportingFolderTypes(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReportingFolderType.ToString().ToUpper() + "'");
					return coll[this.m_IDReportingFolderType];
				}

				throw new EmptyMemberPropertyException(
                    ObjectType(), 
                    Identification(), 
                    "ReportingFolderType");
			}
        	// Null and a type from a different root both throw, matching the ProjectLanguage
        	// setter.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDReportingFolderType = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType(), 
								this.Root().CosID, 
								value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingFolderType");
					}
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Identification of report definition
		/// </summary>
        public System.Guid ProjectContentID
        {
        	get
        	{ 
				return this.m_IDProjectContent; 
			}
			internal set
			{
				this.m_IDProjectContent = value;
			}
        }

		/// <summary>
		/// Returns the report definition object
		/// </summary>
        public ProjectContent ProjectContent
        {
        	get
        	{ 
				OnAccess();
				if (m_IDProjectContent != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDProjectContent);
					if (obj is AlnoLix.Tree.ProjectContent)
					{
						return (AlnoLix.Tree.ProjectContent)obj;
					}

					AlnoLix.Tree.ProjectContents coll = this.Root().Factory.CreateProjectContents(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectContent.ToString().ToUpper() + "'");
					return coll[this.m_IDProjectContent];
				}

				return null; 
			}
        	// Null or a foreign root clears the ID and still marks the object changed, as for
        	// ProjectNameSharedString.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDProjectContent = value.Identification();
						}
						else
						{
							this.m_IDProjectContent = System.Guid.Empty;
						}
					}
					else
					{
						this.m_IDProjectContent = System.Guid.Empty;
					}
					SetChanged();
				}
			}
        }

		/// <summary>
		/// State of ProjectContent handling
		/// </summary>
        public int ProjectContentState
        {
        	get
        	{ 
				OnAccess();
				return this.m_ProjectContentState; 
			}
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					this.m_ProjectContentState = value;
					SetChanged();
				}
			}
        }

		/// <summary>
		/// Identification of language of description
		/// </summary>
        public System.Guid ProjectDescSharedStringID
        {
        	get
        	{ 
				return this.m_IDProjectDescSharedString; 
			}
			internal set
			{
				this.m_IDProjectDescSharedString = value;
			}
        }

		/// <summary>
		/// Returns the language of description object
		/// </summary>
        public ProjectSharedString ProjectDescSharedString
        {
        	get
        	{ 
				OnAccess();
				if (m_IDProjectDescSharedString != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDProjectDescSharedString);
					if (obj is AlnoLix.Tree.ProjectSharedString)
					{
						return (AlnoLix.Tree.ProjectSharedString)obj;
					}

					AlnoLix.Tree.ProjectSharedStrings coll = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProjectDescSharedString.ToString().ToUpper() + "'");
					return coll[this.m_IDProjectDescSharedString];
				}

				return null; 
			}
        	// Null or a foreign root clears the ID and still marks the object changed, as for
        	// ProjectNameSharedString.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDProjectDescSharedString = value.Identification();
						}
						else
						{
							this.m_IDProjectDescSharedString = System.Guid.Empty;
						}
					}
					else
					{
						this.m_IDProjectDescSharedString = System.Guid.Empty;
					}
					SetChanged();
				}
			}
        }


		#endregion // Member variables

		#region Collections

		/// <summary>
		/// Returns the child collection of reports.
		/// </summary>
        public ReportingReports ReportingReports
		{
			// The collection is created on first access and then kept; RefreshCollections
			// refreshes it and Clear drops it. While the folder has no ID the getter returns null.
			// The second Init argument is false for a new folder. The filter column differs by
			// collection: reports and subfolders use IDReportingParentFolder, POVs and prints use
			// IDReportingFolder, and permissions and settings use IDFolderReport.
			get
			{
				if (this.m_ReportingReports == null && Identification() != System.Guid.Empty)
				{
					this.m_ReportingReports = this.Root().Factory.CreateReportingReports(this, IsReadOnly);
					this.m_ReportingReports.Init(DataObjectBase.WC_PREFIX + "IDReportingParentFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ReportingReports;
			}
		}

		/// <summary>
		/// Returns the child collection of folders.
		/// </summary>
        public ReportingFolders ReportingFolders
		{
			get
			{
				if (this.m_ReportingFolders == null && this.Identification() != System.Guid.Empty)
				{
					this.m_ReportingFolders = this.Root().Factory.CreateReportingFolders(this, this.IsReadOnly);
					this.m_ReportingFolders.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ReportingFolder.Property_IDReportingParentFolder + "='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return this.m_ReportingFolders;
			}
		}

		/// <summary>
		/// Returns the child collection of POVs.
		/// </summary>
        public ReportingPOVs ReportingPOVs
		{
			get
			{
				if (this.m_ReportingPOVs == null && Identification() != System.Guid.Empty)
				{
					this.m_ReportingPOVs = this.Root().Factory.CreateReportingPOVs(this, IsReadOnly);
					this.m_ReportingPOVs.Init(DataObjectBase.WC_PREFIX + "IDReportingFolder='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ReportingPOVs;
			}
		}

		/// <summary>
		/// Returns the child collection of folder prints.
		/// </summary>
        public ReportingFolderPrints ReportingFolderPrints
		{
			get
			{
				if (this.m_ReportingFolderPrints == null && this.Identification() != System.Guid.Empty)
				{
					this.m_ReportingFolderPrints = this.Root().Factory.CreateReportingFolderPrints(this, this.IsReadOnly);
					this.m_ReportingFolderPrints.Init(DataObjectBase.WC_PREFIX + "IDReportingFolder='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return this.m_ReportingFolderPrints;
			}
		}

		/// <summary>
		/// Returns the child collection of user permissions.
		/// </summary>
        public ReportingFolderUserPermissions ReportingFolderUserPermissions
		{
			get
			{
				if (this.m_ReportingFolderUserPermissions == null && Identification() != System.Guid.Empty)
				{
					this.m_ReportingFolderUserPermissions = this.Root().Factory.CreateReportingFolderUserPermissions(this, IsReadOnly);
					this.m_ReportingFolderUserPermissions.Init(DataObjectBase.WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ReportingFolderUserPermissions;
			}
		}

		/// <summary>
		/// Returns the child collection of user settings.
		/// </summary>
        public ReportingFolderUserSettings ReportingFolderUserSettings
		{
			get
			{
				if (this.m_ReportingFolderUserSettings == null && Identification() != System.Guid.Empty)
				{
					this.m_ReportingFolderUserSettings = this.Root().Factory.CreateReportingFolderUserSettings(this, IsReadOnly);
					this.m_ReportingFolderUserSettings.Init(DataObjectBase.WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ReportingFolderUserSettings;
			}
		}

		/// <summary>
		/// Returns the child collection of role permissions.
		/// </summary>
        public ReportingFolderRolePermissions ReportingFolderRolePermissions
		{
			get
			{
				if (this.m_ReportingFolderRolePermissions == null && this.Identification() != System.Guid.Empty)
				{
					this.m_ReportingFolderRolePermissions = this.Root().Factory.CreateReportingFolderRolePermissions(this, this.IsReadOnly);
					this.m_ReportingFolderRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDFolderReport='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return this.m_ReportingFolderRolePermissions;
			}
		}

		/// <summary>
		/// Returns the child collection of role settings.
		/// </summary>
        public ReportingFolderRoleSettings ReportingFolderRoleSettings
		{
			get
			{
				if (this.m_ReportingFolderRoleSettings == null && Identification() != System.Guid.Empty)
				{
					this.m_ReportingFolderRoleSettings = this.Root().Factory.CreateReportingFolderRoleSettings(this, IsReadOnly);
					this.m_ReportingFolderRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ReportingFolderRoleSettings;
			}
		}
		#endregion // Collections

		#region SSO
        /// <summary>
        /// Returns all permissions for a specific User or Group. If the parameter 
        /// WhatIf is true, then it incorporates permissions from the specified Role.
        /// If the organization does not have roles enabled, the WhatIf parameter is unuseful.
        /// </summary>
        /// <param name="UserOrGroup">The <see cref="AuthorizationObject"/> object for which we want to know the Effective Permissions.</param>
        /// <param name="WhatIf">Sets wheter or not permissions from Role are incorporated. If EnableRole in
        /// requestheader is true, WhatIf parameter is unuseful (permissions from different Roles are
        /// incorporated in any case). Thus, a user has the union of all permissions on all his roles in any case.</param>
        /// <returns><see cref="Permissions"/> collection granted for the specified Group or User.</returns>
        public Permissions GetEffectivePermissions
            (AuthorizationObject UserOrGroup
            , bool WhatIf)
        {
            // A null user or group returns null, not an empty collection, so callers must check
            // for null.
            if (null == UserOrGroup)
                return null;

            String WhereClause = String.Empty;
            // The result collection is created with true as its second argument, whatever this
            // folder's own IsReadOnly is.
            Permissions effectiveCos = Root().Factory.CreatePermissions(this, true);

            DataTable dt = this.Root().Data.GetReportPermissions(
                Identification().ToString().ToUpper(),
                PermissionTypeID.ObjectPermission.ToString().ToUpper(),
                UserOrGroup.Identification().ToString().ToUpper(),
                WhatIf);

            // Each returned row adds one ID term, and terms are joined with " or ". Rows with IDs
            // A and B give WC_PREFIX + "ID='A' or " + WC_PREFIX + "ID='B'". IDs are upper-cased
            // like every other filter in this class. The using block disposes the table once the
            // clause is built.
            StringBuilder whc = new StringBuilder();
            using (dt)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    String wh = WC_PREFIX + ReportingFolder.Property_ID + "='" + dr[ReportingFolder.MEMBER_ID].ToString().ToUpper() + "'";

                    if (whc.Length > 0)
                    {
                        whc.Append(" or ");
                    }
                    whc.Append(wh);
                }
                WhereClause = whc.ToString();
            }

            // With no rows the clause is empty. "0=1" is false for every row, so a user or group
            // with no granted permissions gets an empty collection.
            if (WhereClause.Length <= 0)
            {
                WhereClause = "0=1"; // No members found.
            }

            effectiveCos.Init(WhereClause);
            return effectiveCos;
        }

        /// <summary>
        /// Returns all permissions for a specific User or Group. The permissions
        /// are granted to the specified Group or User by the specified Role.
        /// 
        /// If the organization does not have roles enabled, the method 
        /// <i>GetEffectivePermissions(AuthorizationObject UserOrGroup, Boolean WhatIf)</i> 
        /// should be used in order to retrieve the effective permissions. 
        /// </summary>
        /// <param name="Role">The role to include in the effective permissions analysis.</param>
        /// <param name="WhatIf">Sets wheter or not permissions from Role are incorporated. If EnableRole in
        /// requestheader is true, WhatIf parameter is unuseful (permissions from different Roles are
        /// incorporated in any case). Thus, a user has the union of all permissions on all his roles in any case.</param>
        /// <returns><see cref="Permissions"/> collection granted for the specified Group or User.</returns>
        public Permissions GetEffectivePermissions(ReportingRole Role, bool WhatIf)
        {
            if (null == Role)
                return null;

            String WhereClause = String.Empty;
            Permissions effectiveCos = Root().Factory.CreatePermissions(this, true);

            // The argument order differs from the user overload: here the role ID comes before the
            // permission type ID.
            DataTable dt = this.Root().Data.GetReportRolePermissions(
                Identification().ToString().ToUpper(),
                Role.Identification().ToString().ToUpper(),
                PermissionTypeID.ObjectPermission.ToString().ToUpper(),
                WhatIf);

            // Builds the same OR-joined ID clause as the user overload, with the same "0=1"
            // fallback when no row comes back.
            StringBuilder whc = new StringBuilder();
            using (dt)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    String wh = WC_PREFIX + ReportingFolder.Property_ID + "='" + dr[ReportingFolder.MEMBER_ID].ToString().ToUpper() + "'";

                    if (whc.Length > 0)
                    {
                        whc.Append(" or ");
                    }
                    whc.Append(wh);
                }
                WhereClause = whc.ToString();
            }

            if (WhereClause.Length <= 0)
            {
                WhereClause = "0=1"; // No members found.
            }

            effectiveCos.Init(WhereClause);
            return effectiveCos;
        }

        /// <summary>
        /// Returns the <i>ReportingFolderUserPermissions</i> collection for a specific Group.
        /// If no permissions are set for this specific object the return value will be
        /// an empty <i>ReportingFolderUserPermissions</i> collection. 
        /// </summary>
        /// <param name="User">The <i>AuthorizationObject</i>, either an User or a group, 
        /// ID to extract permissions for.</param>
        public ReportingFolderUserPermissions GetUserPermissions(AuthorizationObject User)
        {
            if (null == User)
                return null;

            // Builds a new collection on every call, filtered on both this folder and the given
            // authorization object. It is separate from the cached ReportingFolderUserPermissions
            // collection, and later changes to one are not seen in the other.
            ReportingFolderUserPermissions permCollection = Root().Factory.CreateReportingFolderUserPermissions(this, IsReadOnly);
            String strWh = "(" + WC_PREFIX + "IDFolderReport='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
            permCollection.Init(strWh);
            return permCollection;
        }

        /// <summary>
        /// Returns the <i>String</i> object for a setting that is inherited from parents in the hierarchy.
        /// Can also return null if no setting is found (empty str is a valid value).
        /// </summary>
        /// <param name="Source">The setting to look for inherited.</param>
        public String GetInheritedSetting(Setting Source)
        {

            // A null setting returns null, which is also the result when no setting is found, so
            // the two cases cannot be told apart. An empty string is a real value.
            if (null == Source)
                return null;

            string ret = this.Root().Data.GetReportSetting(
                Identification().ToString().ToUpper(),
                Source.Identification().ToString().ToUpper());

            return ret;
        }
        /// <summary>
        /// Returns whether a permission is inherited from parents in the hierarchy.
        /// Returns false if no permission is given.
        /// </summary>
        /// <param name="Source">The permission to look for inherited.</param>
        public Boolean GetInheritedPermission(Permission Source)
        {

            // A null permission returns false, which is also the result when the permission is not
            // granted.
            if (null == Source)
                return false;

            Boolean ret = this.Root().Data.HasReportPermission(
                Identification().ToString().ToUpper(),
                Source.Identification().ToString().ToUpper());

            return ret;
        }
        /// <summary>
        /// Returns whether a permission is inherited from parents in the hierarchy.
        /// </summary>
        /// <param name="PermissionID">The permission ID to look for inherited.</param>
        public Boolean GetInheritedPermission(System.Guid PermissionID)
        {
            Boolean ret = this.Root().Data.HasReportPermission(
                Identification().ToString().ToUpper(),
                PermissionID.ToString().ToUpper());
            return ret;
        }
        #endregion // SSO


		#region Relations

        /// <summary>
        /// Returns the ReportingParentFolder object that this ReportingFolder object references.
		/// Returns null if no parent folder is set. Setting null throws DWCoreEmptyArgumentException.
        /// </summary>
        public ReportingFolder ReportingParentFolder
        {
        	// Unlike most getters here, this one does not call OnAccess and uses the parent ID
        	// currently held. It checks the root cache first; on a miss it builds a collection
        	// filtered on that ID and returns the indexer result.
        	get
        	{ 
				if (m_IDReportingParentFolder != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDReportingParentFolder);
					if (obj is AlnoLix.Tree.ReportingFolder)
					{
						return (AlnoLix.Tree.ReportingFolder)obj;
					}

					AlnoLix.Tree.ReportingFolders coll = this.Root().Factory.CreateReportingFolders(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + AlnoLix.Tree.ReportingFolder.Property_ID + "='" + this.m_IDReportingParentFolder.ToString().ToUpper() + "'");
					return coll[this.m_IDReportingParentFolder];
				}
				return null;
			}
        	// A null value throws, so this setter cannot move a folder to the top level. Assigning
        	// Guid.Empty to IDReportingParentFolder does that, and UpdateMember then stores
        	// DBNull. A folder from a different root throws InconsistentMemberPropertyException.
        	set
        	{ 
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDReportingParentFolder = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(
								InconsistentMemberPropertyException.Property.Root,
								this.ObjectType(), 
								this.Root().CosID, 
								value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingParentFolder");
					}
					SetChanged();
				}
			}
        }

        /// <summary>
        /// Returns the Reporting object that this ReportingFolder object references.
        /// </summary>
        public Reporting Reporting
        {
        	// Read-only relation that does not call OnAccess. The reference is changed through
        	// IDReporting; an empty ID returns null.
        	get
        	{ 
				if (m_IDReporting != System.Guid.Empty)
				{
					// Fetch from Cache.
					ITreeBase obj = this.Root().Cache.GetObject(this.m_IDReporting);
					if (obj is AlnoLix.Tree.Reporting)
					{
						return (AlnoLix.Tree.Reporting)obj;
					}

					AlnoLix.Tree.Reportings coll = this.Root().Factory.CreateReportings(null, this.IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDReporting.ToString().ToUpper() + "'");
					return coll[this.m_IDReporting];
				}

				return null; 
			}
        }


		#endregion // Relations
	}
}
