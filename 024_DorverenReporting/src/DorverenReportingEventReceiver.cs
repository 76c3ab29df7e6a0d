namespace Dorveren.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.WebPartPages;
    using Dorveren.CompanyOn.Core;

    /// <summary>
    /// Event Receiver for the Dorveren.Reporting feature (CompanionFeatureReceiver).
    /// </summary>
    [Guid("bf42af50-062c-4222-a845-b4d9297d01ec")]
    public class DorverenReportingEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// List of application views to be added on feature activation.
        /// </summary>
        #region Member Variables
        private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>(
            new[]{                   
                new ApplicationViewData(
                    "Dorveren Reporting Home",
                    "lid://dorveren.ir",
                    "10.2",
                    "Home",
                    "{Hostname}:{Port}/Dorveren10Reporting")
            }
        );

        /// <summary>
        /// List of application language fallbacks to be added on feature activation.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(
            new[]{
                new ApplicationLanguageFallback(
                    "Dorveren Reporting",
                    "lid://dorveren.ir",
                    "10.2",
                    "*",
                    "EN")
            }
        );
        /// <summary>
        /// One-item list holding the Reporting category name. FeatureActivated passes it to
        /// Logger.AddDiagnosticsArea under the CompanyOn logging area, which is the same area and
        /// category pair that ReportingDiagnosticAreaCategoryName joins as "area/category" for the
        /// trace calls below.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>( new string[] { Constants.ReportingDiagnosticCategoryName } );
        #endregion

        #region Feature Constants
        /// <summary>
        /// Title of the Web
        /// </summary>
        public override string WebTitle
        {
            // Localized site title, which falls back to "Dorveren Reporting". WebDescription
            // returns this same value.
            get { return Constants.ReportingSiteTitle; }
        }

        /// <summary>
        /// URL of the Web
        /// </summary>
        public override string WebURL
        {
            // Relative URL segment "ir". This is the same string as Constants.ApplicationName.
            get { return Constants.ReportingSiteURL; }
        }

        /// <summary>
        /// Description of the Web
        /// </summary>
        public override string WebDescription
        {
            // The description intentionally reuses the localized site title instead of a separate
            // resource string.
            get { return Constants.ReportingSiteTitle; }
        }

        /// <summary>
        /// Template of the Web for this feature
        /// </summary>
        /// <value>The web template.</value>
        public override string WebTemplate
        {
            // "STS" is the SharePoint team site web template.
            get { return "STS"; }
        }

        /// <summary>
        /// Specifies if the web is going to have unique permissions or not
        /// </summary>
        public override bool UseUniquePermissions
        {
            // Returns true, which tells the base receiver that the web does not inherit its
            // parent's permissions.
            get { return true; }
        }

        /// <summary>
        /// Id of the Web Feature
        /// </summary>
        public override Guid WebFeatureId
        {
            // Id of the web-scoped feature, taken from Constants so that this receiver and the
            // Constants class cannot disagree.
            get { return Constants.ReportingWebFeatureId; }
        }
        #endregion

        #region Override Functions
        /// <summary>
        /// Invoked on feature activation. 
        /// Keeping this light is important since the feature is seen in the user interface as 'installing' until this is complete.
        /// </summary>
        /// <param name="properties">Properties of the feature being activated.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registers the diagnostics category before the base activation and before every list
            // step, so the category exists by the time those steps log with it.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // The base activation sits outside the try block, so an exception from it propagates
            // out of FeatureActivated instead of being logged here.
            base.FeatureActivated(properties);
            try
            {
                // The feature's parent is cast with "as". If the parent is not an SPSite, the cast
                // yields null and reading .ID throws, which the catch below handles. The new
                // SPSite is opened by ID and disposed by the using block.
                using (SPSite root = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    this.ReplaceAppList(root);
                    this.ReplaceAppViewList(root);
                    this.AddToApplicationDeploymentList(root);
                }
            }
            catch (Exception)
            {
                // Reached only when opening the site fails, because each step catches its own
                // exceptions. The exception is logged without its details and is not rethrown, so
                // activation still completes.
                Logger.LogToOperations("Exception in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Reporting Application. No records were added or deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticCategoryName);
            }
        }
        #endregion

        #region Install Pre-Req's

        private void ReplaceAppList(SPSite currSite)
        {
            string appListName = Dorveren.CompanyOn.Core.Constants.ApplicationsListName;
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren Reporting Application", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                // The SPListCollection string indexer throws when no list has that title. In that
                // case control goes to the catch below and the null branch is not reached.
                SPList appList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                if (appList != null)
                {
                    SPQuery oQuery = new SPQuery();
                    string DeleteQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ir</Value></Eq></Where>";
                    oQuery.Query = DeleteQuery;

                    SPListItemCollection appDeleteList = appList.GetItems(oQuery);
                    // Nothing matches on a first activation, so that case only writes a trace and
                    // the method goes straight on to add the new row.
                    if (appDeleteList == null || appDeleteList.Count <= 0)
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Reporting Application. No records were deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + appDeleteList.Count + " records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                        // IDs are gathered in a first pass and deleted in a second pass, because
                        // deleting items while foreach walks the SPListItemCollection would change
                        // the collection under the enumerator.
                        List<int> idsToDelete = new List<int>();
                        foreach (SPListItem item in appDeleteList)
                        {
                            idsToDelete.Add(item.ID);
                        }
                        foreach (int id in idsToDelete)
                        {
                            // Each item is fetched again by ID before it is deleted. The null
                            // check skips any ID that no longer resolves to an item.
                            SPListItem item = appList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + appDeleteList.Count + " records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    }
                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    // Items.Add returns a new item that is not yet saved. Nothing is written to
                    // the list until Update is called below.
                    SPListItem applicationDorveren = appList.Items.Add();

                    // All values are fixed. ERP_x0020_Version "10.2" and the logical ID prefix
                    // match the entries in ApplicationViewList and
                    // ApplicationLanguageFallbackList, which keeps the three lists consistent.
                    applicationDorveren["Title"] = "Dorveren Reporting";
                    applicationDorveren["LogicalID_x0020_Prefix"] = "lid://dorveren.ir";
                    applicationDorveren["ERP_x0020_Version"] = "10.2";
                    applicationDorveren["Context"] = "DorverenIR";
                    applicationDorveren["DrillbackMethod"] = "JavascriptMessage";
                    applicationDorveren["FavoritesMethod"] = "JavascriptMessage";
                    applicationDorveren["NavigationMethod"] = "UniqueIFrame";
                    applicationDorveren["App_x0020_Init_x0020_Message"] = "Implicit";

                    // Saves the new row. If this throws, the old rows have already been deleted,
                    // and the catch only logs.
                    applicationDorveren.Update();
                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                }
                else
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Reporting Application. No records were added or deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticCategoryName);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so FeatureActivated still goes on to
                // ReplaceAppViewList.
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren Reporting Application.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticCategoryName);
            }
        }

        
        /// <summary>
        /// Replaces the Reporting rows in two lists, each in its own try block: the application
        /// views list, and then the language fallback list. An exception in the first block is
        /// caught and the second block still runs. A null views list, however, returns early and
        /// skips the fallback list.
        /// </summary>
        private void ReplaceAppViewList(SPSite currSite)
	    {
            string appViewListName = Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName;
            Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren Reporting Application", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticCategoryName);
		    try 
		    {
                // Same indexer behaviour as in ReplaceAppList: a missing title throws and goes to
                // the catch, rather than returning null.
                SPList appViewList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                if (appViewList != null)
                {
                    SPQuery oQuery = new SPQuery();
                    string DeleteQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ir</Value></Eq></Where>";
                    oQuery.Query = DeleteQuery;
                    SPListItemCollection appDeleteList = appViewList.GetItems(oQuery);
                    if (appDeleteList == null || appDeleteList.Count <= 0)
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Reporting Application. No records were deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + appDeleteList.Count + " records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                        List<int> idsToDelete = new List<int>();
                        // The IDs are collected first and deleted afterwards, so the enumerated
                        // collection is not changed while it is being walked.
                        foreach (SPListItem item in appDeleteList)
                        {
                            idsToDelete.Add(item.ID);
                        }
                        foreach (int id in idsToDelete)
                        {
                            SPListItem item = appViewList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + appDeleteList.Count + " records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);                     
                    }
                    Logger.TraceToDeveloper("Adding records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);

                    // Adds one item per entry in the read-only ApplicationViewList. There is
                    // currently one entry: the "Home" view with ERP version "10.2".
                    foreach (ApplicationViewData view in ApplicationViewList)
                    {
                        SPListItem applicationView = appViewList.Items.Add();

                        applicationView["Title"] = view.Title;
                        applicationView["LogicalID_x0020_Prefix"] = view.LogicalIDPrefix;
                        applicationView["ERP_x0020_Version"] = view.ERPVersion;
                        applicationView["View_x0020_ID"] = view.ViewID;
                        // The URL template "{Hostname}:{Port}/Dorveren10Reporting" is stored with
                        // its placeholders unchanged. This method does not fill them in.
                        applicationView["URL_x0020_Template"] = view.URLTemplate;
                        

                        // Each view item is saved as soon as it is filled. If a later item throws,
                        // the earlier ones remain saved.
                        applicationView.Update();
                    }
                    Logger.TraceToDeveloper("Successfully added records for lid://dorveren.ir into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Reporting Application. No records were added or deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticCategoryName);
                    // Returning here skips the language fallback block below. That block runs only
                    // when the views list was found, or when the first try block threw.
                    return;
                }

            }
            catch (Exception ex)
		    {
                // The caught exception is logged without its details, and control falls through to
                // the language fallback block.
                Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren Reporting Application. No records were added or deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticCategoryName);
            }

            // Independent of the views block: a failure there does not stop the language fallback
            // rows from being replaced.
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren Reporting Application", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                SPList appLocaleFallbacksList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];
                if (appLocaleFallbacksList != null)
                {
                    SPQuery oQuery = new SPQuery();
                    string DeleteQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.ir</Value></Eq></Where>";
                    oQuery.Query = DeleteQuery;
                    // Same exact-match query on the logical ID prefix, applied to the language
                    // fallback list.
                    SPListItemCollection appLocaleDeleteList = appLocaleFallbacksList.GetItems(oQuery);
                    if (appLocaleDeleteList == null || appLocaleDeleteList.Count <= 0)
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Reporting Application. No records were deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + appLocaleDeleteList.Count + " records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                        List<int> idsToDelete = new List<int>();
                        // Two-pass delete again: IDs first, then a separate loop that looks up and
                        // deletes each item.
                        foreach (SPListItem item in appLocaleDeleteList)
                        {
                            idsToDelete.Add(item.ID);
                        }
                        foreach (int id in idsToDelete)
                        {
                            SPListItem item = appLocaleFallbacksList.GetItemById(id);
                            if (item != null)
                            {
                                item.Delete();
                            }
                        }

                        Logger.TraceToDeveloper("Successfully deleted " + appLocaleDeleteList.Count + " records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    }
                    Logger.TraceToDeveloper("Adding records for lid://dorveren.ir in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                    // One item per entry in ApplicationLanguageFallbackList. There is currently
                    // one entry, with LocaleIdentifier "*" and FallbackLanguageCode "EN".
                    foreach (ApplicationLanguageFallback locale in ApplicationLanguageFallbackList)
                    {
                        SPListItem applicationLocaleFallback = appLocaleFallbacksList.Items.Add();

                        applicationLocaleFallback["Title"] = locale.Title;
                        applicationLocaleFallback["LogicalID_x0020_Prefix"] = locale.LogicalIDPrefix;
                        applicationLocaleFallback["ERP_x0020_Version"] = locale.ERPVersion;
                        applicationLocaleFallback["LocaleIdentifier"] = locale.LocaleIdentifier;
                        applicationLocaleFallback["FallbackLanguageCode"] = locale.FallbackLanguageCode;


                        // Saves the fallback item. The list only holds these values; this code
                        // does not apply any fallback logic.
                        applicationLocaleFallback.Update();
                    }
                    Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.ir into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
                }
                else
                    Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Reporting Application. No records were added or deleted.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticAreaCategoryName);

            }
            catch (Exception ex)
            {
                // Logged and swallowed, so FeatureActivated goes on to the deployment step.
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren Reporting Application.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticAreaCategoryName);
            }
	    }        

        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // Reads the Reporting configuration property by name. Its value is expected to be
                // an absolute URL.
                string farmpropvalue = Utilities.GetPropertyRecursive(Constants.ReportingConfigurationFarmProperty);

                if (!string.IsNullOrEmpty(farmpropvalue))
                {
                    SPList appList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                    bool resultWSBI = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                    if (resultWSBI == true)
                    {
                        // An invalid or relative string makes new Uri throw UriFormatException,
                        // which the catch below logs.
                        Uri uri = new Uri(farmpropvalue);

                        string hostname = uri.Host;
                        // When the URL gives no explicit port, Uri supplies the scheme's default.
                        // For example, an https address without a port gives "443", and an http
                        // address gives "80".
                        string port = uri.Port.ToString();
                        string scheme = uri.Scheme.ToString();

                        SPList appDeploymentList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];

                        if (appDeploymentList != null)
                        {
                            // Removes every earlier deployment row with the same Logical_x0020_ID
                            // before adding the new one, so each activation leaves a single
                            // current row.
                            DeleteExistingDeploymentListEnteries(
                                appDeploymentList,
                                Constants.ReportingConfigurationFarmProperty);

                            SPListItem itemApplicationDeploymentList = appDeploymentList.Items.Add();

                            itemApplicationDeploymentList["Title"] = "Dorveren Workspace BI - Reporting";
                            itemApplicationDeploymentList["ContentTypeId"] = string.Empty;
                            itemApplicationDeploymentList["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                            itemApplicationDeploymentList["Logical_x0020_ID"] = Constants.ReportingConfigurationFarmProperty;
                            // A new GUID in braces is written on every activation, so the value
                            // changes each time the row is recreated.
                            itemApplicationDeploymentList["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                            itemApplicationDeploymentList["Hostname"] = hostname; 
                            itemApplicationDeploymentList["Port"] = port;
                            itemApplicationDeploymentList["Context"] = string.Empty;
                            itemApplicationDeploymentList["TenantId"] = string.Empty;
                            // Upper-casing makes the comparison case-insensitive. An "https"
                            // scheme gives true, and "http" or any other scheme gives false.
                            itemApplicationDeploymentList["Use_x0020_HTTPS"] = scheme.ToUpper().Equals("HTTPS") ? true : false;

                            // Saves the row. If this throws, the earlier deployment rows are
                            // already deleted, and the exception is only logged.
                            itemApplicationDeploymentList.Update();
                            Logger.TraceToDeveloper("Successfully added records for " + Constants.ReportingConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, TraceSeverity.Medium, Constants.ReportingDiagnosticAreaCategoryName);
               
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and not rethrown. This is the last step of FeatureActivated.
                Logger.LogToOperations(ex, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren Reporting Application.", (int)Constants.ReportingLoggingEvents.ReportingSiteCollectionFeatureReceiverIssue, EventSeverity.Error, Constants.ReportingDiagnosticAreaCategoryName);
            }
        }

        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool result = false;
            if (appList != null)
            {
                SPQuery oQuery = new SPQuery();
                string DeleteQuery = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                oQuery.Query = DeleteQuery;

               SPListItemCollection appList_WSBI_EntryList = appList.GetItems(oQuery);
                
               if (appList_WSBI_EntryList == null || appList_WSBI_EntryList.Count <= 0)
                     result = false;
               else
               {
                    result = true;
               }
            }

            return result;
        }

        /// <summary>
        /// Deletes every item whose Logical_x0020_ID equals logicalId. A null result or zero
        /// matches returns quietly, without logging.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery oQuery = new SPQuery();
            // SecurityElement.Escape turns XML-special characters such as "<" and "&" into
            // entities, so the value cannot break the CAML markup it is placed in.
            string DeleteQuery = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            oQuery.Query = DeleteQuery;

            SPListItemCollection appDeploymentDeleteList = appDeploymentList.GetItems(oQuery);
            if (appDeploymentDeleteList != null)
            {
                if (appDeploymentDeleteList.Count <= 0)
                    return;
                List<int> appDelList = new List<int>();
                // IDs are collected before any deletion, for the same enumeration reason as in the
                // other list steps.
                foreach (SPListItem item in appDeploymentDeleteList)
                {
                    appDelList.Add(item.ID);
                }
                foreach (int id in appDelList)
                {
                    SPListItem item = appDeploymentList.GetItemById(id);
                    if (item != null)
                    {
                        item.Delete();
                    }
                }
            }
        }
        #endregion

        #region Nested Structs
        /// <summary>
        /// Structure to store list item data.
        /// </summary>
        public struct ApplicationViewData
        {
            /// <summary>
            /// Stores Title of ApplicationView
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Stores Logical ID Prefix of ApplicationView
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// Stores ERP Version of ApplicationView
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Stores View ID of ApplicationView
            /// </summary>
            public readonly string ViewID;

            /// <summary>
            /// Stores URL Template of ApplicationView
            /// </summary>
            public readonly string URLTemplate;

            /// <summary>
            /// Constructor which initializes the value of all the fields for an Application View
            /// </summary>
            /// <param name="title"></param>
            /// <param name="logicalIDPrefix"></param>
            /// <param name="erpVersion"></param>
            /// <param name="viewID"></param>
            /// <param name="urlTemplate"></param>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                // The readonly fields can be set only in this constructor, so each entry in
                // ApplicationViewList is fixed once the static collection is built. The argument
                // order is title, prefix, version, view ID, URL template.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.ViewID = viewID;
                this.URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// Structure to store list item data.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            /// <summary>
            /// Stores Title of the language fallback
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Stores Logical ID Prefix of the language fallback
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// Stores ERP Version of the language fallback
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Stores Locale Identifier of the language fallback
            /// </summary>
            public readonly string LocaleIdentifier;

            /// <summary>
            /// Stores Fallback Language Code of the language fallback
            /// </summary>
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// Constructor which initializes the value of all the fields for an Application Language Fallback
            /// </summary>
            /// <param name="title"></param>
            /// <param name="logicalIDPrefix"></param>
            /// <param name="erpVersion"></param>
            /// <param name="localIdentifier"></param>
            /// <param name="fallbackLanguageCode"></param>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                // Readonly fields, set only here. The fourth argument is stored in
                // LocaleIdentifier, and the fifth in FallbackLanguageCode.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.LocaleIdentifier = localIdentifier;
                this.FallbackLanguageCode = fallbackLanguageCode;
            }
        }
        #endregion
    }
}
