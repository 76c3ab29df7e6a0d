/*
 * Shows an OLAP structure as nodes of a list-view tree document and lets callers find, select,
 * check and reload those nodes. The structure includes repositories, database aliases, cubes,
 * dimensions, hierarchies, levels, named sets, lists and export services. The tree is filled
 * lazily: EnterBranch loads a node's children only when it is first opened. Every FindNode and
 * FindFirstNode walk calls EnterBranch, so searching can fill branches as a side effect. Each
 * FindNode overload starts at the root and goes down into the first child for which
 * CompareStructureContext returns a positive value, stopping at a zero-result node whose item type
 * and wrapped object match the target. The selection helpers read and change the tree's selection
 * or checkbox state, and Reload rebuilds the tree from OlapSubSystem and the configured extra
 * items.
 */
using System;
using System.Collections.Generic;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using OlapBrowserDocumentItem = EltaNor.Controls.OlapBrowserDocumentBase.IItem;

namespace EltaNor.Controls {
    /// <summary>
    /// Keeps the visual-select flag itself and passes the checkbox flag to the base class; all item
    /// data comes from the OlapBrowserDocumentItem objects stored in each node's UserData, and the
    /// searches skip nodes whose UserData is not such an item.
    /// </summary>
    public class OlapBrowserDocument : OlapBrowserDocumentBase {
        /// <summary>
        /// Backing store for AllowVisualSelect; the constructor sets it, and the overridden setter
        /// lets the base class or a subclass change it later.
        /// </summary>
        private bool _allowVisualSelect;
        protected override bool AllowVisualSelect { get { return _allowVisualSelect; } set { _allowVisualSelect = value; } }

        public OlapBrowserDocument(bool allowVisualSelect, bool allowCheckboxes)
            : base(allowCheckboxes) {
            // Only the visual-select flag is kept here; allowCheckboxes goes to the base
            // constructor, which runs before this line.
            _allowVisualSelect = allowVisualSelect;
        }

