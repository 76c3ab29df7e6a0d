/*
 * Wraps one calculation from the OLAP object model as a leaf node in the database pane tree. Its
 * tree node is refreshed whenever the calculation raises Updated. Edit, rename, delete, cut, copy
 * and export are gated by the calculation's permission flags, and IsDeleted is checked before
 * editing or deleting. Editing opens a modal dialog filled with the expression and writes the
 * expression back only when it changed. Copy and the data-object overrides expose the calculation
 * as XML in its own format and as formula-reference text.
 */
using System;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Windows.Forms;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.Panes.DatabasePane {
	internal sealed class Calculation : PaneObjectBase {
		#region local_fields
		/// <summary>
		/// Backing calculation; when it is null, Name falls back to the new-calculation label and
		/// Description to an empty string.
		/// </summary>
		private ICalculation _calculation;
		/// <summary>
		/// When set, the next OnNodeEdited call clears it and opens the expression editor once.
		/// </summary>
		internal bool _justAdded;
		#endregion

		#region instance_control
		/// <summary>Создает объект "Calculation".</summary>
		/// <param name="parentPaneObject">Ссылка на родительский объект</param>
		/// <param name="calculation">Ссылка на БД объект</param>
		public Calculation(PaneObjectBase parentPaneObject, ICalculation calculation)
			: base(parentPaneObject) {
			_calculation = calculation;
			// Subscribes so that changes to the calculation refresh the tree node;
			// UnsubscribeEvents and OnCalculationUpdated later remove this handler.
			if(_calculation != null) {
				_calculation.Updated += OnCalculationUpdated;
			}
		}
		#endregion

		#region PaneObject_Public_Override

		/// <summary>Получить объект.</summary>
		public override object Object {
			get { return _calculation; }
		}

		/// <summary>Определяет присутствует ли объект операции в базе данных.</summary>
		/// <param name="operation">Операция.</param>
		public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation) {
			// Operations other than selecting, deleting and editing leave the result as NotTested.
			ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;

			switch(operation) {
				case ObjectDatabaseExistenceTestOperation.Selecting:
				case ObjectDatabaseExistenceTestOperation.Deleting:
				case ObjectDatabaseExistenceTestOperation.Editing:
					if(_calculation.IsDeleted) {
						result = ObjectDatabaseExistenceTestResult.DoesNotExist;
					} else {
						result = ObjectDatabaseExistenceTestResult.Exists;
					}
					break;
			}

			return result;
		}

		/// <summary>Получить название объекта.</summary>
		public override string Name {
			get {
				if(_calculation == null) {
					return Strings.Name_NewCalculation;
				}

				return _calculation.UniqueName;
			}
		}

		/// <summary>Получить описание объекта.</summary>
		public override string Description {
			get {
				if(_calculation == null) {
					return "";
				}

				return _calculation.Description;
			}
		}
		#endregion

		#region Node_Protected_Override

		public override int CompareTo(PaneObjectBase paneObjectBase) {
			Calculation calculation = paneObjectBase as Calculation;

			// Only another Calculation can be compared: names are compared case-sensitively under
			// the current UI culture, and any other type throws NotSupportedException.
			if(calculation != null) {
				return
					String.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
			}

			throw new NotSupportedException();
		}

		protected override int GetNodeIconIndex(IconType icon) {
			return 142;
		}

		protected override int OnGetChildCount() {
			return 0;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position) {
			// The base class handles shared commands first; only commands it leaves unhandled
			// reach the switch.
			if(base.OnCommand(cmdID, position)) {
				return true;
			}

			switch(cmdID) {
				case CommandIndexes.Export:
					return true;

				case CommandIndexes.Import:
					return true;

				case CommandIndexes.Properties:
					// Properties is forwarded to the parent pane together with the tree node's
					// user data.
					Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
					return true;

				case CommandIndexes.Edit:
					// Without Modify permission the command is still reported as handled (true),
					// so no dialog opens and nothing else handles it.
					if((_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) {
						return true;
					}

					// A calculation already deleted in the database only produces a warning naming
					// the node text.
					if(ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
						ApplicationContext.Messages.Warning(
							Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text);
						return true;
					}
					// If the dialog is cancelled, the break leads to the final return false, so
					// the command counts as unhandled.
					if(EditCalculation()) {
						return true;
					}
					break;

				case CommandIndexes.Refresh:
					Refresh();
					return true;
			}
			return false;
		}

		/// <summary>
		/// Serializes the calculation under a Clipboard root and wraps it through the copy-paste
		/// manager in the calculation format. It also adds the formula reference as plain and
		/// Unicode text, so text targets receive the reference rather than the XML.
		/// </summary>
		private IDataObject Copy() {
			IDataObject dataObject = null;

			XmlBuilder xb = new XmlBuilder("Clipboard", 1);
			_calculation.Copy(xb);

			dataObject = _copyPasteManager.Copy(xb.Result, PanesDataFormats.Calculation);
			// The text formats are added only when the manager produced a data object.
			if(dataObject != null) {
				dataObject.SetData(DataFormats.Text, GetNameForFormula());
				dataObject.SetData(DataFormats.UnicodeText, GetNameForFormula());
			}
			return dataObject;
		}

		protected override IDataObject OnNodeCopying() {
			return Copy();
		}

		protected override bool OnDataPasting() {
			// Pasting goes through the parent Calculations node, and false is returned whatever
			// the paste did.
			Paste();
			return false;
		}
		#endregion

		protected override bool RefreshInternal() {
			return _calculation.Refresh();
		}

		protected internal override void Paste() {
			// Nothing happens when the parent is not a Calculations node.
			Calculations calculations = ParentPaneObject as Calculations;
			if(calculations != null) {
				calculations.Paste();
			}
		}

		#region actionCustomData
		/// <summary>
		/// Opens a modal dialog filled with one custom-data entry holding the expression. On OK, if
		/// exactly one entry comes back and its text differs, that text replaces the expression and
		/// Update saves it; unchanged text skips Update. The method returns true for any OK and
		/// false otherwise.
		/// </summary>
		private bool EditCalculation() {
			using(CustomDataDialog cdd = new CustomDataDialog(Connection)) {
				// Refreshes first so the dialog title and expression come from the latest stored
				// calculation.
				RefreshInternal();

				cdd.Text = _calculation.UniqueName;
				cdd.SetStyleCalculation(_calculation);

				CustomData customData = new CustomData();
				customData.ID = "";
				customData.Type = CustomDataType.Calculation;
				customData.Text = _calculation.Expression;

				CustomDataCollection customDataCollection = new CustomDataCollection();
				customDataCollection.Add(customData);

				cdd.CustomDataCollection = customDataCollection;

				if(cdd.ShowDialog(ApplicationContext.MainWindow) == DialogResult.OK) {
					if(cdd.CustomDataCollection.Count == 1) {
						ICustomData modifiedCustomData = cdd.CustomDataCollection[0];

						if(_calculation.Expression != modifiedCustomData.Text) {
							_calculation.Expression = modifiedCustomData.Text;
							_calculation.Update();
						}
					}
					return true;
				}
			}
			return false;
		}
		#endregion

		#region actionTestLikeD

		/// <summary>
		/// Adding only opens the editor for this calculation; both outputs stay null and false is
		/// returned whatever the dialog result.
		/// </summary>
		protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent) {
			itemData = null;
			parent = null;

			EditCalculation();

			return false;
		}

		protected override void OnNodeEdited(int columnID) {
			// Only the first edit after the node is flagged as just added opens the editor; later
			// edits of the name do not.
			if(_justAdded) {
				_justAdded = false;
				EditCalculation();
			}
		}

		#endregion

		protected override bool OnNodeDeleting(ref bool recursive) {
			// Recursive is set before any check, so it is true even when deletion is refused.
			// Deletion needs a calculation with Delete permission that is not marked deleted, plus
			// a Yes answer to the confirmation.
			recursive = true;
			if(_calculation == null || (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) {
				return false;
			}
			if(ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
				ApplicationContext.Messages.Warning(
					Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text);
				return false;
			}
			if(ApplicationContext.Messages.Question(Strings.MB_Message_NodeDeleting, _calculation.UniqueName) == QuestionResult.Yes) {
				_calculation.Delete();
				return true;
			}
			return false;
		}

		protected override bool OnNodeCutting(ref bool recursive) {
			// Uses the same permission and existence checks as deleting, but calls Delete without
			// asking for confirmation.
			recursive = true;
			if(_calculation == null || (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) {
				return false;
			}
			if(ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
				ApplicationContext.Messages.Warning(
					Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text);
				return false;
			}
			_calculation.Delete();
			return true;
		}

		#region MiscProtected
		protected override void UnsubscribeEvents() {
			if(_calculation != null) {
				_calculation.Updated -= OnCalculationUpdated;
			}
		}

		protected override void UnsubscribeEventsForChild(PaneObjectBase child) {
		}


		protected override ListViewCommands OnNodeDoubleClick() {
			// A double-click runs the Edit command, including its permission and existence checks.
			OnCommand(CommandIndexes.Edit, 0);
			return ListViewCommands.Invalid;
		}


		protected override bool OnIsNodeNameReadOnly() {
			// The name can be edited only when a calculation exists and has Modify permission.
			if(_calculation != null && (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) {
				return false;
			}
			return true;
		}

		protected override bool OnValidateNodeNameAndChangeIt(int columnID, string name) {
			// An invalid name leaves the calculation untouched; a valid name is assigned and saved
			// at once through Update.
			if(!UniqueNameValidator.IsValid(ApplicationContext.Messages, name, 50, UniqueNameType.Calculation)) {
				return false;
			}
			_calculation.UniqueName = name;
			_calculation.Update();
			return true;
		}
		#endregion

		internal void OnCalculationUpdated(object sender, EventArgs e) {
			// Once the tree node is gone, the handler detaches itself so the calculation no longer
			// calls into this object.
			if(m_treeNode != null) {
				m_treeNode.Refresh();
			} else {
				_calculation.Updated -= OnCalculationUpdated;
			}
		}

		protected override IEnumerator ContextMenuItems {
			get {
				// The menu is built once and cached, so Enabled flags based on permissions reflect
				// the permissions at first access. Only Duplicate is recomputed on every access.
				if(_contextMenuItems == null) {
					MenuBuilder menuBuilder = new MenuBuilder();
					_contextMenuItems = menuBuilder.CreateContainer();
					menuBuilder.AddItem(Strings.MI_Edit, CommandIndexes.Edit).Enabled =
						( _calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify ) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify;
					menuBuilder.AddSeparator();

					menuBuilder.AddItem(Strings.MI_Rename, ListViewCommands.Rename, null, Keys.F2).Enabled =
						(_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify;
					menuBuilder.AddItem(Strings.MI_Delete, ListViewCommands.Delete, Images.Delete, Keys.Delete).Enabled =
						(_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete;
					
					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Strings.MI_Cut, ListViewCommands.Cut, Images.Cut, Keys.X | Keys.Control);
					menuBuilder.AddItem(Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.C | Keys.Control);
					menuBuilder.AddItem(Strings.MI_Duplicate, CommandIndexes.Duplicate, Images.Duplicate, Keys.D | Keys.Control);

					menuBuilder.AddSeparator();
					menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
				}

				// Duplicate needs Read permission on this calculation and import capability on the
				// parent.
				GetContextMenuItem(CommandIndexes.Duplicate).Enabled = CanExport && ParentPaneObject.CanImport;

				return _contextMenuItems.GetEnumerator();
			}
		}

		/// <summary>
		/// Uses the same XML serialization as Copy, but through the manager's export path and
		/// without the text formats.
		/// </summary>
		protected internal override IDataObject Export() {
			XmlBuilder xb = new XmlBuilder("Clipboard", 1);
			_calculation.Copy(xb);

			return _copyPasteManager.Export(xb.Result, PanesDataFormats.Calculation);
		}

		protected internal override bool CanExport {
			get {
				return (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Read) == AlnoLix.ObjectModel.ObjectPermissionAccess.Read;
			}
		}

		protected override IEnumerator ToolbarItems {
			get {
				// The toolbar is built once and cached, while FixCopyPasteToolbar runs on every
				// access.
				if(_toolbarItems == null) {
					ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
					_toolbarItems = toolbarBuilder.CreateContainer();
					toolbarBuilder.AddButton(ListViewCommands.Delete, (int)Images.Delete, Strings.TI_Delete).Enabled =
						(_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete;

					toolbarBuilder.AddSeparator();
					AddCopyPasteToToolbar(toolbarBuilder, ListViewCommands.Cut, ListViewCommands.Copy);

					AddDefaultToolbarItems(toolbarBuilder, true);
				}

				FixCopyPasteToolbar();

				return _toolbarItems.GetEnumerator();
			}
		}

		protected internal override bool CanCopy {
			get {
				return (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Read) == AlnoLix.ObjectModel.ObjectPermissionAccess.Read;
			}
		}

		protected internal override bool CanCut {
			get {
				// Cut needs both Delete and Read permission.
				return (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete &&
					   (_calculation.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Read) == AlnoLix.ObjectModel.ObjectPermissionAccess.Read;
			}
		}

		protected internal override bool CanPaste {
			get {
				// Whether pasting is available is taken entirely from the parent node.
				return ParentPaneObject.CanPaste;
			}
		}

		/// <summary>Определяет, соответствует ли экземпляр данного объекта
		/// заданному формату данных.</summary>
		public override bool GetDataPresent(string format) {
			return GetDataPresent(format, false);
		}

		/// <summary>Определяет, соответствует ли экземпляр данного объекта
		/// заданному формату данных.</summary>
		public override bool GetDataPresent(string format, bool autoConvert) {
			// Text formats are always reported present, because GetData answers them with the
			// formula reference.
			if(format == DataFormats.UnicodeText
			|| format == DataFormats.Text) {
				return true;
			}
			// use custom base GetDataPresent with our data format
			return base.GetDataPresent(format, autoConvert);
		}

		/// <summary>Возвращает список форматов, в которых могут храниться данные.</summary>
		public override string[] GetFormats() {
			return GetFormats(false);
		}

		/// <summary>Возвращает список форматов, в которых могут храниться данные.</summary>
		public override string[] GetFormats(bool autoConvert) {
			// Copies the base class's formats into a plain array through a StringCollection.
			System.Collections.Specialized.StringCollection list = new System.Collections.Specialized.StringCollection();

			// add all our native data formats
			list.AddRange(base.GetFormats(autoConvert));
			// turn StringCollection into regular string[]
			string[] formats = new string[list.Count];
			list.CopyTo(formats,0);
			return formats;
		}

		/// <summary>Получить объект, связанный с указанным форматом.</summary>
		public override object GetData(string format) {
			return GetData(format, false);
		}

		/// <summary>Получить объект, связанный с указанным форматом.</summary>
		public override object GetData(string format, bool autoConvert) {
			if(format == DataFormats.UnicodeText
			|| format == DataFormats.Text) {
				// A text request returns the formula reference; any other format is passed to the
				// base class.
				return GetNameForFormula();
			}
			object data = base.GetData(format, autoConvert);

			if(data != null) {
				return data;
			}
			return null;
		}


		/// <summary>
		/// Builds the formula reference from the parent member when it is set, and from the
		/// hierarchy's unique name otherwise, followed by the calculation name in brackets. For
		/// example, an empty ParentMember, hierarchy [Measures] and name Margin give
		/// [Measures].[Margin].
		/// </summary>
		private string GetNameForFormula() {
			if (string.IsNullOrEmpty(_calculation.ParentMember))
				return _calculation.Hierarchy.UniqueName + ".[" + _calculation.UniqueName + "]";
			return _calculation.ParentMember + ".[" + _calculation.UniqueName + "]";
		}
	}
}
