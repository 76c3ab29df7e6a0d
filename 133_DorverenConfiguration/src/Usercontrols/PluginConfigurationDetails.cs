using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dorveren.Configuration.classes;

namespace Dorveren.Configuration.Usercontrols
{    
    /// <summary>
    /// Plugin Configuration Details user control
    /// </summary>
    public partial class PluginConfigurationDetails : UserControl
    {
        #region Private Members

        /// <summary>
        /// Dorveren10WorkspacePlugInList member
        /// </summary>
        private List<DorverenFeature> _Dorveren10WorkspacePlugInList;

        /// <summary>
        /// siteCollectionName memeber
        /// </summary>
        private string _siteCollectionName;

        /// <summary>
        /// siteCollectionGuid memeber
        /// </summary>
        private Guid _siteCollectionGuid;

        #endregion Private Members

        #region Properpty Members

        /// <summary>
        /// Gets or sets the dorveren10 workspace plug in list.
        /// </summary>
        /// <value>
        /// The dorveren10 workspace plug in list.
        /// </value>
        public List<DorverenFeature> Dorveren10WorkspacePlugInList
        {
            get { return _Dorveren10WorkspacePlugInList; }
            set { _Dorveren10WorkspacePlugInList = value; }
        }

        /// <summary>
        /// Gets or sets the name of the site collection.
        /// </summary>
        /// <value>
        /// The name of the site collection.
        /// </value>
        public string SiteCollectionName
        {
            get { return _siteCollectionName; }
            set { _siteCollectionName = value; }
        }

        /// <summary>
        /// Gets or sets the site collection GUID.
        /// </summary>
        /// <value>
        /// The site collection GUID.
        /// </value>
        public Guid SiteCollectionGuid
        {
            get { return _siteCollectionGuid; }
            set { _siteCollectionGuid = value; }
        }
        #endregion Properpty Members

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginConfigurationDetails"/> class.
        /// </summary>
        public PluginConfigurationDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Load event of the PluginConfigurationDetails control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void PluginConfigurationDetails_Load(object sender, EventArgs e)
        {
            loadControls();
        }


        /// <summary>
        /// Loads the controls.
        /// </summary>
        private void loadControls()
        {
            int rowCount = 0;
            // Clears everything first so a repeated load rebuilds the table instead of stacking a
            // second one.
            Controls.Clear();

            TableLayoutPanel Table = new TableLayoutPanel();
            Table.Dock = DockStyle.Fill;
            Table.AutoScroll = true;
            Table.Controls.Clear();

            // The plug-in list must be set before Load fires; a null list makes foreach throw.
            foreach (DorverenFeature f in Dorveren10WorkspacePlugInList)
            {

                // Only features whose checked state changed and are now checked, that is, ones
                // just turned on, get a panel. Unchanged or switched-off features are skipped.
                if (f.IsCheckedChanged)
                {
                    if (f.IsChecked)
                    {
                        // FeatureId must be a GUID string, or construction throws. The key uses
                        // g.ToString(), which is lowercase with hyphens and no braces, so the same
                        // id gives the same key whatever casing or braces FeatureId had.
                        Guid g = new Guid(f.FeatureId);
                        PropertyBagConfigurations plugInProperties = Helper.GetPropertybagInformation(@"Dorveren_Plugin_" + g.ToString());
                        PluginConfiguration pluginConfigurationControl = new PluginConfiguration();
                        pluginConfigurationControl.PluginFeatureId = new Guid(f.FeatureId);
                        pluginConfigurationControl.PluginFeatureName = f.FeatureName;                       

                        pluginConfigurationControl.Title = plugInProperties.Title;
                        // Plain concatenation with no separator, so one part must carry the slash:
                        // a name ending in "X" and a DefaultSite of "/docs" give "X/docs".
                        pluginConfigurationControl.SiteUrl = SiteCollectionName + plugInProperties.DefaultSite;
                        pluginConfigurationControl.LogicalId = plugInProperties.Logicalid;
                        pluginConfigurationControl.DefaultTenant = plugInProperties.DefaultTenant;

                        pluginConfigurationControl.Dock = DockStyle.Top;
                        pluginConfigurationControl.Size = new System.Drawing.Size(676, 251);
                        // Each panel takes the next row in column 0, in list order.
                        Table.Controls.Add(pluginConfigurationControl, 0, rowCount);
                        rowCount ++;
                    }
                }
            }
            // Added after filling; with no qualifying features the table is empty.
            Controls.Add(Table);
        }
    }
}
