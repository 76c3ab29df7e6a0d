/*
 * Rewrites the application records in the root web of the parent site collection each time the
 * feature is activated. FeatureActivated first registers a diagnostics area and runs the base
 * receiver. It then opens the site collection by ID and calls three steps in order:
 * ReplaceAppList, ReplaceAppViewList and AddToApplicationDeploymentList. Each list update deletes
 * the matching old items, found by an exact-match CAML query on a logical ID column, and then adds
 * fresh items from hard-coded values or the static tables below. Activating again therefore leaves
 * one current set of records rather than duplicates. Every step catches and logs its own
 * exceptions, so a failure in one list does not stop the later lists from being updated.
 */
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Dorveren.Masterpiece
{
    /// <summary>
    /// The Guid attribute gives the receiver type a fixed GUID, reported through Type.GUID, in
    /// place of one the runtime would generate. The overrides below supply the site settings to the
    /// base CompanionFeatureReceiver, and FeatureActivated adds the list work on top of the base
    /// activation.
    /// </summary>
    [Guid("79ae1ee2-0e83-4327-9b93-cd67aedb1652")]
    public class DorverenMasterpieceEventReceiver : CompanionFeatureReceiver
    {

        /// <summary>
        /// One row for the application views list. ReplaceAppViewList copies each field into a
        /// column: Title to Title, LogicalIDPrefix to LogicalID_x0020_Prefix, ERPVersion to
        /// ERP_x0020_Version, ViewID to View_x0020_ID and URLTemplate to URL_x0020_Template. The
        /// fields are readonly, so a row cannot change after it is built.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;

            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate): this()
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                ViewID = viewID;
                URLTemplate = urlTemplate;
            }
        };

        /// <summary>
        /// One row for the language fallback list. ReplaceAppViewList writes LocaleIdentifier and
        /// FallbackLanguageCode into columns of the same names, next to Title,
        /// LogicalID_x0020_Prefix and ERP_x0020_Version.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode) : this()
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                LocaleIdentifier = localIdentifier;
                FallbackLanguageCode = fallbackLanguageCode;
            }
        };


        /// <summary>
        /// Two view rows, both under the same logical ID prefix as the deletion query, so the next
        /// activation deletes and re-adds them together. The URL templates keep their {Hostname},
        /// {Port} and {Context} placeholders as literal text, because nothing here fills them in.
        /// The ReadOnlyCollection wrapper rejects Add and Remove calls on this shared static list.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList =
            new ReadOnlyCollection<ApplicationViewData>(new[]
            {
                new ApplicationViewData("Dorveren FMS Masterpiece 4.0 - Home", "lid://dorveren.masterpiece", "4.0", "Home",
                    "{Hostname}:{Port}/{Context}"),
                new ApplicationViewData("Dorveren FMS Masterpiece 4.0 - Documentation", "lid://dorveren.masterpiece", "4.0",
                    "Documentation", "{Hostname}:{Port}/{Context}/documentation/documentation.html")
            });

        /// <summary>
        /// A single fallback row. Its locale "*" and code "EN" are stored exactly as given. The
        /// count of this list is the number reported in the success trace after the fallback items
        /// are added.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList =
            new ReadOnlyCollection<ApplicationLanguageFallback>(new[]
            {
                new ApplicationLanguageFallback("Masterpiece", "lid://dorveren.masterpiece", "4.0", "*", "EN")
            });

        public override string WebTitle
        {
            get { return Constants.MasterpieceSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.MasterpieceSiteURL; }
        }

        /// <summary>
        /// Returns the same localized string as WebTitle, so the description always equals the
        /// title.
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.MasterpieceSiteTitle; }
        }

        /// <summary>
        /// "STS" is the SharePoint team site web template.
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
        /// Each read builds a new Guid from the same string in Constants, so every call returns an
        /// equal value.
        /// </summary>
        public override Guid WebFeatureId
        {
            get { return Constants.MasterpieceWebFeatureId; }
        }

        #region diagnostic area

        /// <summary>
        /// This list holds the single category that FeatureActivated registers under the shared
        /// logging area. The operations log calls pass this same category name.
        /// </summary>
        static readonly List<string> diagnosticCategories = new List<string>()
        {
            Constants.MasterpieceDiagnosticCategoryName
        };

        #endregion

        /// <summary>
        /// Occurs when a feature has finished activating on the Web Featue Level.
        /// </summary>
        /// <param name="properties">An <see cref="SPFeatureReceiverProperties" /> object that
        /// represents the properties of the event handler</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            #region create diagnostic area

            // The area is registered first, before base.FeatureActivated and before any of the
            // list updates that log under this category.
            Logger.AddDiagnosticsArea(CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            #endregion

            // The base activation runs outside the try block, so an exception thrown by the base
            // receiver reaches the caller and the list updates never run.
            base.FeatureActivated(properties);
            try
            {
                // The cast requires the feature's parent to be an SPSite, which means a
                // site-collection scoped feature. A different parent throws InvalidCastException,
                // which the catch below handles. The site collection is reopened by its ID and
                // disposed by the using block once the three steps finish.
                using (SPSite currentSite = new SPSite(((SPSite)properties.Feature.Parent).ID))
                {
                    ReplaceAppList(currentSite);
                    ReplaceAppViewList(currentSite);
                    AddToApplicationDeploymentList(currentSite);
                }
                }
            catch (Exception)
            {
                // This only catches failures that the helpers do not handle themselves, such as
                // the cast or opening the site. The exception object is not passed to the logger,
                // so only this fixed message is recorded.
                Logger.LogToOperations("Exception in " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Masterpiece Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Replaces the Apps List for Masterpiece
        /// </summary>
        /// <param name="currSite">Current Site</param>
        private void ReplaceAppList(SPSite currSite)
        {
            #region ReplaceList
            // Each helper has its own try block, so a failure here is logged and FeatureActivated
            // still goes on to ReplaceAppViewList.
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren Masterpiece Application", 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                //Get the old Applications List and replace the record
                SPList oldList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];

                // A null list is logged in the else branch and nothing is added. Any exception
                // from looking up the list goes to the catch block instead.
                if (oldList != null)
                {
                    #region Delete Existing records

                    SPQuery query = new SPQuery();
                    // CAML exact match on the internal column name, where _x0020_ is SharePoint's
                    // encoding of a space. Only items whose prefix equals this text exactly are
                    // deleted; longer prefixes that start the same way are left alone.
                    String queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.masterpiece</Value></Eq></Where>";
                    query.Query = queryString;
                    SPListItemCollection items = oldList.GetItems(query);

                    // A null or empty result only traces a message. The single record below is
                    // added in both cases.
                    if (!(items != null && items.Count > 0))
                    {
                        Logger.TraceToDeveloper(Constants.MsgNoRecords.Replace("{0}", CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper(Constants.MsgDeleting.Replace("{0}", items.Count.ToString()).Replace("{1}", CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                        // The IDs are collected first and the items are deleted in a second loop,
                        // so the query result is not changed while it is being enumerated. Each
                        // item is fetched again by ID before it is deleted.
                        List<int> itemIdsToDelete = new List<int>();

                        foreach (SPListItem item in items)
                        {
                            itemIdsToDelete.Add(item.ID);
                        }

                        foreach (var id in itemIdsToDelete)
                        {
                            var itemToDelete = oldList.GetItemById(id);
                            if (itemToDelete != null) { itemToDelete.Delete(); }
                        }

                        // The count is read from the query result captured before the deletions.
                        Logger.TraceToDeveloper(Constants.MsgSuccDeleted.Replace("{0}", items.Count.ToString()).Replace("{1}", CompanyOn.Core.Constants.ApplicationsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                    }

                    #endregion

                    // Logging information into SharePoint's Logging database and ULS
                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.masterpiece in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                    // Add Masterpiece info record to the Apps list
                    SPListItem newMasterpieceItem = oldList.Items.Add();

                    // One fixed record with a hard-coded title, version, context and integration
                    // methods. Changing any of these values changes what every later activation
                    // writes.
                    newMasterpieceItem["Title"] = "Dorveren FMS Masterpiece";
                    newMasterpieceItem["LogicalID_x0020_Prefix"] = "lid://dorveren.masterpiece";
                    newMasterpieceItem["ERP_x0020_Version"] = "4.0";
                    newMasterpieceItem["Context"] = "INFORFMWS";
                    newMasterpieceItem["DrillbackMethod"] = "JavascriptMessage";
                    newMasterpieceItem["FavoritesMethod"] = "JavascriptMessage";
                    newMasterpieceItem["NavigationMethod"] = "UniqueIFrame";
                    newMasterpieceItem["App_x0020_Init_x0020_Message"] = "Implicit";
                    

                    // Update saves the new item to the list. Without this call the item is never
                    // stored.
                    newMasterpieceItem.Update();
                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.masterpiece in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                }
                else
                {
                    // A missing applications list is logged to operations as an error and the
                    // method returns without changing anything.
                    Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Masterpiece Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                }
            }
            catch (Exception e)
            {
                // Logging information into SharePoint's Logging database and ULS
                Logger.LogToOperations(e, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Masterpiece Application.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
            }

            #endregion
        }


        /// <summary>
        /// Replaces the Apps View List for Masterpiece
        /// </summary>
        /// <param name="currSite">Current Site</param>
        private void ReplaceAppViewList(SPSite currSite)
        {
            #region AppView List

            // Logging information into SharePoint's Logging database and ULS
            Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren Masterpiece Application", 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticCategoryName);

            // The list variable is declared outside the try block, but it is only used inside it.
            SPList appViewList;
            try
            {
                //Get the old Applications List and replace the record
                appViewList = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationViewsListName];

                // Uses the same delete-then-add pattern as ReplaceAppList, with the same prefix
                // query. Here the add step takes its rows from ApplicationViewList instead of
                // using hard-coded values.
                if (appViewList != null)
                {
                    #region Delete Existing records
                    SPQuery query = new SPQuery();
                    String queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.masterpiece</Value></Eq></Where>";
                    query.Query = queryString;
                    SPListItemCollection items = appViewList.GetItems(query);

                    if (!(items != null && items.Count > 0))
                    {
                        Logger.TraceToDeveloper(Constants.MsgNoRecords.Replace("{0}", CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper(Constants.MsgDeleting.Replace("{0}", items.Count.ToString()).Replace("{1}", CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                        List<int> itemIdsToDelete = new List<int>();

                        foreach (SPListItem item in items)
                        {
                            itemIdsToDelete.Add(item.ID);
                        }

                        foreach (var id in itemIdsToDelete)
                        {
                            var itemToDelete = appViewList.GetItemById(id);
                            if (itemToDelete != null) { itemToDelete.Delete(); }
                        }

                        Logger.TraceToDeveloper(Constants.MsgSuccDeleted.Replace("{0}", items.Count.ToString()).Replace("{1}", CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                    }

                    #endregion

                    // Logging information into SharePoint's Logging database and ULS
                    Logger.TraceToDeveloper(Constants.MsgAdding.Replace("{0}", CompanyOn.Core.Constants.ApplicationViewsListName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                    // Add the View info record to the AppView List
                    foreach (var view in ApplicationViewList)
                    {
                        // One item is added per table row, so this list holds two items for this
                        // application after a successful run.
                        SPListItem newMasterpieceViewItem = appViewList.Items.Add();

                        newMasterpieceViewItem["Title"] = view.Title;
                        newMasterpieceViewItem["LogicalID_x0020_Prefix"] = view.LogicalIDPrefix;
                        newMasterpieceViewItem["ERP_x0020_Version"] = view.ERPVersion;
                        newMasterpieceViewItem["View_x0020_ID"] = view.ViewID;
                        newMasterpieceViewItem["URL_x0020_Template"] = view.URLTemplate;

                        // Each item is saved on its own. If a later row fails, the rows already
                        // saved stay in the list, and the catch below logs the failure.
                        newMasterpieceViewItem.Update();
                    }

                    Logger.TraceToDeveloper("Successfully added records for lid://dorveren.masterpiece into " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Masterpiece Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
                    // A missing views list returns here, which also skips the language fallback
                    // section below. An exception, by contrast, goes to the catch block and the
                    // method continues to the fallback section.
                    return;
                }
            }
            catch (Exception)
            {
                // Logging information into SharePoint's Logging database and ULS
                Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Masterpiece Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticCategoryName);
            }

            #endregion

            #region AppLanguages view

            // The fallback section has its own try block, so it runs even if the views update
            // above threw an exception.
            try
            {
                // Logging information into SharePoint's Logging database and ULS
                Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren Masterpiece Application", 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                //Get the old Applications List and replace the record
                SPList langFallbackView = currSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];

                // Uses the same delete-then-add pattern again, on the language fallback list.
                if (langFallbackView != null)
                {
                    #region Delete Existing records

                    SPQuery query = new SPQuery();
                    String queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.masterpiece</Value></Eq></Where>";
                    query.Query = queryString;
                    SPListItemCollection items = langFallbackView.GetItems(query);

                    if (!(items != null && items.Count > 0))
                    {
                        Logger.TraceToDeveloper(Constants.MsgNoRecords.Replace("{0}", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper(Constants.MsgDeleting.Replace("{0}", items.Count.ToString()).Replace("{1}", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                        List<int> itemIdsToDelete = new List<int>();

                        foreach (SPListItem item in items)
                        {
                            itemIdsToDelete.Add(item.ID);
                        }

                        foreach (var id in itemIdsToDelete)
                        {
                            var itemToDelete = langFallbackView.GetItemById(id);
                            if (itemToDelete != null) { itemToDelete.Delete(); }
                        }

                        Logger.TraceToDeveloper(Constants.MsgSuccDeleted.Replace("{0}", items.Count.ToString()).Replace("{1}", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                    }

                    #endregion

                    // Logging information into SharePoint's Logging database and ULS
                    Logger.TraceToDeveloper(Constants.MsgAdding.Replace("{0}", CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName), 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                    // Each row of ApplicationLanguageFallbackList becomes one item. With the
                    // single row defined above, exactly one item is added.
                    foreach (var view in ApplicationLanguageFallbackList)
                    {
                        SPListItem newLangaugeFallbackItem = langFallbackView.Items.Add();
                        newLangaugeFallbackItem["Title"] = view.Title;
                        newLangaugeFallbackItem["LogicalID_x0020_Prefix"] = view.LogicalIDPrefix;
                        newLangaugeFallbackItem["ERP_x0020_Version"] = view.ERPVersion;
                        newLangaugeFallbackItem["LocaleIdentifier"] = view.LocaleIdentifier;
                        newLangaugeFallbackItem["FallbackLanguageCode"] = view.FallbackLanguageCode;

                        newLangaugeFallbackItem.Update();
                    }

                    // The number reported comes from the static table, not from counting the items
                    // that were saved.
                    Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for lid://dorveren.masterpiece into " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);

                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Masterpiece Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticAreaCategoryName);
                }
            }
            catch (Exception e)
            {
                // Logging information into SharePoint's Logging database and ULS
                Logger.LogToOperations(e, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Masterpiece Application.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticAreaCategoryName);
            }

            #endregion
        }

        /// <summary>
        /// Adds one entry to the deployment list, but only when both conditions hold: the farm
        /// property is set, and the applications list already has an entry for the workspace BI
        /// prefix. The property value must be an absolute URI. A malformed value makes new Uri
        /// throw, and the catch below logs it before anything is deleted or added.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // A null or empty value skips the whole step without logging anything.
                string farmPropertyValue = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive(Constants.MasterpieceBIConfigurationFarmProperty);
                if (!string.IsNullOrEmpty(farmPropertyValue))
                {
                    var appList = currentSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];
                    // A null applications list counts as no entry found, because
                    // CheckIfWorkspaceBIEntryExistsInAppList returns false for null.
                    bool entryFound = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                    if (entryFound)
                    {
                        // Uri.Port falls back to the scheme's default port when the value has
                        // none. For example, a value with scheme https and no port gives Port
                        // "443", and the same value with port 8443 gives "8443".
                        Uri localuri = new Uri(farmPropertyValue);
                        string host = localuri.Host;
                        string port = localuri.Port.ToString();
                        string scheme = localuri.Scheme.ToString();

                        var appDeploymentList = currentSite.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationDeploymentListName];
                        // If the deployment list is missing, the step ends here without logging
                        // anything.
                        if (appDeploymentList != null)
                        {
                            // Existing entries with the same Logical ID are deleted first, so a
                            // repeated activation leaves one entry. If this call throws, the add
                            // below is skipped and the catch logs the error.
                            this.DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.MasterpieceBIConfigurationFarmProperty);
                            var biAppItem = appDeploymentList.Items.Add();
                            biAppItem["Title"] = "Dorveren Workspace BI - Masterpiece";
                            biAppItem["ContentTypeId"] = String.Empty;
                            biAppItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                            biAppItem["Logical_x0020_ID"] = Constants.MasterpieceBIConfigurationFarmProperty;
                            // A new GUID is generated on every activation, so this lookup value is
                            // different each time the entry is rewritten.
                            biAppItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                            biAppItem["Hostname"] = host;
                            biAppItem["Port"] = port;
                            biAppItem["Context"] = String.Empty;
                            biAppItem["TenantId"] = String.Empty;
                            // Uri.Scheme is lower-case, and the ToUpper comparison makes the check
                            // case-insensitive. For example, https gives true and http gives
                            // false.
                            biAppItem["Use_x0020_HTTPS"] = (scheme.ToUpper().Equals("HTTPS") ? true : false);
                            biAppItem.Update();
                            Dorveren.CompanyOn.Core.Logger.TraceToDeveloper("Successfully added records for " + Constants.MasterpieceBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.MasterpieceDiagnosticAreaCategoryName);
                        }
                    }
                    
                }

            }
            catch (Exception e)
            {
                // Logging information into SharePoint's Logging database and ULS
                Logger.LogToOperations(e, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren Masterpiece Application.", 0, EventSeverity.Error, Constants.MasterpieceDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns true only when the list is not null and the exact-match query on the workspace
        /// BI prefix finds at least one item. A null list, a null result or an empty result all
        /// return false.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            
            bool entryFound = false;
            if (appList != null)
            {
                SPQuery query = new SPQuery();
                String queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = queryString;
                SPListItemCollection itemCollection = appList.GetItems(query);
                if (itemCollection == null || itemCollection.Count <= 0)
                {
                    entryFound = false;
                }
                else
                {
                    entryFound = true;
                }
                
            }
            return entryFound;
        }

        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            // SecurityElement.Escape turns characters such as <, >, & and quotes into XML
            // entities. This keeps a logical ID containing them from breaking the CAML markup.
            String queryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = queryString;
            SPListItemCollection itemCollection = appDeploymentList.GetItems(query);
            // A null result or an empty result returns without deleting anything. There is no try
            // block here, so exceptions pass up to the catch in AddToApplicationDeploymentList.
            if (itemCollection != null)
            {
                if(itemCollection.Count <= 0 ) { return; }
                
                // IDs are collected before any deletion so that the query result is not changed
                // during enumeration. Each item is then fetched again by ID and deleted only if it
                // is found.
                List<int> itemIdsToDelete = new List<int>();
                foreach (SPListItem item in itemCollection)
                {
                    itemIdsToDelete.Add(item.ID);
                }

                foreach (var id in itemIdsToDelete)
                {
                    var itemToDelete = appDeploymentList.GetItemById(id);
                    if (itemToDelete != null)
                    {
                        itemToDelete.Delete();
                    }
                }
            }
        }

    }
}
