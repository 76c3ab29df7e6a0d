/*
 * Holds one report record in memory and moves it between database rows and typed fields.
 * RefreshMember copies a DataRow into the private fields, and UpdateMember writes those fields
 * back into a row array for saving. LoadLazy fills seven large text and byte columns only when
 * they are first needed, and FreeUnchangedLazyProperties drops them again. Public getters call
 * OnAccess before they read, and setters go through CanChange and SetChanged. Guid references are
 * resolved through the root cache first and then through a one-row filtered collection. Child
 * collections are built on first access and are saved in a fixed order by
 * UpdateWithChildCollections.
 */
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
	using ApplicationContext = global::ZalneZa.Common.Application.ApplicationContext;
	using Oid = global::ZalneZa.Common.ObjectId;
	using IDWCoreDataObject = AlnoLix.ServerAPI.Database.IDWCoreDataObject;

	using DWConvertion = AlnoLix.Tools.DWConvertion;
	using DWCoreEmptyArgumentException = AlnoLix.Tools.DWCoreEmptyArgumentException;

	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Data;
	using System.Reflection;
	using System.Text;

	/// <summary>
	/// Class which represents the interface to the server-side ReportingReport object (Business Object / Data Transfer Object).
	/// </summary>
	public class ReportingReport : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingReport";

		#region Exported constants

		#region Exported constants for object properties

		/// <summary>
		/// ObjectType and ObjectName both return this value, and Recreate passes it to SelectBlanco
		/// to get a table with this type's column layout.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingReport";
		/// <summary>
		/// IsSsoMember returns this flag, so the type always reports itself as not SSO-related.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// Each MEMBER_ constant is a column name. RefreshMember and LoadLazy use it as a DataRow
		/// index, UpdateMember uses it as a DataTable column name, and the lookups use it inside
		/// filter strings. Renaming one breaks all of these mappings together.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDREPORTINGPARENTFOLDER = "IDReportingParentFolder";
		internal const string MEMBER_IDPROJECTNAMESHAREDSTRING = "IDProjectNameSharedString";
		internal const string MEMBER_IDREPORTINGREPORTTYPE = "IDReportingReportType";
		internal const string MEMBER_IDPROJECTLANGUAGEDEFAULT = "IDProjectLanguageDefault";
		internal const string MEMBER_IDPROJECTSHAREDMEDIA = "IDProjectSharedMedia";
		internal const string MEMBER_IDREPORTINGPOVAREABACKGROUND = "IDReportingPOVAreaBackground";
		internal const string MEMBER_REPORTSTREAM = "ReportStream";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		internal const string MEMBER_KEYSTREAM = "KeyStream";
		internal const string MEMBER_FILESTREAM = "FileStream";
		internal const string MEMBER_XMLREPORT = "XMLReport";
		internal const string MEMBER_IDXMLREPORTDEFINITION = "IDXMLReportDefinition";
		internal const string MEMBER_XMLOBJECTREF = "XMLObjectRef";
		internal const string MEMBER_IDXMLOBJECTDEFINITION = "IDXMLObjectDefinition";
		internal const string MEMBER_IDLINKEDREPORT = "IDLinkedReport";
		internal const string MEMBER_OLDNAME = "OldName";
		internal const string MEMBER_IDREPORTTEMPLATE = "IDReportTemplate";
		internal const string MEMBER_XMLCONTEXT = "XMLContext";
		internal const string MEMBER_IDXMLCONTEXTDEFINITION = "IDXMLContextDefinition";
		internal const string MEMBER_XMLTEMPLATE = "XMLTemplate";
		internal const string MEMBER_IDXMLTEMPLATEDEFINITION = "IDXMLTemplateDefinition";
		internal const string MEMBER_XMLTEMPLATECONTEXT = "XMLTemplateContext";
		internal const string MEMBER_IDXMLTEMPLATECONTEXTDEF = "IDXMLTemplateContextDef";
		internal const string MEMBER_IDPROJECTCONTENT = "IDProjectContent";
		internal const string MEMBER_PROJECTCONTENTSTATE = "ProjectContentState";
		internal const string MEMBER_IDPROJECTDESCSHAREDSTRING = "IDProjectDescSharedString";

		#endregion Exported constants for object properties

		#endregion Exported constants

		/// <summary>
		/// The Oid getter builds this from m_ID on its first read and reuses it on every later
		/// read.
		/// </summary>
		private Oid _id;
		/// <summary>
		/// Created and initialised on the first read of Properties. UpdateProperties updates it
		/// only once it exists.
		/// </summary>
		Properties m_Properties;

		/// <summary>
		/// Identity of this report. While it is Guid.Empty, every child collection getter returns
		/// null and RefreshCollections returns at once.
		/// </summary>
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private Guid m_IDReportingParentFolder;
		private Guid m_IDProjectNameSharedString;
		private Guid m_IDReportingReportType;
		private Guid m_IDProjectLanguageDefault;
		private Guid m_IDProjectSharedMedia;
		private Guid m_IDReportingPOVAreaBackground;
		/// <summary>
		/// Unlike KeyStream and FileStream, this byte column is read eagerly in RefreshMember and
		/// has no lazy or changed flag.
		/// </summary>
		private Byte[] m_ReportStream;
		private double m_ChildOrder;
		/// <summary>
		/// Each lazy column has two flags. The _Lazy_ flag becomes true once the value has been
		/// loaded or assigned. The _Changed_ flag becomes true only through the public setter and
		/// is cleared by UpdateMemberFinished or by a reload in LoadLazy.
		/// FreeUnchangedLazyProperties releases a value only when it is loaded and unchanged.
		/// </summary>
		private Byte[] m_KeyStream;
		private bool m_Lazy_KeyStream;
		private bool m_Changed_KeyStream;
		private Byte[] m_FileStream;
		private bool m_Lazy_FileStream;
		private bool m_Changed_FileStream;
		private string m_XMLReport;
		private bool m_Lazy_XMLReport;
		private bool m_Changed_XMLReport;
		private Guid m_IDXMLReportDefinition;
		private string m_XMLObjectRef;
		private bool m_Lazy_XMLObjectRef;
		private bool m_Changed_XMLObjectRef;
		private Guid m_IDXMLObjectDefinition;
		private Guid m_IDLinkedReport;
		private string m_OldName;
		private Guid m_IDReportTemplate;
		private string m_XMLContext;
		private bool m_Lazy_XMLContext;
		private bool m_Changed_XMLContext;
		private Guid m_IDXMLContextDefinition;
		private string m_XMLTemplate;
		private bool m_Lazy_XMLTemplate;
		private bool m_Changed_XMLTemplate;
		private Guid m_IDXMLTemplateDefinition;
		private string m_XMLTemplateContext;
		private bool m_Lazy_XMLTemplateContext;
		private bool m_Changed_XMLTemplateContext;
		private Guid m_IDXMLTemplateContextDef;
		private Guid m_IDProjectContent;
		/// <summary>
		/// RefreshMember reads this column with Convert.ToInt32 and no DBNull check, so the column
		/// must always hold a value.
		/// </summary>
		private int m_ProjectContentState;
		private Guid m_IDProjectDescSharedString;

		/// <summary>
		/// These nine child collections stay null until their getters first run. Clear sets them
		/// back to null, and RefreshCollections, FreeUnchangedLazyProperties and
		/// UpdateWithChildCollections only touch the ones that exist.
		/// </summary>
		private ReportingReportVariables m_ReportingReportVariables;
		private ReportingReportPrints m_ReportingReportPrints;
		private ReportingBookReports m_ReportingBookReports;
		private ReportingBookReportActions m_ReportingBookReportActions;
		private ReportingReportScripts m_ReportingReportScripts;
		private ReportingReportUserPermissions m_ReportingReportUserPermissions;
		private ReportingReportRoleSettings m_ReportingReportRoleSettings;
		private ReportingReportRolePermissions m_ReportingReportRolePermissions;
		private ReportingReportUserSettings m_ReportingReportUserSettings;

        /// <summary>
        /// Get the Authorization for a specified user.
        /// </summary>
        /// <param name="userOrGroup">User or group to get the Authorization for.</param>
        /// <param name="whatIf">
        /// User what-if role? This means the permissions are queried for a user
        /// with the roles of the passed user/group (could be user only, could be user and group).
        /// </param>
        /// <returns>Edit-able Permissions object.</returns>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {
            #region Input validation

            // A null user or group yields null rather than an empty Permissions object, so callers
            // must check the result.
            if (userOrGroup == null)
            {
                return null;
            }

            #endregion

            // The root factory creates the Permissions object for this report. It holds nothing
            // until the Init call below gives it the filter built from the query result.
            var permissions = this.Root()
                .Factory.CreatePermissions(this, true);

            IDWCoreDataObject databaseObject = Root().Data;

            // The report id, the object-permission type id and the user or group id are all sent
            // as upper-cased Guid strings, and whatIf is passed on unchanged. The using block
            // disposes the table only after the filter string has been built from it.
            using (DataTable dt = databaseObject.GetReportPermissions(
                Identification().ToString().ToUpper(),
                PermissionTypeID.ObjectPermission.ToString().ToUpper(),
                userOrGroup.Identification().ToString().ToUpper(),
                whatIf))
            {
                StringBuilder sbFilter = new StringBuilder();

                // Each returned row adds one equality term on ID, and terms are joined with " or
                // ". For example, rows with ids a and b give WC_PREFIX + "ID='A' or " + WC_PREFIX
                // + "ID='B'". A duplicate row only repeats a term, which does not change the
                // result of an or.
                foreach (DataRow row in dt.Rows)
                {
                    string perID = DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID +
                        "='" + row[ReportingReport.MEMBER_ID].ToString().ToUpper() + "'";

                    if (sbFilter.Length > 0)
                    {
                        sbFilter.Append(" or ");
                    }
                    sbFilter.Append(perID);
                }

                string permissionsObjectFilter = sbFilter.ToString();

                // When no rows came back, the filter is replaced by "0=1", a condition that no row
                // can satisfy. The Permissions object is then initialised to match nothing.
                if (permissionsObjectFilter.Length <= 0)
                {
                    permissionsObjectFilter = "0=1";
                }

                permissions.Init(permissionsObjectFilter);
            }
            
            return permissions;
        }

        /// <summary>
        /// Get the Authorization for a specified <see cref="ReportingRole"/>.
        /// </summary>
        /// <param name="role"><see cref="ReportingRole"/> to get the Authorization for.</param>
        /// <param name="whatIf">
        /// User what-if role? This means the permissions are queried for a user
        /// with the roles of the passed user/group (could be user only, could be user and group).
        /// </param>
        /// <returns>Edit-able Permissions object.</returns>
        public Permissions GetEffectivePermissions(ReportingRole role, bool whatIf)
        {
            #region Input validation

            // A null role yields null, the same as the user overload.
            if (role == null)
            {
                return null;
            }

            #endregion

            Permissions permissions = this.Root()
                .Factory.CreatePermissions(this, true);
            IDWCoreDataObject databaseObject = this.Root().Data;

            // The argument order differs from the user overload: here the role id comes second and
            // the permission type id third. Keep this order if the data call changes.
            using (DataTable dt = databaseObject.GetReportRolePermissions(
                this.Identification().ToString().ToUpper(),
                role.Identification().ToString().ToUpper(),
                PermissionTypeID.ObjectPermission.ToString().ToUpper(),
                whatIf))
            {
                // The filter is built exactly as in the user overload: one ID term per row, joined
                // by " or ", with "0=1" when no rows are returned.
                StringBuilder sbFilter = new StringBuilder();

                foreach (DataRow row in dt.Rows)
                {
                    string perID = DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID +
                        "='" + row[ReportingReport.MEMBER_ID].ToString().ToUpper() + "'";

                    if (sbFilter.Length > 0)
                    {
                        sbFilter.Append(" or ");
                    }
                    sbFilter.Append(perID);
                }

                string permissionsObjectFilter = sbFilter.ToString();

                if (permissionsObjectFilter.Length <= 0)
                {
                    permissionsObjectFilter = "0=1";
                }

                permissions.Init(permissionsObjectFilter);
            }

            return permissions;
        }

		/// <summary>
		/// Get the <see cref="ReportingReportUserPermissions"/> object for a specific user.
		/// </summary>
		/// <param name="user">User to get the <see cref="ReportingReportUserPermissions"/> object for.</param>
		/// <returns>Collection object containing the user's Permissions object.</returns>
		public ReportingReportUserPermissions GetUserPermissions(AuthorizationObject user)
		{
			#region Input validation

			// A null user returns null instead of an empty collection.
			if (user == null)
			{
				return null;
			}

			#endregion

            // The collection is created for this report with its read-only flag. It is not stored
            // in m_ReportingReportUserPermissions, so each call returns a new object.
            ReportingReportUserPermissions userPermissions = this.Root()
                .Factory
                .CreateReportingReportUserPermissions(this, IsReadOnly);

			// Example filter: "(" + WC_PREFIX + "IDFolderReport='R') and (" + WC_PREFIX +
			// "IDAuthorizationObject='U')", where R and U are the upper-cased report and user ids.
			// Report permissions are matched through the IDFolderReport column, the same column
			// the ReportingReportUserPermissions property uses.
			string initStr = "(" + DataObjectBase.WC_PREFIX + "IDFolderReport" +
				"='" + Identification().ToString().ToUpper() + "') and (" + DataObjectBase.WC_PREFIX +
				"IDAuthorizationObject" + "='" +
				user.Identification().ToString().ToUpper() + "')";
			userPermissions.Init(initStr);

			return userPermissions;
		}

		/// <summary>
		/// Get the inherited setting from this objects parent.
		/// </summary>
		/// <param name="source">Setting object to get the actual setting for.</param>
		/// <returns>Actual setting of the passed setting.</returns>
		public string GetInheritedSetting(Setting source)
		{
			#region Input validation

			// A null setting returns null, so a null result can mean either no argument or
			// whatever the data layer returns for no value.
			if (source == null)
			{
				return null;
			}

			#endregion

			// The data layer works out the inherited setting from the upper-cased report and
			// setting ids, and its answer is returned unchanged.
			return this.Root().Data.GetReportSetting(
				this.Identification().ToString().ToUpper(), 
				source.Identification().ToString().ToUpper());
		}

		/// <summary>
		/// Get the inherited permission from this objects parent.
		/// </summary>
		/// <param name="source">Permission object to get the actual permission for.</param>
		/// <returns>Actual setting of the passed permission.</returns>
		public bool GetInheritedPermission(Permission source)
		{
			#region Input validation

			// A null permission returns false, so the caller cannot tell a missing argument from a
			// denied permission.
			if (source == null)
			{
				return false;
			}

			#endregion

			return this.Root().Data.HasReportPermission(
				this.Identification().ToString().ToUpper(),
				source.Identification().ToString().ToUpper());
		}

		/// <summary>
		/// Get the inherited permission from this objects parent.
		/// </summary>
		/// <param name="permissionID"><see cref="Guid"/> of permission.</param>
		/// <returns>Actual setting of the passed permission.</returns>
		public bool GetInheritedPermission(Guid permissionID)
		{
			// This does the same query as the Permission overload but takes the permission id
			// directly, so there is no null check.
			return this.Root().Data.HasReportPermission(
				this.Identification().ToString().ToUpper(),
				permissionID.ToString().ToUpper());
		}


        /// <summary>
        /// Gets all the dependend <see cref="ReportingReport"/> ids (identifications).
        /// </summary>
        /// <returns>A list containing ids of dependent <see cref="ReportingReport"/>.</returns>
        public IEnumerable<string> GetDependentReportIDs()
		{
			// Unlike the permission queries, this passes the Guid itself rather than an
			// upper-cased string, and returns the data layer's sequence unchanged.
			return this.Root().Data.GetDependentReportIDs(Identification());
		}

        /// <summary>
        /// Gets all dependently linked <see cref="ReportingReport"/>s.
        /// </summary>
        /// <param name="onlyLoaded">Should only load dependent reports which are loaded (in memory)?</param>
        /// <returns>A list containing dependent <see cref="ReportingReport"/>s.</returns>
        public IEnumerable<ReportingReport> GetDependentReports(bool onlyLoaded)
		{
		    // This method is an iterator, so no query runs until the caller enumerates it, and
		    // every new enumeration asks the data layer for the ids again.
		    foreach (string reportID in GetDependentReportIDs())
		    {
                // The cache is checked first. The as cast gives null both when nothing is cached
                // and when the cached object is not a report, and both cases go to the else
                // branch.
                ReportingReport report = Root().Cache.GetObject(DWConvertion.ToGuid(reportID)) as ReportingReport;
                if (report != null)
                {
                    yield return report;
                }
                else
                {
                    // A report missing from the cache is loaded only when onlyLoaded is false.
                    // With onlyLoaded true it is skipped, so the result may hold fewer reports
                    // than GetDependentReportIDs returns.
                    if (!onlyLoaded)
                    {
                        // The id is used as the data layer returned it, without upper-casing,
                        // unlike the other filters built in this class.
                        string filter = DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID + "='" + reportID + "'";
                        ReportingReports resultTmp = this.Root().Factory.CreateReportingReports(this.Root(), IsReadOnly);
                        resultTmp.Init(filter);

                        // Whatever the one-id filtered collection holds is yielded, so an id with
                        // no matching row yields nothing and the loop goes on to the next id.
                        foreach (ReportingReport result in resultTmp)
                        {
                            yield return result;
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Gets all the dependent <see cref="BookReport"/> ids (identifications).
        /// </summary>
        /// <returns>A list containing ids of dependent <see cref="BookReport"/>.</returns>
        public IEnumerable<string> GetDependentBookIDs()
		{
			// Returns the data layer's book ids for this report without changing them.
			return this.Root().Data.GetDependentBookIDs(Identification());
		}

		/// <summary>
		/// Gets all dependently linked schedules (ReportingSchedulerJob).
		/// </summary>
		/// <returns>A collection containing dependent ReportingSchedulerJob ids.</returns>
		public IEnumerable<string> GetDependentScheduleIDs()
		{
			// Returns the data layer's scheduler job ids for this report without changing them.
			return this.Root().Data.GetDependentScheduleIDsForReport(Identification());
		}

        /// <summary>
        /// Selects all the <see cref="ReportingReportVariables"/> objects which fullfill the passed filter.
        /// </summary>
        /// <param name="filters">Filters for <see cref="ReportingReportVariables"/>.</param>
        /// <returns>A collection of <see cref="ReportingReportVariables"/> which fulfills the passed filter. This might not be complete!</returns>
        public ReportingReportVariables SelectReportingReportVariables(SelectionFilters filters)
		{
			// Both a null filters object and one whose ToString is empty mean "no filter".
			string filter = string.Empty;

			if (filters != null)
			{
				filter = filters.ToString();
			}

			if (filter.Length <= 0)
			{
				// With no filter, the cached child collection is returned, which is null while
				// this report has no id.
				return ReportingReportVariables;
			}

            // A filtered result is a new collection with no parent and the read-only flag false,
            // whatever this report's IsReadOnly is. It is never stored in
            // m_ReportingReportVariables.
            ReportingReportVariables tmp = this.Root().Factory.CreateReportingReportVariables(null, false);

			// The caller's filter is wrapped in parentheses after AND. For example, "X or Y"
			// becomes WC_PREFIX + "IDReportingReport='R' AND (X or Y)", so an or in the caller's
			// filter cannot match variables of other reports.
			string wcFilter = DataObjectBase.WC_PREFIX + "IDReportingReport" +
				"='" + Identification().ToString().ToUpper() + "'";

			tmp.Init(wcFilter + " AND (" + filter + ")");
			return tmp;
		}

		/// <summary>
		/// Recreates the object and calls UpdateWithChildCollections.
		/// </summary>
		/// <returns>RedissociatedEntity.</returns>
		protected ReportingReport Recreate()
		{
			// This object is removed from the root cache before the factory builds a replacement
			// with the same ID, report type, parent and read-only flag.
			Root().Cache.RemoveObject(ID);
			ReportingReport newEntity = Root().Factory.CreateReportingReport(ID, ReportingReportTypeID, Parent as ReportingReports, IsReadOnly);
			// The table from SelectBlanco supplies the column layout. arr gets one slot per
			// column, and UpdateMember fills it by column name after loading any lazy properties
			// that are not yet loaded.
			using (DataTable dt = this.Root().Data.SelectBlanco(ObjectType()))
			{
				object[] arr = new object[dt.Columns.Count];
				UpdateMember(dt, ref arr);

				// The filled array becomes a detached row that is never added to the table. It
				// carries this object's current values, including unsaved edits.
				DataRow dr = dt.NewRow();
				dr.ItemArray = arr;
				// State is cloned first. RefreshMember then copies the eager columns, and LoadLazy
				// with refresh true copies all seven lazy columns, which also clears the new
				// object's changed flags.
				newEntity.CloneState(this);
				newEntity.RefreshMember(dr);

				newEntity.LoadLazy(dr, true);
			}
			(Parent as ReportingReports).Replace(this, newEntity);
			Clear();
			return newEntity;
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_ID"/>.
		/// </summary>
		public static string Property_ID
		{
			// This and every Property_ getter below return the matching MEMBER_ column name
			// constant.
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_NAME"/>.
		/// </summary>
		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_DESCRIPTION"/>.
		/// </summary>
		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDREPORTINGPARENTFOLDER"/>.
		/// </summary>
		public static string Property_IDReportingParentFolder
		{
			get
			{
				return MEMBER_IDREPORTINGPARENTFOLDER;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDPROJECTNAMESHAREDSTRING"/>.
		/// </summary>
		public static string Property_IDProjectNameSharedString
		{
			get
			{
				return MEMBER_IDPROJECTNAMESHAREDSTRING;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDREPORTINGREPORTTYPE"/>.
		/// </summary>
		public static string Property_IDReportingReportType
		{
			get
			{
				return MEMBER_IDREPORTINGREPORTTYPE;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDPROJECTLANGUAGEDEFAULT"/>.
		/// </summary>
		public static string Property_IDProjectLanguageDefault
		{
			get
			{
				return MEMBER_IDPROJECTLANGUAGEDEFAULT;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDPROJECTSHAREDMEDIA"/>.
		/// </summary>
		public static string Property_IDProjectSharedMedia
		{
			get
			{
				return MEMBER_IDPROJECTSHAREDMEDIA;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDREPORTINGPOVAREABACKGROUND"/>.
		/// </summary>
		public static string Property_IDReportingPOVAreaBackground
		{
			get
			{
				return MEMBER_IDREPORTINGPOVAREABACKGROUND;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_REPORTSTREAM"/>.
		/// </summary>
		public static string Property_ReportStream
		{
			get
			{
				return MEMBER_REPORTSTREAM;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_CHILDORDER"/>.
		/// </summary>
		public static string Property_ChildOrder
		{
			get
			{
				return MEMBER_CHILDORDER;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_KEYSTREAM"/>.
		/// </summary>
		public static string Property_KeyStream
		{
			get
			{
				return MEMBER_KEYSTREAM;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_FILESTREAM"/>.
		/// </summary>
		public static string Property_FileStream
		{
			get
			{
				return MEMBER_FILESTREAM;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_XMLREPORT"/>.
		/// </summary>
		public static string Property_XMLReport
		{
			get
			{
				return MEMBER_XMLREPORT;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDXMLREPORTDEFINITION"/>.
		/// </summary>
		public static string Property_IDXMLReportDefinition
		{
			get
			{
				return MEMBER_IDXMLREPORTDEFINITION;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_XMLOBJECTREF"/>.
		/// </summary>
		public static string Property_XMLObjectRef
		{
			get
			{
				return MEMBER_XMLOBJECTREF;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDXMLOBJECTDEFINITION"/>.
		/// </summary>
		public static string Property_IDXMLObjectDefinition
		{
			get
			{
				return MEMBER_IDXMLOBJECTDEFINITION;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDLINKEDREPORT"/>.
		/// </summary>
		public static string Property_IDLinkedReport
		{
			get
			{
				return MEMBER_IDLINKEDREPORT;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_OLDNAME"/>.
		/// </summary>
		public static string Property_OldName
		{
			get
			{
				return MEMBER_OLDNAME;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDREPORTTEMPLATE"/>.
		/// </summary>
		public static string Property_IDReportTemplate
		{
			get
			{
				return MEMBER_IDREPORTTEMPLATE;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_XMLCONTEXT"/>.
		/// </summary>
		public static string Property_XMLContext
		{
			get
			{
				return MEMBER_XMLCONTEXT;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDXMLCONTEXTDEFINITION"/>.
		/// </summary>
		public static string Property_IDXMLContextDefinition
		{
			get
			{
				return MEMBER_IDXMLCONTEXTDEFINITION;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_XMLTEMPLATE"/>.
		/// </summary>
		public static string Property_XMLTemplate
		{
			get
			{
				return MEMBER_XMLTEMPLATE;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDXMLTEMPLATEDEFINITION"/>.
		/// </summary>
		public static string Property_IDXMLTemplateDefinition
		{
			get
			{
				return MEMBER_IDXMLTEMPLATEDEFINITION;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_XMLTEMPLATECONTEXT"/>.
		/// </summary>
		public static string Property_XMLTemplateContext
		{
			get
			{
				return MEMBER_XMLTEMPLATECONTEXT;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDXMLTEMPLATECONTEXTDEF"/>.
		/// </summary>
		public static string Property_IDXMLTemplateContextDef
		{
			get
			{
				return MEMBER_IDXMLTEMPLATECONTEXTDEF;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDPROJECTCONTENT"/>.
		/// </summary>
		public static string Property_IDProjectContent
		{
			get
			{
				return MEMBER_IDPROJECTCONTENT;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_PROJECTCONTENTSTATE"/>.
		/// </summary>
		public static string Property_ProjectContentState
		{
			get
			{
				return MEMBER_PROJECTCONTENTSTATE;
			}
		}

		/// <summary>
		/// Get the value of property <see cref="MEMBER_IDPROJECTDESCSHAREDSTRING"/>.
		/// </summary>
		public static string Property_IDProjectDescSharedString
		{
			get
			{
				return MEMBER_IDPROJECTDESCSHAREDSTRING;
			}
		}

		/// <summary>
		/// Each call returns a new collection of the 29 column names, in declaration order. A new
		/// column needs an entry here as well as handling in RefreshMember and UpdateMember, and in
		/// LoadLazy if it is lazy.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection dataMembers = new StringCollection();
			dataMembers.Add(MEMBER_ID);
			dataMembers.Add(MEMBER_NAME);
			dataMembers.Add(MEMBER_DESCRIPTION);
			dataMembers.Add(MEMBER_IDREPORTINGPARENTFOLDER);
			dataMembers.Add(MEMBER_IDPROJECTNAMESHAREDSTRING);
			dataMembers.Add(MEMBER_IDREPORTINGREPORTTYPE);
			dataMembers.Add(MEMBER_IDPROJECTLANGUAGEDEFAULT);
			dataMembers.Add(MEMBER_IDPROJECTSHAREDMEDIA);
			dataMembers.Add(MEMBER_IDREPORTINGPOVAREABACKGROUND);
			dataMembers.Add(MEMBER_REPORTSTREAM);
			dataMembers.Add(MEMBER_CHILDORDER);
			dataMembers.Add(MEMBER_KEYSTREAM);
			dataMembers.Add(MEMBER_FILESTREAM);
			dataMembers.Add(MEMBER_XMLREPORT);
			dataMembers.Add(MEMBER_IDXMLREPORTDEFINITION);
			dataMembers.Add(MEMBER_XMLOBJECTREF);
			dataMembers.Add(MEMBER_IDXMLOBJECTDEFINITION);
			dataMembers.Add(MEMBER_IDLINKEDREPORT);
			dataMembers.Add(MEMBER_OLDNAME);
			dataMembers.Add(MEMBER_IDREPORTTEMPLATE);
			dataMembers.Add(MEMBER_XMLCONTEXT);
			dataMembers.Add(MEMBER_IDXMLCONTEXTDEFINITION);
			dataMembers.Add(MEMBER_XMLTEMPLATE);
			dataMembers.Add(MEMBER_IDXMLTEMPLATEDEFINITION);
			dataMembers.Add(MEMBER_XMLTEMPLATECONTEXT);
			dataMembers.Add(MEMBER_IDXMLTEMPLATECONTEXTDEF);
			dataMembers.Add(MEMBER_IDPROJECTCONTENT);
			dataMembers.Add(MEMBER_PROJECTCONTENTSTATE);
			dataMembers.Add(MEMBER_IDPROJECTDESCSHAREDSTRING);
			return dataMembers;
		}

		/// <summary>
		/// Constructs a new ReportingReport object.
		/// </summary>
		/// <param name="Parent"><see cref="DataCollectionBase{ReportingReport}"/> which is the container for this object.</param>
		/// <param name="ReadOnly">Should the object be opened readonly?</param>
		protected internal ReportingReport(DataCollectionBase<ReportingReport> Parent, bool ReadOnly)
			:
			base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Get ID of the object in the cache.
		/// </summary>
		/// <returns>ID of the object in the cache.</returns>
		public override Guid Identification()
		{
			// Returns the raw field without calling OnAccess, so it never triggers a reload.
			return m_ID;
		}

		/// <summary>
		/// Set ID of the object in the cache.
		/// </summary>
		/// <param name="ID">ID of the object in the cache.</param>
		internal override void Identification(Guid ID)
		{
			// Sets the raw id only. The cached Oid in _id and any child collections already built
			// are not changed here.
			m_ID = ID;
		}

		/// <summary>
		/// Get the name of the identification column.
		/// </summary>
		/// <returns>Name of the identification column.</returns>
		internal override string IdentificationColumn()
		{
			// ID is the column that identifies this object, and it is also the column used in the
			// lookup filters.
			return MEMBER_ID;
		}

		/// <summary>
		/// Is this type an SSO-Releated type?
		/// </summary>
		/// <returns><value>true</value> if the type is SSO related.</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Is this object the only parent type?
		/// </summary>
		/// <returns><value>true</value> if the Parent object can be of multiple types. Can be overwritten in sub-classes.</returns>
		internal override bool MultipleParentType()
		{
			// Always true: a report's parent may be a collection of more than one type.
			return true;
		}

		/// <summary>
		/// Get the name which identifies the object.
		/// </summary>
		/// <returns>Name of the object.</returns>
		public override string IdentificationName()
		{
			// Calls OnAccess before reading, the same way the Name getter does.
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Return the type of object. CLASSNAME contains the object type name.
		/// </summary>
		/// <returns>This functions returns the type of object which the class represents.</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Return the type of object. OBJECT_TYPE contains the generic type name.
		/// </summary>
		/// <returns>This functions returns the type of object which the class represents.</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Updates the Properties object.
		/// </summary>
		protected override void UpdateProperties()
		{
			// Only a Properties object that has already been created is updated, so this never
			// creates one.
			if (m_Properties != null)
			{
				m_Properties.Update();
			}
		}

		/// <summary>
		/// Forces existing collection childs to reload contents from database.
		/// </summary>
		protected override void RefreshCollections()
		{
			// A report without an id has no stored children, so refreshing is skipped.
			if (ID == Guid.Empty)
				return;

			// Only collections that already exist are force-refreshed. Ones not yet created load
			// current data on first access anyway.
			if (m_ReportingReportVariables != null)
				m_ReportingReportVariables.ForceRefresh();
			if (m_ReportingReportPrints != null)
				m_ReportingReportPrints.ForceRefresh();
			if (m_ReportingBookReports != null)
				m_ReportingBookReports.ForceRefresh();
			if (m_ReportingBookReportActions != null)
				m_ReportingBookReportActions.ForceRefresh();
			if (m_ReportingReportScripts != null)
				m_ReportingReportScripts.ForceRefresh();
			if (m_ReportingReportUserPermissions != null)
				m_ReportingReportUserPermissions.ForceRefresh();
			if (m_ReportingReportRoleSettings != null)
				m_ReportingReportRoleSettings.ForceRefresh();
			if (m_ReportingReportRolePermissions != null)
				m_ReportingReportRolePermissions.ForceRefresh();
			if (m_ReportingReportUserSettings != null)
				m_ReportingReportUserSettings.ForceRefresh();
		}

		/// <summary>
		/// Unique object-name property within a parent.
		/// </summary>
		/// <returns><value>true</value> if the names of the objects of the Parent need to be unique.</returns>
		protected override bool MakeNameUnique()
		{
			// Returning true asks the base class to keep report names unique within the parent.
			return true;
		}

		/// <summary>
		/// Called by base class to clear members.
		/// </summary>
		protected internal override void Clear()
		{
			// The base class is cleared first. The reference, string and Guid fields are then
			// reset, and the nine child collections are dropped. m_ID, m_ChildOrder, the lazy and
			// changed flags and m_Properties are left as they are.
			base.Clear();
			m_Name = null;
			m_Description = null;
			m_IDReportingParentFolder = Guid.Empty;
			m_IDProjectNameSharedString = Guid.Empty;
			m_IDReportingReportType = Guid.Empty;
			m_IDProjectLanguageDefault = Guid.Empty;
			m_IDProjectSharedMedia = Guid.Empty;
			m_IDReportingPOVAreaBackground = Guid.Empty;
			m_ReportStream = null;

			m_KeyStream = null;

			m_FileStream = null;

			m_XMLReport = null;

			m_IDXMLReportDefinition = Guid.Empty;
			m_XMLObjectRef = null;

			m_IDXMLObjectDefinition = Guid.Empty;
			m_IDLinkedReport = Guid.Empty;
			m_OldName = null;
			m_IDReportTemplate = Guid.Empty;
			m_XMLContext = null;

			m_IDXMLContextDefinition = Guid.Empty;
			m_XMLTemplate = null;

			m_IDXMLTemplateDefinition = Guid.Empty;
			m_XMLTemplateContext = null;

			m_IDXMLTemplateContextDef = Guid.Empty;
			m_IDProjectContent = Guid.Empty;
			m_ProjectContentState = 0;
			m_IDProjectDescSharedString = Guid.Empty;
			m_ReportingReportVariables = null;

			m_ReportingReportPrints = null;

			m_ReportingBookReports = null;

			m_ReportingBookReportActions = null;

			m_ReportingReportScripts = null;

			m_ReportingReportUserPermissions = null;

			m_ReportingReportRoleSettings = null;

			m_ReportingReportRolePermissions = null;

			m_ReportingReportUserSettings = null;

		}

		/// <summary>
		/// Indicates whether lazy properties in this type are supported or not.
		/// </summary>
		/// <returns><value>true</value> if the type supports lazy properties and lazy loading, oherwise <value>false</value>.</returns>
		internal override bool SupportLazyLoading()
		{
			// True, which enables LoadLazy and LoadLazyProperties for the seven large columns.
			return true;
		}

		/// <summary>
		/// This function is called after an object has been created or refreshed.
		/// </summary>
		/// <param name="dr">DataRow which contains all members of the object.</param>
		internal override void RefreshMember(DataRow dr)
		{
			// The id and the required Guid columns (parent folder, report type and default
			// language) are converted without a DBNull check, so these columns must hold values.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			// Nullable strings and byte arrays become null on DBNull, and nullable Guid columns
			// become Guid.Empty. UpdateMember reverses the Guid mapping by writing DBNull for
			// Guid.Empty.
			if (!(dr[MEMBER_NAME] is DBNull))
				m_Name = (string)dr[MEMBER_NAME];
			else
				m_Name = null;

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;

			m_IDReportingParentFolder = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPARENTFOLDER].ToString());

			if (!(dr[MEMBER_IDPROJECTNAMESHAREDSTRING] is DBNull))
				m_IDProjectNameSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTNAMESHAREDSTRING].ToString());
			else
				m_IDProjectNameSharedString = Guid.Empty;

			m_IDReportingReportType = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORTTYPE].ToString());

			m_IDProjectLanguageDefault = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLANGUAGEDEFAULT].ToString());

			if (!(dr[MEMBER_IDPROJECTSHAREDMEDIA] is DBNull))
				m_IDProjectSharedMedia = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDMEDIA].ToString());
			else
				m_IDProjectSharedMedia = Guid.Empty;

			if (!(dr[MEMBER_IDREPORTINGPOVAREABACKGROUND] is DBNull))
				m_IDReportingPOVAreaBackground = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGPOVAREABACKGROUND].ToString());
			else
				m_IDReportingPOVAreaBackground = Guid.Empty;

			// The seven lazy columns are not read here. LoadLazy reads them.
			if (!(dr[MEMBER_REPORTSTREAM] is DBNull))
				m_ReportStream = (Byte[])dr[MEMBER_REPORTSTREAM];
			else
				m_ReportStream = null;

			// The ChildOrder column is read without a DBNull check, so it must always hold a
			// numeric value.
			m_ChildOrder = Convert.ToDouble(dr[MEMBER_CHILDORDER]);

			if (!(dr[MEMBER_IDXMLREPORTDEFINITION] is DBNull))
				m_IDXMLReportDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLREPORTDEFINITION].ToString());
			else
				m_IDXMLReportDefinition = Guid.Empty;

			if (!(dr[MEMBER_IDXMLOBJECTDEFINITION] is DBNull))
				m_IDXMLObjectDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLOBJECTDEFINITION].ToString());
			else
				m_IDXMLObjectDefinition = Guid.Empty;

			if (!(dr[MEMBER_IDLINKEDREPORT] is DBNull))
				m_IDLinkedReport = DWConvertion.ToGuid(dr[MEMBER_IDLINKEDREPORT].ToString());
			else
				m_IDLinkedReport = Guid.Empty;

			if (!(dr[MEMBER_OLDNAME] is DBNull))
				m_OldName = (string)dr[MEMBER_OLDNAME];
			else
				m_OldName = null;

			if (!(dr[MEMBER_IDREPORTTEMPLATE] is DBNull))
				m_IDReportTemplate = DWConvertion.ToGuid(dr[MEMBER_IDREPORTTEMPLATE].ToString());
			else
				m_IDReportTemplate = Guid.Empty;

			if (!(dr[MEMBER_IDXMLCONTEXTDEFINITION] is DBNull))
				m_IDXMLContextDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLCONTEXTDEFINITION].ToString());
			else
				m_IDXMLContextDefinition = Guid.Empty;

			if (!(dr[MEMBER_IDXMLTEMPLATEDEFINITION] is DBNull))
				m_IDXMLTemplateDefinition = DWConvertion.ToGuid(dr[MEMBER_IDXMLTEMPLATEDEFINITION].ToString());
			else
				m_IDXMLTemplateDefinition = Guid.Empty;

			if (!(dr[MEMBER_IDXMLTEMPLATECONTEXTDEF] is DBNull))
				m_IDXMLTemplateContextDef = DWConvertion.ToGuid(dr[MEMBER_IDXMLTEMPLATECONTEXTDEF].ToString());
			else
				m_IDXMLTemplateContextDef = Guid.Empty;

			if (!(dr[MEMBER_IDPROJECTCONTENT] is DBNull))
				m_IDProjectContent = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCONTENT].ToString());
			else
				m_IDProjectContent = Guid.Empty;

			m_ProjectContentState = Convert.ToInt32(dr[MEMBER_PROJECTCONTENTSTATE]);

			if (!(dr[MEMBER_IDPROJECTDESCSHAREDSTRING] is DBNull))
				m_IDProjectDescSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDESCSHAREDSTRING].ToString());
			else
				m_IDProjectDescSharedString = Guid.Empty;

		}

		/// <summary>
		/// This function is called before an object is serialized/updated.
		/// </summary>
		/// <param name="dt">DataTable which will be used for serialization.</param>
		/// <param name="arr">Array containing the row content of the object.</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Lazy properties are loaded first because any column never loaded would still be null
			// in its field and would be written as null into the row.
			if (!LazyLoaded())
				LoadLazyProperties(true);

			// Slots are found by column name with IndexOf, so the table's column order does not
			// matter. A column missing from dt gives index -1, and the assignment then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;

			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;

			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPARENTFOLDER)] = m_IDReportingParentFolder;

			// Optional Guid references are written as DBNull when empty. For example, Guid.Empty
			// here is stored as NULL, and RefreshMember reads that NULL back as Guid.Empty.
			if (m_IDProjectNameSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTNAMESHAREDSTRING)] = m_IDProjectNameSharedString;

			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORTTYPE)] = m_IDReportingReportType;

			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLANGUAGEDEFAULT)] = m_IDProjectLanguageDefault;

			if (m_IDProjectSharedMedia == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDMEDIA)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDMEDIA)] = m_IDProjectSharedMedia;

			if (m_IDReportingPOVAreaBackground == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVAREABACKGROUND)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGPOVAREABACKGROUND)] = m_IDReportingPOVAreaBackground;

			// Strings and byte arrays go in as they are, so a null field puts null, not
			// DBNull.Value, in the array.
			arr[dt.Columns.IndexOf(MEMBER_REPORTSTREAM)] = m_ReportStream;

			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;

			arr[dt.Columns.IndexOf(MEMBER_KEYSTREAM)] = m_KeyStream;

			arr[dt.Columns.IndexOf(MEMBER_FILESTREAM)] = m_FileStream;

			arr[dt.Columns.IndexOf(MEMBER_XMLREPORT)] = m_XMLReport;

			if (m_IDXMLReportDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLREPORTDEFINITION)] = m_IDXMLReportDefinition;

			arr[dt.Columns.IndexOf(MEMBER_XMLOBJECTREF)] = m_XMLObjectRef;

			if (m_IDXMLObjectDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLOBJECTDEFINITION)] = m_IDXMLObjectDefinition;

			if (m_IDLinkedReport == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDLINKEDREPORT)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDLINKEDREPORT)] = m_IDLinkedReport;

			arr[dt.Columns.IndexOf(MEMBER_OLDNAME)] = m_OldName;

			if (m_IDReportTemplate == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTTEMPLATE)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDREPORTTEMPLATE)] = m_IDReportTemplate;

			arr[dt.Columns.IndexOf(MEMBER_XMLCONTEXT)] = m_XMLContext;

			if (m_IDXMLContextDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTEXTDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLCONTEXTDEFINITION)] = m_IDXMLContextDefinition;

			arr[dt.Columns.IndexOf(MEMBER_XMLTEMPLATE)] = m_XMLTemplate;

			if (m_IDXMLTemplateDefinition == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATEDEFINITION)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATEDEFINITION)] = m_IDXMLTemplateDefinition;

			arr[dt.Columns.IndexOf(MEMBER_XMLTEMPLATECONTEXT)] = m_XMLTemplateContext;

			if (m_IDXMLTemplateContextDef == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATECONTEXTDEF)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDXMLTEMPLATECONTEXTDEF)] = m_IDXMLTemplateContextDef;

			if (m_IDProjectContent == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCONTENT)] = m_IDProjectContent;

			arr[dt.Columns.IndexOf(MEMBER_PROJECTCONTENTSTATE)] = m_ProjectContentState;

			if (m_IDProjectDescSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDESCSHAREDSTRING)] = m_IDProjectDescSharedString;
		}

		/// <summary>
		/// This function is called when an object is serialized and the object reavailable in memory again.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// Once saving has finished, edited lazy values count as stored. Clearing the changed
			// flags lets FreeUnchangedLazyProperties release them. The lazy flags stay true, so
			// the values remain loaded until then.
			m_Changed_KeyStream = false;
			m_Changed_FileStream = false;
			m_Changed_XMLReport = false;
			m_Changed_XMLObjectRef = false;
			m_Changed_XMLContext = false;
			m_Changed_XMLTemplate = false;
			m_Changed_XMLTemplateContext = false;
		}

		/// <summary>
		/// This function is called after an object is was laxy loaded on demand.
		/// </summary>
		/// <param name="dr">DataRow which contains all members of the object.</param>
		/// <param name="refresh">Force a reload of the data even though it may be loaded already.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// An object that is not valid keeps its lazy fields unchanged.
			if (IsValid)
			{
				// The condition is the same as !m_Lazy_KeyStream || refresh. For example, after
				// the KeyStream setter has run, a call with refresh false keeps the edited value,
				// while a call with refresh true overwrites it from dr and clears the changed
				// flag.
				if (!m_Lazy_KeyStream || (m_Lazy_KeyStream && refresh))
				{
					if (!(dr[MEMBER_KEYSTREAM] is DBNull))
						m_KeyStream = (Byte[])dr[MEMBER_KEYSTREAM];
					else
						m_KeyStream = null;

					m_Lazy_KeyStream = true;
					m_Changed_KeyStream = false;
				}

				// The same rule applies to FileStream and to each lazy column below: load it if it
				// is not loaded yet or if refresh is forced, then mark it loaded and unchanged.
				if (!m_Lazy_FileStream || (m_Lazy_FileStream && refresh))
				{
					if (!(dr[MEMBER_FILESTREAM] is DBNull))
						m_FileStream = (Byte[])dr[MEMBER_FILESTREAM];
					else
						m_FileStream = null;

					m_Lazy_FileStream = true;
					m_Changed_FileStream = false;
				}

				if (!m_Lazy_XMLReport || (m_Lazy_XMLReport && refresh))
				{
					if (!(dr[MEMBER_XMLREPORT] is DBNull))
						m_XMLReport = (string)dr[MEMBER_XMLREPORT];
					else
						m_XMLReport = null;

					m_Lazy_XMLReport = true;
					m_Changed_XMLReport = false;
				}

				if (!m_Lazy_XMLObjectRef || (m_Lazy_XMLObjectRef && refresh))
				{
					if (!(dr[MEMBER_XMLOBJECTREF] is DBNull))
						m_XMLObjectRef = (string)dr[MEMBER_XMLOBJECTREF];
					else
						m_XMLObjectRef = null;

					m_Lazy_XMLObjectRef = true;
					m_Changed_XMLObjectRef = false;
				}

				if (!m_Lazy_XMLContext || (m_Lazy_XMLContext && refresh))
				{
					if (!(dr[MEMBER_XMLCONTEXT] is DBNull))
						m_XMLContext = (string)dr[MEMBER_XMLCONTEXT];
					else
						m_XMLContext = null;

					m_Lazy_XMLContext = true;
					m_Changed_XMLContext = false;
				}

				if (!m_Lazy_XMLTemplate || (m_Lazy_XMLTemplate && refresh))
				{
					if (!(dr[MEMBER_XMLTEMPLATE] is DBNull))
						m_XMLTemplate = (string)dr[MEMBER_XMLTEMPLATE];
					else
						m_XMLTemplate = null;

					m_Lazy_XMLTemplate = true;
					m_Changed_XMLTemplate = false;
				}

				if (!m_Lazy_XMLTemplateContext || (m_Lazy_XMLTemplateContext && refresh))
				{
					if (!(dr[MEMBER_XMLTEMPLATECONTEXT] is DBNull))
						m_XMLTemplateContext = (string)dr[MEMBER_XMLTEMPLATECONTEXT];
					else
						m_XMLTemplateContext = null;

					m_Lazy_XMLTemplateContext = true;
					m_Changed_XMLTemplateContext = false;
				}

			}
		}

		/// <summary>
		/// This function is called on object checkin and should be overwritten in the sub-class to free up memory.
		/// </summary>
		/// <param name="recursive">Recursive check-in?</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only values that are loaded and unchanged are released. An edited value survives
			// until it has been saved and UpdateMemberFinished clears its flag.
			if (m_Lazy_KeyStream && !m_Changed_KeyStream)
			{
				m_Lazy_KeyStream = false;
				m_KeyStream = null;
			}

			if (m_Lazy_FileStream && !m_Changed_FileStream)
			{
				m_Lazy_FileStream = false;
				m_FileStream = null;
			}

			if (m_Lazy_XMLReport && !m_Changed_XMLReport)
			{
				m_Lazy_XMLReport = false;
				m_XMLReport = null;
			}

			if (m_Lazy_XMLObjectRef && !m_Changed_XMLObjectRef)
			{
				m_Lazy_XMLObjectRef = false;
				m_XMLObjectRef = null;
			}

			if (m_Lazy_XMLContext && !m_Changed_XMLContext)
			{
				m_Lazy_XMLContext = false;
				m_XMLContext = null;
			}

			if (m_Lazy_XMLTemplate && !m_Changed_XMLTemplate)
			{
				m_Lazy_XMLTemplate = false;
				m_XMLTemplate = null;
			}

			if (m_Lazy_XMLTemplateContext && !m_Changed_XMLTemplateContext)
			{
				m_Lazy_XMLTemplateContext = false;
				m_XMLTemplateContext = null;
			}

			// With recursive true, every child collection that exists, all nine of them, also
			// unloads its lazy properties. Collections not yet created are skipped.
			if (recursive)
			{
                if (m_ReportingReportVariables != null)
                    m_ReportingReportVariables.UnloadLazyProperties(true);
                if (m_ReportingReportPrints != null)
                    m_ReportingReportPrints.UnloadLazyProperties(true);

                if (m_ReportingBookReports != null)
                    m_ReportingBookReports.UnloadLazyProperties(true);

                if (m_ReportingBookReportActions != null)
                    m_ReportingBookReportActions.UnloadLazyProperties(true);

                if (m_ReportingReportScripts != null)
                    m_ReportingReportScripts.UnloadLazyProperties(true);

                if (m_ReportingReportUserPermissions != null)
                    m_ReportingReportUserPermissions.UnloadLazyProperties(true);

                if (m_ReportingReportRoleSettings != null)
                    m_ReportingReportRoleSettings.UnloadLazyProperties(true);

                if (m_ReportingReportRolePermissions != null)
                    m_ReportingReportRolePermissions.UnloadLazyProperties(true);

                if (m_ReportingReportUserSettings != null)
                    m_ReportingReportUserSettings.UnloadLazyProperties(true);

            }
		}

		/// <summary>
		/// Updates all child collections with their children.
		/// </summary>
		/// <param name="recursive">Should child collections be updated recursivly?</param>
		/// <param name="throwException">Throw an exception when an update fails?</param>
		/// <returns><value>true</value> if all updates were successfull.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An object that is not valid saves nothing and still reports success.
			if (IsValid)
			{
				// Only checked-out or new objects save their own row. This happens before any
				// child collection, so the parent row is written before its children.
				if ((IsCheckedout) || (IsNew))
				{
					// If this report's own Update fails, none of the child collections are saved.
					if (!Update(throwException))
					{
						return false;
					}
				}

				// The order is variables, prints, scripts, role permissions, user permissions,
				// role settings, user settings, book report actions and book reports. The first
				// failure returns false and skips the rest.
				if ((recursive) && (m_ReportingReportVariables != null) && (!m_ReportingReportVariables.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				// Prints, role permissions, user permissions, role settings and user settings are
				// saved whenever they exist and receive the recursive flag. Variables, scripts,
				// book report actions and book reports are saved only when recursive is true.
				if ((m_ReportingReportPrints != null) && (!m_ReportingReportPrints.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((recursive) && (m_ReportingReportScripts != null) && (!m_ReportingReportScripts.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((m_ReportingReportRolePermissions != null) && (!m_ReportingReportRolePermissions.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((m_ReportingReportUserPermissions != null) && (!m_ReportingReportUserPermissions.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((m_ReportingReportRoleSettings != null) && (!m_ReportingReportRoleSettings.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((m_ReportingReportUserSettings != null) && (!m_ReportingReportUserSettings.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((recursive) && (m_ReportingBookReportActions != null) && (!m_ReportingBookReportActions.UpdateChilds(recursive, throwException)))
				{
					return false;
				}

				if ((recursive) && (m_ReportingBookReports != null) && (!m_ReportingBookReports.UpdateChilds(recursive, throwException)))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The unique identification.
		/// </summary>
		public Guid ID
		{
			get
			{
				// Returns the raw id without calling OnAccess, the same as Identification().
				return m_ID;
			}
		}

        /// <summary>
        /// The unique <see cref="ZalneZa.Common.ObjectId"/>.
        /// </summary>
        public Oid Oid
        {
            // The Oid is built from m_ID on first use and kept in _id.
            get { return _id ?? (_id = new Oid(m_ID)); }
        }

        /// <summary>
        /// Gets a <see cref="ReportingReportHistories"/> object for this object.
        /// </summary>
        public ReportingReportHistories History
        {
            get
            {
                // A new histories object is created on every read and nothing is cached, so
                // repeated reads can be costly.
                ReportingReportHistories info = this.Root().Factory.CreateReportingReportHistories(this.Root(), this);
                return info;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="Properties"/> object for this object.
        /// </summary>
        public Properties Properties
		{
			get
			{
				// The Properties object is created and initialised for this report on first read,
				// and the same instance is returned after that.
				if (m_Properties == null)
				{
                    m_Properties = new Properties(this.Root());
					m_Properties.Init(this);
				}
				return m_Properties;
			}
		}

		public string Name
		{
			get
			{
				// OnAccess runs before every read, so the value returned reflects whatever
				// OnAccess does to refresh the member.
				OnAccess(); 
				return m_Name;
			}
			set
			{
				// OnAccess runs in the setter only when the root allows it. If CanChange(true)
				// returns false, the assignment is dropped and SetChanged is not called. Every
				// setter below follows this pattern.
				if (Root().AllowSetterToRefreshMember) OnAccess();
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
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public Guid IDReportingParentFolder
		{
			get
			{
				OnAccess(); 
				return m_IDReportingParentFolder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// After the new folder id is stored, the folder it points to is resolved. If
					// that folder's report collection is not the current parent, the report moves
					// to that collection and a debug entry is logged. Setting Guid.Empty resolves
					// to null, so the parent stays the same.
					m_IDReportingParentFolder = value;
					
					// ReportingParentFolder is read again for each use here. Each read can go to
					// the cache or run a query.
					if (ReportingParentFolder != null && !Parent.Equals(ReportingParentFolder.ReportingReports))
					{
						ApplicationContext.Log.Debug(GetType(), 101,
							"ReportingReport {0} is changing Parent to {1}", Identification(), ReportingParentFolder.Identification());
						Parent = ReportingParentFolder.ReportingReports;
					}					

					SetChanged();
				}
			}
		}

		/// <summary>
		/// Lazy loaded object of type <see cref="ReportingFolder"/> pointed 
		/// to by <see cref="IDReportingParentFolder"/>.
		/// </summary>
		public ReportingFolder ReportingParentFolder
		{
			get
			{
				// Unlike the other reference getters, this one does not call OnAccess. Lookup
				// starts in the root cache, and the type check guards against an object of another
				// type cached under the same id.
				if (m_IDReportingParentFolder != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDReportingParentFolder);
					if (treeObject is ReportingFolder)
						return (ReportingFolder)treeObject;

					// When the folder is not cached, a parentless collection filtered on the one
					// id is built, and the folder is taken from it by Guid.
					ReportingFolders cTmp = Root().Factory.CreateReportingFolders(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDReportingParentFolder.ToString().ToUpper() + "'");
					return cTmp[m_IDReportingParentFolder];
				}
				return null;
			}
		}
		
		/// <summary>
		/// ProjectSharedString
		/// </summary>
		public Guid ProjectNameSharedStringID
		{
			// The raw id is read without OnAccess. The internal setter also skips CanChange and
			// SetChanged, so changes made through it are not marked as edits.
			get { return m_IDProjectNameSharedString; }
			internal set { m_IDProjectNameSharedString = value; }
		}

		/// <summary>
		/// ProjectSharedString
		/// </summary>
		public ProjectSharedString ProjectNameSharedString
		{
			get
			{
				// Resolution works as for the parent folder: the cache first, then a one-id
				// filtered collection. An empty id returns null.
				OnAccess();
				if (m_IDProjectNameSharedString != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDProjectNameSharedString);
					if (treeObject is ProjectSharedString)
						return (ProjectSharedString)treeObject;

					ProjectSharedStrings cTmp = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectNameSharedString.ToString().ToUpper() + "'");
					return cTmp[m_IDProjectNameSharedString];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A shared string from another root is not an error here: the reference is
						// cleared to Guid.Empty, as it is for null. Contrast the required
						// references ReportingReportType and ProjectLanguageDefault, which throw.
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
		
		public EReportingReportType ReportingReportTypeEnum
		{
			get
			{
				OnAccess();
				// Reflection scans every public static field of the enum and compares each field's
				// EnumMetaIdentificationAttribute ID with the upper-cased Guid string. The
				// comparison is exact, so an attribute ID in lower case or in another Guid format
				// never matches.
				Type httype = typeof(EReportingReportType);
				foreach (FieldInfo fi in httype.GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					object[] o = fi.GetCustomAttributes(false);
					for (int i = 0; i < o.Length; i++)
					{
						if (o[i].GetType() == typeof(EnumMetaIdentificationAttribute) &&
							m_IDReportingReportType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)o[i]).ID)
						{
							// For a static field the argument to GetValue is ignored, so this
							// returns the enum value whose attribute matched.
							return (EReportingReportType)fi.GetValue(fi);
						}
					}
				}
				// When no attribute matches, including when the id is empty, the result is Unknown
				// rather than an exception.
				return EReportingReportType.Unknown;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				// The field is looked up by the enum value's name. A numeric value with no named
				// member gives a null field, and then nothing changes and CanChange is not called.
				Type httype = (value).GetType();
				FieldInfo fi = httype.GetField((value).ToString(), BindingFlags.Public | BindingFlags.Static);
				if (fi != null && CanChange(true))
				{
					object[] o = fi.GetCustomAttributes(false);
					for (int i = 0; i < o.Length; i++)
					{
						// The Guid comes from the attribute's ID string, and the Guid constructor
						// throws if that string is not a valid Guid. A field without the attribute
						// leaves the report type unchanged.
						if (o[i].GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							m_IDReportingReportType = new Guid(((EnumMetaIdentificationAttribute)o[i]).ID);
							SetChanged();
						}
					}
				}
			}
		}		

		/// <summary>
		/// ReportingReportType
		/// </summary>
		public Guid ReportingReportTypeID
		{
			// The raw report type id is read without OnAccess. Recreate passes it to the factory.
			get { return m_IDReportingReportType; }
			internal set { m_IDReportingReportType = value; }
		}

		/// <summary>
		/// ReportingReportType
		/// </summary>
		public ReportingReportType ReportingReportType
		{
			get
			{
				OnAccess();
				if (m_IDReportingReportType != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDReportingReportType);
					if (treeObject is ReportingReportType)
						return (ReportingReportType)treeObject;

					ReportingReportTypes cTmp = Root().Factory.CreateReportingReportTypes(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDReportingReportType.ToString().ToUpper() + "'");
					return cTmp[m_IDReportingReportType];
				}
				// The report type is required: an empty id throws EmptyMemberPropertyException
				// instead of returning null.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReportType");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// Null and objects from another root are both rejected with exceptions.
						// This makes the report type a required reference, unlike the optional
						// ones that fall back to Guid.Empty.
						if (Root() == value.Root())
							m_IDReportingReportType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ReportingReportType");

					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ProjectLanguage
		/// </summary>
		public Guid ProjectLanguageDefaultID
		{
			get { return m_IDProjectLanguageDefault; }
			internal set { m_IDProjectLanguageDefault = value; }
		}

		/// <summary>
		/// ProjectLanguage
		/// </summary>
		public ProjectLanguage ProjectLanguageDefault
		{
			get
			{
				OnAccess();
				if (m_IDProjectLanguageDefault != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDProjectLanguageDefault);
					if (treeObject is ProjectLanguage)
						return (ProjectLanguage)treeObject;

					ProjectLanguages cTmp = Root().Factory.CreateProjectLanguages(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectLanguageDefault.ToString().ToUpper() + "'");
					return cTmp[m_IDProjectLanguageDefault];
				}
				// The default language is required, the same as the report type: an empty id
				// throws.
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectLanguageDefault");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// An object from another root throws InconsistentMemberPropertyException,
						// which carries both roots' CosID values. A null value throws
						// DWCoreEmptyArgumentException.
						if (Root() == value.Root())
							m_IDProjectLanguageDefault = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectLanguageDefault");

					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ProjectSharedMedia
		/// </summary>
		public Guid ProjectSharedMediaID
		{
			get { return m_IDProjectSharedMedia; }
			internal set { m_IDProjectSharedMedia = value; }
		}

		/// <summary>
		/// ProjectSharedMedia
		/// </summary>
		public ProjectSharedMedia ProjectSharedMedia
		{
			get
			{
				OnAccess();
				// This is an optional reference: an empty id returns null and does not throw.
				if (m_IDProjectSharedMedia != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDProjectSharedMedia);
					if (treeObject is ProjectSharedMedia)
						return (ProjectSharedMedia)treeObject;

					ProjectSharedMedias cTmp = Root().Factory.CreateProjectSharedMedias(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectSharedMedia.ToString().ToUpper() + "'");
					return cTmp[m_IDProjectSharedMedia];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// Media from another root clears the reference to Guid.Empty, which
						// UpdateMember saves as DBNull.
						if (Root() == value.Root())
							m_IDProjectSharedMedia = value.Identification();
						else
							m_IDProjectSharedMedia = Guid.Empty;
					}
					else
						m_IDProjectSharedMedia = Guid.Empty;

					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ReportingPOVAreaBackground
		/// </summary>
		public Guid ReportingPOVAreaBackgroundID
		{
			get { return m_IDReportingPOVAreaBackground; }
			internal set { m_IDReportingPOVAreaBackground = value; }
		}

		/// <summary>
		/// ReportingPOVAreaBackground
		/// </summary>
		public ReportingPOVAreaBackground ReportingPOVAreaBackground
		{
			get
			{
				OnAccess();
				// This is an optional reference. It is resolved from the cache first and then
				// through a one-id query, and an empty id returns null.
				if (m_IDReportingPOVAreaBackground != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDReportingPOVAreaBackground);
					if (treeObject is ReportingPOVAreaBackground)
						return (ReportingPOVAreaBackground)treeObject;

					ReportingPOVAreaBackgrounds cTmp = Root().Factory.CreateReportingPOVAreaBackgrounds(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDReportingPOVAreaBackground.ToString().ToUpper() + "'");
					return cTmp[m_IDReportingPOVAreaBackground];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A background from another root, or null, clears the reference to
						// Guid.Empty.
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
		
		public Byte[] ReportStream
		{
			get
			{
				// ReportStream is eager, so no lazy load is needed. The array is returned as it is
				// stored in the field.
				OnAccess(); 
				return m_ReportStream;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The array reference is stored as given. Because ReportStream has no changed
					// flag of its own, only SetChanged records the edit.
					m_ReportStream = value;
					SetChanged();
				}
			}
		}

		public double ChildOrder
		{
			get
			{
				OnAccess(); 
				return m_ChildOrder;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}

		public Byte[] KeyStream
		{
			get
			{
				OnAccess(); 
				// The first read of any lazy column loads every lazy column through
				// LoadLazyProperties(true), unless the object already counts as lazy-loaded.
				if (!m_Lazy_KeyStream && !LazyLoaded())
					LoadLazyProperties(true);
				return m_KeyStream;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// Setting the lazy flag stops a later read from reloading over the new value.
					// Setting the changed flag keeps FreeUnchangedLazyProperties and a non-forced
					// LoadLazy from discarding it.
					m_KeyStream = value;
					m_Lazy_KeyStream = true;
					m_Changed_KeyStream = true;
					SetChanged();
				}
			}
		}

		public Byte[] FileStream
		{
			get
			{
				OnAccess(); 
				// This follows the same lazy-read pattern as KeyStream.
				if (!m_Lazy_FileStream && !LazyLoaded())
					LoadLazyProperties(true);
				return m_FileStream;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// This follows the same setter pattern as KeyStream: the value is marked
					// loaded and changed so it survives until it is saved.
					m_FileStream = value;
					m_Lazy_FileStream = true;
					m_Changed_FileStream = true;
					SetChanged();
				}
			}
		}

		public string XMLReport
		{
			get
			{
				OnAccess(); 
				// XMLReport is lazy: the first read loads every lazy column unless the object
				// already counts as lazy-loaded.
				if (!m_Lazy_XMLReport && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XMLReport;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The assigned text is marked loaded and changed, so a non-forced reload or an
					// unload keeps it until it is saved.
					m_XMLReport = value;
					m_Lazy_XMLReport = true;
					m_Changed_XMLReport = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// XMLType
		/// </summary>
		public Guid XMLReportDefinitionID
		{
			get { return m_IDXMLReportDefinition; }
			internal set { m_IDXMLReportDefinition = value; }
		}

		/// <summary>
		/// XMLType
		/// </summary>
		public XMLType XMLReportDefinition
		{
			get
			{
				OnAccess();
				// This is an optional XML type reference, resolved from the cache and then through
				// a one-id XMLTypes query. An empty id gives null.
				if (m_IDXMLReportDefinition != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDXMLReportDefinition);
					if (treeObject is XMLType)
						return (XMLType)treeObject;

					XMLTypes cTmp = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDXMLReportDefinition.ToString().ToUpper() + "'");
					return cTmp[m_IDXMLReportDefinition];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// An XML type from another root, or null, clears the id to Guid.Empty.
						if (Root() == value.Root())
							m_IDXMLReportDefinition = value.Identification();
						else
							m_IDXMLReportDefinition = Guid.Empty;
					}
					else
						m_IDXMLReportDefinition = Guid.Empty;

					SetChanged();
				}
			}
		}

		public string XMLObjectRef
		{
			get
			{
				OnAccess(); 
				// XMLObjectRef uses the same lazy read as the other large columns.
				if (!m_Lazy_XMLObjectRef && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XMLObjectRef;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The assignment is marked loaded and changed, so it is protected from
					// unloading until UpdateMemberFinished clears the flag.
					m_XMLObjectRef = value;
					m_Lazy_XMLObjectRef = true;
					m_Changed_XMLObjectRef = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// XMLType
		/// </summary>
		public Guid XMLObjectDefinitionID
		{
			get { return m_IDXMLObjectDefinition; }
			internal set { m_IDXMLObjectDefinition = value; }
		}

		/// <summary>
		/// XMLType
		/// </summary>
		public XMLType XMLObjectDefinition
		{
			get
			{
				OnAccess();
				// This is an optional XML type reference with the same cache-then-query
				// resolution. An empty id gives null.
				if (m_IDXMLObjectDefinition != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDXMLObjectDefinition);
					if (treeObject is XMLType)
						return (XMLType)treeObject;

					XMLTypes cTmp = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDXMLObjectDefinition.ToString().ToUpper() + "'");
					return cTmp[m_IDXMLObjectDefinition];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A value from another root is treated the same as null: the reference is
						// cleared.
						if (Root() == value.Root())
							m_IDXMLObjectDefinition = value.Identification();
						else
							m_IDXMLObjectDefinition = Guid.Empty;
					}
					else
						m_IDXMLObjectDefinition = Guid.Empty;

					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ReportingReport
		/// </summary>
		public Guid LinkedReportID
		{
			get { return m_IDLinkedReport; }
			internal set { m_IDLinkedReport = value; }
		}

		/// <summary>
		/// ReportingReport
		/// </summary>
		public ReportingReport LinkedReport
		{
			get
			{
				OnAccess();
				// A report can point to another report. The pointer is resolved first from the
				// cache, and the type check skips any non-report cached under that id.
				if (m_IDLinkedReport != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDLinkedReport);
					if (treeObject is ReportingReport)
						return (ReportingReport)treeObject;

					// The fallback loads the linked report through a parentless ReportingReports
					// collection filtered on the upper-cased id.
					ReportingReports cTmp = Root().Factory.CreateReportingReports(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID + "='" + m_IDLinkedReport.ToString().ToUpper() + "'");
					return cTmp[m_IDLinkedReport];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A linked report from another root is not linked: the id becomes
						// Guid.Empty and is saved as DBNull.
						if (Root() == value.Root())
							m_IDLinkedReport = value.Identification();
						else
							m_IDLinkedReport = Guid.Empty;
					}
					else
						m_IDLinkedReport = Guid.Empty;

					SetChanged();
				}
			}
		}

		public string OldName
		{
			get
			{
				// OldName is a plain eager string with no lazy handling.
				OnAccess(); 
				return m_OldName;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_OldName = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ReportingReport
		/// </summary>
		public Guid ReportTemplateID
		{
			get { return m_IDReportTemplate; }
			internal set { m_IDReportTemplate = value; }
		}

		/// <summary>
		/// ReportingReport
		/// </summary>
		public ReportingReport ReportTemplate
		{
			get
			{
				OnAccess();
				// The template is another report, resolved from the cache and then by an ID
				// filter. An empty id returns null.
				if (m_IDReportTemplate != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDReportTemplate);
					if (treeObject is ReportingReport)
						return (ReportingReport)treeObject;

					ReportingReports cTmp = Root().Factory.CreateReportingReports(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + ReportingReport.MEMBER_ID + "='" + m_IDReportTemplate.ToString().ToUpper() + "'");
					return cTmp[m_IDReportTemplate];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A template from another root, or null, clears the reference.
						if (Root() == value.Root())
							m_IDReportTemplate = value.Identification();
						else
							m_IDReportTemplate = Guid.Empty;
					}
					else
						m_IDReportTemplate = Guid.Empty;

					SetChanged();
				}
			}
		}

		public string XMLContext
		{
			get
			{
				OnAccess(); 
				// XMLContext is lazy: the first read triggers a load of all lazy columns unless
				// they are already loaded.
				if (!m_Lazy_XMLContext && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XMLContext;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The new context text is marked loaded and changed, so it stays in memory
					// until it is saved.
					m_XMLContext = value;
					m_Lazy_XMLContext = true;
					m_Changed_XMLContext = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// XMLType
		/// </summary>
		public Guid XMLContextDefinitionID
		{
			get { return m_IDXMLContextDefinition; }
			internal set { m_IDXMLContextDefinition = value; }
		}

		/// <summary>
		/// XMLType
		/// </summary>
		public XMLType XMLContextDefinition
		{
			get
			{
				OnAccess();
				// This is an optional XML type reference. An empty id returns null, and otherwise
				// the cache is tried before a one-id query.
				if (m_IDXMLContextDefinition != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDXMLContextDefinition);
					if (treeObject is XMLType)
						return (XMLType)treeObject;

					XMLTypes cTmp = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDXMLContextDefinition.ToString().ToUpper() + "'");
					return cTmp[m_IDXMLContextDefinition];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A definition from another root, or null, sets the id to Guid.Empty.
						if (Root() == value.Root())
							m_IDXMLContextDefinition = value.Identification();
						else
							m_IDXMLContextDefinition = Guid.Empty;
					}
					else
						m_IDXMLContextDefinition = Guid.Empty;

					SetChanged();
				}
			}
		}

		public string XMLTemplate
		{
			get
			{
				OnAccess(); 
				// XMLTemplate uses the same lazy read pattern as the other large columns.
				if (!m_Lazy_XMLTemplate && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XMLTemplate;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The template text is marked loaded and changed so that it survives reloads
					// without refresh and unloads until it is saved.
					m_XMLTemplate = value;
					m_Lazy_XMLTemplate = true;
					m_Changed_XMLTemplate = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// XMLType
		/// </summary>
		public Guid XMLTemplateDefinitionID
		{
			get { return m_IDXMLTemplateDefinition; }
			internal set { m_IDXMLTemplateDefinition = value; }
		}

		/// <summary>
		/// XMLType
		/// </summary>
		public XMLType XMLTemplateDefinition
		{
			get
			{
				OnAccess();
				// This is an optional XML type reference with cache-then-query resolution. An
				// empty id returns null.
				if (m_IDXMLTemplateDefinition != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDXMLTemplateDefinition);
					if (treeObject is XMLType)
						return (XMLType)treeObject;

					XMLTypes cTmp = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDXMLTemplateDefinition.ToString().ToUpper() + "'");
					return cTmp[m_IDXMLTemplateDefinition];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A value from another root, or null, clears the id.
						if (Root() == value.Root())
							m_IDXMLTemplateDefinition = value.Identification();
						else
							m_IDXMLTemplateDefinition = Guid.Empty;
					}
					else
						m_IDXMLTemplateDefinition = Guid.Empty;

					SetChanged();
				}
			}
		}

		public string XMLTemplateContext
		{
			get
			{
				OnAccess(); 
				// XMLTemplateContext is lazy like the other large columns and is loaded with them
				// on first read.
				if (!m_Lazy_XMLTemplateContext && !LazyLoaded())
					LoadLazyProperties(true);
				return m_XMLTemplateContext;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					// The value is marked loaded and changed, so FreeUnchangedLazyProperties keeps
					// it until UpdateMemberFinished runs.
					m_XMLTemplateContext = value;
					m_Lazy_XMLTemplateContext = true;
					m_Changed_XMLTemplateContext = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// XMLType
		/// </summary>
		public Guid XMLTemplateContextDefID
		{
			get { return m_IDXMLTemplateContextDef; }
			internal set { m_IDXMLTemplateContextDef = value; }
		}

		/// <summary>
		/// XMLType
		/// </summary>
		public XMLType XMLTemplateContextDef
		{
			get
			{
				OnAccess();
				// This is an optional XML type reference. An empty id gives null, and a cache miss
				// runs a one-id query.
				if (m_IDXMLTemplateContextDef != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDXMLTemplateContextDef);
					if (treeObject is XMLType)
						return (XMLType)treeObject;

					XMLTypes cTmp = Root().Factory.CreateXMLTypes(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDXMLTemplateContextDef.ToString().ToUpper() + "'");
					return cTmp[m_IDXMLTemplateContextDef];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A value from another root, or null, clears the id to Guid.Empty.
						if (Root() == value.Root())
							m_IDXMLTemplateContextDef = value.Identification();
						else
							m_IDXMLTemplateContextDef = Guid.Empty;
					}
					else
						m_IDXMLTemplateContextDef = Guid.Empty;

					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ProjectContent
		/// </summary>
		public Guid ProjectContentID
		{
			get { return m_IDProjectContent; }
			internal set { m_IDProjectContent = value; }
		}

		/// <summary>
		/// ProjectContent
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				OnAccess();
				// This is an optional project content reference, resolved through the cache and
				// then a one-id ProjectContents query. An empty id gives null.
				if (m_IDProjectContent != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDProjectContent);
					if (treeObject is ProjectContent)
						return (ProjectContent)treeObject;

					ProjectContents cTmp = Root().Factory.CreateProjectContents(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectContent.ToString().ToUpper() + "'");
					return cTmp[m_IDProjectContent];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// Content from another root, or null, clears the reference, which
						// UpdateMember saves as DBNull.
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

		public int ProjectContentState
		{
			get
			{
				// The state is stored as a plain int. This code gives no meaning to any particular
				// value.
				OnAccess(); 
				return m_ProjectContentState;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					m_ProjectContentState = value;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// ProjectSharedString
		/// </summary>
		public Guid ProjectDescSharedStringID
		{
			get { return m_IDProjectDescSharedString; }
			internal set { m_IDProjectDescSharedString = value; }
		}

		/// <summary>
		/// ProjectSharedString
		/// </summary>
		public ProjectSharedString ProjectDescSharedString
		{
			get
			{
				OnAccess();
				// The description shared string resolves the same way as the name shared string:
				// cache first, then a one-id query, and null for an empty id.
				if (m_IDProjectDescSharedString != Guid.Empty)
				{
					ITreeBase treeObject = Root().Cache.GetObject(m_IDProjectDescSharedString);
					if (treeObject is ProjectSharedString)
						return (ProjectSharedString)treeObject;

					ProjectSharedStrings cTmp = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					cTmp.Init(DataObjectBase.WC_PREFIX + MEMBER_ID + "='" + m_IDProjectDescSharedString.ToString().ToUpper() + "'");
					return cTmp[m_IDProjectDescSharedString];
				}
				return null;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A shared string from another root, or null, clears the description
						// reference to Guid.Empty.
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
		/// Collection containing all child objects of type <see cref="ReportingReportVariables"/>
		/// </summary>
		public ReportingReportVariables ReportingReportVariables
		{
			get
			{
				// The collection is built only once the report has an id, so it stays null before
				// that. Init gets !IsNew at creation time only: the collection is cached
				// afterwards, so a later change of IsNew does not re-run Init.
				if (m_ReportingReportVariables == null && Identification() != Guid.Empty)
				{
					m_ReportingReportVariables = Root().Factory.CreateReportingReportVariables(this, IsReadOnly);
					// Example filter: WC_PREFIX + "IDReportingReport='R'", where R is this
					// report's upper-cased id. Prints, book reports, book report actions and
					// scripts use the same column.
					m_ReportingReportVariables.Init(DataObjectBase.WC_PREFIX + "IDReportingReport" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportVariables;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingReportPrints"/>
		/// </summary>
		public ReportingReportPrints ReportingReportPrints
		{
			get
			{
				if (m_ReportingReportPrints == null && Identification() != Guid.Empty)
				{
					// This is created on first access with the IDReportingReport filter and this
					// report as parent. RefreshCollections refreshes it once it exists.
					m_ReportingReportPrints = Root().Factory.CreateReportingReportPrints(this, IsReadOnly);
					m_ReportingReportPrints.Init(DataObjectBase.WC_PREFIX + "IDReportingReport" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportPrints;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingBookReports"/>
		/// </summary>
		public ReportingBookReports ReportingBookReports
		{
			get
			{
				if (m_ReportingBookReports == null && Identification() != Guid.Empty)
				{
					// This is built on first access and filtered on IDReportingReport.
					// UpdateWithChildCollections saves it only in recursive mode.
					m_ReportingBookReports = Root().Factory.CreateReportingBookReports(this, IsReadOnly);
					m_ReportingBookReports.Init(DataObjectBase.WC_PREFIX + "IDReportingReport" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookReports;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingBookReportActions"/>
		/// </summary>
		public ReportingBookReportActions ReportingBookReportActions
		{
			get
			{
				if (m_ReportingBookReportActions == null && Identification() != Guid.Empty)
				{
					// This is created on first access with the IDReportingReport filter.
					// UpdateWithChildCollections saves it only when recursive is true.
					m_ReportingBookReportActions = Root().Factory.CreateReportingBookReportActions(this, IsReadOnly);
					m_ReportingBookReportActions.Init(DataObjectBase.WC_PREFIX + "IDReportingReport" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingBookReportActions;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingReportScripts"/>
		/// </summary>
		public ReportingReportScripts ReportingReportScripts
		{
			get
			{
				if (m_ReportingReportScripts == null && Identification() != Guid.Empty)
				{
					// This is built on first access. Like variables, scripts are saved only in
					// recursive mode.
					m_ReportingReportScripts = Root().Factory.CreateReportingReportScripts(this, IsReadOnly);
					m_ReportingReportScripts.Init(DataObjectBase.WC_PREFIX + "IDReportingReport" + "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportScripts;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingReportUserPermissions"/>
		/// </summary>
		public ReportingReportUserPermissions ReportingReportUserPermissions
		{
			get
			{
				if (m_ReportingReportUserPermissions == null && Identification() != Guid.Empty)
				{
					m_ReportingReportUserPermissions = Root().Factory.CreateReportingReportUserPermissions(this, IsReadOnly);
					// The four permission and setting collections filter on IDFolderReport instead
					// of IDReportingReport. GetUserPermissions adds an IDAuthorizationObject
					// condition to the same column.
					m_ReportingReportUserPermissions.Init(DataObjectBase.WC_PREFIX + "IDFolderReport"
						+ "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportUserPermissions;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingReportRoleSettings"/>
		/// </summary>
		public ReportingReportRoleSettings ReportingReportRoleSettings
		{
			get
			{
				if (m_ReportingReportRoleSettings == null && Identification() != Guid.Empty)
				{
					m_ReportingReportRoleSettings = Root().Factory.CreateReportingReportRoleSettings(this, IsReadOnly);
					// This filters on IDFolderReport like the other permission and setting
					// collections, and it is saved whether or not recursive is true.
					m_ReportingReportRoleSettings.Init(DataObjectBase.WC_PREFIX + "IDFolderReport"
						+ "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportRoleSettings;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingReportRolePermissions"/>
		/// </summary>
		public ReportingReportRolePermissions ReportingReportRolePermissions
		{
			get
			{
				if (m_ReportingReportRolePermissions == null && Identification() != Guid.Empty)
				{
					m_ReportingReportRolePermissions = Root().Factory.CreateReportingReportRolePermissions(this, IsReadOnly);
					// This is built on first access with the IDFolderReport filter. It is saved
					// before user permissions in UpdateWithChildCollections.
					m_ReportingReportRolePermissions.Init(DataObjectBase.WC_PREFIX + "IDFolderReport"
						+ "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportRolePermissions;
			}
		}

		/// <summary>
		/// Collection containing all child objects of type <see cref="ReportingReportUserSettings"/>
		/// </summary>
		public ReportingReportUserSettings ReportingReportUserSettings
		{
			get
			{
				if (m_ReportingReportUserSettings == null && Identification() != Guid.Empty)
				{
					m_ReportingReportUserSettings = Root().Factory.CreateReportingReportUserSettings(this, IsReadOnly);
					// This is the last collection saved by UpdateWithChildCollections that does
					// not depend on the recursive flag. It filters on IDFolderReport.
					m_ReportingReportUserSettings.Init(DataObjectBase.WC_PREFIX + "IDFolderReport"
						+ "='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_ReportingReportUserSettings;
			}
		}
    }
}
