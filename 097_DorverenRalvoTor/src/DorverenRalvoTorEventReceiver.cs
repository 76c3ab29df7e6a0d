/*
 * When the feature is activated, this registers a logging category and runs the base activation.
 * It then reseeds three lists on the site collection's root web with this application's records,
 * all keyed by one logical ID prefix. For each of those lists it first deletes every item whose
 * LogicalID_x0020_Prefix matches and then adds the seeds, so repeated activation replaces rows
 * instead of stacking duplicates. A fourth step writes a deployment row for the BI configuration,
 * but only when its farm property is set and the applications list already has a workspacebi row.
 * Each step has its own try/catch that logs to operations, so one failing list does not stop the
 * rest. Two of the nested read-only structs carry the seed values.
 */
namespace Dorveren.RalvoTor
{
    using System;
    using System.Collections.Generic;
    using Dorveren.CompanyOn.Core;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Security;

    /// <summary>
    /// DorverenRalvoTorEventReceiver implementation
    /// </summary>
    [System.Runtime.InteropServices.Guid("f3373d24-4301-412d-8472-5e08db294fa9")]
    public class DorverenRalvoTorEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// These are two view seeds under one prefix and version 11.4, copied into the views list
        /// on each activation. The ReadOnlyCollection wrapper makes Add or Remove through IList
        /// throw NotSupportedException, so the seed set can only change here. The URL templates
        /// keep their {Hostname}, {Port} and {LanguageCode} placeholders verbatim, and nothing in
        /// this class fills them in.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList = new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationViewData>(new ApplicationViewData[]
        {
            new ApplicationViewData("Dorveren RalvoTor 11.4 - Home", "lid://dorveren.shcm", "11.4", "Home", "{Hostname}:{Port}/SHCM/index.jsp"),
            new ApplicationViewData("Dorveren RalvoTor 11.4 - Documentation", "lid://dorveren.shcm", "11.4", "Documentation", "{Hostname}:{Port}/SHCM/ahess/I10WDoc.jsp?lc={LanguageCode}")
        });

        /// <summary>
        /// This is one fallback seed, with locale identifier "*" and fallback code EN, copied into
        /// the language fallback list on each activation. It is wrapped read-only like the view
        /// seeds.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> langaugeFallBackList = new System.Collections.ObjectModel.ReadOnlyCollection<ApplicationLanguageFallback>(new ApplicationLanguageFallback[]
        {
            new ApplicationLanguageFallback("Dorveren RalvoTor 11.4 - default", "lid://dorveren.shcm", "11.4", "*", "EN")
        });

        /// <summary>
        /// This single-entry list is handed to Logger.AddDiagnosticsArea. It holds the bare
        /// category name, while the trace and log calls pass the area-qualified
        /// RalvoTorDiagnosticAreaCategoryName.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.RalvoTorDiagnosticCategoryName };

        /// <summary>
        /// Gets WebTitle.
        /// </summary>
        public override string WebTitle
        {
            // The title comes from a resource lookup on every read, and WebDescription returns
            // this same string.
            get { return Constants.RalvoTorSiteTitle; }
        }

        /// <summary>
        /// Gets WebURL.
        /// </summary>
        public override string WebURL
        {
            // The relative URL segment is SHCM.
            get { return Constants.RalvoTorSiteURL; }
        }

        /// <summary>
        /// Gets WebDescription.
        /// </summary>
        public override string WebDescription
        {
            // This reuses the site title, so changing the Site_Title resource changes both the
            // title and the description.
            get { return Constants.RalvoTorSiteTitle; }
        }

        /// <summary>
        /// Gets WebTemplate.
        /// </summary>
        public override string WebTemplate
        {
            get
            {
                // STS is SharePoint's team site template name.
                return "STS";
            }
        }

        /// <summary>
        /// Gets UseUniquePermissions.
        /// </summary>
        public override bool UseUniquePermissions
        {
            // This is always true, so the web is reported as needing its own permissions rather
            // than inheriting its parent's.
            get { return true; }
        }

        /// <summary>
        /// Gets WebFeatureId.
        /// </summary>
        public override Guid WebFeatureId
        {
            get
            {
                return Constants.RalvoTorWebFeatureId;
            }
        }

         /// <summary>
        /// FeatureActivated.
        /// </summary>
        /// <param name="properties">properties parameter..</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The category is registered first, before base activation runs and before any trace
            // or log call below names it.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, DorverenRalvoTorEventReceiver.diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            // Base activation sits outside the try below. If it throws, the exception propagates
            // and none of the lists are touched.
            base.FeatureActivated(properties);

            try
            {
                // A fresh SPSite is opened by the parent's ID, so the using block disposes only
                // this new instance. If the feature parent is not an SPSite, the as-cast yields
                // null and reading ID throws. The outer catch then logs the exception and no list
                // is updated.
                using (SPSite siteCollection = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    #region Update applications list
                    // Each list region has its own try/catch. A failure here is logged, and the
                    // view, fallback and deployment steps still run.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "for Dorveren RalvoTor Application", 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                        SPList applicationsList = siteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];

                        if (applicationsList != null)
                        {
                            // Delete existing entries for lid://dorveren.shcm
                            SPQuery query = new SPQuery();
                            // This is a CAML filter on the internal column name, where _x0020_
                            // encodes a space. The match is exact, so only rows with this very
                            // prefix are removed.
                            string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.shcm</Value></Eq></Where>";
                            query.Query = queryString;
                            SPListItemCollection listItems = applicationsList.GetItems(query);
                            // A null result and an empty result are treated alike: nothing is
                            // deleted, and control falls through to the add step.
                            if (listItems == null || listItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren RalvoTor Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);

                                // IDs are collected first and the items are deleted in a second
                                // pass, so no item is deleted while the query result is still
                                // being enumerated.
                                var deleteItems = new List<int>();
                                foreach (SPListItem listItem in listItems)
                                {
                                    deleteItems.Add(listItem.ID);
                                }

                                foreach (var itemID in deleteItems)
                                {
                                    // Each item is fetched again from the list by ID instead of
                                    // using the enumerated instance.
                                    var existingItem = applicationsList.GetItemById(itemID);
                                    if (existingItem != null)
                                    {
                                        existingItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            }

                            // Add entries for lid://dorveren.shcm
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            // This runs whether or not anything was deleted, so a repeated
                            // activation replaces the row for this prefix rather than adding a
                            // second one.
                            SPListItem addedItem = applicationsList.Items.Add();
                            addedItem["Title"] = "RalvoTor";
                            addedItem["LogicalID_x0020_Prefix"] = "lid://dorveren.shcm";
                            addedItem["ERP_x0020_Version"] = "11.4";
                            // Context is written as an empty string rather than left unset.
                            addedItem["Context"] = string.Empty;
                            // Drillback and favorites both use JavascriptMessage, while navigation
                            // uses UniqueIFrame. All of these are fixed literals, not read from
                            // configuration.
                            addedItem["DrillbackMethod"] = "JavascriptMessage";
                            addedItem["FavoritesMethod"] = "JavascriptMessage";
                            addedItem["NavigationMethod"] = "UniqueIFrame";
                            addedItem["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Update commits the new item. Until it runs, the field assignments
                            // above exist only on the in-memory item.
                            addedItem.Update();
                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // A missing list is logged to operations at Error severity, and
                            // activation continues with the next region.
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren RalvoTor Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception e)
                    {
                        // This confines any query, delete or add failure to this list. Partial
                        // results are possible: for example, the old rows may be deleted while the
                        // new row is not added if Update throws.
                        Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren RalvoTor Application.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                    }
                    #endregion Update Applications list

                    #region Update applications view list
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + "for Dorveren RalvoTor Application", 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                        // This local SPList hides the static applicationViewList field for the
                        // rest of the method. That is why the seed loop below qualifies the field
                        // with the class name.
                        SPList applicationViewList = siteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];

                        if (applicationViewList != null)
                        {
                            // Delete existing entries for lid://dorveren.shcm
                            SPQuery query = new SPQuery();
                            // This is the same prefix filter, so every old view row for this
                            // application is removed before the seeds are added, whatever its
                            // View_x0020_ID.
                            string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.shcm</Value></Eq></Where>";
                            query.Query = queryString;
                            SPListItemCollection listItems = applicationViewList.GetItems(query);
                            if (listItems == null || listItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren RalvoTor Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);

                                // This is the same two-pass delete by item ID as in the
                                // applications region.
                                var deleteItems = new List<int>();
                                foreach (SPListItem listItem in listItems)
                                {
                                    deleteItems.Add(listItem.ID);
                                }

                                foreach (var itemID in deleteItems)
                                {
                                    var existingItem = applicationViewList.GetItemById(itemID);
                                    if (existingItem != null)
                                    {
                                        existingItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            }

                            // Add entries for lid://dorveren.shcm
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            // The loop is class-qualified to reach the static seed list. With two
                            // seeds, a clean run leaves two view rows for this prefix: Home and
                            // Documentation.
                            foreach (ApplicationViewData applicationView in DorverenRalvoTorEventReceiver.applicationViewList)
                            {
                                SPListItem addedItem = applicationViewList.Items.Add();
                                addedItem["Title"] = applicationView.Title;
                                addedItem["LogicalID_x0020_Prefix"] = applicationView.LogicalIDPrefix;
                                addedItem["ERP_x0020_Version"] = applicationView.ERPVersion;
                                addedItem["View_x0020_ID"] = applicationView.ViewID;
                                // The template string is stored as written, with its placeholders
                                // included.
                                addedItem["URL_x0020_Template"] = applicationView.URLTemplate;
                                // Each item is committed on its own, so a failure on the second
                                // seed still leaves the first one saved.
                                addedItem.Update();
                            }

                            // This logs the seed count, 2, rather than a count of rows that were
                            // actually written.
                            Logger.TraceToDeveloper("Successfully added - " + DorverenRalvoTorEventReceiver.applicationViewList.Count + " records for lid://dorveren.shcm into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren RalvoTor Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren RalvoTor Application.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                    }
                    #endregion Update applications view list

                    #region Update DorverenApplicationLanguageFallback view list
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren RalvoTor Application", 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                        // The fallback list is found on the root web by the title held in the core
                        // constants.
                        SPList languageFallbackList = siteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];

                        if (languageFallbackList != null)
                        {
                            // Delete existing entries for lid://dorveren.shcm
                            SPQuery query = new SPQuery();
                            // This is the same prefix filter, which clears every fallback row for
                            // this application before the seed is added again.
                            string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.shcm</Value></Eq></Where>";
                            query.Query = queryString;
                            SPListItemCollection listItems = languageFallbackList.GetItems(query);
                            if (listItems == null || listItems.Count <= 0)
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren RalvoTor Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("Deleting " + listItems.Count + " records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);

                                var deleteItems = new List<int>();
                                foreach (SPListItem listItem in listItems)
                                {
                                    deleteItems.Add(listItem.ID);
                                }

                                foreach (var itemID in deleteItems)
                                {
                                    var existingItem = languageFallbackList.GetItemById(itemID);
                                    if (existingItem != null)
                                    {
                                        existingItem.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper("Successfully deleted " + listItems.Count + " records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            }

                            // Add entries for lid://dorveren.shcm
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.shcm in " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                            // Unqualified access works here because no local variable hides this
                            // static field. The one seed gives one row with LocaleIdentifier "*"
                            // and FallbackLanguageCode EN.
                            foreach (var langaugeFallBack in langaugeFallBackList)
                            {
                                SPListItem addedItem = languageFallbackList.Items.Add();
                                addedItem["Title"] = langaugeFallBack.Title;
                                addedItem["LogicalID_x0020_Prefix"] = langaugeFallBack.LogicalIDPrefix;
                                addedItem["ERP_x0020_Version"] = langaugeFallBack.ERPVersion;
                                addedItem["LocaleIdentifier"] = langaugeFallBack.LocaleIdentifier;
                                addedItem["FallbackLanguageCode"] = langaugeFallBack.FallbackLanguageCode;
                                addedItem.Update();
                            }

                            Logger.TraceToDeveloper("Successfully added - " + DorverenRalvoTorEventReceiver.langaugeFallBackList.Count + " records for lid://dorveren.shcm into " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren RalvoTor Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure here stops only this list's update, and the deployment step
                        // still runs.
                        Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren RalvoTor Application.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                    }
                    #endregion Update applications view list

                    #region Dorveren Application settings -Dorveren Workspace Instance

                    try
                    {
                        // The farm property key is also the Logical_x0020_ID written below. Its
                        // value must parse as an absolute URI further down.
                        string ralvoTorBIConfigurationFarmPropertyValue = Utilities.GetPropertyRecursive(Constants.RalvoTorBIConfigurationFarmProperty);

                        // A null or empty value means there is no BI configuration, and the whole
                        // region is skipped without logging.
                        if (!String.IsNullOrEmpty(ralvoTorBIConfigurationFarmPropertyValue))
                        {//check if the workspacebi entry exists in application list
                            // The applications list is fetched again by title. The check below
                            // looks only for a workspacebi row, not for the row added in the first
                            // region.
                            SPList siteAppList = siteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];

                            // A deployment row is written only when a workspacebi row already
                            // exists. Otherwise the region ends and nothing is logged.
                            bool isWorkspaceBIEntryExists = CheckIfWorkspaceBIEntryExistsInAppList(siteAppList);

                            if (isWorkspaceBIEntryExists)
                            {
                                // A relative or malformed value throws UriFormatException, which
                                // the region's catch logs. In that case nothing is deleted or
                                // added.
                                Uri uri = new Uri(ralvoTorBIConfigurationFarmPropertyValue);
                                string biHostName = uri.Host;
                                // Uri.Port falls back to the scheme's default when none is given.
                                // For example, an https value with no port yields "443".
                                string biPort = uri.Port.ToString();
                                string scheme = uri.Scheme.ToString();

                                SPList siteAppDeploymentList = siteCollection.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                                // A missing deployment list skips this step silently, whereas the
                                // three list regions above log that case.
                                if (siteAppDeploymentList != null)
                                {
                                    // This removes earlier rows whose Logical_x0020_ID equals the
                                    // farm property key, so each successful activation leaves one
                                    // such deployment row.
                                    DeleteExistingDeploymentListEnteries(siteAppDeploymentList, Constants.RalvoTorBIConfigurationFarmProperty);

                                    SPListItem addedItem = siteAppDeploymentList.Items.Add();
                                    addedItem["Title"] = "Dorveren Workspace BI - RalvoTor";
                                    addedItem["ContentTypeId"] = string.Empty;
                                    // The version comes from the core library's BI version
                                    // constant, not the 11.4 used in the other lists.
                                    addedItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                    addedItem["Logical_x0020_ID"] = Constants.RalvoTorBIConfigurationFarmProperty;
                                    // A new GUID wrapped in braces is generated on each
                                    // activation, so this value differs between runs.
                                    addedItem["DorverenSiteLookup"] = "{" + System.Guid.NewGuid().ToString() + "}";
                                    addedItem["Hostname"] = biHostName;
                                    addedItem["Port"] = biPort;
                                    addedItem["Context"] = string.Empty;
                                    addedItem["TenantId"] = string.Empty;
                                    // This stores a bool: true when the parsed scheme is https,
                                    // and false for http or any other scheme.
                                    addedItem["Use_x0020_HTTPS"] = scheme.ToUpper().Equals("HTTPS");
                                    addedItem.Update();

                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.RalvoTorBIConfigurationFarmProperty + " in " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.RalvoTorDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // This catches failures from the property read, the URI parse, the delete
                        // or the add, and logs them to operations.
                        Logger.LogToOperations(e, "Exception while updating the List - " + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren RalvoTor Application.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                // This is reached only when opening the site collection throws, or when something
                // outside the inner catches fails.
                Logger.LogToOperations(e, "Exception while updating the Lists - " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName + ", " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName + ", and " + Dorveren.CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren RalvoTor Application.", 0, EventSeverity.Error, Constants.RalvoTorDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// This returns true when at least one item's LogicalID_x0020_Prefix equals the workspacebi
        /// prefix. A null list, a null result and an empty result all give false.
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool isExists = false;

            if (appList != null)
            {
                SPQuery query = new SPQuery();
                // The prefix is matched with Eq, so a row whose prefix merely starts with this
                // text does not count.
                string queryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = queryString;
                SPListItemCollection listItems = appList.GetItems(query);
                if (listItems == null || listItems.Count <= 0)
                {
                    isExists = false;
                }
                else
                {
                    isExists = true;
                }
            }

            return isExists;
        }

        /// <summary>
        /// This deletes every item whose Logical_x0020_ID equals logicalId. The caller must pass a
        /// non-null list. A null or empty query result returns without any change.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {

            SPQuery query = new SPQuery();
            // SecurityElement.Escape turns XML-special characters into entities, so a&b becomes
            // a&amp;b and the value cannot break the CAML markup.
            string queryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            query.Query = queryString;
            SPListItemCollection listItems = appDeploymentList.GetItems(query);
            if (listItems != null)
            {
                if (listItems.Count <= 0)
                {
                    return;
                }
                // IDs are collected first and the items deleted in a second pass, as in the list
                // regions of FeatureActivated.
                var deleteItems = new List<int>();
                foreach (SPListItem listItem in listItems)
                {
                    deleteItems.Add(listItem.ID);
                }

                foreach (var itemID in deleteItems)
                {
                    var existingItem = appDeploymentList.GetItemById(itemID);
                    if (existingItem != null)
                    {
                        existingItem.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// ApplicationViewData
        /// </summary>
        public struct ApplicationViewData
        {
            /// <summary>
            /// This immutable value type holds one views-list seed. FeatureActivated writes its
            /// fields to Title, LogicalID_x0020_Prefix, ERP_x0020_Version, View_x0020_ID and
            /// URL_x0020_Template.
            /// </summary>
            public readonly string Title;

            public readonly string LogicalIDPrefix;

            public readonly string ERPVersion;

            public readonly string ViewID;

            public readonly string URLTemplate;

            /// <summary>
            /// The constructor takes the values in field order and stores them as given, with no
            /// validation or null checks.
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
        /// ApplicationLanguageFallback
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            /// <summary>
            /// This immutable value type holds one language fallback seed. FeatureActivated writes
            /// its fields to Title, LogicalID_x0020_Prefix, ERP_x0020_Version, LocaleIdentifier and
            /// FallbackLanguageCode.
            /// </summary>
            public readonly string Title;

            public readonly string LogicalIDPrefix;

            public readonly string ERPVersion;

            public readonly string LocaleIdentifier;

            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The localIdentifier parameter fills LocaleIdentifier. Nothing is checked, so "*"
            /// passes through as it is.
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
        /// ApplicationVersionCompatibilities
        /// </summary>
        public struct ApplicationVersionCompatibilities
        {
            /// <summary>
            /// This immutable record pairs an ERP version with a backward compatibility version for
            /// one title and prefix.
            /// </summary>
            public readonly string Title;

            public readonly string LogicalIDPrefix;

            public readonly string ERPVersion;

            public readonly string BackwardCompatibilityVersion;

            /// <summary>
            /// The constructor stores the four arguments as given, with no validation.
            /// </summary>
            public ApplicationVersionCompatibilities(string title, string logicalIDPrefix, string erpVersion, string backwardCompatibilityVersion)
            {
                this.Title = title;
                this.LogicalIDPrefix = logicalIDPrefix;
                this.ERPVersion = erpVersion;
                this.BackwardCompatibilityVersion = backwardCompatibilityVersion;
            }
        }
    }
}
