/*
 * Builds a grid of which users and groups hold which permissions, either on one target object or
 * on the system-wide Cos scope, and renders it as an XML table. A caller picks the scope with one
 * of the Initialize methods. Each one records the scope kind and target, clears earlier results
 * and runs GetData. GetData loads the permission columns, decides whether the current user is an
 * administrator, loads the user and group rows, and then asks the data object for each row's
 * granted permissions. The results live in two ValueInfo matrices, indexed by row position and by
 * the column position kept in _permissionsIndex, and GetUserGroupPermissionMappingXml reads them,
 * so its output reflects the last Initialize call.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Handler to calculate the actual user or group permissin effective list
    /// </summary>
    public class PermissionEffectiveList
    {
        #region enum ValueType
        /// <summary>
        /// Cell state in the matrices. False is the first member, so a ValueInfo left at its
        /// default reads as not granted. Mismatch marks a row whose permission lookup threw.
        /// </summary>
        private enum ValueType
        {
            False,
            True,
            Mismatch,
        };
        #endregion

        #region struct ValueInfo
        /// <summary>
        /// One matrix cell: its state plus the message shown for Mismatch cells. The message is
        /// empty for granted cells and null for cells that were never written.
        /// </summary>
        private struct ValueInfo
        {
            private ValueType _valueType;
            private string _message;
            //------------------
            // Constructor
            //------------------
            public ValueInfo(ValueType valType, string msg)
            {
                _valueType = valType;
                _message = msg;
            }
            //------------------
            // Properties
            //------------------
            public ValueType ValueType
            {
                get { return _valueType; }
                set { _valueType = value; }
            }
            public string Message
            {
                get { return _message; }
                set { _message = value; }
            }
        }        
        #endregion

        #region class CosObject
        /// <summary>
        /// Id and display name of a user, group, permission or target object. The four-argument
        /// constructor takes the name from the permission XML for the given culture and falls back
        /// to the plain name.
        /// </summary>
        private class CosObject
        {
            private readonly string _cosName;
            //------------------
            // Constructor, Public
            //------------------
            public CosObject(Guid id, string name)
            {
                Id = id;
                _cosName = name;
            }
            public CosObject(Guid id, string name, string xml, string culture)
            {
                Id = id;
                _cosName = PermissionXml.Name(name, xml, culture);
            }
            //------------------
            // Properties
            //------------------
            public Guid Id { get; private set; }
            /// <summary>
            /// The name is stored raw and HTML-encoded on every read, because the grid XML is built
            /// by string concatenation. For example, a name R&amp;D comes out as R&amp;amp;D.
            /// </summary>
            public string Name { get { return System.Web.HttpUtility.HtmlEncode(_cosName); } }
        }        
        #endregion

        #region enum ColumnHeaderType
        /// <summary>
        /// Selects the caption that GetColumnHeaderName writes; Unknown gives an empty caption.
        /// </summary>
        private enum ColumnHeaderType
        {
            Unknown,
            Blank,
            User,
            Group,
            Permission,
        }        
        #endregion

        #region class PermissionXml
        /// <summary>
        /// Reads localized texts from a permission's XMLDefinition. The document is used only when
        /// its root element is named Permission. The text comes from a child element named after a
        /// culture, inside the DisplayName or Description element.
        /// </summary>
        internal class PermissionXml
        {
            public static string Name(string name, string xml, string culture)
            {
                // The passed name is the fallback. It is returned unchanged when the XML is null
                // or cannot be parsed, has another root, has no DisplayName child, or holds no
                // usable culture entry.
                string newNamename = name;
                if (xml != null)
                {
                    // Any parse or lookup error is swallowed by the empty catch, which leaves the
                    // fallback in place.
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xml);

                        if (doc != null && doc.DocumentElement.Name == ObjectPermission)
                        {
                            // Only the first DisplayName child is read; the loop breaks there.
                            for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                            {
                                if (doc.DocumentElement.ChildNodes[i].Name == "DisplayName")
                                {
                                    // GetValue returns null when no culture entry matches, and the
                                    // null-coalescing operator then keeps the fallback name.
                                    newNamename = GetValue(doc.DocumentElement.ChildNodes[i], culture) ?? newNamename;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return newNamename;
            }
            /// <summary>
            /// Same lookup as Name but for the Description element, with the passed description as
            /// the fallback.
            /// </summary>
            public static string Description(string description, string xml, string culture)
            {
                string newDescription = description;
                if (xml != null)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xml);

                        if (doc != null && doc.DocumentElement.Name == ObjectPermission)
                        {
                            for (int i = 0; i < doc.DocumentElement.ChildNodes.Count; i++)
                            {
                                if (doc.DocumentElement.ChildNodes[i].Name == "Description")
                                {
                                    // Only the first Description child is used, and a null result
                                    // keeps the fallback.
                                    newDescription = GetValue(doc.DocumentElement.ChildNodes[i], culture) ?? newDescription;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                return newDescription;
            }
            /// <summary>
            /// Tries the exact culture element first, then its parent culture (for example "de-CH"
            /// then "de"), then "en". Returns null when none exists, and the callers then keep
            /// their fallback.
            /// </summary>
            private static string GetValue(XmlNode node, string culture)
            {
                string retVal = null;
                // A null culture and an empty culture both fall back to the current thread's UI
                // culture name.
                string cultureString = culture ?? System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

                if (cultureString.Length == 0)
                    cultureString = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

                // The culture name is used as an XPath child element name, so an entry for de-CH
                // must be an element literally named de-CH.
                XmlNode valueNode = node.SelectSingleNode(cultureString);
                if( valueNode == null )
                {
                    try
                    {
                        // CreateSpecificCulture throws for names it does not know. The catch then
                        // leaves valueNode null, so only the en entry is tried. For a neutral name
                        // such as de, the parent of the specific culture is de again, so this
                        // second lookup repeats the first.
                        System.Globalization.CultureInfo selectedLanguage = System.Globalization.CultureInfo.CreateSpecificCulture(cultureString);
                        if (selectedLanguage != null)
                            valueNode = node.SelectSingleNode(selectedLanguage.Parent.Name);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (valueNode == null)
                    valueNode = node.SelectSingleNode("en");

                // InnerText joins all text found below the chosen culture element.
                if (valueNode != null)
                    retVal = valueNode.InnerText;
                return retVal;
            }
        }
        #endregion

        #region enum InitializeType
        /// <summary>
        /// Scope kind set by the last Initialize call. It decides which permissions become columns,
        /// how the administrator flag is checked and which permission query runs for each row.
        /// </summary>
        private enum InitializeType
        {
            Unknown,
            Cos,
            Project,
            Alea,
            Consolidation,
            VisualFramework,
            ReportCatalog,
            DashboardCatalog,
            Folder,
            Report,
        }
        #endregion

        #region constants
        /// <summary>
        /// Object type names passed to SelectObject and SelectObjects.
        /// </summary>
        private const string ObjectAuthorization = "AuthorizationObject";
        private const string ObjectAuthorizationType = "AuthorizationObjectType";

        private const string ObjectReport = "ReportingReport";
        private const string ObjectFolder = "ReportingFolder";
        private const string ObjectCatalog = "Reporting";
        private const string ObjectDashboardCatalog = "DashboardCatalog";
        private const string ObjectConsolidation = "ApplicationBookingStore";
        private const string ObjectVisualFramework = "VisualFramework";
        private const string ObjectProject = "Project";
        private const string ObjectAlea = "Alea";
        private const string ObjectPermission = "Permission";

        /// <summary>
        /// Column names read from the returned DataTables.
        /// </summary>
        private const string IdAuthorizationType = "IDAuthorizationObjectType";
        private const string Id = "ID";
        private const string Name = "Name";
        private const string Type = "Type";
        private const string XmlDefinition = "XMLDefinition";
        private const string IdSharedString = "IDProjectNameSharedString";

        /// <summary>
        /// Permission IDs compared against the ID column. The ad hoc ones are also parsed with new
        /// Guid, which accepts this upper-case format.
        /// </summary>
        private const string NoRightPermission = "5D5AFDFB-A7C0-4367-9A29-6B8FB8CA1510";
        private const string PrivateFolderPermission = "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
        private const string AdministerPermission = "FED7DEA5-8731-4F09-BFA0-1802D7DC972A";
        private const string CosAdministerPermission = "F79BFBC2-D0A9-4968-81C1-72779697845E";
        private const string UseAdHocPermission = "8A6FA59F-BC1D-4EA4-9255-67E15C1E5338";
        private const string PrivateAdHocPermission = "B3078E6E-0072-48AD-9DEF-15E6E95D76E0";
        private const string PublicAdHocPermission = "DAC22F4B-BDAB-4161-BE57-71173EF3C8A2";

        /// <summary>
        /// Permission type IDs. Rows whose Type column equals one of these belong to that scope,
        /// and the same value is passed to the per-row permission queries.
        /// </summary>
        private const string CosPermissionType = "C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F";
        private const string ObjectPermissionType = "2B0A30EA-E817-419A-9F18-067F9B658AA0";
        private const string ProjectPermissionType = "BC499A06-9120-40FF-A14B-30AA5A199554";
        private const string AleaPermissionType = "9B23562E-BE72-4CDF-A97C-D5CD65660D8C";
        private const string CatalogPermissionType = "D0EBF788-393A-4C4D-997F-99B022538488";
        private const string DashboardCatalogPermissionType = "785DA6AE-1BF7-4469-81FA-04C507591D66";
        private const string ConsolidationPermissionType = "F5C5D539-D8E6-42A6-8364-BB9C5DF012BF";
        private const string VisualFrameworkPermissionType = "F03C8294-E44A-47E1-9866-4710CDD8E61C";

        /// <summary>
        /// Values of the Type column of an authorization object type. GetAuthorizationObjects
        /// compares them as strings.
        /// </summary>
        private const string UserType = "1";
        private const string GroupType = "2";

        /// <summary>
        /// DataTable.Select expression. For example, formatting it with ID and x gives ID='x'.
        /// </summary>
        private const string Filter1 = "{0}='{1}'";
        private const string FilterActive = "Active=1";

        /// <summary>
        /// Fragments of the grid XML. They are concatenated without an XML writer, so any text
        /// placed inside them must already be escaped.
        /// </summary>
        private const string XmlHeader = "<?xml version=\"1.0\"?>";

        private const string XmlDataStart = "<data>";
        private const string XmlDataStop = "</data>";

        private const string XmlHeadLinesStart = "<header>";
        private const string XmlHeadLinesStop = "</header>";

        private const string XmlRowsStart = "<rows>";
        private const string XmlRowsStop = "</rows>";

        private const string XmlRowStart = "<row><columns>";
        private const string XmlRowHeaderStart = "<row header=\"1\"><columns>";
        private const string XmlRowStop = "</columns></row>";

        private const string XmlColumnStart = "<column>";
        /// <summary>
        /// CreateMismatchColumn fills the {0} placeholder with String.Replace, not String.Format.
        /// </summary>
        private const string XmlColumnStartRed = "<column color=\"red\" message=\"{0}\">";
        private const string XmlColumnGreyStart = "<column description=\"1\">";
        private const string XmlColumnStop = "</column>";

        private const string XmlValueStart = "<value>";
        private const string XmlValueStartImage = "<value showimage=\"1\">";
        private const string XmlValueStartBold = "<value bold=\"1\">";
        private const string XmlValueStop = "</value>";
        private const string XmlValueEmpty = "<value/>";

        /// <summary>
        /// Numeric character references, written as they are into value elements.
        /// </summary>
        private const string XmlYes = "&#x2713;";
        private const string XmlQuestion = "&#63;";
        #endregion

        #region memeber vars
        /// <summary>
        /// Data access object that supplies the culture, the user identity, object lookups and
        /// permission queries.
        /// </summary>
        readonly IDWCoreDataObject _data;
        /// <summary>
        /// Each Initialize method sets this before Clear and GetData, because both the loading
        /// steps and the queries branch on it.
        /// </summary>
        private InitializeType _initializeType;
        /// <summary>
        /// IDs of the authorization objects to show; null means no filtering. Clear does not reset
        /// it, so a filter stays in force across Initialize calls until ClearFilter.
        /// </summary>
        private ArrayList _filter;
        /// <summary>
        /// True when the current user administers the scope. Only then are other users and any
        /// groups listed.
        /// </summary>
        private bool _isAdmin;
        /// <summary>
        /// Current user, set only when the data object is connected; otherwise it stays null.
        /// </summary>
        private readonly CosObject _user;
        /// <summary>
        /// Target object of the current scope; it is null for the Cos scope.
        /// </summary>
        private CosObject _object;
        /// <summary>
        /// Permission entries found for NoRightPermission and PrivateFolderPermission.
        /// GetPermissions compares against their Id to exclude or restrict them.
        /// </summary>
        private CosObject _withoutRight;
        private CosObject _privateFolder;
        private readonly ArrayList _groups = new ArrayList();
        private readonly ArrayList _users = new ArrayList();
        private readonly ArrayList _permissions = new ArrayList();
        /// <summary>
        /// Maps an upper-case permission ID string to its column position in _permissions.
        /// </summary>
        private readonly SortedList _permissionsIndex = new SortedList();
        /// <summary>
        /// Matrices sized [row count, permission count] by GetEffectivPermissions; they are null
        /// until then.
        /// </summary>
        private ValueInfo[,] _userPermission;
        private ValueInfo[,] _groupPermission;
        /// <summary>
        /// Culture name from the data object, used for localized permission, folder and report
        /// names.
        /// </summary>
        private readonly string _culture = string.Empty;
        #endregion

        /// <summary>
        /// Clears the lists so that the XML method works even before any Initialize call, then
        /// looks up the current user's name when connected.
        /// </summary>
        public PermissionEffectiveList(IDWCoreDataObject dataObject)
        {
            _data = dataObject;
            _culture = _data.Culture();

            Clear();
            if (_data.Connected)
                _user = new CosObject(_data.UserId(), GetAuthorizationObjectName(_data.UserId()));
        }
        /// <summary>
        /// Resets everything GetData fills. The scope kind, the filter and the administrator flag
        /// are left as they are.
        /// </summary>
        private void Clear()
        {
            _groups.Clear();
            _users.Clear();

            _object = null;
            _withoutRight = null;
            _privateFolder = null;

            _permissions.Clear();
            _permissionsIndex.Clear();
            
            _userPermission = null;
            _groupPermission = null;
        }
        public void ClearFilter()
        {
            _filter = null;
        }
        /// <summary>
        /// ArrayList.Contains compares entries with boxed Guid values, so the list must hold Guid
        /// objects. A string form of the same ID does not match.
        /// </summary>
        public void FilterAuthorizationObjects(ArrayList authObjectsId)
        {
            _filter = authObjectsId;
        }
        /// <summary>
        /// System-wide scope with no target object, so _object stays null and the Cos branches
        /// below never read _object.Id.
        /// </summary>
        public void InitializeCosOverview()
        {
            _initializeType = InitializeType.Cos;
            Clear();

            _object = null;
            GetData();
        }
        /// <summary>
        /// Each target-specific Initialize method follows the same order: set the scope kind,
        /// clear, set _object with the name looked up for the ID, then load. _object must be set
        /// before GetData because the administrator check and the per-row queries use its Id.
        /// </summary>
        public void InitializeProjectOverview(Guid projectId)
        {
            _initializeType = InitializeType.Project;
            Clear();

            _object = new CosObject(projectId, GetProjectName(projectId));
            GetData();
        }
        public void InitializeAleaOverview(Guid aleaId)
        {
            _initializeType = InitializeType.Alea;
            Clear();

            _object = new CosObject(aleaId, GetAleaName(aleaId));
            GetData();
        }
        public void InitializeReportCatalogOverview(Guid reportCatalogId)
        {
            _initializeType = InitializeType.ReportCatalog;
            Clear();

            _object = new CosObject(reportCatalogId, GetCatalogName(reportCatalogId));
            GetData();
        }
        public void InitializeDashboardCatalogOverview(Guid dashboardCatalogId)
        {
            _initializeType = InitializeType.DashboardCatalog;
            Clear();

            _object = new CosObject(dashboardCatalogId, GetDashboardCatalogName(dashboardCatalogId));
            GetData();
        }
        public void InitializeConsolidationOverview(Guid consolidationId)
        {
            _initializeType = InitializeType.Consolidation;
            Clear();

            _object = new CosObject(consolidationId, GetConsolidationName(consolidationId));
            GetData();
        }
        public void InitializeVisualFrameworkOverview(Guid visualFrameworkId)
        {
            _initializeType = InitializeType.VisualFramework;
            Clear();

            _object = new CosObject(visualFrameworkId, GetVfName(visualFrameworkId));
            GetData();
        }
        /// <summary>
        /// Folder and report scopes use the report permission queries, and their names come from a
        /// shared string when one exists.
        /// </summary>
        public void InitializeReportFolderOverview(Guid reportFolderId)
        {
            _initializeType = InitializeType.Folder;
            Clear();

            _object = new CosObject(reportFolderId, GetFolderName(reportFolderId));
            GetData();
        }
        public void InitializeReportOverview(Guid reportId)
        {
            _initializeType = InitializeType.Report;
            Clear();

            _object = new CosObject(reportId, GetReportName(reportId));
            GetData();
        }
        /// <summary>
        /// The order matters. Permission columns come first, then the administrator flag, which
        /// decides which users and groups GetAuthorizationObjects keeps. The matrices come last,
        /// because they are sized from the lists the earlier steps filled.
        /// </summary>
        private void GetData()
        {
            GetPermissions();
            GetIsAdminister();
            GetAuthorizationObjects();
            GetEffectivPermissions();
        }
        /// <summary>
        /// Each name lookup returns an empty string when no row matches the ID, and only the first
        /// row's Name column is used.
        /// </summary>
        private string GetAuthorizationObjectName(Guid authorizationId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectAuthorization, authorizationId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        private string GetProjectName(Guid projectId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectProject, projectId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        private string GetAleaName(Guid aleaId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectAlea, aleaId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        private string GetCatalogName(Guid catalogId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectCatalog, catalogId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        private string GetDashboardCatalogName(Guid catalogId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectDashboardCatalog, catalogId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        private string GetConsolidationName(Guid consolidationId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectConsolidation, consolidationId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        private string GetVfName(Guid visualFrameworkId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectVisualFramework, visualFrameworkId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                    objectName = data.Rows[0][Name].ToString();
            }
            return objectName;
        }
        /// <summary>
        /// Prefers the localized shared string when the row has a non-null, non-empty
        /// IdSharedString and the lookup yields non-empty text; useDefaultName is true in exactly
        /// that case. Otherwise the Name column is used, for example when IdSharedString is DBNull
        /// or the lookup returns null.
        /// </summary>
        private string GetFolderName(Guid folderId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectFolder, folderId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                {
                    bool useDefaultName = false;
                    if (!(data.Rows[0][IdSharedString] is DBNull))
                    {
                        string idSharedString = data.Rows[0][IdSharedString].ToString();
                        if (idSharedString.Length > 0)
                        {
                            objectName = _data.GetStringValue(idSharedString, _culture);
                            if (objectName != null)
                                useDefaultName = (objectName.Length > 0);
                        }
                    }
                    if (!useDefaultName)
                        objectName = data.Rows[0][Name].ToString();
                }
            }
            return objectName;
        }
        /// <summary>
        /// Same rule as GetFolderName, applied to a report row.
        /// </summary>
        private string GetReportName(Guid reportId)
        {
            string objectName = string.Empty;
            using (DataTable data = _data.SelectObject(ObjectReport, reportId.ToString(), false))
            {
                if (data.Rows.Count > 0)
                {
                    bool useDefaultName = false;
                    if (!(data.Rows[0][IdSharedString] is DBNull))
                    {
                        string idSharedString = data.Rows[0][IdSharedString].ToString();
                        if (idSharedString.Length > 0)
                        {
                            objectName = _data.GetStringValue(idSharedString, _culture);
                            if (objectName != null)
                                useDefaultName = (objectName.Length > 0);
                        }
                    }
                    if (!useDefaultName)
                        objectName = data.Rows[0][Name].ToString();
                }
            }
            return objectName;
        }
        /// <summary>
        /// Blank yields a single space rather than an empty string, so that header value element is
        /// not empty.
        /// </summary>
        private string GetColumnHeaderName(ColumnHeaderType columnType)
        {
            string retVal = string.Empty;
            switch (columnType)
            {
                case ColumnHeaderType.Blank:
                    retVal = " ";
                    break;
                case ColumnHeaderType.User:
                    retVal = Strings_Controls.Cap_User;
                    break;
                case ColumnHeaderType.Group:
                    retVal = Strings_Controls.Cap_Group;
                    break;
                case ColumnHeaderType.Permission:
                    retVal = Strings_Controls.Cap_Permissions;
                    break;
                case ColumnHeaderType.Unknown:
                    retVal = string.Empty;
                    break;
            }
            return retVal;
        }
        /// <summary>
        /// Fills _permissions, the ordered list of columns, and _permissionsIndex from all
        /// permission rows.
        /// </summary>
        private void GetPermissions()
        {
            using (DataTable allPermissions = _data.SelectObjects(ObjectPermission, string.Empty, string.Empty, true))
            {

                //---------------------------
                // GetPermission
                //---------------------------
                string filter = string.Format(Filter1, Id, NoRightPermission);
                // Both special permissions are found first because the loops below compare against
                // their Id.
                DataRow[] rows = allPermissions.Select(filter);
                if (rows.Length > 0)
                    _withoutRight = new CosObject(DWConvertion.ToGuid(rows[0][Id].ToString()), rows[0][Name].ToString(), rows[0][XmlDefinition].ToString(), _culture);

                filter = string.Format(Filter1, Id, PrivateFolderPermission);
                rows = allPermissions.Select(filter);
                if (rows.Length > 0)
                    _privateFolder = new CosObject(DWConvertion.ToGuid(rows[0][Id].ToString()), rows[0][Name].ToString(), rows[0][XmlDefinition].ToString(), _culture);


                //---------------------------
                // GetTypePermission
                //---------------------------
                SortedList tmp = new SortedList();
                // tmp is keyed by the raw Name column, so columns come out sorted by that name
                // rather than by the localized display name. SortedList.Add throws
                // ArgumentException if two collected permissions share a Name. Scope-type
                // permissions are collected for every scope except Folder and Report.
                if (_initializeType != InitializeType.Folder && _initializeType != InitializeType.Report)
                {
                    string typePermission = string.Empty;
                    switch (_initializeType)
                    {
                        case InitializeType.Cos:
                            typePermission = CosPermissionType;
                            break;
                        case InitializeType.Project:
                            typePermission = ProjectPermissionType;
                            break;
                        case InitializeType.Alea:
                            typePermission = AleaPermissionType;
                            break;
                        case InitializeType.Consolidation:
                            typePermission = ConsolidationPermissionType;
                            break;
                        case InitializeType.VisualFramework:
                            typePermission = VisualFrameworkPermissionType;
                            break;
                        case InitializeType.ReportCatalog:
                        case InitializeType.Folder:
                        case InitializeType.Report:
                            typePermission = CatalogPermissionType;
                            break;
                        case InitializeType.DashboardCatalog:
                            typePermission = DashboardCatalogPermissionType;
                            break;
                    }
                    // Selects every permission whose Type column equals the scope's type ID.
                    filter = string.Format(Filter1, Type, typePermission);
                    rows = allPermissions.Select(filter);
                    foreach (DataRow typerow in rows)
                    {
                        Guid fkId = DWConvertion.ToGuid(typerow[Id].ToString());
                        string fkName = typerow[Name].ToString();

                        // The private-folder permission is added only for Folder or ReportCatalog
                        // scopes; every other matching row is added.
                        if (fkId == _privateFolder.Id)
                        {
                            if (_initializeType == InitializeType.Folder || _initializeType == InitializeType.ReportCatalog)
                                tmp.Add(fkName, new CosObject(fkId, fkName, typerow[XmlDefinition].ToString(), _culture));
                        }
                        else
                        {
                            tmp.Add(fkName, new CosObject(fkId, fkName, typerow[XmlDefinition].ToString(), _culture));
                        }
                    }
                }

                // Object-level permissions are added for every scope except Cos. The no-right
                // permission is left out, and the same private-folder rule applies.
                if (_initializeType != InitializeType.Cos)
                {
                    filter = string.Format(Filter1, Type, ObjectPermissionType);
                    rows = allPermissions.Select(filter);
                    foreach (DataRow objectRow in rows)
                    {
                        Guid objId = DWConvertion.ToGuid(objectRow[Id].ToString());
                        string objName = objectRow[Name].ToString();

                        if (objId != _withoutRight.Id)
                        {
                            if (objId == _privateFolder.Id)
                            {
                                if (_initializeType == InitializeType.Folder || _initializeType == InitializeType.ReportCatalog)
                                    tmp.Add(objName, new CosObject(objId, objName, objectRow[XmlDefinition].ToString(), _culture));
                            }
                            else
                            {
                                tmp.Add(objName, new CosObject(objId, objName, objectRow[XmlDefinition].ToString(), _culture));
                            }
                        }
                    }
                }
                // Walks tmp in sorted order, skips the three ad hoc permissions and records each
                // kept permission's column position. For example, with kept permissions named A, B
                // and C, the index maps A's ID to 0, B's to 1 and C's to 2.
                for (int i = 0; i < tmp.Count; i++)
                {
                    CosObject permission = (CosObject)tmp.GetByIndex(i);
                    if (!permission.Id.Equals(new Guid(UseAdHocPermission)))
                        if (!permission.Id.Equals(new Guid(PublicAdHocPermission)))
                            if (!permission.Id.Equals(new Guid(PrivateAdHocPermission)))
                            {
                                _permissions.Add(permission);
                                // Guid.ToString yields lower-case hex, so the key is upper-cased.
                                // The Set methods upper-case the returned IDs the same way, so the
                                // lookups match.
                                _permissionsIndex.Add(permission.Id.ToString().ToUpper(), _permissions.Count - 1);
                            }
                }
            }
        }
        /// <summary>
        /// Cos checks a global permission. Model-type scopes check AdministerPermission on the
        /// target through the model query, and Folder and Report through the report query. Unknown
        /// leaves the flag false.
        /// </summary>
        private void GetIsAdminister()
        {
            _isAdmin = false;
            switch (_initializeType)
            {
                case InitializeType.Cos:
                    _isAdmin = _data.HasPermission(CosAdministerPermission);
                    break;
                case InitializeType.Project:
                case InitializeType.Alea:
                case InitializeType.Consolidation:
                case InitializeType.VisualFramework:
                case InitializeType.ReportCatalog:
                case InitializeType.DashboardCatalog:
                    _isAdmin = _data.HasModelPermission(_object.Id.ToString(), AdministerPermission);
                    break;
                case InitializeType.Folder:
                case InitializeType.Report:
                    _isAdmin = _data.HasReportPermission(_object.Id.ToString(), AdministerPermission);
                    break;
            }
        }
        /// <summary>
        /// Builds the user and group rows from active authorization objects, applying the filter
        /// and the administrator flag.
        /// </summary>
        private void GetAuthorizationObjects()
        {
            bool doFilter = _filter != null;
            // Maps each authorization object type ID to its Type column value, so that each object
            // can be classed as a user or a group.
            SortedList authorizationObjectTypeHelper = new SortedList();
            using (DataTable allTypes = _data.SelectObjects(ObjectAuthorizationType, string.Empty, string.Empty, true))
            {
                foreach (DataRow typeRow in allTypes.Rows)
                {
                    Guid typeId = DWConvertion.ToGuid(typeRow[Id].ToString());
                    string typeName = typeRow[Type].ToString();
                    authorizationObjectTypeHelper.Add(typeId, typeName);
                }
            }

            using (DataTable AllAuthorizationObject = _data.SelectObjects(ObjectAuthorization, string.Empty, "@@Name", true))
            {
                // Only rows with Active=1 are considered.
                DataRow[] rows = AllAuthorizationObject.Select(FilterActive);
                foreach (DataRow authorizationObjectRow in rows)
                {
                    Guid id = DWConvertion.ToGuid(authorizationObjectRow[Id].ToString());
                    bool isValid = true;
                    if (doFilter)
                        isValid = _filter.Contains(id);

                    if (isValid)
                    {
                        Guid typeId = DWConvertion.ToGuid(authorizationObjectRow[IdAuthorizationType].ToString());
                        string name = authorizationObjectRow[Name].ToString();
                        //---------------------------
                        // Get authorizationObjectType
                        //---------------------------
                        string authorizationObjectType = (string)authorizationObjectTypeHelper[typeId];
                        // The SortedList indexer returns null for a type ID that is not in the
                        // map, so such an object matches neither type and is skipped. A
                        // non-administrator gets at most their own user row and no group rows.
                        if (authorizationObjectType == UserType)
                        {
                            if (_isAdmin || id == _user.Id)
                                _users.Add(new CosObject(id, name));
                        }
                        if (authorizationObjectType == GroupType && _isAdmin)
                            _groups.Add(new CosObject(id, name));
                    }
                }
            }
        }
        /// <summary>
        /// Marks as granted each returned permission that is a column. Returned IDs outside the
        /// column set are ignored, and cells never marked keep the default False.
        /// </summary>
        private void SetUserPermissionResult(DataTable table, int user)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                string permissionId = table.Rows[i][Id].ToString().ToUpper();
                if (_permissionsIndex.Contains(permissionId))
                {
                    int permissionIndex = (int)_permissionsIndex[permissionId];
                    _userPermission[user, permissionIndex] = new ValueInfo(ValueType.True, string.Empty);
                }
            }
        }
        /// <summary>
        /// Group counterpart of SetUserPermissionResult, writing into _groupPermission.
        /// </summary>
        private void SetGroupPermissionResult(DataTable table, int group)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {                
                string permissionId = table.Rows[i][Id].ToString().ToUpper();
                if (_permissionsIndex.Contains(permissionId))
                {
                    int permissionIndex = (int)_permissionsIndex[permissionId];
                    _groupPermission[group, permissionIndex] = new ValueInfo(ValueType.True, string.Empty);
                }
            }
        }
        /// <summary>
        /// Allocates both matrices, then runs one permission query per user and one per group for
        /// the current scope. The matrices exist before any query runs, so a failing row can still
        /// be filled.
        /// </summary>
        private void GetEffectivPermissions()
        {
            // A zero count in either dimension gives an empty array, and the loops below then do
            // nothing.
            _userPermission = new ValueInfo[_users.Count, _permissions.Count];
            _groupPermission = new ValueInfo[_groups.Count, _permissions.Count];
            for (int user = 0; user < _users.Count; user++)
            {
                try
                {
                    Guid userId = ((CosObject)_users[user]).Id;
                    string userIdString = userId.ToString();
                    switch (_initializeType)
                    {
                        case InitializeType.Cos:
                            // Cos asks for the row's global permissions. Model scopes pass the
                            // target ID and the scope's permission type. Folder and Report use the
                            // report query with the object permission type.
                            using (DataTable table = _data.GetPermissions(CosPermissionType, userIdString))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.Project:
                            using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), ProjectPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.Alea:
                            using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), AleaPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.Consolidation:
                            using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), ConsolidationPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.VisualFramework:
                            using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), VisualFrameworkPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.ReportCatalog:
                            using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), CatalogPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.DashboardCatalog:
                            using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), DashboardCatalogPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                        case InitializeType.Folder:
                        case InitializeType.Report:
                            using (DataTable table = _data.GetReportPermissions(_object.Id.ToString(), ObjectPermissionType, userIdString, false))
                            {
                                SetUserPermissionResult(table, user);
                            }
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // Only the innermost exception's message is kept. For a chain where A wraps B
                    // and B wraps C, the message is C's. An exception with no inner exception
                    // leaves msg empty.
                    string msg = string.Empty;
                    while( ex.InnerException != null )
                        msg = (ex = ex.InnerException).Message;

                    // The whole row is set to Mismatch, which overwrites any cells that
                    // SetUserPermissionResult marked before the failure.
                    for (int perm = 0; perm < _permissions.Count; perm++)
                    {
                        _userPermission[user, perm] = new ValueInfo(ValueType.Mismatch, msg);
                    }
                }
            }
            for (int group = 0; group < _groups.Count; group++)
            {
                try
                {
                    Guid groupId = ((CosObject)_groups[group]).Id;
                    string groupIdString = groupId.ToString();
                    switch (_initializeType)
                    {
                    case InitializeType.Cos:
                        using (DataTable table = _data.GetPermissions(CosPermissionType, groupIdString))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.Project:
                        using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), ProjectPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.Alea:
                        using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), AleaPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.Consolidation:
                        using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), ConsolidationPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.VisualFramework:
                        using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), VisualFrameworkPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.ReportCatalog:
                        using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), CatalogPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.DashboardCatalog:
                        using (DataTable table = _data.GetModelPermissions(_object.Id.ToString(), DashboardCatalogPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    case InitializeType.Folder:
                    case InitializeType.Report:
                        using (DataTable table = _data.GetReportPermissions(_object.Id.ToString(), ObjectPermissionType, groupIdString, false))
                        {
                            SetGroupPermissionResult(table, group);
                        }
                        break;
                    }

                }
                catch (Exception ex)
                {
                    // Same innermost-message rule and whole-row Mismatch as for users.
                    string msg = string.Empty;
                    while( ex.InnerException != null )
                        msg = (ex = ex.InnerException).Message;

                    for (int perm = 0; perm < _permissions.Count; perm++)
                    {
                        _groupPermission[group, perm] = new ValueInfo(ValueType.Mismatch, msg);
                    }
                }
            }
        }

        #region Xml
        /// <summary>
        /// The text is inserted unescaped, so it must already be valid XML text. CosObject.Name is
        /// encoded, while the resource captions are written as they are.
        /// </summary>
        private string CreateValue(string text)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlValueStart);
            xml.Append(text);
            xml.Append(XmlValueStop);
            return xml.ToString();
        }
        /// <summary>
        /// A bold question mark marks a cell whose lookup failed.
        /// </summary>
        private string CreateMismatchValue()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlValueStartBold);
            xml.Append(XmlQuestion);
            xml.Append(XmlValueStop);
            return xml.ToString();
        }
        /// <summary>
        /// An empty value carrying showimage="1" marks a granted cell.
        /// </summary>
        private string CreateImageValue()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlValueStartImage);
            xml.Append(XmlValueStop);
            return xml.ToString();
        }
        private string CreateBoldValue(string text)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlValueStartBold);
            xml.Append(text);
            xml.Append(XmlValueStop);
            return xml.ToString();
        }
        private string CreateEmptyValue()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlValueEmpty);
            return xml.ToString();
        }
        private string CreateEmptyColumn()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStart);
            xml.Append(CreateEmptyValue());
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        /// <summary>
        /// A column flagged description="1" with an empty value. The header row starts with two of
        /// these.
        /// </summary>
        private string CreateDescriptionColumn()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnGreyStart);
            xml.Append(CreateEmptyValue());
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        private string CreateColumn(string text)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStart);
            xml.Append(CreateValue(text));
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        /// <summary>
        /// HtmlEncode escapes quotes, ampersands and angle brackets, so the message stays a valid
        /// attribute value. For example, a&lt;b becomes a&amp;lt;b.
        /// </summary>
        private string CreateMismatchColumn(string message)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStartRed.Replace("{0}", System.Web.HttpUtility.HtmlEncode(message)));
            xml.Append(CreateMismatchValue());
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        private string CreateImageColumn()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStart);
            xml.Append(CreateImageValue());
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        private string CreateBoldColumn(string text)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStart);
            xml.Append(CreateBoldValue(text));
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        /// <summary>
        /// One column holding two values: the caption and, when given, the permission name.
        /// </summary>
        private string CreateColumnHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStart);
            xml.Append(CreateValue(GetColumnHeaderName(columnType)));
            if (stringValue != null)
                xml.Append(CreateValue(stringValue));
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        /// <summary>
        /// Writes two columns: the caption, then the name, or a single space when the name is null.
        /// They line up with the two description columns of the header row.
        /// </summary>
        private string CreateRowHeader(ColumnHeaderType columnType, string stringValue)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlColumnStart);
            xml.Append(CreateValue(GetColumnHeaderName(columnType)));
            xml.Append(XmlColumnStop);
            xml.Append(XmlColumnStart);
            xml.Append(stringValue != null ? CreateValue(stringValue) : CreateValue(" "));
            xml.Append(XmlColumnStop);
            return xml.ToString();
        }
        /// <summary>
        /// Wraps the text in a header element.
        /// </summary>
        private string CreateHeadline(string text)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append(XmlHeadLinesStart);
            xml.Append(text);
            xml.Append(XmlHeadLinesStop);
            return xml.ToString();
        }
        /// <summary>
        /// Renders the grid from the state left by the last Initialize call. There is one header
        /// row, then one row per user, then one per group, each with two leading columns followed
        /// by one column per permission. For example, 2 users, 1 group and 3 permissions give 1
        /// header row and 3 data rows of 5 columns each. Before any Initialize call the lists are
        /// empty, so only the header row's two description columns are written.
        /// </summary>
        public string GetUserGroupPermissionMappingXml()
        {
            StringBuilder xml = new StringBuilder();
            //--------------------------------
            // Head
            //--------------------------------
            xml.Append(XmlHeader);
            xml.Append(XmlDataStart);
            xml.Append(XmlRowsStart);

            xml.Append(XmlRowHeaderStart);
            xml.Append(CreateDescriptionColumn());
            xml.Append(CreateDescriptionColumn());

            //--------------------------------
            // Columns
            //--------------------------------
            for (int perm = 0; perm < _permissions.Count; perm++)
            {
                // Only the first permission column gets the Permissions caption; the others get a
                // blank one.
                if (perm == 0)
                    xml.Append(CreateColumnHeader(ColumnHeaderType.Permission, ((CosObject)_permissions[perm]).Name));
                else                
                    xml.Append(CreateColumnHeader(ColumnHeaderType.Blank, ((CosObject)_permissions[perm]).Name));                
            }
            xml.Append(XmlRowStop);

            //--------------------------------
            // Data
            //--------------------------------
            for (int user = 0; user < _users.Count; user++)
            {
                // Each user row opens with the User caption and the encoded user name.
                xml.Append(XmlRowStart);                
                xml.Append(CreateRowHeader(ColumnHeaderType.User, ((CosObject)_users[user]).Name));
                for (int perm = 0; perm < _permissions.Count; perm++)
                {
                    // Each cell becomes a mismatch column with the message, an image column when
                    // granted, or an empty column otherwise.
                    if (_userPermission[user, perm].ValueType == ValueType.Mismatch)
                    {
                        xml.Append(CreateMismatchColumn(_userPermission[user, perm].Message));
                    }
                    else
                    {
                        if (_userPermission[user, perm].ValueType == ValueType.True)
                            xml.Append(CreateImageColumn());
                        else                        
                            xml.Append(CreateEmptyColumn());
                    }
                }
                xml.Append(XmlRowStop);
            }
            // Group rows follow all user rows and use the same cell rules.
            for (int group = 0; group < _groups.Count; group++)
            {
                xml.Append(XmlRowStart);
                xml.Append(CreateRowHeader(ColumnHeaderType.Group, ((CosObject)_groups[group]).Name));
                for (int perm = 0; perm < _permissions.Count; perm++)
                {
                    if (_groupPermission[group, perm].ValueType == ValueType.Mismatch)
                    {
                        xml.Append(CreateMismatchColumn(_groupPermission[group, perm].Message));
                    }
                    else
                    {
                        if (_groupPermission[group, perm].ValueType == ValueType.True)
                            xml.Append(CreateImageColumn());
                        else                        
                            xml.Append(CreateEmptyColumn());
                    }
                }
                xml.Append(XmlRowStop);
            }

            //-------------
            //Tail
            //-------------
            xml.Append(XmlRowsStop);
            // Closes rows and data in the reverse order of opening; no header element is written.
            xml.Append(XmlDataStop);
            return xml.ToString();
        }
        #endregion

  }
}
