/*
 * Registers an application's metadata in SharePoint lists of the site collection's root web when
 * the feature is activated. A static constructor builds read-only tables of view rows and
 * version-compatibility rows once, and FeatureActivated copies them into the matching lists. Each
 * list is handled the same way: items carrying the application's logical ID prefix are deleted,
 * then fresh items are added, so activating again replaces rows instead of piling them up. An
 * optional fourth step writes a deployment row built from a farm-level URL, but only when that URL
 * is set and a workspace BI entry already exists in the applications list. Each step has its own
 * try/catch, so a failure is logged and the next step still runs.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Runtime.InteropServices;
using System.Web.Configuration;
using CoreConstants = Dorveren.CompanyOn.Core.Constants;
#endregion

namespace Dorveren.Adage
{
    /// <summary>
    /// Fixes the class's GUID for COM interop instead of letting one be generated at build time.
    /// </summary>
    [Guid("f3918e78-bba7-460c-95c4-3aa1ad711fb4")]
    public class DorverenAdageEventReceiver : CompanionFeatureReceiver
    {
        #region Fields
        /// <summary>
        /// View rows shared by every instance, built once in the static constructor; the
        /// ReadOnlyCollection wrapper stops callers from adding or removing rows.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList;
        /// <summary>
        /// Version-compatibility rows, built once and shared like the view rows; each one becomes
        /// one item in the compatibility list on activation.
        /// </summary>
        private static readonly IList<ApplicationVersionCompatibilities> applicationVersionCompatibilities;
        /// <summary>
        /// Diagnostic category names registered with the logger at the start of FeatureActivated;
        /// it holds a single entry.
        /// </summary>
        private static readonly List<string> diagnosticCategories;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes static members of the <see cref="DorverenAdageEventReceiver"/> class.
        /// </summary>
        static DorverenAdageEventReceiver()
        {
            // Runs once per AppDomain, before first use of the class. It holds ten rows, all with
            // the same logical ID prefix and ERP version 5.6.2, one per ViewID. The brace
            // placeholders in the URL templates are stored as plain text; this class never fills
            // them in. The line-level views (invoice line, sales order line, shipment lines) use
            // both {ID1} and {ID2}, while the header views use only {ID1}.
            applicationViewList = new ReadOnlyCollection<ApplicationViewData>(
            new[]
            {
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - Invoice LineView", "lid://dorveren.aba", "5.6.2", "InvoiceLineView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&InvoiceNumber={ID1}&InvoiceLineNumber={ID2}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - InvoiceView", "lid://dorveren.aba", "5.6.2", "InvoiceView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&InvoiceNumber={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - ProductionOrderView", "lid://dorveren.aba", "5.6.2", "ProductionOrderView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&ProductionOrder={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - PurchaseContractView", "lid://dorveren.aba", "5.6.2", "PurchaseContractView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&PurchaseContract={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - PurchaseOrderView", "lid://dorveren.aba", "5.6.2", "PurchaseOrderView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&PurchaseOrder={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - ReceiptView", "lid://dorveren.aba", "5.6.2", "ReceiptView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Receipt={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - RequisitionView", "lid://dorveren.aba", "5.6.2", "RequisitionView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Requisition={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - SalesOrderLineView", "lid://dorveren.aba", "5.6.2", "SalesOrderLineView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&SalesOrder={ID1}&SalesOrderLineNumber={ID2}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - SalesOrderView", "lid://dorveren.aba", "5.6.2", "SalesOrderView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&SalesOrder={ID1}"),
                new ApplicationViewData("Dorveren ERP Adage Version 5.6.2 - ShipmentLinesView", "lid://dorveren.aba", "5.6.2", "ShipmentLinesView", "{Hostname}:{Port}/adageclientdeploy/index.html?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&ShipmentNumber={ID1}&ShipmentLineNumber={ID2}"),
            });

            // Two rows, for ERP versions 5.8 and 5.7, each naming 5.6.2 as its
            // BackwardCompatibilityVersion. 5.6.2 is the only version the view rows above carry.
            applicationVersionCompatibilities = new ReadOnlyCollection<ApplicationVersionCompatibilities>(
            new[]
            {
                new ApplicationVersionCompatibilities("Dorveren ERP Adage Version 5.8 to 5.6.2 fallback", "lid://dorveren.aba", "5.8", "5.6.2"),
                new ApplicationVersionCompatibilities("Dorveren ERP Adage Version 5.7 to 5.6.2 fallback", "lid://dorveren.aba", "5.7", "5.6.2"),
            });

            // A single category, passed as a list because Logger.AddDiagnosticsArea takes a
            // collection of names.
            diagnosticCategories = new List<string> 
            { 
                Constants.AdageDiagnosticCategoryName,
            };
        }
        #endregion

        #region Event Receiver Properties
        /// <summary>
        /// Gets WebTitle - 
        /// </summary>
        public override string WebTitle
        {
            // Returns the shared site-title constant; WebDescription returns the same constant.
            get { return Constants.AdageSiteTitle; }
        }

        /// <summary>
        /// Gets WebURL - 
        /// </summary>
        public override string WebURL
        {
            // Comes from Constants, like the title, so both are set in one place.
            get { return Constants.AdageSiteURL; }
        }

        /// <summary>
        /// Gets WebDescription - 
        /// </summary>
        public override string WebDescription
        {
            // Reuses the title constant, so the description text is always the same as the title.
            get { return Constants.AdageSiteTitle; }
        }

        /// <summary>
        /// Gets WebTemplate - 
        /// </summary>
        public override string WebTemplate
        {
            // "STS" is the SharePoint team site template name.
            get { return "STS"; }
        }

        /// <summary>
        /// Gets a value indicating whether UseUniquePermissions - 
        /// </summary>
        public override bool UseUniquePermissions
        {
            // Always true; a fixed override rather than a configured value.
            get { return true; }
        }

        /// <summary>
        /// Gets WebFeatureId - 
        /// </summary>
        public override Guid WebFeatureId
        {
            // The feature ID is read from Constants, so it stays aligned with that class.
            get { return Constants.AdageWebFeatureId; }
        }
        #endregion

        #region FeatureActivated
        /// <summary>
        /// Registers the diagnostics area, runs the base activation, and then rewrites three
        /// metadata lists plus an optional deployment entry. Nothing here is rolled back: rows
        /// deleted or added before a later failure stay deleted or added.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // add Adage Diagnostics Category and Traces to Dorveren CompanyOn Diagnostics area
            Logger.AddDiagnosticsArea(CoreConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // Sits outside any try block here, so an exception from the base activation propagates
            // and none of the list updates below run.
            base.FeatureActivated(properties);

            // Catches failures in opening the site collection itself. For example, if the feature
            // parent is not an SPSite, the `as` cast yields null, the ID access throws, and the
            // error is logged instead of failing activation.
            try
            {
                // Opens a new SPSite from the parent's ID; the using block disposes it when all
                // four steps finish.
                using (var site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    #region Create Application Metadata
                    // Each metadata step has its own try/catch, so an error in this list does not
                    // stop the view, compatibility or BI steps.
                    try
                    {
                        // Writes a developer-level trace before touching the list, so trace output
                        // shows which list was being updated when a later step fails.
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationsListName + "for Dorveren Adage Application", 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                        // Looks the list up by name in the root web only; lists in subwebs are
                        // never searched.
                        SPList applicationList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                        if (applicationList != null)
                        {
                            // delete existing records for Adage from the list
                            SPQuery query = new SPQuery();
                            // CAML exact-match filter on the field whose internal name is
                            // LogicalID_x0020_Prefix; _x0020_ is SharePoint's encoding of a space
                            // in a field name.
                            string camlQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.aba</Value></Eq></Where>";
                            query.Query = camlQueryString;
                            SPListItemCollection queryResultCollection = applicationList.GetItems(query);
                            // A null or empty result means nothing is deleted; the code goes
                            // straight to adding the new row.
                            if (queryResultCollection != null && queryResultCollection.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + queryResultCollection.Count + " records for lid://dorveren.aba in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                                // IDs are gathered first and deleted in a second loop, so the
                                // query result is not changed while it is being enumerated.
                                List<int> listItemIdsToDelete = new List<int>();
                                foreach (SPListItem listItemToDelete in queryResultCollection)
                                {
                                    listItemIdsToDelete.Add(listItemToDelete.ID);
                                }

                                foreach (int listItemIdToDelete in listItemIdsToDelete)
                                {
                                    // Each item is fetched again by ID before deleting it; an ID
                                    // that no longer resolves to an item is skipped.
                                    var listItem = applicationList.GetItemById(listItemIdToDelete);
                                    if (listItem != null)
                                    {
                                        listItem.Delete();
                                    }
                                }

                                // The count logged here is read from the same result collection
                                // that was enumerated above.
                                Logger.TraceToDeveloper("Successfully deleted " + queryResultCollection.Count + " records for lid://dorveren.aba in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.aba in " + CoreConstants.ApplicationsListName + " while setting up Dorveren Adage Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            }

                            // add record for Adage to the list
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.aba in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            // Adds exactly one application row. Together with the deletion above,
                            // this leaves one row with this prefix after each activation, not one
                            // more per activation.
                            SPListItem newListItem = applicationList.Items.Add();
                            newListItem["Title"] = "Dorveren ERP Adage Version 5.6.2";
                            newListItem["LogicalID_x0020_Prefix"] = "lid://dorveren.aba";
                            newListItem["ERP_x0020_Version"] = "5.6.2";
                            newListItem["Context"] = "adageclientdeploy";
                            // These method values are stored as plain text; what they mean is
                            // decided by the code that reads the list.
                            newListItem["DrillbackMethod"] = "URLRedirect_External";
                            newListItem["FavoritesMethod"] = "URLRedirect";
                            newListItem["NavigationMethod"] = "UniqueIFrame";
                            newListItem["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Update commits the item; without it the field values set above would
                            // not be saved.
                            newListItem.Update();
                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.aba in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Logged at operations level because the application row is then
                            // missing entirely.
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationsListName + "while setting up Dorveren Adage Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed; execution continues with the view
                        // list step.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationsListName + "while setting up Dorveren Adage Application.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Create Application View Metadata
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationViewsListName + "for Dorveren Adage Application", 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                        // Same delete-then-add pattern as the applications list, applied to the
                        // list named by ApplicationViewsListName.
                        SPList appViewList = site.RootWeb.Lists[CoreConstants.ApplicationViewsListName];
                        if (appViewList != null)
                        {
                            // delete existing records for Adage from the list
                            SPQuery query = new SPQuery();
                            string camlQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.aba</Value></Eq></Where>";
                            query.Query = camlQueryString;
                            // Uses the same prefix filter, so only this application's views are
                            // removed; views of other applications in the list are untouched.
                            SPListItemCollection queryResultCollection = appViewList.GetItems(query);
                            if (queryResultCollection != null && queryResultCollection.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + queryResultCollection.Count + " records for lid://dorveren.aba in " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                                List<int> listItemIdsToDelete = new List<int>();
                                foreach (SPListItem listItemToDelete in queryResultCollection)
                                {
                                    listItemIdsToDelete.Add(listItemToDelete.ID);
                                }

                                foreach (int listItemIdToDelete in listItemIdsToDelete)
                                {
                                    var listItem = appViewList.GetItemById(listItemIdToDelete);
                                    if (listItem != null)
                                    {
                                        listItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + queryResultCollection.Count + " records for lid://dorveren.aba in " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.aba in " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren Adage Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            }

                            // add records for Adage to the list
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.aba in " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            // Adds one item per static view row, ten in all, committing each
                            // separately. If one Update throws, the items already saved remain and
                            // the rest are skipped through the catch.
                            foreach (var item in applicationViewList)
                            {
                                SPListItem newListItem = appViewList.Items.Add();
                                newListItem["Title"] = item.Title;
                                newListItem["LogicalID_x0020_Prefix"] = item.LogicalIDPrefix;
                                newListItem["ERP_x0020_Version"] = item.ERPVersion;
                                // View_x0020_ID receives the ViewID text, such as "InvoiceView",
                                // which is the same value the template's {ViewId} placeholder
                                // refers to by name.
                                newListItem["View_x0020_ID"] = item.ViewID;
                                newListItem["URL_x0020_Template"] = item.URLTemplate;
                                newListItem.Update();
                            }

                            // Reports the size of the static table, not a running count of items
                            // actually saved.
                            Logger.TraceToDeveloper("Successfully added - " + applicationViewList.Count + " records for lid://dorveren.aba into " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Logged as an error; the static view rows are then not written at
                            // all.
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren Adage Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Swallowed like the other steps, so the compatibility step still runs.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren Adage Application.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Create Application Version Compatibility Metadata
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationVersionCompatibiltyViewName + " for Dorveren Adage Application", 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                        // The list is looked up by the name held in
                        // ApplicationVersionCompatibiltyViewName.
                        SPList appVerCompatibilityList = site.RootWeb.Lists[CoreConstants.ApplicationVersionCompatibiltyViewName];
                        if (appVerCompatibilityList != null)
                        {
                            // delete existing records for Adage from the list
                            SPQuery query = new SPQuery();
                            string camlQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.aba</Value></Eq></Where>";
                            query.Query = camlQueryString;
                            // Same prefix filter as the other lists, so rows of other applications
                            // survive.
                            SPListItemCollection queryResultCollection = appVerCompatibilityList.GetItems(query);
                            if (queryResultCollection != null && queryResultCollection.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + queryResultCollection.Count + " records for lid://dorveren.aba in " + CoreConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                                List<int> listItemIdsToDelete = new List<int>();
                                foreach (SPListItem listItemToDelete in queryResultCollection)
                                {
                                    listItemIdsToDelete.Add(listItemToDelete.ID);
                                }

                                foreach (int listItemIdToDelete in listItemIdsToDelete)
                                {
                                    var listItem = appVerCompatibilityList.GetItemById(listItemIdToDelete);
                                    if (listItem != null)
                                    {
                                        listItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + queryResultCollection.Count + " records for lid://dorveren.aba in " + CoreConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.aba in " + CoreConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren Adage Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            }

                            // add records for Adage to the list
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.aba in " + CoreConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                            // Writes the two fallback rows, 5.8 to 5.6.2 and 5.7 to 5.6.2, one
                            // item each.
                            foreach (var item in applicationVersionCompatibilities)
                            {
                                SPListItem newListItem = appVerCompatibilityList.Items.Add();
                                newListItem["Title"] = item.Title;
                                newListItem["LogicalID_x0020_Prefix"] = item.LogicalIDPrefix;
                                newListItem["ERP_x0020_Version"] = item.ERPVersion;
                                // The only field that differs from the view rows; it carries the
                                // older version that ERP_x0020_Version maps to.
                                newListItem["BackwardCompatibilityVersion"] = item.BackwardCompatibilityVersion;
                                newListItem.Update();
                            }

                            // As in the view step, the logged count is the table size.
                            Logger.TraceToDeveloper("Successfully added - " + applicationVersionCompatibilities.Count + " records for lid://dorveren.aba into " + CoreConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren Adage Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed; the BI step below runs regardless.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren Adage Application.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Create BIConfiguration Metadata
                    // This step writes to the deployment list, keyed by Logical_x0020_ID rather
                    // than by the prefix field the other lists use.
                    try
                    {
                        // Reads the configured service URL by the farm property key. A null or
                        // empty value skips the whole step without logging anything.
                        var biConfigServiceUrl = Utilities.GetPropertyRecursive(Constants.AdageBIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(biConfigServiceUrl))
                        {
                            // Fetches the applications list again, only to confirm that a
                            // workspace BI entry exists before this one is added.
                            SPList appList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];

                            // validate that the Workspace BI entry is present in the applications list
                            var workspaceBIResultExists = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                            // Without a workspace BI row in the applications list, no deployment
                            // row is written or deleted.
                            if (workspaceBIResultExists)
                            {
                                // new Uri throws on a relative or malformed string; that exception
                                // lands in this step's catch. For a URL with scheme https and
                                // explicit port 8443, Host is taken as-is, Port becomes "8443" and
                                // Use HTTPS becomes true. When the URL has no port, Uri supplies
                                // the scheme default, 443 for https.
                                Uri configServiceURI = new Uri(biConfigServiceUrl);
                                string appDomainHostName = configServiceURI.Host;
                                string domainPort = configServiceURI.Port.ToString();
                                string httpScheme = configServiceURI.Scheme.ToString();

                                SPList appDeploymentList = site.RootWeb.Lists[CoreConstants.ApplicationDeploymentListName];
                                // A missing deployment list skips this step quietly, with no log
                                // entry.
                                if (appDeploymentList != null)
                                {
                                    // Removes earlier rows whose Logical ID equals the farm
                                    // property key, so the row added next replaces them.
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.AdageBIConfigurationFarmProperty);

                                    SPListItem newListItem = appDeploymentList.Items.Add();
                                    newListItem["Title"] = "Dorveren Workspace BI - Adage";
                                    newListItem["ContentTypeId"] = string.Empty;
                                    newListItem["ERP_x0020_Version"] = CoreConstants.DorverenInContextBIVersion;
                                    // Uses the same key that was passed to the delete call above,
                                    // which keeps activating again from producing duplicates.
                                    newListItem["Logical_x0020_ID"] = Constants.AdageBIConfigurationFarmProperty;
                                    // A new braced GUID is generated on every activation, so this
                                    // value changes each time the row is recreated.
                                    newListItem["DorverenSiteLookup"] = "{" + System.Guid.NewGuid().ToString() + "}";
                                    newListItem["Hostname"] = appDomainHostName;
                                    newListItem["Port"] = domainPort;
                                    newListItem["Context"] = string.Empty;
                                    newListItem["TenantId"] = string.Empty;

                                    // True only when the URL scheme is https, in any letter case;
                                    // any other scheme stores false.
                                    newListItem["Use_x0020_HTTPS"] = httpScheme.ToUpper().Equals("HTTPS") ? true : false;
                                    newListItem.Update();

                                    // Logged only on the success path, after Update has committed
                                    // the row.
                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.AdageBIConfigurationFarmProperty + " in " + CoreConstants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.AdageDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and swallowed, like the other steps.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationDeploymentListName + " while setting up Dorveren Adage Application.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the four step-level catches, mainly when the
                // site collection cannot be opened.
                Logger.LogToOperations(ex, "Exception while updating the Lists - " + CoreConstants.ApplicationViewsListName + ", " + CoreConstants.ApplicationsListName + ", and " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Adage Application.", 0, EventSeverity.Error, Constants.AdageDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Before checking in the entry into Deployent list, the method checks if Workspace BI App and related metadata is 
        /// accessible on the farm.
        /// </summary>
        /// <param name="appList">The applications list to search.</param>
        /// <returns>True if a Workspace BI entry exists in the list.</returns>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // Starts as false, so a null list reports that no entry exists.
            bool result = false;
            if (appList != null)
            {
                SPQuery query = new SPQuery();
                // Same CAML shape as the metadata queries, but it matches the workspace BI prefix
                // instead of this application's prefix.
                string camlQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = camlQueryString;
                SPListItemCollection queryResultCollection = appList.GetItems(query);
                // A null result or a count of zero both give false; any positive count gives true.
                if (queryResultCollection == null || (queryResultCollection != null && queryResultCollection.Count <= 0))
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
        /// DeleteExistingDeploymentListEnteries
        /// </summary>
        /// <param name="appDeploymentList">The deployment list to clean up.</param>
        /// <param name="logicalId">The logical ID whose entries are deleted.</param>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            // The logical ID is concatenated straight into the CAML text as the value compared
            // with the Logical_x0020_ID field.
            string camlQueryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + logicalId + "</Value></Eq></Where>";
            query.Query = camlQueryString;
            SPListItemCollection queryResultCollection = appDeploymentList.GetItems(query);
            // A null result leaves the list unchanged and returns normally.
            if (queryResultCollection != null)
            {
                // Nothing matches, so the method returns early without doing any work.
                if (queryResultCollection.Count <= 0)
                {
                    return;
                }
                // Two passes as in FeatureActivated: collect the IDs first, then delete each item
                // after fetching it again by ID.
                List<int> listItemIdsToDelete = new List<int>();
                foreach (SPListItem listItemToDelete in queryResultCollection)
                {
                    listItemIdsToDelete.Add(listItemToDelete.ID);
                }

                foreach (int listItemIdToDelete in listItemIdsToDelete)
                {
                    var listItem = appDeploymentList.GetItemById(listItemIdToDelete);
                    if (listItem != null)
                    {
                        listItem.Delete();
                    }
                }
            }
        }
        #endregion

        #region Local Types
        /// <summary>
        /// Immutable value type holding one view row; the fields are set only in the constructor
        /// and are copied into list fields of the same meaning.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;
 
            /// <summary>
            /// Stores the arguments unchanged; no validation is done, so null strings pass through
            /// to the list items.
            /// </summary>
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
        /// Describes one language fallback row, carrying a locale identifier and a fallback
        /// language code for a given prefix and ERP version.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The localIdentifier argument is stored in the LocaleIdentifier field.
            /// </summary>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.LocaleIdentifier = localIdentifier;
                this.FallbackLanguageCode = fallbackLanguageCode;
            }
        }

        /// <summary>
        /// Immutable row mapping one ERP version to the older version given as
        /// BackwardCompatibilityVersion; each instance becomes one item in the compatibility list.
        /// </summary>
        public struct ApplicationVersionCompatibilities
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string BackwardCompatibilityVersion;

            /// <summary>
            /// Copies the four values as given; the order of the arguments matches the field order.
            /// </summary>
            public ApplicationVersionCompatibilities(string title, string logicalIDPrefix, string erpVersion, string backwardCompatibilityVersion)
            {
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.BackwardCompatibilityVersion = backwardCompatibilityVersion;
            }
        }
        #endregion
    }
}
