/*
 * Shows the application settings as a tree of pages beside a panel. Each tree node's Tag holds a
 * LazyWrapper whose settings control is created only when its node is first selected; it is then
 * docked into the right panel, given the connection and loaded. Switching nodes hides the previous
 * page instead of disposing it, so edits survive moving around the tree. OK saves the created
 * pages only when all of them are valid, and the closing handler cancels the close and selects an
 * invalid page. Which pages appear depends on whether the license is Designer or Administrator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.Forms.Settings;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.Settings
{
    /// <summary>
    /// Application settings form class.
    /// </summary>
    public class SettingsForm : Form
    {
        #region Construction

        /// <summary>
        /// This constructor is used for Designer support.
        /// </summary>
        protected SettingsForm()
        {
            // Designer path: no connection is stored and no nodes are created.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="applicationConnection">Database connection information.</param>
        /// <param name="startupReportInfo">startup report info</param>
        public SettingsForm(IApplicationConnection applicationConnection, StartupReportInfo startupReportInfo)
        {
            _applicationConnection = applicationConnection;
            _startupReportInfo = startupReportInfo;

            InitializeComponent();
            
            // Nodes are created after the connection is stored, because IsDesignerUser reads its
            // license.
            CreateNodes();

            // Position the form as it was last time it was displayed.
            new FormsManager(this, _applicationConnection.Parent.ApplicationInfo.RegistryRoot +
                _applicationConnection.Parent.ApplicationInfo.ShortVersion);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Select the specified settings control.
        /// </summary>
        /// <param name="type">Type to select.</param>
        public void Select(Type type)
        {
            // Searches breadth-first and compares each node's lazy type with the requested type.
            // The cast holds because every node built in CreateNodes gets a LazyWrapper tag. An
            // unknown type leaves the selection unchanged.
            var foundNode = (from node in GetNodes()
                             where ((LazyWrapper)node.Tag).LazyType == type
                             select node).FirstOrDefault();

            if (foundNode != null)
            {
                tvMain.SelectedNode = foundNode;
            }
        }

        /// <summary>
        /// Create nodes to populate the tree view.
        /// </summary>
        private void CreateNodes()
        {
            // General, quick view and definition view pages exist only for Designer or
            // Administrator licenses. Other users get the calculation page, the full report view
            // and the two pane pages.
            if (IsDesignerUser)
            {
                tvMain.Nodes.Add(Strings.GeneralSettingsItem).Tag = LazyWrapper.Create<GeneralControl>();
            }

            tvMain.Nodes.Add(Strings.CalculationSettingsItem).Tag = LazyWrapper.Create<CalculationControl>();
            var viewsNode = tvMain.Nodes.Add(Strings.ViewsSettingsItem);
            // The Views group node gets an EmptyControl page, so selecting it still finds a
            // LazyWrapper.
            viewsNode.Tag = LazyWrapper.Create<EmptyControl>();
            viewsNode.Nodes.Add(Strings.FullReportViewSettingsItem).Tag = LazyWrapper.Create<ReportViewControl>();
            if (IsDesignerUser)
            {
                viewsNode.Nodes.Add(Strings.ReportViewSettingsItem).Tag = LazyWrapper.Create<QuickViewControl>();
                viewsNode.Nodes.Add(Strings.DesignViewSettingsItem).Tag = LazyWrapper.Create<DefinitionViewControl>();
            }

            tvMain.Nodes.Add(Strings.ReportPaneSettingsItem).Tag = LazyWrapper.Create<ReportPaneControl>();
            tvMain.Nodes.Add(Strings.DatabasePaneSettingsItem).Tag = LazyWrapper.Create<DatabasePaneControl>();

            tvMain.ExpandAll();
            // Selects the first top-level node so that a page is chosen when the dialog opens; the
            // guard covers an empty tree.
            if (tvMain.Nodes.Count > 0)
            {
                tvMain.SelectedNode = tvMain.Nodes[0];
            }
        }

        /// <summary>
        ///  AfterSelect event handler.
        /// </summary>
        /// <param name = "sender">Sender is not used.</param>
        /// <param name = "e">Event arguments.</param>
        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            // A node without a LazyWrapper tag is treated as an error instead of being skipped.
            var wrapper = e.Node.Tag as LazyWrapper;
            if (wrapper == null)
            {
                throw new InvalidOperationException();
            }

            // Lazy eval the control.
            if (!wrapper.Lazy.IsValueCreated)
            {
                // Setup runs once per page, on first selection. Reading Value creates the control,
                // which is placed in the right panel and set to fill it. It then receives the
                // connection, the license flag and, for OnVisionSettingsControl pages, the startup
                // report info, all before LoadSettings runs. Later selections reuse the control
                // and keep its unsaved edits.
                wrapper.Lazy.Value.Parent = container.Panel2;
                wrapper.Lazy.Value.Dock = DockStyle.Fill;
                wrapper.Lazy.Value.ApplicationConnection = _applicationConnection;
                wrapper.Lazy.Value.IsDesignerUser = IsDesignerUser;
                if ((wrapper.Lazy.Value as OnVisionSettingsControl) != null)
                {
                    ((OnVisionSettingsControl)wrapper.Lazy.Value).StartupReportInfo = _startupReportInfo;
                }

                wrapper.Lazy.Value.LoadSettings();
            }

            // Remembered so the next BeforeSelect can hide it.
            _current = wrapper.Lazy.Value;
            wrapper.Lazy.Value.Show();
        }

        /// <summary>
        /// Gets a value indicating whether the user is a designer user or not.
        /// </summary>
        private bool IsDesignerUser
        {
            get
            {
                // Any license other than Designer or Administrator counts as a non-designer user.
                return _applicationConnection.Parent.License == LicenseMode.Designer ||
                    _applicationConnection.Parent.License == LicenseMode.Administrator;
            }
        }

        /// <summary>
        /// BeforeSelect event handler.
        /// </summary>
        /// <param name = "sender">Sender is not used.</param>
        /// <param name = "e">Event arguments.</param>
        void OnBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // All pages share the same panel with fill docking, so the old page is hidden, not
            // disposed, before the new one is shown. On the first selection there is nothing to
            // hide.
            if (_current != null)
            {
                _current.Hide();
            }
        }

        /// <summary>
        /// Ok button click event handler.
        /// </summary>
        /// <param name="sender">Sender is not used.</param>
        /// <param name="e">Event arguments.</param>
        private void OnOkClick(object sender, EventArgs e)
        {
            // Only pages that were opened are saved. Pages never created keep their stored values
            // untouched. Nothing is saved while an opened page is invalid; the closing handler
            // then cancels the close and shows that page.
            if (GetSettingsControls().Any(settingsControl => settingsControl.IsValueCreated && !settingsControl.Value.IsValid()))
            {
                return;
            }

            // This second pass runs only when every created page passed validation, so no page is
            // saved while another is invalid. Pages are saved in GetNodes order.
            foreach (var settingsControl in GetSettingsControls().Where(settingsControl => settingsControl.IsValueCreated))
            {
                settingsControl.Value.SaveSettings();
            }
        }

        /// <summary>
        /// Help button click event handler.
        /// </summary>
        /// <param name="sender">Sender is not used.</param>
        /// <param name="e">Event arguments.</param>
        private void OnHelpClick(object sender, EventArgs e)
        {
            _applicationConnection.Parent.ApplicationHelp.Open(HelpIDs.SettingsForm);
        }

        /// <summary>
        /// Gets a sequence of nodes in a breadth first order.
        /// </summary>
        private IEnumerable<TreeNode> GetNodes()
        {
            // Top-level nodes seed the queue and children are queued behind them, which gives
            // breadth-first order. For a designer user this yields General, Calculation, Views,
            // Report pane and Database pane, then Full report, Report view and Design view. The
            // sequence is lazy, so the tree is read as it is enumerated.
            var treeViewNodes = new Queue<TreeNode>();
            foreach (TreeNode childNode in tvMain.Nodes)
            {
                treeViewNodes.Enqueue(childNode);
            }

            while (treeViewNodes.Count > 0)
            {
                var child = treeViewNodes.Dequeue();
                if (child.Nodes != null && child.Nodes.Count > 0)
                {
                    foreach (TreeNode subChild in child.Nodes)
                    {
                        treeViewNodes.Enqueue(subChild);
                    }
                }
                yield return child;
            }
        }

        /// <summary>
        /// Gets a sequence of settings controls.
        /// </summary>
        private IEnumerable<Lazy<SettingsControl>> GetSettingsControls()
        {
            // Unlike OnAfterSelect, this skips nodes whose Tag is not a LazyWrapper instead of
            // throwing.
            return from x in GetNodes()
                   where x.Tag is LazyWrapper
                   select ((LazyWrapper)x.Tag).Lazy;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close is checked; any other dialog result closes without validation.
            if (DialogResult == DialogResult.OK)
            {
                // The loop does not stop at the first invalid page. Each invalid page is selected
                // in turn, so the last one in breadth-first order ends up shown, and the close is
                // cancelled.
                foreach (var settingsControl in GetSettingsControls())
                {
                    if (settingsControl.IsValueCreated)
                    {
                        if (!settingsControl.Value.IsValid())
                        {
                            Select(settingsControl);
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        private void Select(Lazy<SettingsControl> settingsControl)
        {
            foreach (var node in GetNodes())
            {
                var wrapper = node.Tag as LazyWrapper;
                // Compares Lazy references and stops at the first match.
                if (wrapper != null && wrapper.Lazy == settingsControl)
                {
                    tvMain.SelectedNode = node;
                    break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Both stay null when the designer constructor is used.
        /// </summary>
        private readonly IApplicationConnection _applicationConnection;
        private readonly StartupReportInfo _startupReportInfo;
        /// <summary>
        /// Current settings control.
        /// </summary>
        private SettingsControl _current = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Panel panel1;
        private Button bHelp;
        private Button bOK;
        private Button bCancel;
        /// <summary>
        /// The left panel holds the tree; pages are placed in Panel2 at run time.
        /// </summary>
        private SplitContainer container;
        private Label label1;
        private TreeView tvMain;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
            this.container = new SplitContainer();
            this.tvMain = new TreeView();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.bHelp = new Button();
            this.bOK = new Button();
            this.bCancel = new Button();
            ((ISupportInitialize)(this.container)).BeginInit();
            this.container.Panel1.SuspendLayout();
            this.container.Panel2.SuspendLayout();
            this.container.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // container
            //
            resources.ApplyResources(this.container, "container");
            this.container.FixedPanel = FixedPanel.Panel1;
            this.container.Name = "container";
            //
            // container.Panel1
            //
            this.container.Panel1.Controls.Add(this.tvMain);
            //
            // container.Panel2
            //
            this.container.Panel2.Controls.Add(this.label1);
            //
            // tvMain
            //
            resources.ApplyResources(this.tvMain, "tvMain");
            this.tvMain.HideSelection = false;
            this.tvMain.Name = "tvMain";
            this.tvMain.BeforeSelect += new TreeViewCancelEventHandler(this.OnBeforeSelect);
            this.tvMain.AfterSelect += new TreeViewEventHandler(this.OnAfterSelect);
            //
            // label1
            //
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // panel1
            //
            this.panel1.Controls.Add(this.bHelp);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Controls.Add(this.bCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            //
            // bHelp
            //
            resources.ApplyResources(this.bHelp, "bHelp");
            this.bHelp.Name = "bHelp";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new EventHandler(this.OnHelpClick);
            //
            // bOK
            //
            resources.ApplyResources(this.bOK, "bOK");
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Name = "bOK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.OnOkClick);
            //
            // bCancel
            //
            resources.ApplyResources(this.bCancel, "bCancel");
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Name = "bCancel";
            this.bCancel.UseVisualStyleBackColor = true;
            //
            // SettingsForm
            //
            this.AcceptButton = this.bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.container);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.container.Panel1.ResumeLayout(false);
            this.container.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.container)).EndInit();
            this.container.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
