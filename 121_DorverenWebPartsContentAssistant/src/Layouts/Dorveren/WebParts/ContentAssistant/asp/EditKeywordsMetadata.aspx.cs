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
    /// Endpoint page that applies edited keywords to one document and writes the plain result
    /// string from EditManager straight into the response body.
    /// </summary>
    public class EditKeywordsMetadata : LayoutsPageBase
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
                string editedKeywordsJson = Request["editedKeywordsJson"];
                string result = EditManager.EditKeywordsMetadata(documentPath, editedKeywordsJson);
                Response.Write(result);
            }
            catch (Exception ex)
            {
                // Any failure is reported as its bare message with status 500, so client script
                // can tell success from error by status alone.
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
                Response.StatusCode = 500;
                // Ends the response here so no page markup is appended after the error text.
                Response.End();
            }
        }
    }
}
