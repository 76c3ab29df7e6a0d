/*
 * An abstract control that wraps a ReportBrowserDocument, built in the constructor, and exposes
 * the reporting tree's active item and selection as folders and reports. Each getter fills its
 * cache from the document on first use, from checked items in checkbox mode and from selected
 * items otherwise. The cache is kept until Reload or one of the On...Changed methods clears it, so
 * handlers of the raised events read fresh values. Lookups by folder or report go through FindNode
 * and return false when nothing matches; SelectNode and EnterBranch are virtual hooks that derived
 * controls can override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AlnoLix.Tools;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.Controls.Resources;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using Strings = EltaNor.Controls.Resources.Strings;
using QuaneRaControls;


namespace EltaNor.Controls {
	public abstract class ReportBrowserBase : Control {
		/// <summary>
		/// Setting this also hands the connection's report catalog to the document, and null clears
		/// it.
		/// </summary>
		private IApplicationConnection _appConnection;

		private bool _checkboxSelectionMode;

		private bool _activeItemSelected;
		private ReportBrowserDocumentBase.NodeData _activeItem;
		private List<ReportBrowserDocumentBase.NodeData> _selectedItems;
		private ReportBrowserDocument _document;

		public event EventHandler CheckboxSelectionModeChanged;
		public event EventHandler ActiveItemChanged;
		public event EventHandler SelectionChanged;

		[System.ComponentModel.DefaultValue(null)]
		[System.ComponentModel.Browsable(false)]
		public IApplicationConnection ApplicationConnection {
			get { return _appConnection; }
			set {
				_appConnection = value;
				_document.ReportCatalog = _appConnection == null ? null : _appConnection.ReportCatalog.RealReporting;
			}
		}

		public bool CheckSpecialPermission {
			get { return _document.CheckSpecialPermission; }
			set { _document.CheckSpecialPermission = value; }
		}

		public ReportBrowserDocumentBase Document {
			get { return _document; }
		}

		/// <summary>
		/// The event fires only on a real change; assigning the current value does nothing.
		/// </summary>
		public bool CheckboxSelectionMode {
			get { return _checkboxSelectionMode; }
			set {
				var oldvalue = _checkboxSelectionMode;
				_checkboxSelectionMode = value;
				if (_checkboxSelectionMode != oldvalue) {
					OnCheckboxSelectionModeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The same GetActiveItem call fills _activeItemSelected, so these getters share one cache,
		/// refilled only after it is reset to null.
		/// </summary>
		protected ReportBrowserDocumentBase.NodeData ActiveItem {
			get {
				if (_activeItem == null) {
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				return _activeItem;
			}
		}

		public ReportingStructureMode ActiveItemType {
			get {
				if (_activeItem == null) {
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				// Gives None when the document reports no active item.
				return _activeItem == null ? ReportingStructureMode.None : _activeItem.ItemType;
			}
		}

		public bool IsActiveItemSelected {
			get {
				if (_activeItem == null) {
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				return _activeItemSelected;
			}
		}

		public IFolder ActiveFolder {
			get {
				if (_activeItem == null) {
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				// A flag test: an item whose type lacks the Folder bit yields null rather than a
				// folder.
				if (_activeItem == null || (_activeItem.ItemType & ReportingStructureMode.Folder) == 0)
					return null;
				return _activeItem.Folder;
			}
		}

		public IReportBase ActiveReport {
			get {
				if (_activeItem == null) {
					_activeItem = _document.GetActiveItem(_checkboxSelectionMode, out _activeItemSelected);
				}
				if (_activeItem == null || (_activeItem.ItemType & ReportingStructureMode.Report) == 0)
					return null;
				return _activeItem.Report;
			}
		}

		/// <summary>
		/// Joins the types of all cached items, then masks them with the document's
		/// SelectionStructureMode. For example, with a folder and a report selected and only Folder
		/// allowed, the result is Folder.
		/// </summary>
		public ReportingStructureMode SelectedItemsTypes {
			get {
				if (_selectedItems == null) {
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}

				var tmp = ReportingStructureMode.None;
				foreach (var nodeData in _selectedItems) {
					tmp |= nodeData.ItemType;
				}
				return _document.SelectionStructureMode & tmp;
			}
		}

		public List<IFolder> SelectedFolders {
			get {
				if (_selectedItems == null) {
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}

				var itemMask = _document.SelectionStructureMode & ReportingStructureMode.Folder;
				var resultedFolders = new List<IFolder>(_selectedItems.Count);
				foreach (var nodeData in _selectedItems) {
					// An item is kept only when every bit of its ItemType lies within the mask, so
					// types the document excludes are skipped.
					if ((itemMask & nodeData.ItemType) == nodeData.ItemType)
						resultedFolders.Add(nodeData.Folder);
				}
				return resultedFolders;
			}
		}

		public List<IReportBase> SelectedReports {
			get {
				if (_selectedItems == null) {
					_selectedItems = _checkboxSelectionMode ? _document.GetCheckedItems() : _document.GetSelectedItems();
				}

				var itemMask = _document.SelectionStructureMode & ReportingStructureMode.Report;
				var resultedReports = new List<IReportBase>(_selectedItems.Count);
				foreach (var nodeData in _selectedItems) {
					if ((itemMask & nodeData.ItemType) == nodeData.ItemType)
						resultedReports.Add(nodeData.Report);
				}
				return resultedReports;
			}
		}


		public IListBaseDocument ListViewDocument {
			get {
				return _document.ListViewDocument;
			}
		}

		public ReportBrowserBase(bool allowVisualSelect, bool allowCheckboxes) {
			_document = new ReportBrowserDocument(allowVisualSelect, allowCheckboxes);
		}

		/// <summary>
		/// Enters the branch first, then opens the path from the root down to the node, including
		/// the node itself.
		/// </summary>
		public bool ExpandItem(IFolder folder) {
			ReportingStructureMode mode = ReportingStructureMode.None;
			var node = _document.FindNode(folder, ref mode);
			if (node == null)
				return false;
			EnterBranch(node);
			node.OpenToRoot(true, self: true);
			return true;
		}

		public bool ExpandItem(IFolder folder, bool recursive) {
			ReportingStructureMode mode = ReportingStructureMode.None;
			var node = _document.FindNode(folder, ref mode);
			if (node == null) 
				return false;
			// Recursive expansion goes through the document's ExpandAll instead of entering just
			// the one branch.
			if (recursive) {
				_document.ExpandAll(node);
			} else {
				EnterBranch(node);
				node.OpenToRoot(true, self: true);
			}
			return true;
		}

		public bool SelectItem(IFolder folder) {
			ReportingStructureMode mode = ReportingStructureMode.None;
			var node = _document.FindNode(folder, ref mode);
			if (node == null)
				return false;
			SelectNode(node);
			return true;
		}

		public bool SelectItem(IReportBase report) {
			ReportingStructureMode mode = ReportingStructureMode.None;
			var node = _document.FindNode(report, ref mode);
			if (node == null)
				return false;
			SelectNode(node);
			return true;
		}

		/// <summary>
		/// Does nothing when no node of the given types exists.
		/// </summary>
		public void SelectFirstItem(ReportingStructureMode itemTypes) {
			var node = _document.FindFirstNode(itemTypes);
			if (node != null) {
				SelectNode(node);
			}
		}

		/// <summary>
		/// Walks depth-first through each branch it can enter; in checkbox mode it selects only
		/// children with a checkbox but still descends into every parent. The parent is opened even
		/// when EnterBranch fails.
		/// </summary>
		private void SelectAll(ITreeNode parentNode) {
			if(_document.EnterBranch(parentNode)) {
				foreach (ITreeNode child in parentNode.GetChilds(false)) {
					if (!_checkboxSelectionMode || child.HasCheckBox) {
						SelectNode(child);
					}
					if (child.IsParent) {
						SelectAll(child);
					}
				}
				
			}
			parentNode.OpenToRoot(true, self: true);
		}

		public void SelectAllItems() {
			_document.SelectAllItems(_checkboxSelectionMode);
			OnSelectionChanged(EventArgs.Empty);
		}

		public void DeselectAllItems(){
			_document.DeselectAllItems(_checkboxSelectionMode);
			OnSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Does not raise SelectionChanged itself; callers that need the event raise it, as
		/// SelectAllItems does.
		/// </summary>
		protected virtual void SelectNode(ITreeNode node) {
			_document.SelectNode(node, _checkboxSelectionMode);
		}

		/// <summary>
		/// The caches are cleared before reloading so no getter returns items from the old tree.
		/// </summary>
		public virtual void Reload(bool expandRoot = false){
			_activeItem = null;
			_selectedItems = null;
			_document.Reload(expandRoot);
		}

		protected virtual void EnterBranch(ITreeNode parentNode) {
			_document.EnterBranch(parentNode);
		}

		/// <summary>
		/// Both caches depend on the mode, so they are dropped; leaving checkbox mode also clears
		/// the document's selection.
		/// </summary>
		protected virtual void OnCheckboxSelectionModeChanged(EventArgs e) {
			_selectedItems = null;
			_activeItem = null;
			_activeItemSelected = false;
			if (!_checkboxSelectionMode) {
				_document.DeselectAll();
			}
			if (CheckboxSelectionModeChanged != null) {
				CheckboxSelectionModeChanged(this, e);
			}
		}

		protected virtual void OnActiveItemChanged(EventArgs e) {
			_activeItem = null;
			_activeItemSelected = false;
			if (ActiveItemChanged != null) {
				ActiveItemChanged(this, e);
			}
		}

		/// <summary>
		/// The active item is dropped too, since its selected flag may have changed along with the
		/// selection.
		/// </summary>
		protected virtual void OnSelectionChanged(EventArgs e) {
			_selectedItems = null;
			if (_activeItem != null) {
				_activeItem = null;
				_activeItemSelected = false;
			}
			if (SelectionChanged != null) {
				SelectionChanged(this, e);
			}
		}
	}
}
