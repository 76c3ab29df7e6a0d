/*
 * Answers a business-context search request with plain-text JSON, passing along a
 * keyword-to-document map built from the upload cookies that UploadTab writes. Any failure is
 * returned as the exception message with status 500.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Search;

namespace Dorveren.WebParts.ContentAssistant
{
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint;

    public class ContentTab : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Request[...] looks in the query string, form, cookies and server variables; a
                // missing value makes ToString throw, which ends in the 500 response below.
                string dorverenBusinessContextJson = Request["dorverenBusinessContextJsonReceived"].ToString();
                // Convert.ToInt32 returns 0 for a missing value.
                int numberOfSearchResults = Convert.ToInt32(Request["numberOfSearchResults"]);
                NameValueCollection nvc = new NameValueCollection();

                IEnumerable<string> uploadCookies = Request.Cookies.AllKeys.Where(cookieName => cookieName.StartsWith(ContentConstants.CookiePrefix));

                foreach (string cookieName in uploadCookies)
                {
                    HttpCookie cookie = Request.Cookies[cookieName];
                    string key = Server.UrlDecode(cookie.Values[ContentConstants.DocumentUrl]);
                    string metadataCookie = Server.UrlDecode(cookie.Values[ContentConstants.MetaData]);
                    // With StringSplitOptions.None empty parts are kept, so an empty metadata
                    // value yields one empty keyword.
                    string[] keywords = metadataCookie.Split(new[] { ContentConstants.CookieEntityTypeSeparator }, StringSplitOptions.None);
                    foreach(string keyword in keywords)
                        nvc.Add(keyword, key);
                }
                string jsonResults = ContentSearchManager.ExecuteDorverenBusinessContextQuery(dorverenBusinessContextJson, numberOfSearchResults, nvc);
                Response.ContentType = "text/plain";
                Response.Write(jsonResults);
            }
            catch (Exception ex)
            {
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
                // The status is set after the message is written; the body is the bare exception
                // message, not JSON.
                Response.StatusCode = 500;
            }
        }
    }
}
