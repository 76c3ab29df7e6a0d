/*
 * Shows a site collection's workspace features as a flat checkbox tree and applies the user's
 * choices to SharePoint. On load, features come from Helper and are kept only when the farm
 * property bag has a matching key. They are sorted into four category lists and turned into root
 * tree nodes in category order, with FeaturesList rebuilt alongside as the set that saving acts
 * on. Checking a node updates the matching feature and the select-all box. Saving needs a checked
 * main-category node, then re-activates each checked feature, deactivates each unchecked one and
 * writes the selection into the tracking data passed in. Other public methods read the content
 * database's FILESTREAM path into public fields and fill a side panel with one feature's
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Dorveren.Configuration.classes;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint;
using System.IO;
using System.Data.SqlClient;
using Microsoft.SharePoint.Utilities;
using Dorveren.Configuration.Filestream.Classes;

namespace Dorveren.Configuration.Usercontrols
{
    public partial class SiteCollectionFeatureListing : UserControl
    {
        #region Properties
        /// <summary>
        /// Raised by saveInformation with a progress text such as "Activating " plus the feature
        /// name; each raise is guarded by a null check, so having no subscriber is fine.
        /// </summary>
        public event FeatureStautsText FeatureStautsChanged;
        public string WebApplicationName
        {
            get
            {
                return this.webApplicationName;
            }
            set
            {
                this.webApplicationName = value;
            }
        }

        public Guid WebApplicationGuid
        {
            get
            {
                return this.webApplicationGuid;
            }
            set
            {
                this.webApplicationGuid = value;
            }
        }

        public string SiteCollectionName
        {
            get
            {
                return this.siteCollectionName;
            }
            set
            {
                this.siteCollectionName = value;
            }
        }

        public Guid SiteCollectionGuid
        {
            get
            {
                return this.siteCollectionGuid;
            }
            set
            {
                this.siteCollectionGuid = value;
            }
        }

        /// <summary>
        /// Rebuilt by loadTree and read by treeFeatures_AfterCheck and saveInformation. It can hold
        /// one feature that has no tree node (see loadTree).
        /// </summary>
        public List<DorverenFeature> FeaturesList
        {
            get
            {
                return this.featuresList;
            }
            set
            {
                this.featuresList = value;
            }
        }

        public List<DorverenFeature> Dorveren10WorkspaceList
        {
            get
            {
                return this.dorveren10WorkspaceList;
            }
            set
            {
                this.dorveren10WorkspaceList = value;
            }
        }

        public List<DorverenFeature> Dorveren10WorkspaceMainList
        {
            get
            {
                return this.dorveren10WorkspaceMainList;
            }
            set
            {
                this.dorveren10WorkspaceMainList = value;
            }
        }

        public List<DorverenFeature> Dorveren10WorkspacePlugInList
        {
            get
            {
                return this.dorveren10WorkspacePlugInList;
            }
            set
            {
                this.dorveren10WorkspacePlugInList = value;
            }
        }

        public List<DorverenFeature> Dorveren10WorkspaceWebPartList
        {
            get
            {
                return this.dorveren10WorkspaceWebPartList;
            }
            set
            {
                this.dorveren10WorkspaceWebPartList = value;
            }
        }

        public List<DorverenFeature> Dorveren10WorkspaceOtherList
        {
            get
            {
                return this.dorveren10WorkspaceOtherList;
            }
            set
            {
                this.dorveren10WorkspaceOtherList = value;
            }
        }

        private string webApplicationName;
        private Guid webApplicationGuid;
        private string siteCollectionName;
        private Guid siteCollectionGuid;
        /// <summary>
        /// Backing fields for the properties above; the four category lists are replaced on every
        /// call to splitInformation.
        /// </summary>
        private List<DorverenFeature> featuresList;
        private List<DorverenFeature> dorveren10WorkspaceList;
        private List<DorverenFeature> dorveren10WorkspaceMainList;
        private List<DorverenFeature> dorveren10WorkspacePlugInList;
        private List<DorverenFeature> dorveren10WorkspaceWebPartList;
        private List<DorverenFeature> dorveren10WorkspaceOtherList;
        #endregion

        /// <summary>
        /// Set by loadFileStreamInstalledPath: true only when the first FILESTREAM file row has a
        /// non-empty path.
        /// </summary>
        public bool IsFileStreamEnabled = false;
        /// <summary>
        /// The FILESTREAM file path read from the content database; ProcessFileStream creates this
        /// directory when it is missing.
        /// </summary>
        public string BlobStorePath = string.Empty;
        /// <summary>
        /// Filled by saveInformation with the id of every checked feature. Nothing in this class
        /// clears it, so each save appends to the earlier ids.
        /// </summary>
        public List<Guid> ActiveFeatureIds = new List<Guid>();

        public SiteCollectionFeatureListing()
        {
            InitializeComponent();
        }

        #region Events
        /// <summary>
        /// Runs the load steps in a fixed order: fetch features, sort them into category lists,
        /// then build the tree from those lists.
        /// </summary>
        private void SiteCollectionFeatureListing_Load(object sender, EventArgs e)
        {
            // Exceptions from the helper are logged and rethrown, so a failure here stops the rest
            // of the load.
            List<DorverenFeature> features = loadSiteCollectionFeatures();
            splitInformation(features);
            loadTree();
            // The deployment panel stays hidden even though loadDeploymentConfiguration adds
            // controls to it.
            this.pnlDeploymentConfiguration.Visible = false;
            this.treeFeatures.ExpandAll();
            // With AutoCheck off, a click no longer toggles the box by itself.
            // chkCheckAllFeatures_CheckedChanged sets the nodes, and treeFeatures_AfterCheck then
            // sets the box's state from them.
            this.chkCheckAllFeatures.AutoCheck = false;
        }

        /// <summary>
        /// Finds the content database of the site collection and reads the physical path of its
        /// FILESTREAM file. Any failure is logged and swallowed, leaving BlobStorePath and
        /// IsFileStreamEnabled as they were.
        /// </summary>
        public void loadFileStreamInstalledPath()
        {
            try
            {
                // SiteCollectionGuid must already be set; an unset Guid makes the SPSite
                // constructor throw, which lands in the catch below.
                using (SPSite siteCollection = new SPSite(this.SiteCollectionGuid))
                {
                    string contentdb = string.Empty;
                    string instanceName = string.Empty;

                    SqlConnection dbConn = null;
                    SPContentDatabase cdb = siteCollection.ContentDatabase;
                    contentdb = cdb.DisplayName;
                    instanceName = cdb.Server;

                    // The database display name is used as the catalog and the database server as
                    // the data source.
                    dbConn = GetDBConnection(instanceName, contentdb);
                    dbConn.Open();

                    // Lists the physical paths of the database's FILESTREAM files; only the first
                    // row is used.
                    String objQry = "select physical_name from sys.database_files where type_desc='FILESTREAM'";
                    SqlCommand objCmd = new SqlCommand(objQry, dbConn);
                    SqlDataReader dr = objCmd.ExecuteReader();
                    string Path = string.Empty;
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // The break means only the first row is read, even when the database
                            // has several FILESTREAM files.
                            Path = dr[0].ToString();
                            this.BlobStorePath = Path;
                            // A row whose value is empty leaves FileStream marked as disabled
                            // while still setting BlobStorePath to that empty text.
                            this.IsFileStreamEnabled = !string.IsNullOrEmpty(Path);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // No rethrow here, so callers cannot tell a failed lookup from a database without
                // FILESTREAM.
                Logger.WriteLogFile("loadFileStreamInstalledPath", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds an unopened connection that uses Windows authentication; the caller must open it.
        /// </summary>
        private SqlConnection GetDBConnection(string dbInstanceName, string contentdbName)
        {
            // Example: server "SQL01" and database "WSS_Content" give "Data Source=SQL01;Initial
            // Catalog=WSS_Content;Trusted_Connection=yes;connection timeout=30".
            string connectionString = string.Format("Data Source={0};Initial Catalog={1};Trusted_Connection=yes;connection timeout=30", dbInstanceName, contentdbName);
            SqlConnection dbConn = null;
            try 
            { 
                // The constructor parses the string, so a malformed connection string fails here
                // rather than at Open. That error is logged and rethrown.
                dbConn = new SqlConnection(connectionString); 
            }
            catch (Exception ex)
            {
                Filestream.Classes.Utilities.Logger("GetDBConnection", ex.Message, ex.StackTrace);
                throw ex;
            }
            return dbConn;
        }
        #endregion

        #region private functions
        /// <summary>
        /// Sorts features into the four category lists. A feature is kept only when its id is
        /// non-empty and the local farm's property bag has the matching workspace key.
        /// </summary>
        private void splitInformation(List<DorverenFeature> features)
        {
            // New lists on every call, so a reload never carries features over from an earlier
            // one.
            this.Dorveren10WorkspaceMainList = new List<DorverenFeature>();
            this.Dorveren10WorkspacePlugInList = new List<DorverenFeature>();
            this.Dorveren10WorkspaceWebPartList = new List<DorverenFeature>();
            this.Dorveren10WorkspaceOtherList = new List<DorverenFeature>();
            
            string featureId;
            string propertyBagKey;
            foreach (DorverenFeature feature in features)
            {
                featureId = feature.FeatureId;
                if (!string.IsNullOrEmpty(featureId))
                {
                    // Braces are stripped so the key uses the bare id. For example, "{abc}" gives
                    // "Dorveren_Workspace_Feature_abc".
                    featureId = featureId.Replace("{", "").Replace("}", "");
                    propertyBagKey = "Dorveren_Workspace_Feature_" + featureId;
                    // Features without a farm property-bag entry are dropped and never appear in
                    // the tree.
                    if (SPFarm.Local.Properties.ContainsKey(propertyBagKey))
                    {
                        // A CategoryType outside these four cases matches no branch, so that
                        // feature is dropped too.
                        switch (feature.CategoryType)
                        {
                            case Dorveren10Category.MainCategory:
                                this.Dorveren10WorkspaceMainList.Add(feature);
                                break;
                            case Dorveren10Category.PluginCategory:
                                this.Dorveren10WorkspacePlugInList.Add(feature);
                                break;
                            case Dorveren10Category.WebPartCategory:
                                this.Dorveren10WorkspaceWebPartList.Add(feature);
                                break;
                            case Dorveren10Category.Others:
                                this.Dorveren10WorkspaceOtherList.Add(feature);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one root node per feature in the order main, plugin, web part, other, and
        /// rebuilds FeaturesList to match. Node text is the feature name, which
        /// treeFeatures_AfterCheck later uses to find the feature.
        /// </summary>
        private void loadTree()
        {
            try
            {
                // Clearing both the list and the nodes keeps them in step when the tree is
                // rebuilt.
                this.FeaturesList = new List<DorverenFeature>();
                this.treeFeatures.Nodes.Clear();
                foreach (DorverenFeature feature in this.Dorveren10WorkspaceMainList)
                {
                    // Checked is set before the node is added to the tree, so AfterCheck does not
                    // fire while loading and IsCheckedChanged keeps its loaded value.
                    TreeNode item = new TreeNode(feature.FeatureName);
                    item.Checked = feature.IsChecked;
                    // The tag is a string literal that IsWorkspaceSelected compares against.
                    item.Tag = "MainCategory";
                    this.treeFeatures.Nodes.Add(item);
                   this. FeaturesList.Add(feature);
                }

                foreach (DorverenFeature feature in this.Dorveren10WorkspacePlugInList)
                {
                    TreeNode item = new TreeNode(feature.FeatureName);
                    item.Checked = feature.IsChecked;
                    item.Tag = "PluginCategory";
                    // For this one plugin, a companion web-part feature is added to FeaturesList
                    // just before it, without a tree node. It is therefore saved with the others,
                    // but no tree check updates it unless a node has the same name.
                    if (feature.FeatureId.Equals("{d87d4ac8-7b44-42c2-9fdb-4115df75fcfb}"))
                    {
                        // Find returns null when the companion is absent, and then nothing extra
                        // is added.
                        DorverenFeature newFeature = Dorveren10WorkspaceWebPartList.Find((o) => o.FeatureId.Equals("{72a838db-2f13-4ec3-bcf8-174356f971a5}"));
                        if (newFeature != null)
                        {
                            this.FeaturesList.Add(newFeature );
                        }
                    }
                    this.treeFeatures.Nodes.Add(item);
                    this.FeaturesList.Add(feature);
                }

                foreach (DorverenFeature feature in this.Dorveren10WorkspaceWebPartList)
                {
                    // The companion feature gets no node of its own. If the plugin that pulls it
                    // in is absent, it also stays out of FeaturesList.
                    if (!feature.FeatureId.Equals("{72a838db-2f13-4ec3-bcf8-174356f971a5}"))
                    {
                        TreeNode item = new TreeNode(feature.FeatureName);
                        item.Checked = feature.IsChecked;
                        item.Tag = "WebPartCategory";
                        this.treeFeatures.Nodes.Add(item);
                        this.FeaturesList.Add(feature);
                    }
                }

                // The same companion id is skipped here, so it never gets a node under any
                // category.
                foreach (DorverenFeature feature in this.Dorveren10WorkspaceOtherList)
                {
                    if (!feature.FeatureId.Equals("{72a838db-2f13-4ec3-bcf8-174356f971a5}"))
                    {
                        TreeNode item = new TreeNode(feature.FeatureName);
                        item.Checked = feature.IsChecked;
                        item.Tag = "OtherCategory";
                        this.treeFeatures.Nodes.Add(item);
                        this.FeaturesList.Add(feature);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("LoadTree", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Returns whatever Helper gives for the web application and site collection name; errors
        /// are logged and rethrown to the Load handler.
        /// </summary>
        private List<DorverenFeature> loadSiteCollectionFeatures()
        {
            List<DorverenFeature> features = null;
            try
            {
                features = Helper.GetInstalledSolutionNodes(this.WebApplicationGuid, this.SiteCollectionName);
            }
            catch (Exception ex)
            { 
                Logger.WriteLogFile("loadSiteCollectionFeatures",ex.Message,ex.StackTrace);
                throw ex; 
            }
            return features;
        }

        /// <summary>
        /// Runs after any node's check state changes, including the changes made by the select-all
        /// handler.
        /// </summary>
        private void treeFeatures_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // Any configuration panel shown for the previous selection is removed on every check
            // change.
            this.clearDeploymentConfiguration();
            bool isChecked = true;
            bool allChecked;
            // Only root nodes exist, so this checks every feature node. An empty tree leaves
            // isChecked true.
            foreach (TreeNode item in this.treeFeatures.Nodes)
            {
                allChecked = (item.Checked) ? true : false;
                if (!allChecked)
                {
                    isChecked = false;
                    break;
                }
            }

            // Example: with 3 nodes of which 2 are checked, the loop stops at the unchecked one
            // and the select-all box is cleared.
            this.chkCheckAllFeatures.Checked = isChecked;
            // Features are matched by name against the node text; only the first feature with that
            // name is updated.
            foreach (DorverenFeature feature in FeaturesList)
            {
                if(feature.FeatureName.Equals(node.Text))
                {
                    // IsCheckedChanged flips on every change, so checking and then unchecking a
                    // node returns it to its starting value.
                    feature.IsCheckedChanged = !feature.IsCheckedChanged;
                    feature.IsChecked = node.Checked;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes whatever configuration control was last added to the deployment panel.
        /// </summary>
        public void clearDeploymentConfiguration()
        {
            this.pnlDeploymentConfiguration.Controls.Clear();
        }

        /// <summary>
        /// Adds one configuration control for the feature to the deployment panel. One feature id
        /// gets a WebPartConfiguration; every other feature gets a PluginConfiguration filled from
        /// the property bag and deployment data. Errors are logged and swallowed.
        /// </summary>
        public void loadDeploymentConfiguration(DorverenFeature checkFeature)
        {
            try
            {
                // Throws FormatException for an id that is not a valid Guid, which skips
                // everything below and goes to the catch.
                Guid guId = new Guid(checkFeature.FeatureId);

                // This feature id gets the web-part control and no plugin lookup.
                if (checkFeature.FeatureId.Equals("{16991d39-cb0e-4f19-928d-b0b2f7f0f2f1}"))
                {
                    WebPartConfiguration webpartConfiguration = new WebPartConfiguration();
                    webpartConfiguration.Dock = DockStyle.Fill;
                    this.pnlDeploymentConfiguration.Controls.Add(webpartConfiguration);
                    return;
                }

                PluginConfiguration plugin = new PluginConfiguration();
                // Guid.ToString() gives the lowercase, brace-free form, so an id stored as
                // "{ABC...}" looks up "Dorveren_Plugin_abc...".
                PropertyBagConfigurations propertyBag = Helper.GetPropertybagInformation("Dorveren_Plugin_" + guId.ToString());
                // Without a property-bag entry the plugin control is still shown, carrying only
                // the feature name and an information message.
                if (propertyBag == null)
                {
                    plugin.Dock = DockStyle.Fill;
                    plugin.PluginFeatureName = checkFeature.FeatureName;
                    plugin.OperationMessage = "Information: No Property Bag setting matching the Feature Id was found";
                    this.pnlDeploymentConfiguration.Controls.Add(plugin);
                    return;
                }

                // Deployment details are looked up from the site collection name, the property
                // bag's default site and its logical id.
                DeploymentDetails details = Helper.GetDeploymentmentListDetails(this.SiteCollectionName, propertyBag.DefaultSite, propertyBag.Logicalid);
                if (details != null)
                {
                    // The found details are tagged with this feature's id. Remove runs before add
                    // for that id, and the lookup below reads back what the helper then holds.
                    details.FeatureId = guId;
                    Helper.RemoveFromDorveren10DeploymentList(guId);
                    Helper.AddToDorveren10DeploymentList(details);
                }

                // A null result means no stored deployment entry, and the property-bag defaults
                // are used instead.
                DeploymentDetails tempDetails = Helper.CheckIfDeploymentEntryExists(guId);
                 
                // DefaultLogicalId always comes from the property bag, whichever branch fills the
                // rest.
                plugin.DefaultLogicalId = propertyBag.Logicalid;
                // Default branch: SiteUrl is the site collection name with the default site
                // appended, Context is empty, and HostName, Port, ApplicationVersion and UseHttps
                // are left unset.
                if (tempDetails == null)
                {
                    plugin.PluginFeatureId = new Guid(checkFeature.FeatureId);
                    plugin.PluginFeatureName = checkFeature.FeatureName;
                    plugin.Title = propertyBag.Title;
                    plugin.SiteUrl = this.SiteCollectionName + propertyBag.DefaultSite;
                    plugin.LogicalId = propertyBag.Logicalid;
                    plugin.DefaultTenant = propertyBag.DefaultTenant;
                    plugin.Context = string.Empty;
                }
                else
                {
                    // Stored branch: every value except the feature name and DefaultLogicalId
                    // comes from the saved deployment entry.
                    plugin.PluginFeatureId = tempDetails.FeatureId;
                    plugin.PluginFeatureName = checkFeature.FeatureName;
                    plugin.Title = tempDetails.Title;
                    plugin.SiteUrl = tempDetails.SiteUrl;
                    plugin.HostName = tempDetails.HostName;
                    plugin.Port = tempDetails.Port;
                    plugin.ApplicationVersion = tempDetails.ApplicationVersion;
                    plugin.DefaultTenant = tempDetails.DefaultTenant;
                    plugin.Context = tempDetails.Context;
                    plugin.LogicalId = tempDetails.LogicalId;
                    plugin.UseHttps = tempDetails.UseHttps;
                }
                plugin.Dock = DockStyle.Fill;
                this.pnlDeploymentConfiguration.Controls.Add(plugin);
            }
            catch (Exception ex)
            {
                // Swallowed here, so a failure can leave the panel empty with no message to the
                // user.
                Logger.WriteLogFile("loadDeploymentConfiguration",ex.Message,ex.StackTrace);
            }
        }

        public void GetFileStreamInformation()
        {
        }

        /// <summary>
        /// USed for Saving the information into the trackingInformationFile.
        /// </summary>
        /// <param name="applicationTypes">Used for holding the information about the installed Features.</param>
        /// <returns>String value that depicts the value for manipulation while saving the tracking information at the parent level</returns>
        public string saveInformation(ref WorkSpaceApplicationType applicationTypes)
        {
            // The return codes are "000" for saved and "001" for no main feature checked; no other
            // value is returned.
            string result="000";//Saved Successfully
            bool isSiteCollectionPresent=false;
            // At least one root node tagged as main category must be checked, or nothing is
            // activated or recorded.
            if (!IsWorkspaceSelected())
            {
                return "001"; //No Parent Team Workspace is selected;
            }
            // Name and URL both take SiteCollectionName, which the pruning step later compares
            // with real site collection URLs.
            List<SiteCollectionTypeSiteCollection> sitecollections = new List<SiteCollectionTypeSiteCollection>();
            SiteCollectionTypeSiteCollection siteCollection = new SiteCollectionTypeSiteCollection();
            siteCollection.SiteCollectionName = this.SiteCollectionName;
            siteCollection.SiteCollectionURL = this.SiteCollectionName;
            SiteCollectionTypeSiteCollectionFeature siteCollectionFeature;

            foreach (DorverenFeature feature in FeaturesList)
            {
                siteCollectionFeature = new SiteCollectionTypeSiteCollectionFeature();
                // Only checked features are recorded in the tracking entry and in
                // ActiveFeatureIds.
                if (feature.IsChecked)
                {
                    // This Guid parse sits outside the try, so an invalid id ends saveInformation
                    // with an exception.
                    ActiveFeatureIds.Add(new Guid (feature.FeatureId));
                    try
                    {
                        siteCollectionFeature.FeatureGUID = feature.FeatureId;
                        siteCollectionFeature.FeatureName = feature.FeatureName;
                        siteCollection.Features.Add(siteCollectionFeature);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLogFile("ISA: saveInformation isChecked=true", ex.Message, ex.StackTrace);
                    }
                }

                // Checked features are deactivated and then activated, so even an already active
                // feature goes through a fresh activation. ActivateFeature only adds a feature
                // that is absent, so skipping the deactivation would leave an active one
                // untouched.
                if (feature.IsChecked)
                {
                    if (this.FeatureStautsChanged != null)
                        this.FeatureStautsChanged("Deactivating " + feature.FeatureName);
                    // Activate and Deactivate log and swallow their own errors, so one failing
                    // feature does not stop the loop.
                    DeactivateFeature(this.SiteCollectionGuid.ToString(), feature.FeatureId);

                    if (this.FeatureStautsChanged != null)
                        this.FeatureStautsChanged("Activating " + feature.FeatureName);
                    ActivateFeature(this.SiteCollectionGuid.ToString(), feature.FeatureId);
                }
                else
                {
                    // Unchecked features are deactivated whether or not they were active;
                    // DeactivateFeature does nothing when the feature is absent.
                    if (this.FeatureStautsChanged != null)
                        this.FeatureStautsChanged("Deactivating " + feature.FeatureName);
                    DeactivateFeature(this.SiteCollectionGuid.ToString(), feature.FeatureId);
                }
                              
            }

            try
            {
                // An existing entry with the same name is replaced in place, keeping its position
                // in the list.
                foreach (SiteCollectionTypeSiteCollection temp in applicationTypes.SiteCollections)
                {
                    if (temp.SiteCollectionName == this.SiteCollectionName)
                    {
                        int index = applicationTypes.SiteCollections.IndexOf(temp);
                         applicationTypes.SiteCollections[index] = siteCollection;
                        isSiteCollectionPresent = true;
                        break;
                    }
                }

                // With no matching entry, the new one is appended.
                if (isSiteCollectionPresent == false)
                {
                     applicationTypes.SiteCollections.Add(siteCollection);
                }

                // Pruning pass: each tracked entry is kept only if some site collection in some
                // web application has a URL equal to its name.
                SPWebApplicationCollection webApplications = Helper.GetWebApplicationList(); //All Web Applications
                string attachedSiteCollectionUrl = string.Empty;
                // Example: a stored entry whose name matches no current site collection URL is
                // removed; an entry matching one site keeps its place.
                foreach (SiteCollectionTypeSiteCollection tempSiteCollection in applicationTypes.SiteCollections.ToList())
                {
                    siteCollection = tempSiteCollection;
                    bool siteCollectionExists=false;
                    foreach (SPWebApplication webApp in webApplications)
                    {
                        foreach (SPSite siteCollectionObject in Helper.GetSiteCollectionList(webApp.Id))
                        {
                             attachedSiteCollectionUrl = siteCollection.SiteCollectionName;
                            
                            // The match is exact string equality, so a name that differs in case
                            // or a trailing slash counts as missing.
                            if (siteCollectionObject.Url.ToString() == siteCollection.SiteCollectionName)
                            {
                                siteCollectionExists = true;
                                break;
                            }
                        }

                        if (siteCollectionExists)
                        {
                            break;
                        }
                    }

                    if (!siteCollectionExists)
                    {

                        // A missing entry is removed from the list. The outer loop walks a copy,
                        // so the removal does not disturb it.
                        foreach (SiteCollectionTypeSiteCollection deleteTempSitecollection in applicationTypes.SiteCollections)
                        {
                            if (deleteTempSitecollection != null)
                            {
                                if (deleteTempSitecollection.SiteCollectionName == attachedSiteCollectionUrl.ToString())
                                {
                                    int index = applicationTypes.SiteCollections.IndexOf(deleteTempSitecollection);
                                    applicationTypes.SiteCollections.RemoveAt(index);
                                    break;
                                }
                            }
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                // Errors while updating or pruning are logged only, and the method still returns
                // "000".
                Logger.WriteLogFile("ISA: saveInformation isChecked=true", ex.Message, ex.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Builds web application and site collection descriptors from this control's properties,
        /// makes sure the BlobStorePath directory exists, then constructs a FileStreamConfiguration
        /// with them. Errors are logged and rethrown.
        /// </summary>
        private void ProcessFileStream()
        {
            try
            {
                DorverenWebApplicationItem webApplication = new DorverenWebApplicationItem();
                webApplication.WebApplicationGuid = this.WebApplicationGuid;
                webApplication.WebApplicationGuid = this.WebApplicationGuid;
                DorverenSiteCollectionItem siteCollection = new DorverenSiteCollectionItem();
                siteCollection.SiteCollectionName = this.SiteCollectionName;
                siteCollection.SiteCollectionGuid = this.SiteCollectionGuid;
                // An empty BlobStorePath makes DirectoryInfo throw ArgumentException, which is
                // logged and rethrown.
                DirectoryInfo directory = new DirectoryInfo(this.BlobStorePath);
                if (!directory.Exists)
                {
                    System.IO.Directory.CreateDirectory(this.BlobStorePath);
                }

                // The instance is not kept; constructing it is the whole effect of this step.
                FileStreamConfiguration config = new FileStreamConfiguration(webApplication, siteCollection, this.BlobStorePath);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("ProcessFileStream",ex.Message,ex.StackTrace);
                throw ex;
            }
        }

        //Check if the WorkSpace feature is selected
        private bool IsWorkspaceSelected()
        {
            // Only root nodes are checked, which covers every node that loadTree creates.
            foreach (TreeNode node in treeFeatures.Nodes)
            {
                // Tag is an object, so == compares references. It matches because loadTree stores
                // the same string literal, and the runtime interns literals.
                if (node.Tag == "MainCategory")
                {
                    if (node.Checked)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the feature to the site collection under elevated privileges, and only when it is
        /// not already active. Errors are logged and swallowed.
        /// </summary>
        public void ActivateFeature(string siteCollectionId , string featureId)
        {
            SPSecurity.CodeToRunElevated del = null;
            try
            {
                // Called before the elevated block, so a failed validation skips the activation
                // and is logged.
                Microsoft.SharePoint.Utilities.SPUtility.ValidateFormDigest();
                // The SPSite is opened inside the delegate so that it is created under the
                // elevated identity.
                del = delegate()
                {
                    using (SPSite siteCollection = new SPSite(new Guid (siteCollectionId)))
                    {
                        
                        // Skipping an already active feature makes repeated calls harmless.
                        if (siteCollection.Features[new Guid(featureId)] == null)
                        {
                            siteCollection.Features.Add(new Guid(featureId));
                        }
                    }
                };//delegate
                SPSecurity.RunWithElevatedPrivileges(del);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("ActivateFeature", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes the feature from the site collection under elevated privileges, and only when it
        /// is active. Errors are logged and swallowed.
        /// </summary>
        public void DeactivateFeature(string siteCollectionId, string featureId)
        {
            SPSecurity.CodeToRunElevated del = null;
            try
            {
                Microsoft.SharePoint.Utilities.SPUtility.ValidateFormDigest();
                del = delegate()
                {
                    using (SPSite siteCollection = new SPSite(new Guid(siteCollectionId)))
                    {
                        // A feature that is not active is left alone, so deactivating twice does
                        // nothing extra.
                        if (siteCollection.Features[new Guid(featureId)] != null)
                        {
                            siteCollection.Features.Remove(new Guid(featureId));
                        }
                    }
                };//delegate
                SPSecurity.RunWithElevatedPrivileges(del);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("DeactivateFeature", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Wired to Click. Because AutoCheck is off, Checked still shows the state before the
        /// click, so the nodes are set to its opposite.
        /// </summary>
        private void chkCheckAllFeatures_CheckedChanged(object sender, EventArgs e)
        {
            // Example: box unchecked, user clicks, so value is true and every node is checked; the
            // AfterCheck that follows sees all nodes checked and checks the box.
            bool value = (this.chkCheckAllFeatures.Checked) ? false : true;
            foreach (TreeNode treeItem in this.treeFeatures.Nodes)
                treeItem.Checked = value;
        }
        #endregion
    }
}
