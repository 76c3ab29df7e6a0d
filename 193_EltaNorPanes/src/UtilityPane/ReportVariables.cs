/*
 * Shows a report's variable collection as a utility-pane tree node, creating a ReportVariable
 * child per variable when the branch opens and removing a child when its variable raises Deleted.
 * Context-menu and toolbar commands reach OnCommand, which refreshes, clears values, or opens the
 * value-management forms after the report has been saved. Copy writes the collection as XML
 * through the copy-paste manager, and Paste reads such XML back, adds the variables and selects
 * the first one added. Enable checks read whatever collection _variables currently holds, and
 * SetReportVariables can replace it at any time.
 */
using System;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using EltaNor.CommonObjectModel;

namespace EltaNor.Panes.UtilityPane
{
    #region public class ReportVariables

    internal sealed class ReportVariables : CopyPasteUtilityPaneObjectBase, IDisposable
    {
        #region private fields

        /// <summary>
        /// Supplies the connection, application context and parent pane used by the overrides
        /// below.
        /// </summary>
        private PaneDocument _paneDocument = null;
        /// <summary>
        /// May be null, and the node is then hidden; the owning report is reached as
        /// _variables.Parent.Parent.
        /// </summary>
        private IReportVariables _variables = null;

        #endregion

        #region public members

        /// <summary>
        /// The base receives a null parent pane object.
        /// </summary>
        public ReportVariables(PaneDocument document, IReportVariables variables) :
            base(null, CopyPasteFormatNames.ReportVariables)
        {
            _paneDocument = document;
            _variables = variables;
        }
        #region IDispose Members

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // The override in this class is empty, so disposing only suppresses finalization here.
            UnsubscribeEvents();
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Replaces the shown collection while keeping the node's open or closed state. The node is
        /// closed and its children are removed before the swap, so no child from the old collection
        /// survives. It is reopened only when it was open before and the new collection is
        /// non-null, and that reopening builds children from the new collection. A null collection
        /// hides the node.
        /// </summary>
        public void SetReportVariables(IReportVariables variables)
        {
            bool bOpened = TreeNode.Opened;
            TreeNode.Opened = false;
            RemoveCollapseChildren();
            _variables = variables;
            TreeNode.Refresh();
            if (_variables != null)
            {
                TreeNode.Visible = true;
                if (bOpened)
                    TreeNode.Opened = true;

            }
            else
            {
                TreeNode.Visible = false;
            }
        }

        #endregion

        #region PaneObjectBase overrides

        public override object Object
        {
            get
            {
                return _variables;
            }
        }

        #endregion

        #region PaneObjectBase abstract overrides

        protected override IApplicationConnection Connection
        {
            get { return _paneDocument.ApplicationConnection; }
        }

        protected override PaneDocument Document
        {
            get { return _paneDocument; }
        }

        protected override IApplicationContext ApplicationContext
        {
            get { return _paneDocument.ApplicationContext; }
        }

        public override string Name
        {
            get { return Strings.Name_ReportVariables; }
        }

        public override string Description
        {
            get { return Strings.Description_ReportVariables; }
        }

