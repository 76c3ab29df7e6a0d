/*
 * Shows the utility pane's objects, with one Name/Value column and a toolbar and local menu that
 * offer Help. UtilityPaneView can suspend selection handling, which skips every check done in
 * PaneView. UtilityPaneObjectBase gives utility nodes blank column data and a dialog for editing
 * one string value. Variables is a top-level node over a variables collection. It creates a
 * Variable child for each item and removes a child when its variable raises Deleted. It also
 * handles refresh, clearing values and the two manage dialogs, and copies or pastes XML through
 * the copy-paste manager under the Variable format. New variables and pasting both require Insert
 * permission on the collection.
 */
using System;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Windows.Forms;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.ObjectModel;
using QuaneRaControls;
using EltaNor.Controls;
using EltaNor.Common;

using EltaNor.Panes.Events;
using EltaNor.FormulaEditor;
using EltaNor.Panes.Resources;
using System.Linq;

namespace EltaNor.Panes.UtilityPane
{
	internal class UtilityPaneView : PaneView, IListViewToolbar, ITreeItemToolbar, IListViewLocalMenu, ITreeItemLocalMenu
	{
		#region Constructors
		internal UtilityPaneView(Pane parent, UtilityPaneDocument document) :
			base(parent, document)
		{
			this.BorderStyle = BorderStyle.None;
			this.Dock = DockStyle.Fill;

			base.AttachToolbar(this);
			base.AttachContextMenu(this);

			// The column setup runs before the toolbar is shown and before any node is selected.
			this.InitializeView();

			if (!this.ToolbarVisible)
			{
				this.ToolbarVisible = true;
			}

            // When the root has children, SelectNode(1) is called so the view opens with a
            // selection.
            if ((this.UsedDocument != null) && (this.UsedDocument.RootNode.ChildCount > 0))
            {
                this.UsedDocument.SelectNode(1);
            }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Any exception during column setup is swallowed, so the view can end up without its
		/// column.
		/// </summary>
		private void InitializeView()
		{
			try
			{
				this.ColumnLines = true;
				this.ClientAreaColumnSizing = true;
				this.FitLastColumn = true;
				this.HelpIcons = false;
				
				// A single Name/Value column with ID 1 and an initial width of 150.
				this.Columns.AddColumn(1, Strings.Name_Value, 150);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Only Help is handled here, by opening the utility pane help topic. Every other command
		/// returns false so it can be handled elsewhere.
		/// </summary>
		public bool OnCommand(int itemCmd, int position)
		{
			switch (itemCmd)
			{
				case (int)CommandIndexes.Help:
					ApplicationContext.ApplicationHelp.Open(HelpIDs.PaneUtilityMain);
					break;

				default:
					return false;
			}
			return true;
		}

		#endregion

		#region ITreeItemToolbar Members

		/// <summary>
		/// The toolbar is built once and cached; it gets the default items without an
		/// object-properties button.
		/// </summary>
		IEnumerator ITreeItemToolbar.GetEnumerator()
		{
			if (this._toolbarItems == null)
			{
				ToolbarBuilder tb = new ToolbarBuilder();
				this._toolbarItems = tb.CreateContainer();
				
				PaneObjectBase.AddDefaultToolbarItems(tb, /*addObjectProperties*/ false);
			}
			return _toolbarItems.GetEnumerator();
		}
		#endregion

		#region ITreeItemLocalMenu Members

		/// <summary>
		/// The local menu holds a single Help item, built once and cached.
		/// </summary>
		IEnumerator ITreeItemLocalMenu.GetEnumerator()
		{
			if (this._menuItems == null)
			{
				MenuBuilder mb = new MenuBuilder();
				this._menuItems = mb.CreateContainer();

				mb.AddItem(Strings.TI_Help, CommandIndexes.Help, (int)Images.Help);
			}
			return _menuItems.GetEnumerator();
		}

		#endregion

		#region Protected Methods
		internal bool SuspendSelection
		{
			get { return this._suspendSelection; }
			set { this._suspendSelection = value; }
		}

		/// <summary>
		/// While _suspendSelection is true, the whole PaneView check is skipped: no existence test,
		/// no node removal, no pane notification. The change is therefore never cancelled.
		/// </summary>
		protected override void OnSelectionChanging(ListControlCancelEventArgs e)
		{
			if (!this._suspendSelection)
			{
				base.OnSelectionChanging(e);
			}
		}

		#endregion

		#region IListViewLocalMenu Members

		/// <summary>
		/// The setters of this and the two properties below ignore their values. RouteCommand
		/// always returns false.
		/// </summary>
		public ControlPart ControlPart
		{
			set { }
		}

		public ITreeNodeCollection Nodes
		{
			set { }
		}

		public int ColumnID
		{
			set {  }
		}

		public bool RouteCommand
		{
			get { return false; }
		}

		#endregion

		#region Fields
		private System.Collections.Generic.List<ToolStripItem> _toolbarItems = null;
		private ArrayList _menuItems = null;
		protected bool _suspendSelection = false;
		#endregion
	}

	/// <summary>
	/// Base class for utility pane nodes. Column data defaults to String type and empty text, and
	/// derived classes supply the value editing.
	/// </summary>
	internal abstract class UtilityPaneObjectBase : PaneObjectBase, ITreeItemEditEvents, ITreeItemColumnDataExt, ITreeItemColumnData, ITreeItemEventExt, ITreeItemEvent
	{
		protected ColumnType _columnType;

		public UtilityPaneObjectBase(PaneObjectBase parentPaneObject)
			: base(parentPaneObject)
		{
		}

		protected virtual ColumnType OnGetColumnType(int id)
		{
			return ColumnType.String;
		}

		protected virtual void OnButtonSubControlClick(int columnID)
		{
		}

		#region Public methods
		public void ButtonSubControlClick(int columnID)
		{
			OnButtonSubControlClick(columnID);
		}
		/// <summary>
		/// The default text is empty for every column ID.
		/// </summary>
		public virtual string this[int id]
		{
			get
			{ 
				return "";
			}
		}

		public ColumnType GetColumnType(int id)
		{
			return OnGetColumnType(id);
		}

		public object GetSelection(int id)
		{
			return null;
		}

		/// <summary>
		/// Always returns a one-element array holding an empty string. For example, ids {1, 2, 3}
		/// still yield one element.
		/// </summary>
		public virtual string[] GetColumnsText(int[] ids)
		{
			return new string[] { "" };
		}

		/// <summary>
		/// Opens a single-selection dialog holding one String custom-data entry that is seeded with
		/// value. The dialog is captioned with Name and limited to maxLen characters. On OK, value
		/// takes the first entry's text and the method returns true. Cancel or any exception
		/// returns false and leaves value unchanged.
		/// </summary>
		protected bool EditValue(ref string value, int maxLen)
		{
			try
			{
				using (CustomDataDialog dlg = new CustomDataDialog(this.Document.ApplicationConnection))
				{
					dlg.MdxEditorMaxLength = maxLen;
					dlg.SetStyleEditor(false);
					dlg.MultipleSelection = false;
					dlg.SetEditCaption(Name);

					CustomData customData = new CustomData();
					customData.ID = "";
					customData.Type = CustomDataType.String;
					customData.Text = value;
					CustomDataCollection colCustomData = new CustomDataCollection();
					colCustomData.Add(customData);
					dlg.CustomDataCollection = colCustomData;

					if (dlg.ShowDialog(this.Document.ApplicationConnection.Parent.MainWindow) == DialogResult.OK)
					{
						ICustomData dstData = dlg.CustomDataCollection[0];
						value = dstData.Text;
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}
		#endregion
	}

	internal sealed class Variables : UtilityPaneObjectBase
	{
		private PaneDocument _paneDocument;
		private IVariables _variables = null;

		#region Constructors
		/// <summary>
		/// The node is created with no parent pane object. That is why Connection, Document and
		/// ApplicationContext below are overridden to read from the document passed in.
		/// </summary>
		public Variables(PaneDocument document, IVariables variables) :
			base(null)
		{
			this._paneDocument = document;
			this._variables = variables;
		}
		#endregion

		#region Properties
		#region Overridings
		public override object Object
		{
			get { return _variables; }
		}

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
			get { return Strings.Name_Variables; }
		}

		public override string Description
		{
			get { return Strings.Description_Variables; }
		}
		#endregion
		#endregion

		#region Methods
		#region Overridings
		/// <summary>
		/// Variables sorts before ReportVariables and ReportObjects and after StringHierarchies.
		/// Two Variables nodes compare by name. Any other type throws.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			if (paneObjectBase is Variables)
			{
				return String.Compare(
					this.Name,
					paneObjectBase.Name,
					false,
					System.Threading.Thread.CurrentThread.CurrentUICulture);
			}
			else if (paneObjectBase is ReportVariables)
			{
				return -1;
			}
			else if (paneObjectBase is StringHierarchies)
			{
				return 1;
			}
			else if (paneObjectBase is ReportObjects)
			{
				return -1;
			}
			else
			{
				throw new System.NotImplementedException();
			}
		}

		protected override int GetNodeIconIndex(IconType icon)
		{
			if (icon == IconType.Normal || icon == IconType.Expanded)
			{
				return (int)Images.FunctionOnDimensionMemberMap;
			}
			return (int)Images.User5;
		}

		protected override bool OnBranchOpening()
		{
			// The collection is reloaded only when it is empty; a non-empty collection is used as
			// it is.
			if (this._variables.Count == 0)
			{
				// Need to refresh only in case when variables is empty
				this.RefreshInternal();
			}
			foreach (IVariable variable in this._variables)
			{
				// Each child's variable is subscribed to Deleted, so deleting it removes its node
				// through OnVariableDeleted.
				variable.Deleted += new System.EventHandler<System.EventArgs>(OnVariableDeleted);
				this.AddChild(new Variable(this, variable));
			}
			return true;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if (base.OnCommand(cmdID, position))
			{
				return true;
			}

			switch (cmdID)
			{
				case CommandIndexes.Refresh:
					// RefreshInternal reloads the variables collection first, then Refresh
					// rebuilds the nodes from it.
					this.RefreshInternal();
					this.Refresh();
					return true;

				case CommandIndexes.Properties:
					Document.ParentPane.OnCommand(
						this, 
						new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
					return true;

				// The Cut command is reused for the Clear All Values menu item.
				case CommandIndexes.Cut:
					this.ClearAllValues();
					return true;

				case CommandIndexes.ManageVariablesUsers:
					// If the dialog closes with anything but OK, the command counts as handled.
					// After OK the switch breaks and the method returns false.
					Forms.ManageValuesForUsersForm usersDlg = new Forms.ManageValuesForUsersForm(this.Connection);
					if (usersDlg.ShowDialog(this.Connection.Parent.MainWindow) != DialogResult.OK)
					{
						return true;
					}
					break;

				case CommandIndexes.ManageVariables:
					Forms.ManageValuesForVariablesForm variablesDlg = new Forms.ManageValuesForVariablesForm(this.Connection, null);
					if (variablesDlg.ShowDialog(this.Connection.Parent.MainWindow) != DialogResult.OK)
					{
						return true;
					}
					break;
			}
			return false;
		}

		protected internal override IDataObject Copy()
		{
			// The collection writes itself into an XML document rooted at Clipboard. That XML is
			// handed to the copy-paste manager under the Variable format.
			XmlBuilder builder = new XmlBuilder("Clipboard", 1);
			this._variables.Copy(builder);
			return _copyPasteManager.Copy(builder.Result, PanesDataFormats.Variable);
		}

		protected internal override void Import(IDataObject data)
		{
			// Import and Paste both produce XML that goes to Paste(string) below.
			this.Paste(_copyPasteManager.Import(data, PanesDataFormats.Variable));
		}

		protected internal override void Paste()
		{
			this.Paste(_copyPasteManager.Paste(PanesDataFormats.Variable));
		}

		private void ClearAllValues()
		{
			// Nothing is cleared unless the user answers Yes.
			if (this.ApplicationContext.Messages.Question(String.Format(Strings.Question_ClearVariables,
				Strings.Question_GlobalVariables))
				!= QuestionResult.Yes)
			{
				return;
			}

			// Only user variables and system user variables are cleared; other system variables
			// are skipped. Update runs after each one is cleared.
			foreach (IVariableBase variable in this._variables.Where(o => !o.IsSystemVariable || o.IsSystemUserVariable))
			{
				variable.ClearAllValues();
				variable.Update();
			}
		}

		/// <summary>
		/// Null or empty XML is ignored. The XML is accepted if any of four root element names is
		/// found, tried in order until one matches. After pasting, the collection is reloaded and
		/// the nodes rebuilt. The node for entry 0 of the pasted list is then selected and scrolled
		/// into view, if it is found.
		/// </summary>
		private void Paste(string xml)
		{
			if (!String.IsNullOrEmpty(xml))
			{
				XmlLoader loader = new XmlLoader(xml, false);

				ContextObjectIDManager contextObjectIDManager = new ContextObjectIDManager(true);

				if (loader.SelectElement("ReportVariables")
					|| loader.SelectElement("ProjectVariables")
					|| loader.SelectElement("ReportVariable")
					|| loader.SelectElement("ProjectVariable"))
				{
					var pastedVariables = this._variables.Paste(loader, contextObjectIDManager, true);
					this.RefreshInternal();
					this.Refresh();

					if (pastedVariables != null)
					{
						if (pastedVariables.Count > 0)
						{
							IVariable lastVariable = pastedVariables[0];
							if (lastVariable != null)
							{
								PaneObjectBase po = this.FindChildByInternalObject(lastVariable);
								if (po != null && (po.TreeNode != null) && (this.Document != null))
								{
									this.Document.SelectNode(po.TreeNode.ID);
									this.Document.EnsureSelectionVisible();
								}
							}
						}
					}
				}
			}
		}

		protected override bool OnDataPasting()
		{
			Paste();
			// Pasting is done here, and false is returned to the caller.
			return false;
		}

		protected override IDataObject OnNodeCopying()
		{
			return this.Copy();
		}

		protected override bool RefreshInternal()
		{
			return this._variables.Refresh();
		}

		/// <summary>
		/// Both out values start as null, so a false return leaves them null.
		/// </summary>
		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;

			// The AND keeps only the Insert bit; the comparison is true only when that bit is set.
			// Without it, nothing is added.
			if ((this._variables.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
			{
				return false;
			}
			// The new variable gets a generated name and a Deleted handler before its child node
			// is added. The child's item data is returned through itemData.
			IVariable variable = this._variables.Add(VariablesUtils.GetNewVariableName());
			variable.Deleted += new System.EventHandler<System.EventArgs>(OnVariableDeleted);
			itemData = this.AddChild(new Variable(this, variable));

			return true;
		}

		protected override void UnsubscribeEvents()
		{
		}

		/// <summary>
		/// Delegate removal matches by target and method, so a newly created handler for
		/// OnVariableDeleted detaches the one added earlier.
		/// </summary>
		protected override void UnsubscribeEventsForChild(PaneObjectBase child)
		{
			Variable v = child as Variable;
			if (v != null)
			{
				((IVariable)v.Object).Deleted -= new System.EventHandler<System.EventArgs>(OnVariableDeleted);
			}
		}

		/// <summary>
		/// Removes the child whose internal object is the variable that raised Deleted.
		/// </summary>
		internal void OnVariableDeleted(object sender, EventArgs e)
		{
			this.RemoveChildByInternalObject(sender as IVariable);
		}
		#endregion

		#region PaneObjectBase Members
		protected override IEnumerator ContextMenuItems
		{
			get
			{
				// The items are built once, so the New Variable item's enabled state is fixed when
				// it is first built. The enabled states below are recomputed on every call.
				if (this._contextMenuItems == null)
				{
					MenuBuilder mb = new MenuBuilder();
					this._contextMenuItems = mb.CreateContainer();

					mb.BeginSubMenu(Strings.MI_New);
					mb.AddItem(Strings.MI_OP_Variables_NewVariable, ListViewCommands.AppendItem,
						Images.Variable, this.GetNewItemShortcut()).Enabled =
						((this._variables.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert);
					mb.EndSubMenu();
					mb.AddSeparator();

					mb.AddItem(Strings.MI_ManageValuesForUsers, CommandIndexes.ManageVariablesUsers);
					mb.AddItem(Strings.MI_ManageValuesForVariables, CommandIndexes.ManageVariables);
					mb.AddItem(Strings.MI_ClearAllV, CommandIndexes.Cut);

					mb.AddSeparator();

					mb.AddItem(Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.C | Keys.Control);
					mb.AddItem(Strings.MI_Paste, ListViewCommands.Paste, Images.Paste, Keys.V | Keys.Control);

					mb.AddSeparator();

					mb.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
				}
				// Check if there are any variables that allowed to be cleared
				bool varAreExists = (Connection.CommonSubSystem.Variables.Where(o => o.IsSystemUserVariable || !o.IsSystemVariable).FirstOrDefault() != null);
				this.GetContextMenuItem(CommandIndexes.ManageVariables).Enabled = varAreExists;
				this.GetContextMenuItem(CommandIndexes.ManageVariablesUsers).Enabled = varAreExists;
				this.GetContextMenuItem(CommandIndexes.Cut).Enabled = varAreExists;
				this.GetContextMenuItem(ListViewCommands.Copy).Enabled = this.CanCopy;
				this.GetContextMenuItem(ListViewCommands.Paste).Enabled = this.CanPaste;
				return _contextMenuItems.GetEnumerator();
			}
		}
		#endregion

		#region PaneObjectBase members

		protected override System.Collections.IEnumerator ToolbarItems
		{
			get
			{
				// The New button's enabled state is set only when the toolbar is first built.
				// FixCopyPasteToolbar runs on every call.
				if (this._toolbarItems == null)
				{
					ToolbarBuilder tb = new ToolbarBuilder();
					this._toolbarItems = tb.CreateContainer();

					tb.AddButton(ListViewCommands.AppendItem, (int)Images.Variable, Strings.TI_DP_Variables_NewGlobalVariable).Enabled =
						(this._variables.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
					tb.AddSeparator();

					AddCopyPasteToToolbar(tb, new ListViewCommands[] { ListViewCommands.Copy, ListViewCommands.Paste });
					PaneObjectBase.AddDefaultToolbarItems(tb, /*addObjectProperties*/ false);
				}
				FixCopyPasteToolbar();
				return _toolbarItems.GetEnumerator();
			}
		}
		#endregion

		#region PaneObjectBase Members

		protected internal override bool CanCopy
		{
			get
			{
				// Copy is offered only when the collection contains a user variable.
				return this._variables.ContainsUserVariable;
			}
		}

		protected internal override bool CanPaste
		{
			// Paste needs Insert permission and clipboard data in the Variable format.
			get { return (this._variables.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert &&
				_copyPasteManager.CanPaste(PanesDataFormats.Variable); }
		}

		#endregion

		protected internal override bool CanImport
		{
			// Unlike paste, import checks only Insert permission, because the data is supplied to
			// Import directly.
			get { return (this._variables.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert; }
		}
		#endregion
	}//class
}//namespace
