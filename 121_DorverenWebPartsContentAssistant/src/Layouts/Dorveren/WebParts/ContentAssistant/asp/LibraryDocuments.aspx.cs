using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    /// <summary>
    /// Admin page: pick a library, then one of its documents, then list every version of that
    /// document in a repeater.
    /// </summary>
    public class LibraryDocuments : LayoutsPageBase
    {
        protected Literal litLibraries;
        protected DropDownList ddlLibraries;
        protected Literal litDocuments;
        protected DropDownList ddlDocs;
        protected Button btnVersions;
        protected Repeater libDocs;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the list only on the first request keeps a postback from appending a second
            // copy of the libraries.
            if (!IsPostBack)
            {
                litLibraries.Text = "Content Assistant Libraries";
                litDocuments.Text = "Library Documents";

                List<Library> lstLibraries = SPOperations.GetLibraries(1, 1);

                // Placeholder at index 0 carries no library id, so picking it yields no real
                // library.
                ddlLibraries.Items.Add("Select library...");

                foreach (Library lib in lstLibraries)
                {
                    ListItem li = new ListItem(lib.LibName, lib.LibID);
                    ddlLibraries.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// Handles the ItemDataBound event of the LibDocs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.RepeaterItemEventArgs"/> instance containing the event data.</param>
        protected void LibDocs_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no DataItem, so only data rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DocumentVersion dv = e.Item.DataItem as DocumentVersion;

                Literal litDocument = (Literal)e.Item.FindControl("litDocument");
                Literal litModBy = (Literal)e.Item.FindControl("litModBy");
                Literal litModOn = (Literal)e.Item.FindControl("litModOn");
                Literal litVersion = (Literal)e.Item.FindControl("litVersion");
                Literal litSize = (Literal)e.Item.FindControl("litSize");
                Literal litLevel = (Literal)e.Item.FindControl("litLevel");
                HtmlTableCell tdDocument = (HtmlTableCell)e.Item.FindControl("tdDocument");

                // The document name is shown only on the current version's row, so older versions
                // appear grouped beneath it.
                litDocument.Text = dv.IsCurrentVersion ? dv.DocName : string.Empty;
                litModBy.Text = dv.UserName;
                litModOn.Text = dv.Created.ToString();
                litVersion.Text = dv.VersionLabel;
                // Sizes are whole kilobytes by integer division; 2047 bytes shows "1K", anything
                // under 1024 shows "<1K".
                litSize.Text = dv.FileSize < 1024 ? "<1K" : string.Format("{0}K", dv.FileSize / 1024);
                litLevel.Text = dv.DocLevel;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the DdlLibraries control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void DdlLibraries_SelectedIndexChanged(object sender, EventArgs e)
        {
            string id = ddlLibraries.SelectedItem.Value;
            Dictionary<string, int> lstDocs = SPOperations.GetLibraryDocuments(id);

            // The list is cleared first, so it holds only the selected library's documents.
            ddlDocs.Items.Clear();
            foreach (string key in lstDocs.Keys)
            {
                // The item id is kept as text in the option value and parsed back to an int when
                // versions are requested.
                ListItem li = new ListItem(key, lstDocs[key].ToString());
                ddlDocs.Items.Add(li);
            }
        }

        /// <summary>
        /// Handles the Click event of the BtnVersions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void BtnVersions_Click(object sender, EventArgs e)
        {
            // The selected value must be a numeric item id; a non-numeric value makes int.Parse
            // throw.
            int itemId = int.Parse(ddlDocs.SelectedItem.Value);
            libDocs.DataSource = SPOperations.GetDocumentVersions(ddlLibraries.SelectedItem.Value, itemId);
            libDocs.DataBind();
        }
    }
}
