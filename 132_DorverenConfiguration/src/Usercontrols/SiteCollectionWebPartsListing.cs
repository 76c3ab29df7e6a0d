/*
 * On load, asks Helper for the feature nodes installed in the site collection named by
 * SiteCollectionName within the web application WebApplicationGuid, keeps the web part category
 * items, shows them as checkable tree nodes, then fills the right panel with a
 * WebPartConfiguration. Callers must set WebApplicationGuid and SiteCollectionName before the
 * control loads, because loading reads them. The three load steps run in order: splitInformation
 * builds the list that loadTree reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.Configuration.classes;


namespace Dorveren.Configuration.Usercontrols
{
    public partial class SiteCollectionWebPartsListing : UserControl
    {


        #region entry points



        public string WebApplicationName { get; set; }
        public Guid WebApplicationGuid { get; set; }
        public string SiteCollectionName { get; set; }
        public Guid SiteCollectionGuid { get; set; }
        public List<DorverenFeature> FeaturesList { get; set; }
        public List<DorverenFeature> Dorveren10WorkspaceList { get; set; }
        public List<DorverenFeature> Dorveren10WorkspaceMainList { get; set; }
        public List<DorverenFeature> Dorveren10WorkspacePlugInList { get; set; }
        public List<DorverenFeature> Dorveren10WorkspaceWebPartList { get; set; }
        public List<DorverenFeature> Dorveren10WorkspaceOtherList { get; set; }
        #endregion



        /// <summary>
        /// Initializes a new instance of the <see cref="SiteCollectionWebPartsListing"/> class.
        /// </summary>
        public SiteCollectionWebPartsListing()
        {
            InitializeComponent();
        }

 
      
        /// <summary>
        /// Handles the Load event of the SiteCollectionWebPartsListing control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SiteCollectionWebPartsListing_Load(object sender, EventArgs e)
        {
            //Step 1 : loadSiteCollectionFeatures
            List<DorverenFeature> features = loadSiteCollectionFeatures();

            //Step 2 : splitInformation into lists separatly
            splitInformation(features);

            //Step 3 : loadTree
            loadTree();

            // Added only after the tree is built; docking to Fill makes it take the whole
            // right-docked configuration panel.
            WebPartConfiguration webpConfig = new WebPartConfiguration();
            webpConfig.Dock = DockStyle.Fill;
            this.pnlWebPartConfiguration.Controls.Add(webpConfig);

        }


        private List<DorverenFeature> loadSiteCollectionFeatures()
        {
            List<DorverenFeature> Features = null;
            try
            {
                // Both the web application GUID and the site collection name are passed, so the
                // result depends on the properties set before loading.
                Features = Helper.GetInstalledSolutionNodes(WebApplicationGuid, SiteCollectionName);
            }
            catch (Exception ex)
            {
                // A failure is logged under this method's name with its message and stack trace,
                // then rethrown to the Load handler, so the tree is never built from a missing
                // list.
                Logger.WriteLogFile("loadSiteCollectionFeatures", ex.Message, ex.StackTrace);
                throw ex;
            }
            return Features;
        }

        /// <summary>
        /// Splits the information into sub lists.
        /// </summary>
        /// <param name="features">The features.</param>
        private void splitInformation(List<DorverenFeature> features)
        {
            // New lists are created on each call, so a second load replaces earlier results
            // instead of appending to them.
            Dorveren10WorkspaceMainList = new List<DorverenFeature>();
            Dorveren10WorkspacePlugInList = new List<DorverenFeature>();
            Dorveren10WorkspaceWebPartList = new List<DorverenFeature>();
            Dorveren10WorkspaceOtherList = new List<DorverenFeature>();

            foreach (DorverenFeature featureItem in features)
            {
                Dorveren10Category category = featureItem.CategoryType;

                // Only WebPartCategory items are kept; every other category hits default and is
                // dropped. For example, categories WebPart, Other, WebPart leave two items in the
                // web part list.
                switch (category)
                {
                    case Dorveren10Category.WebPartCategory:
                        Dorveren10WorkspaceWebPartList.Add(featureItem);
                        break;
                    default: break;

                }
            }

        }

        /// <summary>
        /// Loads the tree.
        /// </summary>
        private void loadTree()
        {
            try
            {
                FeaturesList = new List<DorverenFeature>();

                // Clearing first stops a repeated load from adding duplicate nodes.
                treeFeatures.Nodes.Clear();

                TreeNode treeItem;

                foreach (DorverenFeature featureItem in Dorveren10WorkspaceWebPartList)
                {
                    treeItem = new TreeNode(featureItem.FeatureName);
                    // The checkbox state starts from the feature's IsChecked flag.
                    treeItem.Checked = featureItem.IsChecked;
                    treeFeatures.Nodes.Add(treeItem);
                    // FeaturesList is filled in the same order as the nodes, so root node i
                    // corresponds to FeaturesList[i].
                    FeaturesList.Add(featureItem);
                }

            
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("loadTree", ex.Message, ex.StackTrace);
                throw ex;
            }

        }


    }
}
