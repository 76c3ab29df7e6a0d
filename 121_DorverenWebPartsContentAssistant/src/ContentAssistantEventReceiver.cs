/*
 * Runs when a site-collection feature is activated and sets up a content area in a subweb of that
 * site collection. After the base activation runs, it pushes web application content to the local
 * server and replaces one registration record in an applications list. It then creates the
 * configured document libraries in the subweb whose URL ends with WebURL, and adds property-bag
 * entries and several root-web lists through inherited helpers. Last, it creates security policies
 * whose five permission groups get role definitions, and binds a full access policy to each
 * library. Each stage has its own try block, so a failing stage is logged and later stages still
 * run. The policy stages depend on the libraries from the earlier stage, so the order of stages
 * matters.
 */
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Microsoft.SharePoint.Administration.Claims;
using Microsoft.SharePoint.Administration;
using System.Collections;

namespace Dorveren.WebParts.ContentAssistant
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be modified.
    /// </remarks>
    [Guid("017e64d8-a409-458f-9e39-a48fe6af29fb")]
    public partial class ContentAssistantEventReceiver : CompanionFeatureReceiver
    {
        /// <summary>
        /// List of Content Assistant Libraries.
        /// </summary>
        public List<string> DorverenContentAssistantLibraries = new List<string> { "Documents" };


        /// <summary>
        /// Title
        /// </summary>
        public override string WebTitle
        {
            // Title of the subweb that the feature works in.
            get { return ContentConstants.ContentAssistantSiteTitle; }
        }

        /// <summary>
        /// URL
        /// </summary>
        public override string WebURL
        {
            // Suffix used to find the subweb: FeatureActivated takes the first web in AllWebs
            // whose Url ends with this value.
            get { return ContentConstants.ContentAssistantSiteURL; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public override string WebDescription
        {
            // The description reuses the site title constant, so title and description read the
            // same.
            get { return ContentConstants.ContentAssistantSiteTitle; }
        }

        /// <summary>
        /// Template Id
        /// </summary>
        public override string WebTemplate
        {
            // "STS#1" is the SharePoint template ID of the Blank Site template.
            get { return "STS#1"; }
        }

        /// <summary>
        /// Use Unique Permissions
        /// </summary>
        public override bool UseUniquePermissions
        {
            // False, so the subweb is not asked to have its own permissions. Only the new
            // libraries break inheritance, further below.
            get { return false; }
        }

        /// <summary>
        /// Specifies the feature id of the web feature
        /// </summary>
        public override Guid WebFeatureId
        {
            // Feature ID for the subweb-scoped feature that goes with this site-collection
            // feature.
            get { return ContentConstants.ContentAssistantWebFeatureId; }
        }

        /// <summary>
        /// Web Part feature is activated.
        /// </summary>
        /// <param name="properties">Feature properties.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // The base activation runs first and sits outside the try block. Exceptions from the
            // stages below are caught and logged and never rethrown, so activation completes even
            // when a stage fails.
            base.FeatureActivated(properties);

            try
            {
                SPSecurity.CodeToRunElevated elevatedAction = null;
                // Opens a new SPSite from the ID of the feature's parent, so this code owns it and
                // the using block disposes it. The parent is cast with "as", so a non-site parent
                // gives null, and the outer catch logs the exception that follows.
                using (SPSite currentSiteCollection = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    try
                    {
                        // Unsafe updates are allowed on the site collection while the elevated
                        // call runs.
                        currentSiteCollection.AllowUnsafeUpdates = true;

                        if (elevatedAction == null)
                            elevatedAction = () => { currentSiteCollection.WebApplication.WebService.ApplyApplicationContentToLocalServer(); };

                        // The delegate runs under elevated privileges and calls
                        // ApplyApplicationContentToLocalServer on the web application's web
                        // service. That copies application content such as web.config and sitemap
                        // merges to the current server.
                        SPSecurity.RunWithElevatedPrivileges(elevatedAction);

                        currentSiteCollection.AllowUnsafeUpdates = false;
                    }
                    catch (Exception ex)
                    {
                        ContentLogger.LogToOperations(ex, "Exception occurred while merging the web.config files & sitemap files. This is needed for bread crumbs");
                    }

                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + Constants.ApplicationsListName + "for Dorveren Content Assistant Application",
                            0, TraceSeverity.Verbose, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);

                        // TryGetList returns null for a missing list, which leads to the error
                        // branch at the end of this stage.
                        SPList applicationsList = currentSiteCollection.RootWeb.Lists.TryGetList(Constants.ApplicationsListName);
                        if (applicationsList != null)
                        {
                            SPQuery query = new SPQuery();
                            // CAML filter that matches items whose prefix column equals the
                            // literal logical ID. The "_x0020_" in the field name is how
                            // SharePoint encodes a space in an internal column name.
                            string caml = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacecm</Value></Eq></Where>";
                            query.Query = caml;
                            SPListItemCollection itemColl = applicationsList.GetItems(query);

                            if ((itemColl != null) && (itemColl.Count > 0))
                            {
                                Logger.TraceToDeveloper("Deleting " + itemColl.Count + " records for lid://dorveren.workspacecm in " + Constants.ApplicationsListName,
                                    0, TraceSeverity.Verbose, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);

                                // IDs are collected first and the items are deleted in a second
                                // pass. Deleting while enumerating itemColl would change the
                                // collection under its enumerator. For example, matches with IDs 4
                                // and 9 are both deleted, and then a single new record is added.
                                List<int> idList = new List<int>();
                                foreach (SPListItem item in itemColl)
                                {
                                    idList.Add(item.ID);
                                }
                                foreach (int id in idList)
                                {
                                    // Each item is fetched again by ID from the list, and the null
                                    // check skips an ID that no longer resolves.
                                    SPListItem item = applicationsList.GetItemById(id);
                                    if (item != null)
                                        item.Delete();
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + itemColl.Count + " records for lid://dorveren.workspacecm in " + Constants.ApplicationsListName,
                                    0, TraceSeverity.Verbose, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.workspace in " + Constants.ApplicationsListName + " while setting up Dorveren Content Assistant Application. No records were deleted.",
                                    0, TraceSeverity.Verbose, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                            }

                            // Add new record
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.workspacecm in " + Constants.ApplicationsListName,
                                0, TraceSeverity.Verbose, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                            // Adds one record with fixed values. Because every matching record is
                            // deleted first, repeated successful activations leave only this one
                            // record for the prefix.
                            SPListItem newItem = applicationsList.Items.Add();
                            newItem["Title"] = "Dorveren Content Assistant 10.2";
                            newItem["LogicalID_x0020_Prefix"] = "lid://dorveren.workspacecm";
                            newItem["ERP_x0020_Version"] = "10.2";
                            // Context is stored as an empty string rather than left unset.
                            newItem["Context"] = string.Empty;

                            newItem["DrillbackMethod"] = "JavascriptMessage";
                            newItem["FavoritesMethod"] = "JavascriptMessage";
                            newItem["NavigationMethod"] = "DefaultIFrame";
                            // Marks the registered application as a SharePoint app. The three
                            // method columns choose JavaScript messages for drillback and
                            // favorites, and the default IFrame for navigation.
                            newItem["IsSharepointApp"] = true;
                            newItem.Update();
                            Logger.TraceToDeveloper("Successfully added a record for lid://dorveren.workspacecm in " + Constants.ApplicationsListName,
                                0, TraceSeverity.Verbose, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // No list means nothing is added or deleted. The error is logged and
                            // activation moves on to the library stage.
                            Logger.LogToOperations("Unable to find the List - " + Constants.ApplicationsListName + "while setting up Dorveren Content Assistant Application. No records were added or deleted.",
                                0, EventSeverity.Error, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + Constants.ApplicationsListName + "while setting up Dorveren Content Assistant Application.",
                        0, EventSeverity.Error, ContentConstants.ContentAssistantDiagnosticAreaCategoryName);
                    }

                    try
                    {
                        // A second SPSite is opened for the same site collection and disposed at
                        // the end of this stage.
                        using (SPSite siteColl = new SPSite((properties.Feature.Parent as SPSite).ID))
                        {
                            SPWeb web = null;
                            // Picks the first web in AllWebs order whose Url ends with WebURL. If
                            // the suffix matches more than one web, enumeration order decides
                            // which is used.
                            web = siteColl.AllWebs.FirstOrDefault(w => w.Url.EndsWith(WebURL));

                            web.AllowUnsafeUpdates = true;
                            if (web != null)
                            {
                                //Create document libraries
                                foreach (string libraryName in DorverenContentAssistantLibraries)
                                {
                                    // The flag is cleared only when the library does not exist.
                                    // Libraries that already exist are left untouched: their
                                    // fields, views and permissions are not changed.
                                    bool check = true;
                                    SPList list = web.Lists.TryGetList(libraryName);
                                    if (list == null)
                                    {
                                        check = false;
                                    }
                                    if (!check)
                                    {
                                        // Lists.Add returns the new list's GUID, and the library
                                        // is fetched again by that GUID. The name is used as both
                                        // title and description.
                                        Guid temp = web.Lists.Add(libraryName, libraryName, SPListTemplateType.DocumentLibrary);
                                        SPList documentLibrary = web.Lists[temp];
                                        // A newly created library normally lacks the keywords
                                        // column. In that case the site column is added and a
                                        // custom view is built around it.
                                        if (!documentLibrary.Fields.ContainsField(ContentConstants.Keywords))
                                        {
                                            Guid fieldGuid = new Guid(ContentConstants.KeywordGuid);
                                            // The column is taken from the root web's site columns
                                            // by GUID, so it has to exist at the root web level.
                                            SPField field = siteColl.RootWeb.Fields[fieldGuid];
                                            documentLibrary.Fields.Add(field);
                                            try
                                            {
                                                // View columns are internal field names: the icon,
                                                // the file name link without a menu, creator,
                                                // created date, last editor, modified date and
                                                // keywords.
                                                StringCollection columns = new StringCollection();
                                                columns.Add("DocIcon");
                                                columns.Add("LinkFilenameNoMenu");
                                                columns.Add("Author");
                                                columns.Add("Created");
                                                columns.Add("Editor");
                                                columns.Add("Modified");
                                                columns.Add("Keywords");

                                                // The arguments are view name, fields, CAML query, a
                                                // row limit of 1000, paged and make default. The new
                                                // view therefore replaces the library's default
                                                // view.
                                                documentLibrary.Views.Add(ContentConstants.DocumentLibraryViewName, columns, ContentConstants.DocumentLibraryViewQuery, (uint)1000, true, true);
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        // Passing false starts the library with no copied role
                                        // assignments. Only assignments added later, such as in
                                        // the full-access stage, then grant access to it.
                                        documentLibrary.BreakRoleInheritance(false);
                                        documentLibrary.Update();
                                    }
                                }
                            }

                            // Unsafe updates are switched off on the subweb and the subweb is
                            // saved once, after all libraries are processed.
                            web.AllowUnsafeUpdates = false;
                            web.Update();
                        }
                    }
                    catch (Exception ex)
                    {
                        ContentLogger.LogToOperations(ex, "Exception occurred while adding document libraries to Dorveren Content Assistant Web Site");
                    }

                    // Adds an infrastructure flag for this web part. A false result is only logged
                    // and the activation goes on.
                    bool infrastructureResult = Utilities.AddInfrastructureProperty(ContentConstants.Dorveren_Infrastructure_WebPart_ContentAssistant_Enabled);
                    if (!infrastructureResult)
                    {
                        ContentLogger.LogToOperations("Error occured while adding 'Dorveren_Infrastructure_WebPart_ContentAssistant_Enabled' infrastructure key");
                    }

                    // These helper calls have no try block of their own. An exception from any of
                    // them skips all later policy stages and goes to the outer catch. The policy
                    // stages below look up the security policies list and the library permission
                    // list by name, so they run after these calls.
                    using (SPWeb rootWeb = currentSiteCollection.RootWeb)
                    {
                        AddPropertyBagEntries(currentSiteCollection);
                        AddProfilesList(rootWeb);
                        AddSecurityPoliciesList(rootWeb);
                        AddLibraryPermissionManagement(rootWeb);
                        AddDorverenPermissions(rootWeb);
                    }

                    try
                    {
                        // Creates one policy per existing library, named after it. For example,
                        // "Documents" gives "Documents Security Policy", with the same text as
                        // title and description.
                        using (SPSite siteColl = new SPSite((properties.Feature.Parent as SPSite).ID))
                        {
                            string deafultPolicyName = string.Empty;
                            SPWeb web = null;
                            web = siteColl.AllWebs.FirstOrDefault(w => w.Url.EndsWith(WebURL));
                            foreach (string libraryName in DorverenContentAssistantLibraries)
                            {
                                bool check = true;
                                SPList list = web.Lists.TryGetList(libraryName);
                                if (list == null)
                                {
                                    check = false;
                                }

                                if (check)
                                {
                                    deafultPolicyName = libraryName + " Security Policy";
                                    // SaveUpdatePolicy returns true only when it created and saved
                                    // a new policy. Any other result is traced as "already
                                    // exists".
                                    if (SaveUpdatePolicy(siteColl.RootWeb, "new", deafultPolicyName, deafultPolicyName) != true)
                                    {
                                        ContentLogger.TraceToDeveloper("Security Policy with name :" + deafultPolicyName + " already exists");
                                    }
                                    else
                                    {
                                        ContentLogger.TraceToDeveloper("Security Policy with name :" + deafultPolicyName + " created successfully.");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ContentLogger.LogToOperations(ex, "Exception occurred while adding default Policies");
                    }

                    try
                    {
                        //create and add full access policy
                        {
                            // Ensures that a policy titled "Full Access Policy" exists. It then
                            // binds that policy to each library that has no library-permission row
                            // yet, and grants the policy's groups their roles on the library.
                            string defaultFullAccessPolicyName = "Full Access Policy";
                            string policyId = string.Empty;
                            using (SPSite siteColl = new SPSite((properties.Feature.Parent as SPSite).ID))
                            {
                                // Reads whether the Default zone uses a trusted claims provider.
                                // This decides how UpdatePolicy resolves the default admin user
                                // for the FullAccess group.
                                bool claimsAuthenticationMode = (siteColl.WebApplication.IisSettings[SPUrlZone.Default].UseTrustedClaimsAuthenticationProvider);

                                SPWeb web = null;
                                web = siteColl.AllWebs.FirstOrDefault(w => w.Url.EndsWith(WebURL));
                                SPList policyLst = siteColl.RootWeb.Lists.TryGetList(ContentConstants.DorverenCASecurityPolicies);
                                // Scans every policy item and compares titles without regard to
                                // case, so "full access policy" also counts as existing.
                                SPListItem policyItem = policyLst.Items.Cast<SPListItem>().Where(li => li.Title.ToLower() == defaultFullAccessPolicyName.ToLower()).FirstOrDefault();
                                if (policyItem == null)
                                {
                                    // A new policy gets a fresh Profile Id from SavePolicy.
                                    // UpdatePolicy then creates its groups and adds the default
                                    // admin to FullAccess. The policy name doubles as its
                                    // description.
                                    policyItem = SavePolicy(policyLst, defaultFullAccessPolicyName, out policyId);
                                    if (policyItem != null)
                                    {
                                        UpdatePolicy(siteColl.RootWeb, defaultFullAccessPolicyName, policyItem, true, claimsAuthenticationMode);
                                    }
                                }
                                else
                                {
                                    // An existing policy keeps its stored Profile Id. UpdatePolicy
                                    // is not called, so its groups are not created again.
                                    policyId = policyItem["Profile Id"].ToString();
                                }

                                // An empty Profile Id means no policy could be set up, so no
                                // library is bound.
                                if (policyId != string.Empty)
                                {
                                    SPList libraryPermissionLst = siteColl.RootWeb.Lists.TryGetList(ContentConstants.DorverenCALibraryPermission);
                                    if (libraryPermissionLst != null)
                                    {
                                        // GetDataTable returns null when the collection has no
                                        // items. The else branch below therefore handles an empty
                                        // permission list, and it adds rows without checking for
                                        // duplicates.
                                        DataTable librarypermissionDt = libraryPermissionLst.GetItems().GetDataTable();
                                        if (librarypermissionDt != null)
                                        {
                                            foreach (string libraryName in DorverenContentAssistantLibraries)
                                            {
                                                bool check = true;
                                                SPList list = web.Lists.TryGetList(libraryName);
                                                if (list == null)
                                                {
                                                    check = false;
                                                }
                                                if (check)
                                                {
                                                    Guid rowId = list.ID;
                                                    string libraryGuid = rowId.ToString();
                                                    // Looks for an existing row for this library's GUID.
                                                    // A library that already has a row of any kind is
                                                    // skipped, so running this again adds no second
                                                    // binding or role assignment.
                                                    DataRow[] libraryPermissionrow = librarypermissionDt.Select("LibraryGuid='" + libraryGuid + "'");

                                                    if (libraryPermissionrow != null && libraryPermissionrow.Length == 0)
                                                    {
                                                        // The new row ties the library's GUID to the full
                                                        // access policy's Profile Id.
                                                        SPListItem newLibraryPermission = libraryPermissionLst.AddItem();
                                                        newLibraryPermission["LibraryGuid"] = libraryGuid;
                                                        newLibraryPermission["SecurityPolicyGuid"] = policyId;
                                                        newLibraryPermission.Update();

                                                        // Fetches the policy item again by Profile Id,
                                                        // because the item from SavePolicy may not yet hold
                                                        // the group names written in UpdatePolicy.
                                                        SPListItem policy = policyLst.Items.Cast<SPListItem>().Where(li => li["Profile Id"].ToString() == policyId).FirstOrDefault();

                                                        if (policy != null)
                                                        {
                                                            // Each permission maps to a policy column and a role
                                                            // definition. For example, "Read" uses column
                                                            // Group_Read and role Dorveren_ContentAssistant_Read.
                                                            string[] permissionList = { "Create", "Read", "Update", "Delete", "FullAccess" };
                                                            foreach (string permToAssign in permissionList)
                                                            {
                                                                SPRoleAssignment roleAssignment = null;
                                                                // Only permissions whose group column is filled get
                                                                // an assignment. The group is found by the stored
                                                                // name among the root web's groups.
                                                                if (policy["Group_" + permToAssign] != null)
                                                                {
                                                                    SPGroup group = siteColl.RootWeb.Groups[policy["Group_" + permToAssign].ToString()];
                                                                    roleAssignment = new SPRoleAssignment(group);
                                                                    roleAssignment.RoleDefinitionBindings.Add(siteColl.RootWeb.RoleDefinitions["Dorveren_ContentAssistant_" + permToAssign]);
                                                                    // The assignment is added straight to the library,
                                                                    // whose inheritance was broken earlier, and the
                                                                    // library is saved after each one.
                                                                    list.RoleAssignments.Add(roleAssignment);
                                                                    list.Update();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Same binding as above for a permission list with no
                                            // items. No duplicate check is needed because no rows
                                            // exist yet.
                                            foreach (string libraryName in DorverenContentAssistantLibraries)
                                            {
                                                bool check = true;
                                                SPList list = web.Lists.TryGetList(libraryName);
                                                if (list == null)
                                                {
                                                    check = false;
                                                }
                                                if (check)
                                                {
                                                    Guid rowId = list.ID;
                                                    string libraryGuid = rowId.ToString();
                                                    SPListItem newLibraryPermission = libraryPermissionLst.AddItem();
                                                    newLibraryPermission["LibraryGuid"] = libraryGuid;
                                                    newLibraryPermission["SecurityPolicyGuid"] = policyId;
                                                    newLibraryPermission.Update();

                                                    SPListItem policy = policyLst.Items.Cast<SPListItem>().Where(li => li["Profile Id"].ToString() == policyId).FirstOrDefault();

                                                    if (policy != null)
                                                    {
                                                        // Same five permissions and the same column and role
                                                        // mapping as in the other branch.
                                                        string[] permissionList = { "Create", "Read", "Update", "Delete", "FullAccess" };
                                                        foreach (string permToAssign in permissionList)
                                                        {
                                                            SPRoleAssignment roleAssignment = null;
                                                            if (policy["Group_" + permToAssign] != null)
                                                            {
                                                                SPGroup group = siteColl.RootWeb.Groups[policy["Group_" + permToAssign].ToString()];
                                                                roleAssignment = new SPRoleAssignment(group);
                                                                roleAssignment.RoleDefinitionBindings.Add(siteColl.RootWeb.RoleDefinitions["Dorveren_ContentAssistant_" + permToAssign]);
                                                                list.RoleAssignments.Add(roleAssignment);
                                                                list.Update();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ContentLogger.LogToOperations(ex, "Exception occurred while creating default full access policy");
                    }
                }
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Exception occurred while activating the Content Assistant WebPart Feature");
            }
        }

        /// <summary>
        /// Save or update policy
        /// </summary>
        /// <param name="web"></param>
        /// <param name="action"></param>
        /// <param name="name"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public bool SaveUpdatePolicy(SPWeb web, string action,
            string name, string desc)
        {
            string policyId = string.Empty;

            bool retVal = false;

            // The name is trimmed before both the lookup and the creation, so " Docs " and "Docs"
            // refer to the same policy.
            name = name.Trim();
            try
            {
                SPList policyLst = web.Lists.TryGetList(ContentConstants.DorverenCASecurityPolicies);
                // Title comparison ignores case and scans every item in the policy list.
                SPListItem policyItem = policyLst.Items.Cast<SPListItem>().Where(li => li.Title.ToLower() == name.ToLower()).FirstOrDefault();
                // Acts only when action is "new" and no policy has that title. Any other action,
                // or an existing title, returns false with no change.
                if (policyItem == null && action == "new")
                {
                    // SavePolicy returns an unsaved item. It is written to the list only when
                    // UpdatePolicy calls item.Update.
                    policyItem = SavePolicy(policyLst, name, out policyId);
                    if (policyItem == null)
                    {
                        return false;
                    }
                    // Passing false twice means no default admin is added to any group of this
                    // policy.
                    retVal = UpdatePolicy(web, desc, policyItem, false, false);
                }
            }
            catch (SPDuplicateValuesFoundException)
            {
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error saving policy");
            }

            // True only when a new policy was created and UpdatePolicy saved it.
            return retVal;
        }

        /// <summary>
        /// Save policy
        /// </summary>
        /// <param name="policyLst"></param>
        /// <param name="name"></param>
        /// <param name="createdPolicyId"></param>
        /// <returns></returns>
        private SPListItem SavePolicy(SPList policyLst,
            string name, out string createdPolicyId)
        {
            // The out value stays empty when the name is empty or when adding the item fails.
            createdPolicyId = string.Empty;
            SPListItem policyItem = null;
            if (name != string.Empty)
            {
                try
                {
                    // Items.Add creates an item in memory only. The caller has to save it, and
                    // UpdatePolicy does so.
                    policyItem = policyLst.Items.Add();

                    // A new GUID string becomes the Profile Id. UpdatePolicy uses it to name the
                    // policy's groups, and the library permission rows refer to the policy by it.
                    string id = Guid.NewGuid().ToString();
                    policyItem["Profile Id"] = id;
                    policyItem["Title"] = name;
                    createdPolicyId = id;
                }
                catch (Exception ex)
                {
                    ContentLogger.LogToOperations(ex, "Error saving policy");
                }
            }
            return policyItem;
        }

        /// <summary>
        /// Updateds permissions
        /// </summary>
        /// <param name="web"></param>
        /// <param name="desc"></param>
        /// <param name="item"></param>
        /// <param name="policyForFullAccess"></param>
        /// <param name="claimsAuthenticationMode"></param>
        /// <returns>True, if success</returns>
        private bool UpdatePolicy(SPWeb web, string desc, SPListItem item,
            bool policyForFullAccess, bool claimsAuthenticationMode)
        {
            // Returns true only when every step, including the final save of the item, finished
            // without an exception.
            bool retVal = false;

            SPGroup group = null;
            bool groupCreated = false;
            try
            {
                // The domain prefix defaults to "Dorveren". The non-claims admin login then reads
                // "Dorveren\" followed by the domain group name.
                string Prefix = Utilities.GetPropertyRecursive("Dorveren_Workspace_Domain_Name");
                if (Prefix.Equals(string.Empty))
                {
                    Prefix = "Dorveren";
                }
                item["Description"] = desc;
                // The content flag column is set to 0 for every policy written through this
                // method.
                item["DorverenContent"] = 0;
                string policyId = item["Profile Id"].ToString();
                // Handles the five permissions. Each one has a "Group_" column on the policy item
                // and a role definition whose name ends with the permission.
                foreach (string permissionItem in new string[] { "Create", "Read", "Update", "Delete", "FullAccess" })
                {
                    string sGroupName = (string)item["Group_" + permissionItem];
                    // A group is created only when the policy's column for this permission is
                    // empty. For Profile Id P and "Read", the group is named "P_Read", is owned by
                    // the current user and has "Read" as its description.
                    if (string.IsNullOrEmpty(sGroupName))
                    {
                        sGroupName = string.Format("{0}_{1}", policyId, permissionItem);
                        web.Site.RootWeb.SiteGroups.Add(sGroupName, web.CurrentUser, null, permissionItem);
                        group = web.Site.RootWeb.SiteGroups[sGroupName];
                        // A default admin goes only into the FullAccess group, and only when this
                        // is the full access policy.
                        if ((policyForFullAccess) && (permissionItem.Equals("FullAccess")))
                        {
                            if (claimsAuthenticationMode)
                            {
                                try
                                {
                                    // In claims mode, the user comes from the tenant claim
                                    // resolved by GetClaimUser. A failure to add it is logged, and
                                    // group setup goes on.
                                    SPUser defaultAdmin = GetClaimUser(web.Site.RootWeb);
                                    group.AddUser(defaultAdmin);
                                }
                                catch (Exception ex)
                                {
                                    ContentLogger.LogToOperations(ex, "Error Default User to Full Access");
                                }
                            }
                            else
                            {
                                try
                                {
                                    // In Windows mode, the login is the domain prefix, a backslash
                                    // and the configured domain group name. EnsureUser adds it to
                                    // the site if it is missing.
                                    SPUser defaultAdmin = web.Site.RootWeb.EnsureUser(Prefix + @"\" + ContentConstants.ContentAssistantDomainGroupName);
                                    group.AddUser(defaultAdmin);
                                }
                                catch (Exception ex)
                                {
                                    ContentLogger.LogToOperations(ex, "Error Default User to Full Access");
                                }
                            }
                        }
                        web.Site.RootWeb.Update();
                        groupCreated = true;
                    }
                    else
                    {
                        // A group name already stored for this permission means the group and its
                        // root-web role are left as they are.
                        groupCreated = false;
                    }
                    if (groupCreated)
                    {
                        // The new group is fetched again by name, bound to its matching role
                        // definition on the root web, and its name is recorded in the policy's
                        // column.
                        group = web.Site.RootWeb.SiteGroups[sGroupName];
                        SPRoleAssignment roleAssignment = new SPRoleAssignment(group);
                        SPRoleDefinition roleAdministrator = web.Site.RootWeb.RoleDefinitions["Dorveren_ContentAssistant_" + permissionItem];
                        roleAssignment.RoleDefinitionBindings.Add(roleAdministrator);
                        web.Site.RootWeb.RoleAssignments.Add(roleAssignment);
                        web.Site.RootWeb.Update();
                        item["Group_" + permissionItem] = sGroupName;
                    }
                }
                // A single save writes the description, the DorverenContent flag and all group
                // names. If any earlier step throws, none of them is saved and false is returned.
                item.Update();
                retVal = true;
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error saving/updating security policy");
            }

            // On failure the item is not saved. Groups and role assignments made before the
            // failure stay on the root web.
            return retVal;
        }

        /// <summary>
        /// Gets a claim user
        /// </summary>
        /// <returns>SPUser</returns>
        private SPUser GetClaimUser(SPWeb web)
        {
            SPUser retVal = null;
            try
            {
                // This text is set as the Notes of the returned user.
                string groupHeader = "Dorveren Application Claim";
                SPClaim claimUser = null;
                // The organization claim value is taken from the tenant property, searched
                // recursively. It falls back to the configured tenant claim value when the
                // property is empty.
                string OrgName = Utilities.GetPropertyRecursive(Constants.DorverenTenant);
                if (OrgName.Equals(string.Empty))
                {
                    OrgName = ContentConstants.ContentAssistantTenantClaimValue;
                }
                // Resolves claims that match the tenant claim type, value and value type, returned
                // as a Hashtable.
                Hashtable htClaim = Utilities.GetClaimForClaimTypeAndClaimValue(web, ContentConstants.ContentAssistantTenantClaimType, OrgName, ContentConstants.ContentAssistantTenantClaimValueType);
                foreach (DictionaryEntry entry in htClaim)
                {
                    // Takes the first entry only. Hashtable order is not defined, so if there are
                    // several matches, any one may be used.
                    claimUser = (SPClaim)entry.Value; break;
                }
                // EnsureUser takes the encoded claim string as the login. If no claim was found,
                // claimUser is still null, and the resulting exception is logged below.
                retVal = web.EnsureUser(claimUser.ToEncodedString());
                // The display name is set to the configured tenant claim value, even when OrgName
                // came from the property.
                retVal.Name = ContentConstants.ContentAssistantTenantClaimValue;

                retVal.Notes = groupHeader;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error getting claim", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // Returns null when any step fails, and the caller logs the resulting failure to add
            // the user.
            return retVal;
        }
    }

}
