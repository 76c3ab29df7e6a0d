/*
 * Sets up the CBS application's records when the feature is activated on a site collection. The
 * receiver registers a logging area, runs the base activation, and then opens the feature's parent
 * site once. It passes that site through three steps in a fixed order: the Applications list, then
 * the Application Views and Language Fallback lists, then the Application Deployment list. Each
 * list step queries the root web's list with CAML, collects the matching item IDs, deletes those
 * items by ID, and adds fresh rows from fixed data. Every step catches and logs its own
 * exceptions, so a failure in one list usually does not stop the later steps.
 */
#nullable disable
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web;
using DorverenCompanyOn = Dorveren.CompanyOn;

namespace Dorveren.CBS
{
    /// <summary>
    /// This class handles events issued by specific feature.
    /// </summary>
    [Guid("8a8532a3-2f6e-41ed-93b6-ca43f083187d")]
    public class DorverenCBSEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Application view record to add to the Application Views List on activation
        /// </summary>
        public struct ApplicationViewData
        {
            /// <summary>
            /// Each value is written unchanged into a same-purpose column of the Application Views
            /// list. The {Hostname}, {Port} and {Context} placeholders in URLTemplate are stored as
            /// literal text.
            /// </summary>
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;

            /// <summary>
            /// Copies each argument into the matching readonly field, in the same order as the
            /// field declarations.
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
        /// Record to add to the Application Language Fallback List View
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The parameter named localIdentifier fills the LocaleIdentifier field, which is
            /// written to the LocaleIdentifier column.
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

        /// <summary>
        /// Eight rows: a Home view and a Documentation view for each ERP version from 10.1 to 10.4,
        /// all under the same logical ID prefix. The ReadOnlyCollection wrapper makes Add or Remove
        /// through this IList throw NotSupportedException, so this static data stays fixed across
        /// activations. Supporting another version means adding a pair here, a row in the fallback
        /// list below, and an item in ReplaceAppList.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList =
            new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationViewData>(new ApplicationViewData[]
            {
                                                                new ApplicationViewData("Infopoint CBS 10 - Home", "lid://dorveren.infopoint-cbs", "10.1", "Home", "{Hostname}:{Port}/{Context}"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Documentation", "lid://dorveren.infopoint-cbs", "10.1", "Documentation", "{Hostname}:{Port}/{Context}/documentation/documentation.html"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Home", "lid://dorveren.infopoint-cbs", "10.2", "Home", "{Hostname}:{Port}/{Context}"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Documentation", "lid://dorveren.infopoint-cbs", "10.2", "Documentation", "{Hostname}:{Port}/{Context}/documentation/documentation.html"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Home", "lid://dorveren.infopoint-cbs", "10.3", "Home", "{Hostname}:{Port}/{Context}"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Documentation", "lid://dorveren.infopoint-cbs", "10.3", "Documentation", "{Hostname}:{Port}/{Context}/documentation/documentation.html"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Home", "lid://dorveren.infopoint-cbs", "10.4", "Home", "{Hostname}:{Port}/{Context}"),
                                                                new ApplicationViewData("Infopoint CBS 10 - Documentation", "lid://dorveren.infopoint-cbs", "10.4", "Documentation", "{Hostname}:{Port}/{Context}/documentation/documentation.html")
                                                            });
        /// <summary>
        /// One row per ERP version from 10.1 to 10.4. Each has the same locale value "*" and
        /// fallback code "EN", and ReplaceAppViewList writes them in this order.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList =
            new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationLanguageFallback>(new ApplicationLanguageFallback[]
            {
                                new ApplicationLanguageFallback("CBS", "lid://dorveren.infopoint-cbs", "10.1", "*", "EN"),
                                new ApplicationLanguageFallback("CBS", "lid://dorveren.infopoint-cbs", "10.2", "*", "EN"),
                                new ApplicationLanguageFallback("CBS", "lid://dorveren.infopoint-cbs", "10.3", "*", "EN"),
                                new ApplicationLanguageFallback("CBS", "lid://dorveren.infopoint-cbs", "10.4", "*", "EN")
            });

        public override string WebTitle
        {
            get { return Constants.CBSSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.CBSSiteURL; }
        }

        /// <summary>
        /// Returns the same constant as WebTitle, so the description and the title are identical.
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.CBSSiteTitle; }
        }