        /// <summary>
        /// Orders this node among its sibling nodes: after Variables and StringHierarchies, before
        /// ReportObjects. Two ReportVariables nodes are compared by Name, case-sensitive, in the
        /// current UI culture. Any other sibling type throws NotImplementedException.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is ReportVariables)
                return String.Compare(this.Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
            else if (paneObjectBase is Variables)
                return 1;
            else if (paneObjectBase is StringHierarchies)
                return 1;
            else if (paneObjectBase is ReportObjects)
                return -1;
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// Both group icon states share one index, and every other state uses the other index.
        /// </summary>
        protected override int GetNodeIconIndex(IconType icon)
        {
            if (icon == IconType.IconGroup || icon == IconType.IconGroupChecked)
                return 43;
            else
                return 41;
        }

        /// <summary>
        /// Builds the children when the branch opens, and returns false to refuse opening when
        /// there is no collection.
        /// </summary>
        protected override bool OnBranchOpening()
        {
            if (_variables == null)
                return false;
            // An empty collection is refreshed first, so an unloaded collection gets filled before
            // the loop runs.
            if (_variables.Count == 0)
                _variables.Refresh();
            foreach (IReportVariable variable in _variables)
            {
                // Lets the node drop this child when the variable is deleted;
                // UnsubscribeEventsForChild removes this handler again.
                variable.Deleted += new EventHandler<EventArgs>(OnVariableDeleted);
                ReportVariable varObj = new ReportVariable(this, variable);
                varObj.ShowVariableSettings += new EventHandler<EventArgs>(RepoVarShowVariableSettings);
                AddChild(varObj);
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation, then clears and saves the values of every variable in the report
        /// definition context that is not a system variable or is a system user variable. That set
        /// is the report's full variable list, reached through the report, not only the variables
        /// in this node.
        /// </summary>
        private void ClearAllValues()
        {
            if (ApplicationContext.Messages.Question(string.Format(Strings.Question_ClearVariables, Strings.Question_ReportVariables)) == QuestionResult.Yes)
            {
                foreach (IVariableBase varPrj in _variables.Parent.Parent.ReportDefinitionContext.ReportVariables.Where(o => !o.IsSystemVariable || o.IsSystemUserVariable))
                {
                    varPrj.ClearAllValues();
                    varPrj.Update();
                }
            }
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // Commands the base class handles are not processed again here.
            if (base.OnCommand(cmdID, position))
                return true;
            switch (cmdID)
            {
                case CommandIndexes.Refresh:
                    return RefreshInternal();
                case CommandIndexes.Properties:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, TreeNode.UserData));
                    return true;
                // The "clear all values" menu item is bound to the Cut command id, so Cut clears
                // values and cuts nothing.
                case CommandIndexes.Cut:
                    ClearAllValues();
                    return true;

                // The form opens only after the report has been saved in response to the save
                // request. The command counts as handled whether or not the form opened or
                // returned OK.
                case CommandIndexes.ManageVariablesUsers:
                    PaneAskForSaveReportEventArgs pasfsArgs = new PaneAskForSaveReportEventArgs(_variables.Parent.Parent);
                    _paneDocument.ParentPane.InvokeAskForSaveReport(pasfsArgs);
                    if (pasfsArgs.ReportSaved)
                    {
                        var frmMngValsForUsers = new Forms.ManageValuesForUsersForm(Connection, _variables.Parent.Parent.ReportDefinitionContext.ReportVariables, _variables);
                        frmMngValsForUsers.VariableChanged += new EventHandler<EventArgs>(ManageAllVarValFormVariableChanged);
                        if (frmMngValsForUsers.ShowDialog(Connection.Parent.MainWindow) != DialogResult.OK)
                        {
                            return true;
                        }
                    }
                    return true;
                case CommandIndexes.ManageVariables:
                    // With a null sender, the form receives no single variable and gets only the
                    // collections.
                    RepoVarShowVariableSettings(null, new EventArgs());
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Called both by a child's ShowVariableSettings event and by the ManageVariables command.
        /// The sender, cast to IReportVariable, selects the variable, and the report must be saved
        /// before the form opens.
        /// </summary>
        private void RepoVarShowVariableSettings(object sender, EventArgs e)
        {
            PaneAskForSaveReportEventArgs pasfsArgs = new PaneAskForSaveReportEventArgs(_variables.Parent.Parent);
            _paneDocument.ParentPane.InvokeAskForSaveReport(pasfsArgs);
            if (pasfsArgs.ReportSaved)
            {
                var frmMngVals = new Forms.ManageValuesForVariablesForm(Connection, sender as IReportVariable, _variables.Parent.Parent.ReportDefinitionContext.ReportVariables, _variables);
                frmMngVals.VariableChanged += new EventHandler<EventArgs>(ManageAllVarValFormVariableChanged);
                frmMngVals.ShowDialog(Connection.Parent.MainWindow);
            }
        }

        /// <summary>
        /// Copies the edited variable's name, default value and value onto the variable in this
        /// collection with the same ID, saves it and clears its cached values. A sender that is not
        /// an IReportVariable, or whose ID has no match here, changes nothing.
        /// </summary>
        private void ManageAllVarValFormVariableChanged(object sender, EventArgs e)
        {
            if (sender is IReportVariable repoVar)
            {
                IReportVariable varPrj = _variables.Where(o => o.ID == repoVar.ID).FirstOrDefault();
                if (varPrj != null)
                {
                    varPrj.UniqueName = repoVar.UniqueName;
                    varPrj.DefaultValue = repoVar.DefaultValue;
                    varPrj.Value = repoVar.Value;
                    varPrj.Update();
                    varPrj.ClearCachedValues();
                }
            }
        }

        protected override IDataObject OnNodeCopying()
        {
            return this.Copy();
        }

        #endregion

        #region Copy Paste stuff

        /// <summary>
        /// Returns null when there is no report or no collection; otherwise it writes the
        /// collection under a "Clipboard" root and hands the XML to the copy-paste manager in the
        /// Variable format.
        /// </summary>
        protected internal override IDataObject Copy()
        {
            IDataObject retVal = null;
            IReportBase report = GetReport();
            if (report == null || _variables == null || _variables.Parent == null)
                return retVal;
            XmlBuilder xBuilder = new XmlBuilder("Clipboard");
            _variables.Copy(xBuilder);
            retVal = _copyPasteManager.Copy(xBuilder.Result, PanesDataFormats.Variable);
            return retVal;
        }

        protected internal override bool CanImport
        {
            get
            {
                // Uses the same id -2 check that OnNodeAdding requires before adding a variable.
                return GetItemEnableStatus(-2);
            }
        }
        /// <summary>
        /// Imports from the given data object, not from the clipboard, and then goes through the
        /// same Paste(string) path.
        /// </summary>
        protected internal override void Import(IDataObject data)
        {
            IReportBase report = GetReport();
            if (report == null || _variables == null || _variables.Parent == null)
                return;
            Paste(_copyPasteManager.Import(data, PanesDataFormats.Variable));
        }

        protected internal override void Paste()
        {
            IReportBase report = GetReport();
            if (report == null || _variables == null || _variables.Parent == null)
                return;
            Paste(_copyPasteManager.Paste(PanesDataFormats.Variable));
        }

        /// <summary>
        /// Accepts XML whose selectable element is a report or project variable, or a collection of
        /// either; other XML is ignored without a message. Only null or empty data shows an error.
        /// </summary>
        private void Paste(string clipboardData)
        {
            if (!string.IsNullOrEmpty(clipboardData))
            {
                XmlLoader xLoader_Clipboard = new XmlLoader(clipboardData, false);
                // A fresh ID manager for the pasted objects, created with true for each paste.
                ContextObjectIDManager cxtMan_Clipboard = new ContextObjectIDManager(true);
                if (xLoader_Clipboard.SelectElement("ReportVariables")
                    || xLoader_Clipboard.SelectElement("ProjectVariables")
                    || xLoader_Clipboard.SelectElement("ReportVariable")
                    || xLoader_Clipboard.SelectElement("ProjectVariable"))
                {
                    IList<IReportVariable> lAdded = _variables.Paste(xLoader_Clipboard, cxtMan_Clipboard, true);
                    // The collection is reloaded before the node refreshes, so the tree includes
                    // the pasted variables.
                    RefreshInternal();
                    Refresh();
                    if (lAdded != null && lAdded.Count > 0)
                    {
                        // Only the first added variable is selected and scrolled into view, and
                        // only when its child node exists.
                        IReportVariable assobj = lAdded[0];
                        if (assobj != null)
                        {
                            PaneObjectBase child = FindChildByInternalObject(assobj);
                            if (child != null && child.TreeNode != null && Document != null)
                            {
                                this.Document.SelectNode(child.TreeNode.ID);
                                this.Document.EnsureSelectionVisible();
                            }
                        }
                    }

                }
            }
            else
            {
                _paneDocument.ApplicationContext.Messages.Error(Strings.MB_Error_EmptyClipboardData);
            }
        }

        protected override bool OnDataPasting()
        {
            // The paste is done here, and the caller is told false.
            Paste();

            return false;
        }

        #endregion

        #region Repository objects

        /// <summary>
        /// Returns false when there is no collection; otherwise returns the collection's own
        /// Refresh result.
        /// </summary>
        protected override bool RefreshInternal()
        {
            if (_variables == null)
                return false;
            bool b = _variables.Refresh();
            return b;
        }

        /// <summary>
        /// Creates a new variable for the tree's add request. It refuses for report styles, the
        /// report-view page, a collection without Add permission, or a failed id -2 check; only
        /// that last case tells the user why. parent is always left null, and itemData is the node
        /// added for the new variable.
        /// </summary>
        protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;

            if (_variables.Parent.Parent.Type == ReportType.ReportStyle)
                return false;

            if (Equals(_variables.Parent.EngineID.Page, ObjectModel.bridaLor.Engine.PageID.ReportView))
                return false;
            
            if (_variables == null || (_variables.Permission & CollectionPermissionAccess.Add) != CollectionPermissionAccess.Add)
                return false;

            if (!this.GetItemEnableStatus(-2))
            {
                Document.ApplicationContext.Messages.Information(Strings.UtilityPane_NotCheckedOutReport_Adding);
                return false;
            }

            // The new variable gets a generated name and the same Deleted and ShowVariableSettings
            // wiring as the children built in OnBranchOpening.
            IReportVariable variable = _variables.Add(VariablesUtils.GetNewVariableName());
            variable.Deleted += new EventHandler<EventArgs>(OnVariableDeleted);
            ReportVariable varObj = new ReportVariable(this, variable);
            varObj.ShowVariableSettings += new EventHandler<EventArgs>(RepoVarShowVariableSettings);
            itemData = AddChild(varObj);
            return true;
        }

        #endregion

        #region Events

        protected override void UnsubscribeEvents()
        {
        }

        protected override void UnsubscribeEventsForChild(PaneObjectBase child)
        {
            // Undoes the Deleted subscription made when the child was created; other child types
            // are left alone.
            if (child is ReportVariable)
                ((IReportVariable)((ReportVariable)child).Object).Deleted -= OnVariableDeleted;
        }

        /// <summary>
        /// The sender is the deleted variable, and the child wrapping it is removed.
        /// </summary>
        internal void OnVariableDeleted(object sender, EventArgs e)
        {
            RemoveChildByInternalObject(sender as IReportVariable);
        }

        #endregion

        #region Context menu and toolbar command implementation

        /// <summary>
        /// The menu is built once and cached in _contextMenuItems, but enabled states are
        /// recomputed on every read so they follow the current collection, permissions and checkout
        /// state.
        /// </summary>
        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder mBuilder = new MenuBuilder();
                    _contextMenuItems = mBuilder.CreateContainer();
                    {
                        mBuilder.BeginSubMenu(Strings.MI_New);
                        mBuilder.AddItem(
                              Strings.MI_DP_Variables_NewReportVariable
                            , ListViewCommands.IDM_NEW
                            , Images.NewObject
                            , GetNewItemShortcut()
                        );
                        mBuilder.EndSubMenu();
                        mBuilder.AddSeparator();
                        mBuilder.AddItem(Strings.MI_ManageValuesForUsers, CommandIndexes.ManageVariablesUsers);
                        mBuilder.AddItem(Strings.MI_ManageValuesForVariables, CommandIndexes.ManageVariables);
                        mBuilder.AddItem(Strings.MI_ClearAllV, CommandIndexes.Cut);
                        mBuilder.AddSeparator();
                        mBuilder.AddItem(Strings.MI_Copy, ListViewCommands.IDM_COPY, Images.Copy, Keys.C | Keys.Control);
                        mBuilder.AddItem(Strings.MI_Paste, ListViewCommands.IDM_PASTE, Images.Paste, Keys.V | Keys.Control);
                        mBuilder.AddSeparator();
                        mBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
                    }
                }
                // The three value-management items need the definition-view page and at least one
                // variable that is either not a system variable or a system user variable. For
                // example, a collection holding only plain system variables disables all three.
                bool originalVarsHaveNotSysVars = _variables != null && 
                    Equals(_variables.Parent.EngineID.Page, ObjectModel.bridaLor.Engine.PageID.DefinitionView) && 
                    _variables.Where(o => o.IsSystemUserVariable || !o.IsSystemVariable).FirstOrDefault() != null;
                GetContextMenuItem(CommandIndexes.ManageVariablesUsers).Enabled = originalVarsHaveNotSysVars;
                GetContextMenuItem(CommandIndexes.ManageVariables).Enabled = originalVarsHaveNotSysVars;
                GetContextMenuItem(CommandIndexes.Cut).Enabled = originalVarsHaveNotSysVars;
                // Matches the IDM_NEW branch of GetItemEnableStatus, except that the null-report
                // check is absent.
                GetContextMenuItem(ListViewCommands.IDM_NEW).Enabled = Can(CollectionPermissionAccess.Add) && GetReportIsCheckedOutByMe() && !GetIsReportStyle() && !GetIsReportView();
                GetContextMenuItem(ListViewCommands.IDM_COPY).Enabled = CanCopy;
                GetContextMenuItem(ListViewCommands.IDM_PASTE).Enabled = CanPaste;
                
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected internal override bool CanCopy
        {
            get
            {
                // Copying needs Read permission and at least one user variable in the collection.
                return Can(CollectionPermissionAccess.Read) && _variables.ContainsUserVariable;
            }
        }

        protected internal override bool CanPaste
        {
            get
            {
                // Pasting needs Add permission, Variable-format data available to the copy-paste
                // manager, a report checked out by the current user, and neither a report style
                // nor the report-view page.
                return Can(CollectionPermissionAccess.Add) && _copyPasteManager.CanPaste(PanesDataFormats.Variable) && GetReportIsCheckedOutByMe() && !GetIsReportStyle() && !GetIsReportView();
            }
        }

        /// <summary>
        /// Expects a non-null collection with a parent.
        /// </summary>
        private bool GetIsReportView()
        {
            return Equals(_variables.Parent.EngineID.Page, ObjectModel.bridaLor.Engine.PageID.ReportView);
        }

        /// <summary>
        /// Expects GetReport to return a report, as GetItemEnableStatus checks before using it.
        /// </summary>
        private bool GetIsReportStyle()
        {
            return GetReport().Type == ReportType.ReportStyle;
        }

        private bool GetReportIsCheckedOutByMe()
        {
            return GetReport().CheckStatus == CheckStatus.CheckedOutByMe;
        }

        /// <summary>
        /// The toolbar is built once and cached; only the New button is registered in _tsItems, so
        /// each read re-enables it through UpdateToolStripItems before FixCopyPasteToolbar runs.
        /// </summary>
        protected override IEnumerator ToolbarItems
        {
            get
            {
                if (_toolbarItems == null)
                {
                    ToolbarBuilder tlbBuilder = new ToolbarBuilder();
                    _toolbarItems = tlbBuilder.CreateContainer();
                    {
                        ToolStripButton newToolStripButton = tlbBuilder.AddButton(
                              ListViewCommands.IDM_NEW
                            , (int)Images.NewObject
                            , Strings.TI_DP_Variables_NewReportVariable
                        );
                        _tsItems.Add(new ToolStripItemToCommand(ListViewCommands.IDM_NEW, newToolStripButton));
                        tlbBuilder.AddSeparator();
                        ListViewCommands[] lvcArrayCopyPaste = new[] {
                            ListViewCommands.IDM_COPY,
                            ListViewCommands.IDM_PASTE
                        };
                        AddCopyPasteToToolbar(tlbBuilder, lvcArrayCopyPaste);
                        PaneObjectBase.AddDefaultToolbarItems(tlbBuilder, false);
                    }
                }
                UpdateToolStripItems();
                FixCopyPasteToolbar();
                return _toolbarItems.GetEnumerator();
            }
        }

        /// <summary>
        /// Returns false for every id when there is no report. The id branches other than copy and
        /// paste share the New rule: Add permission, checked out by the current user, not a report
        /// style and not the report-view page. Any other id gives false.
        /// </summary>
        protected override bool GetItemEnableStatus(int id)
        {
            if (GetReport() == null)
                return false;
            
            if (id == (int)ListViewCommands.IDM_NEW)
                return Can(CollectionPermissionAccess.Add) && GetReportIsCheckedOutByMe() && !GetIsReportStyle() && !GetIsReportView();
            else if (id == 2)
                return Can(CollectionPermissionAccess.Add) && GetReportIsCheckedOutByMe() && !GetIsReportStyle() && !GetIsReportView();
            else if (id == 11)
                return Can(CollectionPermissionAccess.Add) && GetReportIsCheckedOutByMe() && !GetIsReportStyle() && !GetIsReportView();
            else if (id == (int)ListViewCommands.IDM_PASTE)
                return Can(CollectionPermissionAccess.Add) && _copyPasteManager.CanPaste(PanesDataFormats.Variable) && GetReportIsCheckedOutByMe() && !GetIsReportStyle() && !GetIsReportView();
            else if (id == (int)ListViewCommands.IDM_COPY)
                return Can(CollectionPermissionAccess.Read) && _variables.ContainsUserVariable;
            else
                return false;
        }

        /// <summary>
        /// Flag test that requires every requested bit. For example, with Permission = Read | Add
        /// and opa = Add, the masked value equals Add, so the result is true; a null collection
        /// gives false.
        /// </summary>
        private bool Can(CollectionPermissionAccess opa)
        {
            return _variables != null && (_variables.Permission & opa) == opa;
        }

        /// <summary>
        /// The report is the collection's grandparent; null when either the collection or its
        /// parent is missing.
        /// </summary>
        private IReportBase GetReport()
        {
            if (_variables != null && _variables.Parent != null)
                return _variables.Parent.Parent;
            return null;
        }

        #endregion Context menu and toolbar command implementation
    }

    #endregion public class ReportVariables
}
