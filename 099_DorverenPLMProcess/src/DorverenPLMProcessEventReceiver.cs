using System;
using Microsoft.SharePoint;
using System.Security.Permissions;
using Dorveren.CompanyOn.Core;
using System.Runtime.InteropServices;
using CoreConstants = Dorveren.CompanyOn.Core.Constants;

namespace Dorveren.PLMProcess
{
    /// <summary>
    /// Feature receiver whose activation writes PLM Process rows into shared lists. The Guid
    /// attribute gives the class a fixed COM identity. The overridden properties below return
    /// constant values (title, URL, description, template STS, unique permissions on, web feature
    /// id) through members the base class declares as overridable.
    /// </summary>
    [Guid("edc2a1ca-575c-4902-a4dc-8d51f273d71f")]
    public class DorverenPLMProcessEventReceiver : CompanionFeatureReceiver
    {
        #region Common Site Parameters and Feature guids

        public override string WebTitle
        {
            get
            {
                return Constants.PLMProcessSiteTitle;
            }
        }

        public override string WebURL
        {
            get { return Constants.PLMProcessSiteURL; }
        }

        /// <summary>
        /// Returns the same constant as WebTitle, so both properties yield identical text; changing
        /// that constant changes both.
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.PLMProcessSiteTitle; }
        }

        // Supported Site Templates:
        // STS - Team Site | SPS - Portal site | SPSMSITE | BSP - SharePoint 2010 Holding Pages
        // STS#0 and STS#1 are similar with minor differences
        public override string WebTemplate
        {
            get { return "STS"; }
        }

        // Define whether to have separate permissions or use the parent permissions
        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        public override Guid WebFeatureId
        {
            get { return Constants.PLMProcessWebFeatureId; }
        }
        #endregion

        /// <summary>
        /// Order matters here. The diagnostics area is registered first. The base activation then
        /// runs outside any try block, so its exceptions propagate to the caller. Only after that
        /// are the lists updated, inside an outer try. Each list section has its own try/catch, so
        /// a failure in, say, the Application Views section is logged and the Language Fallback and
        /// BI sections still run. Because rows are deleted before they are added, running
        /// activation twice leaves the same row counts as running it once.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registers the logging area with the single category held in diagnosticCategories,
            // warning-level events and medium trace severity, before any of the Logger calls below
            // run.
            Logger.AddDiagnosticsArea(CoreConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, 
                Microsoft.SharePoint.Administration.EventSeverity.Warning, 
                Microsoft.SharePoint.Administration.TraceSeverity.Medium);
            
            // Setup the site
            base.FeatureActivated(properties);

            try
            {
                // Opens a new SPSite from the ID of the feature's parent and disposes it when the
                // using block ends. The as cast yields null when the parent is not an SPSite;
                // reading .ID then throws NullReferenceException. The outer catch logs that, and
                // no list is touched.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    #region Update Applications List

                    // Applications section: find the list on the root web, clear old PLM Process
                    // rows, then add one row per supported ERP version.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationsListName + " for Dorveren PLMProcess Application", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                        // Looked up by title on the root web. The null check below is the only
                        // branch that skips this section without an exception, and any exception
                        // from the lookup lands in this section's catch.
                        SPList appListInsideSite = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                        if (appListInsideSite != null)
                        {
                            // Delete any pre-existing records for Dorveren PLMProcess Application
                            SPQuery query = new SPQuery();
                            // CAML filter matching rows whose LogicalID_x0020_Prefix text equals
                            // the PLM Process prefix exactly. The same literal appears in the two
                            // sections below, in the rows written here and in the static
                            // collections, so a prefix change must be made in every one of those
                            // places.
                            string sQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.plmprocess</Value></Eq></Where>";
                            query.Query = sQuery;

                            SPListItemCollection logicalIdItems = appListInsideSite.GetItems(query);

                            // Zero matches, as on a first activation, only logs a trace; the add
                            // step after this if/else runs either way.
                            if (logicalIdItems == null || logicalIdItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationsListName + " while setting up Dorveren PLMProcess Application. No records were deleted.",
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + logicalIdItems.Count + " records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                                // Get the item ids beforehand, as deleting may reorder the IDs
                                var itemIds = new System.Collections.Generic.List<int>();
                                // Copies the IDs out of the query result first, so the result
                                // collection is not enumerated while items are being deleted from
                                // the list.
                                foreach (SPListItem id in logicalIdItems)
                                {
                                    itemIds.Add(id.ID);
                                }

                                // Each ID is re-fetched from the list and deleted on its own. With
                                // matches 3, 7 and 9, this issues three separate deletes in that
                                // order.
                                foreach (int itemId in itemIds)
                                {
                                    SPListItem appItem = appListInsideSite.GetItemById(itemId);
                                    if (appItem != null)
                                    {
                                        appItem.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + logicalIdItems.Count + " records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            }


                            // Add 1st record for ERP 10.10
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.plmprocess in " + CoreConstants.ApplicationsListName, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            // Items.Add creates the row in memory; nothing is saved until Update
                            // is called after the fields are set.
                            SPListItem appItem0 = appListInsideSite.Items.Add();
                            appItem0["Title"] = "Dorveren PLM Process";
                            appItem0["LogicalID_x0020_Prefix"] = "lid://dorveren.plmprocess";
                            // The two rows written in this section differ only in
                            // ERP_x0020_Version (10.10 here, 10.11 below). Every other field holds
                            // the same value, so after activation the list holds two rows with
                            // this prefix unless something else writes to it.
                            appItem0["ERP_x0020_Version"] = "10.10";
                            appItem0["Context"] = "FsOptivaWeb";
                            appItem0["DrillbackMethod"] = "JavascriptMessage";
                            appItem0["FavoritesMethod"] = "URLRedirect";
                            appItem0["NavigationMethod"] = "UniqueIFrame";
                            appItem0["App_x0020_Init_x0020_Message"] = "Implicit";
                            appItem0.Update();
                            Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.plmprocess in " + CoreConstants.ApplicationsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                            // Add 2nd record for ERP 10.11
                            SPListItem appItem1 = appListInsideSite.Items.Add();
                            // Same field values as the first row except the version. Supporting
                            // another version means repeating this block with a new version
                            // string.
                            appItem1["Title"] = "Dorveren PLM Process";
                            appItem1["LogicalID_x0020_Prefix"] = "lid://dorveren.plmprocess";
                            appItem1["ERP_x0020_Version"] = "10.11";
                            appItem1["Context"] = "FsOptivaWeb";
                            appItem1["DrillbackMethod"] = "JavascriptMessage";
                            appItem1["FavoritesMethod"] = "URLRedirect";
                            appItem1["NavigationMethod"] = "UniqueIFrame";
                            appItem1["App_x0020_Init_x0020_Message"] = "Implicit";
                            appItem1.Update();
                            Logger.TraceToDeveloper("Successfully added a 2nd record for lid://dorveren.plmprocess in " + CoreConstants.ApplicationsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationsListName + "while setting up Dorveren PLMProcess Application. No records were added or deleted.",
                                                                0,
                                                                Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                                Constants.PLMProcessDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationsListName + " while setting up Dorveren PLMProcess Application.",
                                                            0,
                                                            Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                            Constants.PLMProcessDiagnosticAreaCategoryName);
                    }

                    #endregion


                    #region Update Application Views List

                    // Application Views section: the same delete-then-add pattern, but the rows
                    // come from ApplicationViewList instead of inline values. An exception in the
                    // Applications section above does not prevent this one from running.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationViewsListName + " for Dorveren PLMProcess Application", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                        SPList appViewListInsideSite = site.RootWeb.Lists[CoreConstants.ApplicationViewsListName];
                        if (appViewListInsideSite != null)
                        {
                            // Delete any pre-existing records for Dorveren PLMProcess Application
                            SPQuery query = new SPQuery();
                            string sQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.plmprocess</Value></Eq></Where>";
                            query.Query = sQuery;

                            SPListItemCollection logicalIdItems = appViewListInsideSite.GetItems(query);

                            if (logicalIdItems == null || logicalIdItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren PLMProcess Application. No records were deleted.",
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + logicalIdItems.Count + " records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationViewsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                                // Get the item ids beforehand, as deleting may reorder the IDs
                                var itemIds = new System.Collections.Generic.List<int>();
                                foreach (SPListItem id in logicalIdItems)
                                {
                                    itemIds.Add(id.ID);
                                }

                                foreach (int itemId in itemIds)
                                {
                                    SPListItem appViewItem = appViewListInsideSite.GetItemById(itemId);
                                    if (appViewItem != null)
                                    {
                                        appViewItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + logicalIdItems.Count + " records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationViewsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            }

                            // Add records
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationViewsListName, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            // ApplicationViewList holds four entries, a Home view and a
                            // Documentation view for each of 10.10 and 10.11, so this loop adds
                            // four rows per activation.
                            foreach (ApplicationViewData applicationView in ApplicationViewList)
                            {
                                SPListItem appViewItem = appViewListInsideSite.Items.Add();
                                appViewItem["Title"] = applicationView.Title;
                                appViewItem["LogicalID_x0020_Prefix"] = applicationView.LogicalIDPrefix;
                                appViewItem["ERP_x0020_Version"] = applicationView.ERPVersion;
                                appViewItem["View_x0020_ID"] = applicationView.ViewID;
                                // Templates such as
                                // {Hostname}:{Port}/{Context}/doc/documentation.html are stored as
                                // literal text, and nothing in this class substitutes the
                                // placeholders. The 10.10 and 10.11 Documentation templates point
                                // to different paths.
                                appViewItem["URL_x0020_Template"] = applicationView.URLTemplate;
                                appViewItem.Update();
                            }

                            // The count comes from the static collection, four entries, not from
                            // rows re-read from the list.
                            Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.plmprocess into " + CoreConstants.ApplicationViewsListName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren PLMProcess Application. No records were added or deleted.",
                                                                0,
                                                                Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                                Constants.PLMProcessDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren PLMProcess Application.",
                                                            0,
                                                            Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                            Constants.PLMProcessDiagnosticAreaCategoryName);
                    }

                    #endregion


                    #region Update Application Language Fallback List

                    // Language Fallback section: the list is found through
                    // ApplicationLanguageFallbackViewName and the rows come from
                    // ApplicationLanguageFallbackList. The delete step uses the same prefix filter
                    // as the two sections above.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationLanguageFallbackViewName + " for Dorveren PLMProcess Application", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                        SPList appViewListInsideSite = site.RootWeb.Lists[CoreConstants.ApplicationLanguageFallbackViewName];
                        if (appViewListInsideSite != null)
                        {
                            // Delete any pre-existing records for Dorveren PLMProcess Application
                            SPQuery query = new SPQuery();
                            string sQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.plmprocess</Value></Eq></Where>";
                            query.Query = sQuery;

                            SPListItemCollection logicalIdItems = appViewListInsideSite.GetItems(query);

                            if (logicalIdItems == null || logicalIdItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren PLMProcess Application. No records were deleted.",
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + logicalIdItems.Count + " records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationLanguageFallbackViewName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);

                                // Get the item ids beforehand, as deleting may reorder the IDs
                                var itemIds = new System.Collections.Generic.List<int>();
                                foreach (SPListItem id in logicalIdItems)
                                {
                                    itemIds.Add(id.ID);
                                }

                                foreach (int itemId in itemIds)
                                {
                                    SPListItem appViewItem = appViewListInsideSite.GetItemById(itemId);
                                    if (appViewItem != null)
                                    {
                                        appViewItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + logicalIdItems.Count + " records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationLanguageFallbackViewName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            }

                            // Add records
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.plmprocess in " + CoreConstants.ApplicationLanguageFallbackViewName, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                            // Adds four rows: for each of 10.10 and 10.11, one row for en-US and
                            // one row whose LocaleIdentifier is *. The 10.10 rows set
                            // FallbackLanguageCode to ENGUSA, while the 10.11 rows use en-US.
                            foreach (ApplicationLanguageFallback applicationFallback in ApplicationLanguageFallbackList)
                            {
                                SPListItem appViewItem = appViewListInsideSite.Items.Add();
                                appViewItem["Title"] = applicationFallback.Title;
                                appViewItem["LogicalID_x0020_Prefix"] = applicationFallback.LogicalIDPrefix;
                                appViewItem["ERP_x0020_Version"] = applicationFallback.ERPVersion;
                                appViewItem["LocaleIdentifier"] = applicationFallback.LocaleIdentifier;
                                appViewItem["FallbackLanguageCode"] = applicationFallback.FallbackLanguageCode;
                                appViewItem.Update();
                            }

                            Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.plmprocess into " + CoreConstants.ApplicationLanguageFallbackViewName,
                                                                    0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren PLMProcess Application. No records were added or deleted.",
                                                                0,
                                                                Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                                Constants.PLMProcessDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren PLMProcess Application.",
                                                            0,
                                                            Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                            Constants.PLMProcessDiagnosticAreaCategoryName);
                    }

                    #endregion

                    #region Update application deployment list for BI

                    // BI section: writes only when the configured URL is non-empty, the
                    // Applications list already has a workspacebi entry and the deployment list is
                    // found. In any other case it neither writes nor logs.
                    try
                    {
                        // Constants.PLMProcessBIConfigurationFarmProperty serves both as the key
                        // read here and as the Logical_x0020_ID value used to delete and write the
                        // deployment row below.
                        string biUrl = Utilities.GetPropertyRecursive(Constants.PLMProcessBIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(biUrl))
                        {
                            SPList appList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                            // The Applications list is looked up again by title, separately from
                            // the first section. A null list makes the check return false, so the
                            // section ends without writing.
                            bool isWorkspaceBIEntryPresent = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                            if (isWorkspaceBIEntryPresent)
                            {
                                // The Uri constructor throws on relative or malformed text, and
                                // this section's catch logs that. For example, an absolute URL
                                // with scheme https, host H and port 8443 yields hostName H, port
                                // "8443" and scheme "https".
                                Uri siteURI = new Uri(biUrl);
                                string hostName = siteURI.Host;
                                // When the URL gives no port, Uri.Port falls back to the scheme's
                                // default. An https URL without a port therefore stores 443, and
                                // an http one stores 80.
                                string port = siteURI.Port.ToString();
                                string scheme = siteURI.Scheme.ToString();
                                SPList appDeploymentList = site.RootWeb.Lists[CoreConstants.ApplicationDeploymentListName];
                                if (appDeploymentList != null)
                                {
                                    // Removes every earlier row with this Logical_x0020_ID first,
                                    // so repeated activation keeps a single BI deployment row
                                    // rather than accumulating them.
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.PLMProcessBIConfigurationFarmProperty);
                                    SPListItem appDeploymentItem = appDeploymentList.Items.Add();
                                    appDeploymentItem["Title"] = "Dorveren Workspace BI - PLM Process";
                                    // ContentTypeId, Context and TenantId are written as empty
                                    // strings rather than left unset.
                                    appDeploymentItem["ContentTypeId"] = string.Empty;
                                    appDeploymentItem["ERP_x0020_Version"] = CoreConstants.DorverenInContextBIVersion;
                                    appDeploymentItem["Logical_x0020_ID"] = Constants.PLMProcessBIConfigurationFarmProperty;
                                    // A new braced GUID is generated on each activation, so this
                                    // value differs every time the row is recreated.
                                    appDeploymentItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    appDeploymentItem["Hostname"] = hostName;
                                    appDeploymentItem["Port"] = port;
                                    appDeploymentItem["Context"] = string.Empty;
                                    appDeploymentItem["TenantId"] = string.Empty;
                                    // Scheme https upper-cases to HTTPS and stores true; any other
                                    // scheme, such as http, stores false.
                                    appDeploymentItem["Use_x0020_HTTPS"] = scheme.ToUpper().Equals("HTTPS") ? true : false;
                                    appDeploymentItem.Update();
                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.PLMProcessBIConfigurationFarmProperty + " in " + CoreConstants.ApplicationDeploymentListName,
                                                                        0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.PLMProcessDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationDeploymentListName + " while setting up Dorveren PLMProcess Application.",
                                                            0,
                                                            Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                            Constants.PLMProcessDiagnosticAreaCategoryName);
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the four section catches, chiefly opening the
                // SPSite, as when the feature's parent is not a site collection.
                Logger.LogToOperations(ex, "Exception while updating the Lists - " + CoreConstants.ApplicationViewsListName +
                                            ", " + CoreConstants.ApplicationsListName + ", and " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren PLMProcess Application.",
                                                0,
                                                Microsoft.SharePoint.Administration.EventSeverity.Warning,
                                                Constants.PLMProcessDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns true when the list has at least one row whose LogicalID_x0020_Prefix equals the
        /// workspacebi prefix. A null list, a null result or zero matches each return false.
        /// FeatureActivated uses it only to gate the BI deployment entry.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool isWorkspaceBIPresent = false;
            if (appList != null)
            {
                // Check if entry exists for Dorveren WorkspaceBI in Application List
                SPQuery query = new SPQuery();
                // This filter uses a different prefix from the PLM Process rows, so it never
                // matches the rows this receiver adds to the Applications list.
                string sQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = sQuery;

                SPListItemCollection logicalIdItems = appList.GetItems(query);

                if (logicalIdItems == null || logicalIdItems.Count <= 0)
                {
                    isWorkspaceBIPresent = false;
                }
                else
                {
                    isWorkspaceBIPresent = true;
                }
            }
            return isWorkspaceBIPresent;

        }

        /// <summary>
        /// Deletes every row in the given list whose Logical_x0020_ID equals logicalId. Its only
        /// caller is the BI section, which passes the BI configuration constant. A null or empty
        /// query result returns with no deletes. The list argument is dereferenced at once, and the
        /// caller checks it for null before calling.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            // SecurityElement.Escape replaces XML-special characters such as &, <, > and quotes
            // with entities, so the value stays inside the Value element; for example, a&b becomes
            // a&amp;b.
            string sQuery = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = sQuery;

            SPListItemCollection appListItems = appDeploymentList.GetItems(query);

            if (appListItems != null)
            {
                if (appListItems.Count <= 0)
                    return;

                // Same two-pass pattern as in FeatureActivated: IDs are captured from the query
                // result, then each item is fetched by ID and deleted, so the result collection is
                // not iterated during deletion.
                var itemIds = new System.Collections.Generic.List<int>();
                foreach (SPListItem id in appListItems)
                {
                    itemIds.Add(id.ID);
                }

                foreach (int itemId in itemIds)
                {
                    SPListItem appItem = appDeploymentList.GetItemById(itemId);
                    if (appItem != null)
                    {
                        appItem.Delete();
                    }
                }
            }
        }

        #region Private Static Data

        // List of Application Views
        private static readonly System.Collections.Generic.IList<ApplicationViewData> ApplicationViewList = new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationViewData>
        (new ApplicationViewData[]
                {
                    new ApplicationViewData
                    (
                        "Dorveren PLM Process 10.10 - Home", "lid://dorveren.plmprocess", "10.10", "Home", "{Hostname}:{Port}/{Context}"
                    ),
                    new ApplicationViewData
                    (
                        "Dorveren PLM Process 10.10 - Documentation", "lid://dorveren.plmprocess", "10.10", "Documentation", "{Hostname}:{Port}/{Context}/doc/documentation.html"
                    ),

                    new ApplicationViewData
                    (
                        "Dorveren PLM Process 10.11 - Home", "lid://dorveren.plmprocess", "10.11", "Home", "{Hostname}:{Port}/{Context}"
                    ),
                    new ApplicationViewData
                    (
                        "Dorveren PLM Process 10.11 - Documentation", "lid://dorveren.plmprocess", "10.11", "Documentation", "{Hostname}:{Port}/{Context}/Help/documentation.aspx"
                    )
                }
         );

        // List of Application Language Fallback
        private static readonly System.Collections.Generic.IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationLanguageFallback>
            (new ApplicationLanguageFallback[]
                {
                    new ApplicationLanguageFallback
                    (
                        "Dorveren PLM Process 10.10 - en-US", "lid://dorveren.plmprocess", "10.10", "en-US", "ENGUSA"
                    ),
                    new ApplicationLanguageFallback
                    (
                        "Dorveren PLM Process 10.10 - default", "lid://dorveren.plmprocess", "10.10", "*", "ENGUSA"
                    ),

                    new ApplicationLanguageFallback
                    (
                        "Dorveren PLM Process 10.11 - en-US", "lid://dorveren.plmprocess", "10.11", "en-US", "en-US"
                    ),
                    new ApplicationLanguageFallback
                    (
                        "Dorveren PLM Process 10.11 - default", "lid://dorveren.plmprocess", "10.11", "*", "en-US"
                    )
                }
         );


        // Define any specific diagnostic logging categories needed. (Best practice is not to use the core platform categories.)
        private static readonly System.Collections.Generic.List<string> diagnosticCategories =
            new System.Collections.Generic.List<string>()
                {
                    Constants.PLMProcessDiagnosticCategoryName
                };
        #endregion
    }
}
