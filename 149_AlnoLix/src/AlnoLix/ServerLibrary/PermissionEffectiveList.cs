/*
 * Builds an XML matrix of effective permissions: one column per permission and one row per user or
 * group, for the whole COS or for a single project, Alea, consolidation, visual framework, report
 * catalog, folder or report. A caller may first pass a list of authorization-object IDs as a row
 * filter, then calls one Initialize method. That method records the target kind and object and
 * runs GetData. GetData loads the permission columns, decides whether the current user may
 * administer the target, collects the user and group rows, and fills two ValueInfo grids by
 * querying the data object once per row. GetUserGroupPermissionMappingXML then turns the lists and
 * grids into the row/column XML, with a check image for a granted cell and a red question mark for
 * a row whose query failed.
 */
namespace AlnoLix.ServerLibrary
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Globalization;
	using System.Text;
	using System.Threading;
	using System.Web;
	using System.Xml;

	using QuateTo.Resources;
	using AlnoLix.Resource;
	using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

	/// <summary>
	/// Zusammenstellung der effektiven Rechte für Anzeige der Matrix
    /// </summary>
	public class PermissionEffectiveList
	{
		#region Constants
        /// <summary>
        /// Object-Namen
        /// </summary>
        private const string OBJECT_AUTHORIZATION = "AuthorizationObject";
        /// <summary>
        /// Object names passed to SelectObject and SelectObjects to choose what the data layer
        /// reads.
        /// </summary>
        private const string OBJECT_AUTHORIZATIONTYPE = "AuthorizationObjectType";
        private const string OBJECT_REPORT = "ReportingReport";
        private const string OBJECT_FOLDER = "ReportingFolder";
        private const string OBJECT_CATALOG = "Reporting";
        private const string OBJECT_CONSOLIDATION = "ApplicationBookingStore";
        private const string OBJECT_VISUALFRAMEWORK = "VisualFramework";
        private const string OBJECT_PROJECT = "Project";
        private const string OBJECT_ALEA = "Alea";
        private const string OBJECT_PERMISSION = "Permission";

        /// <summary>
        /// IDs
        /// </summary>
        private const string IDPARENTFOLDER = "IDReportingParentFolder";
        private const string IDCATALOG = "IDReporting";
        private const string IDPROJECT = "IDProject";
        private const string IDROLE = "IDRole";
        private const string IDREPOSITORYROLE = "IDRepositoryRole";
        private const string IDAUTHORIZATION = "IDAuthorizationObject";
        private const string IDAUTHORIZATIONTYPE = "IDAuthorizationObjectType";
        private const string IDFOLDER_REPORT = "IDFolderReport";
        private const string IDCATALOGROLE = "IDModelRole";
        private const string IDPERMISSION = "IDPermission";
        private const string IDPROJECT_MODEL = "IDProjectOrModel";
        /// <summary>
        /// ID, Name, Type, XMLDefinition and IDProjectNameSharedString are the DataRow column names
        /// this class reads; the other ID names here are not read by the code in this class.
        /// </summary>
        private const string ID = "ID";
        private const string NAME = "Name";
        private const string TYPE = "Type";
        private const string XMLDEFINITION = "XMLDefinition";
        private const string IDSHAREDSTRING = "IDProjectNameSharedString";

        /// <summary>
        /// Ad hoc access permissions
        /// </summary>
        private const string NORIGHT_PERMISSION			= "5D5AFDFB-A7C0-4367-9A29-6B8FB8CA1510";
        /// <summary>
        /// GetPermissions looks up this ID and the no-right ID in the Permission table and keeps
        /// each one's localized CosObject. The no-right permission is then left out of the
        /// object-type columns.
        /// </summary>
        private const string PRIVATEFOLDER_PERMISSION	= "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";

		/// <summary>
		/// Catalog-, Folder- and Report-access permissions
		/// </summary>
		private const string ADMINISTER_PERMISSION = "FED7DEA5-8731-4F09-BFA0-1802D7DC972A";
		/// <summary>
		/// Checked through m_Data.HasPermission only when the overview is for the COS. Every other
		/// kind checks ADMINISTER_PERMISSION against the target object instead.
		/// </summary>
		private const string COSADMINISTER_PERMISSION = "F79BFBC2-D0A9-4968-81C1-72779697845E";
		/// <summary>
		/// This ID, the public ad hoc ID and the private folder ID are removed when the sorted
		/// permissions are copied into m_Permissions, so they never become matrix columns.
		/// </summary>
		private const string USEADHOC_PERMISSION = "8A6FA59F-BC1D-4EA4-9255-67E15C1E5338";
		private const string PRIVATEADHOC_PERMISSION = "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
        private const string PUBLICADHOC_PERMISSION = "DAC22F4B-BDAB-4161-BE57-71173EF3C8A2";

		/// <summary>
		/// Permission Types
		/// </summary>
		private const string COS_PERMISSIONTYPE			= "C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F";
		/// <summary>
		/// Object-type permissions are added as columns for every kind except COS, and they are the
		/// only permission type queried for folders and reports.
		/// </summary>
		private const string OBJECT_PERMISSIONTYPE		= "2B0A30EA-E817-419A-9F18-067F9B658AA0";
		private const string PROJECT_PERMISSIONTYPE		= "BC499A06-9120-40FF-A14B-30AA5A199554";
		private const string ALEA_PERMISSIONTYPE		= "9B23562E-BE72-4CDF-A97C-D5CD65660D8C";
		private const string CATALOG_PERMISSIONTYPE		= "D0EBF788-393A-4C4D-997F-99B022538488";
		private const string CONSOLIDATION_PERMISSIONTYPE = "F5C5D539-D8E6-42A6-8364-BB9C5DF012BF";
		private const string VISUALFRAMEWORK_PERMISSIONTYPE = "F03C8294-E44A-47E1-9866-4710CDD8E61C";

		/// <summary>
		/// Access permission object: USER, GROUP
		/// </summary>
		private const string USER_TYPE = "1";
		/// <summary>
		/// Compared with the Type column of AuthorizationObjectType rows as text. A type row
		/// holding neither value puts the authorization object in neither list.
		/// </summary>
		private const string GROUP_TYPE = "2";

		/// <summary>
		/// Filter for queries
		/// </summary>
		private const string QUERY_OBJECTROLES	= "@@IDRole in (select IDCombModelRole from cCombModelRole #NOLOCKHINT# where IDCombModel = '{0}')";
		private const string QUERY_COSROLES		= "@@ID in (select IDRole from cRoleAuthObj #NOLOCKHINT# where IDAuthObj in ({0}))";
		private const string QUERY1				= "@@{0}='{1}'";
		private const string QUERY2				= "@@{0}='{1}' and @@{2}='{3}'";

		/// <summary>
		/// Filter for select
		/// </summary>
        private const string FILTER1 = "{0}='{1}'";
		/// <summary>
		/// The FILTER strings are DataTable.Select expressions, and the value goes between single
		/// quotes, e.g. "ID='&lt;guid&gt;'".
		/// </summary>
		private const string FILTER2 = "{0}='{1}' and {2}='{3}'";
		/// <summary>
		/// Only rows with Active=1 in the authorization table become user or group rows.
		/// </summary>
		private const string FILTERACTIVE = "Active=1";

		/// <summary>
		/// XML tags
		/// </summary>
		private const string XML_HEADER = "<?xml version=\"1.0\"?>";
        /// <summary>
        /// The generated document is &lt;data&gt;&lt;rows&gt; followed by one
        /// &lt;row&gt;&lt;columns&gt;…&lt;/columns&gt;&lt;/row&gt; per matrix row. The header row
        /// carries header="1".
        /// </summary>
        private const string XML_DATASTART = "<data>";
        private const string XML_DATASTOP = "</data>";
		private const string XML_HEADLINESTART = "<header>";
		private const string XML_HEADLINESTOP = "</header>";
		private const string XML_ROWSSTART = "<rows>";
		private const string XML_ROWSSTOP = "</rows>";
		private const string XML_ROWSTART = "<row><columns>";
		private const string XML_ROWHEADERSTART = "<row header=\"1\"><columns>";
		private const string XML_ROWSTOP = "</columns></row>";
		private const string XML_COLUMNSTART = "<column>";
		/// <summary>
		/// The {0} is filled by string.Replace in CreateMismatchColumn with the attribute-encoded
		/// error message.
		/// </summary>
		private const string XML_COLUMNSTARTRED = "<column color=\"red\" message=\"{0}\">";
		/// <summary>
		/// Marks a column as a description cell. The header row uses two of these to sit above the
		/// two row-label columns of every data row.
		/// </summary>
		private const string XML_COLUMNGREYSTART = "<column description=\"1\">";
		private const string XML_COLUMNSTOP = "</column>";
		private const string XML_VALUESTART = "<value>";
		private const string XML_VALUESTARTIMAGE = "<value showimage=\"1\">";
		private const string XML_VALUESTARTBOLD = "<value bold=\"1\">";
		private const string XML_VALUESTOP = "</value>";
		private const string XML_VALUEEMPTY = "<value/>";

		/// <summary>
		/// XML values
		/// </summary>
		private const string XML_YES = "&#x2713;";
		private const string XML_Question = "&#63;";
		#endregion


		#region ValueInfo

		/// <summary>
		/// One matrix cell. As a struct its default value is ValueType.False (the enum's first
		/// member) with a null Message. A freshly allocated grid therefore shows every cell as not
		/// granted until SetUserPermissionResult or SetGroupPermissionResult marks it, or a failed
		/// query marks the whole row Mismatch.
		/// </summary>
		private struct ValueInfo
		{
            #region Declarations

            private PermissionEffectiveList.ValueType m_valueType;
            private string m_Message;

            #endregion


            #region Constructors
            
            public ValueInfo(PermissionEffectiveList.ValueType valType, string Msg)
			{
                this.m_valueType = valType;
                this.m_Message = Msg;
			}

            #endregion


            #region Properties

            public PermissionEffectiveList.ValueType ValueType
			{
				get { return this.m_valueType; }
                set { this.m_valueType = value; }
			} // ValueType

            public string Message
			{
				get { return this.m_Message; }
                set { this.m_Message = value; }
			} // Message
            #endregion

		} // ValueInfo

		#endregion


		#region InternClass CosObject

		/// <summary>
		/// An ID and name pair used for the current user, the target object, the matrix rows and
		/// the permission columns.
		/// </summary>
		private class CosObject
		{
            #region Declarations

            private Guid m_ID;
            private string m_Name;

            #endregion


            #region Constructors
            
            public CosObject(Guid ID, string Name)
			{
                this.m_ID = ID;
				this.m_Name = Name;
			}
			
			/// <summary>
			/// Localizes the name from the permission's XML definition through PermissionXML.Name.
			/// If the XML yields no text, the plain name is kept.
			/// </summary>
			public CosObject(Guid ID, string Name, string Xml, string Culture)
			{
                this.m_ID = ID;
                this.m_Name = PermissionXML.Name(Name, Xml, Culture);
			}

            #endregion


            #region Properties

            public Guid ID
			{ 
                get { return this.m_ID; }
			}

			/// <summary>
			/// HTML-encoded on every read, so the builders can put the name into the XML output
			/// without encoding it again. The stored m_Name stays raw.
			/// </summary>
			public string Name
			{
                get { return HttpUtility.HtmlEncode(this.m_Name); }
			}

            #endregion
		}

		#endregion


		#region InternClass PermissionXML

		/// <summary>
		/// Static helpers that read localized texts from a permission XML definition whose root
		/// element is &lt;Permission&gt;, with children such as &lt;DisplayName&gt; and
		/// &lt;Description&gt; that hold one child element per culture name.
		/// </summary>
		internal class PermissionXML
		{
			#region Constructors

			private PermissionXML()
			{
			}

			#endregion


			#region Public Functions

			/// <summary>
			/// Holt den Anzeigenamen aus der XML-Definition
			/// </summary>
			public static string Name(string Name, string XML, string culture)
			{
				string Result = Name;

				// A null definition returns the passed-in name unchanged. Malformed XML or a
				// different root element also returns it, because the catch below swallows the
				// parse error.
				if (XML != null)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						// With no resolver, external DTDs and entities are not fetched while the
						// definition is parsed.
						doc.XmlResolver = null;
						doc.LoadXml(XML);

						// Only a root element named Permission is searched. Its direct children
						// are scanned in document order.
						if ((doc != null) && (doc.DocumentElement.Name == OBJECT_PERMISSION))
						{
							for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
							{
								// The first DisplayName child wins. If it exists but has no child
								// for the culture, its parent culture or "en", the passed-in name
								// is kept.
								if (doc.DocumentElement.ChildNodes[i].Name == "DisplayName")
								{
									Result = GetValue(doc.DocumentElement.ChildNodes[i], culture) ?? Result;
									break;
								}
							}
						}
					}
					catch
					{
					}
				}

				return Result;
			} // Name

			/// <summary>
			/// Holt die Beschreibung aus der XML-Definition
			/// </summary>
			public static string Description(string Description, string XML, string culture)
			{
				string Result = Description;

				// Same rules as Name, except that the first <Description> child is read.
				if (XML != null)
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.XmlResolver = null;
						doc.LoadXml(XML);

						if ((doc != null) && (doc.DocumentElement.Name == OBJECT_PERMISSION))
						{
							for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
							{
								if (doc.DocumentElement.ChildNodes[i].Name == "Description")
								{
									Result = GetValue(doc.DocumentElement.ChildNodes[i], culture) ?? Result;
									break;
								}
							}
						}
					}
					catch
					{
					}
				}

				return Result;
			} // Description

			#endregion


			#region Private Functions

			/// <summary>
			/// Holt den Text für die Kultur, sonst für die Eltern-Kultur, sonst Englisch
			/// </summary>
			private static string GetValue(XmlNode node, string culture)
			{
				string Result = null;
				string cultureName = culture;

				// A null or empty culture falls back to the current thread's UI culture name. That
				// name then acts as the element name to look for.
				if (cultureName == null)
				{
					cultureName = Thread.CurrentThread.CurrentUICulture.Name;
				}
				else if (cultureName.Length == 0)
				{
					cultureName = Thread.CurrentThread.CurrentUICulture.Name;
				}

				// The culture name is used as an XPath step, so "de-DE" selects a child element
				// named de-DE.
				XmlNode valueNode = node.SelectSingleNode(cultureName);

				if (valueNode == null)
				{
					try
					{
						// Falls back to the parent culture. For example, "de-CH" gives the
						// specific culture de-CH, whose Parent is "de", so a <de> child is tried
						// next. An invalid culture name throws and is ignored here, which goes on
						// to the English step.
						CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(cultureName);

						if (cultureInfo != null)
						{
							valueNode = node.SelectSingleNode(cultureInfo.Parent.Name);
						}
					}
					catch (Exception)
					{
					}
				}

				if (valueNode == null)
				{
					// The last fallback is an <en> child. If that is missing too, null is returned
					// and the callers keep their original text.
					valueNode = node.SelectSingleNode("en");
				}

				if (valueNode != null)
				{
					Result = valueNode.InnerText;
				}

				return Result;
			} // GetValue

			#endregion
		}

		#endregion


        #region Structures

        /// <summary>
        /// The kind of target an overview is built for. It chooses the permission types loaded, the
        /// administer check and the data call used per row.
        /// </summary>
        private enum InitializeType
		{
			Unknown,
			COS,
			Project,
			Alea,
			Consolidation,
			VisualFramework,
			ReportCatalog,
			Folder,
			Report
		}
		
            private enum ColumnHeaderType
		{
			Unknown,
			Blank,
			User,
			Group,
			Permission
		}

		/// <summary>
		/// Cell state: False is blank, True shows the image column, and Mismatch shows a red
		/// question mark carrying the error message.
		/// </summary>
		private enum ValueType
		{
			False,
			True,
			Mismatch
		}

        #endregion
        

		#region Declarations

        private IDWCoreDataObject m_Data = null;
        private string m_Culture = string.Empty;								// cultur

		/// <summary>
		/// CosObject rows of the matrix, in the order the authorization table returns them (sorted
		/// by Name).
		/// </summary>
		private ArrayList m_Groups = new ArrayList();
		private ArrayList m_Users = new ArrayList();
		/// <summary>
		/// CosObject columns of the matrix. The second dimension of both grids indexes this list.
		/// </summary>
		private ArrayList m_Permissions = new ArrayList();
		/// <summary>
		/// Maps an upper-case permission GUID string to its column index in m_Permissions. Upper
		/// case is applied both here and on lookup, so the database's GUID casing does not matter.
		/// </summary>
		private SortedList m_PermissionsIndex = new SortedList();

        private InitializeType m_InitializeType = InitializeType.Unknown;
		private bool m_bIsAdmin = false;

		private CosObject m_User = null;
		/// <summary>
		/// Null means no filter. Otherwise the list holds Guid values, because ArrayList.Contains
		/// compares them with the Guid of each row.
		/// </summary>
		private ArrayList m_Filter = null;										// authorizationObjectID
		private CosObject m_Object = null;
		private CosObject m_NoRight = null;
		private CosObject m_PrivateFolder = null;

		/// <summary>
		/// Indexed [row in m_Users or m_Groups, column in m_Permissions]. Both grids are
		/// reallocated by GetEffectivPermissions on each Initialize call.
		/// </summary>
		private ValueInfo[,] m_UserPermission = null;
		private ValueInfo[,] m_GroupPermission = null;

        #endregion


        #region Constructors

        /// <summary>
		/// Constructor
        /// </summary>
		/// <param name="DataObject">Data</param>
		public PermissionEffectiveList(IDWCoreDataObject DataObject)
		{
            // The culture is read once here, and every localized name and caption later uses it.
            this.m_Data = DataObject;
            this.m_Culture = this.m_Data.Culture();
            this.Clear();

			if (this.m_Data.Connected)
			{
				// The current user is resolved only when the data object is connected. Otherwise
				// m_User stays null.
				this.m_User = new CosObject(this.m_Data.UserID(), this.GetAuthorizationObjectName(this.m_Data.UserID()));
			}
		} // Constructor

        #endregion


        #region Private Functions

        /// <summary>
        /// Resets everything derived from the last target. m_Filter, m_User, m_InitializeType and
        /// m_bIsAdmin are not reset here.
        /// </summary>
        private void Clear()
        {
            this.m_Groups.Clear();
            this.m_Users.Clear();
            this.m_Object = null;
            this.m_NoRight = null;
            this.m_PrivateFolder = null;
            this.m_Permissions.Clear();
            this.m_PermissionsIndex.Clear();
            this.m_UserPermission = null;
            this.m_GroupPermission = null;
        }

        /// <summary>
		/// Holt den Authorization-Objekt-Name
		/// </summary>
		/// <param name="AuthorizationID">AuthorizationID</param>
		private string GetAuthorizationObjectName(Guid AuthorizationID)
		{
			// Reads the authorization object by ID and returns its Name, or an empty string when
			// no row is found. The other Get…Name helpers below follow the same pattern for their
			// object kinds.
			string Result = string.Empty;
            
            using (DataTable Rows = this.m_Data.SelectObject(OBJECT_AUTHORIZATION, AuthorizationID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
                    Result = Rows.Rows[0][NAME].ToString();
				}
			}

			return Result;
		} // GetAuthorizationObjectName

		/// <summary>
		/// Holt den Projekt-Name
		/// </summary>
		/// <param name="ProjectID">ProjectID</param>
		private string GetProjectName(Guid ProjectID)
		{
			string Result = string.Empty;

            using (DataTable Rows = this.m_Data.SelectObject(OBJECT_PROJECT, ProjectID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
                    Result = Rows.Rows[0][NAME].ToString();
				}
			}

			return Result;
		} // GetProjectName

		/// <summary>
		/// Holt den Alea-Name
		/// </summary>
		/// <param name="AleaID">AleaID</param>
		private string GetAleaName(Guid AleaID)
		{
			string Result = string.Empty;

			using (DataTable Rows = m_Data.SelectObject(OBJECT_ALEA, AleaID.ToString(), false))
			{
				if (Rows.Rows.Count > 0)
				{
					Result = Rows.Rows[0][NAME].ToString();
				}
			}

			return Result;
		} // GetAleaName

		/// <summary>
		/// Holt den Catalog-Name
		/// </summary>
		/// <param name="CatalogID">CatalogID</param>
		private string GetCatalogName( Guid CatalogID )
		{
			string Result = string.Empty;

            using (DataTable Rows = this.m_Data.SelectObject(OBJECT_CATALOG, CatalogID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
                    Result = Rows.Rows[0][NAME].ToString();
				}
			}

			return Result;
		} // GetCatalogName

		/// <summary>
		/// Holt den Consolidation-Name
		/// </summary>
		/// <param name="ConsolidationID">ConsolidationID</param>
		private string GetConsolidationName(Guid ConsolidationID)
		{
			string Result = string.Empty;

            using (DataTable Rows = this.m_Data.SelectObject(OBJECT_CONSOLIDATION, ConsolidationID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
                    Result = Rows.Rows[0][NAME].ToString();
				}
			}

			return Result;
		} // GetConsolidationName

		/// <summary>
		/// Holt den Visual Framework-Name
		/// </summary>
		/// <param name="vfID">vfID</param>
		private string GetVFName(Guid vfID)
		{
			string Result = string.Empty;
			
			using (DataTable Rows = this.m_Data.SelectObject(OBJECT_VISUALFRAMEWORK, vfID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
                    Result = Rows.Rows[0][NAME].ToString();
				}
			}

			return Result;
		} // GetVFName

        /// <summary>
		/// Holt den Folder-Name
		/// </summary>
		/// <param name="FolderID">FolderID</param>
		private string GetFolderName(Guid FolderID)
		{
            string Result = string.Empty;
			
            using (DataTable Rows = this.m_Data.SelectObject(OBJECT_FOLDER, FolderID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
					// Check if the name is shared string an resolve it
					bool BResolved = false;

                    // A shared-string ID is resolved for m_Culture first. The plain Name column is
                    // used when the ID column is DBNull or empty, or when the lookup returns null
                    // or an empty string.
                    if (!(Rows.Rows[0][IDSHAREDSTRING] is System.DBNull))
					{
                        string sID = Rows.Rows[0][IDSHAREDSTRING].ToString();

                        if (sID.Length > 0)
						{
                            Result = this.m_Data.GetStringValue(sID, this.m_Culture);

                            if (Result != null)
							{
                                BResolved = Result.Length > 0;
							}
						}
					}

					// Keine Shared String aufgelöst
					if (!BResolved)
					{
                        // Fallback when no shared string was resolved. The report lookup below
                        // uses the same two-step rule.
                        Result = Rows.Rows[0][NAME].ToString(); 
					}
				}
			}

			return Result;
		} // GetFolderName


		/// <summary>
		/// Holt den Report-Name
		/// </summary>
		/// <param name="ReportID">ReportID</param>
		private string GetReportName(Guid ReportID)
		{
			string Result = string.Empty;

            using (DataTable Rows = this.m_Data.SelectObject(OBJECT_REPORT, ReportID.ToString(), false))
			{
                if (Rows.Rows.Count > 0)
				{
					// Check if the name is shared string an resolve it
					bool BResolved = false;

                    if (!(Rows.Rows[0][IDSHAREDSTRING] is System.DBNull))
					{
                        string sID = Rows.Rows[0][IDSHAREDSTRING].ToString();

                        if (sID.Length > 0)
						{
                            Result = this.m_Data.GetStringValue(sID, this.m_Culture);

                            if (Result != null)
							{
                                BResolved = Result.Length > 0;
							}
						}
					}

					// Keine Shared String aufgelöst
					if (!BResolved)
					{
                        Result = Rows.Rows[0][NAME].ToString(); 
					}
				}
			}

			return Result;
		} // GetReportName

		/// <summary>
		/// Holt den Spaltenheader Name
		/// </summary>
		private string GetColumnHeaderName(ColumnHeaderType columnType)
		{
			string columnHeader = string.Empty;

			switch (columnType)
			{
				case ColumnHeaderType.Blank:
					// Blank gives a single space rather than an empty string. The header row uses
					// it for every permission column after the first.
					columnHeader = " ";
					break;
				case ColumnHeaderType.User:
					columnHeader = StringResource.Singleton.GetString("Cap_User", this.m_Culture);
					break;
				case ColumnHeaderType.Group:
					columnHeader = StringResource.Singleton.GetString("Cap_Group", this.m_Culture);
					break;
				case ColumnHeaderType.Permission:
					columnHeader = StringResource.Singleton.GetString("Cap_Permissions", this.m_Culture);
					break;
				case ColumnHeaderType.Unknown:
					columnHeader = string.Empty;
					break;
			}

			return columnHeader;
		} // GetColumnHeaderName


        /// <summary>
        /// Get Permission
        /// </summary>
        private void GetPermissions()
        {
            // Loads every permission row once, then filters it in memory with DataTable.Select for
            // each step below.
            using (DataTable permissionTable = this.m_Data.SelectObjects(OBJECT_PERMISSION, string.Empty, string.Empty, true))
            {
                // Ad hoc access permissions
                string filter = string.Format(FILTER1, ID, NORIGHT_PERMISSION);
                DataRow[] permissionRows = permissionTable.Select(filter);

                if (permissionRows.Length > 0)
                {
                    // The no-right and private-folder permissions are kept as localized objects
                    // only when their rows exist. The loops below compare each row against their
                    // IDs.
                    this.m_NoRight = new CosObject(DWConvertion.ToGuid(permissionRows[0][ID].ToString()), permissionRows[0][NAME].ToString(), permissionRows[0][XMLDEFINITION].ToString(), this.m_Culture);
                }

                filter = string.Format(FILTER1, ID, PRIVATEFOLDER_PERMISSION);
                permissionRows = permissionTable.Select(filter);

                if (permissionRows.Length > 0)
                {
                    this.m_PrivateFolder = new CosObject(DWConvertion.ToGuid(permissionRows[0][ID].ToString()), permissionRows[0][NAME].ToString(), permissionRows[0][XMLDEFINITION].ToString(), this.m_Culture);
                }

                // other access permissions
                SortedList sortPermission = new SortedList();

                // <cooPermissionType> spalte
                if ((this.m_InitializeType != InitializeType.Folder) &&
                    (this.m_InitializeType != InitializeType.Report))
                {
                    // Picks the type-specific permission set for the target kind. Within this
                    // branch only the COS, model and catalog cases can apply.
                    string permissionType = string.Empty;

                    switch (this.m_InitializeType)
                    {
                        case InitializeType.COS:
                            permissionType = COS_PERMISSIONTYPE;
                            break;
                        case InitializeType.Project:
                            permissionType = PROJECT_PERMISSIONTYPE;
                            break;
                        case InitializeType.Alea:
                            permissionType = ALEA_PERMISSIONTYPE;
                            break;
                        case InitializeType.Consolidation:
                            permissionType = CONSOLIDATION_PERMISSIONTYPE;
                            break;
                        case InitializeType.VisualFramework:
                            permissionType = VISUALFRAMEWORK_PERMISSIONTYPE;
                            break;
                        case InitializeType.ReportCatalog:
                        case InitializeType.Folder:
                        case InitializeType.Report:
                            permissionType = CATALOG_PERMISSIONTYPE;
                            break;
                    }

                    // The sortPermission key is the raw Name column, so columns are ordered by
                    // that value and not by the localized display name. Two permissions with the
                    // same Name make SortedList.Add throw an ArgumentException.
                    filter = string.Format(FILTER1, TYPE, permissionType);
                    DataRow[] rows = permissionTable.Select(filter);

                    foreach (DataRow row in rows)
                    {
                        Guid permissionID = DWConvertion.ToGuid(row[ID].ToString());
                        string name = row[NAME].ToString();

                        // The private-folder permission is added only for folder and
                        // report-catalog targets. All other rows of the type are added.
                        if (permissionID == this.m_PrivateFolder.ID)
                        {
                            if ((this.m_InitializeType == InitializeType.Folder) ||
                                (this.m_InitializeType == InitializeType.ReportCatalog))
                            {
                                sortPermission.Add(name, new CosObject(permissionID, name, row[XMLDEFINITION].ToString(), this.m_Culture));
                            }
                        }
                        else
                        {
                            sortPermission.Add(name, new CosObject(permissionID, name, row[XMLDEFINITION].ToString(), this.m_Culture));
                        }
                    }
                }

                // <cooPermissionType> spalte
                if (this.m_InitializeType != InitializeType.COS)
                {
                    // Object-type permissions are merged into the same sorted list, so
                    // type-specific and object-type columns are interleaved alphabetically.
                    string filter1 = string.Format(FILTER1, TYPE, OBJECT_PERMISSIONTYPE);
                    DataRow[] Rows1 = permissionTable.Select(filter1);

                    foreach (DataRow row in Rows1)
                    {
                        Guid permissionID = DWConvertion.ToGuid(row[ID].ToString());
                        string name = row[NAME].ToString();
                        
                        // The no-right permission is never a column.
                        if (permissionID != this.m_NoRight.ID)
                        {
                            if (permissionID == this.m_PrivateFolder.ID)
                            {
                                if ((this.m_InitializeType == InitializeType.Folder) ||
                                    (this.m_InitializeType == InitializeType.ReportCatalog))
                                {
                                    sortPermission.Add(name, new CosObject(permissionID, name, row[XMLDEFINITION].ToString(), this.m_Culture));
                                }
                            }
                            else
                            {
                                sortPermission.Add(name, new CosObject(permissionID, name, row[XMLDEFINITION].ToString(), this.m_Culture));
                            }
                        }
                    }
                }

                // Permission kopieren
                for (int i = 0; i < sortPermission.Count; i++)
                {
                    // Walks the sorted list in key order, so column index i follows that order.
                    CosObject cosObject = (CosObject)sortPermission.GetByIndex(i);

                    // Drops the use-ad-hoc, public-ad-hoc and private-folder permissions from the
                    // columns, whatever the branches above added.
                    if ((!(cosObject.ID.Equals(new Guid(USEADHOC_PERMISSION)))) &&
                        (!(cosObject.ID.Equals(new Guid(PUBLICADHOC_PERMISSION)))) &&
                        (!(cosObject.ID.Equals(new Guid(PRIVATEFOLDER_PERMISSION)))))
                    {
                        this.m_Permissions.Add(cosObject);
                        // The index value is the position just appended, Count - 1. For example,
                        // the third kept permission maps to column 2.
                        this.m_PermissionsIndex.Add(cosObject.ID.ToString().ToUpper(), this.m_Permissions.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Ist Administrieren mit dieser Authorization-Object in diese Datenbank erlaubt
        /// </summary>
        private void GetIsAdminister()
        {
            // Decides whether all users and groups are shown or only the current user.
            // GetAuthorizationObjects reads this flag, so it must run first.
            this.m_bIsAdmin = false;

            switch (this.m_InitializeType)
            {
                case InitializeType.COS:
                    this.m_bIsAdmin = m_Data.HasPermission(COSADMINISTER_PERMISSION);
                    break;
                case InitializeType.Project:
                case InitializeType.Alea:
                case InitializeType.Consolidation:
                case InitializeType.VisualFramework:
                case InitializeType.ReportCatalog:
                    // Model-like targets check ADMINISTER_PERMISSION on m_Object, so the
                    // Initialize methods set m_Object before GetData runs. An Unknown type leaves
                    // the flag false.
                    this.m_bIsAdmin = this.m_Data.HasModelPermission(this.m_Object.ID.ToString(), ADMINISTER_PERMISSION);
                    break;
                case InitializeType.Folder:
                case InitializeType.Report:
                    this.m_bIsAdmin = this.m_Data.HasReportPermission(this.m_Object.ID.ToString(), ADMINISTER_PERMISSION);
                    break;
            }
        }

        /// <summary>
        /// Holt TEXT-ID, AuthorizationObject (cUser, cGroup)
        /// </summary>
        private void GetAuthorizationObjects()
        {
            // Builds the row lists from the active authorization objects, using the optional
            // filter and the admin flag.
            bool bFilter = (this.m_Filter != null);
            bool bIndexed = true;
            // Maps each authorization type ID to its Type code ("1" user, "2" group) for the
            // lookup below.
            SortedList sortAuthorizationType = new SortedList();

            using (DataTable assignTable = this.m_Data.SelectObjects(OBJECT_AUTHORIZATIONTYPE, string.Empty, string.Empty, true))
            {
                foreach (DataRow row in assignTable.Rows)
                {
                    Guid typeID = DWConvertion.ToGuid(row[ID].ToString());
                    string type = row[TYPE].ToString();
                    sortAuthorizationType.Add(typeID, type);
                }
            }

            // Requests the objects ordered by Name, which becomes the row order within the user
            // and group lists.
            using (DataTable assignTableAuthObjects = this.m_Data.SelectObjects(OBJECT_AUTHORIZATION, string.Empty, "@@Name", true))
            {
                DataRow[] rows = assignTableAuthObjects.Select(FILTERACTIVE);

                foreach( DataRow row in rows )
                {
                    Guid authorizationID = DWConvertion.ToGuid(row[ID].ToString());
                    bIndexed = true;

                    if (bFilter)
                    {
                        // With a filter set, an object becomes a row only when its Guid is in the
                        // list.
                        bIndexed = this.m_Filter.Contains(authorizationID);
                    }

                    if (bIndexed)
                    {
                        Guid authorizationTypeID = DWConvertion.ToGuid(row[IDAUTHORIZATIONTYPE].ToString());
                        string authorizationName = row[NAME].ToString();
                        // The SortedList indexer returns null for a type ID that is not in the
                        // map, and such an object matches neither branch.
                        string authorizationType = (string)sortAuthorizationType[authorizationTypeID];

                        if (authorizationType == USER_TYPE)
                        {
                            // Administrators see every user row. Others see only their own. For
                            // example, a non-admin with no filter gets one user row and no group
                            // rows.
                            if (this.m_bIsAdmin || (authorizationID == this.m_User.ID))
                            {
                                this.m_Users.Add(new CosObject(authorizationID, authorizationName));
                            }
                        }

                        // Group rows appear only for administrators.
                        if (authorizationType == GROUP_TYPE && this.m_bIsAdmin)
                        {
                            this.m_Groups.Add(new CosObject(authorizationID, authorizationName));
                        }
                    }
                }
            }
        }

        private void SetUserPermissionResult(DataTable table, int user)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Each returned row is a granted permission. Its ID is upper-cased to match the
                // m_PermissionsIndex keys.
                string permissionID = table.Rows[i][ID].ToString().ToUpper();

                if (this.m_PermissionsIndex.Contains(permissionID))
                {
                    int index = (int)this.m_PermissionsIndex[permissionID];
                    // Permissions that are not matrix columns are ignored. The rest set their cell
                    // to True, and cells not mentioned keep the default False.
                    this.m_UserPermission[user, index] = new ValueInfo(ValueType.True, string.Empty);
                }
            }
        }

        private void SetGroupPermissionResult(DataTable table, int group)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                string permissionID = table.Rows[i][ID].ToString().ToUpper();

                if (this.m_PermissionsIndex.Contains(permissionID))
                {
                    int index = (int)this.m_PermissionsIndex[permissionID];
                    this.m_GroupPermission[group, index] = new ValueInfo(ValueType.True, string.Empty);
                }
            }
        }

        private void GetEffectivPermissions()
        {
            // Allocated after both row lists and the column list are final, so the dimensions
            // match them exactly. Zero users or zero permissions gives an empty grid.
            this.m_UserPermission = new ValueInfo[this.m_Users.Count, this.m_Permissions.Count];
            this.m_GroupPermission = new ValueInfo[this.m_Groups.Count, this.m_Permissions.Count];

            for (int i = 0; i < this.m_Users.Count; i++)
            {
                // Each user is queried separately, so one failure marks only that user's row.
                try
                {
                    string userID = ((CosObject)this.m_Users[i]).ID.ToString();

                    // COS uses the global permission query. Model targets query their own type on
                    // m_Object. Folders and reports query object-type permissions through the
                    // report call.
                    switch (this.m_InitializeType)
                    {
                        case InitializeType.COS:
                            using (DataTable table = this.m_Data.GetPermissions(COS_PERMISSIONTYPE, userID))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Project:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), PROJECT_PERMISSIONTYPE, userID, false))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Alea:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), ALEA_PERMISSIONTYPE, userID, false))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Consolidation:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), CONSOLIDATION_PERMISSIONTYPE, userID, false))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.VisualFramework:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), VISUALFRAMEWORK_PERMISSIONTYPE, userID, false))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.ReportCatalog:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), CATALOG_PERMISSIONTYPE, userID, false))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Folder:
                        case InitializeType.Report:
                            using (DataTable table = this.m_Data.GetReportPermissions(this.m_Object.ID.ToString(), OBJECT_PERMISSIONTYPE, userID, false))
                            {
                                SetUserPermissionResult(table, i);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The message is taken from the innermost exception. When the caught exception
                    // has no inner exception, msg stays empty and the cell tooltip is blank. For
                    // example, A wrapping B wrapping C gives C.Message.
                    string msg = string.Empty;

                    while (ex.InnerException != null)
                    {
                        msg = ex.InnerException.Message;
                        ex = ex.InnerException;
                    }

                    // Every cell in the failed row becomes Mismatch, including any already set to
                    // True before the exception.
                    for (int j = 0; j < this.m_Permissions.Count; j++)
                    {
                        this.m_UserPermission[i, j] = new ValueInfo(ValueType.Mismatch, msg);
                    }
                }
            }

            for (int i = 0; i < this.m_Groups.Count; i++)
            {
                try
                {
                    // Same per-kind queries as for users, with the group ID and writing into
                    // m_GroupPermission.
                    string groupID = ((CosObject)this.m_Groups[i]).ID.ToString();

                    switch (this.m_InitializeType)
                    {
                        case InitializeType.COS:
                            using (DataTable table = this.m_Data.GetPermissions(COS_PERMISSIONTYPE, groupID))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Project:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), PROJECT_PERMISSIONTYPE, groupID, false))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Alea:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), ALEA_PERMISSIONTYPE, groupID, false))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Consolidation:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), CONSOLIDATION_PERMISSIONTYPE, groupID, false))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.VisualFramework:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), VISUALFRAMEWORK_PERMISSIONTYPE, groupID, false))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.ReportCatalog:
                            using (DataTable table = this.m_Data.GetModelPermissions(this.m_Object.ID.ToString(), CATALOG_PERMISSIONTYPE, groupID, false))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                        case InitializeType.Folder:
                        case InitializeType.Report:
                            using (DataTable table = this.m_Data.GetReportPermissions(this.m_Object.ID.ToString(), OBJECT_PERMISSIONTYPE, groupID, false))
                            {
                                SetGroupPermissionResult(table, i);
                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Same innermost-message rule and whole-row Mismatch marking as in the user
                    // loop.
                    string msg = string.Empty;

                    while (ex.InnerException != null)
                    {
                        msg = ex.InnerException.Message;
                        ex = ex.InnerException;
                    }

                    for (int j = 0; j < this.m_Permissions.Count; j++)
                    {
                        this.m_GroupPermission[i, j] = new ValueInfo(ValueType.Mismatch, msg);
                    }
                }
            }
        }

        #endregion


        #region Private CreateXML-Functions

        /// <summary>
		/// Holt den Wert als String
		/// </summary>
		/// <param name="Text">String</param>
		private string CreateValue(string Text)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_VALUESTART);
            // Text is inserted without encoding. The row and column names come from
            // CosObject.Name, which is already HTML-encoded.
            sb.Append(Text);
			sb.Append(XML_VALUESTOP);

			return sb.ToString();
		} // CreateValue

		/// <summary>
		/// Holt den Wert für Mismatch
		/// </summary>
		private string CreateMismatchValue()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_VALUESTARTBOLD);
			sb.Append(XML_Question);
			sb.Append(XML_VALUESTOP);

			return sb.ToString();
		}	// CreateMismatchValue

		/// <summary>
		/// Holt den Wert als Image (setzt ein Haken)
		/// </summary>
		private string CreateImageValue()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_VALUESTARTIMAGE);
			sb.Append(XML_VALUESTOP);

			return sb.ToString();
		} // CreateImageValue

		/// <summary>
		/// Holt den Wert als Bold
		/// </summary>
		/// <param name="Text">String</param>
		private string CreateBoldValue(string Text)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_VALUESTARTBOLD);
			sb.Append(Text);
			sb.Append(XML_VALUESTOP);

			return sb.ToString();
		} // CreateBoldValue

		/// <summary>
		/// Holt Wert leer
		/// </summary>
		private string CreateEmptyValue()
		{
			StringBuilder sb = new StringBuilder();

            sb.Append(XML_VALUEEMPTY);

			return sb.ToString();
		} // CreateEmptyValue

		/// <summary>
		/// Erzeugt ein XML column für einen leeren Inhalt
		/// </summary>
		private string CreateEmptyColumn()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_COLUMNSTART);
			sb.Append(this.CreateEmptyValue());
			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		}

		/// <summary>
		/// Erzeugt ein XML column für einen description-Inhalt
		/// </summary>
		private string CreateDescriptionColumn()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_COLUMNGREYSTART);
			sb.Append(this.CreateEmptyValue());
			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		}

		/// <summary>
		/// Erzeugt ein XML column mit Text
		/// </summary>
		/// <param name="Text">Text</param>
		private string CreateColumn(string Text)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_COLUMNSTART);
			sb.Append(this.CreateValue(Text));
			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		} // CreateColumn

		/// <summary>
		/// Erzeugt ein XML column für Mismatch
		/// </summary>
		private string CreateMismatchColumn(string Message)
		{
			StringBuilder sb = new StringBuilder();

			// The message is attribute-encoded because it goes inside message="…", so quotes and
			// ampersands in error texts keep the XML well formed.
			sb.Append(XML_COLUMNSTARTRED.Replace("{0}", HttpUtility.HtmlAttributeEncode(Message)));
			sb.Append(this.CreateMismatchValue());
			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		} // CreateMismatchColumn

		/// <summary>
		/// Erzeugt ein XML column mit Hook
		/// </summary>
		private string CreateImageColumn()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_COLUMNSTART);
			sb.Append(this.CreateImageValue());
			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		} // CreateImageColumn

		/// <summary>
		/// Erzeugt ein XML column mit Bold-Text
		/// </summary>
		/// <param name="Text">Text</param>
		private string CreateBoldColumn(string Text)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_COLUMNSTART);
			sb.Append(this.CreateBoldValue(Text));
			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		} // CreateBoldColumn

		/// <summary>
		/// Erzeugt ein XML column mit Spalten-Text
		/// </summary>
		/// <param name="columnType">Spaltentyp</param>
		/// <param name="stringValue">Text</param>
		private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
		{
			StringBuilder sb = new StringBuilder();
			
			sb.Append(XML_COLUMNSTART);
			// A header cell holds two values: the caption ("Permissions" or a space) and then the
			// permission name.
			sb.Append(this.CreateValue(this.GetColumnHeaderName(columnType)));
			
			if (stringValue != null)
			{
				sb.Append(this.CreateValue(stringValue));
			}

			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		}

		/// <summary>
		/// Erzeugt ein XML column für Zeilen-Text
		/// </summary>
		/// <param name="columnType">Spaltentyp</param>
		/// <param name="stringValue">Text</param>
		private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
		{
			StringBuilder sb = new StringBuilder();
			
			sb.Append(XML_COLUMNSTART);
			sb.Append(this.CreateValue(this.GetColumnHeaderName(columnType)));
			sb.Append(XML_COLUMNSTOP);

			// A row header takes two columns, the caption ("User" or "Group") and the name. A null
			// name becomes a single space so the second value is never empty.
			sb.Append(XML_COLUMNSTART);
			
			if (stringValue != null)
			{
				sb.Append(this.CreateValue(stringValue));
			}
			else
			{
				sb.Append(this.CreateValue(" "));
			}

			sb.Append(XML_COLUMNSTOP);

			return sb.ToString();
		} // CreateRowHeader

		/// <summary>
		/// Erzeugt ein XML header
		/// </summary>
		/// <param name="Text">String</param>
		private string CreateHeadline(string Text)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(XML_HEADLINESTART);
			sb.Append(Text);
			sb.Append(XML_HEADLINESTOP);

			return sb.ToString();
		} // CreateHeadline

        /// <summary>
        /// Renders the lists and grids filled by the last Initialize call. Before any Initialize
        /// call the lists are empty, and the result holds only a header row with its two
        /// description columns.
        /// </summary>
        public string GetUserGroupPermissionMappingXML()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(XML_HEADER);
            sb.Append(XML_DATASTART);
            sb.Append(XML_ROWSSTART);

            // Header
            sb.Append(XML_ROWHEADERSTART);
            // Two description cells sit above the two row-header columns that CreateRowHeader
            // writes in each data row, so the permission columns line up. With 3 permissions each
            // row has 5 columns.
            sb.Append(this.CreateDescriptionColumn());
            sb.Append(this.CreateDescriptionColumn());

            for (int i = 0; i < this.m_Permissions.Count; i++)
            {
                // Only the first permission column shows the "Permissions" caption. The rest get a
                // blank caption above their name.
                if (i == 0)
                {
                    sb.Append(this.CreateColumnHeader(ColumnHeaderType.Permission, ((CosObject)this.m_Permissions[i]).Name));
                }
                else
                {
                    sb.Append(this.CreateColumnHeader(ColumnHeaderType.Blank, ((CosObject)this.m_Permissions[i]).Name));
                }
            }

            sb.Append(XML_ROWSTOP);

            // UserTable
            for (int i = 0; i < this.m_Users.Count; i++)
            {
                sb.Append(XML_ROWSTART);
                sb.Append(this.CreateRowHeader(ColumnHeaderType.User, ((CosObject)this.m_Users[i]).Name));

                for (int j = 0; j < this.m_Permissions.Count; j++)
                {
                    // Mismatch is checked first. A failed row shows the question mark with its
                    // message, True shows the image column, and False shows an empty value.
                    if (this.m_UserPermission[i, j].ValueType == ValueType.Mismatch)
                    {
                        sb.Append(this.CreateMismatchColumn(this.m_UserPermission[i, j].Message));
                    }
                    else if (this.m_UserPermission[i, j].ValueType == ValueType.True)
                    {
                        sb.Append(this.CreateImageColumn());
                    }
                    else
                    {
                        sb.Append(this.CreateEmptyColumn());
                    }
                }

                sb.Append(XML_ROWSTOP);
            }

            // GroupTable
            for (int i = 0; i < this.m_Groups.Count; i++)
            {
                // Group rows follow all user rows in the same layout, with the "Group" caption in
                // their first column.
                sb.Append(XML_ROWSTART);
                sb.Append(this.CreateRowHeader(ColumnHeaderType.Group, ((CosObject)this.m_Groups[i]).Name));

                for (int j = 0; j < this.m_Permissions.Count; j++)
                {
                    if (this.m_GroupPermission[i, j].ValueType == ValueType.Mismatch)
                    {
                        sb.Append(this.CreateMismatchColumn(this.m_GroupPermission[i, j].Message));
                    }
                    else if (this.m_GroupPermission[i, j].ValueType == ValueType.True)
                    {
                        sb.Append(this.CreateImageColumn());
                    }
                    else
                    {
                        sb.Append(this.CreateEmptyColumn());
                    }
                }

                sb.Append(XML_ROWSTOP);
            }

            sb.Append(XML_ROWSSTOP);
            sb.Append(XML_DATASTOP);

            return sb.ToString();
        } // GetUserGroupPermissionMappingXML

        #endregion


		#region Public Functions

        /// <summary>
		/// Setzt die Selektion auf das Objekt
        /// </summary>
		public void ClearFilter()
		{
			// Takes effect at the next Initialize call, because rows are collected only inside
			// GetData.
			this.m_Filter = null;
		} // ClearFilter

		/// <summary>
		/// Setzt die Selektion auf ein Authorization-Objekt
        /// </summary>
		/// <param name="authObjectsID">AuthorizationObjectsID</param>
		public void FilterAuthorizationObjects(ArrayList authObjectsID)
		{
			// The list reference is stored as given, and Clear does not reset it. It filters rows
			// for every later Initialize call until ClearFilter is called.
			this.m_Filter = authObjectsID;
		} // FilterAuthorizationObjects

        /// <summary>
        /// PermissionsOverview für das COS initialisieren
        /// </summary>
        public void InitializeCOSOverview()
        {
            // The type is set before Clear and GetData because every step of GetData branches on
            // it. COS leaves m_Object null, which none of the COS branches use.
            this.m_InitializeType = InitializeType.COS;
            this.Clear();

            this.m_Object = null;

            this.GetData();
        } // InitializeCOSOverview

        /// <summary>
		/// PermissionsOverview für das Project initialisieren
		/// </summary>
		/// <param name="ProjectID">ProjectID</param>
		public void InitializeProjectOverview(Guid ProjectID)
		{
            this.m_InitializeType = InitializeType.Project;
            this.Clear();

			// The target object must exist before GetData, because the admin check and the per-row
			// queries use m_Object.ID. An unknown ID still builds an object, with an empty name.
			this.m_Object = new CosObject(ProjectID, this.GetProjectName(ProjectID));

            this.GetData();
		} // InitializeProjectOverview
        
		/// <summary>
		/// PermissionsOverview für Alea initialisieren
		/// </summary>
		/// <param name="AleaID">AleaID</param>
		public void InitializeAleaOverview(Guid AleaID)
		{
			this.m_InitializeType = InitializeType.Alea;
			this.Clear();

			this.m_Object = new CosObject(AleaID, this.GetAleaName(AleaID));

			this.GetData();
		} // InitializeAleaOverview

		/// <summary>
		/// PermissionsOverview für den ReportCatalog initialisieren
		///	 </summary>
		/// <param name="ReportCatalogID">ReportCatalogID</param>
		public void InitializeReportCatalogOverview(Guid ReportCatalogID)
		{
            this.m_InitializeType = InitializeType.ReportCatalog;
            this.Clear();

			this.m_Object = new CosObject(ReportCatalogID, this.GetCatalogName(ReportCatalogID));

            this.GetData();
		} // InitializeReportCatalogOverview

        /// <summary>
		/// PermissionsOverview für die Consolidation initialisieren
        /// </summary>
		/// <param name="ConsolidationID">ConsolidationID</param>
		public void InitializeConsolidationOverview(Guid ConsolidationID)
		{
            this.m_InitializeType = InitializeType.Consolidation;
            this.Clear();

			this.m_Object = new CosObject(ConsolidationID, this.GetConsolidationName(ConsolidationID));

            this.GetData();
		} // InitializeConsolidationOverview

		/// <summary>
		/// PermissionsOverview für das Visual Framework initialisieren
		/// </summary>
		/// <param name="vfID">vfID</param>
		public void InitializeVisualFrameworkOverview(Guid vfID)
		{
            this.m_InitializeType = InitializeType.VisualFramework;
            this.Clear();

			this.m_Object = new CosObject(vfID, this.GetVFName(vfID));

            this.GetData();
		} // InitializeVisualFrameworkOverview

        /// <summary>
        /// PermissionsOverview für den Ordner initialisieren
        /// </summary>
		/// <param name="ReportFolderID">ReportFolderID</param>
		public void InitializeReportFolderOverview(Guid ReportFolderID)
		{
            this.m_InitializeType = InitializeType.Folder;
            this.Clear();

			this.m_Object = new CosObject(ReportFolderID, this.GetFolderName(ReportFolderID));

            this.GetData();
		} // InitializeReportFolderOverview

        /// <summary>
        /// PermissionsOverview für den Report initialisieren
        /// </summary>
		/// <param name="ReportID">ReportID</param>
		public void InitializeReportOverview(Guid ReportID)
		{
            this.m_InitializeType = InitializeType.Report;
            this.Clear();

			this.m_Object = new CosObject(ReportID, this.GetReportName(ReportID));

            this.GetData();
		} // InitializeReportOverview

        /// <summary>
        /// The order is required. Columns and their index come first, the admin flag decides which
        /// rows are collected, and the grids are sized from both.
        /// </summary>
        private void GetData()
        {
            this.GetPermissions();
            this.GetIsAdminister();
            this.GetAuthorizationObjects();
            this.GetEffectivPermissions();
        } // GetData

        #endregion
    }
}
