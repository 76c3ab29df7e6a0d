/*
 * Modal editor for an ActionsList, laid out as three stacked lists: actions (type, condition,
 * mode), then the settings and then the parameters of the current action. Each list is a
 * ListViewTree view over a ListDocTree document whose rows carry the model object in UserData.
 * Edits come back through EventCallbackWrapper callbacks and are written straight into that
 * IAction or IActionParameter, after which the affected lists are rebuilt and error marks are
 * refreshed. The field _currentAction links the lists: selecting another action row swaps it and
 * rebuilds the settings and parameters lists. With lazy buttons on, OnShown and InsertAction add
 * placeholder "add" rows (a LazyUserAction and LazyUserParameter entries) that OnClosing strips
 * again, so insert positions and move limits are offset by one. Splitter positions, column widths
 * and the formula dialog's geometry are kept under a per-user registry key through the nested
 * Registry helper.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections.ObjectModel;

using Microsoft.Win32;
using QuateTo.Controls;
using QuateTo.Tools;
using QuaneRa.Executor;
using EltaNor.Common;
using EltaNor.Controls;
using ZalneZa.Common.UserInterface.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.FormulaEditor;
using EltaNor.ObjectModel.bridaLor;
using QuaneRaControls;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseObjectModel;
using EltaNor.OlapObjectModel;
using EvroLix.ObjectModel;
using EvroLix.Forms;
using EvroLix.SpreadsheetDialogs.Common;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// The form edits the ActionsList passed to the constructor in place; it never works on a copy.
	/// Cancel does not undo edits: it clears IsModified and, for a list that started empty, removes
	/// the action that OnShown seeded.
	/// </summary>
	public class ActionDefinitionForm : Form
	{
		/// <summary>
		/// Container that owns the context menu, so Dispose(true) releases the menu together with
		/// the form.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// One context menu shared by all three lists; each Initialize*LV assigns it as the view's
		/// ContextMenuStrip.
		/// </summary>
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem menuItemMoveUp;
		private ToolStripMenuItem menuItemMoveDown;
		private ToolStripMenuItem menuItemAddNew;
		private ToolStripMenuItem menuItemDelete;
		/// <summary>
		/// The copy and paste formula items are shown only while the selected cell holds a formula
		/// (see contextMenuStrip_Opened); their commands also run from Ctrl+C and Ctrl+V.
		/// </summary>
		private ToolStripMenuItem menuItemCopyFormula;
		private ToolStripMenuItem menuItemPasteFormula;
		private ToolStripSeparator toolStripSeparator1;
		
		/// <summary>
		/// Disposes the designer container only on the Dispose() path, not when called with
		/// disposing false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style setup of the context menu only; texts and images come from the form's
		/// resources and InitializeToolbar. ItemClicked reuses toolbar_Click, which dispatches on
		/// each item's Tag, so an item without a Tag, such as the separator, does nothing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ActionDefinitionForm));
			this.contextMenuStrip = new ContextMenuStrip(this.components);
			this.menuItemCopyFormula = new ToolStripMenuItem();
			this.menuItemPasteFormula = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.menuItemAddNew = new ToolStripMenuItem();
			this.menuItemDelete = new ToolStripMenuItem();
			this.menuItemMoveUp = new ToolStripMenuItem();
			this.menuItemMoveDown = new ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.menuItemCopyFormula,
            this.menuItemPasteFormula,
            this.toolStripSeparator1,
            this.menuItemAddNew,
            this.menuItemDelete,
            this.menuItemMoveUp,
            this.menuItemMoveDown});
			this.contextMenuStrip.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
			this.contextMenuStrip.Opened += new EventHandler(contextMenuStrip_Opened);
			this.contextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(toolbar_Click);
			// 
			// menuItemCopyFormula
			// 
			this.menuItemCopyFormula.Name = "menuItemCopyFormula";
			resources.ApplyResources(this.menuItemCopyFormula, "menuItemCopyFormula");
			// 
			// menuItemPasteFormula
			// 
			this.menuItemPasteFormula.Name = "menuItemPasteFormula";
			resources.ApplyResources(this.menuItemPasteFormula, "menuItemPasteFormula");
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// menuItemAddNew
			// 
			this.menuItemAddNew.Name = "menuItemAddNew";
			resources.ApplyResources(this.menuItemAddNew, "menuItemAddNew");
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Name = "menuItemDelete";
			resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
			// 
			// menuItemMoveUp
			// 
			this.menuItemMoveUp.Name = "menuItemMoveUp";
			resources.ApplyResources(this.menuItemMoveUp, "menuItemMoveUp");
			// 
			// menuItemMoveDown
			// 
			this.menuItemMoveDown.Name = "menuItemMoveDown";
			resources.ApplyResources(this.menuItemMoveDown, "menuItemMoveDown");			
			// 
			// ActionDefinitionForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "ActionDefinitionForm";
			this.Activated += new EventHandler(ActionDefinitionForm_Activated);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Editor types for the three data columns of a regular action row, built in
		/// InitializeActionsLV and passed to AddChild by AddActionLV.
		/// </summary>
		private List<ColumnType> _actionsLVItemTypes;
		/// <summary>
		/// Mode entries for every mode the compat helper reports; action rows get their own per-row
		/// mode list from UpdateActionModes.
		/// </summary>
		private List<ComboBoxData> _actionsLVModeItems;
		/// <summary>
		/// Type combo entries in GetAvailableTypes order, shared by every regular action row
		/// through SetComboItems.
		/// </summary>
		private List<ComboBoxData> _actionsLVTypeItems;
        // ======================================= GUI objects =======================================
		private ListViewTree _lvtActions;
		private ListDocTree _ldtActions;
		private ListViewTree _lvtSettings;
		private ListDocTree _ldtSettings;
		private ListViewTree _lvtParameters;
		private ListDocTree _ldtParameters;
        
		/// <summary>
		/// Built by ToolbarBuilder; its Items are addressed by position, which GetButtonIndex maps
		/// from command values.
		/// </summary>
		private ToolStrip _toolbar;
		/// <summary>
		/// Hosts the three lists and their headers, stacked by docking, so the add order in
		/// InitializeControls fixes the vertical order.
		/// </summary>
		private Panel _panel;

		private Label _labelMenuDivider;
		private Label _labelButtonsDivider;
		private Label _labelSettingsPadding;
		private Label _labelParametersPadding;

		/// <summary>
		/// Their SplitPosition is written to the registry on Ok and Cancel; the starting heights
		/// are read back as list heights in InitializeActionsLV and InitializeSettingsLV.
		/// </summary>
		private Splitter _splitActionsSettings;
		private Splitter _splitSettingsParameters;

		private Button _btnOk;
		private Button _btnCancel;
		private Button _btnHelp;

		/// <summary>
		/// Icon-and-caption headers above each list.
		/// </summary>
		private ImageText _imgtxtActions;
		private ImageText _imgtxtSettings;
		private ImageText _imgtxtParameters;

        /// <summary>
        /// Icon of each list; the actions and settings icons also become the image of the Add
        /// toolbar button while that list is active.
        /// </summary>
        Images _imgActionsIcon;
        Images _imgSettingsIcon;
        Images _imgParametersIcon;
		// ======================================= GUI objects =======================================

		private EngineContextID _engine;
		/// <summary>
		/// The same list object the caller passed in and reads back through Actions.
		/// </summary>
		private ActionsList _actionsList;
        /// <summary>
        /// Action whose settings and parameters are shown; null until OnShown picks the first
        /// action, and it can be the LazyUserAction placeholder when that row is selected.
        /// </summary>
        private IAction _currentAction;
        private IApplicationConnection _appConnection;
		/// <summary>
		/// True by default and turned off only by a stored UseLazyButtons of 0. While true, each
		/// list may end in a placeholder "add" row, which shifts insert positions and Down limits
		/// by one.
		/// </summary>
		private bool _useLazyButtons;
		/// <summary>
		/// Set by OnShown when the list was empty and a default action had to be added, so that
		/// Cancel can remove it again.
		/// </summary>
		private bool _newForm;
		/// <summary>
		/// Re-entrancy guard for the parameter value dialog in
		/// ParametersLV_OnButtonSubControlClick.
		/// </summary>
		private bool _inDblClick;
        
		// Flag controlling necessity of changing caption depending on whether the action being adding or editing
		private bool _captionAsNewAction = false;
		/// <summary>
		/// Consulted only when the list already has actions; an empty list always gets the "new"
		/// caption in OnShown.
		/// </summary>
		public bool CaptionAsNewAction
		{
			get { return _captionAsNewAction; }
			set { _captionAsNewAction = value; }
		}
		/// <summary>
		/// The same list instance passed to the constructor, with placeholders already removed once
		/// the form has closed.
		/// </summary>
		public ActionsList Actions
		{
			get { return _actionsList; }
		}

		/// <summary>
		/// Linear search of all action rows for the one whose UserData is the current action,
		/// compared by reference; null if none. ActionsLV_OnNodeEdited throws when this returns
		/// null after a type change.
		/// </summary>
		private ITreeNodeExt2 CurrentNodeAction
		{ 
			get
			{
				if (_currentAction == null)
					return null;

				foreach (ITreeNodeExt2 node in _ldtActions.RootNode.GetChilds(true))
				{
					IAction action = node.UserData as IAction;
					if(action!=null && action == _currentAction)
						return node;
				}
				return null;
			} 
		}

		/// <summary>
		/// Which list has focus. Assigning through ActiveListView refreshes the toolbar only when
		/// the value changes; OnShown writes the field directly and so skips that refresh.
		/// </summary>
		private LVType _activeListView;
		private LVType ActiveListView
		{
			get { return _activeListView; }
			set
			{
				if(_activeListView!=value)
				{
					_activeListView = value;
					UpdateToolbar();
				}
			}
		}

		/// <summary>
		/// Layout constants in pixels: 8 at the form's side edges, 10 between stacked controls, 70
		/// as the smallest height for splitter-controlled lists and the parameters list.
		/// </summary>
		private static int PaddingFormSize { get { return 8; } }
		private static int PaddingControlHeight { get { return 10; } }
		private static int ListViewMinSize { get { return 70; } }

		/// <summary>
		/// Column 0 of every view is a hidden tree column, so the data column count is ChildCount
		/// minus one; for the actions view that is 3 (Type, Condition, Mode).
		/// </summary>
		private int ActionsLVColCount { get { return _lvtActions.Columns.ChildCount - 1; } }
		private int SettingsLVColCount { get { return _lvtSettings.Columns.ChildCount - 1; } }
		private int ParametersLVColCount { get { return _lvtParameters.Columns.ChildCount - 1; } }

		/// <summary>
		/// Clipboard format used for whole-action copy and paste; formulas travel as plain text
		/// instead.
		/// </summary>
		private DataFormats.Format ASActionClipboardFormat = DataFormats.GetFormat("ASAction");

		/// <summary>
		/// Order matters: InitializeComponent creates the context menu that InitializeToolbar tags
		/// and the Initialize*LV methods attach, and InitializeTypeCombo reads the actions column
		/// count, so it runs after the views exist. Rows are not filled here; OnShown does that
		/// once the form is visible.
		/// </summary>
		public ActionDefinitionForm(IApplicationConnection appConnection, EngineContextID engine, ActionsList actionsList)
		{
			_actionsList = actionsList;
			_appConnection = appConnection;
			_useLazyButtons = true;
			_newForm = false;
			_inDblClick = false;
			_imgActionsIcon = Images.ASAction;
			_imgSettingsIcon = Images.ASProperty;
			_imgParametersIcon = Images.ASProperty;
			_engine = engine;

			this.InitializeComponent();
			
			this.SuspendLayout();
			InitializeToolbar();
			InitializeControls();
			this.ResumeLayout();
			this.PerformLayout();
						
			InitializeModeCombo();
			InitializeTypeCombo();
			
			// Only UseLazyButtons is read here; splitter and column values are read while the
			// controls are built.
			LoadFormCharacteristics();

            FormsManager formsManager = new FormsManager(this, appConnection.Parent.ApplicationInfo.RegistryRoot + appConnection.Parent.ApplicationInfo.ShortVersion);
		}

		/// <summary>
		/// Registry.Load writes the current value back and returns false when the key is missing,
		/// so a first run stores 1 and keeps lazy buttons on; any stored non-zero value means on, 0
		/// means off.
		/// </summary>
		private void LoadFormCharacteristics()
		{
			int useLazy = _useLazyButtons ? 1 : 0;
			if (Registry.Load(Registry.Text.UseLazyUserButtonsText, ref useLazy))
				_useLazyButtons = useLazy == 0 ? false : true;
		}

		/// <summary>
		/// Runs from both Ok and Cancel. Column keys are the shared "ColWidth" prefix plus each
		/// column's enum name, so the three lists still write distinct keys.
		/// </summary>
		private void SaveFormCharacteristics()
		{
			Registry.Write(Registry.Text.SplitterActions, _splitActionsSettings.SplitPosition);
			Registry.Write(Registry.Text.SplitterSettings, _splitSettingsParameters.SplitPosition);
			SaveLVColWidth(_lvtActions, Registry.Text.ActionsCol);
			SaveLVColWidth(_lvtSettings, Registry.Text.SettingsCol);
			SaveLVColWidth(_lvtParameters, Registry.Text.ParametersCol);
		}

		#region Main buttons
		/// <summary>
		/// Owned by the application's main window so the dialog stays above it.
		/// </summary>
		public DialogResult ShowModal()
		{
            return ShowDialog(_appConnection.Parent.MainWindow);
		}

		/// <summary>
		/// WinForms sets the form's DialogResult from the button's DialogResult before raising
		/// Click, so resetting it to None here keeps the form open. UpdateErrorsInfo(false) checks
		/// every action, including the settings and parameters of non-current actions, and any mark
		/// it adds blocks Ok.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			if (UpdateErrorsInfo(false))
			{
				this.DialogResult = DialogResult.None; //allow Ok only when all errors are resolved.
				return;
			}
			this.DialogResult = DialogResult.OK;
			SaveFormCharacteristics();
		}

		/// <summary>
		/// The button's own DialogResult closes the form; this handler only clears the modified
		/// flag and, for a list that OnShown seeded, removes the action at index 0, where the
		/// seeded default was placed.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			_actionsList.IsModified = false;
			if (_newForm)
			{
				if (_actionsList.Count >= 1)
				{
					ReadOnlyCollection<IAction> actions = _actionsList.GetActions();
					_actionsList.RemoveAction(actions[0]);
				}
			}
			SaveFormCharacteristics();
		}

		/// <summary>
		/// Opens the help topic for this dialog through the application's help service.
		/// </summary>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			_appConnection.Parent.ApplicationHelp.Open(HelpIDs.HID_ADAPTUI_JUMPDLG);
		}
		#endregion

		#region LV common methods
		/// <summary>
		/// Shared by all three views; resetting to Undefined means Add has no target until another
		/// list's Enter fires.
		/// </summary>
		private void LV_Leave(object sender, EventArgs e) 
		{
			ActiveListView = LVType.Undefined; 
		}
		#endregion

		#region ActionsLV methods
		/// <summary>
		/// Double-click is routed to the same handler as the cell's button, with the clicked
		/// column, so double-clicking the Condition cell opens the formula dialog.
		/// </summary>
		private void ActionsLV_OnNodeDoubleClicked(object sender, ListControlEventArgs e)
		{
			if (e.Node.UserData != null)
				ActionsLV_OnButtonSubControlClick(null, new ActionEventArgs(e.Node, (e as ListControlTreeEventArgs).CurrentColumnID));
		}

		/// <summary>
		/// Shift+Enter has its default handling turned off so the list does not apply its built-in
		/// action for that key.
		/// </summary>
		private void ActionsLV_NodeSpecialKeyDown(object sender, ListControlSpecialKeyDownEventArgs e)
		{
			//если нажали Key.Enter + Key.Shift
			if(e.Key == Keys.Return && ModifierKeys == Keys.Shift)
			{
				e.DefaultAction = false;
			}
		}

		/// <summary>
		/// Entering the actions view makes it the Add/Delete target and refreshes the toolbar.
		/// </summary>
		private void ActionsLV_Enter(object sender, EventArgs e)
		{
			ActiveListView = LVType.Actions;
		}
		#endregion

		#region SettingsLV methods
		/// <summary>
		/// Same routing as in the actions list: a double-click acts like pressing the button of the
		/// clicked settings cell.
		/// </summary>
		private void SettingsLV_OnNodeDoubleClicked(object sender, ListControlEventArgs e)
		{
			if (e.Node.UserData != null)
				SettingsLV_OnButtonSubControlClick(null, new ActionEventArgs(e.Node, (e as ListControlTreeEventArgs).CurrentColumnID));
		}

		/// <summary>
		/// Same Shift+Enter suppression as in the actions list.
		/// </summary>
		private void SettingsLV_NodeSpecialKeyDown(object sender, ListControlSpecialKeyDownEventArgs e)
		{
			//если нажали Key.Enter + Key.Shift
			if(e.Key == Keys.Return && ModifierKeys == Keys.Shift)
			{
				e.DefaultAction = false;
			}
		}

		/// <summary>
		/// On focus with nothing selected, the first visible row's Name cell is selected so
		/// keyboard commands and SelectedNode have a target.
		/// </summary>
		private void SettingsLV_Enter(object sender, EventArgs e)
		{
			ActiveListView = LVType.Settings;
			if (_ldtSettings.GetSelection().Count < 1 && _ldtSettings.Count > 0)
				_ldtSettings.SelectNode(_ldtSettings.GetFirstVisibleNode(false).ID, true, (int)LVColumns.SettingName);
		}
		#endregion

		#region ParametersLV methods
		/// <summary>
		/// A double-click on a parameter cell behaves like that cell's button.
		/// </summary>
		private void ParametersLV_OnNodeDoubleClicked(object sender, ListControlEventArgs e)
		{
			if (e.Node.UserData != null)
				ParametersLV_OnButtonSubControlClick(null, new ActionEventArgs(e.Node, (e as ListControlTreeEventArgs).CurrentColumnID));
		}
		
		/// <summary>
		/// Same Shift+Enter suppression as in the other lists.
		/// </summary>
		private void ParametersLV_NodeSpecialKeyDown(object sender, ListControlSpecialKeyDownEventArgs e)
		{
			//если нажали Key.Enter + Key.Shift
			if(e.Key == Keys.Return && ModifierKeys == Keys.Shift)
			{
				e.DefaultAction = false;
			}
		}

		/// <summary>
		/// Like the settings list, a focused parameters list with no selection selects the first
		/// visible row's Name cell.
		/// </summary>
		private void ParametersLV_Enter(object sender, EventArgs e)
		{
			ActiveListView = LVType.Parameters;
			if (_ldtParameters.GetSelection().Count < 1 && _ldtParameters.Count > 0)
				_ldtParameters.SelectNode(_ldtParameters.GetFirstVisibleNode(false).ID, true, (int)LVColumns.ParameterName);
		}
		#endregion

		#region Copy,Paste
		/// <summary>
		/// Picks the list by ContainsFocus, not by _activeListView, and returns the first selected
		/// node of that list; null when no list has focus or nothing is selected.
		/// </summary>
		private ITreeNodeExt2 SelectedNode
		{
		    get
		    {
			    ITreeNodeCollection selection = null;
			    if(_lvtActions.ContainsFocus)
				    selection = _ldtActions.GetSelection();
			    else if(_lvtSettings.ContainsFocus)
				    selection = _ldtSettings.GetSelection();
			    else if(_lvtParameters.ContainsFocus)
				    selection = _ldtParameters.GetSelection();
	    					
			    if(selection!=null && selection.Count>0)
				    return selection[0] as ITreeNodeExt2;
	    		
			    return null;
		    }
		}
		/// <summary>
		/// First selected column id of the node as LVColumns; Undefined for a null node or no
		/// selected column.
		/// </summary>
		private static LVColumns SelectedColumn(ITreeNodeExt2 node)
		{
			if(node!=null && node.SelectedColumns!=null && node.SelectedColumns.Count>0)
				return (LVColumns)node.SelectedColumns[0];
			else
				return LVColumns.Undefined;
		}

		/// <summary>
		/// Getter and setter follow one rule: a formula is reachable only in a settings Value cell
		/// or parameters Value cell whose row holds an IFormulaParameter, or in the Condition cell
		/// of a non-placeholder action. Everywhere else get returns null and set does nothing, and
		/// the context menu and F2 handling use that null to hide or skip formula commands.
		/// </summary>
		private string CurrentlySelectedFormula
		{
		    get
		    {
			    ITreeNodeExt2 node = SelectedNode;
			    if(node == null)
				    return null;
    			
			    IFormulaParameter parm = node.UserData as IFormulaParameter;

			    if (parm != null)
			    {
				    LVColumns column = SelectedColumn(node);
				    if(column!=LVColumns.Undefined)
				    {
					    // && binds tighter than ||, so this reads as (Settings and SettingValue)
					    // or (Parameters and ParameterValue).
					    if(_activeListView==LVType.Settings && column == LVColumns.SettingValue ||
						    _activeListView==LVType.Parameters && column == LVColumns.ParameterValue)
					    {
						    return parm.Formula;
					    }
				    }
			    }
			    else if(_lvtActions.ContainsFocus && _currentAction.Type!=ActionTypes.LazyUser)
			    {
				    // Action rows carry an IAction rather than an IFormulaParameter, so they reach
				    // this branch; only the Condition column counts as a formula there.
				    if (SelectedColumn(SelectedNode) == LVColumns.ActionCondition)
					    return (_currentAction.Condition);
			    }
			    return null;
		    }
		    set 
		    	{
			    ITreeNodeExt2 node = SelectedNode;
			    if(node == null)
				    return;
			    IFormulaParameter parm = node.UserData as IFormulaParameter;
			    if (parm != null)
			    {
				    LVColumns column = SelectedColumn(node);
				    if(column!=LVColumns.Undefined)
				    {
					    if(_activeListView==LVType.Settings && column == LVColumns.SettingValue ||
						    _activeListView==LVType.Parameters && column == LVColumns.ParameterValue)
					    {
						    parm.Formula = value;
						    // The cell text is refreshed from parm.Formula after assignment, so it
						    // shows what the parameter actually stored.
						    node.SetColumnText((int)column, parm.Formula);
					    }
				    }
			    }
			    else if(_lvtActions.ContainsFocus && _currentAction.Type!=ActionTypes.LazyUser)
			    {
				    // Same Condition-only rule as the getter; the row text is refreshed from the
				    // stored condition.
				    if (SelectedColumn(node) == LVColumns.ActionCondition)
				    {
					    _currentAction.Condition = value;
					    node.SetColumnText((int)LVColumns.ActionCondition, _currentAction.Condition);
				    }
			    }
		    }
		}		
		
		/// <summary>
		/// Copy, Paste and their separator share one visibility flag: shown only when the selected
		/// cell holds a formula.
		/// </summary>
		private void contextMenuStrip_Opened(object sender, EventArgs e)
		{
			menuItemCopyFormula.Visible = menuItemPasteFormula.Visible = toolStripSeparator1.Visible = CurrentlySelectedFormula != null;

			if(menuItemPasteFormula.Visible)
			{
				IDataObject dataObj = Clipboard.GetDataObject();
				if(dataObj.GetDataPresent(DataFormats.Text))
				{
					string text = (string)dataObj.GetData(DataFormats.Text);
					// Paste is enabled only for clipboard text that starts with "=", so "=A1*2"
					// enables it and "A1*2" does not.
					menuItemPasteFormula.Enabled = text.StartsWith("=");
				}
				else
				{
					menuItemPasteFormula.Enabled = false;
				}
			}
		}

		#endregion
		
		#region Toolbar
		/// <summary>
		/// Serves the toolbar and the context menu alike; the Tag holds the ActionMenuCommands
		/// value, and items without one are ignored.
		/// </summary>
		private void toolbar_Click(object sender, ToolStripItemClickedEventArgs e)
		{
			if(e.ClickedItem.Tag!=null)
				RunActionMenuCommand((ActionMenuCommands)e.ClickedItem.Tag);
		}

        /// <summary>
        /// Values 2 and 3 are not defined. The first six commands have toolbar buttons whose
        /// positions GetButtonIndex returns; CopyFormula and PasteFormula exist only in the context
        /// menu and the Ctrl+C/Ctrl+V shortcuts.
        /// </summary>
        enum ActionMenuCommands
		    { 
			    Undefined = 0,
			    AddNewItem = 1, 
			    Delete = 4, 
			    Up = 5,
			    Down = 6,
			    CopyAction = 7,
			    PasteAction = 8,
    			
			    // Copy / paste formula
			    CopyFormula = 9,
			    PasteFormula = 10
		    }

        /// <summary>
        /// Falls back to the "select" caption when Action.GetTypeString has no text for the type.
        /// </summary>
        public static string GetTypeString(ActionTypes type)
        {
            string result;

            result = Action.GetTypeString(type);

            if (result == null)
                result = Resources.Strings.ACTIONS_COMBO_SELECT;

			return result;
		}
        
        /// <summary>
        /// Single dispatcher for toolbar, context menu and keyboard shortcuts. Add picks its target
        /// list from _activeListView, while Delete and Up/Down check which view ContainsFocus.
        /// Every branch that breaks out of the switch ends in UpdateToolbar; early returns skip it.
        /// </summary>
        private void RunActionMenuCommand(ActionMenuCommands command)
        {
            switch (command)
            {
                case ActionMenuCommands.AddNewItem:
                    {
                        switch (_activeListView)
                        {
                            case LVType.Actions:
                                {
                                    // The new action gets the compat helper's default type, and
                                    // AddAction inserts it before the placeholder row.
                                    IAction newAction = _actionsList.CreateAction(_actionsList.CompatHelper.DefaultType);
                                    AddAction(newAction);
                                }
                                break;

                            case LVType.Settings:
                                {
                                    // A setting is added only when the action allows optional
                                    // settings. AddSetting returns null for SetParameters actions,
                                    // and SelectNode ignores null, so nothing is selected in that
                                    // case.
                                    if (_currentAction != null)
                                    {
                                        if (_currentAction.AllowOptSettings)
                                        {
                                            IActionParameter setting = ActionParameter.CreateParameter(ParameterTypes.Optional, _currentAction);
                                            ITreeNode nodeView = AddSetting(setting);
                                            SelectNode(nodeView, (int)LVColumns.SettingName);
                                        }
                                    }
                                }
                                break;

                            case LVType.Parameters:
                                {
                                    if (_currentAction != null)
                                    {
                                        if (_currentAction.AllowParameters)
                                        {
                                            // Parameters are always created with the Optional
                                            // type, as in the placeholder path of
                                            // ParametersLV_OnButtonSubControlClick.
                                            IActionParameter parameter = ActionParameter.CreateParameter(ParameterTypes.Optional, _currentAction);
                                            ITreeNode nodeView = AddParameter(parameter);
                                            SelectNode(nodeView, (int)LVColumns.ParameterName);
                                        }
                                    }
                                }
                                break;

                            // With no active list, Add does nothing and the toolbar is not
                            // refreshed.
                            default:
                                return;
                        }
                    }
                    break;

                case ActionMenuCommands.Delete:
                    {
                        // Deletes only the first selected row of whichever list has focus.
                        if (_lvtActions.ContainsFocus)
                        {
                            ITreeNodeCollection selection = _ldtActions.GetSelection();
                            if (selection != null && selection.Count > 0)
                            {
                                ITreeNodeExt2 node = selection[0] as ITreeNodeExt2;
                                // The placeholder action row is never deleted.
                                if (node != null && node.UserData is LazyUserAction)
                                    return;

                                RemoveAction(node);
                            }
                        }
                        else if (_lvtSettings.ContainsFocus)
                        {
                            if (_currentAction == null)
                                return;
                            ITreeNodeCollection selection = _ldtSettings.GetSelection();
                            if (selection.Count != 0)
                            {
                                ITreeNodeExt2 node = selection[0] as ITreeNodeExt2;
                                // Required settings stay; only settings the action reports as not
                                // required are removed.
                                if (_currentAction.IsSettingRequired(node.UserData as IActionParameter) == false)
                                    RemoveSetting(node);
                            }
                        }
                        else if (_lvtParameters.ContainsFocus)
                        {
                            ITreeNodeCollection selection = _ldtParameters.GetSelection();
                            if (selection.Count != 0)
                            {
                                ITreeNodeExt2 node = selection[0] as ITreeNodeExt2;
                                RemoveParameter(node);
                            }
                        }
                    }
                    break;

                // A move removes the item from the model, shifts the row's Index by one and
                // reinserts the item at that new index, so model order follows view order. A row
                // at index 2 moved Up is removed, its Index set to 1 and reinserted at 1. The
                // bounds come from UpdateToolbar, which disables Up on the first row and Down on
                // the last real row.
                case ActionMenuCommands.Up:
                case ActionMenuCommands.Down:
                    {
                        if (_lvtActions.ContainsFocus)
                        {
                            ITreeNodeCollection selection = _lvtActions.UsedDocument.GetSelection();
                            if (selection.Count == 1)
                            {
                                ITreeNodeExt2 sel = selection[0] as ITreeNodeExt2;
                                if(sel.UserData is LazyUserAction)
                                    return;

                                // The placeholder action cannot be moved; its row stays last.
                                _actionsList.RemoveAction(sel.UserData as IAction);
                                if (command == ActionMenuCommands.Up)
                                    sel.Index--;
                                else
                                    sel.Index++;
                                _actionsList.InsertAction(sel.Index, sel.UserData as IAction);
                                _actionsList.IsModified = true;
                                _ldtActions.EnsureNodeVisible(sel.ID);
                            }
                        }
                        else if (_lvtParameters.ContainsFocus)
                        {
                            // Settings have no move branch; only actions and parameters can be
                            // reordered.
                            if (_currentAction == null)
                                return;
                            ITreeNodeCollection selection = _lvtParameters.UsedDocument.GetSelection();
                            if (selection.Count == 1)
                            {
                                ITreeNodeExt2 sel = selection[0] as ITreeNodeExt2;
                                _currentAction.RemoveParameter(sel.UserData as IActionParameter);
                                if (command == ActionMenuCommands.Up)
                                    sel.Index--;
                                else
                                    sel.Index++;
                                _currentAction.InsertParameter(sel.Index, sel.UserData as IActionParameter);
                                _currentAction.IsModified = true;
                                _ldtParameters.EnsureNodeVisible(sel.ID);
                            }
                        }
                    }
                    break;

                // Serializes the current action into an XML root element. For a Jump whose target
                // is a report and that report equals its own source report, JumpItself=true is
                // added so that paste can point the copy at the destination's own source report.
                // The text goes on the clipboard as a UTF-8 stream under the private format.
                case ActionMenuCommands.CopyAction:
                    {
                        XmlBuilder builder = new XmlBuilder(XmlText.ActionClipboardRootElement);
                        _currentAction.WriteXml(builder);

                        Jump jumpAct = _currentAction as Jump;
                        if (jumpAct != null)
                        {
                            JumpTargetParameter jmp = _currentAction.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
                            if (jmp != null && jmp.ValidMember == ValidMembers.IReport)
                            {
                                if (jumpAct.Report == jumpAct.SourceReport)
                                    builder.AddElement<bool>(XmlText.JumpItself, true);
                            }
                        }

                        ActionClipboardObject obj = new ActionClipboardObject(builder.Result);
                        DataObject data_obj = new DataObject(ASActionClipboardFormat.Name, obj.ToStream());
                        Clipboard.SetDataObject(data_obj);
                    }
                    break;

                // Reads JumpItself from the root before moving into the action element. Types the
                // compat helper does not offer are refused with a warning. Otherwise the action is
                // inserted at the selected row's index, pushing that row down, or added before the
                // placeholder when nothing is selected.
                case ActionMenuCommands.PasteAction:
                    {
                        IDataObject dataObj = Clipboard.GetDataObject();
                        ActionClipboardObject obj = ActionClipboardObject.FromDataObject(dataObj, ASActionClipboardFormat.Name);
                        if (obj != null)
                        {
                            XmlLoader xl = new XmlLoader(obj.Xmlstr, true);
                            if (xl != null)
                            {
                                bool jumptheself = false;
                                xl.ReadElement<bool>(XmlText.JumpItself, out jumptheself);
                                if (xl.SelectElement(Action.XmlText.This))
                                {
                                    IAction aks = Action.Deserialize(_actionsList, xl);
                                    // Pasting between lists whose compat helpers offer different
                                    // types can fail here even though the XML itself read
                                    // correctly.
                                    if(!_actionsList.CompatHelper.GetAvailableTypes().Contains(aks.Type))
                                    {
                                        MessageBox.Show(Resources.Strings.UNSUPPORTED_ACTION_TYPE,
                                            Resources.Strings.UNABLE_TO_PASTE,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        // A jump copied as "jump to itself" targets the source
                                        // report of the pasted action, not the report it was
                                        // copied from.
                                        Jump jmp = aks as Jump;
                                        if (jmp != null)
                                        {
                                            if (jumptheself)
                                                jmp.Report = jmp.SourceReport;
                                        }

                                        ITreeNodeCollection selection = _ldtActions.GetSelection();
                                        if (selection!=null && selection.Count>0)
                                            InsertAction(selection[0].Index, aks, true);
                                        else
                                            AddAction(aks);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Puts the formula on the clipboard as plain text, which the context menu check
                // and PasteFormula read back.
                case ActionMenuCommands.CopyFormula:
                    {
                        string formula = CurrentlySelectedFormula;
                        if (formula != null)
                        {
                            Clipboard.Clear();
                            Clipboard.SetDataObject(formula);
                        }
                    }
                    break;
                // Unlike the menu item, which is enabled only for text starting with "=", this
                // path takes any clipboard text; the setter still ignores cells that hold no
                // formula.
                case ActionMenuCommands.PasteFormula:
                    {
                        IDataObject dataObj = Clipboard.GetDataObject();
                        if (dataObj.GetDataPresent(DataFormats.Text))
                        {
                            string formula = (string)dataObj.GetData(DataFormats.Text);
                            CurrentlySelectedFormula = formula;
                            UpdateErrorsInfo(); // Update node error state
                        }
                    }
                    break;
            }
            // Reflects new selection, list contents and clipboard state in the toolbar and menu.
            UpdateToolbar();
        }

		/// <summary>
		/// Must match the order of AddButton calls in InitializeToolbar; commands without a button
		/// return -1, so UpdateToolbar asks only for the six toolbar commands.
		/// </summary>
		static int GetButtonIndex(ActionMenuCommands button)
        {
            switch (button)
            {
                case ActionMenuCommands.AddNewItem:
                    return 0;
                
                case ActionMenuCommands.Delete:
                    return 1;
                
                case ActionMenuCommands.Up:
                    return 2;
                
                case ActionMenuCommands.Down:
                    return 3;
                    
                case ActionMenuCommands.CopyAction:
                    return 4;

                case ActionMenuCommands.PasteAction:
                    return 5;

				default:
                    return -1;
            }
        }
		#endregion
		
		#region onVision controls' events
		/// <summary>
		/// Fills the lists once the form is shown. An empty list first gets a default action, the
		/// "new" caption and _newForm. With lazy buttons, each action gets a placeholder setting
		/// and parameter where allowed and a LazyUserAction is appended; OnClosing removes all of
		/// these. Finally the first action becomes current and the actions list is built and
		/// selected.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			
            // NEW / DLG CAPTION
            if (_actionsList.Count == 0)
			{
                // Marking the list modified lets the caller see a change even if the user accepts
                // the seeded action unedited.
                this.Text = Resources.Strings.ACTIONS_FORM_CAPTION_NEW;
                _actionsList.AddAction(_actionsList.CreateAction(_actionsList.CompatHelper.DefaultType));
                _actionsList.IsModified = true;
                _newForm = true;
			}
			else
			{
				if (CaptionAsNewAction)
					this.Text = Resources.Strings.ACTIONS_FORM_CAPTION_NEW;
				else
					this.Text = Resources.Strings.ACTIONS_FORM_CAPTION_EDIT;
			}

            if (_useLazyButtons)
            {
                for (int i = 0; i < _actionsList.Count; ++i)
                {
                    IAction action = _actionsList.GetActions()[i];
                    // AddSetting is called through the Action class because that is where the
                    // method is exposed; AddParameter is on IAction.
                    if (action.AllowOptSettings)
                        ((Action)action).AddSetting(new LazyUserParameter(action, ParameterLocations.Setting));

                    if (action.AllowParameters)
                        action.AddParameter(new LazyUserParameter(action, ParameterLocations.Parameter));
                }
                // The placeholder action always goes last, after every real action.
                _actionsList.AddAction(new LazyUserAction(_appConnection, _actionsList));
            }

			// The list cannot be empty here, since an empty list received a default action above.
			IAction firstAction = _actionsList.GetActions()[0];
			_currentAction = firstAction;

			// On first show the document has no rows yet, so GetNextNode returns null and the else
			// path builds the list, then selects the first row's Condition cell.
			INode actionNode = _lvtActions.UsedDocument.RootNode.GetNextNode(true, true);
			if (actionNode != null)
			{
				_ldtActions.SelectNode(actionNode.ID, true, (int)LVColumns.ActionCondition);
				RecreateActionsLV();
			}
			else
			{
				RecreateActionsLV();
				
				actionNode = _lvtActions.UsedDocument.RootNode.GetNextNode(true, true);
				_ldtActions.SelectNode(actionNode.ID, true, (int)LVColumns.ActionCondition);
				return;
			}
			
			// Written to the field directly, so the toolbar is not refreshed by this assignment.
			_activeListView = LVType.Actions;
		}

		/// <summary>
		/// Undoes the placeholders added by OnShown and InsertAction before the caller reads the
		/// list: the LazyUserAction, each action's LazyUser setting and a trailing LazyUser
		/// parameter. An Ok blocked by errors leaves DialogResult None, so the form stays open and
		/// this does not run.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			if (_useLazyButtons)
			{
				ReadOnlyCollection<IAction> actions = _actionsList.GetActions();
				int actCount = actions.Count;
				foreach (IAction action in actions)
				{
					if (action is LazyUserAction)
					{
						_actionsList.RemoveAction(action);
						// Only one placeholder action exists; leaving the loop also stops
						// enumeration right after the list changed.
						break;
					}
				}
				for (int i = 0; i < _actionsList.Count; ++i)
				{
					IAction action = _actionsList.GetActions()[i];
					IActionParameter setting = action.GetSetting(ParameterTypes.LazyUser);
					// Actions that cannot take optional settings lose a placeholder setting only
					// if one is present.
					if (action.AllowOptSettings == false)
					{
						if(setting!=null)
						{
							(action as Action).RemoveSetting(setting);
						}
					}
					else 
					{
						(action as Action).RemoveSetting(setting);
					}
						
					// AddParameter keeps the placeholder parameter last, so only the final entry
					// is checked.
					ReadOnlyCollection<IActionParameter> parameters = action.GetParameters();
					if (parameters.Count > 0)
					{
						IActionParameter parameter = parameters[parameters.Count - 1];
						if (parameter != null && parameter.Type == ParameterTypes.LazyUser)
						{
							action.RemoveParameter(parameter);
						}
					}
				}
			}
		}
		#endregion

		#region Controls' construction
		/// <summary>
		/// Darkens the splitter while the mouse is over it; MouseLeave restores the normal color.
		/// </summary>
		private static void Splitter_MouseEnter(object sender, EventArgs e)
		{
			Splitter splitter = sender as Splitter;
			if(splitter != null)
				splitter.BackColor = SystemColors.ControlDarkDark;
		}

		private static void Splitter_MouseLeave(object sender, EventArgs e)
		{
			Splitter splitter = sender as Splitter;
			if(splitter != null)
				splitter.BackColor = SystemColors.ControlDark;
		}

		/// <summary>
		/// Copies the context browser's choice into the parameter. Choosing the custom item (the
		/// Refresh entry from UpdateForbiddenItemsAndSelection) switches an optional parameter to
		/// Refresh input. Choosing a context object clears OptInput and, for Optional, GlobalList
		/// and ActionResult types, stores the first selected object, or null when none is selected.
		/// Rows whose data is not both an IActionParameter and an IContextObjectParameter with a
		/// browser are ignored.
		/// </summary>
		private void ContextObjBrowser_SelectionChanged(ITreeNodeExt2 node)
		{
			if (node == null)
				return;

			IActionParameter parm = node.UserData as IActionParameter;
			IContextObjectParameter coParm = node.UserData as IContextObjectParameter;
			if (parm == null || coParm == null || coParm.Browser == null)
				return;

			OptionalParameter optParm = parm as OptionalParameter;
			if (coParm.Browser.SelectedCustomItem != null)
			{
				if (optParm != null)
					optParm.OptInput = OptionalInput.Refresh;
			}
			else
			{
				if (optParm != null)
					optParm.OptInput = OptionalInput.None;

				List<IContextObject> selection = coParm.Browser.SelectedItems;
				switch (parm.Type)
				{
					case ParameterTypes.Optional:
					case ParameterTypes.GlobalList:
					case ParameterTypes.ActionResult:
						coParm.ContextObj = selection.Count > 0 ? selection[0] : null;
						break;

					default:
						break;
				}
			}
			// Error marks are refreshed for the current action only.
			UpdateErrorsInfo(true);
		}

		/// <summary>
		/// Backing delegate of AreaValidation; SettingsLV_OnNodeEdited hands it to InputRangeDialog
		/// when a Refresh range is requested.
		/// </summary>
		private EventHandler<AreaEventArgs> _areaValidation;

		/// <summary>
		/// Custom accessors combine or remove the handler in a compare-exchange loop: read the
		/// current delegate, build the new one and retry if another thread replaced the field in
		/// between, so a concurrent subscription is not lost.
		/// </summary>
		public event EventHandler<AreaEventArgs> AreaValidation
		{
			add
			{
				// код обработки запроса добавления метода к событию
				EventHandler<AreaEventArgs> originalHandler;
				EventHandler<AreaEventArgs> comparHandler;
				do
				{
					originalHandler = _areaValidation;
					EventHandler<AreaEventArgs> newHandler = (EventHandler<AreaEventArgs>)Delegate.Combine(originalHandler, value);
					comparHandler = System.Threading.Interlocked.CompareExchange(ref _areaValidation, newHandler, originalHandler);
				}
				while (comparHandler != originalHandler);
			}
			remove
			{
				// код обработки запроса удаления метода из события
				EventHandler<AreaEventArgs> originalHandler;
				EventHandler<AreaEventArgs> comparHandler;
				do
				{
					originalHandler = _areaValidation;
					EventHandler<AreaEventArgs> newHandler = (EventHandler<AreaEventArgs>)Delegate.Remove(originalHandler, value);
					comparHandler = System.Threading.Interlocked.CompareExchange(ref _areaValidation, newHandler, originalHandler);
				}
				while (comparHandler != originalHandler);
			}
		}
		#endregion

		#region ActionsLV handlers
		/// <summary>
		/// Selection changes in the actions list are never vetoed.
		/// </summary>
		static bool ActionsLV_OnSelectionChanging(object sender, ActionEventArgs e)
		{
			return true;
		}

		/// <summary>
		/// Reselecting the current action or a row without an IAction does nothing, so the settings
		/// and parameters lists are rebuilt only on a real change.
		/// </summary>
		void ActionsLV_OnSelectionChanged(object sender, ActionEventArgs e)
		{
			IAction newAction = e.Node.UserData as IAction;
			if(newAction==null)
				return;
			if (newAction == _currentAction)
				return;
			_currentAction = newAction;
			RecreateSettingsLV();
			RecreateParametersLV();
			UpdateErrorsInfo();
			UpdateToolbar();
		}

		/// <summary>
		/// On the placeholder row only the Type cell reacts. On a real row the Condition cell opens
		/// the formula dialog. Other columns do nothing.
		/// </summary>
		void ActionsLV_OnButtonSubControlClick(object sender, ActionEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			Action action = e.Node.UserData as Action;
			if(action==null || node==null)
				return;
			if (action is LazyUserAction && e.ColumnID != (int)LVColumns.ActionType)
				return;

			switch ((LVColumns)e.ColumnID)
			{
				// Clicking "add action" inserts a default action before the placeholder and
				// selects the new row's Type cell. That row is at Count-2 because the placeholder
				// stays last.
				case LVColumns.ActionType:
					if (action is LazyUserAction)
					{
						AddAction(_actionsList.CreateAction(_actionsList.CompatHelper.DefaultType));

						// Set focus on Type cell of new action
						INodeCollection nodes = _ldtActions.RootNode.GetChilds(true);
						_ldtActions.SelectNode(nodes[nodes.Count - 2].ID, true, (int)LVColumns.ActionType);
						return;
					}
					break;

				// Condition edits go through the formula dialog; a null condition makes
				// PerformCustomDialog return Cancel without showing.
				case LVColumns.ActionCondition:
					{
						string text = action.Condition;
						DialogResult result = PerformCustomDialog(action, Resources.Strings.CUSTOMDATADLG_CAPTION_CONDITION, ref text, true);
						if (result == DialogResult.OK)
						{
							string okText = text;
							// Spaces are removed only for the comparison: text matching
							// ActionParameter.AlwaysFormulaCondition once spaces are removed is
							// displayed as that constant, while action.Condition keeps the text as
							// entered.
							okText = okText.Replace(" ", "");
							if (okText.CompareTo(ActionParameter.AlwaysFormulaCondition)==0)
							{
								node.SetColumnText(e.ColumnID, ActionParameter.AlwaysFormulaCondition);
							}
							else
							{
								node.SetColumnText(e.ColumnID, text);
							}
							action.Condition = text;
						}
						// Runs even when the dialog was cancelled, so error marks always reflect
						// the current state.
						UpdateErrorsInfo();
					}
					break;
			}
		}

		/// <summary>
		/// Builds one action row's mode combo from the compat helper's modes minus the action's
		/// ForbiddenModes. WhenPrinted expands into one entry per server-printing book of the
		/// engine's actual report, each carrying its book. selItem tracks the combo index matching
		/// the current mode, and for WhenPrinted also the book. For modes [Hyperlink, ButtonClick,
		/// WhenPrinted] with two such books and mode ButtonClick, the entries are Hyperlink 0,
		/// ButtonClick 1, book A 2, book B 3, and selItem is 1.
		/// </summary>
		void UpdateActionModes(IAction action, ITreeNodeExt2 node)
		{
			if (action == null || node == null)
				return;

			int i = 0;
			int selItem = -1;
			List<ComboBoxData> _modes = new List<ComboBoxData>();
			List<ActionModes> forbidden = action.ForbiddenModes;
			// Removing the current mode from the forbidden list keeps it selectable even if the
			// action forbids it.
			forbidden.Remove(action.Mode);

			foreach (ActionModes mode in _actionsList.CompatHelper.GetAvailableModes())
			{
				if (!forbidden.Contains(mode))
				{
					// WhenPrinted adds no entry when the engine context or its report cannot be
					// found.
					if (mode == ActionModes.WhenPrinted)
					{
						IEngineContext engCont = _appConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(_engine.Engine);
						if (engCont != null)
						{
							EltaNor.ObjectModel.bridaLor.IReport report = engCont.ActualReport as EltaNor.ObjectModel.bridaLor.IReport;
							if (report != null)
							{
								//this is because ReportBooks.Refresh() doesn't work (activation of books panel needed)
								report.ReportBooks.Refresh();
								foreach (IBookReport _book in report.ReportBooks)
								{
									if (_book.Type == BookReportType.ServerPrinting)
									{
										// The first server-printing book found is bound to an
										// action that has none yet, so that entry is selected
										// right away.
										ModeUserData mud = new ModeUserData(mode, _book);
										_modes.Add(new ComboBoxData(string.Format(GetModeString(mode), _book.Parent.LocalizedName), mud));
										if (action.BookReport == null)
											action.BookReport = _book;
										if ((action.Mode == mode) && (action.BookReport == _book))
											selItem = i;
										++i;
									}
								}
							}
						}
					}
					else
					{
						_modes.Add(new ComboBoxData(GetModeString(mode), new ModeUserData(mode)));
						if (action.Mode == mode)
							selItem = i;
						++i;
					}
				}
			}
			// If no entry matched, the first entry is selected and written back as the action's
			// mode through ModeUserData's implicit conversion; with no entries at all the mode
			// becomes Undefined.
			if (_modes.Count > 0)
			{
				if (selItem == -1)
				{
					selItem = 0;
					action.Mode = (ModeUserData)_modes[0].UserData;
				}
				node.SetComboItems((int)LVColumns.ActionMode, _modes);
				node.SetComboSelection((int)LVColumns.ActionMode, selItem);
			}
			else
				action.Mode = new ModeUserData(ActionModes.Undefined);
		}

		/// <summary>
		/// Applies a completed combo edit on an action row. A Type change replaces the action with
		/// a new one. A Mode change updates the action in place and rebuilds the lists. Condition
		/// edits are handled by the button click, not here.
		/// </summary>
		void ActionsLV_OnNodeEdited(object sender, ActionEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			IAction action = e.Node.UserData as IAction;
			if(action==null || node==null)
				return;

			switch((LVColumns)e.ColumnID)
			{
				// The new action inherits mode and condition, gets the default settings from
				// AdjustSettings, then copies the old settings over them and, when allowed, the
				// parameters. It replaces the old row at the same index.
				case LVColumns.ActionType:
					{
						ComboBoxData data = (ComboBoxData)node.GetComboSelectedItem(e.ColumnID);
						ActionTypes actionType = (ActionTypes)data.UserData;

						IAction newAction = _actionsList.CreateAction(actionType);
						newAction.Mode = action.Mode;

						// Choosing the same type again changes nothing.
						if(action.Type == actionType)
							return;

						_currentAction = newAction;
						_actionsList.IsModified = true;
						newAction.IsModified = true;
                        newAction.Condition = action.Condition;

						newAction.AdjustSettings();
						newAction.CopySettings(action.GetSettings(), true);
						if(newAction.AllowParameters)
							newAction.CopyParameters(action.GetParameters());

						// The index is taken before removal so the replacement lands in the old
						// position.
						int index = e.Node.Index;
						RemoveAction(e.Node);
						InsertAction(index, newAction, true);
						
						// InsertAction made the new action current, so its row must exist after
						// the rebuild; if it is not found, an exception is thrown.
						ITreeNodeExt2 theNode = CurrentNodeAction;
						if(theNode==null)
							throw new Exception();
						UpdateActionModes(newAction, theNode);
						RecreateSettingsLV();
						UpdateErrorsInfo();
					}
					break;

				// Choosing the same mode only refreshes the book for WhenPrinted, since
				// WhenPrinted entries differ only by book.
				case LVColumns.ActionMode:
					ComboBoxData cData = (ComboBoxData)node.GetComboSelectedItem(e.ColumnID);
					ActionModes actionMode = (ActionModes)(ModeUserData)cData.UserData;
					if (action.Mode == actionMode)
					{
						if (action.Mode == ActionModes.WhenPrinted)
						{
							ModeUserData mud = (ModeUserData)cData.UserData;
							IBookReport bookReport = mud.BookReport;
							action.BookReport = bookReport;
						}
						return;
					}
					action.Mode = actionMode;
					if (actionMode == ActionModes.WhenPrinted)
						action.BookReport = ((ModeUserData)cData.UserData).BookReport;
					// У каждой модели действия есть свой необходимый набор режимов; здесь идет установка 
					// необходимого для смены модели набора
					ICollection nodes = node.GetComboItems(e.ColumnID);
					// pos stays 0 when no entry matches the new mode.
					int counter = 0;
					int pos = 0;
					if(nodes!=null)
					{
						foreach(ComboBoxData nodeData in nodes)
						{
							if((ActionModes)(ModeUserData)nodeData.UserData==actionMode)
							{
								pos = counter;
								break;
							}
							counter++;
						}
					}
					node.SetComboSelection(e.ColumnID, pos);
					// AdjustSettings reports whether the set of settings changed, in which case
					// the settings list is rebuilt below.
					bool regenerate = action.AdjustSettings();
					// The placeholder setting is added again, since the settings may have changed.
					if (_useLazyButtons && action.AllowOptSettings)
                    {
                        Action actionImpl = (Action) action;
						actionImpl.AddSetting(new LazyUserParameter(action, ParameterLocations.Setting));
                    }
					if(regenerate)
						RecreateSettingsLV(action);
					// The full rebuild redraws the mode cells and reselects the current action.
					RecreateActionsLV();
					break;

				case LVColumns.ActionCondition:
					break;
			}
		}
		
		/// <summary>
		/// The removal is done here through RemoveAction, which also updates the model, the
		/// selection and the current action; false is returned in every case, and the placeholder
		/// row is refused.
		/// </summary>
		bool ActionsLV_OnNodeDeleting(object sender, ActionEventArgs e)
		{
			if (e.Node.UserData is LazyUserAction)
				return false;

			RemoveAction(e.Node);
			return false;
		}
		#endregion

		#region SettingLV/ParametersLV handlers
		/// <summary>
		/// Shared by the settings and parameters lists; comparing sender with _settingsLVWrapper
		/// decides which list's siblings are used to compute the browser's forbidden items.
		/// </summary>
		void LV_OnSelectionChanged(object sender, ActionEventArgs e)
		{
			IActionParameter parm = e.Node.UserData as IActionParameter;
			if(parm==null)
				return;
			if (parm is OptionalParameter)
			{
				IContextObjectParameter coParm = parm as IContextObjectParameter;
				if (coParm != null)
					UpdateForbiddenItemsAndSelection(parm, sender == _settingsLVWrapper);
			}
			UpdateToolbar();
		}

		/// <summary>
		/// Placeholder rows react only in their Name cell. In the Value cell the reaction depends
		/// on the parameter type: formula-like types and Optional open the formula dialog, Folder
		/// opens the book picker and JumpTarget opens the target-report form.
		/// </summary>
		private void SettingsLV_OnButtonSubControlClick(object sender, ActionEventArgs e)
		{
			
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			if(node==null)
				return;
			
			//смотрим какая мы настройка
			IActionParameter parameter = node.UserData as IActionParameter;
            if (parameter == null)
                return;

			if (parameter is LazyUserParameter && e.ColumnID != (int)LVColumns.SettingName)
				return;

			switch((LVColumns)e.ColumnID)
			{
				case LVColumns.SettingName:
					if (e.Node.UserData is LazyUserParameter)
					{
						// A SetParameters action takes at most one optional setting from the
						// placeholder.
						if (_currentAction.Type == ActionTypes.SetParameters && _currentAction.GetSetting(ParameterTypes.Optional) != null)
							return;
						IActionParameter newParm = ActionParameter.CreateParameter(ParameterTypes.Optional, _currentAction);
						ITreeNode newNode = AddSetting(newParm);
						SelectNode(newNode, (int)LVColumns.SettingName);
					}
					break;

				case LVColumns.SettingValue:
					switch (parameter.Type)
					{
						// These types keep a formula; the cell shows the text only after OK, while
						// errors are refreshed either way.
						case ParameterTypes.SelectedMember:
						case ParameterTypes.EmailTo:
						case ParameterTypes.EmailCc:
						case ParameterTypes.EmailBcc:
						case ParameterTypes.ExportDirectory:
							{
								FormulaParameterBase formulaParm = parameter as FormulaParameterBase;
								if (formulaParm == null)
									break;
								string text = formulaParm.Formula;
								DialogResult result = PerformCustomDialog(parameter.Action, Resources.Strings.CUSTOMDATADLG_CAPTION_VALUE, ref text, true);
								if (result == DialogResult.OK)
								{
									node.SetColumnText(e.ColumnID, text);
									formulaParm.Formula = text;
								}
								UpdateErrorsInfo();
							}
							break;

						// After a book is picked, ShowPrintSettings is forced on when the folder
						// has no book. The rebuild lets SetColumnValueComboBox enable or disable
						// that row according to the folder's book.
						case ParameterTypes.Folder:
							{
								FolderParameter folderParm = parameter as FolderParameter;
								SelectBookForm selectBookForm = new SelectBookForm(_appConnection, folderParm);
								if (selectBookForm.ShowDialog() != DialogResult.OK)
									break;
								node.SetColumnText(e.ColumnID, folderParm.Value);
								UpdateErrorsInfo(true);
								BoolParameter showPrintSettings = folderParm.Action.GetSetting(ParameterTypes.ShowPrintSettings) as BoolParameter;
								if (folderParm.Book == null)
									showPrintSettings.Bool = true;
								RecreateSettingsLV();
							}
							break;

						// A scratch Jump from the list carries the current target into
						// TargetReportForm and brings the choice back. Only the report or formula
						// is copied into the real parameter.
						case ParameterTypes.JumpTarget:
							{
								JumpTargetParameter jumpParm = parameter as JumpTargetParameter;
								Jump jump = _actionsList.CreateAction(ActionTypes.Jump) as Jump;
								if (jump == null)
									return;
								switch (jumpParm.ValidMember)
								{
									case ValidMembers.IReport:
										jump.Report = jumpParm.Report;
										break;
									case ValidMembers.Formula:
										jump.Formula = jumpParm.Formula;
										break;
								}
								TargetReportForm targetReportForm = new TargetReportForm(_appConnection, _actionsList, jump);
								if (targetReportForm.ShowDialog() != DialogResult.OK)
									break;
								JumpTargetParameter target = jump.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
								if (target == null)
									return;
								switch (target.ValidMember)
								{
									case ValidMembers.IReport:
										if (jump.Report != null)
										{
											node.SetColumnText(e.ColumnID, jump.Report.LocalizedName);
											jumpParm.Report = jump.Report;
											// A new target report changes which context objects
											// exist, so unbound parameters are resolved against it
											// and the parameters list is rebuilt.
											SynchronizeTargetParamsWithReport();
											RecreateParametersLV();
										}
										break;
									case ValidMembers.Formula:
										node.SetColumnText(e.ColumnID, jump.Formula);
										jumpParm.Formula = jump.Formula;
										break;
								}
								UpdateErrorsInfo(true);
							}
							break;

						case ParameterTypes.Optional:
							{
								OptionalParameter optParm = parameter as OptionalParameter;
								if (optParm != null)
								{
									string parmText = optParm.Formula;
									DialogResult result = PerformCustomDialog(parameter.Action, Resources.Strings.CUSTOMDATADLG_CAPTION_VALUE, ref parmText, true);
									if (result == DialogResult.OK)
									{
										node.SetColumnText(e.ColumnID, parmText);
										optParm.Formula = parmText;
									}
									UpdateErrorsInfo();
								}
							}
							break;
					} 
					break;
			}
		}

		/// <summary>
		/// Applies an in-place edit of a settings cell. Name edits come from the context browser
		/// and redraw only that row. Value edits dispatch on the parameter type. Error marks are
		/// refreshed at the end in every case.
		/// </summary>
		private void SettingsLV_OnNodeEdited(object sender, ActionEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			IActionParameter parameter = e.Node.UserData as IActionParameter;
			if(parameter==null || node==null)
				return;

			switch((LVColumns)e.ColumnID)
			{
				case LVColumns.SettingName:
					ContextObjBrowser_SelectionChanged(node);
					//вызываем перерисовку этой ноды
					RecreateSettingsNode(node);
					break;
				
				case LVColumns.SettingValue:
					switch (parameter.Type)
					{
						// Combo-based types store the chosen entry's index in ComboSelection.
						case ParameterTypes.Optional:
                        case ParameterTypes.ExportType:
                        case ParameterTypes.ShowPrintSettings:
                        case ParameterTypes.DialogResult:
                        case ParameterTypes.Position:
                        case ParameterTypes.ShowScrollbars:
							{
								IComboBoxParameter comboParm = parameter as IComboBoxParameter;
								ComboBoxData data = (ComboBoxData)node.GetComboSelectedItem(e.ColumnID);
								// The old index is kept so a cancelled range dialog can revert the
								// combo.
								int oldComboSelection = comboParm.ComboSelection;
								comboParm.ComboSelection = (int)data.UserData;
								if (parameter.Type == ParameterTypes.Optional)
								{
									OptionalParameter optParm = parameter as OptionalParameter;
									// Switching an optional setting to a Range refresh asks for
									// the range; dollar signs are removed, so "$A$1:$B$3" is
									// stored as "A1:B3".
									if (optParm != null && optParm.OptInput == OptionalInput.Refresh && optParm.RefreshType == RefreshType.Range)
									{
                                        InputRangeDialog rangeDialog = new InputRangeDialog();
                                        rangeDialog.AreaValidation += _areaValidation;
                                        rangeDialog.Range = optParm.RefreshRange;
										if (rangeDialog.ShowDialog(this) == DialogResult.OK)
											optParm.RefreshRange = rangeDialog.Range.Replace("$", "");
										else
											comboParm.ComboSelection = oldComboSelection;
										RecreateSettingsLV();
									}
								}
                                else if (parameter.Type == ParameterTypes.ExportType)
                                {
                                    RecreateSettingsLV();
                                }
							}
							break;
                        // The edited text is stored as typed, with no validation here.
                        case ParameterTypes.FileExtension:
                            {
                                StringParameter strParm = parameter as StringParameter;
                                string text = node.GetColumnText(e.ColumnID);
                                strParm.Text = text;
                                UpdateErrorsInfo(true);
                            }
                            break;
						// ChangeComboSelection gets this form as owner. When it returns false, or
						// the output becomes the custom-attribute formula, the list is rebuilt so
						// the row shows the parameter's caption.
						case ParameterTypes.ElementsOutputFormat:
							{
								ElementsOutputFormatParameter elementsOutputFormatParm = parameter as ElementsOutputFormatParameter;
								ComboBoxData data = (ComboBoxData)node.GetComboSelectedItem(e.ColumnID);
								int selection = (int)data.UserData;
								if (!elementsOutputFormatParm.ChangeComboSelection(selection, this))
									RecreateSettingsLV();
								else if (elementsOutputFormatParm.OutputValue == EOutputCellValue.eOCVCustomAttribFormula)
								    RecreateSettingsLV();
								UpdateErrorsInfo(true);
							}
							break;
						// ActionResult values are picked in the context browser;
						// _lvtSettings_ValidateNodeChange has already allowed the choice.
						case ParameterTypes.ActionResult:
							ContextObjBrowser_SelectionChanged(node);
							break;

						// For SelectMember actions the list is rebuilt after a global list is
						// chosen.
						case ParameterTypes.GlobalList:
							ContextObjBrowser_SelectionChanged(node);
							if (parameter.Action.Type == ActionTypes.SelectMember)
								RecreateSettingsLV();
							break;

						// Built-in sources only set ValidMember; the custom string entry opens the
						// string table.
						case ParameterTypes.CommandText:
						case ParameterTypes.DialogTitle:
							{
								CommandTextParameter parm = parameter as CommandTextParameter;
								ComboBoxData data = (ComboBoxData)node.GetComboSelectedItem(e.ColumnID);
								ValidMembers curMember = (ValidMembers)data.UserData;
								switch (curMember)
								{
									case ValidMembers.None:
										break;

									case ValidMembers.IReport:
									case ValidMembers.ActionType:
									case ValidMembers.ListName:
									case ValidMembers.BookName:
										parm.ValidMember = curMember;
										UpdateErrorsInfo();
										break;

									//кастомная строка
									case ValidMembers.IString:
										{
											// On OK the cell shows the custom caption followed by
											// the chosen text in parentheses, in the form
											// "<caption> (<text>)".
											StringTableForm _stringTableForm = new StringTableForm(_appConnection, StringTableMode.SelectString);
											_stringTableForm.SelectedString = parm.CustomText;
											if (_stringTableForm.ShowDialog() != DialogResult.OK)
												break;
											
											parm.CustomText = _stringTableForm.SelectedString;
											node.SetColumnText(e.ColumnID, String.Format("{0} ({1})", Resources.Strings.ACTIONS_PARAMETER_VALUE_CUSTOMSTRING, parm.CustomText.LocalizedText));
											UpdateErrorsInfo();
											break;
										}
								}
							}
							break;
						// Non-negative integers are stored as typed; anything else stores -1.
						// "250" gives 250, while "-5" or "abc" give -1, and the rebuild redisplays
						// the stored value.
						case ParameterTypes.Width:
						case ParameterTypes.Height:
							SizeParameter sizeParm = parameter as SizeParameter;
							string stringValue = node.GetColumnText(e.ColumnID);
							int intValue;
							if (int.TryParse(stringValue, out intValue))
							{
								if (intValue >= 0)
									sizeParm.Integer = intValue;
								else
									sizeParm.Integer = -1;
							}
							else
								sizeParm.Integer = -1;
							RecreateSettingsLV();
							break;
					}
					break;
			}
			UpdateErrorsInfo();
		}
		
		/// <summary>
		/// Required settings and the placeholder are refused. The removal is done here through
		/// RemoveSetting, and false is returned in every case.
		/// </summary>
		private bool SettingsLV_OnNodeDeleting(object sender, ActionEventArgs e)
		{
			IActionParameter parm = e.Node.UserData as IActionParameter;
			if(parm==null)
				return false;
			if (parm.Action.IsSettingRequired(parm) || parm.Type == ParameterTypes.LazyUser)
				return false;
			RemoveSetting(e.Node);
			return false;
		}

		/// <summary>
		/// Never vetoes a selection change, whether or not the node is an ITreeNodeExt2.
		/// </summary>
		private bool SettingsLV_OnSelectionChanging(object sender, ActionEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			if(node==null)
				return true;
			
			return true;
		}

		/// <summary>
		/// Placeholder rows react only in their Name cell by adding an Optional parameter. The
		/// Value cell of an optional parameter opens the formula dialog. Other columns return
		/// before errors are refreshed.
		/// </summary>
		private void ParametersLV_OnButtonSubControlClick(object sender, ActionEventArgs e)
		{
			
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			if (node == null)
				return;

			IActionParameter parameter = node.UserData as IActionParameter;
            if (parameter == null)
                return;

			if (parameter is LazyUserParameter && e.ColumnID != (int)LVColumns.ParameterName)
				return;

			switch ((LVColumns)e.ColumnID)
			{
				case LVColumns.ParameterName:
					//добавление нового парметра
					if (e.Node.UserData is LazyUserParameter)
					{
						IActionParameter newParm = ActionParameter.CreateParameter(ParameterTypes.Optional, _currentAction);
						ITreeNode newNode = AddParameter(newParm);
						SelectNode(newNode, (int)LVColumns.ParameterName);
					}
					break;

				case LVColumns.ParameterValue:
					OptionalParameter parm = parameter as OptionalParameter;
					if (parm == null)
						return;

					// _inDblClick blocks a second formula dialog while one is already open for a
					// parameter.
					if (_inDblClick)
						return;
					_inDblClick = true;
					string parmText = parm.Formula;
					DialogResult result = PerformCustomDialog(_currentAction, Resources.Strings.CUSTOMDATADLG_CAPTION_VALUE, ref parmText, true);
					if (result == DialogResult.OK)
					{
						node.SetColumnText(e.ColumnID, parmText);
						parm.Formula = parmText;
					}
					_inDblClick = false;
					break;

				default:
					// Other columns leave the parameter alone and skip the error refresh.
					return;
			}
			UpdateErrorsInfo();
		}

		/// <summary>
		/// Only Name edits, which come from the context browser, change the model here; every edit
		/// refreshes error marks.
		/// </summary>
		private void ParametersLV_OnNodeEdited(object sender, ActionEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			if (node == null)
				return;

			switch ((LVColumns)e.ColumnID)
			{
				case LVColumns.ParameterName:
					ContextObjBrowser_SelectionChanged(node);
					break;
			}
			UpdateErrorsInfo();
		}

		/// <summary>
		/// The placeholder is refused; other rows are removed here through RemoveParameter, and
		/// false is returned in every case.
		/// </summary>
		private bool ParametersLV_OnNodeDeleting(object sender, ActionEventArgs e)
		{
			IActionParameter parm = e.Node.UserData as IActionParameter;
			if(parm==null || parm.Type == ParameterTypes.LazyUser)
				return false;
			RemoveParameter(e.Node);
			return false;
		}

		private bool ParametersLV_OnSelectionChanging(object sender, ActionEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			if(node==null)
				return true;
            
			return true;
		}
		#endregion

		#region Controls' initialization
		/// <summary>
		/// Builds the layout in code. The menu divider sits under the toolbar, the panel with the
		/// three lists follows, then a second divider and the buttons. The panel's size is computed
		/// from the client area minus the space for the buttons. Saved column widths are applied
		/// last, once the views are sized.
		/// </summary>
		void InitializeControls()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ActionDefinitionForm));
			_panel = new Panel();
			_labelMenuDivider = new Label();
			_labelButtonsDivider = new Label();
			_labelSettingsPadding = new Label();
			_labelParametersPadding = new Label();
			_splitActionsSettings = new Splitter();
			_splitSettingsParameters = new Splitter();
			_btnOk = new Button();
			_btnCancel = new Button();
			_btnHelp = new Button();
            //
			// ActionDefinitionForm
			//
			resources.ApplyResources(this, "$this");
			// Smallest size of the form, 400 by 490 pixels.
			MinimumSize = new Size(400, 490);
			CancelButton = _btnCancel;
			AcceptButton = _btnOk;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ActionDefinitionForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Show;
			//
			// _labelMenuDivider
			//
			_labelMenuDivider.Location = new Point(0, 30);
			// Takes the form's current width; anchoring to both sides keeps it stretched on
			// resize.
			_labelMenuDivider.Size = new Size(Width, 2);
			_labelMenuDivider.BorderStyle = BorderStyle.Fixed3D;
			_labelMenuDivider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_labelMenuDivider.TabStop = false;
			//
			// _panel
			//
			_panel.Location = new Point(_labelMenuDivider.Location.X + PaddingFormSize, _labelMenuDivider.Location.Y + _labelMenuDivider.Size.Height + PaddingControlHeight);
			_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			//
			// _imgtxtActions
			//
			_imgtxtActions = new ImageText(ImageManager.Singleton.GetImage(_imgActionsIcon), Resources.Strings.ACTIONS_LABEL_ACTIONS);
			_imgtxtActions.Dock = DockStyle.Top;
			resources.ApplyResources(_imgtxtActions, "_imgtxtActions");
			//
			// _lvtActions
			//
			InitializeActionsLV();
			//
			// _splitActionsSettings
			//
			_splitActionsSettings.Dock = DockStyle.Top;
			_splitActionsSettings.MinSize = ListViewMinSize;
			_splitActionsSettings.BackColor = SystemColors.ControlDark;
			_splitActionsSettings.TabStop = false;
			_splitActionsSettings.MouseEnter += Splitter_MouseEnter;
			_splitActionsSettings.MouseLeave += Splitter_MouseLeave;
			//
			// _labelSettingsPadding
			//
			_labelSettingsPadding.Height = 12;
			_labelSettingsPadding.Dock = DockStyle.Top;
			_labelSettingsPadding.TabStop = false;
			//
			// _imgtxtSettings
			//
			_imgtxtSettings = new ImageText(ImageManager.Singleton.GetImage(_imgSettingsIcon), Resources.Strings.ACTIONS_LABEL_SETTINGS);
			_imgtxtSettings.Dock = DockStyle.Top;
			resources.ApplyResources(_imgtxtSettings, "_imgtxtSettings");
			//
			// _lvtSettings
			//
			InitializeSettingsLV();
			//
			// _splitSettingsParameters
			//
			_splitSettingsParameters.BackColor = _splitActionsSettings.BackColor;
			_splitSettingsParameters.Dock = DockStyle.Top;
			_splitSettingsParameters.MinSize = ListViewMinSize;
			_splitSettingsParameters.TabStop = false;
			_splitSettingsParameters.MouseEnter += Splitter_MouseEnter;
			_splitSettingsParameters.MouseLeave += Splitter_MouseLeave;
			//
			// _imgtxtParameters
			//
			_imgtxtParameters = new ImageText(ImageManager.Singleton.GetImage(_imgParametersIcon), Resources.Strings.ACTIONS_LABEL_PARAMETERS);
			_imgtxtParameters.Dock = DockStyle.Top;
			resources.ApplyResources(_imgtxtParameters, "_imgtxtParameters");
			// The parameters padding copies the settings padding so the two gaps look the same.
			_labelParametersPadding.Height = _labelSettingsPadding.Height;
			_labelParametersPadding.Dock = DockStyle.Top;
			_labelParametersPadding.BackColor = _labelSettingsPadding.BackColor;
			_labelParametersPadding.TabStop = false;
			//
			// _lvtParameters
			//
			InitializeParametersLV();
			//
			// _panel
			//
			_panel.Size = new Size(ClientSize.Width - 2 * PaddingFormSize, ClientSize.Height - _labelMenuDivider.Location.Y - _labelMenuDivider.Size.Height - 4 * PaddingControlHeight - _btnCancel.Height);
			//
			// _labelButtonsDivider
			//
			_labelButtonsDivider.Location = new Point(_labelMenuDivider.Location.X, _panel.Location.Y + _panel.Size.Height + PaddingControlHeight);
			_labelButtonsDivider.Size = _labelMenuDivider.Size;
			_labelButtonsDivider.BorderStyle = BorderStyle.Fixed3D;
			_labelButtonsDivider.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_labelButtonsDivider.TabStop = false;
			//
			// _btnCancel
			//
			resources.ApplyResources(_btnCancel, "_btnCancel");
            _btnCancel.Text = (Resources.Strings.ACTIONS_BTN_CANCEL);
			// Cancel is right-aligned 8 px from the edge and placed 10 px below the lower divider.
			_btnCancel.Location = new Point(ClientSize.Width - _btnCancel.Width - PaddingFormSize, _labelButtonsDivider.Location.Y + _labelButtonsDivider.Size.Height + PaddingControlHeight);
			_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnCancel.DialogResult = DialogResult.Cancel;
			_btnCancel.Click += new EventHandler(btnCancel_Click);
			//
			// _btnOk
			//
			resources.ApplyResources(_btnOk, "_btnOk");
            _btnOk.Text = (Resources.Strings.ACTIONS_BTN_OK);
			_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnOk.DialogResult = DialogResult.OK;
			// Ok sits 10 px to the left of Cancel on the same row.
			_btnOk.Location = new Point(_btnCancel.Location.X - _btnOk.Width - PaddingControlHeight, _btnCancel.Location.Y);
			_btnOk.Click += new EventHandler(btnOk_Click);
			//
			// _btnHelp
			//
			resources.ApplyResources(_btnHelp, "_btnHelp");
            _btnHelp.Text = (Resources.Strings.ACTIONS_BTN_HELP);
			_btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_btnHelp.Location = new Point(_panel.Location.X, _btnCancel.Location.Y);
			_btnHelp.Click += new EventHandler(btnHelp_Click);

            //
            // Add the controls to the form.
            //
			Controls.Add(this._labelMenuDivider);
			Controls.Add(this._panel);
			Controls.Add(this._labelButtonsDivider);
			Controls.Add(this._btnOk);
			Controls.Add(this._btnCancel);
			Controls.Add(this._btnHelp);

			//
			// _panel
			//
			_panel.Controls.Add(this._lvtParameters);
			// Controls docked Top are laid out from the last one added, so adding the parameters
			// part first and the actions header last gives, top to bottom: actions header, actions
			// list, splitter, padding, settings header, settings list, splitter, padding,
			// parameters header and the filling parameters list.
			_panel.Controls.Add(this._imgtxtParameters);
			_panel.Controls.Add(this._labelParametersPadding);
			_panel.Controls.Add(this._splitSettingsParameters);
			_panel.Controls.Add(this._lvtSettings);
			_panel.Controls.Add(this._imgtxtSettings);
			_panel.Controls.Add(this._labelSettingsPadding);
			_panel.Controls.Add(this._splitActionsSettings);
			_panel.Controls.Add(this._lvtActions);
			_panel.Controls.Add(this._imgtxtActions);
			// Tab order is set separately inside the panel and on the form, so the lists and the
			// buttons both count 1 to 3.
			_panel.TabIndex = 0;			
			_lvtActions.TabIndex = 1;
			_lvtSettings.TabIndex = 2;
			_lvtParameters.TabIndex = 3; 
			_btnOk.TabIndex = 1;
			_btnCancel.TabIndex = 2;
			_btnHelp.TabIndex = 3;
			// Widths are restored after the views have their final size, because the default width
			// is derived from the view width.
			SetLVColWidth(_lvtActions, Registry.Text.ActionsCol);
			SetLVColWidth(_lvtSettings, Registry.Text.SettingsCol);
			SetLVColWidth(_lvtParameters, Registry.Text.ParametersCol);
		}
        
		/// <summary>
		/// The AddButton order sets the Items positions that GetButtonIndex returns (0 to 5). The
		/// context menu items get matching images and their command in Tag, so toolbar_Click can
		/// dispatch both.
		/// </summary>
		void InitializeToolbar()
		{
			ToolbarBuilder toolBuilder = new ToolbarBuilder();
			_toolbar = toolBuilder.CreateToolbar(this, ImageManager.Singleton.ImageList, new ToolStripItemClickedEventHandler(toolbar_Click));
			toolBuilder.AddButton(ActionMenuCommands.AddNewItem, (int)_imgActionsIcon, Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_ADD_ACTION);
			toolBuilder.AddButton(ActionMenuCommands.Delete, (int)Images.BookBwTable, Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_DELETE_ACTION);
			toolBuilder.AddButton(ActionMenuCommands.Up, (int)Images.ArrowUp, Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_MOVE_UP);
			toolBuilder.AddButton(ActionMenuCommands.Down, (int)Images.ArrowDown, Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_MOVE_DOWN);
			toolBuilder.AddButton(ActionMenuCommands.CopyAction, (int)Images.FileCopy, Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_COPY_ACTION);
			toolBuilder.AddButton(ActionMenuCommands.PasteAction, (int)Images.Paste, Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_PASTE_ACTION);

			menuItemAddNew.Image = ImageManager.Singleton.GetImage(_imgActionsIcon);
			menuItemDelete.Image = ImageManager.Singleton.GetImage(Images.BookBwTable);
			menuItemMoveUp.Image = ImageManager.Singleton.GetImage(Images.ArrowUp);
			menuItemMoveDown.Image = ImageManager.Singleton.GetImage(Images.ArrowDown);
			menuItemCopyFormula.Image = ImageManager.Singleton.GetImage(Images.FileCopy);
			menuItemPasteFormula.Image = ImageManager.Singleton.GetImage(Images.Paste);

			menuItemAddNew.Tag = ActionMenuCommands.AddNewItem;
			menuItemDelete.Tag = ActionMenuCommands.Delete;
			menuItemMoveUp.Tag = ActionMenuCommands.Up;
			menuItemMoveDown.Tag = ActionMenuCommands.Down;
			menuItemCopyFormula.Tag = ActionMenuCommands.CopyFormula;
			menuItemPasteFormula.Tag = ActionMenuCommands.PasteFormula;
		}

		/// <summary>
		/// Entries pair the display text with the mode value, in GetAvailableModes order.
		/// </summary>
		void InitializeModeCombo()
		{
			_actionsLVModeItems = new List<ComboBoxData>();
			foreach (ActionModes mode in _actionsList.CompatHelper.GetAvailableModes())
				_actionsLVModeItems.Add(new ComboBoxData(GetModeString(mode), mode));
		}

		/// <summary>
		/// AddActionLV selects the entry at CompatHelper.GetTypeIndex(action.Type), so that index
		/// has to follow this GetAvailableTypes order.
		/// </summary>
		void InitializeTypeCombo()
		{
			_actionsLVTypeItems = new List<ComboBoxData>(ActionsLVColCount);
			foreach (ActionTypes type in _actionsList.CompatHelper.GetAvailableTypes())
                _actionsLVTypeItems.Add(new ComboBoxData(ActionDefinitionForm.GetTypeString(type), type));
		}

		/// <summary>
		/// Creates the actions view and document and wires the document's callbacks through an
		/// EventCallbackWrapper and the view's keyboard and focus events directly.
		/// </summary>
		void InitializeActionsLV()
		{
			_ldtActions = new ListDocTree();
			_lvtActions = new ListViewTree();

			SetLVCommonSettings(_lvtActions);
			// Initial height is the saved SplitActions value, or 100 when missing; Registry.Load
			// then stores 100.
			int commonHeight = 100;
			Registry.Load(Registry.Text.SplitterActions, ref commonHeight);
			_lvtActions.Height = commonHeight; // Initial height
			_lvtActions.Dock = DockStyle.Top;
			_lvtActions.Name = "lvActions";
			_lvtActions.ContextMenuStrip = contextMenuStrip;

			SetDocCommonSettings(_ldtActions);
			_ldtActions.AddDataColumn((int)LVColumns.ActionType);
			_ldtActions.AddDataColumn((int)LVColumns.ActionCondition);
			_ldtActions.AddDataColumn((int)LVColumns.ActionMode);

			_actionsLVWrapper = new EventCallbackWrapper();
			_actionsLVWrapper.OnButtonSubControlClick += new ButtonSubControlClick(ActionsLV_OnButtonSubControlClick);
			_actionsLVWrapper.OnSelectionChanging += new SelectionChanging(ActionsLV_OnSelectionChanging);
			_actionsLVWrapper.OnSelectionChanged += new SelectionChanged(ActionsLV_OnSelectionChanged);
			_actionsLVWrapper.OnNodeEdited += new NodeEdited(ActionsLV_OnNodeEdited);
			_actionsLVWrapper.OnNodeDeleting += new NodeDeleting(ActionsLV_OnNodeDeleting);
			// Assigning Events last means the callbacks are only raised once all handlers are
			// attached.
			_ldtActions.Events = _actionsLVWrapper;

			_lvtActions.NodeDoubleClicked += new EventHandler<ListControlEventArgs>(ActionsLV_OnNodeDoubleClicked);
			_lvtActions.NodeSpecialKeyDown += new EventHandler<ListControlSpecialKeyDownEventArgs>(ActionsLV_NodeSpecialKeyDown);
			_lvtActions.Enter += new EventHandler(ActionsLV_Enter);
			_lvtActions.Leave += new EventHandler(LV_Leave);
			_lvtActions.KeyDown += new KeyEventHandler(_lvt_KeyDown);
			_lvtActions.UsedDocument = _ldtActions;
            // Column 0 is the tree column; it is hidden and skipped by the column width and column
            // count helpers.
            _lvtActions.Columns.GetColumn(0).Visible = false;
            _lvtActions.Columns.AddColumn((int)LVColumns.ActionType, Resources.Strings.ACTIONS_LVACTIONS_HEADER_TYPE);
			_lvtActions.Columns.AddColumn((int)LVColumns.ActionCondition, Resources.Strings.ACTIONS_LVACTIONS_HEADER_CONDITION);
			_lvtActions.Columns.AddColumn((int)LVColumns.ActionMode, Resources.Strings.ACTIONS_LVACTIONS_HEADER_MODE);

			// All three columns use ComboBox editors: type and mode choose from lists, and the
			// condition cell gets its button for the formula dialog.
			_actionsLVItemTypes = new List<ColumnType>(3);
			_actionsLVItemTypes.Insert(0, ColumnType.ComboBox);
			// Condition column is a DropDown + extending TextBox, where the user can open a custom dialog and
			// define in it a custom condition.
			_actionsLVItemTypes.Insert(1, ColumnType.ComboBox);
			_actionsLVItemTypes.Insert(2, ColumnType.ComboBox); // Mode
		}

		/// <summary>
		/// Same pattern as the actions list, plus ValidateNodeChange, which only the settings list
		/// uses.
		/// </summary>
		void InitializeSettingsLV()
		{
			_lvtSettings = new ListViewTree();
			_ldtSettings = new ListDocTree();

			SetLVCommonSettings(_lvtSettings);
			int commonHeight = 100;
			Registry.Load(Registry.Text.SplitterSettings, ref commonHeight);
			_lvtSettings.Height = commonHeight; // Initial height
			_lvtSettings.Dock = DockStyle.Top;
			_lvtSettings.Name = "lvSettings";
			_lvtSettings.ContextMenuStrip = contextMenuStrip;

			SetDocCommonSettings(_ldtSettings);
			_ldtSettings.AddDataColumn((int)LVColumns.SettingName);
			_ldtSettings.AddDataColumn((int)LVColumns.SettingValue);

			_settingsLVWrapper = new EventCallbackWrapper();
			_settingsLVWrapper.OnSelectionChanging += new SelectionChanging(SettingsLV_OnSelectionChanging);
			_settingsLVWrapper.OnSelectionChanged += new SelectionChanged(LV_OnSelectionChanged);
			_settingsLVWrapper.OnButtonSubControlClick += new ButtonSubControlClick(SettingsLV_OnButtonSubControlClick);
			_settingsLVWrapper.OnNodeEdited += new NodeEdited(SettingsLV_OnNodeEdited);
			_settingsLVWrapper.OnNodeDeleting += new NodeDeleting(SettingsLV_OnNodeDeleting);
			_ldtSettings.Events = _settingsLVWrapper;

			_lvtSettings.NodeDoubleClicked += new EventHandler<ListControlEventArgs>(SettingsLV_OnNodeDoubleClicked);
			_lvtSettings.NodeSpecialKeyDown += new EventHandler<ListControlSpecialKeyDownEventArgs>(SettingsLV_NodeSpecialKeyDown);
			_lvtSettings.Enter += new EventHandler(SettingsLV_Enter);
			_lvtSettings.Leave += new EventHandler(LV_Leave);
			// Lets the form veto an ActionResult choice before it is applied.
			_lvtSettings.ValidateNodeChange += new EventHandler<ListControlValidateEventArgs>(_lvtSettings_ValidateNodeChange);
			_lvtSettings.KeyDown += new KeyEventHandler(_lvt_KeyDown);
			_lvtSettings.UsedDocument = _ldtSettings;
            _lvtSettings.Columns.GetColumn(0).Visible = false;
			_lvtSettings.Columns.AddColumn((int)LVColumns.SettingName, Resources.Strings.ACTIONS_LVSETTINGS_HEADER_NAME);
			_lvtSettings.Columns.AddColumn((int)LVColumns.SettingValue, Resources.Strings.ACTIONS_LVSETTINGS_HEADER_VALUE);
		}
		
		/// <summary>
		/// Ctrl+C and Ctrl+V copy and paste formulas, not actions, in any list. A plain F2 on a
		/// formula cell opens that cell's editor by calling the list's button handler with the
		/// selected column.
		/// </summary>
		void _lvt_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Control)
			{
				if(e.KeyCode==Keys.C)
				{
					RunActionMenuCommand(ActionMenuCommands.CopyFormula);
					e.Handled = true;
				}
				else if(e.KeyCode==Keys.V)
				{
					RunActionMenuCommand(ActionMenuCommands.PasteFormula);
					e.Handled = true;
				}
			}
			else if(!e.Alt && !e.Shift && e.KeyCode==Keys.F2)
			{
				// Without a formula under the cursor, F2 does nothing here.
				if(CurrentlySelectedFormula!=null)
				{
					switch(ActiveListView)
					{
						case LVType.Actions:
							ActionsLV_OnButtonSubControlClick(null, new ActionEventArgs(SelectedNode, (int)SelectedColumn(SelectedNode)));
							break;
						case LVType.Settings:
							SettingsLV_OnButtonSubControlClick(null, new ActionEventArgs(SelectedNode, (int)SelectedColumn(SelectedNode)));
							break;
						case LVType.Parameters:
							ParametersLV_OnButtonSubControlClick(null, new ActionEventArgs(SelectedNode, (int)SelectedColumn(SelectedNode)));
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Before an ActionResult value switches to a new context object, the engine callback
		/// checks that object's ID. If the check returns false, a warning naming the object is
		/// shown, and answering Cancel stops the change.
		/// </summary>
		void _lvtSettings_ValidateNodeChange(object sender, ListControlValidateEventArgs e)
		{
			ITreeNodeExt2 node = e.Node as ITreeNodeExt2;
			if (node != null)
			{
				IActionParameter parm = node.UserData as IActionParameter;
				if (parm.Type == ParameterTypes.ActionResult)
				{
					if (e.CurrentColumnID == (int)LVColumns.SettingValue)
					{
						IContextObjectParameter coParm = parm as IContextObjectParameter;
						// NewObject is the ID of the chosen node in the parameter's browser
						// document, which is used to reach the context object it wraps.
						ITreeNode newNode = coParm.Browser.ListViewDocument.GetNode((int)e.NewObject);
						IContextObject newObj = (newNode.UserData as ContextBrowserDocumentBase.NodeData).ContextObject;
						
						IEngineContext engCont = _appConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(_engine.Engine);
						if (engCont != null)
						{
							bool result = engCont.Callback.CheckUsageOfSelectMemberVariable(newObj.ID.ToString());
							if (!result)
							{
								string message = string.Format(Resources.Strings.SELECTMEMBERRESULT_WARNING, newObj.UniqueName);
								if (CommonBox.ShowWarning(this.Text, message, CommonBoxButtons.Cancel, null) == CommonBoxResult.Cancel)
									e.CancelAction = true;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The parameters view fills the space left in the panel, so it has no saved height, only a
		/// minimum.
		/// </summary>
		void InitializeParametersLV()
		{
			_lvtParameters = new ListViewTree();
			_ldtParameters = new ListDocTree();

			SetLVCommonSettings(_lvtParameters);
			_lvtParameters.Dock = DockStyle.Fill;
			_lvtParameters.Name = "lvParameters";
			_lvtParameters.MinimumSize = new Size(0, ListViewMinSize);
			_lvtParameters.ContextMenuStrip = contextMenuStrip;

			SetDocCommonSettings(_ldtParameters);
			_ldtParameters.AddDataColumn((int)LVColumns.ParameterName);
			_ldtParameters.AddDataColumn((int)LVColumns.ParameterValue);

			_parametersLVWrapper = new EventCallbackWrapper();
			_parametersLVWrapper.OnSelectionChanging += new SelectionChanging(ParametersLV_OnSelectionChanging);
			_parametersLVWrapper.OnSelectionChanged += new SelectionChanged(LV_OnSelectionChanged);
			_parametersLVWrapper.OnButtonSubControlClick += new ButtonSubControlClick(ParametersLV_OnButtonSubControlClick);
			_parametersLVWrapper.OnNodeEdited += new NodeEdited(ParametersLV_OnNodeEdited);
			_parametersLVWrapper.OnNodeDeleting += new NodeDeleting(ParametersLV_OnNodeDeleting);
			_ldtParameters.Events = _parametersLVWrapper;

			_lvtParameters.NodeDoubleClicked += new EventHandler<ListControlEventArgs>(ParametersLV_OnNodeDoubleClicked);
			_lvtParameters.NodeSpecialKeyDown += new EventHandler<ListControlSpecialKeyDownEventArgs>(ParametersLV_NodeSpecialKeyDown);
			_lvtParameters.Enter += new EventHandler(ParametersLV_Enter);
			_lvtParameters.Leave += new EventHandler(LV_Leave);
			_lvtParameters.KeyDown += new KeyEventHandler(_lvt_KeyDown);
			_lvtParameters.UsedDocument = _ldtParameters;
            _lvtParameters.Columns.GetColumn(0).Visible = false;
			_lvtParameters.Columns.AddColumn((int)LVColumns.ParameterName, Resources.Strings.ACTIONS_LVPARAMETERS_HEADER_NAME);
			_lvtParameters.Columns.AddColumn((int)LVColumns.ParameterValue, Resources.Strings.ACTIONS_LVPARAMETERS_HEADER_VALUE);
		}

		/// <summary>
		/// Adds the view to the form's Controls first; InitializeControls later adds it to _panel,
		/// which moves it there because a control has only one parent.
		/// </summary>
		void SetLVCommonSettings(ListViewTree lv)
		{
			lv.Caption = false;
			lv.Header = true;
			lv.HelpIcons = false;
            lv.FitLastColumn = true;
			Controls.Add(lv);
		}

		/// <summary>
		/// Rows are added only by this form's code and columns keep their LVColumns ids. Every cell
		/// is always in edit mode, with sub-controls such as combos and buttons.
		/// </summary>
		static void SetDocCommonSettings(ListDocTree ld)
		{
			ld.GenerateColumnID = false;
			ld.AddNodeExternal = true;
			ld.AllowNodeAdding = true;
			ld.AllowNodeDeleting = true;
			ld.AllowSubControls = true;
			// Passes -1 as the data buffer size.
			ld.DataBufferSize = -1;
			ld.NodeEditMode = EditMode.AlwaysEdit | EditMode.NodeEdit;
		}

		#endregion

		/// <summary>
		/// The clipboard may have changed while the form was inactive, so the paste state is
		/// evaluated again on activation.
		/// </summary>
		void ActionDefinitionForm_Activated(object sender, EventArgs e)
		{
			UpdateToolbar();
		}

		/// <summary>
		/// Recomputes the toolbar and context menu enable states from the active list, the current
		/// action and the selection; nothing happens while no action is current.
		/// </summary>
		void UpdateToolbar()
		{
			if(_currentAction==null)
				return;

			Images icon = Images.ASAction;
			bool deleteAvailable = false, upAvailable = false, downAvailable = false;
			bool pasteActionAvailable = false;
			string insertTooltip = string.Empty, deleteTooltip = string.Empty;
			switch(_activeListView)
			{
				case LVType.Actions:
					bool isLazyUser = _currentAction.Type==ActionTypes.LazyUser;
					deleteAvailable = !isLazyUser;
					deleteTooltip = Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_DELETE_ACTION;

					// The index comes from the model list, which has the same order as the rows.
					int index = _actionsList.IndexOf(_currentAction);

					upAvailable = index>0 && !isLazyUser;
					// Down stops above the placeholder: with lazy buttons and 4 rows (3 real plus
					// placeholder) it is enabled for indices 0 and 1 only, since index < 4 - 2.
					downAvailable = index<(_ldtActions.Count-(_useLazyButtons ? 2 : 1));

					icon = _imgActionsIcon;
					insertTooltip = Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_ADD_ACTION;

					// Paste is enabled whenever the clipboard holds data under the private action
					// format.
					System.Windows.Forms.IDataObject dataObj = Clipboard.GetDataObject();
					ActionClipboardObject obj = ActionClipboardObject.FromDataObject(dataObj, ASActionClipboardFormat.Name);
					pasteActionAvailable = (obj != null);
					break;

				case LVType.Settings:
					ITreeNodeCollection selection = _ldtSettings.GetSelection();
					// Only a selected setting that is neither required nor the placeholder can be
					// deleted; settings have no move buttons.
					if (selection != null && selection.Count > 0 && selection[0].UserData is IActionParameter)
					{
						IActionParameter parameter = selection[0].UserData as IActionParameter;
                        if (parameter == null)
                            return;
						if (_currentAction.IsSettingRequired(parameter) == false && parameter.Type!=ParameterTypes.LazyUser)
							deleteAvailable = true;
					}

					icon = _imgSettingsIcon;
					insertTooltip = Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_ADD_SETTING;
					deleteTooltip = Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_DELETE_SETTING;
					break;

				case LVType.Parameters:
					icon = _imgParametersIcon;
					insertTooltip = Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_ADD_PARAMETER;
					deleteTooltip = Resources.Strings.ACTIONS_TOOLBAR_TOOLTIP_DELETE_PARAMETER;

					ITreeNodeCollection selectedItems = _ldtParameters.GetSelection();
					if (selectedItems != null && selectedItems.Count > 0 && selectedItems[0].UserData is IActionParameter)
					{
						IActionParameter parameter = selectedItems[0].UserData as IActionParameter;
                        if (parameter == null)
                            return;
						bool isLazyParameter = parameter.Type==ParameterTypes.LazyUser;
						deleteAvailable = !isLazyParameter;
						upAvailable = selectedItems[0].Index > 0 && !isLazyParameter;
						// Same limit as in the actions list: the last real parameter cannot move
						// onto the placeholder.
						downAvailable = selectedItems[0].Index < (_ldtParameters.Count - (_useLazyButtons ? 2 : 1));
					}
					break;
			}
			int i;
			
			i = GetButtonIndex(ActionMenuCommands.AddNewItem);
			_toolbar.Items[i].ImageIndex = (int)icon;
			// Add works in the actions list always, in settings only if optional settings are
			// allowed, and in parameters only if parameters are allowed.
			_toolbar.Items[i].Enabled = ActiveListView==LVType.Actions ||
				ActiveListView==LVType.Settings && _currentAction!=null && _currentAction.AllowOptSettings || 
				ActiveListView==LVType.Parameters && _currentAction!=null && _currentAction.AllowParameters;
			_toolbar.Items[i].ToolTipText = insertTooltip;
			i = GetButtonIndex(ActionMenuCommands.Delete);
			_toolbar.Items[i].Enabled = deleteAvailable;
			_toolbar.Items[i].ToolTipText = deleteTooltip;
			i = GetButtonIndex(ActionMenuCommands.Up);
			_toolbar.Items[i].Enabled = upAvailable;
			i = GetButtonIndex(ActionMenuCommands.Down);
			_toolbar.Items[i].Enabled = downAvailable;

			i = GetButtonIndex(ActionMenuCommands.CopyAction);
			// Action copy and paste buttons show only while the actions list is active.
			_toolbar.Items[i].Visible = (ActiveListView == LVType.Actions);
			i = GetButtonIndex(ActionMenuCommands.PasteAction);
			_toolbar.Items[i].Visible = (ActiveListView == LVType.Actions);
			i = GetButtonIndex(ActionMenuCommands.PasteAction);
			_toolbar.Items[i].Enabled = pasteActionAvailable;

			// The Add menu item mirrors the toolbar button's icon and enabled state.
			menuItemAddNew.Image = ImageManager.Singleton.GetImage(icon);
			menuItemAddNew.Enabled = _toolbar.Items[GetButtonIndex(ActionMenuCommands.AddNewItem)].Enabled;
			menuItemDelete.Enabled = deleteAvailable;
			menuItemMoveUp.Enabled = upAvailable;
			menuItemMoveDown.Enabled = downAvailable;
		}

		#region ActionsLV
		/// <summary>
		/// The no-argument form checks only the current action.
		/// </summary>
		bool UpdateErrorsInfo() { return UpdateErrorsInfo(true); }
		/// <summary>
		/// Clears and re-adds error marks on every row of all three lists and returns true if any
		/// mark was added. With curActionOnly false, each non-current action also gets a Mode-cell
		/// mark when any of its settings or parameters has an error, since only the current
		/// action's settings and parameters are on screen.
		/// </summary>
		bool UpdateErrorsInfo(bool curActionOnly)
		{
			bool res = false;
			IAction action;
			foreach (ITreeNodeExt2 node in _ldtActions.RootNode.GetChilds(true))
			{
				List<ErrorInfo> errorCollection;
				// Old marks are removed first, so a fixed error disappears.
				node.RemoveErrors();
				action = node.UserData as IAction;
				if (action != null)
				{
					errorCollection = new List<ErrorInfo>();
					action.GetErrorInfo(ref errorCollection);
					foreach (ErrorInfo errInfo in errorCollection)
					{
						// Each error flag maps to one or more columns; flags with no column for
						// this list add no mark.
						LVColumns[] cols = GetErrColumns(LVType.Actions, errInfo.Flag);
						if (cols != null)
							foreach (LVColumns col in cols)
							{
								AddError(node, (int)col, errInfo.Text);
								res = true;
							}
					}
					if (!curActionOnly && action != _currentAction)
					{
						errorCollection.Clear();
						ReadOnlyCollection<IActionParameter> parameters = action.GetSettings();
						foreach (IActionParameter parameter in parameters)
						{
							// Settings are asked with true and parameters with false, the same
							// values the settings and parameters loops below use.
							parameter.GetErrorInfo(ref errorCollection, true);
							if (errorCollection.Count > 0)
							{
								AddError(node, (int)LVColumns.ActionMode, "Error in settings of this action");
								res = true;
								break;
							}
						}
						errorCollection.Clear();
						ReadOnlyCollection<IActionParameter> parameters2 = action.GetParameters();
						foreach (IActionParameter parameter in parameters2)
						{
							parameter.GetErrorInfo(ref errorCollection, false);
							if (errorCollection.Count > 0)
							{
								AddError(node, (int)LVColumns.ActionMode, "Error in parameters of this action");
								res = true;
								break;
							}
						}
					}
				}
			}
			// The settings and parameters lists always hold the current action's items, so these
			// loops cover it whatever curActionOnly is.
			foreach (ITreeNodeExt2 node in _ldtSettings.RootNode.GetChilds(true))
			{
				node.RemoveErrors();
				IActionParameter parm = node.UserData as IActionParameter;
				if (parm != null)
				{
					List<ErrorInfo> errorCollection = new List<ErrorInfo>();
					parm.GetErrorInfo(ref errorCollection, true);
					foreach (ErrorInfo errInfo in errorCollection)
					{
						LVColumns[] cols = GetErrColumns(LVType.Settings, errInfo.Flag);
						if (cols != null)
							foreach (LVColumns col in cols)
							{
								AddError(node, (int)col, errInfo.Text);
								res = true;
							}
					}
				}
			}
			foreach (ITreeNodeExt2 node in _ldtParameters.RootNode.GetChilds(true))
			{
				node.RemoveErrors();
				IActionParameter parm = node.UserData as IActionParameter;
				if (parm != null)
				{
					List<ErrorInfo> errorCollection = new List<ErrorInfo>();
					parm.GetErrorInfo(ref errorCollection, false);
					foreach (ErrorInfo errInfo in errorCollection)
					{
						LVColumns[] cols = GetErrColumns(LVType.Parameters, errInfo.Flag);
						if (cols != null)
							foreach (LVColumns col in cols)
							{
								AddError(node, (int)col, errInfo.Text);
								res = true;
							}
					}
				}
			}
			return res;
		}
		/// <summary>
		/// Clears and rebuilds all action rows from the list and reselects the row of the
		/// previously current action on its Condition cell. It then rebuilds the settings and
		/// parameters lists for _currentAction. If that action is no longer listed, _currentAction
		/// stays as it was.
		/// </summary>
		void RecreateActionsLV()
		{
			IAction oldAction = _currentAction;
			ITreeNodeExt2 newSel = null;
			// The rebuild drops every row; all rows are created again below.
			_ldtActions.RootNode.RemoveChilds(true);

			ReadOnlyCollection<IAction> actions = _actionsList.GetActions();
			if(actions==null)
				return;
			foreach (IAction action in actions)
			{
				ITreeNodeExt2 actionNode = AddActionLV(action);
				if(actionNode!=null && actionNode.UserData as IAction == oldAction)
					newSel = actionNode;
			}
			//выправляем наш выделенный action
			if (oldAction != null && newSel != null)
			{
				_currentAction = oldAction;
				_ldtActions.SelectNode(newSel.ID, true, (int)LVColumns.ActionCondition);
			}
			// Settings and parameters rows are rebuilt too, since they hold references into the
			// current action.
			RecreateSettingsLV();
			RecreateParametersLV();
			UpdateToolbar();
		}
		#endregion

		#region SettingsLV
		/// <summary>
		/// Rebuilds settings for the current action.
		/// </summary>
		void RecreateSettingsLV() { RecreateSettingsLV(_currentAction); }
		/// <summary>
		/// Clears and refills the settings rows, reselecting the setting that was active before,
		/// matched by reference.
		/// </summary>
		void RecreateSettingsLV(IAction action)
		{
			IActionParameter activeSetting = null;
			if (_ldtSettings.GetSelection().ActiveNode != null)
				activeSetting = _ldtSettings.GetSelection().ActiveNode.UserData as IActionParameter;

			_ldtSettings.RootNode.RemoveChilds(true);
			if (action == null)
				return;
			
			// For SetParameters actions the placeholder setting is added or removed to match
			// whether optional settings are allowed now.
			if (_currentAction.Type == ActionTypes.SetParameters)
			{
				IActionParameter lazySetting = _currentAction.GetSetting(ParameterTypes.LazyUser);
				if (_currentAction.AllowOptSettings && lazySetting == null)
					(_currentAction as Action).AddSetting(new LazyUserParameter(_currentAction, ParameterLocations.Setting));
				else if (!_currentAction.AllowOptSettings && lazySetting != null)
					(_currentAction as Action).RemoveSetting(lazySetting);
			}
			ReadOnlyCollection<IActionParameter> actionSettings = action.GetSettings();
			// The settings view is disabled when the action has no settings, the parameters view
			// when it takes no parameters.
			_lvtSettings.Enabled = actionSettings != null && actionSettings.Count != 0;
			_lvtParameters.Enabled = action.AllowParameters;
			ITreeNodeExt2 newSel = null;
			foreach (IActionParameter setting in actionSettings)
			{
				ITreeNodeExt2 settingNode = AddSettingLV(setting);
				if (setting == activeSetting)
					newSel = settingNode;
			}
			// SelectNode ignores null, so nothing is selected when the old setting is gone.
			SelectNode(newSel, (int)LVColumns.SettingName);
			//здесь проверяем ошибки только для текущего действия
			UpdateErrorsInfo(true);
		}

		/// <summary>
		/// Redraws one settings row by removing and re-adding it at its old index. Selection and
		/// the selected column are restored, so editing stays on the same cell.
		/// </summary>
		void RecreateSettingsNode(ITreeNodeExt2 node)
		{
			if (node == null)
				return;
			int pos = node.Index;
			int nodeColumn = (int)LVColumns.SettingName;
			bool nodeSelected = node.Active;
			if (node.SelectedColumns.Count > 0)
				nodeColumn = node.SelectedColumns[0];
			IActionParameter parm = node.UserData as IActionParameter;
			// Only rows of the settings document that hold a parameter are redrawn.
			if (parm != null && node.Document == _ldtSettings)
			{
				_ldtSettings.RemoveNode(node.ID,false);
				ITreeNodeExt2 newSetting = AddSettingLV(parm);
				if (newSetting != null)
				{
					newSetting.Index = pos;
					if (nodeSelected)
						SelectNode(newSetting, nodeColumn);
				}
			}
		}

		/// <summary>
		/// For each context-object parameter not yet bound, finds its stored type and GUID in the
		/// relevant report. That is the jump's target report when a Jump targets a report,
		/// otherwise the action's source report. Parameters with an empty GUID or no report context
		/// stay unbound.
		/// </summary>
		void SynchronizeTargetParamsWithReport()
		{
			if (_currentAction == null)
				return;

			ReadOnlyCollection<IActionParameter> parameters = _currentAction.GetParameters();
			foreach (IActionParameter parm in parameters)
			{
				IContextObjectParameter coParm = parm as IContextObjectParameter;
				if(coParm!=null && coParm.ContextObj==null)
				{
					IContextObject cO = null;
					if (_currentAction is Jump)
					{
						Jump jump = _currentAction as Jump;
						if (jump == null)
							continue;
						JumpTargetParameter param = jump.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
						if (param == null)
							continue;
						if (param.ValidMember == ValidMembers.IReport)
						{
							if (jump.Report != null)
								cO = jump.Report.FindContext(_currentAction.ActionsList.Engine).ContextObject;
						}
					}
					else
					{
						cO = _currentAction.SourceReport.FindContext(_currentAction.ActionsList.Engine).ContextObject;
					}
					if (cO != null)
					{
						if (!String.IsNullOrEmpty(coParm.ContextObjGuid))
						{
							ContextObjectID conID = new ContextObjectID(coParm.ContextObjType, new Guid(coParm.ContextObjGuid));
							coParm.ContextObj = conID.FindContextObject(_appConnection.Project, cO);
						}
					}
				}
			}
		}

		#endregion

		#region ParametersLV
		void RecreateParametersLV() { RecreateParametersLV(_currentAction); }
		/// <summary>
		/// Clears and refills the parameter rows in model order.
		/// </summary>
		void RecreateParametersLV(IAction action)
		{
			_ldtParameters.RootNode.RemoveChilds(true);
			if(action==null)
				return;

			ReadOnlyCollection<IActionParameter> parameters = action.GetParameters();
			foreach (IActionParameter parm in parameters)
			{
				AddParameterLV(parm);
			}
			UpdateErrorsInfo(true);
			// The selection is kept in view after the rebuild.
			_ldtParameters.EnsureSelectionVisible(); //выделяем курсором
		}
		#endregion

		#region ActionsArray routines
		/// <summary>
		/// Inserts before the placeholder when lazy buttons are on: with 3 entries (2 real plus
		/// placeholder) the new action goes to index 2.
		/// </summary>
		void AddAction(IAction action)
		{
			InsertAction(_useLazyButtons ? _actionsList.Count - 1 : _actionsList.Count, action, true);
		}

		/// <summary>
		/// Gives a real action its placeholder setting and parameter when lazy buttons are on,
		/// inserts it, makes it current and, if asked, rebuilds the actions list.
		/// </summary>
		void InsertAction(int index, IAction action, bool updateLV)
		{
			if (action == null)
				return;
						
			if (_useLazyButtons)
			{
				if (action.Type != ActionTypes.LazyUser)
				{
					if (action.AllowOptSettings)
					{
						((Action)action).AddSetting(new LazyUserParameter(action, ParameterLocations.Setting));
					}
					action.GetParameters();
					if (action.AllowParameters)
						action.AddParameter(new LazyUserParameter(action, ParameterLocations.Parameter));
				}
			}

			// Model first, then _currentAction, so RecreateActionsLV reselects the inserted
			// action.
			_actionsList.InsertAction(index, action);
			_currentAction = action;
			if (updateLV == true)
				RecreateActionsLV();
		}

		/// <summary>
		/// Removes the action from the model and its row from the document. The next row, or the
		/// previous one when the last row went, becomes selected and its action current; null when
		/// no row is left.
		/// </summary>
		void RemoveAction(ITreeNode node)
		{
			if(node==null)
				return;

			_actionsList.RemoveAction(node.UserData as IAction);
			_ldtActions.RemoveNode(node.ID, true);
			ITreeNodeExt2 nextNode = RestoreLVSelection(_ldtActions, node);
			_currentAction = nextNode != null ? nextNode.UserData as IAction : null;
			UpdateToolbar();
		}

		#endregion

		#region Add/remove actions in LV
		/// <summary>
		/// Adds one action row.
		/// </summary>
		private ITreeNodeExt2 AddActionLV(IAction action)
		{
			if(action==null)
				return null;

			List<string> rowData = new List<string>(ActionsLVColCount);
			for (int i = 0; i < ActionsLVColCount; i++)
				rowData.Insert(i, string.Empty);
			
			ITreeNodeExt2 node;
			// The placeholder row has plain text cells with only the "add action" text in Type, so
			// it shows no combos.
			if(action.Type == ActionTypes.LazyUser)
			{
				List<ColumnType> colTypes = new List<ColumnType>();
				for (int i = 0; i < ActionsLVColCount; i++)
					colTypes.Add(ColumnType.Text);

				node = ((ITreeNodeExt2)_ldtActions.RootNode).AddChild(string.Empty, rowData.ToArray(), colTypes.ToArray());
				node.SetColumnText((int)LVColumns.ActionType, Action.AddActionText);
				node.SetColumnText((int)LVColumns.ActionMode, string.Empty);
			}
            else
            {
                // Real rows get the type combo, the mode combo built by UpdateActionModes, the
                // condition text and the type selection.
                node = ((ITreeNodeExt2)_ldtActions.RootNode).AddChild(string.Empty, rowData.ToArray(), _actionsLVItemTypes.ToArray());
                _ldtActions.EnsureNodeVisible(node.ID);
                node.SetComboItems((int)LVColumns.ActionType, _actionsLVTypeItems);
                UpdateActionModes(action, node);
                node.SetColumnText((int)LVColumns.ActionCondition, action.Condition);
                node.SetComboSelection((int)LVColumns.ActionType, _actionsList.CompatHelper.GetTypeIndex(action.Type));
            }

			node.UserData = action;
			// An action with mode Empty shows the "select mode" text in its Mode cell.
			if (action.Mode == ActionModes.Empty)
				node.SetColumnText((int)LVColumns.ActionMode, Action.SelectModeText);

			return node;
		}

		/// <summary>
		/// Inserts the setting before the placeholder: with 4 settings including the placeholder,
		/// pos is 4 - 1 = 3. SetParameters actions rebuild the whole list instead and return null.
		/// </summary>
		private ITreeNodeExt2 AddSetting(IActionParameter setting)
		{
			if (setting == null)
				return null;

			int settingsCount = setting.Action.SettingsCount;
			int lazyCount = (_useLazyButtons && setting.Action.AllowOptSettings) ? 1 : 0;
			int pos = settingsCount - lazyCount;
			((Action)setting.Action).InsertSetting(pos, setting);

			
			if (setting.Action.Type == ActionTypes.SetParameters)
			{
				RecreateSettingsLV();
				return null;
			}
			else
			{
				ITreeNodeExt2 node = AddSettingLV(setting);
				if (node != null)
					node.Index = pos;
				UpdateErrorsInfo(true);
				return node;
			}
		}

		#region AddSettingLV
		/// <summary>
		/// Creates a settings row with plain text cells, then sets each column's editor and text by
		/// parameter type. Types not listed keep empty text cells.
		/// </summary>
		private ITreeNodeExt2 AddSettingLV(IActionParameter parm)
		{
			if(parm==null)
				return null;
			List<string> rowData = new List<string>(SettingsLVColCount);
			List<ColumnType> colTypes = new List<ColumnType>(SettingsLVColCount);
			for (int i = 0; i < SettingsLVColCount; i++)
			{
				rowData.Insert(i, string.Empty);
				colTypes.Insert(i, ColumnType.Text);
			}
			ITreeNodeExt2 node = ((ITreeNodeExt2)_ldtSettings.RootNode).AddChild(string.Empty, rowData.ToArray(), colTypes.ToArray());
			node.UserData = parm;
			switch (parm.Type)
			{
				// The value combo offers the sources valid for the action's type plus a custom
				// string entry. That entry shows the current custom value when it is in use, and
				// the entry matching ValidMember is selected.
				case ParameterTypes.CommandText:
				case ParameterTypes.DialogTitle:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					List<ComboBoxData> valData = new List<ComboBoxData>();
					switch (parm.Action.Type)
					{
						case ActionTypes.Jump:
						case ActionTypes.OpenDialog:
							valData.Add(new ComboBoxData(Resources.Strings.ACTIONS_PARAMETER_VALUE_REPORTNAME, ValidMembers.IReport));
							break;
						case ActionTypes.SetParameters:
						case ActionTypes.RecalcReport:
						case ActionTypes.ExportReport:
						case ActionTypes.CloseDialog:
							valData.Add(new ComboBoxData(Resources.Strings.ACTIONS_PARAMETER_VALUE_ACTIONTYPE, ValidMembers.ActionType));
							break;
						case ActionTypes.SelectMember:
							valData.Add(new ComboBoxData(Resources.Strings.ACTIONS_PARAMETER_VALUE_ACTIONTYPE, ValidMembers.ActionType));
							valData.Add(new ComboBoxData(Resources.Strings.ACTIONS_PARAMETER_VALUE_LISTNAME, ValidMembers.ListName));
							break;
						case ActionTypes.BatchPrint:
							valData.Add(new ComboBoxData(Resources.Strings.ACTIONS_PARAMETER_VALUE_ACTIONTYPE, ValidMembers.ActionType));
							valData.Add(new ComboBoxData(Resources.Strings.ACTIONS_PARAMETER_VALUE_BOOKNAME, ValidMembers.BookName));
							break;
					}
					string customItem = Resources.Strings.ACTIONS_PARAMETER_VALUE_CUSTOMSTRING;
					CommandTextParameter commandTextParameter = parm as CommandTextParameter;
					if (commandTextParameter != null && commandTextParameter.ValidMember == ValidMembers.IString)
						customItem += String.Format(" ({0})", commandTextParameter.Value);
					valData.Add(new ComboBoxData(customItem, ValidMembers.IString));
					node.SetColumnType((int)LVColumns.SettingValue, ColumnType.ComboBox);
					node.SetComboItems((int)LVColumns.SettingValue, valData);
					// pos counts entries until the one whose value equals ValidMember.
					int pos = 0;
					foreach (ComboBoxData dat in valData)
					{
						if (commandTextParameter.ValidMember == (ValidMembers)dat.UserData)
						{
							node.SetComboSelection((int)LVColumns.SettingValue, pos);
							break;
						}
						++pos;
					}
					break;
				// These types show the parameter's value in a combo cell; editing happens through
				// the cell's button in SettingsLV_OnButtonSubControlClick.
				case ParameterTypes.JumpTarget:
				case ParameterTypes.SelectedMember:
				case ParameterTypes.Folder:
				case ParameterTypes.EmailTo:
				case ParameterTypes.EmailCc:
				case ParameterTypes.EmailBcc:
				case ParameterTypes.ExportDirectory:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					SetColumnNode(node, (int)LVColumns.SettingValue, ColumnType.ComboBox, parm.Value);
					break;
                // Free text cell; SettingsLV_OnNodeEdited copies the typed text into the
                // parameter.
                case ParameterTypes.FileExtension:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
                    SetColumnNode(node, (int)LVColumns.SettingValue, ColumnType.EditBox, parm.Value);
                    break;
                // Value combo filled from the parameter's own combo values and selection.
                case ParameterTypes.ExportType:
                case ParameterTypes.ShowPrintSettings:
                case ParameterTypes.DialogResult:
                case ParameterTypes.Position:
                case ParameterTypes.ShowScrollbars:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					SetColumnValueComboBox(node, parm);
					break;
				// The value cell opens a context browser as its drop-down, and
				// ContextObjBrowser_SelectionChanged stores the choice.
				case ParameterTypes.GlobalList:
				case ParameterTypes.ActionResult:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					SetColumnNode(node, (int)LVColumns.SettingValue, ColumnType.ExtendedComboBoxWithButton, parm.Value);
					ContextBrowserExternalDocument docRIAR = AddContextBrowserExternalDocument(parm, true);
					node.SetComboBoxExtControlData((int)LVColumns.SettingValue, docRIAR.ListViewDocument, false, false);
					break;

				// The name cell picks a context object through the browser. In Refresh mode the
				// value is the refresh-type combo, with a range shown as "<range caption>
				// (A1:B3)"; otherwise it is a plain combo.
				case ParameterTypes.Optional:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.ExtendedComboBoxWithButton, parm.Name);
					ContextBrowserExternalDocument doc = AddContextBrowserExternalDocument(parm, true);
					node.SetComboBoxExtControlData((int)LVColumns.SettingName, doc.ListViewDocument, false, false);
					OptionalParameter optParam = parm as OptionalParameter;
					if (optParam.OptInput == OptionalInput.Refresh)
					{
						SetColumnValueComboBox(node, parm);
						if (optParam.RefreshType == RefreshType.Range)
							node.SetColumnText((int)LVColumns.SettingValue, Resources.Strings.ACTIONS_REFRESHTYPE_RANGE + " (" + optParam.RefreshRange + ")");
					}
					else
						SetColumnNode(node, (int)LVColumns.SettingValue, ColumnType.ComboBox, parm.Value);
					break;

				case ParameterTypes.ElementsOutputFormat:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					node.SetColumnType((int)LVColumns.SettingValue, ColumnType.ComboBox);
					ElementsOutputFormatParameter elementsOutputFormatParm = parm as ElementsOutputFormatParameter;
					if (elementsOutputFormatParm != null)
					{
						node.SetComboItems((int)LVColumns.SettingValue, elementsOutputFormatParm.ComboOutputTypes());
						int comboSelection = elementsOutputFormatParm.ComboSelection;
						node.SetComboSelection((int)LVColumns.SettingValue, comboSelection);
						// The custom-attribute formula output or no valid selection shows the
						// parameter's caption instead of a combo entry.
						if (elementsOutputFormatParm.OutputValue == EOutputCellValue.eOCVCustomAttribFormula || comboSelection < 0)
							node.SetColumnText((int)LVColumns.SettingValue, elementsOutputFormatParm.Caption);
					}
					break;

				// Free text edit; SettingsLV_OnNodeEdited parses it and stores -1 for invalid
				// input.
				case ParameterTypes.Width:
				case ParameterTypes.Height:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					SetColumnNode(node, (int)LVColumns.SettingValue, ColumnType.EditBox, parm.Value);
					break;

				// The placeholder row shows only its "add setting" text, read only.
				case ParameterTypes.LazyUser:
					SetColumnNode(node, (int)LVColumns.SettingName, ColumnType.Text, parm.Name);
					SetColumnNode(node, (int)LVColumns.SettingValue, ColumnType.Text, parm.Value);
					break;
			}
			return node;
		}
		#endregion

		/// <summary>
		/// Removes the row by index, then the setting from the current action, and selects a
		/// neighbouring row. SetParameters rebuilds because its placeholder depends on the
		/// remaining settings.
		/// </summary>
		private void RemoveSetting(ITreeNode node)
		{
			if (node == null || _currentAction == null)
				return;

			IActionParameter parm = node.UserData as IActionParameter;

			(_ldtSettings.RootNode as ITreeNodeExt2).RemoveChild(node.Index, true, true);
			(_currentAction as Action).RemoveSetting(parm);
			if (_currentAction.Type == ActionTypes.SetParameters)
				RecreateSettingsLV();
			RestoreLVSelection(_ldtSettings, node);
		}

		/// <summary>
		/// Inserts the parameter before the placeholder: with 3 parameters including it, pos is 2.
		/// The row is moved to the same index so view and model agree.
		/// </summary>
		private ITreeNodeExt2 AddParameter(IActionParameter parm)
		{
			if(parm==null)
				return null;

			int parametersCount = parm.Action.ParametersCount;
			int lazyCount = (_useLazyButtons && parm.Action.AllowParameters) ? 1 : 0;
			
			int pos = parametersCount - lazyCount;
			parm.Action.InsertParameter(pos,parm);
			ITreeNodeExt2 node = AddParameterLV(parm);
			if (node != null)
				node.Index = pos;
			UpdateErrorsInfo(true);
			return node;
		}

		#region AddParameterLV
		/// <summary>
		/// Only Optional parameters get a browser-driven name cell and a value combo. Every row,
		/// including the placeholder, then gets name and value text from the parameter.
		/// </summary>
		private ITreeNodeExt2 AddParameterLV(IActionParameter parm)
		{
			if(parm==null)
				return null;
			List<string> rowData = new List<string>(ParametersLVColCount);
			List<ColumnType> colTypes = new List<ColumnType>(ParametersLVColCount);
			for (int i = 0; i < ParametersLVColCount; i++)
			{
				rowData.Insert(i, string.Empty);
				colTypes.Insert(i, ColumnType.Text);
			}
			ITreeNodeExt2 node = ((ITreeNodeExt2)_ldtParameters.RootNode).AddChild(string.Empty, rowData.ToArray(), colTypes.ToArray());
			node.UserData = parm;
			switch (parm.Type)
			{
				case ParameterTypes.Optional:
					SetColumnNode(node, (int)LVColumns.ParameterName, ColumnType.ExtendedComboBoxWithButton, parm.Name);
					ContextBrowserExternalDocument doc = AddContextBrowserExternalDocument(parm, false);
					node.SetComboBoxExtControlData((int)LVColumns.ParameterName, doc.ListViewDocument, false, false);
					SetColumnNode(node, (int)LVColumns.ParameterValue, ColumnType.ComboBox, parm.Value);
					break;
				
				case ParameterTypes.LazyUser:
					break;
			}
			node.SetColumnText((int)LVColumns.ParameterName, parm.Name);
			node.SetColumnText((int)LVColumns.ParameterValue, parm.Value);
			return node;
		}
		#endregion

		/// <summary>
		/// Removes the row, then the parameter from the current action, and selects a neighbouring
		/// row.
		/// </summary>
		private void RemoveParameter(ITreeNode node)
		{
			if(node==null || _currentAction==null)
				return;

			IActionParameter parm = node.UserData as IActionParameter;
			(_ldtParameters.RootNode as ITreeNodeExt2).RemoveChild(node.Index, true, true);
			_currentAction.RemoveParameter(parm);
			RestoreLVSelection(_ldtParameters, node);
		}
		#endregion

		#region ContextBrowser
		/// <summary>
		/// Called by PerformCustomDialog before the geometry is applied; its body is empty.
		/// </summary>
		private static void CustomizeDialog(CustomDataDialog dlg)
		{
		}

		/// <summary>
		/// Creates a context browser for Optional, ActionResult or GlobalList parameters and stores
		/// it on the parameter; for other types it returns null.
		/// </summary>
		private ContextBrowserExternalDocument AddContextBrowserExternalDocument(IActionParameter currentParm, bool fromSettingsLV)
		{
			if (currentParm.Type != ParameterTypes.Optional && currentParm.Type != ParameterTypes.ActionResult && currentParm.Type != ParameterTypes.GlobalList)
				return null;
			IContextObjectParameter coParm = currentParm as IContextObjectParameter;
			if (coParm == null)
				return null;

			// Context browsers
			ContextBrowserExternalDocument browser = new ContextBrowserExternalDocument();
			browser.ApplicationConnection = _appConnection;
			// SelectionStructureMode keeps this full set even though StructureMode is replaced
			// below.
			browser.StructureMode = ContextStructureMode.Position | ContextStructureMode.Parameters | ContextStructureMode.Variables | ContextStructureMode.Formats | ContextStructureMode.Formulas | ContextStructureMode.Cells | ContextStructureMode.Tables;
			browser.SelectionStructureMode = browser.StructureMode;
			
			IReportBase report;
			// For a Jump, optional settings browse the list's source report. Other parameters
			// browse the jump's target report, or none when the target is a formula. Any other
			// action uses the source report.
			if (_currentAction is Jump)
			{
				if (currentParm is OptionalParameter && fromSettingsLV == true)
				{
					report = _actionsList.Source;
				}
				else
				{
					Jump jump = _currentAction as Jump;
					JumpTargetParameter param = jump.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
					if (param != null && param.ValidMember == ValidMembers.IReport)
						report = jump.Report;
					else
						report = null;
				}
			}
			else
			{
				report = _actionsList.Source;
			}
			// Settings of a SetParameters action get no local context and no structure to browse.
			if (currentParm.Action.Type == ActionTypes.SetParameters && fromSettingsLV == true)
			{
				browser.LocalContext = null;
				browser.StructureMode = ContextStructureMode.None;
			}
			else
			{
				browser.LocalContext = report == null ? null : report.FindContext(_engine);
				browser.StructureMode = coParm.StructureMode;

			}
			browser.Attach();
			browser.Reload();
			if (coParm.ContextObj != null)
				browser.SelectItem(coParm.ContextObj);
			// Stored on the parameter so later handlers reach the same browser through
			// coParm.Browser.
			coParm.Browser = browser;
			return browser;
		}

		/// <summary>
		/// Stops two optional parameters of the same list from pointing at one context object by
		/// listing every other optional's object as forbidden. In settings, an optional that can
		/// take Refresh gets a custom Refresh item unless another optional setting already uses
		/// Refresh, so at most one setting is in Refresh mode.
		/// </summary>
		private void UpdateForbiddenItemsAndSelection(IActionParameter currentParm, bool fromSettingsLV)
		{
			IContextObjectParameter coParm = currentParm as IContextObjectParameter;
			if (coParm == null || coParm.Browser == null)
				return;
			coParm.Browser.ForbiddenItems.Clear();

			if (coParm is OptionalParameter)
			{
				ReadOnlyCollection<IActionParameter> parameters = fromSettingsLV ? _currentAction.GetSettings() : _currentAction.GetParameters();
				foreach (IActionParameter actionParam in parameters)
				{
					if (coParm != actionParam && actionParam is OptionalParameter && (actionParam as OptionalParameter).ContextObj != null)
						coParm.Browser.ForbiddenItems.Add((actionParam as OptionalParameter).ContextObj);
				}
			}

			int custSelection = -1;
			OptionalParameter optPrm = currentParm as OptionalParameter;
			if (fromSettingsLV && optPrm != null && optPrm.CanContainsRefresh)
			{
				bool isRefreshContains = false;
				foreach (IActionParameter param in currentParm.Action.GetSettings())
				{
					if (param != currentParm && param.Type == ParameterTypes.Optional && ((OptionalParameter)param).OptInput == OptionalInput.Refresh)
					{
						isRefreshContains = true;
						break;
					}
				}
				if (isRefreshContains == false)
				{
					List<object> customParmItems = new List<object>();
					customParmItems.Add(Resources.Strings.ACTIONS_CONTEXTBROWSER_REFRESH);
					coParm.Browser.CustomDataList = customParmItems;
					coParm.Browser.CustomDataListCaption = Resources.Strings.ACTIONS_CONTEXTBROWSER_OPTIONALINPUTS;
					if (optPrm.OptInput == OptionalInput.Refresh)
						custSelection = 0;
				}
			}

			// After the reload, the custom item or the stored object is reselected, and the row's
			// combo selection is synced to that browser node.
			coParm.Browser.Reload();
			bool isSelected = false;
			if (custSelection != -1)
			{
				coParm.Browser.SelectCustomItem(custSelection);
				isSelected = true;
			}
			else if (coParm.ContextObj != null)
			{
				coParm.Browser.SelectItem(coParm.ContextObj);
				isSelected = true;
			}
			if (isSelected)
				FixContextBrowserSelection(coParm, fromSettingsLV ? _ldtSettings : _ldtParameters, fromSettingsLV ? (int)LVColumns.SettingName : (int)LVColumns.ParameterName);
		}

		/// <summary>
		/// Sets the list row's combo selection to the ID of the node selected in the browser, so
		/// the cell shows the browser's choice.
		/// </summary>
		void FixContextBrowserSelection(IContextObjectParameter coParm, ListDocTree tree, int colId)
		{

			ITreeNode ctx2Node = GetSelectionSafe(coParm.Browser.ListViewDocument);
			ITreeNode actionsNode = GetSelectionSafe(tree);
			if (ctx2Node != null && actionsNode != null)
				((ITreeNodeExt2)actionsNode).SetComboSelection(colId, ctx2Node.ID);
		}

		/// <summary>
		/// First selected node of a document, or null when there is no selection.
		/// </summary>
		ITreeNode GetSelectionSafe(IListBaseDocument doc)
        {
            ITreeNodeCollection ctx2Sel = doc.GetSelection();
            if (ctx2Sel == null)
                return null;

			return (ITreeNode)ctx2Sel.Cast<INode>().FirstOrDefault();
        }
		#endregion

		#region Custom data dialog

		/// <summary>
		/// Opens the formula editor for an action, with a spreadsheet parser bound to the list's
		/// engine and cell. It starts centered over this form; stored registry values then override
		/// position, size and splitter, and the first use stores the defaults. On OK with at least
		/// one entry, text gets the first entry's text, the action and list are marked modified and
		/// the geometry is saved.
		/// </summary>
		DialogResult PerformCustomDialog(IAction action, string caption, ref string text, bool showTab)
		{
			// A null action, an empty caption or null text returns Cancel without showing
			// anything.
			if (action == null || string.IsNullOrEmpty(caption) || text == null)
				return DialogResult.Cancel;

			IEngineContext engine = _appConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(this._actionsList.Engine.Engine);
			using (CustomDataDialog dlg = new CustomDataDialog(_appConnection, new SpreadsheetParser(engine, this._actionsList.CellRow, this._actionsList.CellColumn)))
			{
                dlg.Owner = this;
				dlg.LocalContext = action.SourceReport.FindContext(_engine);
				dlg.ShowEditor();
				dlg.Text = caption;
				dlg.EnabledTabVariables = showTab;
				CustomizeDialog(dlg);
				int splitter = 0;
				SplitContainer splitCntr = null;
                Point location = Location;
				// Centering: a form at (100,100) sized 600 by 500 with a 400 by 300 dialog gives
				// (100 + 100, 100 + 100) = (200,200).
				int xPos = location.X + (Size.Width - dlg.Width) / 2;
				int yPos = location.Y + (Size.Height - dlg.Height) / 2;
				int width = dlg.Width;
				int height = dlg.Height;
				if (showTab)
				{
					// The splitter position is only tracked when the variables tab is shown.
					foreach (Control cntr in dlg.Controls)
					{
						if (cntr is SplitContainer)
						{
							splitCntr = cntr as SplitContainer;
							splitter = splitCntr.SplitterDistance;
							break;
						}
					}
				}
				Registry.Load(Registry.Text.CustomDlgLeft, ref xPos);
				Registry.Load(Registry.Text.CustomDlgTop, ref yPos);
				Registry.Load(Registry.Text.CustomDlgWidth, ref width);
				Registry.Load(Registry.Text.CustomDlgHeight, ref height);
				Registry.Load(Registry.Text.CustomDlgSplitter, ref splitter);

				dlg.StartPosition = FormStartPosition.Manual;
				dlg.Location = new Point(xPos, yPos);
				dlg.Size = new Size(width, height);
				if (showTab == true && splitCntr != null)
					splitCntr.SplitterDistance = splitter;

				// Existing text is preloaded as one formula entry; empty text opens an empty
				// editor.
				if (!string.IsNullOrEmpty(text))
				{
                    CustomDataCollection customDataCollection;
                    customDataCollection = new CustomDataCollection();
                    customDataCollection.Add(string.Empty, text, CustomDataType.Formula);
                    dlg.CustomDataCollection = customDataCollection;
				}


				// Returning OK also requires the dialog to hold at least one entry.
				if (dlg.ShowDialog(this) == DialogResult.OK && dlg.CustomDataCollection.Count > 0)
				{
                    ICustomData newCollection = dlg.CustomDataCollection[0];
					text = newCollection.Text;
					action.IsModified = true;
					_actionsList.IsModified = true;
					Registry.Write(Registry.Text.CustomDlgLeft, dlg.Location.X);
					Registry.Write(Registry.Text.CustomDlgTop, dlg.Location.Y);
					Registry.Write(Registry.Text.CustomDlgWidth, dlg.Size.Width);
					Registry.Write(Registry.Text.CustomDlgHeight, dlg.Size.Height);
					if (showTab == true && splitCntr != null)
						Registry.Write(Registry.Text.CustomDlgSplitter, splitCntr.SplitterDistance);

					return DialogResult.OK;
				}
			}
			return DialogResult.Cancel;
		}
		#endregion

		#region Actions, settings, parameters routines
		/// <summary>
		/// Maps error flags to the columns of the given list: Mode|Condition on an action gives
		/// [ActionMode, ActionCondition], and flags that have no column in that list are dropped.
		/// </summary>
		private static LVColumns[] GetErrColumns(LVType type, ValueErrorFlags flags)
		{
			List<LVColumns> list = new List<LVColumns>();
			switch (type)
			{
				case LVType.Actions:
					if ((flags & ValueErrorFlags.Mode) != 0)
					{
						list.Add(LVColumns.ActionMode);
						flags &= ~ValueErrorFlags.Mode;
					}					
					if ((flags & ValueErrorFlags.Condition) != 0)
					{
						list.Add(LVColumns.ActionCondition);
						flags &= ~ValueErrorFlags.Condition;
					}
					if ((flags & ValueErrorFlags.Type) != 0)
					{
						list.Add(LVColumns.ActionType);
						flags &= ~ValueErrorFlags.Type;
					}
					break;

				case LVType.Settings:
					if ((flags & ValueErrorFlags.Name) != 0)
					{
						list.Add(LVColumns.SettingName);
						flags &= ~ValueErrorFlags.Name;
					}
					if ((flags & ValueErrorFlags.Value) != 0)
					{
						list.Add(LVColumns.SettingValue);
						flags &= ~ValueErrorFlags.Value;
					}

					break;

				case LVType.Parameters:
					if ((flags & ValueErrorFlags.Name) != 0)
					{
						list.Add(LVColumns.ParameterName);
						flags &= ~ValueErrorFlags.Name;
					}
					if ((flags & ValueErrorFlags.Value) != 0)
					{
						list.Add(LVColumns.ParameterValue);
						flags &= ~ValueErrorFlags.Value;
					}
					break;
			}

			return list.ToArray();
		}
		#endregion

		#region Formatting
		/// <summary>
		/// Display text for each mode; unknown modes get the "select" text. The WhenPrinted text is
		/// used as a format string with the book's name in UpdateActionModes.
		/// </summary>
		private static string GetModeString(ActionModes mode)
		{
			switch (mode)
			{
				case ActionModes.Hyperlink:
					return Resources.Strings.ACTIONS_COMBO_MODES_HYPERLINK;
				case ActionModes.HyperlinkRPopup:
					return Resources.Strings.ACTIONS_COMBO_MODES_HYPERLINK_RPOPUP;
				case ActionModes.HyperlinkLPopup:
					return Resources.Strings.ACTIONS_COMBO_MODES_LPOPUP;
				case ActionModes.RPopup:
					return Resources.Strings.ACTIONS_COMBO_MODES_RPOPUP;
				case ActionModes.ButtonClick:
					return Resources.Strings.ACTIONS_COMBO_MODES_BUTTONCLICK;
				case ActionModes.CellEdited:
					return Resources.Strings.ACTIONS_COMBO_MODES_CELLEDITED;
				case ActionModes.Drag:
					return Resources.Strings.ACTIONS_COMBO_MODES_DRAG;
				case ActionModes.Drop:
					return Resources.Strings.ACTIONS_COMBO_MODES_DROP;
				case ActionModes.OnReportLoaded:
					return Resources.Strings.ACTIONS_COMBO_MODES_ONREPORTLOADED;
				case ActionModes.SelChange:
					return Resources.Strings.ACTIONS_COMBO_MODES_SELCHANGE;
				case ActionModes.Chart:
					return Resources.Strings.ACTIONS_COMBO_MODES_CHART_LeftClick;
				case ActionModes.DialogOk:
					return Resources.Strings.ACTIONS_COMBO_MODES_DIALOG_OK;
				case ActionModes.DialogCancel:
					return Resources.Strings.ACTIONS_COMBO_MODES_DIALOG_CANCEL;
                case ActionModes.WhenPrinted:
                    return Resources.Strings.ACTIONS_COMBO_MODES_WHENPRINTED;
				default:
					return Resources.Strings.ACTIONS_COMBO_SELECT;
			}
		}
		#endregion

		#region Error handling
		/// <summary>
		/// Marks one cell of the row with an error text.
		/// </summary>
		private void AddError(ITreeNodeExt2 node, int columnID, string errText)
		{
			node.AddError(columnID, errText);
		}
		#endregion

		#region Columns width
		/// <summary>
		/// Each data column starts from an even share of the view width and then loads its saved
		/// width.
		/// </summary>
		static void SetLVColWidth(ListViewTree lv, string TextPrefix)
		{
			int colCnt = lv.Columns.ChildCount - 1;
			int fullwidth = lv.Width - colCnt;
			// Even share: 3 data columns in a 400 px view get (400 - 3) / 3 = 132.
			int width = fullwidth / colCnt;
			int newWidth = width;
			foreach (IColumnNode node in lv.Columns)
			{
				if (node.ID != 0)
				{
					// newWidth carries over between columns, so a column with no saved key gets
					// the value the previous column ended with, and Registry.Load stores that.
					Registry.Load(TextPrefix + (LVColumns)node.ID, ref newWidth);
					node.Width = newWidth;
					node.IsSizable = true;
				}	
			}
		}

		/// <summary>
		/// Writes each data column's width under prefix plus enum name, for example
		/// "ColWidthActionType".
		/// </summary>
		static void SaveLVColWidth(ListViewTree lv, string TextPrefix)
		{
			foreach (IColumnNode node in lv.Columns)
			{
				if (node.ID != 0)
				{
					string postfix = ((LVColumns)node.ID).ToString();
					if (!string.IsNullOrEmpty(postfix))
						Registry.Write(TextPrefix + postfix, node.Width);
				}
			}
		}
		#endregion
		
		#region Various methods

		/// <summary>
		/// Sets a cell's editor type and text together.
		/// </summary>
		static void SetColumnNode(ITreeNodeExt2 node, int columnID, ColumnType type, string text)
		{
			node.SetColumnType(columnID, type);
			node.SetColumnText(columnID, text);
		}

		/// <summary>
		/// Makes the Value cell a combo filled from the parameter's combo values and selection.
		/// </summary>
		static void SetColumnValueComboBox(ITreeNodeExt2 newNode, IActionParameter parm)
		{
            newNode.SetColumnType((int)LVColumns.SettingValue, ColumnType.ComboBox);
            IComboBoxParameter comboParm = parm as IComboBoxParameter;
            if (comboParm == null)
                return;
			newNode.SetComboItems((int)LVColumns.SettingValue, comboParm.ComboValues());
            newNode.SetComboSelection((int)LVColumns.SettingValue, comboParm.ComboSelection);
            // The ShowPrintSettings row is disabled unless the action's Folder setting has a book.
            if (parm.Type == ParameterTypes.ShowPrintSettings)
            {
                FolderParameter folder = parm.Action.GetSetting(ParameterTypes.Folder) as FolderParameter;
                newNode.Disabled = (folder == null || folder.Book == null);
            }
		}

		/// <summary>
		/// Prefers the following row, else the preceding one. It selects that row on the old row's
		/// first selected column, 0 if none, and returns it; null when no neighbour exists or the
		/// old row is not an ITreeNodeExt2.
		/// </summary>
		static ITreeNodeExt2 RestoreLVSelection(ListDocTree doc, ITreeNode oldSel)
		{
            ITreeNode nextSel = oldSel.GetNextNode(true, true) as ITreeNode;
            if (nextSel == null)
                nextSel = oldSel.GetPreviousNode(true, true) as ITreeNode;

			ITreeNodeExt2 resNode = oldSel as ITreeNodeExt2;
			if (resNode == null)
				return null;
			if (nextSel != null)
			{
				int columnID = resNode.SelectedColumns != null && resNode.SelectedColumns.Count > 0 ? resNode.SelectedColumns[0] : 0;
                doc.SelectNode(nextSel.ID, true, columnID);
			}
			return nextSel as ITreeNodeExt2;
		}

		/// <summary>
		/// Selects the row's column in its own document and scrolls it into view; a null row or a
		/// row without a document is ignored.
		/// </summary>
		void SelectNode(ITreeNode selectNode, int columnID)
		{					   
			if (selectNode != null)
			{
				IListBaseDocument doc = selectNode.Document;
				if (doc != null)
				{
					doc.SelectNode(selectNode.ID, true, columnID);
					doc.EnsureSelectionVisible();
				}
			}
		}
		#endregion

		#region Testing stuff
		#region Test seq of Actions
		public bool TestParameters(IAction action)
		{
			return true;
		}
		#endregion

		#region Test seq of Settings
		public bool TestSettings(IAction action)
		{
			return true;
		}

		#endregion

		#region Test seq of actions
		public bool TestActions()
		{
			return true;
		}
		#endregion

		#endregion
		
		#region Lazy user elements in listview

		/// <summary>
		/// Placeholder row shown last in the settings or parameters list. Its name is the "add
		/// setting" or "add parameter" text by location and its value is empty. It reports no
		/// errors and reads and writes no XML.
		/// </summary>
		class LazyUserParameter : ActionParameter
		{
			public LazyUserParameter(IAction action, ParameterLocations location) : base(action) { _location = location; }

			public override string Name
			{
				get
				{
					switch (_location)
					{
						case ParameterLocations.Parameter:
							return Resources.Strings.ACTIONS_LVPARAMETERS_ADDPARAMETER;
						case ParameterLocations.Setting:
							return Resources.Strings.ACTIONS_LVSETTINGS_ADDSETTING;
					}
					return string.Empty;
				}
			}

			public override string Value
			{
				get { return string.Empty; }
			}

			public override ParameterTypes Type { get { return ParameterTypes.LazyUser; } }

			public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs)
			{
			}

			public override void WriteXml(XmlBuilder builder, bool fromInputs)
			{
			}

			public override void ReadXml(XmlLoader loader, bool fromInputs)
			{
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			/// <summary>
			/// Any two instances compare equal by type alone, whatever their action or location.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj == null)
					return false;

				if (GetType() != obj.GetType())
					return false;

				return true;
			}

			/// <summary>
			/// Static comparison: two nulls are equal, a null and an instance are not, otherwise
			/// the instance Equals decides.
			/// </summary>
			public static bool Equals(LazyUserParameter left, LazyUserParameter right)
			{
				if(left==null)
					return right==null;

				return left.Equals(right);
			}

			ParameterLocations _location;
		}

		/// <summary>
		/// Placeholder "add action" row with type and mode LazyUser. It accepts no settings or
		/// parameters, reports no errors and writes no XML; OnClosing removes it from the list.
		/// </summary>
		class LazyUserAction : Action
		{
			public LazyUserAction(IApplicationConnection appConnection, ActionsList actionsList) : base(appConnection, actionsList) { Mode = ActionModes.LazyUser; }
			public override ActionTypes Type { get { return ActionTypes.LazyUser; } }

			public override List<ParameterTypes> RequiredSettings { get { return new List<ParameterTypes>(); } }

			public override List<ActionModes> ForbiddenModes { get { return new List<ActionModes>(); } }

			public override bool AllowParameters { get { return false; } }
			public override bool AllowOptSettings { get { return false; } }

			public override void GetErrorInfo(ref List<ErrorInfo> errors)
			{
			}

			/// <summary>
			/// Setting and parameter mutators ignore their input, so loops that add placeholders to
			/// every action leave this one unchanged.
			/// </summary>
			public override void AddSetting(IActionParameter setting) { }
			public override void AddSetting(IActionParameter setting, bool replace) { }
			internal override bool RemoveSetting(IActionParameter setting) { return false; }

			public override void AddParameter(IActionParameter parm) { }
			public override void InsertParameter(int index, IActionParameter parm) { }
			public override bool RemoveParameter(IActionParameter parm) { return false; }

			public override void WriteXml(XmlBuilder builder)
			{
			}

			public override void ReadXml(XmlLoader loader)
			{
			}


			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			/// <summary>
			/// Any two LazyUserAction instances compare equal.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (obj == null)
					return false;

				if (GetType() != obj.GetType())
					return false;

				Action action = (Action)obj;
				if (Type != action.Type)
					return false;

				return true;
			}

			public static bool Equals(LazyUserAction left, LazyUserAction right)
			{
				if(left==null)
					return right==null;

				return left.Equals(right);
			}

		}
		#endregion

		#region Registry

		/// <summary>
		/// Nested helper that hides Microsoft.Win32.Registry inside this form, which is why Key
		/// spells out the full name.
		/// </summary>
		class Registry
		{
			internal static RegistryKey Key
			{
				// Opens or creates the form's subkey under HKEY_CURRENT_USER on every access.
				get { return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\TORVODEX AG\OlapStudio\Actions"); }
			}

			/// <summary>
			/// A missing value is created from the passed default and false is returned; a present
			/// value replaces value and true is returned.
			/// </summary>
			internal static bool Load(string name, ref int value)
			{
				object data = Key.GetValue(name);
				if (data == null)
				{
					Write(name, value);
					return false;
				}
				value = (int)data;
				return true;
			}

			internal static void Write(string name, object value)
			{
				Key.SetValue(name, value);
			}

			/// <summary>
			/// Tells whether a value is stored under the name, without creating one.
			/// </summary>
			internal static bool ExistKey(string name) 
			{
				object data = Key.GetValue(name);
				return (data != null); 
			}

			/// <summary>
			/// Value names in the subkey. ActionsCol, SettingsCol and ParametersCol share the
			/// "ColWidth" prefix, and the column enum name appended to it keeps each key distinct.
			/// </summary>
			internal class Text
			{
				internal static string ActionsCol
				{
					get { return "ColWidth"; }
				}
				internal static string SettingsCol
				{
					get { return "ColWidth"; }
				}
				internal static string ParametersCol
				{
					get { return "ColWidth"; }
				}
				internal static string SplitterActions
				{
					get { return "SplitActions"; }
				}

				internal static string SplitterSettings
				{
					get { return "SplitSettings"; }
				}

				internal static string ShowErrors
				{
					get { return "ShowErrors"; }
				}

				internal static string UseLazyUserButtonsText
				{
					get { return "UseLazyButtons"; }
				}

				//Custom data dialog
				internal static string CustomDlgLeft { get { return "CustomDlgLeft"; } }
				internal static string CustomDlgTop { get { return "CustomDlgTop"; } }
				internal static string CustomDlgWidth { get { return "CustomDlgWidth"; } }
				internal static string CustomDlgHeight { get { return "CustomDlgHeight"; } }
				internal static string CustomDlgSplitter { get { return "CustomDlgSplitPosition"; } }
			}
		}
		#endregion

		#region XML serialization elements

		/// <summary>
		/// Element names of the clipboard XML written by CopyAction and read by PasteAction.
		/// </summary>
		internal static class XmlText
		{
			internal static string ActionClipboardRootElement { get { return "ActionDlg"; } }
			internal static string JumpItself { get { return "JumpItself"; } }
		}
		#endregion

        #region Clipboard object
		/// <summary>
		/// Holds an action's XML text and moves it to and from the clipboard as UTF-8 bytes in a
		/// MemoryStream.
		/// </summary>
		internal class ActionClipboardObject
		{
			private string _xmlstr;
			
			public ActionClipboardObject(string xmlstr)
			{
				_xmlstr = xmlstr;
			}

			public string Xmlstr { get { return _xmlstr; } }

			// The XML text travels as a plain byte stream, so no object deserialization takes place on paste.
			public System.IO.MemoryStream ToStream()
			{
				return new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(_xmlstr ?? string.Empty));
			}

			/// <summary>
			/// Returns null when the data object is null or holds no MemoryStream under the format;
			/// UpdateToolbar uses that null to disable paste.
			/// </summary>
			public static ActionClipboardObject FromDataObject(IDataObject dataObj, string format)
			{
				if (dataObj == null)
					return null;
				System.IO.MemoryStream stream = dataObj.GetData(format) as System.IO.MemoryStream;
				if (stream == null)
					return null;
				return new ActionClipboardObject(System.Text.Encoding.UTF8.GetString(stream.ToArray()));
			}
		}
		#endregion

		#region Additional types and data
		/// <summary>
		/// Payload of a mode combo entry: WhenPrinted entries carry their book, all others hold
		/// null.
		/// </summary>
		class ModeUserData
		{
			private ActionModes mode;
			private IBookReport bookReport;

			public ModeUserData(ActionModes _mode)
			{ 
				mode = _mode;
				bookReport = null;
			}

			public ModeUserData(ActionModes _mode, IBookReport _bookReport)
			{ 
				mode = _mode;
				bookReport = _bookReport;
			}

			/// <summary>
			/// Lets combo payloads be compared with ActionModes values and assigned to action.Mode
			/// directly.
			/// </summary>
			public static implicit operator ActionModes(ModeUserData mud)
			{
				return mud.mode;
			}

			public IBookReport BookReport
			{
				get { return bookReport; }
			}
		}
		#endregion

        /// <summary>
        /// Created in the Initialize*LV methods and set as each document's Events;
        /// LV_OnSelectionChanged compares sender with _settingsLVWrapper.
        /// </summary>
        private EventCallbackWrapper _actionsLVWrapper;
        private EventCallbackWrapper _settingsLVWrapper;
        private EventCallbackWrapper _parametersLVWrapper;

    }
}
