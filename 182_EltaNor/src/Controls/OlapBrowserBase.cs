using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel;

using Torvodex.Olap.ObjectModel;

namespace EltaNor.Controls
{
	/// <summary>
	/// Implements base OLAP browser control for viewing OLAP objects hierarchy.
	/// </summary>
	/// <see cref="System.Windows.Forms.Control"/>
	public abstract class OlapBrowserBase : Control
	{
		private IApplicationConnection _appConnection = null;
		private bool _checkboxSelectionMode = false;
		/// <summary>
		/// Filled together with _activeItem by the same GetActiveItem call. It has no meaning while
		/// _activeItem is null.
		/// </summary>
		private bool _activeItemSelected = false;
		/// <summary>
		/// Cache of the focused item, filled on first read from the document and reset to null by
		/// OnActiveItemChanged, OnSelectionChanged and Reload. A null value means "ask the document
		/// again", so while nothing is focused every read queries the document.
		/// </summary>
		private OlapBrowserDocumentBase.IItem _activeItem = null;
		/// <summary>
		/// Cache of checked or selected items, depending on _checkboxSelectionMode. It is null
		/// until first read and is reset on selection changes, mode changes and Reload. Derived
		/// code must clear it whenever the source list could differ.
		/// </summary>
		private List<OlapBrowserDocumentBase.IItem> _selectedItems = null;
		private OlapBrowserDocument _document = null;

		/// <summary>
		/// Represents the connection to the OLAP database.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DefaultValue(null)]
		public EltaNor.Common.IApplicationConnection ApplicationConnection
		{
			get
			{
				return _appConnection;
			}
			set
			{
				_appConnection = value;
				// _document is created in the constructor, so it is never null here. A null
				// connection also clears the document's subsystem.
				_document.OlapSubSystem = _appConnection != null ? _appConnection.OlapSubSystem : null;
			}
		}

		/// <summary>
		/// Represents the browser document containing hierarchy tree.
		/// </summary>
		public OlapBrowserDocumentBase Document
		{
			get
			{
				return _document;
			}
		}

		/// <summary>
		/// Determines whether checkbox selection mode is active.
		/// </summary>
		public bool CheckboxSelectionMode
		{
			get
			{
				return _checkboxSelectionMode;
			}
			set
			{
				bool oldVal = _checkboxSelectionMode;
				_checkboxSelectionMode = value;
				// The event, and the cache reset and deselection it triggers, fire only on a real
				// change. Assigning the current value again does nothing.
				if (_checkboxSelectionMode != oldVal)
				{
					OnCheckboxSelectionModeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets the type of active object.
		/// </summary>
		public OlapStructureMode ActiveItemType
		{
			get
			{
				if (_activeItem == null)
				{
					// The current mode is passed so the document can decide the active item and
					// its selected flag for either mode.
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				// Folder nodes report None even when they carry a type, so callers treat a focused
				// folder as no object.
				if (_activeItem == null || _activeItem.IsFolder)
				{
					return OlapStructureMode.None;
				}
				return _activeItem.ItemType;
			}
		}

		/// <summary>
		/// Gets a value indicating whether active object is selected.
		/// </summary>
		public bool IsActiveItemSelected
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				return _activeItemSelected;
			}
		}

		/// <summary>
		/// Gets the active object reference.
		/// </summary>
		public object ActiveItem
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null)
				{
					return null;
				}
				return _activeItem.InnerObject;
			}
		}

