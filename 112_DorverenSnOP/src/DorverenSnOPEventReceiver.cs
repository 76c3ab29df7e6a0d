/*
 * Runs when a site-scoped SharePoint feature is activated, and seeds registry lists in the site
 * collection's root web with this application's records. FeatureActivated registers a logging area
 * and runs the base receiver. It then opens the site collection by ID and calls three steps in
 * turn: ReplaceAppList, ReplaceAppViewList and AddToApplicationDeploymentList. Each step finds the
 * rows that belong to this application by a CAML query and deletes them, then inserts a fixed set
 * built from the hard-coded values and the two read-only tables. Because of this
 * delete-then-insert pattern, activating the feature again rebuilds the same rows instead of
 * adding duplicates. Each step catches and logs its own exceptions, so a failure in one step does
 * not stop the steps after it.
 */
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Dorveren.SnOP
{
    /// <summary>
    /// The fixed GUID gives the receiver class a stable COM identity that does not change between
    /// builds.
    /// </summary>
    [Guid("031ba44a-9ece-4f95-bd5c-de7a7dc62649")]
    public class DorverenSnOPEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// These overrides give the base receiver the settings of the sub-site it works with. The
        /// description reuses the title constant, the template is the standard team-site template
        /// "STS", and the site is created with unique permissions rather than inherited ones.
        /// </summary>
        public override string WebTitle { get { return Constants.SnOPSiteTitle; } }
        public override string WebURL { get { return Constants.SnOPSiteURL; } }
        public override string WebDescription { get { return Constants.SnOPSiteTitle; } }
        public override string WebTemplate { get { return "STS"; } }
        public override bool UseUniquePermissions { get { return true; } }
        public override Guid WebFeatureId { get { return Dorveren.SnOP.Constants.SnOPWebFeatureId; } }

        /// <summary>
        /// Holds one row of the application views list. All fields are readonly and set only by the
        /// constructor. ReplaceAppViewList copies each field as-is into the list columns Title,
        /// LogicalID Prefix, ERP Version, View ID and URL Template.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            /// <summary>
            /// Braced tokens such as {Hostname}, {Port}, {Context}, {LanguageCode} and {ID1} are
            /// stored literally. Nothing in this receiver substitutes them.
            /// </summary>
            public readonly string URLTemplate;

            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.ViewID = viewID;
                this.URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// Holds nine view rows, all with the same prefix, and ReplaceAppViewList inserts them in
        /// this order. Version 10.0.0 has only Home, 10.1 adds Documentation and Context Sensitive
        /// Help, and 10.3 has those three plus Workflow and Event. The Home page file differs
        /// between 10.1 and 10.3. Wrapping the array in a ReadOnlyCollection blocks adding or
        /// removing entries through the list, and the readonly struct fields keep each entry fixed.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>(
            new []
            {                
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.0.0 - Home"                    , "lid://dorveren.sop", "10.0.0", "Home"                 , "{Hostname}:{Port}/{Context}/companyon.shl"),                
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.1 - Home"                      , "lid://dorveren.sop", "10.1"   , "Home"                 , "{Hostname}:{Port}/{Context}/companyon.shl"),                
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.1 - Documentation"             , "lid://dorveren.sop", "10.1"   , "Documentation"        , "{Hostname}:{Port}/{Context}/help/{LanguageCode}/documentation.html"),
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.1 - Context Sensitive Help"   , "lid://dorveren.sop", "10.1"   , "ContextSensitiveHelp", "{Hostname}:{Port}/{Context}"),
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.3 - Home"                      , "lid://dorveren.sop", "10.3"   , "Home"                 , "{Hostname}:{Port}/{Context}/workspace.shl"),
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.3 - Documentation"             , "lid://dorveren.sop", "10.3"   , "Documentation"        , "{Hostname}:{Port}/{Context}/help/{LanguageCode}/documentation.html"),
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.3 - Context Sensitive Help"   , "lid://dorveren.sop", "10.3"   , "ContextSensitiveHelp", "{Hostname}:{Port}/{Context}"),
                new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.3 - Workflow",  "lid://dorveren.sop", "10.3",  "Workflow", "{Hostname}:{Port}/{Context}/?deepLink={ID1}"),
		        new ApplicationViewData("Dorveren10 Sales & Operations Planning 10.3 - Event",  "lid://dorveren.sop", "10.3",  "Event", "{Hostname}:{Port}/{Context}/?deepLink=sopEntity@event@{ID1}")
                
            }
            );


        /// <summary>
        /// Holds one row of the language fallback list. It maps a hyphenated locale identifier such
        /// as "de-DE" to an underscore-style language code such as "de_DE" for one prefix and
        /// version. The constructor parameter named localIdentifier fills LocaleIdentifier.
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
        /// Holds sixteen rows, eight each for versions 10.1 and 10.3, and none for 10.0.0. Each
        /// version lists the same seven locales, each mapped to its underscore form, then ends with
        /// a row whose locale is "*" and whose fallback code is en_US. ReplaceAppViewList inserts
        /// all sixteen rows in this order.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(
            new[]
            {                
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1 - en-US", "lid://dorveren.sop", "10.1", "en-US", "en_US"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1 - nl-NL", "lid://dorveren.sop", "10.1", "nl-NL", "nl_NL"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1 - de-DE", "lid://dorveren.sop", "10.1", "de-DE", "de_DE"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1- es-ES", "lid://dorveren.sop", "10.1", "es-ES", "es_ES"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1- fr-FR", "lid://dorveren.sop", "10.1", "fr-FR", "fr_FR"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1- pt-BR", "lid://dorveren.sop", "10.1", "pt-BR", "pt_BR"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1- ja-JP", "lid://dorveren.sop", "10.1", "ja-JP", "ja_JP"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.1- rest", "lid://dorveren.sop", "10.1", "*", "en_US"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3 - en-US", "lid://dorveren.sop", "10.3", "en-US", "en_US"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3 - nl-NL", "lid://dorveren.sop", "10.3", "nl-NL", "nl_NL"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3 - de-DE", "lid://dorveren.sop", "10.3", "de-DE", "de_DE"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3- es-ES", "lid://dorveren.sop", "10.3", "es-ES", "es_ES"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3- fr-FR", "lid://dorveren.sop", "10.3", "fr-FR", "fr_FR"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3- pt-BR", "lid://dorveren.sop", "10.3", "pt-BR", "pt_BR"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3- ja-JP", "lid://dorveren.sop", "10.3", "ja-JP", "ja_JP"),
                new ApplicationLanguageFallback("Dorveren10 Sales & Operations Planning 10.3- rest", "lid://dorveren.sop", "10.3", "*", "en_US")
            }
            );

        /// <summary>
        /// This single-category list is passed to AddDiagnosticsArea, so the area is registered
        /// with just the SnOP diagnostic category.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>() { Constants.SnOPDiagnosticCategoryName };

        /// <summary>
        /// Orders the setup work. Logging registration comes first, then the base receiver, then
        /// the three list steps on a freshly opened site collection.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registers the area and category before any other work, so the trace and operations
            // log calls made by the base receiver and the helpers below have them in place.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            // This call sits outside the try block. An exception from the base receiver therefore
            // leaves this method before any list is touched.
            base.FeatureActivated(properties);
            try
            {
                // The cast assumes the feature is scoped to a site collection. If Parent is not an
                // SPSite, the "as" cast gives null and reading ID throws, which lands in the catch
                // below. The site is opened again by its ID and disposed by the using block when
                // the three steps return, so none of them may keep it afterwards.
                using (SPSite currSite = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // The three helpers catch their own exceptions. A failure while updating one
                    // list is logged there, and the next call still runs.
                    this.ReplaceAppList(currSite);
                    this.ReplaceAppViewList(currSite);
                    this.AddToApplicationDeploymentList(currSite);
                }
            }
            catch (Exception)
            {
                // Since the helpers handle their own errors, this catch is reached mainly when
                // opening the site fails. The exception is swallowed, so feature activation itself
                // still completes.
                Logger.LogToOperations("Exception in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SnOP Application. No records were added or deleted.", 
                        default(int), EventSeverity.Error, Constants.SnOPDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Rebuilds this application's rows in the applications list. It deletes every row whose
        /// LogicalID Prefix matches, then adds exactly three rows for versions 10.0.0, 10.1 and
        /// 10.3. Rows with other prefixes are left alone.
        /// </summary>
        private void ReplaceAppList(SPSite currSite)
        {
            string appContainerListName = Dorveren.CompanyOn.Core.Constants.ApplicationsListName;
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren SnOP Application", 
                    default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                // Looks the list up by title in the root web of the site collection, not in the
                // sub-site described by the overrides above.
                SPList appsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];

                if (appsList != null)
                {
                    SPQuery qry = new SPQuery();
                    // LogicalID_x0020_Prefix is the internal field name, where _x0020_ encodes the
                    // space in "LogicalID Prefix". The Eq filter matches only this application's
                    // exact prefix, so other applications' rows are never selected for deletion.
                    string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.sop</Value></Eq></Where>";

                    qry.Query = caml;
                    SPListItemCollection listItems = appsList.GetItems(qry);

                    // An empty or null result means only that nothing is deleted. The three
                    // inserts below still run.
                    if(listItems == null || listItems.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SnOP Application. No records were deleted.",
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName,
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                        // The IDs are copied out first and each item is fetched again before
                        // deletion, so no item is deleted while the query result is still being
                        // enumerated.
                        List<int> itemIds = new List<int>();
                        foreach (SPListItem item in listItems)
                        {
                            itemIds.Add(item.ID);
                        }

                        foreach (int itemId in itemIds)
                        {
                            // Any ID that no longer yields an item is skipped, so the loop keeps
                            // going instead of failing on it.
                            SPListItem listItem = appsList.GetItemById(itemId);
                            if (listItem != null)
                            {
                                listItem.Delete();
                            }
                        }

                        Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName,
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);

                    // Items.Add creates an unsaved item, and the row is written only by Update.
                    // The version strings used here (10.0.0, 10.1, 10.3) are the same values that
                    // appear in the view and fallback tables, so rows across the lists line up by
                    // prefix and version.
                    var newItem = appsList.Items.Add();

                    newItem["Title"] = "Dorveren10 Sales & Operations Planning 10.0.0";
                    newItem["LogicalID_x0020_Prefix"] = "lid://dorveren.sop";
                    newItem["ERP_x0020_Version"] = "10.0.0";
                    newItem["Context"] = "dorveren.ibp.ui";
                    newItem["DrillbackMethod"] = "URLRedirect";
                    newItem["FavoritesMethod"] = "JavascriptMessage";
                    newItem["NavigationMethod"] = "UniqueIFrame";
                    newItem["App_x0020_Init_x0020_Message"] = "Implicit";
                    // Each row is committed on its own. If a later Update throws, the rows already
                    // written stay in place and the catch logs the error. The next activation
                    // deletes them by prefix and writes all three again.
                    newItem.Update();

                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);

                    // The second row differs from the first only in Title and ERP_x0020_Version.
                    var newItem2 = appsList.Items.Add();

                    newItem2["Title"] = "Dorveren10 Sales & Operations Planning 10.1";
                    newItem2["LogicalID_x0020_Prefix"] = "lid://dorveren.sop";
                    newItem2["ERP_x0020_Version"] = "10.1";
                    newItem2["Context"] = "dorveren.ibp.ui";
                    newItem2["DrillbackMethod"] = "URLRedirect";
                    newItem2["FavoritesMethod"] = "JavascriptMessage";
                    newItem2["NavigationMethod"] = "UniqueIFrame";
                    newItem2["App_x0020_Init_x0020_Message"] = "Implicit";
                    newItem2.Update();

                    Logger.TraceToDeveloper("Successfully added a 2nd record for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);

                    // The third row differs in Title, version and Context. The Context value is
                    // set on the line that follows the existing note.
                    var newItem3 = appsList.Items.Add();

                    newItem3["Title"] = "Dorveren10 Sales & Operations Planning 10.3";
                    newItem3["LogicalID_x0020_Prefix"] = "lid://dorveren.sop";
                    newItem3["ERP_x0020_Version"] = "10.3";
                    // Version 10.3 gets an empty Context, while 10.0.0 and 10.1 use
                    // "dorveren.ibp.ui".
                    newItem3["Context"] = string.Empty;
                    newItem3["DrillbackMethod"] = "URLRedirect";
                    newItem3["FavoritesMethod"] = "JavascriptMessage";
                    newItem3["NavigationMethod"] = "UniqueIFrame";
                    newItem3["App_x0020_Init_x0020_Message"] = "Implicit";
                    newItem3.Update();

                    Logger.TraceToDeveloper("Successfully added a 3rd record for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);


                }
                else
                {
                    // When the list is missing, nothing is deleted or added, and the problem goes
                    // to the operations log at error severity.
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SnOP Application. No records were added or deleted.", 
                        default(int), EventSeverity.Error, Constants.SnOPDiagnosticCategoryName);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its details and not rethrown. Control returns to
                // FeatureActivated, which moves on to the views step.
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SnOP Application.",
                        default(int), EventSeverity.Error, Constants.SnOPDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Runs two independent delete-then-insert passes, one over the application views list from
        /// ApplicationViewList and one over the language fallback list from
        /// ApplicationLanguageFallbackList. Each pass has its own try block and uses the same
        /// prefix query as ReplaceAppList.
        /// </summary>
        private void ReplaceAppViewList(SPSite currSite)
        {
            string appViewsListName = Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName;
            Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren SnOP Application",
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticCategoryName);
            try
            {
                SPList appViewsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                if (appViewsList != null)
                {

                    SPQuery qry = new SPQuery();
                    // This is the same prefix filter as in ReplaceAppList, so only this
                    // application's view rows are removed.
                    string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.sop</Value></Eq></Where>";

                    qry.Query = caml;
                    SPListItemCollection listItems = appViewsList.GetItems(qry);

                    // When there is nothing to delete, the method still goes on to insert all nine
                    // views.
                    if (listItems == null || listItems.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SnOP Application. No records were deleted.",
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName,
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                        // The IDs are collected before deleting, for the same reason as in
                        // ReplaceAppList: deletion never runs while the query results are being
                        // enumerated.
                        List<int> itemIds = new List<int>();
                        foreach (SPListItem item in listItems)
                        {
                            itemIds.Add(item.ID);
                        }

                        foreach (int itemId in itemIds)
                        {
                            SPListItem listItem = appViewsList.GetItemById(itemId);
                            if (listItem != null)
                            {
                                listItem.Delete();
                            }
                        }

                        Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName,
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.sop in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);

                    // Adds one row per table entry, nine in all, each committed by its own Update.
                    foreach (var appViewData in ApplicationViewList)
                    {
                        var newItem = appViewsList.Items.Add();
                        newItem["Title"] = appViewData.Title;
                        newItem["LogicalID_x0020_Prefix"] = appViewData.LogicalIDPrefix;
                        newItem["ERP_x0020_Version"] = appViewData.ERPVersion;
                        newItem["View_x0020_ID"] = appViewData.ViewID;
                        newItem["URL_x0020_Template"] = appViewData.URLTemplate;
                        newItem.Update();
                    }

                    Logger.TraceToDeveloper("Successfully added records for lid://dorveren.sop into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName ,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                   
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName
                        + " while setting up Dorveren SnOP Application. No records were added or deleted.", default(int), EventSeverity.Error,
                        Constants.SnOPDiagnosticCategoryName);
                    // A missing views list ends the method here, so the language fallback pass
                    // below is skipped too.
                    return;
                }
            }
            catch (Exception)
            {
                // An exception in the views pass does not return. Execution continues to the
                // fallback pass below, which runs on its own.
                Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName
                        + " while setting up Dorveren SnOP Application. No records were added or deleted.", default(int), EventSeverity.Error, 
                        Constants.SnOPDiagnosticCategoryName);
            }

            //ApplicationLanguageFallbackList
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren SnOP Application", 
                    default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                // The fallback list is looked up by title in the same root web, and its rows are
                // also selected by prefix.
                SPList appLanguageFallbackViewsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];
                if (appLanguageFallbackViewsList != null)
                {

                    SPQuery qry = new SPQuery();
                    string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.sop</Value></Eq></Where>";

                    qry.Query = caml;
                    SPListItemCollection listItems = appLanguageFallbackViewsList.GetItems(qry);

                    if (listItems == null || listItems.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.SnOP in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SnOP Application. No records were deleted.", 
                            default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.SnOP in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName,
                             default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                        // Again the IDs are gathered before any item is deleted, which keeps
                        // deletion out of the enumeration of the query result.
                        List<int> itemIds = new List<int>();
                        foreach (SPListItem item in listItems)
                        {
                            itemIds.Add(item.ID);
                        }

                        foreach (int itemId in itemIds)
                        {
                            SPListItem listItem = appLanguageFallbackViewsList.GetItemById(itemId);
                            if (listItem != null)
                            {
                                listItem.Delete();
                            }
                        }

                        Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.SnOP in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName,
                             default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.SnOP in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName,
                         default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);

                    // Writes all sixteen fallback rows, including the "*" rows, in table order.
                    foreach (var appLanguageFallbackViewData in ApplicationLanguageFallbackList)
                    {
                        var newItem = appLanguageFallbackViewsList.Items.Add();
                        newItem["Title"] = appLanguageFallbackViewData.Title;
                        newItem["LogicalID_x0020_Prefix"] = appLanguageFallbackViewData.LogicalIDPrefix;
                        newItem["ERP_x0020_Version"] = appLanguageFallbackViewData.ERPVersion;
                        newItem["LocaleIdentifier"] = appLanguageFallbackViewData.LocaleIdentifier;
                        newItem["FallbackLanguageCode"] = appLanguageFallbackViewData.FallbackLanguageCode;
                        
                        newItem.Update();
                    }

                    // The count logged here comes from the static table, so it reads 16 whatever
                    // was deleted before.
                    Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for lid://dorveren.SnOP into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName,
                        default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                    
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName
                       + " while setting up Dorveren SnOP Application. No records were added or deleted.", default(int), EventSeverity.Error, 
                       Constants.SnOPDiagnosticAreaCategoryName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName 
                    + " while setting up Dorveren SnOP Application.", default(int), EventSeverity.Error, Constants.SnOPDiagnosticAreaCategoryName);
            }

            
        }

        /// <summary>
        /// Registers a BI deployment entry, but only when two conditions hold: the farm property
        /// read below is non-empty, and the applications list already holds a row with the
        /// workspace BI prefix. It then deletes earlier deployment rows with this logical ID and
        /// writes one new row from the URL's host, port and scheme.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // A null or empty value skips the whole step without logging anything.
                string bIUrl = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive(Constants.SnOPBIConfigurationFarmProperty);

                if (!string.IsNullOrEmpty(bIUrl))
                {
                    SPList appList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                    // A null list is passed on as-is. CheckIfWorkspaceBIEntryExistsInAppList
                    // returns false for it, so nothing is written.
                    bool isWorkSpaceBIInDeploymentList = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                    if (isWorkSpaceBIInDeploymentList)
                    {
                        // new Uri throws on a relative or malformed value, and the catch below
                        // logs that. For an absolute URL with scheme https and no explicit port,
                        // Port gives 443, so the Port column receives "443".
                        Uri biUri = new Uri(bIUrl);
                        string hostname = biUri.Host;
                        string port = biUri.Port.ToString();
                        // Scheme is already a string, and the comparison below upper-cases it, so
                        // "https" and "HTTPS" give the same result.
                        string scheme = biUri.Scheme.ToString();

                        SPList appDeploymentList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                        // If the deployment list is missing, the step ends quietly with no log
                        // entry.
                        if (appDeploymentList != null)
                        {
                            // Deleting rows with the same logical ID first keeps exactly one BI
                            // row per activation.
                            DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.SnOPBIConfigurationFarmProperty);

                            var newItem = appDeploymentList.Items.Add();
                            newItem["Title"] = "Dorveren Workspace BI - SnOP";
                            newItem["ContentTypeId"] = string.Empty;
                            newItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                            newItem["Logical_x0020_ID"] = Constants.SnOPBIConfigurationFarmProperty;
                            // A new GUID is generated on every activation, so this value changes
                            // each time the feature is activated, even when the URL stays the
                            // same.
                            newItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                            newItem["Hostname"] = hostname;
                            newItem["Port"] = port;
                            newItem["Context"] = string.Empty;
                            newItem["TenantId"] = string.Empty;
                            // Set to true only when the scheme is https, in any letter case. For
                            // example, "http" gives false.
                            newItem["Use_x0020_HTTPS"] = scheme.ToUpper().Equals("HTTPS") ? true : false;
                            newItem.Update();

                            Logger.TraceToDeveloper("Successfully added records for " + Constants.SnOPBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName,
                                default(int), TraceSeverity.Medium, Constants.SnOPDiagnosticAreaCategoryName);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren SnOP Application.",
                        default(int), EventSeverity.Error, Constants.SnOPDiagnosticAreaCategoryName);
            }

        }

        /// <summary>
        /// Returns true only when the list is non-null and at least one row has the workspace BI
        /// prefix. A null list or an empty or null query result gives false.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool exists = false;

            if (appList != null)
            {
                SPQuery qry = new SPQuery();
                // The filter matches the workspace BI prefix rather than this application's own
                // prefix, so the result depends on that other application having been registered.
                string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";

                qry.Query = caml;
                SPListItemCollection listItems = appList.GetItems(qry);

                if (listItems == null || listItems.Count <= 0)
                {
                    exists = false;
                }
                else
                {
                    exists = true;
                }
            }

            return exists;
        }

        /// <summary>
        /// Deletes every deployment row whose Logical_x0020_ID equals logicalId. It is used just
        /// before a fresh row with that ID is added.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery qry = new SPQuery();
            // HtmlEncode escapes the value before it is placed into the CAML XML, so characters
            // such as & or < cannot break the query. For example, "a&b" becomes "a&amp;b".
            string caml = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + SPEncode.HtmlEncode(logicalId) + "</Value></Eq></Where>";

            qry.Query = caml;
            SPListItemCollection listItems = appDeploymentList.GetItems(qry);

            // A null result deletes nothing and simply returns.
            if (listItems != null)
            {
                if (listItems.Count <= 0)
                {
                    // nothing exists yet; need to make sure no duplicates are added
                    return;
                }

                // The IDs are collected first and each item is fetched again for deletion, the
                // same pattern as the other delete loops in this receiver.
                List<int> itemIds = new List<int>();
                foreach (SPListItem item in listItems)
                {
                    itemIds.Add(item.ID);
                }

                foreach (int itemId in itemIds)
                {
                    SPListItem listItem = appDeploymentList.GetItemById(itemId);
                    if (listItem != null)
                    {
                        listItem.Delete();
                    }
                }
            }
        }
    }               
}
