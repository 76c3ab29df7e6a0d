/*
 * Starts Twitter's OAuth sign-in for a web part and posts tweets on the user's behalf. Page_Load
 * takes the consumer key from the query string and the consumer secret from configuration, gets a
 * request token, and redirects the browser to Twitter's authorisation page with a callback to the
 * verification page. PostTweet is a static page method that client script calls. It reads the
 * access token pair from request cookies, checks its inputs in a fixed order, sends a retweet,
 * reply or plain update through TwitterPush, and always returns a JSON object whose Status code
 * tells the script what happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Net;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.Twitter
{
    /// <summary>
    /// Web service class for replying tweets in Twitter
    /// </summary>
    public class OAuthVerifier : LayoutsPageBase
    {
        protected HtmlForm Form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string consumerKey = Request.QueryString["TwitterConsumerKey"];
            string consumerSecret = Constants.TwitterConsumerSecret;
            // A missing webPartId becomes an empty string, so the callback always carries a
            // webPartId parameter.
            string webPartId = Request.QueryString["webPartId"] == null ? "" : Request.QueryString["webPartId"];
            string callBackUrl = SPContext.Current.Web.Url + "/_layouts/Dorveren.WebParts/TwitterTracker/ASP/OAuthVerification.aspx?webPartId=" + webPartId;
            callBackUrl = callBackUrl + "&TwitterConsumerKey=" + consumerKey;
            // The TwitterConsumerKey query value must be present, because Trim is called on it.
            TwitterOAuth oAuth = new TwitterOAuth(consumerKey.Trim(), consumerSecret.Trim());
            oAuth.CallBackUrl = callBackUrl;
            // The request token must be fetched first, because the authorisation URL is built from
            // it.
            OAuthToken token = oAuth.GetAuthenticationToken();
            Uri authUrl = oAuth.GetAuthorisationUrl(token);
            Response.Redirect(authUrl.AbsoluteUri);
        }

        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string PostTweet(bool reTweet, string uniqueID, String tweetMessage, string twitterConsumerKey, string twitterConsumerSecret)
        {
            tweetMessage = tweetMessage.Trim();
            // Whatever secret the caller passes is replaced by the configured one.
            twitterConsumerSecret = Constants.TwitterConsumerSecret;
            string sAccessToken = GetTwitterCookieValue("Dorveren_WebParts_Twitter_AccessToken");
            string sAccessTokenSecret = GetTwitterCookieValue("Dorveren_WebParts_Twitter_AccessTokenSecret");
            bool isValid = true;
            Dictionary<string, object> jsonParams = new Dictionary<string, object>();

            // The checks run in order and the first failure wins, so each failing request adds
            // exactly one Status entry and Twitter is never called.
            if (string.IsNullOrEmpty(twitterConsumerKey) || string.IsNullOrEmpty(twitterConsumerSecret))
            {
                jsonParams.Add("Status", "003");//Consumer keys not found
                isValid = false;
            }
            else if (string.IsNullOrEmpty(sAccessToken) || string.IsNullOrEmpty(sAccessTokenSecret))
            {
                jsonParams.Add("Status", "004");//Not Authorized
                isValid = false;
            }
            else if (string.IsNullOrEmpty(tweetMessage))
            {
                jsonParams.Add("Status", "005");//Tweet Message is null or empty
                isValid = false;
            }
            else if (tweetMessage.Length > 140 && !reTweet)
            {
                jsonParams.Add("Status", "006");//Invalid Tweet Message
                isValid = false;
            }

            if (isValid)
            {
                TwitterPush objTwitterPush = new TwitterPush(twitterConsumerKey.Trim(), twitterConsumerSecret.Trim(), sAccessToken, sAccessTokenSecret);
                try
                {
                    RestResponse objResponse = null;
                    // reTweet takes precedence. A non-empty uniqueID without reTweet makes a reply
                    // to that tweet, and otherwise a plain status update is posted.
                    if (reTweet)
                        objResponse = objTwitterPush.UpdateStatusReTweet(uniqueID);
                    else if (!string.IsNullOrEmpty(uniqueID))
                        objResponse = objTwitterPush.UpdateStatusReply(tweetMessage, uniqueID, false);
                    else
                        objResponse = objTwitterPush.UpdateStatus(tweetMessage);

                    // Only HTTP 200 counts as success, and any other status goes to error parsing.
                    if (objResponse != null && objResponse.StatusCode == HttpStatusCode.OK)
                    {
                        jsonParams.Add("Status", "001");//Posting Success
                    }
                    else
                    {
                        string ErrorMessage = string.Empty;

                        try
                        {
                            // The response body is read as XML. If several error elements appear,
                            // the last one's text is kept.
                            XDocument xmlDoc = XDocument.Parse(objResponse.Content);

                            foreach (XElement el in xmlDoc.Descendants().Where(x => x.Name == "error"))
                            {
                                ErrorMessage = el.Value;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogToOperations(ex, "Error on pocessing the response content xml", Constants.TwitterLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                            ErrorMessage = "Sharing is not permissable for this status / Sorry, that page does not exist";
                        }

                        {
                            // Any error text containing "status is a duplicate", in any letter
                            // case, maps to 007 with no Message.
                            if (ErrorMessage.ToLower().Contains("status is a duplicate") || ErrorMessage.ToLower() == "status is a duplicate.")
                            {
                                jsonParams.Add("Status", "007");//Status is duplicate.
                            }
                            else
                            {
                                jsonParams.Add("Status", "002");//Posting Failed
                                jsonParams.Add("Message", ErrorMessage);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Error", Constants.TwitterLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                    jsonParams.Add("Status", "002");//Posting Failed
                    jsonParams.Add("Message", ex.Message);
                }
            }
            // A failed post serializes as, for example, {"Status":"002","Message":"..."}.
            var serializer = new JavaScriptSerializer();
            return serializer.Serialize(jsonParams);
        }

        /// <summary>
        /// A missing cookie yields an empty string, which PostTweet reports as status 004.
        /// </summary>
        private static String GetTwitterCookieValue(String twitterCookieName)
        {
            HttpCookie cookie = System.Web.HttpContext.Current.Request.Cookies[twitterCookieName];
            if (cookie != null)
                return cookie.Value;

            return string.Empty;
        }

    }
}