		/// <summary>
		/// Gets database alias active object reference.
		/// </summary>
		public IDatabaseAlias ActiveDatabaseAlias
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				// Alias, Dimension, Hierarchy and List are tested as flags, so any item whose type
				// includes the flag qualifies. Cube, NamedSet and Level below need an exact type
				// match.
				if (_activeItem == null || (_activeItem.ItemType & OlapStructureMode.Alias) == 0)
				{
					return null;
				}
				return _activeItem.DatabaseAlias;
			}
		}

		/// <summary>
		/// Gets cube active object reference.
		/// </summary>
		public ICube ActiveCube
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				// Only an exact Cube type matches here. An item whose type combines Cube with
				// other flags returns null.
				if (_activeItem == null || _activeItem.ItemType != OlapStructureMode.Cube)
				{
					return null;
				}
				return _activeItem.Cube;
			}
		}

		/// <summary>
		/// Gets dimension active object reference.
		/// </summary>
		public IDimension ActiveDimension
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null || (_activeItem.ItemType & OlapStructureMode.Dimension) == 0 || _activeItem.IsFolder)
				{
					return null;
				}
				return _activeItem.Dimension;
			}
		}

		/// <summary>
		/// Gets named set active object reference.
		/// </summary>
		public Torvodex.Olap.ObjectModel.ISet ActiveSet
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null || _activeItem.ItemType != OlapStructureMode.NamedSet || _activeItem.IsFolder)
				{
					return null;
				}
				return _activeItem.Set;
			}
		}

		/// <summary>
		/// Gets hierarchy active object reference.
		/// </summary>
		public IHierarchy ActiveHierarchy
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null || (_activeItem.ItemType & OlapStructureMode.Hierarchy) == 0 || _activeItem.IsFolder)
				{
					return null;
				}
				return _activeItem.Hierarchy;
			}
		}

		/// <summary>
		/// Gets level active object reference.
		/// </summary>
		public Torvodex.Olap.ObjectModel.ILevel ActiveLevel
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null || _activeItem.ItemType != OlapStructureMode.Level)
				{
					return null;
				}
				return _activeItem.Level;
			}
		}

		/// <summary>
		/// Gets list active object reference.
		/// </summary>
		public IList ActiveList
		{
			get
			{
				if (_activeItem == null)
				{
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null || (_activeItem.ItemType & OlapStructureMode.List) == 0 || _activeItem.IsFolder)
				{
					return null;
				}
				return _activeItem.List;
			}
		}

		/// <summary>
		/// Gets a value indicating whether local list is selected.
		/// </summary>
		public bool IsLocalListItemSelected
		{
			get
			{
				if (_selectedItems == null)
				{
					// The source depends on the mode: ticked items in checkbox mode, highlighted
					// items otherwise. The result is kept until a change resets it.
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				bool found = false;
				// Stops at the first local-list item found. An empty selection gives false.
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if (item.ExtraItemType == OlapBrowserExtraItems.LocalList)
					{
						found = true;
						break;
					}
				}
				return found;
			}
		}

		/// <summary>
		/// Gets the combination of types of selected objects.
		/// </summary>
		public OlapStructureMode SelectedItemsTypes
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				// Example: a selected cube and a selected level give Cube | Level. Folders and
				// None items add nothing, and an empty selection gives None.
				OlapStructureMode result = OlapStructureMode.None;
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if (item.ItemType != OlapStructureMode.None && !item.IsFolder)
					{
						result |= item.ItemType;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected database alias objects.
		/// </summary>
		public List<IDatabaseAlias> SelectedDatabaseAliases
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				// The selection count is only a capacity bound. Every Selected* list may be
				// shorter, and is empty rather than null when nothing matches.
				List<IDatabaseAlias> result = new List<IDatabaseAlias>(_selectedItems.Count);
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if ((item.ItemType & OlapStructureMode.Alias) != 0)
					{
						result.Add(item.DatabaseAlias);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected cube objects.
		/// </summary>
		public List<ICube> SelectedCubes
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<ICube> result = new List<ICube>(_selectedItems.Count);
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if (item.ItemType == OlapStructureMode.Cube)
					{
						result.Add(item.Cube);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected dimension objects.
		/// </summary>
		public List<IDimension> SelectedDimensions
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<IDimension> result = new List<IDimension>(_selectedItems.Count);
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if ((item.ItemType & OlapStructureMode.Dimension) != 0 && !item.IsFolder)
					{
						result.Add(item.Dimension);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected set objects.
		/// </summary>
		public List<Torvodex.Olap.ObjectModel.ISet> SelectedSets
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<Torvodex.Olap.ObjectModel.ISet> result = new List<Torvodex.Olap.ObjectModel.ISet>(_selectedItems.Count);
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if (item.ItemType == OlapStructureMode.NamedSet && !item.IsFolder)
					{
						result.Add(item.Set);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected hierarchy objects.
		/// </summary>
		public List<IHierarchy> SelectedHierarchies
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<IHierarchy> result = new List<IHierarchy>(_selectedItems.Count);
				// Unlike dimensions, sets and lists, folders are not filtered out here. Only the
				// Hierarchy flag decides.
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if ((item.ItemType & OlapStructureMode.Hierarchy) != 0)
					{
						result.Add(item.Hierarchy);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected level objects.
		/// </summary>
		public List<Torvodex.Olap.ObjectModel.ILevel> SelectedLevels
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<Torvodex.Olap.ObjectModel.ILevel> result = new List<Torvodex.Olap.ObjectModel.ILevel>(_selectedItems.Count);
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if (item.ItemType == OlapStructureMode.Level)
					{
						result.Add(item.Level);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the list of selected list objects.
		/// </summary>
		public List<IList> SelectedLists
		{
			get
			{
				if (_selectedItems == null)
				{
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}
				List<IList> result = new List<IList>(_selectedItems.Count);
				foreach (OlapBrowserDocumentBase.IItem item in _selectedItems)
				{
					if ((item.ItemType & OlapStructureMode.List) != 0 && !item.IsFolder)
					{
						result.Add(item.List);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Creates new instance of OlapBrowserBase class with specified settings.
		/// </summary>
		/// <param name="allowVisualSelect">Determines whether visual selection should be allowed.</param>
		/// <param name="allowCheckboxes">Determines whether checkbox selection should be allowed.</param>
		public OlapBrowserBase(bool allowVisualSelect, bool allowCheckboxes)
		{
			_appConnection = null;

			// Every property and method dereferences _document, so it must exist before any of
			// them is used.
			_document = new OlapBrowserDocument(allowVisualSelect, allowCheckboxes);
		}

		/// <summary>
		/// Selects database alias object if exists.
		/// </summary>
		/// <param name="alias">Database alias object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IDatabaseAlias alias)
		{
			ITreeNode tn = _document.FindNode(alias);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects cube object if exists.
		/// </summary>
		/// <param name="cube">Cube object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(ICube cube)
		{
			ITreeNode tn = _document.FindNode(cube);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects dimension object if exists.
		/// </summary>
		/// <param name="dimension">Dimension object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IDimension dimension)
		{
			ITreeNode tn = _document.FindNode(dimension);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects hierarchy object if exists.
		/// </summary>
		/// <param name="hierarchy">Hierarchy object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IHierarchy hierarchy)
		{
			ITreeNode tn = _document.FindNode(hierarchy);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects export service group object if exists.
		/// </summary>
		/// <param name="exportServiceGroup">Export service group object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IExportServiceGroup exportServiceGroup)
		{
			ITreeNode tn = _document.FindNode(exportServiceGroup);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects export service object if exists.
		/// </summary>
		/// <param name="exportService">Export service object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IExportService exportService)
		{
			ITreeNode tn = _document.FindNode(exportService);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects level object if exists.
		/// </summary>
		/// <param name="level">Level object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(Torvodex.Olap.ObjectModel.ILevel level)
		{
			ITreeNode tn = _document.FindNode(level);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects set corresponding to specified dimension object if dimension contains this set.
		/// </summary>
		/// <param name="dimension">Dimension object for set selection.</param>
		/// <param name="set">Set object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IDimension dimension, Torvodex.Olap.ObjectModel.ISet set)
		{
			ITreeNode tn = _document.FindNode(dimension, set);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects set object if exists.
		/// </summary>
		/// <param name="set">Set object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(Torvodex.Olap.ObjectModel.ISet set)
		{
			ITreeNode tn = _document.FindNode(set);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects list object if exists.
		/// </summary>
		/// <param name="list">List object to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectItem(IList list)
		{
			// Variable lists skip the connection check and go straight to the tree search.
			if (!list.IsVariable)
			{
				// Resolve the list database alias. If it is not connected - return false.
				IDatabaseAlias alias = null;
				// The flags are tested in order OLAP, relational, SQL command. When several are
				// set, the first match decides which interface the list is cast to.
				if ((list.Type & ListType.Olap) == ListType.Olap)
				{
					alias = (list as IOlapList).Alias;
				}
				else if ((list.Type & ListType.Relational) == ListType.Relational)
				{
					alias = (list as IRelationalList).Alias;
				}
				else if ((list.Type & ListType.DataLink) == ListType.DataLink)
				{
					alias = (list as IDataLinkList).Alias;
				}
				// A list with no resolved alias is still searched for. Only a known but
				// disconnected alias stops the search and returns false.
				if (alias != null && !alias.Connected)
				{
					return false;
				}
			}

			// The node may be absent when its branch is not loaded or the object is not in the
			// tree. That returns false and selects nothing.
			ITreeNode tn = _document.FindNode(list);
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects local list root object if exists.
		/// </summary>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectLocalListItem()
		{
			ITreeNode tn = _document.FindLocalListNode();
			if (tn == null)
			{
				return false;
			}
			SelectNode(tn);
			return true;
		}

		/// <summary>
		/// Selects first object of specified type if exists.
		/// </summary>
		/// <param name="itemTypes">Type of objects to select.</param>
		/// <returns>True if object exists and selected and otherwise false.</returns>
		public bool SelectFirstItem(OlapStructureMode itemTypes)
		{
			// itemTypes is passed through unchanged, so which node counts as "first" for a
			// combined flag value is up to the document.
			ITreeNode tn = _document.FindFirstNode(itemTypes);
			if (tn != null)
			{
				SelectNode(tn);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Deselects all selected (and checked) objects.
		/// </summary>
		public void DeselectAllItems()
		{
			// Clears ticks as well as highlights. The cached lists are reset only if the document
			// raises a selection change.
			_document.DeselectAll();
		}

		/// <summary>
		/// Reloads browser control structure.
		/// </summary>
		public virtual void Reload()
		{
			// The caches are cleared before the reload so no read can return items from the old
			// tree.
			_activeItem = null;
			_selectedItems = null;

			_document.Reload();
		}

		/// <summary>
		/// Loads nodes for specified parent node.
		/// </summary>
		/// <param name="parentNode">Node to load branch for.</param>
		protected virtual void EnterBranch(ITreeNode parentNode)
		{
			_document.EnterBranch(parentNode);
		}

		/// <summary>
		/// Clears the structure tree.
		/// </summary>
		public virtual void Clear()
		{
			_document.Clear();
		}

		/// <summary>
		/// Selects specified node.
		/// </summary>
		/// <param name="node">Node to select.</param>
		protected virtual void SelectNode(ITreeNode node)
		{
			// The mode decides whether the node is ticked or highlighted. Selecting the same node
			// therefore has different effects in the two modes.
			_document.SelectNode(node, _checkboxSelectionMode);
		}

		/// <summary>
		/// Fires the CheckboxSelectionModeChanged event.
		/// </summary>
		/// <param name="e">Standard event arguments object.</param>
		protected virtual void OnCheckboxSelectionModeChanged(EventArgs e)
		{
			// The cache was filled from checked or selected items for the old mode, so it must be
			// rebuilt from the other source. The active-item cache is dropped too.
			_selectedItems = null;
			_activeItem = null;
			_activeItemSelected = false;

			// Leaving checkbox mode clears everything so ticks from that mode do not remain as
			// selection. Entering it keeps the current selection.
			if (!_checkboxSelectionMode)
			{
				_document.DeselectAll();
			}

			// Handlers run after the cache reset and deselection, so they already see the new
			// mode's state.
			if (CheckboxSelectionModeChanged != null)
			{
				CheckboxSelectionModeChanged(this, e);
			}
		}

		/// <summary>
		/// Fires the ActiveItemChanged event.
		/// </summary>
		/// <param name="e">Standard event arguments object.</param>
		protected virtual void OnActiveItemChanged(EventArgs e)
		{
			// The selected-items cache is kept, because a focus change alone does not alter which
			// items are selected or ticked.
			_activeItem = null;
			_activeItemSelected = false;

			if (ActiveItemChanged != null)
			{
				ActiveItemChanged(this, e);
			}
		}

		/// <summary>
		/// Fires the SelectionChanged event.
		/// </summary>
		/// <param name="e">Standard event arguments object.</param>
		protected virtual void OnSelectionChanged(EventArgs e)
		{
			_selectedItems = null;
			// A selection change can also change the active item or its selected flag, so both
			// caches are dropped before handlers read them.
			if (_activeItem != null)
			{
				_activeItem = null;
				_activeItemSelected = false;
			}

			if (SelectionChanged != null)
			{
				SelectionChanged(this, e);
			}
		}

		/// <summary>
		/// Occurs when the value of the CheckboxSelectionMode property has changed.
		/// </summary>
		public event EventHandler CheckboxSelectionModeChanged = null;

		/// <summary>
		/// Occurs when the object focus has changed.
		/// </summary>
		public event EventHandler ActiveItemChanged = null;

		/// <summary>
		/// Occurs when the value of the selected objects has changed.
		/// </summary>
		public event EventHandler SelectionChanged = null;
	}
}
