/*
 * Provisions the SSPR application into a site collection when its feature activates. The base
 * receiver runs first, using the title, URL, template and permission settings overridden here.
 * Then three steps update lists on the root web. For the Applications, Application Views and
 * Application Language Fallback lists, each step deletes the items whose LogicalID Prefix equals
 * the SSPR prefix and re-adds records from hardcoded data, so activating again replaces the
 * records rather than duplicating them. The last step adds a BI deployment record only when a BI
 * URL farm property is set and the Applications list already holds a workspace BI prefix entry.
 * Each step catches and logs its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveren.CompanyOn.Core;
using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Administration;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;


namespace Dorveren.SSPR
{
    /// <summary>
    /// This is the Feature Receiver class responsible for deploying Dorveren SSPR to Operations Hub
    /// </summary>
    [Guid("d5819beb-2d37-4add-b8ca-34886d596c0e")]
    public class DorverenSSPREventReceiver : CompanionFeatureReceiver
    {

        /// <summary>
        /// Web/Site Title
        /// </summary>
        public override string WebTitle
        {
            // The title and the description both come from the same localized title resource.
            get { return Constants.SSPRSiteTitle; }
        }

        /// <summary>
        /// Web/Site URL
        /// </summary>
        public override string WebURL
        {
            get { return Constants.SSPRSiteURL; }
        }

        /// <summary>
        /// Web/Site Description
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.SSPRSiteTitle; }
        }

        /// <summary>
        /// Web/Site Template
        /// </summary>
        public override string WebTemplate
        {
            // "STS" is the SharePoint team site template ID, passed to the base receiver as the
            // template for the web.
            get { return "STS"; }
        }

        /// <summary>
        /// Unique Permissions
        /// </summary>
        public override bool UseUniquePermissions
        {
            get { return true; }
        }


        /// <summary>
        /// Get the GUID of the Web feature for the application
        /// </summary>
        public override Guid WebFeatureId
        {
            get { return Constants.SSPRWebFeatureId; }
        }


        /// <summary>
        /// diagnostics category to which this feature is expected to log diagnostics
        /// </summary>
        private static readonly List<String> diagnosticCategories = new List<String>(new string[] { Constants.SSPRDiagnosticCategoryName });


        //Populating Applications list data
        public struct ApplicationViewData
        {
            /// <summary>
            /// Each field is written to the Application Views column with the matching name. The
            /// readonly fields are set only by the constructor, so entries in the shared static
            /// table cannot be changed after load.
            /// </summary>
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            /// <summary>
            /// URLTemplate keeps {Hostname} and {Port} as literal text; this code writes them to
            /// the list unfilled.
            /// </summary>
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

        /// <summary>
        /// One row for the Application Language Fallback list: LocaleIdentifier and
        /// FallbackLanguageCode go to the columns of the same names. The last table entry uses "*"
        /// as its locale.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
             public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;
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
       /// Two view rows, both with the SSPR prefix, so the prefix-based delete in
       /// ReplaceAppViewList removes them on the next activation before they are added again. The
       /// ReadOnlyCollection wrapper makes Add and Remove through the IList throw.
       /// </summary>
       private static readonly IList<ApplicationViewData> ApplicationViewList =
                new ReadOnlyCollection<ApplicationViewData>(new[]{
                new ApplicationViewData("SunSystems Purchase Requisition System - Home", "lid://dorveren.sspr", "2.5", "Home","{Hostname}:{Port}/requisitioning/"),
                new ApplicationViewData("SunSystems Purchase Requisition System - Admin", "lid://dorveren.sspr", "2.5", "Admin", "{Hostname}:{Port}/admin/")});

       /// <summary>
       /// Eleven rows, all with the SSPR prefix. The success trace in ReplaceAppViewList reports
       /// this table's Count, which is 11.
       /// </summary>
       private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList =
                 new ReadOnlyCollection<ApplicationLanguageFallback>(new[]{
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - en-US", "lid://dorveren.sspr", "2.5", "en-US","en"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - nl-NL", "lid://dorveren.sspr", "2.5", "nl-NL", "nl"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - de-DE", "lid://dorveren.sspr", "2.5", "de-DE","de"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - es-ES", "lid://dorveren.sspr", "2.5", "es-ES", "es"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - fr-FR", "lid://dorveren.sspr", "2.5", "fr-FR","fr"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - it-IT", "lid://dorveren.sspr", "2.5", "it-IT", "it"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - pt-BR", "lid://dorveren.sspr", "2.5", "pt_BR","pt_BR"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - zh-CN", "lid://dorveren.sspr", "2.5", "zh_CN", "zh_CN"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - zh-TW", "lid://dorveren.sspr", "2.5", "zh_TW","zh_TW"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - ja-JP", "lid://dorveren.sspr", "2.5", "ja-JP", "ja"),
                new ApplicationLanguageFallback("SunSystems Purchase Requisition System - rest", "lid://dorveren.sspr", "2.5", "*","en")});

        /// <summary>
        /// on SSPR Web feature Activation
        /// </summary>
        /// <param name="properties">SPFeatureReceiverProperties object</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The diagnostics category is registered before the base receiver and the list steps
            // run, because all of their Logger calls name this category or its area/category form.
            Logger.AddDiagnosticsArea(CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories,
                                  EventSeverity.Error, TraceSeverity.Medium);
            // Runs outside the try block, so an exception from the base activation is not logged
            // here and the list steps are skipped.
            base.FeatureActivated(properties);
            try
            {
               // Feature.Parent is cast with "as", so a parent that is not an SPSite yields null
               // and reading .ID throws, which lands in the catch below. A separate SPSite is
               // opened by ID and disposed by the using block.
               using (SPSite currSite = new SPSite((properties.Feature.Parent as SPSite).ID))
               {
                  // The steps run in this order: Applications, then views and fallbacks, then
                  // deployment. The deployment step reads the Applications list, but for the BI
                  // prefix, not for the SSPR record added just before it.
                  ReplaceAppList(currSite);
                  ReplaceAppViewList(currSite);
                  AddToApplicationDeploymentList(currSite);
               }
            }
            catch (Exception )
            {
                // Mostly reached when opening the site fails, because the three steps catch their
                // own exceptions. The message names the Applications list whatever actually
                // failed, and the exception object is not logged.
                Logger.LogToOperations("Exception in " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SSPR Application. No records were added or deleted.",
                                   (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticCategoryName);

            }
        }

        /// <summary>
        /// This method will add a record into the Applications list of the intranet for Dorveren SSPR
        /// </summary>
        /// <param name="currSite">current SPSite object</param>
        private void ReplaceAppList(SPSite currSite)
        {
            string appListName = CompanyOn.Core.Constants.ApplicationsListName;

            try
            {
                Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren SSPR Application", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                SPList appList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];

                if (appList != null)
                {
                    //Delete any records related to Dorveren SSPR in the Applications List(just in case a record for SSPR has already been added as a part of the migration process),before adding all the new records
                    string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.sspr" + "</Value></Eq></Where>";
                    // CAML equality filter on the internal column name, where _x0020_ encodes a
                    // space in the display name. It matches items whose prefix equals the SSPR
                    // logical ID exactly.
                    SPQuery query = new SPQuery();
                    query.Query = caml;

                    SPListItemCollection appListItemCollection = appList.GetItems(query);

                    // A null collection or zero matches takes the else branch and only writes a
                    // trace. The add below runs in both cases.
                    if (appListItemCollection != null && appListItemCollection.Count > 0)
                    {
                        // MsgDeleting takes the count first and the list name second.
                        Logger.TraceToDeveloper(string.Format(Constants.MsgDeleting, appListItemCollection.Count, CompanyOn.Core.Constants.ApplicationsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                        //void bulk delete bug
                        List<int> itemIdsToDelete = new List<int>();
                        // The IDs are copied out first, and each item is re-fetched by GetItemById
                        // and deleted in a second loop. This way nothing is removed from the
                        // collection while it is being enumerated.
                        foreach (SPListItem item in appListItemCollection)
                        {
                            itemIdsToDelete.Add(item.ID);
                        }

                        foreach (int itemId in itemIdsToDelete)
                        {
                            SPListItem itemForDeletion = appList.GetItemById(itemId);
                            if (itemForDeletion != null)
                            {
                                itemForDeletion.Delete();
                            }
                        }

                        // The count reported is the number of items the query matched, read from
                        // the same collection object.
                        Logger.TraceToDeveloper(string.Format(Constants.MsgSuccDeleted, appListItemCollection.Count, CompanyOn.Core.Constants.ApplicationsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper(string.Format(Constants.MsgNoRecords, CompanyOn.Core.Constants.ApplicationsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.sspr in " + CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                    // One Applications record is added on each activation. Because earlier matches
                    // were deleted above, the list ends with one SSPR entry.
                    SPListItem listItem1 = appList.Items.Add();
                    listItem1["Title"] = "Dorveren SunSystems Enterprise version 6.1.4";
                    listItem1["LogicalID_x0020_Prefix"] = "lid://dorveren.sspr";
                    listItem1["ERP_x0020_Version"] = "2.5"; 
                    listItem1["Context"] = " ";
                    listItem1["DrillbackMethod"] = "JavascriptMessage";
                    listItem1["FavoritesMethod"] = "JavascriptMessage";
                    listItem1["NavigationMethod"] = "UniqueIFrame";
                    listItem1["App_x0020_Init_x0020_Message"] = "Implicit";
                    // Nothing is saved until Update. An exception before this point leaves no new
                    // item, but the deletions above are already committed.
                    listItem1.Update();

                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.sspr in " + CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                }
                else
                {
                    // A missing list is logged as an operations error rather than thrown, and
                    // activation moves on to the next step.
                    Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SSPR Application. No records were added or deleted.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticCategoryName);
                }
            }
            catch (Exception ex)
            {
                // Catches failures anywhere in the step, including partway through the deletions;
                // items already deleted stay deleted. The exception is logged along with the
                // message.
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SSPR Application.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// This method will add records into the Application Views and Application Language Fallback lists of the intranet for Dorveren SSPR
        /// </summary>
        /// <param name="currSite">current SPSite object</param>
        private void ReplaceAppViewList(SPSite currSite)
        {
            string appViewListName = CompanyOn.Core.Constants.ApplicationViewsListName;
            Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren SSPR Application", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticCategoryName);

            try
            {
                SPList appViewList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationViewsListName];

                if (appViewList != null)
                {
                    //Delete any records related to Dorveren SSPR in the Application Views List (just in case a record for SSPR has already been added as a part of the migration process), before adding all the new records
                    string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.sspr" + "</Value></Eq></Where>";
                    // Same prefix filter and delete-then-add sequence as ReplaceAppList, applied
                    // here to the Application Views list.
                    SPQuery query = new SPQuery();
                    query.Query = caml;

                    SPListItemCollection appViewListItemCollection = appViewList.GetItems(query);

                    if (appViewListItemCollection != null && appViewListItemCollection.Count > 0)
                    {
                        Logger.TraceToDeveloper(string.Format(Constants.MsgDeleting, appViewListItemCollection.Count, CompanyOn.Core.Constants.ApplicationViewsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                        
                        //avoid any bulk delete bugs
                        List<int> itemIdsToDelete = new List<int>();
                     foreach (SPListItem item in appViewListItemCollection)
                     {
                        itemIdsToDelete.Add(item.ID);
                     }

                     // Same two-pass delete by ID as in ReplaceAppList, so the queried collection
                     // is not changed while it is enumerated.
                     foreach (int itemId in itemIdsToDelete)
                     {
                        SPListItem itemForDeletion = appViewList.GetItemById(itemId);
                        if (itemForDeletion != null)
                        {
                           itemForDeletion.Delete();
                        }
                     }
                        Logger.TraceToDeveloper(string.Format(Constants.MsgSuccDeleted, appViewListItemCollection.Count, CompanyOn.Core.Constants.ApplicationViewsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper(string.Format(Constants.MsgNoRecords, CompanyOn.Core.Constants.ApplicationViewsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper(string.Format(Constants.MsgAdding, CompanyOn.Core.Constants.ApplicationViewsListName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                    // Adds one item per entry in ApplicationViewList, two in all. Each item is
                    // committed by its own Update, so a failure midway leaves the earlier rows
                    // saved.
                    foreach (ApplicationViewData appView in ApplicationViewList)
                    {
                        SPListItem listItem1 = appViewList.Items.Add();
                        listItem1["Title"] = appView.Title;
                        listItem1["LogicalID_x0020_Prefix"] = appView.LogicalIDPrefix;
                        listItem1["ERP_x0020_Version"] = appView.ERPVersion;
                        listItem1["View_x0020_ID"] = appView.ViewID;
                        listItem1["URL_x0020_Template"] = appView.URLTemplate;
                        listItem1.Update();
                    }

                    Logger.TraceToDeveloper("Successfully added records for lid://dorveren.sspr into " + CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SSPR Application. No records were added or deleted.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticCategoryName);
                    // Returning here also skips the language fallback block below. A missing
                    // Application Views list therefore leaves the fallback list untouched.
                    return;
                }
            }
            catch (Exception)
            {
                // A caught exception does not return, unlike the missing-list branch, so the
                // fallback block below still runs. Only this fixed text is logged, not the
                // exception.
                Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SSPR Application. No records were added or deleted.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticCategoryName);
            }

            #region Language fallback updates for new BI

            string applicationLanguageFallbackViewName = CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName;

            // A separate try block, so the fallback list is still refreshed after the views update
            // has thrown.
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren SSPR Application", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                SPList appLanguageFallBackList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];

                if (appLanguageFallBackList != null)
                {
                    //Delete any records related to Dorveren SSPR in the Application Language Fallback List (just in case a record for SSPR has already been added as a part of the migration process), before adding all the new records
                    string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.sspr" + "</Value></Eq></Where>";
                    // Same SSPR prefix filter on the fallback list; matching rows are deleted by
                    // ID in two passes before the table is re-added.
                    SPQuery query = new SPQuery();
                    query.Query = caml;

                    SPListItemCollection appLanguageListItemCollection = appLanguageFallBackList.GetItems(query);

                    if (appLanguageListItemCollection != null && appLanguageListItemCollection.Count > 0)
                    {
                        Logger.TraceToDeveloper(string.Format(Constants.MsgDeleting, appLanguageListItemCollection.Count, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                        //void bulk delete bug
                        List<int> itemIdsToDelete = new List<int>();
                        foreach (SPListItem item in appLanguageListItemCollection)
                        {
                            itemIdsToDelete.Add(item.ID);
                        }

                        foreach (int itemId in itemIdsToDelete)
                        {
                            SPListItem itemForDeletion = appLanguageFallBackList.GetItemById(itemId);
                            if (itemForDeletion != null)
                            {
                                itemForDeletion.Delete();
                            }
                        }

                        Logger.TraceToDeveloper(string.Format(Constants.MsgSuccDeleted, appLanguageListItemCollection.Count, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper(string.Format(Constants.MsgNoRecords, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper(string.Format(Constants.MsgAdding, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);

                    // Writes all eleven fallback rows, each saved by its own Update, so the list
                    // then holds one row per table entry for the SSPR prefix.
                    foreach (ApplicationLanguageFallback appLanguageEntry in ApplicationLanguageFallbackList)
                    {
                        SPListItem listItemLanguage = appLanguageFallBackList.Items.Add();
                        listItemLanguage["Title"] = appLanguageEntry.Title;
                        listItemLanguage["LogicalID_x0020_Prefix"] = appLanguageEntry.LogicalIDPrefix;
                        listItemLanguage["ERP_x0020_Version"] = appLanguageEntry.ERPVersion;
                        listItemLanguage["LocaleIdentifier"] = appLanguageEntry.LocaleIdentifier;
                        listItemLanguage["FallbackLanguageCode"] = appLanguageEntry.FallbackLanguageCode;
                        listItemLanguage.Update();
                    }
                    // The count comes from the static table, not from a re-query, so it reads 11
                    // even if an Update had failed, although a failure would jump to the catch
                    // first.
                    Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for lid://dorveren.sspr into " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SSPR Application. No records were added or deleted.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticAreaCategoryName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SSPR Application.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticAreaCategoryName);
            }

            #endregion
        }

        /// <summary>
        /// Adds one deployment record for the BI instance named in the farm property, after
        /// removing earlier records with the same Logical ID. It does nothing when the property is
        /// null or empty, when the Applications list lacks the BI prefix entry, or when the
        /// deployment list is missing.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                //Get the BI configuration farm property value
                string biUrlFarmProperty = Utilities.GetPropertyRecursive(Constants.SSPRBIConfigurationFarmProperty);

                // A null or empty property ends the step silently, with no log entry.
                if (!(String.IsNullOrEmpty(biUrlFarmProperty)))
                {
                    //Before proceeding with deplyoment list updates, check if the member has CompanyOn dependency on WorkSpace BI. i.e an entry for Inof Workspace BI on ApplicationList
                    SPList appsList = currentSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];

                    // CheckIfWorkspaceBIEntryExistsInAppList returns false for a null list, so a
                    // missing Applications list also skips the step silently.
                    bool appListHasWorkspaceBIEntry = CheckIfWorkspaceBIEntryExistsInAppList(appsList);

                    if (appListHasWorkspaceBIEntry)
                    {
                        // new Uri throws UriFormatException for a relative or malformed value, and
                        // the catch below logs it. Example: a value with scheme https, host H and
                        // port 8443 gives Hostname H, Port "8443" and Use HTTPS true. When no port
                        // is written, Uri supplies the scheme default, 443 for https.
                        Uri biUri = new Uri(biUrlFarmProperty);

                        String hostName = biUri.Host;
                        String biPort = biUri.Port.ToString();
                        String protocol = biUri.Scheme.ToString();

                        // When this list is missing, no record is added and nothing is logged.
                        SPList appDeploymentList = currentSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationDeploymentListName];
                        if (appDeploymentList != null)
                        {
                            // Deleting first means repeated activations leave one record for this
                            // Logical ID. An exception from the delete skips the add and is logged
                            // by the catch below.
                            DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.SSPRBIConfigurationFarmProperty);
                            //Always add new record in Deployment list for DorveRenContext BI
                            SPListItem item = appDeploymentList.Items.Add();
                            item["Title"] = "Dorveren Workspace BI - SSPR";
                            item["ContentTypeId"] = string.Empty;
                            item["ERP_x0020_Version"] = CompanyOn.Core.Constants.DorverenInContextBIVersion;
                            item["Logical_x0020_ID"] = Constants.SSPRBIConfigurationFarmProperty;
                            // A new braced GUID is generated on each activation, so this value
                            // never matches one from an earlier run.
                            item["DorverenSiteLookup"] = "{" + System.Guid.NewGuid().ToString() + "}";
                            item["Hostname"] = hostName;
                            item["Port"] = biPort;
                            item["Context"] = string.Empty;
                            item["TenantId"] = string.Empty;
                            // The scheme is compared after ToUpper, so "https" gives true and
                            // "http" or any other scheme gives false.
                            item["Use_x0020_HTTPS"] = protocol.ToUpper().Equals("HTTPS") ? true : false;
                            item.Update();

                            Logger.TraceToDeveloper("Successfully added records for " + Constants.SSPRBIConfigurationFarmProperty + " in " + CompanyOn.Core.Constants.ApplicationDeploymentListName,
                                                            (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.SSPRDiagnosticAreaCategoryName);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Logged with the exception. A failure after the delete but before Update leaves
                // no deployment record for this Logical ID.
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren SSPR Application.", (int)Constants.SSPRLoggingEvents.SSPRSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.SSPRDiagnosticAreaCategoryName);
            }
        }
        /// <summary>
        /// Returns true only when the list is not null and the BI prefix query returns at least one
        /// item; otherwise it returns false.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool isPresent = false;

            if (appList != null)
            {
                string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + "lid://dorveren.workspacebi" + "</Value></Eq></Where>";
                SPQuery query = new SPQuery();
                query.Query = caml;

                SPListItemCollection appListItemCollection = appList.GetItems(query);

                if (appListItemCollection == null || appListItemCollection.Count <= 0)
                {
                    isPresent = false;
                }
                else
                {
                    isPresent = true;
                }
            }
            return isPresent;
        }

        /// <summary>
        /// Filters on Logical_x0020_ID, a different column from the prefix column used for the
        /// Applications lists. It deletes matches with the same two-pass ID approach, and
        /// exceptions propagate to the caller's catch.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            //Clean and add a new entry
            string caml = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + logicalId + "</Value></Eq></Where>";
            SPQuery query = new SPQuery();
            query.Query = caml;

            SPListItemCollection appDeploymentItemCollection = appDeploymentList.GetItems(query);

            if (appDeploymentItemCollection != null)
            {
                // A null collection skips the block, and an empty one returns, so neither case
                // deletes anything.
                if (appDeploymentItemCollection.Count <= 0)
                {
                    return;
                }
                //void bulk delete bug
                List<int> itemIdsToDelete = new List<int>();
                foreach (SPListItem item in appDeploymentItemCollection)
                {
                    itemIdsToDelete.Add(item.ID);
                }

                foreach (int itemId in itemIdsToDelete)
                {
                    SPListItem itemForDeletion = appDeploymentList.GetItemById(itemId);
                    if (itemForDeletion != null)
                    {
                        itemForDeletion.Delete();
                    }
                }
            }
        }
    }
}