        /// <summary>
        /// "STS" is the SharePoint team site web template name.
        /// </summary>
        public override string WebTemplate
        {
            get { return "STS"; }
        }

        public override bool UseUniquePermissions
        {
            get { return true; }
        }
        public override Guid WebFeatureId
        {
            get { return Constants.CBSWebFeatureId; }
        }

        /// <summary>
        /// Registers the diagnostics area with the single category in diagnosticCategories, then
        /// calls the base activation. After that it runs the three list steps in sequence on one
        /// SPSite instance.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            Logger.AddDiagnosticsArea(DorverenCompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories,
                                          EventSeverity.Error, TraceSeverity.Medium);
            base.FeatureActivated(properties);

            try
            {
                // The parent is cast with "as", so a feature whose parent is not an SPSite gives
                // null here, and reading .ID then throws. That exception lands in the catch below
                // and no list step runs. The new SPSite is built from the ID and disposed by the
                // using block once all three steps finish.
                using (var currSite = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    //Update the Application List to add the required records
                    ReplaceAppList(currSite);
                    //Update the Application View List to add the required records
                    ReplaceAppViewList(currSite);
                    //Update the Application Deployment List to add the required records
                    AddToApplicationDeploymentList(currSite);
                }
            }
            catch (Exception)
            {
                // Because each helper wraps its list work in its own try block, this handler is
                // reached mainly when the site cannot be opened. The exception object is not
                // passed to the logger, so only this fixed message is recorded.
                Logger.LogToOperations("Exception in " + DorverenCompanyOn.Core.Constants.ApplicationsListName +
                    " while setting up Dorveren CBS Application. No records were added or deleted.", 0,
                    EventSeverity.Error, Constants.CBSDiagnosticCategoryName);
            }
        }

        private void ReplaceAppList(SPSite currSite)
        {
            string appListName = DorverenCompanyOn.Core.Constants.ApplicationsListName;
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + DorverenCompanyOn.Core.Constants.ApplicationsListName + " for Dorveren CBS Application",
                                            0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                // The list is looked up by display name on the site's root web. If no list comes
                // back, the else branch below logs an error and nothing is deleted or added. An
                // exception from the lookup goes to this method's catch instead.
                SPList appList = currSite.RootWeb.Lists[DorverenCompanyOn.Core.Constants.ApplicationsListName];

                if (appList != null)
                {
                    //Delete old entries
                    SPQuery appListQuery = new SPQuery();
                    // Matches on the internal column name, where _x0020_ is SharePoint's encoding
                    // of a space. The filter takes every row with the CBS prefix, whatever its ERP
                    // version, so all four versions are removed and then re-added together.
                    string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.infopoint-cbs" + "</Value></Eq></Where>";
                    appListQuery.Query = query;
                    SPListItemCollection items = appList.GetItems(appListQuery);

                    if (items == null || items.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName +
                                                " while setting up Dorveren CBS Application. No records were deleted.", 0, TraceSeverity.Medium,
                                                    Constants.CBSDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + items.Count + " records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName,
                                            0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                        // IDs are gathered first and each item is re-fetched by ID before deleting
                        // it. This keeps the query's result collection from being changed while it
                        // is enumerated.
                        List<int> listItemsForDeletion = new List<int>();

                        foreach (SPListItem listItem in items)
                        {
                            listItemsForDeletion.Add(listItem.ID);
                        }

                        foreach (var itemIndex in listItemsForDeletion)
                        {
                            SPListItem listItemToDelete = appList.GetItemById(itemIndex);
                            if (listItemToDelete != null)
                            {
                                listItemToDelete.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + items.Count
                                                + " records for " + "lid://dorveren.infopoint-cbs"
                                                + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName,
                                                    0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding a record for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                    //Add new item to our list.
                    SPListItem newItem = appList.Items.Add();
                    newItem["Title"] = "Infopoint CBS";
                    newItem["LogicalID_x0020_Prefix"] = "lid://dorveren.infopoint-cbs";
                    newItem["ERP_x0020_Version"] = "10.1";
                    newItem["Context"] = "CBS";
                    newItem["DrillbackMethod"] = "JavascriptMessage";
                    newItem["FavoritesMethod"] = "JavascriptMessage";
                    newItem["NavigationMethod"] = "UniqueIFrame";
                    newItem["App_x0020_Init_x0020_Message"] = "Implicit";
                    // Each Update commits its item on its own. If a later add throws, the earlier
                    // deletions and Updates stay stored, and the catch only logs.
                    newItem.Update();
                    Logger.TraceToDeveloper("Successfully added a 1st record for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                    SPListItem newItem_1 = appList.Items.Add();
                    newItem_1["Title"] = "Infopoint CBS";
                    newItem_1["LogicalID_x0020_Prefix"] = "lid://dorveren.infopoint-cbs";
                    newItem_1["ERP_x0020_Version"] = 10.2;
                    newItem_1["Context"] = "CBS";
                    newItem_1["DrillbackMethod"] = "JavascriptMessage";
                    newItem_1["FavoritesMethod"] = "JavascriptMessage";
                    newItem_1["NavigationMethod"] = "UniqueIFrame";
                    newItem_1["App_x0020_Init_x0020_Message"] = "Implicit";
                    newItem_1.Update();
                    Logger.TraceToDeveloper("Successfully added a 2nd record for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                    SPListItem newItem_2 = appList.Items.Add();
                    newItem_2["Title"] = "Infopoint CBS";
                    newItem_2["LogicalID_x0020_Prefix"] = "lid://dorveren.infopoint-cbs";
                    newItem_2["ERP_x0020_Version"] = 10.3;
                    newItem_2["Context"] = "CBS";
                    newItem_2["DrillbackMethod"] = "JavascriptMessage";
                    newItem_2["FavoritesMethod"] = "JavascriptMessage";
                    newItem_2["NavigationMethod"] = "UniqueIFrame";
                    newItem_2["App_x0020_Init_x0020_Message"] = "Implicit";
                    newItem_2.Update();
                    Logger.TraceToDeveloper("Successfully added a 3rd record for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                    SPListItem newItem_3 = appList.Items.Add();
                    newItem_3["Title"] = "Infopoint CBS";
                    newItem_3["LogicalID_x0020_Prefix"] = "lid://dorveren.infopoint-cbs";
                    newItem_3["ERP_x0020_Version"] = 10.4;
                    newItem_3["Context"] = "CBS";
                    newItem_3["DrillbackMethod"] = "JavascriptMessage";
                    newItem_3["FavoritesMethod"] = "JavascriptMessage";
                    newItem_3["NavigationMethod"] = "UniqueIFrame";
                    newItem_3["App_x0020_Init_x0020_Message"] = "Implicit";
                    newItem_3.Update();
                    Logger.TraceToDeveloper("Successfully added a 4th record for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + DorverenCompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren CBS Application. No records were added or deleted.",
                        0, EventSeverity.Error, Constants.CBSDiagnosticCategoryName);
                }
            }
            catch (Exception ex)
            {
                // After this logs, control returns to FeatureActivated, which still goes on to
                // ReplaceAppViewList and the deployment step.
                Logger.LogToOperations(ex, "Exception while updating the List - " + DorverenCompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren CBS Application.", 0, EventSeverity.Error,
                                           Constants.CBSDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Handles two lists one after the other, each with its own try block: first the
        /// Application Views list, then the Application Language Fallback list. A failure in the
        /// first block is logged and the second block still runs. The early return below, however,
        /// skips both.
        /// </summary>
        private void ReplaceAppViewList(SPSite currSite)
        {
            string appViewListName = DorverenCompanyOn.Core.Constants.ApplicationViewsListName;
            Logger.TraceToDeveloper("Updating the List - " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren CBS Application",
                0, TraceSeverity.Medium, Constants.CBSDiagnosticCategoryName);
            try
            {
                //Delete old records first
                SPList appViewList = currSite.RootWeb.Lists[DorverenCompanyOn.Core.Constants.ApplicationViewsListName];
                // If the views list is missing, the method returns at once, so the language
                // fallback section further down is not run either.
                if (appViewList == null)
                {
                    Logger.LogToOperations("Unable to find the List - " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren CBS Application. No records were added or deleted.",
                        0, EventSeverity.Error, Constants.CBSDiagnosticCategoryName);
                    return;
                }

                SPQuery appViewListQuery = new SPQuery();
                // Uses the same prefix filter as ReplaceAppList, so every CBS view row for all
                // versions is replaced on each activation.
                string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.infopoint-cbs" + "</Value></Eq></Where>";
                appViewListQuery.Query = query;
                SPListItemCollection items = appViewList.GetItems(appViewListQuery);

                if (items == null || items.Count <= 0)
                {
                    Logger.TraceToDeveloper("No existing records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName +
                                            " while setting up Dorveren CBS Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.TraceToDeveloper("Deleting " + items.Count + " records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName,
                                        0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                    // Collects IDs before deleting, for the same reason as in ReplaceAppList: the
                    // result collection is not modified during enumeration.
                    List<int> listItemsForDeletion = new List<int>();

                    foreach (SPListItem listItem in items)
                    {
                        listItemsForDeletion.Add(listItem.ID);
                    }

                    foreach (var itemIndex in listItemsForDeletion)
                    {
                        SPListItem listItemToDelete = appViewList.GetItemById(itemIndex);
                        if (listItemToDelete != null)
                        {
                            listItemToDelete.Delete();
                        }
                    }
                    Logger.TraceToDeveloper("Successfully deleted " + items.Count
                                            + " records for " + "lid://dorveren.infopoint-cbs"
                                            + " in " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName,
                                                0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                }

                //Add new records
                Logger.TraceToDeveloper("Adding records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                // Adds the eight ApplicationViewList rows in declaration order, calling Update on
                // each one. If an Update throws, earlier rows stay added and the remaining rows
                // are not written.
                foreach (var record in ApplicationViewList)
                {
                    SPListItem newItem = appViewList.Items.Add();
                    newItem["Title"] = record.Title;
                    newItem["LogicalID_x0020_Prefix"] = record.LogicalIDPrefix;
                    newItem["ERP_x0020_Version"] = record.ERPVersion;
                    newItem["View_x0020_ID"] = record.ViewID;
                    newItem["URL_x0020_Template"] = record.URLTemplate;
                    newItem.Update();
                }
                Logger.TraceToDeveloper("Successfully added records for " + "lid://dorveren.infopoint-cbs" + " into " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

            }
            catch (Exception)
            {
                // Logs the same "Unable to find" message whatever the cause, and drops the
                // exception. Execution then continues into the language fallback block below.
                Logger.LogToOperations("Unable to find the List - " + DorverenCompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren CBS Application. No records were added or deleted.",
                    0, EventSeverity.Error, Constants.CBSDiagnosticCategoryName);
            }

            #region App Language Fallback List

            try
            {
                Logger.TraceToDeveloper("Updating the List - " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren CBS Application",
                    0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                // The fallback list is found by the ApplicationLanguageFallbackViewName constant
                // on the same root web.
                SPList appLanFallbackList = currSite.RootWeb.Lists[DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];

                if (appLanFallbackList != null)
                {
                    //Delete old entries
                    SPQuery appLanFallbackLFQuery = new SPQuery();
                    // Same CBS prefix filter as the other lists, so all earlier fallback rows for
                    // every version are deleted before the four are re-added.
                    string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.infopoint-cbs" + "</Value></Eq></Where>";
                    appLanFallbackLFQuery.Query = query;
                    SPListItemCollection items = appLanFallbackList.GetItems(appLanFallbackLFQuery);

                    if (items == null || items.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName +
                                                " while setting up Dorveren CBS Application. No records were deleted.", 0, TraceSeverity.Medium,
                                                    Constants.CBSDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + items.Count + " records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName,
                                            0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);

                        List<int> listItemsForDeletion = new List<int>();

                        foreach (SPListItem listItem in items)
                        {
                            listItemsForDeletion.Add(listItem.ID);
                        }

                        foreach (var itemIndex in listItemsForDeletion)
                        {
                            SPListItem listItemToDelete = appLanFallbackList.GetItemById(itemIndex);
                            if (listItemToDelete != null)
                            {
                                listItemToDelete.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + items.Count
                                                + " records for " + "lid://dorveren.infopoint-cbs"
                                                + " in " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName,
                                                    0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for " + "lid://dorveren.infopoint-cbs" + " in " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);


                    // Writes the four fallback rows, copying the struct fields one-to-one into
                    // same-named columns (with _x0020_ for spaces).
                    foreach (var record in ApplicationLanguageFallbackList)
                    {
                        SPListItem newItem = appLanFallbackList.Items.Add();
                        newItem["Title"] = record.Title;
                        newItem["LogicalID_x0020_Prefix"] = record.LogicalIDPrefix;
                        newItem["ERP_x0020_Version"] = record.ERPVersion;
                        newItem["LocaleIdentifier"] = record.LocaleIdentifier;
                        newItem["FallbackLanguageCode"] = record.FallbackLanguageCode;
                        newItem.Update();
                    }


                    // The count logged comes from the static list, so it reads 4 even if the
                    // list's row count differs.
                    Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for " + "lid://dorveren.infopoint-cbs"
                                                + " into " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName
                                                , 0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName
                        + " while setting up Dorveren CBS Application. No records were added or deleted.", 0, EventSeverity.Error,
                        Constants.CBSDiagnosticAreaCategoryName);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged here and the method ends, since this is its last step.
                Logger.LogToOperations(ex, "Exception while updating the List - " + DorverenCompanyOn.Core.Constants.ApplicationLanguageFallbackViewName +
                                " while setting up Dorveren CBS Application.", 0, EventSeverity.Error,
                                           Constants.CBSDiagnosticAreaCategoryName);
            }

            #endregion
        }

        /// <summary>
        /// Try to read Dorveren CBS's URI from the farm properties. If successful, add a corresponding relation in the Application Deployment List.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // If the farm property is empty or null, the whole method does nothing and writes
                // no log entry.
                string DorverenCBSFarmUriString = Utilities.GetPropertyRecursive(Constants.CBSBIConfigurationFarmProperty);

                if (!string.IsNullOrEmpty(DorverenCBSFarmUriString))
                {
                    // This looks up the Applications list again. The check below only passes if it
                    // holds a row with the workspacebi prefix, which is a different prefix from
                    // the CBS rows that ReplaceAppList just wrote.
                    SPList appList = currentSite.RootWeb.Lists[DorverenCompanyOn.Core.Constants.ApplicationsListName];
                    bool isWorkspaceBIEntryExistsInAppList = CheckIfWorkspaceBIEntryExistsInAppList(appList);

                    if (isWorkspaceBIEntryExistsInAppList)
                    {
                        Uri certificateURI = new Uri(DorverenCBSFarmUriString);
                        string hostname = certificateURI.Host;
                        string port = certificateURI.Port.ToString();
                        string useHttpsProtocol = certificateURI.Scheme.ToString();

                        SPList appDeploymentList = currentSite.RootWeb.Lists[DorverenCompanyOn.Core.Constants.ApplicationDeploymentListName];

                        // If the deployment list is missing, nothing is deleted or added and no
                        // log is written.
                        if (appDeploymentList != null)
                        {
                            //Delete old entries
                            DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.CBSBIConfigurationFarmProperty);

                            //Add new item to our list.
                            SPListItem newItem = appDeploymentList.Items.Add();
                            newItem["Title"] = "Dorveren Workspace BI - CBS";
                            newItem["ContentTypeId"] = string.Empty;
                            newItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                            newItem["Logical_x0020_ID"] = Constants.CBSBIConfigurationFarmProperty;
                            // A new GUID wrapped in braces is generated on every activation, so
                            // this value changes each time the row is recreated.
                            newItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                            newItem["Hostname"] = hostname;
                            newItem["Port"] = port;
                            newItem["Context"] = string.Empty;
                            newItem["TenantId"] = string.Empty;
                            // Uri.Scheme is already lower case, and upper-casing it makes the test
                            // independent of case. "https" stores true; "http" or any other scheme
                            // stores false.
                            newItem["Use_x0020_HTTPS"] = useHttpsProtocol.ToUpper().Equals("HTTPS") ? true : false;

                            newItem.Update();
                            Logger.TraceToDeveloper("Successfully added records for " + Constants.CBSBIConfigurationFarmProperty + " in " + DorverenCompanyOn.Core.Constants.ApplicationDeploymentListName,
                            0, TraceSeverity.Medium, Constants.CBSDiagnosticAreaCategoryName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + DorverenCompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren CBS Application.", 0, EventSeverity.Error,
                                           Constants.CBSDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns false when the list is null or the query finds no rows. It returns true as soon
        /// as at least one row carries the workspacebi prefix, whatever its other columns hold.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool isWorkspaceBIEntryExistsInAppList = false;
            if (appList!=null)
            {
                SPQuery appListQuery = new SPQuery();
                string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.workspacebi" + "</Value></Eq></Where>";
                appListQuery.Query = query;
                SPListItemCollection items = appList.GetItems(appListQuery);

                if (items == null || items.Count <= 0)
                {
                    isWorkspaceBIEntryExistsInAppList = false;
                }
                else
                {
                    isWorkspaceBIEntryExistsInAppList = true;
                }
            }
            return isWorkspaceBIEntryExistsInAppList;
            
        }

        /// <summary>
        /// Deletes every Application Deployment row whose Logical ID column equals logicalId. This
        /// method has no catch, so exceptions go to the caller's handler.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            //Delete old entries
            SPQuery appDeployListQuery = new SPQuery();
            // SecurityElement.Escape replaces XML special characters such as < and & in the ID, so
            // the value cannot break the CAML XML around it.
            string query = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            appDeployListQuery.Query = query;
            SPListItemCollection items = appDeploymentList.GetItems(appDeployListQuery);

            // A null or empty result means there is nothing to delete, and the method returns
            // without doing anything.
            if (items != null)
            {
                if (items.Count <= 0)
                {
                    return;
                }
                else
                {
                    // IDs are collected before deleting so the query's collection is not changed
                    // while the foreach enumerates it.
                    List<int> listItemsForDeletion = new List<int>();

                    foreach (SPListItem listItem in items)
                    {
                        listItemsForDeletion.Add(listItem.ID);
                    }

                    foreach (var itemIndex in listItemsForDeletion)
                    {
                        SPListItem listItemToDelete = appDeploymentList.GetItemById(itemIndex);
                        if (listItemToDelete != null)
                        {
                            listItemToDelete.Delete();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Holds the single category passed to Logger.AddDiagnosticsArea in FeatureActivated. As a
        /// static readonly field it is set before any instance method runs, even though it is
        /// declared last.
        /// </summary>
        private static readonly List<string> diagnosticCategories =
        new List<string>() { Constants.CBSDiagnosticCategoryName };
    }
}
