/*
 * Edits the settings of a list view drawing object on one page of a properties dialog. The
 * constructor loads the object's name, list, display format, input and output variables and jump
 * actions into the controls. It then subscribes to the parent dialog's GetData event, where
 * parent_GetData checks the controls and writes their values back. _selectedList holds the list
 * currently chosen. The browser selection handler and the copy-to-local button both change it, and
 * UpdateSelectedListToolbar then enables or disables the toolbar buttons to match. Errors are
 * reported in two ways: by pointing e.ErrorTab at this page, and by ErrorProvider icons that the
 * matching checkbox and selection handlers clear again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torvodex.Olap.ObjectModel;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Forms;
using EvroLix.Forms;
using EvroLix.ObjectModel.DrawObjects;
using EvroLix.SpreadsheetDialogs.Actions;
using EvroLix.SpreadsheetDialogs.Common;

namespace EvroLix.SpreadsheetDialogs
{
    /// <summary>
    /// Exposes the current list choice through the read-only SelectedList and LocalList properties.
    /// </summary>
    public class ListviewTabControl : UserControl
    {
        /// <summary>The dialog's tabs by index: the list view page is added first.</summary>
        private enum Tab
        {
            /// <summary>
            /// Cast to int and stored in e.ErrorTab by parent_GetData whenever one of its checks
            /// fails.
            /// </summary>
            Listview = 0
        }

        ObjectPropertiesDialog parent = null;
        IReportObject _reportObject = null;
        /// <summary>
        /// Starts as the report object's list and is replaced by a local copy when that list is
        /// local. It is reassigned on every browser selection change and by copy to local, and is
        /// null when nothing is chosen.
        /// </summary>
        IList _selectedList = null;
        /// <summary>
        /// Local copy of a list, created only in the constructor or in toolCopyToLocal_Click. Until
        /// then it is null, so picking the local-list item before a copy exists leaves
        /// _selectedList null.
        /// </summary>
        ILocalList _localList = null;
        /// <summary>
        /// The object being edited: its Data, Actions, UseActions and PickList are read and written
        /// by parent_GetData, the checkbox handlers, buttonActions_Click and the toolbar handlers.
        /// </summary>
        DrawListViewObject drawListViewObject;

        private GroupBox groupBox2;
        private CheckBox checkBoxJump;
        private GroupBox groupBoxList;
        private Label label2;
        private GroupBox groupBox3;
        private Button buttonActions;
        private CheckBox checkBoxVariableOutput;
        private CheckBox checkBoxVariableInput;
        private ContextBrowserComboBox comboBoxVariableInput;
        private ContextBrowserComboBox comboBoxVariableOutput;
        private ComboBox comboBoxDisplayFormat;
        private QuaneRaControls.ListDocBase lDBOlapHier;
        /// <summary>
        /// One provider per checked control, created in the constructor so that each can get its
        /// own icon alignment and padding.
        /// </summary>
        private ErrorProvider errorJump;
        private ErrorProvider errorListView;
        private ErrorProvider errorInputVariable;
        private ErrorProvider errorOutputVariable;
        private OlapBrowserComboBox olapBrowser;   
        private ToolStrip toolStripList;
        private ToolStripButton toolListDesigner;
        private ToolStripButton toolCopyToLocal;
        private ToolStripButton toolDisconnectPickList;
        private Label label3;
        private TextBox textBoxName;
        private Label label1;
        private Panel panelList;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Handlers attached when the actions button is clicked are copied onto the
        /// ActionDefinitionForm that the click opens.
        /// </summary>
        public event EventHandler<AreaEventArgs> AreaValidation;

        public IList SelectedList
        {
            get
            {
                return _selectedList;
            }
        }

        public ILocalList LocalList
        {
            get
            {
                return _localList;
            }
        }

        /// <summary>
        /// Order matters here. InitializeComponent must run before any control is used, and the
        /// local copy must exist before the browser is configured so that ShowExtraItems and
        /// SelectLocalListItem can show it. The selection handler is attached only after the
        /// initial selection has been made.
        /// </summary>
        public ListviewTabControl(IReportObject reportObject, DrawListViewObject drawListViewObject, ObjectPropertiesDialog parent)
        {
            this.parent = parent;
            this._reportObject = reportObject;

            InitializeComponent();

            textBoxName.Text = drawListViewObject.Data.Name;
            errorJump = new System.Windows.Forms.ErrorProvider();
            errorJump.SetIconAlignment(buttonActions, ErrorIconAlignment.MiddleLeft);
            errorListView = new System.Windows.Forms.ErrorProvider();
            errorListView.SetIconPadding(olapBrowser, -37);
            errorListView.SetIconAlignment(olapBrowser, ErrorIconAlignment.MiddleRight);
            errorInputVariable = new ErrorProvider();
            errorInputVariable.SetIconAlignment(comboBoxVariableInput, ErrorIconAlignment.MiddleLeft);
            errorInputVariable.SetIconPadding(comboBoxVariableInput, -20);
            errorOutputVariable = new ErrorProvider();
            errorOutputVariable.SetIconAlignment(comboBoxVariableOutput, ErrorIconAlignment.MiddleLeft);
            errorOutputVariable.SetIconPadding(comboBoxVariableOutput, -20);
            toolListDesigner.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.ClientList);
            toolCopyToLocal.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.AddLocalList);
            toolDisconnectPickList.Image = ImageManager.Singleton.GetImage(EltaNor.Common.Images.PickList);

            this.drawListViewObject = drawListViewObject;
            // Most settings are written back only when this handler runs; PickList and Actions are
            // changed at once by their own buttons.
            parent.GetData += new GetDataDelegate(parent_GetData);

            _selectedList = _reportObject.List;

            // A local list is not edited in place. A new local list is built from the original's
            // definition XML and becomes the selection, so edits on this page go to the copy.
            if ((_selectedList != null) && ((_selectedList.Type & ListType.Local) == ListType.Local))
            {
                IOlapSubSystem olapSubSystem = parent.Connection.OlapSubSystem;
                _localList = olapSubSystem.Lists.CreateLocalList(_reportObject.CreateLocalListName(), _selectedList.Definition.OuterXml, _reportObject.ContextObject);
                _localList.UniqueName = _reportObject.CreateLocalListName();
                _selectedList = _localList;
            }

            olapBrowser.ApplicationConnection = parent.Connection;
            // Each mask is All with some bits cleared: the structure mask drops members, while the
            // selection mask drops List and Lic.
            olapBrowser.Document.StructureMode = OlapStructureMode.All & ~(OlapStructureMode.Member);
            olapBrowser.Document.SelectionStructureMode = OlapStructureMode.All & ~(OlapStructureMode.List | OlapStructureMode.Lic);
            olapBrowser.Document.ExtraItems = OlapBrowserExtraItems.LocalList;
            // The local-list extra item is shown only when a local copy exists, which lets the
            // local branch below select it.
            if (_localList != null)
            {
                olapBrowser.Document.ShowExtraItems = true;
            }
            olapBrowser.Reload();
            // Restores the initial selection by list kind. A local list selects the extra item. A
            // remote list with the Lic flag is always selected; any other remote list is selected
            // only when it is accessible, so an inaccessible one leaves the browser without a
            // selection.
            if (_selectedList != null)
            {
                if ((_selectedList.Type & ListType.Local) == ListType.Local)
                {
                    olapBrowser.SelectLocalListItem();
                }
                else if ((_selectedList.Type & ListType.Remote) == ListType.Remote)
                {
                    IGlobalList gl = _selectedList as IGlobalList;
                    if ((_selectedList.IsVariable && ((_selectedList.Type & ListType.Lic) == ListType.Lic))
                        || ((_selectedList.Type & ListType.Lic) == ListType.Lic))
                    {
                        olapBrowser.SelectItem(_selectedList);
                    }
                    else if (gl.IsAccessible)
                    {
                        olapBrowser.SelectItem(_selectedList);
                    }
                }
            }
            olapBrowser.SelectionChanged += new EventHandler(OnEventOlapBrowserSelectionChanged);

            // Needs drawListViewObject to be assigned already, because the disconnect button reads
            // its PickList flag.
            UpdateSelectedListToolbar();

            ///////////////////
            // final context //
            ///////////////////
            IContextObject context = _reportObject.ContextObject;

            comboBoxVariableInput.ApplicationConnection = parent.Connection;
            // Input variables may come from any context except tasks and super filters; the output
            // combo below also leaves out the report level.
            comboBoxVariableInput.Document.StructureMode = ContextStructureMode.All & ~(ContextStructureMode.Task | ContextStructureMode.SuperFilter);
            comboBoxVariableInput.SelectionMode = SelectionMode.One;
            comboBoxVariableInput.Document.StructureContext = context;		// IMPORTANT ! //
            // Reloaded after StructureContext is set, so the tree is built for this report
            // object's context.
            comboBoxVariableInput.Reload();
            comboBoxVariableInput.SelectionChanged += new EventHandler(comboBoxVariableInput_SelectionChanged);

            comboBoxVariableOutput.ApplicationConnection = parent.Connection;
            comboBoxVariableOutput.Document.StructureMode = ContextStructureMode.All & ~(ContextStructureMode.Report | ContextStructureMode.Task | ContextStructureMode.SuperFilter);
            comboBoxVariableOutput.SelectionMode = SelectionMode.One;
            comboBoxVariableOutput.Document.StructureContext = context;             // IMPORTANT ! //
            comboBoxVariableOutput.Reload();
            comboBoxVariableOutput.SelectionChanged += new EventHandler(comboBoxVariableOutput_SelectionChanged);

            // The resource string holds every format name, separated by tabs; the position of a
            // name is the index stored in Data.DisplayFormat.
            string formatNames = Resources.Strings.LISTVIEWTABCTRL_DISPLAYFORMAT;
            comboBoxDisplayFormat.Items.AddRange(formatNames.Split('\t'));
            // Stored values outside 1..Count-1 fall back to index 0. For example, with three names
            // a stored 2 selects the third entry, while 5 or -1 selects the first.
            if (drawListViewObject.Data.DisplayFormat > 0 && drawListViewObject.Data.DisplayFormat < comboBoxDisplayFormat.Items.Count)
            {
                comboBoxDisplayFormat.SelectedIndex = drawListViewObject.Data.DisplayFormat;
            }
            else
            {
                comboBoxDisplayFormat.SelectedIndex = 0;
            }

            // Each checkbox is set and then its handler is called directly. This applies the
            // enabled state and the stored variable selection even when Checked did not change and
            // CheckedChanged did not fire.
            checkBoxJump.Checked = drawListViewObject.UseActions;
            checkBoxJump_CheckedChanged(this, new EventArgs());

            checkBoxVariableInput.Checked = drawListViewObject.Data.InputVariable;
            checkBoxVariableInput_CheckedChanged(this, new EventArgs());

            checkBoxVariableOutput.Checked = drawListViewObject.Data.OutputVariable;
            checkBoxVariableOutput_CheckedChanged(this, new EventArgs());

        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListviewTabControl));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxJump = new System.Windows.Forms.CheckBox();
            this.buttonActions = new System.Windows.Forms.Button();
            this.groupBoxList = new System.Windows.Forms.GroupBox();
            this.olapBrowser = new EltaNor.Controls.OlapBrowserComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxDisplayFormat = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxVariableOutput = new System.Windows.Forms.CheckBox();
            this.checkBoxVariableInput = new System.Windows.Forms.CheckBox();
            this.comboBoxVariableInput = new EltaNor.Controls.ContextBrowserComboBox();
            this.comboBoxVariableOutput = new EltaNor.Controls.ContextBrowserComboBox();
            this.lDBOlapHier = new QuaneRaControls.ListDocBase();
            this.toolStripList = new System.Windows.Forms.ToolStrip();
            this.toolListDesigner = new System.Windows.Forms.ToolStripButton();
            this.toolCopyToLocal = new System.Windows.Forms.ToolStripButton();
            this.toolDisconnectPickList = new System.Windows.Forms.ToolStripButton();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelList = new System.Windows.Forms.Panel();
            this.groupBox2.SuspendLayout();
            this.groupBoxList.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.toolStripList.SuspendLayout();
            this.panelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxJump);
            this.groupBox2.Controls.Add(this.buttonActions);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxJump
            // 
            resources.ApplyResources(this.checkBoxJump, "checkBoxJump");
            this.checkBoxJump.Name = "checkBoxJump";
            this.checkBoxJump.CheckedChanged += new System.EventHandler(this.checkBoxJump_CheckedChanged);
            // 
            // buttonActions
            // 
            resources.ApplyResources(this.buttonActions, "buttonActions");
            this.buttonActions.Name = "buttonActions";
            this.buttonActions.Click += new System.EventHandler(this.buttonActions_Click);
            // 
            // groupBoxList
            // 
            this.groupBoxList.Controls.Add(this.olapBrowser);
            this.groupBoxList.Controls.Add(this.label2);
            this.groupBoxList.Controls.Add(this.comboBoxDisplayFormat);
            resources.ApplyResources(this.groupBoxList, "groupBoxList");
            this.groupBoxList.Name = "groupBoxList";
            this.groupBoxList.TabStop = false;
            // 
            // olapBrowser
            // 
            this.olapBrowser.CheckboxSelectionMode = false;
            this.olapBrowser.CustomDataObject = null;
            resources.ApplyResources(this.olapBrowser, "olapBrowser");
            this.olapBrowser.Name = "olapBrowser";
            this.olapBrowser.SelectedText = "";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxDisplayFormat
            // 
            this.comboBoxDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxDisplayFormat, "comboBoxDisplayFormat");
            this.comboBoxDisplayFormat.Name = "comboBoxDisplayFormat";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxVariableOutput);
            this.groupBox3.Controls.Add(this.checkBoxVariableInput);
            this.groupBox3.Controls.Add(this.comboBoxVariableInput);
            this.groupBox3.Controls.Add(this.comboBoxVariableOutput);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // checkBoxVariableOutput
            // 
            resources.ApplyResources(this.checkBoxVariableOutput, "checkBoxVariableOutput");
            this.checkBoxVariableOutput.Name = "checkBoxVariableOutput";
            this.checkBoxVariableOutput.CheckedChanged += new System.EventHandler(this.checkBoxVariableOutput_CheckedChanged);
            // 
            // checkBoxVariableInput
            // 
            resources.ApplyResources(this.checkBoxVariableInput, "checkBoxVariableInput");
            this.checkBoxVariableInput.Name = "checkBoxVariableInput";
            this.checkBoxVariableInput.CheckedChanged += new System.EventHandler(this.checkBoxVariableInput_CheckedChanged);
            // 
            // comboBoxVariableInput
            // 
            resources.ApplyResources(this.comboBoxVariableInput, "comboBoxVariableInput");
            this.comboBoxVariableInput.Name = "comboBoxVariableInput";
            // 
            // comboBoxVariableOutput
            // 
            resources.ApplyResources(this.comboBoxVariableOutput, "comboBoxVariableOutput");
            this.comboBoxVariableOutput.Name = "comboBoxVariableOutput";
            // 
            // lDBOlapHier
            // 
            this.lDBOlapHier.DataBufferSize = -1;
            this.lDBOlapHier.ShowChildrensOfInvisibleNode = false;
            this.lDBOlapHier.SortingComparer = null;
            this.lDBOlapHier.SortingOrder = QuaneRaControls.SortOrder.None;
            // 
            // toolStripList
            // 
            this.toolStripList.AllowMerge = false;
            resources.ApplyResources(this.toolStripList, "toolStripList");
            this.toolStripList.CanOverflow = false;
            this.toolStripList.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolListDesigner,
            this.toolCopyToLocal,
            this.toolDisconnectPickList});
            this.toolStripList.Name = "toolStripList";
            this.toolStripList.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // toolListDesigner
            // 
            this.toolListDesigner.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolListDesigner, "toolListDesigner");
            this.toolListDesigner.Name = "toolListDesigner";
            this.toolListDesigner.Click += new System.EventHandler(this.toolListDesigner_Click);
            // 
            // toolCopyToLocal
            // 
            this.toolCopyToLocal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolCopyToLocal, "toolCopyToLocal");
            this.toolCopyToLocal.Name = "toolCopyToLocal";
            this.toolCopyToLocal.Click += new System.EventHandler(this.toolCopyToLocal_Click);
            // 
            // toolDisconnectPickList
            // 
            this.toolDisconnectPickList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolDisconnectPickList, "toolDisconnectPickList");
            this.toolDisconnectPickList.Name = "toolDisconnectPickList";
            this.toolDisconnectPickList.Click += new System.EventHandler(this.toolDisconnectPickList_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelList
            // 
            this.panelList.Controls.Add(this.toolStripList);
            this.panelList.Controls.Add(this.groupBoxList);
            resources.ApplyResources(this.panelList, "panelList");
            this.panelList.Name = "panelList";
            // 
            // ListviewTabControl
            // 
            this.Controls.Add(this.panelList);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Name = "ListviewTabControl";
            resources.ApplyResources(this, "$this");
            this.groupBox2.ResumeLayout(false);
            this.groupBoxList.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.toolStripList.ResumeLayout(false);
            this.toolStripList.PerformLayout();
            this.panelList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Disposes the designer container when there is one, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs when the dialog collects its data. A failed check sets e.ErrorTab to this page
        /// rather than stopping, so the checks after it still run and show their error icons.
        /// Values are written to drawListViewObject even when errors are found. The one exception
        /// is the name, which is written only when e.ErrorTab does not point at this page by that
        /// time.
        /// </summary>
        void parent_GetData(object sender, GetDataEventArgs e)
        {
            // CheckObjectName gets both the edited text and the current name; a false result is
            // reported as a name already in use.
            if (parent.EngineContext.Callback.CheckObjectName(textBoxName.Text, drawListViewObject.Data.Name) == false)
            {
                parent.Connection.Parent.Messages.Error(Resources.Strings.APPEARANCETABCTRL_OBJECTNAMEINUSE);
                e.ErrorTab = (int)Tab.Listview;
            }

            // The name must also pass UniqueNameValidator as a report object name with a limit of
            // 50. The validator receives the message sink, and only the tab is set here.
            if (UniqueNameValidator.IsValid(parent.Connection.Parent.Messages, textBoxName.Text, 50, UniqueNameType.ReportObjectName) == false)
            {
                e.ErrorTab = (int)Tab.Listview;
            }

            // Focus moves to the name only for errors found up to this point, not for the list and
            // variable checks below.
            if (e.ErrorTab == (int)Tab.Listview)
            {
                textBoxName.Focus();
                textBoxName.SelectAll();
            }

            if (e.ErrorTab != (int)Tab.Listview)
            {
                drawListViewObject.Data.Name = textBoxName.Text;                
            }
                
            // A list is required: either the local-list item or a list in the browser must be
            // selected. When neither is, the designer button is also disabled.
            if (!olapBrowser.IsLocalListItemSelected && olapBrowser.ActiveList == null)
            {
                toolListDesigner.Enabled = false;
                e.ErrorTab = (int)Tab.Listview;
                this.errorListView.SetError(this.olapBrowser, Resources.Strings.LISTVIEWTABCTRL_PLEASESELECTLIST);
            }

            // The flag is stored first. The id is then taken from the first selected item when
            // there is one. Zero items, or more than one, raise an error, yet with several items
            // the first one's id is still saved. An unchecked box leaves the previous
            // InputVariableId as it was.
            drawListViewObject.Data.InputVariable = checkBoxVariableInput.Checked;
            if (drawListViewObject.Data.InputVariable)
            {
                if (comboBoxVariableInput.SelectedItems.Count > 0)
                {
                    drawListViewObject.Data.InputVariableId = new SObjectContextId(comboBoxVariableInput.SelectedItems[0].ID); 
                }

                if (comboBoxVariableInput.SelectedItems.Count != 1)
                {
                    errorInputVariable.SetError(comboBoxVariableInput, Resources.Strings.LISTVIEWTABCTRL_MISSINGVARIABLE);
                    e.ErrorTab = (int)Tab.Listview;
                }
            }

            // The output variable follows the same rules as the input variable above.
            drawListViewObject.Data.OutputVariable = checkBoxVariableOutput.Checked;
            if (drawListViewObject.Data.OutputVariable)
            {
                if (comboBoxVariableOutput.SelectedItems.Count > 0)
                {
                    drawListViewObject.Data.OutputVariableId = new SObjectContextId(comboBoxVariableOutput.SelectedItems[0].ID);
                }

                if (comboBoxVariableOutput.SelectedItems.Count != 1)
                {
                    errorOutputVariable.SetError(comboBoxVariableOutput, Resources.Strings.LISTVIEWTABCTRL_MISSINGVARIABLE);
                    e.ErrorTab = (int)Tab.Listview;
                }
            }

            // Cast to short; the constructor always assigns an index to this drop-down list.
            drawListViewObject.Data.DisplayFormat = (short)comboBoxDisplayFormat.SelectedIndex;

            // UseActions is stored even when this check fails. Checked with no ActionsList is an
            // error, and only buttonActions_Click creates that list.
            drawListViewObject.UseActions = checkBoxJump.Checked;
            if (checkBoxJump.Checked && drawListViewObject.Actions == null)
            {
                errorJump.SetError(buttonActions, Resources.Strings.ACTIONS_ERROR_NOACTIONDEFINED);
                e.ErrorTab = (int)Tab.Listview;
            }
        }

        /// <summary>
        /// deleteList drives the designer button and is true for List, Lic or PickList types, the
        /// same kinds toolListDesigner_Click can open. Copy to local is offered only for remote
        /// lists, and the disconnect button follows the object's PickList flag rather than the
        /// list. For example, Type Remote|Lic enables both designer and copy, and a null selection
        /// disables both.
        /// </summary>
        void UpdateSelectedListToolbar()
        {
            bool deleteList = false;
            bool toLocalList = false;
            if (_selectedList != null)
            {
                if ((_selectedList.Type & ListType.Remote) == ListType.Remote)
                {
                    toLocalList = true;
                }

                if ((_selectedList.Type & ListType.List) == ListType.List)
                {
                    deleteList = true;
                }
                else if ((_selectedList.Type & ListType.Lic) == ListType.Lic)
                {
                    deleteList = true;
                }
                else if ((_selectedList.Type & ListType.PickList) == ListType.PickList)
                {
                    deleteList = true;
                }
            }
            toolListDesigner.Enabled = deleteList;
            toolCopyToLocal.Enabled = toLocalList;
            toolDisconnectPickList.Enabled = drawListViewObject.PickList;            
        }        

        /// <summary>
        /// The local-list item maps to _localList and anything else to ActiveList, which may be
        /// null. The handler also clears the select-a-list error that parent_GetData may have set.
        /// </summary>
        void OnEventOlapBrowserSelectionChanged(object sender, EventArgs e)
        {
            _selectedList = null;
            if (olapBrowser.IsLocalListItemSelected)
            {
                _selectedList = _localList;
            }
            else
            {
                _selectedList = olapBrowser.ActiveList;
            }
            toolListDesigner.Visible = true;

            UpdateSelectedListToolbar();
            this.errorListView.SetError(this.olapBrowser, "");
        }

        /// <summary>
        /// Opens the designer that fits the list kind, tested in the order List, Lic, PickList, so
        /// a list with several of these flags gets the first match. Once a dialog has been shown,
        /// OK calls Update and any other result calls Refresh. If no dialog opens, the list is left
        /// untouched.
        /// </summary>
        void toolListDesigner_Click(object sender, EventArgs e)
        {
            if (_selectedList == null)
            {
                return;
            }
            bool dialogopened = false;
            DialogResult dresult = DialogResult.None;
            if (((_selectedList.Type & ListType.List) == ListType.List))
            {
                dialogopened = true;
                // The client list designer is given the report object's context and RecalcObjPtr,
                // and the using block disposes it after ShowDialog returns.
                using (ClientListDesignerForm clientListDesignerForm = new ClientListDesignerForm(
                    this.parent.Connection,
                    this.parent.Connection.Parent,
                    drawListViewObject.ListManager))
                {
                    clientListDesignerForm.SetLocalContext(_reportObject.ContextObject, drawListViewObject.RecalcObjPtr);
                    clientListDesignerForm.List = _selectedList;
                    clientListDesignerForm.Reload();
                    dresult = clientListDesignerForm.ShowDialog(parent);
                }
            }
            else if ((_selectedList.Type & ListType.Lic) == ListType.Lic)
            {
                // A Lic list that is not an IRelationalList returns without opening anything, so
                // neither Update nor Refresh runs.
                IRelationalList rl = _selectedList as IRelationalList;
                if (rl == null)
                {
                    return;
                }
                dialogopened = true;
                using (RelationalListDesignerForm designerForm = new RelationalListDesignerForm(
                    this.parent.Connection,
                    this.parent.Connection.Parent))
                {
                    designerForm.Initialize(drawListViewObject.ListManager);                    
                    designerForm.ReportObjectContext = _reportObject.ContextObject;
                    designerForm.List = rl;
                    designerForm.Reload();
                    dresult = designerForm.ShowDialog(parent);
                }
            }
            else if ((_selectedList.Type & ListType.PickList) == ListType.PickList)
            {
                // A null form means no dialog is shown, so the list is neither updated nor
                // refreshed.
                DatalinkListDesignerForm dlg = DatalinkListDesignerForm.CreateDatalinkListDesignerForm(parent.Connection, _selectedList as IDataLinkList);
                if (dlg != null)
                {
                    dialogopened = true;
                    using (dlg)
                    {
                        dresult = dlg.ShowDialog(parent);
                    }
                }
            }
            if (dialogopened)
            {
                if (dresult == DialogResult.OK)
                {
                    _selectedList.Update();
                }
                else
                {
                    _selectedList.Refresh();
                }
            }
        }

        /// <summary>
        /// Clears the object's PickList flag at once rather than in parent_GetData. Later toolbar
        /// refreshes keep the button disabled because they read that same flag.
        /// </summary>
        private void toolDisconnectPickList_Click(object sender, EventArgs e)
        {
            drawListViewObject.PickList = false;
            toolDisconnectPickList.Enabled = false;
        }

        /// <summary>
        /// Builds the same local copy as the constructor, but from whatever list is selected. The
        /// copy becomes the selection, and the browser's local item is shown and selected. Running
        /// it again replaces the previous _localList; with no selection only the toolbar is
        /// refreshed.
        /// </summary>
        private void toolCopyToLocal_Click(object sender, EventArgs e)
        {
            if (_selectedList != null)
            {
                IOlapSubSystem olapSubSystem = parent.Connection.OlapSubSystem;
                _localList = olapSubSystem.Lists.CreateLocalList(_reportObject.CreateLocalListName(), _selectedList.Definition.OuterXml, _reportObject.ContextObject);
                _localList.UniqueName = _reportObject.CreateLocalListName();
                _selectedList = _localList;

                olapBrowser.Document.ShowExtraItems = true;
                olapBrowser.SelectLocalListItem();
            }

            UpdateSelectedListToolbar();
        }

        /// <summary>
        /// Actions can be edited only while jumping is on. Turning it off keeps any Actions that
        /// are already defined.
        /// </summary>
        private void checkBoxJump_CheckedChanged(object sender, EventArgs e)
        {
            buttonActions.Enabled = checkBoxJump.Checked;
        }

        /// <summary>
        /// When enabled, reselects the stored input variable by resolving its context id against
        /// the project and the report object's parent context. An empty or unresolved id leaves the
        /// combo as it was. Unchecking clears the error icon but keeps both the selection and the
        /// stored id.
        /// </summary>
        private void checkBoxVariableInput_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxVariableInput.Enabled = checkBoxVariableInput.Checked;
            if (comboBoxVariableInput.Enabled)
            {
                ContextObjectID contexObjectId = drawListViewObject.Data.InputVariableId.GetContexID();
                IContextObject ContextObject = null;
                if (contexObjectId != null && contexObjectId != ContextObjectID.Empty)
                {
                    ContextObject = contexObjectId.FindContextObject(parent.Connection.Project, _reportObject.Parent.ContextObject);
                    if (ContextObject != null)
                    {
                        this.comboBoxVariableInput.SelectItem(ContextObject);
                    }
                }
            }
            else
            {
                this.errorInputVariable.SetError(comboBoxVariableInput, "");
            }
        }

        /// <summary>
        /// Unlike the input handler, this one shows the missing-variable error at once when the id
        /// is null or does not resolve. An id equal to ContextObjectID.Empty also leaves
        /// ContextObject null, so it is flagged as well.
        /// </summary>
        private void checkBoxVariableOutput_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxVariableOutput.Enabled = checkBoxVariableOutput.Checked;
            if (comboBoxVariableOutput.Enabled)
            {
                ContextObjectID contexObjectId = drawListViewObject.Data.OutputVariableId.GetContexID();
                IContextObject ContextObject = null;
                if (contexObjectId != null && contexObjectId != ContextObjectID.Empty)
                {
                    ContextObject = contexObjectId.FindContextObject(parent.Connection.Project, _reportObject.Parent.ContextObject);
                    if (ContextObject != null)
                    {
                        this.comboBoxVariableOutput.SelectItem(ContextObject);
                    }
                }

                if (contexObjectId == null || ContextObject == null)
                {
                    errorOutputVariable.SetError(comboBoxVariableOutput, Resources.Strings.LISTVIEWTABCTRL_MISSINGVARIABLE);
                    return;
                }
            }
            else
            {
                this.errorOutputVariable.SetError(comboBoxVariableOutput, "");
            }
        }

        /// <summary>
        /// Clears the error once exactly one item is selected. Zero or several items leave it in
        /// place, which matches the count check in parent_GetData.
        /// </summary>
        private void comboBoxVariableInput_SelectionChanged(object sender, EventArgs e)
        {
            if (comboBoxVariableInput.SelectedItems.Count == 1 &&
                this.errorInputVariable != null)
            {
                this.errorInputVariable.SetError(comboBoxVariableInput, "");
            }
        }

        private void comboBoxVariableOutput_SelectionChanged(object sender, EventArgs e)
        {
            if (comboBoxVariableOutput.SelectedItems.Count == 1 &&
                this.errorOutputVariable != null)
            {
                this.errorOutputVariable.SetError(comboBoxVariableOutput, "");
            }
        }

        /// <summary>
        /// With no ActionsList yet, creates one for a list view holder at cell 0,0. It holds a
        /// single Jump action for the current report, is marked modified, and the form opens
        /// captioned as a new action. On OK an empty list is dropped and flagged. On cancel only a
        /// list created by this click is dropped; an existing list is kept.
        /// </summary>
        private void buttonActions_Click(object sender, EventArgs e)
        {
            ActionDefinitionForm ActionDefForm = null;
            bool IsNewAction = false;

            if (drawListViewObject.Actions == null)
            {
                drawListViewObject.Actions = new ActionsList(parent.Connection, parent.EngineID, ActionHolders.Listview);
                drawListViewObject.Actions.CellColumn = 0;
                drawListViewObject.Actions.CellRow = 0;
                IAction NewAction = drawListViewObject.Actions.CreateAction(ActionTypes.Jump, parent.EngineContext.ActualReport);
                drawListViewObject.Actions.AddAction(NewAction);
                drawListViewObject.Actions.IsModified = true;
                IsNewAction = true;
            }

            // Created whether the action list already existed or was just made above, so the form
            // always edits drawListViewObject.Actions.
            ActionDefForm = new ActionDefinitionForm(parent.Connection, parent.EngineID, drawListViewObject.Actions);
            if (IsNewAction)
            {
                ActionDefForm.CaptionAsNewAction = true;
            }

            if (AreaValidation != null)
            {
                ActionDefForm.AreaValidation += new EventHandler<AreaEventArgs>(AreaValidation);
            }
            if (ActionDefForm.ShowDialog() == DialogResult.OK)
            {
                if (drawListViewObject.Actions.Count > 0)
                {
                    errorJump.SetError(buttonActions, "");
                }
                else
                {
                    errorJump.SetError(this.buttonActions, Resources.Strings.BTNPROPDLG_ERROR_NOJUMPDEF);
                    drawListViewObject.Actions = null;
                }
            }
            else if (IsNewAction)
            {
                drawListViewObject.Actions = null; // Remove only new object                
            }
        }

        /// <summary>
        /// Handles a combo box's DropDown. It reads the width, graphics, font and scroll bar width,
        /// then sets DropDownWidth back to the value it had on entry.
        /// </summary>
        private void cbAdjustDropDownWidth_DropDown(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            if (comboBox == null) return;

            int width = comboBox.DropDownWidth;
            Graphics g = comboBox.CreateGraphics();
            Font font = comboBox.Font;

            // The scroll bar width counts only when there are more items than MaxDropDownItems.
            // For example, 12 items with a maximum of 8 gives the system width, while 8 items
            // gives 0.
            int vertScrollBarWidth = (comboBox.Items.Count > comboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

            //resetting DropDownwidth
            comboBox.DropDownWidth = width;
        }
    }

}
