using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using System.Runtime.InteropServices;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CertificationManager
{
    /// <summary>
    /// Gives the receiver class a fixed GUID, so its type identity stays the same from build to
    /// build.
    /// </summary>
    [Guid("76334c41-af02-4711-a1bc-41ab1fd612b4")]
    public class VelriTorrtificationManagerEventReceiver : CompanionFeatureReceiver
    {
        #region Struct

        /// <summary>
        /// Application View data object containing the values for the Application View (List) entry for the Dorveren CertificationManager Application.
        /// </summary>
        public struct ApplicationViewData
        {
            /// <summary>
            /// Title for the Application View.
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Logical ID Prefix unique identifier for a Partner Application.
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// ERP Version Identifier for a Underlying ERP System of the Partner Application.
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Analytics / Workspace Application's View ID
            /// </summary>
            public readonly string ViewID;

            /// <summary>
            /// URLTemplate used to update URLs
            /// </summary>
            public readonly string URLTemplate;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="title">Title for the Application View</param>
            /// <param name="logicalIDPrefix">Logical ID Prefix unique identifier for a Partner Application</param>
            /// <param name="erpVersion">ERP Version Identifier for a Underlying ERP System of the Partner Application</param>
            /// <param name="viewID">Analytics / Workspace Application's View ID</param>
            /// <param name="urlTemplate">URLTemplate used to update URLs</param>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                // The fields are readonly, so this constructor is the only place they are set; the
                // entries in the static collection below cannot be changed after the type is
                // initialized. Each field is written unchanged to the column of the same meaning
                // in the application views list.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.ViewID = viewID;
                this.URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// Application Language Fallback data object to be inserted to the Application Language Fallback (list) 
        /// for the Dorveren CertificationManager Application.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            /// <summary>
            /// Title for the Application View.
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Logical ID Prefix unique identifier for a Partner Application.
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// ERP Version Identifier for a Underlying ERP System of the Partner Application.
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Locale Identifier
            /// </summary>
            public readonly string LocaleIdentifier;

            /// <summary>
            /// Fallback Language Code
            /// </summary>
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="title">Title for the Application View.</param>
            /// <param name="logicalIDPrefix">Logical ID Prefix unique identifier for a Partner Application.</param>
            /// <param name="erpVersion">ERP Version Identifier for a Underlying ERP System of the Partner Application.</param>
            /// <param name="localIdentifier">Locale Identifier</param>
            /// <param name="fallbackLanguageCode">Fallback Language Code</param>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                // Same pattern as the view data: readonly fields set once here. Each field maps to
                // one column of the language fallback list.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.LocaleIdentifier = localIdentifier;
                this.FallbackLanguageCode = fallbackLanguageCode;
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Collection of the Application View entries to be added the the Application View (List) 
        /// for the Dorveren CertificationManager Application.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>(new ApplicationViewData[]
        {
            new ApplicationViewData(@"Dorveren Certification Manager version 10.0 - Home", @"lid://dorveren.certificationmanager", @"10.0", @"Home", @"{Hostname}:{Port}/{Context}/certificationmanager/Login.aspx?isworkspace=1")
        });

        /// <summary>
        /// Collection of the Application Language Fallback to be added the the Application View (List) 
        /// for the Dorveren CertificationManager Application.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(new ApplicationLanguageFallback[]
        {
            new ApplicationLanguageFallback(@"Dorveren Certification Manager version 10.0", @"lid://dorveren.certificationmanager", @"10.0", @"*", @"EN")
        });

        /// <summary>
        /// Diagnostic Categories to write to diagnostic logs
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
        {
            Constants.CertificationManagerDiagnosticCategoryName
        };
        #endregion
        #region Properties

        /// <summary>
        /// Get the Title for the Dorveren CertificationManager Web / Site
        /// </summary>
        public override string WebTitle
        {
            // Overrides a base receiver member; the value is looked up from localized resources on
            // every read, so it follows the resource file rather than a fixed string.
            get
            {
                return Constants.CertificationManagerSiteTitle;
            }
        }

        /// <summary>
        /// Get the URL for the Dorveren CertificationManager Web / Site 
        /// </summary>
        public override string WebURL
        {
            get
            {
                // Relative URL of the web under the site collection; it is the same literal that
                // the constants class returns for the application name.
                return Constants.CertificationManagerSiteURL;
            }
        }

        /// <summary>
        /// Get the Description for the Dorveren CertificationManager Web / Site
        /// </summary>
        public override string WebDescription
        {
            get
            {
                // The description reuses the localized site title, so both values change together.
                return Constants.CertificationManagerSiteTitle;
            }
        }

        /// <summary>
        /// Get the Web Template to use while creating new Web
        /// </summary>
        public override string WebTemplate
        {
            get
            {
                // STS is SharePoint's standard team site template, so the web is created from it.
                return @"STS";
            }
        }

        /// <summary>
        /// Gets value whether the site has unique permissions or not
        /// </summary>
        /// <remarks>
        /// This should return to true in case of a new site. The CompanionFeatureReceiver should manage permissions.
        /// </remarks>
        public override bool UseUniquePermissions
        {
            get
            {
                // Always true, so the web gets its own permissions instead of inheriting the
                // parent's.
                return true;
            }
        }

        /// <summary>
        /// Get the Web Feature ID
        /// </summary>
        public override System.Guid WebFeatureId
        {
            // A new Guid is built from the same literal on each read, so every caller gets an
            // equal value.
            get { return Constants.CertificationManagerWebFeatureId; }
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Activate the feature
        /// </summary>
        /// <param name="properties">Feature receiver properties</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            //Initialize Feature Diagnostic Categories
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, Microsoft.SharePoint.Administration.EventSeverity.Error, Microsoft.SharePoint.Administration.TraceSeverity.Medium);

            // The base activation runs after the diagnostic category is registered, so the
            // category already exists for any logging done from here on.
            base.FeatureActivated(properties);

            // The three helpers catch and log their own exceptions, so this catch mostly handles
            // failures in opening the site itself, for example when the feature's parent is not an
            // SPSite and the ID lookup throws.
            try
            {
                // A separate SPSite is opened from the parent's ID, so the using block can dispose
                // it without touching the instance the feature hands in.
                using (SPSite currSite = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // Applications list first, then the view and fallback lists, then the
                    // deployment list. The deployment step only looks for the workspace BI row,
                    // which the first step never deletes.
                    this.ReplaceAppList(currSite);
                    this.ReplaceAppViewList(currSite);
                    this.AddToApplicationDeploymentList(currSite);
                }
            }
            catch (Exception)
            {
                // Logged as an operations error with event ID 0; activation still completes
                // because the exception is not rethrown.
                Logger.LogToOperations("Exception in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren CertificationManager Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Replaces the Certification Manager entry in applications list
        /// </summary>
        /// <param name="currSite"></param>
        private void ReplaceAppList(SPSite currSite)
        {
            string listName = Dorveren.CompanyOn.Core.Constants.ApplicationsListName;

            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren CertificationManager Application", 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);

                // The list is looked up by title on the root web. A lookup that throws instead of
                // returning null lands in the catch block at the end of this method.
                SPList appList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];

                // When the list is missing, nothing is deleted or added and only an operations
                // error is written.
                if (appList != null)
                {
                    SPQuery query = new SPQuery();
                    string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.certificationmanager</Value></Eq></Where>";
                    query.Query = queryString;
                    SPListItemCollection items = appList.GetItems(query);

                    // Zero matches is not an error: it is only traced, and the new row is still
                    // added below.
                    if (items == null || items.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren CertificationManager Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);

                        // IDs are copied first so no row is deleted while the query result is
                        // still being enumerated.
                        List<int> itemIds = new List<int>();

                        foreach (SPListItem item in items)
                        {
                            itemIds.Add(item.ID);
                        }

                        // Deleting Existing Application
                        foreach (int id in itemIds)
                        {
                            // Each row is fetched again by ID and deleted on its own.
                            SPListItem existingItem = appList.GetItemById(id);
                            if (existingItem != null)
                            {
                                existingItem.Delete();
                            }
                        }
                        // The count comes from the collection read before deleting, so it reports
                        // how many rows matched, for example 2 if two old rows existed.
                        Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                    }
                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);

                    SPListItem appListNewItem;

                    // Dorveren CertificationManager App.

                    appListNewItem = appList.Items.Add();

                    // Exactly one row is written, with fixed values. Context is left empty, and
                    // the drillback, favorites and navigation methods and the init message are
                    // stored as the literal strings given here.
                    appListNewItem["Title"] = @"Dorveren Certification Manager version 10.0";
                    appListNewItem["LogicalID_x0020_Prefix"] = @"lid://dorveren.certificationmanager";
                    appListNewItem["ERP_x0020_Version"] = @"10.0";
                    appListNewItem["Context"] = string.Empty;
                    appListNewItem["DrillbackMethod"] = @"JavascriptMessage";
                    appListNewItem["FavoritesMethod"] = @"JavascriptMessage";
                    appListNewItem["NavigationMethod"] = @"UniqueIFrame";
                    appListNewItem["App_x0020_Init_x0020_Message"] = @"Implicit";
                    // Nothing is saved to the list until Update is called; if it throws, the old
                    // rows are already gone and the catch below only logs the exception.
                    appListNewItem.Update();
                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                }
                else
                {
                    // Unlike the catch blocks, this message goes to the operations log without an
                    // exception object.
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren CertificationManager Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticCategoryName);
                }
            }
            catch (Exception e)
            {
                // The exception is logged with its details and swallowed, so FeatureActivated goes
                // on to the next list.
                Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren CertificationManager Application.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Replaces the Certification Manager entries in Application View and Application Language Fallback lists
        /// </summary>
        /// <param name="currSite"></param>
        private void ReplaceAppViewList(SPSite currSite)
        {
            string listName = Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName;

            Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren CertificationManager Application", 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticCategoryName);

            try
            {
                // Same lookup pattern as the applications list, but here a missing list ends the
                // whole method through the return below.
                SPList viewList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                if (viewList == null)
                {
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren CertificationManager Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticCategoryName);
                    // This return leaves the method, so the language fallback block further down
                    // is also skipped when the view list is missing.
                    return;
                }

                // Same filter as in the applications list: exact match on the logical ID prefix.
                SPQuery query = new SPQuery();
                string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.certificationmanager</Value></Eq></Where>";
                query.Query = queryString;
                SPListItemCollection items = viewList.GetItems(query);

                if (items == null || items.Count <= 0)
                {
                    Logger.TraceToDeveloper("No existing records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren CertificationManager Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                    // IDs are gathered before any delete so the enumeration is not disturbed, then
                    // each row is looked up again by ID.
                    List<int> itemIds = new List<int>();
                    foreach (SPListItem item in items)
                    {
                        itemIds.Add(item.ID);
                    }
                    // Deleting Existing Views
                    foreach (int id in itemIds)
                    {
                        SPListItem existingItem = viewList.GetItemById(id);
                        if (existingItem != null)
                        {
                            existingItem.Delete();
                        }
                    }
                    Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                }

                // Rows are added whether or not any were deleted, so a first activation and a
                // repeated one both end with the same set.
                Logger.TraceToDeveloper("Adding records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                // One row is added per entry of the static collection; it holds one entry, so one
                // view row is written.
                foreach (ApplicationViewData applicationView in VelriTorrtificationManagerEventReceiver.ApplicationViewList)
                {
                    SPListItem viewListNewItem = viewList.Items.Add();
                    viewListNewItem["Title"] = applicationView.Title;
                    viewListNewItem["LogicalID_x0020_Prefix"] = applicationView.LogicalIDPrefix;
                    viewListNewItem["ERP_x0020_Version"] = applicationView.ERPVersion;
                    // The URL template is stored exactly as given, with {Hostname}, {Port} and
                    // {Context} placeholders left in the text; nothing in this method fills them
                    // in.
                    viewListNewItem["View_x0020_ID"] = applicationView.ViewID;
                    viewListNewItem["URL_x0020_Template"] = applicationView.URLTemplate;
                    viewListNewItem.Update();
                }
                Logger.TraceToDeveloper("Successfully added records for lid://dorveren.certificationmanager into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
            }
            catch (Exception)
            {
                // Any exception in the view block is swallowed here, so control still reaches the
                // language fallback block.
                Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren CertificationManager Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticCategoryName);
            }

            // A separate try, so a failure in the view list above does not prevent the fallback
            // rows from being replaced.
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren CertificationManager Application", 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);

                // A null result only logs an error; an exception from the lookup is caught at the
                // end of this block.
                SPList languageFallbackList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];
                if (languageFallbackList != null)
                {
                    // Same delete-then-add sequence as for the view list, filtered on the same
                    // logical ID prefix.
                    SPQuery query = new SPQuery();

                    string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.certificationmanager</Value></Eq></Where>";
                    query.Query = queryString;

                    SPListItemCollection items = languageFallbackList.GetItems(query);

                    if (items == null || items.Count <= 0)
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren CertificationManager Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + items.Count + " records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                        List<int> itemIds = new List<int>();
                        foreach (SPListItem item in items)
                        {
                            itemIds.Add(item.ID);
                        }
                        // Deleting Existing Language Fallbacks
                        foreach (int id in itemIds)
                        {
                            SPListItem existingItem = languageFallbackList.GetItemById(id);
                            if (existingItem != null)
                            {
                                existingItem.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + items.Count + " records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.certificationmanager in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                    // One row per entry of the static fallback collection, which holds one entry.
                    foreach (ApplicationLanguageFallback applicationLanguageFallback in VelriTorrtificationManagerEventReceiver.ApplicationLanguageFallbackList)
                    {
                        SPListItem languageFallback = languageFallbackList.Items.Add();
                        languageFallback["Title"] = applicationLanguageFallback.Title;
                        languageFallback["LogicalID_x0020_Prefix"] = applicationLanguageFallback.LogicalIDPrefix;
                        languageFallback["ERP_x0020_Version"] = applicationLanguageFallback.ERPVersion;
                        // The single entry stores "*" as locale identifier and "EN" as fallback
                        // code, written as is.
                        languageFallback["LocaleIdentifier"] = applicationLanguageFallback.LocaleIdentifier;
                        languageFallback["FallbackLanguageCode"] = applicationLanguageFallback.FallbackLanguageCode;
                        languageFallback.Update();
                    }
                    // The number in this message comes from the view collection; both collections
                    // hold one entry, so it reads 1.
                    Logger.TraceToDeveloper("Successfully added - " + VelriTorrtificationManagerEventReceiver.ApplicationViewList.Count + " records for lid://dorveren.certificationmanager into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren CertificationManager Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticAreaCategoryName);
                }
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren CertificationManager Application.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Adds Certification Manager entry in the application deployment list
        /// </summary>
        /// <param name="currentSite"></param>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // Reads a configuration value stored under the logical ID key from the constants
                // class.
                string workspace_BI = Utilities.GetPropertyRecursive(Constants.CertificationManagerConfigurationFarmProperty);

                // When the value is null or empty the whole method does nothing: no deployment row
                // is deleted or added.
                if (!string.IsNullOrEmpty(workspace_BI))
                {
                    SPList appList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                    // The deployment row is written only when the applications list already holds
                    // a workspace BI row; a null list makes that check false, so nothing happens.
                    bool workspaceBIEntryExists = CheckIfWorkspaceBIEntryExistsInAppList(appList);

                    if (workspaceBIEntryExists)
                    {
                        // The configured value must be an absolute URI; otherwise the constructor
                        // throws and the catch below logs it. For an https value with port 8443,
                        // hostName is the host part, hostPort is "8443" and protocolScheme is
                        // "https". With no explicit port, Uri reports the scheme's default, 443
                        // for https or 80 for http.
                        Uri uriBasedOnInContextBI = new Uri(workspace_BI);
                        String hostName = uriBasedOnInContextBI.Host;
                        String hostPort = uriBasedOnInContextBI.Port.ToString();
                        String protocolScheme = uriBasedOnInContextBI.Scheme.ToString();

                        // If this list is not found by title, no row is deleted or added.
                        SPList applicationDeploymentList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                        if (applicationDeploymentList != null)
                        {
                            // Rows with the same logical ID are deleted first, so repeated
                            // activation leaves one deployment row for this application.
                            DeleteExistingDeploymentListEnteries(applicationDeploymentList, Constants.CertificationManagerConfigurationFarmProperty);
                            SPListItem deploymentListNewItem;

                            // Dorveren CertificationManager Application Deployment Entry.
                            deploymentListNewItem = applicationDeploymentList.Items.Add();
                            deploymentListNewItem["Title"] = @"Dorveren Workspace BI - CertificationManager";
                            deploymentListNewItem["ContentTypeId"] = String.Empty;
                            deploymentListNewItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                            deploymentListNewItem["Logical_x0020_ID"] = Constants.CertificationManagerConfigurationFarmProperty;
                            // A new braced GUID is made on every activation, so the replacement
                            // row never carries the old row's value.
                            deploymentListNewItem["DorverenSiteLookup"] = @"{" + Guid.NewGuid().ToString() + @"}";
                            deploymentListNewItem["Hostname"] = hostName;
                            deploymentListNewItem["Port"] = hostPort;
                            deploymentListNewItem["Context"] = String.Empty;
                            deploymentListNewItem["TenantId"] = String.Empty;
                            // Uri.Scheme comes back in lower case, so upper-casing it and
                            // comparing with HTTPS is true for https values and false for http and
                            // any other scheme.
                            deploymentListNewItem["Use_x0020_HTTPS"] = protocolScheme.ToUpper().Equals(@"HTTPS") ? true : false;

                            // The row is saved only here; if Update throws, the old rows are
                            // already deleted and the catch only logs it.
                            deploymentListNewItem.Update();

                            Logger.TraceToDeveloper("Successfully added records for " + Constants.CertificationManagerConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.CertificationManagerDiagnosticAreaCategoryName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren CertificationManager Application.", 0, EventSeverity.Error, Constants.CertificationManagerDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Checks if Workspace BI entry exists or not in the Application List
        /// </summary>
        /// <param name="appList"></param>
        /// <returns></returns>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // Stays false when the list is null, so a missing list reads the same as a list
            // without the entry.
            bool exists = false;

            if (appList != null)
            {
                SPQuery query = new SPQuery();
                string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = queryString;
                SPListItemCollection items = appList.GetItems(query);

                if (items == null || items.Count <= 0)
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
        /// Deletes existing entries with the given Logical ID from the Application Deployment List
        /// </summary>
        /// <param name="appDeploymentList"></param>
        /// <param name="logicalId"></param>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();

            // SecurityElement.Escape replaces XML special characters such as < and & in the
            // logical ID, so the value stays text inside the CAML query; the constant used here
            // contains none of them and passes through unchanged.
            string queryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = queryString;

            SPListItemCollection items = appDeploymentList.GetItems(query);

            // A null result and an empty result both leave the list untouched; only a non-empty
            // result goes on to deletion.
            if (items != null)
            {
                if (items.Count <= 0)
                {
                    return;
                }

                // IDs are collected first and each row is fetched again by ID before deletion, so
                // the query result is not changed while it is being enumerated.
                List<int> itemIds = new List<int>();

                foreach (SPListItem item in items)
                {
                    itemIds.Add(item.ID);
                }

                foreach (int id in itemIds)
                {
                    SPListItem existingItem = appDeploymentList.GetItemById(id);
                    if (existingItem != null)
                    {
                        existingItem.Delete();
                    }
                }
            }
        }


        #endregion

    }
}
