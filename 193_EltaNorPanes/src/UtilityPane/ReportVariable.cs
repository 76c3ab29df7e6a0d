/*
 * Presents one report variable as a leaf node in a utility pane, with the variable's value as its
 * column text and its unique name as its node name. The node also handles clipboard formats,
 * rename, value editing, delete, clearing values, and context-menu and toolbar state. The
 * constructor subscribes to the variable's Updated, ValueChanged and PropertyChanged events so the
 * tree node redraws when the variable changes; the handlers detach themselves once m_treeNode is
 * null, and UnsubscribeEvents detaches all three. Most command availability goes through
 * GetItemEnableStatus, which combines permission flags, system-variable flags, the owning report's
 * check-out status and type, and the page the variable belongs to. Every successful edit writes to
 * the variable and then calls Update on it.
 */
using System;
using Engine = EltaNor.ObjectModel.bridaLor.Engine;
using QuateTo.Tools.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using AlnoLix.ObjectModel;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using EltaNor.Controls;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using QuaneRaControls;

namespace EltaNor.Panes.UtilityPane
{
	/// <summary>
	/// UI interface for a report variable.
	/// </summary>
	internal sealed class ReportVariable: CopyPasteUtilityPaneObjectBase
	{
		/// <summary>
		/// The wrapped variable; all displayed data comes from it, and its Parent.Parent is the
		/// owning report (see GetReport).
		/// </summary>
		private IReportVariable _variable;

		/// <summary>
		/// Raised by OnCommand for ManageVariables, with the variable itself, not this node, as
		/// sender.
		/// </summary>
		public event EventHandler<EventArgs> ShowVariableSettings;
		
		public ReportVariable(PaneObjectBase parentPaneObject, IReportVariable variable): base(parentPaneObject,  "ReportVariables") 
		{
			_variable = variable;
			_variable.Updated += OnVariableUpdated;
			_variable.ValueChanged += OnVariableUpdated;
			_variable.PropertyChanged += OnPropertyChanged;

			// The column type is fixed here and not recomputed. A read-only name (system variable,
			// or no Write permission) gives a plain text column. Otherwise the column shows a
			// button that opens the value editor through OnButtonSubControlClick.
			if (OnIsNodeNameReadOnly())
				_columnType = ColumnType.Text;
			else
				_columnType = ColumnType.ButtonText;
		}

		/// <summary>
		/// The id is ignored, so every column index yields the variable's current value.
		/// </summary>
		public override string this[int id]
		{
			get
			{
				return _variable.Value;
			}
		}

		public override object Object
		{
			get
			{
				return _variable;
			}
		}

		/// <summary>
		/// Only Selecting, Deleting and Editing are answered, purely from the IsDeleted flag; any
		/// other operation stays NotTested.
		/// </summary>
		public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
		{
			ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;

			switch (operation)
			{
				case ObjectDatabaseExistenceTestOperation.Selecting:
				case ObjectDatabaseExistenceTestOperation.Deleting:
				case ObjectDatabaseExistenceTestOperation.Editing:
					if (_variable.IsDeleted == true)
					{
						result = ObjectDatabaseExistenceTestResult.DoesNotExist;
					}
					else
					{
						result = ObjectDatabaseExistenceTestResult.Exists;
					}
					break;
			}

			return result;
		}

		public override string Name
		{
			get 
			{
				return _variable.UniqueName; 
			}
		}
		
		public override string Description
		{
			get 
			{ 
				return _variable.Description; 
			}
		}

		protected override ColumnType OnGetColumnType(int id)
		{
			return _columnType;
		}

		/// <summary>
		/// The column button always opens the value editor, whatever column it belongs to.
		/// </summary>
		protected override void OnButtonSubControlClick(int columnID)
		{
			EditVariableValue();
		}

