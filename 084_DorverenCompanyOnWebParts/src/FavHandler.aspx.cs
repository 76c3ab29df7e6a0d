/*
 * Serves a SharePoint layouts page as a plain-text endpoint: the RequestType query value chooses
 * to read favorites as JSON, save one, or delete, each done by ShortcutModel. Edit and Delete
 * first check the form digest and take their payload from backendRequest, and any exception's
 * message becomes the response instead.
 */
using System;
using System.Web;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.CompanyOn.WebParts
{
    public class FavHandler : LayoutsPageBase
    {
        /// <summary>
        /// Page Load event
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                //Create info object
                ShortcutModel model = new ShortcutModel();

                // A missing or unknown value matches no case, so nothing is written.
                string RequestType = Request.QueryString["RequestType"];
                string content = string.Empty;

                switch (RequestType)
                {
                    case "GetFavorites":
                    string tmp = model.GetFavoritesJson();
                    Response.ContentType = "text/plain";
                    Response.Write(tmp);
                    break;

                    case "Edit":
                    // Throws on a missing or invalid digest, so the catch answers before anything
                    // is saved.
                    SPUtility.ValidateFormDigest();
                    // This indexer searches query string, form, cookies and server variables
                    // alike.
                    string editRequest = Request["backendRequest"];
                    content = model.SaveFavorite(editRequest);
                    Response.ContentType = "text/plain";
                    Response.Write(content);
                    break;

                    case "Delete":
                    SPUtility.ValidateFormDigest();
                    string DeleteRequest = Request["backendRequest"];
                    content = model.DeleteFavorites(DeleteRequest);
                    Response.ContentType = "text/plain";
                    Response.Write(content);
                    break;
                }
            }
            catch (Exception exp)
            {
                // Errors come back as message text, shaped like a successful reply.
                Response.ContentType = "text/plain";
                Response.Write(exp.Message);
            }
        }
    }
}
