/*
 * Dialog for viewing and editing each variable's default value and its per-user and per-role
 * values, and for renaming variables. The left list (listViewContext over listDocContext) shows
 * the editable variables. Choosing one rebuilds the right tree (lvVariables over ldVariables): a
 * default row, plus user and role groups whose members load when a group is opened. The form is
 * the event sink, context-menu source and sort comparer for both trees, so selection, edits, copy
 * and paste all arrive through the interface methods. Edits are collected in _changeListSupport
 * and passed to RefreshOrUpdateValues when OK or Close is pressed; OK also raises VariableChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.FormulaEditor;
using EltaNor.Forms.Resources;
using EltaNor.SecurityObjectModel;
using SortOrder = QuaneRaControls.SortOrder;

namespace EltaNor.Forms
{
    public partial class ManageValuesForVariablesForm : Form, IEventCallbackExt2, IListViewLocalMenu, IComparer
    {
        /// <summary>
        /// Collects pending value changes, removals, default-value changes and renames. Row texts
        /// are built from it, and both closing buttons hand it to RefreshOrUpdateValues.
        /// </summary>
        private readonly ChangeValueVariableSupport _changeListSupport = new ChangeValueVariableSupport();
        private readonly IApplicationConnection _appConnection;
        private readonly List<IVariableBase> _variableObjects;
        /// <summary>
        /// Only the constructor that takes report variables sets this list. SetProperties uses null
        /// here to tell the two modes apart.
        /// </summary>
        private readonly List<IVariableBase> _reportVariableObjects;
        private SsoImageManager _imageManager;
        /// <summary>
        /// True when the current selection is the default row, a non-variable node, or a variable
        /// with no user or role chosen. While it is true, the "delete local value" menu item stays
        /// disabled.
        /// </summary>
        private bool _theDefault = true;
        /// <summary>
        /// Records which list was clicked last: true for the variable list, false for the user/role
        /// tree. It decides which context-menu item is shown.
        /// </summary>
        private bool _variableSelected = true;
        private IObjectPermissions _permissions;
        private ArrayList _menuItems;
        private ITreeNode _selectedNodeVariable;
        private ITreeNode _selectedNodeUser;
        private ToolStripMenuItem _menuItemValue;
        private ToolStripMenuItem _menuItemAll;
        /// <summary>
        /// Used once by FillVariables to pick the initial variable node, then cleared there.
        /// </summary>
        private IVariableBase _preselected;
        private string _valueToCopy;

        /// <summary>
        /// Raised from BtnOkClick once for each variable in the change list, with that variable
        /// passed as the sender.
        /// </summary>
        public event EventHandler<EventArgs> VariableChanged;
        
        public ManageValuesForVariablesForm(IApplicationConnection applicationConnection, IVariableBase selected)
        {
            _appConnection = applicationConnection;
            // Loads every variable from the common subsystem. The second constructor uses a
            // caller-supplied list instead.
            _variableObjects = _appConnection.CommonSubSystem.Variables.OfType<IVariableBase>().ToList();
            _preselected = selected;

            if (_preselected != null)
                if (_preselected.IsSystemVariable)
                {
                    // A system variable is preselected only when it is also a system user variable
                    // present in the loaded list. Otherwise nothing is preselected, which matches
                    // the filter FillVariables applies.
                    if (!_preselected.IsSystemUserVariable || _variableObjects.Where(o => o.ID == _preselected.ID).FirstOrDefault() == null)
                        _preselected = null;
                }
            Initialize();
        }

        public ManageValuesForVariablesForm(IApplicationConnection applicationConnection, IVariableBase selected, IEnumerable<IReportVariable> variables, IEnumerable<IReportVariable> reportVariables)
        {
            _appConnection = applicationConnection;
            _variableObjects = variables.OfType<IVariableBase>().ToList();
            _reportVariableObjects = reportVariables.OfType<IVariableBase>().ToList();
            _preselected = selected;

            if (_preselected != null)
                if (_preselected.IsSystemVariable)
                {
                    // Same preselection rule as the first constructor, checked against the
                    // supplied variables.
                    if (!_preselected.IsSystemUserVariable || variables.Where(o => o.ID == _preselected.ID).FirstOrDefault() == null)
                        _preselected = null;
                }
            Initialize();
        }

        private void Initialize()
        {
            // Permissions are read only if the security subsystem implements ISecuritySubSystem;
            // otherwise _permissions stays null. FillVariableNode reads role and user lists from
            // _permissions.
            var permissionProvider = _appConnection.Connection.SecuritySubSystem as ISecuritySubSystem;
            if (permissionProvider != null)
            {
                var permissions = permissionProvider.GetPermissions(_appConnection.ReportCatalog);
                _permissions = permissions;
            }

            _imageManager = SsoImageManager.Create(_appConnection.Connection.Service<AlnoLix.Tree.Root>());

            // Controls exist only after this call, so every tree setup below must come after it.
            InitializeComponent();

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                split.Panel1MinSize = 200;
                split.Panel2MinSize = 200;

                // Both documents use this form as their event sink, so SelectionChanged and the
                // edit callbacks are called for nodes from either tree.
                listDocContext.Events = this;

                listViewContext.Header = false;
                listViewContext.IconImageList = ImageManager.Singleton.ImageList;
                listViewContext.UsedDocument = listDocContext;

                listViewContext.Columns.GetColumn(0).HeaderText = Strings.Variable_Name;
                listViewContext.Columns.GetColumn(0).IsSortable = true;
                listViewContext.EnableContextMenu = true;
                listViewContext.MenuToolbarImageList = ImageManager.Singleton.ImageList;
                // Both list views attach this form as their context menu. They share one menu
                // whose items SetMenuVisibility toggles according to which list was clicked last.
                listViewContext.AttachContextMenu(this);
                listViewContext.Click += ListViewContextClick;

                // Must run before FillAuth. It sets _selectedNodeVariable, which FillAuth reads to
                // pick the variable whose values are shown.
                FillVariables();

                ldVariables.AddDataColumn(1);
                ldVariables.Events = this;
                // Makes Compare below the sort order of the user/role tree.
                ldVariables.SortingComparer = this;

                lvVariables.TreeLines = true;
                lvVariables.IconImageList = _imageManager.ImageList;
                lvVariables.UsedDocument = ldVariables;
                lvVariables.EnableContextMenu = true;
                lvVariables.MenuToolbarImageList = ImageManager.Singleton.ImageList;
                lvVariables.AttachContextMenu(this);
                lvVariables.Click += LvVariablesClick;
                lvVariables.KeyDown += ListViewVariablesKeyDown;

                lvVariables.Columns.GetColumn(0).HeaderText = Strings.AuthObject_Name;
                lvVariables.Columns.GetColumn(0).IsSortable = true;
                // Column 1 holds the value text. Columns.Value and the literal 1 used in several
                // handlers both refer to it.
                lvVariables.Columns.AddColumn((int)Columns.Value, Strings.Variable_Value, 150);
                lvVariables.Columns.GetColumn((int) Columns.Value).IsSortable = true;

                FillAuth();

                if (_selectedNodeVariable != null)
                    listDocContext.SelectNode(_selectedNodeVariable.ID);

                var formsManager = new FormsManager(this, _appConnection.Parent.ApplicationInfo.RegistryRoot + _appConnection.Parent.ApplicationInfo.ShortVersion);
                // The split container is locked later, in OnFormShown, not here with the list
                // view.
                PersistentControlsSettings.Lock(this, lvVariables);
            }
            finally 
            { 
                
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Handles context-menu commands by their CommandIndexes value. It returns false for any
        /// other command, so the caller knows it was not handled here.
        /// </summary>
        public bool OnCommand(int itemCmd, int position)
        {
            switch ((CommandIndexes)itemCmd)
            {
                case CommandIndexes.RemoveValue:
                    RemoveNode();
                    break;
                case CommandIndexes.ClearAll:
                    ClearAllValues();
                    break;
                default:
                    return false;
            }
            return true;
        }

        private void ListViewVariablesKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the local value of the selected user or role row. It has the same
            // effect as the context-menu command.
            if (e.KeyCode == Keys.Delete)
            {
                RemoveNode();
            }
        }

        private void LvVariablesClick(object sender, EventArgs e)
        {
            _variableSelected = false;
            SetMenuVisibility();
        }

        private void ListViewContextClick(object sender, EventArgs e)
        {
            _variableSelected = true;
            SetMenuVisibility();
        }

        private void ButtonCloseClick(object sender, EventArgs e)
        {
            // Close passes true to RefreshOrUpdateValues and OK passes false. Close also sets
            // DialogResult to None instead of the designer's Cancel.
            _changeListSupport.RefreshOrUpdateValues(true);

            DialogResult = DialogResult.None;
            Close();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            _changeListSupport.RefreshOrUpdateValues(false);
            // Raised only after RefreshOrUpdateValues(false), so handlers see the result of that
            // call. Null entries are skipped.
            foreach (var variable in _changeListSupport.GetListVariables())
            {
                if (VariableChanged != null && variable!=null)
                    VariableChanged.Invoke(variable, new EventArgs());
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonHelpClick(object sender, EventArgs e)
        {
            _appConnection.Parent.ApplicationHelp.Open(HelpIDs.ID_MANAGE_VALUES_DIALOG__DIALOG);
        }
        
        private void OnFormShown(object sender, EventArgs e)
        {
            PersistentControlsSettings.Lock(this, split);
        }

        private void ManageVarVaFormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Asks for confirmation before clearing all values of the current variable. The question
        /// names the kind: report variable or global variable. After ClearVariable is recorded, the
        /// user/role tree is rebuilt so every row shows its new text.
        /// </summary>
        private void ClearAllValues()
        {
            var variable = GetSelectedVariable(_selectedNodeVariable);
            if (variable != null)
            {
                var messageNull = variable is IReportVariable ? Strings.Question_ReportVariable : Strings.Question_GlobalVariable;
                if (_appConnection.Parent.Messages.Question(string.Format(Strings.Question_ClearVariables, messageNull)) != QuestionResult.Yes)
                    return;

                _changeListSupport.ClearVariable(variable);
                FillAuth();
            }
        }
        
        /// <summary>
        /// Returns the variable whose ID matches the node's UserData text. Variable-list nodes
        /// carry the variable ID set in FillVariables. SelectionChanged also passes nodes from the
        /// user/role tree here, and those are expected to match no variable.
        /// </summary>
        private IVariableBase GetSelectedVariable(ITreeNode node)
        {
            Guid uniqueId;
            if (node == null)
                return null;

            if (node.UserData == null)
                return null;

            Guid.TryParse(node.UserData.ToString(), out uniqueId);
            return _variableObjects.OfType<IVariableBase>().Where(o => o.ID == uniqueId).FirstOrDefault();
        }

        /// <summary>
        /// User and role rows carry their ISecurityEntity as UserData. The default row and group
        /// nodes give null, which callers read as "no user or role chosen".
        /// </summary>
        private ISecurityEntity GetSelectedUser(ITreeNode node)
        {
            if (node == null)
                return null;

            if (node.UserData == null)
                return null;

            if (node.UserData is ISecurityEntity)
                return node.UserData as ISecurityEntity;

            return null;
        }

        /// <summary>
        /// Rebuilds the left list from the system-user and non-system variables, sorted by
        /// UniqueName. A pending rename from the change list is shown instead of the stored name.
        /// Redraw is turned off while filling and turned back on in finally.
        /// </summary>
        private void FillVariables()
        {

            Cursor.Current = Cursors.WaitCursor;
            listDocContext.Update = false;
            listDocContext.RemoveAll();

            try
            {
                // Without a preselection, the first listed node becomes the current variable. With
                // one, only a matching ID sets it. If the preselected variable is filtered out,
                // _selectedNodeVariable stays null and the right tree shows only the default row
                // without a value.
                var first = _preselected == null ? true : false;
                foreach (var variable in _variableObjects.Where(o => (!o.IsSystemVariable || o.IsSystemUserVariable)).OrderBy(o => o.UniqueName))
                {
                    string name;
                    if (!_changeListSupport.GetUniqueName(variable, out name))
                        name = variable.UniqueName;
                    ITreeNode node;
                    if (first)
                    {
                        first = false;
                        node = _selectedNodeVariable = listDocContext.RootNode.AddChild(name, false, 0, variable.ID);
                    }
                    else
                        node = listDocContext.RootNode.AddChild(name, false, 0, variable.ID);

                    // The two icon rules exclude each other in practice: the filter above keeps
                    // only non-system variables, which get the grey icon, or system user
                    // variables, which get the user icon.
                    if (!variable.IsSystemVariable)
                        node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = (int)Images.VariableGrey;

                    if (variable.IsSystemUserVariable)
                        node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = (int)Images.VariableGreyUser;

                    if (_preselected != null)
                        if (_preselected.ID == variable.ID)
                        {
                            _selectedNodeVariable = node;
                            // Cleared so later refills do not jump back to the preselected node.
                            _preselected = null;
                        }
                }
            }
            finally {
                listDocContext.Update = true;
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Does nothing until GetEnumerator has created the menu items. GetEnumerator calls this
        /// again right after creating them.
        /// </summary>
        private void SetMenuVisibility()
        {
            if (_menuItemValue == null || _menuItemAll == null)
                return;

            bool hasLocalValue = true;
            // A user/role row counts as having its own value unless its value column shows the
            // inherited marker text. Example: a row showing the inherited marker text disables
            // "delete local value".
            if (_selectedNodeUser != null)
                hasLocalValue = string.Compare((_selectedNodeUser as ITreeNodeExt2).GetColumnText(1), Strings.Inherited_Variable_Value) == 0 ? false : true;

            _menuItemAll.Visible = _variableSelected;
            _menuItemValue.Enabled = _theDefault ? false : hasLocalValue;
            _menuItemValue.Visible = !_variableSelected;
        }
        
        /// <summary>
        /// Column 0 is the name column; column 1 is the value column.
        /// </summary>
        enum Columns
        {
            Value = 1
        }
        
        /// <summary>
        /// Builds the one-column text for a row of the user/role tree. Pass a user or role as
        /// authInfo for its row, or null for the default row. It returns false only when variable
        /// is null. deleted is set when the row has no value of its own and should show the
        /// inherited marker text.
        /// </summary>
        private bool SetProperties(ISecurityEntity authInfo, IVariableBase variable, out ColumnType[] types, out string[] names, out bool deleted)
        {
            deleted = false;
            types = new[] { ColumnType.Standard };
            names = new[] { string.Empty };
            if (variable == null)
                return false;
                        
            var changed = false;
            IVariableBase oldVariable = null;
            // Only in report mode: if the report's copy of the variable has a different Value from
            // the passed variable, a change for the current user is recorded. The report's value
            // is then shown on user rows that have a stored value.
            if (_reportVariableObjects != null)
            {
                oldVariable = _reportVariableObjects.Where(o => o.ID == variable.ID).FirstOrDefault();
                if (string.Compare(oldVariable.Value, variable.Value) != 0)
                {
                    var users = _appConnection.Connection.SecuritySubSystem as ISecuritySubSystem;
                    if (users != null)
                    {
                        _changeListSupport.Add(false, oldVariable.Value, variable, users.CurrentUser);
                        changed = true;                        
                    }
                }
            }

            if (authInfo != null)
            {
                // Pending values from the change list come first. If GetValue finds none and does
                // not report a removal, the stored value for this user or role is used. A missing
                // stored value or a null value marks the row as inherited.
                if (!_changeListSupport.GetValue(variable, authInfo, out names[0], out deleted))
                {
                    if (!deleted)
                    {
                        deleted = true;
                        var value = variable.Values[authInfo];
                        if (value != null)
                            if (value.Value != null)
                            {
                                deleted = false;
                                if (changed)
                                    names[0] = oldVariable.Value;
                                else
                                    names[0] = value.Value;
                            }

                    }
                }
            }
            else
                if (variable.DefaultValue != null)
                    if (!_changeListSupport.GetValue(variable, null, out names[0], out deleted))
                        names[0] = variable.DefaultValue;

            return true;
        }

        /// <summary>
        /// Fills an opened group node with its role or user rows for the current variable. Each row
        /// stores its ISecurityEntity as UserData, so GetSelectedUser and the edit callbacks can
        /// find it later. Nodes whose UserData is not an AuthorizationNode get no children.
        /// </summary>
        private void FillVariableNode(ITreeNode node)
        {
            if (_selectedNodeVariable == null)
                return;
            if (node == null)
                return;

            Cursor.Current = Cursors.WaitCursor;
            node.Document.Update = false;

            try
            {
                ITreeNode addedNode;
                var authNode = node.UserData as AuthorizationNode;
                var variable = GetSelectedVariable(_selectedNodeVariable);
                if (authNode != null)
                {
                    bool deleted;
                    ColumnType[] columnTypes;
                    string[] strings;
                    // Roles come from _permissions.AvailableRoles. Every role shares one icon.
                    if (authNode.Type == AuthorizationNodeType.Role)
                    {
                        foreach (var role in _permissions.AvailableRoles)
                        {
                            if (SetProperties(role, variable, out columnTypes, out strings, out deleted))
                            {
                                addedNode = ((ITreeNodeExt2)node).AddChild(role.Name, strings, columnTypes, false, 1, role);
                                addedNode.ToolTip = role.Description;
                                addedNode.StandardIcon = addedNode.HighlightIcon = addedNode.OpenedIcon = addedNode.OpenedHighlightIcon = (int)Images.RoleIndex;
                                if (deleted)
                                    (addedNode as ITreeNodeExt2).SetColumnText((int)Columns.Value, Strings.Inherited_Variable_Value);
                            }
                        }
                    }

                    if (authNode.Type == AuthorizationNodeType.User)
                    {
                        foreach (var user in _permissions.Parent.Users)
                        {
                            // Only users whose SsoType matches the group's provider are listed.
                            // With two providers, each user therefore appears under exactly one
                            // user group.
                            if (user.SsoType != authNode.SsoType)
                                continue;
                            
                            if (SetProperties(user, variable, out columnTypes, out strings, out deleted))
                            {
                                addedNode = ((ITreeNodeExt2)node).AddChild(user.Name, strings, columnTypes, false, 1, user);
                                addedNode.ToolTip = user.Description;
                                EltaNor.Controls.ListViewExtender.SetNodeIcon(addedNode, _imageManager.GetImageIndex(SsoImageKind.User, authNode.SsoType.ID));
                                if (deleted)
                                    (addedNode as ITreeNodeExt2).SetColumnText((int)Columns.Value, Strings.Inherited_Variable_Value);
                            }
                        }
                    }
                }
            }
            finally
            {
                node.Document.Update = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the whole user/role tree for the current variable. It adds the highlighted
        /// default row (UserData null), then one user group per SSO provider and one role group
        /// tied to the first provider. Group contents are filled lazily by BranchOpening.
        /// </summary>
        private void FillAuth()
        {
            Cursor.Current = Cursors.WaitCursor;
            ldVariables.Update = false;
            ldVariables.RemoveAll();

            try
            {
                var variable = GetSelectedVariable(_selectedNodeVariable);
                ColumnType[] types;
                string[] names;
                bool notUsed;
                // The default row is added even when no variable is selected. SetProperties then
                // returns false and the value stays empty.
                SetProperties(null, variable, out types, out names, out notUsed);
                var node = ((ITreeNodeExt2)ldVariables.RootNode).AddChild(Strings.DefaultVariableNode, names, types, false, 0, null);
                node.StandardIcon = node.HighlightIcon = node.OpenedIcon = node.OpenedHighlightIcon = (int)Images.ResetView;
                node.BackgroundStyle = new SolidBrush(SystemColors.Info);

                foreach (var provider in _appConnection.Connection.SsoProviders)
                {
                    var groupUser = LVHelper.AddGroupNode(ldVariables, AuthorizationNodeType.User, provider);
                }

                // Roles are not split by provider, so only one role group is created. With no
                // providers, neither user nor role groups appear.
                var rolesProvider = _appConnection.Connection.SsoProviders.FirstOrDefault();
                if (rolesProvider != null)
                {
                    var groupRole = LVHelper.AddGroupNode(ldVariables, AuthorizationNodeType.Role, rolesProvider);
                }

                foreach (ITreeNode groupNode in ldVariables.RootNode.GetChilds(true))
                {
                    groupNode.ExpandChildren();
                }
            }
            finally
            {
                ldVariables.Update = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Records removal of the selected user's or role's own value and shows the inherited
        /// marker text on the row. Nothing happens for the default row or a group node, because
        /// GetSelectedUser returns null for them.
        /// </summary>
        private void RemoveNode()
        {
            if (_selectedNodeVariable != null)
            {
                var variable = GetSelectedVariable(_selectedNodeVariable);
                var authorizationInfo = GetSelectedUser(_selectedNodeUser);
                if (variable == null || authorizationInfo == null)
                    return;

               _changeListSupport.Add(true, variable, authorizationInfo);
               var nodeExt2 = _selectedNodeUser as ITreeNodeExt2;
               if (nodeExt2 != null)
                   nodeExt2.SetColumnText((int)Columns.Value, Strings.Inherited_Variable_Value);
            }
        }

        #region  Interfaces implementation
        
        /// <summary>
        /// Creates the shared context menu on first request and reuses it afterwards. Item
        /// visibility is then applied from the current click state.
        /// </summary>
        IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            if (_menuItems == null)
            {
                var menuBuilder = new MenuBuilder();
                _menuItems = menuBuilder.CreateContainer();
                _menuItemAll = menuBuilder.AddItem(Strings.ClearAllValues, CommandIndexes.ClearAll);
                _menuItemValue = menuBuilder.AddItem(Strings.DeleteLocalValue, CommandIndexes.RemoveValue);
                SetMenuVisibility();
            }
            return _menuItems.GetEnumerator();
        }

        /// <summary>
        /// Always false, so commands are handled by OnCommand here and not passed on.
        /// </summary>
        public bool RouteCommand
        {
            get { return false; }
        }

        public int ColumnID { set {} }
        public ControlPart ControlPart { set { } }
        public ITreeNodeCollection Nodes { set { } }
        
        /// <summary>
        /// Skips nodes that already have children, so closing and reopening a group does not add
        /// duplicate rows. FillAuth clears the tree, so groups are filled again after a variable
        /// change.
        /// </summary>
        public void BranchOpening(ITreeNode node)
        {
            if (node.ChildCount > 0)
                return;
            FillVariableNode(node);
        }

        public bool SelectionChanging(ITreeNode newNode)
        {
            return true;
        }

        /// <summary>
        /// Receives selections from both trees. Selecting a user or role row only records it.
        /// Selecting a variable makes it current and rebuilds the right tree. Selecting the default
        /// row, a group node or any other node sets _theDefault, which disables "delete local
        /// value".
        /// </summary>
        public void SelectionChanged(ITreeNode newNode)
        {
            _theDefault = false;

            if (newNode.UserData is ISecurityEntity)
            {
                _selectedNodeUser = newNode;
                return;
            }

            // The default row is the only node with null UserData, so storing it here makes later
            // edits act on the default value.
            if (newNode.UserData == null)
            {
                _selectedNodeUser = newNode;
            }

            var selectedUser = GetSelectedUser(_selectedNodeUser);
            var selectedVariable = GetSelectedVariable(newNode);
            if (selectedVariable != null)
            {
                _selectedNodeVariable = newNode;
                // For system user variables, "delete local value" is kept disabled even when a
                // user row was chosen before.
                if (selectedVariable.IsSystemUserVariable || selectedUser == null) 
                    _theDefault = true;
                FillAuth();
            }
            else
                _theDefault = true;
        }

        /// <summary>
        /// Routes a finished edit to the change list. A value edit on a user/role row is recorded
        /// for that entity, together with a flag telling whether a stored value already exists. A
        /// value edit on the default row records a new default value. An edit in any other column
        /// is treated as a rename of the current variable.
        /// </summary>
        public void NodeEdited(ITreeNodeExt2 node, int columnId)
        {
            var variable = GetSelectedVariable(_selectedNodeVariable);
            var authValue = GetSelectedUser(_selectedNodeUser);
            if (variable == null)
                return;

            if (columnId == (int)Columns.Value)
            {
                if (authValue != null)
                {
                    var value = variable.Values[authValue];
                    _changeListSupport.Add(value == null, node.GetColumnText((int)Columns.Value), variable, authValue);
                }
                else
                    _changeListSupport.SetDefaultValueChange(variable, node.GetColumnText((int)Columns.Value));
            }

            if (columnId != (int)Columns.Value)
                _changeListSupport.SetUniqueNameChange(variable, node.Text);
        }
        
        /// <summary>
        /// Checks an edit before it is accepted. For a rename: system user variables keep their
        /// name, and other names must pass UniqueNameValidator with at most 50 characters. Values
        /// of system user variables must match a language value, ignoring case. Example: with a
        /// language "en", typing "EN" is kept, while an unknown text is reverted to the current
        /// cell text.
        /// </summary>
        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnId, ref object newValue)
        {
            var variable = GetSelectedVariable(_selectedNodeVariable);
            if (variable == null)
                return false;

            var langValue = newValue.ToString();

            if (columnId != (int) Columns.Value)
            {
                if (variable.IsSystemUserVariable)
                {
                    newValue = node.Text;
                    return true;
                }

                if (!UniqueNameValidator.IsValid(_appConnection.Parent.Messages, langValue, 50,
                    UniqueNameType.Variable))
                    return false;
            }

            if (columnId == (int) Columns.Value)
            {
                if (variable.IsSystemUserVariable)
                {
                    var languages = _appConnection.CommonSubSystem.Languages;

                    if (!languages.Any(language => string.Compare(language.Value, langValue, true) == 0))
                        newValue = node.GetColumnText((int) Columns.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// Edits the value cell through the CustomDataDialog, starting with the current text. The
        /// inherited marker text is turned into an empty string. The result goes through the same
        /// validation and NodeEdited steps as an inline edit.
        /// </summary>
        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnId)
        {
            try
            {
                using (var dlg = new CustomDataDialog(_appConnection))
                {
                    dlg.MdxEditorMaxLength = Int32.MaxValue;
                    dlg.SetStyleEditor(false);
                    dlg.MultipleSelection = false;
                    dlg.SetEditCaption(Name);
                    var data = new CustomData { ID = string.Empty, Type = CustomDataType.Text, Text = node.GetColumnText(1) };
                    var val = new CustomDataCollection();
                    val.Add(data);
                    dlg.CustomDataCollection = val;
                    if (dlg.ShowDialog(_appConnection.Parent.MainWindow) == DialogResult.OK)
                    {
                        var cd = dlg.CustomDataCollection[0];
                        if (cd != null)
                        {
                            object value = string.Compare(cd.Text, Strings.Inherited_Variable_Value) == 0 ? string.Empty : cd.Text;
                            if (ValidateNodeChange(node, 1, ref value))
                            {
                                node.SetColumnText(1, value.ToString());
                                NodeEdited(node, 1);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pasting uses the value stored by NodeCopying, not the data object. It applies only to
        /// user/role rows and the default row, and it reports success even when nothing was pasted.
        /// </summary>
        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            if (!string.IsNullOrEmpty(_valueToCopy))
                if (node.UserData is ISecurityEntity || node.UserData == null)
                {
                    node.SetColumnText(1, _valueToCopy);
                    NodeEdited(node, 1);
                }
            return true;
        }

        /// <summary>
        /// Keeps the value text of a user/role row or the default row in _valueToCopy. It returns
        /// null so no data object is produced.
        /// </summary>
        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            if (node.UserData is ISecurityEntity || node.UserData == null)
            {
                _valueToCopy = node.GetColumnText(1);
            }
            
            return null;
        }

        /// <summary>
        /// Prepares the value cell before editing starts. For a system user variable whose text is
        /// not a known language, the cell is reset to the default value. The inherited marker text
        /// is cleared so the editor opens empty.
        /// </summary>
        public bool NodeEditing(ITreeNodeExt2 node, int columnId)
        {
            if (columnId == (int)Columns.Value)
            {
                var variable = GetSelectedVariable(_selectedNodeVariable);
                if (variable == null)
                    return false;
                if (variable.IsSystemUserVariable)
                {
                    var languages = _appConnection.CommonSubSystem.Languages;

                    if (!languages.Any(language => string.Compare(language.Value, node.GetColumnText(1), true) == 0))
                    {
                        node.SetColumnText((int)Columns.Value, variable.DefaultValue);
                        return true;
                    }
                }
                if (string.Compare(node.GetColumnText((int)Columns.Value), Strings.Inherited_Variable_Value) == 0)
                    node.SetColumnText((int)Columns.Value, string.Empty);
            }
            return true;
        }

        /// <summary>
        /// Refuses every attempt to add nodes.
        /// </summary>
        public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;
            return false;
        }
        
        #region unused methods

        public void NodeDeleted(ITreeNodeExt2 node) { }
        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data) { return false; }
        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive) { return false; }
        public void NodeAdded(ITreeNodeExt2 node) { }
        public void NodeAdded(ITreeNode node) { }
        public void NodeDropped(ITreeNodeExt2 node) { }
        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData) { return false; }
        public void NodeMoved(ITreeNodeExt2 node) { }
        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target) { return false; }
        public void ColumnSized(int column) { }
        public void ColumnSizing(int column, out bool allowSize) { allowSize = true; }
        public void ColumnSorted(int column, SortOrder sortOrder) { }
        public void ColumnSorting(int column, out bool allowSort) { allowSort = false; }
        public void BranchClosed(ITreeNode node) { }
        public void BranchClosing(ITreeNode node) { }
        public void BranchOpened(ITreeNode node) { }
        public int NeedDynamicCount(ITreeNode node) { return 0; }
        public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder) { }
        public string NeedTooltip(ITreeNode node) { return null; }
        public void NodeCheckStateChanged(ITreeNode node) { }
        public void NodeDragged(ITreeNodeCollection nodes) { }
        public IDataObject NodeDragging(ITreeNodeCollection nodes) { return null; }
        public IListBaseDocument Sender { set { } }
        public void TextChanged(string newText) { }
        public bool TextChanging(ref string newText) { return false; }
        #endregion

        /// <summary>
        /// Sort comparer for the user/role tree. When x is the default row (null UserData) the
        /// result is 1. When only y is the default row the result is 0. All other pairs are
        /// compared by LVHelper.AuthorizationComparer.
        /// </summary>
        public int Compare(object x, object y)
        {
            var firstNode = x as ITreeNode;
            if (firstNode != null && firstNode.UserData == null)
                return 1;

            var secondNode = y as ITreeNode;
            if (secondNode != null && secondNode.UserData == null)
                return 0;

            return LVHelper.AuthorizationComparer.Compare(x, y);
        }

        /// <summary>
        /// OnCommand casts the menu command number back to this enum: ClearAll is 0 and RemoveValue
        /// is 1.
        /// </summary>
        private enum CommandIndexes
        {
            ClearAll,
            RemoveValue
        }
    }
    #endregion
}
