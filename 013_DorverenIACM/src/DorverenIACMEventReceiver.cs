/*
 * Sets up the IACM application's rows in shared lists of a site collection's root web when the
 * feature is activated, after the base receiver's own activation. FeatureActivated opens the site
 * collection and runs three steps in order: ReplaceAppList, then ReplaceAppViewList, then
 * AddToApplicationDeploymentList. Each step queries its list by a logical ID, deletes the rows it
 * finds by ID, and then adds fresh rows, so a repeat activation replaces IACM's rows instead of
 * stacking copies. The row data comes from literals and from the read-only lists built once in the
 * static constructor. Each step catches and logs its own exceptions, so an exception in one list
 * does not stop the later steps.
 */
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Security;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.IACM
{
    /// <summary>
    /// Handles associating the IACM application with the CompanyOn SharePoint farm. 
    /// </summary>
    [Guid("41b35252-2f63-4130-9774-a7b4e0e608ff")]
    public class DorverenIACMEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Rows written to the application views list. They are shared by all instances and fixed
        /// after the static constructor, because the ReadOnlyCollection wrapper rejects Add and
        /// Remove.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList;
        /// <summary>
        /// Rows written to the language fallback list, built and wrapped the same way as
        /// ApplicationViewList.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList;
        /// <summary>
        /// Categories handed to Logger.AddDiagnosticsArea at activation; it holds only the IACM
        /// category name.
        /// </summary>
        private static readonly List<string> diagnosticCategories;

        /// <summary>
        /// Runs once per application domain before the type is first used, so all three lists exist
        /// before FeatureActivated reads them.
        /// </summary>
        static DorverenIACMEventReceiver()
        {
            // The URL template keeps its {Hostname}, {Port} and {Context} placeholders as literal
            // text; this code stores it unchanged and fills in nothing.
            var appViews = new[]
            {
                new ApplicationViewData("Dorveren Continuous Monitoring version 10.0 - Home", "lid://dorveren.iacm", "10.0", "Home", "{Hostname}:{Port}/{Context}/IACM/Login.aspx?isworkspace=1")
            };
            // ReadOnlyCollection wraps the array rather than copying it, but the array is local to
            // this constructor, so nothing else holds a reference to it.
            ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>(appViews);

            // The prefix and version match the row ReplaceAppList writes. The locale identifier is
            // "*" and the fallback language code is "EN".
            var appLanguageFallbacks = new[]
            {
                new ApplicationLanguageFallback("Dorveren Continuous Monitoring version 10.0", "lid://dorveren.iacm", "10.0", "*", "EN")
            };
            ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(appLanguageFallbacks);

            diagnosticCategories = new List<string>
            {
                Constants.IACMDiagnosticCategoryName
            };
        }

        public override string WebTitle
        {
            get { return Constants.IACMSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.IACMSiteURL; }
        }

        /// <summary>
        /// Reuses the localized site title, so the description reads the same resource as WebTitle.
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.IACMSiteTitle; }
        }

        /// <summary>
        /// "STS" is SharePoint's team site template name.
        /// </summary>
        public override string WebTemplate
        {
            get { return "STS"; }
        }

        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        /// <summary>
        /// The Guid is rebuilt on each read, but always from the same string, so every read
        /// compares equal.
        /// </summary>
        public override Guid WebFeatureId
        {
            get { return Constants.IACMWebFeatureId; }
        }

        /// <summary>
        /// Create associated lists, add entries in lists if necessary
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registers the IACM category under the shared logging area before any of the log
            // calls below that name it.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories,
            Microsoft.SharePoint.Administration.EventSeverity.Error, Microsoft.SharePoint.Administration.TraceSeverity.Medium);
            base.FeatureActivated(properties);
            try
            {
                // Opens a fresh SPSite from the parent site collection's ID and disposes it at the
                // end of the using block; the feature's own parent object is not disposed here. If
                // the parent is not an SPSite, the as-cast yields null, reading .ID throws, and
                // the catch below logs it before any list is touched.
                using (SPSite currSite = new SPSite((properties.Feature.Parent as SPSite).ID))
                {                    
                    // The three steps run in this order, and each catches its own exceptions, so
                    // the outer catch mostly sees failures from opening the site.
                    ReplaceAppList(currSite);
                    ReplaceAppViewList(currSite);
                    AddToApplicationDeploymentList(currSite);
                }
            }
            catch (Exception)
            {
                // The exception object is not passed, so only the fixed message and event ID 0 are
                // recorded.
                Logger.LogToOperations("Exception in " + Core.Constants.ApplicationsListName + " while setting up Dorveren IACM Application. No records were added or deleted.",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticCategoryName);
            }
        }

        void ReplaceAppList(SPSite currSite)
        {
            var scannerAppListName = Core.Constants.ApplicationsListName;
            try
            {
                // Developer traces here pass the area-qualified category from Constants, while the
                // operations logs pass the bare category name.
                Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationsListName + " for Dorveren IACM Application",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);

                SPList scannerAppList = currSite.RootWeb.Lists[Core.Constants.ApplicationsListName];

                // When the lookup gives null, nothing is deleted or added, and only the operations
                // log in the else branch records it.
                if (scannerAppList != null)
                {
                    SPQuery currQuery = new SPQuery();
                    // This is a CAML equality test on the internal field name; _x0020_ is
                    // SharePoint's encoding of a space in an internal field name.
                    string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.iacm</Value></Eq></Where>";
                    currQuery.Query = query;
                    SPListItemCollection items = scannerAppList.GetItems(currQuery);

                    // With nothing to delete, control still falls through to the add below, so a
                    // first activation also ends with one row.
                    if ((items == null) || (items.Count <= 0))
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.iacm in " + Core.Constants.ApplicationsListName + " while setting up Dorveren IACM Application. No records were deleted.",
                            (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                    }
                    else // these entries are already there. Delete them
                    {
                        Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.iacm in " + Core.Constants.ApplicationsListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                        // IDs are gathered first so that no item is deleted while the query result
                        // is still being enumerated; each item is then fetched again by ID before
                        // Delete.
                        List<int> delteableItemIds = new List<int>();
                        foreach (SPListItem item in items)
                        {
                            delteableItemIds.Add(item.ID);
                        }

                        foreach (int currId in delteableItemIds)
                        {
                            SPListItem deleteItem = scannerAppList.GetItemById(currId);

                            if (deleteItem != null)
                            {
                                deleteItem.Delete();
                            }
                        }

                        Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.iacm in " + Core.Constants.ApplicationsListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.iacm in " + Core.Constants.ApplicationsListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue,
                        Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);

                    // The new item is not stored until Update is called after the field
                    // assignments.
                    SPListItem item1 = scannerAppList.Items.Add();
                    item1["Title"] = "Dorveren Continuous Monitoring version 10.0";
                    // The prefix and version written here match those in ApplicationViewList and
                    // ApplicationLanguageFallbackList.
                    item1["LogicalID_x0020_Prefix"] = "lid://dorveren.iacm";
                    item1["ERP_x0020_Version"] = "10.0";
                    item1["Context"] = string.Empty;
                    item1["DrillbackMethod"] = "JavascriptMessage";
                    item1["FavoritesMethod"] = "JavascriptMessage";
                    item1["NavigationMethod"] = "UniqueIFrame";
                    item1["App_x0020_Init_x0020_Message"] = "Implicit";
                    item1.Update();

                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.iacm in " + Core.Constants.ApplicationsListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue,
                        Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                }
                else
                {
                    // Reached only when the list lookup returned null.
                    Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationsListName + " while setting up Dorveren IACM Application. No records were added or deleted.",
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticCategoryName);
                }
            }
            catch (Exception exception)
            {
                // Swallowing the exception lets FeatureActivated go on to ReplaceAppViewList.
                // Deletions made before the failure are not undone by this method.
                Logger.LogToOperations(exception, "Exception while updating the List - " + Core.Constants.ApplicationsListName + " while setting up Dorveren IACM Application.",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticCategoryName);
            }
        }

        void ReplaceAppViewList(SPSite currSite)
        {
            var scannerAppViewListName = Core.Constants.ApplicationViewsListName;
            Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationViewsListName + " for Dorveren IACM Application",
                (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticCategoryName);
            try
            {
                SPList scannerAppViewsList = currSite.RootWeb.Lists[Core.Constants.ApplicationViewsListName];

                if (scannerAppViewsList == null)
                {
                    Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren IACM Application. No records were added or deleted.",
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticCategoryName);
                    // This return leaves the whole method, so a missing views list also skips the
                    // language fallback part below. An exception, by contrast, is caught below and
                    // the fallback part still runs.
                    return;
                }

                var currQuery = new SPQuery();
                string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.iacm</Value></Eq></Where>";
                currQuery.Query = query;
                SPListItemCollection items = scannerAppViewsList.GetItems(currQuery);

                // When no rows match, nothing is deleted and control goes straight to adding the
                // static rows.
                if ((items == null) || (items.Count <= 0))
                {
                    Logger.TraceToDeveloper("No existing records for lid://dorveren.iacm in " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren IACM Application. No records were deleted.",
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                }
                else // these entries are already there. Delete them
                {
                    Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.iacm in " + Core.Constants.ApplicationViewsListName,
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                    // IDs are collected before any delete, so the query result is not changed
                    // while it is enumerated.
                    var deleteableItemIds = new List<int>();
                    foreach (SPListItem item in items)
                    {
                        deleteableItemIds.Add(item.ID);
                    }

                    foreach (var currId in deleteableItemIds)
                    {
                        var deleteItem = scannerAppViewsList.GetItemById(currId);

                        if (deleteItem != null)
                        {
                            deleteItem.Delete();
                        }
                    }
                    Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.iacm in " + Core.Constants.ApplicationViewsListName,
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                }

                Logger.TraceToDeveloper("Adding records for lid://dorveren.iacm in " + Core.Constants.ApplicationViewsListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue,
                    Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);

                // Adds one new row per entry. With the single entry from the static constructor,
                // this adds one Home view row carrying its URL template.
                foreach (ApplicationViewData viewData in ApplicationViewList)
                {
                    SPListItem item1 = scannerAppViewsList.Items.Add();
                    item1["Title"] = viewData.Title;
                    item1["LogicalID_x0020_Prefix"] = viewData.LogicalIDPrefix;
                    item1["ERP_x0020_Version"] = viewData.ERPVersion;
                    item1["View_x0020_ID"] = viewData.ViewID;
                    item1["URL_x0020_Template"] = viewData.URLTemplate;
                    item1.Update();
                }

                Logger.TraceToDeveloper("Successfully added records for lid://dorveren.iacm into " + Core.Constants.ApplicationViewsListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue,
                    Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
            }
            catch (Exception)
            {
                // Any exception in the views part ends up here. It is logged without its details,
                // using the same message as a missing list.
                Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren IACM Application. No records were added or deleted.",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticCategoryName);
            }

            // And, now add the fallback talkbacks for this app
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren IACM Application",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);

                // This lookup runs whether the views part succeeded or threw; only the early
                // return above skips it.
                var appFallbackLanguagesList = currSite.RootWeb.Lists[Core.Constants.ApplicationLanguageFallbackViewName];

                if (appFallbackLanguagesList != null)
                {
                    var currQuery = new SPQuery();
                    string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.iacm</Value></Eq></Where>";
                    currQuery.Query = query;
                    SPListItemCollection items = appFallbackLanguagesList.GetItems(currQuery);

                    if ((items == null) || (items.Count <= 0))
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.iacm in " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren IACM Application. No records were deleted.",
                            (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                    }
                    else // these entries are already there. Delete them
                    {
                        Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.iacm in " + Core.Constants.ApplicationLanguageFallbackViewName,
                            (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                        // This uses the same collect-then-delete pattern as the views part.
                        var deleteableItemIds = new List<int>();
                        foreach (SPListItem item in items)
                        {
                            deleteableItemIds.Add(item.ID);
                        }

                        foreach (var currId in deleteableItemIds)
                        {
                            var deleteItem = appFallbackLanguagesList.GetItemById(currId);

                            if (deleteItem != null)
                            {
                                deleteItem.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.iacm in " + Core.Constants.ApplicationLanguageFallbackViewName,
                            (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.iacm in " + Core.Constants.ApplicationLanguageFallbackViewName,
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                    // Adds one row per fallback entry. LocaleIdentifier and FallbackLanguageCode
                    // carry "*" and "EN" from the static data.
                    foreach (var item2 in ApplicationLanguageFallbackList)
                    {
                        SPListItem item1 = appFallbackLanguagesList.Items.Add();
                        item1["Title"] = item2.Title;
                        item1["LogicalID_x0020_Prefix"] = item2.LogicalIDPrefix;
                        item1["ERP_x0020_Version"] = item2.ERPVersion;
                        item1["LocaleIdentifier"] = item2.LocaleIdentifier;
                        item1["FallbackLanguageCode"] = item2.FallbackLanguageCode;
                        item1.Update();
                    }

                    Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.iacm into "
                        + Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue,
                        Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                }
                else
                {
                    // This log and the catch below pass the area-qualified category name, unlike
                    // the operations logs in the views part.
                    Logger.LogToOperations("Unable to find the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren IACM Application. No records were added or deleted.",
                        (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticAreaCategoryName);
                }
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, "Exception while updating the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren IACM Application.",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.IACMDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Immutable value type for one application views row. Each field maps to one column
        /// written in ReplaceAppViewList: Title, LogicalID Prefix, ERP Version, View ID and URL
        /// Template.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;

            /// <summary>
            /// Arguments are stored as given, with no checks, so null strings would reach the list
            /// columns unchanged.
            /// </summary>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                ViewID = viewID;
                URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// Immutable value type for one language fallback row, written by the second part of
        /// ReplaceAppViewList.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The localIdentifier argument is stored in LocaleIdentifier.
            /// </summary>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                LocaleIdentifier = localIdentifier;
                FallbackLanguageCode = fallbackLanguageCode;
            }
        }

        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // The value is parsed as an absolute URL below; a null or empty result ends the
                // method here.
                string siteServerUrl = Core.Utilities.GetPropertyRecursive(Constants.IACMConfigurationFarmProperty);
                if (!string.IsNullOrEmpty(siteServerUrl))
                {
                    SPList appList = currentSite.RootWeb.Lists[Core.Constants.ApplicationsListName];
                    // Checks for the workspacebi prefix, not the IACM prefix written by
                    // ReplaceAppList. A null list yields false.
                    bool entryExists = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                    if (entryExists)
                    {
                        // An invalid or relative string makes the Uri constructor throw
                        // UriFormatException, which the catch below logs.
                        Uri weburl = new Uri(siteServerUrl);
                        string hostname = weburl.Host;
                        // With no explicit port, Uri reports the scheme's default. A https value
                        // without a port gives "443" and an http one gives "80"; a https value
                        // with port 8443 gives "8443".
                        string port = weburl.Port.ToString();
                        string urlscheme = weburl.Scheme.ToString();
                        // A null deployment list skips the write without any log.
                        SPList appDeploymentList = currentSite.RootWeb.Lists[Core.Constants.ApplicationDeploymentListName];
                        if (appDeploymentList != null)
                        {
                            // Earlier rows with the same Logical ID are removed first, so
                            // reactivation leaves one deployment row for IACM.
                            DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.IACMConfigurationFarmProperty);
                            SPListItem item2 = appDeploymentList.Items.Add();
                            item2["Title"] = "Dorveren Workspace BI - "+ Constants.ApplicationName;
                            item2["ContentTypeId"] = string.Empty;
                            item2["ERP_x0020_Version"] = Core.Constants.DorverenInContextBIVersion;
                            item2["Logical_x0020_ID"] = Constants.IACMConfigurationFarmProperty;
                            // A new braced GUID is made on each activation, so this value changes
                            // every time the row is rewritten.
                            item2["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                            item2["Hostname"] = hostname;
                            item2["Port"] = port;
                            item2["Context"] = string.Empty;
                            item2["TenantId"] = string.Empty;
                            // Uri.Scheme is lower-case, so upper-casing lets "https" match; any
                            // other scheme stores false.
                            item2["Use_x0020_HTTPS"] = urlscheme.ToUpper().Equals("HTTPS") ? true : false;
                            item2.Update();
                            Core.Logger.TraceToDeveloper("Successfully added records for " + Constants.IACMConfigurationFarmProperty + " in " + Core.Constants.ApplicationDeploymentListName, (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.IACMDiagnosticAreaCategoryName);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Core.Logger.LogToOperations(exception, "Exception while updating the List - " + Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren IACM Application.",
                    (int)Constants.IACMLoggingEvents.IACMSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.IACMDiagnosticAreaCategoryName);
            }
        }

        bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool result = false;

            if (appList != null)
            {
                SPQuery currQuery = new SPQuery();
                string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                currQuery.Query = query;
                SPListItemCollection items = appList.GetItems(currQuery);

                if ((items == null) || (items.Count <= 0))
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes every row of appDeploymentList whose Logical ID equals logicalId, using the same
        /// collect-then-delete pattern as the other methods. It has no try block, so an exception
        /// reaches the catch in AddToApplicationDeploymentList before the new row is added.
        /// </summary>
        void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery currQuery = new SPQuery();
            // SecurityElement.Escape XML-escapes the ID so that characters such as & or < cannot
            // break the CAML text.
            string query = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            currQuery.Query = query;
            SPListItemCollection items = appDeploymentList.GetItems(currQuery);

            // A null result or an empty one deletes nothing.
            if (items != null)
            {
                if (items.Count <= 0)
                {
                    return;
                }
                else
                {
                    // IDs are collected first so that nothing is deleted while the result is
                    // enumerated.
                    List<int> lstDelItemIds = new List<int>();
                    foreach (SPListItem item in items)
                    {
                        lstDelItemIds.Add(item.ID);
                    }

                    foreach (int id in lstDelItemIds)
                    {
                        SPListItem deleteItem = appDeploymentList.GetItemById(id);
                        if (deleteItem != null)
                        {
                            deleteItem.Delete();
                        }
                    }
                }
            }
        }
    }
}
