/*
 * Central administration page that lists every farm property whose key contains
 * "Dorveren_Infrastructure" with a checkbox for its enabled state and writes each row's checkbox
 * back through Utilities on save. The grid is bound only on the first request and again after
 * saving, so the shown states always come from Utilities.CheckInfrastructureProperty.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;
using System.Collections;
using Dorveren.CompanyOn.Core;
using System.Data;

namespace Dorveren.Configuration.Pages
{
    /// <summary>
    /// Lists farm properties containing "Dorveren_Infrastructure" and saves each row's checkbox back
    /// through Utilities.
    /// </summary>
    public class DorverenInfrastructure : System.Web.UI.Page 
    {
        #region "Variables"

        protected Literal litPageTitle;
        protected Literal litPageTitleInTitleArea;
        protected GridView grdInfrastructure;
        protected Literal litConfirm;
        protected Button btnSave;
        protected Button btnCancel;
        #endregion


        /// <summary>
        /// Rebuilt by InitializeGrid on every load, so it holds only the rows from the latest
        /// fetch.
        /// </summary>
        public DataTable InfraDataTable { get; set; }

        /// <summary>
        /// Saving first, then reloading, makes the grid show the stored values rather than the
        /// posted ones.
        /// </summary>
        public void BtnSaveInformation_Click(object sender, EventArgs e) {
            SaveData();
            LoadDataIntoGrid();
        }

        public void BtnCancelInformation_Click(object sender, EventArgs e) {
            Response.Redirect("/applications.aspx");
        }

        protected void Page_Load(object sender, EventArgs e) {
            litPageTitle.Text = Utilities.GetLocalizedStringWithDefault("$Resources:Feature_Dorveren_Infrastructure_Configuration_Title", Constants.CompanyOnResourceFile, "Dorveren Workspace Infrastructure Configuration");
            litPageTitleInTitleArea.Text = Utilities.GetLocalizedStringWithDefault("$Resources:Feature_Dorveren_Infrastructure_Configuration_Title", Constants.CompanyOnResourceFile, "Dorveren Workspace Infrastructure Configuration");

            // Binding only on the first request keeps the posted checkbox states in the grid until
            // save reads them.
            if (!this.Page.IsPostBack) {
                LoadDataIntoGrid();
            }
        }

        private void LoadDataIntoGrid() {
            InitializeGrid();
            FetchData();
        }

        private void FetchData() {
            // Reads the local farm's property bag directly; any key containing the text anywhere,
            // not only as a prefix, gets a row.
            Hashtable properhashtab = SPFarm.Local.Properties;

            foreach (DictionaryEntry de in properhashtab) {
                if (de.Key.ToString().Contains("Dorveren_Infrastructure")) {
                    DataRow dr = InfraDataTable.NewRow();
                    dr[0] = de.Key.ToString();
                    // Column 0 is the name and column 1 the enabled flag, matching the order
                    // InitializeGrid adds them.
                    dr[1] = Utilities.CheckInfrastructureProperty(de.Key.ToString());
                    InfraDataTable.Rows.Add(dr);
                }
            }

            grdInfrastructure.DataSource = InfraDataTable;
            grdInfrastructure.DataBind();
        }

        private void InitializeGrid() {
            // FetchData relies on this table existing and on its columns being in this order.
            InfraDataTable = new DataTable();
            InfraDataTable.Columns.Add("PropertyName", typeof(string));
            InfraDataTable.Columns.Add("Enabled", typeof(Boolean));
        }

        private void SaveData() {
            string propertyName;
            CheckBox oCheckBox;
            foreach (GridViewRow gRow in grdInfrastructure.Rows) {
                // The property name is read from the first cell's text, so the grid's first column
                // must render the name as plain text.
                propertyName = gRow.Cells[0].Text;
                // Each row's template must contain a CheckBox with this ID; every row is written,
                // whether or not its box changed.
                oCheckBox = gRow.FindControl("chkStatus") as CheckBox;
                
                if (oCheckBox.Checked) {
                    Utilities.SetInfrastructureProperty(propertyName, true);
                } else {
                    Utilities.SetInfrastructureProperty(propertyName, false);
                }
            }
            
            litConfirm.Text = "Operation completed";
        }
    }
}