		/// <summary>
		/// The value is edited on a local copy, with Int32.MaxValue as the length limit. It is
		/// written back and Update called only when EditValue returns true, so a cancelled edit
		/// leaves the variable unchanged.
		/// </summary>
		private void EditVariableValue()
		{
			string variableValue = _variable.Value;
			if (EditValue(ref variableValue, Int32.MaxValue))
			{
				_variable.Value = variableValue;

				_variable.Update();
			}
		}


		/// <summary>
		/// System variables sort before user variables. Example: this is a user variable and the
		/// other is a system one, so the first test returns 1 and this node goes after it. Within
		/// the same group, names compare case-sensitively in the current UI culture. Comparing with
		/// any other pane object type throws.
		/// </summary>
		public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			if (paneObjectBase is ReportVariable)
			{
				IReportVariable variable = paneObjectBase.Object as IReportVariable;
				if (variable.IsSystemVariable && !_variable.IsSystemVariable)
					return 1;

				if (!variable.IsSystemVariable && _variable.IsSystemVariable)
					return -1;

				return String.Compare(this.Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
			}

			throw new NotImplementedException();
		}

		/// <summary>
		/// The icon depends only on whether the variable is a system variable.
		/// </summary>
		protected override int GetNodeIconIndex(IconType icon)
		{
			if (_variable.IsSystemVariable == true)
				return (int)Images.ReportVVariable;
			else
				return (int)Images.ReportUVariable;
		}

		public override bool GetDataPresent(string format)
		{
			return GetDataPresent(format, false);
		}

		/// <summary>
		/// The drag-and-drop format is reported only outside the ProgressDesigner application type.
		/// Both text formats and ReportVariableID are always reported; every other format is left
		/// to the base class.
		/// </summary>
		public override bool GetDataPresent(string format, bool autoConvert)
		{
			// Cut and paste between Windows explorer and prodesinger is not allowed
			if (ApplicationContext.ApplicationInfo.Type != ApplicationType.ProgressDesigner && format == CustomDataFormats.PaneDaDDataFormat)
				return true;

			if (format == DataFormats.UnicodeText || format == DataFormats.Text || format == CustomDataFormats.ReportVariableID)
				return true;


			return base.GetDataPresent(format, autoConvert);
		}

		public override string[] GetFormats()
		{
			return this.GetFormats(false);
		}

		/// <summary>
		/// Returns the base formats followed by ReportVariableID and the drag-and-drop format,
		/// copied from the StringCollection into a new array.
		/// </summary>
		public override string[] GetFormats(bool autoConvert)
		{
			StringCollection list = new StringCollection();

			list.AddRange(base.GetFormats(autoConvert));

			list.Add(CustomDataFormats.ReportVariableID);
			list.Add(CustomDataFormats.PaneDaDDataFormat);

			string[] retVal = new string[list.Count];
			list.CopyTo(retVal, 0);

			return retVal;
		}

		public override object GetData(string format)
		{
			return this.GetData(format, false);
		}

		/// <summary>
		/// Text formats give the unique name before the base class is consulted. For other formats
		/// the base class result wins when not null. Only after that is the drag-and-drop format
		/// answered with the encoded variable ID; anything else yields null.
		/// </summary>
		public override object GetData(string format, bool autoConvert)
		{
			// plain text format
			if (format == DataFormats.UnicodeText || format == DataFormats.Text)
			{
				return _variable.UniqueName;
			}

			object retVal = base.GetData(format, autoConvert);
			if (retVal != null)
				return retVal;


			// object format
			if (format == CustomDataFormats.PaneDaDDataFormat)
			{
				return CustomDataFormats.Encode(this._variable.ID.ToString());
			}

			return null;
		}

		/// <summary>
		/// Variables are leaves and never have child nodes.
		/// </summary>
		protected override int OnGetChildCount()
		{
			return 0;
		}

		/// <summary>
		/// Double-click renames user variables and opens properties for system variables.
		/// </summary>
		protected override ListViewCommands OnNodeDoubleClick()
		{
			if (_variable.IsSystemVariable == false)
				return ListViewCommands.Rename;
			else
				return ListViewCommands.Properties;
		}

