/*
 * When the feature is activated on a site collection, this creates the banner configuration list
 * on the root web if no list with that title exists yet. The list gets eight banner fields and a
 * new default view over them, and then the banner's infrastructure key is registered. The two
 * stages sit in separate try blocks, so a failure while building the list is logged and the key is
 * still registered. On repeat activation the title check skips list creation, but the key
 * registration runs again.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Dorveren.CompanyOn.Core;

using Microsoft.SharePoint;
using System.Web;

using Dorveren.WebParts.Banner;
using Microsoft.SharePoint.Administration;

namespace Dorveren.WebParts.Banner
{
    [Guid("57403a05-66b4-4770-af97-0d1786bf751e")]
    public class BannerEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Scans the collection in order and stops at the first list whose title equals the given
        /// one. The comparison is ordinal and case-sensitive, so a title differing only in case
        /// does not match, and an empty collection returns false.
        /// </summary>
        public bool CheckIfListExists(SPListCollection spListColl, string title)
        {
            bool blnListExists = false;

            foreach (SPList spList in spListColl)
            {
                if (spList.Title.Equals(title))
                {
                    blnListExists = true;
                    break;
                }
            }

            return blnListExists;
        }
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // If the feature's parent is not an SPSite, site is null and the RootWeb access below
            // throws; the catch at the end of this block logs that exception.
            try
            {
               
                // Activation assumes site scope; the site taken from the feature belongs to the
                // platform and is not disposed.
                SPSite site = properties.Feature.Parent as SPSite;
                {
                    SPWeb web = site.RootWeb;

                    //Enabling the Unsafe Update
                    site.AllowUnsafeUpdates = true;
                    web.AllowUnsafeUpdates = true;
                   
                    //Getting the lists from the web
                    SPListCollection spLists = web.Lists;
                    
                    if (!CheckIfListExists(spLists, ConstantsBanner.CustomListName))
                    {

                    //Creating the list "Dorveren Banner Configuration"
                    
                    Guid listId;
                    // Add returns the new list's id, which the following lines use to look the
                    // list up again through the collection indexer.
                    listId = spLists.Add(ConstantsBanner.CustomListName, ConstantsBanner.CustomListName, SPListTemplateType.CustomGrid);

                    // All eight fields are optional (required is false); the image fields are
                    // plain text and the flags are Boolean.
                    spLists[listId].Fields.Add("Industry", SPFieldType.Text, false);
                    spLists[listId].Fields.Add("BannerSet", SPFieldType.Text, false);
                    spLists[listId].Fields.Add("LeftImage", SPFieldType.Text, false);
                    spLists[listId].Fields.Add("LeftImageStaticFlag", SPFieldType.Boolean, false);
                    spLists[listId].Fields.Add("FactoidText", SPFieldType.Note, false);
                    spLists[listId].Fields.Add("FactoidTextStaticFlag", SPFieldType.Boolean, false);
                    spLists[listId].Fields.Add("RightImage", SPFieldType.Text, false);
                    spLists[listId].Fields.Add("RightImageStaticFlag", SPFieldType.Boolean, false);
                    // Saves the added fields before the views are reworked.
                    spLists[listId].Update();

                    // The query of the template's first view is kept so that the replacement view
                    // filters and sorts the same way once the original is deleted.
                    string query = spLists[listId].Views[0].Query;
                    Guid defaultViewId = spLists[listId].Views[0].ID;


                    spLists[listId].Views.Delete(defaultViewId);
                    System.Collections.Specialized.StringCollection myViewFields = new System.Collections.Specialized.StringCollection();
                    myViewFields.Add("Industry");
                    myViewFields.Add("BannerSet");
                    myViewFields.Add("LeftImage");
                    myViewFields.Add("LeftImageStaticFlag");
                    myViewFields.Add("FactoidText");
                    myViewFields.Add("FactoidTextStaticFlag");
                    myViewFields.Add("RightImage");
                    myViewFields.Add("RightImageStaticFlag");
                    // Uses a row limit of 100, is paged, and is made the default, so it takes the
                    // place of the deleted view.
                    spLists[listId].Views.Add("Default View", myViewFields, query, 100, true, true);
                    spLists[listId].Update();
                    }
                    

                }

            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Exception while adding fields to the Dorveren.WorldClock.List. ", 0, EventSeverity.Error,
                                     Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            try
            {
                // A false result only goes to the developer trace at medium severity, while an
                // exception is logged to operations as an error.
                bool isSuccess = Utilities.AddInfrastructureProperty(ConstantsBanner.Dorveren_Infrastructure_WebPart_Banner_Enabled);
                if (!isSuccess)
                {
                    Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Banner_Enabled' infrastructure key",
                                         ConstantsBanner.BannerLoggingEventId, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (Exception ex)
            {

                Logger.LogToOperations(ex, "Error adding 'Dorveren_Infrastructure_WebPart_Banner_Enabled' infrastructure key",
                                    ConstantsBanner.BannerLoggingEventId, EventSeverity.Error,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            
        }
    }
}
