/*
 * Runs when the site collection feature is activated. The base class first creates the sub-site
 * described by the overridden properties. This class then rewrites this application's rows in
 * three configuration lists of the root web and, when the conditions hold, adds a deployment row
 * for the BI server. Each list update deletes every row whose prefix column equals the fixed
 * prefix and inserts fresh rows, so activating again leaves one set of rows rather than
 * duplicates. Failures after the sub-site step are logged, not rethrown, and a failing list
 * doesn't stop the others.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CRMIA
{
    /// <summary>
    /// Site collection feature of Dorveren CRM-IA: creates the CRMIA sub-site (through the base class) and
    /// replaces the rows of lid://dorveren.crm-ia in the CompanyOn lists of the root web.
    /// </summary>
    public class DorverenCRMIAEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// This key marks this application's rows: ReplaceRows matches on it when deleting and
        /// stamps it on every row it adds.
        /// </summary>
        private const string LogicalIdPrefix = "lid://dorveren.crm-ia";
        private const string ApplicationTitle = "Dorveren CRM-IA";
        private const string ErpVersion = "1.0";

        /// <summary>
        /// Registered at the start of FeatureActivated, ahead of the log calls that name this
        /// category.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.CRMIADiagnosticCategoryName };

        /// <summary>Rows of the Application Views list: view id and URL template.</summary>
        private static readonly IList<KeyValuePair<string, string>> ApplicationViewList = new ReadOnlyCollection<KeyValuePair<string, string>>(new[]
        {
            new KeyValuePair<string, string>("Home", "{Hostname}:{Port}/{Context}/")
        });

        /// <summary>Rows of the Application Language Fallback list: locale and fallback language.</summary>
        private static readonly IList<KeyValuePair<string, string>> ApplicationLanguageFallbackList = new ReadOnlyCollection<KeyValuePair<string, string>>(new[]
        {
            new KeyValuePair<string, string>("*", "en")
        });

        public override string WebTitle
        {
            get { return Constants.CRMIASiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.CRMIASiteURL; }
        }

        public override string WebDescription
        {
            get { return Constants.CRMIASiteTitle; }
        }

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
            get { return Constants.CRMIAWebFeatureId; }
        }

        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // This call runs before base.FeatureActivated. Both sit outside the try, so an
            // exception from either propagates instead of being logged here.
            Logger.AddDiagnosticsArea(CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            base.FeatureActivated(properties);
            try
            {
                // A separate SPSite is opened from the parent's ID and disposed by the using
                // block, rather than disposing the parent object the feature was given.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // The Applications list gets exactly one row, hence the one-element array; the
                    // filler ignores the element's value.
                    ReplaceRows(site, CompanyOn.Core.Constants.ApplicationsListName, new[] { 0 }, (item, index) =>
                    {
                        item["Title"] = ApplicationTitle;
                        item["Context"] = string.Empty;
                        item["DrillbackMethod"] = "JavascriptMessage";
                        item["FavoritesMethod"] = "JavascriptMessage";
                        item["NavigationMethod"] = "UniqueIFrame";
                        item["App_x0020_Init_x0020_Message"] = "Implicit";
                    });
                    // One row is added per view entry; for the single Home entry, Title becomes
                    // ApplicationTitle + " - Home".
                    ReplaceRows(site, CompanyOn.Core.Constants.ApplicationViewsListName, ApplicationViewList, (item, view) =>
                    {
                        item["Title"] = ApplicationTitle + " - " + view.Key;
                        item["View_x0020_ID"] = view.Key;
                        item["URL_x0020_Template"] = view.Value;
                    });
                    ReplaceRows(site, CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, ApplicationLanguageFallbackList, (item, fallback) =>
                    {
                        // The wildcard locale is titled "rest": the "*" → "en" entry gives Title
                        // ApplicationTitle + " - rest", while LocaleIdentifier keeps "*".
                        item["Title"] = ApplicationTitle + " - " + (fallback.Key == "*" ? "rest" : fallback.Key);
                        item["LocaleIdentifier"] = fallback.Key;
                        item["FallbackLanguageCode"] = fallback.Value;
                    });
                    // Called last; it catches and logs its own errors, so nothing from it reaches
                    // the outer catch.
                    AddToApplicationDeploymentList(site);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, string.Format(Constants.MsgExceptionActivating, "Dorveren.CRMIA"),
                                       (int)Constants.CRMIALoggingEvents.CRMIASiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.CRMIADiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Deletes the list's rows of lid://dorveren.crm-ia and adds one row for each entry, filled by fill.
        /// </summary>
        private static void ReplaceRows<T>(SPSite site, string listName, IList<T> entries, Action<SPListItem, T> fill)
        {
            // One event id is shared by every trace and log entry of a list update.
            int eventId = (int)Constants.CRMIALoggingEvents.CRMIASiteCollectionFeatureReceiverIssue;
            try
            {
                Logger.TraceToDeveloper(string.Format(Constants.MsgUpdatingList, listName), eventId, TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
                // TryGetList returns null for a missing list instead of throwing; that list is
                // then skipped with an error entry, and the other lists are still updated.
                SPList list = site.RootWeb.Lists.TryGetList(listName);
                if (list == null)
                {
                    Logger.LogToOperations(string.Format(Constants.MsgUnableToFind, listName), eventId, EventSeverity.Error, Constants.CRMIADiagnosticAreaCategoryName);
                    return;
                }

                SPQuery query = new SPQuery();
                // An equality match on the prefix column, so rows of other applications in the
                // same list are left untouched.
                query.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + LogicalIdPrefix + "</Value></Eq></Where>";
                SPListItemCollection items = list.GetItems(query);
                if (items != null && items.Count > 0)
                {
                    Logger.TraceToDeveloper(string.Format(Constants.MsgDeleting, items.Count, listName), eventId, TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
                    // IDs are collected first and deleted afterwards, so nothing is deleted while
                    // the query result is still being enumerated.
                    List<int> itemIds = new List<int>();
                    foreach (SPListItem item in items)
                    {
                        itemIds.Add(item.ID);
                    }
                    foreach (int itemId in itemIds)
                    {
                        list.GetItemById(itemId).Delete();
                    }
                    Logger.TraceToDeveloper(string.Format(Constants.MsgSuccDeleted, itemIds.Count, listName), eventId, TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.TraceToDeveloper(string.Format(Constants.MsgNoRecords, listName), eventId, TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
                }

                Logger.TraceToDeveloper(string.Format(Constants.MsgAdding, listName), eventId, TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
                foreach (T entry in entries)
                {
                    // Every new row gets the prefix and version before fill runs, and Update saves
                    // each row on its own.
                    SPListItem item = list.Items.Add();
                    item["LogicalID_x0020_Prefix"] = LogicalIdPrefix;
                    item["ERP_x0020_Version"] = ErpVersion;
                    fill(item, entry);
                    item.Update();
                }
                // Reached only when every row was added, because any failure jumps straight to the
                // catch.
                Logger.TraceToDeveloper(string.Format(Constants.MsfSuccAdded, entries.Count, listName), eventId, TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
            }
            catch (Exception ex)
            {
                // Deletes and adds are separate saves, so rows already changed before a failure
                // stay changed. The error is logged, and FeatureActivated goes on to the next
                // list.
                Logger.LogToOperations(ex, string.Format(Constants.MsgExceptionUpdating, listName), eventId, EventSeverity.Error, Constants.CRMIADiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Adds the "Dorveren Workspace BI - CRMIA" deployment row when the farm property names the BI server and
        /// the Applications list holds Workspace BI; the earlier row of that logical id is deleted first.
        /// </summary>
        private static void AddToApplicationDeploymentList(SPSite site)
        {
            string listName = CompanyOn.Core.Constants.ApplicationDeploymentListName;
            try
            {
                // biUrl is the farm property's value; the constant naming that property also
                // serves below as the row's Logical ID.
                string biUrl = Utilities.GetPropertyRecursive(Constants.CRMIAConfigurationFarmProperty);
                SPList appList = site.RootWeb.Lists.TryGetList(CompanyOn.Core.Constants.ApplicationsListName);
                // With no URL configured or no Applications list there is nothing to add, and no
                // existing row is deleted either.
                if (string.IsNullOrEmpty(biUrl) || appList == null)
                {
                    return;
                }
                SPQuery biQuery = new SPQuery();
                biQuery.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                SPList deploymentList = site.RootWeb.Lists.TryGetList(listName);
                // The BI application counts as present only if the Applications list has a row
                // with the workspacebi prefix. Without one, or without the deployment list, the
                // method returns before deleting anything.
                if (appList.GetItems(biQuery).Count == 0 || deploymentList == null)
                {
                    return;
                }

                SPQuery query = new SPQuery();
                // Every earlier row with this Logical ID is removed, so repeated activation keeps
                // a single row.
                query.Query = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + Constants.CRMIAConfigurationFarmProperty + "</Value></Eq></Where>";
                List<int> itemIds = new List<int>();
                foreach (SPListItem item in deploymentList.GetItems(query))
                {
                    itemIds.Add(item.ID);
                }
                foreach (int itemId in itemIds)
                {
                    deploymentList.GetItemById(itemId).Delete();
                }

                Uri biUri = new Uri(biUrl);
                SPListItem newItem = deploymentList.Items.Add();
                newItem["Title"] = "Dorveren Workspace BI - " + Constants.ApplicationName;
                newItem["ContentTypeId"] = string.Empty;
                newItem["ERP_x0020_Version"] = CompanyOn.Core.Constants.DorverenInContextBIVersion;
                newItem["Logical_x0020_ID"] = Constants.CRMIAConfigurationFarmProperty;
                // A new braced GUID is made each time, so this value differs on every activation.
                newItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                newItem["Hostname"] = biUri.Host;
                newItem["Port"] = biUri.Port.ToString();
                newItem["Context"] = string.Empty;
                newItem["TenantId"] = string.Empty;
                // Compared in upper case, so any casing of the scheme counts as HTTPS.
                newItem["Use_x0020_HTTPS"] = biUri.Scheme.ToUpper().Equals("HTTPS");
                newItem.Update();
                Logger.TraceToDeveloper(string.Format(Constants.MsfSuccAdded, 1, listName), (int)Constants.CRMIALoggingEvents.CRMIASiteCollectionFeatureReceiverIssue,
                                        TraceSeverity.Medium, Constants.CRMIADiagnosticAreaCategoryName);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, string.Format(Constants.MsgExceptionUpdating, listName), (int)Constants.CRMIALoggingEvents.CRMIASiteCollectionFeatureReceiverIssue,
                                       EventSeverity.Error, Constants.CRMIADiagnosticAreaCategoryName);
            }
        }
    }
}
