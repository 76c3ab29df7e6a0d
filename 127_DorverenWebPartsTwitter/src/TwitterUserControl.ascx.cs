/*
 * Builds the client-side configuration for a Twitter web part on each page load and hands it to
 * browser script. Page_Load fills missing settings from a recursive property lookup and registers
 * the script and style files. It then gathers the settings, the current user's root-web ID,
 * localized UI strings, list and column names, and two readiness flags into one string dictionary.
 * The flags come from the helper methods: one checks that a consumer key and secret are
 * configured, the other that both access-token cookies are present. The dictionary is serialized
 * to JSON and emitted as a startup script calling dorveren.companyon.registerWebPart.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI.HtmlControls;

namespace Dorveren.WebParts.Twitter
{
    public partial class TwitterUserControl : UserControl
    {
        /// <summary>
        /// Keys passed to Utilities.GetPropertyRecursive when the matching public property was not
        /// set by the host.
        /// </summary>
        const string CTwitterNumberOfRecords = "Dorveren_WebPart_TwitterTracker_NumberOfMessages";
        const string CTwitterRefreshTimerInSeconds = "Dorveren_WebPart_TwitterTracker_RefreshTimer";
        public string TwitterUserName { get; set; }
        private int holderid { get; set; }
        /// <summary>
        /// Kept as strings and passed to the client unparsed, so no range or number format is
        /// checked here.
        /// </summary>
        public string TwitterRefreshTimerInSeconds { get; set; }
        public string TwitterNumberOfRecords { get; set; }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only null or empty triggers the lookup; any value set by the host, even whitespace,
            // is kept as is.
            if (string.IsNullOrEmpty(TwitterRefreshTimerInSeconds))
            {
                TwitterRefreshTimerInSeconds = Utilities.GetPropertyRecursive(CTwitterRefreshTimerInSeconds);
            }
            if (string.IsNullOrEmpty(TwitterNumberOfRecords))
            {
                TwitterNumberOfRecords = Utilities.GetPropertyRecursive(CTwitterNumberOfRecords);
            }
            // The user ID comes from the site collection's root web, so it is the root web's ID
            // whatever subsite hosts the control.
            SPSite currentSite = SPContext.Current.Site;
            SPWeb rootWeb = currentSite.RootWeb;
            // If CurrentUser is null, the cast gives null and reading ID throws, so the control
            // expects a signed-in user.
            int uId = ((SPMember)rootWeb.CurrentUser).ID;
            // Every entry becomes one property of the JSON object sent to the browser; keys must
            // stay distinct because Dictionary.Add throws on a duplicate, and a null value
            // serializes as JSON null.
            Dictionary<string, string> viewModal = new Dictionary<string, string>();

            // RegisterClientScriptInclude ignores a key already registered on the page, so several
            // instances of the control include each file once, emitted in this registration order.
            // The assembly hash code is appended as a query value so each URL changes whenever
            // that value does.
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-jscrollpane", "/_layouts/Dorveren.CompanyOn/js/jquery.jscrollpane.js?resourceVersion=" + GetType().Assembly.GetHashCode());
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-twitter-plugin", "/_layouts/Dorveren.WebParts/TwitterTracker/js/dorveren-twitter.js?resourceVersion=" + GetType().Assembly.GetHashCode());
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-twitter", "/_layouts/Dorveren.WebParts/TwitterTracker/js/Dorveren-Companion-Twitter.js?resourceVersion=" + GetType().Assembly.GetHashCode());
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-twitterhandler", "/_layouts/Dorveren.WebParts/TwitterTracker/js/dorveren-twitter-handlers.js?resourceVersion=" + GetType().Assembly.GetHashCode());

            // Only the Twitter stylesheet carries the version query; the scroll-pane stylesheet
            // URL is fixed.
            CssRegistration.Register("/_layouts/Dorveren.WebParts/TwitterTracker/css/dorveren-twitter.css?resourceVersion=" + GetType().Assembly.GetHashCode());
            CssRegistration.Register("/_layouts/Dorveren.CompanyOn/CSS/jquery.jscrollpane.css");
            viewModal.Add("twitterusername", TwitterUserName);
            viewModal.Add("userid", uId.ToString());
            viewModal.Add("twitterrefreshtimerinseconds", TwitterRefreshTimerInSeconds);
            viewModal.Add("twitternumberofrecords", TwitterNumberOfRecords);
            // Parent.ClientID gives each instance a distinct id on the page and also keys the
            // startup script below, so the control must have a parent.
            viewModal.Add("webPartId", Parent.ClientID);
            // Same number as the query values on the script URLs, since GetResourceVersion reads
            // the same hash code.
            viewModal.Add("resourceVersion", GetResourceVersion().ToString());
            // Each lookup passes a one-element argument array; for the minute, hour and day
            // entries it holds a "{0}" placeholder rather than English text.
            viewModal.Add("WebParts_Twitter_Minutes", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Minutes", "Dorveren.Twitter", new object[] { "{0}" }));
            viewModal.Add("WebParts_Twitter_Hours", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Hours", "Dorveren.Twitter", new object[] { "{0}" }));
            viewModal.Add("WebParts_Twitter_Days", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Days", "Dorveren.Twitter", new object[] { "{0}" }));
            viewModal.Add("WebParts_Twitter_LessThanMinute", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_LessThanMinute", "Dorveren.Twitter", new object[] { "Less than a minute" }));
            viewModal.Add("WebParts_Twitter_AboutMinute", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_AboutMinute", "Dorveren.Twitter", new object[] { "About a minute" }));
            viewModal.Add("WebParts_Twitter_About", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_About", "Dorveren.Twitter", new object[] { "about" }));
            viewModal.Add("WebParts_Twitter_AboutAnhour", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_AboutAnhour", "Dorveren.Twitter", new object[] { "about an hour ago" }));
            viewModal.Add("WebParts_Twitter_OneDayAgo", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_OneDayAgo", "Dorveren.Twitter", new object[] { "one day ago" }));
            viewModal.Add("WebParts_Twitter_Following", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Following", "Dorveren.Twitter", new object[] { "Following" }));
            viewModal.Add("WebParts_Twitter_Context", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Context", "Dorveren.Twitter", new object[] { "In Context Trackings" }));
            viewModal.Add("WebParts_Twitter_Tweet", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Tweet", "Dorveren.Twitter", new object[] { "Tweets" }));
            viewModal.Add("WebParts_Twitter_CurrentlyFollowing", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_CurrentlyFollowing", "Dorveren.Twitter", new object[] { "Currently Tracking" }));
            viewModal.Add("WebParts_Twitter_ContextFollowing", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ContextFollowing", "Dorveren.Twitter", new object[] { "Currently Tracking" }));
            viewModal.Add("WebParts_Twitter_NoTweetsAvailable", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_NoTweetsAvailable", "Dorveren.Twitter", new object[] { "No tweet results available" }));
            viewModal.Add("WebParts_Twitter_ServiceUnAvailable", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ServiceUnAvailable", "Dorveren.Twitter", new object[] { "Currently Twitter Search Service is Unavailable"}));
            viewModal.Add("WebParts_Twitter_SuccessTweet", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_SuccessTweet", "Dorveren.Twitter", new object[] { "Successfully tweeted" }));
            viewModal.Add("WebParts_Twitter_NoPropertyBagKeys", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_NoPropertyBagKeys", "Dorveren.Twitter", new object[] { "Consumer key or Consumer Secret Not Found in propery bag" }));
            viewModal.Add("WebParts_Twitter_SessionExpired", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_SessionExpired", "Dorveren.Twitter", new object[] { "Twitter session expired, Please authorize" }));
            viewModal.Add("WebParts_Twitter_EmptyMsg", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_EmptyMsg", "Dorveren.Twitter", new object[] { "Twitter Message is empty" }));
            viewModal.Add("WebParts_Twitter_MsgexccedChar", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_MsgexccedChar", "Dorveren.Twitter", new object[] { "Twitter message Length bigger then 140 charrters" }));
            viewModal.Add("WebParts_Twitter_AuthorizeButtonText", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_AuthorizeButtonText", "Dorveren.Twitter", new object[] { "Authorize" }));
            viewModal.Add("WebParts_Twitter_RetweetButtonText", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_RetweetButtonText", "Dorveren.Twitter", new object[] { "Retweet" }));
            viewModal.Add("WebParts_Twitter_ReplyButtonText", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ReplyButtonText", "Dorveren.Twitter", new object[] { "Reply" }));
            viewModal.Add("WebParts_Twitter_ClearButtonText", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ClearButtonText", "Dorveren.Twitter", new object[] { "Clear" }));
            viewModal.Add("WebParts_Twitter_NoKeysPresent", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_NoKeysPresent", "Dorveren.Twitter", new object[] { "No Keys" }));
            viewModal.Add("WebParts_Twitter_status_duplicated", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_status_duplicated", "Dorveren.Twitter", new object[] { "You have already tweeted this message." }));
            viewModal.Add("WebParts_Twitter_ButtonText_Track", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ButtonText_Track", "Dorveren.Twitter", new object[] { "Track" }));
            viewModal.Add("WebParts_Twitter_ButtonText_UnTrack", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ButtonText_UnTrack", "Dorveren.Twitter", new object[] { "UnTrack" }));
            viewModal.Add("Share", Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", "Dorveren.CompanyOn", new object[] { "Share" }));
            viewModal.Add("Message", Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", "Dorveren.CompanyOn", new object[] { "Message" }));
            viewModal.Add("WebParts_Twitter_Social_Url_Text", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Social_Url_Text", "Dorveren.Twitter", new object[] { "View on Twitter Site" }));
            viewModal.Add("WebParts_Twitter_ReplyTo", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ReplyTo", "Dorveren.Twitter", new object[] { "Reply to" }));
            viewModal.Add("WebParts_Twitter_Connected", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Connected", "Dorveren.Twitter", new object[] { "Connected" }));
            viewModal.Add("WebParts_Twitter_Disconnected", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_Disconnected", "Dorveren.Twitter", new object[] { "Disconnected" }));
            viewModal.Add("WebParts_Twitter_NoUpdatesAvailable", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_NoUpdatesAvailable", "Dorveren.Twitter", new object[] { "No Updates Available" }));
            viewModal.Add("WebParts_Twitter_UpdateAvailable", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_UpdateAvailable", "Dorveren.Twitter", new object[] { "Update Available" }));
            viewModal.Add("WebParts_Twitter_MyTrackingToolTip", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_MyTrackingToolTip", "Dorveren.Twitter", new object[] { "My Tracking" }));
            viewModal.Add("WebParts_Twitter_ContextualToolTip", Utilities.GetLocalizedString("$Resources:WebParts_Twitter_ContextualToolTip", "Dorveren.Twitter", new object[] { "In Contexts" }));
            // The consumer key is sent to the browser, but the secret entry is always an empty
            // string; whether both are configured is reported only through flagTwitterConsumerKey.
            viewModal.Add("TwitterConsumerKey", Constants.TwitterConsumerKey);
            viewModal.Add("TwitterConsumerSecret", string.Empty);
            viewModal.Add("followingField", Constants.FollowingSiteColumn);
            viewModal.Add("CustomListName", Constants.CustomListName);
            viewModal.Add("holderid", holderid.ToString());
            viewModal.Add("SinceID", Constants.SinceID);
            viewModal.Add("UserIdSiteColumn", Constants.UserIdSiteColumn);
            // The flags are sent as the strings "true" or "false" because the dictionary holds
            // only strings.
            viewModal.Add("flagTwitterConsumerKey", GetTwitterConsumerKey() ? "true" : "false");
            viewModal.Add("flagTwitterCookieToken", GetTwitterCookieToken() ? "true" : "false");

            // JavaScriptSerializer turns the dictionary into a JSON object literal and escapes
            // quotes in the localized text, so it can be embedded directly as the first call
            // argument.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var viewModalJson = serializer.Serialize(viewModal);
            // The finished script reads dorveren.companyon.registerWebPart({...},
            // dorveren.companyon.twitter.Twitter); the second argument is an unquoted script
            // reference, so it must exist once the included files have run.
            StringBuilder _sb = new StringBuilder();
            _sb.Append("dorveren.companyon.registerWebPart(");
            _sb.Append(viewModalJson);
            _sb.Append(", dorveren.companyon.twitter.Twitter);");

            // Registering against the update panel makes ScriptManager emit the script on full
            // loads and on asynchronous postbacks that refresh this panel. The key "Twitter" plus
            // Parent.ClientID keeps instances from replacing each other, and true wraps the code
            // in script tags.
            ScriptManager.RegisterStartupScript(twitterUpdatePanel, twitterUpdatePanel.GetType(), "Twitter" + Parent.ClientID, _sb.ToString(), true);
        }

        /// <summary>
        /// Getting resource version..
        /// </summary>
        /// <returns></returns>
        private int GetResourceVersion()
        {
            // Returns the hash code of the assembly object; Page_Load builds its URL query values
            // from the same expression, so within one process both give the same number.
            return GetType().Assembly.GetHashCode();
        }

        /// <summary>
        /// Getting twitterConsumerKey...
        /// </summary>
        /// <returns></returns>
        private bool GetTwitterConsumerKey()
        {
            // True only when both Constants.TwitterConsumerKey and Constants.TwitterConsumerSecret
            // are non-empty; a missing key or a missing secret gives false.
            if (string.IsNullOrEmpty(Constants.TwitterConsumerKey) || string.IsNullOrEmpty(Constants.TwitterConsumerSecret))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Getting CookieToken.
        /// </summary>
        /// <returns></returns>
        private bool GetTwitterCookieToken()
        {
            // Both cookies must be present and non-empty, and GetTwitterCookieValue returns empty
            // for a missing cookie, so either one missing gives false. Only presence is checked,
            // not whether the tokens are still accepted by the service.
            string currentAccessToken = GetTwitterCookieValue(TwitterConstants.AccessTokenCookie);
            string currentAccessTokenSecret = GetTwitterCookieValue(TwitterConstants.AccessTokenSecretCookie);
            if (string.IsNullOrEmpty(currentAccessToken) || string.IsNullOrEmpty(currentAccessTokenSecret))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the tweeter cookie value, based on name provided.
        /// </summary>
        /// <param name="twitterCookieName">Name of the tweeter cookie</param>
        /// <returns>
        /// Returns back the requested cookie value.
        /// </returns>
        private static string GetTwitterCookieValue(string twitterCookieName)
        {
            // Reads from the current request, so HttpContext.Current must be set and this works
            // only while a request is being handled; a cookie that exists with an empty value also
            // yields empty.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[twitterCookieName];
            if (cookie != null)
                return cookie.Value;
            else return string.Empty;
        }
    }
}
