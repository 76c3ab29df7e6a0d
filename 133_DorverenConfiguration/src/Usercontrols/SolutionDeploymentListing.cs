/*
 * Loads the deployed solution entries for the web application and site collection given by
 * WebApplicationGuid and SiteCollectionName, so both must be set before the control's Load event
 * fires. Load sorts the entries into four category lists and shows each as a checkbox node, in
 * category order, in a tree. Entries already checked are grayed, and gray nodes refuse check
 * changes. Checking a node flips flags on the matching feature, and the host's call to
 * DeploySolutions then deploys each newly checked feature to the web application through elevated
 * SharePoint calls and records the web application against the caller's matching solution entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SharePoint;
using System.Collections.ObjectModel;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Dorveren.Configuration.classes;
using System.Threading;
using System.Linq;
namespace Dorveren.Configuration.Usercontrols
{
    public partial class SolutionDeploymentListing : UserControl
    {
        #region Local Variables
        /// <summary>
        /// Backing fields for the public properties near the end of the class; the loading,
        /// deployment and configuration code read them through those properties.
        /// </summary>
        private string _webApplicationName;
        private Guid _webApplicationGuid = new Guid();
        private string _siteCollectionName;
        private Guid _siteCollectionGuid = new Guid();
        //Details of Site Feature List
        private List<DorverenFeature> _features;

        /// <summary>
        /// Rebuilt by loadTree in the same order as the tree nodes; AfterCheck and AfterSelect look
        /// features up in it by FeatureName, and CheckWorkspaceSelected and DeploySolutions iterate
        /// it.
        /// </summary>
        public List<DorverenFeature> FeaturesList
        {
            get { return _features; }
            set { _features = value; }
        }

        private List<DorverenFeature> _dorveren10Workspace;

        public List<DorverenFeature> Dorveren10WorkspaceList
        {
            get { return _dorveren10Workspace; }
            set { _dorveren10Workspace = value; }
        }

        /// <summary>
        /// This and the next three lists are replaced with new lists by splitInformation on every
        /// call.
        /// </summary>
        private List<DorverenFeature> _dorveren10WorkspaceMain;

        public List<DorverenFeature> Dorveren10WorkspaceMainList
        {
            get { return _dorveren10WorkspaceMain; }
            set { _dorveren10WorkspaceMain = value; }
        }

        private List<DorverenFeature> _dorveren10WorkspacePlugIn;

        public List<DorverenFeature> Dorveren10WorkspacePlugInList
        {
            get { return _dorveren10WorkspacePlugIn; }
            set { _dorveren10WorkspacePlugIn = value; }
        }

        private List<DorverenFeature> _dorveren10WorkspaceWebPart;

        public List<DorverenFeature> Dorveren10WorkspaceWebPartList
        {
            get { return _dorveren10WorkspaceWebPart; }
            set { _dorveren10WorkspaceWebPart = value; }
        }

        private List<DorverenFeature> _dorveren10WorkspaceOther;

        public List<DorverenFeature> Dorveren10WorkspaceOtherList
        {
            get { return _dorveren10WorkspaceOther; }
            set { _dorveren10WorkspaceOther = value; }
        }

        #endregion

        /// <summary>
        /// Makes sure the progress panel is shown only once per DeploySolutions run; that method
        /// resets it to false at its start.
        /// </summary>
        private bool IsMessageTextVisible = false;
        /// <summary>
        /// loadTree sets this to true as soon as any listed entry is unchecked, meaning something
        /// is still left to deploy; nothing in this class sets it back to false.
        /// </summary>
        public bool ControlVisible = false;


        #region Constructor
        public SolutionDeploymentListing()
        {
            InitializeComponent();
        }
        #endregion
        public List<Guid> ActiveFeatureIds = new List<Guid>();
        /// <summary>
        /// The order matters: loadTree iterates the category lists that splitInformation creates,
        /// so building the tree first would hit null lists. The right-hand configuration panel is
        /// hidden once the tree is filled.
        /// </summary>
        private void SiteCollectionFeatureListing_Load(object sender, EventArgs e)
        {


            List<DorverenFeature> features = this.loadSiteCollectionFeatures();
            splitInformation(features); //split for dorveren, plugin and others
            this.loadTree();
            this.pnlDeploymentConfiguration.Visible = false;

        }


        /// <summary>
        /// A feature whose CategoryType matches none of the four cases is dropped, because the
        /// switch has no default branch. A null list throws in the foreach.
        /// </summary>
        private void splitInformation(List<DorverenFeature> features)
        {
            Dorveren10WorkspaceMainList = new List<DorverenFeature>();
            Dorveren10WorkspacePlugInList = new List<DorverenFeature>();
            Dorveren10WorkspaceWebPartList = new List<DorverenFeature>();
            Dorveren10WorkspaceOtherList = new List<DorverenFeature>();
            foreach (DorverenFeature feature in features)
            {
                switch (feature.CategoryType)
                {
                    case Dorveren10Category.MainCategory:
                        Dorveren10WorkspaceMainList.Add(feature);
                        break;
                    case Dorveren10Category.PluginCategory:
                        Dorveren10WorkspacePlugInList.Add(feature);
                        break;
                    case Dorveren10Category.WebPartCategory:
                        Dorveren10WorkspaceWebPartList.Add(feature);
                        break;
                    case Dorveren10Category.Others:
                        Dorveren10WorkspaceOtherList.Add(feature);
                        break;
                }
            }
        }

        /// <summary>
        /// Each category list is added in turn as Main, Plugin, WebPart and Other, all as root
        /// nodes. The node text is the FeatureName, which is what the event handlers later match
        /// on. The Tag string records the category.
        /// </summary>
        private void loadTree()
        {
            try
            {

                this.FeaturesList = new List<DorverenFeature>();
                // Clearing the tree does not clear Helper.Dorveren10DeployedSolutionList. Loading
                // the tree again appends a second entry for every package.
                treeFeatures.Nodes.Clear();
                foreach (DorverenFeature feature in Dorveren10WorkspaceMainList)
                {
                    TreeNode node = new TreeNode(feature.FeatureName);
                    // Checked is set before the node joins the tree, so no BeforeCheck or
                    // AfterCheck fires and the feature's flags are not toggled while loading.
                    node.Checked = feature.IsChecked;
                    // A gray foreground is the marker treeFeatures_BeforeCheck and
                    // treeFeatures_BeforeSelect test, so a node that loads checked can be neither
                    // unchecked nor selected.
                    if (node.Checked)
                        node.ForeColor = Color.Gray;
                    else
                        ControlVisible = true;
                    node.Tag = "MainCategory";
                    treeFeatures.Nodes.Add(node);
                    this.FeaturesList.Add(feature);


                    // DeploySolution later finds this entry by comparing SolutionId with the
                    // solution GUID in "B" format and marks it deployed. A FeatureId is therefore
                    // only matched when it is written in braces with lowercase hex.
                    Helper.Dorveren10DeployedSolutionList.Add(new SolutionDetail
                    {
                        SolutionId = feature.FeatureId,
                        Title = feature.FeatureName,
                        IsChecked = node.Checked,

                    });


                }

                //plugins
                foreach (DorverenFeature feature in Dorveren10WorkspacePlugInList)
                {
                    TreeNode node = new TreeNode(feature.FeatureName);
                    node.Checked = feature.IsChecked;
                    if (node.Checked)
                        node.ForeColor = Color.Gray;
                    else
                        ControlVisible = true;
                    node.Tag = "PluginCategory";
                    treeFeatures.Nodes.Add(node);
                    this.FeaturesList.Add(feature);

                    Helper.Dorveren10DeployedSolutionList.Add(new SolutionDetail
                   {
                       SolutionId = feature.FeatureId,
                       Title = feature.FeatureName,
                       IsChecked = node.Checked,

                    });

                }

                //webparts
                foreach (DorverenFeature feature in Dorveren10WorkspaceWebPartList)
                {
                    TreeNode node = new TreeNode(feature.FeatureName);
                    node.Checked = feature.IsChecked;
                    if (node.Checked)
                        node.ForeColor = Color.Gray;
                    else
                        ControlVisible = true;
                    node.Tag = "WebPartCategory";
                    treeFeatures.Nodes.Add(node);
                    this.FeaturesList.Add(feature);


                    Helper.Dorveren10DeployedSolutionList.Add(new SolutionDetail
                    {
                        SolutionId = feature.FeatureId,
                        Title = feature.FeatureName,
                        IsChecked = node.Checked,

                    });

                }

                //others
                foreach (DorverenFeature feature in Dorveren10WorkspaceOtherList)
                {
                    // Unlike the other three loops, the node is added to the tree before its
                    // colour is set. Checked is still set before the add, so loading raises no
                    // check events here either.
                    TreeNode node = new TreeNode(feature.FeatureName);
                    node.Checked = feature.IsChecked;
                    node.Tag = "OtherCategory";
                    treeFeatures.Nodes.Add(node);
                    if (node.Checked)
                        node.ForeColor = Color.Gray;
                    else
                        ControlVisible = true;
                    this.FeaturesList.Add(feature);

                    Helper.Dorveren10DeployedSolutionList.Add(new SolutionDetail
                    {
                        SolutionId = feature.FeatureId,
                        Title = feature.FeatureName,
                        IsChecked = node.Checked,

                    });

                }


            }

            catch (Exception ex)
            {
                // The error is logged and rethrown, so the Load handler fails and the tree stays
                // partly filled.
                Logger.WriteLogFile("LoadTree", ex.Message, ex.StackTrace);
                throw ex;
            }
        }

        #region Private functions


        /// <summary>
        /// Passes the web application GUID and the site collection name to Helper. Any failure is
        /// logged and rethrown to the Load handler.
        /// </summary>
        private List<DorverenFeature> loadSiteCollectionFeatures()
        {
            List<DorverenFeature> features = null;
            try
            {
                features = Helper.GetDeployedSolutionNodes(this.WebApplicationGuid, this.SiteCollectionName);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("loadSiteCollectionFeatures", ex.Message, ex.StackTrace);
                throw ex;
            }
            return features;


        }

        //it will only get called when it is changed.
        private void treeFeatures_AfterCheck(object sender, TreeViewEventArgs e)
        {

            // Clears the configuration panel, then toggles the first feature whose name equals the
            // node text; with duplicate names only the first one changes. For example, an entry
            // loaded unchecked that the user checks ends with IsChecked and IsCheckedChanged both
            // true; unchecking it again returns both to false, so DeploySolutions skips it.
            TreeNode currentNode = e.Node;
            clearDeploymentConfiguration();


            foreach (DorverenFeature feature in FeaturesList)
            {
                if (feature.FeatureName.Equals(currentNode.Text))
                {
                    feature.IsCheckedChanged = !feature.IsCheckedChanged;
                    feature.IsChecked = !feature.IsChecked;
                    break;
                }
            }
        }


        /// <summary>
        /// Removes whatever configuration control loadDeploymentConfiguration placed in the
        /// right-hand panel.
        /// </summary>
        public void clearDeploymentConfiguration()
        {
            this.pnlDeploymentConfiguration.Controls.Clear();
        }
        /// <summary>
        /// Fills the right-hand panel with a configuration control for one feature. The Guid
        /// constructor throws FormatException on a malformed FeatureId; the catch at the end only
        /// logs it, so the panel stays empty.
        /// </summary>
        public void loadDeploymentConfiguration(DorverenFeature checkFeature)
        {
            try
            {

                Guid featureId = new Guid(checkFeature.FeatureId);

                // A plain case-sensitive string comparison, so the same GUID written with other
                // casing or without braces falls through to the plugin path.
                if (checkFeature.FeatureId.Equals("{16991d39-cb0e-4f19-928d-b0b2f7f0f2f1}"))
                {

                    WebPartConfiguration wp = new WebPartConfiguration();
                    wp.Dock = DockStyle.Fill;
                    this.pnlDeploymentConfiguration.Controls.Add(wp);
                    return;
                }

                // The property bag key uses Guid.ToString(), which gives lowercase hex without
                // braces, whatever form FeatureId had.
                PluginConfiguration plugIn = new PluginConfiguration();

                //check if featureid is present in property bag
                PropertyBagConfigurations propertyBagSetting = Helper.GetPropertybagInformation(
                    "Dorveren_Plugin_" + featureId.ToString());
                // When the property bag has no entry under "Dorveren_Plugin_" plus the id, the
                // plugin page shows with only its name and an information message.
                if (propertyBagSetting == null)
                {
                    plugIn.Dock = DockStyle.Fill;
                    plugIn.PluginFeatureName = checkFeature.FeatureName;

                    plugIn.OperationMessage =
                        "Information: No Property Bag setting matching the Feature Id was found";
                    this.pnlDeploymentConfiguration.Controls.Add(plugIn);
                    return;
                }


                //check to read if deployment list contains it. 
                //overwrite  propertybag setting with deployment list information
                DeploymentDetails deploymentItem = Helper.GetDeploymentmentListDetails(SiteCollectionName,
                    propertyBagSetting.DefaultSite, propertyBagSetting.Logicalid);

                // A matching deployment list entry replaces any earlier entry for this feature:
                // removing first keeps a single entry per feature id. It then takes priority over
                // the property bag values below.
                if (deploymentItem != null)
                {
                    deploymentItem.FeatureId = featureId;
                    Helper.RemoveFromDorveren10DeploymentList(featureId);
                    Helper.AddToDorveren10DeploymentList(deploymentItem);


                }

                //check if deployment list is added. 
                DeploymentDetails deploymentItemCheck = Helper.CheckIfDeploymentEntryExists(featureId);
                // The lookup just above returns the entry stored a step earlier when one was
                // found, or an older stored entry, or null.
                plugIn.DefaultLogicalId = propertyBagSetting.Logicalid;
                if (deploymentItemCheck == null)
                {

                    plugIn.PluginFeatureId = new Guid(checkFeature.FeatureId);
                    plugIn.PluginFeatureName = checkFeature.FeatureName;
                    plugIn.Title = propertyBagSetting.Title;
                    // Plain concatenation with no separator added, so DefaultSite must carry its
                    // own leading slash when SiteCollectionName lacks a trailing one.
                    plugIn.SiteUrl = SiteCollectionName + propertyBagSetting.DefaultSite;
                    plugIn.LogicalId = propertyBagSetting.Logicalid;
                    plugIn.DefaultTenant = propertyBagSetting.DefaultTenant;
                    // HostName, Port, ApplicationVersion and UseHttps are not set on this path and
                    // keep the control's defaults.
                    plugIn.Context = string.Empty;

                }

                else
                {
                    plugIn.PluginFeatureId = deploymentItemCheck.FeatureId;
                    plugIn.PluginFeatureName = checkFeature.FeatureName;
                    plugIn.Title = deploymentItemCheck.Title;
                    plugIn.SiteUrl = deploymentItemCheck.SiteUrl;
                    plugIn.HostName = deploymentItemCheck.HostName;
                    plugIn.Port = deploymentItemCheck.Port;
                    plugIn.ApplicationVersion = deploymentItemCheck.ApplicationVersion;
                    plugIn.DefaultTenant = deploymentItemCheck.DefaultTenant;
                    plugIn.Context = deploymentItemCheck.Context;
                    plugIn.LogicalId = deploymentItemCheck.LogicalId;
                    plugIn.UseHttps = deploymentItemCheck.UseHttps;
                }


                plugIn.Dock = DockStyle.Fill;
                this.pnlDeploymentConfiguration.Controls.Add(plugIn);
            }

            catch (Exception ex)
            {
                // Any failure is logged and swallowed; the panel may hold nothing.
                Logger.WriteLogFile("loadDeploymentConfiguration", ex.Message, ex.StackTrace);
            }
        }


        #endregion

        #region Loading the deployment configuration


        /// <summary>
        /// Returns false and shows an error box as soon as any MainCategory feature is unchecked.
        /// An empty FeaturesList returns true.
        /// </summary>
        private bool CheckWorkspaceSelected()
        {
            //iteratethrough to check each selcted item
            foreach (DorverenFeature feature in FeaturesList)
            {
                if (!feature.IsChecked)
                {
                    if (feature.CategoryType == Dorveren10Category.MainCategory)
                    {
                        MessageBox.Show("Please select Dorveren Workspace to continue.", "Dorveren Workspace Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Deploys each feature the user newly checked in this session, meaning IsCheckedChanged
        /// and IsChecked are both true. Features that loaded checked are skipped, because they
        /// cannot be toggled. The work runs on the UI thread, and each DeploySolution call can
        /// block for up to about 100 seconds.
        /// </summary>
        public bool DeploySolutions(ref WorkSpaceApplicationType applicationTypes)
        {
            try
            {

                IsMessageTextVisible = false;

                // This check runs first, so nothing is deployed while a workspace entry is
                // unchecked.
                if (!CheckWorkspaceSelected()) return false;


                List<SolutionTypeSolution> solutions = null;

                // .. in the case of an external app, then some solutions may already be deployed.
                if (applicationTypes == null) solutions = new List<SolutionTypeSolution>();
                else solutions = applicationTypes.Solutions;



                foreach (DorverenFeature feature in FeaturesList)
                {
                    SolutionTypeSolution solutionTypeSolution = new SolutionTypeSolution();


                    if (feature.IsCheckedChanged)
                    {
                        if (feature.IsChecked)
                        {

                            // Shows the progress panel before the first deployment only.
                            if (!IsMessageTextVisible)
                            {
                                lblMsg.BringToFront();
                                lblMsg.Visible = true;
                                pnlDeployMsg.Visible = true;
                                // Forces an immediate repaint, because the blocking deployment
                                // that follows stops the message loop from painting.
                                pnlDeployMsg.Update();
                                lblMsg.Update();


                            }
                            IsMessageTextVisible = true;

                            //deploying solution
                            DeploySolution(feature.FeatureId);


                            // The SolutionTypeSolution built here only borrows a WebApplications
                            // list; the record reaches the caller through the matching item in
                            // solutions.
                            solutionTypeSolution.SolutionGUID = feature.FeatureId;
                            solutionTypeSolution.SolutionName = feature.FeatureName;



                            // If this returns null, the UseClaimsAuthentication read below throws;
                            // the inner catch logs it and the loop moves on to the next feature.
                            SPWebApplication webapp = Helper.GetWebApplication(this.WebApplicationGuid);
                            SolutionTypeSolutionWebApplication solutionTypeSolutionWebapp = new SolutionTypeSolutionWebApplication();
                            try
                            {
                                // Only the first caller entry whose SolutionGUID equals the
                                // FeatureId gets the web application record; with no match,
                                // nothing is recorded for this feature.
                                foreach (SolutionTypeSolution item1 in solutions)
                                {
                                    if (item1 != null && item1.SolutionGUID == feature.FeatureId)
                                    {
                                        solutionTypeSolution.WebApplications = item1.WebApplications;

                                        // A null list is created and stored on both objects, so
                                        // the Add below shows up in the caller's entry.
                                        if (solutionTypeSolution.WebApplications == null)
                                        {
                                            solutionTypeSolution.WebApplications = new List<SolutionTypeSolutionWebApplication>();
                                            item1.WebApplications = solutionTypeSolution.WebApplications;

                                        }

                                        // Records the web application's authentication mode as one
                                        // of two fixed strings, next to its name.
                                        if (webapp.UseClaimsAuthentication)
                                        {

                                            solutionTypeSolutionWebapp.AuthenticationType = "Claims Based";


                                        }
                                        else
                                        {

                                            solutionTypeSolutionWebapp.AuthenticationType = "Classic Mode";

                                        }

                                        solutionTypeSolutionWebapp.WebApplicationName = webapp.Name;


                                        solutionTypeSolution.WebApplications.Add(solutionTypeSolutionWebapp);
                                        break;
                                    }


                                }


                            }
                            catch (Exception e1)
                            {

                                Logger.WriteLogFile("ISA: DeploySolutions isChecked=true", e1.Message, e1.StackTrace);

                            }
                        }


                    }

                }

                // The success text stays visible for 100 ms before the panel is hidden; it is
                // shown even when no feature needed deploying.
                lblMsg.Text = "Successfully deployed solutions.";
                lblMsg.Update();
                Thread.Sleep(100);
                pnlDeployMsg.Visible = false;
                pnlDeployMsg.Update();

            }
            catch (Exception ex)
            {
                // Any exception, including one rethrown by DeploySolution, ends the loop. Later
                // features are not deployed, the error and stack trace are shown, and false is
                // returned.
                Logger.WriteLogFile("DeploySolution", ex.Message, ex.StackTrace);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "Dorveren Workspace Configuration Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
                pnlDeployMsg.Visible = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deploys one farm solution to this control's web application under elevated privileges.
        /// If the solution or the web application is not found, it does nothing and reports
        /// nothing.
        /// </summary>
        private void DeploySolution(string solutionId)
        {
            SPSecurity.CodeToRunElevated code = null;

            try
            {

                code = delegate
                {

                    Guid solutionGUID = new Guid(solutionId);
                    SPSolution solution = SPFarm.Local.Solutions.FirstOrDefault(o => o.SolutionId == solutionGUID);

                    if (solution != null)
                    {
                        SPWebApplication webApplication = Helper.GetWebApplication(this.WebApplicationGuid);

                        if (webApplication != null)
                        {
                            Collection<SPWebApplication> collWebApp = new Collection<SPWebApplication>();
                            collWebApp.Add(webApplication);


                            // Schedules the deployment one second ahead, with the two boolean
                            // arguments (global install of Web Part package DLLs and force) set to
                            // true, for this web application only.
                            solution.Deploy(DateTime.Now.AddSeconds(1), true, collWebApp, true);
                            bool binarySucceeded = solution.DeployedWebApplications.Contains(webApplication);
                            int count = 20; // 20 iterations on 5 second intervals equals the 100 second limit in the sub-method;
                            // The first check comes straight after scheduling. For example, if the
                            // web application shows up as deployed after 12 seconds, the loop
                            // sleeps three times and stops at 15 seconds. On timeout nothing is
                            // thrown and the entry stays unmarked.
                            while (!binarySucceeded && count > 0)
                            {
                                Thread.Sleep(5000);
                                count--;
                                binarySucceeded = solution.DeployedWebApplications.Contains(webApplication);
                            }


                            if (binarySucceeded)
                            {
                                // "B" format gives the GUID in lowercase inside braces, which must
                                // match the SolutionId text that loadTree stored.
                                SolutionDetail deployedSolution =
                                        Helper.Dorveren10DeployedSolutionList.FirstOrDefault(p => p.SolutionId == solution.SolutionId.ToString("B"));
                                if (deployedSolution != null)
                                {
                                    //mark as deployed
                                    deployedSolution.IsChecked = true;
                                }
                            }
                        }
                    }
                };

                SPSecurity.RunWithElevatedPrivileges(code);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("DeploySolution", ex.Message, ex.StackTrace);
                // The error is logged and rethrown to DeploySolutions, which shows it and stops.
                throw ex;
            }
        }

        /// <summary>
        /// Activates a site-scoped feature on the site collection given by GUID string, but only if
        /// the feature is not already active, which the indexer reports as null. Failures,
        /// including malformed GUID strings or a failed digest check before elevation, are logged
        /// and swallowed, so the caller gets no signal.
        /// </summary>
        public void ActivateFeature(string siteCollectionId, string featureId)
        {
            SPSecurity.CodeToRunElevated code = null;

            try
            {
                SPUtility.ValidateFormDigest();

                code = delegate
                {
                    using (SPSite site = new SPSite(new Guid(siteCollectionId)))
                    {
                        SPFeature feature = site.Features[new Guid(featureId)];

                        if (feature == null)
                        {
                            site.Features.Add(new Guid(featureId));
                        }
                    }
                };

                SPSecurity.RunWithElevatedPrivileges(code);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("ActivateFeature", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Mirror of ActivateFeature: removes the feature only when it is active, and logs and
        /// swallows any failure.
        /// </summary>
        public void DeactivateFeature(string siteCollectionId, string featureId)
        {
            SPSecurity.CodeToRunElevated code = null;

            try
            {
                SPUtility.ValidateFormDigest();

                code = delegate
                {
                    using (SPSite site = new SPSite(new Guid(siteCollectionId)))
                    {
                        SPFeature feature = site.Features[new Guid(featureId)];
                        if (feature != null)
                        {
                            site.Features.Remove(new Guid(featureId));

                        }

                    }
                };

                SPSecurity.RunWithElevatedPrivileges(code);
            }
            catch (Exception ex)
            {
                Logger.WriteLogFile("DeactivateFeature", ex.Message, ex.StackTrace);
            }
        }
        #endregion



        /// <summary>
        /// Sets the back colour, not the foreground colour that BeforeCheck tests, so this does not
        /// lock the node; it returns the node's checked state.
        /// </summary>
        private bool NodeIsEnabled(TreeNode node)
        {
            node.BackColor = Color.Gray; //grey out after deployment

            return node.Checked;
        }

        /// <summary>
        /// Every selection clears the configuration panel.
        /// </summary>
        private void treeFeatures_AfterSelect(object sender, TreeViewEventArgs e)
        {

            clearDeploymentConfiguration();
            TreeNode currentNode = e.Node;
            foreach (DorverenFeature feature in FeaturesList)
            {
                if (feature.FeatureName.Equals(currentNode.Text))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Cancels every check change on gray nodes, so entries that loaded checked stay checked.
        /// </summary>
        private void treeFeatures_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = e.Node.ForeColor == Color.Gray;
        }

        public string WebApplicationName
        {
            get
            {
                return _webApplicationName;
            }
            set
            {
                _webApplicationName = value;
            }
        }
        /// <summary>
        /// Read by the feature loading, DeploySolution and DeploySolutions, so it must be set
        /// before Load.
        /// </summary>
        public Guid WebApplicationGuid
        {
            get
            {
                return _webApplicationGuid;
            }
            set
            {
                _webApplicationGuid = value;
            }
        }

        /// <summary>
        /// Used both to load the features and as the prefix of plugin site URLs in
        /// loadDeploymentConfiguration.
        /// </summary>
        public string SiteCollectionName
        {
            get
            {
                return _siteCollectionName;
            }
            set
            {
                _siteCollectionName = value;
            }
        }
        public Guid SiteCollectionGuid
        {
            get
            {
                return _siteCollectionGuid;
            }
            set
            {
                _siteCollectionGuid = value;
            }
        }


        private void treeFeatures_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same gray-foreground rule as BeforeCheck, applied to selection.
        /// </summary>
        private void treeFeatures_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = e.Node.ForeColor == Color.Gray;
        }



    }
}
