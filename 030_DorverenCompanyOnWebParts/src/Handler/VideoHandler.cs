/*
 * Serves the video list to the client as JSON through a layouts page. Page_Load reads the "op"
 * query value and picks a path: "fetchAll" builds a CAML query ordered by title, and "search" adds
 * a Title-contains filter. Both paths pass the query to ProcessRequest, which reads the library in
 * the root web, skips checked-out files and serializes the rest. The row limit is resolved once in
 * the constructor and reused by every query.
 */
using System;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Administration;
using System.Collections;
using System.Web.Script.Serialization;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.WebParts.Classes;
using System.Web;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts.Handler
{
    public class VideoHandler : LayoutsPageBase
    {
        /// <summary>
        /// This must equal Constants.TellaVexLibraryName, because ProcessRequest opens the library
        /// by this title.
        /// </summary>
        private const string LIBRARY_NAME = "TellaVex Library";

        #region << Intitializer >>
        /// <summary>
        /// Falls back to 50 when the stored setting is empty, equals "0", or its lookup throws. For
        /// example, a missing property gives an empty value and so a limit of 50.
        /// </summary>
        public VideoHandler()
        {
            try
            {

                rowLimit = Dorveren.CompanyOn.WebParts.Classes.Constants.MaxRowLimit;
                if (string.IsNullOrEmpty(rowLimit) || rowLimit.Equals("0"))
                {
                    rowLimit = "50";

                }
            }
            catch
            {
                rowLimit = "50";
            }
        }


        #endregion

        /// <summary>
        /// The limit is kept as text and converted to an unsigned number on each query.
        /// </summary>
        private string rowLimit;
        #region Page Load

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // If "op" is absent, the ToString call throws, and the catch below writes the
                // exception message as the response.
                String callString = Request.QueryString["op"].ToString();
                string responseData = string.Empty;
                // Any other "op" value leaves responseData empty, so an empty body is written.
                switch (callString)
                {
                    case "fetchAll":
                        {
                            responseData = FetchAllData();
                            break;
                        }
                    case "search":
                        {
                            string searchParam = Request.QueryString["searchParam"].ToString();
                            responseData = SearchData(searchParam);
                            break;
                        }
                }

                // The JSON array is sent with a plain-text content type.
                Response.ContentType = "text/plain";

                Response.Write(responseData);

            }
            catch (Exception ex)
            {
                // The error message is written with the same content type, so the client receives
                // text instead of a JSON array.
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
            }
        }

        #endregion

        #region Data Retrieval

        /// <summary>
        /// The search term goes through SecurityElement.Escape before it is placed in the CAML, so
        /// characters such as &amp; and &lt; cannot break the XML. For example, "a&amp;b" becomes
        /// "a&amp;amp;b". On an exception, the error is traced and an empty string is returned.
        /// </summary>
        private string SearchData(string paramData)
        {
            string responseString = string.Empty;
            try
            {
                StringBuilder strBuild = new StringBuilder();
                strBuild.Append("   <OrderBy>");
                strBuild.Append("      <FieldRef Name=\"Title\" />");
                strBuild.Append("   </OrderBy>");
                strBuild.Append("    <Where>");
                strBuild.Append("        <Contains>");
                strBuild.Append("            <FieldRef Name='Title' />");
                strBuild.Append("            <Value Type='Text'>" + System.Security.SecurityElement.Escape(paramData) + "</Value>");
                strBuild.Append("        </Contains>");
                strBuild.Append("    </Where>");

                responseString = ProcessRequest(strBuild.ToString());
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(ex, "Error searching/fetching data from document library", Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return responseString;
        }

        /// <summary>
        /// Fetches up to the row limit of items ordered by title, with no filter. Failures yield an
        /// empty string.
        /// </summary>
        private string FetchAllData()
        {
            string responseString = string.Empty;
            try
            {
                StringBuilder strBuild = new StringBuilder();
                strBuild.Append("    <OrderBy>");
                strBuild.Append("        <FieldRef Name=\"Title\" />");
                strBuild.Append("    </OrderBy>");

                responseString = ProcessRequest(strBuild.ToString());
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(ex, "Error fetching data from document library", Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return responseString;
        }


        /// <summary>
        /// Queries the root web's library with recursive scope, so files in subfolders are
        /// included. Only Name, ServerUrl and Title are requested. SrNo counts only the items
        /// actually added: if A is checked in, B is checked out and C is checked in, then A gets 1
        /// and C gets 2.
        /// </summary>
        private string ProcessRequest(string camlSearch)
        {
            string responseString = string.Empty;

            JavaScriptSerializer fastJSON = new JavaScriptSerializer();

            SPQuery qry = new SPQuery();
            SPListItemCollection listItems = null;

            SPContext siteContext = SPContext.Current;
            SPWeb siteWeb = siteContext.Site.RootWeb;
            // The list is opened by title in the root web of the current site. Exceptions from
            // here on reach the caller's catch, which returns an empty string.
            SPList mediaLibrary = siteWeb.Lists[LIBRARY_NAME];

            StringBuilder sbFields = new StringBuilder();
            sbFields.Append("<FieldRef Name=\"Name\" />");
            sbFields.Append("<FieldRef Name=\"ServerUrl\" />");
            sbFields.Append("<FieldRef Name=\"Title\" />");

            qry.Query = camlSearch;
            // A setting that is not a non-negative whole number makes this conversion throw, and
            // the whole request then returns empty.
            qry.RowLimit =Convert.ToUInt32(rowLimit.ToString());
            qry.ViewFields = sbFields.ToString();
            qry.ViewAttributes = "Scope=\"Recursive\"";


            listItems = mediaLibrary.GetItems(qry);

            ArrayList arrMediaElements = new ArrayList();

            int SrNo = 1;
            foreach (SPListItem item in listItems)
            {
                // Files checked out to anyone are left out of the response.
                if (item.File.CheckOutType == SPFile.SPCheckOutType.None)
                {
                    try
                    {
                        DorverenMediaElements infMedia = new VideoHandler.DorverenMediaElements();

                        //Generic Fields
                        object colVideoName = item["Name"];
                        object colTitle = item["Title"];
                        object colServerUrl = null;
                        colServerUrl = item["ServerUrl"];

                        //Set the properties for the media element
                        infMedia.VideoName = colVideoName == null ? string.Empty : colVideoName.ToString();
                        infMedia.Title = colTitle == null? string.Empty : colTitle.ToString();
                        // If ServerUrl is null this line throws. The item is then skipped and,
                        // because SrNo is incremented only after Add, it does not use up a number.
                        infMedia.VideoURL = new Uri(colServerUrl.ToString(), UriKind.RelativeOrAbsolute);

                        infMedia.SrNo = SrNo;

                        arrMediaElements.Add(infMedia);
                        SrNo++;
                    }
                    catch (Exception ex)
                    {
                        Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(ex, "Error reading the contents of SPListItemCollection", Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }


            }


            // Module, Click2View and Rating are never set here, so they serialize as null.
            responseString = fastJSON.Serialize(arrMediaElements);



            return responseString;
        }


        #endregion

        #region Supporting Classes

        /// <summary>
        /// Defines the shape of each JSON element returned to the client. Only SrNo, VideoName,
        /// VideoURL and Title are filled in by ProcessRequest.
        /// </summary>
        public class DorverenMediaElements
        {
            public int SrNo { get; set; }
            public string Module { get; set; }
            public string VideoName { get; set; }
            public string Click2View { get; set; }
            public Uri VideoURL { get; set; }
            public string Title { get; set; }
            public string Rating { get; set; }
        }

        #endregion
    }
}
