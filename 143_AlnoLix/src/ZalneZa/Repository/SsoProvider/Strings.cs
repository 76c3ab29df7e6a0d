using System.Collections.Generic;
using System.Globalization;
using AlnoLix.Resource;

namespace ZalneZa.Repository.SsoProvider
{
#pragma warning disable 0809
    /// <summary>
    /// Each property looks its text up by a key that repeats its own name. The key is the string
    /// literal, so renaming a property leaves the lookup unchanged, but changing the literal stops
    /// it from finding the entry. The text is looked up again on every read and is not cached here.
    /// </summary>
    internal class Strings
    {
        /// <summary>
        /// Looks up a localized string similar to The LDAP Authentication Extension for Dorveren Analytic Common SSO enables single sign-on when using an external LDAP application.
        ///.
        /// </summary>
        public static string Provider_Description
        {
            get { return Resource.GetString("Provider_Description"); }
        }

        /// <summary>
        /// Looks up a localized string similar to LDAP Extension.
        ///.
        /// </summary>
        public static string Provider_LongName
        {
            get { return Resource.GetString("Provider_LongName"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Provider &apos;{0}&apos; does not support identity type &apos;{1}&apos;..
        /// </summary>
        public static string Exception_InvalidProviderType
        {
            // The text is formatted with two arguments: the provider first, then the identity
            // type.
            get { return Resource.GetString("Exception_InvalidProviderType"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Authentication with the current user failed with error message: &apos;{0}&apos;.
        ///How to solve this:
        ///1) Make sure directory service is available and connectable with current machine account
        ///2) Enable directory service to query token groups of any user
        ///3) Add current account to directory accounts list of Common SSO provider .
        /// </summary>
        public static string Exception_CurrentUser
        {
            // The text takes one argument, the error message. It also carries several lines of
            // guidance after it.
            get { return Resource.GetString("Exception_CurrentUser"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Authentication with account &apos;{0}&apos; failed with error message &apos;{1}&apos;..
        /// </summary>
        public static string Exception_MemberNotValid
        {
            // The text takes two arguments: the account first, then the error message.
            get { return Resource.GetString("Exception_MemberNotValid"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Failed calculate users of given DirectoryService group because it does not provide UIDs with UIDNumber attribute.
        ///How to solve this:
        ///Make sure users belonging to this group provide UID  .
        /// </summary>
        public static string Exception_UsersOfGroup
        {
            get { return Resource.GetString("Exception_UsersOfGroup"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Failed calculate groups of given DirectoryService user because it does not provide UID with UIDNumber attribute.
        ///How to solve this:
        ///Make sure this user provide UID  .
        /// </summary>
        public static string Exception_GroupsOfUser
        {
            get { return Resource.GetString("Exception_GroupsOfUser"); }
        }

        /// <summary>
        /// Looks up a localized string similar to OK.
        ///.
        /// </summary>
        public static string Button_OK
        {
            get { return Resource.GetString("Button_OK"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Cancel.
        ///.
        /// </summary>
        public static string Button_Cancel
        {
            get { return Resource.GetString("Button_Cancel"); }
        }

        /// <summary>
        /// Looks up a localized string similar to &amp;Help.
        ///.
        /// </summary>
        public static string Button_Help
        {
            // The ampersand makes H the access key of the Help button, so Alt+H presses it.
            // Dropping it removes that shortcut.
            get { return Resource.GetString("Button_Help"); }
        }

        /// <summary>
        /// Looks up a localized string similar to You have not selected any users or groups..
        /// </summary>
        public static string Error_NoMemberSelection
        {
            // The register dialog's error provider shows this beside the selected list when OK is
            // pressed with nothing selected.
            get { return Resource.GetString("Error_NoMemberSelection"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Register Directory Accounts.
        ///.
        /// </summary>
        public static string Register_Caption
        {
            get { return Resource.GetString("Register_Caption"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Available directory accounts:.
        ///.
        /// </summary>
        public static string Register_Caption_AllMembers
        {
            get { return Resource.GetString("Register_Caption_AllMembers"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Selected directory accounts:.
        ///.
        /// </summary>
        public static string Register_Caption_SelectedMembers
        {
            get { return Resource.GetString("Register_Caption_SelectedMembers"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Groups.
        ///.
        /// </summary>
        public static string Register_Node_Groups
        {
            // Label of the top node under which groups are loaded. Only the text comes from here;
            // the node id is kept by the dialog.
            get { return Resource.GetString("Register_Node_Groups"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Users.
        ///.
        /// </summary>
        public static string Register_Node_Users
        {
            // Label of the top node under which users are loaded. Only the text comes from here;
            // the node id is kept by the dialog.
            get { return Resource.GetString("Register_Node_Users"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Refresh.
        ///.
        /// </summary>
        public static string Register_Button_Refresh
        {
            get { return Resource.GetString("Register_Button_Refresh"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Search.
        ///.
        /// </summary>
        public static string Register_Button_Search
        {
            get { return Resource.GetString("Register_Button_Search"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Properties.
        ///.
        /// </summary>
        public static string Register_Button_Properties
        {
            get { return Resource.GetString("Register_Button_Properties"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Directory accounts could not be retrieved..
        /// </summary>
        public static string Register_Error_RefreshMembers
        {
            // Both the reload of the available list and the lazy expansion of its nodes report
            // failures with this text.
            get { return Resource.GetString("Register_Error_RefreshMembers"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Settings.
        ///.
        /// </summary>
        public static string Settings_Caption
        {
            get { return Resource.GetString("Settings_Caption"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Test.
        ///.
        /// </summary>
        public static string Settings_Button_Test
        {
            get { return Resource.GetString("Settings_Button_Test"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Also search users of selected group when querying other groups.
        ///.
        /// </summary>
        public static string Settings_Check_UsersOfGroups
        {
            get { return Resource.GetString("Settings_Check_UsersOfGroups"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Test failed..
        /// </summary>
        public static string Settings_Error_TestFailed
        {
            get { return Resource.GetString("Settings_Error_TestFailed"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Test succeeded with account &apos;{0}&apos;
        ///Groups: {1}
        ///.
        /// </summary>
        public static string Settings_Info_TestSucceeded
        {
            // The text takes two arguments: the account first, then its groups. It spans more than
            // one line.
            get { return Resource.GetString("Settings_Info_TestSucceeded"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Directory Account Properties.
        ///.
        /// </summary>
        public static string Properties_Caption
        {
            get { return Resource.GetString("Properties_Caption"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Name:.
        ///.
        /// </summary>
        public static string Properties_Label_Name
        {
            get { return Resource.GetString("Properties_Label_Name"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Description:.
        ///.
        /// </summary>
        public static string Properties_Label_Description
        {
            get { return Resource.GetString("Properties_Label_Description"); }
        }

        /// <summary>
        /// Looks up a localized string similar to ID:.
        ///.
        /// </summary>
        public static string Properties_Label_ID
        {
            get { return Resource.GetString("Properties_Label_ID"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Close.
        ///.
        /// </summary>
        public static string Properties_Button_Close
        {
            get { return Resource.GetString("Properties_Button_Close"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Users:.
        ///.
        /// </summary>
        public static string Properties_Label_GroupUsers
        {
            get { return Resource.GetString("Properties_Label_GroupUsers"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Groups:.
        ///.
        /// </summary>
        public static string Properties_Label_UserGroups
        {
            get { return Resource.GetString("Properties_Label_UserGroups"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Search Directory Accounts.
        ///.
        /// </summary>
        public static string Search_Caption
        {
            get { return Resource.GetString("Search_Caption"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Search.
        ///.
        /// </summary>
        public static string Search_Button_Search
        {
            get { return Resource.GetString("Search_Button_Search"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Results:.
        ///.
        /// </summary>
        public static string Search_Label_Results
        {
            get { return Resource.GetString("Search_Label_Results"); }
        }

        /// <summary>
        /// Looks up a localized string similar to You must provide at least one search criterion..
        /// </summary>
        public static string Search_Error_NoFilter
        {
            get { return Resource.GetString("Search_Error_NoFilter"); }
        }

        /// <summary>
        /// Looks up a localized string similar to An exception occurred while executing directory accounts query..
        /// </summary>
        public static string Search_Error_ExecuteSearch
        {
            get { return Resource.GetString("Search_Error_ExecuteSearch"); }
        }

        /// <summary>
        /// A list of cultures supported by the resource manager.
        /// </summary>
        public static List<string> AvailableCultures
        {
            // Returns what the resource manager reports. A new list is requested on every read.
            get { return Resource.SupportedCultures(); }
        }

        private static EmbeddedStringResourceManager _resources;
        protected static EmbeddedStringResourceManager Resource
        {
            get
            {
                // The manager is created on first use of any string rather than when the class
                // loads. Every later read reuses the same instance.
                if (_resources == null)
                {
                    // Don't create Resource until neeeded.
                    _resources = EmbeddedStringResourceManager.Create(null, "Resources");
                }
                return _resources;
            }
        }
    }
}