        #region Find Node

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="alias">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IDatabaseAlias alias) {
            if (alias == null)
                return null;
            // Walks one level at a time from the root: a child with a positive
            // CompareStructureContext result becomes the next parent, a zero result with a
            // matching alias ends the search, and a negative result moves on to the next sibling.
            // Only the first positive child on a level is followed and there is no backtracking,
            // so if the target is not under that child the method returns null.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    // Clearing lastNode before entering the branch makes a branch that cannot be
                    // opened, or a level with no match, end the loop with null instead of
                    // returning the intermediate node.
                    lastNode = null;
                    // EnterBranch loads the children on the first visit, so the GetChilds call
                    // below sees the lazily filled level; it returns false for nodes that are not
                    // parents and for aliases with none of the ConnectedAlias bits.
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    // Nodes without an item, or whose item type is None, carry no structure and
                    // are never compared.
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    // Example: the root has children R and A, R gives a negative result and A a
                    // positive one, so the walk enters A. A's child C gives zero, has an alias
                    // type and holds the alias, so C is returned.
                    int ret = CompareStructureContext(item, alias);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    // The Alias test is a bit test, so any item type that shares a bit with Alias
                    // qualifies, not just one exact value, as long as its DatabaseAlias compares
                    // equal with ==.
                    if (ret == 0 && (item.ItemType & OlapStructureMode.Alias) != 0 && item.DatabaseAlias == alias) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="cube">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(ICube cube) {
            if (cube == null)
                return null;
            // Uses the same single-path walk as the alias overload, but the final match here needs
            // ItemType to equal Cube exactly instead of sharing a bit with it.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, cube);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && item.ItemType == OlapStructureMode.Cube && item.Cube == cube) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="dimension">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IDimension dimension) {
            if (dimension == null)
                return null;
            // Uses the same single-path walk as the alias overload; the final match accepts any
            // item type that shares a bit with Dimension and wraps the same dimension.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, dimension);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && (item.ItemType & OlapStructureMode.Dimension) != 0 && item.Dimension == dimension) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }


        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="hierarchy">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IHierarchy hierarchy) {
            if (hierarchy == null)
                return null;
            // Uses the same single-path walk as the alias overload; the final match accepts any
            // item type that shares a bit with Hierarchy and wraps the same hierarchy.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null)
                        continue;
                    int ret = CompareStructureContext(item, hierarchy);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && (item.ItemType & OlapStructureMode.Hierarchy) != 0 && item.Hierarchy == hierarchy) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="level">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(ILevel level) {
            if (level == null)
                return null;
            // Uses the same single-path walk as the alias overload; the final match needs ItemType
            // to equal Level exactly and the item to wrap the same level.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, level);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && item.ItemType == OlapStructureMode.Level && item.Level == level) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="dimension">Specific dimension to limit the search scope</param>
        /// <param name="set">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IDimension dimension, ISet set) {
            if (dimension == null || set == null)
                return null;
            // This loop uses lastNode itself as the signal to go down a level, and it passes the
            // dimension into CompareStructureContext, so the path taken depends on both objects. A
            // level with neither a positive nor a matching child sets parentNode to null, and the
            // method returns null.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            while (parentNode != null) {
                if (lastNode != null) {
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                bool nextParentCheck = false;
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    // The dimension is passed as an extra argument here, so the comparison can
                    // differ from the set-only overload, which takes no dimension.
                    int ret = CompareStructureContext(item, set, dimension);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && item.ItemType == OlapStructureMode.NamedSet && item.Set == set) {
                        lastNode = node;
                        break;
                    }
                }
                // A match also leaves nextParentCheck false, so parentNode becomes null and the
                // loop exits with lastNode still holding the matching node.
                if (!nextParentCheck)
                    parentNode = null;
            }
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="set">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(ISet set) {
            if (set == null)
                return null;

            // Unlike the other overloads, this one backtracks. Each enumerator that is left when
            // going down a level is pushed here, so when a branch yields nothing the parent's
            // enumerator is popped and the scan goes on with the sibling after the branch node.
            // The capacity of 8 is only the starting size; the stack grows with depth.
            Stack<System.Collections.IEnumerator> iteratorStack = new Stack<System.Collections.IEnumerator>(8);
            System.Collections.IEnumerator current = ListViewDocument.RootNode.GetChilds(false).GetEnumerator();
            ITreeNode lastNode = null;

            // The loop runs while a level is being scanned, or while nothing has been found and
            // the stack may still hold a parent level. It ends with lastNode set only by a
            // zero-result NamedSet match, because a positive result is used up on the next pass.
            while (current != null || lastNode == null) {
                if (lastNode != null) {
                    // A branch that cannot be opened is passed over, and the scan goes on with the
                    // remaining siblings on the same level.
                    if (EnterBranch(lastNode)) {
                        if (current != null)
                            iteratorStack.Push(current);
                        // Children are enumerated only after EnterBranch succeeds, so lazily
                        // loaded levels are visible to the scan.
                        current = lastNode.GetChilds(false).GetEnumerator();
                    }
                    lastNode = null;
                }
                else if (current == null) {
                    // The current level is used up without a result: scanning resumes in the
                    // parent level where it stopped, or the method gives up with null once the
                    // root level is used up.
                    if (iteratorStack.Count > 0)
                        current = iteratorStack.Pop();
                    else
                        break;
                }
                bool nextParentCheck = false;
                // Example: the root has children A and B, both positive, and S sits under B. A is
                // entered and scanned to its end with no hit, the root enumerator is popped and
                // moves on to B, B is entered, and S, with a zero result and the same set, is
                // returned.
                while (current.MoveNext()) {
                    ITreeNode node = (ITreeNode)current.Current;
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, set);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && item.ItemType == OlapStructureMode.NamedSet && item.Set == set) {
                        lastNode = node;
                        break;
                    }
                }
                // After a match, current is cleared, which together with a non-null lastNode ends
                // the outer loop; after a full scan with no hit it is cleared so the next pass
                // pops the stack.
                if (!nextParentCheck)
                    current = null;
            }
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="group">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IExportServiceGroup group) {
            if (group == null)
                return null;
            // Uses the same single-path walk as the alias overload; the final match needs ItemType
            // to equal ExportServiceGroup and the same group object.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, group);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && item.ItemType == OlapStructureMode.ExportServiceGroup && item.ExportServiceGroup == group) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="service">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IExportService service) {
            if (service == null)
                return null;
            // Uses the same single-path walk as the alias overload; the final match needs ItemType
            // to equal ExportService and the same service object.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, service);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && item.ItemType == OlapStructureMode.ExportService && item.ExportService == service) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the specified object
        /// </summary>
        /// <param name="list">Object being searched</param>
        /// <returns>The node containing the specified object</returns>
        public ITreeNode FindNode(IList list) {
            if (list == null)
                return null;
            // Uses the same single-path walk as the alias overload; the final match accepts any
            // item type that shares a bit with List and wraps the same list.
            ITreeNode parentNode = ListViewDocument.RootNode;
            ITreeNode lastNode = null;
            bool nextParentCheck = false;
            do {
                if (nextParentCheck) {
                    nextParentCheck = false;
                    parentNode = lastNode;
                    lastNode = null;
                    if (!EnterBranch(parentNode))
                        break;
                }
                foreach (ITreeNode node in parentNode.GetChilds(false)) {
                    OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                    if (item == null || item.ItemType == OlapStructureMode.None)
                        continue;
                    int ret = CompareStructureContext(item, list);
                    if (ret > 0) {
                        nextParentCheck = true;
                        lastNode = node;
                        break;
                    }
                    if (ret == 0 && (item.ItemType & OlapStructureMode.List) != 0 && item.List == list) {
                        lastNode = node;
                        break;
                    }
                }
            } while (nextParentCheck);
            return lastNode;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object containing the <see cref="OlapBrowserExtraItems.LocalList"/> item
        /// </summary>
        /// <returns>The node containing the local lists item</returns>
        public ITreeNode FindLocalListNode() {
            // Only the direct children of the root are examined, and EnterBranch is never called.
            // The first child whose extra item type is LocalList is returned, or null when there
            // is none.
            ITreeNode node = null;
            foreach (ITreeNode child in ListViewDocument.RootNode) {
                OlapBrowserDocumentItem item = child.UserData as OlapBrowserDocumentItem;
                if (item != null && item.ExtraItemType != OlapBrowserExtraItems.None && item.ExtraItemType == OlapBrowserExtraItems.LocalList) {
                    node = child;
                    break;
                }
            }
            return node;
        }

        /// <summary>
        /// Depth-first, pre-order search: a node whose item type shares any bit with itemTypes is
        /// returned before its children are looked at, so an ancestor wins over its descendants. A
        /// node without an item, or of type None, ends the search in that subtree.
        /// </summary>
        protected ITreeNode FindFirstNode(OlapStructureMode itemTypes, ITreeNode parentNode) {
            OlapBrowserDocumentItem item = parentNode.UserData as OlapBrowserDocumentItem;
            if (item == null || item.ItemType == OlapStructureMode.None)
                return null;
            if ((item.ItemType & itemTypes) != 0)
                return parentNode;

            // Opening the branch loads its children if they are not loaded yet, so a search for a
            // type that is absent expands every openable branch it reaches. A branch that cannot
            // be opened, or that has no children, yields null.
            if (!EnterBranch(parentNode) || parentNode.ChildCount == 0)
                return null;
            ITreeNode result = null;
            foreach (ITreeNode childNode in parentNode.GetChilds(false)) {
                result = FindFirstNode(itemTypes, childNode);
                if (result != null)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the <see cref="ITreeNode"/> object corresponding to the specified structure
        /// </summary>
        /// <param name="itemTypes">The structure to be searched for</param>
        /// <returns>The found structure or null</returns>
        public ITreeNode FindFirstNode(OlapStructureMode itemTypes) {
            // The root children are tried in order and the first subtree that yields a node wins;
            // the root itself is never tested. Example: with root children A, whose subtree has no
            // match, and B, whose type matches, A is fully searched first and then B is returned.
            ITreeNode rootNode = ListViewDocument.RootNode;
            if (rootNode.ChildCount == 0)
                return null;
            ITreeNode result = null;
            foreach (ITreeNode childNode in rootNode.GetChilds(false)) {
                result = FindFirstNode(itemTypes, childNode);
                if (result != null)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the node from the tree that represents the specified type
        /// </summary>
        public ITreeNode FindExtraItemNode(OlapBrowserExtraItems input) {
            // Only top-level nodes are checked, and ExtraItemType must be exactly equal; passing
            // None returns the first top-level item whose extra type is None.
            foreach (ITreeNode node in ListViewDocument.RootNode.GetChilds(false)) {
                OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                if (item == null)
                    continue;
                if (item.ExtraItemType == input)
                    return node;
            }
            return null;
        }

        #endregion

        #region Selection Operations

        /// <summary>
        /// Returns the <see cref="IOlapBrowserItem"/> that is found in the selection
        /// </summary>
        /// <param name="checkboxSelectionMode">True if the selection is based on checked items, false if it searches selected items</param>
        /// <param name="itemSelected">True if the <see cref="IOlapBrowserItem"/> was found and selected/checked, false otherwise</param>
        /// <returns>The active <see cref="IOlapBrowserItem"/> or null</returns>
        public OlapBrowserDocumentItem GetActiveItem(bool checkboxSelectionMode, out bool itemSelected) {
            // Only the selection's active node is considered. In checkbox mode it counts as
            // selected only when it has a checkbox in the Checked state; otherwise an active node
            // is enough, so itemSelected can be true while the returned item is null.
            ITreeNode activeNode = ListViewDocument.GetSelection().ActiveNode;
            OlapBrowserDocumentItem item = null;
            if (activeNode != null) {
                item = activeNode.UserData as OlapBrowserDocumentItem;
                itemSelected = checkboxSelectionMode ? activeNode.HasCheckBox && activeNode.CheckState == CheckboxState.Checked : true;
            }
            else
                itemSelected = false;
            return item;
        }

        /// <summary>
        /// Returns a list of selected items
        /// </summary>
        /// <returns>A list containing found items</returns>
        public List<OlapBrowserDocumentItem> GetSelectedItems() {
            ITreeNodeCollection nodeSelection = ListViewDocument.GetSelection();
            // The capacity is the selection count; nodes whose UserData is not an item are left
            // out, so the list can be shorter than the selection.
            List<OlapBrowserDocumentItem> result = new List<OlapBrowserDocumentItem>(nodeSelection.Count);
            foreach (ITreeNode node in nodeSelection) {
                OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                if (item != null)
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Returns a list of checked items
        /// </summary>
        /// <returns>A list containing found items</returns>
        public List<OlapBrowserDocumentItem> GetCheckedItems() {
            ITreeNodeCollection nodeCollection = ListViewDocument.GetCheckedNodes();
            // As with the selection, nodes whose UserData is not an item are left out, so the
            // result can hold fewer entries than there are checked nodes.
            List<OlapBrowserDocumentItem> result = new List<OlapBrowserDocumentItem>(nodeCollection.Count);
            foreach (ITreeNode node in nodeCollection) {
                OlapBrowserDocumentItem item = node.UserData as OlapBrowserDocumentItem;
                if (item != null)
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Selects or checks the specified node
        /// </summary>
        /// <param name="node">The node that should be selected</param>
        /// <param name="check">True if it should be checked, false if it should be selected</param>
        public void SelectNode(ITreeNode node, bool check) {
            // In check mode the node gets a checkbox, is checked, and has its checkbox disabled
            // whenever ReadOnlySelect is set; the tree selection is left as it is. In the other
            // mode the node is selected through the document by its ID.
            if (check) {
                node.HasCheckBox = true;
                node.CheckState = CheckboxState.Checked;
                node.CheckBoxDisabled = ReadOnlySelect;
            }
            else
                ListViewDocument.SelectNode(node.ID);

            // OpenToRoot is called in both modes; only selection mode follows it with
            // EnsureSelectionVisible.
            node.OpenToRoot(true, false);
            if (!check)
                ListViewDocument.EnsureSelectionVisible();
        }

        public void DeselectAll() {
            // Clears Selected on each node in the current selection; checkbox states are not
            // touched.
            foreach (ITreeNode node in ListViewDocument.GetSelection())
                node.Selected = false;
        }

        #endregion

        #region Tree Node Operations

        public virtual void Reload() {
            // The whole tree is emptied first, so every branch loaded before must be loaded again
            // on demand through EnterBranch.
            ListViewDocument.RemoveAll();

            // Extra items go first unless ExtraItemsDisplayedInTheEnd is set; when ExtraItems is
            // None, no extra items are added in either position.
            if (!ExtraItemsDisplayedInTheEnd && ExtraItems != OlapBrowserExtraItems.None)
                LoadExtraItems();

            // Without an OLAP subsystem the method stops here, so leading extra items are already
            // loaded, while extra items meant for the end are not loaded at all.
            if (OlapSubSystem == null)
                return;

            LoadOlapSystem();

            if (ExtraItemsDisplayedInTheEnd && ExtraItems != OlapBrowserExtraItems.None)
                LoadExtraItems();
        }

        public virtual void Clear() {
            // Empties the tree without adding extra items or OLAP nodes; a later Reload fills it
            // again.
            ListViewDocument.RemoveAll();
        }

        /// <summary>
        /// Lazy loader behind every search. It returns false for nodes that are not parents, that
        /// have no item, or whose type is None. Otherwise it loads children only when the node has
        /// none yet, so a later call on a filled branch returns true without reloading.
        /// </summary>
        public virtual bool EnterBranch(ITreeNode parentNode) {
            if (!parentNode.IsParent)
                return false;

            OlapBrowserDocumentItem item = parentNode.UserData as OlapBrowserDocumentItem;
            if (item == null || item.ItemType == OlapStructureMode.None)
                return false;

            bool result = true;
            // Because loading depends on ChildCount being zero, a branch whose loader adds no
            // children is loaded again on every visit.
            if (parentNode.ChildCount == 0) {
                switch (item.ItemType) {
                    case OlapStructureMode.Repository:
                        LoadRepository(parentNode);
                        break;

                    default:
                        // The order of these tests matters because flag values can share bits:
                        // alias types are tested before OLAP database items, and within each group
                        // the first matching test wins.
                        if ((item.ItemType & OlapStructureMode.Alias) != 0) {
                            // An alias with none of the ConnectedAlias bits is the only case here
                            // that reports failure; every other path returns true, even when a
                            // cast fails and nothing is loaded.
                            if ((item.ItemType & OlapStructureMode.ConnectedAlias) == OlapStructureMode.None)
                                result = false;
                            else if ((item.ItemType & OlapStructureMode.OlapAlias) == OlapStructureMode.OlapAlias) {
                                // OLAP and native aliases are both cast to IOlapDatabaseAlias and
                                // loaded the same way.
                                IOlapDatabaseAlias dbAlias = item.DatabaseAlias as IOlapDatabaseAlias;
                                if (dbAlias != null)
                                    LoadOlapDatabaseAlias(dbAlias, parentNode);
                            }
                            else if ((item.ItemType & OlapStructureMode.NativeAlias) == OlapStructureMode.NativeAlias) {
                                IOlapDatabaseAlias dbAlias = item.DatabaseAlias as IOlapDatabaseAlias;
                                if (dbAlias != null)
                                    LoadOlapDatabaseAlias(dbAlias, parentNode);
                            }
                            else if ((item.ItemType & OlapStructureMode.RelationalAlias) == OlapStructureMode.RelationalAlias) {
                                // Relational and data link aliases are loaded as lists instead of
                                // as an OLAP structure.
                                IRelationalDatabaseAlias dbAlias = item.DatabaseAlias as IRelationalDatabaseAlias;
                                if (dbAlias != null)
                                    LoadLists(dbAlias, parentNode);
                            }
                            else if ((item.ItemType & OlapStructureMode.BISAlias) == OlapStructureMode.BISAlias) {
                                IBISDatabaseAlias dbAlias = item.DatabaseAlias as IBISDatabaseAlias;
                                if (dbAlias != null)
                                    LoadBISDatabaseAlias(dbAlias, parentNode);
                            }
                            else if ((item.ItemType & OlapStructureMode.DatalinkAlias) == OlapStructureMode.DatalinkAlias) {
                                IDataLinkDatabaseAlias dbAlias = item.DatabaseAlias as IDataLinkDatabaseAlias;
                                if (dbAlias != null)
                                    LoadLists(dbAlias, parentNode);
                            }
                        }
                        else if ((item.ItemType & OlapStructureMode.OlapDatabaseEx) != 0) {
                            // Within OLAP database items, the Hierarchy bits are tested before
                            // HierarchyFolder and Dimension, so an item that carries several of
                            // these bits loads as a hierarchy. Named sets are loaded only for
                            // folder items, from the Sets of the parent dimension.
                            if ((item.ItemType & OlapStructureMode.Hierarchy) != 0)
                                LoadHierarchy(item.Hierarchy, parentNode);
                            else if ((item.ItemType & OlapStructureMode.HierarchyFolder) == OlapStructureMode.HierarchyFolder) {
                                // A display folder loads its sub-folders first and then its
                                // hierarchies under the same node; both read from the folder
                                // item's HierarchyDisplayFolder.
                                LoadDisplayFolders(item.ParentObject as IDimension, item.HierarchyDisplayFolder.Folders, parentNode);
                                LoadHierarchies(item.HierarchyDisplayFolder.Hierarchies, false, parentNode);
                            }
                            else if ((item.ItemType & OlapStructureMode.Dimension) != 0) {
                                // Measure and UnassignedDimension items use IsFolder to choose
                                // between a folder node, filled from the parent object, and a
                                // single dimension node. The pair of booleans passed to
                                // LoadDimension differs for each of the three dimension kinds.
                                if (item.ItemType == OlapStructureMode.Measure) {
                                    if (item.IsFolder)
                                        LoadMeasures(item.ParentObject as ICube, parentNode);
                                    else
                                        LoadDimension(item.Dimension, parentNode, false, true);
                                }
                                else if (item.ItemType == OlapStructureMode.UnassignedDimension) {
                                    if (item.IsFolder) {
                                        // An unassigned-dimensions folder is filled from the
                                        // object stored as its ParentObject, cast to
                                        // IAleaDatabaseAlias.
                                        IAleaDatabaseAlias olapAlias = item.ParentObject as IAleaDatabaseAlias;
                                        LoadUnassignedDimensions(olapAlias, parentNode);
                                    }
                                    else
                                        LoadDimension(item.Dimension, parentNode, false, false);
                                }
                                else
                                    LoadDimension(item.Dimension, parentNode, true, false);
                            }
                            else if (item.ItemType == OlapStructureMode.Cube)
                                LoadCube(item.Cube, parentNode);
                            else if (item.ItemType == OlapStructureMode.NamedSet && item.IsFolder)
                                LoadNamedSets((item.ParentObject as IDimension).Sets, parentNode);
                        }
                        else if ((item.ItemType & OlapStructureMode.BISDatabase) != 0) {
                            // In BIS databases the ExportServiceGroup test comes before
                            // ExportService, so an item carrying both flag patterns loads as a
                            // group.
                            if ((item.ItemType & OlapStructureMode.ExportServiceGroup) == OlapStructureMode.ExportServiceGroup)
                                LoadExportServiceGroup(item.ExportServiceGroup, parentNode);
                            else if ((item.ItemType & OlapStructureMode.ExportService) == OlapStructureMode.ExportService)
                                LoadExportService(item.ExportService, parentNode);
                        }
                        else if (item.ItemType == OlapStructureMode.CustomHierarchy) {
                            // A custom hierarchy folder lists all StringHierarchies of the
                            // subsystem, while a single custom hierarchy loads its lists. Variable
                            // lists load only for the folder node, from
                            // OlapSubSystem.VariableLists.
                            if (item.IsFolder)
                                LoadCustomHierarchies(OlapSubSystem.StringHierarchies, parentNode);
                            else
                                LoadLists(item.StringHierarchy, parentNode);
                        }
                        else if (item.ItemType == OlapStructureMode.VariableList && item.IsFolder)
                            LoadVariableLists(OlapSubSystem.VariableLists, parentNode);
                        // Item types that match none of the tests above load nothing, yet
                        // EnterBranch still returns true for them.
                        break;
                }
            }
            return result;
        }

        #endregion

    }
}
