/*
 * Feature receiver that, on activation, registers a diagnostics category, runs the base activation
 * and then opens the activated site collection's root web. In that web it replaces this
 * application's rows in three lists (applications, application views, language fallback): it
 * deletes every item whose LogicalID_x0020_Prefix matches and then adds fresh items, the last two
 * from the static tables below. A fourth step writes one deployment row, but only when a farm
 * property holds a BI server URL and the applications list has a workspace BI entry. Each step has
 * its own try/catch that logs and moves on, so a failure in one list does not stop the later
 * steps, and reactivating replaces these rows instead of duplicating them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.LX
{

    /// <summary>
    /// One row for the application views list; the constructor sets every readonly field once, and
    /// FeatureActivated copies each field into the column of the same meaning.
    /// </summary>
    public struct ApplicationViewData
    {
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string ViewID;
        /// <summary>
        /// Holds brace placeholders such as {Hostname} and {LogicalId}; nothing here substitutes
        /// them, they are stored in URL_x0020_Template as plain text.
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
    /// One row for the language fallback list, built the same way as ApplicationViewData and copied
    /// column by column in FeatureActivated.
    /// </summary>
    public struct ApplicationLanguageFallback
    {
        public readonly string Title;
        public readonly string LogicalIDPrefix;
        public readonly string ERPVersion;
        public readonly string LocaleIdentifier;
        public readonly string FallbackLanguageCode;

        /// <summary>
        /// The parameter localIdentifier is stored in the LocaleIdentifier field.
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
    /// GuidAttribute from System.Runtime.InteropServices gives this receiver type a fixed GUID
    /// instead of a generated one.
    /// </summary>
    [Guid("17b3cbd7-551d-40a6-b800-505e35295287")]
    public class DorverenLXEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Two view rows (Home and Documentation) sharing one prefix and ERP version; AsReadOnly
        /// keeps this static table from being changed between activations, and its Count (2) is
        /// what the views step reports as added.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList =
            new List<ApplicationViewData>(new ApplicationViewData[] {
                new ApplicationViewData("Dorveren LX - Home", "lid://dorveren.lx", "8.3.4", "Home", "{Hostname}:{Port}/{Context}/server/logon.xsp?dorverenMode=1&profile-id={TenantId}&environment={TenantId}&productVersion={ProductVersion}&logicalId={LogicalId}"),
                new ApplicationViewData("Dorveren LX - Documentation", "lid://dorveren.lx", "8.3.4", "Documentation", "{Hostname}:{Port}/{Context}/server/doc-link.xsp?productVersion={ProductVersion}&logicalId={LogicalId}&languageCode={LanguageCode}")
            }).AsReadOnly();

        /// <summary>
        /// A single fallback row with LocaleIdentifier "*" and FallbackLanguageCode "EN"; the
        /// fallback step adds one list item per entry here.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList =
          new List<ApplicationLanguageFallback>(new ApplicationLanguageFallback[] {
                new ApplicationLanguageFallback("Dorveren LX - Default", "lid://dorveren.lx", "8.3.4", "*", "EN")
            }).AsReadOnly();

        /// <summary>
        /// Site settings exposed to the base receiver; WebTitle and WebDescription return the same
        /// localized title from Constants.
        /// </summary>
        public override string WebTitle
        {
            get { return Constants.LXSiteTitle; }
        }

        public override string WebURL
        {
            get { return Constants.LXSiteURL; }
        }

        public override string WebDescription
        {
            get { return Constants.LXSiteTitle; }
        }

        /// <summary>
        /// "STS" is the SharePoint team site template name.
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
            get { return Constants.LXWebFeatureId; }
        }
        
        /// <summary>
        /// Single-entry category list handed to Logger.AddDiagnosticsArea at activation.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.LXDiagnosticCategoryName };

        /// <summary>
        /// Order matters here: logging setup, then the base activation, then four independent list
        /// steps inside one SPSite scope. An exception from base.FeatureActivated is not caught in
        /// this method, while exceptions from the list steps are logged and never rethrown, so
        /// activation reports success even if every list step failed.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registered first, before any trace call below uses LXDiagnosticAreaCategoryName.
            Logger.AddDiagnosticsArea(
                CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea,
                diagnosticCategories,
                /* EventSeverity */ EventSeverity.Error,
                /* TraceSeverity */ TraceSeverity.Medium);

            base.FeatureActivated(properties);

            try
            {
                // Casting Parent to SPSite requires a site-collection-scoped feature; a new SPSite
                // is opened from the parent's ID, and the using block disposes it after all four
                // steps finish.
                using (SPSite site = new SPSite(((SPSite)properties.Feature.Parent).ID))
                {
                    #region Add to Application list
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationsListName + " for Dorveren LX Application", 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                        // If this title lookup throws, the catch below logs the exception and
                        // control goes on to the views step.
                        SPList lstApplications = site.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];
                        if (lstApplications != null)
                        {
                            SPQuery oSpQuery = new SPQuery();
                            string dorverenLX = "lid://dorveren.lx";
                            // CAML equality on the internal field name, where _x0020_ encodes a
                            // space; only items whose prefix equals the value exactly are matched.
                            string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + dorverenLX + "</Value></Eq></Where>";
                            oSpQuery.Query = query;
                            SPListItemCollection collListItems = lstApplications.GetItems(oSpQuery);
                            if (collListItems != null && collListItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + collListItems.Count + " records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                                // IDs are collected first and items are deleted afterwards,
                                // fetched again by ID, so the query result is not changed while it
                                // is being enumerated.
                                List<int> IDlist = new List<int>();
                                foreach (SPListItem oListItem in collListItems)
                                    IDlist.Add(oListItem.ID);
                                foreach (int id in IDlist)
                                {
                                    SPListItem item = lstApplications.GetItemById(id);
                                    if (item != null)
                                        item.Delete();
                                }
                                // The count reported is the number the query returned, not a count
                                // of confirmed deletes; IDs that GetItemById no longer finds are
                                // skipped silently.
                                Logger.TraceToDeveloper("Successfully deleted " + collListItems.Count + " records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);

                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren LX Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding a record for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            // Exactly one applications row is written; unlike the other two lists
                            // it is built inline here rather than from a static table.
                            SPListItem newApp = lstApplications.Items.Add();
                            newApp["Title"] = "Dorveren LX";
                            newApp["LogicalID_x0020_Prefix"] = "lid://dorveren.lx";
                            newApp["ERP_x0020_Version"] = "8.3.4";

                            // Context is set to an empty string rather than left unset; the method
                            // columns get fixed text values.
                            newApp["Context"] = ""; 
                            newApp["DrillbackMethod"] = "JavascriptMessage";
                            newApp["FavoritesMethod"] = "JavascriptMessage";
                            
                            newApp["NavigationMethod"] = "UniqueIFrame";
                            newApp["App_x0020_Init_x0020_Message"] = "Implicit";

                            // Update commits the new item; if it throws, the catch below logs and
                            // the views step still runs.
                            newApp.Update();
                            Logger.TraceToDeveloper("Successfully added a record for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Missing list: nothing is deleted or added, and the views step still
                            // runs.
                            Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationsListName + "while setting up Dorveren LX Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception exception)
                    {
                        Logger.LogToOperations(exception, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationsListName + " while setting up Dorveren LX Application.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Add to Application Views list
                    try
                    {
                        // Same delete-then-add pattern as the applications step, keyed on the same
                        // prefix, but the rows come from ApplicationViewList.
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " for Dorveren LX Application", 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                        SPList lstApplicationViews = site.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationViewsListName];

                        if (lstApplicationViews != null)
                        {
                            SPQuery oSpQuery = new SPQuery();
                            string dorverenLX = "lid://dorveren.lx";
                            string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + dorverenLX + "</Value></Eq></Where>";
                            oSpQuery.Query = query;
                            SPListItemCollection collListItems = lstApplicationViews.GetItems(oSpQuery);
                            if (collListItems != null && collListItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + collListItems.Count + " records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                                List<int> IDlist = new List<int>();
                                foreach (SPListItem oListItem in collListItems)
                                    IDlist.Add(oListItem.ID);
                                foreach (int id in IDlist)
                                {
                                    SPListItem item = lstApplicationViews.GetItemById(id);
                                    if (item != null)
                                        item.Delete();
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + collListItems.Count + " records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren LX Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            // Adds one item per table entry, so two items with the table as
                            // defined above; each Update commits its item on its own, so a failure
                            // partway leaves the earlier items in place.
                            foreach (ApplicationViewData applicationViewData in ApplicationViewList)
                            {
                                SPListItem newApp = lstApplicationViews.Items.Add();
                                newApp["Title"] = applicationViewData.Title;
                                newApp["LogicalID_x0020_Prefix"] = applicationViewData.LogicalIDPrefix;
                                newApp["ERP_x0020_Version"] = applicationViewData.ERPVersion;

                                newApp["View_x0020_ID"] = applicationViewData.ViewID;
                                newApp["URL_x0020_Template"] = applicationViewData.URLTemplate;

                                newApp.Update();
                            }

                            // Reports the table's Count, not a count of confirmed inserts.
                            Logger.TraceToDeveloper("Successfully added - " + ApplicationViewList.Count + " records for " + dorverenLX + " into " + CompanyOn.Core.Constants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren LX Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                        }

                    }
                    catch (Exception exception)
                    {
                        Logger.LogToOperations(exception, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationViewsListName + " while setting up Dorveren LX Application.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Add to Application Language Fallback list
                    try
                    {
                        // The constant named ApplicationLanguageFallbackViewName is used as the
                        // list title both for the lookup and in every message of this step.
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " for Dorveren LX Application", 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                        SPList lstApplicationLanguageFallback = site.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName];

                        if (lstApplicationLanguageFallback != null)
                        {
                            SPQuery oSpQuery = new SPQuery();
                            string dorverenLX = "lid://dorveren.lx";
                            string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>" + dorverenLX + "</Value></Eq></Where>";
                            oSpQuery.Query = query;
                            SPListItemCollection collListItems = lstApplicationLanguageFallback.GetItems(oSpQuery);
                            if (collListItems != null && collListItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + collListItems.Count + " records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                                List<int> IDlist = new List<int>();
                                foreach (SPListItem oListItem in collListItems)
                                    IDlist.Add(oListItem.ID);
                                foreach (int id in IDlist)
                                {
                                    SPListItem item = lstApplicationLanguageFallback.GetItemById(id);
                                    if (item != null)
                                        item.Delete();
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + collListItems.Count + " records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren LX Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding records for " + dorverenLX + " in " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                            // With the table as defined, this adds a single item with
                            // LocaleIdentifier "*" and FallbackLanguageCode "EN".
                            foreach (ApplicationLanguageFallback languageFallbackData in ApplicationLanguageFallbackList)
                            {
                                SPListItem newApp = lstApplicationLanguageFallback.Items.Add();
                                newApp["Title"] = languageFallbackData.Title;
                                newApp["LogicalID_x0020_Prefix"] = languageFallbackData.LogicalIDPrefix;
                                newApp["ERP_x0020_Version"] = languageFallbackData.ERPVersion;

                                newApp["LocaleIdentifier"] = languageFallbackData.LocaleIdentifier;
                                newApp["FallbackLanguageCode"] = languageFallbackData.FallbackLanguageCode;

                                newApp.Update();
                            }

                            Logger.TraceToDeveloper("Successfully added - " + ApplicationLanguageFallbackList.Count + " records for " + dorverenLX + " into " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren LX Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                        }

                    }
                    catch (Exception exception)
                    {
                        Logger.LogToOperations(exception, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren LX Application.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Add to BI Configuration List
                    try
                    {
                        // Reads the BI server URL stored under the LXBIConfigurationFarmProperty
                        // key; a null or empty result skips this whole step without logging
                        // anything.
                        string cc9BIServerUrl = Utilities.GetPropertyRecursive(Constants.LXBIConfigurationFarmProperty);
                        if (!string.IsNullOrEmpty(cc9BIServerUrl))
                        {
                            SPList applicationList = site.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationsListName];
                            // The deployment row is written only if the applications list already
                            // contains a workspace BI entry; if not, the step ends silently.
                            bool isWorkspaceEntery = CheckIfWorkspaceBIEntryExistsInAppList(applicationList);
                            if (isWorkspaceEntery)
                            {
                                // new Uri throws UriFormatException for a value that is not an
                                // absolute URI, and the catch below logs it. Uri.Port falls back
                                // to the scheme default, so an https value with no explicit port
                                // gives port "443".
                                Uri cc9BIServerUri = new Uri(cc9BIServerUrl);
                                string hostname = cc9BIServerUri.Host;
                                string port = cc9BIServerUri.Port.ToString();
                                // Uri.Scheme is already a string, returned in lowercase, e.g.
                                // "https".
                                string schema = cc9BIServerUri.Scheme.ToString();

                                SPList appDeploymentList = site.RootWeb.Lists[CompanyOn.Core.Constants.ApplicationDeploymentListName];
                                if (appDeploymentList != null)
                                {
                                    // Removes earlier rows with the same Logical_x0020_ID first,
                                    // so repeated activation leaves one deployment row for this
                                    // key.
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.LXBIConfigurationFarmProperty);

                                    SPListItem newApp = appDeploymentList.Items.Add();
                                    newApp["Title"] = "Dorveren Workspace BI - LX";
                                    newApp["ContentTypeId"] = string.Empty;
                                    newApp["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                    newApp["Logical_x0020_ID"] = Constants.LXBIConfigurationFarmProperty;
                                    // A new braced GUID is generated on each activation, so this
                                    // column's value changes every time the row is recreated.
                                    newApp["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                    newApp["Hostname"] = hostname;
                                    newApp["Port"] = port;
                                    newApp["Context"] = string.Empty;
                                    newApp["TenantId"] = string.Empty;
                                    // Case-insensitive comparison through ToUpper: scheme "https"
                                    // gives true, while "http" or any other scheme gives false.
                                    newApp["Use_x0020_HTTPS"] = schema.ToUpper().Equals("HTTPS") ? true : false;
                                    newApp.Update();
                                    // Logged only on success; when the deployment list lookup
                                    // returns null, the step ends without any message.
                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.LXBIConfigurationFarmProperty + " in " + CompanyOn.Core.Constants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.LXDiagnosticAreaCategoryName);
                                }
                            }

                        }
                    }
                    catch (Exception exception)
                    {
                        // Covers a bad URI, a list lookup failure or a failed Update in the BI
                        // step; it is logged and activation continues.
                        Logger.LogToOperations(exception, "Exception while updating the List - " + CompanyOn.Core.Constants.ApplicationDeploymentListName + " while setting up Dorveren LX Application.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
                    }
                    #endregion
                }
            }
            catch (Exception exception)
            {
                // Reached only by failures outside the inner try blocks, such as the Parent cast
                // or opening the SPSite; inner failures are handled by their own catch blocks and
                // never get here.
                Logger.LogToOperations(exception, "Exception while updating the Lists - " + CompanyOn.Core.Constants.ApplicationViewsListName + ", " + CompanyOn.Core.Constants.ApplicationsListName + ", and " + CompanyOn.Core.Constants.ApplicationLanguageFallbackViewName + " while setting up Dorveren LX Application.", 0, EventSeverity.Error, Constants.LXDiagnosticAreaCategoryName);
            }
        }


        /// <summary>
        /// Returns true when the applications list holds at least one item whose
        /// LogicalID_x0020_Prefix equals the workspace BI prefix exactly; a null list or an empty
        /// or null result gives false. The query is an exact CAML Eq, so longer prefixes that only
        /// start with that value do not count.
        /// </summary>
        bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool ifEntryExists = false;
            if (appList != null)
            {
                SPQuery oSpQuery = new SPQuery();
                string cc9BIAppQueryForLX = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                oSpQuery.Query = cc9BIAppQueryForLX;
                SPListItemCollection collListItems = appList.GetItems(oSpQuery);
                if (collListItems == null || collListItems.Count <= 0)
                {
                    ifEntryExists = false;
                }
                else
                {
                    ifEntryExists = true;
                }
            }
            return ifEntryExists;
        }

        /// <summary>
        /// Deletes every deployment-list item whose Logical_x0020_ID equals logicalId.
        /// SecurityElement.Escape replaces XML special characters such as &amp; and &lt; so the
        /// value cannot break the CAML markup. It returns early on an empty result, and uses the
        /// same collect-IDs-then-delete order as FeatureActivated so the query result is not
        /// changed while it is enumerated.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery oSpQuery = new SPQuery();
            string query = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalId) + "</Value></Eq></Where>";
            oSpQuery.Query = query;
            SPListItemCollection collListItems = appDeploymentList.GetItems(oSpQuery);
            if (collListItems != null)
            {
                if (collListItems.Count <= 0)
                {
                    return;
                }

                List<int> IDlist = new List<int>();
                foreach (SPListItem oListItem in collListItems)
                {
                    IDlist.Add(oListItem.ID);
                }

                foreach (int id in IDlist)
                {
                    SPListItem item = appDeploymentList.GetItemById(id);
                    if (item != null)
                        item.Delete();
                }
            }
        }


    }
}
