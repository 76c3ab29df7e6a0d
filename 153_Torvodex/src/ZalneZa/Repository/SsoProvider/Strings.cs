/*
 * Exposes the provider's user-facing texts (captions, button labels, errors and info messages) as
 * static properties, each of which passes its own property name as the key to a shared
 * EmbeddedStringResourceManager from the AlnoLix.Resource import. The Resource property creates
 * that manager on first use and reuses it afterwards, and AvailableCultures reports the cultures
 * the manager says it supports.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using AlnoLix.Resource;

namespace ZalneZa.Repository.SsoProvider
{
    /// <summary>
    /// Class Strings
    /// </summary>
    class Strings
    {
        #region Fields (1)

        /// <summary>
        /// The cached manager stays null until Resource is first read, then holds that instance for
        /// every later lookup.
        /// </summary>
        private static EmbeddedStringResourceManager _resources;

        #endregion Fields

        #region Properties (38)

        /// <summary>
        /// Each key must match an entry in the "Resources" set named in Resource; renaming a
        /// property does not rename its key, because the key is a separate literal.
        /// </summary>
        public static string Provider_Description
        {
            get { return Resource.GetString("Provider_Description"); }
        }

        public static string Provider_LongName
        {
            get { return Resource.GetString("Provider_LongName"); }
        }

        /// <summary>
        /// The Exception_ entries are message texts; the getter returns whatever the manager yields
        /// for the key, with no fallback or formatting added here.
        /// </summary>
        public static string Exception_InvalidProviderType
        {
            get { return Resource.GetString("Exception_InvalidProviderType"); }
        }

        public static string Exception_CurrentUser
        {
            get { return Resource.GetString("Exception_CurrentUser"); }
        }

        public static string Exception_MemberNotValid
        {
            get { return Resource.GetString("Exception_MemberNotValid"); }
        }

        public static string Exception_UsersOfGroup
        {
            get { return Resource.GetString("Exception_UsersOfGroup"); }
        }

        public static string Exception_GroupsOfUser
        {
            get { return Resource.GetString("Exception_GroupsOfUser"); }
        }

        /// <summary>
        /// The Button_ keys supply dialog button captions; nothing is cached in this class, so each
        /// read repeats the manager lookup.
        /// </summary>
        public static string Button_OK
        {
            get { return Resource.GetString("Button_OK"); }
        }

        public static string Button_Cancel
        {
            get { return Resource.GetString("Button_Cancel"); }
        }

        public static string Button_Help
        {
            get { return Resource.GetString("Button_Help"); }
        }

        public static string Error_NoMemberSelection
        {
            get { return Resource.GetString("Error_NoMemberSelection"); }
        }

        /// <summary>
        /// The Register_ group covers the member register view: its captions, the Groups and Users
        /// tree nodes, its buttons and its refresh error.
        /// </summary>
        public static string Register_Caption
        {
            get { return Resource.GetString("Register_Caption"); }
        }

        public static string Register_Caption_AllMembers
        {
            get { return Resource.GetString("Register_Caption_AllMembers"); }
        }

        public static string Register_Caption_SelectedMembers
        {
            get { return Resource.GetString("Register_Caption_SelectedMembers"); }
        }

        public static string Register_Node_Groups
        {
            get { return Resource.GetString("Register_Node_Groups"); }
        }

        public static string Register_Node_Users
        {
            get { return Resource.GetString("Register_Node_Users"); }
        }

        public static string Register_Button_Refresh
        {
            get { return Resource.GetString("Register_Button_Refresh"); }
        }

        public static string Register_Button_Search
        {
            get { return Resource.GetString("Register_Button_Search"); }
        }

        public static string Register_Button_Properties
        {
            get { return Resource.GetString("Register_Button_Properties"); }
        }

        public static string Register_Error_RefreshMembers
        {
            get { return Resource.GetString("Register_Error_RefreshMembers"); }
        }

        /// <summary>
        /// The Settings_ keys cover the settings dialog, including separate texts for a failed and
        /// a succeeded test.
        /// </summary>
        public static string Settings_Caption
        {
            get { return Resource.GetString("Settings_Caption"); }
        }

        public static string Settings_Button_Test
        {
            get { return Resource.GetString("Settings_Button_Test"); }
        }

        public static string Settings_Check_UsersOfGroups
        {
            get { return Resource.GetString("Settings_Check_UsersOfGroups"); }
        }

        public static string Settings_Error_TestFailed
        {
            get { return Resource.GetString("Settings_Error_TestFailed"); }
        }

        public static string Settings_Info_TestSucceeded
        {
            get { return Resource.GetString("Settings_Info_TestSucceeded"); }
        }

        /// <summary>
        /// The Properties_ keys label the member properties dialog, with separate labels for a
        /// group's users and a user's groups.
        /// </summary>
        public static string Properties_Caption
        {
            get { return Resource.GetString("Properties_Caption"); }
        }

        public static string Properties_Label_Name
        {
            get { return Resource.GetString("Properties_Label_Name"); }
        }

        public static string Properties_Label_Description
        {
            get { return Resource.GetString("Properties_Label_Description"); }
        }

        public static string Properties_Label_ID
        {
            get { return Resource.GetString("Properties_Label_ID"); }
        }

        public static string Properties_Button_Close
        {
            get { return Resource.GetString("Properties_Button_Close"); }
        }

        public static string Properties_Label_GroupUsers
        {
            get { return Resource.GetString("Properties_Label_GroupUsers"); }
        }

        public static string Properties_Label_UserGroups
        {
            get { return Resource.GetString("Properties_Label_UserGroups"); }
        }

        /// <summary>
        /// The Search_ keys include two distinct errors, one for a missing filter and one for a
        /// failed search run.
        /// </summary>
        public static string Search_Caption
        {
            get { return Resource.GetString("Search_Caption"); }
        }

        public static string Search_Button_Search
        {
            get { return Resource.GetString("Search_Button_Search"); }
        }

        public static string Search_Label_Results
        {
            get { return Resource.GetString("Search_Label_Results"); }
        }

        public static string Search_Error_NoFilter
        {
            get { return Resource.GetString("Search_Error_NoFilter"); }
        }

        public static string Search_Error_ExecuteSearch
        {
            get { return Resource.GetString("Search_Error_ExecuteSearch"); }
        }

        /// <summary>
        /// Passes the manager's SupportedCultures result through unchanged, as a
        /// List&lt;string&gt;.
        /// </summary>
        public static List<string> AvailableCultures
        {
            get { return Resource.SupportedCultures(); }
        }

        protected static EmbeddedStringResourceManager Resource
        {
            // The ?? assignment creates the manager, with a null first argument and the
            // "Resources" name, only while the field is null, then stores it, so later reads reuse
            // the same instance.
            get { return _resources ?? (_resources = EmbeddedStringResourceManager.Create(null, "Resources")); }
        }

        #endregion Properties
    }
}
