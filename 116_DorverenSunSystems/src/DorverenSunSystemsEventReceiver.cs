/*
 * Runs when a site-scoped SharePoint feature is activated and seeds root-web configuration lists
 * with records for one application, keyed by a fixed logical-ID prefix. FeatureActivated first
 * registers a diagnostics area and runs the base activation. It then opens the parent site and
 * refreshes three lists in turn: application, view and language-fallback records. Each refresh
 * deletes every item carrying the prefix and writes the static tables back, so repeated activation
 * leaves the same set. A last step adds a deployment record only when a farm property holds a URL
 * and the application list already has a workspace BI entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

using Dorveren.CompanyOn.Core;

using CoreConstants = Dorveren.CompanyOn.Core.Constants;

namespace Dorveren.SunSystems
{
    /// <summary>
    /// Feature receiver whose property overrides return fixed site settings to the base receiver,
    /// and whose FeatureActivated override repopulates the configuration lists after the base
    /// activation has run.
    /// </summary>
    public class DorverenSunSystemsEventReceiver : CompanionFeatureReceiver
    {
        public override string WebTitle {
            get { return Constants.SunSystemsSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.SunSystemsSiteURL; }
        }

        public override string WebDescription {
            get { return Constants.SunSystemsSiteTitle; }
        }

        public override string WebTemplate
        {
            // "STS" is the SharePoint team site template identifier.
            get { return "STS"; }
        }

        public override bool UseUniquePermissions
        {
            // False means the web is not given its own permission set.
            get { return false; }
        }

        public override Guid WebFeatureId {
            get { return Constants.SunSystemsWebFeatureId; }
        }

        /// <summary>
        /// Fifteen view rows for version 6.1 and three for 6.1.4, eighteen in all, each written as
        /// one list item on activation. ReadOnlyCollection wraps the array, so Add or Remove
        /// through this IList throws NotSupportedException and the shared static table cannot be
        /// altered at run time. URL templates carry brace placeholders; for example, AddressView
        /// puts {ID1} into the AddressCode query parameter, and CurrencyDailyRateView uses {ID1}
        /// through {ID4} for two currency codes and two dates.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>(
            new[]
            {
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - Home", "lid://dorveren.sunsystems", "6.1", "Home", "{Hostname}:{Port}/{Context}/index.html"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - Context Sensitive Help", "lid://dorveren.sunsystems", "6.1", "ContextSensitiveHelp", "{Hostname}:{Port}/{Context}/{LanguageCode}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - Documentation", "lid://dorveren.sunsystems", "6.1", "Documentation", "{Hostname}:{Port}/{Context}/help/{LanguageCode}/documentation.htm"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - JournalView", "lid://dorveren.sunsystems", "6.1", "JournalView", "{Hostname}:{Port}/{Context}?LogicalId={LogicalId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&TenantId={TenantId}&ID1={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - AnalysisCodeView", "lid://dorveren.sunsystems", "6.1", "AnalysisCodeView", "{Hostname}:{Port}/{Context}?LogicalId={LogicalId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&TenantId={TenantId}&ID1={ID1}&ID2={ID2}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - AddressView", "lid://dorveren.sunsystems", "6.1", "AddressView", "{Hostname}:{Port}/{Context}?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&AddressCode={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - FailedPostingView", "lid://dorveren.sunsystems", "6.1", "FailedPostingView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Account={ID1}&JournalNumber={ID2}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - ContactsView", "lid://dorveren.sunsystems", "6.1", "ContactsView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&ContactCode={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - InventoryReceiptNoteEntryView", "lid://dorveren.sunsystems", "6.1", "InventoryReceiptNoteEntryView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&ReceiptNoteReference={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - BankDetailsView", "lid://dorveren.sunsystems", "6.1", "BankDetailsView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&BankDetailsCode={ID1}&BankSubCode={ID2}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - EmployeeRolesView", "lid://dorveren.sunsystems", "6.1", "EmployeeRolesView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&RoleCode={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - CurrencyDailyRateView", "lid://dorveren.sunsystems", "6.1", "CurrencyDailyRateView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&CurrencyCodeFrom={ID1}&CurrencyCodeTo={ID2}&FromDate={ID3}&ToDate={ID4}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - CurrencyPeriodRateView", "lid://dorveren.sunsystems", "6.1", "CurrencyPeriodRateView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&CurrencyCodeFrom={ID1}&CurrencyCodeTo={ID2}&FromPeriod={ID3}&ToPeriod={ID4}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - HeldJournalView", "lid://dorveren.sunsystems", "6.1", "HeldJournalView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&JournalHeldReference={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1 - AuthJournalView", "lid://dorveren.sunsystems", "6.1", "AuthJournalView", "{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&AuthorisationSetReference={ID1}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1.4 - Home", "lid://dorveren.sunsystems", "6.1.4", "Home", "{Hostname}:{Port}/{Context}/index.html"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1.4 - Context Sensitive Help", "lid://dorveren.sunsystems", "6.1.4", "ContextSensitiveHelp", "{Hostname}:{Port}/{Context}/{LanguageCode}"),
                new ApplicationViewData("Dorveren SunSystems Enterprise version 6.1.4 - Documentation", "lid://dorveren.sunsystems", "6.1.4", "Documentation", "{Hostname}:{Port}/{Context}/help/{LanguageCode}/documentation.htm"),
            });

        /// <summary>
        /// Eleven rows per version, twenty-two in all, mapping a locale identifier to a fallback
        /// language code. The "*" row in each version maps every other locale to "en". Some codes
        /// use an underscore form rather than the hyphen form of the locale, for example pt-BR
        /// becomes pt_BR.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(
            new[]
            {
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - en-US", "lid://dorveren.sunsystems", "6.1", "en-US", "en"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - nl-NL", "lid://dorveren.sunsystems", "6.1", "nl-NL", "nl"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - de-DE", "lid://dorveren.sunsystems", "6.1", "de-DE", "de"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - es-ES", "lid://dorveren.sunsystems", "6.1", "es-ES", "es"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - fr-FR", "lid://dorveren.sunsystems", "6.1", "fr-FR", "fr"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - it-IT", "lid://dorveren.sunsystems", "6.1", "it-IT", "it"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - pt-BR", "lid://dorveren.sunsystems", "6.1", "pt-BR", "pt_BR"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - zh-CN", "lid://dorveren.sunsystems", "6.1", "zh-CN", "zh_CN"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - zh-TW", "lid://dorveren.sunsystems", "6.1", "zh-TW", "zh_TW"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - ja-JP", "lid://dorveren.sunsystems", "6.1", "ja-JP", "ja"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1 - rest", "lid://dorveren.sunsystems", "6.1", "*", "en"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - en-US", "lid://dorveren.sunsystems", "6.1.4", "en-US", "en"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - nl-NL", "lid://dorveren.sunsystems", "6.1.4", "nl-NL", "nl"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - de-DE", "lid://dorveren.sunsystems", "6.1.4", "de-DE", "de"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - es-ES", "lid://dorveren.sunsystems", "6.1.4", "es-ES", "es"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - fr-FR", "lid://dorveren.sunsystems", "6.1.4", "fr-FR", "fr"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - it-IT", "lid://dorveren.sunsystems", "6.1.4", "it-IT", "it"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - pt-BR", "lid://dorveren.sunsystems", "6.1.4", "pt-BR", "pt_BR"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - zh-CN", "lid://dorveren.sunsystems", "6.1.4", "zh-CN", "zh_CN"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - zh-TW", "lid://dorveren.sunsystems", "6.1.4", "zh-TW", "zh_TW"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - ja-JP", "lid://dorveren.sunsystems", "6.1.4", "ja-JP", "ja"),
                new ApplicationLanguageFallback("Dorveren SunSystems Enterprise version 6.1.4 - rest", "lid://dorveren.sunsystems", "6.1.4", "*", "en"),
            });

        /// <summary>
        /// One-entry category list handed to AddDiagnosticsArea; it is static, so every receiver
        /// instance shares the same list object.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>() { Constants.SunSystemsDiagnosticCategoryName };

        /// <summary>
        /// Order matters here: the diagnostics area is registered before anything is traced, and
        /// the base activation runs before the lists are touched. A failure in the base call is not
        /// caught here and ends activation before any list work. Each later list step sits in its
        /// own try block, so an exception in one step is logged and the remaining steps still run.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Make sure that the DorverenSunSystems diagnostic areas are listed in the VSSs Diagnostics Area dialog
            Logger.AddDiagnosticsArea(CoreConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            // Activate the Web Feature
            base.FeatureActivated(properties);

            // Outer guard for failures outside the per-list blocks, chiefly opening the site.
            try
            {
                // If the feature's parent is not an SPSite, the "as" cast yields null and reading
                // ID throws NullReferenceException, which the outer catch logs. The using block
                // disposes the new SPSite when the list work ends.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // Update the Applications List
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationsListName + " for Dorveren SunSystems Application", 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                        // Application records are written against the site collection's root web,
                        // not the web the base activation works with.
                        SPList customList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                        if (customList != null)
                        {
                            // Delete existing Application Records for "lid://dorveren.sunsystems"
                            SPQuery query = new SPQuery();

                            // CAML filter matching items whose prefix field equals the literal
                            // exactly; the same filter is used for all three lists.
                            string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.sunsystems</Value></Eq></Where>";
                            query.Query = caml;

                            // Empty result and null are treated alike: nothing is deleted and a
                            // trace records it.
                            SPListItemCollection foundItems = customList.GetItems(query);
                            if (foundItems != null && foundItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + foundItems.Count + " records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                                // IDs are copied out first so that deleting items does not change
                                // the collection while it is being enumerated.
                                List<int> itemIdsToDeleteList = new List<int>();

                                // Grab the List of ids to Delete
                                foreach (SPListItem item in foundItems)
                                {
                                    itemIdsToDeleteList.Add(item.ID);
                                }

                                // Delete List Items
                                foreach (int idToDelete in itemIdsToDeleteList)
                                {
                                    // Each item is fetched again by ID before Delete, so the
                                    // delete does not act on an item of the collection being read.
                                    SPListItem itemToDelete = customList.GetItemById(idToDelete);
                                    if (itemToDelete != null)
                                        itemToDelete.Delete();
                                }

                                // The count in this message comes from the query result, not from
                                // the deletes that actually succeeded.
                                Logger.TraceToDeveloper("Successfully deleted " + foundItems.Count + " records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationsListName + " while setting up Dorveren SunSystems Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.sunsystems in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                            // Two records are added, one per version, and the two differ only in
                            // title, version and the drillback and favorites methods.
                            SPListItem itemSunsystems610 = customList.Items.Add();

                            itemSunsystems610["Title"] = "Dorveren SunSystems Enterprise version 6.1";
                            itemSunsystems610["LogicalID_x0020_Prefix"] = "lid://dorveren.sunsystems";
                            itemSunsystems610["ERP_x0020_Version"] = "6.1";
                            itemSunsystems610["Context"] = "SunSystems";
                            // Version 6.1 uses URLRedirect for drillback and favorites, while
                            // 6.1.4 below uses JavascriptMessage.
                            itemSunsystems610["DrillbackMethod"] = "URLRedirect";
                            itemSunsystems610["FavoritesMethod"] = "URLRedirect";
                            itemSunsystems610["NavigationMethod"] = "UniqueIFrame";
                            itemSunsystems610["App_x0020_Init_x0020_Message"] = "Implicit";

                            // Update commits the new item to the list; without it the field values
                            // are not saved.
                            itemSunsystems610.Update();

                            SPListItem itemSunsystems614 = customList.Items.Add();

                            itemSunsystems614["Title"] = "Dorveren SunSystems Enterprise version 6.1.4";
                            itemSunsystems614["LogicalID_x0020_Prefix"] = "lid://dorveren.sunsystems";
                            itemSunsystems614["ERP_x0020_Version"] = "6.1.4";
                            itemSunsystems614["Context"] = "SunSystems";
                            itemSunsystems614["DrillbackMethod"] = "JavascriptMessage";
                            itemSunsystems614["FavoritesMethod"] = "JavascriptMessage";
                            itemSunsystems614["NavigationMethod"] = "UniqueIFrame";
                            itemSunsystems614["App_x0020_Init_x0020_Message"] = "Implicit";

                            itemSunsystems614.Update();

                            // Reached only after both Update calls succeed; a failure on either
                            // jumps to the catch below, and any items already committed stay in
                            // the list.
                            Logger.TraceToDeveloper("Successfully added a records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationsListName + " while setting up Dorveren SunSystems Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                        }
                    }

                    catch (Exception ex)
                    {
                        // Logs and swallows the exception so that the view and fallback lists are
                        // still refreshed.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationsListName + " while setting up Dorveren SunSystems Application.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                    }

                    // Update the ApplicationViewNavigation List
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationViewsListName + " for Dorveren SunSystems Application", 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                        // Same delete-then-add sequence as the application list, applied to the
                        // view list.
                        SPList customList = site.RootWeb.Lists[CoreConstants.ApplicationViewsListName];
                        if (customList != null)
                        {
                            // Delete existing Application Records for "lid://dorveren.sunsystems"
                            SPQuery query = new SPQuery();

                            string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.sunsystems</Value></Eq></Where>";
                            query.Query = caml;

                            SPListItemCollection foundItems = customList.GetItems(query);
                            if (foundItems != null && foundItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + foundItems.Count + " records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                                List<int> itemIdsToDeleteList = new List<int>();

                                // Grab the List of ids to Delete
                                foreach (SPListItem item in foundItems)
                                {
                                    itemIdsToDeleteList.Add(item.ID);
                                }

                                // Delete List Items
                                foreach (int idToDelete in itemIdsToDeleteList)
                                {
                                    SPListItem itemToDelete = customList.GetItemById(idToDelete);
                                    if (itemToDelete != null)
                                        itemToDelete.Delete();
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + foundItems.Count + " records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren SunSystems Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                            // One item per table row, in table order; after a full run the list
                            // holds eighteen items with the prefix.
                            foreach (var applicationView in ApplicationViewList)
                            {
                                SPListItem item = customList.Items.Add();

                                item["Title"] = applicationView.Title;
                                item["LogicalID_x0020_Prefix"] = applicationView.LogicalIDPrefix;
                                item["ERP_x0020_Version"] = applicationView.ERPVersion;
                                // The view identifier, together with the prefix and version, is
                                // what distinguishes rows that share a title pattern, such as the
                                // Home rows for 6.1 and 6.1.4.
                                item["View_x0020_ID"] = applicationView.ViewID;
                                item["URL_x0020_Template"] = applicationView.URLTemplate;

                                // A failure on any row stops the loop, leaving the rows written so
                                // far, and the catch below logs it.
                                item.Update();
                            }

                            // The count reported is the table size, not a count read back from the
                            // list.
                            Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.sunsystems into " + CoreConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren SunSystems Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationViewsListName + " while setting up Dorveren SunSystems Application.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                    }

                    // Update the ApplicationLanguageFallback List
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CoreConstants.ApplicationLanguageFallbackViewName + " for Dorveren SunSystems Application", 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                        // Same delete-then-add sequence again, applied to the language-fallback
                        // list.
                        SPList customList = site.RootWeb.Lists[CoreConstants.ApplicationLanguageFallbackViewName];
                        if (customList != null)
                        {
                            // Delete existing Application Records for "lid://dorveren.sunsystems"
                            SPQuery query = new SPQuery();

                            string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.sunsystems</Value></Eq></Where>";
                            query.Query = caml;

                            SPListItemCollection foundItems = customList.GetItems(query);
                            if (foundItems != null && foundItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + foundItems.Count + " records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                                List<int> itemIdsToDeleteList = new List<int>();

                                // Grab the List of ids to Delete
                                foreach (SPListItem item in foundItems)
                                {
                                    itemIdsToDeleteList.Add(item.ID);
                                }

                                // Delete List Items
                                foreach (int idToDelete in itemIdsToDeleteList)
                                {
                                    SPListItem itemToDelete = customList.GetItemById(idToDelete);
                                    if (itemToDelete != null)
                                        itemToDelete.Delete();
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + foundItems.Count + " records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SunSystems Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding records for lid://dorveren.sunsystems in " + CoreConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);

                            // After a full run this list holds twenty-two items with the prefix,
                            // eleven per version.
                            foreach (var applicationLanguageFallback in ApplicationLanguageFallbackList)
                            {
                                SPListItem item = customList.Items.Add();

                                item["Title"] = applicationLanguageFallback.Title;
                                item["LogicalID_x0020_Prefix"] = applicationLanguageFallback.LogicalIDPrefix;
                                item["ERP_x0020_Version"] = applicationLanguageFallback.ERPVersion;
                                item["LocaleIdentifier"] = applicationLanguageFallback.LocaleIdentifier;
                                // The fallback code is stored as written in the table, including
                                // the underscore forms.
                                item["FallbackLanguageCode"] = applicationLanguageFallback.FallbackLanguageCode;

                                item.Update();
                            }

                            Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for lid://dorveren.sunsystems into " + CoreConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SunSystems Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SunSystems Application.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                    }

                    // Update the Deployment List with Workspace BI entries if SunSystemsBIConfiguration Farm property is not empty or null
                    try
                    {
                        // If the farm property is missing or empty, this whole step is skipped and
                        // nothing is logged.
                        string sunSystemsConfigBIPropertyValue = Utilities.GetPropertyRecursive(Constants.SunSystemsBIConfigurationFarmProperty);

                        if (!string.IsNullOrEmpty(sunSystemsConfigBIPropertyValue))
                        {
                            SPList appList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                            // The deployment record is added only if the application list already
                            // has an entry with the workspace BI prefix.
                            var WorkspaceBIEntryExists = CheckIfWorkspaceBIEntryExistsInAppList(appList);

                            if (WorkspaceBIEntryExists == true)
                            {
                                // new Uri throws UriFormatException for a relative or malformed
                                // value; the catch below logs it and no deployment record is
                                // written.
                                Uri uri = new Uri(sunSystemsConfigBIPropertyValue);
                                var biHostName = uri.Host;
                                // Uri.Port gives the scheme's default when no port is written, so
                                // an https value without a port stores "443".
                                var biPort = uri.Port.ToString();
                                var biScheme = uri.Scheme.ToString();

                                var deploymentList = site.RootWeb.Lists[CoreConstants.ApplicationDeploymentListName];

                                if (deploymentList != null)
                                {
                                    // Removes earlier records whose logical ID equals the farm
                                    // property's name, so activating again replaces the single
                                    // record instead of adding another.
                                    DeleteExistingDeploymentListEnteries(deploymentList, Constants.SunSystemsBIConfigurationFarmProperty);

                                    SPListItem item = deploymentList.Items.Add();

                                    item["Title"] = "Dorveren Workspace BI - SunSystems";
                                    item["ContentTypeId"] = string.Empty;
                                    item["ERP_x0020_Version"] = CoreConstants.DorverenInContextBIVersion;
                                    // The logical ID of the record is the farm property's name,
                                    // which is the key the delete call above matches on.
                                    item["Logical_x0020_ID"] = Constants.SunSystemsBIConfigurationFarmProperty;
                                    // A fresh braced GUID is generated on each activation, so this
                                    // field's value changes every time the record is rebuilt.
                                    item["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    item["Hostname"] = biHostName;
                                    item["Port"] = biPort;
                                    item["Context"] = string.Empty;
                                    item["TenantId"] = string.Empty; //Not Yet determined
                                    // Uri.Scheme is already lower case, and ToUpper makes the
                                    // comparison case-insensitive; "https" gives true and "http"
                                    // gives false.
                                    item["Use_x0020_HTTPS"] = biScheme.ToUpper().Equals("HTTPS") ? true : false;

                                    item.Update();

                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.SunSystemsBIConfigurationFarmProperty + " in " + CoreConstants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.SunSystemsDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs and swallows failures of the deployment step, including property
                        // lookup and URI parsing.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CoreConstants.ApplicationDeploymentListName + " while setting up Dorveren SunSystems Application.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the Lists - " + CoreConstants.ApplicationViewsListName + ", " + CoreConstants.ApplicationsListName + ", and " + CoreConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SunSystems Application.", 0, EventSeverity.Error, Constants.SunSystemsDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns true when the list has at least one item with the workspace BI prefix; returns
        /// false for a null list, a null result or zero matches.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool entryFound = false;
            if (appList != null)
            {
                SPQuery query = new SPQuery();

                // Exact match on the prefix field, the same field the other queries filter on.
                string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = caml;

                SPListItemCollection foundItems = appList.GetItems(query);
                if (foundItems != null && foundItems.Count > 0)
                {
                    entryFound = true;
                }
                else
                {
                    entryFound = false;
                }
            }
            return entryFound;
        }

        /// <summary>
        /// Deletes every item in the deployment list whose logical ID field equals the given value.
        /// The list must not be null; the caller checks it before calling.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            // SecurityElement.Escape turns XML-special characters such as &, < and > into
            // entities, so the value cannot break the CAML markup it is placed in.
            string caml = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";

            query.Query = caml;

            SPListItemCollection foundItems = appDeploymentList.GetItems(query);
            if (foundItems != null)
            {
                // No matches means there is nothing to delete, so the method returns at once.
                if (foundItems.Count <= 0)
                {
                    return;
                }
                // IDs are collected before any delete, as in FeatureActivated, so deleting does
                // not alter the collection being enumerated.
                List<int> itemIdsToDeleteList = new List<int>();

                // Grab the List of ids to Delete
                foreach (SPListItem item in foundItems)
                {
                    itemIdsToDeleteList.Add(item.ID);
                }

                // Delete List Items
                foreach (int idToDelete in itemIdsToDeleteList)
                {
                    SPListItem itemToDelete = appDeploymentList.GetItemById(idToDelete);
                    if (itemToDelete != null)
                        itemToDelete.Delete();
                }
            }
        }

        /// <summary>
        /// Immutable row for the view list; the readonly fields are set once in the constructor,
        /// and each field maps to one list column in FeatureActivated.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            /// <summary>
            /// Template with brace placeholders, stored in the list exactly as given.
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
        /// Immutable row for the language-fallback list, mapping a locale to the language code used
        /// when that locale is requested.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            /// <summary>
            /// Stored in the fallback column; the table's "*" rows give "en" for any locale without
            /// its own row.
            /// </summary>
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The localIdentifier parameter fills LocaleIdentifier; arguments are stored as given,
            /// with no checks for null or format.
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
    }
}
