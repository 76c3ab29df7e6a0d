/*
 * Shows, for one person chosen in a people picker, the permissions they hold on Content Assistant
 * document libraries, one grid row per permission. The first request fills the library dropdown
 * with "All Libraries" followed by each library that has a policy ID, and when the "name" query
 * value matches one it preselects it and fills the grid at once. The OK button requires exactly
 * one resolved person, then builds rows for the chosen library or for all libraries.
 * PopulateLibGrid marks the last row of each library, and DocLibs_RowDataBound turns that marker
 * into a bottom border and hides the policy column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class LibraryUsers : LayoutsPageBase
    {
        protected Literal litSite;
        protected Literal luSite;
        protected Literal litDoclib;
        protected DropDownList ddlLibs;
        protected Literal litUserGroup;
        protected PeopleEditor peUser;
        protected Literal errorMessage;
        protected Button ok;
        protected Button close;
        protected GridView docLibs;
        protected UIVersionedContent UIVersionedContent1;
        protected SiteMapPath ContentMap;
        protected UIVersionedContent UIVersionedContent2;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postback the dropdown keeps its items from view
            // state and the buttons rebuild the grid.
            if (!Page.IsPostBack)
            {
                errorMessage.Text = string.Empty;
                string libName = Request.QueryString["name"];

                luSite.Text = SPOperations.SiteUrl();

                object missingValue = new object();
                litSite.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Site", "Dorveren.ContentAssistant", "Site", missingValue);
                litDoclib.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibrary", "Dorveren.ContentAssistant", "Document Library", missingValue);
                litUserGroup.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_User", "Dorveren.ContentAssistant", "User", missingValue);

                ok.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_OkButton", "Dorveren.ContentAssistant", "OK", missingValue);
                close.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_CloseButton", "Dorveren.ContentAssistant", "Close", missingValue);

                // "All Libraries" sits at index 0, which BtnOK_Click treats as a request for every
                // library.
                ddlLibs.Items.Clear();
                ddlLibs.Items.Add(ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_AllLibraries", "Dorveren.ContentAssistant", "All Libraries", missingValue));

                List<Library> lstLibraries = SPOperations.GetLibraries(1, 1);
                int count = 1;
                foreach (Library library in lstLibraries)
                {
                    // Libraries without a policy ID are left out of the dropdown.
                    if (!string.IsNullOrEmpty(library.PolicyID))
                    {
                        ListItem li = new ListItem(library.LibName, library.LibID);
                        ddlLibs.Items.Add(li);

                        // Example: libraries A and C have policy IDs and B has none, and the query
                        // name is C; A goes to index 1, B is skipped, so count is 2 when C is
                        // added at index 2.
                        if (library.LibName == libName)
                        {
                            ddlLibs.SelectedIndex = count;

                            // On first load the grid is bound only when a library matches the
                            // query name; otherwise it stays empty until OK is clicked.
                            DataTable libraryTable = CreateHeader();

                            PopulateLibGrid(library, libraryTable);

                            DisplayGrid(libraryTable);
                        }

                        // The counter rises only for listed libraries, so SelectedIndex matches
                        // the dropdown position.
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the header.
        /// </summary>
        /// <returns>DataTable</returns>
        private DataTable CreateHeader()
        {
            // PolicyID is column 0, which DocLibs_RowDataBound hides, and DocumentLibrary is
            // column 1, where it looks for the last-row marker.
            return new DataTable { Columns = { { "PolicyID", typeof(string) }, { "DocumentLibrary", typeof(string) }, { "Permissions", typeof(string) } } };
        }

        /// <summary>
        /// Populates the lib grid.
        /// </summary>
        /// <param name="lib">The lib.</param>
        /// <param name="libraryTable">The library table.</param>
        private void PopulateLibGrid(Library lib, DataTable libraryTable)
        {
            // A null library adds no rows; BtnOK_Click relies on this to bind an empty table and
            // clear earlier results.
            if (lib != null)
            {
                DataRow row;
                // Each returned permission string becomes a row, so a library with no permissions
                // for the user adds nothing.
                List<string> permissions = SPOperations.UserPermissions(lib.LibID, this.peUser);
                bool first = true;
                for (int x = 0; x < permissions.Count; x++)
                {
                    string item = permissions[x];
                    row = libraryTable.NewRow();
                    row["PolicyID"] = lib.PolicyID;
                    // Only the first row carries the library name, so a library's rows read as a
                    // group and middle rows leave the column unset; permissions Read, Write and
                    // Full give "Lib", unset and "&nbsp;&nbsp;".
                    if (first)
                    {
                        first = false;
                        row["DocumentLibrary"] = lib.LibName;
                    }

                    // The last row gets a non-breaking-space marker that DocLibs_RowDataBound uses
                    // to draw the closing line; with a single permission it follows the library
                    // name.
                    if (x == permissions.Count - 1)
                    {
                        row["DocumentLibrary"] = (x == 0 ? lib.LibName : string.Empty) + "&nbsp;&nbsp;";
                    }

                    row["Permissions"] = item;
                    libraryTable.Rows.Add(row);

                }
            }
        }

        /// <summary>
        /// Displays the grid.
        /// </summary>
        /// <param name="libraryTable">The library table.</param>
        private void DisplayGrid(DataTable libraryTable)
        {
            object missingKey = new object();
            // The grid's second and third column headers are localized here on every bind.
            docLibs.Columns[1].HeaderText = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibrary", "Dorveren.ContentAssistant", "Document Library", missingKey);
            docLibs.Columns[2].HeaderText = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Permissions", "Dorveren.ContentAssistant", "Permissions", missingKey);

            docLibs.DataSource = libraryTable;
            docLibs.DataBind();
        }

        /// <summary>
        /// Docs the libs_ row data bound.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.GridViewRowEventArgs"/> instance containing the event data.</param>
        public void DocLibs_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Hidden for every row type, header included, so the policy ID column never shows.
            e.Row.Cells[0].Visible =  false;

            switch (e.Row.RowType)
            {
                case DataControlRowType.Header:
                    e.Row.CssClass = "topGridLine";
                    break;

                case DataControlRowType.DataRow:
                    var rowView = (System.Data.DataRowView)e.Row.DataItem;
                    // Index 1 is DocumentLibrary; its marker identifies the last row of a library,
                    // which gets the closing line.
                    if (rowView.Row.ItemArray.ElementAt(1).ToString().EndsWith("&nbsp;&nbsp;"))
                    {
                        e.Row.CssClass = "bottomGridLine";
                    }

                    break;
            }
        }

        /// <summary>
        /// Handles the Click event of the BtnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void BtnOK_Click(object sender, EventArgs e)
        {
            errorMessage.Text = string.Empty;
            DataTable libraryTable = CreateHeader();

            // Binding an empty table first clears the grid, so a validation failure below shows no
            // stale rows.
            PopulateLibGrid(null, libraryTable);

            DisplayGrid(libraryTable);

            // Exactly one resolved entity is required; zero and more than one each return with
            // their own message.
            if (peUser.ResolvedEntities.Count == 0)
            {
                errorMessage.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_NoSelection", "Dorveren.ContentAssistant", "A user name or ID must be entered", new object());

                return;
            }

            if (peUser.ResolvedEntities.Count > 1)
            {
                errorMessage.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_PeoplePicker_Pick1UserError", "Dorveren.ContentAssistant", "You are only allowed to enter one item");
                return;
            }

            List<Library> lstLibraries = SPOperations.GetLibraries(1, 1);
            if (ddlLibs.SelectedIndex == 0)
            {
                // Unlike the dropdown, this loops over every returned library, including those
                // without a policy ID.
                foreach (Library lib in lstLibraries)
                {
                    PopulateLibGrid(lib, libraryTable);
                }

                DisplayGrid(libraryTable);

                // Rows counts the data rows just bound, so it is 0 when the user has no permission
                // in any library.
                if (docLibs.Rows.Count == 0)
                {
                    errorMessage.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_NoRecordFound", "Dorveren.ContentAssistant", "No record found", new object());
                }

                return;
            }

            // The library is matched by display name, taking the first match; if none matches,
            // pLib is null, no rows are added and "No record found" is shown.
            Library pLib = lstLibraries.Find(l => l.LibName == ddlLibs.SelectedItem.Text);

            PopulateLibGrid(pLib, libraryTable);

            DisplayGrid(libraryTable);

            if (docLibs.Rows.Count == 0)
            {
                errorMessage.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_NoRecordFound", "Dorveren.ContentAssistant", "No record found", new object());
            }
        }

        /// <summary>
        /// Handles the Click event of the BtnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void BtnClose_Click(object sender, EventArgs e)
        {
            // Writes what SPOperations.CommitDialog returns for a "cancel" result straight into
            // the response.
            Response.Write(SPOperations.CommitDialog("cancel", string.Empty));
        }
    }
}
