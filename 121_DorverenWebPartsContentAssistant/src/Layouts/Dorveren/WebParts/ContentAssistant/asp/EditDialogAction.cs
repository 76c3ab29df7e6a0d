/*
 * Page whose Page_Load is empty, so no server-side work runs when it loads.
 */
using Dorveren.WebParts.ContentAssistant.Classes.Search;
using System;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class EditDialogAction : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
