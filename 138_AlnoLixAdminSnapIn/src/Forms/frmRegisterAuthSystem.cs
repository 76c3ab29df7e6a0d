/*
 * Shows a dialog for registering single sign-on providers through the SSO management object passed
 * in. On construction it lays out one check box per driver type found in the assembly's own
 * directory, checking and disabling those the repository already lists as registered. It also
 * builds a list-tree with one column per provider version, where custom providers picked in a
 * separate selection dialog become rows. Toolbar buttons add or remove those rows. On OK, each
 * newly checked built-in provider is registered by name from that directory, then each custom
 * row's stored version-to-path list is registered, and the dialog closes whatever the outcome.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;
using QuaneRaControls;
using ZalneZa.Repository.Sso;
using QuateTo.Tools;
using QuateTo.Resources;
#endregion

namespace AlnoLix.Admin.SnapIn.Forms
{
    public class frmRegisterAuthSystem : Form
    {
        /// <summary>
        /// Supplies the version list that defines the grid columns and performs every registration;
        /// the registered-state check instead goes through the repository node's connection
        /// manager.
        /// </summary>
        private SsoManagement    m_SsoManagement;
        private RepositoryNode   m_repoNode;
        /// <summary>
        /// Directory containing this assembly, set in the constructor; both the driver-type scan
        /// and built-in registration read from it.
        /// </summary>
        private string           m_authSystemsPath = string.Empty;
        /// <summary>
        /// Holds only check boxes for providers not yet registered, so OK never re-registers one
        /// that already exists.
        /// </summary>
        private ArrayList        m_chkCollection = new ArrayList();
        /// <summary>
        /// Names of providers found already registered; cleared and refilled each time
        /// InitializeControls runs.
        /// </summary>
        private ArrayList        m_storedDefaultProvider = new ArrayList();
        /// <summary>
        /// Running index for check-box placement; InitializeControls increments it but does not
        /// clear it, so repeated calls keep placing boxes further along the grid.
        /// </summary>
        private int              collCount;

        private Button           btnOK;
        private Button           btnCancel;
        private Button           btnHelp;
        private GroupBox         groupBox3;
        private IContainer       components;
        private Panel            pnlListView;
        private ListViewTree     m_refVersionListViewTree;
        private GroupBox         gbCustom;
        private GroupBox         gbDefault;
        private Panel            pnToolbar;
        private ToolBar          toolBar1;
        private ToolBarButton    tbbAdd;
        private ToolBarButton    tbbRemove;
        private ListDocTree      m_refVersionListDocTree;
        
        private enum ProviderStatus
        {
            Unregisterd = 0x01,
            Registerd = 0x02,
            NotFound = 0x04
        }

        /// <summary>
        /// Stored in each toolbar button's Tag so the click handler can switch on the action rather
        /// than compare button references.
        /// </summary>
        private enum ToolbarButtonAction
        {
            Add,
            Remove
        }

        /// <summary>
        /// Cell text for a version column of a custom row when no file was selected for that
        /// version.
        /// </summary>
        private const string MarkNotSelected = "---";
        
        /// <summary>
        /// ctor
        /// </summary>
        public frmRegisterAuthSystem(SsoManagement oSsoManagement, RepositoryNode repoNode)
        {
            InitializeComponent();
            // The manager is built with the form and a subkey under the administration forms
            // registry key; its reference is not kept.
            new FormsManager(this, SnapinEnvironment.Singleton.AdministrationFormsRegistryKey + @"\RegisterAuthSystem");
            
            m_repoNode = repoNode;
            m_SsoManagement = oSsoManagement;
            m_authSystemsPath = Path.GetDirectoryName(GetType().Assembly.Location);
            Localize();
            InitializeToolBar();
            // The list tree is built here rather than in InitializeComponent so its column count
            // can follow the current number of versions.
            InitializeListView();
            InitializeControls();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeToolBar 
        /// </summary>
        private void InitializeToolBar()
        {
            toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(toolBar1_ButtonClick);
            toolBar1.ImageList = AlnoLix.Resource.ImageManager.Singleton.ImageList;
            tbbAdd = new ToolBarButton();
            tbbAdd.ImageIndex = 61;
            tbbAdd.Tag = ToolbarButtonAction.Add;
            tbbAdd.ToolTipText = StringResource.Singleton.GetString("Dialog_RegisterAuthSystem_ToolTip_Add");
            tbbRemove = new ToolBarButton();
            tbbRemove.ImageIndex = 104;
            tbbRemove.Tag = ToolbarButtonAction.Remove;
            // Remove starts disabled; the selection-changed handler enables it once a row is
            // selected.
            tbbRemove.Enabled = false;
            tbbRemove.ToolTipText = StringResource.Singleton.GetString("Dialog_RegisterAuthSystem_ToolTip_Remove");
            toolBar1.Buttons.Add(tbbAdd);
            toolBar1.Buttons.Add(tbbRemove);
        }

        /// <summary>
        /// InitializeListView
        /// </summary>
        private void InitializeListView()
        {
            try
            {
                // The finally block restores the ready state even if column setup throws.
                DWFormsUtilities.SetClientBusy();

                m_refVersionListDocTree = new ListDocTree(DocDataMode.Internal, m_SsoManagement.Versions.Count());
                m_refVersionListViewTree = new ListViewTree(m_refVersionListDocTree);
            
                m_refVersionListViewTree.Dock = DockStyle.Fill;
                pnlListView.Controls.Add(m_refVersionListViewTree);
            
                m_refVersionListViewTree.Caption = false;
                m_refVersionListViewTree.HelpIcons = false;
                m_refVersionListViewTree.UseStandardHelpIcons = true;
                m_refVersionListViewTree.Appearance = XPStyle.Standard;
                m_refVersionListViewTree.BorderColor = SystemColors.MenuText;
                m_refVersionListViewTree.BorderStyle = BorderStyle.Fixed3D;
                m_refVersionListViewTree.BackColor = SystemColors.Window;
                m_refVersionListViewTree.Header = true;
                
                m_refVersionListViewTree.SelectionMode = SelectionMode.One;
                m_refVersionListViewTree.FitLastColumn = false;
                
                m_refVersionListViewTree.AllowSubColumns = true;
                m_refVersionListDocTree.AllowSubControls = true;
                
                m_refVersionListDocTree.SortingOrder = QuaneRaControls.SortOrder.None;
                m_refVersionListDocTree.AllowColumnEdit = true;
                
                // Column 0 holds the provider name and version columns start at index 1, which
                // AddSSOProvider relies on when it maps Columns[i + 1] to version i.
                IColumnNode column = m_refVersionListViewTree.RootColumn[0];
                column.HeaderText = StringResource.Singleton.GetString("Cap_Name");
                column.ReadOnly = true;
                column.Width = 300;
                column.IsSortable = true;
                column.IsSizable = true;
                int i = 1; 
                foreach (ISsoProviderVersion version in m_SsoManagement.Versions)
                {
                    // Each version column's header is the version name; AddSSOProvider matches
                    // selected providers to columns by comparing against this header text.
                    column = m_refVersionListViewTree.RootColumn.AddColumn(i, version.Name, 100);
                    column.ItemAlignment = HorizontalAlignment.Center;
                    i++;
                }
                
                m_refVersionListViewTree.SelectionChanged += new EventHandler<ListControlEventArgs>(m_refVersionListViewTree_SelectionChanged);
        }
            finally{
                DWFormsUtilities.SetClientReady();
            }
        }
    
        /// <summary>
        /// InitializeControls
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                m_storedDefaultProvider.Clear();
                m_chkCollection.Clear();
                bool registered;

                // Each driver type name found in the assembly directory gets one check box,
                // whether or not it is registered.
                foreach (var provName in SsoDefinition.GetDriverTypes(m_authSystemsPath))
                {
                    // Is this SSO provider registered?
                    var providers = m_repoNode.RepositoryConnectionManager.TreeRoot.SsoManagement.Providers;
                    // Registration is detected by exact name match against the repository's
                    // provider list.
                    registered = providers.Any(p => p.Name == provName);

                    // Boxes fill columns of five, each 200 px wide and 22 px tall; for collCount
                    // 7: x = 8 + 1 * 200 = 208, y = 8 + (7 - 5) * 22 = 52.
                    int iLocX = 8 + (collCount / 5 * 200);
                    int iLocY = 8 + ((collCount - (5 * (collCount / 5))) * 22);

                    CheckBox chkBx = new CheckBox();

                    chkBx.Width = 200;
                    chkBx.Height = 22;
                    chkBx.Location = new Point(iLocX, iLocY);
                    chkBx.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    chkBx.Text = provName;
                    chkBx.Name = provName;
                    chkBx.Checked = registered;
                    // Registered providers show checked but disabled, so they cannot be
                    // unregistered from this dialog.
                    chkBx.Enabled = !registered;

                    if (registered)  
                    {
                        m_storedDefaultProvider.Add(provName);
                    }
                    else
                    {
                        m_chkCollection.Add(chkBx);
                    }
                    
                    gbDefault.Controls.Add(chkBx);
                    collCount++;
                }
            }
            catch (Exception exc)
            {
                // Any failure is pushed onto the message stack and reported with a generic error;
                // boxes added before the failure stay on the form.
                SnapinEnvironment.Singleton.MessageStack.Add(exc);
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin.Error_SSOProviders);
            }
        }

        /// <summary>
        /// Localize
        /// </summary>
        private void Localize()
        {
            gbCustom.Text = StringResource.Singleton.GetString("Cap_Log_Custom");

            gbDefault.Text         = StringResource.Singleton.GetString("Cap_Standard");
            btnHelp.Text           = StringResource.Singleton.GetString("Cap_Help");
            btnOK.Text             = StringResource.Singleton.GetString("Cap_OK");
            btnCancel.Text         = StringResource.Singleton.GetString("Cap_Cancel");
        }

        /// <summary>
        /// AddSSOProvider 
        /// </summary>
        private void AddSSOProvider()
        {
            try
            {
                SelectCustomSsoProviderForm form = new SelectCustomSsoProviderForm(m_SsoManagement);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // One cell text and one column type per version, in the same order as the
                    // version columns.
                    string[] versions = new string[m_SsoManagement.Versions.Count()];
                    ColumnType[] types = new ColumnType[m_SsoManagement.Versions.Count()];
                    for (int i = 0; i < m_SsoManagement.Versions.Count(); i++)
                    {
                        IColumnNode column = m_refVersionListViewTree.Columns[i + 1];
                        types[i] = ColumnType.Text;
                        // Keeps the paths of selected entries whose version name equals this
                        // column's header.
                        var providerPaths = from a in form.SelectedProviders where a.Item1.Name == column.HeaderText select a.Item2;
                        // Exactly one match shows that file's version; zero or several matches
                        // show the not-selected mark. For example, with two versions and a file
                        // chosen only for the second, the row reads "---" and that file's version.
                        if (providerPaths.Count() == 1)
                        {
                            versions[i] = FileVersionInfo.GetVersionInfo(providerPaths.First()).FileVersion;
                        }
                        else
                        {
                            versions[i] = MarkNotSelected;
                        }
                    }

                    // The row name is the file name, without extension, of the last selected
                    // entry. The full selection list goes to the node too; btnOK_Click reads each
                    // top-level node's UserData as this same list type.
                    string ssoProviderDriverName = Path.GetFileNameWithoutExtension(form.SelectedProviders.Last().Item2); 
                    ((ITreeNodeExt2)m_refVersionListDocTree.RootNode).AddChild(ssoProviderDriverName, versions, types, false, 0, form.SelectedProviders);
                }
            }
            catch { 
            }
        }

        #region RegisterSsoProvider
        /// <summary>
        /// Register Build-In SSO Provider
        /// </summary>
        private void RegisterDefaultProvider(string defaultProvidersPath, string providerName)
        {
            try
            {
                // Built-in providers are registered by directory and name; failures are reported
                // here and not rethrown, so OK continues with the next box.
                m_SsoManagement.RegisterSsoProvider(defaultProvidersPath, providerName);
            }
            catch (Exception exc)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(exc);
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin_Forms.Error_RegisterSSOProvider);
            }
        }

        /// <summary>
        /// Register Custom SSO Provider
        /// </summary>
        private void RegisterCustomProvider(List<Tuple<ISsoProviderVersion, string>> providerPaths)
        {
            try
            {
                // A version appearing twice in the selection makes Add throw; the catch below then
                // reports it as a registration error and nothing is registered for this row.
                Dictionary<ISsoProviderVersion, string> m = new Dictionary<ISsoProviderVersion, string>();
                foreach (var providerPath in providerPaths)
                {
                    m.Add(providerPath.Item1, providerPath.Item2);
                }
                m_SsoManagement.RegisterSsoProvider(m);
            }
            catch (Exception exc)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(exc);
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin_Forms.Error_RegisterSSOProvider);
            }
        }
        #endregion

        #region OK, CANCEL, HELP
        /// <summary>
        /// btnOK_Click
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();

                // Only boxes for unregistered providers are considered, and only the ones the user
                // checked are registered.
                foreach (CheckBox box in m_chkCollection)
                {
                    if (box.Checked)
                    {
                        RegisterDefaultProvider(m_authSystemsPath, box.Name);
                    }
                }

                // Only direct children of the root are visited, each one a custom provider row
                // added by AddSSOProvider.
                foreach(ITreeNode node in m_refVersionListDocTree.GetNodes(child => child.Parent == m_refVersionListDocTree.RootNode))
                {
                    // Nodes whose UserData is not the version-to-path list are skipped.
                    var customProvider = node.UserData as List<Tuple<ISsoProviderVersion, string>>;
                    if (customProvider != null)
                    {
                        RegisterCustomProvider(customProvider);
                    }
                }
            }
            catch (DWCoreSsoProviderNotUnregistered exc)
            {
                // Reported with the unregister error text, unlike the registration failure below.
                SnapinEnvironment.Singleton.MessageStack.Add(exc);
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin_Forms.Error_UnregisterSSOProvider);
            }
            catch (DWCoreSsoProviderNotRegistered exc)
            {
                SnapinEnvironment.Singleton.MessageStack.Add(exc);
                SnapinEnvironment.Singleton.Messages.Error(AlnoLix.Resource.Strings_Snapin_Forms.Error_RegisterSSOProvider);
            }
            finally
            {                  
                DWFormsUtilities.SetClientReady();
                // Closing in finally means the dialog closes even after a reported error.
                Close();
            }
        }
        
        /// <summary>
        /// m_refVersionListViewTree_SelectionChanged
        /// </summary>
        void m_refVersionListViewTree_SelectionChanged(object sender, ListControlEventArgs e)
        {
            // Remove is enabled exactly while the list has a selection.
            tbbRemove.Enabled = (m_refVersionListDocTree.GetSelection().Count > 0);
        }

        /// <summary>
        /// btnCancel_Click
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region ToolBar_ButtonClick
        /// <summary>
        /// Toolbar-Click handler
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            try
            {
                DWFormsUtilities.SetClientBusy();
                // The Tag set in InitializeToolBar decides the action.
                switch((ToolbarButtonAction)e.Button.Tag)
                {
                    case ToolbarButtonAction.Add:
                        AddSSOProvider();
                        break;
                    case ToolbarButtonAction.Remove:
                        // With single selection mode, only the first selected row is removed.
                        if (m_refVersionListDocTree.GetSelection().Count > 0)
                        {
                            ITreeNodeExt2 node = (ITreeNodeExt2)m_refVersionListDocTree.GetSelection()[0];
                            m_refVersionListDocTree.RemoveNode(node.ID, true);
                            // Refreshes the Remove button state directly once the row has been
                            // removed.
                            m_refVersionListViewTree_SelectionChanged(this, null);
                        }
                        break;
                }
            }
            catch(Exception exc)
            {
                // Failures from either action are shown as a critical message box rather than
                // propagated.
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, exc.Message, null);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }

        }
        #endregion

        #region Form stuff
        // FormHelpClicked 
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The Help button and F1 (HelpRequested below) both open the same help topic.
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ui_administration_maintenance_sso);
        }

        private void frmRegisterAuthSystem_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ui_administration_maintenance_sso);
        }
        #endregion       

        #region Windows Form Designer generated code
        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmRegisterAuthSystem));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnHelp = new Button();
            this.groupBox3 = new GroupBox();
            this.pnlListView = new Panel();
            this.gbDefault = new GroupBox();
            this.gbCustom = new GroupBox();
            this.pnToolbar = new Panel();
            this.toolBar1 = new ToolBar();
            this.gbCustom.SuspendLayout();
            this.pnToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pnlListView
            // 
            resources.ApplyResources(this.pnlListView, "pnlListView");
            this.pnlListView.Name = "pnlListView";
            // 
            // gbDefault
            // 
            resources.ApplyResources(this.gbDefault, "gbDefault");
            this.gbDefault.Name = "gbDefault";
            this.gbDefault.TabStop = false;
            // 
            // gbCustom
            // 
            resources.ApplyResources(this.gbCustom, "gbCustom");
            this.gbCustom.Controls.Add(this.pnlListView);
            this.gbCustom.Controls.Add(this.pnToolbar);
            this.gbCustom.Name = "gbCustom";
            this.gbCustom.TabStop = false;
            // 
            // pnToolbar
            // 
            resources.ApplyResources(this.pnToolbar, "pnToolbar");
            this.pnToolbar.Controls.Add(this.toolBar1);
            this.pnToolbar.Name = "pnToolbar";
            // 
            // toolBar1
            // 
            resources.ApplyResources(this.toolBar1, "toolBar1");
            this.toolBar1.Divider = false;
            this.toolBar1.Name = "toolBar1";
            // 
            // frmRegisterAuthSystem
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gbCustom);
            this.Controls.Add(this.gbDefault);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegisterAuthSystem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.HelpRequested += new HelpEventHandler(this.frmRegisterAuthSystem_HelpRequested);
            this.gbCustom.ResumeLayout(false);
            this.pnToolbar.ResumeLayout(false);
            this.pnToolbar.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
