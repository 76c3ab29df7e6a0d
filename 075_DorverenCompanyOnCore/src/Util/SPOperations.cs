/*
 * Reads and writes items in lists of the current site's root web for two admin screens: standard
 * entity types, and mappings from application entity types to them. Paging builds each screen's
 * grid by loading every row of one list through AllEntityTypes or AllEntityTypeMappings, sorting
 * it, and filling a PagedDataSource and the page links. Saves go through SaveUpdateEntityType or
 * SaveUpdateEntityTypeMap, which create an unsaved item when needed and then let the matching
 * Update method write the fields and persist them. Failures are logged and reported through the
 * shared static ErrorMessage, and the delete methods return 0, 1 or 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Data;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.Core.Util
{
    public static class SPOperations
    {
        /// <summary>
        /// Application-relative image paths for the screens' buttons; ASP.NET resolves the leading
        /// ~ against the application root.
        /// </summary>
        public static readonly string CreateIcon = "~/_layouts/images/Dorveren.CompanyOn/create-policy.png";
        public static readonly string EditIcon = "~/_layouts/images/Dorveren.CompanyOn/edit_icon_21x21.png";
        public static readonly string EditDisabledIcon = "~/_layouts/images/Dorveren.CompanyOn/edit_icon_disabled_21x21.png";
        public static readonly string DelEnabledIcon = "~/_layouts/images/Dorveren.CompanyOn/delete_icon_enabled_21x21.png";
        public static readonly string DelDisabledIcon = "~/_layouts/images/Dorveren.CompanyOn/delete_icon_disabled_21x21.png";
        public static readonly string SaveButton = "~/_layouts/images/Dorveren.CompanyOn/save_icon_03_21x21.png";
        public static readonly string CancelButton = "~/_layouts/images/Dorveren.CompanyOn/cancel_icon_21x21.png";

        /// <summary>
        /// Script template whose two placeholders are joined with a comma into a single string
        /// argument for the hosting frame's commitPopup call.
        /// </summary>
        private static string dr = "<script type='text/javascript'>window.frameElement.commitPopup('{0},{1}');</script>";
        /// <summary>
        /// One static value shared by every caller. Each failing validate, create or update
        /// overwrites it, and nothing clears it on success, so it is only meaningful right after a
        /// call returned false or null.
        /// </summary>
        public static string ErrorMessage;

        /// <summary>
        /// Fills the script template, so CommitDialog("save", "5") yields a script block calling
        /// window.frameElement.commitPopup('save,5').
        /// </summary>
        public static string CommitDialog(string action, string arg)
        {
            return string.Format(dr, action, arg);
        }

        #region Standard Entity Types functions

        /// <summary>
        /// Get the entity type with the given id
        /// </summary>
        public static SPListItem GetEntityType(string id)
        {
            // A non-numeric or null id leaves eid at 0, and the lookup below then searches for an
            // item with ID 0.
            int eid = 0;
            int.TryParse(id, out eid);
            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
                // Enumerates every item of the list to find the one ID, so the cost grows with the
                // list size. FirstOrDefault gives null when no item matches.
                return list.Items.Cast<SPListItem>().Where(li => li.ID == eid).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error retrieving entity type");
                return null;
            }
        }

        /// <summary>
        /// Get all the entity types.  First option is the select text.
        /// </summary>
        public static List<ListItem> GetEntityTypes()
        {
            List<ListItem> li = new List<ListItem>();
            // ListItem built from text alone uses that text as its value too, so the prompt
            // entry's value is the prompt text itself.
            li.Add(new ListItem(Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_SelectEntityType", Constants.CompanyOnResourceFile)));

            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
            DataTable dt = list.Items.GetDataTable();
            // An empty filter selects all rows, sorted by the internal name of the entity type
            // column, so the dropdown lists entity types alphabetically after the prompt.
            DataRow[] drow = dt.Select("", "Dorveren_x0020_Entity_x0020_Type");
            if (drow != null)
            {
                foreach (var item in drow)
                {
                    // Text is the entity type value and Value is the item ID as a string, which is
                    // the form GetEntityType and DeleteEntityType take.
                    li.Add(new ListItem(item["Dorveren_x0020_Entity_x0020_Type"].ToString(), item["ID"].ToString()));
                }
            }

            return li;
        }

        /// <summary>
        /// Delete an entity type.
        /// </summary>
        public static int DeleteEntityType(string id)
        {
            int eid = 0;
            int.TryParse(id, out eid);

            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
                SPListItem item = list.Items.Cast<SPListItem>().Where(li => li.ID == eid).FirstOrDefault();
                if (item == null)
                {
                    return 1;
                }
                item.Delete();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_ErrorDelEntityType", Constants.CompanyOnResourceFile));
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Check if the entity type is bound to any profiles or mappings.
        /// </summary>
        public static bool IsEntityTypeBound(string etValue)
        {
            // TryGetList returns null for a missing list, so the profiles list is optional and is
            // simply skipped when absent.
            SPList list = SPContext.Current.Site.RootWeb.Lists.TryGetList("Dorveren Content Management Profiles List");
            if (list != null)
            {
                foreach (SPListItem item in list.Items)
                {
                    // The stored lookup string holds both ID and display text; SPFieldLookupValue
                    // splits it, and only the display text is compared, case-sensitively, with
                    // etValue.
                    SPFieldLookupValue lv = new SPFieldLookupValue(ItemToString(item, "Dorveren Entity Type"));
                    if (lv.LookupValue == etValue)
                    {
                        return true;
                    }
                }
            }

            // Unlike the profiles list, the mapping list is fetched with the indexer, which throws
            // when the list does not exist.
            list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
            foreach (SPListItem item in list.Items)
            {
                SPFieldLookupValue lv = new SPFieldLookupValue(ItemToString(item, "Dorveren Entity Type"));
                if (lv.LookupValue == etValue)
                {
                    return true;
                }
            }

            // False only when neither list has an item whose entity type lookup shows etValue.
            return false;
        }

        /// <summary>
        /// Get all the entity types as a list
        /// </summary>
        public static List<EntityType> AllEntityTypes(int sortColumn, int sortOrder)
        {
            List<EntityType> etList = new List<EntityType>();
            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
            
            foreach (SPListItem item in list.Items)
            {
                int et_class = 0;
                try
                {
                    // A missing or non-int Classification throws on the cast and is swallowed,
                    // leaving et_class at 0.
                    et_class = (int)item["Classification"];
                }
                catch (Exception) { }

                // int.Parse throws on an empty DorverenContent, since ItemToString turns null into
                // an empty string, so one item without it stops the whole listing.
                EntityType et = new EntityType(item.ID, item["Title"] as string, item["Dorveren Entity Type Description"] as string,
                    item["Dorveren Entity Type"] as string, et_class, int.Parse(ItemToString(item, "DorverenContent")));

                et.SortColumn = sortColumn;
                et.SortOrder = sortOrder;
                etList.Add(et);
            }

            // List.Sort uses EntityType.CompareTo, so an unknown sortColumn makes every pair
            // compare equal.
            etList.Sort();
            return etList;
        }

        /// <summary>
        /// Verify the entity type.  Will be verified on save and update operations.
        /// </summary>
        public static bool ValidateEntityType(string entityValue)
        {
            entityValue = entityValue.Trim();
            if (entityValue == string.Empty)
            {
                ErrorMessage = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_EntityTypeMissing", Constants.CompanyOnResourceFile);
                return false;
            }

            // After Trim the first character cannot be a space, so any index above 0 means a space
            // inside the value, e.g. "Sales Order".
            if (entityValue.IndexOf(' ') > 0)
            {
                ErrorMessage = Utilities.GetLocalizedString("$Resources:Shell_StandardEntityTypes_EntityTypeNoSpaces", Constants.CompanyOnResourceFile);
                return false;
            }

            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
            // Both sides are lowered with Utilities.StringToLower, so "Invoice" and "invoice"
            // count as the same entity type.
            SPListItem item = list.Items.Cast<SPListItem>().Where(i => Utilities.StringToLower(ItemToString(i, "Dorveren Entity Type")) == Utilities.StringToLower(entityValue)).FirstOrDefault();
            if (item != null) //duplicate entry
            {
                ErrorMessage = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_DuplicateEntityType", Constants.CompanyOnResourceFile);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create or update the entity type.
        /// </summary>
        public static bool SaveUpdateEntityType(string action, string id, string entityValue, string entityDesc, string entityClass)
        {
            entityValue = entityValue.Trim();
            int eid = 0;
            int.TryParse(id, out eid);

            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
            SPListItem item;

            try
            {
                item = list.Items.Cast<SPListItem>().Where(li => li.ID == eid).FirstOrDefault();
                // Four cases: missing item with "new" creates one; existing item with any other
                // action updates it; existing item with "new" writes nothing; missing item with
                // another action also writes nothing. Both write-nothing cases fall through to
                // return true.
                if (item == null && action == "new")
                {
                    //Create item
                    item = CreateEntityType();
                    if (item == null)
                    {
                        // CreateEntityType has already set ErrorMessage and logged the exception.
                        return false;
                    }
                    return UpdateEntityType(item, entityValue, entityDesc, entityClass);
                }
                else if (item != null && action != "new")
                {
                    //Update item
                    return UpdateEntityType(item, entityValue, entityDesc, entityClass);
                }
                else if (item != null && action == "new") //duplicate entry, weird but possible scenario.
                {
                    //Nothing to do
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Logger.LogToOperations(ex, "Error updating entity type mapping");
                return false;
            }

            // Returns false when the create or update failed or threw. Callers check ErrorMessage
            // for the reason.
            return true;
        }

        /// <summary>
        /// Create new entity type
        /// </summary>
        public static SPListItem CreateEntityType()
        {
            SPListItem item = null;

            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Standard Entity Types"];
                // Adding under the list's root folder URL as a file-type object makes a plain list
                // item at the top level of the list.
                item = list.Items.Add(list.RootFolder.ServerRelativeUrl, SPFileSystemObjectType.File);
                // Title is filled with the list's name; the entity type itself lives in the
                // "Dorveren Entity Type" column.
                item["Title"] = "Dorveren Business Context Standard Entity Types";
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                Logger.LogToOperations(ex, "Error creating entity type mapping");
            }

            return item;
        }

        /// <summary>
        /// Update the entity type.
        /// </summary>
        public static bool UpdateEntityType(SPListItem item, string entityValue, string entityDesc, string entityClass)
        {
            bool retVal = false;

            try
            {
                item["Dorveren Entity Type"] = entityValue;
                item["Dorveren Entity Type Description"] = entityDesc;
                // DorverenContent is reset to 0 on every save, including edits of existing items.
                item["DorverenContent"] = 0;
                item["Classification"] = int.Parse(entityClass);
                item.Update();
                retVal = true;
            }
            catch (Exception ex)
            {
               Logger.LogToOperations(ex, "Error saving/updating entity type");
            }

            if (!retVal)
            {
                // The exception text goes only to the log; callers see this fixed message.
                ErrorMessage = "Error saving/updating entity type";
            }

            return retVal;
        }
        #endregion


        #region Entity Type Mapping functions
        /// <summary>
        /// Same result codes as DeleteEntityType, applied to the mapping list: 0 deleted, 1 not
        /// found, 2 failed.
        /// </summary>
        public static int DeleteEntityTypeMap(string id)
        {
            int eid = 0;
            int.TryParse(id, out eid);

            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
                SPListItem item = list.Items.Cast<SPListItem>().Where(li => li.ID == eid).FirstOrDefault();
                if (item == null)
                {
                    return 1;
                }
                item.Delete();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error deleting entity type mapping");
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Get all the entity type mappings.
        /// </summary>
        public static List<EntityTypeMap> AllEntityTypeMappings(int sortColumn, int sortOrder)
        {
            List<EntityTypeMap> emList = new List<EntityTypeMap>();
            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
            
            foreach (SPListItem item in list.Items)
            {
                // Only the lookup's display text reaches EntityTypeMap, so LookupID on the
                // returned objects keeps its default of 0.
                SPFieldLookupValue lv = new SPFieldLookupValue(ItemToString(item, "Dorveren Entity Type"));

                // Convert.ToInt32 turns a null DorverenContent into 0, unlike the int.Parse used for
                // entity types.
                EntityTypeMap em = new EntityTypeMap(item.ID, item["Description"] as string,
                    item["Logical Id Prefix"] as string, item["Application Entity Type"] as string,
                    lv.LookupValue, Convert.ToInt32(item["DorverenContent"]));

                em.SortColumn = sortColumn;
                em.SortOrder = sortOrder;
                emList.Add(em);
            }

            emList.Sort();
            return emList;
        }

        /// <summary>
        /// Return a string value of the item.
        /// </summary>
        public static string ItemToString(SPListItem item, string columnName)
        {
            if (item == null)
            {
                return string.Empty;
            }
            if (item[columnName] == null)
            {
                return string.Empty;
            }
            return item[columnName].ToString();
        }

        /// <summary>
        /// Behaves like DeleteEntityTypeMap: 0 deleted, 1 not found, 2 failed.
        /// </summary>
        public static int DeleteEntityMap(string id)
        {
            int eid = 0;
            int.TryParse(id, out eid);

            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
                SPListItem item = list.Items.Cast<SPListItem>().Where(li => li.ID == eid).FirstOrDefault();
                if (item == null)
                {
                    return 1;
                }
                item.Delete();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error deleting entity type mapping");
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Get the entity type mapping with the given id
        /// </summary>
        public static SPListItem GetEntityTypeMap(string id)
        {
            int eid = 0;
            int.TryParse(id, out eid);
            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
                return list.Items.Cast<SPListItem>().Where(li => li.ID == eid).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error retrieving entity type mapping");
                return null;
            }
        }

        /// <summary>
        /// Create or update the entity type mapping.
        /// </summary>
        public static bool SaveUpdateEntityTypeMap(string action, EntityTypeMap em)
        {
            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
            SPListItem item ;

            try
            {
                item = list.Items.Cast<SPListItem>().Where(li => li.ID == em.EMID).FirstOrDefault();
                if (item == null && action == "new")
                {
                    //Create item
                    item = CreateNewItem();
                    if (item == null)
                    {
                        return false;
                    }
                    return UpdateEntityTypeMap(item, em);
                }
                else if (item != null && action != "new")
                {
                    //Update item
                    return UpdateEntityTypeMap(item, em);
                }
                else if (item != null && action == "new") //duplicate entry, weird but possible scenario.
                {
                    //Nothing to do
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Logger.LogToOperations(ex, "Error updating entity type mapping");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create new entity type mapping
        /// </summary>
        public static SPListItem CreateNewItem()
        {
            SPListItem item = null;

            try
            {
                SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
                item = list.Items.Add(list.RootFolder.ServerRelativeUrl, SPFileSystemObjectType.File);
                item["Title"] = "Dorveren Business Context Entity Type Mapping";
            }
            catch(Exception ex)
            {
                ErrorMessage = ex.Message;
                Logger.LogToOperations(ex, "Error saving entity type mapping");
            }

            return item;
        }

        /// <summary>
        /// Update the entity type mapping.
        /// </summary>
        public static bool UpdateEntityTypeMap(SPListItem item, EntityTypeMap em)
        {
            bool retVal = false;

            try
            {
                item["Dorveren Entity Type"] = new SPFieldLookupValue(em.LookupID, em.ETValue);
                item["Description"] = em.Description;
                item["Logical Id Prefix"] = em.LogIDPrefix;
                item["Application Entity Type"] = em.AppEntityType;
                // Like entity types, DorverenContent is set back to 0 on every mapping save.
                item["DorverenContent"] = 0;
                item.Update();

                retVal = true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                Logger.LogToOperations(ex, "Error updating entity type mapping");
            }

            if (!retVal)
            {
                // Replaces the exception text set in the catch, so callers always see the
                // localized message and the exception detail stays in the log.
                ErrorMessage = Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_ErrorSavingMapping", Constants.CompanyOnResourceFile);
            }

            return retVal;
        }

        /// <summary>
        /// Get the log id prefixes from list Dorveren Applications
        /// </summary>
        public static List<ListItem> GetLogIDPrefix()
        {
            List<ListItem> li = new List<ListItem>();
            li.Add(new ListItem(Utilities.GetLocalizedString("$Resources:Shell_EntityTypeMap_SelectPrefix", Constants.CompanyOnResourceFile)));

            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Applications"];

            foreach (SPListItem item in list.Items)
            {
                string lid = item["Logical ID Prefix"] as string;
                // Linear search over the entries added so far, comparing text exactly, so each
                // prefix appears once however many applications share it.
                ListItem temp = li.Find(delegate(ListItem f) { return f.Text == lid; });
                if (temp == null)
                {
                    li.Add(new ListItem(lid));
                }
            }

            return li;
        }

        /// <summary>
        /// Check if the mapping is unique or not
        /// </summary>
        public static bool IsMapUnique(string logidPfx, string appType, string entityType)
        {
            SPList list = SPContext.Current.Site.RootWeb.Lists["Dorveren Business Context Entity Type Mapping"];
            SPListItem item = list.Items.Cast<SPListItem>().Where(i => ItemToString(i, "Logical Id Prefix") == logidPfx
                    && Utilities.StringToLower(ItemToString(i, "Application Entity Type")) == Utilities.StringToLower(appType)
                    ).FirstOrDefault();

            return item == null;
        }

        #endregion


        #region Paging functions
        /// <summary>
        /// Reads and writes pi: page index and range come from the query string, sort state from
        /// the hidden fields or the query, and the page links and prev/next links are set up on it
        /// before the data source is returned.
        /// </summary>
        public static PagedDataSource Paging(PagingInfo pi)
        {
            // No index on the request means a first visit, so both the page and the range of ten
            // pages start at 0.
            if (pi.idx == null)
            {
                pi.idx = "0";
                pi.rng = "0";
            }
            else if (pi.idx == "prev" || pi.idx == "next")
            {
                // A prev or next link carries only a new range, so the view lands on the first
                // page of that range.
                pi.idx = "0";
            }

            // A new sort always restarts at the first page; srtColumn and srtOrder are taken as
            // already set on pi.
            if (pi.newSort)
            {
                pi.idx = "0";
                pi.rng = "0";
            }
            else if (pi.column == null)  // sort is via the methods that are bound on the screen
            {
                pi.srtColumn = int.Parse(pi.sortColumn.Value);
                pi.srtOrder = int.Parse(pi.sortOrder.Value);
            }
            else //column values are passed based on the user selection
            {
                pi.srtColumn = int.Parse(pi.column);
                pi.srtOrder = int.Parse(pi.order);
            }

            int page = 0;
            int.TryParse(pi.idx, out page);

            int range = 0;
            int.TryParse(pi.rng, out range);

            // Writing the chosen sort back into the hidden fields lets the next postback without
            // query values reuse it.
            pi.sortColumn.Value = pi.srtColumn.ToString();
            pi.sortOrder.Value = pi.srtOrder.ToString();

            PagedDataSource pgds = new PagedDataSource();
            string pageScreen = string.Empty;

            switch (pi.screenID)
            {
                case PagingInfo.AdminScreen.StandardEntityTypes:
                    pageScreen = PagingInfo.StandardEntityType;
                    List<EntityType> etList = SPOperations.AllEntityTypes(pi.srtColumn, pi.srtOrder);
                    pgds.DataSource = etList;
                    break;

                case PagingInfo.AdminScreen.EntityTypeMapping:
                    pageScreen = PagingInfo.EntityTypeMapping;
                    List<EntityTypeMap> emList = SPOperations.AllEntityTypeMappings(pi.srtColumn, pi.srtOrder);
                    pgds.DataSource = emList;
                    break;
            }

            // Paging turns on only when there are more rows than one page holds; otherwise every
            // row is bound.
            if (pgds.Count > pi.PAGE_SIZE)
            {
                pgds.AllowPaging = true;
                pgds.PageSize = pi.PAGE_SIZE;
                // pages[page] is the link for the current page; it is disabled further down so the
                // current page is not clickable.
                HyperLink hl = pi.pages[page];
                // Pages are grouped ten to a range. With PAGE_SIZE 10 and 250 rows there are 25
                // pages; range 1 and idx 3 select page index 13, the fourteenth page.
                pgds.CurrentPageIndex = (10 * range) + page;
                string hlurl = pageScreen + "?idx={0}&range={1}&column={2}&order={3}&p={4}";

                for (int i = 0; i < 10; i++)
                {
                    // Links past the last page are hidden: in range 2 of 25 pages, links 21 to 25
                    // show and the other five are hidden.
                    if ((10 * range) + i + 1 <= pgds.PageCount)
                    {
                        pi.pages[i].Text = ((10 * range) + i + 1).ToString();
                        pi.pages[i].Enabled = true;
                        // The link's idx is the position within the range, not the absolute page,
                        // and p is the current tick count, so every rendered URL differs.
                        pi.pages[i].NavigateUrl = string.Format(hlurl, i, pi.rng, pi.srtColumn, pi.srtOrder, DateTime.Now.Ticks);
                    }
                    else
                    {
                        pi.pages[i].Visible = false;
                    }
                }

                hl.Enabled = false;
                hlurl = pageScreen + "?idx=prev&range={0}&column={1}&order={2}&p={3}";
                // Prev never goes below range 0; next points one range further and is enabled only
                // when pages exist there.
                pi.linkPrev.NavigateUrl = string.Format(hlurl, Math.Max(range - 1, 0), pi.srtColumn, pi.srtOrder, DateTime.Now.Ticks);
                pi.linkNext.NavigateUrl = string.Format(hlurl, range + 1, pi.srtColumn, pi.srtOrder, DateTime.Now.Ticks);

                pi.linkPrev.Enabled = range > 0;
                // With 25 pages, range 1 gives 20 < 25 and enables next; range 2 gives 30 < 25 and
                // disables it.
                pi.linkNext.Enabled = ((10 * (range + 1)) < pgds.PageCount);
            }
            else
            {
                pgds.AllowPaging = false;
            }

            return pgds;
        }
        #endregion
    }

    /// <summary>
    /// Class to contain entity type information
    /// </summary>
    public class EntityType : IComparable
    {
        private int etID;
        private string etName;
        private string etDesc;
        private string etValue;
        private int etClass;
        private int dorverenContent;


        public EntityType(int etID, string etName, string etDesc, string etValue, int etClass, int dorverenContent)
        {
            this.etID = etID;
            this.etName = etName;
            // A null description becomes empty, so sorting by description never compares against
            // null.
            this.etDesc = (etDesc == null) ? string.Empty : etDesc;
            this.etValue = etValue;
            this.etClass = etClass;
            this.dorverenContent = dorverenContent;
        }

        public int SortColumn { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// The result is multiplied by SortOrder, so 1 keeps ascending order, -1 reverses it, and 0
        /// makes all items equal. Objects of another type compare as equal.
        /// </summary>
        public int CompareTo(object et)
        {
            EntityType eType = et as EntityType;
            if (eType != null)
            {
                switch (SortColumn)
                {
                    case 1:
                        return SortOrder * etValue.CompareTo(eType.etValue);
                    case 2:
                        return SortOrder * etDesc.CompareTo(eType.etDesc);
                    case 3:
                        // Classification and value are joined into one string and compared as
                        // text; class 1 with value "b" gives "1b", which sorts before class 2 with
                        // value "a", "2a", so within one class items order by value.
                        string strLeftc = string.Format("{0}{1}",etClass,etValue);
                        string strRightc = string.Format("{0}{1}", eType.etClass, eType.etValue);
                        return SortOrder * strLeftc.CompareTo(strRightc);
                    case 4:
                        // Same text comparison as the classification case, built from the content
                        // number followed by the value.
                        string strLeft = string.Format("{0}{1}", dorverenContent, etValue);
                        string strRight = string.Format("{0}{1}", eType.dorverenContent, eType.etValue);
                        return SortOrder * strLeft.CompareTo(strRight);
                    default:
                        return 0;
                }
            }
            return 0;
        }

        public int DorverenContent { get { return dorverenContent; } }
        public int ETID { get { return etID; } }
        public string Name { get { return etName; } }
        public string Description { get { return etDesc; } }
        public string ETValue { get { return etValue; } }
        public int Classification { get { return etClass; } }
    }

    /// <summary>
    /// Class to contain entity type mapping information
    /// </summary>
    public class EntityTypeMap : IComparable
    {
        private int emID;
        private string emDesc;
        private string emLogIDPfx;
        private string emAppEType;
        private string emValue;
        private int lookupID;
        private int emDorverenContent;

        public EntityTypeMap(int emID, string emDesc, string emLogIDPfx, string emAppEType, string emValue, int emDorverenContent)
        {
            this.emID = emID;
            // A null description becomes empty so case 4 of CompareTo can compare descriptions
            // without a null check on this side.
            this.emDesc = (emDesc == null) ? string.Empty : emDesc;
            this.emLogIDPfx = emLogIDPfx;
            this.emAppEType = emAppEType;
            this.emValue = emValue;
            this.emDorverenContent = emDorverenContent;
        }

        public int SortColumn { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Columns 1 to 4 sort by prefix, application entity type, entity type value and
        /// description; SortOrder scales the result exactly as in EntityType.
        /// </summary>
        public int CompareTo(object et)
        {
            EntityTypeMap eType = et as EntityTypeMap;
            if (eType != null)
            {
                switch (SortColumn)
                {
                    case 1:
                        return SortOrder * emLogIDPfx.CompareTo(eType.emLogIDPfx);
                    case 2:
                        return SortOrder * emAppEType.CompareTo(eType.emAppEType);
                    case 3:
                        return SortOrder * emValue.CompareTo(eType.emValue);
                    case 4:
                        return SortOrder * emDesc.CompareTo(eType.emDesc);
                    default:
                        return 0;
                }
            }
            return 0;
        }

        public int EMID { get { return emID; } }
        public int LookupID { get { return lookupID; } set { lookupID = value; } }
        public string Description { get { return emDesc; } }
        public string LogIDPrefix { get { return emLogIDPfx; } }
        public string AppEntityType { get { return emAppEType; } }
        public string ETValue { get { return emValue; } }
        public int DorverenContent { get { return emDorverenContent; } }
    }

}
