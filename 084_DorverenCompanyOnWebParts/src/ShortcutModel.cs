/*
 * Reads and edits the current user's entries in the favorites SharePoint list. LoadFavorites first
 * ensures, under elevated privileges, that the list has a URLExtended field, then queries the
 * user's items through GetFavoritesListItemCollection and turns each into a FavoriteRecord kept in
 * listFavRecs; GetFavoritesDataTable must follow it to turn that list into rows for binding.
 * Update, GetFavoriteName and Delete each re-run the same query and pick the item whose GUID
 * matches the given ID. The query's row limit comes from a static field filled by the constructor
 * and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Shortcut data model
    /// </summary>
    public partial class ShortcutModel
    {
        #region "private constant"
        /// <summary>
        /// Property key whose value becomes the query row limit.
        /// </summary>
        private const string MaxViewableRecord = "Dorveren_WebPart_Shortcuts_Max_Results";

        #endregion
        #region ""MaxViewableRecord""
        /// <summary>
        /// Fallback row limit used when reading the property throws.
        /// </summary>
        private const string DefaultViewableRecord = "75";
        #endregion

        #region "private data members"
        /// <summary>
        /// DorverenFavorites List Name
        /// </summary>
        private const string DorverenFavoritesList = "Dorveren Favorites";
        #endregion

        #region "Favorites WebPart Default Constructor"

        /// <summary>
        /// Row limit of the favorites query, shared by all instances.
        /// </summary>
        private static string rowsLimit;
        /// <summary>
        /// The property is read only while the static rowsLimit is null or empty, so later
        /// instances reuse the stored value; if the read throws, the limit becomes "75".
        /// </summary>
        public ShortcutModel()
        {

            // try to get proper row limit, default if it fails
            try
            {
                if (rowsLimit == null || rowsLimit == string.Empty)
                {
                    rowsLimit = Utilities.GetPropertyRecursive(MaxViewableRecord);
                }
            }
            catch
            {
                rowsLimit = DefaultViewableRecord;
            }
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage { get; set; }
        #endregion
        #region "Public methods"
        /// <summary>
        /// This method will load the Favorites
        /// </summary>
        public void LoadFavorites()
        {
            try
            {
                // Runs with elevated privileges; opening a new SPSite by ID inside the delegate is
                // what gives the site object the elevated identity, and the using block disposes
                // it.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {
                    using (SPSite elevatedSite = new SPSite(SPContext.Current.Site.ID))
                    {
                    SPWeb elevatedWeb = elevatedSite.RootWeb;
                    SPList list = elevatedWeb.Lists[Constants.FavoritesListName];
                    // Add the URLExtended field to the favorites list if it is not present
                    SPField fieldUrlExtended = list.Fields.Cast<SPField>().Where(f => f.Title == "URLExtended").FirstOrDefault();
                    if (fieldUrlExtended == null)
                    {
                        elevatedWeb.AllowUnsafeUpdates = true;
                        SPFieldMultiLineText fullNameField = new SPFieldMultiLineText(list.Fields, "Note", "URLExtended");
                        fullNameField.NumberOfLines = 6;
                        list.Fields.Add(fullNameField);
                        SPView view = list.DefaultView;
                        view.ViewFields.Add("URLExtended");
                        view.Update();
                        elevatedWeb.AllowUnsafeUpdates = false;
                    }
                    }
                });

                // The record list is rebuilt on every call, so GetFavoritesDataTable only sees
                // items from the latest load.
                listFavRecs = new List<FavoriteRecord>();
                // This query runs in the current user's context, not the elevated one, and returns
                // only items authored by that user.
                SPListItemCollection lstItemCollection = GetFavoritesListItemCollection();

                foreach (SPListItem item in lstItemCollection)
                {
                    try
                    {
                        // The URL field's value string is parsed into its address and description;
                        // the description serves as the shortcut name and the item's GUID as the
                        // record ID.
                        SPFieldUrlValue value = new SPFieldUrlValue(item["URL"].ToString());
                        string GuidValue = item["GUID"].ToString();
                        FavoriteRecord listobj = new FavoriteRecord();
                        listobj.ShortcutName = value.Description;
                        listobj.ID = GuidValue;

                        // If URLExtended does not exist then create a new entry and update
                        if (item["URLExtended"] == null)
                        {
                            // Items without URLExtended get it filled from the URL address and
                            // saved, restoring the web's previous AllowUnsafeUpdates value even if
                            // the save throws.
                            item["URLExtended"] = value.Url;
                            bool previousUnsafeUpdates = item.Web.AllowUnsafeUpdates;
                            item.Web.AllowUnsafeUpdates = true;
                            try
                            {
                                item.Update();
                            }
                            finally
                            {
                                item.Web.AllowUnsafeUpdates = previousUnsafeUpdates;
                            }
                        }
                        listobj.Url = item["URLExtended"].ToString();
                        // If Notes does not exist then copy from shortcut name
                        listobj.ShortcutDescription = item["Notes"] == null ? listobj.ShortcutName : item["Notes"].ToString();
                        listFavRecs.Add(listobj);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one item is logged and that item is skipped, so the rest
                        // still load.
                        Logger.LogToOperations(ex, "Exception while retriving the Dorveren Favorites List Item", 2, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including one from the elevated block or the query, is
                // rethrown as a CompanyOnException carrying the original message.
                throw new CompanyOnException("Exception while fetching data from Dorveren Favorites List. Exception Message -" + ex.Message, Constants.ErrorFetchingFavoritesListItemsMessageKey, new object[] { ex.Message });
            }

        }

        /// <summary>
        /// Data List in the form of a data Table.
        /// Converting generic list to Data Table we can add the items to Data row
        /// Data Row can be accessed as a Datasource
        /// </summary>
        /// <returns>Data Table</returns>
        public System.Data.DataTable GetFavoritesDataTable()
        {
            DataTable dt = new DataTable();
            // One string column per FavoriteRecord property, filled in list order.
            dt.Columns.Add("ID", typeof(String));
            dt.Columns.Add("ShortcutName", typeof(String));
            dt.Columns.Add("ShortcutDescription", typeof(String));
            dt.Columns.Add("URL", typeof(String));

            // Throws if LoadFavorites has not run, since listFavRecs is only created there.
            foreach (FavoriteRecord row in listFavRecs)
            {
                try
                {
                    DataRow dRow = dt.NewRow();
                    dRow["ID"] = row.ID;
                    dRow["ShortcutName"] = row.ShortcutName;
                    dRow["ShortcutDescription"] = row.ShortcutDescription;
                    dRow["URL"] = row.Url;
                    dt.Rows.Add(dRow);
                }
                catch (Exception ex)
                {
                    // A row that fails to add is traced and left out; the rest of the table is
                    // still returned.
                    Logger.TraceToDeveloper(ex, "Exception while binding Dorveren Favorites List Items to Repeater Control", 2, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            return dt;
        }

        /// <summary>
        /// Update Favorite Name based on ids
        /// </summary>
        /// <param name="id">id of the item whom's data has to be updated</param>
        /// <param name="shortcutName">Shortcut name that has to be updated</param>
        public void Update(string id, string shortcutName)
        {
            // Scans the current user's items and changes only the first whose GUID equals id; with
            // no match nothing is written.
            foreach (SPListItem item in GetFavoritesListItemCollection())
            {
                if (item["GUID"].ToString().Equals(id))
                {
                    SPFieldUrlValue value = new SPFieldUrlValue(item["URL"].ToString());
                    // Only the description is replaced, trimmed; the address is kept and the value
                    // is written back in the URL field's combined string form.
                    value.Description = shortcutName.Trim();
                    item["URL"] = value.ToString();
                    item.Update();
                    break;
                }
            }
        }

        /// <summary>
        /// Get Favorite Name 
        /// </summary>
        /// <param name="id">Id of the item</param>
        /// <returns>string of favorite name</returns>
        public string GetFavoriteName(string id)
        {
            try
            {
                // Returns the URL field's description for the matching item, or null when none
                // matches or any step throws, which the caller treats as keeping the textbox text
                // as is.
                foreach (SPListItem item in GetFavoritesListItemCollection())
                {
                    if (item["GUID"].ToString().Equals(id))
                    {
                        SPFieldUrlValue value = new SPFieldUrlValue(item["URL"].ToString());
                        string res = value.Description;
                        return res;
                    }
                }
            }
            catch (Exception) { }

            return null;

        }

        /// <summary>
        /// Delete a favorite based on id
        /// </summary>
        /// <param name="id">id of the item</param>
        public void Delete(string id)
        {
            // The query is lazy: the list is fetched and filtered when FirstOrDefault runs, which
            // takes the first item with a matching GUID.
            IEnumerable<SPListItem> ienuItemsToDelete = from i in GetFavoritesListItemCollection().Cast<SPListItem>()
                                                        where i["GUID"].ToString() == id
                                                        select i;
            SPListItem itemToDelete = ienuItemsToDelete.FirstOrDefault();
            itemToDelete.Delete();
        }
        #endregion
        #region "private methods"
        /// <summary>
        /// Get the FavoritesListItem Collection
        /// </summary>
        /// <returns>SharePoint FavoritesListItemCollection</returns>
        private SPListItemCollection GetFavoritesListItemCollection()
        {
            SPListItemCollection favoriteData = null;

            try
            {
                var spQuery = new SPQuery();

                // The CAML takes its row limit from rowsLimit and keeps items whose Author lookup
                // ID equals the current user's ID; example: with rowsLimit "75" and user ID 12, at
                // most 75 items authored by user 12 are returned.
                string viewXml = String.Format(@"<View>    
                        <ViewFields>
                            <FieldRef Name='URL'/>
                            <FieldRef Name='URLExtended'/>
                            <FieldRef Name='Notes'/>
                            <FieldRef Name='Author'/>
                            <FieldRef Name='Comments'/>
                            <FieldRef Name='GUID'/>
                        </ViewFields>
                        <RowLimit>{0}</RowLimit>
                        <Query>
                            <Where>
                            <Eq>
                                <FieldRef Name='Author' LookupId='TRUE'/> 
                                <Value Type='User'>{1}</Value>
                            </Eq>
                            </Where>
                        </Query> 
                    </View>", rowsLimit, SPContext.Current.Web.CurrentUser.ID.ToString());

                spQuery.ViewXml = viewXml;
                // Any failure in building or running the query is rethrown as a
                // CompanyOnException.
                favoriteData = GetFavoritesList().GetItems(spQuery);
            }
            catch (Exception ex)
            {
                throw new CompanyOnException("Exception while fetching data from Dorveren Favorites List. Exception Message -" + ex.Message, Constants.ErrorFetchingFavoritesListItemsMessageKey, new object[] { ex.Message });
            }
            return favoriteData;
        }

        /// <summary>
        /// Method to check whether the Favorites List Exists
        /// </summary>
        /// <returns>SPList</returns>
        private SPList GetFavoritesList()
        {
            SPList favoritesList = null;
            try
            {

                // The list is looked up by title on the site collection's root web, not on the
                // current web.
                SPWeb web = SPContext.Current.Site.RootWeb;
                SPListCollection lists = web.Lists;
                favoritesList = lists[DorverenFavoritesList];

                if (favoritesList == null)
                {
                    throw new Exception("Dorveren Favorites List does not exists");
                }
            }
            catch (Exception ex)
            {
                // Failures here, including the explicit missing-list exception, become a
                // CompanyOnException with the inaccessible-list key;
                // GetFavoritesListItemCollection then wraps that again with its own key.
                throw new CompanyOnException("Exception while accessing the Dorveren Favorites List. Exception Message -" + ex.Message, Constants.InaccessibleFavoritesListMessageKey, new object[] { ex.Message });
            }

            return favoritesList;
        }

        /// <summary>
        /// list of Favorite Records
        /// </summary>
        private List<FavoriteRecord> listFavRecs;
        #endregion
    }
}