		/// <summary>
		/// A variable is read-only without Write permission, when its name is read-only, or once it
		/// is deleted.
		/// </summary>
		private bool IsReadOnly()
		{
			if (((_variable.Permission & ObjectPermissionAccess.Write) != ObjectPermissionAccess.Write)
				|| this.OnIsNodeNameReadOnly()
				|| (this._variable.IsDeleted == true))
				return true;

			return false;
		}

		/// <summary>
		/// Because IsReadOnly includes OnIsNodeNameReadOnly, a system variable is refused for every
		/// column, not only the name column. Renaming (column 0) also needs the Rename command to
		/// be enabled, which requires the report to be checked out; if it is not, the user is told
		/// and editing is refused.
		/// </summary>
		protected override bool OnNodeEditing(int columnID)
		{
			// can't edit
			if ((_variable.IsSystemVariable == true && columnID == 0) || (IsReadOnly() == true) )
				return false;


			if (columnID == 0)
			{
				if (GetItemEnableStatus((int)ListViewCommands.Rename) == false)
				{
					Document.ApplicationContext.Messages.Information(Resources.Strings.UtilityPane_NotCheckedOutReport_Edit);
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// After the user confirms, only user or system-user variables are cleared. The clearing is
		/// applied to the variable with the same ID in the report definition context's collection,
		/// not to _variable directly. If no such variable exists, nothing changes.
		/// </summary>
		private void ClearValues()
		{
			if (this._variable != null)
			{
			    if (ApplicationContext.Messages.Question(String.Format(Resources.Strings.Question_ClearVariables, Resources.Strings.Question_ReportVariable)) != QuestionResult.Yes)
					return;

				if (_variable.IsSystemVariable == false || _variable.IsSystemUserVariable == true )
				{
					IReportVariables variables = _variable.Parent.Parent.ReportDefinitionContext.ReportVariables;
					IReportVariable variable = variables.Where(o => o.ID == _variable.ID).FirstOrDefault();

					if (variable != null)
					{
						variable.ClearAllValues();
						variable.Update();
					}

				}
			}
		}

		/// <summary>
		/// The base class gets the first chance to handle the command. A false return means the
		/// command was not handled here.
		/// </summary>
		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if (base.OnCommand (cmdID, position) == true)
				return true;

			switch (cmdID)
			{
				// Cut is the command behind the menu item labelled MI_ClearV, so it clears values
				// instead of cutting the node.
				case CommandIndexes.Cut:
					{
						this.ClearValues();
						return true;
					}
				case CommandIndexes.Refresh:
				{
					// A deleted variable is only reported with a warning. Otherwise it reloads
					// from its source before the node redraws.
					if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
					{
						ApplicationContext.Messages.Warning(global::EltaNor.Panes.Resources.Strings.MB_Message_Nonexistent_Object_Editing, this.m_treeNode.Text);
						return true;
					}

					this.RefreshInternal();
					this.Refresh();
					break;
				}
				case CommandIndexes.Properties:
				{
					// Properties is forwarded to the parent pane as NodeProperties, carrying the
					// tree node's UserData.
					this.Document.ParentPane.OnCommand(this, new global::EltaNor.Panes.Events.PaneCommandEventArgs(global::EltaNor.Panes.Events.PaneCommand.NodeProperties, this.m_treeNode.UserData));
					break;
				}
				case CommandIndexes.ManageVariables:
				{
					if (ShowVariableSettings != null)
						ShowVariableSettings(this._variable, new EventArgs());

					return true;
				}
				case CommandIndexes.Edit:
				{
					if (IsReadOnly() == false)
						EditVariableValue();
					
					break;
				}
				default:
					return false;
			}

			return true;
		}

		protected override bool RefreshInternal()
		{
			return _variable.Refresh();
		}

		protected override IDataObject OnNodeCopying()
		{
			return Copy();
		}

		/// <summary>
		/// Paste is delegated, and false is always returned.
		/// </summary>
		protected override bool OnDataPasting()
		{
			Paste();
			return false;
		}
		
		/// <summary>
		/// Like Copy, it serializes the variable into a "Clipboard" XML document, but hands it to
		/// the copy-paste manager's Export. It returns null when there is no owning report or no
		/// parent.
		/// </summary>
		protected internal override IDataObject Export()
		{
			if(GetReport() != null && _variable != null && _variable.Parent != null )
			{
				XmlBuilder builder = new XmlBuilder("Clipboard", 1);

				_variable.Copy(builder);

				return PaneObjectBase._copyPasteManager.Export(builder.Result, PanesDataFormats.Variable);
			}

			return null;
		}
		
		/// <summary>
		/// Returns null when the variable has no parent or no owning report; otherwise the
		/// copy-paste manager builds the data object from the serialized XML.
		/// </summary>
		protected internal override IDataObject Copy()
		{
			IDataObject dataObject = null;
			IReportBase report = this.GetReport();
			if(report != null && _variable != null && _variable.Parent != null )
			{
				XmlBuilder builder = new XmlBuilder("Clipboard", 1);
				_variable.Copy(builder);
				dataObject=  PaneObjectBase._copyPasteManager.Copy(builder.Result, PanesDataFormats.Variable);
			}

			return dataObject;
		}

		/// <summary>
		/// Pasting is handled by the parent collection node; under any other parent nothing
		/// happens.
		/// </summary>
		protected internal override void Paste()
		{
			// the object gets pasted on UtilityPaneObjects
			if (this.ParentPaneObject is ReportVariables)
				ParentPaneObject.Paste();
		}

		
		/// <summary>
		/// A new item is added under this node's parent, as a sibling, and only when New is
		/// enabled. itemData is always null.
		/// </summary>
		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;

			if (GetItemEnableStatus((int)ListViewCommands.New) == true)
			{
				parent = this.ParentPaneObject.TreeNode;
				return true;
			}
			else
			{
				parent = null;
				return false;
			}
		}

		/// <summary>
		/// The checks run in order: Delete permission and not a system variable, still existing,
		/// then the report check-out state. Unlike OnNodeDeleting, a cut deletes at once without
		/// asking for confirmation.
		/// </summary>
		protected override bool OnNodeCutting(ref bool recursive)
		{
			recursive = true;

			if (((_variable.Permission & ObjectPermissionAccess.Delete)!=ObjectPermissionAccess.Delete) || (_variable.IsSystemVariable == true))
				return false;

			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(global::EltaNor.Panes.Resources.Strings.MB_Message_Nonexistent_Object_Deleting, this.m_treeNode.Text);
				return false;
			}

			if (GetItemEnableStatus((int)ListViewCommands.Delete) == false)
			{
				Document.ApplicationContext.Messages.Information(Resources.Strings.UtilityPane_NotCheckedOutReport_Delete);
				return false;
			}


			_variable.Delete();
			return true;
		}

