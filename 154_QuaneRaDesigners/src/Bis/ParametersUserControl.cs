/*
 * Edits report parameters in two panes. The left list shows each export-service parameter whose
 * data type and condition are supported. The right list edits an override for the selected
 * parameter as a single value, a range, a plain list or a list of hierarchy nodes. Overrides are
 * ListModelParameter objects kept in the data provider's ListModelParameters collection; a
 * parameter with no matching entry uses its default, and the first real edit creates the entry
 * through EnsureCurrentListModelParameter. Cell edits, the shared combo box and the toolbar all
 * end in one sequence: write the model, refresh the parameter row's Value caption, revalidate,
 * then call RaiseChanged. The data provider must be set before Reload, which also loads the stored
 * column layout once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using QuaneRa.Executor;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.Forms;

using BisDataType = QuaneRa.Executor.BisListModelParameterType;
using ParameterCondition = Torvodex.Olap.ObjectModel.ParameterCondition;
using Olap = Torvodex.Olap;
using ListObjectModel = QuaneRa.Executor.ListObjectModel;

namespace QuaneRa.Designers.Bis
{
	public partial class ParametersUserControl : ListDesignerPaneUserControl
	{
		#region Enums

		/// <summary>
		/// Values are the column IDs used in lvParameters and also the header menu command IDs.
		/// SaveParametersColumnsState walks every value, so a new member needs a matching column
		/// added in InitializeParametersColumns. DisplayName (0) is the built-in first column,
		/// which is renamed rather than added.
		/// </summary>
		public enum ParametersColumn
		{
			DisplayName = 0,
			UniqueName = 1,
			Description = 2,
			Fixed = 3,
			Mandatory = 4,
			Condition = 5,
			DataType = 6,
			DefaultValue = 7,
			Value = 8
		}

		/// <summary>
		/// Stored as UserData on command entries of the shared editor combo box. Picking such an
		/// entry opens the formula editor or the calendar instead of using the entry's text as a
		/// value.
		/// </summary>
		public enum ExternalValueType
		{
			Formula = 0,
			DateTime = 1
		}

		/// <summary>
		/// IDs start at 1 because column 0 of lvEditor is the built-in column, which
		/// InitializeEditorColumns hides.
		/// </summary>
		private enum EditorColumn
		{
			SingleValue = 1,
			FromValue = 2,
			ToValue = 3,
			Values = 4
		}

		/// <summary>
		/// GetCellType picks one of these per parameter, and GetColumnType maps it to the column
		/// type set on editor cells.
		/// </summary>
		private enum CellType
		{
			Edit,
			EditWithButton,
			ComboBox
		}

		/// <summary>
		/// Values start at 100 so they cannot collide with the column IDs 0 to 8, which the header
		/// menu uses as command IDs. OnHeaderLocalMenuClicked first tries a command as a column ID
		/// and only falls back to this enum when no column matches.
		/// </summary>
		private enum ContextMenuCommand
		{
			ShowAll = 100,
			ShowOnlyParameterName,
		}

		#endregion

		#region Private consts

		/// <summary>
		/// Width given to every column before any stored layout is applied.
		/// </summary>
		private const int DefaultColumnWidth = 80;
		/// <summary>
		/// Lower bound for widths read from stored settings. A stored width of 0 or a negative
		/// width becomes 10.
		/// </summary>
		private const int MinimalColumnWidth = 10;

		#endregion

		#region Private fields

		/// <summary>
		/// Backs lvParameters: one root child per shown parameter, whose UserData holds the
		/// IExportServiceParameter and whose column texts follow ParametersColumn.
		/// </summary>
		private readonly ListDocTree                 _docParameters;
		/// <summary>
		/// Backs lvEditor. Single and Range modes use one row. List and HierarchyNodes modes use
		/// one row per stored value plus a trailing add-new row whose Index equals the list count.
		/// </summary>
		private readonly ListDocTree                 _docEditor;
		private readonly ListViewHeaderLocalMenu _headerLocalMenu     = new ListViewHeaderLocalMenu();
		/// <summary>
		/// Source of export-service parameters and of the ListModelParameters override collection;
		/// nearly every method reads it, so it must be set before Reload.
		/// </summary>
		private DataProvider     _dataProvider;
		/// <summary>
		/// Derived from the selected parameter by GetEditorModeForParameter; Unload resets it to
		/// None.
		/// </summary>
		private EditorMode       _currentEditorMode;
		/// <summary>
		/// Override of the selected parameter, or null while that parameter uses its default. Many
		/// handlers branch on this null to choose between placeholder captions and model data.
		/// </summary>
		private ListModelParameter      _currentListModelParameter;
		private IExportServiceParameter _currentExportServiceParameter;
		/// <summary>
		/// When non-empty, Reload shows only the parameter with this unique name and selects it.
		/// </summary>
		private string           _parameterUniqueName;
		/// <summary>
		/// Passed with the application info to ParametersRegistrySettings when the settings are
		/// created.
		/// </summary>
		private readonly bool    _dialogMode;
		/// <summary>
		/// Row index captured in OnEditorNodeDeleting and used by OnEditorNodeDeleted to remove the
		/// list item at the same position.
		/// </summary>
		private int              _deletedNodeIndex;
		private readonly MdmHierarchySelector _hierarchySelector;
		/// <summary>
		/// True while the editor is rebuilt or columns are hidden. OnEditorNodeEdited and
		/// OnEditorNodeEditCanceled return early while it is set, so changes made by code are not
		/// handled as user edits.
		/// </summary>
		private bool                          _suspendNodeEditingEvents;
		/// <summary>
		/// Settings are created on the first Reload, because they need the data provider's
		/// application info.
		/// </summary>
		private bool                          _registrySettingsInitialized;
		private ParametersRegistrySettings    _parametersRegistrySettings;
		/// <summary>
		/// Entries of the hierarchy chooser, one per hierarchy of the lookup dimension, each with
		/// the IMDMHierarchy as UserData.
		/// </summary>
		private readonly ListDocTree                   _docHierarchies;
		/// <summary>
		/// Items of _editorComboBox, rebuilt by UpdateEditorComboDocument for each parameter or
		/// hierarchy.
		/// </summary>
		private readonly ListDocTree                   _editorComboBoxDocument;
		/// <summary>
		/// One combo box shared by all editor cells. OnEditorSelectionChanged embeds it into the
		/// selected cell, and OnEditorSelectionChanging turns that cell back into text before the
		/// selection moves.
		/// </summary>
		private readonly ListViewCombo                 _editorComboBox;
		/// <summary>
		/// Combo text captured before a selection change. It is restored when the picked entry is a
		/// formula or calendar command, and it seeds those dialogs.
		/// </summary>
		private string                        _lastEditorComboText;

		#endregion

		#region Ctor

		/// <summary>
		/// Wires the shared combo box, both list documents and their columns, the toolbar images,
		/// the hierarchy selector and the header menu. InitializeComponent must run first because
		/// the later steps use the controls it creates.
		/// </summary>
		public ParametersUserControl(bool dialogMode)
        {
            _dialogMode = dialogMode;
            InitializeComponent();

			//
			// Editor combo box
			//

			this._editorComboBoxDocument = new ListDocTree();
			(this._editorComboBoxDocument).SortingOrder = QuaneRaControls.SortOrder.None;
			// AllowEdit is set here, but OnEditorSelectionChanged sets it again on every
			// selection: false for Hierarchy parameters and true otherwise.
			this._editorComboBox = new ListViewCombo();
			this._editorComboBox.AllowEdit = true;
			(this._editorComboBox).UsedDocument = this._editorComboBoxDocument;
			(this._editorComboBox).SelectionChanged += new EventHandler<ListControlEventArgs>(this.OnEditorComboBoxSelectionChanged);
			(this._editorComboBox).SelectionChanging += new EventHandler<ListControlCancelEventArgs>(this.OnEditorComboBoxSelectionChanging);
			this._editorComboBox.TextChanged += new EventHandler<ListControlTextChangedEventArgs>(this.OnEditorComboBoxTextChanged);

            //
            // Parameters container
            //

			_docParameters = new ListDocTree(DocDataMode.Internal, 9);
			// The document is created with 9 columns, one per ParametersColumn value, and cells
			// can be edited column by column.
			_docParameters.NodeEditMode = EditMode.ColumnEdit;
			_docParameters.AllowSubControls = true;
			(lvParameters).UsedDocument = _docParameters;
            // The header menu lets the user show or hide parameter columns;
            // OnHeaderLocalMenuShowing keeps its check marks in sync.
            lvParameters.AttachContextMenu(_headerLocalMenu);
            (lvParameters).TreeLinesForRootItem = false;

            // Runs after the document is attached, because it adds columns to lvParameters and
            // commands to the header menu.
            InitializeParametersColumns();

            //
            // Editor container
            //

			_docEditor = new ListDocTree(DocDataMode.Internal, 4);
            _docEditor.NodeEditMode = EditMode.ColumnEdit;
            _docEditor.AllowSubControls = true;
			(lvEditor).UsedDocument = _docEditor;
            (lvEditor).TreeLinesForRootItem = false;

            // Must follow attaching _docEditor, since it hides column 0 and adds the four
            // EditorColumn columns.
            InitializeEditorColumns();

            // The three ImageIndex values that follow select icons from the image list assigned
            // here.
            ToolStripImageListAssigner.AssignImageListSingleton(tsEditor);
            tsbAddValue.ImageIndex = 251;
            tsbRemoveValue.ImageIndex = 406;
            tsbResetToDefaultValue.ImageIndex = 111;

            //
            // Hierarchy Selector
            //

			_docHierarchies = new ListDocTree();
			(_docHierarchies).SortingOrder = QuaneRaControls.SortOrder.None;
            // The selector is created here but is only attached to lvEditor by
            // ShowHierarchyOnEditorToolbar in HierarchyNodes mode.
            _hierarchySelector = new MdmHierarchySelector();
            _hierarchySelector.BackColor = SystemColors.Control;
			(_hierarchySelector.ListViewCombo).UsedDocument = _docHierarchies;
			(_hierarchySelector.ListViewCombo).SelectionChanged += new EventHandler<ListControlEventArgs>(OnListViewComboSelectionChanged);

            // Click toggles a column or runs a ContextMenuCommand; Showing refreshes the check
            // marks first.
            _headerLocalMenu.Clicked += OnHeaderLocalMenuClicked;
			_headerLocalMenu.Showing += new EventHandler<EventArgs>(OnHeaderLocalMenuShowing);
		}

		/// <summary>
		/// Parameterless constructor that uses non-dialog mode.
		/// </summary>
		public ParametersUserControl()
			: this(false)
		{
		}

		#endregion

		/// <summary>
		/// Keeps the text shown before a pick replaces it, so OnEditorComboBoxSelectionChanged can
		/// restore it when the pick is a command entry.
		/// </summary>
		private void OnEditorComboBoxSelectionChanging(object sender, ListControlCancelEventArgs e)
		{
			_lastEditorComboText = _editorComboBox.Text;
		}

		/// <summary>
		/// Treats typing in the embedded combo box as an edit of the selected cell. While the
		/// parameter has no override, empty text is ignored, so clearing the box does not create an
		/// override.
		/// </summary>
		private void OnEditorComboBoxTextChanged(object sender, ListControlTextChangedEventArgs e)
		{
			var node = GetSelectedEditorNode();
			var column = GetSelectedEditorColumn();
			if (node != null && column >= 0)
			{
				var nodeValue = GetEditorColumnText(node, GetSelectedEditorColumn());
				if (!string.IsNullOrEmpty(nodeValue) || _currentListModelParameter != null)
                {
				    HandleChangedNodeValue(node, GetSelectedEditorColumn());
                }
			}
		}

		/// <summary>
		/// Applies an entry picked in the shared combo box. Command entries restore the previous
		/// text and then run the formula editor or the calendar. Hierarchy node and shortcut
		/// entries supply their UniqueName, and typed lookup values supply their Caption. The
		/// result is written into the combo and passed to HandleChangedNodeValue like a typed edit.
		/// </summary>
		private void OnEditorComboBoxSelectionChanged(object sender, ListControlEventArgs e)
		{
			ITreeNode eventNode = e.Node;

            string newPropertiesXmlFormat = null;

			if (eventNode.UserData is ExternalValueType)
			{
				// The command entry's own caption is not a value, so the box goes back to the text
				// it showed before.
				_editorComboBox.Text = _lastEditorComboText;

				switch ((ExternalValueType)eventNode.UserData)
				{
					case ExternalValueType.Formula:
					{
                        string fomulaValue;
                        // If GetCustomValue returns false, the text from before the pick is kept
                        // as the value.
                        if (_dataProvider.GetCustomValue(_lastEditorComboText, out fomulaValue, true))
                        {
                            newPropertiesXmlFormat = fomulaValue;
                        }
                        else
                        {
                            newPropertiesXmlFormat = _lastEditorComboText;
                        }
						break;
					}

					case ExternalValueType.DateTime:
					{
						using (DateTimePickerForm dtp = new DateTimePickerForm())
						{
							// The calendar opens on the current text when it parses as a date;
							// text that does not parse opens it on the current date and time.
							if (!string.IsNullOrEmpty(_lastEditorComboText))
							{
								try
								{
									dtp.Value = DateTime.Parse(_lastEditorComboText);
								}
								catch (FormatException)
								{
									dtp.Value = DateTime.Now;
								}
							}

							if (dtp.ShowDialog() == DialogResult.OK)
							{
								// Short date pattern of LocalizedValues.CurrentCulture, the same
								// format OnEditorSubControlClick writes.
								newPropertiesXmlFormat = dtp.Value.ToString("d", Helpers.LocalizedValues.CurrentCulture);
							}
                            else
							{
                                newPropertiesXmlFormat = _lastEditorComboText;
							}
						}
						break;
					}
				}
			}

            //
            // Level value
            //
			else if (eventNode.UserData is IMDMHierarchyNode)
			{
				// The value taken is the node's UniqueName. In HierarchyNodes mode,
				// HandleChangedNodeValue later turns it back into a display name for the cell.
				IMDMHierarchyNode hierarchyValue = eventNode.UserData as IMDMHierarchyNode;
				if (hierarchyValue == null)
				{
					throw new InvalidOperationException();
				}

				//
				// Value is node UniqueName
				//
				newPropertiesXmlFormat = hierarchyValue.UniqueName;
			}

            //
            // Shortcut value
            //
			else if (eventNode.UserData is IShortcut)
			{
				IShortcut shortcutValue = eventNode.UserData as IShortcut;
				if (shortcutValue == null)
				{
					throw new InvalidOperationException();
				}

				// Shortcuts are stored by unique name; the entry text shown in the list is built
				// as TextValue plus Description in UpdateEditorComboDocument.
				newPropertiesXmlFormat = shortcutValue.UniqueName;
			}

            //
            // Basic types values
            //
            else if (eventNode.UserData is ITypedValue)
            {
                ITypedValue typedValue = eventNode.UserData as ITypedValue;
                if (typedValue == null)
                {
                    throw new InvalidOperationException();
                }
                // Lookup values are stored by caption, which GetTypedString converts to the
                // persisted form for culture-sensitive types.
                newPropertiesXmlFormat = typedValue.Caption;
            }

		    // When the entry's UserData matches none of the branches above, no value is produced.
		    // If the parameter also has no override, the method stops here so that no override is
		    // created.
		    if (string.IsNullOrEmpty(newPropertiesXmlFormat) && (_currentListModelParameter == null))
            {
                return;
            }
            _editorComboBox.Text = newPropertiesXmlFormat;
			
            HandleChangedNodeValue(GetSelectedEditorNode(), this.GetSelectedEditorColumn());
		}

		/// <summary>
		/// Returns the first selected editor row, or null when nothing is selected.
		/// </summary>
		private ITreeNodeExt2 GetSelectedEditorNode()
		{
			ITreeNodeCollection treeNodeCollection = _docEditor.GetSelection();
			if (treeNodeCollection == null || (treeNodeCollection.Count <= 0))
			{
				return null;
			}

			return _docEditor.GetSelection()[0] as ITreeNodeExt2;
		}

		/// <summary>
		/// Returns the first selected column ID of the selected editor row, or -1 when there is no
		/// row or no selected column; callers test for a value of 0 or more.
		/// </summary>
		private int GetSelectedEditorColumn()
		{
			ITreeNodeExt2 node = GetSelectedEditorNode();
			if ((node == null) ||
			    (node.SelectedColumns == null) ||
			    (node.SelectedColumns.Count == 0))
			{
				return -1;
			}
			return node.SelectedColumns[0];
		}

		/// <summary>
		/// Runs each time the header menu opens, so the check marks match the current column
		/// visibility.
		/// </summary>
		private void OnHeaderLocalMenuShowing(object sender, EventArgs e)
		{
			foreach(IColumnNode node in lvParameters.Columns)
			{
				_headerLocalMenu.CheckCommand(node.ID, node.Visible);
			}
		}

		/// <summary>
		/// Command IDs 0 to 8 equal column IDs and toggle that column. When no column has the
		/// command's ID, the command is read as a ContextMenuCommand, and an unknown one throws.
		/// Every change is then saved through SaveParametersColumnsState.
		/// </summary>
		private void OnHeaderLocalMenuClicked(object sender, CommandEventArgs e)
		{
			IColumnNode selectedColumn = GetParametersColumn((ParametersColumn)e.Command);
			if (selectedColumn == null)
			{
				switch((ContextMenuCommand)e.Command)
				{
					case ContextMenuCommand.ShowAll:
						ShowAllColumns(lvParameters);
						break;

					case ContextMenuCommand.ShowOnlyParameterName:
						HideAllColumns(lvParameters);
						// Hides every column and then shows only DisplayName, so the Name column
						// stays visible.
						GetParametersColumn(ParametersColumn.DisplayName).Visible = true;
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			else
			{
				selectedColumn.Visible = !selectedColumn.Visible;
			}
			SaveParametersColumnsState();
		}

		/// <summary>
		/// Hides built-in column 0 and adds the four value columns, all at DefaultColumnWidth.
		/// PrepareEditor later shows only the columns the current mode needs, and
		/// LoadRangeWidthState may override the From width.
		/// </summary>
		private void InitializeEditorColumns()
		{
			lvEditor.Columns.GetColumn(0).Visible = false;

			lvEditor.Columns.AddColumn((int)EditorColumn.SingleValue,  Resources.Strings.EditorColumnValue);
			lvEditor.Columns.AddColumn((int)EditorColumn.FromValue,  Resources.Strings.EditorColumnFrom);
			lvEditor.Columns.AddColumn((int)EditorColumn.ToValue, Resources.Strings.EditorColumnTo);
			lvEditor.Columns.AddColumn((int)EditorColumn.Values, Resources.Strings.EditorColumnValues);

			foreach (IColumnNode nodeInfo in EditorColumns)
			{
				nodeInfo.Width = DefaultColumnWidth;
			}
		}

		/// <summary>
		/// Renames built-in column 0 to Name and adds the other ParametersColumn columns with
		/// matching IDs. It then adds one header menu command per column, using the column ID as
		/// the command ID, followed by a separator and the two ContextMenuCommand entries. Command
		/// 0 is disabled, so the Name column cannot be toggled.
		/// </summary>
		private void InitializeParametersColumns()
		{
			lvParameters.Columns.GetColumn(0).HeaderText = Resources.Strings.ParametersColumnName;
			lvParameters.Columns.AddColumn((int)ParametersColumn.UniqueName,  Resources.Strings.ParametersColumnUniqueName);
			lvParameters.Columns.AddColumn((int)ParametersColumn.Description,  Resources.Strings.ParametersColumnDescription);
			lvParameters.Columns.AddColumn((int)ParametersColumn.Fixed, Resources.Strings.ParametersColumnFixed);
			lvParameters.Columns.AddColumn((int)ParametersColumn.Mandatory, Resources.Strings.ParametersColumnMandatory);
			lvParameters.Columns.AddColumn((int)ParametersColumn.Condition, Resources.Strings.ParametersColumnCondition);
			lvParameters.Columns.AddColumn((int)ParametersColumn.DataType, Resources.Strings.ParametersColumnDataType);
			lvParameters.Columns.AddColumn((int)ParametersColumn.DefaultValue, Resources.Strings.ParametersColumnDefaultValue);
			lvParameters.Columns.AddColumn((int)ParametersColumn.Value, Resources.Strings.ParametersColumnValue);

			foreach (IColumnNode nodeInfo in lvParameters.Columns)
			{
				_headerLocalMenu.AddCommand(nodeInfo.HeaderText, nodeInfo.ID);
			}
			_headerLocalMenu.AddSeparator();
			_headerLocalMenu.AddCommand(Resources.Strings.ParametersContextMenuShowAll, (int)ContextMenuCommand.ShowAll);
			_headerLocalMenu.AddCommand(Resources.Strings.ParametersContextMenuShowOnlyParameterName, (int)ContextMenuCommand.ShowOnlyParameterName);

			// Disable "Name" column selecting
			_headerLocalMenu.EnableCommand(0, false);
		}

		/// <summary>
		/// Makes each given column visible; used for the default layout when no stored layout
		/// loads.
		/// </summary>
		private void ShowParametersColumn(params ParametersColumn[] columns)
		{
			foreach (ParametersColumn columnData in columns)
			{
				GetParametersColumn(columnData).Visible = true;
			}
		}

		/// <summary>
		/// Sets the suspend flag while hiding columns, so edit events raised meanwhile are ignored.
		/// The finally block restores the earlier value rather than false, which keeps a caller
		/// such as PrepareEditor suspended.
		/// </summary>
		private void HideAllColumns(IListViewBox lv)
		{
			bool suspend = _suspendNodeEditingEvents;
			try
			{
				_suspendNodeEditingEvents = true;
				for (int i = 0; i < lv.ColumnCount; i++)
				{
					lv.Columns.GetColumn(i).Visible = false;
				}
			}
			finally
			{
				_suspendNodeEditingEvents = suspend;
			}
		}

		/// <summary>
		/// Shows every column by position, without suspending edit events.
		/// </summary>
		private static void ShowAllColumns(IListViewBox lv)
		{
			for (int i = 0; i < lv.ColumnCount; i++)
			{
				lv.Columns.GetColumn(i).Visible = true;
			}
		}

		/// <summary>
		/// Looks up a column by its ParametersColumn ID; OnHeaderLocalMenuClicked relies on a null
		/// result for IDs that are not columns.
		/// </summary>
		private IColumnNode GetParametersColumn(ParametersColumn parametersColumnId)
		{
			return lvParameters.Columns.GetColumn((int)parametersColumnId);
		}

		private IColumnNode GetEditorColumn(EditorColumn editorColumnId)
		{
			return lvEditor.Columns.GetColumn((int)editorColumnId);
		}

		/// <summary>
		/// Yields columns by position from 0 to ColumnCount - 1.
		/// </summary>
		private IEnumerable<IColumnNode> ParametersColumns
		{
			get
			{
				for (int idx = 0; idx < lvParameters.ColumnCount; idx++)
				{
					yield return lvParameters.Columns.GetColumn(idx);
				}
			}
		}

		private IEnumerable<IColumnNode> EditorColumns
		{
			get
			{
				for (int idx = 0; idx < lvEditor.ColumnCount; idx++)
				{
					yield return lvEditor.Columns.GetColumn(idx);
				}
			}
		}

        /// <summary>
        /// Must be called, or the DataProvider property set, before Reload or any editing.
        /// </summary>
        public void SetDataProvider(DataProvider dataProvider)
        {
            _dataProvider = dataProvider;
        }

		/// <summary>
		/// Reload shows only parameters for which this returns true, so Binary and Unknown
		/// parameters never appear. Any other enum value throws.
		/// </summary>
		private static bool IsDataTypeSupported(Olap.ObjectModel.ExportServiceDataType dataType)
		{
			switch (dataType)
			{
				case Olap.ObjectModel.ExportServiceDataType.Boolean:
				case Olap.ObjectModel.ExportServiceDataType.Datetime:
				case Olap.ObjectModel.ExportServiceDataType.Decimal:
				case Olap.ObjectModel.ExportServiceDataType.Hierarchy:
				case Olap.ObjectModel.ExportServiceDataType.Integer:
				case Olap.ObjectModel.ExportServiceDataType.Text:
					return true;

				case Olap.ObjectModel.ExportServiceDataType.Binary:
				case Olap.ObjectModel.ExportServiceDataType.Unknown:
					return false;

				default:
					throw new ArgumentOutOfRangeException("dataType");
			}
		}

		/// <summary>
		/// Reload skips parameters with IsNull, IsNotNull, IsTrue or IsFalse conditions. Any
		/// condition not listed throws.
		/// </summary>
		private static bool IsConditionSupported(ParameterCondition condition)
		{
			switch (condition)
			{
				case ParameterCondition.Equal:
				case ParameterCondition.GreaterThan:
				case ParameterCondition.GreaterThanOrEqual:
				case ParameterCondition.LessThan:
				case ParameterCondition.LessThanOrEqual:
				case ParameterCondition.NotEqual:
				case ParameterCondition.Between:
				case ParameterCondition.BetweenNonInclusive:
				case ParameterCondition.NotBetween:
				case ParameterCondition.NotBetweenNonInclusive:
				case ParameterCondition.InList:
				case ParameterCondition.NotInList:
				case ParameterCondition.Like:
				case ParameterCondition.StartsWith:
				case ParameterCondition.EndsWith:
				case ParameterCondition.Includes:
					return true;

				case ParameterCondition.IsFalse:
				case ParameterCondition.IsNull:
				case ParameterCondition.IsNotNull:
				case ParameterCondition.IsTrue:
					return false;

				default:
					throw new ArgumentOutOfRangeException("condition");
			}
		}

		/// <summary>
		/// Clears the selection state and all parameter rows and collapses the editor pane. Stored
		/// overrides in ListModelParameters are left untouched.
		/// </summary>
		public void Unload()
		{
			_currentEditorMode = EditorMode.None;
			_currentExportServiceParameter = null;
			_currentListModelParameter = null;
			_docParameters.RootNode.RemoveChilds(true);
			HideEditor();
		}

		/// <summary>
		/// Selects the first row whose parameter unique name matches exactly, using a
		/// case-sensitive comparison.
		/// </summary>
		private void SelectParameter(string uniqueName)
		{
		    INodeCollection nodes = _docParameters.RootNode.GetChilds(false);
			foreach(ITreeNode node in nodes)
			{
			    IExportServiceParameter parameter = node.UserData as IExportServiceParameter;
			    if (parameter != null)
			    {
			        if (string.Compare(uniqueName, parameter.UniqueName, false) == 0)
			        {
			            node.Selected = true;
			            break;
			        }
			    }
			}			
		}

		/// <summary>
		/// Rebuilds the parameter list. It loads settings once, unloads, prunes stale overrides,
		/// then adds one row per shown parameter. Each row gets its column texts, is disabled if
		/// fixed, shows its default caption, has the override captions relocalized, gets its Value
		/// caption and is validated. Overrides are pruned again, and the filtered parameter, if
		/// any, is selected.
		/// </summary>
		public void Reload()
		{
			if (!_registrySettingsInitialized)
			{
				LazyInitializeRegistrySettings();
			}

			Unload();

			// Pruning first means SetParameterValue and ValidateParameterNode below never see an
			// override whose kind no longer fits its parameter's condition.
			DeleteInvalidListModelParameters();
            foreach (IExportServiceParameter param in _dataProvider.ExportServiceParameters)
            {
				// A parameter must pass both checks to get a row; otherwise it is skipped without
				// notice.
				if ((IsDataTypeSupported(param.Type)) &&
				    (IsConditionSupported(param.Condition)))
				{
					// With _parameterUniqueName set, only the parameter whose unique name matches
					// case-sensitively is added.
					if ((string.IsNullOrEmpty(_parameterUniqueName)) ||
						   (string.Compare(_parameterUniqueName, param.UniqueName, false) == 0))
					{

						ITreeNodeExt2 node = _docParameters.RootNode.AddChild(param.DisplayName) as ITreeNodeExt2;
						if (node == null)
						{
							throw new InvalidOperationException();
						}

						node.UserData = param;
                        node.SetColumnText((int)ParametersColumn.UniqueName, param.UniqueName);
						node.SetColumnText((int)ParametersColumn.Description, param.Description);
						node.SetColumnText((int)ParametersColumn.Fixed, GetFixedValue(param.IsFixed));
						node.SetColumnText((int)ParametersColumn.Mandatory, GetMandatoryValue(param.IsMandatory));
						node.SetColumnText((int)ParametersColumn.Condition, GetConditionCaption(param.Condition));
						node.SetColumnText((int)ParametersColumn.DataType, GetDataTypeCaption(param.Type));
						// Fixed parameters are shown but disabled.
						if (param.IsFixed)
						{
							node.Disabled = true;
						}

                        if (param.DefaultValue!=null)
                        {
                            // If reading Caption throws NullReferenceException, the column shows
                            // an empty string and Reload continues. A null DefaultValue leaves the
                            // column unset.
                            string defValue=string.Empty;
                            try
                            {
                                defValue = param.DefaultValue.Caption;
                            }
                            catch (NullReferenceException)
                            {}
                            node.SetColumnText((int)ParametersColumn.DefaultValue, defValue);
                        }

						// Runs before SetParameterValue so the Value column is built from captions
						// in the current culture.
						SetParametersLocalizedCaption(param);

						SetParameterValue(param, node);

						ValidateParameterNode(node);
					}
				}
            }

 			// Runs the same pruning once more after all rows are built.
 			DeleteInvalidListModelParameters();

			if (!string.IsNullOrEmpty(_parameterUniqueName))
			{
				SelectParameter(_parameterUniqueName);
			}
		}

		/// <summary>
		/// Removes overrides that have no matching export-service parameter, or whose kind does not
		/// fit that parameter's condition. Items are collected first and removed afterwards, so the
		/// collection is not changed while it is enumerated. RaiseChanged is called only when
		/// something was removed.
		/// </summary>
		private void DeleteInvalidListModelParameters()
		{
			List<ListModelParameter> removeItems = new List<ListModelParameter>();
			foreach(ListModelParameter listModelParameter in _dataProvider.ListModelParameters)
			{
                IExportServiceParameter exportServiceParameter = GetExportServiceParameter(listModelParameter.UniqueName);
				if ((exportServiceParameter == null) ||
					(!ParameterConditionIsCompatible(listModelParameter, exportServiceParameter)))
				{
					removeItems.Add(listModelParameter);
				}
			}
			foreach(ListModelParameter removeItem in removeItems)
			{
				_dataProvider.ListModelParameters.Remove(removeItem);
			}
			if (removeItems.Count > 0)
			{
				RaiseChanged();
			}
		}

		/// <summary>
		/// Maps the condition to the override kind it needs: comparisons and text matches need a
		/// single value, the Between conditions need a range, and InList or NotInList need a list.
		/// For example, a Between parameter stored as ListModelSingleParameter returns false and
		/// gets pruned. Any other condition throws.
		/// </summary>
		private static bool ParameterConditionIsCompatible(ListModelParameter listModelParameter, IExportServiceParameter exportServiceParameter)
		{
			switch(exportServiceParameter.Condition)
			{
				case ParameterCondition.GreaterThan:
				case ParameterCondition.GreaterThanOrEqual:
				case ParameterCondition.LessThan:
				case ParameterCondition.LessThanOrEqual:
				case ParameterCondition.Equal:
				case ParameterCondition.NotEqual:
				case ParameterCondition.Like:
				case ParameterCondition.EndsWith:
				case ParameterCondition.StartsWith:
				case ParameterCondition.Includes:
					return listModelParameter is ListModelSingleParameter;

				case ParameterCondition.Between:
				case ParameterCondition.BetweenNonInclusive:
				case ParameterCondition.NotBetween:
				case ParameterCondition.NotBetweenNonInclusive:
					return listModelParameter is ListModelRangeParameter;

				case ParameterCondition.InList:
				case ParameterCondition.NotInList:
					return listModelParameter is ListModelListParameter;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Refreshes the Value column of the selected parameter row from the selected parameter's
		/// current override.
		/// </summary>
		private void UpdateSelectedParameterNodeValue()
		{
			SetParameterValue(_currentExportServiceParameter, GetSelectedExportServiceParameterNode());
		}

		/// <summary>
		/// Writes the override's display caption, or the "using default value" caption when no
		/// override exists.
		/// </summary>
		private void SetParameterValue(IExportServiceParameter parameter, ITreeNodeExt node)
		{
			ListModelParameter listModelParameter = GetListModelParameter(parameter.UniqueName);
			string caption = listModelParameter != null ?
				GetListModelParameterValueCaption(parameter, listModelParameter) :
				Resources.Strings.UsingDefaultValueCaption;

			node.SetColumnText((int)ParametersColumn.Value, caption);
		}

		/// <summary>
		/// Handles only Decimal, Datetime and Boolean; any other type throws, so callers must
		/// filter first, as SetParametersLocalizedCaption does.
		/// </summary>
		private static string MakeLocalized(Olap.ObjectModel.ExportServiceDataType dataType, string value)
		{
			switch (dataType)
			{
				case Olap.ObjectModel.ExportServiceDataType.Decimal:
					return Helpers.LocalizedValues.MakeLocalizedDecimal(value);

				case Olap.ObjectModel.ExportServiceDataType.Datetime:
					return Helpers.LocalizedValues.MakeLocalizedDate(value);

				case Olap.ObjectModel.ExportServiceDataType.Boolean:
					return Helpers.LocalizedValues.MakeLocalizedBoolean(value);

				default:
					throw new ArgumentOutOfRangeException("dataType");
			}
		}

		/// <summary>
		/// For Boolean, Datetime and Decimal parameters, rebuilds every stored caption from its
		/// stored Value in the current culture. For example, a Decimal range has both its From and
		/// To captions rebuilt. The HierarchyNodes kind is cast to a list parameter like List.
		/// Other supported types keep their captions, and unknown types or kinds throw.
		/// </summary>
		private void SetParametersLocalizedCaption(IExportServiceParameter parameter)
		{
			ListModelParameter listModelParameter = GetListModelParameter(parameter.UniqueName);
			if (listModelParameter == null)
			{
				return;
			}

			switch (parameter.Type)
			{
				case Olap.ObjectModel.ExportServiceDataType.Hierarchy:
				case Olap.ObjectModel.ExportServiceDataType.Binary:
				case Olap.ObjectModel.ExportServiceDataType.Integer:
				case Olap.ObjectModel.ExportServiceDataType.Text:
					break;

				case Olap.ObjectModel.ExportServiceDataType.Boolean:
				case Olap.ObjectModel.ExportServiceDataType.Datetime:
				case Olap.ObjectModel.ExportServiceDataType.Decimal:
					switch (listModelParameter.ParameterType)
					{
						case BisDataType.Single:
							var singleParameter = Convert<ListModelSingleParameter>(listModelParameter);
							singleParameter.Value.Caption = MakeLocalized(parameter.Type, singleParameter.Value.Value);
							break;

						case BisDataType.Range:
							var rangeParameter = Convert<ListModelRangeParameter>(listModelParameter);
							rangeParameter.From.Caption = MakeLocalized(parameter.Type, rangeParameter.From.Value);
							rangeParameter.To.Caption = MakeLocalized(parameter.Type, rangeParameter.To.Value);
							break;

						case BisDataType.List:
						case BisDataType.HierarchyNodes:
							var listParameter = Convert<ListModelListParameter>(listModelParameter);
							foreach (var parameterValue in listParameter.List)
							{
								parameterValue.Caption = MakeLocalized(parameter.Type, parameterValue.Value);
							}
							break;

						default:
							throw new ArgumentOutOfRangeException();
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Validates the first selected parameter row.
		/// </summary>
		private void ValidateSelectedParameterNode()
		{
			ITreeNodeExt2 node = _docParameters.GetSelection()[0] as ITreeNodeExt2;
			ValidateParameterNode(node);	
		}

		/// <summary>
		/// Without an override, a parameter is valid when it is not mandatory or has a default. If
		/// it is invalid and is the selected parameter, the single value cell or both range cells
		/// get error marks. With an override, ValidateListModelParameter decides. The result sets
		/// or clears the error on column 0 of the row, which HasErrors reads.
		/// </summary>
		private void ValidateParameterNode(ITreeNodeExt2 node)
		{
			IExportServiceParameter parameter = node.UserData as IExportServiceParameter;
			if (parameter == null)
			{
				throw new InvalidOperationException();
			}

			bool parameterValidationResult;
			ListModelParameter listModelParameter = GetListModelParameter(parameter.UniqueName);
			if (listModelParameter == null)
			{
				// Equivalent to !IsMandatory || DefaultValue != null.
				parameterValidationResult = (!parameter.IsMandatory) || (parameter.IsMandatory && parameter.DefaultValue != null);
				if (!parameterValidationResult && parameter == _currentExportServiceParameter)
				{
					switch(_currentEditorMode)
					{
						case EditorMode.List:
						// List modes have no editor cells to mark while no override exists.
						case EditorMode.HierarchyNodes:
							break;

						case EditorMode.Single:
							{
								ITreeNodeExt2 editorNode = GetFirstEditorNode();
								editorNode.AddError((int)EditorColumn.SingleValue, Resources.Strings.InvalidParameterValue);
							}
							break;

						case EditorMode.Range:
							{
								ITreeNodeExt2 editorNode = GetFirstEditorNode();
								editorNode.AddError((int)EditorColumn.FromValue, Resources.Strings.InvalidParameterValue);
								editorNode.AddError((int)EditorColumn.ToValue, Resources.Strings.InvalidParameterValue);
							}
							break;

						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}
			else
			{
				parameterValidationResult = ValidateListModelParameter(listModelParameter);
			}

			if (!parameterValidationResult)
			{
				AddErrorProvider(node, 0);
			}
			else
			{
				RemoveErrorProvider(node, 0);
			}
		}

		private static void RemoveErrorProvider(ITreeNodeExt2 node, int column)
		{
			node.RemoveError(column);
		}

		private static void AddErrorProvider(ITreeNodeExt2 node, int column)
		{
			node.AddError(column, Resources.Strings.InvalidParameterValue);
		}

		/// <summary>
		/// Linear search with a case-sensitive comparison. A null result means the parameter uses
		/// its default.
		/// </summary>
		private ListModelParameter GetListModelParameter(string parameterUniqueName)
		{
			foreach(ListModelParameter param in _dataProvider.ListModelParameters)
			{
				if (string.Compare(parameterUniqueName, param.UniqueName, false) == 0)
				{
					return param;
				}
			}
			return null;
		}

		/// <summary>
		/// Looks the parameter up through the ExportServiceParameters indexer by unique name;
		/// callers treat null as not found.
		/// </summary>
		private IExportServiceParameter GetExportServiceParameter(string parameterUniqueName)
		{
		    return _dataProvider.ExportServiceParameters[parameterUniqueName];
		}

		/// <summary>
		/// Yes or No caption for the Fixed column.
		/// </summary>
		private static string GetFixedValue(bool value)
		{
			if (value)
				return Resources.Strings.YesComboValue;
			else
				return Resources.Strings.NoComboValue;
		}

		/// <summary>
		/// Yes or No caption for the Mandatory column.
		/// </summary>
		private static string GetMandatoryValue(bool value)
		{
			if (value)
				return Resources.Strings.YesComboValue;
			else
				return Resources.Strings.NoComboValue;
		}

		/// <summary>
		/// For a flat-list dimension, returns its first hierarchy. For Hierarchy parameters,
		/// returns the hierarchy of the first non-variable stored value found in the lookup
		/// dimension. Otherwise it returns null. For example, the list [variable, "X"] with X found
		/// returns X's hierarchy.
		/// </summary>
		private static IMDMHierarchy GetHierarchy(IExportServiceParameter exportServiceParameter, ListModelListParameter listModelListParameter)
		{
			if (exportServiceParameter.LookupDimension.IsFlatList)
			{
				foreach (IMDMHierarchy hierarchy in exportServiceParameter.LookupDimension.Hierarchies)
				{
					return hierarchy;
				}
			}
			else if (exportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy)
			{
				foreach (ListObjectModel.TypedString node in listModelListParameter.List)
				{
					if (node.Type != ListObjectModel.ValueType.Variable)
					{
						IMDMHierarchyNode mdmHierarchyNode = exportServiceParameter.LookupDimension.FindNode(node.Value);
						if (mdmHierarchyNode != null)
						{
							return mdmHierarchyNode.Hierarchy;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Lazily yields one caption per stored item. Variables use their stored caption. For
		/// Hierarchy parameters, the first value found in the dimension fixes the hierarchy, and
		/// later values are looked up only in it; a value that is not found keeps its stored
		/// caption.
		/// </summary>
		private static IEnumerable<string> GetListModelListParameterCaptions(IExportServiceParameter exportServiceParameter, ListModelListParameter listModelListParameter)
		{
		    IMDMHierarchy hierarchy = null;
		    foreach (ListObjectModel.TypedString typedString in listModelListParameter.List)
		    {
		        if (typedString.Type == ListObjectModel.ValueType.Variable)
		        {
		            yield return typedString.Caption;
		        }
		        else if (exportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy)
		        {
		            IMDMHierarchyNode node;
		            if (hierarchy != null)
		            {
		                node = hierarchy.FindNode(typedString.Value);
		            }
		            else
		            {
		                node = exportServiceParameter.LookupDimension.FindNode(typedString.Value);
		                if (node != null)
		                {
		                    hierarchy = node.Hierarchy;
		                }
		            }
		            if (node != null)
		            {
		                yield return node.DisplayName;
		            }
		            else
		            {
		                yield return typedString.Caption;
		            }
		        }
		        else
		        {
		            yield return typedString.Caption;
		        }
		    }
		}

		/// <summary>
		/// Builds the Value column text. A range with shortcut values shows only From, matching the
		/// editor's single From column in that case. Lists join captions with ", " and trim the
		/// tail, so ["A", "B"] becomes "A, B, " and then "A, B", and an empty list gives an empty
		/// string. Other kinds throw.
		/// </summary>
		private static string GetListModelParameterValueCaption(IExportServiceParameter exportServiceParameter, ListModelParameter listModelParameter)
		{
			switch(listModelParameter.ParameterType)
			{
				case BisDataType.Single:
					var single = Convert<ListModelSingleParameter>(listModelParameter);
					return single.Value.Caption;

				case BisDataType.Range:
					var range = Convert<ListModelRangeParameter>(listModelParameter);
					if (exportServiceParameter.HasShortcutValue)
					{
						return range.From.Caption;
					}
					return range.From.Caption + @" - " + range.To.Caption;

				case BisDataType.List:
					var list = Convert<ListModelListParameter>(listModelParameter);
					var builder = new StringBuilder();
					foreach(string value in GetListModelListParameterCaptions(exportServiceParameter, list))
					{
						builder.Append(value + @", ");
					}
					return builder.ToString().TrimEnd(',', ' ');

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Public caption for a data type. Binary and Unknown throw, which is why Reload filters
		/// types first.
		/// </summary>
		public static string GetDataTypeCaption(Olap.ObjectModel.ExportServiceDataType type)
		{
			switch(type)
			{
				case Olap.ObjectModel.ExportServiceDataType.Decimal:
					return Resources.Strings.DataTypeCaptionDecimal;

				case Olap.ObjectModel.ExportServiceDataType.Datetime:
					return Resources.Strings.DataTypeCaptionDate;

				case Olap.ObjectModel.ExportServiceDataType.Boolean:
					return Resources.Strings.DataTypeCaptionBoolean;

				case Olap.ObjectModel.ExportServiceDataType.Integer:
					return Resources.Strings.DataTypeCaptionInteger;
					
				case Olap.ObjectModel.ExportServiceDataType.Text:
					return Resources.Strings.DataTypeCaptionText;
										
				case Olap.ObjectModel.ExportServiceDataType.Hierarchy:
					return Resources.Strings.DataTypeCaptionHierarchy;
					
				default:
					throw new ArgumentOutOfRangeException("type");
			}
		}

		/// <summary>
		/// Public caption for every ParameterCondition value, including those Reload filters out;
		/// an unlisted value throws.
		/// </summary>
		public static string GetConditionCaption(ParameterCondition condition)
		{
			switch(condition)
			{
				case ParameterCondition.Equal:
					return Resources.Strings.ConditionCaptionEqual;

				case ParameterCondition.IsNull:
					return Resources.Strings.ConditionCaptionIsNull;

				case ParameterCondition.NotEqual:
					return Resources.Strings.ConditionCaptionNotEqual;

				case ParameterCondition.LessThan:
					return Resources.Strings.ConditionCaptionLessThan;

				case ParameterCondition.GreaterThanOrEqual:
					return Resources.Strings.ConditionCaptionGreaterThanOrEqual;

				case ParameterCondition.GreaterThan:
					return Resources.Strings.ConditionCaptionGreaterThan;

				case ParameterCondition.IsTrue:
					return Resources.Strings.ConditionCaptionIsTrue;

				case ParameterCondition.Between:
					return Resources.Strings.ConditionCaptionBetween;

				case ParameterCondition.InList:
					return Resources.Strings.ConditionCaptionInList;

				case ParameterCondition.LessThanOrEqual:
					return Resources.Strings.ConditionCaptionLessThanOrEqual;

				case ParameterCondition.IsNotNull:
					return Resources.Strings.ConditionCaptionIsNotNull;

				case ParameterCondition.BetweenNonInclusive:
					return Resources.Strings.ConditionCaptionBetweenNonInclusive;

				case ParameterCondition.NotBetween:
					return Resources.Strings.ConditionCaptionNotBetweenInclusive;

				case ParameterCondition.NotBetweenNonInclusive:
					return Resources.Strings.ConditionCaptionNotBetweenNonInclusive;

				case ParameterCondition.NotInList:
					return Resources.Strings.ConditionCaptionNotInList;

				case ParameterCondition.Like:
					return Resources.Strings.ConditionCaptionLike;

				case ParameterCondition.StartsWith:
					return Resources.Strings.ConditionCaptionStartsWith;

				case ParameterCondition.EndsWith:
					return Resources.Strings.ConditionCaptionEndsWith;

				case ParameterCondition.Includes:
					return Resources.Strings.ConditionCaptionIncludes;

				default:
					throw new ArgumentOutOfRangeException("condition");
			}
		}

		/// <summary>
		/// Returns the selected parameter row only when exactly one row is selected, otherwise
		/// null.
		/// </summary>
		private ITreeNodeExt2 GetSelectedExportServiceParameterNode()
		{
			INodeCollection selection = _docParameters.GetSelection();
			if ((selection == null) ||
			    (selection.Count != 1))
			{
				return null;
			}
			return selection[0] as ITreeNodeExt2;
		}

		/// <summary>
		/// Returns the editor row at position 0. Single and Range modes always have this row after
		/// PrepareEditor.
		/// </summary>
		private ITreeNodeExt2 GetFirstEditorNode()
		{
			return ((_docEditor.RootNode).GetChilds(false)[0] as ITreeNodeExt2);
		}

		/// <summary>
		/// Each parameter selection rebuilds the editor for the new row.
		/// </summary>
		private void OnParametersSelectionChanged(object sender, ListControlEventArgs e)
		{
			UpdateEditorContent(e.Node as ITreeNodeExt2);
		}

        /// <summary>
        /// A null node collapses the editor. Otherwise it sets the current parameter, its override
        /// and its mode, shows and rebuilds the editor, and fills the rows from the override or
        /// with placeholders. It then refreshes the combo items and toolbar and validates the row,
        /// so error marks land on the freshly built cells.
        /// </summary>
        private void UpdateEditorContent(ITreeNodeExt2 node)
		{
			if (node == null)
			{
				HideEditor();
				return;
			}

			_currentExportServiceParameter = node.UserData as IExportServiceParameter;
			if (_currentExportServiceParameter == null)
			{
				throw new InvalidOperationException();
			}
			_currentListModelParameter = GetListModelParameter(_currentExportServiceParameter.UniqueName);

			_currentEditorMode = GetEditorModeForParameter(_currentExportServiceParameter);

			ShowEditor();
			PrepareEditor();

			// For a flat dimension, PopulateHierarchiesList calls EditHierarchy, which adds the
			// add-new row when the editor is still empty and fills the combo with that hierarchy's
			// nodes.
			if (_currentEditorMode == EditorMode.HierarchyNodes)
			{
				PopulateHierarchiesList();
			}

			if (_currentListModelParameter != null)
			{
				switch (_currentEditorMode)
				{
					case EditorMode.Single:
						{
							var singleParameter = Convert<ListModelSingleParameter>(_currentListModelParameter);
							ITreeNodeExt2 editorNode = GetFirstEditorNode();
							editorNode.SetColumnText((int)EditorColumn.SingleValue, singleParameter.Value.Caption);
						}
						break;

					case EditorMode.Range:
						{
							var rangeParameter = Convert<ListModelRangeParameter>(_currentListModelParameter);
							ITreeNodeExt2 editorNode = GetFirstEditorNode();

							editorNode.SetColumnText((int)EditorColumn.FromValue, rangeParameter.From.Caption);

							// With shortcut values, the To column stays hidden and empty.
							if (!_currentExportServiceParameter.HasShortcutValue)
							{
								editorNode.SetColumnText((int)EditorColumn.ToValue, rangeParameter.To.Caption);
							}
						}
						break;

					case EditorMode.HierarchyNodes:
						InitializeHierarchyNodesValues();
						break;

					case EditorMode.List:
						InitializeListValues();
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
            else
            {
                // Without an override, the cells show the default placeholders instead.
                SetDefaultValuesToEditor();
            }

		    switch (_currentEditorMode)
		    {
		        case EditorMode.None:
		        case EditorMode.Single:
		        case EditorMode.Range:
                case EditorMode.List:
                    UpdateEditorComboDocument(_currentExportServiceParameter);
		            break;
		        case EditorMode.HierarchyNodes:
		            // Hierarchy combo items come from the hierarchy of the stored values. Without
		            // an override this step adds nothing; for flat dimensions EditHierarchy has
		            // already filled the combo.
		            if ((_currentListModelParameter is ListModelListParameter))
		            {
		                var hierarchyInfo = GetHierarchy(_currentExportServiceParameter, _currentListModelParameter as ListModelListParameter);
		                UpdateEditorComboDocument(hierarchyInfo);
		            }
		            break;
		        default:
		            throw new ArgumentOutOfRangeException();
		    }

			UpdateEditorToolbar();
			ValidateParameterNode(node);
		}

		/// <summary>
		/// Writes placeholder captions into the last editor row: "using default value" when no
		/// override exists, or the add-new caption on the add-new row of list modes. It then clears
		/// a placeholder in the selected cell, so editing starts from empty text. For example, an
		/// unselected Single cell without an override shows the placeholder, while a selected one
		/// shows empty text.
		/// </summary>
		private void SetDefaultValuesToEditor()
		{
			ITreeNodeExt2 editorNode = GetLastEditorNode();

			// parameter wasn't overridden
			if (_currentListModelParameter == null)
			{
				// show "Using default value"
				if (_currentEditorMode == EditorMode.Single)
				{
					SetEditorColumnText(editorNode, EditorColumn.SingleValue, Resources.Strings.UsingDefaultValueCaption);
				}
				else if (_currentEditorMode == EditorMode.Range)
				{
					SetEditorColumnText(editorNode, EditorColumn.FromValue, Resources.Strings.UsingDefaultValueCaption);
					SetEditorColumnText(editorNode, EditorColumn.ToValue, Resources.Strings.UsingDefaultValueCaption);
				}
			    else if (_currentEditorMode == EditorMode.List)
			    {
                    SetEditorColumnText(editorNode, EditorColumn.Values, Resources.Strings.UsingDefaultValueCaption);
			    }				
			}
			// parameter is list
			else if (_currentEditorMode == EditorMode.List ||
					_currentEditorMode == EditorMode.HierarchyNodes)
			{
                SetEditorColumnText(editorNode, EditorColumn.Values, Resources.Strings.AddNewValueCaption);
			}

			var selectedNode = GetSelectedEditorNode();
			if (selectedNode != null)
			{
				var selectedColumn = GetSelectedEditorColumn();
				if (selectedColumn >= 0)
				{
					var selectedColumnText = GetEditorColumnText(selectedNode, selectedColumn);
					// Placeholders are recognized by their text, using a case-sensitive,
					// culture-sensitive comparison.
					if (string.Compare(selectedColumnText, Resources.Strings.UsingDefaultValueCaption) == 0)
					{
						if (_currentListModelParameter == null)
						{
							SetEditorColumnText(selectedNode, selectedColumn, String.Empty);
						}
					}
					else if (string.Compare(selectedColumnText, Resources.Strings.AddNewValueCaption) == 0)
					{
						// The add-new caption is cleared only on the last row, the add-new row
						// itself.
						if (selectedNode == editorNode)
						{
							SetEditorColumnText(selectedNode, selectedColumn, String.Empty);
						}
					}
				}
			}
		}

		/// <summary>
		/// PrepareEditor leaves one row, taken here as the last node. Value rows are added after
		/// it, and then it becomes the add-new row. Setting its Index to the item count places it
		/// after the value rows, where IsAddNewValueNode expects it. For example, 3 items give
		/// value rows at 0 to 2 and the add-new row at 3.
		/// </summary>
		private void InitializeListValues()
		{
			ITreeNodeExt2 node = GetLastEditorNode();
			var listModelListParameter = Convert<ListModelListParameter>(_currentListModelParameter);
			foreach(var listItem in listModelListParameter.List)
			{
				PrepareCell(CreateDummyNode(_docEditor), (int)EditorColumn.Values, _currentExportServiceParameter, listItem.Caption);
			}

            node.SetColumnText((int)EditorColumn.Values, Resources.Strings.AddNewValueCaption);
			node.Index = listModelListParameter.List.Count;
		}

		/// <summary>
		/// Returns the first parameter row, or null when the list is empty.
		/// </summary>
		private ITreeNodeExt2 GetFirstParametersNode()
		{
			INodeCollection nodes = _docParameters.RootNode.GetChilds(false);
			if ((nodes == null) ||
			    (nodes.Count < 1))
			{
				return null;
			}
			return nodes[0] as ITreeNodeExt2;
		}

		/// <summary>
		/// Returns the last editor row, which in list modes is the add-new row; null when the
		/// editor is empty.
		/// </summary>
		private ITreeNodeExt2 GetLastEditorNode()
		{
			INodeCollection nodes = _docEditor.RootNode.GetChilds(false);
			if ((nodes == null) ||
			    (nodes.Count < 1))
			{
				return null;
			}
			return nodes[nodes.Count - 1] as ITreeNodeExt2;
		}

		/// <summary>
		/// Returns the row before the last, or null with fewer than two rows; OnAddValueClick turns
		/// that row into the new value's row.
		/// </summary>
		private ITreeNodeExt2 GetPreLastEditorNode()
		{
			INodeCollection nodes = _docEditor.RootNode.GetChilds(false);
			if ((nodes == null) ||
			    (nodes.Count < 2))
			{
				return null;
			}
			return nodes[nodes.Count - 2] as ITreeNodeExt2;
		}

		/// <summary>
		/// Builds hierarchy value rows using display names from GetListModelListParameterCaptions,
		/// sets the selector caption to the hierarchy of the stored values, and moves the row left
		/// by PrepareEditor to the end as the add-new row.
		/// </summary>
		private void InitializeHierarchyNodesValues()
		{
			var listModelListParameter = Convert<ListModelListParameter>(_currentListModelParameter);
			ITreeNodeExt2 node = GetLastEditorNode();
			foreach (var nodeValue in GetListModelListParameterCaptions(_currentExportServiceParameter, listModelListParameter))
			{
				PrepareCell(CreateDummyNode(_docEditor), (int) EditorColumn.Values, _currentExportServiceParameter, nodeValue);
			}

			UpdateHierarchySelectorCaption(GetHierarchy(_currentExportServiceParameter, listModelListParameter));
			node.SetColumnText((int)EditorColumn.Values, Resources.Strings.AddNewValueCaption);

            node.Index = listModelListParameter.List.Count;
		}

		/// <summary>
		/// Shows the hierarchy's display name in the selector, or empty text for null.
		/// </summary>
		private void UpdateHierarchySelectorCaption(INamedObject hierarchy)
		{
			_hierarchySelector.ListViewCombo.Text = hierarchy != null ? hierarchy.DisplayName : string.Empty;
		}

		/// <summary>
		/// Variables and calls without a parameter keep their stored caption. Other values are
		/// looked up in the lookup dimension and shown by display name, falling back to the stored
		/// caption when not found.
		/// </summary>
		private static string GetHierarchyNodeCaption(IExportServiceParameter parameter, ListObjectModel.TypedString node)
		{
            if (node.Type == ListObjectModel.ValueType.Variable)
			{
				return node.Caption;
			}

			if (parameter == null)
			{
				return node.Caption;
			}
			else
			{
				var mdmHierarchyNode = parameter.LookupDimension.FindNode(node.Value);
				if (mdmHierarchyNode != null)
				{
					return mdmHierarchyNode.DisplayName;
				}
			}
			return node.Caption;
		}

		/// <summary>
		/// Clears the hierarchy list and does nothing more without a lookup dimension. A flat-list
		/// dimension disables the selector and edits its first hierarchy at once. Otherwise it
		/// lists every hierarchy and leaves the selector caption empty until the user picks one.
		/// </summary>
		private void PopulateHierarchiesList()
		{
            _docHierarchies.RootNode.RemoveChilds(false);

			if (_currentExportServiceParameter.LookupDimension == null)
			{
				return;
			}

			if (_currentExportServiceParameter.LookupDimension.IsFlatList)
			{
				_hierarchySelector.ListViewCombo.Enabled = false;
				foreach (var hierarchy in _currentExportServiceParameter.LookupDimension.Hierarchies)
				{
					EditHierarchy(hierarchy);
					UpdateHierarchySelectorCaption(hierarchy);
					break;
				}
			}
			else
			{
				_hierarchySelector.ListViewCombo.Enabled = true;

				foreach(IMDMHierarchy hierarchyInfo in _currentExportServiceParameter.LookupDimension.Hierarchies)
				{
					var hierarchyNode = _docHierarchies.RootNode.AddChild(hierarchyInfo.DisplayName);
					hierarchyNode.UserData = hierarchyInfo;
				}

				UpdateHierarchySelectorCaption(null);
			}
		}

		/// <summary>
		/// Dispatches on the override kind. The List kind is validated as hierarchy nodes when the
		/// parameter's type is Hierarchy. A List override without a matching parameter returns
		/// false, and other kinds throw.
		/// </summary>
		private bool ValidateListModelParameter(ListModelParameter listModelParameter)
		{
			switch (listModelParameter.ParameterType)
			{
				case BisDataType.Single:
					return ValidateSingleParameter(listModelParameter);

				case BisDataType.Range:
					return ValidateRangeParameter(listModelParameter);

				case BisDataType.List:
					var exportServiceListParameter = GetExportServiceParameter(listModelParameter.UniqueName);
					if (exportServiceListParameter != null)
					{
						if (exportServiceListParameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy)
						{
							return ValidateHierarchyNodesParameter(listModelParameter);
						}
						return ValidateListParameter(listModelParameter);
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
			return false;
		}

		/// <summary>
		/// Validates From and, unless the parameter has shortcut values, To. Error marks go on the
		/// editor cells only when this override is the selected one. Both values are validated
		/// before combining, so both cells get marks; the result is true only when both are valid.
		/// </summary>
		private bool ValidateRangeParameter(ListModelParameter listModelParameter)
		{
			var rangeParameter = Convert<ListModelRangeParameter>(listModelParameter);
			var exportServiceParameter = GetExportServiceParameter(listModelParameter.UniqueName);
			bool fromValueIsValid = ValidateParameterValue(rangeParameter.From, exportServiceParameter);
			if (_currentListModelParameter == listModelParameter)
			{
				var editorNode = GetFirstEditorNode();
				if (fromValueIsValid)
				{
					editorNode.RemoveError((int) EditorColumn.FromValue);
				}
				else
				{
					editorNode.AddError((int) EditorColumn.FromValue, Resources.Strings.InvalidParameterValue);
				}
			}
			// With shortcut values, only From is edited, so it alone decides validity.
			if (exportServiceParameter.HasShortcutValue)
			{
				return fromValueIsValid;
			}

			bool toValueIsValid = ValidateParameterValue(rangeParameter.To, exportServiceParameter);
			if (_currentListModelParameter == listModelParameter)
			{
				var editorNode = GetFirstEditorNode();
				if (toValueIsValid)
				{
					editorNode.RemoveError((int)EditorColumn.ToValue);
				}
				else
				{
					editorNode.AddError((int)EditorColumn.ToValue, Resources.Strings.InvalidParameterValue);
				}
			}

			if (fromValueIsValid)
			{
				return toValueIsValid;
			}
			return false;
		}

		/// <summary>
		/// Validates the single value and, for the selected override, marks or clears the
		/// SingleValue cell.
		/// </summary>
		private bool ValidateSingleParameter(ListModelParameter listModelParameter)
		{
			var singleParameter = Convert<ListModelSingleParameter>(listModelParameter);
			var exportServiceParameter = GetExportServiceParameter(listModelParameter.UniqueName);
			bool valueIsValid = ValidateParameterValue(singleParameter.Value, exportServiceParameter);
			if (_currentListModelParameter == listModelParameter)
			{
				var editorNode = GetFirstEditorNode();
				if (valueIsValid)
				{
					editorNode.RemoveError((int) EditorColumn.SingleValue);
				}
				else
				{
					editorNode.AddError((int) EditorColumn.SingleValue, Resources.Strings.InvalidParameterValue);
				}
			}
			return valueIsValid;
		}

		/// <summary>
		/// An empty list is invalid. Each item is validated, and for the selected override the
		/// editor row at the same position is marked, since value rows come before the add-new row
		/// in list order.
		/// </summary>
		private bool ValidateListParameter(ListModelParameter listModelParameter)
		{
			var parameterIsValid = true;
			var listParameter = Convert<ListModelListParameter>(listModelParameter);
			var exportServiceParameter = GetExportServiceParameter(listModelParameter.UniqueName);
			if (listParameter.List.Count == 0)
			{
				parameterIsValid = false;
			}
			else
			{
				for (var idx = 0; idx < listParameter.List.Count; idx++)
				{
					ITreeNodeExt2 node = null;
					if (_currentListModelParameter == listModelParameter)
					{
						node = GetEditorNode(idx);
					}

					bool valueIsValid = ValidateParameterValue(listParameter.List[idx], exportServiceParameter);
					if (valueIsValid == false)
					{
						parameterIsValid = false;
						if (node != null)
						{
							node.AddError((int)EditorColumn.Values, Resources.Strings.InvalidParameterValue);
						}
					}
					else
					{
						if (node != null)
						{
							node.RemoveError((int)EditorColumn.Values);
						}
					}
				}
			}
			return parameterIsValid;
		}

		/// <summary>
		/// Matches by unique name ignoring case, unlike GetListModelParameter, which compares
		/// case-sensitively.
		/// </summary>
		private IExportServiceParameter GetParameter(ListModelParameter listModelParameter)
		{
            foreach (IExportServiceParameter exportServiceParameter in _dataProvider.ExportServiceParameters)
            {
				if (string.Compare(exportServiceParameter.UniqueName, listModelParameter.UniqueName, true) == 0)
				{
					return exportServiceParameter;
				}
            }
			return null;
		}

		/// <summary>
		/// For the selected override, a missing parameter disables both list buttons and every
		/// editor row; otherwise the rows are re-enabled. A missing parameter or an empty list
		/// returns false. Variables must be known variable unique names. Other values are resolved
		/// in the dimension, and the first one found fixes the hierarchy in which later values are
		/// looked up. Editor rows are refreshed too: invalid rows show the stored caption, valid
		/// ones the node's display name.
		/// </summary>
		private bool ValidateHierarchyNodesParameter(ListModelParameter listModelParameter)
		{
			var listParameter = Convert<ListModelListParameter>(listModelParameter);
			var exportServiceParameter = GetParameter(listModelParameter);
			var isValid = exportServiceParameter != null;

            if (_currentListModelParameter == listModelParameter)
            {
                if (!isValid)
                {
                    tsbAddValue.Enabled = false;
                    tsbRemoveValue.Enabled = false;
                }

                foreach (ITreeNode treeNode in _docEditor.RootNode.GetChilds(false))
                {
                    treeNode.Disabled = !isValid;
                }
            }

			if (listParameter.List.Count == 0)
			{
				isValid = false;
			}

			if (isValid == false)
			{
				return false;
			}

			IMDMHierarchy currentHierarchy = null;

			for (int idx = 0; idx < listParameter.List.Count; idx++)
			{
				bool valueIsValid = true;
				if (listParameter.List[idx].Type == ListObjectModel.ValueType.Variable)
				{
					if (!_dataProvider.IsValidVariableUniqueName(listParameter.List[idx].Value))
					{
						valueIsValid = false;
					}
				}
				else
				{
					IMDMHierarchyNode mdmHierarchyNode;
					if (currentHierarchy == null)
					{
						mdmHierarchyNode = exportServiceParameter.LookupDimension.FindNode(listParameter.List[idx].Value);
						if (mdmHierarchyNode != null)
						{
							currentHierarchy = mdmHierarchyNode.Hierarchy;
						}
					}
					else
					{
						mdmHierarchyNode = currentHierarchy.FindNode(listParameter.List[idx].Value);
					}
					valueIsValid = mdmHierarchyNode != null;
				}

				ITreeNodeExt2 node = null;
				if (_currentListModelParameter == listModelParameter)
				{
					node = GetEditorNode(idx);
				}

				if (valueIsValid == false)
				{
					isValid = false;
					if (node != null)
					{
						node.AddError((int) EditorColumn.Values, Resources.Strings.InvalidParameterValue);
                        node.SetColumnText((int)EditorColumn.Values, listParameter.List[idx].Caption);
					}
				}
				else if (node!=null)
                {
                    node.RemoveError((int)EditorColumn.Values);
                    node.SetColumnText((int)EditorColumn.Values, GetHierarchyNodeCaption(exportServiceParameter, listParameter.List[idx]));
				}

			}
			return isValid;
		}

		/// <summary>
		/// Returns the editor row at a position, with no range check.
		/// </summary>
		private ITreeNodeExt2 GetEditorNode(int index)
		{
			return (_docEditor.RootNode.GetChilds(false))[index] as ITreeNodeExt2;
		}

		/// <summary>
		/// Casts to the requested override kind and throws ArgumentException on a mismatch, so a
		/// wrong kind fails at the cast instead of later.
		/// </summary>
		private static T Convert<T>(ListModelParameter parameter) where T: class
		{
			var result = parameter as T;
			if (result == null)
			{
				throw new ArgumentException();
			}
			return result;
		}

		/// <summary>
		/// Variables are checked by unique name and shortcut values only need a non-empty caption.
		/// Decimal parses Caption with the neutral culture, and Datetime parses the persisted Value
		/// with the neutral culture. Boolean accepts only "true" or "false" in any case, so "yes"
		/// fails. Integer uses the current culture, so "12" passes and "1.5" fails. Text is always
		/// valid.
		/// </summary>
		private bool ValidateParameterValue(ListObjectModel.TypedString value, IExportServiceParameter exportServiceParameter)
		{
            if (value.Type == ListObjectModel.ValueType.Variable)
            {
                return (_dataProvider.IsValidVariableUniqueName(value.Value));                            
            }
            else
            {
				if (exportServiceParameter.HasShortcutValue)
				{
					return (!string.IsNullOrEmpty(value.Caption));
				}

                switch (exportServiceParameter.Type)
                {
                    case Olap.ObjectModel.ExportServiceDataType.Decimal:
                        decimal decimalTestValue;
                        return Decimal.TryParse(value.Caption, NumberStyles.Number,
                                                Helpers.LocalizedValues.NeutralCulture, out decimalTestValue);
                    case Olap.ObjectModel.ExportServiceDataType.Datetime:
                        DateTime dateTimeTestValue;
                        return DateTime.TryParse(value.Value, Helpers.LocalizedValues.NeutralCulture,
                                                 DateTimeStyles.None, out dateTimeTestValue);
                    case Olap.ObjectModel.ExportServiceDataType.Boolean:
                        bool boolTestValue;
                        return Boolean.TryParse(value.Caption, out boolTestValue);

                    case Olap.ObjectModel.ExportServiceDataType.Integer:
                        int intTestValue;
                        return Int32.TryParse(value.Caption, out intTestValue);

                    case Olap.ObjectModel.ExportServiceDataType.Text:
                        return true;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
		}

		/// <summary>
		/// Rebuilds the editor with edit events suspended: it removes the rows, hides the columns,
		/// detaches the hierarchy selector, then shows the columns and creates the rows the mode
		/// needs. The header shows for Single, and for Range without shortcut values.
		/// HierarchyNodes mode adds a row only when an override exists and attaches the selector.
		/// The earlier suspend state is restored in finally.
		/// </summary>
		private void PrepareEditor()
		{
			bool suspendEditorEvents = _suspendNodeEditingEvents;
			try
			{
				_suspendNodeEditingEvents = true;

				_docEditor.RootNode.RemoveChilds(false);
				HideAllColumns(lvEditor);
				HideHierarchyOnEditorToolbar();

				switch (_currentEditorMode)
				{
					case EditorMode.Single:
					{
						GetEditorColumn(EditorColumn.SingleValue).Visible = true;
						lvEditor.Header = true;
						ITreeNodeExt2 node = CreateDummyNode(_docEditor);

						PrepareCell(node, (int) EditorColumn.SingleValue, _currentExportServiceParameter, null);
						break;
					}

					case EditorMode.Range:
					{
						ITreeNodeExt2 node = CreateDummyNode(_docEditor);
						lvEditor.Header = (!_currentExportServiceParameter.HasShortcutValue);

						GetEditorColumn(EditorColumn.FromValue).Visible = true;
						if (!_currentExportServiceParameter.HasShortcutValue)
						{
							GetEditorColumn(EditorColumn.ToValue).Visible = true;
						}

						// A null caption sets only the cell type; the text is filled later by
						// UpdateEditorContent or SetDefaultValuesToEditor.
						PrepareCell(node, (int)EditorColumn.FromValue, _currentExportServiceParameter, null);
						if (!_currentExportServiceParameter.HasShortcutValue)
						{
							PrepareCell(node, (int)EditorColumn.ToValue, _currentExportServiceParameter, null);
						}
						break;
					}

					case EditorMode.HierarchyNodes:
					{
						GetEditorColumn(EditorColumn.Values).Visible = true;
						lvEditor.Header = false;

						if (_currentListModelParameter != null)
						{
							ITreeNodeExt2 node = CreateDummyNode(_docEditor);
							PrepareCell(node, (int)EditorColumn.Values, _currentExportServiceParameter, null);
						}
						ShowHierarchyOnEditorToolbar();
						break;
					}

					case EditorMode.List:
					{
						GetEditorColumn(EditorColumn.Values).Visible = true;
						lvEditor.Header = false;

						ITreeNodeExt2 node = CreateDummyNode(_docEditor);
						PrepareCell(node, (int)EditorColumn.Values, _currentExportServiceParameter, null);
						break;
					}

					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			finally
			{
				_suspendNodeEditingEvents = suspendEditorEvents;
			}
		}

		/// <summary>
		/// Collapsing the right pane hides the editor; ShowEditor reopens it.
		/// </summary>
		private void HideEditor()
		{
			container.Panel2Collapsed = true;
		}

		/// <summary>
		/// Selects the first parameter and collapses the parameter pane. With no parameters,
		/// nothing changes.
		/// </summary>
		public void HideParameters()
		{
			ITreeNodeExt2 node = GetFirstParametersNode();
			if (node != null)
			{
				_docParameters.SelectNode(GetFirstParametersNode().ID, true, (int)ParametersColumn.DisplayName);
				container.Panel1Collapsed = true;
			}
		}

		public Olap.ObjectModel.IExportServiceParameter CurrentParameter
		{
			get { return _currentExportServiceParameter; }
		}

		public EditorMode CurrentEditorMode
		{
			get { return _currentEditorMode; }
		}

		private void ShowEditor()
		{
			container.Panel2Collapsed = false;
		}

		/// <summary>
		/// List values take priority over ranges, so a parameter with both gets List mode, or
		/// HierarchyNodes mode when its type is Hierarchy. With neither, the mode is Single.
		/// </summary>
		private static EditorMode GetEditorModeForParameter(IExportServiceParameter parameter)
		{
			if (parameter.HasListValue)
			{
				if (parameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy)
				{
					return EditorMode.HierarchyNodes;
				}
				return EditorMode.List;
			}

			if (parameter.HasRangeValue)
			{
				return EditorMode.Range;
			}

			return EditorMode.Single;
		}

		/// <summary>
		/// Does nothing when an override already exists. Otherwise it creates an empty, enabled
		/// override of the kind the mode needs, names it after the selected parameter, adds it to
		/// the provider and makes it current. Mode None throws.
		/// </summary>
		private void EnsureCurrentListModelParameter()
		{
			if (_currentListModelParameter != null)
			{
				return;
			}

            ListModelParameter listModelParameter;
			switch(_currentEditorMode)
			{
				case EditorMode.Single:
					listModelParameter = new ListModelSingleParameter();
					(listModelParameter as ListModelSingleParameter).Value = new ListObjectModel.TypedString();
					break;

				case EditorMode.Range:
					listModelParameter = new ListModelRangeParameter();
					(listModelParameter as ListModelRangeParameter).From = new ListObjectModel.TypedString();
					(listModelParameter as ListModelRangeParameter).To = new ListObjectModel.TypedString();
					break;

				case EditorMode.List:
				case EditorMode.HierarchyNodes:
					listModelParameter = new ListModelListParameter();
					(listModelParameter as ListModelListParameter).List = new ListObjectModel.GenericList<ListObjectModel.TypedString>();
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
			listModelParameter.Enable = new ListObjectModel.TypedBool(true);

			listModelParameter.UniqueName = _currentExportServiceParameter.UniqueName;
			_dataProvider.ListModelParameters.Add(listModelParameter);
			_currentListModelParameter = listModelParameter;
		}

		/// <summary>
		/// Appends an empty item and a new row. The old add-new row, now the row before the last,
		/// is cleared and selected as the new item's row, and the new last row becomes the add-new
		/// row. For example, with 2 items the rows go from values 0 and 1 plus add-new 2 to values
		/// 0 to 2 plus add-new 3. The caption, validation, RaiseChanged and toolbar update follow.
		/// </summary>
		private void OnAddValueClick(object sender, EventArgs e)
		{
			EnsureCurrentListModelParameter();

			var listModelListParameter = _currentListModelParameter as ListModelListParameter;
			if (listModelListParameter == null)
			{
				throw new InvalidOperationException();
			}
            listModelListParameter.List.Add(new ListObjectModel.TypedString());

			PrepareCell(CreateDummyNode(_docEditor), (int)EditorColumn.Values, _currentExportServiceParameter, String.Empty);
			var lastEditorNode = GetLastEditorNode();

			lastEditorNode.Index = listModelListParameter.List.Count;
            lastEditorNode.SetColumnText((int)EditorColumn.Values, Resources.Strings.AddNewValueCaption);

			var lastEditorNode2 = GetPreLastEditorNode();
			if (lastEditorNode2 != null)
			{
			    SetEditorColumnText(lastEditorNode2, EditorColumn.Values, String.Empty);
				_docEditor.SelectNode(lastEditorNode2.ID, true, (int)EditorColumn.Values);
			}

			UpdateSelectedParameterNodeValue();
			ValidateSelectedParameterNode();
			RaiseChanged();

			UpdateEditorToolbar();
		}

		/// <summary>
		/// Adds a root row with placeholder text, which callers then cover through PrepareCell or
		/// SetColumnText.
		/// </summary>
		private static ITreeNodeExt2 CreateDummyNode(IListBaseDocument ld)
		{
			return ld.RootNode.AddChild("dummy") as ITreeNodeExt2;
		}

		/// <summary>
		/// Removes the selected value, whose row Index is its list index. The next visible row is
		/// found before removal and selected afterwards, falling back to the last row. The Remove
		/// button is disabled on the add-new row by UpdateEditorToolbar.
		/// </summary>
		private void OnRemoveValueClick(object sender, EventArgs e)
		{
			ITreeNode currentNode = _docEditor.GetSelection()[0]; //It can't be null
			var listModelListParameter = _currentListModelParameter as ListModelListParameter;
			if (listModelListParameter == null)
			{
				throw new InvalidOperationException();
			}

			ITreeNode nextSelection = _docEditor.GetNextVisibleNode(currentNode, true, false);

			listModelListParameter.List.RemoveAt(currentNode.Index);
		    _docEditor.RemoveNode(currentNode.ID, false);

			if (nextSelection == null)
			{
				INodeCollection nodes = _docEditor.RootNode.GetChilds(false);
                if ((nodes != null) && (nodes.Count > 0))
                {
                    nextSelection = nodes[nodes.Count - 1] as ITreeNode;
                }
			}

			if (nextSelection != null)
			{    
				_docEditor.SelectNode(nextSelection.ID, true, (int) EditorColumn.Values);
			}

			UpdateSelectedParameterNodeValue();
			ValidateSelectedParameterNode();
			RaiseChanged();

			UpdateEditorToolbar();
		}

		/// <summary>
		/// Deleting through the list control is refused in Single and Range modes. In list modes
		/// every row but the add-new row may be deleted. The row's index is saved for
		/// OnEditorNodeDeleted.
		/// </summary>
		private void OnEditorNodeDeleting(object sender, ListControlDeletingEventArgs e)
		{
			switch (_currentEditorMode)
			{
				case EditorMode.Single:
					e.CancelAction = true;
					break;

				case EditorMode.Range:
					e.CancelAction = true;
					break;

				case EditorMode.List:
					e.CancelAction = IsAddNewValueNode(e.Node);
					break;

				case EditorMode.HierarchyNodes:
					e.CancelAction = IsAddNewValueNode(e.Node);
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			if (e.CancelAction == false)
			{
				_deletedNodeIndex = e.Node.Index;
			}
		}

		/// <summary>
		/// True for the last row, which in list modes is the add-new row.
		/// </summary>
		private bool IsAddNewValueNode(INode node)
		{
			return (_docEditor.RootNode.ChildCount - 1) == node.Index;
		}

		/// <summary>
		/// Removes the list item at the index saved by OnEditorNodeDeleting, then refreshes the
		/// caption, validation, change notice and toolbar.
		/// </summary>
		private void OnEditorNodeDeleted(object sender, ListControlEventArgs e)
		{
			var editorNode = e.Node as ITreeNodeExt2;
			if (editorNode == null)
			{
				throw new InvalidOperationException();
			}

			var listModelListParameter = _currentListModelParameter as ListModelListParameter;
			if (listModelListParameter == null)
			{
				throw new InvalidOperationException();
			}
			listModelListParameter.List.RemoveAt(_deletedNodeIndex);

			UpdateSelectedParameterNodeValue();
			ValidateSelectedParameterNode();
			RaiseChanged();

			UpdateEditorToolbar();
		}

		/// <summary>
		/// Pushes an edited cell into the model. Without an override, other visible cells are
		/// blanked first. It then creates the override if needed, appends an item when the add-new
		/// row was edited, writes the value per mode, adds a fresh add-new row, and refreshes the
		/// toolbar, caption and validation before calling RaiseChanged. For example, with 2 items
		/// an edit of the row at Index 2 appends item 2 and creates a new add-new row.
		/// </summary>
		private void HandleChangedNodeValue(ITreeNodeExt2 node, int columnId)
		{
			//
			// If parameter was using default value and user modified this parameter,
			// we should clear default value
			//
			if (_currentListModelParameter == null)
			{
				var ln = _docEditor.RootNode.GetChilds(false);
				foreach (ITreeNodeExt2 n in ln)
				{
					foreach (IColumnNode col in lvEditor.Columns)
					{
						if (col.Visible)
						{
							// Keeps only the cell that was just edited; the other placeholders are
							// cleared.
							if ((n != node) || (col.ID != columnId))
							{
								n.SetColumnText(col.ID, String.Empty);
							}
						}
					}
				}
			}

			EnsureCurrentListModelParameter();

			bool addValue = false;
			if (_currentEditorMode == EditorMode.HierarchyNodes ||
				_currentEditorMode == EditorMode.List)
			{
				var listModelListParameter = Convert<ListModelListParameter>(_currentListModelParameter);
                addValue = (node.Index == listModelListParameter.List.Count);
				if (addValue)
				{
                    listModelListParameter.List.Add(new ListObjectModel.TypedString());
				}
			}

			switch (_currentEditorMode)
			{
				case EditorMode.Single:
					{
						var singleParameter = Convert<ListModelSingleParameter>(_currentListModelParameter);
						singleParameter.Value = GetTypedString(_currentExportServiceParameter, GetEditorColumnText(node, (int) EditorColumn.SingleValue));
					}
					break;

				case EditorMode.Range:
					{
						var rangeParameter = Convert<ListModelRangeParameter>(_currentListModelParameter);
						switch ((EditorColumn) columnId)
						{
							case EditorColumn.FromValue:
								rangeParameter.From = GetTypedString(_currentExportServiceParameter, GetEditorColumnText(node, (int) EditorColumn.FromValue));
								break;

							case EditorColumn.ToValue:
								rangeParameter.To = GetTypedString(_currentExportServiceParameter, GetEditorColumnText(node, (int) EditorColumn.ToValue));
								break;

							default:
								throw new ArgumentOutOfRangeException();
						}
					}
					break;

				case EditorMode.List:
				case EditorMode.HierarchyNodes:
					{
						var listModelListParameter = Convert<ListModelListParameter>(_currentListModelParameter);
						// Only the Value of the converted string is copied into the stored item;
						// the item keeps its own Type and Caption.
						listModelListParameter.List[node.Index].Value = GetTypedString(_currentExportServiceParameter, GetEditorColumnText(node, (int) EditorColumn.Values)).Value;
						if (_currentEditorMode == EditorMode.HierarchyNodes)
						{
							// Hierarchy cells are rewritten from the stored unique name to the
							// node's display name.
							SetEditorColumnText(node, EditorColumn.Values, GetHierarchyNodeCaption(_currentExportServiceParameter, listModelListParameter.List[node.Index]));
						}
					}
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			if (_currentEditorMode == EditorMode.HierarchyNodes ||
				_currentEditorMode == EditorMode.List)
			{
				if (addValue)
				{
					PrepareCell(CreateDummyNode(_docEditor), (int) EditorColumn.Values, _currentExportServiceParameter, Resources.Strings.AddNewValueCaption);
				}
			}

			UpdateEditorToolbar();
			UpdateSelectedParameterNodeValue();
			ValidateSelectedParameterNode();
			RaiseChanged();
		}

		/// <summary>
		/// Unless the parameter has shortcut values, Datetime, Decimal and Boolean text is
		/// converted to its persisted form before the provider builds the typed string. In every
		/// case the Caption is set to the text as entered, so the display keeps the user's format.
		/// </summary>
		private ListObjectModel.TypedString GetTypedString(IExportServiceParameter currentExportServiceParameter, string value)
		{
			ListObjectModel.TypedString typedString;

			if (!currentExportServiceParameter.HasShortcutValue)
			{
				switch (currentExportServiceParameter.Type)
				{
					case Olap.ObjectModel.ExportServiceDataType.Datetime:
						typedString = _dataProvider.GetTypedString(Helpers.LocalizedValues.MakePersistentDate(value));
						break;

					case Olap.ObjectModel.ExportServiceDataType.Decimal:
						typedString = _dataProvider.GetTypedString(Helpers.LocalizedValues.MakePersistentDecimal(value));
						break;

					case Olap.ObjectModel.ExportServiceDataType.Boolean:
						typedString = _dataProvider.GetTypedString(Helpers.LocalizedValues.MakePersistentBoolean(value));
						break;

					default:
						typedString = _dataProvider.GetTypedString(value);
						break;
				}

				typedString.Caption = value;
			}
			else
			{
				typedString = _dataProvider.GetTypedString(value);
				typedString.Caption = value;
			}			

			return typedString;
		}

		/// <summary>
		/// For parameters with ComboBox cells, embeds the shared combo box into the newly selected
		/// cell and copies the cell text into it. Editing free text is disabled for Hierarchy
		/// parameters. Placeholders are then refreshed, and in list modes so are the buttons.
		/// </summary>
		private void OnEditorSelectionChanged(object sender, ListControlEventArgs e)
		{
			Trace.WriteLine(DateTime.Now + " - OnEditorSelectionChanged()");

			var selectedNode = GetSelectedEditorNode();
			var selectedColumn = GetSelectedEditorColumn();
			if (selectedNode == null || selectedColumn < 0)
			{
				return;
			}

			if (GetCellType(_currentExportServiceParameter) == CellType.ComboBox)
			{
				var selectedColumnText = GetEditorColumnText(selectedNode, selectedColumn);

				selectedNode.SetColumnType(selectedColumn, ColumnType.CustomControl);
				selectedNode.SetCustomSubControl(selectedColumn, _editorComboBox, true);
				_editorComboBox.AllowEdit = (_currentExportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy) == false;
				_editorComboBox.Text = selectedColumnText;
				selectedNode.SetColumnText(selectedColumn, selectedColumnText);
			}

			SetDefaultValuesToEditor();
			if (_currentEditorMode == EditorMode.List ||
				_currentEditorMode == EditorMode.HierarchyNodes)
			{
				UpdateEditorToolbar();
			}
		}

		/// <summary>
		/// Before the selection moves, turns the cell hosting the combo box back into a text cell
		/// that holds the combo's text, so only one cell hosts the control at a time.
		/// </summary>
		private void OnEditorSelectionChanging(object sender, ListControlCancelEventArgs e)
		{
			Trace.WriteLine(DateTime.Now + " - OnEditorSelectionChanging()");

			if (GetCellType(_currentExportServiceParameter) == CellType.ComboBox)
			{
				ITreeNodeExt2 selectedNode = GetSelectedEditorNode();
				if (selectedNode != null)
				{
					var selectedColumn = GetSelectedEditorColumn();
					if (selectedColumn >= 0)
					{
						var selectedControlText = GetEditorColumnText(selectedNode, selectedColumn);
						selectedNode.SetColumnType(selectedColumn, ColumnType.Text);
						SetEditorColumnText(selectedNode, selectedColumn, selectedControlText);
					}
				}
			}
			SetDefaultValuesToEditor();
		}

		/// <summary>
		/// Reset is enabled only when an override exists. Single and Range modes hide the list
		/// buttons. In list modes, Add is always enabled for List and only with an override for
		/// HierarchyNodes, and Remove needs a selected row that is not the add-new row.
		/// </summary>
		private void UpdateEditorToolbar()
		{
			tsbResetToDefaultValue.Enabled = (_currentListModelParameter != null);

			switch (_currentEditorMode)
			{
				case EditorMode.Single:
				case EditorMode.Range:
					tsbAddValue.Visible = false;
					tsbRemoveValue.Visible = false;

					sepEditorToolbar.Visible = false;
					break;

				case EditorMode.List:
				case EditorMode.HierarchyNodes:
					ITreeNodeCollection selection = _docEditor.GetSelection();
                    bool canAddValue = (_currentEditorMode == EditorMode.List) || (_currentListModelParameter != null);
					bool canRemoveValue = (selection != null) && (selection.Count > 0) && (IsAddNewValueNode(selection[0]) == false);

					sepEditorToolbar.Visible = true;
					tsbAddValue.Visible = true;
					tsbRemoveValue.Visible = true;

                    tsbAddValue.Enabled = canAddValue;
					tsbRemoveValue.Enabled = canRemoveValue;
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// When an edit begins without an override, the placeholder in the selected cell is
		/// cleared. In list modes, the add-new caption is cleared when the last row is edited.
		/// </summary>
		private void OnEditorNodeEditing(object sender, ListControlTreeCancelEventArgs e)
		{
			var editorNode = e.Node as ITreeNodeExt2;
            if (editorNode == null)
            {
                throw new InvalidOperationException();
            }

		    if (_currentListModelParameter == null)
			{
                SetEditorColumnText(editorNode, GetSelectedEditorColumn(), String.Empty);
			}
			else if (_currentEditorMode == EditorMode.List ||
                     _currentEditorMode == EditorMode.HierarchyNodes)
			{
				if (editorNode == GetLastEditorNode())
				{
                    SetEditorColumnText(editorNode, EditorColumn.Values, string.Empty);
				}
			}
		}

		/// <summary>
		/// An edit cancelled by the user restores the placeholders; cancels during programmatic
		/// rebuilds are ignored.
		/// </summary>
		private void OnEditorNodeEditCanceled(object sender, ListControlTreeEventArgs e)
		{
			if (_suspendNodeEditingEvents)
			{
				return;
			}
			
			SetDefaultValuesToEditor();
		}

		/// <summary>
		/// Empty text committed while no override exists only restores the placeholders, so no
		/// override is created.
		/// </summary>
		private void OnEditorNodeEdited(object sender, ListControlTreeEventArgs e)
		{
			if (_suspendNodeEditingEvents)
			{
				return;
			}

			// The text comes from the selected cell, which may be the embedded combo box.
			var currentNodeValue = GetEditorColumnText(GetSelectedEditorNode(), GetSelectedEditorColumn());
			if (string.IsNullOrEmpty(currentNodeValue) && _currentListModelParameter == null)
			{
				SetDefaultValuesToEditor();
				return;
			}
			HandleChangedNodeValue(e.Node as ITreeNodeExt2, e.CurrentColumnID);
		}

		/// <summary>
		/// Handles the cell button. Datetime parameters open the calendar on the cell's date,
		/// parsed in the current culture, or on the current date. Other types open the formula
		/// editor, prefilled only when the cell holds a valid variable caption. Accepted results go
		/// to HandleChangedNodeValue; cancelling restores the placeholders.
		/// </summary>
		private void OnEditorSubControlClick(object sender, ListControlTreeEventArgs e)
		{
			var editorNode = e.Node as ITreeNodeExt2;
			if (editorNode == null)
			{
				throw new InvalidOperationException();
			}

			var currentNodeValue = GetEditorColumnText(editorNode, e.CurrentColumnID);

			if (_currentExportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Datetime)
			{
				using (var dtp = new DateTimePickerForm())
				{
					if (!string.IsNullOrEmpty(currentNodeValue))
					{
						DateTime dtpValue;
						dtp.Value = DateTime.TryParse(currentNodeValue, out dtpValue) ? dtpValue : DateTime.Now;
					}

					if (dtp.ShowDialog() == DialogResult.OK)
					{
						editorNode.SetColumnText(e.CurrentColumnID, dtp.Value.ToString("d", Helpers.LocalizedValues.CurrentCulture));
						HandleChangedNodeValue(editorNode, e.CurrentColumnID);
					}
					else
					{
                        SetDefaultValuesToEditor();
					}
				}
			}
			else
			{
				string formulaText = string.Empty;
				if (_dataProvider.IsValidVariableCaption(currentNodeValue))
				{
					formulaText = currentNodeValue;
				}

				// run Formula Editor
				string formulaValueToProcess;
				if (_dataProvider.GetCustomValue(formulaText, out formulaValueToProcess, true))
				{
					editorNode.SetColumnText(e.CurrentColumnID, formulaValueToProcess);
					HandleChangedNodeValue(editorNode, e.CurrentColumnID);
				}
                else
                {
                    SetDefaultValuesToEditor();
                }
			}
		}

		/// <summary>
		/// Set before Reload to restrict the list to one parameter.
		/// </summary>
		public String ParameterUniqueName
		{
			get { return _parameterUniqueName; }
			set { _parameterUniqueName = value; }
		}

		/// <summary>
		/// A hierarchy picked in the selector makes sure an override exists, loads that hierarchy's
		/// nodes into the combo and revalidates. It throws unless exactly one hierarchy is
		/// selected.
		/// </summary>
		private void OnListViewComboSelectionChanged(object sender, ListControlEventArgs e)
		{
			EnsureCurrentListModelParameter();

			var selection = _docHierarchies.GetSelection();
			if ((selection == null) || (selection.Count != 1))
			{
				throw new InvalidOperationException();
			}

			IMDMHierarchy hierarchyInfo = selection[0].UserData as IMDMHierarchy;

			EditHierarchy(hierarchyInfo);

			ValidateParameterNode(GetSelectedExportServiceParameterNode());
			RaiseChanged();
		}

		/// <summary>
		/// Makes sure an add-new row exists, refreshes the parameter caption and the toolbar, and
		/// fills the combo with the hierarchy's nodes; a null hierarchy throws.
		/// </summary>
		private void EditHierarchy(IMDMHierarchy hierarchy)
		{
			if (hierarchy == null)
			{
				throw new InvalidOperationException();
			}

			if (_docEditor.RootNode.ChildCount == 0)
			{
				ITreeNodeExt2 node = CreateDummyNode(_docEditor);
				PrepareCell(node, (int)EditorColumn.Values, _currentExportServiceParameter, Resources.Strings.AddNewValueCaption);
			}

			UpdateSelectedParameterNodeValue();
			UpdateEditorToolbar();

			UpdateEditorComboDocument(hierarchy);
		}

		/// <summary>
		/// Copies the hierarchy tree recursively into the list, with each entry's UserData holding
		/// its IMDMHierarchyNode, which the combo handler turns into the node's UniqueName.
		/// </summary>
		private static void AddHierarchyNodes(IEnumerable<IMDMHierarchyNode> parentHierarchyNodes, ITreeNode parentTreeNode)
		{
            foreach (IMDMHierarchyNode messagesNode in parentHierarchyNodes)
            {
                var mNode = parentTreeNode.AddChild(messagesNode.DisplayName);
                mNode.UserData = messagesNode;
                if ((messagesNode.Nodes != null) && (messagesNode.Nodes.Count > 0))
                {
					AddHierarchyNodes(messagesNode.Nodes, mNode);
                }
            }
		}

        /// <summary>
        /// Removes the override and rebuilds the editor. UpdateEditorContent then finds no override
        /// and shows the default placeholders.
        /// </summary>
        private void OnResetToDeafultValueClicked(object sender, EventArgs e)
        {
            if (_currentListModelParameter != null)
            {
                _dataProvider.ListModelParameters.Remove(_currentListModelParameter);
            }

            UpdateEditorContent(GetSelectedExportServiceParameterNode());
            UpdateSelectedParameterNodeValue();
            UpdateEditorToolbar();

            RaiseChanged();
        }

		/// <summary>
		/// Saves the layout after each column resize.
		/// </summary>
		private void OnParametersColumnResized(object sender, ListControlBoxEventArgs e)
		{
			SaveParametersColumnsState();
		}

		/// <summary>
		/// Saves the From column width after each editor column resize.
		/// </summary>
		private void OnEditorColumnResized(object sender, ListControlBoxEventArgs e)
		{
			SaveRangeWidthState();
		}

		/// <summary>
		/// Shows the hierarchy selector inside lvEditor in HierarchyNodes mode.
		/// </summary>
		private void ShowHierarchyOnEditorToolbar()
		{
			lvEditor.AttachCustomControl(_hierarchySelector);
		}

		/// <summary>
		/// Detaching with null removes the selector for the other modes.
		/// </summary>
		private void HideHierarchyOnEditorToolbar()
		{
			lvEditor.AttachCustomControl(null);
		}

		/// <summary>
		/// Needs the data provider's application connection, which is why it runs on the first
		/// Reload rather than in the constructor.
		/// </summary>
		private void LazyInitializeRegistrySettings()
		{
			_parametersRegistrySettings = new ParametersRegistrySettings(_dataProvider.ApplicationConnection.Parent.ApplicationInfo, _dialogMode);
			LoadParametersColumnsState();
			LoadRangeWidthState();
			_registrySettingsInitialized = true;
		}

		/// <summary>
		/// Resets widths and hides all columns, then shows each stored column with its width raised
		/// to at least MinimalColumnWidth. When nothing is stored or the stored list is empty, it
		/// shows DisplayName, Condition, DataType and Value. A deserialized result that is not a
		/// list throws.
		/// </summary>
		private void LoadParametersColumnsState()
		{
			bool loadCompleted = false;
			foreach(IColumnNode column in ParametersColumns)
			{
				column.Width = DefaultColumnWidth;
			}

			HideAllColumns(lvParameters);
			string serializedColumnsState = _parametersRegistrySettings["ColumnsState"];
			if (!string.IsNullOrEmpty(serializedColumnsState))
			{
				var serializer = new XmlSerializer(typeof(List<ParametersColumnInfo>));
				using(var reader = new StringReader(serializedColumnsState))
				{
					var columns = serializer.Deserialize(reader) as List<ParametersColumnInfo>;
					if (columns == null)
					{
						throw new InvalidOperationException();
					}

					foreach(ParametersColumnInfo columnInfo in columns)
					{
						// The stored ParametersColumn value is used directly as the column index.
						lvParameters.Columns[(int)columnInfo.Column].Visible = true;
						lvParameters.Columns[(int)columnInfo.Column].Width = Math.Max(MinimalColumnWidth, columnInfo.Width);
					}
					loadCompleted = columns.Count > 0;
				}
			}
			if (!loadCompleted)
			{
				ShowParametersColumn(ParametersColumn.DisplayName, ParametersColumn.Condition, ParametersColumn.DataType, ParametersColumn.Value);
			}
		}

		/// <summary>
		/// Saves each visible column, in enum order, with its width as an XML-serialized list under
		/// the ColumnsState key.
		/// </summary>
		private void SaveParametersColumnsState()
		{
			var columnsInfoList = new List<ParametersColumnInfo>();

			IColumnNode column;
			foreach (ParametersColumn columnIndex in Enum.GetValues(typeof(ParametersColumn)))
			{
				column = lvParameters.Columns[(int)columnIndex];
				if (column.Visible)
				{
					var columnInfo = new ParametersColumnInfo();
					columnInfo.Column = columnIndex;
					columnInfo.Width = column.Width;
					columnsInfoList.Add(columnInfo);
				}
			}

			var serializer = new XmlSerializer(typeof(List<ParametersColumnInfo>));
			var builder = new StringBuilder();
			using (var writer = new StringWriter(builder))
			{
				serializer.Serialize(writer, columnsInfoList);
			}

			_parametersRegistrySettings["ColumnsState"] = builder.ToString(); 
		}

		/// <summary>
		/// A missing or non-numeric value is ignored; index 2 is the EditorColumn.FromValue column.
		/// </summary>
		private void LoadRangeWidthState()
		{
			string rangeWidth = _parametersRegistrySettings["RangeWidth"];
			int rangeWidthValue;
			if (!string.IsNullOrEmpty(rangeWidth) && Int32.TryParse(rangeWidth, out rangeWidthValue))
			{
				lvEditor.Columns[2].Width = Math.Max(MinimalColumnWidth, rangeWidthValue);
			}
		}

		/// <summary>
		/// Stores the From column width as text under the RangeWidth key.
		/// </summary>
		private void SaveRangeWidthState()
		{
			_parametersRegistrySettings["RangeWidth"] = lvEditor.Columns[2].Width.ToString();
		}

		/// <summary>
		/// Combo items for hierarchy cells: the formula command when formulas are allowed, followed
		/// by every node of the hierarchy at any depth.
		/// </summary>
		private void UpdateEditorComboDocument(IMDMHierarchy hierarchy)
		{
			_editorComboBoxDocument.RemoveAll();

			if (_dataProvider.AllowFormulas)
			{
				var formulaNode = _editorComboBoxDocument.RootNode.AddChild(DataManagerBase.EditFormulaCaption);
				formulaNode.UserData = ExternalValueType.Formula;
			}

            if (hierarchy != null)
            {
                AddHierarchyNodes(hierarchy.Nodes, _editorComboBoxDocument.RootNode);
            }
		}

		/// <summary>
		/// Fills the combo only for parameters with ComboBox cells, in this order: the calendar
		/// command for Datetime without shortcut values, the formula command, then shortcut entries
		/// shown as "TextValue (Description)", or typed lookup values. Shortcut values take
		/// precedence over value lookups.
		/// </summary>
		private void UpdateEditorComboDocument(IExportServiceParameter exportServiceParameter)
		{
			if (_currentExportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy)
			{
				throw new InvalidOperationException();
			}

			if (GetCellType(exportServiceParameter) != CellType.ComboBox)
			{
				return;
			}

			_editorComboBoxDocument.RemoveAll();

			if (_currentExportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Datetime &&
			    !_currentExportServiceParameter.HasShortcutValue)
			{
				var calendarNode = _editorComboBoxDocument.RootNode.AddChild(Resources.Strings.OpenCalendar);
				calendarNode.UserData = ExternalValueType.DateTime;
			}

			if (_dataProvider.AllowFormulas)
			{
				var formulaNode = _editorComboBoxDocument.RootNode.AddChild(DataManagerBase.EditFormulaCaption);
				formulaNode.UserData = ExternalValueType.Formula;
			}

			if (_currentExportServiceParameter.HasShortcutValue)
			{
				foreach(IShortcut shortcutValue in _currentExportServiceParameter.ValueLookups)
				{
					var node = _editorComboBoxDocument.RootNode.AddChild(shortcutValue.TextValue + " (" + shortcutValue.Description + ")");
					node.UserData = shortcutValue;					
				}
			}
			else if (_currentExportServiceParameter.HasValueLookup)
			{
				foreach (ITypedValue typedValue in _currentExportServiceParameter.ValueLookups)
				{
					var node = _editorComboBoxDocument.RootNode.AddChild(typedValue.Caption);
					node.UserData = typedValue;
				}
			}
		}

		/// <summary>
		/// ComboBox cells start as plain text cells; the combo control is embedded only when a cell
		/// is selected.
		/// </summary>
		private ColumnType GetColumnType(IExportServiceParameter exportServiceParameter)
		{
			switch (GetCellType(exportServiceParameter))
			{
				case CellType.Edit:
					return ColumnType.EditText;

				case CellType.EditWithButton:
					return ColumnType.EditBoxWithButton;

				case CellType.ComboBox:
					return ColumnType.Text;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Hierarchy parameters always use the combo. For Datetime, shortcut or lookup values, or
		/// allowed formulas, give the combo, which can offer calendar and formula entries;
		/// otherwise the cell button opens the calendar. For other types, shortcut or lookup values
		/// give the combo, allowed formulas give a button that opens the formula editor, and
		/// otherwise the cell is a plain text box.
		/// </summary>
		private CellType GetCellType(IExportServiceParameter exportServiceParameter)
        {
			if (exportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Hierarchy)
			{
				return CellType.ComboBox;
			}
			if (exportServiceParameter.Type == Olap.ObjectModel.ExportServiceDataType.Datetime)
			{
				if (exportServiceParameter.HasShortcutValue ||
                    exportServiceParameter.HasValueLookup)
				{
					return CellType.ComboBox;
				}

                if (_dataProvider.AllowFormulas)
                {
                    return CellType.ComboBox;
                }
				return CellType.EditWithButton;	
			}

		    if (exportServiceParameter.HasShortcutValue ||
                exportServiceParameter.HasValueLookup)
		    {
                return CellType.ComboBox;
		    }

		    if (_dataProvider.AllowFormulas)
		    {
		        return CellType.EditWithButton;
		    }
			return CellType.Edit;
        }

		/// <summary>
		/// Sets the cell type for the parameter; a null caption leaves the text unchanged.
		/// </summary>
		private void PrepareCell(ITreeNodeExt2 node, int columnId, IExportServiceParameter parameter, string caption)
		{
			node.SetColumnType(columnId, GetColumnType(parameter));
			if (caption != null)
			{
				node.SetColumnText(columnId, caption);
			}
		}

		/// <summary>
		/// A cell that hosts the embedded combo box is read from the combo's text, not from the
		/// row.
		/// </summary>
		private string GetEditorColumnText(ITreeNodeExt2 node, int columnId)
		{
			var columnType = node.GetColumnType(columnId);
			if (columnType == ColumnType.CustomControl)
			{
				return _editorComboBox.Text;
			}
			return node.GetColumnText(columnId);
		}

		private void SetEditorColumnText(ITreeNodeExt2 node, EditorColumn columnId, string text)
		{
            SetEditorColumnText(node, (int)columnId, text);
		}

        /// <summary>
        /// Does nothing when the text already matches. A cell that hosts the combo box is updated
        /// through the combo's text instead of the row.
        /// </summary>
        private void SetEditorColumnText(ITreeNodeExt2 node, int columnId, string text)
		{
			Trace.WriteLine(DateTime.Now + " - SetEditorColumnText()");

		    if (string.Compare(GetEditorColumnText(node, columnId), text) == 0)
		    {
		        return;
		    }

			var columnType = node.GetColumnType(columnId);
			if (columnType == ColumnType.CustomControl)
			{
				_editorComboBox.Text = text;
				return;
			}
			node.SetColumnText(columnId, text);
		}

		/// <summary>
		/// True when any parameter row carries an error mark, as set by ValidateParameterNode.
		/// </summary>
		public override bool HasErrors
		{
			get
			{
				foreach(ITreeNodeExt2 node in (_docParameters.RootNode).GetChilds(false))
				{
					if (node.HasErrors)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Same field as SetDataProvider.
		/// </summary>
		public DataProvider DataProvider
		{
			get { return _dataProvider; }
			set { _dataProvider = value; }
		}

		private void OnParametersVisibleChanged(object sender, EventArgs e)
		{			
			Trace.WriteLine(DateTime.Now + " - OnParametersVisibleChanged()");
		}

        /// <summary>
        /// Selects the first parameter and collapses the parameter pane so only the editor shows;
        /// with no parameters, nothing changes.
        /// </summary>
        public void SelectFirstParameterAndShowOnlyEditor()
        {
            ITreeNodeExt2 node = GetFirstParametersNode();
            if (node == null)
            {
                return;
            }
			_docParameters.SelectNode(GetFirstParametersNode().ID, true, (int)ParametersColumn.DisplayName);
            container.Panel1Collapsed = true;
        }
	}
}
