/*
 * Provisions the content assistant's site artifacts: default configuration values, five permission
 * levels and three hidden custom lists, one of which is seeded with default profile rows. Every
 * method catches and logs its own exceptions instead of rethrowing, so a failed step leaves the
 * caller free to run the others. Lists and permission levels are created only when none of that
 * name exists, and a default profile is added only when no matching row is found, so running the
 * steps again does not duplicate them. AddProfilesList relies on the entity-type list already
 * existing, since it reads that list for both the lookup column and the lookup values.
 */
using System.Web;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.SharePoint.Utilities;
using System.Collections.Generic;
using Dorveren.WebParts.ContentAssistant.Classes.Core;

namespace Dorveren.WebParts.ContentAssistant
{
    public partial class ContentAssistantEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// The default profiles that AddProfilesList adds: each maps an entity type to a library of
        /// DorverenContentAssistantLibraries.
        /// </summary>
        public List<DorverenEntityMapping> DorverenEntityMappingList = new List<DorverenEntityMapping> { new DorverenEntityMapping("Default", "*", "*", "DorverenDocument", "Documents") };
        /// <summary>
        /// A list which is used to add site collection and site level property bag Keys at the time of feature activation
        /// </summary>
        public void AddPropertyBagEntries(SPSite rootSite)
        {
            // Each key has its own try block, so a failure on one is logged and the remaining keys
            // are still written.
            try
            {
                // RootWeb.Update is called inside each block, so each key is committed before the
                // next one is attempted.
                Utilities.UpdateProperty(rootSite, "Dorveren_WebParts_ContentAssistant_HideManualSearch", "false");
                rootSite.RootWeb.Update();
            }
            catch
            {
                // This handler logs only a message; the blocks below pass the exception itself to
                // Logger with Error severity.
                ContentLogger.LogToOperations("Error occured while adding 'Dorveren_WebParts_ContentAssistant_HideManualSearch' Site Collection key");
            }

            try
            {
                // The three result settings form a range: minimum 1, maximum 100, and a default of
                // 25 that lies between them.
                Utilities.UpdateProperty(rootSite, "Dorveren_WebParts_ContentAssistant_MaxConfiguredResults", "100");
                rootSite.RootWeb.Update();
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Error adding 'Dorveren_WebParts_ContentAssistant_MaxConfiguredResults", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.UpdateProperty(rootSite, "Dorveren_WebParts_ContentAssistant_MinConfiguredResults", "1");
                rootSite.RootWeb.Update();
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Error adding 'Dorveren_WebParts_ContentAssistant_MinConfiguredResults", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                Utilities.UpdateProperty(rootSite, "Dorveren_WebParts_ContentAssistant_DefaultConfiguredResults", "25");
                rootSite.RootWeb.Update();
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Error adding 'Dorveren_WebParts_ContentAssistant_DefaultConfiguredResults", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            try
            {
                // Unlike the four keys above, this value goes to the web application rather than
                // the root site, and it is committed with WebApplication.Update.
                Utilities.UpdateProperty(rootSite.WebApplication,
                    "Dorveren_WebParts_ContentAssistant_SearchService_ContentSource",
                    ContentConstants.DefaultContentSourceName);
                rootSite.WebApplication.Update();
            }
            catch (Exception e)
            {
                Logger.LogToOperations(e, "Error adding 'Dorveren_WebParts_ContentAssistant_SearchService_ContentSource", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Creates the five Dorveren_ContentAssistant_* permission levels. Levels that already exist
        /// by name are left as they are, even if their permissions differ, so reactivating does not
        /// reset hand-edited levels.
        /// </summary>
        private void AddDorverenPermissions(SPWeb web)
        {
            // Loop over each permission and check to see if it has been created in the web. 
            string[] permsToAdd = { "Create", "Read", "Update", "Delete", "FullAccess" };

            // Each level is handled in its own try block, so a failure on one is logged and the
            // loop moves on to the next.
            foreach (string perm in permsToAdd)
            {
                try
                {
                    string rdName = "Dorveren_ContentAssistant_" + perm;
                    
                    // The name is compared with ==, so the match is exact and case-sensitive.
                    SPRoleDefinition rd = web.RoleDefinitions.Cast<SPRoleDefinition>()
                    .Where(rdFunc => rdFunc.Name == rdName)
                    .FirstOrDefault();
                    
                    if (rd == null)
                    {
                        // Every level starts from this viewing set, so each one grants read
                        // access; the switch only adds item rights on top of it.
                        SPBasePermissions permissions = SPBasePermissions.ViewListItems |
                        SPBasePermissions.ViewVersions |
                        SPBasePermissions.ViewFormPages |
                        SPBasePermissions.Open;

                        string description = "Read ";
                        // Read has no case here, so it keeps only the base rights and the
                        // description "Read ". For example, Update yields the base rights plus
                        // EditListItems with "Read Edit ", while FullAccess adds all three item
                        // rights with "Read Create Edit Delete".
                        switch (perm)
                        {
                            case "Create": permissions |= SPBasePermissions.AddListItems;
                            description += "Create ";
                            break;
                            case "Update": permissions |= SPBasePermissions.EditListItems;
                            description += "Edit ";
                            break;
                            case "Delete": permissions |= SPBasePermissions.DeleteListItems;
                            description += "Delete ";
                            break;
                            case "FullAccess": description += "Create Edit Delete";
                            permissions |= SPBasePermissions.AddListItems |
                            SPBasePermissions.EditListItems |
                            SPBasePermissions.DeleteListItems;
                            break;
                        }

                        SPRoleDefinition newRdContribute = new SPRoleDefinition();
                        newRdContribute.Name = rdName;
                        newRdContribute.Description = description;
                        newRdContribute.BasePermissions = permissions;
                        // AllowUnsafeUpdates is turned on only around the Add and reset before
                        // web.Update commits the web.
                        web.AllowUnsafeUpdates = true;
                        web.RoleDefinitions.Add(newRdContribute);
                        web.AllowUnsafeUpdates = false;
                        web.Update();
                    }
                }
                catch (Exception perError)
                {
                    ContentLogger.LogToOperations(perError,"Exception occurred adding policies");
                }
            }
        }

        /// <summary>
        /// Creates the hidden profiles list when it is missing, then adds a row for each entry of
        /// DorverenEntityMappingList that has no matching row. If the entity-type list cannot be
        /// found, the later uses of it throw, the catch below logs the exception, and no profiles
        /// are seeded.
        /// </summary>
        private void AddProfilesList(SPWeb web)
        {
            //Add Default ContentProfile if it doesn't exist
            try
            {
                SPList profilesList = web.Lists.TryGetList(ContentConstants.DorverenContentAssistantProfileList);

                SPList dorverenEntityTypeList = web.Lists.TryGetList(Constants.DorverenBusinessContextStandardEntityTypes);

                if (profilesList == null)
                {
                    //Create List
                    Guid profileListGuid = web.Lists.Add(Constants.DorverenContentAssistantProfileList, "List of Dorveren Content Management Profiles", SPListTemplateType.CustomGrid);

                    profilesList = web.Lists[profileListGuid];
                    // The third argument of each Fields.Add marks the field as required.
                    profilesList.Fields.Add("Profile Id", SPFieldType.Text, true);
                    profilesList.Fields.Add("Accounting Entity", SPFieldType.Text, true);
                    profilesList.Fields.Add("Location", SPFieldType.Text, true);
                    // The lookup column is pointed at the entity-type column by its internal name
                    // and indexed before the remaining fields are added.
                    profilesList.Fields.AddLookup("Dorveren Entity Type", dorverenEntityTypeList.ID, true);
                    SPFieldLookup lookupField = (SPFieldLookup)profilesList.Fields["Dorveren Entity Type"];
                    lookupField.LookupField = dorverenEntityTypeList.Fields["Dorveren Entity Type"].InternalName;
                    lookupField.Indexed = true;
                    lookupField.Update();
                    profilesList.Fields.Add("DorverenContent", SPFieldType.Integer, true);
                    profilesList.Fields.Add("Document Library", SPFieldType.Text, true);
                    profilesList.Fields.Add("Active", SPFieldType.Boolean, true);

                    // Hidden keeps the list out of the site's normal list navigation.
                    profilesList.Hidden = true;

                    profilesList.Update();
                    
                    // Adding new view
                    string viewQuery = profilesList.Views[0].Query;

                    //Removing Default View
                    profilesList.Views.Delete(profilesList.Views[0].ID);

                    // Adding new view
                    var viewFields = new System.Collections.Specialized.StringCollection
                    {
                        "Profile Id",
                        "Accounting Entity",
                        "Location",
                        "Dorveren Entity Type",
                        "Document Library",
                        "DorverenContent",
                        "Active"
                    };

                    // The deleted default view's query was read first, so the new view keeps its
                    // filter and sort; it shows 1000 rows, is paged and becomes the default view.
                    profilesList.Views.Add("Default View", viewFields, viewQuery, 1000, true, true);
                    profilesList.Update();
                }

                // GetDataTable returns null when a list has no items, as it does right after
                // creation, which is why the profile table is null-checked below.
                DataTable profileListItems = profilesList.GetItems(new string[0]).GetDataTable();

                DataTable dorverenEntityTypeListItems = dorverenEntityTypeList.GetItems(new string[0]).GetDataTable();

                DataRow[] profileRow = null;

                //for view default profiles
                if (profilesList != null)
                {
                    // profileRow is reassigned for every mapping, so a result never carries over
                    // from the previous mapping.
                    foreach (DorverenEntityMapping profileItem in DorverenEntityMappingList)
                    {
                        // Filters use internal column names, where _x0020_ encodes a space, and
                        // each value is quoted and escaped for DataTable.Select.
                        DataRow[] entityRows = dorverenEntityTypeListItems.Select("Dorveren_x0020_Entity_x0020_Type='" + EscapeFilterValue(profileItem.EntityName) + "'");
                        // A mapping is seeded only when its entity name matches exactly one
                        // entity-type row; zero matches or duplicate matches skip it without
                        // logging.
                        if (entityRows.Length == 1)
                        {
                            //Get row with Profile entry
                            string profileListRow = "Profile_x0020_Id='" + EscapeFilterValue(profileItem.ProfileName) +
                                "' and Accounting_x0020_Entity='*' and Location='*' and Document_x0020_Library='" + EscapeFilterValue(profileItem.DocumentLibraryName) +
                                "' and Dorveren_x0020_Entity_x0020_Type='" + EscapeFilterValue(profileItem.EntityName) + "'";

                            if (profileListItems != null)
                            {
                                // Accounting entity and location are matched against the literal
                                // "*" and not against the mapping's own values, so an existing row
                                // counts only when both columns hold "*".
                                profileRow = profileListItems.Select(profileListRow);
                            }
                            else
                            {
                                // An empty list cannot hold a match, so the mapping is added.
                                profileRow = new DataRow[0];
                            }

                            //if this profile already exists, don't add it
                            if (profileRow.Length == 0)
                            {
                                SPListItem prArrayItem = profilesList.AddItem();
                                prArrayItem["Title"] = profileItem.ProfileName; //name of profile

                                prArrayItem["Profile Id"] = profileItem.ProfileName;
                                prArrayItem["Accounting Entity"] = profileItem.AccountingEntity;
                                prArrayItem["Location"] = profileItem.Location;
                                // The lookup value comes from the matched row's ID and the entity
                                // name; an ID of "3" gives an SPFieldLookupValue of 3 with the
                                // entity name as its text.
                                prArrayItem["Dorveren Entity Type"] = new SPFieldLookupValue(Convert.ToInt32(entityRows[0]["ID"].ToString()),profileItem.EntityName);
                                prArrayItem["Document Library"] = profileItem.DocumentLibraryName;
                                // Seeded profiles are marked with DorverenContent = 1.
                                prArrayItem["DorverenContent"] = 1;
                                prArrayItem["Active"] = true; //Profile should be active initially

                                // Each item is committed on its own, so an exception on a later
                                // mapping ends the loop but keeps the rows already added.
                                prArrayItem.Update();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex,"Exception occurred while adding the 'Dorveren Content Management Profiles List'");
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted DataTable.Select literal;
        /// for example, Team's Docs becomes Team''s Docs. A null value stays null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates the hidden security policies list only when no list of that name exists; columns
        /// are never added to or changed on an existing list.
        /// </summary>
        private void AddSecurityPoliciesList(SPWeb web)
        {
            try
            {
                SPList secPoliciesList = web.Lists.TryGetList(ContentConstants.DorverenCASecurityPolicies);
                if (secPoliciesList != null)
                {
                    // If list exists skip creation
                    return;
                }

                //Create List
                Guid spGuidSecList = web.Lists.Add(ContentConstants.DorverenCASecurityPolicies, "List of Dorveren Content Assistant Security Policies", SPListTemplateType.CustomGrid);

                secPoliciesList = web.Lists[spGuidSecList];

                secPoliciesList.Fields.Add("Profile Id", SPFieldType.Text, true);
                secPoliciesList.Fields.Add("Description", SPFieldType.Text, true);
                // There is one group column for each permission level created in
                // AddDorverenPermissions.
                secPoliciesList.Fields.Add("Group_Create", SPFieldType.Text, true);
                secPoliciesList.Fields.Add("Group_Read", SPFieldType.Text, true);
                secPoliciesList.Fields.Add("Group_Update", SPFieldType.Text, true);
                secPoliciesList.Fields.Add("Group_Delete", SPFieldType.Text, true);
                secPoliciesList.Fields.Add("Group_FullAccess", SPFieldType.Text, true);
                // DorverenContent is an integer column here, as it is in the profiles list, where
                // seeded rows carry 1.
                secPoliciesList.Fields.Add("DorverenContent", SPFieldType.Integer, true);

                secPoliciesList.Hidden = true;

                secPoliciesList.Update();

                // Adding new view
                string viewQuery = secPoliciesList.Views[0].Query;

                //Removing Default View
                secPoliciesList.Views.Delete(secPoliciesList.Views[0].ID);

                // Adding new view
                var viewFields = new System.Collections.Specialized.StringCollection();
                viewFields.Add("Profile Id");
                // Title is the list's built-in column, so it can be shown even though no field is
                // added for it above.
                viewFields.Add("Title");
                viewFields.Add("Description");
                viewFields.Add("Group_Create");
                viewFields.Add("Group_Read");
                viewFields.Add("Group_Update");
                viewFields.Add("Group_Delete");
                viewFields.Add("Group_FullAccess");
                viewFields.Add("DorverenContent");
                // As with the profiles list, the old default view's query is kept and this view
                // replaces it as the default.
                secPoliciesList.Views.Add("Default View", viewFields, viewQuery, 1000, true, true);

                secPoliciesList.Update();
            }
            catch (Exception securityPoliciesEx)
            {
                ContentLogger.LogToOperations(securityPoliciesEx,"Exception occurred while adding the 'Dorveren Content Assistant Security Policies List'");
            }
        }        


        /// <summary>
        /// Creates the hidden library permission list with two required text columns, but only when
        /// no list of that name exists; an existing list is left unchanged.
        /// </summary>
        private void AddLibraryPermissionManagement(SPWeb web)
        {
            try
            {
                // If list exists skip creation
                SPList libPermTableList = web.Lists.TryGetList(ContentConstants.DorverenCALibraryPermission);
                if (libPermTableList != null)
                {
                    return;
                }

                //Create List
                Guid spGuidLibPermTableList = web.Lists.Add(ContentConstants.DorverenCALibraryPermission, "List of Dorveren Content Assistant Library Permissions", SPListTemplateType.CustomGrid);

                libPermTableList = web.Lists[spGuidLibPermTableList];

                libPermTableList.Fields.Add("LibraryGuid", SPFieldType.Text, true);
                libPermTableList.Fields.Add("SecurityPolicyGuid", SPFieldType.Text, true);

                libPermTableList.Hidden = true;
                libPermTableList.Update();

                // Adding new view
                string viewQuery = libPermTableList.Views[0].Query;

                //Removing Default View
                libPermTableList.Views.Delete(libPermTableList.Views[0].ID);

                // Adding new view
                var viewFields = new System.Collections.Specialized.StringCollection();
                viewFields.Add("LibraryGuid");
                viewFields.Add("SecurityPolicyGuid");

                // The replacement view shows just the two columns and reuses the deleted view's
                // query.
                libPermTableList.Views.Add("Default View", viewFields, viewQuery, 1000, true, true);

                libPermTableList.Update();
            }
            catch (Exception libPermEx)
            {
                // The exception is logged and not rethrown, so the caller continues even if the
                // list was only partly set up.
                ContentLogger.LogToOperations(libPermEx,"Exception occurred while adding the 'Dorveren Content Assistant Library Permission Management'");
            }
        }
    }
}
