/*
 * Shows the OLAP subsystem's provider types in an editable three-column tree and stages additions,
 * edits and deletions in a DatabaseTypeDialogSupport instance, keyed by tree node ID. The form
 * registers itself as the tree document's event callback. The tree then calls NodeAdding,
 * ValidateNodeChange, NodeEdited, NodeDeleting and NodeDeleted as the user works, and each of
 * these forwards the change to the support object. Validation adds errors to the unique-name and
 * caption cells and switches the OK button on or off. Staged changes are committed through
 * UpdateDataBasesTypes only in the OK handler, and only when the document has no errors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms.Resources;
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;
using SortOrder = QuaneRaControls.SortOrder;

namespace EltaNor.Forms
{
    /// <summary>
    /// Implements IEventCallbackExt2, so most callbacks further down exist only to satisfy the
    /// interface and either do nothing or refuse the action.
    /// </summary>
    public class DatabaseTypesForm : Form, IEventCallbackExt2
    {
        #region Designer members

        private IContainer components;
        private Button buttonHelp;
        private ListViewTree lvTypes;
        private Button buttonCancel;
        private ListDocTree ldTypes;
        private Panel panel1;
        private Button btOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ldTypes is never added to Controls; it is the data document that the constructor
        /// attaches to lvTypes through UsedDocument.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DatabaseTypesForm));
            this.buttonHelp = new Button();
            this.lvTypes = new ListViewTree();
            this.buttonCancel = new Button();
            this.ldTypes = new ListDocTree();
            this.panel1 = new Panel();
            this.btOK = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.ButtonHelpClick);
            // 
            // lvTypes
            // 
            resources.ApplyResources(this.lvTypes, "lvTypes");
            this.lvTypes.Caption = false;
            this.lvTypes.FitLastColumn = true;
            this.lvTypes.Header = true;
            this.lvTypes.HelpIcons = false;
            this.lvTypes.Name = "lvTypes";
            this.lvTypes.SelectParentOnCollapse = false;
            this.lvTypes.NodeDoubleClicked += new EventHandler<ListControlEventArgs>(this.LvTypesNodeDoubleClicked);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCloseClick);
            // 
            // ldTypes
            // 
            this.ldTypes.AllowColumnEdit = true;
            this.ldTypes.AllowNodeAdding = true;
            this.ldTypes.AllowNodeDeleting = true;
            this.ldTypes.AllowNodeEdit = true;
            this.ldTypes.AllowSubControls = true;
            this.ldTypes.DataBufferSize = -1;
            this.ldTypes.NodeEditMode = (EditMode)8239;
            this.ldTypes.ShowChildrensOfInvisibleNode = false;
            this.ldTypes.SortingComparer = null;
            this.ldTypes.SortingMode = default(SortMode);
            this.ldTypes.SortingOrder = default(SortOrder);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btOK);
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btOK
            // 
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.DialogResult = DialogResult.Cancel;
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.BtOkClick);
            // 
            // DatabaseTypesForm
            // 
            this.AcceptButton = this.btOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.lvTypes);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseTypesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.DatabaseTypesFormFormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Data column IDs start at 1 because column 0 of the list view is a hidden id column. The
        /// order UniqueName, Caption, Description matches the values arrays passed to AddChild.
        /// </summary>
        private enum Columns
        {
            UniqueName = 1,
            Caption = 2,
            Description = 3
        }
        
        /// <summary>
        /// Supplies the provider types, the help system and the registry path used for form
        /// settings.
        /// </summary>
        private readonly IApplicationConnection _appConnection;
        /// <summary>
        /// Still null while the constructor runs before its assignment, which is why UpdateToolbar
        /// checks for null.
        /// </summary>
        private readonly ListViewToolbar<CommandIds> _toolbar;
        private enum CommandIds
        {
            AddNode = 0,
            RemoveNode = 1,
        }

        /// <summary>
        /// Holds every pending change, keyed by node ID; nothing reaches the OLAP subsystem until
        /// UpdateDataBasesTypes is called.
        /// </summary>
        private readonly DatabaseTypeDialogSupport _dataBaseDialogSupport;
        /// <summary>
        /// Guards against a nested NodeAdding call during InsertNewDbType inserting a second node.
        /// </summary>
        private bool _adding;
        /// <summary>
        /// Holds the unique name the node had before the current edit, so a duplicate check can
        /// tell the node's own old name from another node's name.
        /// </summary>
        private string _typedUniqueName;

        #endregion

        #region MainForm Implementation

        /// <summary>
        /// Data columns must be registered before the document is attached to the view. Events is
        /// set before filling, so tree callbacks can arrive while the constructor is still running.
        /// </summary>
        public DatabaseTypesForm(IApplicationConnection connection)
        {
            _appConnection = connection;

            InitializeComponent();
            _dataBaseDialogSupport = new DatabaseTypeDialogSupport(_appConnection);

            ldTypes.AddDataColumn((int) Columns.UniqueName);
            ldTypes.AddDataColumn((int)Columns.Caption);
            ldTypes.AddDataColumn((int) Columns.Description);
            ldTypes.SortColumnID = (int) Columns.UniqueName;
            ldTypes.Events = this;
            lvTypes.UsedDocument = ldTypes;

            lvTypes.Columns[0].Visible = false;   // id 
            lvTypes.Columns.AddColumn(1, Strings.DbType_UniqueName, 150);
            lvTypes.Columns.AddColumn(2, Strings.DbType_Caption, 150);
            lvTypes.Columns.AddColumn(3, Strings.DbType_Description, 50);

            _toolbar = new ListViewToolbar<CommandIds>(OnToolbarCommand);
            _toolbar.Builder.AddButton(CommandIds.AddNode, (int)Images.DatabaseTabbularFourEdgesNEW, Strings.DbType_Tooltip_New);
            _toolbar.Builder.AddButton(CommandIds.RemoveNode, (int)Images.DatabaseDefault, Strings.DbType_Tooltip_Delete);
            lvTypes.MenuToolbarImageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
            lvTypes.AttachToolbar(_toolbar);
            lvTypes.ToolbarVisible = true;

            // Runs after the toolbar exists, so its final UpdateToolbar call can set the state of
            // the Remove button.
            FillDatabaseProviders();

            new FormsManager(this, _appConnection.Parent.ApplicationInfo.RegistryRoot + _appConnection.Parent.ApplicationInfo.ShortVersion);

            PersistentControlsSettings.Lock(this, lvTypes);
        }

        /// <summary>
        /// Clears the tree and reloads one child node per provider type, sorted by UniqueName. Each
        /// node keeps the provider object as its user data. Updates are switched off during the
        /// load and turned back on in finally, even if enumeration throws.
        /// </summary>
        private void FillDatabaseProviders()
        {
            Cursor.Current = Cursors.WaitCursor;

            ldTypes.Update = false;
            ldTypes.RemoveAll();

            try
            {
                const ColumnType nameColumnType = ColumnType.String;
                
                foreach (var item in _appConnection.OlapSubSystem.ProviderTypes.OrderBy(o => o.UniqueName))
                {
                    var types = new[] {nameColumnType, nameColumnType, nameColumnType};
                    var values = new[] {string.Empty,string.Empty,string.Empty};

                    values[0] = item.UniqueName;
                    values[1] = item.Caption;
                    values[2] = item.Description;

                    // A null description is replaced by an empty string; a null caption is passed
                    // through unchanged.
                    if (item.Description == null)
                    {
                        values[2] = string.Empty;
                    }

                    ((ITreeNodeExt2)ldTypes.RootNode).AddChild(string.Empty, values, types, false, 0, item);
                }
            }
            finally
            {
                ldTypes.Update = true;
                lvTypes.Refresh();
                UpdateToolbar();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Routes toolbar buttons to list view commands, so adding and removing go through the
        /// tree's own NodeAdding and NodeDeleting callbacks. Returns false for an unknown id.
        /// </summary>
        private bool OnToolbarCommand(CommandIds id)
        {
            switch (id)
            {
                case CommandIds.AddNode:
                    {
                        lvTypes.ExecuteCommand(ListViewCommands.AddNode);
                        return true;
                    }
                case CommandIds.RemoveNode:
                    {
                        lvTypes.ExecuteCommand(ListViewCommands.RemoveNode);
                        return true;
                    }
            }            
            return false;
        }

        /// <summary>
        /// DialogResult.No is the one value that lets DatabaseTypesFormFormClosing close the form
        /// while errors remain.
        /// </summary>
        private void ButtonCloseClick(object sender, EventArgs e)
        {           
            DialogResult = DialogResult.No;
            Close();
        }

        private void DatabaseTypesFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Keeps the form open while the document has errors. The exceptions are the Cancel
            // button (result No) and the user closing the window, for which CloseReason is
            // UserClosing.
            e.Cancel = ldTypes.HasErrors && DialogResult != DialogResult.No && (e.CloseReason != CloseReason.UserClosing);
        }

        /// <summary>
        /// If any errors remain, nothing is committed and the form stays open.
        /// </summary>
        private void BtOkClick(object sender, EventArgs e)
        {
            if (ldTypes.HasErrors)
            {
                return;
            }

            _dataBaseDialogSupport.UpdateDataBasesTypes();
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        #region Manage List

        /// <summary>
        /// Recomputes the duplicate-name error for every node except nodeId. That node keeps the
        /// errors set by ValidateNodeChange and only contributes its HasErrors state. A node is
        /// flagged when UniqueNameExist returns more than 1. For example, if two nodes are both
        /// named "Sql", each gets the error and OK is disabled.
        /// </summary>
        private void CheckForErrors(int nodeId)
        {                                        
            bool valid = true;

            foreach (ITreeNodeExt2 node in ldTypes.RootNode.GetChilds(true))
            {
                if (nodeId != node.ID)
				{
                    var uniqueName = node.GetColumnText((int) Columns.UniqueName);
                    node.RemoveError((int)Columns.UniqueName);
                    if (_dataBaseDialogSupport.UniqueNameExist(uniqueName) > 1)
                    {
                        node.AddError((int) Columns.UniqueName, Strings.DbType_ErrorUniqueNameUnique);
                        valid = false;
                    }
                }
                else
                {
                    if (node.HasErrors)
                        valid = false;
                }
            }

            btOK.Enabled = valid;
        }

        #endregion

        #region Help

        private void ButtonHelpClick(object sender, EventArgs e)
        {
            _appConnection.Parent.ApplicationHelp.Open(HelpIDs.DatabaseTypes);
        }

        #endregion

        #region Handle commands

        /// <summary>
        /// Adds a node with the default name and caption and null user data. NodeEdited and
        /// NodeDeleting therefore pass a null item for nodes created in this dialog. The new node
        /// is registered with the support object, selected on the UniqueName column, and label
        /// editing is started on it.
        /// </summary>
        private void InsertNewDbType()
        {
            var columnTypes = new[] {ColumnType.String, ColumnType.String, ColumnType.String};
            var values = new[] {Strings.DbType_NewUniqueName, Strings.DbType_NewCaption, string.Empty};

            var newNode = ((ITreeNodeExt2)ldTypes.RootNode).AddChild(string.Empty, values, columnTypes, false, 0, null);
            _dataBaseDialogSupport.Add(newNode.ID);
            UpdateToolbar();
            ldTypes.SelectNode(newNode.ID, true, (int) Columns.UniqueName);
            lvTypes.ExecuteCommand(ListViewCommands.LabelEdit);
        }

        /// <summary>
        /// Enables Remove only when there is an active node that is also an ITreeNodeExt2.
        /// </summary>
        private void UpdateToolbar()
        {
            if (_toolbar != null)
            {
                var selectedNodes = ldTypes.GetSelection();
                var selectedNode = selectedNodes.Count > 0 ? selectedNodes.ActiveNode : null;
                var isEditableNode = selectedNode as ITreeNodeExt2;

                _toolbar.EnableButton(CommandIds.RemoveNode, selectedNode != null && isEditableNode != null);
            }
        }

        #endregion

        #region Implementation of IEventCallbackExt2

        public void SelectionChanged(ITreeNode newNode)
        {
            UpdateToolbar();
        }

        public bool NodeEditing(ITreeNodeExt2 node, int columnId)
        {
            return true;
        }

        /// <summary>
        /// Editing the unique name also pushes the current caption and description, so a newly
        /// added node gets all three fields recorded under its ID. Only unique-name edits rerun the
        /// duplicate check across nodes.
        /// </summary>
        public void NodeEdited(ITreeNodeExt2 node, int columnId)
        {
            var item = node.UserData as IDatabaseProviderType;
            var s = node.GetColumnText(columnId);

            if (columnId == (int) Columns.UniqueName)
            {
                _dataBaseDialogSupport.AddUniqueName(item, s, node.ID);
                _typedUniqueName = s;

                _dataBaseDialogSupport.AddDescription(item, node.GetColumnText((int) Columns.Description), node.ID);
                _dataBaseDialogSupport.AddCaption(item, node.GetColumnText((int) Columns.Caption), node.ID);
            }
            else if (columnId == (int) Columns.Caption)
            {
                _dataBaseDialogSupport.AddCaption(item, node.GetColumnText((int) Columns.Caption), node.ID);
            }
            else
            {
                _dataBaseDialogSupport.AddDescription(item, node.GetColumnText((int) Columns.Description), node.ID);
            }

            if ((int) Columns.UniqueName == columnId)
            {
                CheckForErrors(node.ID);
            }
        }

        /// <summary>
        /// The node is created here by InsertNewDbType. The out values stay null and the method
        /// returns false.
        /// </summary>
        public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            parent = null;
            itemData = null;

            if (!_adding)
            {
                _adding = true;
                InsertNewDbType();
                _adding = false;
            }

            // int.MinValue is passed as an ID that no node has, so duplicate errors are recomputed
            // for every node.
            CheckForErrors(int.MinValue);

            return false;
        }

        private void LvTypesNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
        }

        /// <summary>
        /// The support object decides whether the deletion may go ahead and records it for the node
        /// ID.
        /// </summary>
        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            var item = node.UserData as IDatabaseProviderType;

            return _dataBaseDialogSupport.ToDelete(item, node.ID);
        }

        /// <summary>
        /// Clears this column's errors, then records the node's current unique name before the new
        /// value is applied. A unique name fails if UniqueNameValidator rejects it against the
        /// limit of 50, or if it clashes with another name. An empty caption fails. The method
        /// always returns true, so a value with errors is still accepted and only marked. OK then
        /// reflects just this node's errors.
        /// </summary>
        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnId, ref object newValue)
        {
            node.RemoveError(columnId);

            _typedUniqueName = node.GetColumnText((int) Columns.UniqueName);

            if (columnId == (int) Columns.UniqueName)
            {
                var str = (string) newValue;
                
                if (!UniqueNameValidator.IsValid(str, 50))
                {
                    node.AddError((int) Columns.UniqueName, Strings.DbType_ErrorUniqueName);
                }

                if (_dataBaseDialogSupport.UniqueNameIsNotUnique(_typedUniqueName, str))
                {
					/* means that a node with this unique name is already existing, 
					 * therfore means that user cannot save this dbType while 
					 * he modifies this dbType */
					node.AddError((int)Columns.UniqueName, Strings.DbType_ErrorUniqueNameUnique);
                }
            }

            if (columnId == (int) Columns.Caption && string.IsNullOrEmpty(newValue.ToString()))
            {
                node.AddError((int) Columns.Caption, Strings.DbType_ErrorCaptionEmpty);
            }

            btOK.Enabled = !node.HasErrors;
            return true;
        }

        /// <summary>
        /// Refreshes the Remove button for the new selection and recomputes duplicate errors,
        /// skipping the deleted node's ID.
        /// </summary>
        public void NodeDeleted(ITreeNodeExt2 node)
        {
            UpdateToolbar();
            CheckForErrors(node.ID);
        }

        /// <summary>
        /// This callback and the ones after it do nothing or return defaults. Nodes cannot be
        /// dropped, moved, dragged, pasted or copied.
        /// </summary>
        public void BranchOpening(ITreeNode node)
        {
        }

        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnId)
        {}

        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            return false;
        }

        public void NodeAdded(ITreeNodeExt2 node)
        {}

        public void NodeAdded(ITreeNode node)
        {
            
        }

        public void NodeDropped(ITreeNodeExt2 node)
        {}

        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return false;
        }

        public void NodeMoved(ITreeNodeExt2 node)
        {}

        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            return false;
        }

        public void ColumnSized(int columnId)
        {}

        public void ColumnSizing(int columnId, out bool allowSize)
        {
            allowSize = true;
        }

        public void ColumnSorted(int columnId, SortOrder sortOrder)
        {}

        /// <summary>
        /// Sorting is refused, so rows stay in the order given by SortColumnID on UniqueName.
        /// </summary>
        public void ColumnSorting(int columnId, out bool allowSort)
        {
            allowSort = false;
        }

        public void BranchClosed(ITreeNode node)
        {}

        public void BranchClosing(ITreeNode node)
        {}

        public void BranchOpened(ITreeNode node)
        {}

        public int NeedDynamicCount(ITreeNode node)
        {
            return 0;
        }

        public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
        {}

        public string NeedTooltip(ITreeNode node)
        {
            return null;
        }

        public void NodeCheckStateChanged(ITreeNode node)
        {
        }
        public void NodeDragged(ITreeNodeCollection nodes)
        {
        }
        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        public bool SelectionChanging(ITreeNode newNode)
        {
            return true;
        }

        /// <summary>
        /// The document's sender is accepted and discarded.
        /// </summary>
        public IListBaseDocument Sender { set {} }

        public void TextChanged(string newText)
        {}

        /// <summary>
        /// Returns false for every text change, and newText is left untouched.
        /// </summary>
        public bool TextChanging(ref string newText)
        {
            return false;
        }

        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            return false;
        }

        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }

        #endregion
    }
}
