/*
 * Registers an ERP web client with a SharePoint site collection when a site-scoped feature is
 * activated, by rewriting the rows that describe it in lists on the root web. FeatureActivated
 * opens the site collection. For the applications, application views and language fallback lists,
 * it deletes every row whose logical ID prefix matches and then writes fresh rows: two hard-coded
 * rows for applications, and the rows of the two static tables for the other two lists. View rows
 * whose template is the {DynamicUrl} marker get a home URL from GetDynamicUrl, which reads a flag
 * through GetPropertyRecursive at root web, web application and farm level. A last step adds a
 * workspace BI row to the deployment list, but only when a BI site URL is configured and a
 * workspace BI application row already exists. Each step runs in its own try block, so a failure
 * is logged and the later steps still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.SharePoint;
using System.Security.Permissions;
using Microsoft.SharePoint.Utilities;
using System.Collections.ObjectModel;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;
using System.Web;

namespace Dorveren.SyteLine
{
    /// <summary>
    /// Overrides the web title, URL, description, template, permission mode and feature ID of its
    /// base receiver, and extends FeatureActivated with list set-up that runs after the base
    /// activation.
    /// </summary>
    public class SyteLineFeatureReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Four view rows: a Home and a Documentation view for each of versions 8.0 and 8.0.3. Home
        /// carries the {DynamicUrl} marker, which FeatureActivated replaces through GetDynamicUrl
        /// before storing. Documentation templates are stored as written, with their brace
        /// placeholders left in place. The ReadOnlyCollection wrapper keeps this shared static
        /// table from being changed at run time.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList = new ReadOnlyCollection<ApplicationViewData>(
            new[]
			{
				new ApplicationViewData("Dorveren ERP SyteLine version 8.0 - Home", "lid://dorveren.syteline", "8.0", "Home", "{DynamicUrl}"),
				new ApplicationViewData("Dorveren ERP SyteLine version 8.0 - Documentation", "lid://dorveren.syteline", "8.0", "Documentation", "{Hostname}:{Port}/{Context}/../SyteLine/language/{LanguageCode}/documentation.html"),
				new ApplicationViewData("Dorveren ERP SyteLine version 8.0.3 - Home", "lid://dorveren.syteline", "8.0.3", "Home", "{DynamicUrl}"),
				new ApplicationViewData("Dorveren ERP SyteLine version 8.0.3 - Documentation", "lid://dorveren.syteline", "8.0.3", "Documentation", "{Hostname}:{Port}/{Context}/../SyteLine/language/{LanguageCode}/documentation.html"),
			});


        /// <summary>
        /// Twenty fallback rows, ten per version: nine named locales plus a row with locale "*"
        /// titled "rest". Every row, en-US included, falls back to en-US. The two versions list the
        /// same locales, so a locale added for one version has no row for the other unless it is
        /// added there too.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> applicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(
            new[]
            {
                new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - en-US", "lid://dorveren.syteline", "8.0", "en-US", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - nl-NL", "lid://dorveren.syteline", "8.0", "nl-NL", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - de-DE", "lid://dorveren.syteline", "8.0", "de-DE", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - es-ES", "lid://dorveren.syteline", "8.0", "es-ES", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - fr-FR", "lid://dorveren.syteline", "8.0", "fr-FR", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - it-IT", "lid://dorveren.syteline", "8.0", "it-IT", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - pt-BR", "lid://dorveren.syteline", "8.0", "pt-BR", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - zh-CN", "lid://dorveren.syteline", "8.0", "zh-CN", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - ja-JP", "lid://dorveren.syteline", "8.0", "ja-JP", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0 - rest", "lid://dorveren.syteline", "8.0", "*", "en-US"),

                new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - en-US", "lid://dorveren.syteline", "8.0.3", "en-US", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - nl-NL", "lid://dorveren.syteline", "8.0.3", "nl-NL", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - de-DE", "lid://dorveren.syteline", "8.0.3", "de-DE", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - es-ES", "lid://dorveren.syteline", "8.0.3", "es-ES", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - fr-FR", "lid://dorveren.syteline", "8.0.3", "fr-FR", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - it-IT", "lid://dorveren.syteline", "8.0.3", "it-IT", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - pt-BR", "lid://dorveren.syteline", "8.0.3", "pt-BR", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - zh-CN", "lid://dorveren.syteline", "8.0.3", "zh-CN", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - ja-JP", "lid://dorveren.syteline", "8.0.3", "ja-JP", "en-US"),
				new ApplicationLanguageFallback("Dorveren ERP SyteLine version 8.0.3 - rest", "lid://dorveren.syteline", "8.0.3", "*", "en-US")
            });

        public override string WebTitle
        {
            get { return Constants.SyteLineSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.SyteLineSiteURL; }
        }

        /// <summary>
        /// Returns the same constant as WebTitle, so the description always equals the title.
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.SyteLineSiteTitle; }
        }

        /// <summary>
        /// "STS" is the SharePoint team site template identifier.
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
            get { return Constants.SyteLineWebFeatureId; }
        }

        /// <summary>
        /// Immutable row for the application views list. FeatureActivated copies its fields into
        /// the Title, LogicalID_x0020_Prefix, ERP_x0020_Version and View_x0020_ID columns, and
        /// copies the template, possibly resolved, into URL_x0020_Template.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            /// <summary>
            /// Either a template with brace placeholders or exactly "{DynamicUrl}". Only an exact,
            /// case-sensitive match to that marker sends the row through GetDynamicUrl.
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
        /// Immutable row for the language fallback list, copied field by field into the Title,
        /// LogicalID_x0020_Prefix, ERP_x0020_Version, LocaleIdentifier and FallbackLanguageCode
        /// columns.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            /// <summary>
            /// A locale name such as "de-DE", or "*" for the row titled "rest".
            /// </summary>
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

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
        /// Property key that GetPropertyRecursive looks up at root web, web application and farm
        /// level; its value picks the home URL template in GetDynamicUrl.
        /// </summary>
        private static string dorveren24_IDENTIFIER_PROPERTY = "Dorveren24";
        /// <summary>
        /// The generic and Dorveren24 home templates differ only in the query parameter that carries
        /// {TenantId}: tenant versus ConfigGroup.
        /// </summary>
        private static string syteline_HOME_URL_GENERIC = "{Hostname}:{Port}/{Context}/iux.aspx?tenant={TenantId}";
        /// <summary>
        /// Picked by GetDynamicUrl only when the flag reads "true" in any letter case. Every other
        /// value, a missing key, or an exception during lookup yields the generic template instead.
        /// </summary>
        private static string syteline_HOME_URL_DORVEREN24 = "{Hostname}:{Port}/{Context}/iux.aspx?ConfigGroup={TenantId}";

        /// <summary>
        /// Single category registered under the logging area at the start of FeatureActivated.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>()
            {
                Constants.SyteLineDiagnosticCategoryName,
            };

        /// <summary>
        /// Runs the activation in a fixed order: register the diagnostics area, run the base
        /// activation, rewrite the applications, views and language fallback lists, then add the BI
        /// deployment row. Each list step first deletes the rows carrying the logical ID prefix and
        /// then adds fresh ones, so activating again replaces the rows instead of duplicating them.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registered before anything else so the trace and log calls below have their area and
            // category in place.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Warning, TraceSeverity.Verbose);
            // The base activation sits outside every try block here, so an exception from it
            // leaves this method before any list is touched.
            base.FeatureActivated(properties);

            try
            {
                // The using block disposes this SPSite when the list work ends. If the feature's
                // parent is not an SPSite, the cast gives null and reading ID throws, which the
                // outer catch logs.
                using (SPSite SPSiteColl = new SPSite((properties.Feature.Parent as SPSite).ID)) // creates a local variable of the SPSite class, calls it SPSiteColl, and gets our current site collection
                {
                    // Each of the four steps has its own try, so a failure in one is logged as a
                    // warning and the following steps still run.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren SyteLine Application", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        SPList appList = SPSiteColl.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                        if (appList != null)
                        {

                            // delete all existing records
                            SPQuery query = new SPQuery();
                            // CAML filter with an exact Eq match on the prefix column. _x0020_ is
                            // SharePoint's encoding of a space in an internal field name.
                            string queryString =
                                "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.syteline</Value></Eq></Where>";
                            query.Query = queryString;
                            SPListItemCollection listItems = appList.GetItems(query);
                            if ((listItems != null) && (listItems.Count > 0))
                            {
                                Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);

                                // IDs are copied out first, so no item is deleted while the query
                                // result is still being enumerated. Each item is then fetched
                                // again by ID and deleted.
                                var deleteItemIds = new List<int>();

                                foreach (SPListItem listItem in listItems)
                                {
                                    deleteItemIds.Add(listItem.ID);
                                }

                                foreach (int id in deleteItemIds)
                                {
                                    SPListItem item = appList.GetItemById(id);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                // The count reported is the number matched by the query before
                                // deletion.
                                Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SyteLine Application. No records were deleted.", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            }

                            // Add new records
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);

                            // Two application rows, one per version, share prefix, context,
                            // favorites, navigation and init settings. They differ in title,
                            // version and DrillbackMethod, which is URLRedirect for 8.0 and
                            // JavascriptMessage for 8.0.3.
                            SPListItem item1 = appList.Items.Add();
                            item1["Title"] = "Dorveren ERP SyteLine version 8.0";
                            item1["LogicalID_x0020_Prefix"] = "lid://dorveren.syteline";
                            item1["ERP_x0020_Version"] = "8.0";
                            item1["Context"] = "WSWebClient";
                            item1["DrillbackMethod"] = "URLRedirect";
                            item1["FavoritesMethod"] = "JavascriptMessage";
                            item1["NavigationMethod"] = "UniqueIFrame";
                            item1["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Update commits the new item to the list; the field assignments alone
                            // are not saved.
                            item1.Update();

                            SPListItem item2 = appList.Items.Add();
                            item2["Title"] = "Dorveren ERP SyteLine version 8.0.3";
                            item2["LogicalID_x0020_Prefix"] = "lid://dorveren.syteline";
                            item2["ERP_x0020_Version"] = "8.0.3";
                            item2["Context"] = "WSWebClient";
                            item2["DrillbackMethod"] = "JavascriptMessage";
                            item2["FavoritesMethod"] = "JavascriptMessage";
                            item2["NavigationMethod"] = "UniqueIFrame";
                            item2["App_x0020_Init_x0020_Message"] = "Implicit";
                            item2.Update();

                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Reached when the list lookup yields null; nothing is deleted or
                            // added in this list.
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren SyteLine Application. No records were added or deleted.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Logged as a warning and not rethrown, so activation moves on to the
                        // views list.
                        Logger.LogToOperations(exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SyteLine Application.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                    }

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren SyteLine Application", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        // Second step, with the same delete-then-add pattern and the same prefix
                        // filter as the applications list.
                        SPList viewList = SPSiteColl.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                        if (viewList != null)
                        {
                            // delete all existing records
                            SPQuery query = new SPQuery();
                            string queryString =
                                "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.syteline</Value></Eq></Where>";
                            query.Query = queryString;
                            SPListItemCollection listItems = viewList.GetItems(query);
                            if ((listItems != null) && (listItems.Count > 0))
                            {
                                Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);

                                var deleteItemIds = new List<int>();

                                foreach (SPListItem listItem in listItems)
                                {
                                    deleteItemIds.Add(listItem.ID);
                                }

                                foreach (int id in deleteItemIds)
                                {
                                    SPListItem item = viewList.GetItemById(id);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SyteLine Application. No records were deleted.", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            }

                            // Add new records
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            // Writes one row per entry in applicationViewList, four in all.
                            foreach (var item in applicationViewList)
                            {
                                SPListItem listItem = viewList.Items.Add();
                                listItem["Title"] = item.Title;
                                listItem["LogicalID_x0020_Prefix"] = item.LogicalIDPrefix;
                                listItem["ERP_x0020_Version"] = item.ERPVersion;
                                listItem["View_x0020_ID"] = item.ViewID;
                                
                                string urlTemplate = item.URLTemplate;
                                // Dynamic url template
                                if ("{DynamicUrl}".Equals(urlTemplate))
                                {
                                    Logger.TraceToDeveloper("Dynamic Url template specified for viewId - " + item.ViewID + ". Trying to get the template..", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);

                                    // For viewId "Home" this returns one of the two home
                                    // templates. For any other view it returns the marker
                                    // unchanged, which is then stored as is.
                                    urlTemplate = GetDynamicUrl(item.ViewID, urlTemplate, properties);
                                    
                                }
                                listItem["URL_x0020_Template"] = urlTemplate;
                                listItem.Update();
                            }

                            // Reports the table size, four, as the number of rows added.
                            Logger.TraceToDeveloper("Successfully added - " + applicationViewList.Count + " records for lid://dorveren.syteline into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SyteLine Application. No records were added or deleted.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure here leaves whatever deletions and additions already ran in
                        // place, and the fallback step still runs.
                        Logger.LogToOperations(exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren SyteLine Application.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                    }

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren SyteLine Application", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        // Third step, same pattern, filling the language fallback list from
                        // applicationLanguageFallbackList.
                        SPList languageFallbackList = SPSiteColl.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];
                        if (languageFallbackList != null)
                        {
                            // delete all existing records
                            SPQuery query = new SPQuery();
                            string queryString =
                                "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.syteline</Value></Eq></Where>";
                            query.Query = queryString;
                            SPListItemCollection listItems = languageFallbackList.GetItems(query);
                            if ((listItems != null) && (listItems.Count > 0))
                            {
                                Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);

                                var deleteItemIds = new List<int>();

                                foreach (SPListItem listItem in listItems)
                                {
                                    deleteItemIds.Add(listItem.ID);
                                }

                                foreach (int id in deleteItemIds)
                                {
                                    SPListItem item = languageFallbackList.GetItemById(id);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SyteLine Application. No records were deleted.", 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            }

                            // Add new records
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.syteline in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                            // Twenty rows, ten per version, each copied without transformation.
                            foreach (var item in applicationLanguageFallbackList)
                            {
                                SPListItem listItem = languageFallbackList.Items.Add();
                                listItem["Title"] = item.Title;
                                listItem["LogicalID_x0020_Prefix"] = item.LogicalIDPrefix;
                                listItem["ERP_x0020_Version"] = item.ERPVersion;
                                listItem["LocaleIdentifier"] = item.LocaleIdentifier;
                                listItem["FallbackLanguageCode"] = item.FallbackLanguageCode;
                                listItem.Update();
                            }

                            Logger.TraceToDeveloper("Successfully added - " + applicationLanguageFallbackList.Count + " records for lid://dorveren.syteline into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SyteLine Application. No records were added or deleted.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Logged as a warning; the BI deployment step still runs afterwards.
                        Logger.LogToOperations(exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren SyteLine Application.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                    }

                    // create dorveren workspace BI entry in the app deployment list
                    try
                    {
                        // The BI site URL comes from a property read by the core Utilities helper.
                        // An empty or missing value skips the whole BI step without logging.
                        string siteUrl = Dorveren.CompanyOn.Core.Utilities.GetPropertyRecursive(Constants.SytelineBIConfigurationFarmProperty);

                        if (!string.IsNullOrEmpty(siteUrl))
                        {
                            // The applications list is looked up again here, separately from the
                            // first step.
                            SPList AppList = SPSiteColl.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];                            
                                                       
                            // A deployment row is added only if the applications list already
                            // holds at least one row with the workspace BI prefix; otherwise
                            // nothing is written for BI.
                            bool wsBiEntryExists = CheckIfWorkspaceBIEntryExistsInAppList(AppList);

                            if (wsBiEntryExists)
                            {
                                // Only host, port and scheme of the configured URL are kept, and
                                // its path is dropped. A malformed URL makes the Uri constructor
                                // throw, which the catch below logs. For an https URL with no
                                // explicit port, Port yields the scheme default of 443.
                                Uri siteUri = new Uri(siteUrl);
                                string hostname = siteUri.Host;
                                string port = siteUri.Port.ToString();
                                string protocol = siteUri.Scheme.ToString();
                                
                                SPList appDeploymentList = SPSiteColl.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                                // If the deployment list lookup yields null, the step ends with no
                                // row written and no log entry.
                                if (appDeploymentList != null)
                                {
                                    // Removes earlier rows with the same logical ID first, so
                                    // repeated activation leaves a single row for it.
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.SytelineBIConfigurationFarmProperty);
                                    // Add new records
                                    SPListItem item = appDeploymentList.Items.Add();
                                    item["Title"] = "Dorveren Workspace BI - SyteLine";
                                    // ContentTypeId, Context and TenantId are written as empty
                                    // strings.
                                    item["ContentTypeId"] = string.Empty;
                                    item["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                    item["Logical_x0020_ID"] = Constants.SytelineBIConfigurationFarmProperty;
                                    // A fresh GUID wrapped in braces on every activation, so this
                                    // value changes each time the row is recreated.
                                    item["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    item["Hostname"] = hostname;
                                    item["Port"] = port;
                                    item["Context"] = string.Empty;
                                    item["TenantId"] = string.Empty;
                                    // Case-insensitive scheme check: "https" uppercases to "HTTPS"
                                    // and gives true, while "http" gives false.
                                    item["Use_x0020_HTTPS"] = (protocol.ToUpper().Equals("HTTPS") ? true : false);
                                    item.Update();
                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.SytelineBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                                }
                            }

                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.LogToOperations(exception, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren Syteline Application.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                    }
                }
            }
            catch (Exception exception)
            {
                // Catches what the inner blocks do not, such as failing to open the site
                // collection.
                Logger.LogToOperations(exception, "Exception while updating the Lists - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + ", and " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren SyteLine Application.", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns true when the list holds at least one row whose prefix column exactly equals the
        /// workspace BI prefix. A null list, a null result or zero matches all give false.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool result = false;
            if (appList != null)
            {                
                SPQuery query = new SPQuery();
                string queryString =
                    "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = queryString;
                SPListItemCollection listItems = appList.GetItems(query);
                if ((listItems == null) || (listItems.Count == 0))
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
        /// Deletes every row in the given list whose Logical_x0020_ID equals logicalId. It matches
        /// on the full logical ID, unlike the prefix column used by the deletions in
        /// FeatureActivated. A null result or zero matches returns without change.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            // SecurityElement.Escape turns XML special characters into entities, for example &
            // into &amp;, so the value cannot break the CAML markup around it.
            string queryString =
                "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = queryString;
            SPListItemCollection listItems = appDeploymentList.GetItems(query);
            if (listItems != null)
            {
                if (listItems.Count <= 0)
                {
                    return;
                }
                // IDs are gathered before any deletion, as in FeatureActivated, so nothing is
                // deleted while the query result is being enumerated.
                var deleteItemIds = new List<int>();

                foreach (SPListItem listItem in listItems)
                {
                    deleteItemIds.Add(listItem.ID);
                }

                foreach (int id in deleteItemIds)
                {
                    SPListItem item = appDeploymentList.GetItemById(id);
                    if (item != null)
                    {
                        item.Delete();
                    }
                }

            }
        }

        /// <summary>
        /// Resolves the {DynamicUrl} marker for one view, and only for viewId "Home". It reads the
        /// flag property through GetPropertyRecursive. If the lowered value equals "true" it uses
        /// the ConfigGroup template; otherwise it uses the tenant template. For any other viewId
        /// the incoming template is returned unchanged. Example: "True" lowers to "true" and
        /// selects the ConfigGroup form, while a missing property gives an empty string and the
        /// tenant form.
        /// </summary>
        private string GetDynamicUrl(string viewId, string urlTemplate, SPFeatureReceiverProperties properties)
        {
            if (viewId.Equals("Home"))
            {
                try
                {
                    string dorveren24Property = GetPropertyRecursive(dorveren24_IDENTIFIER_PROPERTY, properties);
                    Logger.TraceToDeveloper("Value of Dorveren24 Identifier Property = " + dorveren24Property, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                    // Lowering the value first means "TRUE" and "True" also match; the literal
                    // sits on the left of Equals.
                    if (("true").Equals(dorveren24Property.ToLower()))
                    {
                        Logger.TraceToDeveloper("Dorveren24 is true. setting home url to " + syteline_HOME_URL_DORVEREN24, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        urlTemplate = syteline_HOME_URL_DORVEREN24;
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Dorveren24 is false. setting home url to - " + syteline_HOME_URL_GENERIC, 0, TraceSeverity.Verbose, Constants.SyteLineDiagnosticAreaCategoryName);
                        urlTemplate = syteline_HOME_URL_GENERIC;
                    }
                }
                catch (Exception exception)
                {
                    // Any exception during lookup falls back to the generic template, so the Home
                    // row still gets a usable template.
                    Logger.LogToOperations(exception, "Exception while trying to get property " + dorveren24_IDENTIFIER_PROPERTY + " while setting up Dorveren XM Application. Setting " + viewId + " url template to generic version", 0, EventSeverity.Warning, Constants.SyteLineDiagnosticAreaCategoryName);
                    urlTemplate = syteline_HOME_URL_GENERIC;
                }
            }
            return urlTemplate;
        }

        /// <summary>
        /// Looks the key up in order in the root web's AllProperties, the web application's
        /// Properties and the farm's Properties, and returns the first hit as a string. When
        /// several scopes define the key, the nearest one wins. The feature's parent site is read
        /// directly, not the SPSite opened in FeatureActivated.
        /// </summary>
        private string GetPropertyRecursive(string propertyName, SPFeatureReceiverProperties properties)
        {
            SPSite siteCollection = properties.Feature.Parent as SPSite;
            {
                if (siteCollection.RootWeb.AllProperties.ContainsKey(propertyName))
                {
                    return siteCollection.RootWeb.AllProperties[propertyName].ToString();
                }
                else if (siteCollection.WebApplication.Properties.ContainsKey(propertyName))
                {
                    return siteCollection.WebApplication.Properties[propertyName].ToString();
                }
                else if (siteCollection.WebApplication.Farm.Properties.ContainsKey(propertyName))
                {
                    return siteCollection.WebApplication.Farm.Properties[propertyName].ToString();
                }
            }

            // An empty string means no scope defines the key; GetDynamicUrl treats it like any
            // other value that is not "true".
            return string.Empty;
        }
    }
}
