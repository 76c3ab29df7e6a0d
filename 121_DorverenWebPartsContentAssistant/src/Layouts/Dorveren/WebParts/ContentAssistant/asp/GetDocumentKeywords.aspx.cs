using System;
using System.Web.UI;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Dorveren.WebParts.ContentAssistant.Classes.Upload;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    /// <summary>
    /// Endpoint page that returns one document's keywords as JSON text written directly into the
    /// response body.
    /// </summary>
    public class GetDocumentKeywords : LayoutsPageBase
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string documentPath = Request["documentPath"];
                string keywordsJson = EditManager.GetDocumentKeywords(documentPath);
                Response.Write(keywordsJson);
            }
            catch (Exception ex)
            {
                // Failures return status 500 with the exception message as plain text, matching
                // the keywords edit endpoint.
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
                Response.StatusCode = 500;
                // Ends the response so only the error text reaches the caller.
                Response.End();
            }
        }
    }
}
