/*
 * Returns the version history of the requested document as JSON. SPOperations.GetDocumentVersions
 * supplies a list of VersionInformation objects, which JavaScriptSerializer turns into a JSON
 * array written as the body. Any failure writes the bare exception message as plain text with
 * status 500 and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.WebParts.ContentAssistant.Classes.Core;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class DocumentVersionsHandler : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var documentUrl = Page.Request["documentUrl"];
                List<VersionInformation> versions = SPOperations.GetDocumentVersions(documentUrl);
                JavaScriptSerializer ser = new JavaScriptSerializer();
                // For example, two versions become a JSON array of two objects, one per
                // VersionInformation with its public properties.
                string json = ser.Serialize(versions);
                Page.Response.Write(json);
            }
            catch (Exception exception)
            {
                Page.Response.ContentType = "text/plain";
                Page.Response.Write(exception.Message);
                Page.Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
                Page.Response.End();
            }
        }
    }
}
