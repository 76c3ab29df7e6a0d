using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.Configuration.classes;
namespace Dorveren.Configuration.Usercontrols
{
    public partial class WebApplicationListing : UserControl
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
        /// Gets or sets the web application name GUID.
        /// </summary>
        /// <value>
        /// The web application name GUID.
        /// </value>
        public Guid WebApplicationNameGuid { get; set; }
        /// <summary>
        /// Gets or sets the web application list.
        /// </summary>
        /// <value>
        /// The web application list.
        /// </value>
        public List<DorverenWebApplicationItem> WebApplicationList { get; set; }       
        #endregion

        public WebApplicationListing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike SiteCollectionListing, no earlier selection is restored; binding leaves the first
        /// web application selected.
        /// </summary>
        private void WebApplicationListing_Load(object sender, EventArgs e)
        {
            //Step 1: loadWebApplicationList
            loadWebApplicationList();

            //Step 2: bindWebApplicationData for cmbWebApplication
            bindWebApplicationData();

        }
        /// <summary>
        /// Binds the web application data.
        /// </summary>
        private void bindWebApplicationData()
        {
            // Assigning DataSource raises SelectedIndexChanged before ValueMember and
            // DisplayMember are set; the handler reads SelectedItem, so it does not depend on
            // them.
            cmbWebApplication.DataSource = WebApplicationList;
            cmbWebApplication.ValueMember = "WebApplicationGuid";
            cmbWebApplication.DisplayMember = "WebApplicationName";
        }

        private void loadWebApplicationList()
        {
            // Rebuilt on each load from the web applications the helper returns, shown by name and
            // keyed by Id.
            WebApplicationList = new List<DorverenWebApplicationItem>();
            foreach (SPWebApplication webApp in Helper.GetWebApplicationList())
            {
                DorverenWebApplicationItem webAppItem = new DorverenWebApplicationItem();
                webAppItem.WebApplicationName = webApp.Name;
                webAppItem.WebApplicationGuid = webApp.Id;
                WebApplicationList.Add(webAppItem);
            }

        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbWebApplication control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbWebApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
          
            // Expects a selected item of this type; if SelectedItem is null or another type,
            // webApp is null and the next line throws.
            DorverenWebApplicationItem webApp = (cmbWebApplication.SelectedItem as DorverenWebApplicationItem);
            WebApplicationName = webApp.WebApplicationName;
            WebApplicationNameGuid = webApp.WebApplicationGuid;

        }

    }
}
