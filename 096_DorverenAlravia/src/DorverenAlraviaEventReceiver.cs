/*
 * Registers the application in shared SharePoint configuration lists when the site-scoped feature
 * is activated. FeatureActivated first registers a diagnostics area and runs the base receiver's
 * activation. It then opens the site by ID and updates root-web lists in turn: applications,
 * application views, language fallbacks and, if conditions hold, deployments. Each list follows
 * the same pattern: query existing rows by logical ID, delete the matches by ID, then add fresh
 * rows from hard-coded or static data, so matched entries are replaced rather than added again.
 * Each list update has its own try block, so a failure in one is logged and the later lists are
 * still processed. The two private helpers serve only the deployment step: one checks for a
 * Workspace BI row in the applications list, the other clears old deployment rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Web.UI;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.Alravia
{
    /// <summary>
    /// Feature receiver that registers the Alravia application in the CompanyOn
    /// application, view, language fallback and deployment lists when the feature is activated.
    /// </summary>
    [Guid("81e54b5b-16ad-4c49-bd30-f7436e53a88f")]
    public class DorverenAlraviaEventReceiver : CompanionFeatureReceiver
    {

        #region Members

        /// <summary>
        /// Static, read-only view definitions written to the views list on every activation. Each
        /// entry becomes one row, so the two entries here yield two rows. The braces in the URL
        /// templates, such as {Hostname}, {Port} and {LanguageCode}, are stored as written; nothing
        /// in this class substitutes them.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>
            (new[] {
            new ApplicationViewData("Dorveren Alravia 1.0 - Home", "lid://dorveren.alravia", "1.0", "Home", "{Hostname}:{Port}/inabler/web/Login.htm"),
            new ApplicationViewData("Dorveren Alravia 1.0 - Documentation", "lid://dorveren.alravia", "1.0", "Documentation", "{Hostname}:{Port}/inabler/web/documentation.jsp?lc={LanguageCode}")
         });

        /// <summary>
        /// Static, read-only language fallback definitions. The single entry means each activation
        /// adds exactly one row to the fallback list.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>
             (new[] {
            new ApplicationLanguageFallback("Alravia", "lid://dorveren.alravia", "1.0", "*", "EN")
         });

        /// <summary>
        /// Diagnostic Categories capture the essential logging areas for CompanyOn
        /// by Dorveren.  
        /// This List has all the categories defined. 
        /// Diagnostic Areas are used to create a filter in the diagnostic log database
        /// so as to enable filtering of the log only for those relevant modules.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.AlraviaDiagnosticCategoryName };


        #endregion Members

        #region Properties

        /// <summary>
        /// The title of the site created by this demo WebParts Package
        /// </summary>
        public override string WebTitle
        {
            get
            {
                return Constants.AlraviaSiteTitle;
            }
        }

        /// <summary>
        /// The URL of the site created by this demo WebParts Package
        /// </summary>
        public override string WebURL
        {
            get { return Constants.AlraviaSiteURL; }
        }

        /// <summary>
        /// The Description of the site created by this demo WebParts Package
        /// </summary>
        public override string WebDescription
        {
            get
            {
                return Constants.AlraviaSiteTitle;
            }
        }

        /// <summary>
        /// The Template to use for the Root Web site that is created.
        /// </summary>
        public override string WebTemplate
        {
            get
            {
                // STS is the SharePoint team site template identifier; how the base receiver
                // applies it to the created web is decided there.
                return "STS";
            }
        }

        /// <summary>
        /// Always UNIQUE permissions for the CompanyOn Site
        /// </summary>
        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        /// <summary>
        /// Identifies the web-scoped feature for the Alravia site; the value comes from Constants.
        /// </summary>
        public override Guid WebFeatureId
        {
            get { return Constants.AlraviaWebFeatureId; }
        }

        #endregion

        #region SPSite event handlers


        /// <summary>
        /// Occurs after the feature is activated.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Runs before the base activation and the list updates, so the area and its one
            // category already exist when those later steps log under them.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // The base activation runs before any list is touched. Because it sits outside the try
            // block below, an exception thrown there propagates to SharePoint and the list updates
            // never run.
            base.FeatureActivated(properties);
            try
            {
                // Opens a new SPSite from the parent site's ID instead of reusing the feature's
                // parent object, and the using block disposes it afterwards. For a feature whose
                // parent is not an SPSite the cast yields null, so reading ID throws. The outer
                // catch logs that exception.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    #region Applications List

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren Alravia Application", 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                        
                        // Looks the list up by title on the root web; the null check below decides
                        // between updating it and reporting it as missing.
                        SPList applicationsList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];

                        if (applicationsList != null)
                        {
                            SPQuery query = new SPQuery();
                            // CAML filter that selects every row whose logical ID prefix column
                            // equals the application's prefix. LogicalID_x0020_Prefix is the
                            // internal column name, with _x0020_ encoding a space in the display
                            // name. The prefix here must match the value written to the new row
                            // below, or the next activation will not find that row to delete it.
                            string queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.alravia</Value></Eq></Where>";
                            query.Query = queryText;
                            SPListItemCollection listItemEntries = applicationsList.GetItems(query);

                            // A null or empty result only means there is nothing to remove; in
                            // both branches execution continues to the add step.
                            if (listItemEntries == null || listItemEntries.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Alravia Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + listItemEntries.Count + " records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);

                                // IDs are gathered in a first pass and items deleted in a second.
                                // Deleting while enumerating the SPListItemCollection would alter
                                // the collection being iterated.
                                List<int> itemIds = new List<int>();

                                foreach (SPListItem listItem in listItemEntries)
                                {
                                    itemIds.Add(listItem.ID);
                                }

                                foreach (int id in itemIds)
                                {
                                    // Each item is fetched again by ID so that Delete acts on its
                                    // own item object; the null check skips any lookup that yields
                                    // nothing.
                                    SPListItem item = applicationsList.GetItemById(id);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + listItemEntries.Count + " records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                            }
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);

                            // The new entry is added whether or not old entries existed, so the
                            // list always ends with exactly one Alravia application row when this
                            // block succeeds.
                            SPListItem item1 = applicationsList.Items.Add();
                            // These column values are hard-coded. The prefix and version repeat
                            // those in ApplicationViewList and ApplicationLanguageFallbackList, so
                            // changing them here alone leaves this row out of step with the view
                            // and fallback rows.
                            item1["Title"] = "Alravia";
                            item1["LogicalID_x0020_Prefix"] = "lid://dorveren.alravia";
                            item1["ERP_x0020_Version"] = "1.0";
                            // Context is written as an empty string rather than left unset.
                            item1["Context"] = "";
                            item1["DrillbackMethod"] = "JavascriptMessage";
                            item1["FavoritesMethod"] = "JavascriptMessage";
                            item1["NavigationMethod"] = "UniqueIFrame";
                            item1["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Update commits the new item to the list; without it the assigned
                            // values would not be saved.
                            item1.Update();
                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // A missing list is reported to operations at error severity, but it
                            // does not stop the views, fallback or deployment steps that follow.
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Alravia Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception in this block is logged and swallowed, and rows already
                        // deleted before the failure stay deleted. The views list is still
                        // processed next.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Alravia Application.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                    }

                    #endregion ApplicationList

                    #region ViewsList

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren Alravia Application", 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                        // Same replace pattern as the applications list: delete every row matching
                        // the prefix, then add rows from ApplicationViewList.
                        SPList viewsList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];

                        if (viewsList != null)
                        {

                            SPQuery query = new SPQuery();
                            // Filters on the same prefix column and value as the applications
                            // query, so only this application's views are removed.
                            string queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.alravia</Value></Eq></Where>";
                            query.Query = queryText;
                            SPListItemCollection listItemEntries = viewsList.GetItems(query);

                            if (listItemEntries == null || listItemEntries.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Alravia Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + listItemEntries.Count + " records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);

                                // Collect-then-delete in two passes, for the same reason as in the
                                // applications block.
                                List<int> itemIds = new List<int>();

                                foreach (SPListItem listItem in listItemEntries)
                                {
                                    itemIds.Add(listItem.ID);
                                }

                                foreach (int id in itemIds)
                                {
                                    SPListItem item = viewsList.GetItemById(id);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + listItemEntries.Count + " records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                            }
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);

                            // Adds one row per static view entry, two in all. Each row carries its
                            // own view ID and URL template but shares the prefix and version.
                            foreach (ApplicationViewData applicationView in ApplicationViewList)
                            {
                                SPListItem item = viewsList.Items.Add();
                                item["Title"] = applicationView.Title;
                                item["LogicalID_x0020_Prefix"] = applicationView.LogicalIDPrefix;
                                item["ERP_x0020_Version"] = applicationView.ERPVersion;
                                item["View_x0020_ID"] = applicationView.ViewID;
                                item["URL_x0020_Template"] = applicationView.URLTemplate;
                                // Each row is committed inside the loop, so if an Update throws,
                                // rows committed before it remain in the list.
                                item.Update();
                            }

                            // The count logged comes from the static list, not from a query of
                            // what was actually saved.
                            Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.alravia into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // As with the applications list, a missing views list is logged and
                            // the method moves on.
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Alravia Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                        }

                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged and does not prevent the fallback and
                        // deployment steps.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Alravia Application.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                    }

                    #endregion ViewsList

                    #region ApplicationLanguageFallback

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren Alravia Application", 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                        // Same delete-then-add pattern, this time for the language fallback list.
                        SPList fallbackLanguageList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];

                        if (fallbackLanguageList != null)
                        {

                            SPQuery query = new SPQuery();
                            string queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.Alravia</Value></Eq></Where>";
                            query.Query = queryText;
                            SPListItemCollection listItemEntries = fallbackLanguageList.GetItems(query);

                            if (listItemEntries == null || listItemEntries.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Alravia Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + listItemEntries.Count + " records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);

                                // Collect IDs first, then delete by ID, as in the blocks above.
                                List<int> itemIds = new List<int>();

                                foreach (SPListItem listItem in listItemEntries)
                                {
                                    itemIds.Add(listItem.ID);
                                }

                                foreach (int id in itemIds)
                                {
                                    SPListItem item = fallbackLanguageList.GetItemById(id);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + listItemEntries.Count + " records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                            }
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.alravia in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);

                            // The loop variable reuses the name applicationView but holds fallback
                            // entries. Each entry becomes one row with locale identifier and
                            // fallback language code columns.
                            foreach (ApplicationLanguageFallback applicationView in ApplicationLanguageFallbackList)
                            {
                                SPListItem item = fallbackLanguageList.Items.Add();
                                item["Title"] = applicationView.Title;
                                item["LogicalID_x0020_Prefix"] = applicationView.LogicalIDPrefix;
                                item["ERP_x0020_Version"] = applicationView.ERPVersion;
                                item["LocaleIdentifier"] = applicationView.LocaleIdentifier;
                                item["FallbackLanguageCode"] = applicationView.FallbackLanguageCode;
                                // Commits the fallback row; the single static entry means one
                                // Update call per activation.
                                item.Update();
                            }

                            Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for lid://dorveren.alravia into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Alravia Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                        }

                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed so the deployment step still runs.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Alravia Application.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                    }

                    #endregion ApplicationLanguageFallback

                    #region Deployments List

                    // A deployment row is written only when a configuration value is found and the
                    // applications list already holds a Workspace BI row. If either condition
                    // fails, this step does nothing and logs nothing.
                    try
                    {
                        // The same constant is used both to look up the configuration value and,
                        // below, as the deployment row's logical ID. A null or empty value skips
                        // the whole step.
                        var configValue = Utilities.GetPropertyRecursive(Constants.AlraviaBIConfigurationFarmProperty);

                        if (!String.IsNullOrEmpty(configValue))
                        {
                            // The applications list is looked up again because the earlier
                            // variable is scoped to its own try block.
                            var applicationsList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                            // If the list lookup gave null, the helper returns false and no
                            // deployment row is added.
                            var biListEntryExists = CheckIfWorkspaceBIEntryExistsInAppList(applicationsList);

                            if (biListEntryExists)
                            {
                                // The configuration value must be an absolute URI; otherwise the
                                // Uri constructor throws and the catch below logs it. For example,
                                // a value with scheme https, a host H and port 8443 gives host H,
                                // port "8443" and scheme "https". If no port is written, Uri.Port
                                // returns the scheme default, such as 443 for https.
                                var currentUri = new Uri(configValue);
                                var host = currentUri.Host;
                                var port = currentUri.Port.ToString();
                                var scheme = currentUri.Scheme.ToString();

                                SPList biList = site.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                                // When the deployment list is null, nothing is written and nothing
                                // is logged.
                                if (biList != null)
                                {
                                    // Rows with the same logical ID are removed before the new one
                                    // is added, so repeated activation leaves one deployment row
                                    // for that ID.
                                    DeleteExistingDeploymentListEnteries(biList, Constants.AlraviaBIConfigurationFarmProperty);
                                    SPListItem biListEntry = biList.Items.Add();
                                    biListEntry["Title"] = "Dorveren Workspace BI - Alravia";
                                    biListEntry["ContentTypeId"] = String.Empty;
                                    biListEntry["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                    biListEntry["Logical_x0020_ID"] = Constants.AlraviaBIConfigurationFarmProperty;
                                    // A new GUID in braces is generated on every activation, so
                                    // this value differs each time the row is recreated.
                                    biListEntry["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    biListEntry["Hostname"] = host;
                                    biListEntry["Port"] = port;
                                    biListEntry["Context"] = String.Empty;
                                    biListEntry["TenantId"] = String.Empty;
                                    // True only when the scheme is https, compared after
                                    // upper-casing; a scheme of http yields false.
                                    biListEntry["Use_x0020_HTTPS"] = scheme.ToUpper().Equals("HTTPS") ? true : false;
                                    // Commits the deployment row; the success trace below is
                                    // written only after this call returns.
                                    biListEntry.Update();

                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.AlraviaBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.AlraviaDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren Alravia Application.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
                    }

                    #endregion Deployments List
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-list blocks, such as a null parent site or an
                // error opening it. The exception is logged and not rethrown, so activation
                // returns normally to SharePoint.
                Logger.LogToOperations(ex, "Exception while updating the Lists - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + ", " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + ", and " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Alravia Application.", 0, EventSeverity.Error, Constants.AlraviaDiagnosticAreaCategoryName);
            }
        }

        #endregion

        #region Private Methods

        ///<summary>
        /// Checks whether the Applications list holds an entry for the
        /// Workspace BI Application.
        ///</summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // Starts as false so a null list reports that no Workspace BI row exists.
            bool retVal = false;

            if (appList != null)
            {
                SPQuery query = new SPQuery();
                // Matches on the Workspace BI application's prefix rather than this application's,
                // to detect whether that other application is registered.
                string queryText = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = queryText;
                SPListItemCollection listItemEntries = appList.GetItems(query);

                // True when at least one row matches, false for a null or empty result; the number
                // of matching rows does not matter beyond that.
                if (listItemEntries == null || listItemEntries.Count <= 0)
                {
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Deletes any existing list enteries from the Company One Deployment List for the particular
        /// logicalId.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            // Builds a CAML equality query on the Logical_x0020_ID column. SecurityElement.Escape
            // XML-escapes the ID, so characters such as < or & in it cannot break the query
            // markup.
            SPQuery query = new SPQuery();
            var queryText = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = queryText;
            SPListItemCollection listItemEntries = appDeploymentList.GetItems(query);
            // A null result falls through with nothing deleted, and an empty result returns early;
            // no error is raised in either case.
            if (listItemEntries != null)
            {
                if (listItemEntries.Count <= 0)
                {
                    return;
                }

                // Same two-pass approach as in FeatureActivated: IDs are gathered first so the
                // collection is not changed while it is enumerated.
                List<int> itemIds = new List<int>();

                foreach (SPListItem listItem in listItemEntries)
                {
                    itemIds.Add(listItem.ID);
                }

                foreach (int id in itemIds)
                {
                    // Each match is fetched again by ID and deleted; the null check skips any
                    // lookup that yields nothing.
                    SPListItem item = appDeploymentList.GetItemById(id);
                    if (item != null)
                    {
                        item.Delete();
                    }
                }
            }
        }

        #endregion
    }
}
