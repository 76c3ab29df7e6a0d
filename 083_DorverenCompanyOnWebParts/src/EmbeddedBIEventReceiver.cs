using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;
using Microsoft.SharePoint.Utilities;
using System.Linq;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("9c4ff5f9-707e-434f-ac70-1627f7a0ebe4")]
    public class EmbeddedBIEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Read-only table of view records written to the application views list on every
        /// activation; it is built once in the static constructor, so adding a view means adding an
        /// entry to the array there.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList;
        /// <summary>
        /// Immutable row of values that FeatureActivated copies field for field into a new item of
        /// the application views list: Title, LogicalID Prefix, ERP Version, View ID and URL
        /// Template.
        /// </summary>
        private struct ApplicationViewData
        {
            public readonly string Title;
            public readonly string LogicalIDPrefix;
            public readonly string ERPVersion;
            public readonly string ViewID;
            public readonly string URLTemplate;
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
        /// Runs once, before the class is first used; wrapping the local array in a
        /// ReadOnlyCollection stops later code from adding, removing or replacing entries through
        /// applicationViewList.
        /// </summary>
        static EmbeddedBIEventReceiver()
        {
            // The braces in urlTemplate are stored as literal text in the list; nothing in this
            // code fills in the placeholders.
            ApplicationViewData[] alist = new ApplicationViewData[] 
		    {
                new ApplicationViewData
			    (
				    "Dorveren In-Context BI Web Part - Application Studio Request",
				    logicalIDPrefix:    "lid://dorveren.workspacebi",
				    erpVersion:         Constants.DorverenInContextBIVersion,
				    viewID:				EmbeddedBIConstants.EBI_SERVICE_REQUEST_VIEW_ID,
				    urlTemplate:		"{Hostname}:{Port}/BI_Web_{ApplicationInstanceIdentifier}{TenantId}/Handlers/1.0/MetaDataHandler.ashx"
			    )
            };
            applicationViewList = new ReadOnlyCollection<ApplicationViewData>(alist);
        }

        /// <summary>
        /// Rebuilds the EmbeddedBI records in the root web's lists and then adds the two
        /// infrastructure properties; it never throws, because every stage catches and logs its own
        /// exceptions.
        /// </summary>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            base.FeatureActivated(properties);
            // These flags hold the AddInfrastructureProperty results and are read only to decide
            // whether to trace a failed add.
            bool infrastructureKeyAdded;
            bool infrastructureKeyAdded2;

            try
            {
                // The feature's parent is cast to SPSite, and a separate SPSite is opened from its
                // ID and disposed by the using block. If the parent is not an SPSite, the cast
                // yields null and reading ID throws. The outer catch then logs the exception, and
                // both list updates are skipped.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {

                    #region Update the ApplicationsList in the RootFolder

                    // This inner try keeps a failure on the applications list from stopping the
                    // application views list update that follows.
                    try
                    {
                        Logger.TraceToDeveloper(string.Format("Updating the List - {0}for Dorveren EmbeddedBI Application", Constants.ApplicationsListName), 2000, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx, Constants.DorverenCompanyOnLoggingAreaCategory);
                        // The list is looked up by its title in the root web of the site
                        // collection, not in the web where the feature was activated.
                        SPList listApplications = site.RootWeb.Lists[Constants.ApplicationsListName];
                        if (listApplications != null)
                        {
                            SPQuery query = new SPQuery();
                            // CAML filter for items whose LogicalID Prefix field equals the
                            // workspacebi prefix exactly; _x0020_ is SharePoint's encoding of the
                            // space in the field's internal name.
                            string sCaml =
@"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                            query.Query = sCaml;
                            SPListItemCollection itemCollection = listApplications.GetItems(query);
                            // When nothing matches, the result is only traced; the new record is
                            // still added after this if/else either way.
                            if (itemCollection == null || itemCollection.Count <= 0)
                            {
                                Logger.TraceToDeveloper(
                                    "No existing records for lid://dorveren.workspacebi in " + Constants.ApplicationsListName +
                                    " while setting up Dorveren EmbeddedBI Application. No records were deleted.", 2000,
                                    Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + itemCollection.Count + " records for lid://dorveren.workspacebi in " +
                                    Constants.ApplicationsListName,
                                    2000,
                                    Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                                // The IDs are collected first and each item is fetched again by ID
                                // before it is deleted, so the deletes never change the query
                                // result while it is being enumerated.
                                List<int> ids2 = new List<int>();
                                foreach (SPListItem item in itemCollection)
                                    ids2.Add(item.ID);
                                foreach (var id in ids2)
                                {
                                    SPListItem item = listApplications.GetItemById(id);
                                    if (item != null)
                                        item.Delete();
                                }
                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + itemCollection.Count +
                                    " records for lid://dorveren.workspacebi in " + Constants.ApplicationsListName,
                                    2000,
                                    Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            #region Add Records to List
                            // Exactly one applications record is added on each activation. The
                            // matching records were removed just above, so activating again leaves
                            // a single record rather than a growing set of duplicates.
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.workspacebi in " + Constants.ApplicationsListName,
                                2000,
                                Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                Constants.DorverenCompanyOnLoggingAreaCategory);
                            SPListItem itemToAdd = listApplications.Items.Add();
                            // The Title written here is fixed text and differs from the Title of
                            // the view record in applicationViewList.
                            itemToAdd["Title"] = "Dorveren10 Workspace In-Context BI Web Part";
                            itemToAdd["LogicalID_x0020_Prefix"] = "lid://dorveren.workspacebi";
                            itemToAdd["ERP_x0020_Version"] = Constants.DorverenInContextBIVersion;
                            itemToAdd["Context"] = String.Empty;
                            // Drillback and favorites both store the same method name as plain
                            // text for whatever reads this list.
                            itemToAdd["DrillbackMethod"] = "JavascriptMessage";
                            itemToAdd["FavoritesMethod"] = "JavascriptMessage";
                            itemToAdd["Is Sharepoint App"] = "No";
                            // Update commits the new item; without it the field values set above
                            // are never saved.
                            itemToAdd.Update();
                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.workspacebi in " + Constants.ApplicationsListName,
                                2000,
                                Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                Constants.DorverenCompanyOnLoggingAreaCategory);
                            #endregion
                        }
                        else
                        {
                            // This is logged to operations as an error rather than traced, because
                            // the list was left unchanged.
                            Logger.LogToOperations("Unable to find the List - " + Constants.ApplicationsListName +
                                "while setting up Dorveren EmbeddedBI Application. No records were added or deleted.", 2000,
                                EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                    }
                    catch (Exception GeneralException)
                    {
                            Logger.LogToOperations(GeneralException,
                            "Exception while updating the List - " + Constants.ApplicationsListName +
                            "while setting up Dorveren EmbeddedBI Application.",
                            2000,
                            EventSeverity.Error,
                            Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    #endregion

                    #region Update the ApplicationViewsList in the RootFolder

                    // Same delete-then-add sequence for the application views list, inside its own
                    // try so it still runs when the applications list update failed.
                    try
                    {
                        Logger.TraceToDeveloper(
                            string.Format("Updating the List - {0}for Dorveren EbeddedBI Application",
                            Constants.ApplicationViewsListName),
                            2000, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                            Constants.DorverenCompanyOnLoggingAreaCategory);
                        // Also looked up by title in the root web, keyed by a different list name
                        // constant.
                        SPList listApplicationViews = site.RootWeb.Lists[Constants.ApplicationViewsListName];
                        if (listApplicationViews != null)
                        {
                            SPQuery query = new SPQuery();
                            string sCaml =
@"<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                            query.Query = sCaml;
                            // Same exact-match filter on LogicalID Prefix, so only this
                            // application's view records are replaced and other applications'
                            // views stay.
                            SPListItemCollection itemCollection = listApplicationViews.GetItems(query);
                            if (itemCollection == null || itemCollection.Count <= 0)
                            {
                                Logger.TraceToDeveloper(
                                    "No existing records for lid://dorveren.workspacebi in " + Constants.ApplicationViewsListName +
                                    " while setting up Dorveren EbeddedBI Application. No records were deleted.", 2000,
                                    Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + itemCollection.Count + " records for lid://dorveren.workspacebi in " +
                                    Constants.ApplicationViewsListName,
                                    2000,
                                    Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                                // As above, the IDs are copied out before any item is deleted, so
                                // the enumerated result is not changed during the loop.
                                List<int> ids3 = new List<int>();
                                foreach (SPListItem item in itemCollection)
                                    ids3.Add(item.ID);
                                foreach (var id in ids3)
                                {
                                    SPListItem item = listApplicationViews.GetItemById(id);
                                    if (item != null)
                                        item.Delete();
                                }
                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + itemCollection.Count +
                                    " records for lid://dorveren.workspacebi in " + Constants.ApplicationViewsListName,
                                    2000,
                                    Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                            #region Add Records to List
                            Logger.TraceToDeveloper("Adding records for lid://dorveren.dorveren10bi in " +
                                                    Constants.ApplicationViewsListName,
                                                    2000, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            // One item is added per applicationViewList entry; with the single
                            // entry built in the static constructor, each activation leaves
                            // exactly one view record.
                            foreach (ApplicationViewData data in applicationViewList)
                            {
                                SPListItem item3 = listApplicationViews.Items.Add();
                                item3["Title"] = data.Title;
                                item3["LogicalID_x0020_Prefix"] = data.LogicalIDPrefix;
                                item3["ERP_x0020_Version"] = data.ERPVersion;
                                // The View ID and URL Template come from the table; the template
                                // is stored with its placeholders unfilled.
                                item3["View_x0020_ID"] = data.ViewID;
                                item3["URL_x0020_Template"] = data.URLTemplate;
                                // Each item is committed inside the loop. If an Update fails
                                // part-way, the items already committed stay in the list and the
                                // inner catch logs the exception.
                                item3.Update();
                            }
                            // The count in this message comes from the table, not from the items
                            // actually saved.
                            Logger.TraceToDeveloper("Successfully added - " + applicationViewList.Count +
                                                    " records for lid://workspacebi into " +
                                                    Constants.ApplicationViewsListName,
                                                    2000, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,
                                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                            #endregion
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + Constants.ApplicationViewsListName + " while setting up Dorveren EbeddedBI Application. No records were added or deleted.",
                                2000, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                        }
                    }
                    catch (Exception GeneralException)
                    {
                        Logger.LogToOperations(GeneralException,
                            "Exception while updating the List - " + Constants.ApplicationViewsListName + " while setting up Dorveren EbeddedBI Application.",
                            2000,
                            EventSeverity.Error,
                            Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    #endregion

                }

            }
            catch (Exception GeneralException)
            {
                // Reached only for failures outside the two inner try blocks, such as opening the
                // SPSite. The infrastructure properties below are still attempted afterwards.
                Logger.LogToOperations(GeneralException,
                    "Exception while updating the Lists - " + Constants.ApplicationViewsListName + ", "
                    + Constants.ApplicationsListName + ", and " + Constants.ApplicationDeploymentListName + " while setting up Dorveren EmbeddedBI Application.",
                    2000,
                    EventSeverity.Error,
                    Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            #region Add Dorveren 10 Infrastructure property for In-Context BI

            // The property steps run after the list updates but do not depend on them, so the
            // properties are added even when the site could not be opened.
            try
            {
                // A false return is only traced at verbose level, while an exception is logged to
                // operations as an error, so the two failure modes end up in different logs.
                infrastructureKeyAdded = Utilities.AddInfrastructureProperty(EmbeddedBIConstants.Dorveren_Infrastructure_WebPart_In_ContextBI_Enabled);
                if (!infrastructureKeyAdded)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_In-Context BI_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception issue)
            {
                Logger.LogToOperations(issue, "Error adding 'Dorveren_Infrastructure_WebPart_In-Context BI_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // The second key has its own try, so a failure adding the first key does not stop
                // this one from being added.
                infrastructureKeyAdded2 = Utilities.AddInfrastructureProperty(EmbeddedBIConstants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);
                if (!infrastructureKeyAdded2)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception issue)
            {
                Logger.LogToOperations(issue, "Error adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            #endregion

        }

        /// <summary>
        /// Adds a handler to the WebConfig file
        /// </summary>
        /// <param name="app"></param>
        private void AddHandlersToWebConfig(SPWebApplication app)
        {
            // This element maps EmbeddedBIHandler.ashx, for GET and POST in integrated pipeline
            // mode, to the handler type named by its assembly-qualified name.
            string modification;
            modification = "<add verb=\"POST,GET\" path=\"EmbeddedBIHandler.ashx\" preCondition=\"integratedMode\" name=\"EmbeddedBIHandler\"" +
                           "\ttype=\"Dorveren.Companyon.WebParts.EmbeddedBI.EmbeddedBIHandler, Dorveren.Companyon.WebParts.EmbeddedBI, Version=1.0.0.0, Culture=neutral, PublicKeyToken=b2f6ea1dc11521cc\" />";

            // The first argument is the XPath that picks out this element under the parent path,
            // and SharePoint uses it to find the node; it must match the path attribute written in
            // the value above.
            SPWebConfigModification oSPWebconfigmod =
                new SPWebConfigModification("add[@path='EmbeddedBIHandler.ashx']", "configuration/system.webServer/handlers");

            Logger.TraceToDeveloper("IN Add Handlers To Web Config",0,Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx,Constants.DorverenCompanyOnLoggingAreaCategory);
            oSPWebconfigmod.Path = "configuration/system.webServer/handlers";
            oSPWebconfigmod.Sequence = 0;
            // EnsureChildNode adds the element when it is absent and keeps a single copy when it
            // is already there, so applying it more than once does not repeat the handler.
            oSPWebconfigmod.Type = SPWebConfigModification.SPWebConfigModificationType.EnsureChildNode;
            oSPWebconfigmod.Value = modification;
            // When app is null, nothing is registered or applied.
            if (app != null)
            {
                app.WebConfigModifications.Remove(oSPWebconfigmod);
                app.WebConfigModifications.Add(oSPWebconfigmod);
                // Applies the farm web service's pending web.config modifications to the servers,
                // then saves the web application object with its modification collection.
                app.Farm.Services.GetValue<SPWebService>().ApplyWebConfigModifications();
                app.Update();
            }
        }
    }
}
