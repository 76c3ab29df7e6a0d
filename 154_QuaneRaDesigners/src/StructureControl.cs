/*
 * Edits a list's selection structure. A hierarchy browser with checkboxes, toolbars and context
 * menus turns picked members, levels, sets and variables into Selection objects. Each one is
 * appended both to the model's Selections and, as a node, to the structure list. Selecting one
 * node loads it into a single-row editor whose columns depend on the selection kind; edits there
 * are written back into that Selection and mark the list dirty. When the data manager switches
 * lists, the documents, menus and combos are rebuilt from the new hierarchy. The model list and
 * the node list keep the same order, and browser checkboxes follow constant member, level and set
 * selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.CollapsiblePanels;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseInterfaces;
using QuateTo.Tools;
using QuaneRa.Designers.Helpers;
using QuaneRa.Designers.Resources;
using QuaneRaControls;
using QuaneRa.Executor;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.DatabaseObjectModel;
using EltaNor.Forms;
using EltaNor.Common;
using QuaneRa.Executor.ListObjectModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
using SortOrder = QuaneRaControls.SortOrder;

#pragma warning disable 1591

namespace QuaneRa.Designers
{
	/// <summary>
	/// Serves as the Events sink of both _docStructure and _docEdit. Callbacks that should touch
	/// only one of them check node.Document or the column ID first; callbacks that need no
	/// behaviour return fixed answers.
	/// </summary>
	internal class StructureControl : CollapsiblePanelUserControl, IEventCallbackCombo
	{
		#region Structure View Constructors
		/// <summary>
		/// The values double as the column IDs added to _treeEdit in the constructor and as the
		/// error-slot index passed to AddError. None (0) is the hidden first column, so an error on
		/// it marks the whole row rather than one cell. The numeric values also line up with the
		/// column positions of _columnsLayout.
		/// </summary>
		enum Column
		{
			None = 0,
			Member = 1,
			To = 2,
			Level = 3,
			Index = 4,
			Flag = 5,
			Method = 6
		}
		/// <summary>
		/// These are item lists, not menus. OnStructureViewNodeContextMenuRequested hands the
		/// StructureView an enumerator over one of them, chosen by what is selected, so the same
		/// ToolStripItem instances are reused for every request.
		/// </summary>
		private readonly List<ToolStripItem> _structureViewElementContextMenu = new List<ToolStripItem>();
		private readonly List<ToolStripItem> _structureViewLevelContextMenu = new List<ToolStripItem>();
		private readonly List<ToolStripItem> _structureViewVariableContextMenu = new List<ToolStripItem>();
		private readonly List<ToolStripItem> _structureViewSetContextMenu = new List<ToolStripItem>();

		/// <summary>
		/// These are the drop-down collections of the two "members" submenus, one in the context
		/// menu and one in the toolbar. UpdateLevelsInContextMenu appends one entry per hierarchy
		/// level to each, after the submenu's separator.
		/// </summary>
		private ToolStripItemCollection _levelsInFunctionsMenu;
		private ToolStripItemCollection _levelsInElementMenu;
		/// <summary>
		/// UpdateLevelsInToolbar and UpdateSetsInToolbar rebuild these entries for each list, and
		/// the check marks are recomputed every time a drop-down opens.
		/// </summary>
		private ToolStripDropDownButton _levelsInToolbar;
		private ToolStripDropDownButton _setsInToolbar;
		private ToolStripButton _supressEmptyElementsButton;
		/// <summary>
		/// Holds the Leaves entries from both the context menu and the toolbar, so
		/// OnDataManagerListSet can enable them together from the alias capability
		/// HasDescendantsFlagLeaves.
		/// </summary>
		private readonly List<ToolStripItem> _descendantsLeavesCommands = new List<ToolStripItem>();

		/// <summary>
		/// The overloads differ only in which properties they set; this one alone is limited to
		/// ToolStripButton because CheckOnClick exists there. The Tag set here is what the click
		/// handlers cast back to a command, a level number or a set name. The icon enum is cast to
		/// an index into the image list that ToolStripImageListAssigner attaches to the owning
		/// strip.
		/// </summary>
		private static T CreateToolStripItem<T>(string text, string tooltip, Images icon, EventHandler handler, object tag, bool checkOnClick)
			where T : ToolStripButton, new()
		{
			T result = new T();
			result.Text = text;
			result.ToolTipText = tooltip;
			result.ImageIndex = (int)icon;
			result.Click += handler;
			result.Tag = tag;
			result.CheckOnClick = checkOnClick;
			return result;
		}

		private static T CreateToolStripItem<T>(string text, string tooltip, Images icon, EventHandler handler, object tag)
			where T : ToolStripItem, new()
		{
			T result = new T();
			result.Text = text;
			result.ToolTipText = tooltip;
			result.ImageIndex = (int)icon;
			result.Click += handler;
			result.Tag = tag;
			return result;
		}

		private static T CreateToolStripItem<T>(string text, string tooltip, EventHandler handler, object tag)
			where T : ToolStripItem, new()
		{
			T result = new T();
			result.Text = text;
			result.ToolTipText = tooltip;
			result.Click += handler;
			result.Tag = tag;
			return result;
		}

		private static T CreateToolStripItem<T>(string text, EventHandler handler, object tag)
			where T : ToolStripItem, new()
		{
			T result = new T();
			result.Text = text;
			result.Click += handler;
			result.Tag = tag;
			return result;
		}

		private static T CreateToolStripItem<T>(string text, Images icon, EventHandler handler, object tag)
			where T : ToolStripItem, new()
		{
			T result = new T();
			result.Text = text;
			result.ImageIndex = (int)icon;
			result.Click += handler;
			result.Tag = tag;
			return result;
		}

		private static T CreateToolStripItem<T>(string text, string tooltip, Images icon)
			where T : ToolStripItem, new()
		{
			T result = new T();
			result.Text = text;
			result.ToolTipText = tooltip;
			result.ImageIndex = (int)icon;
			return result;
		}

		private static T CreateToolStripItem<T>(string text)
			where T : ToolStripItem, new()
		{
			T result = new T();
			result.Text = text;
			return result;
		}

		private static T CreateToolStripItem<T>()
			where T : ToolStripItem, new()
		{
			T result = new T();
			return result;
		}

		/// <summary>
		/// Finds the first item whose Tag, unboxed to int, equals the command number, sets its
		/// Enabled and stops, so only one item per tag is affected. Every item examined before the
		/// match is cast as well, so each of those must carry a tag that unboxes to int.
		/// </summary>
		private static void EnableCommand(ToolStrip ts, int command, bool enable)
		{
			foreach (ToolStripItem item in ts.Items)
			{
				if ((int)item.Tag == command)
				{
					item.Enabled = enable;
					break;
				}
			}
		}

		/// <summary>
		/// Builds the four context-menu item lists; level entries are added later, per list. The
		/// Leaves entry is recorded so that its Enabled state can follow the alias.
		/// </summary>
		private void InitializeStructureViewContextMenu()
		{
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_ELEMENT, Images.Member, OnStructureViewCommand, StructureViewCommand.Element));
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_CHILDREN, Images.SelectChildren, OnStructureViewCommand, StructureViewCommand.Children));
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_PARENT, Images.SelectParent, OnStructureViewCommand, StructureViewCommand.Parent));
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_SIBLINGS, Images.Expand, OnStructureViewCommand, StructureViewCommand.Sibilings));
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_RANGE, OnStructureViewCommand, StructureViewCommand.Range));
			ToolStripMenuItem functions = CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_MEMBERS);
			_structureViewElementContextMenu.Add(functions);
			functions.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_INCLUDING_PARENT, OnStructureViewCommand, StructureViewCommand.DescendantsIncludingParent));
			functions.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_EXCLUDING_PARENT, OnStructureViewCommand, StructureViewCommand.DescendantsExcludingParent));
			ToolStripItem menuDescendantsLeaves = CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_LEAVES, OnStructureViewCommand, StructureViewCommand.DescendantsLeaves);
			functions.DropDownItems.Add(menuDescendantsLeaves);
			_descendantsLeavesCommands.Add(menuDescendantsLeaves);
			functions.DropDownItems.Add(CreateToolStripItem<ToolStripSeparator>());
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripSeparator>());
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_DESCENDANTS, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.Descendants));
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_PERIODS_TO_DATE, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.PeriodsToDate));
			_structureViewElementContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_LAST_PERIODS, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.LastPeriods));
			// Level entries from UpdateLevelsInContextMenu land in this submenu after its trailing
			// separator. They run OnStructureViewLevelCommand instead of OnStructureViewCommand.
			_levelsInElementMenu = functions.DropDownItems;

			_structureViewLevelContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_LEVEL, Images.ArrowRight, OnStructureViewCommand, StructureViewCommand.Level));
			_structureViewLevelContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_DESCENDANTS, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.Descendants));
			_structureViewLevelContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_PERIODS_TO_DATE, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.PeriodsToDate));

			// Variable items offer only member and level selections; HandleStructureViewCommand
			// stores the variable as a formula-typed value for either one.
			_structureViewVariableContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_SELECTMEMBER, Images.Member, OnStructureViewCommand, StructureViewCommand.Element));
			_structureViewVariableContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_SELECTLEVEL, Images.ArrowRight, OnStructureViewCommand, StructureViewCommand.Level));

			_structureViewSetContextMenu.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_SET, Images.Set, OnStructureViewCommand, StructureViewCommand.Set));

		}
		
		/// <summary>
		/// Each value is boxed into an item's Tag and cast back in OnStructureViewCommand.
		/// HandleStructureViewCommand throws ArgumentOutOfRangeException for a value it has no case
		/// for.
		/// </summary>
		enum StructureViewCommand
		{
			Children,
			Parent,
			Sibilings,
			Range,
			DescendantsIncludingParent,
			DescendantsExcludingParent,
			DescendantsLeaves,
			Descendants,
			PeriodsToDate,
			LastPeriods,
			Find,
			Level,
			Element,
			Set,
			SupressEmptyElements
		}

		/// <summary>
		/// Fills _toolbarStructure, whose Enabled states are later driven by UpdateControls and
		/// UpdateStructureToolbar. The functions drop-down repeats the context-menu commands with
		/// its own item instances, because a ToolStripItem belongs to only one strip at a time.
		/// </summary>
		private void InitializeStructureViewToolbar()
		{
			ToolStripImageListAssigner.AssignImageListSingleton(_toolbarStructure);
			// Only this button uses CheckOnClick. Its Checked state after the click is therefore
			// the on/off value that OnStructureViewCommand passes along for SupressEmptyElements.
			_supressEmptyElementsButton = CreateToolStripItem<ToolStripButton>(string.Empty, Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SUPRESS_EMPTY_ELEMENTS, Images.SuppressZeroRows, OnStructureViewCommand, StructureViewCommand.SupressEmptyElements, true);
			_toolbarStructure.Items.Add(_supressEmptyElementsButton);
			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripSeparator>());

			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty, Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_CHILDREN, Images.SelectChildren, OnStructureViewCommand, StructureViewCommand.Children));
			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty, Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_PARENT, Images.SelectParent, OnStructureViewCommand, StructureViewCommand.Parent));
			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty, Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SELECT_SIBLINGS, Images.Expand, OnStructureViewCommand, StructureViewCommand.Sibilings));

			ToolStripDropDownButton functionsButton = CreateToolStripItem<ToolStripDropDownButton>(string.Empty, Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_FUNCTIONS, Images.MenuFunction);
			_toolbarStructure.Items.Add(functionsButton);

			functionsButton.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_RANGE, string.Empty, OnStructureViewCommand, StructureViewCommand.Range));
			ToolStripMenuItem descendantsMenu = CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_MEMBERS);
			functionsButton.DropDownItems.Add(descendantsMenu);
			descendantsMenu.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_INCLUDING_PARENT, OnStructureViewCommand, StructureViewCommand.DescendantsIncludingParent));
			descendantsMenu.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_EXCLUDING_PARENT, OnStructureViewCommand, StructureViewCommand.DescendantsExcludingParent));
			ToolStripItem menuDescendantsLeaves = CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_LEAVES, OnStructureViewCommand, StructureViewCommand.DescendantsLeaves);
			descendantsMenu.DropDownItems.Add(menuDescendantsLeaves);
			_descendantsLeavesCommands.Add(menuDescendantsLeaves);
			descendantsMenu.DropDownItems.Add(CreateToolStripItem<ToolStripSeparator>());
			// The nested drop-down is a separate strip and needs its own image list, which is
			// reached through its Owner once the submenu has items.
			ToolStripImageListAssigner.AssignImageListSingleton(descendantsMenu.Owner);
			functionsButton.DropDownItems.Add(CreateToolStripItem<ToolStripSeparator>());
			functionsButton.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_DESCENDANTS, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.Descendants));
			functionsButton.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_PERIODS_TO_DATE, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.PeriodsToDate));
			functionsButton.DropDownItems.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.STRUCTURE_SELECTION_MENU_LAST_PERIODS, Images.Hierarchy, OnStructureViewCommand, StructureViewCommand.LastPeriods));

			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripSeparator>());
			_levelsInToolbar = CreateToolStripItem<ToolStripDropDownButton>(string.Empty, Strings.SelectLevel, Images.ArrowRight);
			_setsInToolbar = CreateToolStripItem<ToolStripDropDownButton>(string.Empty, Strings.SelectSet, Images.Set);

			// The check marks are recomputed from the current selections each time a drop-down
			// opens, which is what lets a click on a checked entry mean "delete".
			_levelsInToolbar.DropDownOpening += OnToolbarLevelsOpening;
			_setsInToolbar.DropDownOpening += OnToolbarSetsOpening;

			_toolbarStructure.Items.Add(_levelsInToolbar);
			_toolbarStructure.Items.Add(_setsInToolbar);
			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripSeparator>());
			_toolbarStructure.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty, Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_SEARCH, Images.Find, OnStructureViewCommand, StructureViewCommand.Find));

			// Kept so that UpdateLevelsInContextMenu can append level entries to this toolbar
			// submenu as well.
			_levelsInFunctionsMenu = descendantsMenu.DropDownItems;
		}
		#endregion

		#region Structure Document Constructors
		/// <summary>
		/// The tags are SelectionCommand values. EnableSelectionCommand looks items up by these
		/// tags in both this toolbar and _menuSelections, so the two must keep the same tags.
		/// </summary>
		private void InitializeSelectionsToolbar()
		{
			ToolStripImageListAssigner.AssignImageListSingleton(_toolbarSelections);
			_toolbarSelections.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty,
				Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_DELETE, Images.Delete, OnSelectionCommand, SelectionCommand.Delete));
			_toolbarSelections.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty,
				Strings.GLOBAL_UP, Images.MoveTop, OnSelectionCommand, SelectionCommand.Up));
			_toolbarSelections.Items.Add(CreateToolStripItem<ToolStripButton>(string.Empty,
				Strings.GLOBAL_DOWN, Images.MoveBottom, OnSelectionCommand, SelectionCommand.Down));
		}

		private void InitializeSelectionsContextMenu()
		{
			ToolStripImageListAssigner.AssignImageListSingleton(_menuSelections);
			_menuSelections.Items.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.TOOLBAR_TOOLTIP_STRUCTURE_SELECTION_DELETE,
				Images.Delete, OnSelectionCommand, SelectionCommand.Delete));
			_menuSelections.Items.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_UP,
				Images.MoveTop, OnSelectionCommand, SelectionCommand.Up));
			_menuSelections.Items.Add(CreateToolStripItem<ToolStripMenuItem>(Strings.GLOBAL_DOWN,
				Images.MoveBottom, OnSelectionCommand, SelectionCommand.Down));
		}

		/// <summary>
		/// Rebuilds the set drop-down from the hierarchy. Each entry's Tag is the set's unique
		/// name, which OnToolbarSetCommand and OnToolbarSetsOpening later use as the key into Sets.
		/// </summary>
		private void UpdateSetsInToolbar()
		{
			ToolStripItemCollection collection = _setsInToolbar.DropDownItems;
			collection.Clear();

			foreach (ISet val in _dataManager.OlapHierarchy.Sets)
				collection.Add(CreateToolStripItem<ToolStripMenuItem>(val.DisplayName, Images.Set, OnToolbarSetCommand, val.UniqueName));
			// The image list is attached through the first entry's Owner, so this step is skipped
			// when the hierarchy has no sets.
			if (collection.Count > 0)
				ToolStripImageListAssigner.AssignImageListSingleton(collection[0].Owner);
		}

		/// <summary>
		/// Works like the set list but for levels. Each entry is tagged with level.Number, which
		/// the handlers use as an index into Levels.
		/// </summary>
		private void UpdateLevelsInToolbar()
		{
			ToolStripItemCollection collection = _levelsInToolbar.DropDownItems;
			collection.Clear();
			bool isOLAP = _dataManager.Alias.Type == DatabaseAliasType.AS;
			foreach (ILevel level in _dataManager.OlapHierarchy.Levels)
			{
				string extraString = string.Empty;
				// For aliases other than AS the caption gets the level cardinality appended; for
				// example, a level shown as Region with cardinality 12 becomes "Region (12)".
				if (!isOLAP)
				{
					extraString = " (" + level.Cardinality + ")";
				}
				collection.Add(CreateToolStripItem<ToolStripMenuItem>(level.DisplayName + extraString,
					EltaNor.Controls.ImagesHelper.GetLevelImage(level), OnToolbarLevelCommand, level.Number));
			}
			if (collection.Count > 0)
				ToolStripImageListAssigner.AssignImageListSingleton(collection[0].Owner);
		}

		/// <summary>
		/// Rebuilds the level entries of a submenu in place. Every entry whose Tag is an int, the
		/// type the level entries carry, is collected first and removed afterwards rather than
		/// during the enumeration. Repeated list loads therefore don't stack duplicates, and
		/// command entries and separators stay where they are.
		/// </summary>
		private void UpdateLevelsInContextMenu(ToolStripItemCollection collection)
		{
			List<ToolStripItem> itemsToRemove = new List<ToolStripItem>();
			foreach (ToolStripItem item in collection)
			{
				if (item.Tag is int)
					itemsToRemove.Add(item);
			}
			foreach (ToolStripItem item in itemsToRemove)
				collection.Remove(item);

			foreach (ILevel level in _dataManager.OlapHierarchy.Levels)
			{
				collection.Add(CreateToolStripItem<ToolStripMenuItem>(level.DisplayName,
					EltaNor.Controls.ImagesHelper.GetLevelImage(level), OnStructureViewLevelCommand, level.Number));
			}
			if (collection.Count > 0)
				ToolStripImageListAssigner.AssignImageListSingleton(collection[0].Owner);
		}
		#endregion

		#region Structure View Handlers
		/// <summary>
		/// Entries are not CheckOnClick, so Checked still holds what OnToolbarLevelsOpening set. A
		/// checked entry means the level is already selected, and the click is passed on as delete
		/// = true.
		/// </summary>
		private void OnToolbarLevelCommand(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
				HandleToolbarLevelCommand(_dataManager.OlapHierarchy.Levels[(int)item.Tag], item.Checked);
		}

		/// <summary>
		/// Works like the level handler: a checked set entry means remove the set, and an unchecked
		/// one means add it.
		/// </summary>
		private void OnToolbarSetCommand(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
				HandleToolbarSetCommand(_dataManager.OlapHierarchy.Sets[(string)item.Tag], item.Checked);
		}

		/// <summary>
		/// Level entries from the context submenus create BelowOnLevel descendants for that level
		/// rather than a plain level selection.
		/// </summary>
		private void OnStructureViewLevelCommand(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			if (item != null)
				HandleStructureViewLevelCommand(_dataManager.OlapHierarchy.Levels[(int)item.Tag]);
		}

		/// <summary>
		/// Menu items always report false, because only a ToolStripButton's Checked is read. Among
		/// the buttons, only the suppress button is created with CheckOnClick.
		/// </summary>
		private void OnStructureViewCommand(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			if (item != null)
			{
				bool @checked = false;
				if(item is ToolStripButton)
					@checked = (item as ToolStripButton).Checked;
				HandleStructureViewCommand((StructureViewCommand)item.Tag, @checked);
			}
		}

		private void OnSelectionCommand(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			if (item != null)
				HandleSelectionCommand((SelectionCommand)item.Tag);
		}

		/// <summary>
		/// Collects the distinct names of constant set selections; formula-typed ones are skipped.
		/// Each drop-down entry is then checked if its set's unique name is among them, compared by
		/// exact string equality.
		/// </summary>
		private void OnToolbarSetsOpening(object sender, EventArgs e)
		{
			Collection<string> selectedSets = new Collection<string>();
			if (_structure != null && _structure.Selections != null && _structure.Selections.Count > 0)
			{
				foreach (SetSelection selection in GetSelections<SetSelection>())
				{
					if (selection.SetUName.Type == ValueType.Value && !selectedSets.Contains(selection.SetUName.Value))
						selectedSets.Add(selection.SetUName.Value);
				}
			}
			// An entry whose tag no longer resolves to a set keeps its previous check state.
			foreach (ToolStripItem button in _setsInToolbar.DropDownItems)
			{
				ISet set = _dataManager.OlapHierarchy.Sets[(string)button.Tag];
				ToolStripMenuItem buttonMenu = button as ToolStripMenuItem;
				if (buttonMenu != null && set != null)
					buttonMenu.Checked = selectedSets.Contains(set.UniqueName);
			}
		}

		/// <summary>
		/// Same procedure for the level entries, using LevelUName of the LevelSelection items.
		/// </summary>
		private void OnToolbarLevelsOpening(object sender, EventArgs e)
		{
			Collection<string> selectedLevels = new Collection<string>();
			if (_structure != null && _structure.Selections != null && _structure.Selections.Count > 0)
			{
				foreach (LevelSelection selection in GetSelections<LevelSelection>())
				{
					if (selection.LevelUName.Type == ValueType.Value && !selectedLevels.Contains(selection.LevelUName.Value))
						selectedLevels.Add(selection.LevelUName.Value);
				}
			}
			foreach (ToolStripItem button in _levelsInToolbar.DropDownItems)
			{
				ILevel level = _dataManager.OlapHierarchy.Levels[(int)button.Tag];
				ToolStripMenuItem buttonMenu = button as ToolStripMenuItem;
				if (buttonMenu != null && level != null)
					buttonMenu.Checked = selectedLevels.Contains(level.UniqueName);
			}
		}
		#endregion

		#region Structure Document Handlers
		/// <summary>
		/// These are the tags of the selection toolbar and context menu; EnableCommand matches
		/// against their numeric values.
		/// </summary>
		enum SelectionCommand
		{
			Delete,
			Up,
			Down
		}

		/// <summary>
		/// Applies the same state to the toolbar button and to the context-menu item, so the two
		/// stay in step.
		/// </summary>
		private void EnableSelectionCommand(SelectionCommand cmd, bool enable)
		{
			EnableCommand(_toolbarSelections, (int)cmd, enable);
			EnableCommand(_menuSelections, (int)cmd, enable);
		}
		#endregion

		/// <summary>
		/// Wires the control to the data manager, then builds the designer controls, and only
		/// afterwards the menus and toolbars, which add items to strips that InitializeComponent
		/// creates. The ListSet and GetErrorsCount handlers are subscribed first but read
		/// _docStructure and other fields that are assigned further down.
		/// </summary>
		public StructureControl(ServerDataManager manager)
		{
			_dataManager = manager;
			_dataManager.ListSet += OnDataManagerListSet;
			_dataManager.GetErrorsCount += OnDataManagerGetErrorsCount;

			InitializeComponent();

			InitializeSelectionsToolbar();
			InitializeSelectionsContextMenu();
			InitializeStructureViewToolbar();
			InitializeStructureViewContextMenu();
			ImageList imageList = ImageManager.Singleton.ImageList;
			_treeStructure.MenuToolbarImageList = imageList;
			_treeStructure.IconImageList = imageList;
			_treeEdit.IconImageList = imageList;
			_updating = false;

			// The structure list holds one SelectionNode per selection. Routing its Events to this
			// control brings deletions and selection changes back to NodeDeleted and
			// SelectionChanged.
			_docStructure = new ListDocTree(DocDataMode.External, 0);
			_docStructure.NodeEditMode = EditMode.NodeEdit;
			_docStructure.Events = this;
			_treeStructure.UsedDocument = _docStructure;
			_treeStructure.TreeLinesForRootItem = false;
			_treeStructure.InitialIndent = 5;
			_treeStructure.GotFocus += OnStructureGotFocus;
			_treeStructure.NodeDoubleClicked += OnStructureNodeDoubleClicked;

			// The edit document holds a single row with six cells whose types are set when the
			// first list is loaded. AllowSubControls is switched on for the combo and button cells
			// set up in OnDataManagerListSet.
			_docEdit = new ListDocTree(DocDataMode.Internal, 6);
			_docEdit.AllowSubControls = true;

			_docEdit.NodeEditMode = EditMode.ColumnEdit;
			_docEdit.Events = this;
			_treeEdit.UsedDocument = _docEdit;

			_treeEdit.FitLastColumn = true;
			_treeEdit.HelpIcons = false;
			_treeEdit.Caption = true;
			_treeEdit.CaptionBackColor = SystemColors.ControlDark;
			_treeEdit.CaptionTextColor = Color.White;
			_treeEdit.CaptionText = Strings.STRUCTURE_SELECTION_EDITLABEL;
			_treeEdit.CaptionIconIndex = (int)Images.Select;

			_treeEdit.SizeChanged += OnSizeChanged;
			_treeEdit.InnerControls.ExtendedCombo.ShowNodeIcon = false;

			// Column 0 stays hidden and carries only the whole-row error set through Column.None.
			// The six added columns use the IDs of the Column enum, so Member is 1 and Method is
			// 6.
			_treeEdit.Columns.GetColumn(0).Visible = false;

			_treeEdit.Columns.AddColumn(1, DataDialogs.RemoveAmp(Strings.GLOBAL_PARENT), 50);
			_treeEdit.Columns.AddColumn(2, Strings.STRUCTURE_SELECTION_CAPTION_TO, 50);
			_treeEdit.Columns.AddColumn(3, Strings.STRUCTURE_SELECTION_CAPTION_LEVEL, 50);
			_treeEdit.Columns.AddColumn(4, Strings.STRUCTURE_SELECTION_CAPTION_INDEX, 50);
			_treeEdit.Columns.AddColumn(5, Strings.STRUCTURE_SELECTION_CAPTION_FLAG, 50);
			_treeEdit.Columns.AddColumn(6, Strings.STRUCTURE_SELECTION_CAPTION_METHOD, 50);

			_docMembers = new ListDocBase();

			// The member browser document feeds the Member combo of the edit row and also serves
			// as the fallback source in PopulateToElementsCombo. ExtraItems adds a variables
			// folder list to its entries.
			_memberBrowserDocument = new MemberBrowserExternalDocument();
			_memberBrowserDocument.ExtraItems = MemberBrowserExtraItems.VariablesFolderList;
			_memberBrowserDocument.ShowExtraItems = true;
			_memberBrowserDocument.Attach();

			// Checkbox changes, context-menu requests and active-item changes in the hierarchy
			// browser all feed back into this control.
			_structureView.NodeContextMenuRequested += OnStructureViewNodeContextMenuRequested;
			_structureView.StructureItemCheckStateChanged += OnStructureViewCheckStateChanged;
			_structureView.ActiveItemChanged += OnStructureViewActiveItemChanged;
			_structureView.FormulaParser = _dataManager.ApplicationContext.FormulaParser;
		}

		#region Properties
		/// <summary>
		/// Write-only switch for the whole structure; it does nothing while no structure exists. It
		/// creates the Enable flag on first use, and only when the value actually changes does it
		/// mark the list dirty and refresh. UpdateControls then enables or disables the structure
		/// controls from that flag.
		/// </summary>
		public bool EnableStructure
		{
			set
			{
				if (_structure != null)
				{
					if (_structure.Enable == null)
						_structure.Enable = new TypedBool();
					if(_structure.Enable.Value!=value)
					{
						_structure.Enable.Value = value;
						_dataManager.Dirty = true;
						UpdateControls();
					}					
				}
			}
		}
		#endregion

		#region Fields
		private IContainer _components;
		private ServerDataManager _dataManager;
		/// <summary>
		/// The selection model of the current list. It stays null until GetStructure returns one or
		/// a first selection forces GetStructure(true). Nodes in _docStructure are built from the
		/// same Selection objects held in its Selections list, and every add, remove or move keeps
		/// both in step.
		/// </summary>
		private StructureSelection _structure;
		private MemberBrowserExternalDocument _memberBrowserDocument;
		/// <summary>
		/// Items of the To combo, filled by PopulateToElementsCombo from the From member of a
		/// Range.
		/// </summary>
		private ListDocBase _docMembers;
		private ListDocTree _docStructure;
		private ListViewTree _treeStructure;
		/// <summary>
		/// Single-row editor for the currently selected structure node. Row 0 is expected to exist
		/// once a list has been loaded, since SetSelection and ValidateEdit index it directly.
		/// </summary>
		private ListDocTree _docEdit;
		private ListViewTree _treeEdit;
		private StructureView _structureView;
		private ContextMenuStrip _menuSelections;
		/// <summary>
		/// Guard for OnStructureViewCheckStateChanged; while it is true, checkbox changes in the
		/// hierarchy browser are not turned into selections.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// Records whether formula members are currently hidden in the member browser. NodeEditing
		/// uses it to skip re-walking the nodes when the wanted state is already in effect.
		/// </summary>
		private bool _formulaMembersAreHidden;
		private SelectionNodesManager _selectionsNodesManager;
		/// <summary>
		/// The selection last loaded into the editor, recorded even when no structure exists.
		/// UpdateMembersToContent refills the To combo from it.
		/// </summary>
		private Selection _lastSelection;
		private SplitContainer _container;
		private ToolStrip _toolbarStructure;
		private ToolStrip _toolbarSelections;
		/// <summary>
		/// ID of the list loaded last. When a different list arrives, the suppress-empty state is
		/// reset to off; reloading the same list keeps it.
		/// </summary>
		private Guid _lastId;
		/// <summary>
		/// Column widths per edit mode. The row index is the StructureEditMode value (MemberOnly 0
		/// through Level 7) and the column index is the edit column. Zero hides a column; any other
		/// value is that column's share of the control width, converted by
		/// Percents.GetXPercentsFromY. Range, for instance, shows only Member and To, at 50 each.
		/// ColumnSized overwrites a row when the user resizes columns.
		/// </summary>
		private readonly int[,] _columnsLayout = new int[,]{
														{0, 100, 0, 0, 0, 0, 0},
														{0, 50, 50, 0, 0, 0, 0},
														{0, 50, 0, 50, 0, 0, 0},
														{0, 50, 0, 0, 50, 0, 0},
														{0, 30, 0, 30, 0, 40, 0},
														{0, 50, 0, 0, 0, 0, 50},
														{0, 50, 0, 50, 0, 0, 0},
														{0, 0, 0, 100, 0, 0, 0},
													   };
		#endregion

		#region Methods
		/// <summary>
		/// Designer-style layout. The first split panel holds the hierarchy browser with its
		/// toolbar; the second holds the structure list, its toolbar and the edit row.
		/// _menuSelections serves as the structure list's context menu, and ApplyResources sets the
		/// remaining properties from the control's resources.
		/// </summary>
		private void InitializeComponent()
		{
			this._components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StructureControl));
			this._treeStructure = new QuaneRaControls.ListViewTree();
			this._menuSelections = new System.Windows.Forms.ContextMenuStrip(this._components);
			this._treeEdit = new QuaneRaControls.ListViewTree();
			this._container = new System.Windows.Forms.SplitContainer();
			this._structureView = new QuaneRa.Designers.StructureView();
			this._toolbarStructure = new System.Windows.Forms.ToolStrip();
			this._toolbarSelections = new System.Windows.Forms.ToolStrip();
			((System.ComponentModel.ISupportInitialize)(this._container)).BeginInit();
			this._container.Panel1.SuspendLayout();
			this._container.Panel2.SuspendLayout();
			this._container.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lvStructure
			// 
			this._treeStructure.Caption = false;
			this._treeStructure.ContextMenuStrip = this._menuSelections;
			resources.ApplyResources(this._treeStructure, "_treeStructure");
			this._treeStructure.FitLastColumn = true;
			this._treeStructure.Name = "_lvStructure";
			this._treeStructure.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			// 
			// _menuSelections
			// 
			this._menuSelections.Name = "_menuSelections";
			resources.ApplyResources(this._menuSelections, "_menuSelections");
			// 
			// _treeEdit
			// 
			this._treeEdit.Caption = false;
			this._treeEdit.CaptionText = "Member";
			resources.ApplyResources(this._treeEdit, "_treeEdit");
			this._treeEdit.FitLastColumn = true;
			this._treeEdit.Header = true;
			this._treeEdit.HelpIcons = false;
			this._treeEdit.Name = "_treeEdit";
			this._treeEdit.VerticalScrollBar = false;
			// 
			// _container
			// 
			resources.ApplyResources(this._container, "_container");
			this._container.Name = "_container";
			// 
			// _container.Panel1
			// 
			this._container.Panel1.Controls.Add(this._structureView);
			this._container.Panel1.Controls.Add(this._toolbarStructure);
			// 
			// _container.Panel2
			// 
			this._container.Panel2.Controls.Add(this._treeStructure);
			this._container.Panel2.Controls.Add(this._toolbarSelections);
			this._container.Panel2.Controls.Add(this._treeEdit);
			// 
			// _toolbarStructure
			// 
			this._toolbarStructure.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			resources.ApplyResources(this._toolbarStructure, "_toolbarStructure");
			this._toolbarStructure.Name = "_toolbarStructure";
			// 
			// _toolbarSelections
			// 
			this._toolbarSelections.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			resources.ApplyResources(this._toolbarSelections, "_toolbarSelections");
			this._toolbarSelections.Name = "_toolbarSelections";
			// 
			// _structureView
			// 
			this._structureView.ActiveMembers = new string[0];
			this._structureView.AllowDrop = true;
			this._structureView.AllowVariables = false;
			this._structureView.ApplicationContext = null;
			this._structureView.CheckboxSelectionMode = true;
			resources.ApplyResources(this._structureView, "_structureView");
			this._structureView.ExpandRootLevel = false;
			this._structureView.FormulaParser = null;
			this._structureView.Header = false;
			this._structureView.Hierarchy = null;
			this._structureView.ItemFilter = null;
			this._structureView.Level = null;
			this._structureView.List = null;
			this._structureView.Name = "_structureView";
			this._structureView.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this._structureView.SupressEmptyElements = false;
			this._structureView.SuspendReload = false;
			this._structureView.TreeLines = false;
			// 
			// StructureControl
			// 
			this.Controls.Add(this._container);
			this.Name = "StructureControl";
			resources.ApplyResources(this, "$this");
			this._container.Panel1.ResumeLayout(false);
			this._container.Panel1.PerformLayout();
			this._container.Panel2.ResumeLayout(false);
			this._container.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._container)).EndInit();
			this._container.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// _components owns the context menu, so disposing it releases that menu; child
			// controls are handled by base.Dispose.
			if (disposing && (_components != null))
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Expanding shows the control with a minimum size of 200 by 220 and refreshes the enabled
		/// states. Both collapse modes hide it and drop the minimum to zero, so the panel can
		/// shrink fully.
		/// </summary>
		protected override void Expand()
		{
			Show();
			MinimalSize = new Size(200, 220);
			UpdateControls();
		}

		protected override void Collapse()
		{
			Hide();
			MinimalSize = new Size(0, 0);
		}

		protected override void CollapsePartially()
		{
			Hide();
			MinimalSize = new Size(0, 0);
		}
		#endregion

		/// <summary>
		/// Reloads everything when the data manager switches lists. It clears every document and
		/// the browser and fetches the structure without creating one. When a server list model
		/// exists, it then rebuilds the browser, the edit row's combo contents, the structure
		/// nodes, and the level and set menus. Without a list model only the clearing and
		/// UpdateControls happen.
		/// </summary>
		private void OnDataManagerListSet(object sender, EventArgs e)
		{
			_docStructure.RemoveAll();
			_docMembers.RemoveAll();
			_structureView.Clear();
			_memberBrowserDocument.Clear();
			_structure = _dataManager.GetStructure(false);
			_updating = false;
			_formulaMembersAreHidden = false;

			if (_dataManager != null && _dataManager.ServerListModel != null)
			{
				// need to show default after user pressed F5
				if (_dataManager.List.ID != _lastId)
				{
					// Setting Checked from code raises no Click, so the view's flag is reset
					// separately here.
					SetSupressEmptyElementsButtonState(false);
					_structureView.SupressEmptyElements = false;
					_lastId = _dataManager.List.ID;
				}

				// Variables are offered only when the manager allows them. Project variables are
				// always included; report variables only when the list's parent wraps a report
				// object that has a parent.
				_structureView.AllowVariables = _dataManager.AllowVariables;
				if (_dataManager.AllowVariables)
				{
					_structureView.ProjectVariables = _dataManager.ApplicationConnection.CommonSubSystem.Variables;
					_structureView.ReportVariables = null;
					if (_dataManager.ListContext != null && _dataManager.ListContext.Parent != null)
					{
						var report = _dataManager.ListContext.Parent.InnerObject as EltaNor.ObjectModel.bridaLor.IReportObject;
						if (report != null && report.Parent != null)
							_structureView.ReportVariables = report.Parent.ReportVariables;
					}
				}

				// Rebuilt for each list because it is bound to the hierarchy, the list context and
				// the formula parser; InsertSelection hands it to every new SelectionNode.
				_selectionsNodesManager = new SelectionNodesManager(_dataManager.OlapHierarchy, _dataManager.ListContext, _dataManager.ApplicationContext.FormulaParser);
				_memberBrowserDocument.Hierarchy = _dataManager.OlapHierarchy;
				_memberBrowserDocument.Reload();
				_structureView.Hierarchy = _dataManager.OlapHierarchy;
				// MDX and AS aliases, and relational aliases compatible with
				// ServerVersion.SQLServer2005, keep the root level collapsed; every other alias
				// expands it on load.
				if (_dataManager.Alias.Type == DatabaseAliasType.MDX ||
					(_dataManager.Alias.Type == DatabaseAliasType.Relational &&
					 _dataManager.Alias.Descriptor.IsCompatible(ServerVersion.SQLServer2005)) ||
					_dataManager.Alias.Type == DatabaseAliasType.AS)
				{
					_structureView.ExpandRootLevel = false;
				}
				else
				{
					_structureView.ExpandRootLevel = true;
				}
				_structureView.Reload();
				SelectViewSelections();

				// Decides whether Leaves appears in the Flag and Method combos and whether the
				// Leaves commands are enabled.
				bool hasLeaves = _dataManager.Alias.Capabilities.HasDescendantsFlagLeaves;
				ITreeNodeExt2 editNode = null;
				// The edit row is created once, on the first load, with cell types for columns 1
				// to 6. Member and To are extended combos and Level is a combo. Index is an edit
				// box with a button when variables are allowed and plain text otherwise, and Flag
				// and Method are combos. Later loads reuse row 0 and only refresh its combo
				// contents.
				if (_docEdit.RootNode.ChildCount == 0)
				{
					ColumnType[] idType = new ColumnType[] { ColumnType.ExtendedComboBox, ColumnType.ExtendedComboBox, ColumnType.ComboBox, _dataManager.AllowVariables ? ColumnType.EditBoxWithButton : ColumnType.Text, ColumnType.ComboBox, ColumnType.ComboBox };
					string[] captions = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
					editNode = ((ITreeNodeExt2)_docEdit.RootNode).AddChild(string.Empty, captions, idType);
				}
				else
					editNode = _docEdit.RootNode[0] as ITreeNodeExt2;

				// In the Flag combo, a custom-data entry comes first when variables are allowed,
				// and Leaves is listed only if the alias supports it.
				ArrayList typeItems = new ArrayList();
				if (_dataManager.AllowVariables)
					typeItems.Add(new ComboItemEnum(MemberBrowserDocumentBase.CustomDataCaption));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_AFTER, DescendantsFlag.After));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_BEFORE, DescendantsFlag.Before));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_BEFOR_AND_AFTER, DescendantsFlag.BeforeAndAfter));
				if (hasLeaves)
					typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_LEAVES, DescendantsFlag.Leaves));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_SELF, DescendantsFlag.Self));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_SELF_AND_AFTER, DescendantsFlag.SelfAndAfter));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_SELF_AND_BEFORE, DescendantsFlag.SelfAndBefore));
				typeItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_SELF_BEFORE_AFTER, DescendantsFlag.SelfBeforeAfter));

				// The Method combo follows the same custom-data and Leaves rules; SetSelection and
				// NodeEdited translate between these methods and the stored DescendantsFlag.
				ArrayList methodItems = new ArrayList();
				if (_dataManager.AllowVariables)
					methodItems.Add(new ComboItemEnum(MemberBrowserDocumentBase.CustomDataCaption));
				methodItems.Add(new ComboItemEnum(DataDialogs.RemoveAmp(Strings.GLOBAL_INCLUDING_PARENT), DescendantsMethod.IncludingParent));
				methodItems.Add(new ComboItemEnum(DataDialogs.RemoveAmp(Strings.GLOBAL_EXCLUDING_PARENT), DescendantsMethod.ExcludingParent));
				if (hasLeaves)
					methodItems.Add(new ComboItemEnum(Strings.STRUCTURE_SELECTION_COMBOBOX_LEAVES, DescendantsMethod.Leaves));

				// The Member cell picks from the member browser, and the To cell from _docMembers,
				// which PopulateToElementsCombo fills for ranges.
				editNode.SetComboBoxExtControlData(1, _memberBrowserDocument.ListViewDocument, false, false);
				editNode.SetComboBoxExtControlData(2, _docMembers, false, false);
				editNode.SetComboItems(5, typeItems);
				editNode.SetComboItems(6, methodItems);

				// Level entries keep the display name as text and the unique name as the value
				// that NodeEdited stores.
				ArrayList levelItems = new ArrayList();
				if (_dataManager.AllowVariables)
					levelItems.Add(new ComboItemString(MemberBrowserDocumentBase.CustomDataCaption));
				foreach (ILevel level in _dataManager.OlapHierarchy.Levels)
					levelItems.Add(new ComboItemString(level.DisplayName, level.UniqueName));
				editNode.SetComboItems(3, levelItems);

				foreach (ToolStripItem item in _descendantsLeavesCommands)
					item.Enabled = hasLeaves;

				// Existing selections get nodes in their list order, so each node's index matches
				// its position in Selections, which the Up and Down commands rely on.
				if (_structure != null)
				{
					foreach (Selection selection in _structure.Selections)
						InsertSelection(selection);
				}
				// Level entries are refreshed in both submenus and in the toolbar, since the new
				// hierarchy may have different levels.
				UpdateLevelsInContextMenu(_levelsInElementMenu);
				UpdateLevelsInContextMenu(_levelsInFunctionsMenu);
				UpdateLevelsInToolbar();
				UpdateSetsInToolbar();
			}
			UpdateControls();
		}

		/// <summary>
		/// Checks the name of every member, level and set selection in the hierarchy browser,
		/// without expanding the tree, so the checkboxes mirror the structure after a reload.
		/// </summary>
		private void SelectViewSelections()
		{
			if (_structure != null)
			{
				List<string> activeItems = new List<string>();

				foreach (Selection selection in _structure.Selections)
				{
					if (selection.SelectionType == SelectionType.Member ||
						selection.SelectionType == SelectionType.Level ||
						selection.SelectionType == SelectionType.Set)
						activeItems.Add(selection.UniqueName.Value);
				}
				if (activeItems.Count > 0)
					_structureView.SelectItemsWithNoExpand(activeItems.ToArray(), false);
			}
		}

		private void OnStructureViewActiveItemChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Turns a checkbox change in the hierarchy browser into a structure change. Checking
		/// creates one selection matching the item kind (element, level or set; other kinds are
		/// ignored) and appends it to the model and the list. Unchecking removes every member,
		/// level or set node whose name equals the item's unique name, ignoring case, so duplicates
		/// go together; the data manager then optimizes the structure.
		/// </summary>
		private void OnStructureViewCheckStateChanged(object sender, CheckedCustomBrowserItemEventArgs e)
		{
			if (_updating)
				return;
			CustomBrowserItem item = e.Item;

			if (e.Item == null)
				return;

			if (e.Checked)
			{
				Selection selection;
				switch (item.Type)
				{
					case CustomBrowserItemType.Element:
						selection = new MemberSelection((TypedString)item);
						break;
					case CustomBrowserItemType.Level:
						selection = new LevelSelection((TypedString)item);
						break;
					case CustomBrowserItemType.Set:
						selection = new SetSelection((TypedString)item);
						break;
					default:
						return;
				}
				// The structure is created on demand the first time something is selected.
				if (_structure == null)
					_structure = _dataManager.GetStructure(true);
				_structure.Selections.Add(selection);
				InsertSelection(selection);

			}
			else
			{
				foreach (ITreeNode node in _docStructure.RootNode.GetChilds(false))
				{
					Selection qq = node.UserData as Selection;
					if (qq != null)
					{
						if (qq.SelectionType == SelectionType.Level || qq.SelectionType == SelectionType.Member ||
							qq.SelectionType == SelectionType.Set)
						{
							TypedString name = qq.UniqueName;
							if (name != null && string.Compare(name.Value, item.UniqueName, true) == 0)
							{
								_structure.Selections.Remove(qq);
								_docStructure.RemoveNode(node.ID, false);
							}
						}
					}
				}
				_dataManager.OptimizeStructure(ref _structure);
			}
			UpdateControls();
			_dataManager.Dirty = true;
		}

		/// <summary>
		/// Chooses one menu by priority. Any member in the selection wins, then a level, then a
		/// set, then a variable; with none of these an empty enumerator is returned, so no items
		/// are offered.
		/// </summary>
		private void OnStructureViewNodeContextMenuRequested(object sender, NodeContextMenuRequestedEventArgs e)
		{
			bool hasMember, hasLevel, hasVariable, hasSet, hasRange;
			_structureView.AnalyzeCurrentSelection(out hasMember, out hasLevel, out hasVariable, out hasSet, out hasRange);
			if (hasMember)
			{
				e.MenuItems = _structureViewElementContextMenu.GetEnumerator();
				return;
			}
			if (hasLevel)
			{
				e.MenuItems = _structureViewLevelContextMenu.GetEnumerator();
				return;
			}
			if (hasSet)
			{
				e.MenuItems = _structureViewSetContextMenu.GetEnumerator();
				return;
			}
			if (hasVariable)
			{
				e.MenuItems = _structureViewVariableContextMenu.GetEnumerator();
				return;
			}
			e.MenuItems = new List<ToolStripItem>().GetEnumerator();
		}

		/// <summary>
		/// Adds at most one to the error count, however many nodes carry errors.
		/// </summary>
		private void OnDataManagerGetErrorsCount(object sender, ErrorsCounterEventArgs e)
		{
			if (_docStructure.HasErrors)
				++e.Counter;
		}

		/// <summary>
		/// The edit columns are stored as shares of the width, so they are laid out again for the
		/// current mode whenever the editor resizes.
		/// </summary>
		private void OnSizeChanged(object sender, EventArgs e)
		{
			UpdateEditView(GetCurrentMode());
		}

		private void OnStructureGotFocus(object sender, EventArgs e)
		{
			UpdateControls();
		}

		/// <summary>
		/// Double-click editing, active only in the List application type. The column and the
		/// TypedString to edit come from the two GetDoubleClickEditable helpers, and the value is
		/// edited in place through the data dialog. On OK, member captions are refreshed, the
		/// browser checkboxes follow a changed member, and the edit row's cell is updated.
		/// </summary>
		private void OnStructureNodeDoubleClicked(object sender, ListControlEventArgs e)
		{
			if (_dataManager.ApplicationContext.ApplicationInfo.Type != ApplicationType.List)
				return;

			Selection selection = e.Node == null ? null : e.Node.UserData as Selection;
			if (selection != null)
			{
				int columnID = GetDoubleClickEditableColumn(selection);
				bool valueIsElement;
				TypedString value = GetDoubleClickEditableValue(selection, out valueIsElement);
				ITreeNodeExt2 editNode = _docEdit.RootNode.HasChildren ?
					_docEdit.RootNode.GetChilds(false)[0] as ITreeNodeExt2 : null;
				if (value != null && editNode != null && columnID >= 0)
				{
					string oldvalue = value.Value;
					// Constant values lose their caption before the dialog. After OK, member
					// captions are looked up again from the hierarchy and kept as the dialog left
					// them when the lookup yields nothing.
					if (value.Type == ValueType.Value)
						value.Caption = null;

					DataDialogs.DataDialogProperties properties = new DataDialogs.DataDialogProperties(value, true, false,
						!(selection is Range));
					if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, properties, false))
					{
						if (valueIsElement)
						{
							string temp = null;
							if (value.Type == ValueType.Value)
								temp = _dataManager.OlapHierarchy.GetMemberCaption(value.Value);
							if (!string.IsNullOrEmpty(temp))
								value.Caption = temp;

							if (selection.SelectionType == SelectionType.Member && string.Compare(oldvalue, value.Value, true) != 0)
							{
								// When a member is edited, deselect the old member if it is not in use somewhere else or (when it's a constant element) (try to) select the new member
								if (!string.IsNullOrEmpty(oldvalue) && !DoesSimilarSelectionExist(new MemberSelection((TypedString)oldvalue)))
								{
									_structureView.DeselectItems(new string[] { oldvalue });
								}
								if (value.Type == ValueType.Value && !string.IsNullOrEmpty(value.Value))
								{
									_structureView.SelectItemsWithNoExpand(new string[] { value.Value }, false);
								}
							}
						}

						// If the level tag was not specified manually (so it is set to .Level (based on the member)): re-create the level name
						Descendants descendants = selection as Descendants;
						if (descendants != null &&
							descendants.Type == DescendantsType.Below &&
							descendants.Flag != (TypedEnum)DescendantsFlag.Leaves)
						{
							descendants.LevelUName.Type = descendants.MemberUName.Type;
							// For example, a constant member [Geo].[Europe] yields the constant
							// [Geo].[Europe].Level, while a formula member F yields the formula
							// F&".Level".
							descendants.LevelUName.Value = descendants.MemberUName.Value + (descendants.MemberUName.Type == ValueType.Value ? ".Level" : "&\".Level\"");
						}

						// Writes the new caption into the edit row's cell, validates the row and
						// copies the result onto the double-clicked node.
						editNode.SetColumnText(columnID, properties.EditValue.Caption);
						ValidateEdit(e.Node as ITreeNodeExt2);
						_dataManager.Dirty = true;
						_treeStructure.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Returns the structure node only when exactly one is selected. With none or several it
		/// returns null, which NodeEdited treats as nothing to revalidate.
		/// </summary>
		private ITreeNode GetStructureSelection()
		{
			ITreeNodeCollection nodes = _docStructure.GetSelection();
			if (nodes.Count == 1)
			{
				return nodes[0];
			}
			return null;
		}

		/// <summary>
		/// Picks the column to edit on a double-click. Range and PeriodsToDate take their first
		/// empty slot, falling back to Member when both are filled; other member-based kinds use
		/// Member, level selections use Level, and anything else, such as a set, gets -1. For
		/// example, a Range with From filled and To empty gives Column.To. It must pick the same
		/// slot as GetDoubleClickEditableValue.
		/// </summary>
		private static int GetDoubleClickEditableColumn(Selection selection)
		{
			if (selection is Range)
			{
				Range range = selection as Range;
				if (string.IsNullOrEmpty(range.From.MemberUName.Value))
					return (int)Column.Member;
				else if (string.IsNullOrEmpty(range.To.MemberUName.Value))
					return (int)Column.To;
				else
					return (int)Column.Member;
			}
			if (selection is PeriodsToDate)
			{
				PeriodsToDate ptd = selection as PeriodsToDate;
				if (string.IsNullOrEmpty(ptd.MemberUName.Value))
					return (int)Column.Member;
				else if (string.IsNullOrEmpty(ptd.LevelUName.Value))
					return (int)Column.Level;
				else
					return (int)Column.Member;
			}
			if (selection is MemberSelection || selection is Children || selection is Parent || selection is Siblings || selection is Descendants || selection is LastPeriods)
				return (int)Column.Member;
			if (selection is LevelSelection)
				return (int)Column.Level;

			return -1;
		}

		/// <summary>
		/// Returns the TypedString behind the column chosen by GetDoubleClickEditableColumn, by the
		/// same rules. valueIsElement is false for level values and for unsupported kinds, which
		/// skips the member caption lookup and the browser syncing in the double-click handler.
		/// </summary>
		private static TypedString GetDoubleClickEditableValue(Selection selection, out bool valueIsElement)
		{
			valueIsElement = true;
			if (selection is Range)
			{
				Range range = selection as Range;
				if (string.IsNullOrEmpty(range.From.MemberUName.Value))
					return range.From.MemberUName;
				else if (string.IsNullOrEmpty(range.To.MemberUName.Value))
					return range.To.MemberUName;
				else
					return range.From.MemberUName;
			}
			if (selection is PeriodsToDate)
			{
				PeriodsToDate ptd = selection as PeriodsToDate;
				if (string.IsNullOrEmpty(ptd.MemberUName.Value))
					return ptd.MemberUName;
				else if (string.IsNullOrEmpty(ptd.LevelUName.Value))
				{
					valueIsElement = false;
					return ptd.LevelUName;
				}
				else
					return ptd.MemberUName;
			}
			if (selection is MemberSelection || selection is Children || selection is Parent || selection is Siblings || selection is Descendants || selection is LastPeriods)
				return selection.UniqueName;
			if (selection is LevelSelection)
			{
				valueIsElement = false;
				return selection.UniqueName;
			}

			valueIsElement = false;
			return null;
		}

		/// <summary>
		/// Copies an item's unique name and display name. Project and report variables become
		/// formulas; every other kind keeps the default type of a new TypedString.
		/// </summary>
		private static TypedString CreateTypedString(CustomBrowserItem si)
		{
			TypedString ts = new TypedString();
			ts.Value = si.UniqueName;
			ts.Caption = si.Name;
			if (si.Type == CustomBrowserItemType.ProjectVariable || si.Type == CustomBrowserItemType.ReportVariable)
			{
				ts.Type = ValueType.Formula;
			}
			return ts;
		}

		/// <summary>
		/// Builds new selections from the items selected in the hierarchy browser. The common
		/// guard, members or variables with no level, set or range, means one selection is made per
		/// item. Otherwise a single placeholder with an empty member is added, which AddSelections
		/// marks invalid until it is filled in. SupressEmptyElements and Find return early without
		/// adding anything.
		/// </summary>
		private void HandleStructureViewCommand(StructureViewCommand command, bool @checked)
		{
			bool allMember, allLevel, allVar, allSet, allRange;
			_structureView.AnalyzeCurrentSelection(out allMember, out allLevel, out allVar, out allSet, out allRange);
			List<Selection> selections = new List<Selection>();
			IEnumerable<CustomBrowserItem> items = _structureView.GetSelectedStructureItems();

			List<string> newSelection = null;
			switch (command)
			{
				// Reloads the browser with the new filter, re-checks the structure's items,
				// applies the same filter to the member browser, and refreshes the To combo of an
				// open range.
				case StructureViewCommand.SupressEmptyElements:
					_structureView.SupressEmptyElements = @checked;
					_structureView.Reload();
					SelectViewSelections();
					_memberBrowserDocument.SupressEmptyElements = @checked;
					_memberBrowserDocument.Reload();
					UpdateMembersToContent();
					return;
				case StructureViewCommand.Children:
					if ((allMember || allVar) && !allLevel && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
							selections.Add(new Children(CreateTypedString(item)));
					}
					else
						selections.Add(new Children(new TypedString()));
					break;
				case StructureViewCommand.Parent:
					if ((allMember || allVar) && !allLevel && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
							selections.Add(new Parent(CreateTypedString(item)));
					}
					else
						selections.Add(new Parent(new TypedString()));
					break;
				case StructureViewCommand.Sibilings:
					if ((allMember || allVar) && !allLevel && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
							selections.Add(new Siblings(CreateTypedString(item)));
					}
					else
						selections.Add(new Siblings(new TypedString()));
					break;
				case StructureViewCommand.Range:
					if ((allMember || allVar) && !allLevel && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
							selections.Add(new Range(CreateTypedString(item), new TypedString()));
					}
					else
						selections.Add(new Range(new TypedString(), new TypedString()));
					break;
				// PeriodsToDate also accepts levels. For each item, an element (or an all-member
				// selection) fills the member slot and a level (or an all-level selection) fills
				// the level slot. Anything else, such as a variable, fills the member slot.
				case StructureViewCommand.PeriodsToDate:
					if ((allMember || allVar || allLevel) && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
						{
							if (item.Type == CustomBrowserItemType.Element || allMember)
								selections.Add(new PeriodsToDate(CreateTypedString(item), new TypedString()));
							else if (item.Type == CustomBrowserItemType.Level || allLevel)
								selections.Add(new PeriodsToDate(new TypedString(), CreateTypedString(item)));
							else
								selections.Add(new PeriodsToDate(CreateTypedString(item), new TypedString()));
						}
					}
					else
						selections.Add(new PeriodsToDate(new TypedString(), new TypedString()));
					break;
				// LastPeriods starts with the constant index "1"; without a usable member the
				// placeholder keeps that index and an empty member.
				case StructureViewCommand.LastPeriods:
					if ((allMember || allVar) && !allLevel && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
							selections.Add(new LastPeriods(CreateTypedString(item), new TypedString("1")));
					}
					else
						selections.Add(new LastPeriods(new TypedString(), new TypedString("1")));
					break;
				// Each item becomes a level selection. Items that are not real levels, such as
				// variables, are stored as formulas, and only real levels are re-checked in the
				// browser.
				case StructureViewCommand.Level:
					newSelection = new List<string>();
					foreach (CustomBrowserItem item in items)
					{
						TypedString typedString = CreateTypedString(item);
						if (item.Type == CustomBrowserItemType.Level)
						{
							newSelection.Add(item.UniqueName);
						}
						else
						{
							typedString.Type = ValueType.Formula;
						}
						selections.Add(new LevelSelection(typedString));
					}
					break;
				// Same for members: items other than elements are stored as formulas, and only
				// elements are re-checked.
				case StructureViewCommand.Element:
					newSelection = new List<string>();
					foreach (CustomBrowserItem item in items)
					{
						TypedString typedString = CreateTypedString(item);
						if (item.Type == CustomBrowserItemType.Element)
						{
							newSelection.Add(item.UniqueName);
						}
						else
						{
							typedString.Type = ValueType.Formula;
						}
						selections.Add(new MemberSelection(typedString));
					}
					break;
				// Sets are taken as they are, and all of them are re-checked in the browser.
				case StructureViewCommand.Set:
					newSelection = new List<string>();
					foreach (CustomBrowserItem item in items)
					{
						newSelection.Add(item.UniqueName);
						selections.Add(new SetSelection(CreateTypedString(item)));
					}
					break;
				// Descendants defaults to the first hierarchy level with flag Self. A level item
				// instead fills the level slot and leaves the member empty.
				case StructureViewCommand.Descendants:
					if ((allMember || allVar || allLevel) && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
						{
							if (item.Type == CustomBrowserItemType.Element || allMember)
								selections.Add(new Descendants(DescendantsType.Descendants, CreateTypedString(item),
									GetFirstLevelAsTypedString(), new TypedDescendantsFlag(DescendantsFlag.Self)));
							else if (item.Type == CustomBrowserItemType.Level || allLevel)
								selections.Add(new Descendants(DescendantsType.Descendants,
									new TypedString(), CreateTypedString(item),
									new TypedDescendantsFlag(DescendantsFlag.Self)));
							else
								selections.Add(new Descendants(DescendantsType.Descendants, CreateTypedString(item),
									GetFirstLevelAsTypedString(), new TypedDescendantsFlag(DescendantsFlag.Self)));
						}
					}
					else
						selections.Add(new Descendants(DescendantsType.Descendants, new TypedString(),
							GetFirstLevelAsTypedString(), new TypedDescendantsFlag(DescendantsFlag.Self)));
					break;
				// The three submenu variants share one case. GetDescendantsFlag maps the command
				// to SelfAndAfter, After or Leaves, and the level slot is derived from each item.
				case StructureViewCommand.DescendantsIncludingParent:
				case StructureViewCommand.DescendantsExcludingParent:
				case StructureViewCommand.DescendantsLeaves:
					TypedDescendantsFlag flag = GetDescendantsFlag(command);
					if ((allMember || allVar) && !allLevel && !allSet && !allRange)
					{
						foreach (CustomBrowserItem item in items)
						{
							TypedString ms = new TypedString();
							if (flag == (TypedEnum)DescendantsFlag.Leaves)
							{
								// Leaves stores the fixed text "50" in the level slot, the same
								// value NodeEdited writes when the method is switched to Leaves.
								ms.Value = "50";
							}
							// Use the .Level tag to prevent issues with cardinalities on InfoCubes
							else if (item.Type == CustomBrowserItemType.Element)
							{
								ms.Value = item.UniqueName + ".Level";
								ms.Type = ValueType.Value;
							}
							else
							{
								// A variable's name is concatenated as a formula; for example, V
								// becomes V&".Level".
								ms.Value = item.UniqueName + "&\".Level\"";
								ms.Type = ValueType.Formula;
							}
							selections.Add(new Descendants(DescendantsType.Below,
								CreateTypedString(item), ms, flag));
						}
					}
					else
					{
						TypedString ms = new TypedString();
						if (flag == (TypedEnum)DescendantsFlag.Leaves)
						{
							ms.Value = "50";
						}
						selections.Add(new Descendants(DescendantsType.Below, new TypedString(), ms, flag));
					}
					break;
				case StructureViewCommand.Find:
					// Opens the element picker dialog, which adds its own selections, so nothing
					// is left for AddSelections.
					AddElementsSelection();
					return;
				default:
					throw new ArgumentOutOfRangeException("command");
			}

			// Items just turned into member, level or set selections are checked in the browser
			// without expanding it.
			if (newSelection != null && newSelection.Count > 0)
			{
				_structureView.SelectItemsWithNoExpand(newSelection.ToArray(), false);
			}
			AddSelections(selections);
		}

		/// <summary>
		/// Creates the structure if needed, then appends each selection to the model and a node to
		/// the list, flagging invalid ones with a whole-row error. Afterwards it selects the last
		/// inserted node and, unless that node is a set, validates the edit row against it. An
		/// empty input still marks the list dirty and refreshes the controls.
		/// </summary>
		private void AddSelections(IEnumerable<Selection> newSelections)
		{
			if (_structure == null)
				_structure = _dataManager.GetStructure(true);
			ITreeNodeExt2 parent = null;
			foreach (Selection selection in newSelections)
			{
				_structure.Selections.Add(selection);
				parent = InsertSelection(selection) as ITreeNodeExt2;
				if (parent == null)
					throw new InvalidOperationException();
				if (!IsSelectionValid(selection))
					AddErrorProvider(parent, Column.None);
			}
			if (parent != null)
			{
				Selection selection = parent.UserData as Selection;
				if (selection != null)
				{
					_docStructure.SelectNode(parent.ID, true, 0);
					if (selection.SelectionType != SelectionType.Set)
						ValidateEdit(parent);
				}
			}
			_dataManager.Dirty = true;
			UpdateControls();
		}

		/// <summary>
		/// A selection is complete when its required names are non-empty. Single-name kinds need
		/// their one name, Range needs both ends, PeriodsToDate needs member and level, and
		/// LastPeriods needs member and index. Descendants and BelowOnLevel need member and level,
		/// while Below needs only the member. For example, a Range with From set and To empty is
		/// invalid. Unknown kinds and descendants types throw ArgumentOutOfRangeException.
		/// </summary>
		private static bool IsSelectionValid(Selection selection)
		{
			switch (selection.SelectionType)
			{
				case SelectionType.Member:
				case SelectionType.Level:
				case SelectionType.Pickels:
				case SelectionType.IndexedElement:
				case SelectionType.UserInputElement:
				case SelectionType.Set:
					return !string.IsNullOrEmpty((string)selection.UniqueName);
				case SelectionType.Range:
					Range ra = ConvertSelection<Range>(selection);
					return
						!string.IsNullOrEmpty((string)ra.From.MemberUName) &&
						!string.IsNullOrEmpty((string)ra.To.MemberUName);
				case SelectionType.PeriodsToDate:
					PeriodsToDate ptd = ConvertSelection<PeriodsToDate>(selection);
					return !string.IsNullOrEmpty((string)ptd.MemberUName) &&
						   !string.IsNullOrEmpty((string)ptd.LevelUName);
				case SelectionType.LastPeriods:
					LastPeriods lp = ConvertSelection<LastPeriods>(selection);
					return !string.IsNullOrEmpty((string)lp.MemberUName) &&
						   !string.IsNullOrEmpty((string)lp.Index);
				case SelectionType.Descendants:
					Descendants desc = ConvertSelection<Descendants>(selection);
					switch (desc.Type)
					{
						case DescendantsType.Descendants:
						case DescendantsType.BelowOnLevel:
							return !string.IsNullOrEmpty((string)desc.MemberUName) &&
								!string.IsNullOrEmpty((string)desc.LevelUName);
						case DescendantsType.Below:
							return !string.IsNullOrEmpty((string)desc.MemberUName);
						default:
							throw new ArgumentOutOfRangeException();
					}
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Maps a submenu command to a flag: including parent becomes SelfAndAfter, excluding
		/// parent becomes After, and leaves becomes Leaves. SetSelection and the Method column in
		/// NodeEdited apply the reverse mapping, so the three places must stay aligned.
		/// </summary>
		private static TypedDescendantsFlag GetDescendantsFlag(StructureViewCommand command)
		{
			DescendantsFlag flag;
			switch (command)
			{
				case StructureViewCommand.DescendantsLeaves:
					flag = DescendantsFlag.Leaves;
					break;
				case StructureViewCommand.DescendantsIncludingParent:
					flag = DescendantsFlag.SelfAndAfter;
					break;
				case StructureViewCommand.DescendantsExcludingParent:
					flag = DescendantsFlag.After;
					break;
				default:
					throw new ArgumentOutOfRangeException("command");
			}
			return new TypedDescendantsFlag(flag);
		}

		/// <summary>
		/// delete is the entry's previous checked state. Removing drops every constant set
		/// selection whose name equals the set's unique name, ignoring case, from both the model
		/// and the list; formula-typed set selections are left alone. Adding creates one
		/// SetSelection with the set's name and display caption.
		/// </summary>
		private void HandleToolbarSetCommand(ISet set, bool delete)
		{
			if (delete)
			{
				foreach (KeyValuePair<SetSelection, ITreeNode> selectionInfo in GetSelectionsWithNodes<SetSelection>())
				{
					TypedString name = selectionInfo.Key.SetUName;
					if (name.Type == ValueType.Value && string.Compare((string)name, set.UniqueName, true) == 0)
					{
						_structure.Selections.Remove(selectionInfo.Key);
						_docStructure.RemoveNode(selectionInfo.Value.ID, false);
					}
				}
				_dataManager.OptimizeStructure(ref _structure);
				_dataManager.Dirty = true;
				UpdateControls();
			}
			else
			{
				TypedString tempFix = new TypedString();
				tempFix.Value = set.UniqueName;
				tempFix.Caption = set.DisplayName;
				AddSelections(new SetSelection[] { new SetSelection(tempFix) });
			}
		}

		/// <summary>
		/// Lazily yields the model's selections of type T in list order, or nothing when there is
		/// no structure. Because items are read during enumeration, Selections must not change
		/// inside the consuming loop.
		/// </summary>
		private IEnumerable<T> GetSelections<T>()
			where T : class
		{
			if (_structure != null && _structure.Selections != null && _structure.Selections.Count > 0)
			{
				foreach (Selection qq in _structure.Selections)
				{
					if (qq is T)
						yield return qq as T;
				}
			}
		}

		/// <summary>
		/// Pairs each top-level node of the structure list with its Selection of type T, skipping
		/// nodes whose UserData is something else. Enumeration is lazy, over the collection that
		/// GetChilds returns.
		/// </summary>
		private IEnumerable<KeyValuePair<T, ITreeNode>> GetSelectionsWithNodes<T>()
			where T : class
		{
			INodeCollection collection = _docStructure.RootNode.GetChilds(false);
			foreach (ITreeNode node in collection)
			{
				if (node != null)
				{
					T selection = node.UserData as T;
					if (selection != null)
						yield return new KeyValuePair<T, ITreeNode>(selection, node);
				}
			}
		}

		/// <summary>
		/// Level counterpart of HandleToolbarSetCommand, matching on LevelUName.
		/// </summary>
		private void HandleToolbarLevelCommand(ILevel level, bool delete)
		{
			if (delete)
			{
				foreach (KeyValuePair<LevelSelection, ITreeNode> selectionInfo in GetSelectionsWithNodes<LevelSelection>())
				{
					TypedString name = selectionInfo.Key.LevelUName;
					if (name.Type == ValueType.Value && string.Compare((string)name, level.UniqueName, true) == 0)
					{
						_structure.Selections.Remove(selectionInfo.Key);
						_docStructure.RemoveNode(selectionInfo.Value.ID, false);
					}
				}
				_dataManager.OptimizeStructure(ref _structure);
				_dataManager.Dirty = true;
				UpdateControls();
			}
			else
			{
				TypedString tempFix = new TypedString();
				tempFix.Value = level.UniqueName;
				tempFix.Caption = level.DisplayName;
				AddSelections(new LevelSelection[] { new LevelSelection(tempFix) });
			}
		}

		/// <summary>
		/// A level chosen from a context submenu becomes a BelowOnLevel descendants selection with
		/// flag Self. One is made per selected member or variable, or a single one with an empty
		/// member when the selection holds anything else.
		/// </summary>
		private void HandleStructureViewLevelCommand(ILevel level)
		{
			bool allMember, allLevel, allVar, allSet, allRange;
			_structureView.AnalyzeCurrentSelection(out allMember, out allLevel, out allVar, out allSet, out allRange);
			List<Selection> selections = new List<Selection>();
			IEnumerable<CustomBrowserItem> items = _structureView.GetSelectedStructureItems();
			TypedString levelTypedString = new TypedString();
			levelTypedString.Value = level.UniqueName;
			levelTypedString.Caption = level.DisplayName;

			if ((allMember || allVar) && !allLevel && !allSet && !allRange)
			{
				foreach (CustomBrowserItem item in items)
				{
					selections.Add(new Descendants(DescendantsType.BelowOnLevel, CreateTypedString(item), levelTypedString, new TypedDescendantsFlag(DescendantsFlag.Self)));
				}
			}
			else
			{
				selections.Add(new Descendants(DescendantsType.BelowOnLevel, new TypedString(), levelTypedString, new TypedDescendantsFlag(DescendantsFlag.Self)));
			}
			AddSelections(selections);
		}

		/// <summary>
		/// Delete goes through the list's own RemoveNode command, which reports back through
		/// NodeDeleted, where the model is updated; afterwards the first remaining node is
		/// selected. Up and Down shift every selected node by one and then move its Selection to
		/// the same index in the model, so the two orders stay aligned.
		/// </summary>
		private void HandleSelectionCommand(SelectionCommand cmd)
		{
			switch (cmd)
			{
				case SelectionCommand.Delete:
					_treeStructure.ExecuteCommand(ListViewCommands.RemoveNode);
					if (_docStructure.Count > 0)
						_docStructure.SelectNode(_docStructure.RootNode[0].ID, true, 0);
					break;
				case SelectionCommand.Up:
				case SelectionCommand.Down:
					bool down = cmd == SelectionCommand.Down;
					ITreeNodeCollection collection = _docStructure.GetSelection();
					// Down walks from the bottom-most selected node and Up from the top-most, so
					// each node moves into a place the previous step has just vacated. For
					// example, selected indices 2 and 3 moving down: 3 becomes 4 first, then 2
					// becomes 3.
					int index = down ? collection.Count - 1 : 0;
					collection.Sort(SortType.Index);
					while ((down && index >= 0) || (!down && index < collection.Count))
					{
						ITreeNode node = collection[index];
						if (down)
						{
							node.Index += 1;
							--index;
						}
						else
						{
							node.Index -= 1;
							++index;
						}
						// The model list is reordered by removing the Selection and inserting it
						// at the node's new index. The enable rules in UpdateControls keep that
						// index inside the list.
						_structure.Selections.Remove(node.UserData as Selection);
						_structure.Selections.Insert(node.Index, node.UserData as Selection);
					}
					_dataManager.Dirty = true;
					UpdateControls();
					break;
				default:
					throw new ArgumentOutOfRangeException("cmd");
			}
		}

		/// <summary>
		/// Derives the edit mode from the Selection stored on the edit row. No row, no selection,
		/// or a kind without a mode, such as Set, gives None.
		/// </summary>
		private StructureEditMode GetCurrentMode()
		{
			if (_docEdit == null || _docEdit.RootNode.ChildCount == 0)
				return StructureEditMode.None;

			ITreeNodeExt2 editNode = _docEdit.RootNode[0] as ITreeNodeExt2;
			Selection selection = editNode.UserData as Selection;

			StructureEditMode result = StructureEditMode.None;
			if (selection != null)
			{
				switch (selection.SelectionType)
				{
					case SelectionType.Member:
					case SelectionType.IndexedElement:
					case SelectionType.UserInputElement:
					case SelectionType.Pickels:
						result = StructureEditMode.MemberOnly;
						break;
					case SelectionType.Level:
						result = StructureEditMode.Level;
						break;
					case SelectionType.LastPeriods:
						result = StructureEditMode.LastPeriods;
						break;
					case SelectionType.PeriodsToDate:
						result = StructureEditMode.PeriodsToDate;
						break;
					case SelectionType.Range:
						result = StructureEditMode.Range;
						break;
					case SelectionType.Descendants:
						switch (((Descendants)selection).Type)
						{
							case DescendantsType.Descendants:
								result = StructureEditMode.Descendants;
								break;
							case DescendantsType.Below:
								result = StructureEditMode.Members;
								break;
							case DescendantsType.BelowOnLevel:
								result = StructureEditMode.MembersOnLevel;
								break;
						}
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first level as a constant TypedString. With no hierarchy or no levels, the
		/// value stays empty but the type is still Value.
		/// </summary>
		private TypedString GetFirstLevelAsTypedString()
		{
			var olevel = GetFirstLevel();
			TypedString firstLevel = new TypedString();
			if (olevel != null)
			{
				firstLevel.Value = olevel.UniqueName;
				firstLevel.Caption = olevel.DisplayName;
			}
			firstLevel.Type = ValueType.Value;
			return firstLevel;
		}

		/// <summary>
		/// Returns the first level that the enumeration yields, or null.
		/// </summary>
		private ILevel GetFirstLevel()
		{
		    var oolapHierarchy = _dataManager.OlapHierarchy;
		    if (oolapHierarchy != null)
		    {
		        var olevels = oolapHierarchy.Levels;
		        if (olevels != null)
		        {
		            foreach (ILevel qq in olevels)
		                return qq;
		        }
		    }
		    return null;
		}

		/// <summary>
		/// Opens the element picker with the current constant member selections pre-selected and
		/// read-only. On OK, only newly picked elements are added: missing captions are filled in,
		/// each element becomes a MemberSelection node and model entry, and the browser checks
		/// them. List updates are suspended during the additions and switched back on in finally,
		/// even if an addition throws.
		/// </summary>
		private void AddElementsSelection()
		{
		    using (ElementPreviewForm form = new ElementPreviewForm(_dataManager.ApplicationContext, _dataManager.OlapHierarchy, GetMemberProperties()))
			{
				form.HelpId = HelpIDs.HID_LISTDESIGNER_STRUCTUREBAR;
				ElementPreview ep = form.ElementPreview;
				ep.ApplicationConnection = _dataManager.ApplicationConnection;
				ep.Recalculable = false;
				ep.AutoCalculate = false;
				ep.PickElementsSelectionMode = SelectionMode.MultiSimple;
				ep.MultipleSelectionEnabled = false;
                ep.AllowEmptyElementsSupressing = _dataManager.Alias.Capabilities.CanSupressEmptyElements;
				// Passing false leaves out formula member selections, so only concrete names are
				// passed as read-only.
				Collection<string> selectionsBefore = GetCurrentMemberSelection(false);
				string[] readOnlySelection = new List<string>(selectionsBefore).ToArray();
				ep.SetDefaultReadOnlySelection(readOnlySelection);
				ep.SelectItemsWithNoExpand(readOnlySelection, true);

				if (form.ShowDialog(_dataManager.ApplicationContext.MainWindow) == DialogResult.OK)
				{
					List<string> newViewSelection = new List<string>();
					_docStructure.Update = false;
					try
					{
						List<TypedString> elementSelections = new List<TypedString>();
						foreach (TypedString selectedElement in ep.GetRealSelection(ElementPreview.SelectionType.Selected))
						{
							if (!selectionsBefore.Contains(selectedElement.Value))
								elementSelections.Add(selectedElement);
						}
						if (elementSelections.Count > 0)
						{
							FixMembers(elementSelections);
						}
						foreach (TypedString element in elementSelections)
						{
							if (!selectionsBefore.Contains(element.Value))
							{
								MemberSelection memberSelection = new MemberSelection(element);
								InsertSelection(memberSelection);
								// The model entry goes through GetStructure(true), which creates
								// the structure if needed; _structure is refreshed afterwards, but
								// only when something was added.
								AddStructureSelection(memberSelection);
								newViewSelection.Add(element.Value);
							}
						}
					}
					finally
					{
						_docStructure.Update = true;
					}

					if (newViewSelection.Count > 0)
					{
						_structureView.SelectItemsWithNoExpand(newViewSelection.ToArray(), false);
						_structure = _dataManager.GetStructure(false);
						_dataManager.Dirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Elements whose caption equals their value, compared case-sensitively, are treated as
		/// lacking a caption and are looked up in one batched call. The first delegate supplies
		/// each element's key, and the second writes the found caption back.
		/// </summary>
		private void FixMembers(IEnumerable<TypedString> selectedElements)
		{
			List<TypedString> elementsNeedingCaption = new List<TypedString>();
			foreach (TypedString element in selectedElements)
			{
				if (string.Compare(element.Value, element.Caption, false) == 0)
				{
					elementsNeedingCaption.Add(element);
				}
			}
			if (elementsNeedingCaption.Count > 0)
			{
				_dataManager.BaseHierarchy.GetMemberCaptions(elementsNeedingCaption, delegate(TypedString item)
																					 {
																						 return item.Value;
																					 }, delegate(TypedString item, string caption)
																							{
																								item.Caption = caption;
																							});
			}
		}

		/// <summary>
		/// Returns distinct member selection names in first-seen order, including formula-typed
		/// ones only when includeFormulas is true. The sorted list serves only as a seen-set. The
		/// structure is read fresh from the data manager rather than from _structure.
		/// </summary>
		private Collection<string> GetCurrentMemberSelection(bool includeFormulas)
		{
			Collection<string> selections = new Collection<string>();

			StructureSelection structure = _dataManager.GetStructure(false);
			SortedList<string, int> usedItems = new SortedList<string, int>();

			if (structure != null)
			{
				foreach (Selection selection in structure.Selections)
				{
					if (selection.SelectionType == SelectionType.Member)
					{
						if (selection.UniqueName.Type != ValueType.Formula || includeFormulas)
						{
							if (!usedItems.ContainsKey(((MemberSelection)selection).UniqueName.Value))
							{
								usedItems.Add(((MemberSelection)selection).UniqueName.Value, 0);
								selections.Add(((MemberSelection)selection).UniqueName.Value);
							}
						}
					}
				}
			}
			return selections;
		}

		/// <summary>
		/// Collects member property names for the element picker, but only while member properties
		/// are enabled. Constant values are taken as they are; formulas are evaluated in the list
		/// context and dropped when they yield an empty string.
		/// </summary>
		private IEnumerable<string> GetMemberProperties()
		{
			List<string> memberProperties = new List<string>();
			if (_dataManager != null)
			{
				if (_dataManager.MemberProperties != null)
				{
					if (_dataManager.MemberProperties.Enable == true)
					{
						foreach (MemberProperty property in _dataManager.MemberProperties.GetMemberProperties())
						{
							if (property != null && property.Value != null)
							{
								if (property.Value.Type == ValueType.Value)
								{
									memberProperties.Add(property.Value.Value);
								}
								else
								{
									string formula = _dataManager.ApplicationContext.FormulaEvaluator.Calculate(property.Value.Value, _dataManager.ListContext);
									if (!string.IsNullOrEmpty(formula))
									{
										memberProperties.Add(formula);
									}
								}
							}
						}
					}
				}
			}
			return memberProperties;
		}

		private void AddStructureSelection(Selection selection)
		{
			StructureSelection structure = _dataManager.GetStructure(true);
			structure.Selections.Add(selection);
		}

		/// <summary>
		/// True for the three selection kinds that have a checkbox in the hierarchy browser.
		/// </summary>
		public bool IsHiearchyBrowserSelectableItem(SelectionType selectionType)
		{
			if (selectionType == SelectionType.Member || selectionType == SelectionType.Level || selectionType == SelectionType.Set)
				return true;
			return false;
		}

		/// <summary>
		/// Looks for another selection of the same type whose name matches, ignoring case. Callers
		/// run it after the selection has left the model, or with the old name of an edited one, so
		/// a hit means the name is still in use and its checkbox must stay checked.
		/// </summary>
		private bool DoesSimilarSelectionExist(Selection selection)
		{
			foreach (Selection item in _structure.Selections)
			{
				if (item.SelectionType == selection.SelectionType && string.Compare((string)item.UniqueName, (string)selection.UniqueName, true) == 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Refreshes the To combo after the suppress filter changes, but only while the editor is
		/// visible and the last loaded selection is a Range.
		/// </summary>
		private void UpdateMembersToContent()
		{
			if (_treeEdit.Visible)
			{
				if (_lastSelection != null)
				{
					// We only have to update when the editor is shown.
					if (_lastSelection is Range)
					{
						Range range = (Range)_lastSelection;
						PopulateToElementsCombo(range.From.MemberUName);
					}
				}
			}
		}

		/// <summary>
		/// Refreshes enabled and visible states. The structure counts as enabled when none exists
		/// yet or its Enable flag is true; that state goes to every toolbar button and drop-down
		/// (separators are untouched) and to the three views. UpdateStructureToolbar may then
		/// narrow it further. The editor shows only when the first selected node is a selection
		/// other than a set, and the move and delete commands need focus on the structure list.
		/// </summary>
		private void UpdateControls()
		{
			if (_dataManager == null || _dataManager.ServerListModel == null)
				return;

			bool enableStructure = _structure == null || (bool)_structure.Enable;
			foreach (ToolStripItem item in _toolbarStructure.Items)
			{
				if (item is ToolStripButton || item is ToolStripDropDownButton)
					item.Enabled = enableStructure;
			}
			_structureView.Enabled = enableStructure;
			_treeStructure.Enabled = enableStructure;
			_treeEdit.Enabled = enableStructure;
			UpdateStructureToolbar();

			SelectionType sType = SelectionType.None;
			ITreeNodeCollection list = _docStructure.GetSelection();
			if (list != null && list.Count > 0 && list[0].UserData is Selection)
				sType = (list[0].UserData as Selection).SelectionType;
			_treeEdit.Visible = sType != SelectionType.None && sType != SelectionType.Set;
			if (list != null)
				list.Sort(SortType.Index);

			bool docStrFocus = _treeStructure.Focused;
			if (list != null)
			{
				// For example, with five nodes and indices 3 and 4 selected, Up is enabled because
				// 3 > 0, but Down is not, because 4 is not below 5 - 1.
				EnableSelectionCommand(SelectionCommand.Delete, docStrFocus && list.Count > 0);
				EnableSelectionCommand(SelectionCommand.Up, docStrFocus && list.Count > 0 && list[0].Index > 0);
				EnableSelectionCommand(SelectionCommand.Down, docStrFocus && list.Count > 0 && list[list.Count - 1].Index < _docStructure.Count - 1);
			}
		}

		/// <summary>
		/// Only ever disables. Each check runs only when UpdateControls has left the item enabled:
		/// sets or levels are turned off when the hierarchy has none, and suppress when the alias
		/// cannot do it.
		/// </summary>
		private void UpdateStructureToolbar()
		{
			if (_setsInToolbar.Enabled)
				_setsInToolbar.Enabled = _dataManager.OlapHierarchy.Sets != null && _dataManager.OlapHierarchy.Sets.Count > 0;
			if (_levelsInToolbar.Enabled)
				_levelsInToolbar.Enabled = _dataManager.OlapHierarchy.Levels != null && _dataManager.OlapHierarchy.Levels.Count > 0;
			if (_supressEmptyElementsButton.Enabled)
				_supressEmptyElementsButton.Enabled = _dataManager.Alias.Capabilities.CanSupressEmptyElements;
		}

		private void SetSupressEmptyElementsButtonState(bool isChecked)
		{
			_supressEmptyElementsButton.Checked = isChecked;
		}

		/// <summary>
		/// None is -1 and the rest count up from 0, because each value indexes a row of
		/// _columnsLayout; their order must match the table's rows.
		/// </summary>
		enum StructureEditMode
		{
			None = -1,
			MemberOnly,
			Range,
			PeriodsToDate,
			LastPeriods,
			Descendants,
			Members,
			MembersOnLevel,
			Level,
		}

		/// <summary>
		/// Shows the columns whose layout entry is non-zero for this mode and sizes them from the
		/// control width, at least 1 wide; None leaves the columns alone. The Member column's
		/// header then reads From for ranges, the member caption for single-member modes, and the
		/// parent caption for the descendants, members-on-level and level modes.
		/// </summary>
		private void UpdateEditView(StructureEditMode mode)
		{
			if (mode == StructureEditMode.None)
				return;

			foreach (IColumnNode column in _treeEdit.Columns)
			{
				if (_columnsLayout[(int)mode, column.Index] == 0)
				{
					column.Visible = false;
				}
				else
				{
					column.Visible = true;
					column.Width = Math.Max(Percents.GetXPercentsFromY(_columnsLayout[(int)mode, column.Index], this.Width), 1);
				}
			}

			string col1;
			switch (mode)
			{
				case StructureEditMode.Range:
					col1 = Strings.STRUCTURE_SELECTION_CAPTION_FROM;
					break;
				case StructureEditMode.MemberOnly:
				case StructureEditMode.PeriodsToDate:
				case StructureEditMode.LastPeriods:
				case StructureEditMode.Members:
					col1 = DataDialogs.RemoveAmp(Strings.STRUCTURE_SELECTION_MEMBER);
					break;
				default:
					col1 = DataDialogs.RemoveAmp(Strings.GLOBAL_PARENT);
					break;
			}
			_treeEdit.Columns.GetColumn((int)Column.Member).HeaderText = col1;
		}

		/// <summary>
		/// Typed cast that throws ArgumentException, instead of returning null, when the selection
		/// is of another kind.
		/// </summary>
		private static T ConvertSelection<T>(Selection selection) where T : class
		{
			T t = selection as T;
			if (t == null)
				throw new ArgumentException();
			return t;
		}

		/// <summary>
		/// Checks the edit row: each visible Member, Level or To cell that is empty gets an error,
		/// and a filled one loses it; hidden cells keep whatever state they had. When a structure
		/// node is given, the row's overall error state is copied onto that node's whole-row slot,
		/// which OnDataManagerGetErrorsCount picks up through the document's HasErrors.
		/// </summary>
		private void ValidateEdit(ITreeNodeExt2 selNode)
		{
			ITreeNodeExt2 editNode = _docEdit.RootNode[0] as ITreeNodeExt2;

			if (_treeEdit.Columns.GetColumn((int)Column.Member).Visible)
			{
				if (editNode.GetColumnText((int)Column.Member) == string.Empty)
					AddErrorProvider(editNode, Column.Member);
				else
					RemoveErrorProvider(editNode, Column.Member);
			}

			if (_treeEdit.Columns.GetColumn((int)Column.Level).Visible)
			{
				if (editNode.GetColumnText((int)Column.Level) == string.Empty)
					AddErrorProvider(editNode, Column.Level);
				else
					RemoveErrorProvider(editNode, Column.Level);
			}

			if (_treeEdit.Columns.GetColumn((int)Column.To).Visible)
			{
				if (editNode.GetColumnText((int)Column.To) == string.Empty)
					AddErrorProvider(editNode, Column.To);
				else
					RemoveErrorProvider(editNode, Column.To);
			}

			if (selNode != null)
			{
				if (editNode.HasErrors)
					AddErrorProvider(selNode, Column.None);
				else
					RemoveErrorProvider(selNode, Column.None);
			}
		}

		/// <summary>
		/// Chooses the message by column. The whole row gets the general selection error, Member
		/// and To get the select-member text, Level gets the select-level text, and any other
		/// column gets an empty text.
		/// </summary>
		private static void AddErrorProvider(ITreeNodeExt2 node, Column column)
		{
			string error = String.Empty;
			switch (column)
			{
				case Column.None:
					error = Strings.STRUCTURE_SELECTION_ERROR;
					break;
				case Column.Member:
				case Column.To:
					error = Strings.STRUCTURE_SELECTION_SELECTMEMBER;
					break;
				case Column.Level:
					error = Strings.STRUCTURE_SELECTION_SELECTLEVEL;
					break;
			}
			node.AddError((int)column, error);
		}

		private static void RemoveErrorProvider(ITreeNodeExt2 node, Column column)
		{
			node.RemoveError((int)column);
		}

		/// <summary>
		/// Appends a node for the selection at the end of the list, built with the current nodes
		/// manager; callers read the Selection back through the node's UserData.
		/// </summary>
		private ITreeNode InsertSelection(Selection selection)
		{
			return _docStructure.RootNode.AddChild(new SelectionNode(selection, _selectionsNodesManager));
		}

		/// <summary>
		/// Loads one selection into the edit row. It remembers the selection, stores it as the
		/// row's UserData, clears old errors and writes the cells its kind uses. It then selects
		/// the row, lays out the columns for the mode and validates. Cells of columns the kind
		/// doesn't use keep older text but are hidden by the layout. Without a structure, only the
		/// remembering happens.
		/// </summary>
		private void SetSelection(Selection selection)
		{
			_lastSelection = selection;
			if (_structure == null)
				return;

			ITreeNodeExt2 node = _docEdit.RootNode[0] as ITreeNodeExt2;
			StructureEditMode mode = StructureEditMode.None;
			node.UserData = selection;
			node.RemoveErrors();

			switch (selection.SelectionType)
			{
				case SelectionType.Member:
					mode = StructureEditMode.MemberOnly;
					// A plain member's caption comes from the nodes manager's Translate; indexed,
					// user-input and Pickels elements show their stored caption.
					node.SetColumnText((int)Column.Member, _selectionsNodesManager.Translate(selection.UniqueName));
					break;
				case SelectionType.IndexedElement:
				case SelectionType.UserInputElement:
				case SelectionType.Pickels:
					mode = StructureEditMode.MemberOnly;
					node.SetColumnText((int)Column.Member, selection.UniqueName.Caption);
					break;
				case SelectionType.Level:
					mode = StructureEditMode.Level;
					node.SetColumnText((int)Column.Level, selection.UniqueName.Caption);
					break;
				case SelectionType.Range:
					Range range = selection as Range;
					mode = StructureEditMode.Range;
					node.SetColumnText((int)Column.Member, range.From.MemberUName.Caption);
					node.SetColumnText((int)Column.To, range.To.MemberUName.Caption);
					// A range also refills the To combo from its From member.
					PopulateToElementsCombo(range.From.MemberUName);
					break;
				case SelectionType.PeriodsToDate:
					mode = StructureEditMode.PeriodsToDate;
					node.SetColumnText((int)Column.Member, selection.UniqueName.Caption);
					node.SetColumnText((int)Column.Level, ((PeriodsToDate)selection).LevelUName.Caption);
					break;
				case SelectionType.LastPeriods:
					mode = StructureEditMode.LastPeriods;
					node.SetColumnText((int)Column.Member, selection.UniqueName.Caption);
					node.SetColumnText((int)Column.Index, ((LastPeriods)selection).Index.Caption);
					break;
				case SelectionType.Descendants:
					Descendants desc = selection as Descendants;
					node.SetColumnText((int)Column.Member, desc.MemberUName.Caption);
					if (desc.Type != DescendantsType.Below)
						node.SetColumnText((int)Column.Level, desc.LevelUName.Caption);
					if (desc.Type == DescendantsType.Descendants)
					{
						mode = StructureEditMode.Descendants;
						// A constant flag selects the matching Flag combo entry; a formula flag is
						// shown as its caption.
						if (desc.Flag.Type == ValueType.Value)
							node.SetComboSelectedItem((int)Column.Flag, new ComboItemEnum(string.Empty, desc.Flag.Value));
						else
							node.SetColumnText((int)Column.Flag, desc.Flag.Caption);
					}
					else if (desc.Type == DescendantsType.Below)
					{
						mode = StructureEditMode.Members;
						if (desc.Flag.Type == ValueType.Value)
						{
							// The stored flag maps to a method: Leaves to Leaves, After to
							// excluding parent, and anything else to including parent.
							node.SetComboSelectedItem((int)Column.Method, new ComboItemEnum(string.Empty,
								desc.Flag == (TypedEnum)DescendantsFlag.Leaves ? DescendantsMethod.Leaves :
								desc.Flag == (TypedEnum)DescendantsFlag.After ? DescendantsMethod.ExcludingParent : DescendantsMethod.IncludingParent));
						}
						else
						{
							node.SetColumnText((int)Column.Method, desc.Flag.Caption);
						}
					}
					else
					{
						mode = StructureEditMode.MembersOnLevel;
					}
					break;
			}
			// Kinds without a mode, such as sets, only refresh the controls, and UpdateControls
			// then hides the editor for a set.
			if (mode != StructureEditMode.None)
			{
				_docEdit.SelectNode(node.ID, true, 0);
				UpdateEditView(mode);
				UpdateControls();
				ValidateEdit(null);
			}
			else
				UpdateControls();
		}

		/// <summary>
		/// Fills the To combo for a range from its From member. With a constant From, the members
		/// of From's level are read in order, skipping formula members, starting at From itself;
		/// for example, level members A, B, C, D with From = B give B, C, D. When variables are
		/// allowed, a custom-data entry is added first; a formula From yields only that entry.
		/// </summary>
		private void PopulateToElementsCombo(TypedString from)
		{
			_docMembers.RemoveAll();
			if (_dataManager.AllowVariables)
				_docMembers.RootNode.AddChild(MemberBrowserDocumentBase.CustomDataCaption);
			if (from.Type == ValueType.Value)
			{
				IMemberDataReader dataReader = null;
				if (!string.IsNullOrEmpty(from.Value))
				{
					string level = _dataManager.OlapHierarchy.GetMemberLevel(from.Value, false);
					if (level != null && _dataManager.OlapHierarchy.Levels[level] != null)
					{
						dataReader = _dataManager.OlapHierarchy.Levels[level].Members;
					}
				}
				if (dataReader != null)
				{
					// Nothing is added until the reader reaches From; the match is an exact,
					// case-sensitive comparison of unique names.
					bool started = false;
					while (dataReader.Read())
					{
						if (dataReader.MEMBER_TYPE == MemberType.Formula)
							continue;
						if (dataReader.MEMBER_UNIQUE_NAME == from.Value)
							started = true;
						if (started)
							_docMembers.RootNode.AddChild(dataReader.MEMBER_CAPTION, false,
								0, new MemberBrowserDocumentBase.Member(dataReader.MEMBER_CAPTION, dataReader.MEMBER_UNIQUE_NAME,
								dataReader.CHILDREN_CARDINALITY, dataReader.MEMBER_TYPE, dataReader.LEVEL_NUMBER));
					}
					dataReader.Close();
				}
				if (_docMembers.RootNode.ChildCount == 0) // Fallback when ADOMD isn't specific enough.
				{
					// Copies every visible, non-formula member node of the member browser instead.
					foreach (ITreeNode node in _memberBrowserDocument.RootNodes)
					{
						if (!node.Visible)
							continue;
						MemberBrowserDocumentBase.Member tag = node.UserData as MemberBrowserDocumentBase.Member;
						if (tag != null)
						{
							if (tag.MemberType == MemberType.Formula)
								continue;
							_docMembers.RootNode.AddChild(node.Text, false, 0, tag);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only selection changes in the structure list matter. With exactly one node selected, it
		/// is loaded into the editor; otherwise only the enabled states are refreshed and the edit
		/// row keeps its last content.
		/// </summary>
		public void SelectionChanged(ITreeNode newNode)
		{
			if (newNode.Document == _docStructure)
			{
				if (_docStructure.GetSelection().Count == 1)
				{
					SetSelection(newNode.UserData as Selection);
				}
				else
				{
					UpdateControls();
				}
			}
		}

		/// <summary>
		/// Keeps the model in step when the list deletes a node. It removes the node's Selection
		/// and unchecks a constant member, level or set name in the browser once no other selection
		/// uses it. Optimizing and marking dirty wait until the list has no selected node left.
		/// </summary>
		public void NodeDeleted(ITreeNodeExt2 node)
		{
			if (node.Document != _docStructure)
				return;
			Selection s = node.UserData as Selection;
			if (s != null)
			{
				_structure.Selections.Remove(s);
				if (IsHiearchyBrowserSelectableItem(s.SelectionType))
				{
					if (s.UniqueName.Type == ValueType.Value && !DoesSimilarSelectionExist(s))
						_structureView.DeselectItems(new string[] { s.UniqueName.Value });
				}
			}
			if (_docStructure.GetSelection().Count == 0)
			{
				_dataManager.OptimizeStructure(ref _structure);
				_dataManager.Dirty = true;
				UpdateControls();
			}
		}

		/// <summary>
		/// Called before a cell edit and lets every column be edited. For the Member column it sets
		/// the visibility of formula members in the member browser: hidden while a Range is edited,
		/// shown for other kinds. The flag skips the walk when the state already matches.
		/// </summary>
		public bool NodeEditing(ITreeNodeExt2 node, int columnID)
		{
			if (columnID != (int)Column.Member)
				return true;
			Selection selection = node.UserData as Selection;
			if (selection == null)
			{
				throw new InvalidOperationException();
			}
			bool needFormulaMembers = false;
			if (selection.SelectionType == SelectionType.Range)
				needFormulaMembers = true;

			if (_formulaMembersAreHidden == needFormulaMembers)
				return true;

			foreach (ITreeNode item in _memberBrowserDocument.Nodes)
			{
				MemberBrowserDocumentBase.Member tag = item.UserData as MemberBrowserDocumentBase.Member;
				if (tag != null && tag.MemberType == MemberType.Formula)
					item.Visible = !needFormulaMembers;
			}
			_formulaMembersAreHidden = needFormulaMembers;

			return true;
		}

		/// <summary>
		/// Applies an edit in the edit row back to its Selection. Afterwards, if exactly one
		/// structure node is selected, the list is repainted and revalidated; the list is marked
		/// dirty in every case that reaches the end.
		/// </summary>
		public void NodeEdited(ITreeNodeExt2 node, int columnID)
		{
			Selection selection = node.UserData as Selection;
			ITreeNode structNode = GetStructureSelection();

			switch (columnID)
			{
				case (int)Column.Member:
				case (int)Column.To:
					{
						if (selection == null)
						{
							throw new InvalidOperationException();
						}
						// The Member column edits the selection's name, or From for a range; the
						// To column edits the range's end.
						TypedString member;
						if (selection.SelectionType == SelectionType.Range)
						{
							Range range = selection as Range;
							if (range == null)
							{
								throw new InvalidOperationException();
							}
							if (columnID == (int)Column.Member)
								member = range.From.MemberUName;
							else if (columnID == (int)Column.To)
								member = range.To.MemberUName;
							else
							{
								throw new ArgumentOutOfRangeException();
							}
						}
						else
							member = selection.UniqueName;
						// The old value is copied before the member is changed in place, for the
						// checkbox sync further down.
						TypedString memberTemp = member.DeepCopy();
						MemberBrowserDocumentBase.Member dialogMember = null;
						// A member picked from the Member combo's browser or from the To combo is
						// taken as a constant. When none is picked, the data dialog edits the
						// value, for example as a formula, and for constants the caption is
						// refreshed from the hierarchy.
						if (columnID == (int)Column.Member)
							dialogMember = _memberBrowserDocument.GetActiveMember();
						else if (columnID == (int)Column.To)
							dialogMember = _docMembers.GetNode(node.GetComboSelection(columnID)).UserData as MemberBrowserDocumentBase.Member;
						if (dialogMember != null)
						{
							member.Value = dialogMember.UniqueName;
							member.Caption = dialogMember.Name;
							member.Type = ValueType.Value;
						}
						else
						{
							if (member.Type == ValueType.Value)
								member.Caption = null;
							DataDialogs.DataDialogProperties properties = new DataDialogs.DataDialogProperties(member, true, false,
								selection.SelectionType != SelectionType.Range);
							DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, properties, false);
							string temp = null;
							if (member.Type == ValueType.Value)
								temp = _dataManager.OlapHierarchy.GetMemberCaption(member.Value);
							if (!string.IsNullOrEmpty(temp))
								member.Caption = temp;
							node.SetColumnText(columnID, member.Caption);
						}
						// For Below descendants other than Leaves, the level name is derived again
						// from the new member, as in the double-click handler.
						if (selection.SelectionType == SelectionType.Descendants)
						{
							Descendants descendants = selection as Descendants;
							if (descendants.Type == DescendantsType.Below &&
								descendants.Flag != (TypedEnum)DescendantsFlag.Leaves)
							{
								descendants.LevelUName.Type = descendants.MemberUName.Type;
								descendants.LevelUName.Value = descendants.MemberUName.Value + (descendants.MemberUName.Type == ValueType.Value ? ".Level" : "&\".Level\"");
							}
						}
						else if (columnID == (int)Column.Member && selection.SelectionType == SelectionType.Range)
						{
							Range range = selection as Range;
							if (range == null)
							{
								throw new InvalidOperationException();
							}
							PopulateToElementsCombo(range.From.MemberUName);
							// Only do this when To isn't filled by the user in the dialog
							if (range.To.MemberUName.Type == ValueType.Value)
							{
								// A constant To follows a changed From: it is cleared when From
								// became a formula, and otherwise set to a copy of From. For
								// example, From B gives To B, and the combo has just been refilled
								// starting at B.
								if (range.From.MemberUName.Type == ValueType.Formula)
								{
									range.To.MemberUName = new TypedString();
									node.SetColumnText((int)Column.To, string.Empty);
								}
								else
								{
									range.To.MemberUName = range.From.MemberUName.DeepCopy();
									node.SetColumnText((int)Column.To, range.To.MemberUName.Caption);
								}
							}
						}
						// When in a structure with flat member selections and the user adds or removes a selection
						else if (selection.SelectionType == SelectionType.Member && memberTemp.Value != member.Value)
						{
							// Deselect the old member if it is not in use somewhere else or (when it's a constant element) (try to) select the new member
							if (!string.IsNullOrEmpty((string)memberTemp) && !DoesSimilarSelectionExist(new MemberSelection(memberTemp)))
							{
								_structureView.DeselectItems(new string[] { (string)memberTemp });
							}
							if (member.Type == ValueType.Value)
							{
								_structureView.SelectItemsWithNoExpand(new string[] { member.Value }, false);
							}
						}
					}
					break;
				case (int)Column.Level:
					{
						// Level edits apply to level selections, descendants and periods-to-date;
						// other kinds return here without marking the list dirty. An empty combo
						// item opens the data dialog on the level value, while any other item
						// stores the chosen level as a constant name and caption.
						ComboItemString level = (ComboItemString)node.GetComboSelectedItem(columnID);
						TypedString levelSelection = null;
						string structTypedStringValue = null;
						switch (selection.SelectionType)
						{
							case SelectionType.Level:
								levelSelection = selection.UniqueName;
								if (selection.UniqueName.Type == ValueType.Value)
								{
									structTypedStringValue = selection.UniqueName.Value;
								}
								break;
							case SelectionType.Descendants:
								levelSelection = (selection as Descendants).LevelUName;
								break;
							case SelectionType.PeriodsToDate:
								levelSelection = (selection as PeriodsToDate).LevelUName;
								break;
						}

						if (levelSelection == null)
							return;

						if (level.IsEmpty)
						{
							DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, levelSelection, false, false);
							node.SetColumnText(columnID, levelSelection.Caption);
						}
						else
						{
							levelSelection.Type = ValueType.Value;
							levelSelection.Value = level.UserValue;
							levelSelection.Caption = level.Text;
						}
						// For level selections the browser checkboxes follow the change, just as
						// they do for members.
						if (selection.SelectionType == SelectionType.Level && structTypedStringValue != levelSelection.Value)
						{
							if (structTypedStringValue != null && !DoesSimilarSelectionExist(new LevelSelection((TypedString)structTypedStringValue)))
							{
								_structureView.DeselectItems(new string[] { structTypedStringValue });
							}
							if (levelSelection.Type == ValueType.Value)
							{
								_structureView.SelectItemsWithNoExpand(new string[] { levelSelection.Value }, false);
							}
						}
					}
					break;
				case (int)Column.Index:
					// Index is edited as a string, and Flag as an enum, through the DataDialogs
					// helpers.
					DataDialogs.EditString(node, columnID, (selection as LastPeriods).Index, false);
					break;
				case (int)Column.Flag:
					DataDialogs.EditEnum(_dataManager.ApplicationConnection, node, columnID, (selection as Descendants).Flag);
					break;
				// Method is the Flag of a Below descendants viewed through DescendantsMethod. The
				// flag is converted to a method, edited and converted back; formulas pass through
				// as caption and string value.
				case (int)Column.Method:
					Descendants desc = selection as Descendants;
					TypedDescendantsMethod dm = new TypedDescendantsMethod();
					if (desc.Flag.Type == ValueType.Formula)
					{
						dm.StringValue = desc.Flag.StringValue;
						dm.Caption = desc.Flag.Caption;
					}
					else
					{
						dm.Value = (DescendantsFlag)desc.Flag.Value == DescendantsFlag.Leaves ? DescendantsMethod.Leaves :
						(DescendantsFlag)desc.Flag.Value == DescendantsFlag.SelfAndAfter ? DescendantsMethod.IncludingParent : DescendantsMethod.ExcludingParent;
					}
					DataDialogs.EditEnum(_dataManager.ApplicationConnection, node, columnID, dm);
					desc.Flag.Type = dm.Type;
					if(dm.Type == ValueType.Formula)
					{
						desc.Flag.Caption = dm.Caption;
						desc.Flag.StringValue = dm.StringValue;
					}
					else
						desc.Flag.Value = dm == (TypedEnum)DescendantsMethod.Leaves ? DescendantsFlag.Leaves :
							dm == (TypedEnum)DescendantsMethod.IncludingParent ? DescendantsFlag.SelfAndAfter : DescendantsFlag.After;
					// Leaves puts the fixed text "50" into both the level name and the level
					// distance. Any other method clears the distance and derives the level name
					// again from the member.
					if (desc.Flag == (TypedEnum)DescendantsFlag.Leaves)
					{
						desc.LevelUName = (TypedString)"50";
						desc.LevelDistance = (TypedString)"50";
					}
					else
					{
						desc.LevelDistance = null;
						desc.LevelUName.Type = desc.MemberUName.Type;
						desc.LevelUName.Value = desc.MemberUName.Value + (desc.MemberUName.Type == ValueType.Value ? ".Level" : "&\".Level\"");
					}
					break;
			}
			if (structNode != null)
			{
				_treeStructure.Invalidate();
				ValidateEdit(structNode as ITreeNodeExt2);
			}
			_dataManager.Dirty = true;
		}

		/// <summary>
		/// Handles the button of the Index cell. The data dialog edits the LastPeriods index
		/// directly; on OK, the cell shows the new caption, the list is marked dirty, and it is
		/// repainted when exactly one node is selected. Cancel leaves everything unchanged.
		/// </summary>
		public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
		{
			if (columnID != (int)Column.Index)
				return;
			LastPeriods lastPeriod = node.UserData as LastPeriods;
			if (DataDialogs.ShowDataDialog(_dataManager.ApplicationConnection, lastPeriod.Index, true, false))
				node.SetColumnText(columnID, lastPeriod.Index.Caption);
			else
				return;
			_dataManager.Dirty = true;
			ITreeNodeCollection structNodes = _docStructure.GetSelection();
			if (structNodes.Count == 1)
			{
				_treeStructure.Invalidate();
			}
		}

		/// <summary>
		/// Stores the current widths of visible columns back into the current mode's layout row as
		/// shares of the control width, at least 1, so UpdateEditView restores the user's sizes.
		/// </summary>
		public void ColumnSized(int columnId)
		{
			int currMode = (int)GetCurrentMode();
			foreach (IColumnNode item in _treeEdit.Columns)
			{
				if (item.Visible)
					_columnsLayout[currMode, item.ID] = Math.Max(Percents.HowMuchPercentsIsXFromY(item.Width, this.Width), 1);
			}
		}

		/// <summary>
		/// Assignments are ignored.
		/// </summary>
		public IListBaseDocument Sender
		{
			set { }
		}

		/// <summary>
		/// Always returns true; the model is updated afterwards in NodeDeleted.
		/// </summary>
		public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
		{
			return true;
		}

		public void NodeMoved(ITreeNodeExt2 node)
		{
		}

		/// <summary>
		/// Always false; order changes go through HandleSelectionCommand, which keeps Selections
		/// aligned with the nodes.
		/// </summary>
		public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
		{
			return false;
		}

		public bool NodeDropping(ITreeNodeExt2 parent, System.Windows.Forms.IDataObject nodeData)
		{
			return false;
		}

		public void NodeAdded(ITreeNodeExt2 node)
		{
		}

		public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent)
		{
			itemData = null;
			parent = null;
			return true;
		}

		public void NodeDropped(ITreeNodeExt2 node)
		{
		}

		public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
		{
			return true;
		}

		public bool DataDropping(ITreeNodeExt2 parent, System.Windows.Forms.IDataObject data)
		{
			return false;
		}

		public void ColumnSorted(int columnId, SortOrder sortOrder)
		{
		}

		/// <summary>
		/// Sorting is refused, so node order stays equal to the order of Selections.
		/// </summary>
		public void ColumnSorting(int columnId, out bool allowSort)
		{
			allowSort = false;
		}

		public void ColumnSizing(int columnId, out bool allowSize)
		{
			// Resizing is allowed, and ColumnSized records the result in the layout table.
			allowSize = true;
		}

		public void NodeDragged(ITreeNodeCollection nodes)
		{
		}

		public bool SelectionChanging(ITreeNode newNode)
		{
			return true;
		}

		public void BranchClosed(ITreeNode node)
		{
		}

		public void BranchClosing(ITreeNode node)
		{
		}

		public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
		{
		}

		public void BranchOpened(ITreeNode node)
		{
		}

		public string NeedTooltip(ITreeNode node)
		{
			return null;
		}

		public int NeedDynamicCount(ITreeNode node)
		{
			return 0;
		}

		public System.Windows.Forms.IDataObject NodeDragging(ITreeNodeCollection nodes)
		{
			return null;
		}

		public void NodeCheckStateChanged(ITreeNode node)
		{
		}

		public bool DataPasting(ITreeNodeExt2 node, System.Windows.Forms.IDataObject data)
		{
			return false;
		}

		public System.Windows.Forms.IDataObject NodeCopying(ITreeNodeExt2 node)
		{
			return null;
		}

		public bool TextChanging(ref string newText)
		{
			return false;
		}

		void IEventCallbackCombo.TextChanged(string newText)
		{
		}

		public void NodeAdded(ITreeNode node)
		{
		}

		public void BranchOpening(ITreeNode node)
		{
		}
	}
}
