/*
 * Edits SharePoint property bags at three storage levels: the local farm, a chosen web
 * application, and the root web of a chosen site collection. On load it builds a two-column
 * DataTable and fills the web-application combo box, and each selection there refills the
 * site-collection combo box. Each Fetch button records its level in fetchLevel, clears the table,
 * refills it from the matching property bag, and binds the grid to the table's default view. New
 * Property buttons set action and propertyLevel, and a grid double-click switches to update mode;
 * Submit and Delete then send the key and value through the Utilities add, update or delete calls
 * and fetch the same level again. Search and Clear reuse the fetch path, and the shared isSearch
 * flag narrows which keys become rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.PropertyBagConfiguration.Tool
{
    public partial class Dorveren10PropertyBagConfiguration : Form
    {
        /// <summary>
        /// Title for error message box.
        /// </summary>
        private const string msgBoxTitle = "Dorveren Workspace Property Bag Configuration";

        /// <summary>
        /// SPWebApplicationCollection object.
        /// </summary>
        private SPWebApplicationCollection webAppList;

        /// <summary>
        /// SPSiteCollection object.
        /// </summary>
        private SPSiteCollection siteList;

        /// <summary>
        /// DataTable for Properties.
        /// </summary>
        DataTable dtProps = new DataTable();

        /// <summary>
        /// WEb Application collection list.
        /// </summary>
        private List<DorverenWebApplicationItem> _webApplicationList;

        /// <summary>
        /// Web Application collection list.
        /// </summary>
        public List<DorverenWebApplicationItem> WebApplicationList
        {
            get { return _webApplicationList; }
            set { _webApplicationList = value; }
        }

        /// <summary>
        /// Site Collection list.
        /// </summary>
        private List<DorverenSiteCollectionItem> _siteCollectionList;

        /// <summary>
        /// Site Collection list.
        /// </summary>
        public List<DorverenSiteCollectionItem> SiteCollectionList
        {
            get { return _siteCollectionList; }
            set { _siteCollectionList = value; }
        }

        /// <summary>
        /// Stores the current selected property level from Button "New Property".
        /// </summary>
        int propertyLevel = 0;

        /// <summary>
        /// Stores the current selected fetch level from Button "Fetch".
        /// </summary>
        int fetchLevel = 0;

        /// <summary>
        /// Stores the action performed by user.
        /// 1. Add new Property.
        /// 2. Update Existing Property.
        /// 3. Delete Existing Property.
        /// </summary>
        int action = 0;

        /// <summary>
        /// Determines whether this is a Search or Fetch call.
        /// </summary>
        bool isSearch = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="Dorveren10PropertyBagConfiguration"/> class.
        /// </summary>
        public Dorveren10PropertyBagConfiguration()
        {
            // Creates the controls and attaches every event handler, including Form1_Load, so all
            // other members of the form depend on this running first.
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the form is loaded.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Any exception from building the table or listing web applications lands in the catch
            // below, so the form still opens after the failure is logged and shown.
            try
            {
                // The Name and Value columns must exist before any fetch adds rows, because each
                // row sets its fields by those column names.
                CreateDataTable();
                // Binding the web-application combo box can raise SelectedIndexChanged, which in
                // turn fills the site-collection combo box for the item that becomes selected.
                LoadWebApplicationList();
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("Load From", ex.Message, ex.StackTrace);

                // Shows the raw message and stack trace under the shared msgBoxTitle caption;
                // after OK the handler returns and the form stays open.
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Creates the data table.
        /// </summary>
        private void CreateDataTable()
        {
            // Create two columns 
            dtProps.Columns.Add(new DataColumn("Name"));
            // Only Form1_Load calls this; adding a column named Name or Value a second time to the
            // same table would throw DuplicateNameException.
            dtProps.Columns.Add(new DataColumn("Value"));
        }

        /// <summary>
        /// Handles the Click event of the btnFetch Farm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFetch_Click(object sender, EventArgs e)
        {
            // Delegates to FetchFarm so Submit, Delete, Search and Clear can refresh the farm
            // level without going through a click event.
            FetchFarm();
        }

        /// <summary>
        /// Perform Fetch Farm operation.
        /// </summary>
        private void FetchFarm()
        {
            try
            {
                // fetchLevel 1 means farm; Submit in update mode, Delete, Search and Clear all
                // read this value to pick the bag they work on, so it is set before the refill.
                fetchLevel = 1;
                // Highlights the farm Fetch button blue and turns the other two Fetch buttons dark
                // grey.
                ChangeFetchButtonColor(fetchLevel);
                // Removing the rows keeps the Name and Value columns; without it the new rows
                // would be appended to whatever the previous fetch or search left in the single
                // shared table.
                dtProps.Rows.Clear();
                // FetchFarmProperties catches its own exceptions, so a failed read leaves the
                // table empty or holding the rows added before the failure, and the binding below
                // still runs.
                FetchFarmProperties();
                // Rebinding to DefaultView shows the rows just loaded; the grid is read-only, so
                // values change only through the Add/Edit panel.
                gridView.DataSource = dtProps.DefaultView;
                // Fill stretches the two columns across the grid's whole width.
                gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("FetchFarm", ex.Message, ex.StackTrace);

                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        ///<summary>
        ///Fetch all Farm propertybag entries.
        /// </summary>
        private void FetchFarmProperties()
        {
            try
            {
                // SPFarm.Local reads the farm this machine belongs to; a SqlException from this
                // read or from the enumeration is caught by the first handler below, everything
                // else by the second.
                SPFarm farm = SPFarm.Local;
                // The farm's Properties collection is a hashtable, so entries arrive in no
                // guaranteed order and the grid shows them in enumeration order.
                IDictionaryEnumerator enmrtrProps = farm.Properties.GetEnumerator();

                // Each entry produces at most one row: the dorveren check applies only with
                // Dorveren Properties checked, then the search check applies only while isSearch
                // is true.
                while (enmrtrProps.MoveNext())
                {
                    // With "Dorveren Properties" checked, only keys whose lowercased text contains
                    // "dorveren" are kept. With "All Properties" checked, every key is kept. Values
                    // are never filtered.
                    if (rdoDorveren.Checked) // show dorveren property only.
                    {
                        if (enmrtrProps.Key.ToString().ToLower().Contains("dorveren"))
                        {
                            if (isSearch) // only for search.
                            {
                                // The search matches a case-insensitive substring of the key, with
                                // the filter text trimmed. For example, a filter of " Url "
                                // matches the key "DorverenBaseURL".
                                if (enmrtrProps.Key.ToString().ToLower().Contains(txtFilter.Text.ToLower().Trim()))
                                {
                                    DataRow dr = dtProps.NewRow();
                                    dr["Name"] = enmrtrProps.Key.ToString();
                                    // Calling ToString on a null value throws; the catch below
                                    // then ends the enumeration, and the rows already added stay
                                    // in the table.
                                    dr["Value"] = enmrtrProps.Value.ToString();
                                    dtProps.Rows.Add(dr);
                                }
                            }
                            else // for fetch
                            {
                                DataRow dr = dtProps.NewRow();
                                dr["Name"] = enmrtrProps.Key.ToString();
                                dr["Value"] = enmrtrProps.Value.ToString();
                                dtProps.Rows.Add(dr);
                            }
                        }
                    }
                    else
                    {
                        // With All Properties checked, only the search text, when a search is
                        // running, limits which keys are listed.
                        if (isSearch) // only for search.
                        {
                            if (enmrtrProps.Key.ToString().ToLower().Contains(txtFilter.Text.ToLower().Trim()))
                            {
                                DataRow dr = dtProps.NewRow();
                                dr["Name"] = enmrtrProps.Key.ToString();
                                dr["Value"] = enmrtrProps.Value.ToString();
                                dtProps.Rows.Add(dr);
                            }
                        }
                        else // for fetch
                        {
                            DataRow dr = dtProps.NewRow();
                            dr["Name"] = enmrtrProps.Key.ToString();
                            dr["Value"] = enmrtrProps.Value.ToString();
                            dtProps.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // A SqlException is reported with an extra line about the launching account ahead
                // of the message, under a caption different from msgBoxTitle.
                Logger.WriteLogFile("FetchFarmProperties", sqlEx.Message, sqlEx.StackTrace);

                DialogResult dlgRslt = MessageBox.Show("Please ensure that you have used SPFarm account to launch Dorveren PropertyBag Configuration Tool.\n\n" + sqlEx.Message + "\n" + sqlEx.StackTrace,
                                                      "Dorveren Workspace Configuration Wizard",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error); 
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("FetchFarmProperties", ex.Message, ex.StackTrace);

                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        ///<summary>
        ///Fetch all Web Application propertybag entries.
        /// </summary>
        private void FetchWebApplicationProperties()
        {
            try
            {
                // The web applications are read fresh from the farm's SPWebService here, not from
                // the webAppList collection captured at load.
                SPWebService webService = SPFarm.Local.Services.GetValue<SPWebService>("");
                SPWebApplicationCollection webApplicationCollection = webService.WebApplications;
                foreach (SPWebApplication webApp in webApplicationCollection)
                {
                    // Matches on the GUID stored in the selected combo item; with no selection the
                    // as-cast yields null and reading WebApplicationGuid throws, which the generic
                    // catch reports. With no web applications at all, the loop body never runs and
                    // the table stays empty.
                    if (webApp.Id == (cmbWebApplication.SelectedItem as DorverenWebApplicationItem).WebApplicationGuid)
                    {
                        // Reads the web application's own Properties bag, not the bag of any site
                        // under it.
                        IDictionaryEnumerator enmrtrProps = webApp.Properties.GetEnumerator();

                        while (enmrtrProps.MoveNext())
                        {
                            // Same filtering as the farm fetch: the lowercased key must contain
                            // dorveren in that mode, then contain the trimmed, lowercased search
                            // text while isSearch is true.
                            if (rdoDorveren.Checked) // show dorveren property only.
                            {
                                if (enmrtrProps.Key.ToString().ToLower().Contains("dorveren"))
                                {
                                    if (isSearch) // only for search.
                                    {
                                        if (enmrtrProps.Key.ToString().ToLower().Contains(txtFilter.Text.ToLower().Trim()))
                                        {
                                            DataRow dr = dtProps.NewRow();
                                            dr["Name"] = enmrtrProps.Key.ToString();
                                            dr["Value"] = enmrtrProps.Value.ToString();
                                            dtProps.Rows.Add(dr);
                                        }
                                    }
                                    else // only for fetch
                                    {
                                        DataRow dr = dtProps.NewRow();
                                        dr["Name"] = enmrtrProps.Key.ToString();
                                        dr["Value"] = enmrtrProps.Value.ToString();
                                        dtProps.Rows.Add(dr);
                                    }
                                }
                            }
                            else
                            {
                                if (isSearch) // only for search.
                                {
                                    if (enmrtrProps.Key.ToString().ToLower().Contains(txtFilter.Text.ToLower().Trim()))
                                    {
                                        DataRow dr = dtProps.NewRow();
                                        dr["Name"] = enmrtrProps.Key.ToString();
                                        dr["Value"] = enmrtrProps.Value.ToString();
                                        dtProps.Rows.Add(dr);
                                    }
                                }
                                else // only for fetch
                                {
                                    DataRow dr = dtProps.NewRow();
                                    dr["Name"] = enmrtrProps.Key.ToString();
                                    dr["Value"] = enmrtrProps.Value.ToString();
                                    dtProps.Rows.Add(dr);
                                }
                            }
                        }
                        // Stops after the first web application whose Id matches, so at most one
                        // bag is read per fetch.
                        break;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // SqlException gets the account hint message, as in the farm fetch.
                Logger.WriteLogFile("FetchWebApplicationProperties", sqlEx.Message, sqlEx.StackTrace);

                DialogResult dlgRslt = MessageBox.Show("Please ensure that you have used SPFarm account to launch Dorveren PropertyBag Configuration Tool.\n\n" + sqlEx.Message + "\n" + sqlEx.StackTrace,
                                                      "Dorveren Workspace Configuration Wizard",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("FetchWebApplicationProperties", ex.Message, ex.StackTrace);

                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///Fetch all Site Collection propertybag entries.
        /// </summary>
        private void FetchSiteCollectionProperties()
        {
            try
            {
                // Opens the site collection through the GUID bound as the combo value; with no
                // selection the as-cast yields null and the property access throws, which the
                // generic catch reports.
                SPSite site = new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid);
                // Site-collection properties here are the root web's properties, not those of the
                // SPSite object itself.
                SPWeb topLevelWeb = site.RootWeb;

                // Reads the root web's AllProperties hashtable; the comparisons below lowercase
                // each key, so the stored letter case does not affect filtering.
                IDictionaryEnumerator enmrtrProps = topLevelWeb.AllProperties.GetEnumerator();
                while (enmrtrProps.MoveNext())
                {
                    // Same dorveren and search rules as the farm and web-application fetches.
                    if (rdoDorveren.Checked)// show dorveren property only.
                    {
                        if (enmrtrProps.Key.ToString().ToLower().Contains("dorveren"))
                        {
                            if (isSearch) // only for search.
                            {
                                if (enmrtrProps.Key.ToString().ToLower().Contains(txtFilter.Text.ToLower().Trim()))
                                {
                                    DataRow dr = dtProps.NewRow();
                                    dr["Name"] = enmrtrProps.Key.ToString();
                                    dr["Value"] = enmrtrProps.Value.ToString();
                                    dtProps.Rows.Add(dr);
                                }
                            }
                            else // only for fetch
                            {
                                DataRow dr = dtProps.NewRow();
                                dr["Name"] = enmrtrProps.Key.ToString();
                                dr["Value"] = enmrtrProps.Value.ToString();
                                dtProps.Rows.Add(dr);
                            }
                        }
                    }
                    else
                    {
                        if (isSearch) // only for search.
                        {
                            if (enmrtrProps.Key.ToString().ToLower().Contains(txtFilter.Text.ToLower().Trim()))
                            {
                                DataRow dr = dtProps.NewRow();
                                dr["Name"] = enmrtrProps.Key.ToString();
                                dr["Value"] = enmrtrProps.Value.ToString();
                                dtProps.Rows.Add(dr);
                            }
                        }
                        else // only for fetch
                        {
                            DataRow dr = dtProps.NewRow();
                            dr["Name"] = enmrtrProps.Key.ToString();
                            dr["Value"] = enmrtrProps.Value.ToString();
                            dtProps.Rows.Add(dr);
                        }
                    }
                }

            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // SqlException gets the account hint message, as in the other two fetch methods.
                Logger.WriteLogFile("FetchSiteCollectionProperties", sqlEx.Message, sqlEx.StackTrace);

                DialogResult dlgRslt = MessageBox.Show("Please ensure that you have used SPFarm account to launch Dorveren PropertyBag Configuration Tool.\n\n" + sqlEx.Message + "\n" + sqlEx.StackTrace,
                                                      "Dorveren Workspace Configuration Wizard",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("FetchSiteCollectionProperties", ex.Message, ex.StackTrace);

                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnFetchWebApplication control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFetchWebApplication_Click(object sender, EventArgs e)
        {
            FetchWebApplication();
        }

        /// <summary>
        /// Perform web application fetch operation.
        /// </summary>
        private void FetchWebApplication()
        {
            try
            {
                // fetchLevel 2 marks the web-application level for later updates, deletes,
                // searches and clears.
                fetchLevel = 2;
                ChangeFetchButtonColor(fetchLevel);
                // Also removes farm or site rows left from an earlier fetch, since one table backs
                // every level.
                dtProps.Rows.Clear();
                // Reads whichever web application the combo box shows now, so changing the
                // selection between fetches changes what a later refresh of this level lists.
                FetchWebApplicationProperties();
                gridView.DataSource = dtProps.DefaultView;
                gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("btnFetchWebApplication_Click", ex.Message, ex.StackTrace);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnFetchSiteCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnFetchSiteCollection_Click(object sender, EventArgs e)
        {
            FetchSiteCollection();
        }

        /// <summary>
        /// Performs Site Collection fetch operation.
        /// </summary>
        private void FetchSiteCollection()
        {
            try
            {
                // fetchLevel 3 marks the site-collection level for later updates, deletes,
                // searches and clears.
                fetchLevel = 3;
                ChangeFetchButtonColor(fetchLevel);

                dtProps.Rows.Clear();
                // Uses the site collection selected at this moment, the same one the
                // site-collection writes target.
                FetchSiteCollectionProperties();
                gridView.DataSource = dtProps.DefaultView;
                gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("btnFetchSiteCollection_Click", ex.Message, ex.StackTrace);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbWebApplication control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbWebApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A fresh list is built on every selection change, so the site combo box never
                // mixes sites from two web applications.
                SiteCollectionList = new List<DorverenSiteCollectionItem>();
                // If nothing is selected the as-cast yields null and the next line throws, which
                // the catch below logs and shows.
                DorverenWebApplicationItem selectedWAItem = (cmbWebApplication.SelectedItem as DorverenWebApplicationItem);
                siteList = Utilities.GetSiteCollectionList(selectedWAItem.WebApplicationGuid);
                // siteList is enumerated as plain objects and each item is cast to SPSite.
                foreach (var item in siteList)
                {
                    SPSite site = (SPSite)item;

                    DorverenSiteCollectionItem siteItem = new DorverenSiteCollectionItem();
                    // The site's ID becomes the combo value that FetchSiteCollectionProperties and
                    // the PropertyTo methods pass to new SPSite.
                    siteItem.SiteCollectionGuid = site.ID;
                    // The URL string is the text shown for each entry in the drop-down list.
                    siteItem.SiteCollectionName = site.Url.ToString();

                    SiteCollectionList.Add(siteItem);
                }

                // ValueMember and DisplayMember must name properties of DorverenSiteCollectionItem
                // exactly; the strings are checked only at run time.
                cmbSiteCollection.DataSource = SiteCollectionList;
                cmbSiteCollection.ValueMember = "SiteCollectionGuid";
                cmbSiteCollection.DisplayMember = "SiteCollectionName";
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("cmbWebApplication_SelectedIndexChanged", ex.Message, ex.StackTrace);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace,
                        msgBoxTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the web application list.
        /// </summary>
        private void LoadWebApplicationList()
        {
            try
            {
                // A new list replaces any earlier one, so a repeated load would not append
                // duplicate entries.
                WebApplicationList = new List<DorverenWebApplicationItem>();
                // webAppList keeps the raw collection; the loop copies only each Name and Id into
                // combo items.
                webAppList = Utilities.GetWebApplicationList();
                foreach (SPWebApplication item in webAppList)
                {
                    DorverenWebApplicationItem gItem = new DorverenWebApplicationItem();
                    gItem.WebApplicationName = item.Name;
                    gItem.WebApplicationGuid = item.Id;
                    WebApplicationList.Add(gItem);
                }
                // Assigning DataSource selects the first item when the list has entries, which can
                // raise SelectedIndexChanged and fill the site-collection combo box.
                cmbWebApplication.DataSource = WebApplicationList;
                cmbWebApplication.ValueMember = "WebApplicationGuid";
                cmbWebApplication.DisplayMember = "WebApplicationName";
            }
            catch (Exception ex)
            {
                // Passes the failure up to Form1_Load, whose catch logs it and shows the message
                // box.
                throw ex;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnNewPropertyFarm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnNewPropertyFarm_Click(object sender, EventArgs e)
        {
            // action 1 makes Submit pick its target from propertyLevel instead of fetchLevel.
            action = 1; // 1 for new porperty.
            // propertyLevel 1 sends the next new property to the farm bag.
            propertyLevel = 1; // 1 for Farm.

            // Besides the colours, this enables the name box and clears both text boxes so a new
            // key can be typed.
            ChangeNewPropertyButtonColor(1);
        }

        /// <summary>
        /// Handles the Click event of the btnNewPropertywebApplication control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnNewPropertywebApplication_Click(object sender, EventArgs e)
        {
            action = 1; // 1 for new porperty.
            // propertyLevel 2 targets the web-application bag; the write is reached through an
            // SPSite built from the selected site collection, so a site collection must be
            // selected too.
            propertyLevel = 2; // 2 for Web Application.

            ChangeNewPropertyButtonColor(2);
        }

        /// <summary>
        /// Handles the Click event of the btnNewPropertySiteCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnNewPropertySiteCollection_Click(object sender, EventArgs e)
        {
            action = 1; // 1 for new porperty.
            // propertyLevel 3 targets the root web of the selected site collection.
            propertyLevel = 3; // 3 for Ste Collection.

            ChangeNewPropertyButtonColor(3);
        }

        /// <summary>
        /// Changes the color of the new property button.
        /// </summary>
        /// <param name="activeButtonNumber">The active button number.</param>
        private void ChangeNewPropertyButtonColor(int activeButtonNumber)
        {
            try
            {
                // The name box is editable only while adding a property; the grid double-click and
                // Reset disable it again.
                txtPropertyName.Enabled = true;
                txtPropertyName.Text = string.Empty;
                txtPropertyValue.Text = string.Empty;

                // Cases 1, 2 and 3 highlight one New Property button blue; case 0 greys all three
                // after a successful save. Any other number changes no colour, but the text boxes
                // above are still cleared.
                switch (activeButtonNumber)
                {
                    case 1:
                        btnNewPropertyFarm.BackColor = Color.Blue;
                        btnNewPropertywebApplication.BackColor = Color.DarkGray;
                        btnNewPropertySiteCollection.BackColor = Color.DarkGray;
                        break;
                    case 2:
                        btnNewPropertyFarm.BackColor = Color.DarkGray;
                        btnNewPropertywebApplication.BackColor = Color.Blue;
                        btnNewPropertySiteCollection.BackColor = Color.DarkGray;
                        break;
                    case 3:
                        btnNewPropertyFarm.BackColor = Color.DarkGray;
                        btnNewPropertywebApplication.BackColor = Color.DarkGray;
                        btnNewPropertySiteCollection.BackColor = Color.Blue;
                        break;
                    case 0:
                        btnNewPropertyFarm.BackColor = Color.DarkGray;
                        btnNewPropertywebApplication.BackColor = Color.DarkGray;
                        btnNewPropertySiteCollection.BackColor = Color.DarkGray;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged; no message box is shown.
                Logger.WriteLogFile("ChangeNewPropertyButtonColor", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Changes the color of the fetch button.
        /// </summary>
        /// <param name="activeButtonNumber">The active button number.</param>
        private void ChangeFetchButtonColor(int activeButtonNumber)
        {
            try
            {
                // There is no case 0 here, so the Fetch highlight stays on the last level fetched
                // until another fetch changes it.
                switch (activeButtonNumber)
                {
                    case 1:
                        btnFetchFarm.BackColor = Color.Blue;
                        btnFetchWebApplication.BackColor = Color.DarkGray;
                        btnFetchSiteCollection.BackColor = Color.DarkGray;
                        break;
                    case 2:
                        btnFetchFarm.BackColor = Color.DarkGray;
                        btnFetchWebApplication.BackColor = Color.Blue;
                        btnFetchSiteCollection.BackColor = Color.DarkGray;
                        break;
                    case 3:
                        btnFetchFarm.BackColor = Color.DarkGray;
                        btnFetchWebApplication.BackColor = Color.DarkGray;
                        btnFetchSiteCollection.BackColor = Color.Blue;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("ChangeNewPropertyButtonColor", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the CellDoubleClick event of the gridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void gridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // action 2 routes the next Submit through fetchLevel, so the update goes to the
                // bag that filled the grid.
                action = 2; // 2 for update porperty.
                // The Delete button becomes visible from the first row double-click onward.
                btnDelete.Visible = true;

                // Reads the selected row rather than the clicked cell's index; FullRowSelect with
                // MultiSelect off allows one selected row. If no row is selected, SelectedRows[0]
                // throws and the catch only logs it.
                string Name = gridView.SelectedRows[0].Cells["Name"].Value.ToString();
                string Value = gridView.SelectedRows[0].Cells["Value"].Value.ToString();

                txtPropertyName.Text = Name;
                // The key is locked in update mode, so an update can change only the value of an
                // existing key.
                txtPropertyName.Enabled = false;
                txtPropertyValue.Text = Value;
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("ChangeNewPropertyButtonColor", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnSubmit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty name or value stops the submit, moves focus to the empty box and shows
                // no message.
                if (string.IsNullOrEmpty(txtPropertyName.Text))
                {
                    txtPropertyName.Focus();
                    return;
                }

                // IsNullOrEmpty does not trim, so a value made only of spaces passes this check
                // and is saved.
                if (string.IsNullOrEmpty(txtPropertyValue.Text))
                {
                    txtPropertyValue.Focus();
                    return;
                }

                string key = txtPropertyName.Text;
                string value = txtPropertyValue.Text;
                
                // The name box is disabled before saving, and Reset below keeps it disabled.
                txtPropertyName.Enabled = false;

                // New properties follow the New Property button that was pressed; updates follow
                // the last fetch. For example, fetching the farm and then pressing New Property
                // for a site collection saves the key to that site collection, and
                // FetchSiteCollection then moves fetchLevel to 3.
                if (action == 1) // check if this is a new action or update action.
                {
                    switch (propertyLevel)
                    {
                        case 1:
                            // Each write is followed by a fetch of the same level, so the grid
                            // shows the bag after the change and fetchLevel moves to that level.
                            PropertyToFarm(key, value, action);
                            FetchFarm();
                            break;
                        case 2:
                            PropertyToWebApplication(key, value, action);
                            FetchWebApplication();
                            break;
                        case 3:
                            PropertyToSiteCollection(key, value, action);
                            FetchSiteCollection();
                            break;
                    }
                }
                else
                {
                    // When nothing has been fetched yet, fetchLevel is 0, no case matches, and
                    // nothing is written.
                    switch (fetchLevel)
                    {
                        case 1:
                            PropertyToFarm(key, value, action);
                            FetchFarm();
                            break;
                        case 2:
                            PropertyToWebApplication(key, value, action);
                            FetchWebApplication();
                            break;
                        case 3:
                            PropertyToSiteCollection(key, value, action);
                            FetchSiteCollection();
                            break;
                    }
                }

                // Reset leaves lblError alone, so the result text set by AnalyzeReturnCode stays
                // visible after the save.
                Reset();
            }
            catch (Exception ex)
            {
                // Exceptions from a write or from opening an SPSite are only logged here; lblError
                // is not changed for them.
                Logger.WriteLogFile("btnSubmit_Click", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves to Farm.
        /// </summary>
        private void PropertyToFarm(string key, string value, int action)
        {
            // Starts at NoError; actions 1, 2 and 3 map to add, update and delete, and any other
            // value leaves this initial code for AnalyzeReturnCode.
            SharepointPropertyBagAPIReturnCode operationResult = SharepointPropertyBagAPIReturnCode.NoError;
            switch (action)
            { 
                case 1:
                    // The farm level takes no site, so the site argument is null.
                    operationResult = Utilities.AddProperty(SharepointPropertyLevel.SPFarm, null, key, value);
                    break;
                case 2:
                    operationResult = Utilities.UpdateProperty(SharepointPropertyLevel.SPFarm, null, key, value);
                    break;
                case 3:
                    operationResult = Utilities.DeleteProperty(SharepointPropertyLevel.SPFarm, null, key);
                    break;
            }

            // Each outcome is reported through AnalyzeReturnCode, which writes lblError and, on
            // NoError, clears the inputs.
            AnalyzeReturnCode(operationResult);
        }

        ///<summary>
        ///Perform operation on Web Application level propertybag.
        /// </summary>
        private void PropertyToWebApplication(string key, string value, int action)
        {
            // The selected web application is never passed; only an SPSite opened from the
            // selected site collection's GUID reaches Utilities, along with the SPWebApplication
            // level.
            SharepointPropertyBagAPIReturnCode operationResult = SharepointPropertyBagAPIReturnCode.NoError;
            switch (action)
            {
                case 1:
                    // With no site collection selected, the as-cast yields null and this line
                    // throws before Utilities is called, leaving handling to the caller.
                    operationResult = Utilities.AddProperty(SharepointPropertyLevel.SPWebApplication
                                                          , new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid)
                                                          , key
                                                          , value);
                    break;
                case 2:
                    operationResult = Utilities.UpdateProperty(SharepointPropertyLevel.SPWebApplication
                                                               , new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid)
                                                               , key
                                                               , value);
                    break;
                case 3:
                    operationResult = Utilities.DeleteProperty(SharepointPropertyLevel.SPWebApplication
                                                               , new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid)
                                                               , key);
                    break;

            }
            AnalyzeReturnCode(operationResult);
        }

        ///<summary>
        ///Perform operation on Site Collection level propertybag.
        /// </summary>
        private void PropertyToSiteCollection(string key, string value, int action)
        {
            // Site-collection writes use the same selected GUID as FetchSiteCollectionProperties,
            // so the fetch after a write reads the same site.
            SharepointPropertyBagAPIReturnCode operationResult = SharepointPropertyBagAPIReturnCode.NoError;
            switch (action)
            {
                case 1:
                    operationResult = Utilities.AddProperty(SharepointPropertyLevel.SPSite
                                                      , new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid)
                                                      , key
                                                      , value);
                    break;
                case 2:
                    operationResult = Utilities.UpdateProperty(SharepointPropertyLevel.SPSite
                                                               , new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid)
                                                               , key
                                                               , value);
                    break;
                case 3:
                    operationResult = Utilities.DeleteProperty(SharepointPropertyLevel.SPSite
                                                           , new SPSite((cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem).SiteCollectionGuid)
                                                           , key);
                    break;
            }
            AnalyzeReturnCode(operationResult);
        }

        /// <summary>
        /// After all Save/Operations.
        /// </summary>
        /// <param name="returnCode">The return code.</param>
        private void AnalyzeReturnCode(SharepointPropertyBagAPIReturnCode returnCode)
        {
            // A return code without a case here leaves lblError showing whatever it held before.
            switch (returnCode)
            {
                case SharepointPropertyBagAPIReturnCode.Error:
                    lblError.Text = "Error occured while saving Property";
                    lblError.ForeColor = System.Drawing.Color.Red;
                    break;
                case SharepointPropertyBagAPIReturnCode.InvalidPropertyName:
                    lblError.Text = "Error occured while saving Property: Invalid Property Name";
                    lblError.ForeColor = System.Drawing.Color.Red;
                    break;
                case SharepointPropertyBagAPIReturnCode.InvalidSiteCollection:
                    lblError.Text = "Error occured while saving Property: Invalid Site Collection";
                    lblError.ForeColor = System.Drawing.Color.Red;
                    break;
                // Success clears the inputs, shows a white confirmation, and resets propertyLevel
                // and the New Property colours; action keeps its value until a New Property button
                // or a grid double-click sets it again.
                case SharepointPropertyBagAPIReturnCode.NoError:
                    txtPropertyName.Text = string.Empty;
                    txtPropertyValue.Text = string.Empty;
                    lblError.Text = "Property Saved Sucessfully.";
                    lblError.ForeColor = System.Drawing.Color.White;
                    propertyLevel = 0;
                    ChangeNewPropertyButtonColor(0);
                    break;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the name box holds a key, which the grid double-click puts
            // there.
            if (string.IsNullOrEmpty(txtPropertyName.Text))
            {
                return;
            }

            // Yes goes ahead; No leaves the bag and the form as they are.
            DialogResult dlgRslt = MessageBox.Show("Are you sure you want to delete this property?",
                                                    msgBoxTitle,
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question);
            if (dlgRslt == DialogResult.Yes)
            {
                string key = txtPropertyName.Text;
                // value is passed along, but the action 3 branches of the PropertyTo methods send
                // only the key.
                string value = txtPropertyValue.Text;

                // The delete goes to the level of the last fetch, which is the bag the
                // double-clicked row came from unless another fetch has run since.
                switch (fetchLevel)
                {
                    case 1:
                        PropertyToFarm(key, value, 3);
                        FetchFarm();
                        break;
                    case 2:
                        PropertyToWebApplication(key, value, 3);
                        FetchWebApplication();
                        break;
                    case 3:
                        PropertyToSiteCollection(key, value, 3);
                        FetchSiteCollection();
                        break;
                }

                // Clears the text AnalyzeReturnCode just wrote, so neither a success nor an error
                // message from the delete stays on screen.
                lblError.Text = string.Empty;
                Reset(); 
            }
        }

        /// <summary>
        /// Reset the Controls.
        /// </summary>
        private void Reset()
        {
            // Only the editing panel and the New Property colours are reset; action, fetchLevel
            // and the Delete button's visibility are left as they are.
            txtPropertyName.Enabled = false;
            txtPropertyName.Text = string.Empty;
            txtPropertyValue.Text = string.Empty;

            btnNewPropertyFarm.BackColor = Color.DarkGray;
            btnNewPropertywebApplication.BackColor = Color.DarkGray;
            btnNewPropertySiteCollection.BackColor = Color.DarkGray;
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing to SharePoint; it only resets the editing panel.
            Reset();
        }

        /// <summary>
        /// Handles the Click event of the btnSearch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The text is trimmed before the check, so a filter of only spaces counts as empty and
            // no search runs.
            if (string.IsNullOrEmpty(txtFilter.Text.Trim()))
            {
                txtFilter.Focus();
                return;
            }

            // isSearch is shared with the three property-reading methods and must be true only
            // during this refetch, or ordinary Fetch clicks would filter as well.
            isSearch = true; // only for search.
            // With fetchLevel 0, when nothing has been fetched yet, no case matches and the search
            // does nothing.
            switch (fetchLevel)
            {
                case 1:
                    FetchFarm();
                    break;
                case 2:
                    FetchWebApplication();
                    break;
                case 3:
                    FetchSiteCollection();
                    break;
            }
            // Each Fetch method catches its own exceptions, so this reset is reached after any
            // case, and later fetches from Submit, Delete and Clear list keys unfiltered.
            isSearch = false;
        }

        /// <summary>
        /// Handles the Click event of the btnClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Empties the filter and fetches the current level again with isSearch false, bringing
            // back the full list; with fetchLevel 0 nothing is fetched.
            txtFilter.Text = "";
            switch (fetchLevel)
            {
                case 1:
                    FetchFarm();
                    break;
                case 2:
                    FetchWebApplication();
                    break;
                case 3:
                    FetchSiteCollection();
                    break;
            }
        }
    }
}
