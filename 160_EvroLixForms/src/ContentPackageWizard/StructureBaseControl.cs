/*
 * Shows a report browser tree with checkboxes, limited to one folder kind (reports, styles or
 * templates) chosen by the folder mode given to the constructor, and records which nodes the user
 * checked. The constructor sets up and reloads the browser, finds and expands the first node for
 * that mode, picks the description text and builds a two-button toolbar that checks or unchecks
 * everything. After every selection change each node under that first node is compared with the
 * checked-node snapshot taken after the previous change, so a folder whose state just flipped
 * passes it to its children. In style mode the first activation pre-checks the styles of reports
 * held in the shared page data, and leaving the page stores the latest snapshot in the page data
 * slot for the current mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Tools;
using QuateTo.Controls;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;
using EltaNor.ObjectModel;
using QuaneRaControls;
using EvroLix.Forms.Resources;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace EvroLix.Forms.ContentPackageWizard
{
    internal class StructureBaseControl : UserControl, IWizardPage
    {
        #region CommandIds

        /// <summary>
        /// Each value is handed to the toolbar builder as a button's command id, and ToolbarClick
        /// casts the clicked item's Tag back to this type.
        /// </summary>
        private enum CommandIds
        {
            /// <summary>
            /// Select All
            /// </summary>
            SelectAll,
            /// <summary>
            /// Remove All
            /// </summary>
            DeSelectAll,
        }

        #endregion

        private ToolStrip _toolbar;
        private WizardPagesData _pageData;
        private IApplicationConnection _connection;

        /// <summary>
        /// Checked-node snapshot, retaken after select all, deselect all, every selection change
        /// and the first activation; while it is null, CheckState treats every node as previously
        /// unchecked, and Deactivate hands whatever it holds to the page data.
        /// </summary>
        private INodeCollection _lastOneColl;
        /// <summary>
        /// Root node for the folder mode, found once after the reload; while it is null, select
        /// all, deselect all, change tracking and pre-checking all return without doing anything.
        /// </summary>
        private ITreeNode _firstNode;

        private ReportingStructureMode _modeFolder;
        private ReportingStructureMode _modeReport;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelDescription;
        private EltaNor.Controls.ReportBrowser browser;
        private System.Windows.Forms.Panel panelToolbar;

		internal StructureBaseControl(ref WizardPagesData pageData, IApplicationConnection sourceConnection, ReportingStructureMode modeFolder, ReportingStructureMode modeReport)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            _pageData = pageData;
            _connection = sourceConnection;

            _modeFolder = modeFolder;
            _modeReport = modeReport;

            browser.ApplicationConnection = _connection;
            browser.SelectionMode = SelectionMode.One;
            // The shown structure and the selectable structure both OR the folder mode, the report
            // catalog flag and the item mode together, so folders of the chosen kind appear
            // together with their items.
            browser.Document.StructureMode = _modeFolder | ReportingStructureMode.ReportCatalog | _modeReport;
            browser.Document.SelectionStructureMode = _modeFolder | ReportingStructureMode.ReportCatalog | _modeReport;
            browser.CheckboxSelectionMode = true;
            browser.SelectionChanged += BrowserSelectionChanged;
            // The reload runs before the first node is looked up below, so the search runs over
            // the freshly loaded tree.
            browser.Reload(false);

            // If the document is not a ReportBrowserDocument, _firstNode stays null and the
            // toolbar and selection tracking do nothing.
            ReportBrowserDocument doc = browser.Document as ReportBrowserDocument;
            if (doc != null)
            {
                _firstNode = doc.FindFirstNode(_modeFolder);

                if (_firstNode != null)
                {
                    doc.ExpandAll(_firstNode);
                }
            }

            // Any other folder mode leaves the label with the text applied from resources.
            switch (_modeFolder)
            {
                case ReportingStructureMode.StandardReportPath:
                    labelDescription.Text = Strings.ContentPackageWizard_Reports_Descrip;
                    break;
                case ReportingStructureMode.StyleReportPath:
                    labelDescription.Text = Strings.ContentPackageWizard_Styles_Descrip;
                    break;
                case ReportingStructureMode.TemplatePath:
                    labelDescription.Text = Strings.ContentPackageWizard_Templates_Descrip;
                    break;
            }

            //Toolbar
            ToolbarBuilder tbBuilder = new ToolbarBuilder();
            // ToolbarClick is wired in here, before the buttons exist, and the finished strip is
            // added to panelToolbar at the end of the constructor.
            _toolbar = tbBuilder.CreateToolbar(this, ImageManager.Singleton.ImageList, new ToolStripItemClickedEventHandler(ToolbarClick));

            tbBuilder.AddButton(Strings.ContentPackageWizard_SelectAll, CommandIds.SelectAll, 423, Strings.ContentPackageWizard_SelectAll);
            tbBuilder.AddButton(Strings.ContentPackageWizard_DeSelectAll, CommandIds.DeSelectAll, 300, Strings.ContentPackageWizard_DeSelectAll);

            panelToolbar.Controls.Add(_toolbar);
        }

        #region Toolbar

        private void ToolbarClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // Separators and untagged items are ignored so that the cast below only ever sees a
            // tag set from a CommandIds value.
            if (e.ClickedItem is ToolStripSeparator || e.ClickedItem.Tag == null)
            {
                return;
            }

            OnToolbarCommand((CommandIds)e.ClickedItem.Tag);
        }

        private void OnToolbarCommand(CommandIds id)
        {
            switch (id)
            {
                case CommandIds.SelectAll:
                    SelectAll();
                    break;
                case CommandIds.DeSelectAll:
                    DeSelectAll();
                    break;
            }
        }
    
        /// <summary>
        /// Checks the first node and every node GetChilds(true) returns, then retakes the snapshot
        /// so that the next selection change does not treat these nodes as freshly checked and
        /// cascade them again.
        /// </summary>
        private void SelectAll()
        {
            if (_firstNode != null)
            {
                _firstNode.CheckState = CheckboxState.Checked;
                
                foreach (ITreeNode child in _firstNode.GetChilds(true))
                {
                    child.CheckState = CheckboxState.Checked;
                }

                _lastOneColl = this.browser.ListViewDocument.GetCheckedNodes();
            }
        }

        /// <summary>
        /// Mirror of SelectAll with Unchecked, and it also retakes the snapshot so the cleared
        /// nodes become the new baseline.
        /// </summary>
        private void DeSelectAll()
        {
            if (_firstNode != null)
            {
                _firstNode.CheckState = CheckboxState.Unchecked;
               
                foreach (ITreeNode child in _firstNode.GetChilds(true))
                {
                    child.CheckState = CheckboxState.Unchecked;
                }

                _lastOneColl = this.browser.ListViewDocument.GetCheckedNodes();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs CheckState on the first node and on each node returned by GetChilds(true), all
        /// compared against the old snapshot, and only afterwards replaces the snapshot so the next
        /// event compares against this state.
        /// </summary>
        void BrowserSelectionChanged(object sender, EventArgs e)
        {
            if (_firstNode == null)
            {
                return;
            }

            CheckState(_firstNode);

            foreach (ITreeNode child in _firstNode.GetChilds(true))
            {
                CheckState(child);
            }

            _lastOneColl = this.browser.ListViewDocument.GetCheckedNodes();
        }

        /// <summary>
        /// A node counts as changed when it is checked now but missing from the snapshot, or
        /// unchecked now but present in it; for example, a folder the user just checked is absent
        /// from the snapshot, so its children get checked too, while nodes whose state did not
        /// change are left alone.
        /// </summary>
        private void CheckState(ITreeNode treeNode)
        {
            ITreeNode oldNode = null;

            if (_lastOneColl != null)
            {
                // Nodes are matched by ID in the old collection, and a missing ID leaves oldNode
                // null, meaning the node was not checked before.
                oldNode = _lastOneColl.GetNode(treeNode.ID) as ITreeNode;
            }

            if (oldNode == null && treeNode.CheckState == CheckboxState.Checked)
            {
                ChangeTreeCheckState(treeNode);
            }
            else if (treeNode.CheckState == CheckboxState.Unchecked && oldNode != null)
            {
                ChangeTreeCheckState(treeNode);
            }
        }

        /// <summary>
        /// Only folder nodes, meaning NodeData with a Folder, copy their check state to the nodes
        /// returned by GetChilds(true); items and nodes without NodeData are left unchanged.
        /// </summary>
        private void ChangeTreeCheckState(ITreeNode treeNode)
        {
            if (treeNode == null)
            {
                return;
            }

            ReportBrowserDocumentBase.NodeData nodeData = treeNode.UserData as ReportBrowserDocumentBase.NodeData;

            if (nodeData != null && nodeData.Folder != null)
            {
                foreach (ITreeNode node in treeNode.GetChilds(true))
                {
                    node.CheckState = treeNode.CheckState;
                }
            }
        }

        /// <summary>
        /// Builds a set of styles, keyed by ID, from the page data's report collection, then walks
        /// the tree under the first node and checks each style node whose ID is in that set; it
        /// only ever checks nodes and never unchecks any.
        /// </summary>
        void SetCheckedNodes()
        {
            if (_firstNode == null)
            {
                return;
            }

            Dictionary<Guid, IReportBase> reports = new Dictionary<Guid, IReportBase>();

            foreach (ITreeNode node in _pageData.NodeReportsCollection)
            {
                CollectReports(node, reports);
            }

            foreach (ITreeNode node in _firstNode.GetChilds(true))
            {
                ChangeStateOfNodes(node, reports);
            }
        }

        /// <summary>
        /// Only non-folder nodes whose item type is Report contribute; in style mode the report's
        /// style is added, and in template mode nothing is added.
        /// </summary>
        private void CollectReports(ITreeNode node, Dictionary<Guid, IReportBase> reports)
        {
            if (node == null)
            {
                return;
            }
            if (reports == null)
            {
                reports = new Dictionary<Guid, IReportBase>();
            }

            ReportBrowserDocumentBase.NodeData nodeData = node.UserData as ReportBrowserDocumentBase.NodeData;

            if (nodeData != null && nodeData.Folder == null && nodeData.ItemType == ReportingStructureMode.Report)
            {
                IReport report = nodeData.Report as IReport;

                if (report != null)
                {
                    switch (_modeFolder)
                    {
                        case ReportingStructureMode.StyleReportPath:
                            // Several reports can share one style, and without the ContainsKey
                            // test the second Add of that ID would throw on the duplicate key.
                            if (report.Style != null && !reports.ContainsKey(report.Style.ID))
                            {
                                reports.Add(report.Style.ID, report.Style);
                            }
                            break;
                        case ReportingStructureMode.TemplatePath:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Recurses through folder nodes and, at leaf items, passes style reports on to
        /// ChangeStateNode; template items and nodes without NodeData fall through unchanged.
        /// </summary>
        private void ChangeStateOfNodes(ITreeNode node, Dictionary<Guid, IReportBase> reports)
        {
            if (node == null)
            {
                return;
            }
            if (reports == null)
            {
                return;
            }

            ReportBrowserDocumentBase.NodeData nodeData = node.UserData as ReportBrowserDocumentBase.NodeData;

            if (nodeData != null)
            {
                if (nodeData.Folder != null)
                {
                    foreach (ITreeNode child in node.GetChilds(true))
                    {
                        ChangeStateOfNodes(child, reports);
                    }
                }
                else
                {
                    switch (nodeData.ItemType)
                    {
                        case ReportingStructureMode.StyleReport:
                            ChangeStateNode(nodeData.Report as IReportStyle, node, reports);
                            break;
                        case ReportingStructureMode.Template:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks the node only when its ID is in the collected set; otherwise the node keeps
        /// whatever check state it already has.
        /// </summary>
        private void ChangeStateNode(IReportBase report, ITreeNode node, Dictionary<Guid, IReportBase> reports)
        {
            if (report == null)
            {
                return;
            }
            if (reports.ContainsKey(report.ID))
            {
                node.CheckState = CheckboxState.Checked;
            }
        }

        #endregion

        #region IWizardPage Members

        /// <summary>
        /// Everything here runs on the first activation only, so a return visit keeps the user's
        /// checks; the snapshot taken after pre-checking makes those pre-checked styles the
        /// baseline, and they are handed on even if the user changes nothing.
        /// </summary>
        public void Activate(bool firstTime, object previousPageData)
        {
            if (firstTime)
            {
                switch (_modeFolder)
                {
                    case ReportingStructureMode.StandardReportPath:
                        break;
                    case ReportingStructureMode.StyleReportPath:
                        SetCheckedNodes();
                        break;
                    case ReportingStructureMode.TemplatePath:
                        break;
                }

                _lastOneColl = this.browser.ListViewDocument.GetCheckedNodes();
            }
        }

        public string Caption
        {
            get { return Strings.ContentPackageWizard_Caption; }
        }

        /// <summary>
        /// Stores the snapshot whether the user moves forward or back, and always sets nextPageData
        /// to null; with no snapshot taken yet, null is stored.
        /// </summary>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;
            if (ErrorText != string.Empty)
            {
                return false;
            }

            switch (_modeFolder)
            {
                case ReportingStructureMode.StandardReportPath:
                    _pageData.NodeReportsCollection = _lastOneColl;
                    break;
                case ReportingStructureMode.StyleReportPath:
                    _pageData.NodeStylesCollection = _lastOneColl;
                    break;
                case ReportingStructureMode.TemplatePath:
                    _pageData.NodeTemplatesCollection = _lastOneColl;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Any folder mode other than the three gives an empty description.
        /// </summary>
        public string Description
        {
            get
            {
                switch (_modeFolder)
                {
                    case ReportingStructureMode.StandardReportPath:
                        return Strings.ContentPackageWizard_Reports_Desc;
                    case ReportingStructureMode.StyleReportPath:
                        return Strings.ContentPackageWizard_Styles_Desc;
                    case ReportingStructureMode.TemplatePath:
                        return Strings.ContentPackageWizard_Templates_Desc;
                }

                return string.Empty;
            }
        }

        public bool ErrorInBox
        {
            get { return false; }
        }

        public string ErrorText
        {
            get { return string.Empty; }
        }

        public void ForEachAction(object parameter, bool isActive)
        {
            // Con este tipo no se hace nada aquí
        }

        public int NextPage
        {
            get { return -1; }
        }

        public void OnHelp()
        {
            // Opens the same help topic in every folder mode.
            _connection.Parent.ApplicationHelp.Open(HelpIDs.ProjectContentPackageMainWindow);
        }

        public int PreviousPage
        {
            get { return -1; }
        }

        public bool ShowFinishButton
        {
            get { return false; }
        }

        public bool ShowHelpButton
        {
            get { return true; }
        }

        #endregion

        #region IContainer Members

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing )
        {
            if(disposing)
            {
				if (components != null)
				{
					components.Dispose();
				}
            }
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StructureBaseControl));
			this.labelDescription = new System.Windows.Forms.Label();
			this.browser = new EltaNor.Controls.ReportBrowser();
			this.panelToolbar = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Name = "labelDescription";
			// 
			// browser
			// 
			resources.ApplyResources(this.browser, "browser");
			this.browser.CheckboxSelectionMode = false;
			this.browser.CheckSpecialPermission = false;
			this.browser.Name = "browser";
			// 
			// panelToolbar
			// 
			resources.ApplyResources(this.panelToolbar, "panelToolbar");
			this.panelToolbar.Name = "panelToolbar";
			// 
			// StructureBaseControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelToolbar);
			this.Controls.Add(this.browser);
			this.Controls.Add(this.labelDescription);
			this.Name = "StructureBaseControl";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
    }
}
