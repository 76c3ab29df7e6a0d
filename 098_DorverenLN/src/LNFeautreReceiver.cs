/*
 * Sets up the Dorveren LN application when a SharePoint site collection feature is activated. The
 * property overrides hand the sub-site's title, URL, description, template, permission mode and
 * web feature id to CompanionFeatureReceiver. After the base activation, it opens the site
 * collection again and rewrites the LN rows in the Applications, Application Views and Language
 * Fallback lists through one generic replace routine with a fill delegate per list. It then may
 * add a Workspace BI deployment row. Errors after the base call are logged rather than rethrown,
 * so activation still completes when a list update fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Permissions;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.LN
{
    public partial class LNFeautreReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Key for the replace: ReplaceRows deletes rows whose LogicalID_x0020_Prefix equals this
        /// value and stamps it on every new row, so changing it leaves rows with the old prefix
        /// behind.
        /// </summary>
        private const string LogicalIdPrefix = "lid://dorveren.ln";
        private const string ApplicationTitle = "Dorveren LN";
        private const string ErpVersion = "10";

        /// <summary>
        /// Read-only because the static instance is shared across activations; it holds two view
        /// rows whose URL templates keep their {…} placeholders as literal text.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList = new ReadOnlyCollection<ApplicationViewData>(new[]
        {
            new ApplicationViewData(ApplicationTitle + " - Home", LogicalIdPrefix, ErpVersion, "Home", "{Hostname}:{Port}/{Context}/"),
            new ApplicationViewData(ApplicationTitle + " - Documentation", LogicalIdPrefix, ErpVersion, "Documentation", "{Hostname}:{Port}/{Context}/help/{LanguageCode}/")
        });

        /// <summary>
        /// One fallback row, with locale identifier "*" and fallback language code "en".
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> applicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(new[]
        {
            new ApplicationLanguageFallback(ApplicationTitle + " - rest", LogicalIdPrefix, ErpVersion, "*", "en")
        });

        /// <summary>
        /// Passed only to AddDiagnosticsArea at activation.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.LNDiagnosticCategoryName };

        public override string WebTitle
        {
            get { return Constants.LNSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.LNSiteURL; }
        }

        public override string WebDescription
        {
            get { return Constants.LNSiteTitle; }
        }

        public override string WebTemplate
        {
            // "STS" is SharePoint's team site template.
            get { return "STS"; }
        }

        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        public override Guid WebFeatureId
        {
            get { return Constants.LNWebFeatureId; }
        }

        /// <summary>
        /// Creates the LN sub-site through the base class, then replaces the rows of lid://dorveren.ln in the
        /// Applications, Application Views and Language Fallback lists, and adds the Workspace BI deployment row.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registered first, before the base activation and any list work.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // Outside the try, so an exception from the base activation propagates and none of the
            // list updates below run.
            base.FeatureActivated(properties);
            try
            {
                // If the parent is not an SPSite, the cast gives null and reading ID throws, which
                // the catch below logs. Only this new instance is disposed by the using.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // A one-element array, so the Applications list gets exactly one LN row, with
                    // the title as its entry.
                    ReplaceRows(site, Dorveren.CompanyOn.Core.Constants.ApplicationsListName, new[] { ApplicationTitle }, (item, title) =>
                    {
                        item["Title"] = title;
                        item["LogicalID_x0020_Prefix"] = LogicalIdPrefix;
                        item["ERP_x0020_Version"] = ErpVersion;
                        item["Context"] = string.Empty;
                        item["DrillbackMethod"] = "JavascriptMessage";
                        item["FavoritesMethod"] = "JavascriptMessage";
                        item["NavigationMethod"] = "UniqueIFrame";
                        item["App_x0020_Init_x0020_Message"] = "Implicit";
                    });
                    ReplaceRows(site, Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, applicationViewList, (item, view) =>
                    {
                        item["Title"] = view.Title;
                        item["LogicalID_x0020_Prefix"] = view.LogicalIDPrefix;
                        item["ERP_x0020_Version"] = view.ERPVersion;
                        item["View_x0020_ID"] = view.ViewID;
                        item["URL_x0020_Template"] = view.URLTemplate;
                    });
                    ReplaceRows(site, Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, applicationLanguageFallbackList, (item, fallback) =>
                    {
                        item["Title"] = fallback.Title;
                        item["LogicalID_x0020_Prefix"] = fallback.LogicalIDPrefix;
                        item["ERP_x0020_Version"] = fallback.ERPVersion;
                        item["LocaleIdentifier"] = fallback.LocaleIdentifier;
                        item["FallbackLanguageCode"] = fallback.FallbackLanguageCode;
                    });
                    // Each ReplaceRows catches its own errors, so this still runs when an earlier
                    // list could not be updated.
                    AddToApplicationDeploymentList(site);
                }
            }
            catch (Exception ex)
            {
                // Swallowed after logging; SharePoint sees the activation as successful.
                Logger.LogToOperations(ex, "Exception while activating the LN site collection feature.", 0, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Deletes the list's rows of lid://dorveren.ln and adds one row for each entry, filled by fill.
        /// </summary>
        private void ReplaceRows<T>(SPSite site, string listName, IList<T> entries, Action<SPListItem, T> fill)
        {
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + listName + " for Dorveren LN Application", 0, TraceSeverity.Medium, Constants.LNDiagnosticAreaCategoryName);
                // TryGetList returns null instead of throwing when the list is absent.
                SPList list = site.RootWeb.Lists.TryGetList(listName);
                if (list == null)
                {
                    Logger.LogToOperations("Unable to find the List - " + listName + " while setting up Dorveren LN Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
                    return;
                }
                SPQuery query = new SPQuery();
                query.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + LogicalIdPrefix + "</Value></Eq></Where>";
                // IDs are gathered first and deleted in a second loop, because deleting while
                // enumerating the query result would modify the collection being iterated.
                List<int> deleteIds = new List<int>();
                foreach (SPListItem item in list.GetItems(query))
                {
                    deleteIds.Add(item.ID);
                }
                foreach (int deleteId in deleteIds)
                {
                    list.GetItemById(deleteId).Delete();
                }
                foreach (T entry in entries)
                {
                    // Each row is saved at Update. If fill or Update throws, the catch ends the
                    // loop, leaving the old rows deleted and only some new ones added.
                    SPListItem item = list.Items.Add();
                    fill(item, entry);
                    item.Update();
                }
                // For Application Views with two earlier LN rows, this logs "Deleted 2 and added
                // 2".
                Logger.TraceToDeveloper("Deleted " + deleteIds.Count + " and added " + entries.Count + " records for " + LogicalIdPrefix + " in " + listName, 0, TraceSeverity.Medium, Constants.LNDiagnosticAreaCategoryName);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + listName + " while setting up Dorveren LN Application.", 0, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Adds the "Dorveren Workspace BI - LN" deployment row when the BI property is set and the Applications
        /// list holds Workspace BI; the earlier row of that logical id is deleted first.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite site)
        {
            try
            {
                // A null or empty value skips the deployment row entirely, and any existing row
                // stays untouched.
                string biUrl = Utilities.GetPropertyRecursive(Constants.LNBIConfigurationFarmProperty);
                // A missing Applications list gives null, which the check treats as "no Workspace
                // BI", so nothing is written.
                if (string.IsNullOrEmpty(biUrl) || !CheckIfWorkspaceBIEntryExistsInAppList(site.RootWeb.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.ApplicationsListName)))
                {
                    return;
                }
                SPList deploymentList = site.RootWeb.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName);
                if (deploymentList != null)
                {
                    // The logical id is the property-name constant itself, not the URL read from
                    // it. Deleting first keeps one such row across repeated activations.
                    DeleteExistingDeploymentListEnteries(deploymentList, Constants.LNBIConfigurationFarmProperty);
                    // Throws on a relative or malformed URL. That happens after the delete, so the
                    // old row is gone, no new one is added, and the catch logs it.
                    Uri biUri = new Uri(biUrl);
                    SPListItem item = deploymentList.Items.Add();
                    item["Title"] = "Dorveren Workspace BI - " + Constants.ApplicationName;
                    item["ContentTypeId"] = string.Empty;
                    item["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                    item["Logical_x0020_ID"] = Constants.LNBIConfigurationFarmProperty;
                    // A new braced GUID is generated on each activation, so the value changes
                    // every time the row is recreated.
                    item["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                    item["Hostname"] = biUri.Host;
                    // Uri.Port supplies the scheme default when the URL has none, so an https URL
                    // without a port stores "443" and an http one stores "80".
                    item["Port"] = biUri.Port.ToString();
                    item["Context"] = string.Empty;
                    item["TenantId"] = string.Empty;
                    // True only when the scheme is https, whatever its letter case.
                    item["Use_x0020_HTTPS"] = biUri.Scheme.ToUpper().Equals("HTTPS");
                    item.Update();
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren LN Application.", 0, EventSeverity.Error, Constants.LNDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Checks if given list has entries with LogicalID_x0020_Prefix = lid://dorveren.workspacebi
        /// </summary>
        /// <param name="appList">Repository App List</param>
        private Boolean CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // Stays false when the list is null or the query finds no row.
            Boolean checkAppList = false;
            if (appList != null)
            {
                SPQuery DQueryOP = new SPQuery();
                // Matches the Workspace BI prefix, not LN's, so the LN rows rewritten earlier have
                // no effect on this result.
                string cmdOP = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                DQueryOP.Query = cmdOP;
                SPListItemCollection patcheslistItemcollectionOP = appList.GetItems(DQueryOP);

                if (patcheslistItemcollectionOP != null && patcheslistItemcollectionOP.Count > 0)
                {
                    checkAppList = true;
                }
                else
                {
                    checkAppList = false;
                }
            }
            return checkAppList;
        }

        /// <summary>
        /// Deletes every row whose Logical_x0020_ID equals logicalId. The value is XML-escaped so
        /// characters such as &lt; or &amp; cannot break the CAML. Exceptions are not caught here
        /// and reach the caller's catch.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            string cmdOP = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = cmdOP;
            SPListItemCollection patcheslistItemcollectionOP = appDeploymentList.GetItems(query);
            if (patcheslistItemcollectionOP != null)
            {
                if (patcheslistItemcollectionOP.Count > 0)
                {
                    List<int> deleteIds = new List<int>();

                    foreach (SPListItem delItem in patcheslistItemcollectionOP)
                    {
                        deleteIds.Add(delItem.ID);
                    }

                    // Same two-pass pattern as ReplaceRows: IDs are collected first, then each
                    // item is fetched again by ID and deleted.
                    foreach (int deleteId in deleteIds)
                    {
                        SPListItem listItemToDelete = appDeploymentList.GetItemById(deleteId);
                        if (listItemToDelete != null)
                        {
                            listItemToDelete.Delete();

                        }
                    }
                }
            }

        }
    }
}