		/// <summary>
		/// Same checks as OnNodeCutting, but the deletion happens only after the user confirms with
		/// the variable's unique name shown.
		/// </summary>
		protected override bool OnNodeDeleting(ref bool recursive)
		{
			recursive = true;


			if (((_variable.Permission & ObjectPermissionAccess.Delete)!=ObjectPermissionAccess.Delete) || (_variable.IsSystemVariable == true))
				return false;

			if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist)
			{
				ApplicationContext.Messages.Warning(global::EltaNor.Panes.Resources.Strings.MB_Message_Nonexistent_Object_Deleting, this.m_treeNode.Text);
				return false;
			}

			if (GetItemEnableStatus((int)ListViewCommands.Delete) == false)
			{
				Document.ApplicationContext.Messages.Information(Resources.Strings.UtilityPane_NotCheckedOutReport_Delete);
				return false;
			}

			if (ApplicationContext.Messages.Question(Resources.Strings.MB_Message_NodeDeleting, _variable.UniqueName) == QuestionResult.Yes)
			{
				_variable.Delete();
				return true;
			}

			return false;
		}

		protected override void UnsubscribeEvents()
		{
			_variable.Updated -= OnVariableUpdated;
			_variable.ValueChanged -= OnVariableUpdated;
			_variable.PropertyChanged -= OnPropertyChanged;
		}

