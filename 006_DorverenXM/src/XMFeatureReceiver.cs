/*
 * Registers the XM application in a site collection's root-web lists when its feature is
 * activated. FeatureActivated registers the diagnostics area, runs the base activation, then runs
 * three steps, each with its own error handler: it replaces the XM row in the applications list,
 * replaces the XM view rows in the application views list from a static table, and, when a BI
 * configuration property is set and a Workspace BI application row exists, replaces the XM BI row
 * in the deployment list. Each step deletes matching rows before adding new ones, so running it
 * again does not pile up duplicates. A view URL template marked dynamic is resolved by
 * GetDynamicUrl from a property searched on the root web, then the web application, then the farm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Deployment.Internal;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Web;


namespace Dorveren.XM
{
    /// <summary>
    /// Immutable set of values for one application view; FeatureActivated copies the fields into
    /// the Title, LogicalID Prefix, ERP Version, View ID and URL Template columns of the views
    /// list.
    /// </summary>
    public struct ApplicationViewData
    {
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string ViewID;
        public readonly string URLTemplate;

        public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
        {
            Title = title;
            LogicalIDPrefix = logicalIDPrefix;
            ERPVersion = erpVersion;
            ViewID = viewID;
            URLTemplate = urlTemplate;
        }
    }

    public class XMFeatureReceiver : CompanionFeatureReceiver
    {
        #region Data
        /// <summary>
        /// Static table of views written to the application views list. Its single entry carries
        /// the {DynamicUrl} marker, so its URL template is picked at activation by GetDynamicUrl.
        /// The ReadOnlyCollection wrapper means entries can't be added or removed through this
        /// IList at run time.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList = new ReadOnlyCollection<ApplicationViewData>(
                new[]
                {
                    new ApplicationViewData(
                        "Dorveren Expense Management version 8.0  - Home", 
                        "lid://dorveren.xm", 
                        "8.0",
                        "Home",
                        "{DynamicUrl}"
                        )
                }
            );
               
        /// <summary>
        /// Categories registered under the shared logging area at the start of activation; it holds
        /// only the XM category.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
        {
            Constants.XMDiagnosticCategoryName
        };

        /// <summary>
        /// Property key searched on the root web, web application and farm; its value picks which
        /// home URL template is stored.
        /// </summary>
        private static string dorveren24_IDENTIFIER_PROPERTY = "Dorveren24";

        /// <summary>
        /// Home URL template used whenever the Dorveren24 property is not exactly the string true,
        /// including when it is missing or reading it throws. The brace placeholders are not filled
        /// in here; the template is stored as it stands.
        /// </summary>
        private static string expenceManagement_HOME_URL_GENERIC = "{Hostname}:{Port}/{Context}/login.jsp?tenant={TenantId}";
        
        /// <summary>
        /// Home URL template used only when the Dorveren24 property equals the lowercase string
        /// true; it differs from the generic template only in its login path.
        /// </summary>
        private static string expenceManagement_HOME_URL_DORVEREN24 = "{Hostname}:{Port}/{Context}/samlPasswordLogin?tenant={TenantId}";
        #endregion

        #region Public Properties
        
        public override string WebTitle
        {
            get { return Constants.XMSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.XMSiteURL; }
        }

        public override string WebDescription
        {
            // Returns the same localized site title as WebTitle.
            get { return Constants.XMSiteTitle; }
        }

        public override string WebTemplate
        {
            // STS is SharePoint's team site web template name.
            get { return "STS"; }
        }

        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        public override System.Guid WebFeatureId
        {
            get {
                return Constants.XMWebFeatureId; 
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Base activation runs first, then the three list steps. A failure inside one list step is
        /// logged and the next step still runs, while a failure opening the site is caught by the
        /// outer handler and skips all three.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registered before any trace call below, so the XM category exists under the shared
            // area when those calls name it.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            base.FeatureActivated(properties);

            try
            {
                // Opens a separate SPSite from the parent's ID inside using, so this instance is
                // disposed at the end. If the parent isn't an SPSite the cast gives null, reading
                // ID throws, and the outer catch logs it.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // Adding entry into Application List for Dorveren XM Application
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren XM Application", 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                        //Get the list
                        SPList appList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                        // When the list is null, nothing is deleted or added and an error is
                        // logged to operations instead.
                        if (appList != null)
                        {
                            //Query the list for existing items to delete
                            SPQuery q = new SPQuery();
                            // CAML filter for rows whose LogicalID Prefix column equals the XM
                            // logical id. The new row below is written with that same value, so
                            // the next activation finds and removes it.
                            string qs = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.xm</Value></Eq></Where>";
                            q.Query = qs;
                            SPListItemCollection items = appList.GetItems(q);
                            if (items != null && items.Count > 0)
                            {
                                //delete the items found in the query
                                Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);

                                // IDs are collected first and each item is fetched again by ID
                                // before deletion, so the query result isn't changed while it is
                                // being enumerated.
                                List<int> itemIds = new List<int>();
                                foreach (SPListItem item in items)
                                {
                                    itemIds.Add(item.ID);
                                }
                                foreach (int itemId in itemIds)
                                {
                                    SPListItem item = appList.GetItemById(itemId);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                // items.Count is the size of the query result taken before the
                                // deletions, not a recount of the list.
                                Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);

                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren XM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                            }

                            //add the item to the list
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                            // Internal column names encode spaces as _x0020_. Every value in this
                            // row is fixed; the logical id and ERP version match the
                            // applicationViewList entry.
                            SPListItem newItem = appList.Items.Add();
                            newItem["Title"] = "Dorveren Expense Management version 8.0";
                            newItem["LogicalID_x0020_Prefix"] = "lid://dorveren.xm";
                            newItem["ERP_x0020_Version"] = "8.0";
                            newItem["Context"] = "jetspeed";
                            newItem["DrillbackMethod"] = "URLRedirect";
                            newItem["FavoritesMethod"] = "URLRedirect";
                            newItem["NavigationMethod"] = "UniqueIFrame";
                            newItem["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Update saves the new row with its field values; without it nothing
                            // is written to the list.
                            newItem.Update();
                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren XM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in this step is logged and swallowed, so the views step still
                        // runs.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren XM Application.", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                    }

                    // Adding entry into Application Views List for Dorveren XM Application

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren XM Application", 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                        //Get the list
                        SPList appViewList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                        if (appViewList != null)
                        {
                            //Query the list for existing items to delete
                            SPQuery q = new SPQuery();
                            // Same XM filter as the applications step, applied to the views list;
                            // every view row with that prefix is removed, not only the ones named
                            // in applicationViewList.
                            string qs = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.xm</Value></Eq></Where>";
                            q.Query = qs;
                            SPListItemCollection items = appViewList.GetItems(q);
                            if (items != null && items.Count > 0)
                            {
                                //delete the items found in the query
                                Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);

                                List<int> itemIds = new List<int>();
                                foreach (SPListItem item in items)
                                {
                                    itemIds.Add(item.ID);
                                }
                                foreach (int itemId in itemIds)
                                {
                                    SPListItem item = appViewList.GetItemById(itemId);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);

                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren XM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                            }

                            //add the item to the list                        
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.xm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                            // Adds one row per entry in applicationViewList; with the single Home
                            // entry that is one row.
                            foreach (ApplicationViewData viewData in applicationViewList)
                            {
                                SPListItem newItem = appViewList.Items.Add();
                                newItem["Title"] = viewData.Title;
                                newItem["LogicalID_x0020_Prefix"] = viewData.LogicalIDPrefix;
                                newItem["ERP_x0020_Version"] = viewData.ERPVersion;
                                newItem["View_x0020_ID"] = viewData.ViewID;

                                string viewUrlTemplate = viewData.URLTemplate;
                                // Only the exact {DynamicUrl} marker triggers the lookup; any
                                // other template is stored as given.
                                if ("{DynamicUrl}".Equals(viewUrlTemplate))
                                {
                                    Logger.TraceToDeveloper("Dynamic Url template specified for viewId - " + viewData.ViewID + ". Trying to get the template..", 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                                    // For view id Home this becomes one of the two home templates;
                                    // for any other view id GetDynamicUrl returns the marker
                                    // unchanged, so {DynamicUrl} itself would be stored.
                                    viewUrlTemplate = GetDynamicUrl(viewData.ViewID, viewUrlTemplate, properties);
                                }

                                newItem["URL_x0020_Template"] = viewUrlTemplate;
                                newItem.Update();
                            }
                            // The count logged is the size of the static table, not a count of
                            // rows confirmed saved.
                            Logger.TraceToDeveloper("Successfully added - " + applicationViewList.Count + " records for lid://dorveren.xm into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren XM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren XM Application.", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                    }

                    // Inserting Workspace BI entry for XM into Application Deployment List when setting up Dorveren XM Application
                    try
                    {
                        // Uses the shared utility lookup, not this class's GetPropertyRecursive
                        // that takes the feature properties. An empty or missing value skips the
                        // whole BI step without logging.
                        string xmBIFarmConfigurationValue = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive(Constants.XMBIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(xmBIFarmConfigurationValue))
                        {
                            SPList appList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                            // The BI row is written only when the applications list already has a
                            // Workspace BI row; a null list also yields false and skips the step.
                            if (CheckIfWorkspaceBIEntryExistsInAppList(appList))
                            {
                                // The property value must parse as an absolute URI, or this throws
                                // and the catch below logs it. For a value with scheme https, host
                                // bi and port 8443, those three parts are stored; with no explicit
                                // port, Uri supplies the scheme's default, such as 443 for https.
                                Uri biConfigAsUri = new Uri(xmBIFarmConfigurationValue);
                                string biHost = biConfigAsUri.Host;
                                string biPort = biConfigAsUri.Port.ToString();
                                string biHttpsString = biConfigAsUri.Scheme.ToString();

                                // If the deployment list is null, the step ends without adding a
                                // row or logging anything.
                                SPList appDeploymentDetailsList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                                if (appDeploymentDetailsList != null)
                                {
                                    // Removes earlier rows with the XM BI logical id before
                                    // adding, so activating again leaves one such row.
                                    DeleteExistingDeploymentListEnteries(appDeploymentDetailsList, Constants.XMBIConfigurationFarmProperty);
                                    //  add the item to the list
                                    SPListItem newItem = appDeploymentDetailsList.Items.Add();
                                    newItem["Title"] = "Dorveren Workspace BI - XM";
                                    newItem["ContentTypeId"] = string.Empty;
                                    newItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                    newItem["Logical_x0020_ID"] = Constants.XMBIConfigurationFarmProperty;
                                    // A new braced Guid is generated on every activation, so this
                                    // value changes each time the row is recreated.
                                    newItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    newItem["Hostname"] = biHost;
                                    newItem["Port"] = biPort;
                                    // Context and TenantId are stored empty for the BI row, unlike
                                    // the host and port taken from the property.
                                    newItem["Context"] = string.Empty;
                                    newItem["TenantId"] = string.Empty;
                                    // Compares after upper-casing, so it stores true for the https
                                    // scheme and false for http or any other scheme.
                                    newItem["Use_x0020_HTTPS"] = biHttpsString.ToUpper().Equals("HTTPS");
                                    newItem.Update();
                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.XMBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren XM Application.", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached only for failures outside the three step handlers, such as opening the
                // site or a parent that isn't a site.
                Logger.LogToOperations(exception, "Exception while updating the Lists - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + ", and " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren XM Application.", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns true when the list has at least one row whose LogicalID Prefix equals the
        /// Workspace BI logical id; returns false for a null list, a null result or zero matches.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool entryExists = false;

            if (appList !=null)
            {
                SPQuery q = new SPQuery();
                string qs = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                q.Query = qs;
                SPListItemCollection items = appList.GetItems(q);
                if (items == null || items.Count <= 0)
                {
                    entryExists = false;
                }
                else
                {
                    entryExists = true;
                }
            }
            return entryExists;
        }

        /// <summary>
        /// Deletes every row whose Logical ID column equals logicalId and returns at once when
        /// nothing matches. Unlike the deletions in FeatureActivated, it filters on Logical ID
        /// rather than LogicalID Prefix.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            //Query the list for existing items to delete
            SPQuery q = new SPQuery();
            // logicalId is concatenated straight into the CAML text as the compared value.
            string qs = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + logicalId + "</Value></Eq></Where>";
            q.Query = qs;
            SPListItemCollection items = appDeploymentList.GetItems(q);
            if (items != null)
            {
                if (items.Count <= 0)
                {
                    return;
                }

                // Same collect-then-delete pattern as FeatureActivated, for the same reason: the
                // result set isn't changed while it is enumerated.
                List<int> itemIds = new List<int>();
                foreach (SPListItem item in items)
                {
                    itemIds.Add(item.ID);
                }
                foreach (int itemId in itemIds)
                {
                    SPListItem item = appDeploymentList.GetItemById(itemId);
                    if (item != null)
                    {
                        item.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// For view id Home, returns the home template chosen by the Dorveren24 property; for any
        /// other id, returns urlTemplate unchanged. A lookup error inside the try falls back to the
        /// generic template, so Home always gets one of the two.
        /// </summary>
        private string GetDynamicUrl(string viewId, string urlTemplate, SPFeatureReceiverProperties properties)
        {
            if (viewId.Equals("Home"))
            {
                try
                {
                    string dorveren24Value = GetPropertyRecursive(dorveren24_IDENTIFIER_PROPERTY, properties);
                    Logger.TraceToDeveloper("Value of Dorveren24 Identifier Property = " + dorveren24Value, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                    // Exact, case-sensitive comparison: True, TRUE or the empty string from a
                    // missing property all select the generic template.
                    if ("true".Equals(dorveren24Value))
                    {
                        Logger.TraceToDeveloper("Dorveren24 is true. setting home url to " + expenceManagement_HOME_URL_DORVEREN24, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                        urlTemplate = expenceManagement_HOME_URL_DORVEREN24;
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Dorveren24 is false. setting home url to - " + expenceManagement_HOME_URL_GENERIC, 0, TraceSeverity.Medium, Constants.XMDiagnosticAreaCategoryName);
                        urlTemplate = expenceManagement_HOME_URL_GENERIC;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception while trying to get property " + dorveren24_IDENTIFIER_PROPERTY + " while setting up Dorveren XM Application. Setting " + viewId + " url template to generic version", 0, EventSeverity.Error, Constants.XMDiagnosticAreaCategoryName);
                    urlTemplate = expenceManagement_HOME_URL_GENERIC;
                }
            }
            return urlTemplate;
        }

        #region Utility Methods

        /// <summary>
        /// Checks the root web property bag, then web application properties, then farm properties,
        /// and returns the first match as a string, so the nearest scope wins. Example: root web
        /// holds false and farm holds true, so false is returned. Returns an empty string when no
        /// scope has the key.
        /// </summary>
        private string GetPropertyRecursive(string propertyName, SPFeatureReceiverProperties properties)
        {
            // Uses the feature's parent directly rather than opening a new site. A parent that
            // isn't an SPSite makes the next line throw, and GetDynamicUrl catches that and falls
            // back to the generic template.
            SPSite rootSite = properties.Feature.Parent as SPSite;
            {
                if (rootSite.RootWeb.AllProperties.ContainsKey(propertyName))
                {
                    return rootSite.RootWeb.AllProperties[propertyName].ToString();
                }
                else if (rootSite.WebApplication.Properties.ContainsKey(propertyName))
                {
                    return rootSite.WebApplication.Properties[propertyName].ToString();
                }
                else if (rootSite.WebApplication.Farm.Properties.ContainsKey(propertyName))
                {
                    return rootSite.WebApplication.Farm.Properties[propertyName].ToString();
                }
            }
            return string.Empty;
        }
        #endregion
        #endregion
    }
}
