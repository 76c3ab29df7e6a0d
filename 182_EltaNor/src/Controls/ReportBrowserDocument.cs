/*
 * Shows report folders and reports as a tree and loads each branch's children only when it is
 * first entered. The Find methods start at the root and compare each child with
 * CompareStructureContext: a positive result means the target lies below that node, so the search
 * loads it with EnterBranch and goes down into it, and zero plus matching item type and the same
 * instance is a hit. The select and check helpers mark nodes through the list view's selection or
 * their checkboxes, then open their ancestors. Reload clears the tree and rebuilds it from
 * ReportCatalog, so the settings must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EltaNor.Controls
{
	using QuaneRaControls;
	using EltaNor.ObjectModel.bridaLor;

	public class ReportBrowserDocument : ReportBrowserDocumentBase
	{
		/// <summary>
		/// Backs the AllowVisualSelect override; the default constructor sets it to true, and the
		/// two-argument Reload can change it.
		/// </summary>
		private bool _allowVisualSelect;
		/// <summary>
		/// When true, Reload leaves the tree empty if the catalog has any SpecialPermission other
		/// than None.
		/// </summary>
		private bool _checkSpecialPermission;

		public ReportBrowserDocument()
			: base(true)
		{
			_allowVisualSelect = true;
		}

		public ReportBrowserDocument(bool allowVisualSelect, bool allowCheckboxes)
			: base(allowCheckboxes)
		{
			_allowVisualSelect = allowVisualSelect;
		}

		protected override bool AllowVisualSelect
		{
			get { return _allowVisualSelect; }
		}

		public bool CheckSpecialPermission
		{
			get { return _checkSpecialPermission; }
			set { _checkSpecialPermission = value; }
		}

		/// <summary>
		/// Reload with changed settings.
		/// </summary>
		public void Reload(bool allowVisualSelect, bool allowCheckboxes)
		{
			// Both settings are stored before the rebuild so that Reload(false) uses them; the
			// root is not expanded afterwards.
			_allowVisualSelect = allowVisualSelect;
			AllowCheckboxes = allowCheckboxes;
			Reload(false);
		}

		#region Find methods

		/// <summary>
		/// Find a report source
		/// </summary>
		public ITreeNode FindNode(IFolder folder, ref ReportingStructureMode itemType)
		{
			if (folder == null)
				return null;

			ITreeNode parent = ListViewDocument.RootNode;
			if (parent == null)
				return null;

			// Gives the path item type a matching node must carry; any other folder type leaves
			// this as None.
			ReportingStructureMode itemTypePath = ReportingStructureMode.None;
			switch (folder.Type)
			{
				case FolderType.Standard:
					itemTypePath = ReportingStructureMode.StandardFolderPath;
					break;
				case FolderType.Style:
					itemTypePath = ReportingStructureMode.StyleFolderPath;
					break;
				case FolderType.Template:
					itemTypePath = ReportingStructureMode.TemplateFolderPath;
					break;
			}

			ITreeNode result = null;
			bool continueParentNode = false;
			// Each pass scans one level. A positive comparison makes that node the parent of the
			// next pass, loading it first; if it cannot be entered the loop breaks with result
			// already reset to null. The loop ends when no child compares positive, leaving either
			// the match or null.
			do
			{
				if (continueParentNode)
				{
					continueParentNode = false;
					parent = result;
					result = null;
					if (!EnterBranch(parent))
						break;
				}

				foreach (ITreeNode node in parent.GetChilds(false))
				{
					NodeData nodeData = (NodeData)node.UserData;
					int compareResult = CompareStructureContext(nodeData, folder);
					if (compareResult > 0)
					{
						continueParentNode = true; // looks at childs
						result = node;
						break;
					}

					// The node must hold the very same folder instance, not an equal one; itemType
					// is written only on a hit and otherwise keeps the caller's value.
					if (compareResult == 0 && (nodeData.ItemType & itemTypePath) != 0 && object.ReferenceEquals(nodeData.Folder, folder))
					{
						result = node;
						itemType = nodeData.ItemType;
						break;
					}
				}
			}
			while (continueParentNode);

			return result;
		}

		/// <summary>
		/// Find a report definition
		/// </summary>
		public ITreeNode FindNode(IReportBase report, ref ReportingStructureMode itemType)
		{
			if (report == null)
				return null;

			ITreeNode parent = ListViewDocument.RootNode;
			if (parent == null)
				return null;

			// itemType is set before searching, so the caller gets it even when no node is found
			// (but not when report or the root is null).
			itemType = ReportBrowserDocumentBase.GetItemType(report);

			ITreeNode result = null;
			bool continueParentNode = false;
			do
			{
				if (continueParentNode)
				{
					continueParentNode = false;
					parent = result;
					result = null;
					if (!EnterBranch(parent))
						break;
				}

				foreach (ITreeNode node in parent.GetChilds(false))
				{
					NodeData nodeData = (NodeData)node.UserData;
					int compareResult = CompareStructureContext(nodeData, report);
					if (compareResult > 0)
					{
						continueParentNode = true; // looks at childs
						result = node;
						break;
					}

					// Unlike the folder search, the item type must be equal, not just share a
					// flag.
					if (compareResult == 0 && nodeData.ItemType == itemType && object.ReferenceEquals(nodeData.Report, report))
					{
						result = node;
						break;
					}
				}
			}
			while (continueParentNode);

			return result;
		}
		/// <summary>
		/// First checks the direct children in order, then goes depth-first into each child whose
		/// possible child types overlap itemTypes, loading branches as it goes; parentNode must not
		/// be null.
		/// </summary>
		public ITreeNode FindFirstNode(ITreeNode parentNode, ReportingStructureMode itemTypes)
		{
			// first direct childs
			ITreeNode result = null;
			INodeCollection childs = parentNode.GetChilds(false);
			foreach (ITreeNode node in childs)
			{
				NodeData nodeData = (NodeData)node.UserData;
				if ((nodeData.ItemType & itemTypes) != 0)
				{
					result = node;
					break;
				}
			}

			// the descandants
			if (result == null)
			{
				foreach (ITreeNode node in childs)
				{
					NodeData nodeData = node.UserData as NodeData;
					if (nodeData != null && (ReportBrowserDocumentBase.GetChildItemTypes(nodeData.ItemType) & itemTypes) != 0 && EnterBranch(node))
					{
						result = FindFirstNode(node, itemTypes);
						if (result != null)
							break;
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Searches the whole tree from the root; returns null when no node has any of the
		/// requested types.
		/// </summary>
		public ITreeNode FindFirstNode(ReportingStructureMode itemTypes)
		{
			return FindFirstNode(ListViewDocument.RootNode, itemTypes);
		}
		#endregion

		#region Expand methods

		/// <summary>
		/// Loads every descendant branch recursively before opening parentNode and its ancestors,
		/// so a deep tree is fully loaded on one call.
		/// </summary>
		public void ExpandAll(ITreeNode parentNode)
		{
			if (EnterBranch(parentNode))
			{
				foreach (ITreeNode node in parentNode.GetChilds(false))
				{
					if (node.IsParent)
						ExpandAll(node);
				}
			}

			parentNode.OpenToRoot(true, true);
		}

		#endregion

		/// <summary>
		/// Gets the user data of the current active node
		/// </summary>
		public NodeData GetActiveItem(bool checkboxSelectionMode, out bool itemSelected)
		{
			ITreeNode node = ListViewDocument.GetSelection().ActiveNode;
			NodeData result = null;
			if (node != null)
			{
				result = node.UserData as NodeData;
				// In checkbox mode only a node with a checkbox in the Checked state counts;
				// otherwise any active node counts, even one whose UserData is not NodeData
				// (result is then null while itemSelected is true).
				itemSelected = checkboxSelectionMode ? node.HasCheckBox && node.CheckState == CheckboxState.Checked : true;
			}
			else
			{
				itemSelected = false;
			}

			return result;
		}

		public List<NodeData> GetSelectedItems()
		{
			ITreeNodeCollection nodes = ListViewDocument.GetSelection();
			// Nodes without NodeData are skipped, so the list can hold fewer items than the
			// selection.
			List<NodeData> result = new List<NodeData>(nodes.Count);
			foreach (ITreeNode node in nodes)
			{
				NodeData nodeData = node.UserData as NodeData;
				if (nodeData != null)
					result.Add(nodeData);
			}

			return result;
		}

		public List<NodeData> GetCheckedItems()
		{
			ITreeNodeCollection nodes = ListViewDocument.GetCheckedNodes();
			List<NodeData> result = new List<NodeData>(nodes.Count);
			foreach (ITreeNode node in nodes)
			{
				NodeData nodeData = node.UserData as NodeData;
				if (nodeData != null)
					result.Add(nodeData);
			}

			return result;
		}

		#region Select / Deselect methods

		/// <summary>
		/// Select all in a branch
		/// </summary>
		private void SelectAll(ITreeNode parentNode, bool check)
		{
			if (EnterBranch(parentNode))
			{
				foreach (ITreeNode node in parentNode.GetChilds(false))
				{
					// When checking, only nodes that already show a checkbox are checked; when
					// selecting, every node is selected. Recursion into children happens either
					// way.
					if (!check || node.HasCheckBox)
						SelectNode(node, check);
					if (node.IsParent)
						SelectAll(node, check);
				}
			}

			parentNode.OpenToRoot(true, true);
		}

		/// <summary>
		/// Select all items
		/// </summary>
		public void SelectAllItems(bool check)
		{
			// Visits the root's direct children, then SelectAll loads and walks each of their
			// branches.
			foreach (ITreeNode node in ListViewDocument.RootNode)
			{
				if (!check || node.HasCheckBox)
					SelectNode(node, check);
				SelectAll(node, check);
			}
		}

		/// <summary>
		/// Deselect all items
		/// </summary>
		public void DeselectAllItems(bool check)
		{
			// check picks what is cleared: checkbox states or the list-view selection.
			if (check)
			{
				foreach (ITreeNode node in ListViewDocument.GetCheckedNodes())
				{
					node.CheckState = CheckboxState.Unchecked;
				}
			}
			else
			{
				foreach (ITreeNode node in ListViewDocument.GetSelection())
				{
					node.Selected = false;
				}
			}
		}

		/// <summary>
		/// Select/Check a node and ensure its visibility
		/// </summary>
		public void SelectNode(ITreeNode node, bool check)
		{
			if (check)
			{
				// A checkbox is added if needed, and ReadOnlySelect decides whether the user may
				// change it.
				node.HasCheckBox = true;
				node.CheckState = CheckboxState.Checked;
				node.CheckBoxDisabled = ReadOnlySelect;
			}
			else
			{
				ListViewDocument.SelectNode(node.ID);
			}

			node.OpenToRoot(true, false);

			// Only selection scrolls into view; checking a node just opens its ancestors.
			if (!check)
				ListViewDocument.EnsureSelectionVisible();
		}

		/// <summary>
		/// Deselect all nodes
		/// </summary>
		public void DeselectAll()
		{
			// Does the same as DeselectAllItems(false).
			ITreeNodeCollection nodes = ListViewDocument.GetSelection();
			foreach (ITreeNode node in nodes)
			{
				node.Selected = false;
			}
		}
		#endregion

		#region Load methods

		public virtual void Reload(bool expandRoot = false)
		{
			// erase all nodes
			ListViewDocument.RemoveAll();

			// Without a catalog the tree stays empty.
			if (ReportCatalog == null)
				return;

			// do the actual load and add nodes
			if (_checkSpecialPermission && ReportCatalog.SpecialPermission != SpecialPermission.None)
				return;

			LoadReportingSystem(ListViewDocument.RootNode);

			// Only the first top-level node is opened.
			if (expandRoot && ListViewDocument.RootNode.ChildCount > 0)
				ListViewDocument.RootNode[0].Opened = true;
		}

		/// <summary>
		/// Expands the node
		/// </summary>
		public virtual bool EnterBranch(ITreeNode parentNode)
		{
			// Leaf nodes and nodes without NodeData cannot be entered, and callers such as
			// FindNode then stop.
			if (!parentNode.IsParent)
				return false;

			NodeData nodeData = parentNode.UserData as NodeData;
			if (nodeData == null)
				return false;

			// Children load only while the node has none, so a branch whose load added nothing is
			// loaded again on the next call, and an already loaded branch is not refreshed.
			if (parentNode.ChildCount == 0)
			{
				// not entered yet
				if (nodeData.ItemType == ReportingStructureMode.StandardFolder || nodeData.ItemType == ReportingStructureMode.StandardFolderPath)
				{
					LoadStandardFolder(nodeData.Folder, parentNode);
				}
				else if (nodeData.ItemType == ReportingStructureMode.StyleFolder || nodeData.ItemType == ReportingStructureMode.StyleFolderPath)
				{
					LoadStyleFolder(nodeData.Folder, parentNode);
				}
				else if (nodeData.ItemType == ReportingStructureMode.TemplateFolder || nodeData.ItemType == ReportingStructureMode.TemplateFolderPath)
				{
					LoadTemplateFolder(nodeData.Folder, parentNode);
				}
				else if (nodeData.ItemType == ReportingStructureMode.ReportCatalog)
				{
					// The catalog node loads the catalog's top-level folders; for any other item
					// type nothing is loaded, but the method still returns true.
					LoadFolders(ReportCatalog.Folders, parentNode);
				}
			}

			return true;
		}
		#endregion
	}
}
