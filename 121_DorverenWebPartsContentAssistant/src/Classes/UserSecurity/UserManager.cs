namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    using System;
    using Microsoft.SharePoint;
    using System.Collections.Generic;
    using Dorveren.WebParts.ContentAssistant.Classes.Models;
    using Dorveren.WebParts.ContentAssistant.Classes.Core;

    /// <summary>
    /// User Manager class
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Returns true if the current user has Contributor personal role for the given Profile ID.
        /// </summary>
        /// <param name="profileId">Profile ID.</param>
        /// <returns>TRUE if contributor, FALSE otherwise.</returns>
        public static bool IsCurrentUserHasUploadPermission(string profileId)
        {
            // Stays false unless a linked library grants add or edit rights, so a profile with no
            // library entries returns false.
            bool isContributor = false;

            // Any exception, including one from the admin check, is logged and turned into false,
            // so the method never throws to the caller.
            try
            {
                // Site Admin should have access to upload/checkout and check in
                if (IsCurrentUserSiteAdmin())
                {
                    return true;
                }

                // The OpenWeb result is disposed of in the finally block below; SPContext objects
                // are not disposed of.
                SPWeb oRootWeb = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL);
                try
                {
                    // get all document libraries the user can upload to
                    HashSet<string> docLibs = ContentUtilities.GetUserUploadDocumentLibraries();

                    // Check if the current user does not have the privilege to upload / checkout atleast one library, else return false;
                    if (docLibs.Count == 0)
                    {
                        // With no uploadable libraries, none of the profile's libraries can match,
                        // so the check ends early.
                        return false;
                    }

                    // get all libraries associated with this profile ID
                    List<ProfilesListInformation> profileListEntries = ContentUtilities.GetProfilesListEntries(profileId);

                    bool elevatedPermissionWrite = false;
                    bool elevatedPermissionFullControl = false;

                    // go through all document libraries the profileId is mapped to
                    foreach (ProfilesListInformation entry in profileListEntries)
                    {
                        string docLibrary = entry.Document_x0020_Library;

                        // check if the user has upload / manage content permission for this library
                        if (docLibs.Contains(docLibrary))
                        {
                            // The indexer throws when no list with this title exists; the catch
                            // then reports false.
                            SPList list = oRootWeb.Lists[docLibrary];
                            SPUser user = SPContext.Current.Web.CurrentUser;
                            elevatedPermissionWrite = list.DoesUserHavePermissions(user, SPBasePermissions.AddListItems);
                            elevatedPermissionFullControl = list.DoesUserHavePermissions(user, SPBasePermissions.EditListItems);

                            // Either right is enough, and the first matching library ends the
                            // search.
                            if ((elevatedPermissionWrite || elevatedPermissionFullControl))
                            {
                                isContributor = true;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (oRootWeb != null)
                    {
                        oRootWeb.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // send to logger and return false
                string error = "Error occurred while determining whether the current user is a contributor.";

                // grab localized error message
                string localizedErrorMsg = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Check_Contributor_Role_Error", "Dorveren.ContentAssistant", error, e.Message);
                ContentLogger.LogToOperations(e, localizedErrorMsg);
                return false;
            }

            return isContributor;
        }

        /// <summary>
        /// Get the current user object.
        /// </summary>
        /// <returns>The current user object.</returns>
        public static SPUser GetCurrentUser()
        {
            // The root web comes from SPContext, so it must not be disposed of here.
            SPWeb oRootWeb = SPContext.Current.Site.RootWeb;
            SPUser user = oRootWeb.CurrentUser;
            return user;
        }
        
        /// <summary>
        /// Determine if the user has administrator rights
        /// </summary>
        /// <returns>TRUE if site admin, FALSE otherwise.</returns>
        public static bool IsCurrentUserSiteAdmin()
        {
            SPUser user = GetCurrentUser();
            // Throws when there is no current user (for example, an anonymous request), because
            // user is not null-checked.
            return user.IsSiteAdmin;
        }

        /// <summary>
        /// Get current user login name
        /// </summary>
        /// <returns>login name</returns>
        public static string GetCurrentUserLoginName()
        {
            SPUser user = GetCurrentUser();
            return user.LoginName;
        }
    }
}
