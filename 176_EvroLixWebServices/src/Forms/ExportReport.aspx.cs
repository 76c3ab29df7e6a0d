/*
 * Streams a server-side file to the browser as a download on the page's first load. Page_Load
 * reads fileName, documentName and fileExtension from the query string. It turns the file name
 * into a relative path under the connector's working folder, with special characters stripped. It
 * adapts the download name to the browser type reported by the session's connector, then sets
 * attachment headers and transmits the file. When fileName is empty the download is skipped.
 */
using System;
using System.Web;

namespace EvroLix.WebServices.Forms
{
    /// <summary>
    /// Contains all event procedures for the TORVODEX_onVision_Exporting form.
    /// </summary>
    /// <remarks></remarks>
    public partial class ExportReport : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks do nothing; the download only happens on the initial request.
            if (!IsPostBack)
            {
                string sTargetFile = EvroLix.WebServices.Application.Classes.Util.GetQueryStringValue(Server, Request, "fileName");
                sTargetFile = ModifyFileName(sTargetFile);

                string sDocumentName = EvroLix.WebServices.Application.Classes.Util.GetQueryStringValue(Server, Request, "documentName");
                sDocumentName = ModifyDocumentName(sDocumentName);
                string sFileExtension = EvroLix.WebServices.Application.Classes.Util.GetQueryStringValue(Server, Request, "fileExtension");

                // ModifyFileName returns a null or empty name unchanged, so this check is what
                // skips the download for it.
                if (sTargetFile != null && sTargetFile.Trim().Length > 0)
                {
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "utf-8";
                    // The extension is taken from the query string as given, while the name part
                    // has been adapted per browser.
                    Response.AddHeader("Content-Disposition", "attachment; filename=" + sDocumentName + "." + sFileExtension);
                    Response.ContentType = "application/download";
                    Response.TransmitFile(sTargetFile);
                    // Ending the response stops further page processing, so no page markup follows
                    // the file bytes.
                    Response.End();
                }
            }
        }

        private string GetQueryStringValue(string SearchString)
        {
            try
            {
                // Returns the URL-decoded value of the named query string key.
                return Server.UrlDecode(Request.QueryString.Get(SearchString));
            }
            catch (Exception ex)
            {
                // The exception is logged before being rethrown to the caller.
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        private string ModifyFileName(string FileName)
        {
            string strFileName = FileName;
            if (string.IsNullOrEmpty(strFileName))
            {
                return strFileName;
            }

            // The last four characters are taken as the extension. For "docs/My Report.pdf", the
            // slash is at 4 and the name part is Substring(5, 10) = "My Report.". ReplaceSomeChars
            // makes that "My+Report", giving "../<working folder>/My+Report.pdf". Names shorter
            // than four characters make Substring throw.
            int nlastPosition = strFileName.LastIndexOf("/");
            string sFirstPart = "../" + TORVODEXConnector.Const_WorkingFolder + "/";
            string sFileExtension = strFileName.Substring(strFileName.Length - 4);
            string sLastPart = strFileName.Substring(nlastPosition + 1, strFileName.Length - nlastPosition - 4);
            sLastPart = ReplaceSomeChars(sLastPart);
            strFileName = sFirstPart + sLastPart + sFileExtension;
            return strFileName;
        }

        private string ModifyDocumentName(string DocumentName)
        {
            string strModifiedDocumentName = DocumentName;
            TORVODEXConnector mc = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
            // Internet Explorer user agents get a URL-encoded download name.
            if (mc.BrowserType(Request.ServerVariables).StartsWith("MSIE"))
            {
                // Encode the filename, so that we avoid problems
                // with the charset when saving the file, see ticket 49348:
                strModifiedDocumentName = System.Web.HttpUtility.UrlEncode(strModifiedDocumentName);
            }
            // For browser types containing "NS;", spaces become plus signs.
            if (mc.BrowserType(Request.ServerVariables).IndexOf("NS;") > -1)
            {
                strModifiedDocumentName = strModifiedDocumentName.Replace(" ", "+");
            }
            return strModifiedDocumentName;
        }

        private string ReplaceSomeChars(string s)
        {
            string strS = s;
            // Spaces become "+", "²" and "³" become digits, and every other listed symbol is
            // removed.
            strS = strS.Replace(" ", "+").Replace("§", "").Replace("$", "").Replace("%", "").Replace("&", "").Replace(";", "");
            strS = strS.Replace(",", "").Replace(".", "").Replace("#", "").Replace("'", "").Replace("*", "").Replace("ß", "");
            strS = strS.Replace("@", "").Replace("€", "").Replace("²", "2").Replace("³", "3").Replace("{", "").Replace("}", "");
            strS = strS.Replace("[", "").Replace("]", "").Replace("´", "").Replace("`", "");
            strS = strS.Replace("|", "").Replace("µ", "").Replace("~", "").Replace("°", "").Replace("^", "");
            return strS;
        }
    }
}
