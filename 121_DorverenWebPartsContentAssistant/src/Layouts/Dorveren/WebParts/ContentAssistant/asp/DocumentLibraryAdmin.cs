/*
 * Administration page for the document libraries of the Content Assistant site. On first load it
 * fills localized labels and builds a DataTable with one row per document library. That table is
 * bound to the docLibAdmin grid, whose rows carry hidden GUID cells and versioning controls.
 * Saving walks the grid rows whose chkStatus box is checked. For each, it adds the Keywords site
 * column and a view when they are missing, and syncs versioning and the version limit from that
 * row's controls. It then rebinds the grid so it shows the new state. Errors in loading or saving
 * are localized, shown in litError and logged.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.UserSecurity;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class DocumentLibraryAdmin : LayoutsPageBase
    {
        /// <summary>
        /// Rebuilt on every LoadDataIntoGrid call; ClearGrid empties it when loading fails.
        /// </summary>
        private DataTable libraryTable;

        protected Literal litPageTitle;
        protected Literal litSiteCollectionSection;
        protected Literal litSiteCollectionSectionDescription;
        protected Literal litContentSite;
        protected Literal litSectionHeader;
        protected Literal litSectionDescription;
        protected GridView docLibAdmin;
        protected Literal litConfirm;
        protected Literal litError;
        protected Button btnSave;
        protected UIVersionedContent UIVersionedContent1;
        protected SiteMapPath ContentMap;
        protected UIVersionedContent UIVersionedContent2;

        /// <summary>
        /// Saves first, then reloads, so the grid shows the libraries' state after the changes.
        /// </summary>
        public void BtnSave_Click(object sender, System.EventArgs e)
        {
            this.SaveData();
            this.LoadDataIntoGrid();
        }

        /// <summary>
        /// Hides the SiteGuid and DocumentLibraryGuid cells in every row, header included; SaveData
        /// still reads the library GUID from Cells[1], so it relies on the grid columns following
        /// the table's column order.
        /// </summary>
        public void GrdKeywordsAdmin_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            e.Row.Cells[0].Visible = false;
            e.Row.Cells[1].Visible = false;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DropDownList ddlVersions = (DropDownList)e.Row.FindControl("ddlVersions");
                DataRowView drv = (DataRowView)e.Row.DataItem;
                string VersioningEnabled = drv["VersioningEnabled"].ToString();

                // VersioningEnabled is a bool column, so its text is "True" or "False"; for
                // example, versioning on with a limit of 5 selects "5", while versioning off
                // selects the default "10".
                if (VersioningEnabled == "True")
                {
                    ddlVersions.Text = drv["VersionsToKeep"].ToString();
                }
                else
                {
                    ddlVersions.Text = "10";
                }

                CheckBox chkVersioning = e.Row.FindControl("chkVersioning") as CheckBox;
                // The version dropdown is usable only while the row's versioning checkbox is
                // checked at bind time.
                ddlVersions.Enabled = chkVersioning.Checked;

                // Passes both client IDs to the client-side DropdownStatus handler, so the
                // dropdown can be toggled in the browser without a postback.
                chkVersioning.Attributes.Add("onClick", "DropdownStatus('" + chkVersioning.ClientID + "','" + ddlVersions.ClientID + "');");

            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; after a save, BtnSave_Click reloads the grid itself.
            if (!Page.IsPostBack)
            {
                GetExternalizedStrings();
                this.litContentSite.Text = SPOperations.SiteUrl();
                this.LoadDataIntoGrid();
            }
        }

        /// <summary>
        /// Summary - Loads the document libraries of the Content Assistant site into the grid
        /// 
        /// </summary>
        private void LoadDataIntoGrid()
        {
            this.libraryTable = new DataTable();

            this.libraryTable.Columns.Add("SiteGuid", typeof(string));
            this.libraryTable.Columns.Add("DocumentLibraryGuid", typeof(string));
            this.libraryTable.Columns.Add("DocumentLibrary", typeof(string));
            this.libraryTable.Columns.Add("KeywordsColumnEnabled", typeof(bool));
            this.libraryTable.Columns.Add("VersioningEnabled", typeof(bool));
            this.libraryTable.Columns.Add("VersionsToKeep", typeof(string));

            DataRow dr;

            try
            {
                // OpenWeb returns a new SPWeb that must be disposed, hence the using block; the
                // same pattern appears in SaveData.
                using (SPWeb siteAssistSite = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    foreach (SPList list in siteAssistSite.Lists)
                    {
                        // Only document libraries get a row; other list types are skipped.
                        if (list.BaseTemplate == Microsoft.SharePoint.SPListTemplateType.DocumentLibrary)
                        {
                            dr = this.libraryTable.NewRow();

                            dr["SiteGuid"] = siteAssistSite.ID;
                            dr["DocumentLibraryGuid"] = list.ID;
                            dr["DocumentLibrary"] = list.Title;
                            // Marks whether the library already has the Keywords field, which
                            // SaveData uses to decide whether to add it.
                            dr["KeywordsColumnEnabled"] = list.Fields.ContainsField(ContentConstants.Keywords) ? true : false;
                            dr["VersioningEnabled"] = list.EnableVersioning;
                            // Stored as text so it can be assigned directly to the dropdown's Text
                            // in GrdKeywordsAdmin_RowDataBound.
                            dr["VersionsToKeep"] = list.MajorVersionLimit.ToString();

                            this.libraryTable.Rows.Add(dr);
                        }
                    }
                }

                this.docLibAdmin.DataSource = this.libraryTable;
                this.docLibAdmin.DataBind();

                // HeaderRow is created by DataBind, so these localized header texts must be set
                // after binding; cells 2 to 5 match the visible table columns.
                this.docLibAdmin.HeaderRow.Cells[2].Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibraryAdmin_DocumentLibrary", "Dorveren.ContentAssistant", "Document Library");
                this.docLibAdmin.HeaderRow.Cells[3].Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibraryAdmin_KeywordsColumnEnabled", "Dorveren.ContentAssistant", "Keywords Column Enabled");
                this.docLibAdmin.HeaderRow.Cells[4].Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibraryAdmin_VersioningEnabled", "Dorveren.ContentAssistant", "Versioning Enabled");
                this.docLibAdmin.HeaderRow.Cells[5].Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_DocumentLibraryAdmin_VersionsToKeep", "Dorveren.ContentAssistant", "Versions To Keep");
            }
            catch (Exception ex)
            {
                // On any failure the grid is emptied, and a localized message built from
                // ex.Message, with an English default, is shown and logged.
                ClearGrid();

                string internalError = "Error occurred while fetching the document library information. Contact your system administrator. System Message - " + ex.Message;
                string externalError = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_Fetching_Document_Library_Error", "Dorveren.ContentAssistant", internalError, new object[] { ex.Message });
                this.litError.Text = externalError;
                ContentLogger.LogToOperations(ex, externalError);
            }
        }

        private void ClearGrid()
        {
            // Clears rows but keeps the columns, then rebinds so no stale rows from a previous
            // bind remain on screen.
            if (this.libraryTable != null)
            {
                this.libraryTable.Clear();
                this.docLibAdmin.DataSource = this.libraryTable;
                this.docLibAdmin.DataBind();
            }
        }

        /// <summary>
        /// Saves the configured values.
        /// </summary>
        private void SaveData()
        {
            try
            {
                using (SPWeb siteAssistSite = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    // Allows list changes during this postback request and is turned off again
                    // once all rows are processed.
                    siteAssistSite.AllowUnsafeUpdates = true;
                    foreach (GridViewRow gvrow in this.docLibAdmin.Rows)
                    {
                        CheckBox myCheckBox = gvrow.FindControl("chkStatus") as CheckBox;
                        // Rows whose chkStatus box is unchecked are skipped completely, including
                        // their versioning settings.
                        if (myCheckBox.Checked)
                        {
                            // The library GUID comes from the hidden second cell filled from
                            // DocumentLibraryGuid.
                            Guid listGuid = new Guid(gvrow.Cells[1].Text);
                            SPList list = siteAssistSite.Lists[listGuid];

                            //// Add the keywords column
                            if (!list.Fields.ContainsField(ContentConstants.Keywords))
                            {
                                // The Keywords field is taken from the root web's site columns by
                                // a fixed GUID, so that column must already exist there.
                                Guid id = new Guid(ContentConstants.KeywordGuid);
                                SPField field = SPContext.Current.Site.RootWeb.Fields[id];
                                list.Fields.Add(field);
                                string[] viewFields = ContentConstants.DocumentLibraryViewFields.Split(',');
                                StringCollection sc = new StringCollection();
                                sc.AddRange(viewFields);
                                // Adds a view with the comma-separated fields from
                                // DocumentLibraryViewFields and the constant query, a row limit of
                                // 100, paging on, and set as the default view.
                                list.Views.Add(ContentConstants.DocumentLibraryViewName, sc, ContentConstants.DocumentLibraryViewQuery, 100, true, true);
                                // litConfirm is overwritten for each checked row, so it shows
                                // "Operation completed" only if the last checked library needed
                                // the column.
                                this.litConfirm.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_Action_Successful", "Dorveren.ContentAssistant", "Operation completed");
                            }
                            else
                            {
                                this.litConfirm.Text = string.Empty;
                            }


                            // Logic for versioning
                            CheckBox versioningEnabled = gvrow.FindControl("chkVersioning") as CheckBox;
                            // Versioning is changed only when the checkbox and the library
                            // disagree, so unchanged libraries are not touched.
                            if (versioningEnabled.Checked && !list.EnableVersioning)
                            {
                                list.EnableVersioning = true;
                            }
                            else if (!versioningEnabled.Checked && list.EnableVersioning)
                            {
                                list.EnableVersioning = false;
                            }

                            DropDownList noOfversions = (DropDownList)gvrow.FindControl("ddlVersions");
                            // A non-numeric dropdown value makes int.Parse throw. The outer catch
                            // then stops processing, so later rows are not saved, while lists
                            // already updated keep their changes.
                            int number = int.Parse(noOfversions.Text);
                            // The limit is applied only while versioning is checked; for example,
                            // a choice of 20 replaces a current limit of 10.
                            if (versioningEnabled.Checked && number != list.MajorVersionLimit)
                            {
                                list.MajorVersionLimit = number;
                            }

                            // Persists this list's field, view and versioning changes before the
                            // next row is handled.
                            list.Update();
                        }
                    }

                    siteAssistSite.AllowUnsafeUpdates = false;
                    siteAssistSite.Update();
                }
            }
            catch (Exception ex)
            {
                string internalError = "Error occurred while adding the 'Keywords' column. Contact your system administrator. System Message - " + ex.Message;
                string externalError = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_Action_Failed", "Dorveren.ContentAssistant", internalError, new object[] { ex.Message });
                this.litError.Text = externalError;
                ContentLogger.LogToOperations(ex, externalError);
            }
        }

        /// <summary>
        /// Fills the page labels from resources with English defaults; the two description labels
        /// default to empty text.
        /// </summary>
        private void GetExternalizedStrings()
        {
            this.litPageTitle.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_Page_Title", "Dorveren.ContentAssistant", "Content Assistant Administration");
            this.litSiteCollectionSection.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_SiteCollection_Section_Header", "Dorveren.ContentAssistant", "Sub site");
            this.litSiteCollectionSectionDescription.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_SiteCollection_Section_Description", "Dorveren.ContentAssistant", "");
            this.litSectionHeader.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_Section_Header", "Dorveren.ContentAssistant", "Library configuration");
            this.litSectionDescription.Text = ContentUtilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContentAssistant_Admin_Section_Description", "Dorveren.ContentAssistant", "");
        }
    }
}
