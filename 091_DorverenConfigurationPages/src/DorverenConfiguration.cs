/*
 * Central administration page for the web application picked in the selector: it shows three
 * branding URLs stored on that web application and a tree of site-scoped features from "dorveren."
 * solutions for every site collection in it. LoadValues fills the text boxes and rebuilds the tree
 * only on the first request or after the selector changes, so posted edits survive other
 * postbacks. Building the tree runs GetInstalledSolutionNodes, GetProductLookUp and
 * SplitInformation once per site collection, and the four category lists they share hold only the
 * current site's features. Saving writes the three properties, then activates every checked
 * feature node and deactivates every unchecked one.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.Configuration.Pages
{
    /// <summary>
    /// Central administration page that edits three branding properties of the selected web
    /// application and activates or deactivates site-scoped features from "dorveren." solutions on
    /// each of its site collections.
    /// </summary>
    public class DorverenConfiguration : System.Web.UI.Page
    {
        #region "Variables"

        /// <summary>
        /// One parsed farm property whose key starts with "Dorveren_Workspace_Feature"; the value is
        /// nine '|'-separated fields in the order of these properties.
        /// </summary>
        public class ProductLookUp
        {
            public string FeatureId { get; set; }
            public string UniqueName { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public Dorveren10Category ProductType { get; set; }
            public string URLPath { get; set; }
            public string DefaultLogicalId { get; set; }
            public string TenantId { get; set; }
            public string SiteId { get; set; }
        }

        /// <summary>
        /// One site-scoped feature as shown in the tree: its "B"-formatted id becomes the node
        /// value, its title the node text and IsChecked the node's checkbox.
        /// </summary>
        public class DorverenFeature
        {
            public string FeatureId { get; set; }
            public string FeatureName { get; set; }
            public Dorveren10Category CategoryType { get; set; }
            public bool IsChecked { get; set; }
            public bool IsCheckedChanged { get; set; }
        }

        /// <summary>
        /// GetProductDetails parses only the first three names from the farm property text; Others
        /// is assigned only to features that have no matching lookup entry.
        /// </summary>
        public enum Dorveren10Category
        {
            MainCategory = 0,
            PluginCategory = 1,
            WebPartCategory = 2,
            Others = 3
        }

        /// <summary>
        /// Fields bound by ASP.NET to the page's controls with the same IDs.
        /// </summary>
        protected Literal litPageTitle;
        protected Literal litPageTitleInTitleArea;
        protected WebApplicationSelector Selector;
        protected TextBox txtCompanyOnIconURL;
        protected TextBox txtCompanyOnLogoLink;
        protected TextBox txtPoweredByIconURL;
        protected TreeView treeSiteCollections;
        protected Literal litConfirm;
        protected Button btnSave;
        protected Button btnCancel;

        /// <summary>
        /// Overwritten by SplitInformation for each site collection, so after the loop in
        /// FillSiteCollectionControl they hold only the last site's features.
        /// </summary>
        private List<DorverenFeature> Dorveren10WorkspaceMainList { get; set; }
        private List<DorverenFeature> Dorveren10WorkspacePlugInList { get; set; }
        private List<DorverenFeature> Dorveren10WorkspaceWebPartList { get; set; }
        private List<DorverenFeature> Dorveren10WorkspaceOtherList { get; set; }

        /// <summary>
        /// Set only by the selector's event, which runs after Page_Load, so it lets the second
        /// LoadValues call rebuild the page on that postback.
        /// </summary>
        private bool contextChanged;
        #endregion

        protected void Page_Load(object sender, EventArgs e) {
            // The save button is hidden unless the query string has contents equal to "1"; any
            // error while reading it leaves the button hidden.
            btnSave.Visible = false;

            try {
                if (Request.QueryString["contents"] != null) {
                    if (Utilities.StringCompare(Request.QueryString["contents"].ToString(), "1")) {
                        btnSave.Visible = true;
                    }
                }
            } catch { }
            
            // On a postback this call returns early unless the context changed, so it only fills
            // the page on the first request.
            LoadValues();
        }

        protected void Selector_ContextChange(Object sender, EventArgs e) {
            contextChanged = true;
            // Page_Load has already skipped LoadValues on this postback, so this call reloads the
            // fields and the tree for the newly selected web application.
            LoadValues();
        }

        [Obsolete]
        protected void btnSave_Click(Object sender, EventArgs e) {
            try {
                if (Request.QueryString["contents"] != null) {
                    if (Utilities.StringCompare(Request.QueryString["contents"].ToString(), "1")) {
                        // Forwards to the handler only under the same query-string condition that
                        // makes the button visible.
                        this.BtnSave_Click(sender, e);
                    }
                }
            } catch { }
        }

        protected void BtnSave_Click(Object sender, EventArgs e) {

            // With no web application selected nothing is saved and no message is shown.
            if (Selector.CurrentItem == null) return;

            try {
                #region "Save Properties"
                string value = txtCompanyOnIconURL.Text;
                // An empty box saves the default constant rather than an empty value, matching
                // what LoadValues shows when the property is empty.
                if (string.IsNullOrEmpty(value)) {
                    value = Constants.DefaultCompanyOnIconURL;
                }
                Utilities.UpdateProperty(Selector.CurrentItem, Constants.CompanyOnIconURL, value);

                value = txtCompanyOnLogoLink.Text;
                if (string.IsNullOrEmpty(value)) {
                    value = Constants.DefaultCompanyOnIconLink;
                }
                Utilities.UpdateProperty(Selector.CurrentItem, Constants.CompanyOnIconLink, value);

                value = txtPoweredByIconURL.Text;
                if (string.IsNullOrEmpty(value)) {
                    value = Constants.DefaultPoweredByIconURL;
                }
                Utilities.UpdateProperty(Selector.CurrentItem, Constants.PoweredByIconURL, value);
                                
                // The three properties are persisted with a single Update; if feature activation
                // below throws, these values stay saved and only the exception message is shown.
                Selector.CurrentItem.Update();
                #endregion

                #region "Feature Activation"

                // FillSiteCollectionControl adds exactly one root node, or none if building it
                // failed; with an empty tree no feature is touched.
                if (treeSiteCollections.Nodes.Count == 1) {
                    foreach (TreeNode SiteCollectionNode in treeSiteCollections.Nodes[0].ChildNodes) {
                        foreach (TreeNode node in SiteCollectionNode.ChildNodes) {
                            // Every feature node is applied, not only the changed ones: a checked
                            // node activates, an unchecked one deactivates, and the first
                            // exception stops the remaining nodes.
                            if (node.Checked) {
                                // Site node values are site IDs and feature node values are
                                // feature IDs, both in "B" format with braces.
                                Utilities.ActivateFeature(SiteCollectionNode.Value, node.Value);
                            } else {
                                Utilities.DeactivateFeature(SiteCollectionNode.Value, node.Value);
                            }
                        }
                    }
                }

                #endregion

                litConfirm.Text = "Operation completed";
            } catch (Exception ex) {
                litConfirm.Text = ex.Message;
            }

        }

        [Obsolete]
        protected void btnCancel_Click(Object sender, EventArgs e) {
            this.BtnCancel_Click(sender, e);
        }

        protected void BtnCancel_Click(Object sender, EventArgs e) {
            // Leaves the page without saving anything.
            Response.Redirect("/applications.aspx");
        }

        #region "Internal Methods"

        private void LoadValues() {
            // Values are filled only on the first request or after a change of web application;
            // any other postback would otherwise overwrite the user's edits.
            if (this.IsPostBack && !contextChanged) return;

            // No selected web application leaves the text boxes and tree empty.
            if (Selector.CurrentItem == null) return;

            try {
                FillSiteCollectionControl();
                          
                litPageTitle.Text = Utilities.GetLocalizedString("$Resources:Feature_Dorveren_Configuration_Title", Constants.CompanyOnResourceFile);
                litPageTitleInTitleArea.Text = Utilities.GetLocalizedString("$Resources:Feature_Dorveren_Configuration_Title", Constants.CompanyOnResourceFile);
                
                string wspoweredbyURL = Utilities.GetProperty(Selector.CurrentItem, Constants.CompanyOnIconURL);
                // An empty or missing property is shown as the default constant, so saving
                // unchanged boxes writes the defaults explicitly.
                txtCompanyOnIconURL.Text = string.IsNullOrEmpty(wspoweredbyURL) ? Constants.DefaultCompanyOnIconURL : wspoweredbyURL;

                wspoweredbyURL = Utilities.GetProperty(Selector.CurrentItem, Constants.PoweredByIconURL);
                txtPoweredByIconURL.Text = string.IsNullOrEmpty(wspoweredbyURL) ? Constants.DefaultPoweredByIconURL : wspoweredbyURL;

                wspoweredbyURL = Utilities.GetProperty(Selector.CurrentItem, Constants.CompanyOnIconLink);
                txtCompanyOnLogoLink.Text = string.IsNullOrEmpty(wspoweredbyURL) ? Constants.DefaultCompanyOnIconLink : wspoweredbyURL;
            } catch (Exception ex) {
                // Any failure is logged and the page still renders with whatever was filled before
                // it.
                Logger.LogToOperations(ex, "Exception while loading the UI for the Companion Configuration", 1, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
            }

        }

        #region "Tree View Control"
        private void FillSiteCollectionControl() {
            TreeNode root;
            List<DorverenFeature> infFeatures;

            // Clearing first keeps a single root node after a context change, which BtnSave_Click
            // relies on.
            treeSiteCollections.Nodes.Clear();

            if (Selector.CurrentItem != null) {
                try {
                    root = new TreeNode(Selector.CurrentItem.Name);
                    root.SelectAction = TreeNodeSelectAction.None;
                    root.Expanded = true;
                    root.ShowCheckBox = false;

                    // Each site collection gets a node whose text is its URL and whose value is
                    // its ID in brace form; its own checkbox is hidden so only features can be
                    // ticked.
                    foreach (SPSite site in Selector.CurrentItem.Sites) {
                        try {
                            TreeNode siteNode = new TreeNode(site.Url, site.ID.ToString("B"));
                            siteNode.SelectAction = TreeNodeSelectAction.None;

                            // The farm's solutions and lookup properties are reread for every site
                            // collection; only the activation state differs per site.
                            infFeatures = GetInstalledSolutionNodes(site);

                            SplitInformation(infFeatures);

                            #region "Work Space Level"
                            // Child nodes are added in the order main, plugin, web part, others;
                            // within each group they keep the farm enumeration order.
                            foreach (DorverenFeature inf in Dorveren10WorkspaceMainList) {
                                TreeNode child = new TreeNode(inf.FeatureName, inf.FeatureId);
                                child.Checked = inf.IsChecked;
                                child.ShowCheckBox = true;
                                child.SelectAction = TreeNodeSelectAction.None;
                                siteNode.ChildNodes.Add(child);
                            }
                            #endregion


                            #region "Plugin Level"
                            foreach (DorverenFeature inf in Dorveren10WorkspacePlugInList) {
                                TreeNode child = new TreeNode(inf.FeatureName, inf.FeatureId);
                                child.Checked = inf.IsChecked;
                                child.ShowCheckBox = true;
                                child.SelectAction = TreeNodeSelectAction.None;
                                siteNode.ChildNodes.Add(child);
                            }
                            #endregion


                            #region "Web Part Level"
                            foreach (DorverenFeature inf in Dorveren10WorkspaceWebPartList) {
                                TreeNode child = new TreeNode(inf.FeatureName, inf.FeatureId);
                                child.Checked = inf.IsChecked;
                                child.ShowCheckBox = true;
                                child.SelectAction = TreeNodeSelectAction.None;
                                siteNode.ChildNodes.Add(child);
                            }
                            #endregion


                            #region "Others"
                            foreach (DorverenFeature inf in Dorveren10WorkspaceOtherList) {
                                TreeNode child = new TreeNode(inf.FeatureName, inf.FeatureId);
                                child.Checked = inf.IsChecked;
                                child.ShowCheckBox = true;
                                child.SelectAction = TreeNodeSelectAction.None;
                                siteNode.ChildNodes.Add(child);
                            }
                            #endregion

                            siteNode.ShowCheckBox = false;
                            root.ChildNodes.Add(siteNode);
                        } catch (Exception ex) {
                            Logger.LogToOperations(ex, "Exception while looping through Site Collection nodes", 1, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
                        } finally {
                            // Each SPSite yielded by the Sites collection is disposed here after
                            // its node is built.
                            site.Dispose();
                        }
                    }

                    // The root is added only after all site collections are processed; an
                    // exception outside the per-site block leaves the tree empty.
                    treeSiteCollections.Nodes.Add(root);
                } catch (Exception ex) {
                    Logger.LogToOperations(ex, "Exception while creating the Site Collection nodes", 1, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
                }
            }

        }

        /// <summary>
        /// Collects site-scoped features from farm solutions whose name contains "dorveren." and that
        /// are deployed globally or to the selected web application.
        /// </summary>
        private List<DorverenFeature> GetInstalledSolutionNodes(SPSite site) {
            ProductLookUp productLookUp;
            List<ProductLookUp> prodLookUps = GetProductLookUp();

            List<DorverenFeature> infoFeatures = new List<DorverenFeature>();

            foreach (SPSolution solution in Selector.CurrentItem.Farm.Solutions) {
                try {
                    if (Utilities.StringToLower(solution.Name).Contains("dorveren.")) {
                        // Globally deployed solutions always qualify; the two web-application
                        // states qualify only when the selected web application is among the
                        // deployment targets.
                        if (solution.DeploymentState == SPSolutionDeploymentState.GloballyDeployed
                         || (solution.DeploymentState == SPSolutionDeploymentState.WebApplicationDeployed && solution.DeployedWebApplications.Contains(Selector.CurrentItem))
                         || (solution.DeploymentState == SPSolutionDeploymentState.GlobalAndWebApplicationDeployed && solution.DeployedWebApplications.Contains(Selector.CurrentItem))) {

                            // All farm feature definitions are scanned for each qualifying
                            // solution and kept only if they belong to it and have Site scope.
                            foreach (SPFeatureDefinition featureDef in Selector.CurrentItem.Farm.FeatureDefinitions) {
                                try {
                                    if (featureDef.SolutionId == solution.SolutionId && featureDef.Scope == SPFeatureScope.Site) {
                                        DorverenFeature indFeature = new DorverenFeature();

                                        indFeature.FeatureId = featureDef.Id.ToString("B");

                                        // Lookup ids are stored without braces and compared by
                                        // exact string equality, so they must be lowercase to
                                        // match the "B" format; a lookup whose FeatureId is null
                                        // compares as "{}" and never matches.
                                        productLookUp = prodLookUps.Find(o => "{" + o.FeatureId + "}" == indFeature.FeatureId);
                                        if (productLookUp != null) {
                                            indFeature.CategoryType = productLookUp.ProductType;
                                        } else {
                                            indFeature.CategoryType = Dorveren10Category.Others;
                                        }

                                        indFeature.IsCheckedChanged = false;
                                        // The title is localized to the root web's UI culture.
                                        indFeature.FeatureName = featureDef.GetTitle(site.RootWeb.UICulture);

                                        // A non-null entry in the site's Features collection means
                                        // the feature is active on this site collection, which
                                        // becomes the initial checkbox state.
                                        if (site.Features[featureDef.Id] != null) {
                                            indFeature.IsChecked = true;
                                        } else {
                                            indFeature.IsChecked = false;
                                        }

                                        infoFeatures.Add(indFeature);
                                    }
                                } catch (Exception ex) {
                                    // A failing feature definition is logged and skipped; other
                                    // definitions of the same solution are still checked.
                                    Logger.LogToOperations(ex, "Exception while creating the individual solution nodes", 1, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
                                }
                            }


                        }
                    }                   
                } catch (Exception ex) {
                    Logger.LogToOperations(ex, "Exception while creating the installed solution nodes", 1, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
                }
            }

            return infoFeatures;
        }

        private void SplitInformation(List<DorverenFeature> features) {
            // New lists replace the previous site's features before the next site is sorted.
            Dorveren10WorkspaceMainList = new List<DorverenFeature>();
            Dorveren10WorkspacePlugInList = new List<DorverenFeature>();
            Dorveren10WorkspaceWebPartList = new List<DorverenFeature>();
            Dorveren10WorkspaceOtherList = new List<DorverenFeature>();

            foreach (DorverenFeature indFeature in features) {
                switch (indFeature.CategoryType) {
                    case Dorveren10Category.MainCategory:
                        Dorveren10WorkspaceMainList.Add(indFeature);
                        break;
                    case Dorveren10Category.PluginCategory:
                        Dorveren10WorkspacePlugInList.Add(indFeature);
                        break;
                    case Dorveren10Category.WebPartCategory:
                        Dorveren10WorkspaceWebPartList.Add(indFeature);
                        break;
                    case Dorveren10Category.Others:
                        Dorveren10WorkspaceOtherList.Add(indFeature);
                        break;
                }
            }
        }

        /// <summary>
        /// Every farm property whose key starts with "Dorveren_Workspace_Feature" yields one entry,
        /// even if its value does not parse.
        /// </summary>
        private List<ProductLookUp> GetProductLookUp(){
            List<ProductLookUp> prodLookUps = new List<ProductLookUp>();
            ProductLookUp prodLookUp;
            // Properties from the selected web application's farm are matched by key prefix only;
            // their values are parsed by GetProductDetails.
            foreach (string p_Key in Selector.CurrentItem.Farm.Properties.Keys) {
                if (Utilities.StringStartsWith(p_Key, "Dorveren_Workspace_Feature")) {
                    string value = Selector.CurrentItem.Farm.Properties[p_Key].ToString();
                    prodLookUp = GetProductDetails(value);
                    prodLookUps.Add(prodLookUp);
                }
            }
            return prodLookUps;
        }

        private ProductLookUp GetProductDetails(string value) {
            ProductLookUp result = new ProductLookUp();
            string[] allValues = value.Split(new char[] { '|' });
            // Only exactly nine fields are parsed, e.g.
            // "id|unique|name|desc|PluginCategory|path|logical|tenant|site"; any other count
            // returns an entry with null fields.
            if (allValues.Length == 9) {
                result.FeatureId = allValues[0];
                result.UniqueName = allValues[1];
                result.Name = allValues[2];
                result.Description = allValues[3];
                
                // An unrecognized category text leaves ProductType at its default 0, MainCategory,
                // so that feature is grouped with the main features rather than Others.
                switch (allValues[4]) {
                    case "MainCategory":
                        result.ProductType = Dorveren10Category.MainCategory;
                        break;

                    case "PluginCategory":
                        result.ProductType = Dorveren10Category.PluginCategory;
                        break;

                    case "WebPartCategory":
                        result.ProductType = Dorveren10Category.WebPartCategory;
                        break;
                }

                result.URLPath = allValues[5];
                result.DefaultLogicalId = allValues[6];
                result.TenantId = allValues[7];
                result.SiteId = allValues[8];

            }
            return result;
        }

        #endregion

        #endregion
    }
}
