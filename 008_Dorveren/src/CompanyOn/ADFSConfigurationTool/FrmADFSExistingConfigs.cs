/*
 * Shows the local farm's trusted identity token issuers in a tree and lets the user add or delete
 * issuers and their endpoints. On load a two-column properties table is created, and RefreshData
 * rebuilds the tree from SPSecurityTokenServiceManager.Local: a root node named after the machine,
 * one node per trusted login provider, and under each provider a claim-type header, an endpoint
 * header and an orphan-application header, in that order. Selecting a node fills the properties
 * grid from the node's TagObjectContainer, and right-clicking uses the same tag to choose which
 * context-menu items are visible. The add and delete handlers read the tree's shape and the node
 * texts and names written during the build, change the providers, and then rebuild the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dorveren.ElmeRio.ADFSConfigurationTool.Utils;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

namespace Dorveren.CompanyOn.ADFSConfigurationTool
{
    public partial class FrmADFSExistingConfigs : Form
    {
        /// <summary>
        /// When Mode equals this value the form opens FrmNewEndPointManual and
        /// FrmNewADFSConfiguration; any other Mode string opens FrmNewEndPoint and
        /// FrmNewAdvADFSConfiguration. The string.Equals comparison is ordinal and case-sensitive.
        /// </summary>
        public const string MANUAL_MODE = "Manual";
        /// <summary>
        /// These keys are stored as TagKey in each node's TagObjectContainer, and the mouse-up and
        /// after-select handlers switch on them. CONSTROOTNODE is also the root node's Name, which
        /// NewTokenIssuerMenuItem_Click uses to look the root up.
        /// </summary>
        public const string CONSTROOTNODE = "RootNode";
        public const string CONSTTOKENISSUERNODE = "TokenIssuer";
        public const string CONSTENDPOINTNODE = "EndPoint";
        /// <summary>
        /// This key is never stored in a tag. It is passed to ShowHideContextMenuItems only when an
        /// untagged node's text equals ConstEndPointHeaderText.
        /// </summary>
        public const string CONSTENDPOINTHEADERNODE = "EndPointHeader";
        public const string CONSTORPHANAPPNODE = "OrphanApplicationNode";
        /// <summary>
        /// Header nodes carry no tag, so these texts are the only way the handlers recognise the
        /// endpoint and orphan headers. Each handler compares a node's Text with them.
        /// </summary>
        public readonly string ConstEndPointHeaderText = string.Empty;
        public readonly string ConstOrphanAppHeaderText = string.Empty;
        public readonly string ConstClaimTypeHeaderText = string.Empty;
        public readonly string Mode = string.Empty;

        public FrmADFSExistingConfigs(string mode)
        {
            // Because these fields are readonly, they can only be set here. The second argument to
            // GetExternalizedData is the text used as the fallback.
            InitializeComponent();
            ConstEndPointHeaderText = Externalization.GetExternalizedData("endPointNodeHeaderText", "End Point");
            ConstOrphanAppHeaderText = Externalization.GetExternalizedData("orphanAppNodeHeaderText", "Orphan Applications");
            ConstClaimTypeHeaderText = Externalization.GetExternalizedData("claimTypeNodeHeaderText", "Claim Type");
            Mode = mode;
        }

        /// <summary>
        /// Reassigned on every refresh. The new-endpoint dialogs receive this same instance, and it
        /// is updated after they close.
        /// </summary>
        public SPSecurityTokenServiceManager LocalServiceManager { get; set; }

        /// <summary>
        /// Rebuilt on every refresh. Token issuer nodes are attached under it.
        /// </summary>
        public TreeNode RootNode { get; set; }

        /// <summary>
        /// Created once at load. Each ShowProperties method clears its rows and refills them, and
        /// the grid binds to its DefaultView.
        /// </summary>
        public DataTable PropertiesDataTable { get; set; }

        private void FrmADFSExistingConfigs_Load(object sender, EventArgs e)
        {
            try
            {
                // The table must exist before the tree is built or any node is selected, because
                // every ShowProperties method clears its rows.
                CreatePropertiesDataTable();
                RefreshData();
            }
            catch (Exception ex)
            {
                // Failures are shown in a dialog rather than thrown, so the form still opens with
                // whatever was built before the failure.
                DorverenException.ShowDorverenException(ex);
            }
        }

        private void CreatePropertiesDataTable()
        {
            PropertiesDataTable = new DataTable("PropertiesDataTable");
            PropertiesDataTable.Columns.Add(new DataColumn(Externalization.GetExternalizedData("propertyName", "Property Name"), typeof(string)));
            PropertiesDataTable.Columns.Add(new DataColumn(Externalization.GetExternalizedData("propertyValue", "Property Value"), typeof(string)));
        }

        private void RefreshData()
        {
            try
            {
                // The old nodes are cleared first; otherwise every refresh would add a second
                // root.
                trvADFSData.Nodes.Clear();
                // Local is read again on each refresh, so changes made by the dialogs and the
                // delete handlers show up.
                InitializeServiceManager();
                // The root must exist before the next call, because issuer nodes are added to
                // RootNode.
                GetLocalMachineInformation();
                GetInstalledTokenIssuerInformation();
                ExpandAllNodes();
            }
            catch (Exception ex)
            {
                // RefreshData handles its own errors. Callers such as the delete handlers
                // therefore carry on with their following steps even if the rebuild fails.
                DorverenException.ShowDorverenException(ex);
            }
        }

        private void ExpandAllNodes()
        {
            trvADFSData.ExpandAll();
        }

        private void InitializeServiceManager()
        {
            LocalServiceManager = SPSecurityTokenServiceManager.Local;
        }

        private void GetLocalMachineInformation()
        {
            RootNode = new TreeNode();
            RootNode.Name = CONSTROOTNODE;
            RootNode.Text = Environment.MachineName;
            // Only the TagKey of this container is ever read; the data object is not used.
            RootNode.Tag = new TagObjectContainer(CONSTROOTNODE, new object());
            // Turned on so that the orphan header's tooltip and the tooltips on invalid endpoints
            // are displayed.
            trvADFSData.ShowNodeToolTips = true;
            trvADFSData.Nodes.Add(RootNode);
        }

        private void GetInstalledTokenIssuerInformation()
        {
            SPTrustedLoginProviderCollection loginProviderCollection = LocalServiceManager.TrustedLoginProviders;
            foreach (SPTrustedLoginProvider loginProvider in loginProviderCollection)
            {
                TreeNode tokenIssuerNode = new TreeNode();
                // Text holds the provider's Name, and the delete handlers later pass that text to
                // the TrustedLoginProviders indexer.
                tokenIssuerNode.Name = loginProvider.Id.ToString();
                tokenIssuerNode.Text = loginProvider.Name;
                tokenIssuerNode.Tag = new TagObjectContainer(CONSTTOKENISSUERNODE, loginProvider);
                RootNode.Nodes.Add(tokenIssuerNode);
                // The header order matters: claim types go at index 0, endpoints at index 1,
                // orphans at index 2. The token-issuer delete code reads Nodes[1] as the endpoint
                // header.
                TreeNode claimTypeHeaderNode = new TreeNode();
                claimTypeHeaderNode.Text = ConstClaimTypeHeaderText;
                tokenIssuerNode.Nodes.Add(claimTypeHeaderNode);
                TreeNode endPointHeaderNode = new TreeNode();
                endPointHeaderNode.Text = ConstEndPointHeaderText;
                tokenIssuerNode.Nodes.Add(endPointHeaderNode);
                TreeNode orphanApplicationHeaderNode = new TreeNode();
                orphanApplicationHeaderNode.Text = ConstOrphanAppHeaderText;
                orphanApplicationHeaderNode.ToolTipText = Externalization.GetExternalizedData("noEndPointCreatedMessage", "The applications below  are associated to this token issuer, but no endpoint has been created for them.");
                tokenIssuerNode.Nodes.Add(orphanApplicationHeaderNode);
                // The headers are attached before they are filled, so each child-building method
                // receives a header node that is already in the tree.
                GetClaimTypeForTokenIssuer(loginProvider, claimTypeHeaderNode);
                GetEndPointsForTokenIssuer(loginProvider, endPointHeaderNode);
                GetOrphanApplicationForTokenIssuer(loginProvider, orphanApplicationHeaderNode);
            }
        }

        private void GetClaimTypeForTokenIssuer(SPTrustedLoginProvider loginProvider, TreeNode claimHeaderNode)
        {
            List<string> claimTypeList = loginProvider.ClaimTypes.ToList<string>();
            foreach (string claimType in claimTypeList)
            {
                TreeNode claimNode = new TreeNode();
                // The tree's font is bold, set in the designer. Leaf nodes get a regular variant
                // so they stand apart from the bold issuer and header nodes.
                claimNode.NodeFont = new Font(trvADFSData.Font, FontStyle.Regular);
                claimNode.Text = claimType;
                // Claim nodes get no tag. Selecting one clears the grid, and right-clicking one
                // hides the menu.
                claimNode.Name = claimType;
                claimHeaderNode.Nodes.Add(claimNode);
            }
        }

        private void GetOrphanApplicationForTokenIssuer(SPTrustedLoginProvider loginProvider, TreeNode tokenNode)
        {
            Dictionary<Uri, string> providerURIList = loginProvider.ProviderRealms;

            foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
            {
                // Only web apps that use claims authentication and have at least one secure
                // binding in the Default zone are considered.
                if (webApp.UseClaimsAuthentication && webApp.IisSettings[SPUrlZone.Default].SecureBindings.Count > 0)
                {
                    // The Default-zone response URI is compared against the realm keys. For
                    // example, if ProviderRealms holds only key A and two qualifying apps answer
                    // at A and B, only B gets a red orphan node.
                    Uri webAppUri = new Uri(webApp.GetResponseUri(SPUrlZone.Default).AbsoluteUri);

                    if (!providerURIList.ContainsKey(webAppUri))
                    {
                        TreeNode clsTreeNode = new TreeNode();
                        clsTreeNode.Text = webAppUri.ToString();
                        clsTreeNode.ForeColor = Color.Red;
                        tokenNode.Nodes.Add(clsTreeNode);
                        // The tag data is the web app Uri. AfterSelect has no case for this key,
                        // so selecting an orphan leaves the grid as it was. Right-clicking one
                        // shows only "Add To End Point".
                        clsTreeNode.Tag = new TagObjectContainer(CONSTORPHANAPPNODE, webAppUri);
                    }
                }
            }
        }

        private void GetEndPointsForTokenIssuer(SPTrustedLoginProvider loginProvider, TreeNode tokenNode)
        {
            // Each realm entry becomes one node under the endpoint header. The key is the web app
            // Uri and the value is the realm string.
            Dictionary<Uri, string> providerURIList = loginProvider.ProviderRealms;
            foreach (KeyValuePair<Uri, string> providerURIData in providerURIList)
            {
                TreeNode clsTreeNode = new TreeNode();
                Uri webAppUri = providerURIData.Key;
                string providerRealm = providerURIData.Value;
                // Lookup resolves the Uri to a web app. A null result marks the endpoint as
                // invalid.
                SPWebApplication tmpWebApplication = SPWebApplication.Lookup(webAppUri);

                if (tmpWebApplication == null)
                {
                    clsTreeNode.ForeColor = Color.Red;
                    // For a URI U and a realm R, the text becomes "{[U , R]} [Invalid]", shown in
                    // red with a tooltip.
                    clsTreeNode.Text = "{[" + webAppUri.AbsoluteUri.ToString() + " , " + providerURIData.Value + "]} [Invalid]";
                    clsTreeNode.ToolTipText = Externalization.GetExternalizedData("noAppAssociationFound", "The associated web application could not be found.");
                }
                else
                {
                    // IsDefaultEndPoint and ShowPropertiesForEndPoint parse the format "{[U , R]}"
                    // later. Splitting on "," and dropping "]}" yields " R".
                    clsTreeNode.Text = "{[" + webAppUri.AbsoluteUri.ToString() + " , " + providerURIData.Value + "]}";
                }

                clsTreeNode.NodeFont = new Font(trvADFSData.Font, FontStyle.Regular);
                // The Name has the form "U|R". The delete handlers split it on "|" and take
                // element 0 to rebuild the Uri passed to ProviderRealms.Remove.
                clsTreeNode.Name = webAppUri.AbsoluteUri.ToString() + "|" + providerURIData.Value;
                // The tag keeps the web app Uri, which ShowPropertiesForEndPoint reads back for
                // the URI and port rows.
                clsTreeNode.Tag = new TagObjectContainer(CONSTENDPOINTNODE, webAppUri);
                tokenNode.Nodes.Add(clsTreeNode);
            }
        }

        private void TrvADFSData_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    Point clickPoint = new Point(e.X, e.Y);
                    TreeNode clickNode = trvADFSData.GetNodeAt(clickPoint);
                    if (clickNode != null)
                    {
                        // Selecting the node under the pointer makes the menu handlers act on the
                        // clicked node rather than on the previous selection. It also raises
                        // AfterSelect, which updates the grid.
                        trvADFSData.SelectedNode = clickNode;
                        // Every tag set in this form is a TagObjectContainer. Header and claim
                        // nodes have a null Tag and take the else branch.
                        TagObjectContainer clsTag = (TagObjectContainer)clickNode.Tag;

                        if (clsTag != null)
                        {
                            // Each known key is passed through to set the menu. Any other key
                            // passes an empty string, which hides the menu.
                            switch (Convert.ToString(clsTag.TagKey))
                            {
                                case CONSTROOTNODE:
                                    ShowHideContextMenuItems(CONSTROOTNODE);
                                    break;
                                case CONSTTOKENISSUERNODE:
                                    ShowHideContextMenuItems(CONSTTOKENISSUERNODE);
                                    break;
                                case CONSTENDPOINTNODE:
                                    ShowHideContextMenuItems(CONSTENDPOINTNODE);
                                    break;
                                case CONSTORPHANAPPNODE:
                                    ShowHideContextMenuItems(CONSTORPHANAPPNODE);
                                    break;
                                default:
                                    ShowHideContextMenuItems(string.Empty);
                                    break;
                            }
                        }
                        else
                        {
                            // An untagged node is a header or a claim. Only the endpoint header
                            // gets a menu, with "Add New End Point" and "Refresh"; claim headers,
                            // orphan headers and claim nodes hide it.
                            trvADFSData.SelectedNode = clickNode;

                            if (trvADFSData.SelectedNode.Text.Equals(ConstEndPointHeaderText))
                            {
                                ShowHideContextMenuItems(CONSTENDPOINTHEADERNODE);
                            }
                            else
                            {
                                ctxMenuForTokenIssuer.Hide();
                            }
                        }
                    }
                    else
                    {
                        // A right-click on empty space, with no node under the pointer, hides the
                        // menu.
                        ctxMenuForTokenIssuer.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorFetchingNodeData", "Error occurred while fetching data related to node."));
            }
        }

        /// <summary>
        /// The indices follow the designer's AddRange order: 0 Add New Token Issuer, 1 Delete Token
        /// Issuer, 2 Add New End Point, 3 Delete End Point, 4 Refresh, 5 Add To End Point.
        /// Reordering the items in the designer changes which actions each node type gets.
        /// </summary>
        private void ShowHideContextMenuItems(string selectedNodeName)
        {
            switch (selectedNodeName)
            {
                // On the root, only "Add New Token Issuer" and "Refresh" are visible.
                case CONSTROOTNODE:
                    ctxMenuForTokenIssuer.Items[0].Visible = true;
                    ctxMenuForTokenIssuer.Items[1].Visible = false;
                    ctxMenuForTokenIssuer.Items[2].Visible = false;
                    ctxMenuForTokenIssuer.Items[3].Visible = false;
                    ctxMenuForTokenIssuer.Items[4].Visible = true;
                    ctxMenuForTokenIssuer.Items[5].Visible = false;
                    ctxMenuForTokenIssuer.Show();
                    break;
                // On an issuer, "Add New Token Issuer", "Delete Token Issuer", "Add New End Point"
                // and "Refresh" are visible.
                case CONSTTOKENISSUERNODE:
                    ctxMenuForTokenIssuer.Items[0].Visible = true;
                    ctxMenuForTokenIssuer.Items[1].Visible = true;
                    ctxMenuForTokenIssuer.Items[2].Visible = true;
                    ctxMenuForTokenIssuer.Items[3].Visible = false;
                    ctxMenuForTokenIssuer.Items[4].Visible = true;
                    ctxMenuForTokenIssuer.Items[5].Visible = false;
                    ctxMenuForTokenIssuer.Show();
                    break;
                // On an endpoint, only "Delete End Point" and "Refresh" are visible.
                case CONSTENDPOINTNODE:
                    ctxMenuForTokenIssuer.Items[0].Visible = false;
                    ctxMenuForTokenIssuer.Items[1].Visible = false;
                    ctxMenuForTokenIssuer.Items[2].Visible = false;
                    ctxMenuForTokenIssuer.Items[3].Visible = true;
                    ctxMenuForTokenIssuer.Items[4].Visible = true;
                    ctxMenuForTokenIssuer.Items[5].Visible = false;
                    ctxMenuForTokenIssuer.Show();
                    break;
                // On the endpoint header, "Add New End Point" and "Refresh" are visible.
                // ShowNewEndPointDialog then takes the issuer from the header's parent.
                case CONSTENDPOINTHEADERNODE:
                    ctxMenuForTokenIssuer.Items[0].Visible = false;
                    ctxMenuForTokenIssuer.Items[1].Visible = false;
                    ctxMenuForTokenIssuer.Items[2].Visible = true;
                    ctxMenuForTokenIssuer.Items[3].Visible = false;
                    ctxMenuForTokenIssuer.Items[4].Visible = true;
                    ctxMenuForTokenIssuer.Items[5].Visible = false;
                    ctxMenuForTokenIssuer.Show();
                    break;
                // On an orphan, only "Add To End Point" is visible. That item passes the orphan's
                // URI text to ShowNewEndPointDialog.
                case CONSTORPHANAPPNODE:
                    ctxMenuForTokenIssuer.Items[0].Visible = false;
                    ctxMenuForTokenIssuer.Items[1].Visible = false;
                    ctxMenuForTokenIssuer.Items[2].Visible = false;
                    ctxMenuForTokenIssuer.Items[3].Visible = false;
                    ctxMenuForTokenIssuer.Items[4].Visible = false;
                    ctxMenuForTokenIssuer.Items[5].Visible = true;
                    ctxMenuForTokenIssuer.Show();
                    break;
                // The empty string from the mouse-up default case ends up here, as does any other
                // unknown value.
                default:
                    ctxMenuForTokenIssuer.Hide();
                    break;
            }
        }

        private void NewEndPointMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty string makes the dialog open without a preset web app.
                ShowNewEndPointDialog(string.Empty);
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorAddingNewEndPoint", "Error occurred while adding a new end point."));
            }
        }

        /// <summary>
        /// The token issuer name is taken from the tree position of the selected node. For the
        /// endpoint header it is the parent. For an orphan node it is the grandparent. Otherwise
        /// it is the node's own text.
        /// </summary>
        private void ShowNewEndPointDialog(string webAppToAdd)
        {
            if (this.Mode.Equals(FrmADFSExistingConfigs.MANUAL_MODE))
            {
                FrmNewEndPointManual frmNewEndPoint = null;

                // webAppToAdd is non-empty only when it comes from AddToEndPoint_Click, where it
                // holds the orphan node's URI text.
                if (!string.IsNullOrEmpty(webAppToAdd))
                {
                    frmNewEndPoint = new FrmNewEndPointManual(webAppToAdd);
                }
                else
                {
                    frmNewEndPoint = new FrmNewEndPointManual();
                }

                // For a token issuer node, the Parent is the root, whose machine-name text matches
                // neither header text. Such a node therefore falls through to its own text.
                if (trvADFSData.SelectedNode.Text.Equals(ConstEndPointHeaderText))
                {
                    frmNewEndPoint.TokenIssuerName = trvADFSData.SelectedNode.Parent.Text;
                }
                else if (trvADFSData.SelectedNode.Parent.Text.Equals(ConstOrphanAppHeaderText))
                {
                    frmNewEndPoint.TokenIssuerName = trvADFSData.SelectedNode.Parent.Parent.Text;
                }
                else
                {
                    frmNewEndPoint.TokenIssuerName = trvADFSData.SelectedNode.Text;
                }

                // The dialog gets this form's service manager, so the Update call after the dialog
                // closes persists whatever the dialog changed on it.
                frmNewEndPoint.LocalServiceManager = LocalServiceManager;
                frmNewEndPoint.ShowDialog();
            }
            else
            {
                // Same steps as the manual branch, using the non-manual endpoint dialog.
                FrmNewEndPoint frmNewEndPoint = null;

                if (!string.IsNullOrEmpty(webAppToAdd))
                {
                    frmNewEndPoint = new FrmNewEndPoint(webAppToAdd);
                }
                else
                {
                    frmNewEndPoint = new FrmNewEndPoint();
                }

                if (trvADFSData.SelectedNode.Text.Equals(ConstEndPointHeaderText))
                {
                    frmNewEndPoint.TokenIssuerName = trvADFSData.SelectedNode.Parent.Text;
                }
                else if (trvADFSData.SelectedNode.Parent.Text.Equals(ConstOrphanAppHeaderText))
                {
                    frmNewEndPoint.TokenIssuerName = trvADFSData.SelectedNode.Parent.Parent.Text;
                }
                else
                {
                    frmNewEndPoint.TokenIssuerName = trvADFSData.SelectedNode.Text;
                }

                frmNewEndPoint.LocalServiceManager = LocalServiceManager;
                frmNewEndPoint.ShowDialog();
            }

            // Runs once the dialog has closed, whatever its result. The tree is then rebuilt to
            // show the new state.
            LocalServiceManager.Update();
            RefreshData();
        }

        private void DeleteSelectedEndPointMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // On the selected endpoint node, the Parent is the endpoint header. The
                // grandparent is the issuer, whose Text is used as the provider name.
                string nodeName = trvADFSData.SelectedNode.Name;
                string parentNode = trvADFSData.SelectedNode.Parent.Parent.Text;
                // For a Name "U|R", element 0 is U, which is turned back into the Uri key.
                Uri nodeUri = new Uri(nodeName.Split("|".ToCharArray())[0].ToString());

                // The checks run in order. A default realm is refused. An endpoint whose web app
                // still lists this issuer as a claims provider is refused. The remaining path
                // depends on how many endpoints are left.
                if (IsDefaultEndPoint())
                {
                    MessageBox.Show(Externalization.GetExternalizedData("msgCannotDeleteDefaultEndPoint", "Cannot delete the default End Point associated with Trusted Identity Provider."), Externalization.GetExternalizedData("frmExceptionHeader", "Exception Raised"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (!CanDeleteEndPoint(nodeUri, parentNode))
                {
                    MessageBox.Show(Externalization.GetExternalizedData("msgCannotDeleteEndPointWithClaimsAuthentication", "Cannot delete a End Point which is associated with Trusted Identity Provider."), Externalization.GetExternalizedData("frmExceptionHeader", "Exception Raised"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (trvADFSData.SelectedNode.Parent.Nodes.Count > 1)
                {
                    if (MessageBox.Show(Externalization.GetExternalizedData("msgDeleteEndPoint", "You are about to delete a end point configured on this sharepoint server. Click 'Yes' to Continue, 'No' to Cancel."), Externalization.GetExternalizedData("msgConfirmation", "Confirmation Needed"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        try
                        {
                            LocalServiceManager.TrustedLoginProviders[parentNode].ProviderRealms.Remove(nodeUri);
                            // Update(true) saves the provider change before the tree is rebuilt
                            // from it.
                            LocalServiceManager.TrustedLoginProviders[parentNode].Update(true);
                            RefreshData();
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
                else
                {
                    // This is the last endpoint: removing its realm would leave the issuer with
                    // none. After confirmation the provider itself is therefore deleted too.
                    string message = string.Format(Externalization.GetExternalizedData("msgDeleteLastEndPoint", "You are about to delete last end point configured for this token issuer. Deleting this end point will also delete the token issuer {0}. Click 'Yes' to Continue, 'No' to Cancel."), parentNode);

                    if (MessageBox.Show(message, Externalization.GetExternalizedData("msgConfirmation", "Confirmation Needed"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        LocalServiceManager.TrustedLoginProviders[parentNode].ProviderRealms.Remove(nodeUri);
                        LocalServiceManager.TrustedLoginProviders[parentNode].Update(true);
                        // The steps run in order: the realm is removed and saved, the provider is
                        // deleted, and the manager is updated. The tree is then rebuilt and the
                        // grid cleared, because the selected node no longer exists.
                        LocalServiceManager.TrustedLoginProviders[parentNode].Delete();
                        LocalServiceManager.Update();
                        RefreshData();
                        ShowPropertiesForEmptyTag();
                    }
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorDeletingAnEndPoint", "Error occurred while deleting an end point."));
            }
        }

        /// <summary>
        /// Returns true when no web app answers at the URI. Otherwise it walks the Default zone's
        /// claims providers, setting true for each mismatch and false at the first DisplayName
        /// equal to the issuer, then stops. With providers [A, X] and issuer X, the result is
        /// false. If the list is empty, the loop never runs and the result stays false.
        /// </summary>
        private bool CanDeleteEndPoint(Uri nodeUri, string parentNode)
        {
            bool canDelete = false;
            SPWebApplication tmpWebApplication = SPWebApplication.Lookup(nodeUri);

            if (tmpWebApplication == null)
            {
                return true;
            }

            SPIisSettings iisSettings = tmpWebApplication.IisSettings[SPUrlZone.Default];

            foreach (SPAuthenticationProvider iisAuthProvider in iisSettings.ClaimsAuthenticationProviders)
            {
                if (iisAuthProvider.DisplayName.Equals(parentNode))
                {
                    canDelete = false;
                    break;
                }
                else
                {
                    canDelete = true;
                }
            }

            return canDelete;
        }

        private bool IsDefaultEndPoint()
        {
            bool isDefaultEndPoint = false;
            TreeNode selectedNode = trvADFSData.SelectedNode;
            // For the text "{[U , R]}", splitting on "," gives "{[U " and " R]}". Element 1 with
            // "]}" removed becomes " R", which is trimmed before the comparison.
            string nodeName = selectedNode.Text.Split(",".ToCharArray())[1].ToString();
            nodeName = nodeName.Replace("]}", string.Empty);
            SPTrustedLoginProviderCollection loginProviders = LocalServiceManager.TrustedLoginProviders;

            foreach (SPTrustedLoginProvider provider in loginProviders)
            {
                string providerDefaultText = provider.DefaultProviderRealm;
                string parentNodeText = selectedNode.Parent.Parent.Text;

                // The provider is matched to the issuer text ignoring case. Only that provider's
                // DefaultProviderRealm is compared with the realm.
                if (provider.Name.ToLower().Equals(parentNodeText.ToLower()))
                {
                    if (nodeName.Trim().Equals(providerDefaultText.Trim()))
                    {
                        isDefaultEndPoint = true;
                        break;
                    }
                }
            }

            return isDefaultEndPoint;
        }

        private void RefreshMenuItem1_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        private void DeleteTokenIssuerMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> webAppUris = null;
                string tokenIssuerName = trvADFSData.SelectedNode.Text;
                // The list holds the endpoints whose web apps still use this issuer. Deletion goes
                // ahead only when it is empty.
                webAppUris = CheckIfAllWebAppsCanBeDeleted();

                if (webAppUris.Count > 0)
                {
                    StringBuilder appNameList = new StringBuilder();

                    foreach (string appName in webAppUris)
                    {
                        appNameList.Append(appName + "\n");
                    }

                    // Each blocking URI is listed on its own line beneath the message.
                    MessageBox.Show(Externalization.GetExternalizedData("msgCannotDeleteTokenIssuerWithClaimsAuthentication", "Cannot delete a token issuer, as following web applications are associated with Trusted Identity Provider.") + "\n\n" + appNameList.ToString(), Externalization.GetExternalizedData("msgExceptionCannotRun", "Exception Raised"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    if (MessageBox.Show(Externalization.GetExternalizedData("msgDeleteTokenIssuer", "You are about to delete a token issuer configured on this sharepoint server. Click 'Yes' to Continue, 'No' to Cancel."), Externalization.GetExternalizedData("msgConfirmation", "Confirmation Needed"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        try
                        {
                            // Nodes[1] is the endpoint header, because of the fixed header order.
                            // The tree is not changed inside the loop, so the enumeration stays
                            // valid while the realms are removed from the provider.
                            foreach (TreeNode endPointNode in trvADFSData.SelectedNode.Nodes[1].Nodes)
                            {
                                string nodeName = endPointNode.Name;
                                Uri nodeUri = new Uri(nodeName.Split("|".ToCharArray())[0].ToString());
                                LocalServiceManager.TrustedLoginProviders[tokenIssuerName].ProviderRealms.Remove(nodeUri);
                                LocalServiceManager.TrustedLoginProviders[tokenIssuerName].Update(true);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                        try
                        {
                            // The provider is deleted only after its realms are removed. The
                            // manager is then updated, the tree rebuilt and the grid cleared.
                            // Last, the tool's stored configuration for this issuer name is
                            // removed.
                            LocalServiceManager.TrustedLoginProviders[tokenIssuerName].Delete();
                            LocalServiceManager.Update();
                            RefreshData();
                            ShowPropertiesForEmptyTag();
                            ApplicationConfig.DeleteTokenIssuerConfig(tokenIssuerName);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorDeletingATokenIssuer", "Error occurred while deleting an existing token issuer."));
            }
        }

        /// <summary>
        /// Returns the endpoint URIs that block deletion of the selected issuer. An endpoint's URI
        /// is added once when its web app exists and that app's Default zone lists a claims
        /// provider whose DisplayName equals the issuer text. Endpoints without a web app are never
        /// added.
        /// </summary>
        private List<string> CheckIfAllWebAppsCanBeDeleted()
        {
            List<string> webAppUris = new List<string>();

            foreach (TreeNode endpointNode in trvADFSData.SelectedNode.Nodes[1].Nodes)
            {
                string nodeName = endpointNode.Name;
                // The grandparent of an endpoint node is the selected issuer node itself, so this
                // is the issuer's name.
                string parentNodeName = endpointNode.Parent.Parent.Text;
                Uri nodeUri = new Uri(nodeName.Split("|".ToCharArray())[0].ToString());
                SPWebApplication tmpWebApplication = SPWebApplication.Lookup(nodeUri);

                if (tmpWebApplication != null)
                {
                    SPIisSettings iisSettings = tmpWebApplication.IisSettings[SPUrlZone.Default];

                    foreach (SPAuthenticationProvider iisAuthProvider in iisSettings.ClaimsAuthenticationProviders)
                    {
                        if (iisAuthProvider.DisplayName.Equals(parentNodeName))
                        {
                            webAppUris.Add(nodeUri.AbsoluteUri);
                            break;
                        }
                    }
                }
            }

            return webAppUris;
        }

        private void TrvADFSData_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The handler reads SelectedNode and not e.Node. At this point both refer to the
                // node just selected.
                TagObjectContainer clsTag = (TagObjectContainer)trvADFSData.SelectedNode.Tag;

                if (clsTag != null)
                {
                    switch (clsTag.TagKey.ToString())
                    {
                        case CONSTROOTNODE:
                            ShowPropertiesForEmptyTag();
                            break;
                        case CONSTTOKENISSUERNODE:
                            ShowPropertiesForTokenIssuer(trvADFSData.SelectedNode, clsTag);
                            break;
                        case CONSTENDPOINTNODE:
                            ShowPropertiesForEndPoint(trvADFSData.SelectedNode, clsTag);
                            break;
                        // Orphan nodes fall through here, so the grid keeps whatever it showed
                        // before.
                        default:
                            break;
                    }
                }
                else
                {
                    // Header and claim nodes have no tag and get an empty grid.
                    ShowPropertiesForEmptyTag();
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorFetchingNodeData", "Error occurred while fetching data related to node."));
            }
        }

        private void ShowPropertiesForEmptyTag()
        {
            PropertiesDataTable.Rows.Clear();
            // The grid's columns are generated from the bound table. Binding therefore has to come
            // before Columns[0] is used, and the property-name column is given a fixed 150-pixel
            // width.
            dgvProperties.DataSource = PropertiesDataTable.DefaultView;
            dgvProperties.Columns[0].Width = 150;
            dgvProperties.Columns[0].MinimumWidth = 150;
            dgvProperties.ReadOnly = true;
        }

        private void ShowPropertiesForTokenIssuer(TreeNode tokenIssuerNode, TagObjectContainer clsTag)
        {
            // The tag data for issuer nodes is the SPTrustedLoginProvider set during the tree
            // build.
            SPTrustedLoginProvider loginProvider = (SPTrustedLoginProvider)clsTag.TagData;
            PropertiesDataTable.Rows.Clear();
            DataRow dataRow = null;

            // Six rows are added in a fixed order: name, claim count, default realm, the
            // claim-type flag, provider URI and its port.
            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridPropName", "Name");
            dataRow[1] = loginProvider.Name;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridNumberOfClaims", "Number Of Claims");
            // The value is the count of the provider's claim types, the same items listed under
            // the claim-type header.
            dataRow[1] = loginProvider.ClaimTypes.ToList<string>().Count;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridProviderDefaultRealm", "Provider Default Realm");
            dataRow[1] = loginProvider.DefaultProviderRealm;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridHasClaimTypeInformation", "Has Claim Type Information");
            dataRow[1] = loginProvider.HasClaimTypeInformation;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridProviderUri", "Provider Uri");
            // OriginalString shows the URI as it was given, and the next row shows its port on its
            // own.
            dataRow[1] = loginProvider.ProviderUri.OriginalString;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridProviderUriPort", "Provider Uri Port");
            dataRow[1] = loginProvider.ProviderUri.Port;
            PropertiesDataTable.Rows.Add(dataRow);

            dgvProperties.DataSource = PropertiesDataTable.DefaultView;
            dgvProperties.Columns[0].Width = 150;
            dgvProperties.Columns[0].MinimumWidth = 150;
            dgvProperties.ReadOnly = true;
        }

        private void ShowPropertiesForEndPoint(TreeNode endPointNode, TagObjectContainer clsTag)
        {
            PropertiesDataTable.Rows.Clear();
            // Binding before the rows are added still works, because DefaultView reflects rows
            // added later. Binding also has to precede the Columns[0] access below.
            dgvProperties.DataSource = PropertiesDataTable.DefaultView;
            Uri webAppUri = (Uri)clsTag.TagData;
            DataRow dataRow = null;

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridProviderUri", "Provider Uri");
            dataRow[1] = webAppUri.OriginalString;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridProviderUriPort", "Provider Uri Port");
            dataRow[1] = webAppUri.Port;
            PropertiesDataTable.Rows.Add(dataRow);

            dataRow = PropertiesDataTable.NewRow();
            dataRow[0] = Externalization.GetExternalizedData("gridProviderDefaultRealm", "Provider Default Realm");
            // This uses the same parsing as IsDefaultEndPoint. For "{[U , R]}" it yields " R". For
            // an invalid node, the " [Invalid]" suffix stays in the value.
            string nodeName = endPointNode.Text.Split(",".ToCharArray())[1].ToString();
            dataRow[1] = nodeName.Replace("]}", string.Empty);
            PropertiesDataTable.Rows.Add(dataRow);

            dgvProperties.Columns[0].Width = 150;
            dgvProperties.Columns[0].MinimumWidth = 150;
            dgvProperties.ReadOnly = true;
        }

        private void NewTokenIssuerMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The root is looked up by its Name key, which is CONSTROOTNODE.
                TreeNode rootNode = trvADFSData.Nodes[CONSTROOTNODE];

                if (Mode.Equals(FrmADFSExistingConfigs.MANUAL_MODE))
                {
                    FrmNewADFSConfiguration frmNewConfiguration = new FrmNewADFSConfiguration();

                    // No issuer nodes under the root means this is the first issuer. The dialog is
                    // then prefilled with externalized default name, description and root
                    // authority values.
                    if (rootNode.Nodes.Count == 0)
                    {
                        frmNewConfiguration.IsFirstTokenIssuer = true;
                        frmNewConfiguration.TokenIssuerName = Externalization.GetExternalizedData("txtTokenIssuerName", "ADFS20Server");

                        frmNewConfiguration.TokenIssuerDescription = Externalization.GetExternalizedData("txtTokenIssueDescription",
                            "ADFS 2.0 Federated Server");

                        frmNewConfiguration.TrustedRootAuthorityName = Externalization.GetExternalizedData("txtTrustedRootAuthorityName",
                            "ADFS20RootCertificateServer");

                        frmNewConfiguration.ShowDialog();
                        // The tree is rebuilt after the dialog closes, whatever its result.
                        RefreshData();
                    }
                    else
                    {
                        frmNewConfiguration.IsFirstTokenIssuer = false;
                        frmNewConfiguration.ShowDialog();
                        RefreshData();
                    }
                }
                else
                {
                    // The non-manual mode uses the advanced configuration form with the same
                    // steps.
                    FrmNewAdvADFSConfiguration frmNewConfiguration = new FrmNewAdvADFSConfiguration();

                    if (rootNode.Nodes.Count == 0)
                    {
                        frmNewConfiguration.IsFirstTokenIssuer = true;
                        frmNewConfiguration.TokenIssuerName = Externalization.GetExternalizedData("txtTokenIssuerName", "ADFS20Server");

                        frmNewConfiguration.TokenIssuerDescription = Externalization.GetExternalizedData("txtTokenIssueDescription",
                            "ADFS 2.0 Federated Server");

                        frmNewConfiguration.TrustedRootAuthorityName = Externalization.GetExternalizedData("txtTrustedRootAuthorityName",
                            "ADFS20RootCertificateServer");

                        frmNewConfiguration.ShowDialog();
                        RefreshData();
                    }
                    else
                    {
                        frmNewConfiguration.IsFirstTokenIssuer = false;
                        frmNewConfiguration.ShowDialog();
                        RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorConfiguringNewTokenIssuer", "Error occurred while configuring a new token issuer."));
            }
        }

        /// <summary>
        /// Does the same as the manual branch of NewTokenIssuerMenuItem_Click, but always opens
        /// FrmNewADFSConfiguration, whatever the Mode.
        /// </summary>
        private void NewTokenIssuerAdvMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                TreeNode rootNode = trvADFSData.Nodes[CONSTROOTNODE];
                FrmNewADFSConfiguration frmNewConfiguration = new FrmNewADFSConfiguration();

                if (rootNode.Nodes.Count == 0)
                {
                    frmNewConfiguration.IsFirstTokenIssuer = true;
                    frmNewConfiguration.TokenIssuerName = Externalization.GetExternalizedData("txtTokenIssuerName", "ADFS20Server");

                    frmNewConfiguration.TokenIssuerDescription = Externalization.GetExternalizedData("txtTokenIssueDescription",
                        "ADFS 2.0 Federated Server");

                    frmNewConfiguration.TrustedRootAuthorityName = Externalization.GetExternalizedData("txtTrustedRootAuthorityName",
                        "ADFS20RootCertificateServer");

                    frmNewConfiguration.ShowDialog();
                    RefreshData();
                }
                else
                {
                    frmNewConfiguration.IsFirstTokenIssuer = false;
                    frmNewConfiguration.ShowDialog();
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                DorverenException.ShowDorverenException(ex, Externalization.GetExternalizedData("errorConfiguringNewTokenIssuer", "Error occurred while configuring a new token issuer."));
            }
        }

        private void AddToEndPoint_Click(object sender, EventArgs e)
        {
            // An orphan node's Text is its web app URI, which is passed on as the web app to
            // preset in the new-endpoint dialog.
            ShowNewEndPointDialog(trvADFSData.SelectedNode.Text);
        }
    }
}
