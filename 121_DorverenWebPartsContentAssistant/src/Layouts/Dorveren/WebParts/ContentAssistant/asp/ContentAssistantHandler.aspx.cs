/*
 * Runs a keyword search for the query-string term and returns the results wrapped as {"results":
 * ...} in plain text. Documents whose upload cookie name contains the term are excluded from the
 * search. Errors return the exception message with status 500 and end the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using Microsoft.SharePoint;
    using Microsoft.Office.Server.Search.Query;
    using global::Dorveren.CompanyOn.Core;
    using System.Xml.Serialization;
    using global::Dorveren.WebParts.ContentAssistant.Classes.Core;
    using global::Dorveren.WebParts.ContentAssistant.Classes.Models;
    using global::Dorveren.WebParts.ContentAssistant.Classes.Search;

    public class ContentAssistant : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing SearchString makes ToString throw, which lands in the 500 branch.
                string stringToBeSearched = Request.QueryString["SearchString"].ToString();
                int noOfResults = Convert.ToInt32(Request.QueryString["NumberOfSearchResults"]);
                HashSet<string> urlExclusionList = new HashSet<string>();

                IEnumerable<string> uploadCookies = Request.Cookies.AllKeys.Where(cookieName => cookieName.StartsWith(ContentConstants.CookiePrefix));
                foreach (string cookieName in uploadCookies)
                {
                    // Upload cookie names are URL-encoded by UploadTab from the prefix, a
                    // timestamp and the file name, so the match below runs against that decoded
                    // name, not against the stored keywords.
                    string key = Server.UrlDecode(cookieName);

                    // Both sides are lower-cased, so the match ignores case; searching "report"
                    // matches a cookie whose name contains "Report.docx".
                    if (key.ToLower().Contains(stringToBeSearched.ToLower()))
                    {
                        HttpCookie cookie = Request.Cookies[cookieName];

                        // The set ignores duplicate URLs, so two matching cookies for the same
                        // document add one entry.
                        urlExclusionList.Add(Server.UrlDecode(cookie.Values[ContentConstants.DocumentUrl]));
                    }
                }
                string jsonResults = ContentSearchManager.ExecuteKeyWordQuery(stringToBeSearched, noOfResults, urlExclusionList);
                Response.ContentType = "text/plain";
                // Whatever the query returns is placed as the value of a single "results"
                // property.
                jsonResults = "{\"results\":" + jsonResults + "}";
                Response.Write(jsonResults);
            }
            catch (Exception ex)
            {
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
                Response.StatusCode = 500;
                // Response.End stops the rest of page processing once the error body is written.
                Response.End();
            }
        }
    }
}