		protected override void UnsubscribeEventsForChild(PaneObjectBase child)
		{

		}

		/// <summary>
		/// The name is read-only for every system variable, and for user variables lacking Write
		/// permission.
		/// </summary>
		protected override bool OnIsNodeNameReadOnly()
		{
			if (_variable.IsSystemVariable == true)
				return true;


			if ((_variable.Permission &  ObjectPermissionAccess.Write) == ObjectPermissionAccess.Write)
				return false;

			return true;
		}

		/// <summary>
		/// Column 0 renames after validation with a 50-character limit, column 1 sets the value,
		/// and any other column throws. On success the variable is always saved with Update.
		/// </summary>
		protected override bool OnValidateNodeNameAndChangeIt(int columnID, string name)
		{
			if (columnID == 0)
			{
				if (UniqueNameValidator.IsValid(ApplicationContext.Messages, name, 50, UniqueNameType.ReportVariableName) == false)
					return false;

				_variable.UniqueName = name;
			}
			else if (columnID == 1)
			{
				_variable.Value = name;
			}
			else
				throw new ArgumentException("Parameter columnID is wrong!");

			_variable.Update();
			return true;
		}

		/// <summary>
		/// When the tree node is gone, this handler detaches from both events it serves, so later
		/// updates no longer reach this object.
		/// </summary>
		private void OnVariableUpdated(object sender, EventArgs e)
		{
			if (this.m_treeNode != null)
				this.m_treeNode.Refresh();
			else
			{
				_variable.Updated -= OnVariableUpdated;
				_variable.ValueChanged -= OnVariableUpdated;
			}
		}

		/// <summary>
		/// Only unique-name changes redraw the node; the handler detaches itself once the tree node
		/// is gone.
		/// </summary>
		private void OnPropertyChanged(object sender, ReportVariablePropertyChangedEventArgs e)
		{
			if (this.m_treeNode != null)
			{
				if (e.Property == ReportVariableProperty.UniqueName)
					this.m_treeNode.Refresh();
			}
			else
			{
				_variable.PropertyChanged -= OnPropertyChanged;
			}
		}

