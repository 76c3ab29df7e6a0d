using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuaneRaControls.Common;

namespace QuaneRaControls
{
    /// <summary>
    /// Represents a basic implementation of a node for hierarchical lists
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("ID:{ID}")]
    internal abstract class Node : INode, IComparable
    {
        #region Private Members

        private readonly INodeContainer _container;
        private readonly List<Node> _children;
        private Node _parent; // Stores the parent node.
        private Node _previous; // Stores the previous node in a list.
        private Node _next; // Stores the next node in a list.
        private int _id; // User defined ID of the node.
        private int _level; // Stores the level in hierarchy of the node.
        private NodeStateBits _flags;
        private bool _sortNeeded; // Indicates that child nodes need to be sorted before next repaint.
        private int _indexSort; // Variable is used temporarily. Must be set to 0 to be useful.
        private int _indexOffset; // Variable is used temporarily. Must be set to 0 to be useful.

        #endregion
        #region Constructors

        /// <summary>
        /// Creates new instance of Node.
        /// It is useful for creating the root node
        /// </summary>
        internal Node()
        {
            // The root keeps ID and level -1; the rest of the code uses level -1 to recognise the
            // root.
            _id = -1;
            _level = -1;
            _children = new List<Node>(0);
        }

        /// <summary>
        /// Used for creating a new node with auto generated id
        /// </summary>
        protected Node(INodeContainer container, Node parent)
        {
            _container = container;
            _parent = parent;
            _previous = null;
            _next = null;
            _children = new List<Node>(0);
            _id = -1;
            _level = -1;
            _flags = 0;
            _sortNeeded = false;
            _indexSort = -1;
            _indexOffset = 0;
        }

        /// <summary>
        /// Used for creating a new instance of node
        /// </summary>
        protected Node(INodeContainer container, Node parent, int id)
        {
            _container = container;
            _parent = parent;
            _id = id;
            _previous = null;
            _next = null;
            _children = new List<Node>(0);
            _level = -1;
            _flags = 0;
            _sortNeeded = false;
            _indexSort = -1;
            _indexOffset = 0;
        }

        #endregion
        #region Public Interface

        /// <summary>
        /// The node has children
        /// 
        /// With <see cref="M:IsAutoParent"/>=true the visibility of the child nodes is checked and the property returns true in case of at least one child node is visible
        /// </summary>
        public virtual bool IsParent
        {
            get
            {
                // An auto parent checks its loaded children each call and counts as a parent only
                // while at least one of them is visible.
                return GetFlag(NodeStateBits.bitParentAuto)
                           ? _children.Any(child => child.Visible)
                           : GetFlag(NodeStateBits.bitParent);
            }
            set
            {
                // An explicit value switches off auto detection, so later child visibility changes
                // no longer affect IsParent.
                SetFlag(NodeStateBits.bitParentAuto, false);
                SetFlag(NodeStateBits.bitParent, value);
                _container.Dirty = true;
            }
        }

        /// <summary>
        /// The node has to auto-detect whether it has a parent(a non-visible node) or not
        /// 
        /// The is typically set when full tree is built before validation/filtering of nodes.
        /// </summary>
        public bool IsAutoParent
        {
            get
            {
                return GetFlag(NodeStateBits.bitParentAuto);
            }
            set
            {
                if (IsAutoParent != value)
                {
                    SetFlag(NodeStateBits.bitParentAuto, value);
                }
            }
        }

        /// <summary>
        /// Indicates whether the node is visible or should be hidden during the current render
        /// </summary>
        public virtual bool Visible
        {
            get
            {
                return GetFlag(NodeStateBits.bitVisible);
            }
            set
            {
                if (GetFlag(NodeStateBits.bitVisible) == value)
                {
                    return;
                }

                _container.Dirty = true;

                // When there is a closed parent node the node state will be corrected after the Collapse/Expand operation
                if (IsAnyParentClosed())
                {
                    SetFlag(NodeStateBits.bitVisible, value);
                    return;
                }

                // With hidden ancestors and children of hidden nodes not shown, the node itself
                // adds no row, but its children may still be counted below.
                var nodeValue = _container.ShowChildrensOfInvisibleNode == false && IsAnyParentHidden()
                                    ? 0
                                    : 1; // One for the node itself
                // The flag is set before counting and cleared after it, because GetChildCount
                // returns 0 for a node whose own visible bit is off; the children are therefore
                // counted in both directions. Example: hiding an open node with 3 visible children
                // reports -4.
                if (value) SetFlag(NodeStateBits.bitVisible, true);
                // Children add rows only when this node is open; when children of invisible nodes
                // are shown, they already have rows regardless of this node's flag.
                if (Opened && !_container.ShowChildrensOfInvisibleNode)
                {
                    nodeValue += GetChildCount(true, true, true);
                }
                if (!value) SetFlag(NodeStateBits.bitVisible, false);
                // The delta is positive on show and negative on hide, so the container's visible
                // count can be adjusted without a full recount.
                _container.VisibilityChanged((value ? 1 : -1) * nodeValue);
            }
        }

        /// <summary>
        /// Indicates whether the node is expanded or collapsed
        /// </summary>
        public virtual bool Opened
        {
            get
            {
                return GetFlag(NodeStateBits.bitOpen);
            }
            set
            {
                if (GetFlag(NodeStateBits.bitOpen) != value)
                {
                    SetFlag(NodeStateBits.bitOpen, value);
                    _container.Dirty = true;
                }
            }
        }

        /// <summary>
        /// - select the node, if 'value' is true;
        /// 
        /// - deselect the node, if 'value' is false;
        /// </summary>
        public virtual bool Selected
        {
            get
            {
                return GetFlag(NodeStateBits.bitSelect);
            }
            set
            {
                // A disabled node ignores attempts to select it, but it can always be deselected.
                if (GetFlag(NodeStateBits.bitDisabled) && value)
                    return;

                SetFlag(NodeStateBits.bitSelect, value);
                _container.Dirty = true;
            }
        }

        /// <summary>
        /// - mark the node as active, if 'value' is true;
        ///  
        /// - mark the node as non-active, if 'value' is false;
        /// </summary>
        public virtual bool Active
        {
            get
            {
                return GetFlag(NodeStateBits.bitActive);
            }
            set
            {
                if (GetFlag(NodeStateBits.bitDisabled) && value)
                    return;

                SetFlag(NodeStateBits.bitActive, value);
                _container.Dirty = true;
            }
        }

        /// <summary>
        /// - mark the node as disabled, if 'value' is true;
        /// 
        /// - mark the node as enabled, if 'value' is false;
        /// 
        /// (!)Changes the "Selected" and "Active" flags to false
        /// </summary>
        public virtual bool Disabled
        {
            get
            {
                return GetFlag(NodeStateBits.bitDisabled);
            }
            set
            {
                // Disabling also clears selection and active state; re-enabling does not restore
                // them.
                if (value)
                {
                    SetFlag(NodeStateBits.bitSelect, false);
                    SetFlag(NodeStateBits.bitActive, false);
                }
                SetFlag(NodeStateBits.bitDisabled, value);
                _container.Dirty = true;
            }
        }

        /// <summary>
        /// Indicates whether the node is read-only
        /// 
        /// By the default set to false
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                return GetFlag(NodeStateBits.bitReadOnly);
            }
            set
            {
                SetFlag(NodeStateBits.bitReadOnly, value);
            }
        }

        /// <summary>
        /// Indicates whether the node can be selected and marked as active
        /// 
        /// It's useful for separator nodes
        /// </summary>
        public virtual bool IsSelectable
        {
            get
            {
                return GetFlag(NodeStateBits.bitSelectable);
            }
            set
            {
                SetFlag(NodeStateBits.bitSelectable, value);
            }
        }

        /// <summary>
        /// Returns the parent node of a node
        /// </summary>
        public INode Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Indicates whether a node has any child nodes, regardless their state
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return _children.Count != 0;
            }
        }

        /// <summary>
        /// User defined ID of the node
        /// </summary>
        public virtual int ID
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    // IDs start at 1; zero and negative values are rejected, and -1 stays reserved
                    // for "not yet assigned".
                    if (value < 1) throw new ArgumentOutOfRangeException();
                    // The container is notified before the field changes, so it still sees the old
                    // ID on this node.
                    _container.NodeIDChanged(this, value);
                    _id = value;
                }
            }
        }

        /// <summary>
        /// Indicates the index of a node in its parent node. 
        /// 
        /// The position can be adjusted specifying an index of a node in it's parent
        /// </summary>
        public virtual int Index
        {
            get
            {
                if (_parent == null) return -1;
                return _parent._children.IndexOf(this);
            }
            set
            {
                if (_parent == null)
                {
                    throw new InvalidOperationException();
                }
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // The node carries its whole subtree with it, so the span to unlink runs from this
                // node to its deepest last descendant; the node after that span is what the
                // predecessor must link to.
                var lastChild = GetLastChildNode();
                var prevParentNode = lastChild != null ? lastChild._next : _next;
                // This closes the gap left in the flat display-order list before the node is
                // re-inserted at its new slot.
                if (_previous != null)
                    _previous._next = prevParentNode;
                if (prevParentNode != null)
                    prevParentNode._previous = _previous;

                // Removal happens before the index is applied, so the value counts positions among
                // the remaining siblings.
                _parent._children.Remove(this);

                int index = value;
                // Any index past the end appends, so callers may pass a large value to move the
                // node to the last position.
                if (value >= _parent._children.Count)
                {
                    _parent._children.Add(this);
                    index = _parent._children.Count - 1;
                }
                else
                {
                    _parent._children.Insert(value, this);
                }

                // The new predecessor in display order is the deepest last descendant of the
                // sibling before us, or the parent itself when we become the first child.
                prevParentNode = index > 0 ? _parent._children[index - 1] : _parent;
                if (prevParentNode != _parent && prevParentNode._children.Count > 0)
                    prevParentNode = prevParentNode.GetLastChildNode();

                _previous = prevParentNode;
                // The node that followed the new predecessor must now point back to the end of the
                // moved span, which is the last descendant when there is one, otherwise this node.
                if (prevParentNode._next != null)
                    prevParentNode._next._previous = lastChild ?? this;

                // The forward link out of the span belongs to its last node, so it is set on the
                // deepest descendant when the node has children.
                if (lastChild != null)
                {
                    lastChild._next = prevParentNode._next;
                }
                else
                {
                    _next = prevParentNode._next;
                }
                // Linking the predecessor last keeps its old _next readable for the two steps
                // above.
                prevParentNode._next = this;

                _container.DirtyOrder = true;
                _container.Dirty = true;
            }
        }

        /// <summary>
        /// Gets or sets the level of the node in a tree hierarchy
        /// </summary>
        public virtual int Level
        {
            get
            {
                return _level;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Level has to be non-negative.");
                }
                // The level must be above the parent's level, so a root child (root level -1)
                // accepts 0 or more.
                if (value <= _parent._level)
                {
                    throw new ArgumentOutOfRangeException("value", "Incorrect node level. A child node cannot have level lower or equal to its parent level.");
                }
                _level = value;
                _container.Dirty = true;
            }
        }

        /// <summary>
        /// Returns number of child nodes. If treeview is Dynamic, than returns value equals
        /// to number of already loaded nodes
        /// </summary>
        public virtual int ChildCount
        {
            get { return _children.Count; }
        }

        /// <summary>
        /// Gets a child node from a node by its index
        /// </summary>
        public INode this[int index]
        {
            get
            {
                // Valid indexes run from 0 to ChildCount - 1; this checks loaded children only.
                if ((index < 0) || (index > _children.Count - 1))
                {
                    throw new ArgumentOutOfRangeException();
                }
                return _children[index];
            }
        }

        /// <summary>
        /// Gets all child nodes of node, you can get only direct children (recursive = false)
        /// or all children of node (recursive = true)
        /// </summary>
        /// <param name="recursive">Return all children (true) or only direct children (false)</param>
        /// <returns>NodeCollection, holding all child nodes</returns>
        public virtual INodeCollection GetChilds(bool recursive)
        {
            var childs = new NodeCollection(this, recursive);
            return childs;
        }

        /// <summary>
        /// Gets all child nodes of node, you can get only direct children (maxLevel = 1)
        /// or all children of node (maxLevel = 99)
        /// </summary>
        /// <param name="maxLevel">Return children with maximum level</param>
        /// <returns>NodeCollection, holding all child nodes</returns>
        public virtual INodeCollection GetChilds(int maxLevel)
        {
            var childs = new NodeCollection(this, maxLevel);
            return childs;
        }

        /// <summary>
        /// Get the child nodes of a node specifying the bounds
        /// </summary>
        /// <param name="recursive">
        /// - All children will be returned, including children of children,
        /// if parameter is true;
        ///
        /// - Only direct children will be returned,
        /// if parameter is false
        /// </param>
        /// <param name="startIndex">Index of the child node to start traverse with</param>
        /// <param name="endIndex">Index of the child node to stop traverse</param>
        /// <returns>
        /// The INodeCollection object holding all the found child nodes
        /// </returns>
        public virtual INodeCollection GetChilds(bool recursive, int startIndex, int endIndex)
        {
            var childs = new NodeCollection(this, recursive, startIndex, endIndex);
            return childs;
        }

        /// <summary>
        /// Get the next <see cref="INode"/> in a tree, optionally considering the visibility and opened state of nodes.
        /// 
        /// It searches from the node on which the method got invoked and traverses to deep nodes.
        /// </summary>
        /// <param name="visible">search only visible nodes?</param>
        /// <param name="opened">search only opened nodes?</param>
        /// <returns>Returns the next <see cref="INode"/> which satisfies exactly ones the conditions</returns>
        public virtual INode GetNextNode(bool visible, bool opened)
        {
            Node node = this;
            if (_container.IsDynamic)
            {
                do
                {
                    // In dynamic mode, stepping into a parent or the root first asks it to load
                    // children from the start of its buffer.
                    if (node._children.Count != 0 || node._level == -1)
                    {
                        node.FillBuffer(0);
                    }
                    else
                    {
                        int childrenNum = node._parent._children.Count;
                        // Nearing the end of the loaded window moves it forward by a third.
                        // Example: with 9 loaded siblings, reaching any index above 6 calls
                        // FillBuffer(offset + 3).
                        if (node._parent._children.IndexOf(node) > (2 * childrenNum) / 3)
                        {
                            node._parent.FillBuffer(node._parent._indexOffset + (childrenNum / 3));
                        }
                    }
                    node = node._next;
                } while (visible && node != null && !node.Visible);
            }
            else
            {
                // When visibility is to be checked, we test whether direct node children should be displayed or not
                do
                {
                    // If current node is closed we should skip all child nodes under it
                    if (node.GetFlag(NodeStateBits.bitOpen) == false)
                    {
                        // However opened false allows to regard childnode
                        if (opened)
                        {
                            while (node._children.Count != 0)
                            {
                                node = node._children[node._children.Count - 1];
                            }
                        }
                    }
                    
                    // only consider the visibility when the container is not configured to show direct node children
                    if (_container.ShowChildrensOfInvisibleNode == false)
                    {
                        // We should skip children of node which parents are invisible
                        if (node.Visible == false)
                        {
                            // Same jump for an invisible node, so its descendants are never
                            // returned when children of invisible nodes are hidden.
                            while (node._children.Count != 0)
                            {
                                node = node._children[node._children.Count - 1];
                            }
                        }
                    }
                    node = node._next;
                } while (node != null && (visible && !node.Visible));
            }
            return node;
        }

        public INode GetNextNodeAtOffset(bool visible, bool opened, int offset)
        {
            return GetNodeAtOffset(offset, visible, opened);
        }

        /// <summary>
        /// Get the previous <see cref="INode"/> in a tree, optionally considering the visibility and opened state of nodes.
        /// 
        /// It searches from the node on which the method got invoked and traverses back to node parents.
        /// </summary>
        /// <param name="visible">search only visible nodes?</param>
        /// <param name="opened">search only opened nodes?</param>
        /// <returns>Returns the previous <see cref="INode"/> which satisfies exactly ones the conditions</returns>
        public virtual INode GetPreviousNode(bool visible, bool opened)
        {
            Node node = this;
            if (_container.IsDynamic)
            {
                do
                {
                    // When _previous is the parent we are the first child and no buffer shift is
                    // needed.
                    if (node._parent != node._previous)
                    {
                        // A sibling predecessor inside the first third of the window shifts the
                        // window back by a third. Example: 9 loaded children and index 2 gives
                        // FillBuffer(offset - 3).
                        if (node._parent == node._previous._parent)
                        {
                            int childrenNum = node._parent._children.Count;
                            if (node._parent._children.IndexOf(node) < childrenNum / 3)
                            {
                                node._parent.FillBuffer(node._parent._indexOffset - (childrenNum / 3));
                            }
                        }
                        else
                        {
                            // A predecessor with a different parent is the tail of an earlier
                            // sibling's subtree, so that parent loads up to its end.
                            node._previous._parent.FillBuffer(int.MaxValue);
                        }
                    }
                    node = node._previous;
                } while (visible && node != null && (!node.Visible && node._level != -1));
            }
            else
            {
                do
                {
                    node = node._previous;
                    // Level -1 marks the root; walking back onto it ends the search and yields
                    // null.
                    if (node._level == -1) break;
                    while (opened && node.IsAnyParentClosed()) node = node._parent;
                } while (node != null && (visible && (!node.Visible
                    || (_container.ShowChildrensOfInvisibleNode == false && node.IsAnyParentHidden()))));
            }

            // The root is never returned as a row.
            if (node._level == -1) node = null;

            return node;
        }

        public INode GetPreviousNodeAtOffset(bool visible, bool opened, int offset)
        {
            return GetNodeAtOffset(-offset, visible, opened);
        }

        /// <summary>
        /// Removes all child nodes of the node
        /// </summary>
        /// <param name="recursive">
        /// Indicates whether all children should be removed,
        /// including children of children
        /// </param>
        public virtual void RemoveChilds(bool recursive)
        {
            if (_children.Count == 0) return;

            int childCount = 0;
            // Children of a closed node, or under a closed ancestor, have no rows, so their
            // removal must not change the visible count.
            bool isNodeDetached = IsAnyParentClosed() || !GetFlag(NodeStateBits.bitOpen);
            // LockCount stays set while children are excluded so that nested Exclude calls do not
            // adjust the count piecemeal; the total is reported once at the end.
            _container.LockCount = true;

            if (!isNodeDetached && _container.IsDynamic)
            {
                // This counts rows reported by ChildCount but not yet loaded into _children; in
                // the base class it is zero.
                childCount = ChildCount - _children.Count;
            }

            var removed = new List<Node>(_children);
            foreach (Node child in removed)
            {
                // Only the direct child's own row is counted here; a recursive exclude removes
                // deeper rows through its own RemoveChilds.
                if (!isNodeDetached && child.GetFlag(NodeStateBits.bitVisible)) childCount++;
                child.Exclude(recursive);
            }

            // The children are excluded one by one first, since Exclude needs _parent and the list
            // links intact. Only they are taken out; the grandchildren a non-recursive exclude
            // moved up into this list stay.
            _children.RemoveAll(new HashSet<Node>(removed).Contains);
            _container.LockCount = false;

            if (childCount != 0) _container.VisibilityChanged(0 - childCount);
        }

        /// <summary>
        /// Removes the child nodes of the node, specifying the bounds
        /// </summary>
        /// <param name="startIndex">Index of the child node to start deletion with</param>
        /// <param name="endIndex">Index of the child node to stop deletion</param>
        /// <param name="recursive">
        /// - The child nodes of all previously deleted child nodes
        /// will be removed as well,
        /// if parameter is true;
        /// 
        /// - All the child nodes of all previously deleted child nodes
        /// will be stored in a state of undeletion,
        /// if parameter is false
        /// </param>
        public virtual void RemoveChilds(int startIndex, int endIndex, bool recursive)
        {
            if (_children.Count == 0) return;
            // Both bounds are inclusive; an empty list returns before any range check.
            if ((startIndex < 0) || (endIndex > _children.Count - 1) || (endIndex < startIndex))
            {
                throw new ArgumentOutOfRangeException();
            }

            int childCount = 0;
            bool isNodeDetached = IsAnyParentClosed() || !GetFlag(NodeStateBits.bitOpen);
            _container.LockCount = true;
            // The count is endIndex - startIndex + 1 because both ends are inclusive. Example: 2
            // to 4 removes 3 children.
            var removed = _children.GetRange(startIndex, endIndex - startIndex + 1);
            foreach (Node node in removed)
            {
                if (!isNodeDetached && node.GetFlag(NodeStateBits.bitVisible))
                {
                    childCount++;
                }

                node.Exclude(recursive);
            }
            // Only the excluded children are taken out; the grandchildren a non-recursive exclude
            // moved up into this list stay.
            _children.RemoveAll(new HashSet<Node>(removed).Contains);
            _container.LockCount = false;

            if (childCount != 0) _container.VisibilityChanged(0 - childCount);
        }

        /// <summary>
        /// Expands the child nodes of the node
        /// </summary>
        public void ExpandChildren()
        {
            ExpandChildren(_level, true);
        }

        /// <summary>
        /// Expands the child nodes of the node, specifying their maximum level
        /// </summary>
        /// <param name="maxLevel">
        /// Maximum level of node below which 
        /// all child nodes will be expanded
        /// </param>
        public void ExpandChildren(int maxLevel)
        {
            ExpandChildren(maxLevel, false);
        }

        /// <summary>
        /// Expands the child nodes of the node
        /// </summary>
        /// <param name="maxLevel">
        /// If 'fullExpand'=true - maximum level of node below which 
        /// all child nodes will be expanded;
        /// otherwise Maximum level of node above which
        /// all child nodes will be expanded
        /// </param>
        /// <param name="fullExpand">
        /// - All child nodes will be expanded,
        /// if parameter is true;
        /// 
        /// - All ancestor child nodes will be expanded
        /// if parameter is false
        /// </param>
        protected virtual void ExpandChildren(int maxLevel, bool fullExpand)
        {
            // With fullExpand the whole subtree opens; otherwise only nodes shallower than
            // maxLevel open their children.
            bool expandAll = fullExpand || (maxLevel > _level);
            // Nodes below maxLevel stop the partial expand, and nodes that have no children stay
            // as they are.
            if (!IsParent || (!fullExpand && maxLevel < _level))
            {
                return;
            }

            Opened = true;
            if (expandAll)
            {
                foreach (Node child in _children)
                {
                    if (child.IsParent)
                    {
                        child.Opened = true;
                        child.ExpandChildren(maxLevel, fullExpand);
                    }
                }
            }
        }

        /// <summary>
        /// Collapses all parent child nodes
        /// </summary>
        public void CollapseChildren()
        {
            // The root (level -1) has no open state of its own, so only its children are
            // collapsed.
            if (_level != -1)
            {
                Opened = false;
            }

            foreach (Node child in _children)
            {
                if (child.IsParent)
                {
                    if (child.Opened)
                    {
                        child.Opened = false;
                    }
                    child.CollapseChildren();
                }
            }
        }

        /// <summary>
        /// Moves the "nodeToMove" child node to the position
        /// in the parent node's child collection
        /// (by default the node will be moved to first position)
        /// </summary>
        public virtual void MoveNode(INode newParent, int position)
        {
            if (newParent == null)
            {
                throw new ArgumentNullException();
            }
            if (newParent != _parent)
            {
                // The level is updated only when the move makes the node deeper; the subtree
                // follows by the same delta. Example: level 2 moved under level 4 gives delta 3,
                // so the node becomes 5 and a grandchild goes from 4 to 7.
                if (_level <= newParent.Level)
                {
                    int oldLevel = _level;
                    int deltaLevel = newParent.Level + 1 - _level;
                    _level = _level + deltaLevel;
                    // Descendants are the following nodes in display order until the first one at
                    // or above the old level.
                    for (Node node = _next; node != null; node = node._next)
                    {
                        if (node._level <= oldLevel) break;
                        node._level += deltaLevel;
                    }
                }
                // When exactly one of the two parents is open, the moved subtree gains or loses
                // rows. The count is its visible open descendants plus the node itself.
                if (_parent.GetFlag(NodeStateBits.bitOpen) != ((Node)newParent).GetFlag(NodeStateBits.bitOpen))
                {
                    int nodeValue = GetChildCount(true, true, true) + 1;
                    _container.VisibilityChanged(_parent.GetFlag(NodeStateBits.bitOpen) ? 0 - nodeValue : nodeValue);
                }

                // The node leaves the old parent's list here; the Index setter then removes
                // nothing from the new parent and relinks the display order.
                _parent._children.Remove(this);
                _parent = newParent as Node;
                // -1 means "place first and mark the new parent for sorting", so the final
                // position comes from the next SortChildNodes.
                if (position == -1) _parent._sortNeeded = true;
            }
            if (position == -1) position = 0;
            Index = position;
        }

        /// <summary>
        /// Opens or closes all nodes from root to a node
        /// </summary>
        /// <param name="open">
        /// - Opens all nodes to the root node;
        /// 
        /// - Closes all nodes to the root node
        /// </param>
        /// <param name="self">
        /// - Open/Close node itself too, if true
        /// - Obey node state, if false
        /// </param>
        public void OpenToRoot(bool open, bool self)
        {
            if (self)
            {
                Opened = open;
            }
            Node node = this;
            // The walk stops below the root (level -1), so the root's open state is never changed.
            while (node._parent._level >= 0)
            {
                node = node._parent;
                node.Opened = open;
            }
        }


        #endregion
        #region Internal Interface
        /// <summary>
        /// Returns direct child IEnumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _children.GetEnumerator();
        }

        /// <summary>
        /// Compares this node with another arbitrary object.
        /// </summary>
        /// <param name="obj">An object that implements the IComparable interface.</param>
        /// <returns>Indicates whether the node is equal (0), less than (-1) or greater than (1) 'obj'.</returns>
        public virtual int CompareTo(object obj)
        {
            return 0;
        }

        /// <summary>
        /// Gets the current node state.
        /// </summary>
        /// <param name="flag">NodeStateBits flag of interest.</param>
        /// <returns>A bool which indicates whether the node has specified state or not.</returns>
        protected virtual bool GetFlag(NodeStateBits flag)
        {
            return (_flags & flag) != 0;
        }

        /// <summary>
        /// Sets the new state of the node
        /// </summary>
        /// <param name="flag">NodeStateBits flag to change.</param>
        /// <param name="value">A boolean which indicates whether the node will get or lose the state.</param>
        protected virtual void SetFlag(NodeStateBits flag, bool value)
        {
            if (value)
            {
                _flags |= flag;
            }
            else
            {
                _flags = (_flags & ~flag);
            }
        }

        /// <summary>
        /// Bulk sets node state bits and clears another bulk of state flags.
        /// </summary>
        /// <param name="bitAdd">Set node state bits.</param>
        /// <param name="bitRemove">Clear node state bits.</param>
        public virtual void SetFlags(NodeStateBits bitAdd, NodeStateBits bitRemove)
        {
            _flags |= bitAdd;
            _flags = (_flags & ~bitRemove);
        }

        /// <summary>
        /// Gets current node state.
        /// </summary>
        protected NodeStateBits GetFlags()
        {
            return _flags;
        }

        /// <summary>
        /// Compares this node with another node of the same type
        /// to set up their relative positions in the Children collection.
        /// </summary>
        /// <param name="other">Node for comparison.</param>
        /// <returns>Indicates whether the node is equal (0), less than (-1) or greater than (1) 'other'.</returns>
        protected virtual int Compare(Node other)
        {
             return 0;
        }

        /// <summary>
        /// Creates a child node for the current node and adds it to the collection.
        /// </summary>
        /// <param name="child">A reference to the child node.</param>
        /// <returns>A reference to the child node.</returns>
        protected virtual Node CreateChild(Node child)
        {
            _children.Add(child);
            // A new child always goes to the end, so _indexSort is its position; when it is 0 the
            // child follows the parent directly in display order.
            _indexSort = _children.Count - 1;
            _sortNeeded = true;
            // New children start auto-parent, visible and selectable, with the other state bits
            // left as they were.
            child.SetFlags(NodeStateBits.bitParentAuto | NodeStateBits.bitVisible |
                           NodeStateBits.bitSelectable, 0);
            // The level is derived from the parent, so a root child gets level 0.
            child._level = _level + 1;
            if (child._id == -1)
            {
                // An ID of -1 marks "not yet assigned" and is replaced by the container's next
                // automatic ID.
                child._id = _container.GetAutoID();
            }
            if (_indexSort == 0)
            {
                child._previous = this;
                child._next = _next;
                if (_next != null)
                    _next._previous = child;
                _next = child;
            }
            else
            {
                //No need to check _previous for null, all children already have the links
                Node lastChild = _children[_indexSort - 1];
                // The new child goes after the deepest last descendant of the previous sibling,
                // which keeps each subtree contiguous in display order.
                while (lastChild.HasChildren)
                {
                    lastChild = lastChild._children[lastChild._children.Count - 1];
                }
                child._previous = lastChild;
                child._next = lastChild._next;
                if (lastChild._next != null)
                    lastChild._next._previous = child;
                lastChild._next = child;
            }

            return child;
        }

        /// <summary>
        /// Changes the content provider, the one providing data for the rendering
        /// </summary>
        /// <param name="data">The new data provider for the user data</param>
        protected virtual void ChangeProvider(ITreeItemData data)
        {
        }

        /// <summary>
        /// Performs an extended initialization of the node and its children
        /// </summary>
        protected virtual void SetExtMembers()
        {
            _container.NodeAdded(this);
        }

        /// <summary>
        /// Performs dynamic filling of buffer
        /// </summary>
        /// <param name="startIndex">Index of child to start with</param>
        protected virtual void FillBuffer(int startIndex)
        {
        }

        /// <summary>
        /// Performs deep copying of a node
        /// </summary>
        /// <param name="node">Node to copy</param>
        protected virtual void Clone(Node node)
        {
            // Selection and active state are dropped on copy, so a clone never looks selected next
            // to its source.
            _sortNeeded = node._sortNeeded;
            _indexOffset = node._indexOffset;
            _flags = node.GetFlags();
            SetFlag(NodeStateBits.bitSelect, false);
            SetFlag(NodeStateBits.bitActive, false);
            if (node.HasChildren)
            {
                // The source children are copied into a separate list first, so adding clones
                // cannot change the collection being enumerated, even when a node is cloned into
                // itself.
                var nodeChildren = new List<Node>(node._children.Count);
                nodeChildren.AddRange(node._children);
                foreach (Node n in nodeChildren)
                {
                    // CreateChild is given null and its result is cloned into, so CreateChild must
                    // be overridden to create the instance.
                    var child = this.CreateChild(null);
                    child.Clone(n);
                }
            }
        }

        protected Node GetChild(int nodeId)
        {
            return _children.FirstOrDefault(node => node._id == nodeId);
        }

        public INode GetChild(Predicate<INode> match)
        {
            return GetChildInternal(match);
        }

        protected TResult GetChildInternal<TResult>(Predicate<TResult> match)
            where TResult : class, INode
        {
            return _children.Cast<TResult>().FirstOrDefault(node => match(node));
        }

        public INode GetChild<TUserData>(Predicate<TUserData> match)
        {
            INode child = null;
            foreach (ITreeNode childNode in _children)
            {
                if (childNode.UserData is TUserData && match((TUserData)childNode.UserData))
                {
                    child = childNode;
                    break;
                }
            }
            return child;
        }

        public Node GetLastChild()
        {
            // In dynamic mode the buffer is filled to the end first, so the returned child is the
            // true last one and not just the last loaded.
            if (_children.Count != 0 && _container.IsDynamic)
            {
                FillBuffer(int.MaxValue);
            }
            return _children.Count > 0 ? _children[_children.Count - 1] : null;
        }

        public void RemoveChild(int index, bool recursive)
        {
            if (index < 0 || index > ChildCount - 1)
            {
                throw new ArgumentOutOfRangeException("index", string.Format("index ({0}) is out of range [0,{1}]", index, ChildCount - 1));
            }
            var node = _children[index];
            // Exclude relinks the display order and reparents or removes children while the node
            // is still in _children.
            node.Exclude(recursive);
            _children.RemoveAt(index);
        }

        public void RemoveChildByID(int nodeId, bool recursive)
        {
            RemoveChild(Predicates.ByID(nodeId), recursive);
        }

        public void RemoveChild(Predicate<INode> match, bool recursive)
        {
            RemoveChild<Node>(match, recursive);
        }

        protected void RemoveChild<T>(Predicate<T> match, bool recursive)
            where T : class, INode
        {
            var node = GetChildInternal<T>(match) as Node;
            if (node != null)
            {
                node.Exclude(recursive);
                _children.Remove(node);
            }
        }

        /// <summary>
        /// Copy child nodes of a specified node into ArrayList (technique for sorting the list)
        /// </summary>
        public void CopyChildren(ArrayList target, int endLevel, int indexStart, int indexEnd)
        {
            // Direct children or a full recursive copy keep the index window; deeper levels are
            // copied depth-first, level by level.
            if (endLevel == _level + 1 || endLevel == int.MaxValue)
            {
                if (indexStart == -1)
                {
                    target.AddRange(_children);
                }
                else
                {
                    // A start past the end copies nothing; an end past the end is clamped to the
                    // last child.
                    if (indexStart >= _children.Count) return;
                    if (indexEnd >= _children.Count)
                        indexEnd = _children.Count - 1;
                    target.AddRange(_children.GetRange(indexStart, indexEnd - indexStart + 1));
                }
                if (endLevel == int.MaxValue)
                {
                    foreach (Node child in _children)
                    {
                        if (child.HasChildren)
                        {
                            // The same index window is applied again at every nested level.
                            child.CopyChildren(target, endLevel, indexStart, indexEnd);
                        }
                    }
                }
            }
            else
            {
                foreach (Node child in _children)
                {
                    if (child._level <= endLevel)
                    {
                        target.Add(child);
                        // Recursion stops at endLevel, so nodes deeper than it are never added.
                        if (child._level != endLevel) child.CopyChildren(target, endLevel, indexStart, indexEnd);
                    }
                }
            }
        }

        public bool IsAnyParentClosed()
        {
            return IsAnyParent(n => !n.Opened);
        }

        public bool IsAnyParentHidden()
        {
            return IsAnyParent(n => !n.Visible);
        }

        public bool IsAnyParent(Predicate<INode> predicate)
        {
            var anyParentVerified = false;
            var node = this;
            // The node itself is not tested, only its ancestors up to and including the root.
            while (node._parent != null)
            {
                node = node._parent;
                if (predicate(node))
                {
                    anyParentVerified = true;
                    break;
                }
            }
            return anyParentVerified;
        }

        public bool IsDeleted()
        {
            // An excluded node keeps its own _previous, but its predecessor no longer points back
            // to it; a first node with no predecessor always reads as not deleted.
            return _previous != null && _previous._next != this;
        }

        /// <summary>
        /// Sorts child nodes by the ascending of nesting level. Sorting is performed only if node needs this action.
        /// </summary>
        /// <param name="recursive">Apply sorting to child nodes.</param>
        /// <param name="forced">Apply sorting regardless needs.</param>
        public void SortChildNodes(bool recursive, bool forced)
        {
            if (forced || _sortNeeded)
            {
                if (_children.Count > 1)
                {
                    Node node;
                    // The node after the whole child block is saved before sorting, because
                    // afterwards the old last child may no longer be last.
                    Node childLastChild = _children[_children.Count - 1];
                    while (childLastChild.HasChildren)
                    {
                        childLastChild = childLastChild._children[childLastChild._children.Count - 1];
                    }
                    Node parentNextNode = childLastChild._next;
                    Sort();
                    _sortNeeded = false;

                    int i;
                    // First pass: leaf children link straight to their next sibling. Children with
                    // descendants get their forward link in the later pass.
                    for (i = 0; i < _children.Count - 1; i++)
                    {
                        childLastChild = _children[i];
                        if (!childLastChild.HasChildren)
                        {
                            node = _children[i + 1];
                            childLastChild._next = node;
                            node._previous = childLastChild;
                        }
                    }
                    // The tail of the block, the deepest last descendant of the new last child, is
                    // reconnected to the saved outer node.
                    childLastChild = _children[i];
                    while (childLastChild.HasChildren)
                    {
                        childLastChild = childLastChild._children[childLastChild._children.Count - 1];
                    }
                    childLastChild._next = parentNextNode;
                    if (parentNextNode != null) parentNextNode._previous = childLastChild;

                    // Second pass: the first child follows the parent, and each child follows the
                    // deepest last descendant of the sibling before it.
                    childLastChild = _children[0];
                    childLastChild._previous = this;
                    _next = childLastChild;
                    for (i = 1; i < _children.Count; i++)
                    {
                        childLastChild = _children[i];
                        node = _children[i - 1];
                        while (node.HasChildren)
                        {
                            node = node._children[node._children.Count - 1];
                        }
                        childLastChild._previous = node;
                        node._next = childLastChild;
                    }
                }
            }
            // Recursion runs whether or not this level was sorted, so nested nodes still get their
            // own check.
            if (recursive)
            {
                foreach (Node child in _children)
                {
                    child.SortChildNodes(true, forced);
                }
            }
        }

        /// <summary>
        /// Gets a node found at specified offset from current node.
        /// </summary>
        /// <param name="offset">Number of hierarchically related nodes to move to. Positive value moves forward, negative value moves backward.</param>
        /// <param name="visible">Indicates whether to search only visible nodes.</param>
        /// <param name="opened">Indicates whether to search only opened nodes. If false, there is no sense to search for visible.</param>
        /// <returns>Node satisfied the conditions that were specified.</returns>
        public virtual Node GetNodeAtOffset(int offset, bool visible, bool opened)
        {
            int offsetTo = 0, offsetItems = Math.Abs(offset);
            Node node, lastNode = this;
            node = this;
            // Only nodes that pass the filters count toward the offset. If the list ends first,
            // the last matching node, or this node, is returned.
            while ((offset > 0 ? node._next : node._previous) != null && offsetTo < offsetItems)
            {
                node = (offset > 0 ? node._next : node._previous);
                // The root has no parent and marks the start of the list, so walking backward
                // stops there.
                if (node._parent == null)
                {
                    break;
                }
                if (!visible || node.Visible && (_container.ShowChildrensOfInvisibleNode || !node.IsAnyParentHidden()))
                {
                    if (!opened || !node.IsAnyParentClosed())
                    {
                        offsetTo++;
                        lastNode = node;
                    }
                }
            }
            return lastNode;
        }

        /// <summary>
        /// Gets number of child items starting from tis node.
        /// </summary>
        /// <param name="recursive">Indicates whether all levels of children shuld be counted or only direct children.</param>
        /// <param name="visible">Indicates whether only visible nodes should be counted or all nodes should.</param>
        /// <param name="opened">Indicates whether only opened nodes should be counted or all nodes should.</param>
        /// <returns>Number of child nodes.</returns>
        public int GetChildCount(bool recursive, bool visible, bool opened)
        {
            int nodeCount = 0;

            // A hidden node or one under a closed ancestor contributes no rows. When children of
            // invisible nodes are shown, hidden nodes still count.
            if (visible && !_container.ShowChildrensOfInvisibleNode && !GetFlag(NodeStateBits.bitVisible) ||
                (opened && IsAnyParentClosed()))
            {
                return nodeCount;
            }

            if (opened && !Opened)
            {
                return nodeCount;
            }

            if (_container.IsDynamic)
            {
                // In dynamic mode the count starts with the unloaded children (ChildCount minus
                // loaded); in the base class this is zero.
                nodeCount = ChildCount - _children.Count;
            }

            foreach (Node child in _children)
            {
                if (!visible || child.Visible)
                {
                    nodeCount++;
                }
                if (recursive && child.HasChildren)
                {
                    // With opened, a closed child's own row counts but its subtree does not.
                    if (!opened || child.Opened)
                    {
                        nodeCount += child.GetChildCount(true, visible, opened);
                    }
                }
            }
            return nodeCount;
        }

        /// <summary>
        /// Gets a relative ordinal index of the node. This index accounts for node visibility and opened states of parent nodes.
        /// </summary>
        /// <param name="relativeNode">Node from which to start the count.</param>
        /// <param name="inverse">Direction to count by, ascending (false) or descending (true).</param>
        /// <returns></returns>
        public int GetVisibleIndex(Node relativeNode, bool inverse)
        {
            Node node = relativeNode;
            int index = -1;
            // The relative node itself has index 0. Otherwise the count starts at -1, so the first
            // visible node reached becomes 0.
            if (node != null && _id == node._id)
            {
                return 0;
            }
            // Nodes are matched by ID, not by reference, so IDs must be unique for the walk to
            // stop at the right node; -1 means the node was not reached.
            while (_id != node._id)
            {
                node = inverse ? node._previous : node._next;
                if (node == null)
                {
                    return -1;
                }
                if (node.Visible && !node.IsAnyParentClosed())
                {
                    index++;
                }
            }
            return index;
        }

        /// <summary>
        /// Checks if a specified node is the ancestor of the current node to some nesting level.
        /// </summary>
        /// <param name="node">Node to check.</param>
        /// <returns>True if node is child node, false if node is not related to this node.</returns>
        public bool IsChildNode(INode node)
        {
            if (node == null || node.Parent == null) return false;

            bool result = false;
            // The walk starts at the given node's parent, so a node is never treated as its own
            // child.
            for (INode n = node.Parent; n != null; n = n.Parent)
            {
                if (ID == n.ID)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks if the current node is the ancestor of a specified node to some nesting level.
        /// </summary>
        /// <param name="parentNode">Node to check.</param>
        /// <returns>True if node is ancestor, false if node is not related to this node.</returns>
        public bool IsParentNode(INode parentNode)
        {
            if (parentNode == null) return false;

            // The test is against the parent of each ancestor, so a node does not count as its own
            // ancestor. Nodes are matched by ID.
            return IsAnyParent(n => n.Parent != null && n.Parent.ID == parentNode.ID);
        }

        /// <summary>
        /// Gets or sets a sorting indicator which used by renderers.
        /// </summary>
        protected bool SortNeeded { get { return _sortNeeded; } set { _sortNeeded = value; } }

        /// <summary>
        /// Gets a reference to the container for this node
        /// </summary>
        protected INodeContainer Container { get { return _container; } }

        /// <summary>
        /// Gets a reference to collection of child nodes of current node.
        /// </summary>
        protected List<Node> Children { get { return _children; } }

        /// <summary>
        /// Gets or sets a next node in a list.
        /// </summary>
        protected Node Next { get { return _next; } set { _next = value; } }

        /// <summary>
        /// Gets or sets a previous node in a list.
        /// </summary>
        protected Node Previous { get { return _previous; } set { _previous = value; } }

        /// <summary>
        /// Gets or sets an internal variable which used in dynamic loading mode.
        /// </summary>
        protected int IndexOffset { get { return _indexOffset; } set { _indexOffset = value; } }

        /// <summary>
        /// Gets the last child node (recursively).
        /// </summary>
        protected Node GetLastChildNode()
        {
            if (_children.Count > 0)
            {
                Node lastNode = _children[_children.Count - 1];
                return lastNode._children.Count == 0 ? lastNode : lastNode.GetLastChildNode();
            }
            return null;
        }

        private void ShiftLevel(int delta)
        {
            _level += delta;
            foreach (Node child in _children) child.ShiftLevel(delta);
        }

        /// <summary>
        /// Excludes node from tree hierarchy.
        /// </summary>
        /// <param name="recursive">Indicates whether to exclude all child nodes or only a specified one.</param>
        protected void Exclude(bool recursive)
        {
            if (recursive)
            {
                _container.LockCount = true;
                RemoveChilds(true);
                _container.LockCount = false;
            }
            else
            {
                int count = 0;
                // On a non-recursive exclude the children move up to the grandparent. If this node
                // was closed under an open parent, its visible children gain rows.
                if (!GetFlag(NodeStateBits.bitOpen) && _parent.GetFlag(NodeStateBits.bitOpen))
                {
                    foreach (Node child in _children)
                    {
                        if (child.GetFlag(NodeStateBits.bitVisible)) count++;
                        child._parent = _parent;
                    }
                    if (count != 0) _container.VisibilityChanged(count);
                }
                else
                {
                    foreach (Node child in _children)
                    {
                        child._parent = _parent;
                    }
                }
                int at = _parent._children.IndexOf(this);
                foreach (Node child in _children)
                {
                    _parent._children.Insert(++at, child);
                    child.ShiftLevel(-1);
                }
            }

            // Unlinking only this node's links leaves its children in place in display order,
            // which is what lets them stay under the grandparent.
            if (_previous != null)
                _previous._next = _next;
            if (_next != null)
                _next._previous = _previous;

            _container.NodeRemoved(this);
        }

        /// <summary>
        /// Sorts the collection of child nodes.
        /// </summary>
        protected virtual void Sort()
        {
            // List.Sort relies on IComparable.CompareTo, so subclasses define the order by
            // overriding it; in the base class every node compares equal.
            _children.Sort();
        }

        #endregion
    }
}
