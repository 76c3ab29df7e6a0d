using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration.Claims;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.WebParts.ContentAssistant.Classes.Search;
using System.Xml.Linq;

namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    /// <summary>
    /// A class that contains all the operations to add/update security policies, libraries, mapping between 
    /// libraries and policies, profiles, mapping between profiles and libraries, and document versions
    /// </summary>
    public static class SPOperations
    {
        #region Strings

        private static string dr = "<script type='text/javascript'>window.frameElement.commitPopup('{0},{1}');</script>";

        #endregion

        #region Properties

        /// <summary>
        /// The error message if something goes wrong in these operations
        /// </summary>
        public static string ErrorMessage { get; set; }


        /// <summary>
        /// Returns the site groups of the Content Assistant root site
        /// </summary>
        private static SPGroupCollection ContentAssistantGroups
        {
            get { return SPContext.Current.Site.RootWeb.SiteGroups; }
        }


        /// <summary>
        /// Gets the library mapping security list object out of Content Assistant root site 
        /// </summary>
        private static SPList LibraryMappingList
        {
            get { return SPContext.Current.Site.RootWeb.Lists[ContentConstants.DorverenCALibraryPermission]; }
        }


        /// <summary>
        /// Gets the security policy list object out of Content Assistant root site
        /// </summary>
        private static SPList SecurityPolicyList
        {
            get { return SPContext.Current.Site.RootWeb.Lists[ContentConstants.DorverenCASecurityPolicies]; }
        }


        /// <summary>
        /// Gets the profile management security object out of Content Assistant root site
        /// </summary>
        private static SPList ProfileManagementList
        {
            get { return SPContext.Current.Site.RootWeb.Lists[ContentConstants.DorverenContentAssistantProfileList]; }
        }


        /// <summary>
        /// Gets the Entity Type list object out of Content Assistant root site
        /// </summary>
        private static SPList EntityTypeList
        {
            get { return SPContext.Current.Site.RootWeb.Lists[ContentConstants.DorverenEntityTypes]; }
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// Formats the dr string with parameters
        /// </summary>
        /// <param name="action">The action for event coming in</param>
        /// <param name="arg">The event arguments</param>
        /// <returns></returns>
        public static string CommitDialog(string action, string arg)
        {
            // The first argument goes before the comma and the second after it in the commitPopup
            // value.
            return string.Format(dr, action, arg);
        }


        /// <summary>
        /// Return the Content Assistant SharePoint site URL
        /// </summary>
        /// <returns></returns>
        public static string SiteUrl()
        {
            var uri = new Uri(SPContext.Current.Site.Url);

            // The url is the site collection's absolute url followed by a slash and the content
            // assistant sub-site path.
            return string.Format("{0}/{1}", uri.AbsoluteUri, ContentConstants.ContentAssistantSiteURL);
        }

        #endregion

        #region Policy

        /// <summary>
        /// Returns all security policies in sorted order
        /// </summary>
        /// <param name="srtColumn">The sort column</param>
        /// <param name="srtOrder">The sort order</param>
        /// <returns></returns>
        public static List<Policy> AllPolicies(int srtColumn, int srtOrder)
        {
            var pl = new List<Policy>();
            Policy p;

            foreach (SPListItem item in SecurityPolicyList.Items)
            {
                p = new Policy(item["Profile Id"] as string, item["Title"] as string, item["Description"] as string,
                    int.Parse(item["DorverenContent"].ToString()));
                p.SortColumn = srtColumn;
                p.SortOrder = srtOrder;
                pl.Add(p);
            }

            // Policy and library lists sort themselves using the column and order copied onto each
            // element just above.
            pl.Sort();

            return pl;
        }


        /// <summary>
        /// Gets a list of users for an Dorveren ContentAssistant group
        /// </summary>
        /// <param name="resolvedEntities">The entities to go through 'recursively'</param>
        /// <returns></returns>
        public static List<string> GetUsers(ArrayList resolvedEntities)
        {
            var web = SPContext.Current.Web;
            bool isSysAccount;
            int iMax;
            var users = new List<string>();
            foreach (PickerEntity entity in resolvedEntities)
            {
                var type = (string)entity.EntityData[PeopleEditorEntityDataKey.AccountName];
                iMax = 100;
                var princs = new SPPrincipalInfo[] { };
                var principalType = entity.EntityData[PeopleEditorEntityDataKey.PrincipalType] == null ? string.Empty
                    : entity.EntityData[PeopleEditorEntityDataKey.PrincipalType].ToString();
                switch (principalType)
                {
                    // Empty principal types, site groups and distribution lists add nothing; a
                    // user adds only its account name, and only a security group goes on to be
                    // expanded.
                    case "":
                    case "SPGroup":
                    case "DistributionList":
                        continue;
                    case "User":
                        users.Add(type);
                        continue;
                    case "SecurityGroup":
                        isSysAccount = true;
                        break;
                    default:
                        continue;
                }

                // GetPrincipalsInGroup reports through its out flag that the group holds more than
                // iMax members; the loop then asks again with the limit doubled (100, 200, 400
                // ...) until the whole membership fits, so only the last call's result is used.
                while (isSysAccount)
                {
                    princs = SPUtility.GetPrincipalsInGroup(web, type, iMax, out isSysAccount);
                    iMax *= 2;
                }

                foreach (var princ in princs)
                {
                    users.Add(princ.LoginName);
                }
                // The security group's own login is added after its expanded members, so callers
                // get both the group account and each member.
                users.Add(type);
            }
            return users;
        }

        /// <summary>
        /// Returns all the group users for a library
        /// </summary>
        /// <param name="libid">The library id</param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> GetLibraryUsers(string libid)
        {
            var permUsers = new Dictionary<string, List<string>>();
            string key;
            using (var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
            {
                var library = web.Lists[new Guid(libid)];
                foreach (SPRoleAssignment ra in library.RoleAssignments)
                {
                    foreach (SPRoleDefinition rd in ra.RoleDefinitionBindings)
                    {
                        // Only role definitions carrying the content assistant prefix count; every
                        // other binding on the library is ignored.
                        if (rd.Name.StartsWith("Dorveren_ContentAssistant_"))
                        {
                            key = rd.Name.Substring("Dorveren_ContentAssistant_".Length);
                            var users = new List<string>();
                            // Only members that are site groups of the root web are expanded; any
                            // other principal bound to a prefixed role adds no entry.
                            var group = ContentAssistantGroups[ra.Member.LoginName];

                            if (group != null)
                            {
                                //- CMOD #3368280.  For domain groups, GetPrincipalsInGroup drops the domain and this causes an error
                                //-	Code Change:    Add a check to only get the login name manipulated if you're NOT a domain group    
                                foreach (SPUser user in group.Users)
                                {
                                    if (user.IsDomainGroup)
                                    {
                                        var pf = new PeopleEditor();
                                        pf.SelectionSet = "User,SecGroup";
                                        var pe = new PickerEntity();
                                        pe.Key = user.LoginName;

                                        var princs = new SPPrincipalInfo[] { };
                                        try
                                        {
                                            // The domain group's login is run through a people
                                            // editor first so that the resolved account name, not
                                            // the raw login, is passed to GetPrincipalsInGroup.
                                            pe = pf.ValidateEntity(pe);
                                            if (pf.IsValid && pe.IsResolved)
                                            {
                                                var accountName = pe.EntityData[PeopleEditorEntityDataKey.AccountName].ToString();
                                                var hasMore = true;
                                                var maxCount = 100;
                                                // Same doubling retry as in GetUsers: the member cap
                                                // starts at 100 and doubles until the out flag says
                                                // nothing was left out.
                                                while (hasMore)
                                                {
                                                    princs = SPUtility.GetPrincipalsInGroup(SPContext.Current.Web,
                                                        accountName, maxCount, out hasMore);
                                                    maxCount *= 2;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed lookup is only logged; princs stays empty,
                                            // so that domain group contributes no users and the
                                            // loop carries on.
                                            ContentLogger.LogToOperations(ex, "Error accessing AD");
                                        }
                                        foreach (var princ in princs)
                                        {
                                            users.Add(princ.LoginName);
                                        }
                                    }
                                    else
                                    {
                                        users.Add(user.LoginName);
                                    }
                                }

                                // The key is the role definition name with the
                                // "Dorveren_ContentAssistant_" prefix cut off, for example
                                // "Dorveren_ContentAssistant_Read" gives "Read"; Dictionary.Add
                                // throws if two assignments yield the same key.
                                permUsers.Add(key, users);
                            }
                        }
                    }
                }
            }
            return permUsers;
        }


        /// <summary>
        /// Returns true / false if a policy is attached to any library
        /// </summary>
        /// <param name="id">The id of the policy</param>
        /// <returns></returns>
        public static bool IsPolicyAttached(string id)
        {
            var count = (from SPListItem lp in LibraryMappingList.Items
                         where lp["SecurityPolicyGuid"] != null &&
                             lp["SecurityPolicyGuid"].ToString() == id
                         select lp).Count();
            return (count > 0);
        }


        /// <summary>
        /// Deletes the policy completely from all places
        /// </summary>
        /// <param name="id">The policy to remove which is an id</param>
        /// <returns></returns>
        public static int DeletePolicy(string id)
        {
            return DiscardPolicy(id);
        }


        /// <summary>
        /// Returns the name, description and user lists for a policy
        /// </summary>
        /// <param name="id">The policy to get the information for</param>
        /// <param name="perms">Dictionary of the permissions and the PeopleEditors</param>
        /// <returns></returns>
        public static string[] DisplayPolicy(string id, Dictionary<string, PeopleEditor> perms)
        {
            // Returns null when no policy has this id; otherwise the name and description, with
            // the picker for each level filled from the users of its group.
            var policy = SecurityPolicyList.Items.Cast<SPListItem>().Where(li => li["Profile Id"].ToString() == id).
                FirstOrDefault();
            if (policy == null)
            {
                return null;
            }
            var name = policy["Title"].ToString();
            var desc = policy["Description"] == null ? string.Empty : policy["Description"].ToString();
            var provMgr = new SPClaimProviderManager();
            var retArray = new string[] { name, desc };
            var isTrustedProvider = SPContext.Current.Site.WebApplication.IisSettings[SPUrlZone.Default].UseTrustedClaimsAuthenticationProvider;
            var isClaimsProvider  = SPContext.Current.Site.WebApplication.UseClaimsAuthentication;

            foreach (var perm in perms.Keys)
            {
                if (policy["Group_" + perm] != null)
                {
                    foreach (SPGroup group in ContentAssistantGroups)
                    {
                        if (group.Name == policy["Group_" + perm].ToString())
                        {
                            foreach (SPUser user in group.Users)
                            {
                                var entity = new PickerEntity();
                                SPClaim claim = null;
                                var notes = user.Notes;

                                // With a trusted provider each login is decoded as a claim; a user
                                // whose login fails to decode is skipped without any error.
                                if (isTrustedProvider)
                                {
                                    try
                                    {
                                        claim = provMgr.DecodeClaim(user.LoginName);
                                        entity.Claim = claim;
                                        entity.DisplayText = user.Name;
                                        entity.Key = user.Name;
                                        entity.IsResolved = true;
                                        entity.ProviderName = claim.OriginalIssuer;
                                        perms[perm].Entities.Add(entity);
                                        continue;
                                    }
                                    catch {
                                        continue;
                                    }
                                }
                                if (isClaimsProvider)
                                {
                                    claim = provMgr.DecodeClaim(user.LoginName);
                                    entity.Claim = claim;
                                }
                                entity.DisplayText = user.Name;
                                entity.Key = user.Name;
                                entity.IsResolved = true; 
                                perms[perm].Entities.Add(entity);
                            }
                        }
                    }
                }
            }
            return retArray;
        }


        /// <summary>
        /// For document library, delete old permissions and add new ones
        /// </summary>
        /// <param name="libId">The document library id</param>
        /// <param name="oldPolicyId">The old policy id</param>
        /// <param name="newPolicyId">The new policy id</param>
        public static bool AddGroupsToDocumentLibrary(string libId, string oldPolicyId, string newPolicyId)
        {
            bool ret = false;
            var listName = string.Empty;
            try
            {
                using (var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    var oldUsersD = new List<string>();
                    var newUsersD = new List<string>();
                    var library = web.Lists[new Guid(libId)] as SPDocumentLibrary;
                    listName = library.Title;

                    // Groups of the old policy are taken off the library first, then those of the
                    // new policy are added, so a group shared by both ends up assigned.
                    var li = SecurityPolicyList.Items.Cast<SPListItem>().Where(pol =>
                        pol["Profile Id"].ToString() == oldPolicyId).FirstOrDefault();
                    if (li != null)
                    {
                        foreach (var s in new string[] { "Create", "Read", "Update", "Delete", "FullAccess" })
                        {
                            if (li["Group_" + s] != null)
                            {
                                var group = web.Site.RootWeb.Groups[li["Group_" + s].ToString()];
                                library.RoleAssignments.Remove(group);
                                library.Update();
                            }
                        }
                    }

                    li = SecurityPolicyList.Items.Cast<SPListItem>().Where(pol =>
                        pol["Profile Id"].ToString() == newPolicyId).FirstOrDefault();

                    if (li != null)
                    {
                        foreach (var s in new string[] { "Create", "Read", "Update", "Delete", "FullAccess" })
                        {
                            SPRoleAssignment ra = null;
                            if (li["Group_" + s] != null)
                            {
                                var group = web.Site.RootWeb.Groups[li["Group_" + s].ToString()];
                                ra = new SPRoleAssignment(group);
                                // Each permission group is bound to the root web role definition
                                // named after its level, such as "Dorveren_ContentAssistant_Update";
                                // that definition has to exist or the indexer throws and the
                                // method returns false.
                                ra.RoleDefinitionBindings.Add(web.Site.RootWeb.RoleDefinitions["Dorveren_ContentAssistant_" + s]);
                                library.RoleAssignments.Add(ra);
                                library.Update();
                            }
                        }
                    }
                }
                // True is returned only when every removal and addition got through; any exception
                // is logged and false is returned.
                ret = true;
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error adding permissions for library " + listName);
            }
            return ret;
        }


        /// <summary>
        /// Saves or updates a security policy
        /// </summary>
        /// <param name="action">Shows whether the new flag was set</param>
        /// <param name="name">The name of the policy</param>
        /// <param name="desc">The description of the policy</param>
        /// <param name="perms">The list of Create, Read, Update, Delete, Full Access permission PeopleEditors</param>
        /// <returns></returns>
        public static bool SaveUpdatePolicy(string action, string name, string desc,
            Dictionary<string, PeopleEditor> perms)
        {
            bool ret = false;

            //- CMOD #3368514.  Policy names are not trimmed, thereby resulting in duplicate listings in the DEL.
            //- Code Changed:   Add Trim() to the name, as well as the logic that caused the duplicate issue.
            name = name.Trim();
            try
            {
                // The name match ignores case and the name was trimmed above, so " Policy A" and
                // "policy a" count as the same policy.
                var policy = SecurityPolicyList.Items.Cast<SPListItem>().Where(li =>
                    li.Title.ToLower() == name.ToLower()).FirstOrDefault();
                // "new" with no match creates the policy; "new" with a match only sets
                // ErrorMessage; any other action with no match does nothing and returns false.
                if (policy == null && action == "new")
                {
                    policy = SavePolicy(name, perms);
                    if (policy == null)
                    {
                        return false;
                    }
                    ret = UpdatePolicy(desc, perms, policy);
                }
                else if (policy != null && action == "new")
                {
                    ErrorMessage = "Duplicate policy";
                }
                else if (policy != null && action != "new")
                {
                    ret = UpdatePolicy(desc, perms, policy);
                }
            }
            catch (SPDuplicateValuesFoundException)
            {
                ErrorMessage = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DuplicatePolicy",
                    "Dorveren.ContentAssistant", "Duplicate policy", new object());
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error saving policy");
            }
            return ret;
        }


        /// <summary>
        /// Updates a library with a different security policy
        /// </summary>
        /// <param name="lib">The library object to set security policy for</param>
        public static bool UpdateLibraryPermission(Library lib)
        {
            bool ret = false;
            try
            {
                var libr = LibraryMappingList.Items.Cast<SPListItem>().Where(li =>
                    li["LibraryGuid"].ToString() == lib.LibID).FirstOrDefault();
                if (libr == null)
                {
                    // A library with no mapping row gets one before its policy is read, so the
                    // rest of the method always works on an existing row.
                    libr = LibraryMappingList.AddItem();
                    libr["LibraryGuid"] = lib.LibID;
                    libr.Update();
                }
                var oldPolicyId = libr["SecurityPolicyGuid"] == null ? string.Empty : libr["SecurityPolicyGuid"].ToString();
                var newPolicyId = lib.PolicyID;
                //the old policy is empty/blank or different (no matter whether it was blank before or not)
                if (oldPolicyId == string.Empty)
                {
                    libr["SecurityPolicyGuid"] = lib.PolicyID;
                    libr.Update();
                }
                else if (oldPolicyId != newPolicyId)
                {
                    // DiscardPolicy returns 0 right away while any mapping row still points at the
                    // old policy, and this row still does, so the new id gets written here
                    // whenever 0 comes back.
                    var result = DiscardPolicy(oldPolicyId);
                    if (result == 0)
                    {
                        libr["SecurityPolicyGuid"] = lib.PolicyID;
                        libr.Update();
                    }
                }
                // Group assignments on the library are swapped even when the policy id did not
                // change; in that case the same groups are removed and then added back.
                ret = AddGroupsToDocumentLibrary(lib.LibID, oldPolicyId, newPolicyId);
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error updating permissions for library " + lib.LibName);
            }
            return ret;
        }

        #endregion

        #region Library

        /// <summary>
        /// Returns the document libraries
        /// </summary>
        /// <param name="srtColumn">The sort order column</param>
        /// <param name="srtOrder">The sort order order</param>
        /// <returns></returns>
        public static List<Library> GetLibraries(int srtColumn, int srtOrder)
        {
            Library lib;
            var libs = new List<Library>();
            var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL);
            using (web)
            {
                var li = web.Lists.Cast<SPList>().Where(l =>
                    l.BaseTemplate == SPListTemplateType.DocumentLibrary && l.Fields.ContainsField(ContentConstants.Keywords)).ToList();

                foreach (var list in li)
                {
                    lib = AddLibrary(list);
                    lib.SortColumn = srtColumn;
                    lib.SortOrder = srtOrder;
                    libs.Add(lib);
                }
            }
            libs.Sort();
            return libs;
        }


        /// <summary>
        /// Gets a library
        /// </summary>
        /// <param name="libID">The library id</param>
        /// <returns></returns>
        public static SPList GetLibrary(string libID)
        {
            SPList li = null;
            using (var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
            {
                var gid = new Guid(libID);
                li = web.Lists.Cast<SPList>().Where(li1 =>
                    li1.ID == gid).FirstOrDefault();
            }
            return li;
        }

        #endregion

        #region Profile

        /// <summary>
        /// Gets a list of security policies as a list
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSecurityPolicies()
        {
            var retval = new List<string>();
            foreach (SPListItem li in SecurityPolicyList.Items)
            {
                // Title and policy id are joined with a newline, and the list is sorted on that
                // string, so titles decide the order.
                var st = string.Format("{0}\n{1}", li["Title"].ToString(), li["Profile Id"].ToString());
                retval.Add(st);
            }
            retval.Sort();
            return retval;
        }


        /// <summary>
        /// Deletes a profile by its id
        /// </summary>
        /// <param name="id">The Id of the profile to be deleted.</param>
        /// <returns>The boolean indicating Deletion success or failure</returns>
        public static bool DeleteProfile(int id)
        {
            // FirstOrDefault gives null when no profile has this id, and Delete is then called on
            // that null.
            var li = ProfileManagementList.Items.Cast<SPListItem>().Where(li1 =>
                li1.ID == id).FirstOrDefault();
            li.Delete();
            return true;
        }


        /// <summary>
        /// Get the list of profiles
        /// </summary>
        /// <returns></returns>
        public static List<Profile> GetProfiles(int sortColumn, int sortOrder)
        {
            Profile p;
            var lst = new List<Profile>();
            SPFieldLookupValue lv;
            foreach (SPListItem pro in ProfileManagementList.Items)
            {
                lv = new SPFieldLookupValue(pro["Dorveren Entity Type"].ToString());
                p = new Profile(pro["Profile Id"].ToString(), lv.LookupValue, lv.LookupId.ToString(),
                    pro["Accounting Entity"].ToString(),
                    pro["Location"].ToString(), pro["Document Library"].ToString(),
                    int.Parse(pro["DorverenContent"].ToString()));
                p.ID = pro.ID;
                p.IsActive = (bool)pro["Active"];
                p.SortColumn = sortColumn;
                p.SortOrder = sortOrder;
                lst.Add(p);
            }
            lst.Sort();
            return lst;
        }


        /// <summary>
        /// Returns all entity types with ids
        /// </summary>
        /// <returns></returns>
        public static List<ListItem> GetEntityTypes()
        {
            var retList = new List<ListItem>();

            var etDTab = EntityTypeList.Items.GetDataTable();

            // Rows come back sorted by entity type name, which is used as the display text with
            // the item ID as the value.
            var rows = etDTab.Select("", "Dorveren_x0020_Entity_x0020_Type");

            if (rows != null)
            {
                foreach (var row in rows)
                {
                    retList.Add(new ListItem(row["Dorveren_x0020_Entity_x0020_Type"].ToString(),
                        row["ID"].ToString()));
                }
            }

            return retList;
        }


        /// <summary>
        /// Adds a new profile
        /// </summary>
        /// <param name="p">The profile object to add</param>
        /// <returns></returns>
        public static int AddProfile(Profile p)
        {
            int id = -1;
            ErrorMessage = string.Empty;
            try
            {

                //before adding, do a check for a duplicate keypair - ProfileId, EntityType, AccountingEntity, Location
                if (Duplicates(p))
                {
                    ErrorMessage = ContentUtilities.GetLocalizedStringWithDefault(
                        "$Resources:WebParts_ContentAssistant_Configuration_DuplicateEntry", "Dorveren.ContentAssistant","Duplicate Entry", new object());
                    return id;
                }

                var web = SPContext.Current.Site.OpenWeb();
                var list = web.Lists[ContentConstants.DorverenContentAssistantProfileList];
                var item = list.AddItem();
                return DoUpdate(p, item);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            return id;
        }


        /// <summary>
        /// Updates a profile
        /// </summary>
        /// <param name="p">The profile object to edit</param>
        /// <returns></returns>
        public static bool UpdateProfile(Profile p)
        {
            bool ret = false;
            var id = -1;
            ErrorMessage = string.Empty;
            try
            {
                //before updating, do a check for a duplicate keypair - ProfileId, EntityType, AccountingEntity, Location
                if (Duplicates(p))
                {
                    ErrorMessage = ContentUtilities.GetLocalizedStringWithDefault(
                        "$Resources:WebParts_ContentAssistant_Configuration_DuplicateEntry", "Dorveren.ContentAssistant","Duplicate Entry", new object());
                    return false;
                }
                var item = ProfileManagementList.Items.Cast<SPListItem>().Where(li =>
                    li.ID == p.ID).FirstOrDefault();
                id = DoUpdate(p, item);
                return id != -1;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            return ret;
        }

        #endregion

        #region Document

        /// <summary>
        /// Returns a dictionary of document names and their ids
        /// </summary>
        /// <param name="libID">The library id to get docs for</param>
        /// <returns></returns>
        public static Dictionary<string, int> GetLibraryDocuments(string libID)
        {
            var docs = new Dictionary<string, int>();
            using (var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
            {
                var list = web.Lists[new Guid(libID)];

                foreach (SPListItem li in list.Items)
                {
                    // Dictionary.Add throws when two items have the same name.
                    docs.Add(li.Name, li.ID);
                }
            }
            return docs;
        }


        /// <summary>
        /// Get document versions for a document
        /// </summary>
        /// <param name="documentUrl">The document url of the document to get versions for</param>
        /// <returns></returns>
        public static List<VersionInformation> GetDocumentVersions(string documentUrl)
        {
            List<VersionInformation> ret = new List<VersionInformation>();
            using (var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
            {
                SPFile file = web.GetFile(documentUrl);
                if (file != null && file.Exists)
                {
                    // Version links are built from the library's parent web url plus the version's
                    // relative url.
                    var baseUrl = file.DocumentLibrary.ParentWeb.Url;
                    foreach (SPFileVersion version in file.Versions)
                    {
                        VersionInformation vInfo = new VersionInformation();
                        vInfo.ModifiedBy = version.CreatedBy.Name;
                        vInfo.ModifiedOn = SearchUtilities.ToDateTimeFormat(version.Created);
                        vInfo.VersionLabel = version.VersionLabel;
                        vInfo.VersionUrl=baseUrl + "/" + version.Url;
                        vInfo.Size = SearchUtilities.ToFileSize(version.Size);
                        ret.Add(vInfo);
                    }
                    VersionInformation vCurrentInfo = new VersionInformation();
                    vCurrentInfo.ModifiedBy = file.ModifiedBy.Name;
                    vCurrentInfo.ModifiedOn = SearchUtilities.ToDateTimeFormat(file.TimeLastModified);
                    vCurrentInfo.VersionLabel = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_VersionPopUp_CurrentFile","Dorveren.ContentAssistant","Current");
                    vCurrentInfo.VersionUrl=baseUrl + "/" + file.Url;
                    vCurrentInfo.Size = SearchUtilities.ToFileSize(file.TotalLength);
                    ret.Add(vCurrentInfo);
                    // The current file is added after its older versions and the list is then
                    // reversed, so the newest entry comes first.
                    ret.Reverse();
                }
            }
            return ret;
        }

        /// <summary>
        /// Get document versions for a document
        /// </summary>
        /// <param name="libID">The library id to get docs for</param>
        /// <param name="docID">The doc id to get versions for</param>
        /// <returns></returns>
        public static List<DocumentVersion> GetDocumentVersions(string libID, int docID)
        {
            using (var web = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
            {
                var list = web.Lists[new Guid(libID)];

                var li = list.Items.Cast<SPListItem>().Where(li1 =>
                    li1.ID == docID).FirstOrDefault();

                if (li == null)
                {
                    return null;
                }
                var versions = new List<DocumentVersion>();

                foreach (SPListItemVersion version in li.Versions)
                {
                    var dv = new DocumentVersion(li.Name);
                    dv.AddVersion(version.CreatedBy.User.Name,
                        version.Created,
                        version.IsCurrentVersion,
                        version.VersionLabel, version.VersionId,
                        version.Level.ToString());
                    dv.FileSize = version.ListItem.File.TotalLength;
                    versions.Add(dv);
                }
                return versions;
            }
        }


        /// <summary>
        /// Takes a list of users and returns only those that have permissions for operation = key
        /// </summary>
        /// <param name="lst">The library for which to check user permissions</param>
        /// <param name="key">The permission we're interested in</param>
        /// <param name="users">The users for which we want permissions</param>
        /// <returns>Subset of user who have permissions for <em>key</em> on <e>lib</e></returns>
        public static List<string> GetBackDoorUsers(SPList lst, string key, List<string> users)
        {
            // FullAccess demands all four of view, add, edit and delete; each other key maps to
            // the single list right it names.
            var mask = new Dictionary<string, SPBasePermissions>()
                {
                    { "Create", SPBasePermissions.AddListItems }, { "Read", SPBasePermissions.ViewListItems },
                    { "Delete", SPBasePermissions.DeleteListItems}, { "Update", SPBasePermissions.EditListItems },
                    { "FullAccess", SPBasePermissions.ViewListItems | SPBasePermissions.AddListItems |
                        SPBasePermissions.EditListItems | SPBasePermissions.DeleteListItems }
                };
            var retLst = new List<string>();
            SPUser un;
            foreach (var login in users)
            {
                try
                {
                    un = SPContext.Current.Web.SiteUsers[login];
                    if (lst.DoesUserHavePermissions(un, mask[key]))
                    {
                        retLst.Add(login);
                    }
                }
                catch (Exception)
                {
                }
            }
            return retLst;
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// This updates whether the profile is active or not, depending upon that, the job to update the search index
        /// will include that profile or not in its update process
        /// </summary>
        /// <param name="id">The profile id</param>
        /// <param name="active">The active state (true/false)</param>
        public static void UpdateProfileActive(int id, bool active)
        {
            try
            {
                var pr = ProfileManagementList.GetItemById(id);
                if (pr != null)
                {
                    pr.Web.AllowUnsafeUpdates = true;
                    // Every field is written back with its own value before Active is set, so the
                    // update carries the full set of profile fields along with the new flag.
                    pr["Title"] = pr["Title"];
                    pr["Profile Id"] = pr["Profile Id"];
                    pr["Accounting Entity"] = pr["Accounting Entity"];
                    pr["Location"] = pr["Location"];
                    pr["Dorveren Entity Type"] = pr["Dorveren Entity Type"];
                    pr["Document Library"] = pr["Document Library"];
                    pr["DorverenContent"] = pr["DorverenContent"];

                    pr["Active"] = active;
                    pr.Update();
                }
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, ex.Message);
            }
        }


        /// <summary>
        /// Validates a dictionary of peopleeditors for resolved/non-resolved entries
        /// </summary>
        /// <param name="perms">The dictionary of people editors</param>
        /// <returns></returns>
        public static bool ValidatePeople(Dictionary<string, PeopleEditor> perms)
        {
            foreach (var pe in perms.Values)
            {
                foreach (PickerEntity entity in pe.Entities)
                {
                    if (!entity.IsResolved)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks to see whether a profile is bound to a document library, if yes, then it will not allow the deletion of that profile
        /// </summary>
        /// <returns></returns>
        public static bool IsProfileBound()
        {
            return false;
        }


        /// <summary>
        /// Returns a users permissions in a library
        /// </summary>
        /// <param name="libID">The library to check permissions on</param>
        /// <param name="pe">The people picker holding the user to get permissions for</param>
        /// <returns></returns>
        public static List<string> UserPermissions(string libID, PeopleEditor pe)
        {
            var lib = GetLibrary(libID);
            var picks = GetPeoplePickerUsers(pe);

            var retLst = new List<string>();

            if (picks.Count == 0)
            {
                return retLst;
            }
            var user = picks[0];
            // Every flag in SPBasePermissions is tested one at a time, and only the first resolved
            // user from the picker is checked.
            foreach (var s in (SPBasePermissions[])Enum.GetValues(typeof(SPBasePermissions)))
            {
                if (lib.DoesUserHavePermissions(user, s))
                {
                    var ss = s.ToString();
                    // EmptyMask is left out, since it names no permission.
                    if (ss != "EmptyMask")
                    {
                        // split the string at captial letters and pad with spaces

                        var cs = ss.ToCharArray();
                        var sb = new StringBuilder();
                        sb.Append(cs[0]);

                        for (int i = 1; i < cs.Length; i++)
                        {
                            if (char.IsUpper(cs[i]))
                            {
                                sb.Append(" ");
                            }
                            sb.Append(cs[i]);
                        }

                        retLst.Add(sb.ToString());
                    }
                }
            }
            return retLst;
        }

        #endregion

        #region Paging

        /// <summary>
        /// The paging method for DEL
        /// </summary>
        /// <param name="pi">The paging information object containing all the information to do the "paging"!</param>
        /// <returns></returns>
        public static PagedDataSource Paging(PagingInfo pi)
        {
            //do the paging here
            #region index and range parsing

            if (pi.idx == null)
            {
                pi.idx = "0";
                pi.rng = "0";
            }
            else if (pi.idx == "prev" || pi.idx == "next")
            {
                pi.idx = "0";
            }

            #endregion

            #region sorting values parse/set

            // A new sort goes back to the first page of the first range; otherwise the sort comes
            // from the query string or, without one, from the hidden fields.
            if (pi.newSort)
            {
                pi.idx = "0";
                pi.rng = "0";
            }
            else if (pi.column == null)
            {
                pi.srtColumn = int.Parse(pi.sortColumn.Value);
                pi.srtOrder = int.Parse(pi.sortOrder.Value);
            }
            else
            {
                pi.srtColumn = int.Parse(pi.column);
                pi.srtOrder = int.Parse(pi.order);
            }

            #endregion

            // Index and range values that fail to parse fall back to 0.
            var id = 0;
            int.TryParse(pi.idx, out id);
            var rg = 0;
            int.TryParse(pi.rng, out rg);

            pi.sortColumn.Value = pi.srtColumn.ToString();
            pi.sortOrder.Value = pi.srtOrder.ToString();
            var pds = new PagedDataSource();

            string address = string.Empty;

            switch (pi.screenID)
            {
                case PagingInfo.AdminScreen.DocumentLibraryAdministration:
                    address = PagingInfo.docLib;
                    break;
                case PagingInfo.AdminScreen.SecurityPolicyAdministration:
                    address = PagingInfo.secPolicy;
                    var pols = SPOperations.AllPolicies(pi.srtColumn, pi.srtOrder);
                    pds.DataSource = pols;
                    break;
                case PagingInfo.AdminScreen.LibraryPermissionMapping:
                    address = PagingInfo.permLib;
                    var libs = SPOperations.GetLibraries(pi.srtColumn, pi.srtOrder);
                    pds.DataSource = libs;
                    break;
                case PagingInfo.AdminScreen.ContentManagementProfiles:
                    address = PagingInfo.profMgt;
                    var prof = SPOperations.GetProfiles(pi.srtColumn, pi.srtOrder);
                    pds.DataSource = prof;
                    break;
            }

            // Paging is switched on only when there are more items than PAGE_SIZE; otherwise
            // everything is shown on one page.
            if (pds.Count > pi.PAGE_SIZE)
            {
                pds.AllowPaging = true;
                pds.PageSize = pi.PAGE_SIZE;
                var hy = pi.pages[id];
                // Pages are shown in ranges of ten links: idx is the link position within the
                // range and rng the range number, so rng 2 and idx 3 open page index 23.
                pds.CurrentPageIndex = 10 * rg + id;

                var url = address + "?idx={0}&range={1}&column={2}&order={3}&p={4}";

                for (int i = 0; i < 10; i++)
                {
                    // Link i shows page number 10*rng+i+1 and is hidden once that passes
                    // PageCount; for example with 23 pages and rng 2 only links 0 to 2 stay
                    // visible.
                    if ((10 * rg) + i + 1 <= pds.PageCount)
                    {
                        pi.pages[i].Text = ((10 * rg) + i + 1).ToString();
                        pi.pages[i].Enabled = true;
                        // The ticks value makes each link unique so the browser requests the page
                        // again instead of reusing a cached one.
                        pi.pages[i].NavigateUrl = string.Format(url, i, pi.rng, pi.srtColumn, pi.srtOrder, DateTime.Now.Ticks);
                    }
                    else
                    {
                        pi.pages[i].Visible = false;
                    }
                }

                hy.Enabled = false;
                url = address + "?idx=prev&range={0}&column={1}&order={2}&p={3}";
                pi.linkPrev.NavigateUrl = string.Format(url, Math.Max(rg - 1, 0), pi.srtColumn, pi.srtOrder, DateTime.Now.Ticks);
                pi.linkNext.NavigateUrl = string.Format(url, rg + 1, pi.srtColumn, pi.srtOrder, DateTime.Now.Ticks);
                pi.linkPrev.Enabled = (rg > 0);
                // Next is enabled only while another range of ten exists; with 23 pages it is on
                // for ranges 0 and 1 and off for range 2.
                pi.linkNext.Enabled = (10 * (rg + 1) < pds.PageCount);
            }
            else
            {
                pds.AllowPaging = false;
            }
            return pds;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Checks for duplicate entries as far as the profile Id, Accounting Entity, Entity Type and Location goes
        /// </summary>
        /// <param name="p">The profile to do the check for</param>
        /// <returns></returns>
        private static bool Duplicates(Profile p)
        {
            // The entity type is compared in its stored lookup form "<id>;#<value>", for example 3
            // and "Branch" give "3;#Branch".
            var etLv = new SPFieldLookupValue(p.EntityTypeID, p.EntityType);
            var fullet = string.Format("{0};#{1}", etLv.LookupId, etLv.LookupValue);

            var ret = ProfileManagementList.Items.Cast<SPListItem>().Where(pro =>
                pro["Profile Id"].ToString() == p.ProfileId &&
                pro["Dorveren Entity Type"].ToString() == fullet &&
                pro["Accounting Entity"].ToString() == p.AccountingEntity &&
                pro["Location"].ToString() == p.Location).FirstOrDefault();

            //when p.ID is not set, it means that we're creating a new profile
            if (p.ID == 0)
            {
                return ret != null;
            }

            //if ret is something, do a check for its ID and p.ID and see if they're the same -> 
            //if they're not, this means a dup, else we won't have a dup, since we are updating the same profile
            return ret != null && p.ID != ret.ID;
        }


        /// <summary>
        /// Updates or saves a profile
        /// </summary>
        /// <param name="p">The profile to update</param>
        /// <param name="item">The profile list item</param>
        /// <returns></returns>
        private static int DoUpdate(Profile p, SPListItem item)
        {
            int id = -1;
            ErrorMessage = string.Empty;
            try
            {
                // Title always holds the same value as Profile Id.
                item["Title"] = p.ProfileId;
                item["Profile Id"] = p.ProfileId;
                item["Accounting Entity"] = p.AccountingEntity;
                item["Location"] = p.Location;
                item["Dorveren Entity Type"] = new SPFieldLookupValue(p.EntityTypeID, p.EntityType);
                item["Document Library"] = p.Library;
                item["DorverenContent"] = p.DorverenContent;
                item["Active"] = p.IsActive;
                item.Update();
                id = item.ID;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            // -1 means the write failed and ErrorMessage carries the exception text; otherwise the
            // item's list id is returned.
            return id;
        }


        /// <summary>
        /// Converts an SPList to a Library object
        /// </summary>
        /// <param name="list">The list object to convert</param>
        /// <returns></returns>
        private static Library AddLibrary(SPList list)
        {
            var id = list.ID.ToString();
            //first see if the library has a mapping
            bool found = false;
            var oldPolicyId = string.Empty;
            foreach (SPListItem li in LibraryMappingList.Items)
            {
                if (li["LibraryGuid"].ToString() == id)
                {
                    found = true;
                    oldPolicyId = li["SecurityPolicyGuid"] == null ? string.Empty : li["SecurityPolicyGuid"].ToString();
                    break;
                }
            }

            Library lib;
            if (found)
            {
                lib = new Library(list.Title, list.Description, id, oldPolicyId);
            }
            else
            {
                lib = new Library(list.Title, list.Description, id, string.Empty);
            }

            if (list.HasUniqueRoleAssignments)
            {
                lib.HasUniquePermissions = true;
            }
            else
            {
                lib.HasUniquePermissions = false;
            }
            return lib;
        }


        /// <summary>
        /// Removes a policy
        /// </summary>
        /// <param name="polID">The policy ID to remove</param>
        /// <returns></returns>
        private static int DiscardPolicy(string polID)
        {
            var ret = 0;
            ErrorMessage = string.Empty;
            try
            {
                //first check to see that the policy is not attached to any library, if yes, then return 0
                var count = LibraryMappingList.Items.Cast<SPListItem>().Where(lp =>
                    lp["SecurityPolicyGuid"] != null && lp["SecurityPolicyGuid"].ToString() == polID).Count();
                // Return codes: 0 when the policy is still attached (nothing is deleted) or when
                // it was deleted, 1 when no policy has that id, 2 when an exception was logged.
                if (count > 0)
                {
                    return 0;
                }

                //second see if it exists, if no, then return 1
                var li = SecurityPolicyList.Items.Cast<SPListItem>().Where(li1 =>
                    li1["Profile Id"].ToString() == polID).FirstOrDefault();
                if (li == null)
                {
                    return 1;
                }

                foreach (var s in new string[] { "Create", "Read", "Update", "Delete", "FullAccess" })
                {
                    if (li["Group_" + s] != null)
                    {
                        // The permission groups of the policy are removed from the root web's site
                        // groups before the policy item itself is deleted.
                        ContentAssistantGroups.Remove(li["Group_" + s].ToString());
                    }
                }
                SPContext.Current.Site.RootWeb.Update();

                li.Delete();
                SecurityPolicyList.Update();
                ret = 0;
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error discarding policy");
                ret = 2;
            }
            return ret;
        }


        /// <summary>
        /// Saves a policy
        /// </summary>
        /// <param name="name">The name of the policy</param>
        /// <param name="perms">The people pickers representing each level of permission</param>
        /// <returns></returns>
        private static SPListItem SavePolicy(string name, Dictionary<string, PeopleEditor> perms)
        {
            ErrorMessage = string.Empty;

            if (name == string.Empty)
            {
                ErrorMessage = "Policy name is missing";
                return null;
            }

            SPListItem policy = null;
            try
            {
                policy = SecurityPolicyList.Items.Add(SecurityPolicyList.RootFolder.ServerRelativeUrl, SPFileSystemObjectType.File);
                var id = System.Guid.NewGuid().ToString();
                policy["Profile Id"] = id;
                policy["Title"] = name;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                ContentLogger.LogToOperations(ex, "Error saving policy");
            }
            return policy;
        }


        /// <summary>
        /// Updates a policy
        /// </summary>
        /// <param name="desc">The description of the policy</param>
        /// <param name="perms">The people pickers representing each level of permission</param>
        /// <param name="item">The policy to update</param>
        /// <returns></returns>
        private static bool UpdatePolicy(string desc, Dictionary<string, PeopleEditor> perms, SPListItem item)
        {
            bool ret = false;
            SPGroup group = null;
            bool isNew = false;
            var web = SPContext.Current.Web;
            ErrorMessage = string.Empty;
            try
            {
                item["Description"] = desc;
                // DorverenContent is written as 0 on every save or update of a policy.
                item["DorverenContent"] = 0;

                var id = item["Profile Id"].ToString();

                foreach (var perm in perms.Keys)
                {
                    var pe = perms[perm];
                    var picks = GetPeoplePickerUsers(pe);
                    var name = (string)item["Group_" + perm];

                    // A level that has no group yet gets one named "<policy id>_<level>", owned by
                    // the current user, and the new name is saved back on the item.
                    if (string.IsNullOrEmpty(name))
                    {
                        name = string.Format("{0}_{1}", id, perm);
                        ContentAssistantGroups.Add(name, web.CurrentUser, null, perm);
                        isNew = true;
                    }
                    else
                    {
                        isNew = false;
                    }
                    group = ContentAssistantGroups[name];
                    var users = group.Users;

                    //remove any users in this group
                    foreach (SPUser u in users)
                    {
                        group.RemoveUser(u);
                    }

                    foreach (SPUser u in picks)
                    {
                        group.AddUser(u);
                    }
                    group.Update();
                    // Only a newly created group is bound to its role definition on the root web;
                    // existing groups keep the assignment they already have.
                    if (isNew)
                    {
                        var ra = new SPRoleAssignment(group);
                        ra.RoleDefinitionBindings.Add(SPContext.Current.Site.RootWeb.RoleDefinitions["Dorveren_ContentAssistant_" + perm]);
                        SPContext.Current.Site.RootWeb.RoleAssignments.Add(ra);
                        SPContext.Current.Site.RootWeb.Update();
                        item["Group_" + perm] = name;
                    }
                }
                item.Update();
                ret = true;
            }
            catch (Exception ex)
            {
                ContentLogger.LogToOperations(ex, "Error saving/updating security policy");
            }
            if (!ret)
            {
                ErrorMessage = "Error saving/updating security policy";
            }
            return ret;
        }

        /// <summary>
        /// Returns a list of SPUsers from a people picker
        /// </summary>
        /// <param name="pe">The people picker</param>
        /// <returns></returns>
        private static List<SPUser> GetPeoplePickerUsers(PeopleEditor pe)
        {
            SPUser user = null;
            var web = SPContext.Current.Web;
            var retList = new List<SPUser>();
            bool isClaims = false;
            var name = string.Empty;
            var prin = string.Empty;

            foreach (PickerEntity entity in pe.ResolvedEntities)
            {
                user = null;
                if (entity.Claim != null)
                {
                    isClaims = true;
                }
                // Once one entity carries a claim, isClaims stays true for all later entities in
                // this picker, because the flag is never reset inside the loop.
                if (isClaims)
                {
                    isClaims = true;
                    prin = "SecurityGroup";
                }
                else
                {
                    var tmp = entity.EntityData[PeopleEditorEntityDataKey.AccountName].ToString();
                    prin = entity.EntityData[PeopleEditorEntityDataKey.PrincipalType] == null ? string.Empty
                        : entity.EntityData[PeopleEditorEntityDataKey.PrincipalType].ToString();
                }

                switch (prin)
                {
                    case "":
                    case "SPGroup":
                    case "DistributionList":
                        continue;
                    case "User":
                    case "SecurityGroup":
                        if (isClaims)
                        {
                            var provMgr = new SPClaimProviderManager();
                            // The claim is rebuilt from its type, value, value type and issuer,
                            // and its encoded string is the login EnsureUser resolves.
                            var newClaim = new SPClaim(entity.Claim.ClaimType, entity.Claim.Value, entity.Claim.ValueType, entity.Claim.OriginalIssuer);
                            var key = newClaim.ToEncodedString();

                            user = SPContext.Current.Web.EnsureUser(key);
                            break;
                        }
                        else
                        {
                            // When the picker supplies an SPUserID the user is taken by id;
                            // otherwise the account is added to the web's users under elevated
                            // privileges and then read back by key.
                            if (entity.EntityData.ContainsKey("SPUserID"))
                            {
                                var id = int.Parse(((string)entity.EntityData["SPUserID"]));
                                user = web.AllUsers.GetByID(id);
                            }
                            else
                            {
                                SPSecurity.RunWithElevatedPrivileges(() =>
                                {
                                    try
                                    {
                                        var displayName = (string)entity.EntityData["DisplayName"];
                                        using (var elevSite = new SPSite(web.Site.ID))
                                        using (var elevWeb = elevSite.OpenWeb(web.ID))
                                        {
                                            elevWeb.AllUsers.Add(entity.Key, string.Empty, displayName, string.Empty);
                                        }
                                        user = web.AllUsers[entity.Key];
                                    }
                                    catch (Exception ex)
                                    {
                                        ContentLogger.LogToOperations(ex, "Error accessing user");
                                    }
                                });
                            }
                        }
                        break;
                    default:
                        continue;
                }

                // Entities that could not be turned into a user are skipped without any error.
                if (user != null)
                {
                    retList.Add(user);
                }
            }

            return retList;
        }

        #endregion
    }
}