		#region properties
		/// <summary>
		/// The menu is built once and cached, but item enabled states are recomputed each time the
		/// enumerator is requested.
		/// </summary>
		protected override IEnumerator ContextMenuItems
		{
			get
			{
				if (_contextMenuItems == null)
				{
					MenuBuilder builder = new MenuBuilder();
					_contextMenuItems = builder.CreateContainer();

					ToolStripMenuItem itemRename = builder.AddItem(Resources.Strings.MI_Rename, ListViewCommands.Rename, null, Keys.F2);
					_tsItems.Add(new ToolStripItemToCommand(ListViewCommands.Rename, itemRename));

					ToolStripMenuItem itemDelete = builder.AddItem(Resources.Strings.MI_Delete, ListViewCommands.Delete, Images.Delete, Keys.Delete);
					_tsItems.Add(new ToolStripItemToCommand(ListViewCommands.Delete, itemDelete));

					builder.AddSeparator();

					builder.AddItem( Resources.Strings.MI_ManageValuesForVariables, CommandIndexes.ManageVariables);
					builder.AddItem( Resources.Strings.MI_ClearV, CommandIndexes.Cut);

					builder.AddSeparator();

					ToolStripMenuItem itemCut = builder.AddItem(Resources.Strings.MI_Cut, ListViewCommands.RawCut, Images.Cut, Keys.Control | Keys.X);
					ToolStripMenuItem itemCopy = builder.AddItem(Resources.Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.Control | Keys.C);
					ToolStripMenuItem itemDuplicate = builder.AddItem(Resources.Strings.MI_Duplicate, CommandIndexes.Duplicate, Images.DuplicateInPlace, Keys.Control | Keys.D);

					builder.AddSeparator();

					builder.AddItem(Resources.Strings.MI_Refresh, CommandIndexes.Refresh, (int)Images.Refresh);

				}

				bool parentHaveVariable;
				// Only on the definition-view page, and only when the collection holds at least
				// one user or system-user variable, the report definition context is searched for
				// a variable with the same ID.
				if (this._variable != null
					&& Equals(this._variable.Parent.ReportVariables.Parent.EngineID.Page, Engine.PageID.DefinitionView)
					&& this._variable.Parent.ReportVariables.Where(o => o.IsSystemUserVariable || !o.IsSystemVariable).FirstOrDefault() != null)
				{
					parentHaveVariable = this._variable.Parent.Parent.ReportDefinitionContext.ReportVariables.Where(o => o.ID == this._variable.ID).FirstOrDefault() != null;
				}
				else
				{
					parentHaveVariable = false;
				}

				// A variable can change only if it is persistent and is not a pure system
				// variable; system-user variables stay eligible.
				bool currentVariableAbleToChange = false;
				if (this._variable != null)
				{
					currentVariableAbleToChange = this._variable.IsPersistent;

					if (this._variable.IsSystemUserVariable == false && this._variable.IsSystemVariable == true)
					{
						currentVariableAbleToChange = false;
					}
				}

				// Rename and Delete are in _tsItems and are refreshed by UpdateToolStripItems
				// below. The items without toolbar entries are set directly here.
				GetContextMenuItem(ListViewCommands.RawCut).Enabled = GetItemEnableStatus((int)ListViewCommands.RawCut);
				GetContextMenuItem(ListViewCommands.Copy).Enabled = GetItemEnableStatus((int)ListViewCommands.Copy);
				GetContextMenuItem(CommandIndexes.Duplicate).Enabled = this.CanExport && ParentPaneObject.CanImport;
				GetContextMenuItem(CommandIndexes.ManageVariables).Enabled = currentVariableAbleToChange && parentHaveVariable;
				GetContextMenuItem(CommandIndexes.Cut).Enabled = currentVariableAbleToChange && parentHaveVariable;

				UpdateToolStripItems();
				return _contextMenuItems.GetEnumerator();
			}
		}

		internal protected override bool CanExport
		{
			get
			{
				return GetItemEnableStatus((int)ListViewCommands.Copy);
			}
		}

		/// <summary>
		/// The toolbar is built once; its button states are refreshed on each request.
		/// </summary>
		protected override System.Collections.IEnumerator ToolbarItems
		{
			get
			{
				ToolStripButton itemDelete;
				if (_toolbarItems == null)
				{
					ToolbarBuilder builder = new ToolbarBuilder();
					_toolbarItems = builder.CreateContainer();

					itemDelete = builder.AddButton(ListViewCommands.Delete, (int)Images.Delete, Resources.Strings.TI_Delete);
					_tsItems.Add(new ToolStripItemToCommand(ListViewCommands.Delete, itemDelete));

					builder.AddSeparator();

					AddCopyPasteToToolbar(builder, ListViewCommands.RawCut, ListViewCommands.Copy);
					PaneObjectBase.AddDefaultToolbarItems(builder, false);
				}

				UpdateToolStripItems();
				FixCopyPasteToolbar();

				return _toolbarItems.GetEnumerator();
			}
		}

		internal protected override bool CanCut
		{
			get
			{
				return GetItemEnableStatus((int)ListViewCommands.RawCut);
			}
		}

		internal protected override bool CanCopy
		{
			get
			{
				return GetItemEnableStatus((int)ListViewCommands.Copy);
			}
		}

