namespace Dorveren.CPM
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Dorveren.CompanyOn.Core;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Security;
    using CompanyOnConstants = Dorveren.CompanyOn.Core.Constants;
    #endregion

    /// <summary>
    /// A fixed GuidAttribute gives this receiver class a stable type GUID; changing the string
    /// changes the GUID reported for the type.
    /// </summary>
    [Guid("5d40293d-f458-47e8-bc89-b1fad44b6bb2")]
    public class DorverenCPMEventReceiver: CompanionFeatureReceiver
    {
        /// <summary>
        /// Immutable row for one entry of the application views list. FeatureActivated copies each
        /// field into the matching column, for instance ViewID into View_x0020_ID and URLTemplate
        /// into URL_x0020_Template.
        /// </summary>
        public struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;

            /// <summary>
            /// Assigns every readonly field, as a struct constructor must before it returns; the
            /// arguments are stored as given, with no checks for null or empty values.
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
        /// Immutable row for the language fallback list. FeatureActivated writes LocaleIdentifier
        /// and FallbackLanguageCode into columns of the same names, next to the title, prefix and
        /// version columns.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The localIdentifier parameter feeds the LocaleIdentifier field; like the other
            /// arguments it is stored unchecked.
            /// </summary>
            public ApplicationLanguageFallback(
                string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.LocaleIdentifier = localIdentifier;
                this.FallbackLanguageCode = fallbackLanguageCode;
            }
        }

        public struct ApplicationVersionCompatibilities
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string BackwardCompatibilityVersion;

            public ApplicationVersionCompatibilities(
                string title, string logicalIDPrefix, string erpVersion, string backwardCompatibilityVersion)
            {
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.BackwardCompatibilityVersion = backwardCompatibilityVersion;
            }
        }

        /// <summary>
        /// Holds exactly one view row, so the views step adds one item per activation. Because it
        /// is wrapped in a ReadOnlyCollection, Add or Remove called through this IList throws
        /// NotSupportedException, and the set of rows changes only where it is declared. The tokens
        /// {Hostname}, {Port} and {Context} are kept as literal text here; they share names with
        /// columns that the deployment step writes.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList = new ReadOnlyCollection<ApplicationViewData>(
            new[]
                {
                    new ApplicationViewData(
                        "Dorveren CPM 10.3.2 - Home", "lid://dorveren.cpm", "10.3.2", "Home", "{Hostname}:{Port}/{Context}")
                });

        private static readonly IList<ApplicationLanguageFallback> langaugeFallBackList = new ReadOnlyCollection<ApplicationLanguageFallback>(
            new[]
                {
                    new ApplicationLanguageFallback(
                        "Dorveren Corporate Performance Management 10.3.2 - default", "lid://dorveren.cpm", "10.3.2", "*", "EN") 
                });

        /// <summary>
        /// Static Maintenance Report Diagnostic categories/>
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
        { 
            Constants.CPMDiagnosticCategoryName
        };
               
        /// <summary>
        /// Gets Web title which will be used when activating web feature
        /// </summary>
        public override string WebTitle
        {
            // Title and description both return Constants.CPMSiteTitle, which looks up the
            // Site_Title resource of Dorveren.CPM on every read.
            get { return Constants.CPMSiteTitle; }
        }

        /// <summary>
        /// Gets Web URL which will be used when activating web feature. This is the relative path be appended to site URL as web URL
        /// This should be unique for all site collections in a web application-One way to ensure uniqueness it to use lower case dorveren plus application name
        /// </summary>
        public override string WebURL
        {
            // Returns the fixed relative segment from Constants.CPMSiteURL; the same value is
            // returned on every read, whatever the site collection.
            get { return Constants.CPMSiteURL; }
        }

        /// <summary>
        /// Gets Web description which will be used when activating web feature
        /// </summary>
        public override string WebDescription
        {
            get { return Constants.CPMSiteTitle; }
        }

        /// <summary>
        /// Gets Web template which will be used when activating web feature
        /// </summary>
        public override string WebTemplate
        {
            // STS is the name of the standard SharePoint team site template.
            get { return "STS"; }
        }

        /// <summary>
        /// Gets a value indicating whether to use unique permissions or same as Dorveren Landing site
        /// </summary>
        public override bool UseUniquePermissions
        {
            get { return true; }
        }

        /// <summary>
        /// Gets Application ID. This is used when sharepoint creates Sub site.
        /// </summary>
        public override Guid WebFeatureId
        {
            // Constants builds this GUID from its string on every read, so each call returns a new
            // but equal Guid value.
            get { return Constants.CPMWebFeatureId; }
        }

        /// <summary>
        /// The feature activated.
        /// </summary>
        /// <param name="properties">
        /// The properties.
        /// </param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registers the CPM category under the shared logging area before anything else runs,
            // with EventSeverity.Error and TraceSeverity.Medium as its levels. All later log calls
            // in this method pass Constants.CPMDiagnosticAreaCategoryName, which is that area
            // name, a slash and the CPM category name.
            Logger.AddDiagnosticsArea(
                CompanyOnConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            // Call base implementation
            base.FeatureActivated(properties);

            // Outer guard. It catches only what the inner blocks don't, such as failing to open
            // the site, because each of the four list steps below has its own catch.
            try
            {
                // Feature.Parent is cast with as, so a parent that isn't an SPSite gives null, and
                // the .ID access then throws into the outer catch. The SPSite opened again from
                // that ID is disposed by the using block after all four steps finish.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // Update- ApplicationsList
                    try
                    {
                        Logger.TraceToDeveloper(
                            "Updating the List - " + CompanyOnConstants.ApplicationsListName + "for Dorveren CPM Application", 
                            0, 
                            TraceSeverity.Medium, 
                            Constants.CPMDiagnosticAreaCategoryName);
                        // Lists are looked up by name in the root web. An exception from the
                        // lookup goes to this block's catch, and a null result goes to the else
                        // branch, which logs to operations and skips both the deletion and the
                        // add.
                        SPList applicationsList = site.RootWeb.Lists[CompanyOnConstants.ApplicationsListName];
                        if (applicationsList != null)
                        {
                            SPQuery deletionQuery = new SPQuery();
                            string queryString = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.cpm</Value></Eq></Where>";
                            deletionQuery.Query = queryString;
                            SPListItemCollection existingItems = applicationsList.GetItems(deletionQuery);
                            // A null or empty result means there is nothing to delete, but the add
                            // below still runs, so a first activation creates one row.
                            if (existingItems == null || existingItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper(
                                    @"No existing records for lid://dorveren.cpm in " + CompanyOnConstants.ApplicationsListName
                                    + @" while setting up Dorveren CPM Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + existingItems.Count + @" records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);

                                // To avoid Collection was modified exception
                                List<int> idList = new List<int>();
                                // IDs are copied out of the query result first; each item is then
                                // loaded again with GetItemById and deleted. For example, two
                                // earlier rows with IDs 4 and 9 give idList [4, 9], both are
                                // deleted, and one new row is added below.
                                foreach (SPListItem item in existingItems)
                                {
                                    idList.Add(item.ID);
                                }

                                foreach (int itemId in idList)
                                {
                                    SPListItem item = applicationsList.GetItemById(itemId);
                                    // A row that can no longer be loaded is skipped, so the loop
                                    // goes on to the remaining IDs.
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + existingItems.Count + @" records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper(
                                @"Adding a record for lid://dorveren.cpm in " + CompanyOnConstants.ApplicationsListName, 
                                0, 
                                TraceSeverity.Medium, 
                                Constants.CPMDiagnosticAreaCategoryName);
                            // Added after the deletions, so when they succeed the list ends with a
                            // single CPM row per activation. Fields are set by internal column
                            // name and are saved only when Update is called.
                            SPListItem dorverenCPMAppSettings = applicationsList.Items.Add();
                            dorverenCPMAppSettings["Title"] = @"Dorveren CPM";
                            dorverenCPMAppSettings["LogicalID_x0020_Prefix"] = @"lid://dorveren.cpm";
                            dorverenCPMAppSettings["ERP_x0020_Version"] = @"10.3.2";
                            // Context, DrillbackMethod, FavoritesMethod, NavigationMethod and
                            // App_x0020_Init_x0020_Message are fixed literals. Because the old row
                            // is always removed first, a change here is written by the next
                            // activation.
                            dorverenCPMAppSettings["Context"] = @"CPMNavigation";
                            dorverenCPMAppSettings["DrillbackMethod"] = @"JavascriptMessage";
                            dorverenCPMAppSettings["FavoritesMethod"] = @"JavascriptMessage";
                            dorverenCPMAppSettings["NavigationMethod"] = @"UniqueIFrame";
                            dorverenCPMAppSettings["App_x0020_Init_x0020_Message"] = @"Implicit";
                            // Commits the new item. If this throws, the catch below logs it and
                            // the views step still runs.
                            dorverenCPMAppSettings.Update();

                            Logger.TraceToDeveloper(
                                    "Successfully added a record for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.CPMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations(
                                "Unable to find the List - " + CompanyOnConstants.ApplicationsListName
                                + @"while setting up Dorveren CPM Application. No records were added or deleted.",
                                0,
                                EventSeverity.Error,
                                Constants.CPMDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CompanyOnConstants.ApplicationsListName
                            + @"while setting up Dorveren CPM Application.",
                            0,
                            EventSeverity.Error,
                            Constants.CPMDiagnosticAreaCategoryName);
                    }

                    // Update- ApplicationViewsList
                    try
                    {
                        Logger.TraceToDeveloper(
                            "Updating the List - " + CompanyOnConstants.ApplicationViewsListName + "for Dorveren CPM Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.CPMDiagnosticAreaCategoryName);
                        // Same delete-then-add sequence as the Applications step, applied to the
                        // views list. It runs even when the previous step failed, because that
                        // failure was caught and logged there.
                        SPList applicationViewsList = site.RootWeb.Lists[CompanyOnConstants.ApplicationViewsListName];
                        if (applicationViewsList != null)
                        {
                            SPQuery deletionQuery = new SPQuery();
                            string queryString = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.cpm</Value></Eq></Where>";
                            deletionQuery.Query = queryString;
                            SPListItemCollection existingItems = applicationViewsList.GetItems(deletionQuery);
                            // No earlier rows means nothing is deleted; the rows from
                            // applicationViewList are still added.
                            if (existingItems == null || existingItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper(
                                    @"No existing records for lid://dorveren.cpm in " + CompanyOnConstants.ApplicationViewsListName
                                    + @" while setting up Dorveren CPM Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + existingItems.Count + @" records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationViewsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);

                                // To avoid Collection was modified exception
                                List<int> idList = new List<int>();
                                foreach (SPListItem item in existingItems)
                                {
                                    idList.Add(item.ID);
                                }

                                // Each ID is loaded afresh and deleted on its own; a missing item
                                // is skipped without stopping the rest.
                                foreach (int itemId in idList)
                                {
                                    SPListItem item = applicationViewsList.GetItemById(itemId);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + existingItems.Count + @" records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationViewsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper(
                                @"Adding records for lid://dorveren.cpm in " + CompanyOnConstants.ApplicationViewsListName, 
                                0, 
                                TraceSeverity.Medium, 
                                Constants.CPMDiagnosticAreaCategoryName);
                            // Adds one item per entry of applicationViewList, so with its single
                            // entry one row is written. The count in the trace that follows comes
                            // from the static list, not from reading the list back.
                            foreach (ApplicationViewData viewData in applicationViewList)
                            {
                                SPListItem dorverenCPMAppSettings = applicationViewsList.Items.Add();
                                dorverenCPMAppSettings["Title"] = viewData.Title;
                                dorverenCPMAppSettings["LogicalID_x0020_Prefix"] = viewData.LogicalIDPrefix;
                                dorverenCPMAppSettings["ERP_x0020_Version"] = viewData.ERPVersion;
                                dorverenCPMAppSettings["View_x0020_ID"] = viewData.ViewID;
                                dorverenCPMAppSettings["URL_x0020_Template"] = viewData.URLTemplate;
                                // Each item is saved before the next one is created, so a failure
                                // part way through keeps the rows already saved.
                                dorverenCPMAppSettings.Update();
                            }

                            Logger.TraceToDeveloper(
                                @"Successfully added - " + applicationViewList.Count
                                + @" records for lid://dorveren.cpm into " + CompanyOnConstants.ApplicationViewsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.CPMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations(
                                "Unable to find the List - " + CompanyOnConstants.ApplicationViewsListName
                                + @" while setting up Dorveren CPM Application. No records were added or deleted.",
                                0,
                                EventSeverity.Error,
                                Constants.CPMDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CompanyOnConstants.ApplicationViewsListName
                            + @" while setting up Dorveren CPM Application.",
                            0,
                            EventSeverity.Error,
                            Constants.CPMDiagnosticAreaCategoryName);
                    }

                    // Update- ApplicationLanguageFallbackView
                    try
                    {
                        Logger.TraceToDeveloper(
                            "Updating the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName
                            + " for Dorveren CPM Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.CPMDiagnosticAreaCategoryName);
                        // Third step, on the language fallback list, with the same pattern. A null
                        // list is logged to operations, and nothing is deleted or added.
                        SPList applicationsLanguageFallBackList =
                            site.RootWeb.Lists[CompanyOnConstants.ApplicationLanguageFallbackViewName];
                        if (applicationsLanguageFallBackList != null)
                        {
                            SPQuery deletionQuery = new SPQuery();
                            string queryString = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.cpm</Value></Eq></Where>";
                            deletionQuery.Query = queryString;
                            SPListItemCollection existingItems = applicationsLanguageFallBackList.GetItems(deletionQuery);
                            // With no earlier fallback rows, deletion is skipped and the static
                            // row below is still added.
                            if (existingItems == null || existingItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper(
                                    @"No existing records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationLanguageFallbackViewName
                                    + @" while setting up Dorveren CPM Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + existingItems.Count + @" records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationLanguageFallbackViewName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);

                                // To avoid Collection was modified exception
                                List<int> idList = new List<int>();
                                foreach (SPListItem item in existingItems)
                                {
                                    idList.Add(item.ID);
                                }

                                // Each collected ID is loaded again and deleted, skipping any that
                                // come back null.
                                foreach (int itemId in idList)
                                {
                                    SPListItem item = applicationsLanguageFallBackList.GetItemById(itemId);
                                    if (item != null)
                                    {
                                        item.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + existingItems.Count + @" records for lid://dorveren.cpm in "
                                    + CompanyOnConstants.ApplicationLanguageFallbackViewName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.CPMDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper(
                                @"Adding records for lid://dorveren.cpm in "
                                + CompanyOnConstants.ApplicationLanguageFallbackViewName,
                                0,
                                TraceSeverity.Medium,
                                Constants.CPMDiagnosticAreaCategoryName);
                            // With the single fallback entry declared, one row with locale "*" and
                            // code "EN" is written.
                            foreach (ApplicationLanguageFallback languageView in langaugeFallBackList)
                            {
                                SPListItem dorverenCPMAppSettings = applicationsLanguageFallBackList.Items.Add();
                                dorverenCPMAppSettings["Title"] = languageView.Title;
                                dorverenCPMAppSettings["LogicalID_x0020_Prefix"] = languageView.LogicalIDPrefix;
                                dorverenCPMAppSettings["ERP_x0020_Version"] = languageView.ERPVersion;
                                dorverenCPMAppSettings["LocaleIdentifier"] = languageView.LocaleIdentifier;
                                dorverenCPMAppSettings["FallbackLanguageCode"] = languageView.FallbackLanguageCode;
                                // Each fallback item is saved on its own; an exception here moves
                                // to the catch, and the BI step still runs.
                                dorverenCPMAppSettings.Update();
                            }

                            Logger.TraceToDeveloper(
                                @"Successfully added - " + langaugeFallBackList.Count
                                + @" records for lid://dorveren.cpm into "
                                + CompanyOnConstants.ApplicationLanguageFallbackViewName,
                                0,
                                TraceSeverity.Medium,
                                Constants.CPMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations(
                                "Unable to find the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName
                                + @" while setting up Dorveren CPM Application. No records were added or deleted.",
                                0,
                                EventSeverity.Error,
                                Constants.CPMDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName
                            + @" while setting up Dorveren CPM Application.",
                            0,
                            EventSeverity.Error,
                            Constants.CPMDiagnosticAreaCategoryName);
                    }

                    // Configure Workspace BI farm properties, if available and active and configured
                    try
                    {
                        // Reads the value stored under Constants.CPMBIConfigurationFarmProperty; a
                        // null or empty result skips the whole deployment step without any log
                        // entry.
                        string appFarmProperty = Utilities.GetPropertyRecursive(Constants.CPMBIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(appFarmProperty))
                        {
                            // The Applications list is looked up again here, because the variable
                            // from the first step belongs to a different try block.
                            SPList applicationsList = site.RootWeb.Lists[CompanyOnConstants.ApplicationsListName];
                            // Deployment rows are written only when the Applications list holds at
                            // least one Workspace BI row; otherwise the step ends without logging.
                            bool isWorkspaceBIActiveInTheFarm = this.CheckIfWorkspaceBIEntryExistsInAppList(applicationsList);

                            if (isWorkspaceBIActiveInTheFarm)
                            {
                                // The property value must be an absolute URI, or the Uri
                                // constructor throws UriFormatException, which the catch below
                                // logs. Port is the explicit port or the default for the scheme,
                                // so an http value with no port gives "80" and an https value with
                                // no port gives "443".
                                Uri propertyUri = new Uri(appFarmProperty);
                                string hostName = propertyUri.Host;
                                string port = propertyUri.Port.ToString();
                                // Uri reports the scheme in lower case, which is why the
                                // comparison below calls ToUpper before testing for HTTPS.
                                string useHTTPS = propertyUri.Scheme.ToString();

                                // When the deployment list is null, nothing is deleted or added
                                // and nothing is logged.
                                SPList appDeploymentList = site.RootWeb.Lists[CompanyOnConstants.ApplicationDeploymentListName];
                                if (appDeploymentList != null)
                                {
                                    // Delete any enteries for the ID before trying to add new one
                                    this.DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.CPMBIConfigurationFarmProperty);

                                    // Added after the cleanup, so rows for this logical ID are
                                    // replaced on each activation. The Logical_x0020_ID written
                                    // below is the same constant the cleanup searched for.
                                    SPListItem workspaceBIDeploymentItem = appDeploymentList.Items.Add();
                                    workspaceBIDeploymentItem["Title"] = @"Dorveren Workspace BI - CPM";
                                    workspaceBIDeploymentItem["ContentTypeId"] = string.Empty;
                                    // The version written here is the shared in-context BI version
                                    // from the core constants, not the 10.3.2 used in the other
                                    // three lists.
                                    workspaceBIDeploymentItem["ERP_x0020_Version"] = CompanyOnConstants.DorverenInContextBIVersion;
                                    workspaceBIDeploymentItem["Logical_x0020_ID"] = Constants.CPMBIConfigurationFarmProperty;
                                    // A new GUID in braces is generated on each call, so every
                                    // activation writes a different lookup value.
                                    workspaceBIDeploymentItem["DorverenSiteLookup"] =
                                        "{" + System.Guid.NewGuid().ToString() + "}";
                                    workspaceBIDeploymentItem["Hostname"] = hostName;
                                    workspaceBIDeploymentItem["Port"] = port;
                                    workspaceBIDeploymentItem["Context"] = string.Empty;
                                    workspaceBIDeploymentItem["TenantId"] = string.Empty;
                                    // Stored as a bool that is true only for the https scheme, in
                                    // any letter case; http or any other scheme gives false.
                                    workspaceBIDeploymentItem["Use_x0020_HTTPS"] = useHTTPS.ToUpper().Equals("HTTPS");
                                    workspaceBIDeploymentItem.Update();

                                    Logger.TraceToDeveloper(
                                        @"Successfully added records for " + Constants.CPMBIConfigurationFarmProperty 
                                        + @" in " + CompanyOnConstants.ApplicationDeploymentListName, 
                                        0, 
                                        TraceSeverity.Medium, 
                                        Constants.CPMDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CompanyOnConstants.ApplicationDeploymentListName
                            + @" while setting up Dorveren CPM Application.",
                            0,
                            EventSeverity.Error,
                            Constants.CPMDiagnosticAreaCategoryName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Its message names three lists, but it runs only for errors raised outside the
                // try blocks of the individual steps, such as opening the site.
                Logger.LogToOperations(
                    ex,
                    "Exception while updating the Lists - " + CompanyOnConstants.ApplicationViewsListName + ", "
                    + CompanyOnConstants.ApplicationsListName + @", and " + CompanyOnConstants.ApplicationLanguageFallbackViewName
                    + @" while setting up Dorveren CPM Application.",
                    0,
                    EventSeverity.Error,
                    Constants.CPMDiagnosticAreaCategoryName);
            }
        }

        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool foundWakeup = false;
            if (appList != null)
            {
                SPQuery queryWakeup = new SPQuery();
                queryWakeup.Query = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                SPListItemCollection existingWakeups = appList.GetItems(queryWakeup);

                if (existingWakeups == null || existingWakeups.Count <= 0)
                {
                    foundWakeup = false;
                }
                else
                {
                    foundWakeup = true;
                }
            }

            return foundWakeup;
        }

        /// <summary>
        /// Removes every row of the deployment list whose Logical_x0020_ID equals logicalId, so the
        /// caller can add a fresh row afterwards. It collects IDs first and then loads each item
        /// again before deleting it, as the list steps in FeatureActivated do. No matches, or a
        /// null result, leaves the list unchanged.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery deletionQuery = new SPQuery();
            // SecurityElement.Escape turns XML-special characters such as &, <, > and quotes into
            // entities, so the value can't break the CAML text; the constant passed in contains
            // none of them, so it is inserted unchanged.
            string queryString = @"<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            deletionQuery.Query = queryString;
            SPListItemCollection existingItems = appDeploymentList.GetItems(deletionQuery);

            // A null query result skips deletion entirely, and an empty one returns at once.
            if (existingItems != null)
            {
                if (existingItems.Count <= 0)
                {
                    return;
                }

                // To avoid Collection was modified exception
                List<int> idList = new List<int>();
                foreach (SPListItem item in existingItems)
                {
                    idList.Add(item.ID);
                }

                foreach (int itemId in idList)
                {
                    // Reloading by ID leaves the query result unchanged while deleting; any item
                    // that comes back null is skipped.
                    SPListItem item = appDeploymentList.GetItemById(itemId);
                    if (item != null)
                    {
                        item.Delete();
                    }
                }
            }
        }
    }
}
