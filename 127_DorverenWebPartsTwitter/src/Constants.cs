/*
 * Supplies fixed names and values to the Twitter web part code through getter-only static
 * properties. These cover the logging event id, the configuration list title and its column names,
 * resource expressions with their plain keys, and property names for infrastructure and site
 * collection settings. The feature receiver uses the list and property names to provision the
 * site, and the OAuth page uses the event id and resource file. The consumer key and secret are
 * the only computed values: each read calls GetAPIAccessCodeRecursive with a user-profile property
 * name first and a core constant second.
 */
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Dorveren.WebParts.Twitter
{
    public static class Constants
    {
        /// <summary>
        /// event log constants
        /// </summary> 
        public static int TwitterLoggingEventId
        {
            // Passed as the event id to Logger.LogToOperations by the OAuth verification page when
            // the token exchange throws.
            get { return 1002; }
        }

        /// <summary>
        /// Twitter constants
        /// </summary>        
        public static string SinceID
        {
            // Held as the string "0", not a number, so callers get text.
            get { return "0"; }
        }
        public static string CustomListName
        {
            // The feature receiver matches existing lists against this title with a case-sensitive
            // comparison, and uses it as both title and description when it creates the list.
            get { return "Dorveren Twitter Configuration"; }
        }
        public static string UserIdSiteColumn
        {
            // Each of these four column names becomes a Text field on the configuration list, and
            // only UserId is required.
            get { return "UserId"; }
        }
        public static string FollowingSiteColumn
        {
            get { return "Followings"; }
        }
        public static string RefreshTimeSiteColumn
        {
            get { return "RefreshTime"; }
        }
        public static string NumberOfMessagesSiteColumn
        {
            get { return "NumberOfMessages"; }
        }
        public static string TwitterResourceFile
        {
            get { return "Dorveren.Twitter"; }
        }
        public static string TwitterUsersListKeyResourceName
        {
            // Resource expression in "$Resources:file,key" form, whose file part matches
            // TwitterResourceFile; the next property is the bare key.
            get { return "$Resources:Dorveren.Twitter,WebParts_Twitter_UsersList_Key"; }
        }
        public static string TwitterUsersListKey
        {
            get { return "WebParts_Twitter_UsersList"; }
        }
        public static string TwitterNumberOfSearchResultKeyResourceName
        {
            get { return "$Resources:Dorveren.Twitter,WebParts_Twitter_NumberOfSearchResult_Key"; }
        }
        public static string TwitterNumberOfSearchResultKey
        {
            get { return "WebParts_Twitter_NumberOfSearchResult"; }
        }
        public static string TwitterRefreshTimerKeyResourceName
        {
            get { return "$Resources:Dorveren.Twitter,WebParts_Twitter_RefreshTimer_Key"; }
        }
        public static string TwitterRefreshTimerKey
        {
            get { return "WebParts_Twitter_RefreshTimer"; }
        }
        public static string Dorveren_Infrastructure_WebPart_TwitterTracker_Enabled
        {
            // Created as an infrastructure property during feature activation.
            get { return "Dorveren_Infrastructure_WebPart_TwitterTracker_Enabled"; }
        }
        public static string Dorveren_Infrastructure_Internet_Connectivity_Enabled
        {
            get { return "Dorveren_Infrastructure_Internet_Connectivity_Enabled"; }
        }
        public static string Dorveren_WebPart_TwitterTracker_NumberOfMessages
        {
            // Stored as a site collection property with default "10" on activation.
            get { return "Dorveren_WebPart_TwitterTracker_NumberOfMessages"; }
        }

        public static string Dorveren_WebPart_TwitterTracker_RefreshTimer
        {
            // Stored as a site collection property with default "120" on activation.
            get { return "Dorveren_WebPart_TwitterTracker_RefreshTimer"; }
        }

        /// <summary>
        /// Get Api Access codes from farm or User profile properties
        /// </summary>
        public static string TwitterConsumerKey { get { return CompanyOn.Core.Utilities.GetAPIAccessCodeRecursive(UserProfileTwitterConsumerKey, CompanyOn.Core.Constants.TwitterConsumerKey); } }
        /// <summary>
        /// Evaluated again on every read, never cached. The OAuth page takes the secret from here,
        /// while the key comes from the request.
        /// </summary>
        public static string TwitterConsumerSecret { get { return CompanyOn.Core.Utilities.GetAPIAccessCodeRecursive(UserProfileTwitterConsumerSecret, CompanyOn.Core.Constants.TwitterConsumerSecret); } }
        /// <summary>
        /// Passed as the first argument to GetAPIAccessCodeRecursive by the two properties above.
        /// </summary>
        public static string UserProfileTwitterConsumerKey { get { return "UserProfile_WebParts_Twitter_ConsumerKey"; } }
        public static string UserProfileTwitterConsumerSecret { get { return "UserProfile_WebParts_Twitter_ConsumerSecret"; } }
    }
}
