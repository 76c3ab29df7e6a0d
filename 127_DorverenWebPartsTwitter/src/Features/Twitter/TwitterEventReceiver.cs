/*
 * Provisions a site collection when its feature is activated. It creates the configuration list on
 * the root web if no list with that title exists, adding four text columns and a default view that
 * shows them. It then registers two infrastructure keys and sets two site collection properties to
 * default values. Each step runs in its own try/catch, so a failure is logged and the later steps
 * still run. Deactivation does nothing, so the list and properties stay in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Administration;
using System.Collections.Specialized;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.Twitter.Features.Twitter
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>

    [Guid("cf60d6d0-a913-48f3-b083-2f60da7fee04")]
    public class TwitterEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Scans the collection in order and stops at the first title that matches exactly, with
        /// case and ordinal comparison. An empty collection returns false.
        /// </summary>
        public bool CheckIfListExists(SPListCollection spListColl, string title)
        {
            bool flag = false;
            foreach (SPList spList in spListColl)
            {
                if (spList.Title.Equals(title))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            try
            {
                // Works only when the feature's parent is an SPSite. Otherwise `as` yields null,
                // the next line throws, and the catch below logs it, so no list is created.
                SPSite site = properties.Feature.Parent as SPSite;
                {
                    SPWeb web = site.RootWeb;
                    site.AllowUnsafeUpdates = true;
                    web.AllowUnsafeUpdates = true;
                    SPListCollection lists = web.Lists;
                    if (!(CheckIfListExists(lists, Constants.CustomListName)))
                    {
                        // Creates the list from the CustomGrid template with the same string as
                        // title and description. The returned id is used to fetch the list again
                        // for each later step.
                        Guid newListId = lists.Add(Constants.CustomListName, Constants.CustomListName, SPListTemplateType.CustomGrid);
                        // The third argument true makes UserId a required field, and the other
                        // three columns are optional.
                        lists[newListId].Fields.Add(Constants.UserIdSiteColumn, SPFieldType.Text, true);
                        lists[newListId].Fields.Add(Constants.FollowingSiteColumn, SPFieldType.Text, false);
                        lists[newListId].Fields.Add(Constants.RefreshTimeSiteColumn, SPFieldType.Text, false);
                        lists[newListId].Fields.Add(Constants.NumberOfMessagesSiteColumn, SPFieldType.Text, false);
                        // Commits the new fields before the views are changed, so the new view can
                        // refer to them.
                        lists[newListId].Update();
                        // Saves the query of the template's first view before deleting it, so the
                        // replacement view keeps its filter and sort.
                        string query = lists[newListId].Views[0].Query;
                        lists[newListId].Views.Delete(lists[newListId].Views[0].ID);
                        StringCollection coll = new StringCollection();
                        coll.Add(Constants.UserIdSiteColumn);
                        coll.Add(Constants.FollowingSiteColumn);
                        coll.Add(Constants.RefreshTimeSiteColumn);
                        coll.Add(Constants.NumberOfMessagesSiteColumn);
                        // Adds the replacement as the default view. It shows the four columns with
                        // a row limit of 100 and paging enabled.
                        lists[newListId].Views.Add("Default View", coll, query, 100, true, true);
                        lists[newListId].Update();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while adding fields to the Dorveren.Twitter.List.", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // A false return from AddInfrastructureProperty is only traced at Medium severity. An
            // exception is logged to operations, and the next step runs in either case.
            try
            {
                //CreateInternetConnectivityInfratsructureKey Infrastructure key
                bool isCreated = CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled);
                if (isCreated == false)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_Internet_Connectivity_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            try
            {
                // Create infrastructure key for web part
                bool isCreated = CompanyOn.Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_TwitterTracker_Enabled);
                if (isCreated == false)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_TwitterTracker_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_TwitterTracker_Enabled' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // Reads the parent site again outside any try block. A non-SPSite parent throws here
            // without being caught.
            SPSite siteColl = properties.Feature.Parent as SPSite;
            SPWeb siteCollWeb = siteColl.RootWeb;
            try
            {
                // The default is stored as the string "120". If this call throws, the
                // message-count default below is still attempted.
                CompanyOn.Core.Utilities.AddProperty(CompanyOn.Core.SharepointPropertyLevel.SiteCollection, siteColl, Constants.Dorveren_WebPart_TwitterTracker_RefreshTimer, "120");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebPart_TwitterTracker_RefreshTimer' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            try
            {
                // The default of 10 messages is stored as a string on the site collection property
                // bag.
                CompanyOn.Core.Utilities.AddProperty(CompanyOn.Core.SharepointPropertyLevel.SiteCollection, siteColl, Constants.Dorveren_WebPart_TwitterTracker_NumberOfMessages, "10");
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error adding 'Dorveren_WebPart_TwitterTracker_NumberOfMessages' infrastructure key", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Does nothing, so deactivating the feature leaves the list and all properties in place.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }
    }
}
