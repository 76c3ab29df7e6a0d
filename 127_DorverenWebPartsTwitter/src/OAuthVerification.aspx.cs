/*
 * Handles the OAuth callback in a popup window. It builds a TwitterOAuth from the consumer key in
 * the query string and the configured secret, then asks it for an access response based on the
 * current request. On HTTP OK it parses the form-encoded body and stores the token and secret in
 * two cookies. It then emits script that passes token data and the calling webPartId to the
 * opener's sendMessage and closes the popup. On a non-OK status or any exception, it sends an
 * error payload the same way and expires both cookies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.WebControls;
using System.Web;
using System.Text;
using System.Web.Script.Serialization;

namespace Dorveren.WebParts.Twitter
{
    public partial class OAuthVerification : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The consumer key comes from the query string and the secret from configuration. A
            // missing key parameter makes Trim throw, and the request then takes the catch path.
            string consumerKey = Request.QueryString["TwitterConsumerKey"];
            string consumerSecret = Constants.TwitterConsumerSecret;
            try
            {
                TwitterOAuth oauth = new TwitterOAuth(consumerKey.Trim(), consumerSecret.Trim());
                var response = oauth.GetAccessResponse(Page.Request);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Parses the body as URL-encoded pairs. For example,
                    // "oauth_token=a&oauth_token_secret=b&user_id=1&screen_name=x" yields the four
                    // values read below, and any missing key yields null.
                    var parsedQueryString = HttpUtility.ParseQueryString(response.Content);
                    var accessToken = parsedQueryString["oauth_token"];
                    var accessTokenSecret = parsedQueryString["oauth_token_secret"];
                    var userId = parsedQueryString["user_id"];
                    var screenName = parsedQueryString["screen_name"];
                    // Neither cookie has an expiry set, so both last only for the browser session.
                    var cookie = new HttpCookie("Dorveren_WebParts_Twitter_AccessToken");
                    cookie.Value = accessToken;
                    var cookie1 = new HttpCookie("Dorveren_WebParts_Twitter_AccessTokenSecret");
                    cookie1.Value = accessTokenSecret;
                    Response.Cookies.Add(cookie);
                    Response.Cookies.Add(cookie1);
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict.Add("token", accessToken);
                    dict.Add("tokenSecret", accessTokenSecret);
                    dict.Add("screenName", screenName);
                    dict.Add("userID", userId);
                    dict.Add("webPartId", Request.QueryString["webPartId"]);
                    // The flag is the string "false", matching "true" in the error paths, so
                    // client code has to compare strings.
                    dict.Add("error", "false");
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    var data = serializer.Serialize(dict);
                    StringBuilder script = new StringBuilder();
                    // If the popup has no opener, the user is told to add the Twitter sites to
                    // Trusted Sites and the window stays open. Otherwise the data is posted and
                    // the popup closes.
                    script.Append("if(window.opener == undefined){");
                    script.Append("alert('Add below URLs to Internet Options -> Security tab -> Trusted Sites \\nhttps://api.twitter.com\\nhttps://twitter.com/oauth')}");
                    // The serialized JSON is embedded directly as a JavaScript object literal.
                    script.Append("else{var twitterData = " + data + ";");
                    script.Append("window.opener.dorveren.companyon.twitter.sendMessage('twitterContext', twitterData);");
                    script.Append("window.close();}");
                    // Every branch registers under the same key "script", with script tags added
                    // automatically.
                    Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "script", script.ToString(), true);
                }
                else
                {
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict.Add("error", "true");
                    // Falls back to the given English text when the resource lookup does not
                    // supply one.
                    dict.Add("errorMessage", CompanyOn.Core.Utilities.GetLocalizedString("$Resources:WebParts_Twitter_request_denied", Constants.TwitterResourceFile, "Not authorised, The request denied by user"));
                    dict.Add("webPartId", Request.QueryString["webPartId"]);
                    StringBuilder script = GetErrorJSON(dict);
                    Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "script", script.ToString(), true);
                    // Expires any tokens stored by an earlier successful sign-in so they are not
                    // reused after a failure.
                    DeleteCookie("Dorveren_WebParts_Twitter_AccessToken");
                    DeleteCookie("Dorveren_WebParts_Twitter_AccessTokenSecret");
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error", Constants.TwitterLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("error", "true");
                dict.Add("errorMessage", CompanyOn.Core.Utilities.GetLocalizedString("$Resources:WebParts_Twitter_request_denied", Constants.TwitterResourceFile, "Not authorised, The request denied by user"));
                dict.Add("webPartId", Request.QueryString["webPartId"]);
                StringBuilder script = GetErrorJSON(dict);
                Page.ClientScript.RegisterClientScriptBlock(Page.GetType(), "script", script.ToString(), true);
                DeleteCookie("Dorveren_WebParts_Twitter_AccessToken");
                DeleteCookie("Dorveren_WebParts_Twitter_AccessTokenSecret");
            }
        }
        /// <summary>
        /// Sends a cookie with the same name dated one day in the past, which makes the browser
        /// discard it. Nothing is sent unless the request carried the cookie.
        /// </summary>
        private void DeleteCookie(string cookieName)
        {
            if (Request.Cookies[cookieName] != null)
            {
                HttpCookie cookie = new HttpCookie(cookieName);
                cookie.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(cookie);
            }
        }
        /// <summary>
        /// Unlike the success script, this does not check window.opener before calling sendMessage.
        /// The caller registers the returned builder.
        /// </summary>
        private StringBuilder GetErrorJSON(Dictionary<string, object> dict)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            var data = serializer.Serialize(dict);
            StringBuilder script = new StringBuilder();
            script.Append("var twitterData = " + data + ";");
            script.Append("window.opener.dorveren.companyon.twitter.sendMessage('twitterContext', twitterData);");
            script.Append("window.close();");
            return script;
        }
    }
    
}
