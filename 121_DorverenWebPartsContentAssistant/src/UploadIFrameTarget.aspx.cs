/*
 * Sets the localized "add files" label on the iframe page that receives uploads, shortening long
 * text and keeping the full text as a tooltip.
 */
using System;
using System.Linq;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ContentAssistant
{
    /// <summary>
    /// Acts as target for the upload control for uploading documents to blob from inside iframe
    /// </summary>
    public class UploadIFrameTarget : LayoutsPageBase
    {
        protected HtmlGenericControl AddFilesLabel;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            string label = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Attribute_AddFile", "Dorveren.ContentAssistant", "Add or Drag Files:");
            // A label longer than 25 characters shows its first 25 followed by "...", with the
            // full text in the title attribute; a 30-character label shows 25 characters plus
            // "...".
            if (label.Length > 25)
            {
                AddFilesLabel.Attributes["title"] = label;
                AddFilesLabel.InnerText = label.Substring(0, 25) + "...";
            }
            else
                AddFilesLabel.InnerText = label;
        }
    }
}
