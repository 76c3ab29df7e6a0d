using System;
using System.Collections.Generic;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.HMS
{
    /// <summary>
    /// Represents an Dorveren HMS Event Receiver
    /// </summary>
    public class DorverenHMSEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// The logical id prefix of the HMS application
        /// </summary>
        private const string ApplicationLogicalId = "lid://dorveren.hms";

        /// <summary>
        /// Represents a ApplicationViewData which includes the data for a single app view row data.
        /// These are added automatically at the Activation of the features.
        /// </summary>
        public struct ApplicationViewData
        {
            /// <summary>
            /// Title of the row
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// The logicalID prefix of the view
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// Version of the ERP - which this viewID is suppose to be shown
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// View Id to be shown in this row
            /// </summary>
            public readonly string ViewID;

            /// <summary>
            /// The may contain the variables of Hostname, Port, TenantID
            /// </summary>
            public readonly string URLTemplate;

            /// <summary>
            /// Constructor to create the ApplicationViewData struct including all the values passed by the caller.
            /// </summary>
            /// <param name="title"></param>
            /// <param name="logicalIDPrefix"></param>
            /// <param name="erpVersion"></param>
            /// <param name="viewID"></param>
            /// <param name="urlTemplate"></param>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                // Every field is readonly, so its value is fixed here, and a row placed in the
                // static ApplicationViewList cannot be changed after the list is built.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.ViewID = viewID;
                this.URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// ApplicationLanguageFallback represents data for fall back languages for Application using the request header locale
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            /// <summary>
            /// Title of the application row data
            /// </summary>
            public readonly string Title;

            /// <summary>
            /// Logical Identifier
            /// </summary>
            public readonly string LogicalIDPrefix;

            /// <summary>
            /// ERP Version
            /// </summary>
            public readonly string ERPVersion;

            /// <summary>
            /// Locale Identifier
            /// </summary>
            public readonly string LocaleIdentifier;

            /// <summary>
            /// Fallback language code
            /// </summary>
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// Constructor to create the ApplicationLanguageFallback struct including all the values passed by the caller.
            /// </summary>
            /// <param name="title"></param>
            /// <param name="logicalIDPrefix"></param>
            /// <param name="erpVersion"></param>
            /// <param name="localIdentifier"></param>
            /// <param name="fallbackLanguageCode"></param>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                // The parameter localIdentifier is stored in LocaleIdentifier. All five fields are
                // readonly, so each entry of ApplicationLanguageFallbackList keeps the values it
                // was given when the class was initialised.
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.LocaleIdentifier = localIdentifier;
                this.FallbackLanguageCode = fallbackLanguageCode;
            }
        }

        /// <summary>
        /// This is the list of the records to be added into the ApplicationViews part of the HMS Administration site.
        /// This list will only act as the source to add new rows in the ApplicationViews portal part.
        /// This will never be read or used to check the list of elements in that list data element.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList = new List<ApplicationViewData>(new ApplicationViewData[] {
                new ApplicationViewData("Dorveren HMS 2.0 - Home", ApplicationLogicalId, "2.0", "Home", "{Hostname}:{Port}/hmslogin.jsp?tenant={TenantId}")               
            }).AsReadOnly();

        /// <summary>
        /// This is the list of ApplicationLanguageFallback records to be inserted into the Application Language Fallback list data element.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new List<ApplicationLanguageFallback>(new ApplicationLanguageFallback[] {
                new ApplicationLanguageFallback("Dorveren Hospitality Management System 2.0 - default", ApplicationLogicalId, "2.0", "*", "EN")
            }).AsReadOnly();

        /// <summary>
        /// The diagnostic categories registered for the HMS application
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
            {
                Constants.HMSDiagnosticCategoryName
            };

        /// <summary>
        /// Holds the title of the website set in Constants
        /// </summary>
        public override string WebTitle
        {
            // Reads the localized site title on each call, so the value follows the resources
            // current at that moment.
            get { return Constants.HMSSiteTitle; }
        }

        /// <summary>
        /// Holds the URL of the website set in Constants
        /// </summary>
        public override string WebURL
        {
            // Returns the fixed segment "hms" from Constants; the same string is also used there
            // as ApplicationName.
            get { return Constants.HMSSiteURL; }
        }

        /// <summary>
        /// Holds the description of the website set in Constants
        /// </summary>
        public override string WebDescription
        {
            // The description reuses the localized site title, so it and WebTitle always return
            // the same text.
            get { return Constants.HMSSiteTitle; }
        }

        /// <summary>
        /// Holds the template of the website
        /// </summary>
        public override string WebTemplate
        {
            // "STS" is the SharePoint team site template name. It goes to the base receiver along
            // with the other Web* values.
            get { return "STS"; }
        }

        /// <summary>
        /// Overridden WebFeature property
        /// </summary>
        public override bool UseUniquePermissions
        {
            // The base receiver reads this flag; returning true asks for permissions that are not
            // inherited from the parent.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overridden WebFeature property
        /// </summary>
        public override Guid WebFeatureId
        {
            get
            {
                // Ties this receiver to the feature id held in Constants, so changing that GUID
                // changes which feature this receiver is matched to.
                return Constants.HMSWebFeatureId;
            }
        }

        /// <summary>
        /// This method will get called when Dorveren HMS feature gets activated.
        /// It will then add or update and entries into the Application and Application View lists
        /// </summary>
        /// <param name="properties"></param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registers the category under the company logging area before anything else runs, so
            // the traces below can write to "area/Dorveren HMS" from the start. The list contains
            // only the HMS category name.
            Logger.AddDiagnosticsArea(Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // This call sits outside the try block, so an exception from the base activation
            // leaves the method before any list is touched and is not logged here.
            base.FeatureActivated(properties);
            // The outer try catches failures that happen outside the four sections. For example,
            // if the feature parent is not an SPSite, the "as" cast gives null, reading .ID
            // throws, and the handler at the end logs it.
            try
            {
                // Use the SPSite object to perform further operations.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    /*===============================================================================================
                     * Start : Update Item Values in Application Repository (If already present, Remove All old Entries)
                     * ==============================================================================================*/
                    try
                    {
                        // Traces which list is about to be rebuilt before any read or write, so a
                        // later failure can be placed in the log.
                        Logger.TraceToDeveloper(
                            "Updating the List - " + Core.Constants.ApplicationsListName + " for Dorveren HMS Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.HMSDiagnosticAreaCategoryName);

                        // Looks up the application list on the root web of the site collection by
                        // the name from the core constants. The other three sections use the same
                        // root web.
                        SPList appList = site.RootWeb.Lists[Core.Constants.ApplicationsListName];

                        // If the lookup gives null, the else branch logs an operations error and
                        // this section neither deletes nor adds anything.
                        if (appList != null)
                        {
                            SPQuery queryWithLID = new SPQuery();
                            string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + ApplicationLogicalId + "</Value></Eq></Where>";
                            queryWithLID.Query = queryString;

                            // Runs the query against the list. The result holds only the HMS rows,
                            // and they are the ones deleted below.
                            SPListItemCollection applicationListItemCollection = appList.GetItems(queryWithLID);

                            // Both the null case and the zero-count case take the else branch.
                            // Then the section only logs that nothing was deleted and goes on to
                            // add the new row.
                            if ((applicationListItemCollection != null) && (applicationListItemCollection.Count > 0))
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + applicationListItemCollection.Count + " records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);

                                // The IDs are gathered before anything is deleted, so no deletion
                                // happens while the query result is still being enumerated.
                                List<int> ids = new List<int>();
                                foreach (SPListItem item in applicationListItemCollection)
                                {
                                    ids.Add(item.ID);
                                }

                                foreach (int itemID in ids)
                                {
                                    // Each item is fetched again by ID from the list itself, and
                                    // the null check skips IDs that no longer return an item.
                                    SPListItem itemToDelete = appList.GetItemById(itemID);
                                    if (itemToDelete != null)
                                    {
                                        // SPListItem.Delete removes the item at once; no Update
                                        // call follows it.
                                        itemToDelete.Delete();
                                    }
                                }

                                // The count reported here is the number of items the query
                                // matched. It is not a tally of the Delete calls that ran.
                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + applicationListItemCollection.Count + " records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "No existing records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationsListName + " while setting up Dorveren HMS Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                            }

                            // The add step runs whether or not anything was deleted, so a first
                            // activation and a repeated one both end with one HMS application row.
                            Logger.TraceToDeveloper(
                                    "Adding a record for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);

                            // Items.Add creates a new item in memory only; nothing is stored until
                            // the Update call further down.
                            SPListItem item1 = appList.Items.Add();

                            // Fixed values for the single HMS application row. The keys are
                            // internal field names, so renaming a column in the list means
                            // changing these strings.
                            item1["Title"] = "Dorveren HMS";
                            item1["LogicalID_x0020_Prefix"] = ApplicationLogicalId;
                            item1["ERP_x0020_Version"] = "2.0";
                            // Context is set to an empty string, not left unset.
                            item1["Context"] = string.Empty;
                            item1["DrillbackMethod"] = "JavascriptMessage";
                            item1["FavoritesMethod"] = "URLRedirect";
                            item1["NavigationMethod"] = "UniqueIFrame";
                            item1["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Update writes the new item and all the field values set above to the
                            // list in one step.
                            item1.Update();

                            Logger.TraceToDeveloper(
                                    "Successfully added a record for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Logged at operations level with EventSeverity.Error, because a
                            // missing application list means HMS is not registered at all.
                            Logger.LogToOperations(
                                    "Unable to find the List - " + Core.Constants.ApplicationsListName + "while setting up Dorveren HMS Application. No records were added or deleted.",
                                    0,
                                    EventSeverity.Error,
                                    Constants.HMSDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed, so control goes on to the
                        // application views section even when this section fails part-way. In that
                        // case old rows may already be deleted while the new row is not yet added.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + Core.Constants.ApplicationsListName + " while setting up Dorveren HMS Application.",
                            0,
                            EventSeverity.Error,
                            Constants.HMSDiagnosticAreaCategoryName);
                    }
                    /*===============================================================================================
                     * End : Update Item Values in Application Repository
                     * ==============================================================================================*/


                    /*===============================================================================================
                     * Start : Update Item Values in Application View Repository
                     * ==============================================================================================*/
                    try
                    {
                        // Same delete-then-add pattern as the application list, applied to the
                        // application views list, with rows taken from ApplicationViewList.
                        Logger.TraceToDeveloper(
                            "Updating the List - " + Core.Constants.ApplicationViewsListName + " for Dorveren HMS Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.HMSDiagnosticAreaCategoryName);

                        // Looks up the views list on the same root web; if it gives null, the else
                        // branch logs and this section does nothing.
                        SPList appViews = site.RootWeb.Lists[Core.Constants.ApplicationViewsListName];

                        if (appViews != null)
                        {
                            SPQuery queryWithLID = new SPQuery();
                            string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + ApplicationLogicalId + "</Value></Eq></Where>";
                            queryWithLID.Query = queryString;

                            SPListItemCollection applicationViewListItemCollection = appViews.GetItems(queryWithLID);

                            // The null case and the empty case are handled the same way: nothing
                            // is deleted, and the add step below still runs.
                            if ((applicationViewListItemCollection != null) && (applicationViewListItemCollection.Count > 0))
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + applicationViewListItemCollection.Count + " records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationViewsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);

                                // IDs are collected first so that deleting does not happen while
                                // the query result is being enumerated.
                                List<int> ids = new List<int>();
                                foreach (SPListItem item in applicationViewListItemCollection)
                                {
                                    ids.Add(item.ID);
                                }

                                foreach (int itemID in ids)
                                {
                                    // Each item is fetched again by ID before Delete, and an item
                                    // that comes back null is skipped.
                                    SPListItem itemToDelete = appViews.GetItemById(itemID);
                                    if (itemToDelete != null)
                                    {
                                        itemToDelete.Delete();
                                    }
                                }

                                // Reports the number of items the query matched, not a count of
                                // the deletions that were carried out.
                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + applicationViewListItemCollection.Count + " records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationViewsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "No existing records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren HMS Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper(
                                "Adding records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationViewsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.HMSDiagnosticAreaCategoryName);

                            // Adds one views row for each entry in ApplicationViewList, which has
                            // one entry: "Home" for ERP version 2.0.
                            foreach (ApplicationViewData data in DorverenHMSEventReceiver.ApplicationViewList)
                            {
                                // New item in memory; it is stored only by the Update at the end
                                // of the loop body.
                                SPListItem item1 = appViews.Items.Add();

                                item1["Title"] = data.Title;
                                item1["LogicalID_x0020_Prefix"] = data.LogicalIDPrefix;
                                item1["ERP_x0020_Version"] = data.ERPVersion;
                                item1["View_x0020_ID"] = data.ViewID;
                                // The template is stored as literal text with its {Hostname},
                                // {Port} and {TenantId} placeholders; nothing in this code
                                // replaces them.
                                item1["URL_x0020_Template"] = data.URLTemplate;
                                // Saves the item, once per entry in ApplicationViewList.
                                item1.Update();
                            }

                            // Counts come from the static list, so the message reports how many
                            // rows were meant to be added, one at present.
                            Logger.TraceToDeveloper(
                                "Successfully added - " + ApplicationViewList.Count + " records for " + ApplicationLogicalId + " into " + Core.Constants.ApplicationViewsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.HMSDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // A missing views list is reported at operations level, and nothing is
                            // deleted or added for the views.
                            Logger.LogToOperations(
                                    "Unable to find the List - " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren HMS Application. No records were added or deleted.",
                                    0,
                                    EventSeverity.Error,
                                    Constants.HMSDiagnosticAreaCategoryName);
                        }

                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed, so the language fallback section
                        // still runs after a failure here.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + Core.Constants.ApplicationViewsListName + " while setting up Dorveren HMS Application.",
                            0,
                            EventSeverity.Error,
                            Constants.HMSDiagnosticAreaCategoryName);
                    }
                    /*===============================================================================================
                     * End : Update Item Values in Application View Repository
                     * ==============================================================================================*/


                    /*===============================================================================================
                     * Start : Insert Fallback language data in Application Language Fallback View List
                     * ==============================================================================================*/
                    try
                    {
                        // Third repeat of the pattern, on the language fallback list, with rows
                        // taken from ApplicationLanguageFallbackList.
                        Core.Logger.TraceToDeveloper(
                            "Updating the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren HMS Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.HMSDiagnosticAreaCategoryName);

                        // Looks up the fallback list by its name in the core constants; if it
                        // gives null, the else branch logs and this section does nothing.
                        SPList applicationLanguageFallbackList = site.RootWeb.Lists[Core.Constants.ApplicationLanguageFallbackViewName];

                        if (applicationLanguageFallbackList != null)
                        {
                            SPQuery queryWithLID = new SPQuery();
                            // Exact match on LogicalID Prefix, so only the HMS fallback rows are
                            // removed before the new ones are inserted.
                            string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + ApplicationLogicalId + "</Value></Eq></Where>";
                            queryWithLID.Query = queryString;

                            SPListItemCollection applicationViewListItemCollection = applicationLanguageFallbackList.GetItems(queryWithLID);

                            // The variable name is reused from the views section, but here it
                            // holds rows from the fallback list.
                            if ((applicationViewListItemCollection != null) && (applicationViewListItemCollection.Count > 0))
                            {
                                Core.Logger.TraceToDeveloper(
                                    "Deleting " + applicationViewListItemCollection.Count + " records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationLanguageFallbackViewName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);

                                // IDs are gathered before any deletion so that deleting does not
                                // happen while the query result is being enumerated.
                                List<int> ids = new List<int>();
                                foreach (SPListItem item in applicationViewListItemCollection)
                                {
                                    ids.Add(item.ID);
                                }

                                foreach (int itemID in ids)
                                {
                                    // Each item is fetched again from the fallback list by ID, and
                                    // the null check skips an ID that no longer gives an item.
                                    SPListItem itemToDelete = applicationLanguageFallbackList.GetItemById(itemID);
                                    if (itemToDelete != null)
                                    {
                                        itemToDelete.Delete();
                                    }
                                }

                                Core.Logger.TraceToDeveloper(
                                    "Successfully deleted " + applicationViewListItemCollection.Count + " records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationLanguageFallbackViewName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                // With no existing rows, nothing is deleted, and the insert below
                                // still runs.
                                Core.Logger.TraceToDeveloper(
                                    "No existing records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.HMSDiagnosticAreaCategoryName);
                            }

                            Core.Logger.TraceToDeveloper(
                                "Adding records for " + ApplicationLogicalId + " in " + Core.Constants.ApplicationLanguageFallbackViewName,
                                0,
                                TraceSeverity.Medium,
                                Constants.HMSDiagnosticAreaCategoryName);

                            // Inserts one row for each fallback entry. The single entry uses
                            // LocaleIdentifier "*" and FallbackLanguageCode "EN" for ERP version
                            // 2.0.
                            foreach (ApplicationLanguageFallback data in DorverenHMSEventReceiver.ApplicationLanguageFallbackList)
                            {
                                SPListItem item1 = applicationLanguageFallbackList.Items.Add();

                                item1["Title"] = data.Title;
                                item1["LogicalID_x0020_Prefix"] = data.LogicalIDPrefix;
                                item1["ERP_x0020_Version"] = data.ERPVersion;
                                item1["LocaleIdentifier"] = data.LocaleIdentifier;
                                item1["FallbackLanguageCode"] = data.FallbackLanguageCode;
                                // Saves each fallback row as it is built inside the loop.
                                item1.Update();
                            }

                            Core.Logger.TraceToDeveloper(
                                "Successfully added - " + ApplicationViewList.Count + " records for " + ApplicationLogicalId + " into " + Core.Constants.ApplicationLanguageFallbackViewName,
                                0,
                                TraceSeverity.Medium,
                                Constants.HMSDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // A missing fallback list is logged at operations level, and no rows
                            // are touched.
                            Core.Logger.LogToOperations(
                                    "Unable to find the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application. No records were added or deleted.",
                                    0,
                                    EventSeverity.Error,
                                    Constants.HMSDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed, so the deployment section below
                        // still runs.
                        Core.Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application.",
                            0,
                            EventSeverity.Error,
                            Constants.HMSDiagnosticAreaCategoryName);
                    }
                    /*===============================================================================================
                    * End : Insert Fallback language data in Application Language Fallback View List
                    * ==============================================================================================*/


                    /*===============================================================================================
                     * Start : Update Values in Application Deployment List if Workspace BI URL is set in App Properties Farm Feature
                     * ==============================================================================================*/
                    try
                    {
                        string url = Core.Utilities.GetPropertyRecursive(Constants.HMSBIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(url))
                        {
                            //Do following only if Workspace BI entry exists in application list.
                            SPList appList = site.RootWeb.Lists[Core.Constants.ApplicationsListName];
                            // The helper returns false for a null list as well, so a missing
                            // application list also skips the deployment update.
                            bool workspaceBIEntryExists = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                            if (workspaceBIEntryExists)
                            {
                                // new Uri throws for a relative or badly formed URL, and the catch
                                // of this section logs it. With an absolute https URL that gives
                                // no port, Uri supplies 443 (80 for http); an explicit port such
                                // as 8443 is kept.
                                Uri biuri = new Uri(url);
                                string host = biuri.Host;
                                // Port is stored as its decimal string, for example "443".
                                string port = biuri.Port.ToString();
                                string scheme = biuri.Scheme.ToString();

                                // If the deployment list gives null, the section ends without
                                // adding a row and without writing any log entry.
                                SPList applicationDeploymentList = site.RootWeb.Lists[Core.Constants.ApplicationDeploymentListName];

                                if (applicationDeploymentList != null)
                                {
                                    //First delete any existing entries with same id.
                                    DeleteExistingDeploymentListEnteries(applicationDeploymentList, Constants.HMSBIConfigurationFarmProperty);

                                    // The new row is added only after the delete call just above,
                                    // so repeated activations leave one row with this logical ID,
                                    // not several.
                                    SPListItem item = applicationDeploymentList.Items.Add();

                                    item["Title"] = "Dorveren Workspace BI - HMS";
                                    item["ContentTypeId"] = string.Empty;
                                    // The version comes from the core constants, not the "2.0"
                                    // used in the HMS rows above.
                                    item["ERP_x0020_Version"] = Core.Constants.DorverenInContextBIVersion;
                                    // The row's Logical ID is the farm property key itself, and
                                    // that is the value the delete call matches on.
                                    item["Logical_x0020_ID"] = Constants.HMSBIConfigurationFarmProperty;
                                    // A new braced GUID is made on every activation, so this value
                                    // changes each time the row is rebuilt.
                                    item["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    item["Hostname"] = host;
                                    item["Port"] = port;
                                    item["Context"] = string.Empty;
                                    item["TenantId"] = string.Empty; //Keeping it empty as workspaceBI doesn't need TenantID in URL.
                                    // Compares case-insensitively by upper-casing the scheme;
                                    // "https" gives true, while "http" or any other scheme gives
                                    // false.
                                    item["Use_x0020_HTTPS"] = (scheme.ToUpper().Equals("HTTPS"));
                                    // Saves the deployment row with all the values derived from
                                    // the farm property URL.
                                    item.Update();

                                    Logger.TraceToDeveloper(
                                        "Successfully added records for " + Constants.HMSBIConfigurationFarmProperty + " in " + Core.Constants.ApplicationDeploymentListName,
                                        0,
                                        TraceSeverity.Medium,
                                        Constants.HMSDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches errors from reading the property, parsing the URL, and working
                        // with the deployment list; they are logged and the method then returns
                        // normally.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren HMS Application.",
                            0,
                            EventSeverity.Error,
                            Constants.HMSDiagnosticAreaCategoryName);
                    }
                    /*===============================================================================================
                     * End : Update Values in Application Deployment List if Workspace BI URL is set in App Properties Farm Feature
                     * ==============================================================================================*/
                }
            }
            catch (Exception ex)
            {
                // Reached only for failures outside the four per-list sections, such as opening
                // the site collection. Each section already handles its own exceptions.
                Logger.LogToOperations(
                    ex,
                    "Exception while updating the Lists - " + Core.Constants.ApplicationViewsListName + ", " + Core.Constants.ApplicationsListName + ", and " + Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application.",
                    0,
                    EventSeverity.Error,
                    Constants.HMSDiagnosticAreaCategoryName);
            }
        }

        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // Starts as false, so the null-list case falls through to the return with false.
            bool exists = false;
            if (appList != null)
            {
                SPQuery queryForBI = new SPQuery();
                String queryForBIString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                queryForBI.Query = queryForBIString;

                SPListItemCollection biItemCollecion = appList.GetItems(queryForBI);
                // A null result or a count of zero both give false. One or more matching rows give
                // true.
                if ((biItemCollecion != null) && (biItemCollecion.Count > 0))
                {
                    //Workspace BI entry exists in App list. Hence proceed to update real values in App deployment list.
                    exists = true;
                }
                else
                {
                    //Workspace BI entry doesn't exist in App list. Hence DO NOT make any entries in deployment list.
                    exists = false;
                }
            }
            // Single return point for all three outcomes: null list, no match, or at least one
            // match.
            return exists;
        }

        /// <summary>
        /// Deletes every row in the deployment list whose Logical ID equals the given id exactly.
        /// The caller runs it before adding a replacement row.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery queryWithLID = new SPQuery();
            string queryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            queryWithLID.Query = queryString;
            // Unlike the other queries in this class, this one filters on Logical_x0020_ID, the
            // deployment list's own id column.
            SPListItemCollection appDeploymentListItemCollection = appDeploymentList.GetItems(queryWithLID);

            // A null result skips the deletion entirely, just as an empty result does.
            if (appDeploymentListItemCollection != null)
            {
                if (appDeploymentListItemCollection.Count <= 0)
                {
                    // Returns early when nothing matched, so no ID list is built.
                    return; //no entries exist
                }

                // IDs are collected first so that deletion happens outside the enumeration of the
                // query result.
                List<int> ids = new List<int>();
                foreach (SPListItem item in appDeploymentListItemCollection)
                {
                    ids.Add(item.ID);
                }

                foreach (int itemID in ids)
                {
                    // Each item is fetched again by ID, and one that comes back null is skipped
                    // instead of being deleted.
                    SPListItem itemToDelete = appDeploymentList.GetItemById(itemID);
                    if (itemToDelete != null)
                    {
                        itemToDelete.Delete();
                    }
                }
            }
        }
    }
}
