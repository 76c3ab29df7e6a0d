/*
 * On activation, this feature receiver rewrites the SmartStream Assets records in the site
 * collection's root-web lists, and it may also add a Workspace BI deployment entry.
 * FeatureActivated first registers the diagnostics category and runs the base activation. It then
 * opens the site collection by ID and calls three helpers in a fixed order: the applications list,
 * the application views list, then the deployment list. Each helper catches and logs its own
 * exceptions, so a failure in one does not stop the next. The Constants class supplies the names,
 * GUIDs, claim values and logging categories that these members share.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.SmartStreamAssets
{
    /// <summary>
    /// Read-only static properties for the names and keys that the receiver and its logging use;
    /// each getter builds its value again on every access.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// A new Guid instance is parsed on every read; WebFeatureId returns this value.
        /// </summary>
        public static Guid SmartStreamAssetsWebFeatureId { get { return new Guid("a5ba8dc8-e4cf-4753-8cbf-4e00d66f57b9"); } }

        /// <summary>
        /// The title is resolved from the "Site_Title" resource key in the
        /// Dorveren.SmartStreamAssets resource set on each access, and it serves as both WebTitle
        /// and WebDescription.
        /// </summary>
        public static string SmartStreamAssetsSiteTitle { get { return Utilities.GetLocalizedString("$Resources:Site_Title", "Dorveren.SmartStreamAssets"); } }
        /// <summary>
        /// The URL value contains a space, exactly as written here.
        /// </summary>
        public static string SmartStreamAssetsSiteURL { get { return "SmartStream Assets"; } }
        public static string ApplicationName { get { return "SmartStream Assets"; } }


        public static string SmartStreamAssetsSharePointGroupName { get { return "SmartStream Assets"; } }
        public static string SmartStreamAssetsSharePointGroupDescription { get { return "SmartStream Assets SharePoint Group"; } }

        /// <summary>
        /// These three values describe a claim: its type (written as a URI string), its name and
        /// its note.
        /// </summary>
        public static string SmartStreamAssetsClaimType { get { return @"http://schemas.dorveren.com/claims/ApplicationInstance"; } }
        public static string SmartStreamAssetsClaimName { get { return "SmartStream Assets"; } }
        public static string SmartStreamAssetsClaimNote { get { return "SmartStream Assets Claim"; } }
        public static string SmartStreamAssetsDiagnosticCategoryName { get { return "Dorveren SmartStream Assets"; } }

        /// <summary>
        /// The value combines the shared logging area and this category with a slash, giving
        /// "&lt;area&gt;/Dorveren SmartStream Assets".
        /// </summary>
        public static string SmartStreamAssetsDiagnosticAreaCategoryName { get { return Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea + @"/" + SmartStreamAssetsDiagnosticCategoryName; } }
        /// <summary>
        /// This key has two roles: it is the property name passed to
        /// Utilities.GetPropertyRecursive, and it is the Logical ID that is queried and written in
        /// the application deployment list.
        /// </summary>
        public static string SmartStreamAssetsBIConfigurationFarmProperty { get { return "lid://dorveren.workspacebi.ss"; } }
    }

    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("82708220-378f-47f3-ba94-37f8d1fee3af")]
    public class DorverenSmartStreamAssetsEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// Holds only the assets diagnostics category, which is registered under the shared logging
        /// area at the start of FeatureActivated.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
                                                                      {
                                                                          Constants.SmartStreamAssetsDiagnosticCategoryName
                                                                      };

        /// <summary>
        /// These overrides describe the web for CompanionFeatureReceiver; the title and description
        /// both come from the same localized site title.
        /// </summary>
        public override string WebTitle
        {
            get { return Constants.SmartStreamAssetsSiteTitle; }
        }

        public override string WebURL
        {
            get {return Constants.SmartStreamAssetsSiteURL ;}
        }

        public override string WebDescription
        {
            get { return Constants.SmartStreamAssetsSiteTitle; }
        }

        public override string WebTemplate
        {
            // "STS" is the SharePoint team site template name.
            get { return "STS"; }
        }

        /// <summary>
        /// Returns true, so the web is marked to use its own permissions instead of inheriting
        /// them.
        /// </summary>
        public override bool UseUniquePermissions
        {
           get { return true; }
        }

        public override Guid WebFeatureId
        {
            get { return Constants.SmartStreamAssetsWebFeatureId; }
        }

        #region FeatureActivated
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Registration happens before anything else, including the base activation, with Error
            // as the event severity and Medium as the trace severity.
            Logger.AddDiagnosticsArea(Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // The base activation sits outside the try block, so an exception from it leaves this
            // method and none of the list updates run.
            base.FeatureActivated(properties);
            
            try
            {
                // The feature's parent is cast with "as". A parent that is not an SPSite yields
                // null, and reading ID then throws; the catch below logs that. The SPSite opened
                // here is disposed when the using block ends.
                using(SPSite currSite = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // The order matters: AddToApplicationDeploymentList checks the applications
                    // list, so that list is rewritten first.
                    ReplaceAppList(currSite);
                    ReplaceAppViewList(currSite);
                    AddToApplicationDeploymentList(currSite);
                }
            }
            catch(Exception)
            {
                // The exception object is discarded, so only this fixed message is logged, with
                // event id 0.
                Logger.LogToOperations("Exception while activating Dorveren.SmartStreamAssets features",0, EventSeverity.Error,Constants.SmartStreamAssetsDiagnosticCategoryName);
            }
        }

        private void ReplaceAppList(SPSite currSite)
        {
            try
            {
                Logger.TraceToDeveloper("Updating the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationsListName
                    + " for Dorveren SmartStream Assets Application"
                    , Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
                // The list is looked up by title on the root web of the site collection.
                var applicationsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                if (applicationsList != null)
                {
                    // Delete all records that exist already
                    SPQuery queryExistingLID = new SPQuery();
                    StringBuilder queryXML = new StringBuilder();
                    // The CAML Where clause combines two Eq tests with And, so an item must match
                    // both the prefix and the version. The field names use _x0020_ to encode the
                    // spaces in their internal names.
                    queryXML.Append("<Where>");
                    queryXML.Append("     <And>");
                    queryXML.Append("            <Eq>");
                    queryXML.Append("                <FieldRef Name='LogicalID_x0020_Prefix' />");
                    queryXML.Append("                <Value Type='Text'>lid://dorveren.ss</Value>");
                    queryXML.Append("            </Eq>");
                    queryXML.Append("            <Eq>");
                    queryXML.Append("                <FieldRef Name='ERP_x0020_Version' />");
                    queryXML.Append("                <Value Type='Text'>1.0</Value>");
                    queryXML.Append("            </Eq>");
                    queryXML.Append("     </And>");                   
                    queryXML.Append("</Where>");

                    queryExistingLID.Query = queryXML.ToString();
                    var appListItems = applicationsList.GetItems(queryExistingLID);
                    // A null or empty result only writes a trace, and the method goes on to add
                    // the record.
                    if ((appListItems == null) || (appListItems.Count <= 0))
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.ss in "
                            + Dorveren.CompanyOn.Core.Constants.ApplicationsListName
                            + " while setting up Dorveren SmartStream Assets Application. No records were deleted."
                            , Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
                            
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + appListItems.Count + " records for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);

                        // Collect all the Ids of the duplicate entries
                        var listIds = new List<int>();

                        // The IDs are gathered first, so no item is deleted while the query result
                        // is still being enumerated; each item is then fetched again by ID.
                        foreach (SPListItem item in appListItems)
                        {
                            listIds.Add(item.ID);
                        }
                        // Delete the duplicates
                        foreach (var id in listIds)
                        {
                            var existing = applicationsList.GetItemById(id);
                            if (existing != null)
                            {
                                existing.Delete();
                            }
                        }
                        // The count logged here is the count of the original query result, not a
                        // tally of the deletes that succeeded.
                        Logger.TraceToDeveloper("Successfully deleted " + appListItems.Count + " records for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding a record for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
                    // The new item exists only in memory until Update is called.
                    SPListItem assetsAppRecord = applicationsList.Items.Add();
                    assetsAppRecord["Title"] = "Dorveren ERP SmartStream Assets Version 1.0";

                    assetsAppRecord["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
                    assetsAppRecord["ERP_x0020_Version"] = "1.0";

                    // Context depends on the URL used to serve the Dorveren Portal
                    assetsAppRecord["Context"] = "assetsweb";

                    // Drillback and favorites both use URLRedirect, while navigation uses
                    // UniqueIFrame.
                    assetsAppRecord["DrillbackMethod"] = "URLRedirect";
                    assetsAppRecord["FavoritesMethod"] = "URLRedirect";
                    assetsAppRecord["NavigationMethod"] = "UniqueIFrame";

                    assetsAppRecord["App_x0020_Init_x0020_Message"] = "Implicit";

                    assetsAppRecord.Update();
                    Logger.TraceToDeveloper("Successfully added a 1st record for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationsListName, Constants.SmartStreamAssetsDiagnosticCategoryName);

                }
                else
                {
                    // A missing list is reported to operations, not just traced, and no records
                    // are deleted or added.
                    Logger.LogToOperations("Unable to find the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationsListName
                    + " while setting up Dorveren SmartStream Application. No records were added or deleted."
                    , Constants.SmartStreamAssetsDiagnosticCategoryName);
                }
            }
            catch(Exception ex)
            {
                // This catch logs the exception itself together with the list name at Error
                // severity, and activation continues.
                Logger.LogToOperations(ex,"Exception while updating the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationsListName
                    + " while setting up Dorveren SmartStream Application.", 0, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Uses the same delete-then-add pattern as ReplaceAppList on the application views list,
        /// but adds two records: AssetMasterView and Home.
        /// </summary>
        private void ReplaceAppViewList(SPSite currSite)
        {
            // This trace runs before the try block.
            Logger.TraceToDeveloper("Updating the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName
                    + " for Dorveren SmartStream Assets Application"
                    , Constants.SmartStreamAssetsDiagnosticCategoryName);

            try
            {
                var applicationViewsList = currSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName];
                if (applicationViewsList != null)
                {                    
                    // Delete all records that exist already
                    SPQuery queryExistingLID = new SPQuery();
                    StringBuilder queryXML = new StringBuilder();
                    queryXML.Append("<Where>");
                    queryXML.Append("     <And>");
                    queryXML.Append("            <Eq>");
                    queryXML.Append("                <FieldRef Name='LogicalID_x0020_Prefix' />");
                    queryXML.Append("                <Value Type='Text'>lid://dorveren.ss</Value>");
                    queryXML.Append("            </Eq>");
                    queryXML.Append("            <Eq>");
                    queryXML.Append("                <FieldRef Name='ERP_x0020_Version' />");
                    queryXML.Append("                <Value Type='Text'>1.0</Value>"); 
                    queryXML.Append("            </Eq>");
                    queryXML.Append("     </And>");                   
                    queryXML.Append("</Where>");

                    queryExistingLID.Query = queryXML.ToString();
                    // Uses the same prefix-and-version query as the applications list.
                    var appViewListItems = applicationViewsList.GetItems(queryExistingLID);
                    if ((appViewListItems == null) || (appViewListItems.Count <= 0)) 
                    {
                        Logger.TraceToDeveloper("No existing records for lid://dorveren.ss in "
                            + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName
                            + " while setting up Dorveren Smartstream Application. No records were deleted."
                            , Constants.SmartStreamAssetsDiagnosticCategoryName);
                    }
                    else
                    {
                        Logger.TraceToDeveloper("Deleting " + appViewListItems.Count + " records for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, Constants.SmartStreamAssetsDiagnosticCategoryName);

                        // Collect all the Ids of the duplicate entries
                        var listIds = new List<int>();

                        foreach (SPListItem item in appViewListItems)
                        {
                            listIds.Add(item.ID);
                        }
                        // Delete the duplicates
                        foreach (var id in listIds)
                        {
                            var existing = applicationViewsList.GetItemById(id);
                            if (existing != null)
                            {
                                existing.Delete();
                            }
                        }
                        Logger.TraceToDeveloper("Successfully deleted " + appViewListItems.Count + " records for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, Constants.SmartStreamAssetsDiagnosticCategoryName);
                    }

                    Logger.TraceToDeveloper("Adding records for lid://dorveren.ss in " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, Constants.SmartStreamAssetsDiagnosticCategoryName);

                    // Create records for the applicationviews list
                    // AssetMasterView
                    SPListItem assetsAppViewRecord = applicationViewsList.Items.Add();
                    // Each view record shares the prefix and version of the application record;
                    // View_x0020_ID tells the two views apart.
                    assetsAppViewRecord["Title"] = "Dorveren ERP SmartStream Assets Version 1.0 - AssetMasterView";

                    assetsAppViewRecord["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
                    assetsAppViewRecord["ERP_x0020_Version"] = "1.0";
                    assetsAppViewRecord["View_x0020_ID"] = "AssetMasterView";

                    // The braces mark placeholders in the template. This view adds EntryPoint,
                    // LogicalId, ViewId and a Key1 taken from {ID1} to portalmain.aspx.
                    assetsAppViewRecord["URL_x0020_Template"] = @"{Hostname}:{Port}/{Context}/portalmain.aspx?EntryPoint=Workspace&LogicalId={LogicalId}&ViewId=AssetMasterView&Key1={ID1}";

                    assetsAppViewRecord.Update();

                    // Home
                    assetsAppViewRecord = applicationViewsList.Items.Add();
                    // The Home view reuses the same variable for a second new item, and its
                    // template has no query string.
                    assetsAppViewRecord["Title"] = "Dorveren ERP SmartStream Assets Version 1.0 - Home";

                    assetsAppViewRecord["LogicalID_x0020_Prefix"] = "lid://dorveren.ss";
                    assetsAppViewRecord["ERP_x0020_Version"] = "1.0";
                    assetsAppViewRecord["View_x0020_ID"] = "Home";

                    assetsAppViewRecord["URL_x0020_Template"] = @"{Hostname}:{Port}/{Context}/portalmain.aspx";

                    assetsAppViewRecord.Update();

                    Logger.TraceToDeveloper("Successfully added records for lid://dorveren.ss into " + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName, Constants.SmartStreamAssetsDiagnosticCategoryName);
                }
                else
                {
                    Logger.LogToOperations("Unable to find the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName
                    + " while setting up Dorveren SmartStream Application. No records were added or deleted."
                    , Constants.SmartStreamAssetsDiagnosticCategoryName);
                }
            }
            catch (Exception)
            {
                // Any exception, including one from Update, is logged with this same "Unable to
                // find" message and without the exception details.
                Logger.LogToOperations("Unable to find the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName
                    + " while setting up Dorveren SmartStream Assets Application. No records were added or deleted."
                    , Constants.SmartStreamAssetsDiagnosticCategoryName);
            }
        }

        /// <summary>
        /// Adds a Workspace BI deployment entry only when three things hold: the farm property has
        /// a value, the applications list has a workspace BI record, and no deployment item already
        /// has this Logical ID. Otherwise it does nothing.
        /// </summary>
        private void AddToApplicationDeploymentList(SPSite currentSite)
        {
            try
            {
                // A null or empty property value skips the rest of the method silently.
                var biConfigurationString = Utilities.GetPropertyRecursive(Constants.SmartStreamAssetsBIConfigurationFarmProperty);
                if (!string.IsNullOrEmpty(biConfigurationString))
                {
                    SPList appList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationsListName];
                    // Passes the applications list lookup straight to the check, which returns
                    // false for a null list.
                    bool workspaceBIAppExists = CheckIfWorkspaceBIEntryExistsInAppList(appList);
                    if (workspaceBIAppExists)
                    {
                        Uri iidCompanyURI = new Uri(biConfigurationString);

                        string hostname = iidCompanyURI.Host;
                        string iidPort = iidCompanyURI.Port.ToString();
                        string iidProtocol = iidCompanyURI.Scheme.ToString();

                        var currentList = currentSite.RootWeb.Lists[Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName];
                        if (currentList != null)
                        {

                            SPQuery iidQuery = new SPQuery();
                            // The query matches Logical_x0020_ID against the same farm property
                            // key that is written into the new item.
                            string iidQueryUsingID = @"<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + Constants.SmartStreamAssetsBIConfigurationFarmProperty + "</Value></Eq></Where>";
                            iidQuery.Query = iidQueryUsingID;
                            SPListItemCollection iidItems = currentList.GetItems(iidQuery);
                            // An existing deployment item leaves the list unchanged, so settings
                            // from an earlier run are not overwritten.
                            if ((iidItems == null) || (iidItems.Count <= 0))
                            {
                                //add to assets list if iid entry doesnt exist
                                SPListItem appListItem = iidItems.Add();

                                // Attributes for the item
                                appListItem["Title"] = "Dorveren10 Workspace BI - SmartStream Assets";
                                // Context and TenantId are also set to empty strings below, while
                                // ERP_x0020_Version comes from the shared core constant.
                                appListItem["ContentTypeId"] = string.Empty;
                                appListItem["ERP_x0020_Version"] = Dorveren.CompanyOn.Core.Constants.DorverenInContextBIVersion;
                                appListItem["Logical_x0020_ID"] = Constants.SmartStreamAssetsBIConfigurationFarmProperty;
                                //performing the getguid routine to avoid typecast exception
                                appListItem["DorverenSiteLookup"] = "{" + Guid.NewGuid().ToString() + "}";
                                appListItem["Hostname"] = hostname;
                                appListItem["Port"] = iidPort;
                                appListItem["Context"] = string.Empty;
                                appListItem["TenantId"] = string.Empty;
                                // The scheme is upper-cased before comparing, so "https" sets this
                                // to true and "http" sets it to false.
                                appListItem["Use_x0020_HTTPS"] = ((iidProtocol.ToUpper().Equals("HTTPS")) ? true : false);

                                appListItem.Update();
                                Logger.TraceToDeveloper("Successfully added records for " + Constants.SmartStreamAssetsBIConfigurationFarmProperty + " in "
                                    + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other helpers, this one logs under the combined area/category name.
                Logger.LogToOperations(ex, "Exception while updating the List - "
                    + Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName
                    + " while setting up Dorveren SmartStream Assets Application."
                    , 0, EventSeverity.Error, Constants.SmartStreamAssetsDiagnosticAreaCategoryName);
            }
        }

        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool result = false;
            if (appList != null)
            {
                SPQuery workspaceBIQuery = new SPQuery();
                string workspaceBIQueryUsingLogicalidPrefixString = @"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                workspaceBIQuery.Query = workspaceBIQueryUsingLogicalidPrefixString;
                SPListItemCollection workspaceBIItems = appList.GetItems(workspaceBIQuery);
                if ((workspaceBIItems == null) || (workspaceBIItems.Count <= 0))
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
        #endregion

    }
}
