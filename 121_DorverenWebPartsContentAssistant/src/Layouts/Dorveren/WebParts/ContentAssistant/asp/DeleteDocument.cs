/*
 * Deletes the document at the requested documentPath through DeleteManager and writes back
 * whatever that call returns. A failure returns "Error:" plus the message with status 500.
 */
using Dorveren.WebParts.ContentAssistant.Classes.Upload;
using System;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class DeleteDocument : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var documentPath = Page.Request["documentPath"];
                var ret = DeleteManager.DeleteDocument(documentPath);
                Page.Response.Write(ret);
            }
            catch (Exception exception)
            {
                Page.Response.ContentType = "text/plain";
                Page.Response.Write("Error:" + exception.Message);
                Page.Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
                // Ends the response so nothing more is appended after the error text.
                Page.Response.End();
            }
        }
    }
}
