/*
 * Seeds SharePoint lists for the System21 application when the feature is activated.
 * FeatureActivated first registers a diagnostics category and runs the base receiver. It then
 * opens the site collection the feature belongs to and, for the Applications, Application Views
 * and Language Fallback lists in turn, deletes every row whose LogicalID Prefix equals the
 * System21 prefix before adding fresh rows. Running activation again therefore replaces the rows
 * rather than piling up duplicates. Last, if a farm-level BI location is configured and the
 * Applications list already holds a workspace BI row, one deployment row is rewritten from that
 * location's host, port and scheme. Each step has its own try/catch, so a failure is logged and
 * the next step still runs.
 */
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.System21
{
    /// <summary>
    /// Defines the view information for an Application
    /// </summary>
    public struct ApplicationViewData
    {
        /// <summary>
        /// The fields are readonly, so a value can't change after construction; each instance
        /// becomes one row of the Application Views list, copied field by field in
        /// FeatureActivated.
        /// </summary>
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string ViewID;
        public readonly string URLTemplate;

        /// <summary>
        /// The parameter order is title, prefix, version, view ID, then URL template, which is the
        /// order used by the entries in ApplicationViewList.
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
    /// Defines the language fallback mapping information for an Application
    /// </summary>
    public struct ApplicationLanguageFallback
    {
        /// <summary>
        /// Each instance becomes one row of the Language Fallback list; the fields are readonly and
        /// are set only by the constructor.
        /// </summary>
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string LocaleIdentifier;
        public readonly string FallbackLanguageCode;

        /// <summary>
        /// The localIdentifier argument is stored in LocaleIdentifier, and fallbackLanguageCode is
        /// stored as the code written to the FallbackLanguageCode column.
        /// </summary>
        public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier,
            string fallbackLanguageCode)
        {
            Title = title;
            LogicalIDPrefix = logicalIDPrefix;
            ERPVersion = erpVersion;
            LocaleIdentifier = localIdentifier;
            FallbackLanguageCode = fallbackLanguageCode;
        }
    }

    /// <summary>
    /// Handles events that occur in the feature scope.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>
    [Guid("c6e42190-239c-423d-946e-2f7287821cd6")]
    public class DorverenSystem21EventReceiver : Core.CompanionFeatureReceiver
    {
        /// <summary>
        /// There are two view rows, Home and Documentation. The read-only wrapper stops code
        /// sharing this static from adding or removing entries. Their LogicalIDPrefix must stay
        /// equal to the prefix in the delete query of the views step; otherwise a later activation
        /// won't remove them and duplicates build up. The {Hostname}, {Port} and other placeholders
        /// are stored in the list as literal text and are not filled in here.
        /// </summary>
        static readonly IList<ApplicationViewData> ApplicationViewList =
            new ReadOnlyCollection<ApplicationViewData>(new[]
                                                            {
                                                                new ApplicationViewData("Dorveren System21 - Home", "lid://dorveren.s21", @"2.4", @"Home", @"{Hostname}:{Port}/{Context}/server/logon.xsp?dorverenMode=1&profile-id={TenantId}&environment={TenantId}&productVersion={ProductVersion}&logicalId={LogicalId}"),
                                                                new ApplicationViewData("Dorveren System21 - Documentation", "lid://dorveren.s21", @"2.4", @"Documentation", @"{Hostname}:{Port}/{Context}/server/doc-link.xsp?productVersion={ProductVersion}&logicalId={LogicalId}&languageCode={LanguageCode}")
                                                            });

        /// <summary>
        /// There is a single fallback row, with locale "*" and fallback code "EN". Its prefix must
        /// match the delete query of the fallback step for the same reason as the view rows.
        /// </summary>
        static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList =
            new ReadOnlyCollection<ApplicationLanguageFallback>(new[]
                                                                    {
                                                                        new ApplicationLanguageFallback(@"Dorveren System21 - Default", "lid://dorveren.s21", @"2.4", @"*", @"EN")
                                                                    });

        /// <summary>
        /// This is the category list handed to AddDiagnosticsArea. It holds the same name that
        /// forms the category part of System21DiagnosticAreaCategoryName, which every trace in this
        /// class uses.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.System21DiagnosticCategoryName};
        /// <summary>
        /// WebTitle, WebURL, WebDescription, WebTemplate, UseUniquePermissions and WebFeatureId
        /// override members of the base receiver. Nothing in this class reads them itself.
        /// </summary>
        public override string WebTitle
        {
            get { return Constants.System21SiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.System21SiteURL; }
        }

        /// <summary>
        /// The description reuses the localized site title, so the two always show the same text.
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.System21SiteTitle; }
        }

        public override string WebTemplate
        {
            // "STS" is the web template name handed to the base receiver.
            get { return "STS"; }
        }

        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        /// <summary>
        /// This returns the same GUID as Constants.System21WebFeatureId, read afresh on each call.
        /// </summary>
        public override Guid WebFeatureId
        {
            get { return Constants.System21WebFeatureId; }
        }

        /// <summary>
        /// Override the FeatureActivated event to perform special tasks at activation time.
        /// </summary>
        /// <param name="properties">The properties of the object.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The area and category are registered before any other work. The traces and
            // operations logs below all name this category, so it has to exist before they are
            // written.
            Logger.AddDiagnosticsArea(Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Monitorable);

            // The base activation runs outside every try block. An exception from it leaves this
            // method before any list is touched, whereas failures further down are only logged.
            base.FeatureActivated(properties);

            try
            {
                // The parent is cast with "as". If the feature's parent isn't an SPSite, the cast
                // yields null, reading .ID throws, and the outer catch logs it. The site is opened
                // again by ID inside a using block, so this instance is disposed when the steps
                // finish.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    //Add the entries to the Applications list.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationsListName + " for Dorveren System21 Application", 0,
                                                           TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                        // If the lookup gives null, the else branch logs an error and nothing is
                        // deleted or added. Any exception thrown here falls to the catch at the
                        // end of this step.
                        SPList appList = site.RootWeb.Lists[Core.Constants.ApplicationsListName];
                        {
                            if (appList != null)
                            {
                                //Delete records associated with S21 from the list, if present.

                                string queryXml = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.s21</Value></Eq></Where>";
                                // The CAML query is an exact text equality on LogicalID Prefix, so
                                // only rows whose prefix is exactly the System21 value are
                                // selected for deletion.
                                SPQuery query = new SPQuery();
                                {
                                    query.Query = queryXml;
                                }

                                SPListItemCollection itemsCollection = appList.GetItems(query);
                                // A null or empty result only writes a trace, and the method goes
                                // straight on to add the new row.
                                if (itemsCollection != null && itemsCollection.Count > 0)
                                {
                                    Logger.TraceToDeveloper(
                                        @"Deleting " + itemsCollection.Count +
                                        @" records for lid://dorveren.s21 in " + Core.Constants.ApplicationsListName, 0, TraceSeverity.Monitorable,
                                        Constants.System21DiagnosticAreaCategoryName);
                                    // All IDs are gathered first and the items are deleted in a
                                    // second loop. This way the query result isn't changed while
                                    // it is still being enumerated.
                                    List<int> itemIDCollection = new List<int>();
                                    foreach (SPListItem item in itemsCollection)
                                    {
                                        itemIDCollection.Add(item.ID);
                                    }

                                    foreach (int id in itemIDCollection)
                                    {
                                        // Each item is fetched again by ID from the list. A null
                                        // result is skipped, so an ID that no longer resolves
                                        // doesn't abort the remaining deletes.
                                        SPListItem itemToDelete = appList.GetItemById(id);
                                        if (itemToDelete != null)
                                        {
                                            itemToDelete.Delete();
                                        }
                                    }
                                    Logger.TraceToDeveloper(
                                        @"Successfully deleted " + itemsCollection.Count +
                                        @" records for lid://dorveren.s21 in " + Core.Constants.ApplicationsListName,
                                        0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }
                                else
                                {
                                    Logger.TraceToDeveloper(
                                        @"No existing records for lid://dorveren.s21 in "+Core.Constants.ApplicationsListName+@" while setting up Dorveren System21 Application. No records were deleted.", 0,
                                                           TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }

                                Logger.TraceToDeveloper(
                                    @"Adding a record for lid://dorveren.s21 in " + Core.Constants.ApplicationsListName, 0,
                                    TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);

                                // Exactly one Applications row is added for System21. Context is
                                // set to an empty string, and the three method columns take fixed
                                // values.
                                SPListItem lItem = appList.Items.Add();
                                lItem[@"Title"] = @"Dorveren System21";
                                lItem[@"LogicalID_x0020_Prefix"] = @"lid://dorveren.s21";
                                lItem[@"ERP_x0020_Version"] = @"2.4";
                                lItem[@"Context"] = @"";
                                lItem[@"DrillbackMethod"] = @"JavascriptMessage";
                                lItem[@"FavoritesMethod"] = @"JavascriptMessage";
                                lItem[@"NavigationMethod"] = @"UniqueIFrame";
                                lItem[@"App_x0020_Init_x0020_Message"] = @"Implicit";
                                // Update is what saves the new item. Without it, the row added
                                // above is never written to the list.
                                lItem.Update();

                                Logger.TraceToDeveloper(
                                    @"Successfully added a record for lid://dorveren.s21 in " + Core.Constants.ApplicationsListName,
                                    0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                            }
                            else
                            {
                                // A missing Applications list is logged to operations at Error
                                // level, and activation then moves on to the views step.
                                Logger.LogToOperations(
                                    @"Unable to find the List - " + Core.Constants.ApplicationsListName +
                                    @"while setting up Dorveren System21 Application. No records were added or deleted.", 0,
                                    EventSeverity.Error, Constants.System21DiagnosticAreaCategoryName);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // The exception is logged and swallowed, so a failure in the Applications
                        // step doesn't stop the views, fallback or BI steps.
                        Logger.LogToOperations(exception,
                            "Exception while updating the List - " + Core.Constants.ApplicationsListName +
                            " while setting up Dorveren System21 Application.", 0, EventSeverity.Error,
                            Constants.System21DiagnosticAreaCategoryName);
                    }

                    //Set up Application views
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationViewsListName + " for Dorveren System21 Application", 0,
                                                           TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                        // The views step repeats the delete-then-add pattern of the Applications
                        // step, against the Application Views list.
                        SPList viewsList = site.RootWeb.Lists[Core.Constants.ApplicationViewsListName];
                        {
                            if (viewsList != null)
                            {
                                //Delete records associated with S21 from the list, if present.
                                string queryXml = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.s21</Value></Eq></Where>";
                                // This is the same exact-match query on the System21 prefix as in
                                // the Applications step, so only rows seeded by this receiver are
                                // removed.
                                SPQuery query = new SPQuery();
                                {
                                    query.Query = queryXml;
                                }

                                SPListItemCollection itemsCollection = viewsList.GetItems(query);
                                if ((itemsCollection != null) && (itemsCollection.Count > 0))
                                {
                                    Logger.TraceToDeveloper(
                                        @"Deleting " + itemsCollection.Count +
                                        @" records for lid://dorveren.s21 in " + Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Monitorable,
                                        Constants.System21DiagnosticAreaCategoryName);

                                    // IDs are collected before deleting so that the query result
                                    // isn't changed while it is being enumerated.
                                    List<int> itemIDCollection = new List<int>();
                                    foreach (SPListItem item in itemsCollection)
                                    {
                                        itemIDCollection.Add(item.ID);
                                    }

                                    foreach (int id in itemIDCollection)
                                    {
                                        // Items are re-fetched by ID, and a null item is skipped
                                        // instead of ending the loop.
                                        SPListItem itemToDelete = viewsList.GetItemById(id);
                                        if (itemToDelete != null)
                                        {
                                            itemToDelete.Delete();
                                        }
                                    }
                                    Logger.TraceToDeveloper(
                                        @"Successfully deleted " + itemsCollection.Count +
                                        @" records for lid://dorveren.s21 in " + Core.Constants.ApplicationViewsListName,
                                        0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }
                                else
                                {
                                    Logger.TraceToDeveloper(
                                        @"No existing records for lid://dorveren.s21 in "+Core.Constants.ApplicationViewsListName+@" while setting up Dorveren System21 Application. No records were deleted.", 0,
                                                           TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }

                                //Add entries for Application Views

                                Logger.TraceToDeveloper(
                                    @"Adding records for lid://dorveren.s21 in " + Core.Constants.ApplicationViewsListName, 0,
                                    TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);

                                foreach (ApplicationViewData view in ApplicationViewList)
                                {
                                    SPListItem listItem = viewsList.Items.Add();
                                    listItem[@"Title"] = view.Title;
                                    listItem[@"LogicalID_x0020_Prefix"] = view.LogicalIDPrefix;
                                    listItem[@"ERP_x0020_Version"] = view.ERPVersion;
                                    listItem[@"View_x0020_ID"] = view.ViewID;
                                    listItem[@"URL_x0020_Template"] = view.URLTemplate;

                                    // Each row is saved on its own. If an Update fails partway
                                    // through, the rows already saved stay in the list, and the
                                    // catch below logs the error.
                                    listItem.Update();
                                }

                                // The count comes from the static table, not from the list itself,
                                // so with the current entries the trace reports 2.
                                Logger.TraceToDeveloper(
                                    @"Successfully added - " + ApplicationViewList.Count + @" records for lid://dorveren.s21 into " + Core.Constants.ApplicationViewsListName,
                                    0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                            }
                            else
                            {
                                // A missing views list is logged at Error level. The fallback step
                                // still runs afterwards.
                                Logger.LogToOperations(
                                    @"Unable to find the List - " + Core.Constants.ApplicationViewsListName + @" while setting up Dorveren System21 Application. No records were added or deleted.", 0,
                                    EventSeverity.Error, Constants.System21DiagnosticAreaCategoryName);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // This catch logs and swallows the exception, so the fallback and BI steps
                        // still run.
                        Logger.LogToOperations(exception,
                            "Exception while updating the List - " + Core.Constants.ApplicationViewsListName +
                            " while setting up Dorveren System21 Application.", 0, EventSeverity.Error,
                            Constants.System21DiagnosticAreaCategoryName);
                    }

                    //Set up Language Fallback mappings
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren System21 Application", 0,
                                                           TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                        // The fallback step uses the same delete-then-add pattern, against the
                        // list named by ApplicationLanguageFallbackViewName.
                        SPList languageFallbackList = site.RootWeb.Lists[Core.Constants.ApplicationLanguageFallbackViewName];
                        {
                            if (languageFallbackList != null)
                            {
                                //Delete records associated with S21 from the list, if present.

                                string queryXml = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.s21</Value></Eq></Where>";
                                // The query is an exact match on the System21 prefix, so fallback
                                // rows belonging to other applications are left alone.
                                SPQuery query = new SPQuery();
                                {
                                    query.Query = queryXml;
                                }

                                SPListItemCollection itemsCollection = languageFallbackList.GetItems(query);
                                if ((itemsCollection != null) && (itemsCollection.Count > 0))
                                {
                                    Logger.TraceToDeveloper(
                                        @"Deleting " + itemsCollection.Count +
                                        @" records for lid://dorveren.s21 in " + Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Monitorable,
                                        Constants.System21DiagnosticAreaCategoryName);

                                    // IDs are gathered first, then deleted in a second loop, so
                                    // the query result isn't modified while it is being
                                    // enumerated.
                                    List<int> itemIDCollection = new List<int>();
                                    foreach (SPListItem item in itemsCollection)
                                    {
                                        itemIDCollection.Add(item.ID);
                                    }

                                    foreach (int id in itemIDCollection)
                                    {
                                        // Items are re-fetched by ID, and null results are
                                        // skipped.
                                        SPListItem itemToDelete = languageFallbackList.GetItemById(id);
                                        if (itemToDelete != null)
                                        {
                                            itemToDelete.Delete();
                                        }
                                    }
                                    Logger.TraceToDeveloper(
                                        @"Successfully deleted " + itemsCollection.Count +
                                        @" records for lid://dorveren.s21 in " + Core.Constants.ApplicationLanguageFallbackViewName,
                                        0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }
                                else
                                {
                                    Logger.TraceToDeveloper(
                                        @"No existing records for lid://dorveren.s21 in " + Core.Constants.ApplicationLanguageFallbackViewName + @" while setting up Dorveren System21 Application. No records were deleted.", 0,
                                                           TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }

                                //Add entries for Language mappings

                                Logger.TraceToDeveloper(
                                    @"Adding records for lid://dorveren.s21 in " + Core.Constants.ApplicationLanguageFallbackViewName, 0,
                                    TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);

                                // One row is added per fallback entry. With the current table that
                                // is a single row mapping locale "*" to language "EN".
                                foreach (ApplicationLanguageFallback fallback in ApplicationLanguageFallbackList)
                                {
                                    SPListItem listItem = languageFallbackList.Items.Add();
                                    listItem[@"Title"] = fallback.Title;
                                    listItem[@"LogicalID_x0020_Prefix"] = fallback.LogicalIDPrefix;
                                    listItem[@"ERP_x0020_Version"] = fallback.ERPVersion;
                                    listItem[@"LocaleIdentifier"] = fallback.LocaleIdentifier;
                                    listItem[@"FallbackLanguageCode"] = fallback.FallbackLanguageCode;

                                    // Update saves the row. Without it, the added item isn't
                                    // written.
                                    listItem.Update();
                                }

                                Logger.TraceToDeveloper(
                                    @"Successfully added - " + ApplicationLanguageFallbackList.Count + @" records for lid://dorveren.s21 into " + Core.Constants.ApplicationLanguageFallbackViewName,
                                    0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.LogToOperations(
                                    @"Unable to find the List - " + Core.Constants.ApplicationLanguageFallbackViewName + @" while setting up Dorveren System21 Application. No records were added or deleted.", 0,
                                    EventSeverity.Error, Constants.System21DiagnosticAreaCategoryName);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Exceptions from the fallback step are logged and swallowed, so the BI
                        // step still runs.
                        Logger.LogToOperations(exception,
                            "Exception while updating the List - " + Core.Constants.ApplicationLanguageFallbackViewName +
                            " while setting up Dorveren System21 Application.", 0, EventSeverity.Error,
                            Constants.System21DiagnosticAreaCategoryName);
                    }

                    // Add workspace BI entires to the deployment list
                    try
                    {

                        // The location is read under the BI farm-property key. If it is null or
                        // empty, the whole BI step is skipped without writing any log.
                        string configLocation = Core.Utilities.GetPropertyRecursive(Constants.System21BIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(configLocation))
                        {
                            // The Applications list is looked up again here. If it is null, the
                            // check below returns false and no deployment row is written.
                            SPList appList = site.RootWeb.Lists[Core.Constants.ApplicationsListName];
                            bool exists = CheckIfWorkspaceBIEntryExistsInAppList(appList);

                            if (exists)
                            {
                                // The constructor throws for a string that isn't a valid absolute
                                // URI, and the catch of this step logs it. Nothing is deleted or
                                // added in that case.
                                Uri uri = new Uri(configLocation);
                                string hostname = uri.Host;
                                // Uri.Port returns the scheme's default port when the location
                                // gives none. For example, an https location without an explicit
                                // port yields "443", and an http one yields "80".
                                string port = uri.Port.ToString();
                                // Uri.Scheme is already a string, and it is compared in upper case
                                // below, so "https" and "HTTPS" give the same result.
                                string schema = uri.Scheme.ToString();

                                SPList appDeploymentList = site.RootWeb.Lists[Core.Constants.ApplicationDeploymentListName];
                                // If the deployment list is null, the step ends silently without a
                                // log entry.
                                if (appDeploymentList != null)
                                {
                                    //delete any entry already existing.
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.System21BIConfigurationFarmProperty, @"lid://dorveren.workspacebi.System21");

                                    SPListItem listItem = appDeploymentList.Items.Add();
                                    listItem[@"Title"] = @"Dorveren Workspace BI - System21";
                                    // ContentTypeId, Context and TenantId are written as empty
                                    // strings. Only host, port, HTTPS flag, version and logical ID
                                    // carry values taken from the configuration or from constants.
                                    listItem[@"ContentTypeId"] = string.Empty;
                                    listItem[@"ERP_x0020_Version"] = Core.Constants.DorverenInContextBIVersion;
                                    listItem[@"Logical_x0020_ID"] = Constants.System21BIConfigurationFarmProperty;
                                    // A new GUID wrapped in braces is generated on every
                                    // activation, so this column differs each time the row is
                                    // recreated.
                                    listItem[@"DorverenSiteLookup"] = @"{" + Guid.NewGuid() + @"}";
                                    listItem["Hostname"] = hostname;
                                    listItem["Port"] = port;
                                    listItem["Context"] = string.Empty;
                                    listItem["TenantId"] = string.Empty;
                                    // The flag is true only when the scheme is https, whatever its
                                    // case. Every other scheme, such as http, stores false.
                                    listItem["Use_x0020_HTTPS"] = (schema.ToUpper().Equals("HTTPS") ? true : false);
                                    listItem.Update();

                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.System21BIConfigurationFarmProperty + " in " + Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Monitorable, Constants.System21DiagnosticAreaCategoryName);
                                }
                            }
                        }

                    }
                    catch (Exception exception)
                    {
                        // This catch covers a bad URI, list lookups and the delete helper, logging
                        // them at Error level without stopping activation.
                        Logger.LogToOperations(exception,
                            "Exception while updating the List - " + Core.Constants.ApplicationDeploymentListName +
                            " while setting up Dorveren System21 Application.", 0, EventSeverity.Error,
                            Constants.System21DiagnosticAreaCategoryName);
                    }
                }
            }
            catch (Exception exception)
            {
                // The outer catch handles failures that the inner steps don't catch, such as the
                // parent cast, opening the SPSite, or disposing it. It logs them instead of
                // letting them propagate.
                Logger.LogToOperations(exception,
                   "Exception while updating the Lists - " + Core.Constants.ApplicationViewsListName + ", " +
                   Core.Constants.ApplicationsListName + ", and " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren System21 Application.", 0,
                   EventSeverity.Error, Constants.System21DiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// The result is true only when the list is non-null and the query finds at least one row.
        /// A null list, a null result or zero rows all give false.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool returnValue = false;
            if (appList != null)
            {
                SPQuery query = new SPQuery();
                {
                    query.Query = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                }

                SPListItemCollection itemsCollection = appList.GetItems(query);
                if (itemsCollection == null || itemsCollection.Count <= 0)
                {
                    returnValue = false;
                }
                else
                {
                    returnValue = true;
                }

            }

            return returnValue;
        }

        /// <summary>
        /// The helper removes every row whose Logical ID equals either argument, combining the two
        /// Eq clauses with Or. Both values are passed through SecurityElement.Escape before being
        /// placed in the CAML, so characters such as &amp; and &lt; become XML entities. For
        /// example, "a&amp;b" becomes "a&amp;amp;b", and the query XML stays well formed.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, String logicalId, String oldLogicalIdPrefix)
        {
            SPQuery query = new SPQuery();
            query.Query = @"<Where><Or><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + @"</Value></Eq><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(oldLogicalIdPrefix) + @"</Value></Eq></Or></Where>";
            SPListItemCollection collection = appDeploymentList.GetItems(query);

            // A null or empty result returns without deleting anything.
            if (collection != null)
            {
                if (collection.Count <= 0)
                {
                    return;
                }

                // The IDs are captured first so that deletion never runs while the query result is
                // being enumerated.
                List<int> itemIDCollection = new List<int>();

                foreach (SPListItem item in collection)
                {
                    itemIDCollection.Add(item.ID);
                }

                foreach (int id in itemIDCollection)
                {
                    // Each row is re-fetched by ID and deleted. A null item is skipped, and the
                    // loop goes on with the remaining IDs.
                    SPListItem textItem = appDeploymentList.GetItemById(id);
                    if (textItem != null)
                    {
                        textItem.Delete();
                    }
                }
            }
        }
    }
}