		internal protected override bool CanPaste
		{
			get
			{
				return ParentPaneObject.CanPaste;
			}
		}

		/// <summary>
		/// Each command id has its own rule, and ids not listed return false. Example: a user
		/// variable with Delete permission in a checked-out, non-shared report, outside the report
		/// view, enables RawCut and Delete. If the report is not checked out, both are false. Copy
		/// needs only Read permission and a non-system variable. New, Duplicate and Paste need
		/// Execute permission, check-out and no report view, but allow shared reports.
		/// </summary>
		protected override bool GetItemEnableStatus(int id)
		{
			// Without an owning report, the report counts as neither checked out nor shared.
			bool isUnderCheckOut = GetReport() != null ? GetReport().CheckStatus == CheckStatus.UnderCheckOut : false;
			bool isSharedReport = GetReport() != null ? GetReport().Type == ReportType.SharedReport : false;
			bool isReportView = Equals(_variable.Parent.EngineID.Page, Engine.PageID.ReportView);
			#region ListViewCommands.RawCut
			if (id == (int)ListViewCommands.RawCut)
				if ((_variable.Permission & ObjectPermissionAccess.Delete) == ObjectPermissionAccess.Delete)
					if (_variable.IsSystemVariable == false)
						if ((isUnderCheckOut && !isSharedReport) && !isReportView)
							return true;
			#endregion

			#region ListViewCommands.Delete
			if (id == (int)ListViewCommands.Delete)
				if (IsAllowedTo(ObjectPermissionAccess.Delete) && _variable.IsSystemVariable == false && isUnderCheckOut != false && !isSharedReport && !isReportView)
					return true;
			#endregion

			#region ListViewCommands.Rename
			if (id == (int)ListViewCommands.Rename)
				if (IsAllowedTo(ObjectPermissionAccess.Write) && _variable.IsSystemVariable == false && isUnderCheckOut != false && !isSharedReport && !isReportView)
					return true;
			#endregion

			#region ListViewCommands.Copy
			if (id == (int)ListViewCommands.Copy)
				if (IsAllowedTo(ObjectPermissionAccess.Read) && _variable.IsSystemVariable == false)
					return true;
			#endregion

			#region ListViewCommands.New
			if (id == (int)ListViewCommands.New)
				if (IsAllowedTo(ObjectPermissionAccess.Execute) && isUnderCheckOut != false && !isReportView)
					return true;
			#endregion
			#region CommandIndexes.Duplicate
			if (id == (int)CommandIndexes.Duplicate)
				if (IsAllowedTo(ObjectPermissionAccess.Execute) && isUnderCheckOut != false && !isReportView)
					return true;
			#endregion
			#region CommandIndexes.Paste
			if (id == (int)CommandIndexes.Paste)
				if (IsAllowedTo(ObjectPermissionAccess.Execute) && isUnderCheckOut != false && !isReportView)
					return true;
			#endregion

			return false;
		}

		/// <summary>
		/// Every requested permission bit must be set; a null variable is never allowed.
		/// </summary>
		private bool IsAllowedTo(ObjectPermissionAccess opa)
		{
			return _variable != null && (_variable.Permission & opa) == opa;

		}

		/// <summary>
		/// Returns false when the variable, its parent or the parent's collection is missing.
		/// Otherwise every bit of cpa must be set on the collection's permission.
		/// </summary>
		private bool IsParentAllowedTo(CollectionPermissionAccess cpa)
		{
			if (_variable == null ||
				_variable.Parent == null ||
				_variable.Parent.ReportVariables == null)
				return false;

			return (_variable.Parent.ReportVariables.Permission & cpa) == cpa;
		}

		/// <summary>
		/// The owning report is the parent's parent; returns null when the variable or its parent
		/// is missing.
		/// </summary>
		private IReportBase GetReport()
		{
			if (_variable != null && _variable.Parent != null)
				return _variable.Parent.Parent;

			return null;
		}

		#endregion
	}
}
