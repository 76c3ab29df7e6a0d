using System;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;
using System.Collections.ObjectModel;
using CompanyOnConstants = Dorveren.CompanyOn.Core.Constants;

namespace Dorveren.SCE
{
    /// <summary>
    /// Deploys the Dorveren SCE dorveren component.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("99b16e8e-4a96-4748-95cd-c5291ac1571c")]
    public class DorverenSCEEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Rows written by ReplaceLanguageFallBack, one list item per entry, in the constructor
        /// order title, prefix, ERP version, locale identifier and fallback language code. The
        /// single row maps locale "*" for version 10.0 to "en". The ReadOnlyCollection wrapper
        /// makes Add or Remove through IList throw NotSupportedException.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(
           new[] 
                        {
                            new ApplicationLanguageFallback("Dorveren10 SCE", "lid://dorveren.wm", "10.0", "*", "en")
                        });
        /// <summary>
        /// Rows written by ReplaceVersionCompatability, one list item each, so these two entries
        /// give two items after activation. Each maps a newer version (10.1, 10.2) back to 10.0.
        /// Adding a row here adds a list item on the next activation.
        /// </summary>
        private static readonly IList<ApplicationVersionCompatibilities> appVersionCompatibilties = new ReadOnlyCollection<ApplicationVersionCompatibilities>(
                new[] 
                {
                    new ApplicationVersionCompatibilities("Dorveren10 SCE 10.1 Backward compatibility",   "lid://dorveren.wm", "10.1", "10.0"),
                    new ApplicationVersionCompatibilities("Dorveren10 SCE 10.2 Backward compatibility",   "lid://dorveren.wm", "10.2", "10.0")
                });

        /// <summary>
        /// Single category handed to Logger.AddDiagnosticsArea at the start of FeatureActivated.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string> { Constants.SCEDiagnosticCategoryName };

        /// <summary>
        /// Overrides a base receiver setting and always reports that unique permissions are wanted.
        /// </summary>
        public override bool UseUniquePermissions
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the same constant as WebTitle, so description and title are identical.
        /// </summary>
        public override string WebDescription
        {
            get
            {
                return Constants.SCESiteTitle;
            }
        }

        /// <summary>
        /// Overrides the base receiver's web feature ID with the SCE constant.
        /// </summary>
        public override Guid WebFeatureId
        {
            get
            {
                return Constants.SCEWebFeatureId;
            }
        }

        /// <summary>
        /// "STS" is SharePoint's team site template name.
        /// </summary>
        public override string WebTemplate
        {
            get
            {
                return "STS";
            }
        }

        /// <summary>
        /// Returns the same constant as WebDescription.
        /// </summary>
        public override string WebTitle
        {
            get
            {
                return Constants.SCESiteTitle;
            }
        }

        /// <summary>
        /// Overrides the base receiver's web URL with the SCE site URL constant.
        /// </summary>
        public override string WebURL
        {
            get
            {
                return Constants.SCESiteURL;
            }
        }

        /// <summary>
        /// The diagnostics area is registered before anything else, so later Logger calls in this
        /// method can write to the SCE category. base.FeatureActivated sits outside the try block,
        /// so an exception from it propagates to SharePoint and the list updates below never run.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            Logger.AddDiagnosticsArea(CompanyOnConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            base.FeatureActivated(properties);


            try
            {
                // The feature must be site-scoped. If Parent is not an SPSite, the as cast yields
                // null, .ID throws, and the catch below logs it. A new SPSite is opened from the
                // ID and disposed by the using block.
                using (SPSite RootSite = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // Each of these steps catches and logs its own exceptions, so a failure in one
                    // list does not stop the next step. The outer catch therefore sees mainly
                    // failures in opening the site.
                    ReplaceAppList(RootSite);
                    ReplaceAppViewList(RootSite);
                    ReplaceLanguageFallBack(RootSite);
                    ReplaceVersionCompatability(RootSite);
                    AddToApplicationDeploymentList(RootSite);
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so activation still completes even when
                // the list updates failed.
                Logger.LogToOperations(ex, 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
            }

        }

        private void ReplaceVersionCompatability(SPSite currSite)
        {
            try
            {
                // Delete existing entries in the version compatibility list and
                // add entry from appVersionCompatibilties

                Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + "for Dorveren SCE Application", 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                // A null result goes to the else branch and is logged. A lookup that throws
                // instead ends in the catch at the bottom.
                SPList list = currSite.RootWeb.Lists[CompanyOnConstants.ApplicationVersionCompatibiltyViewName];
                if (list != null)
                {
                    SPQuery query = new SPQuery();
                    // CAML exact-match (Eq) on the internal field name, where _x0020_ encodes a
                    // space. Only items whose value equals the full string are matched, despite
                    // the field being called a prefix.
                    string qDef = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.wm</Value></Eq></Where>";
                    query.Query = qDef;

                    SPListItemCollection records = list.GetItems(query);
                    if (records != null && records.Count > 0)
                    {
                        Logger.TraceToDeveloper("Deleting " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);

                        // The IDs are copied out first, and each item is then fetched again by ID
                        // and deleted. This way items are not deleted while the query result
                        // collection is being enumerated.
                        List<int> recordIDs = new List<int>();
                        foreach (SPListItem record in records)
                        {
                            recordIDs.Add(record.ID);
                        }

                        foreach (int recordID in recordIDs)
                        {
                            SPListItem record = list.GetItemById(recordID);
                            // Skips an ID whose item can no longer be fetched as non-null.
                            if (record != null)
                            {
                                record.Delete();
                            }
                        }
                        // Reuses records.Count, the number found by the query, as the number
                        // deleted.
                        Logger.TraceToDeveloper("Successfully deleted " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren SCE Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                    // Each list.Items.Add() creates a new item, which is stored only when Update()
                    // is called. The column names are the list's internal field names.
                    foreach (ApplicationVersionCompatibilities appVersionCompatibility in appVersionCompatibilties)
                    {
                        SPListItem listItem = list.Items.Add();

                        listItem["Title"] = appVersionCompatibility.Title;
                        listItem["LogicalID_x0020_Prefix"] = appVersionCompatibility.LogicalIdPrefix;
                        listItem["ERP_x0020_Version"] = appVersionCompatibility.ApplicationVersion;
                        listItem["BackwardCompatibilityVersion"] = appVersionCompatibility.BackwardCompatibilityVersion;
                        listItem.Update();
                    }
                    // ItemCount is the list's total item count, so it also includes items with
                    // other prefixes.
                    Logger.TraceToDeveloper("Successfully added - " + list.ItemCount + " records for lid://dorveren.wm into " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren SCE Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SCEDiagnosticAreaCategoryName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren SCE Application.", 0, EventSeverity.Error, Constants.SCEDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Same delete-then-add pattern as ReplaceVersionCompatability, but with one hard-coded
        /// applications row instead of a table.
        /// </summary>
        private void ReplaceAppList(SPSite currSite)
        {
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationsListName + "for Dorveren SCE Application", 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                SPList list = currSite.RootWeb.Lists[CompanyOnConstants.ApplicationsListName];
                if (list != null)
                {

                    SPQuery query = new SPQuery();
                    // Same exact-match query as the other replace methods; the applications list
                    // uses the same internal prefix field name.
                    string qDef = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.wm</Value></Eq></Where>";
                    query.Query = qDef;


                    SPListItemCollection records = list.GetItems(query);
                    if (records != null && records.Count > 0)
                    {
                        Logger.TraceToDeveloper("Deleting " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);

                        // IDs are collected before deletion for the same reason as in
                        // ReplaceVersionCompatability.
                        List<int> recordIDs = new List<int>();
                        foreach (SPListItem record in records)
                        {
                            recordIDs.Add(record.ID);
                        }

                        foreach (int recordID in recordIDs)
                        {
                            SPListItem record = list.GetItemById(recordID);
                            if (record != null)
                            {
                                record.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationsListName + " while setting up Dorveren SCE Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.wm in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                    // All values of the single applications row are literals. A different context
                    // or messaging method must be changed here, because no table feeds this row.
                    SPListItem listItemOne = list.Items.Add();

                    listItemOne["Title"] = "Dorveren10SCE";
                    listItemOne["LogicalID_x0020_Prefix"] = "lid://dorveren.wm";
                    listItemOne["ERP_x0020_Version"] = "10.0";
                    listItemOne["Context"] = "scprd";
                    listItemOne["DrillbackMethod"] = "JavascriptMessage";
                    listItemOne["FavoritesMethod"] = "JavascriptMessage";
                    listItemOne["NavigationMethod"] = "UniqueIFrame";
                    listItemOne["App_x0020_Init_x0020_Message"] = "Implicit";
                    listItemOne.Update();

                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.wm in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                }
                else
                {
                    // Uses the category constant rather than the area category used by the trace
                    // calls above.
                    Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationsListName + "while setting up Dorveren SCE Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationsListName + "while setting up Dorveren SCE Application.", 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Same pattern as the other replace methods, but it returns early when the list is null.
        /// Its trace runs before the try, so it executes even if the lookup fails.
        /// </summary>
        private void ReplaceAppViewList(SPSite currSite)
        {
            Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationViewsListName + "for Dorveren SCE Application", 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);

            try
            {
                SPList list = currSite.RootWeb.Lists[CompanyOnConstants.ApplicationViewsListName];
                if (list == null)
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationViewsListName + " while setting up Dorveren SCE Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
                    return;
                }

                SPQuery query = new SPQuery();
                string qDef = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.wm</Value></Eq></Where>";
                query.Query = qDef;

                SPListItemCollection records = list.GetItems(query);
                if (records != null && records.Count > 0)
                {
                    Logger.TraceToDeveloper("Deleting " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);

                    // IDs are gathered first, then each item is looked up and deleted separately.
                    List<int> recordIDs = new List<int>();
                    foreach (SPListItem record in records)
                    {
                        recordIDs.Add(record.ID);
                    }

                    foreach (int recordID in recordIDs)
                    {
                        SPListItem record = list.GetItemById(recordID);
                        if (record != null)
                        {
                            record.Delete();
                        }
                    }
                    Logger.TraceToDeveloper("Successfully deleted " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                }
                else
                {
                    Logger.TraceToDeveloper("No existing records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationViewsListName + " while setting up Dorveren SCE Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                }

                Logger.TraceToDeveloper("Adding records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);
                // Adds two views, Home and Documentation, both for version 10.0. Each URL template
                // holds brace-delimited tokens that are stored verbatim; no substitution happens
                // in this code.
                SPListItem listItemOne = list.Items.Add();

                listItemOne["Title"] = "Dorveren10 SCE version 10 - Home";
                listItemOne["LogicalID_x0020_Prefix"] = "lid://dorveren.wm";
                listItemOne["ERP_x0020_Version"] = "10.0";
                listItemOne["View_x0020_ID"] = "Home";
                listItemOne["URL_x0020_Template"] = "{Hostname}:{Port}/{Context}/sce/sceapp.ctrl";
                listItemOne.Update();

                SPListItem listItemTwo = list.Items.Add();

                listItemTwo["Title"] = "Dorveren10 SCE version 10 - Documentation";
                listItemTwo["LogicalID_x0020_Prefix"] = "lid://dorveren.wm";
                listItemTwo["ERP_x0020_Version"] = "10.0";
                listItemTwo["View_x0020_ID"] = "Documentation";
                // The token spelling {LangaugeCode} is stored exactly as written.
                listItemTwo["URL_x0020_Template"] = "{Hostname}:{Port}/svc_{Context}/app/help/sceapp/{LangaugeCode}/documentation.html";
                listItemTwo.Update();

                Logger.TraceToDeveloper("Successfully added records for lid://dorveren.wm into " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);


            }
            catch (Exception)
            {
                Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationViewsListName + " while setting up Dorveren SCE Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
            }
        }

        private void ReplaceLanguageFallBack(SPSite currSite)
        {
            try
            {
                Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " for Dorveren HMS Application", 0, TraceSeverity.Medium, Constants.SCEDiagnosticCategoryName);
                SPList list = currSite.RootWeb.Lists[CompanyOnConstants.ApplicationLanguageFallbackViewName];
                if (list != null)
                {
                    SPQuery query = new SPQuery();
                    // The same exact-match filter on the prefix field.
                    string qDef = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.wm</Value></Eq></Where>";
                    query.Query = qDef;

                    SPListItemCollection records = list.GetItems(query);
                    if (records != null && records.Count > 0)
                    {
                        Logger.TraceToDeveloper("Deleting " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticCategoryName);

                        // IDs are copied before deletion, as in the other replace methods.
                        List<int> recordIDs = new List<int>();
                        foreach (SPListItem record in records)
                        {
                            recordIDs.Add(record.ID);
                        }

                        foreach (int recordID in recordIDs)
                        {
                            SPListItem record = list.GetItemById(recordID);
                            if (record != null)
                            {
                                record.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + records.Count + " records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.SCEDiagnosticCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.wm in " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticCategoryName);
                    // One item per table entry. With the current table this adds exactly one row,
                    // with locale "*" and fallback "en".
                    foreach (ApplicationLanguageFallback appLanguageFallback in ApplicationLanguageFallbackList)
                    {
                        SPListItem listItem = list.Items.Add();

                        listItem["Title"] = appLanguageFallback.Title;
                        listItem["LogicalID_x0020_Prefix"] = appLanguageFallback.LogicalIDPrefix;
                        listItem["ERP_x0020_Version"] = appLanguageFallback.ERPVersion;
                        listItem["LocaleIdentifier"] = appLanguageFallback.LocaleIdentifier;
                        listItem["FallbackLanguageCode"] = appLanguageFallback.FallbackLanguageCode;
                        listItem.Update();
                    }
                    // Unlike ReplaceVersionCompatability, this message reports no count.
                    Logger.TraceToDeveloper("Successfully added -  records for lid://dorveren.wm into " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren HMS Application.", 0, EventSeverity.Error, Constants.SCEDiagnosticCategoryName);
            }

        }

        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool result = false;
            if (appList != null)
            {
                SPQuery query = new SPQuery();
                // The same exact-match CAML pattern, but it targets the workspacebi prefix rather
                // than this application's.
                string qDef = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = qDef;

                SPListItemCollection records = appList.GetItems(query);
                if (records != null && records.Count > 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one deployment row only when the farm BI property is non-empty and the applications
        /// list already holds a workspacebi entry. Otherwise it does nothing and logs nothing. Any
        /// exception, including a malformed URL, is caught and logged at the bottom.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                //first get the farm settings for BI configuration
                string urlBIConfig = Utilities.GetPropertyRecursive(Constants.SCEBIConfigurationFarmProperty);
                // A null or empty property value skips the whole step.
                if (!string.IsNullOrEmpty(urlBIConfig))
                {
                    //Before updating the Application Deployment list we need to check 
                    //if Dorveren Environment Management Solution is actually Installed or not
                    SPList appList = currentSite.RootWeb.Lists[CompanyOnConstants.ApplicationsListName];

                    bool isEnvironmentMgmt = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                    if (isEnvironmentMgmt)
                    {
                        //If there is no an entry for logicalID - lid://dorveren.workspacebi in Application list,
                        //then Environment management solution has not been installed in the site yet
                        //And there is no need to make entries into Application deployment list

                        Uri uriBIConfig = new Uri(urlBIConfig);
                        string hostname = uriBIConfig.Host;
                        // Uri.Port gives the scheme's default port when none is written. For
                        // example, an https value without a port yields "443".
                        string port = uriBIConfig.Port.ToString();
                        // Uri.Scheme is already a string, and it is lower case, which is why the
                        // later comparison upper-cases it first.
                        string protocol = uriBIConfig.Scheme.ToString();

                        // If this list is null, the step ends silently without logging.
                        SPList list = currentSite.RootWeb.Lists[CompanyOnConstants.ApplicationDeploymentListName];

                        if (list != null)
                        {
                            // Removes earlier rows whose Logical ID equals the property name
                            // constant, which is the same value written into Logical_x0020_ID
                            // below. Re-activation therefore replaces the row instead of adding a
                            // second one.
                            DeleteExistingDeploymentListEnteries(list, Constants.SCEBIConfigurationFarmProperty);

                            //create entry for SCE - DSH entry
                            SPListItem listItem = list.Items.Add();

                            listItem["Title"] = "Dorveren Workspace BI - SCE";
                            listItem["ContentTypeId"] = string.Empty;
                            listItem["ERP_x0020_Version"] = CompanyOnConstants.DorverenInContextBIVersion;
                            listItem["Logical_x0020_ID"] = Constants.SCEBIConfigurationFarmProperty;
                            // A new brace-wrapped GUID is generated on every activation, so this
                            // value changes each time the row is recreated.
                            listItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                            listItem["Hostname"] = hostname;
                            listItem["Port"] = port;
                            listItem["Context"] = string.Empty;
                            listItem["TenantId"] = string.Empty;
                            // True only when the scheme is https in any letter case; http gives
                            // false.
                            listItem["Use_x0020_HTTPS"] = (protocol.ToUpper().Equals("HTTPS") ? true : false);
                            listItem.Update();
                            Logger.TraceToDeveloper("Successfully added records for " + Constants.SCEBIConfigurationFarmProperty + " in " + CompanyOnConstants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.SCEDiagnosticAreaCategoryName);


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationDeploymentListName + " while setting up Dorveren SCE Application.", 0, EventSeverity.Error, Constants.SCEDiagnosticAreaCategoryName);
            }


        }

        /// <summary>
        /// Deletes every item whose Logical_x0020_ID equals logicalId exactly. logicalId is
        /// inserted into the CAML text as is, so it must not contain XML markup characters. A null
        /// or empty result means nothing is deleted.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            SPQuery query = new SPQuery();
            string qDef = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + logicalId + "</Value></Eq></Where>";
            query.Query = qDef;

            SPListItemCollection records = appDeploymentList.GetItems(query);

            if (records != null)
            {
                if (records.Count <= 0)
                {
                    return;
                }

                // IDs are copied before deleting, as in the replace methods.
                List<int> recordIDs = new List<int>();
                foreach (SPListItem record in records)
                {
                    recordIDs.Add(record.ID);
                }

                foreach (int recordID in recordIDs)
                {
                    SPListItem record = appDeploymentList.GetItemById(recordID);
                    if (record != null)
                    {
                        record.Delete();
                    }
                }
            }
        }

        #region Sub-classes

        /// <summary>
        /// Immutable row for the language fallback list. Its fields map one-to-one onto the columns
        /// set in ReplaceLanguageFallBack: Title, prefix, ERP version, LocaleIdentifier and
        /// FallbackLanguageCode.
        /// </summary>
        public struct ApplicationLanguageFallback
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string LocaleIdentifier;
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The parameter localIdentifier fills the LocaleIdentifier field; arguments are stored
            /// unchanged, and null values are not checked.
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
        /// Immutable row for the version compatibility list. ApplicationVersion goes to the ERP
        /// version column, and BackwardCompatibilityVersion names the older version it stays
        /// compatible with.
        /// </summary>
        public struct ApplicationVersionCompatibilities
        {
            public readonly string Title;
            public readonly string LogicalIdPrefix;
            public readonly string ApplicationVersion;
            public readonly string BackwardCompatibilityVersion;

            /// <summary>
            /// Stores all four arguments unchanged; the positional order matters because every
            /// parameter is a string.
            /// </summary>
            public ApplicationVersionCompatibilities(string title, string logicalIdPrefix, string applicationVersion,
                                                    string backwardCompatibilityVersion)
            {
                Title = title;
                LogicalIdPrefix = logicalIdPrefix;
                ApplicationVersion = applicationVersion;
                BackwardCompatibilityVersion = backwardCompatibilityVersion;
            }

        }
        #endregion
    }
}
