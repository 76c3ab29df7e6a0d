using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.Configuration.classes;

namespace Dorveren.Configuration.Usercontrols
{
    public partial class SiteCollectionListing : UserControl
    {

        #region entry points

        /// <summary>
        /// Gets or sets the name of the web application.
        /// </summary>
        /// <value>
        /// The name of the web application.
        /// </value>
        public string WebApplicationName { get; set; }
        /// <summary>
        /// Gets or sets the web application GUID.
        /// </summary>
        /// <value>
        /// The web application GUID.
        /// </value>
        public Guid WebApplicationGuid { get; set; }
        /// <summary>
        /// Gets or sets the name of the site collection.
        /// </summary>
        /// <value>
        /// The name of the site collection.
        /// </value>
        public string SiteCollectionName { get; set; }
        /// <summary>
        /// Gets or sets the site collection GUID.
        /// </summary>
        /// <value>
        /// The site collection GUID.
        /// </value>
        public Guid SiteCollectionGuid { get; set; }
        /// <summary>
        /// Gets or sets the site collection list.
        /// </summary>
        /// <value>
        /// The site collection list.
        /// </value>
        public List<DorverenSiteCollectionItem> SiteCollectionList { get; set; }

        
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="SiteCollectionListing"/> class.
        /// </summary>
        public SiteCollectionListing()
        {
            InitializeComponent();
        }
    
        /// <summary>
        /// Handles the Load event of the SiteCollectionListing control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SiteCollectionListing_Load(object sender, EventArgs e)
        {
            //Step 1 : loadSiteCollectionList
            loadSiteCollectionList();

            // Binding the combo box raises SelectedIndexChanged, which overwrites
            // SiteCollectionName and SiteCollectionGuid with the first item, so the caller's
            // preselection is saved here first.
            string tempSiteName = SiteCollectionName;
            Guid tempSiteGuid = SiteCollectionGuid;

            //Step 2 : bind cmbSiteCollection with data
            bindSiteCollectionData();

            // The name only acts as a flag for a preselection; the GUID is what gets selected,
            // because ValueMember is SiteCollectionGuid.
            if (!string.IsNullOrEmpty(tempSiteName))
            {
                cmbSiteCollection.SelectedValue = tempSiteGuid;
            }
        }

        /// <summary>
        /// Binds the site collection data.
        /// </summary>
        private void bindSiteCollectionData()
        {
            // DataSource is assigned before ValueMember and DisplayMember, so the event it raises
            // runs with those still unset; the handler reads SelectedItem, which does not depend
            // on them.
            cmbSiteCollection.DataSource = SiteCollectionList;
            cmbSiteCollection.ValueMember = "SiteCollectionGuid";
            cmbSiteCollection.DisplayMember = "SiteCollectionName";
        }

        /// <summary>
        /// Loads the site collection list.
        /// </summary>
        private void loadSiteCollectionList()
        {
            // Rebuilt on each call, replacing any list a caller assigned; each entry shows the
            // site URL and carries the site ID.
            SiteCollectionList = new List<DorverenSiteCollectionItem>();

            foreach (SPSite site in Helper.GetSiteCollectionList(WebApplicationGuid))
            {
                DorverenSiteCollectionItem siteItem = new DorverenSiteCollectionItem();
                siteItem.SiteCollectionName = site.Url.ToString();
                siteItem.SiteCollectionGuid = site.ID;
                SiteCollectionList.Add(siteItem);
            }
        }
      
        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbSiteCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbSiteCollection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With an empty list, setting SelectedIndex to 0 throws; the empty catch swallows that
            // and the properties keep their old values.
            try
            {
                //when this control is loaded , bindSiteCollectionData method will trigger this event selecteditem would be null
                if (cmbSiteCollection.SelectedItem == null)
                {
                    // Setting the index raises this event again, so the properties are assigned in
                    // the nested call and once more below.
                    cmbSiteCollection.SelectedIndex = 0;
                }


                DorverenSiteCollectionItem siteItem = (cmbSiteCollection.SelectedItem as DorverenSiteCollectionItem);
                SiteCollectionName = siteItem.SiteCollectionName;
                SiteCollectionGuid = siteItem.SiteCollectionGuid;
            }
            catch
            {

            }
        }

    }
}
