/*
 * Serves a SharePoint layouts page that writes a header auth token from LanguageTranslator to the
 * response as plain text, or the exception's message if anything in that path throws.
 */
using System;
using System.Web;
using System.Runtime.Serialization.Json;

using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.CompanyOn.WebParts
{
    public class LangTransHandler : LayoutsPageBase 
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                LanguageTranslator objJSonHandler = new LanguageTranslator();
                string strAuthToken = objJSonHandler.GetHeaderAuthToken();
                this.Response.ContentType = "text/plain";
                this.Response.Write(strAuthToken);
            }
            catch (Exception ex)
            {
                // Errors return the same content type, so a caller gets plain text either way and
                // cannot tell a token from an error by type.
                this.Response.ContentType = "text/plain";
                this.Response.Write(ex.Message);
            }
        }
    }
}
