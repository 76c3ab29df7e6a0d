/*
 * Wraps a tree-list document whose nodes carry either an OLAP Member or a MemberBrowserExtraItems
 * value in UserData, and answers questions about those nodes: which are active, selected, checked
 * or visible. A member can be looked up by unique name in two ways: by scanning the flat node set,
 * or by walking its ancestor path level by level. Every descent goes through EnterBranch, so with
 * just-in-time loading a branch's children are loaded before they are searched. Filtering hides
 * visible nodes that fail the filter and opens matches up to the root. Next/previous search starts
 * at the selection's active node and moves through children and siblings in display order. Bulk
 * visibility changes run with the document's Update flag off, and a finally block turns it back
 * on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using IHierarchyBase = Torvodex.Olap.ObjectModel.IHierarchyBase;
using EltaNor.DatabaseObjectModel;
using IList = Torvodex.Olap.ObjectModel.IList;

namespace EltaNor.Controls
{
    public class MemberBrowserDocument : MemberBrowserDocumentBase
    {
        /// <summary>
        /// GetChilds(true) supplies the full node set used by the flat scans and by ClearFilter,
        /// while RootNodes passes false to get only the top level; the 'as' cast yields null if the
        /// result is not an ITreeNodeCollection.
        /// </summary>
        public ITreeNodeCollection Nodes
        {
            get
            {
                return ListViewDocument.RootNode.GetChilds(true) as ITreeNodeCollection;
            }
        }

        public ITreeNodeCollection RootNodes
        {
            get
            {
                return ListViewDocument.RootNode.GetChilds(false) as ITreeNodeCollection;
            }
        }

        public MemberBrowserDocument()
        {
            
        }

        /// <summary>
        /// Lookup is by node ID, so node must not be null.
        /// </summary>
        public bool ContainsNode(ITreeNode node)
        {
            return ListViewDocument.GetNode(node.ID) != null;
        }

        /// <summary>
        /// Returns null when nothing is active, when the active node is hidden (for example by a
        /// filter), or when it holds an extra item instead of a Member.
        /// </summary>
        public Member GetActiveMember()
        {
            Member member = null;
            var node = ListViewDocument.GetSelection().ActiveNode;
            if (node != null && node.Visible)
                member = node.UserData as Member;

            return member;
        }

        /// <summary>
        /// The capacity is the raw selection count; hidden nodes and nodes without a Member are
        /// skipped, so the result can be shorter.
        /// </summary>
        public List<Member> GetSelectedMembers()
        {
            var sel = ListViewDocument.GetSelection();
            var members = new List<Member>(sel.Count);
            foreach (ITreeNode node in sel)
            {
                if (node.Visible)
                {
                    var member = node.UserData as Member;
                    if (member != null)
                        members.Add(member);
                }
            }
            return members;
        }

        public List<Member> GetAllVisibleMembers()
        {
            var sel = ListViewDocument.RootNode.GetChilds(true);
            var members = new List<Member>(sel.Count);
            foreach (ITreeNode node in sel)
            {
                if (node.Visible)
                {
                    var member = node.UserData as Member;
                    if (member != null)
                        members.Add(member);
                }
            }
            return members;
        }

        /// <summary>
        /// Unlike the selection and visible-member queries, checked nodes are returned even when
        /// hidden.
        /// </summary>
        public List<Member> GetCheckedMembers()
        {
            var sel = ListViewDocument.GetCheckedNodes();
            var members = new List<Member>(sel.Count);
            foreach (ITreeNode node in sel)
            {
                var member = node.UserData as Member;
                if (member != null)
                    members.Add(member);
            }
            return members;
        }

        /// <summary>
        /// Returns None both when nothing is active and when the active node holds a Member.
        /// </summary>
        public MemberBrowserExtraItems GetActiveExtraItem()
        {
            var node = ListViewDocument.GetSelection().ActiveNode;
            if (node != null && node.UserData is MemberBrowserExtraItems)
                return (MemberBrowserExtraItems)node.UserData;
          
            return MemberBrowserExtraItems.None;
        }

        /// <summary>
        /// Only the first entry of Nodes is inspected; if it holds an extra item the result is
        /// null, even when later nodes hold members.
        /// </summary>
        public Member GetFirstMember()
        {
            var nodes = Nodes;
            if (nodes != null && nodes.Count > 0)
                return nodes[0].UserData as Member;
            
            return null;
        }

        /// <summary>
        /// memberPath holds the ancestors' unique names from the top down, and the loop runs one
        /// extra pass for uniqueName itself. Example: path ["A","B"] and name "C": pass 0 finds A
        /// under the root, pass 1 enters A and finds B, pass 2 enters B and finds C.
        /// </summary>
        public ITreeNode FindNode(string uniqueName, string[] memberPath)
        {
            // handle hidden root; first entry is actually the parent
            var parenttNode = ListViewDocument.RootNode;
            ITreeNode node = null;

            for (int loop = 0; loop < memberPath.Length + 1; loop++)
            {
                if (node != null)
                {
                    // If the branch's children cannot be loaded, the whole lookup returns null.
                    if (!EnterBranch(node))
                    {
                        node = null;
                        break; // error
                    }

                    // Descend one level and reset node, so a miss on the last pass returns null
                    // rather than the ancestor.
                    parenttNode = node;
                    node = null;
                }
                var name = (loop < memberPath.Length) ? memberPath[loop] : uniqueName;
                foreach(var intNode in parenttNode.GetChilds(false))
                {
                    var tNode = intNode as ITreeNode;
                    var member = tNode.UserData as Member;
                    if (member != null)
                    {
                        if (name == member.UniqueName)
                        {
                            node = tNode;
                            break;
                        }
                    }
                }
            }
            
            return node;
        }

        /// <summary>
        /// The Olap flag is tested before the String flag, so a Type carrying both is treated as an
        /// OLAP list. Variable lists use their calculated hierarchy instead of the stored one.
        /// Returns null for a null list, for other list types, or when the cast fails.
        /// </summary>
        static IHierarchyBase GetHierarchy(IList list)
        {
            if (list == null)
                return null;

            IHierarchyBase hierarchy = null;
            if ((ListType.Olap & list.Type) == ListType.Olap)
            {
                var dim = list as IOlapList;
                if (dim != null)
                {
                    if (dim.IsVariable)
                        hierarchy = dim.GetCalcedHierarchy();
                    else hierarchy = dim.Hierarchy;
                }
            }
            else if ((ListType.String & list.Type) == ListType.String)
            {
                var dim = list as IStringList;
                if (dim != null)
                {
                    if (dim.IsVariable)
                        hierarchy = dim.GetCalculatedHierarchy();
                    else hierarchy = dim.Hierarchy;
                }
            }

            return hierarchy;
        }

        /// <summary>
        /// Results follow the order of uniqueNames, and names that are not found are dropped. With
        /// no list, hierarchy or level, and no MDX statement paired with a cube, the result is
        /// empty.
        /// </summary>
        public IList<ITreeNode> FindNodes(string[] uniqueNames)
        {
            var nodes = new List<ITreeNode>(uniqueNames.Length);
            if (List == null && Hierarchy == null && Level == null) 
            {
                if (string.IsNullOrEmpty(MDXStatement) || Cube == null)
                    return nodes;
            }
        
            // Linear lists and MDX-defined lists have no hierarchy path to follow, so they use the
            // flat scan.
            if (LinearMode || (!string.IsNullOrEmpty(MDXStatement) && Cube != null))
            {
                FindVisibleNodes(uniqueNames, nodes);
            }
            else
            {
                // use hierarchy
                var hierarchy = List != null ? GetHierarchy(List) : Hierarchy;
                if (hierarchy != null)
                {
                    IAscendants asc;
                    List<string> paths;
                    ITreeNode node;

                    // The ancestors for all names are fetched in one call, and each name's path is
                    // then taken from that result.
                    asc = hierarchy.GetAscendants(uniqueNames);

                    if (asc != null)
                    {
                        foreach (var name in uniqueNames)
                        {
                            paths = asc.GetPath(name, false);
                            // The path is the top-down chain FindNode expects, with the hidden
                            // root handled there.
                            node = FindNode(name, paths.ToArray());
                            if (node != null)
                                nodes.Add(node);
                        }
                    }
                }
            }
        
            return nodes;
        }
        
        public void FindVisibleNodes(string[] uniqueNames, List<ITreeNode> nodes)
        {
            FindVisibleNodes(uniqueNames, nodes, null);
        }
        
        /// <summary>
        /// Each name is compared against every node, first match wins, so the cost is names times
        /// nodes. Matching uses UserData's IComparable&lt;string&gt; rather than Member.UniqueName,
        /// so any user data implementing it can match. Found nodes are appended to the caller's
        /// list, which is not cleared.
        /// </summary>
        public void FindVisibleNodes(string[] uniqueNames, List<ITreeNode> nodes, Collection<string> notFound)
        {
            var tNodes = Nodes;
            
            foreach (var uName in uniqueNames)
            {
                ITreeNode tNode = null;
                foreach (ITreeNode node in tNodes)
                {
                    var member = node.UserData as IComparable<string>;
                    if (member != null)
                    {
                        if (member.CompareTo(uName) == 0)
                        {
                            tNode = node;
                            break; // uName found
                        }
                    }
                }
                if (tNode != null)
                {
                    nodes.Add(tNode);
                }
                else if (notFound != null)
                {
                    // Misses are reported only when the caller supplied a collection.
                    notFound.Add(uName);
                }
            }
        }

        /// <summary>
        /// Only visible member nodes are tested, so nodes hidden by an earlier filter stay hidden,
        /// and nodes holding extra items are neither hidden nor searched. Recursion goes into every
        /// parent whether or not it matched, so with just-in-time loading this can load the whole
        /// tree.
        /// </summary>
        protected void FilterNodes(string[] itemFilter, int attributeIdx, ITreeNode parentNode)
        {
            foreach(var intNode in parentNode.GetChilds(false))
            {
                var node = intNode as ITreeNode;
                var member = node.UserData as Member;
                if (member != null)
                {
                    if (node.Visible)
                    {
                        // full name filtering
                        if (!MatchesFilter(node, itemFilter, attributeIdx))
                        {
                            node.Visible = false;
                        }
                        else
                        {
                            // A match is opened up to the root so it shows even inside a collapsed
                            // branch.
                            node.OpenToRoot(true, false);
                        }
                    }

                    if (node.IsParent && EnterBranch(node))
                    {
                        FilterNodes(itemFilter, attributeIdx, node);
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order depth-first search: a node is tested before its children. With
        /// currentChildNode null every child of parentNode is scanned; otherwise scanning starts
        /// after currentChildNode. searchUp true on entry means currentChildNode's subtree was
        /// already searched. Trace from FindNextNode with active X: the parent's loop reaches X,
        /// sets searchUp, searches X's children, then X's following siblings and their subtrees. If
        /// nothing is found it climbs with (null, parent, true) so the parent's subtree is not
        /// searched again. X itself is never tested.
        /// </summary>
        protected ITreeNode FindNextNodeInFilter(
            string[] itemFilter, int attributeIdx,
            ITreeNode parentNode,
            ITreeNode currentChildNode,
            bool searchUp)
        {
            if (parentNode == null)
            {
                // currentChildNode must be non-null when no parent is given; a parent that is not
                // an ITreeNode ends the search.
                parentNode = currentChildNode.Parent as ITreeNode;
                if (parentNode == null)
                    return null;
            }

            ITreeNode foundNode = null;

            var enter = currentChildNode == null;

            foreach(var intNode in parentNode.GetChilds(false))
            {
                var node = intNode as ITreeNode;
                if (enter)
                {
                    if (node.Visible && MatchesFilter(node, itemFilter, attributeIdx))
                    {
                        foundNode = node;
                        break; // item found
                    }

                }
                else if (node == currentChildNode)
                {
                    enter = true;
                    if (searchUp)
                        continue; // childs are processed already;
                    
                    searchUp = true;
                }
                
                // Recursive calls pass searchUp false and no current node, so they never climb;
                // only the outermost chain moves upward.
                if (enter && node.IsParent && EnterBranch(node))
                {
                    foundNode = FindNextNodeInFilter(itemFilter, attributeIdx, node, null, false);
                    if (foundNode != null)
                        break;
                }
            }
            
            if (foundNode == null)
            {
                // not in childs, let us check all __FOLLOWING__ siblings and their childs
                if (searchUp && parentNode != ListViewDocument.RootNode)
                    foundNode = FindNextNodeInFilter(itemFilter, attributeIdx, null, parentNode, true);
            }
        
            return foundNode;
        }

        /// <summary>
        /// Mirror image in reverse display order: children are searched from last to first before
        /// their parent is tested, and only member nodes are considered. FindPreviousNode passes
        /// searchUp true when a node is active, so the active node itself is skipped.
        /// </summary>
        protected ITreeNode FindPreviousNodeInFilter(
            string[] itemFilter, int attributeIdx,
            ITreeNode parentNode, 
            ITreeNode currentChildNode,
            bool searchUp)
        {
            ITreeNode foundNode = null;
            
            if (parentNode == null)
            {
                parentNode = currentChildNode.Parent as ITreeNode;
                if (parentNode == null)
                    return null;
            }

            var enter = currentChildNode == null;
            
            var childs = parentNode.GetChilds(false) as ITreeNodeCollection;
            for (int idx = childs.Count - 1; idx >= 0; idx--)
            {
                var node = childs[idx];
                var member = node.UserData as Member;
                if (member != null)
                {
                    if (enter)
                    {
                        if (node.IsParent && EnterBranch(node))
                        {
                            foundNode = FindPreviousNodeInFilter(itemFilter, attributeIdx, node, null, false);
                            if (foundNode != null)
                                break;
                        }
                    }
                    else if (node == currentChildNode)
                    {
                        enter = true;
                        // When reached through a climb, searchUp is false here, so the parent
                        // itself is tested next; in display order it is the item just before its
                        // first child.
                        if (searchUp)
                            continue; // childs are processed already;
                    
                        searchUp = true;
                    }
                    
                    if (enter)
                    {
                        if (node.Visible && MatchesFilter(node, itemFilter, attributeIdx))
                        {
                            foundNode = node;
                            break; // item found
                        }
                    }
                }
            }
            
            if (foundNode == null)
            {
                if (searchUp && parentNode != ListViewDocument.RootNode)
                    foundNode = FindPreviousNodeInFilter(itemFilter, attributeIdx, null, parentNode, false);
            }
        
            return foundNode;
        }

        public void FilterNodes(string[] itemFilter)
        {
            // Update stays off for the whole pass and is restored in finally even if filtering
            // throws.
            ListViewDocument.Update = false;
            try
            {
                SetFilterMode(true);
                FilterNodes(itemFilter, 0, ListViewDocument.RootNode);
            }
            finally
            {
                ListViewDocument.Update = true;
            }
        }
        
        public void FilterNodes(string[] itemFilter, int attributeIdx)
        {
            // An out-of-range column index returns without applying any filter.
            if (attributeIdx < 0 || attributeIdx >= ListViewDocument.ColumnCount)
                return;
            
            ListViewDocument.Update = false;
            try
            {
                SetFilterMode(true);
                FilterNodes(itemFilter, attributeIdx, ListViewDocument.RootNode);
            }
            finally
            {
                ListViewDocument.Update = true;
            }
        }
        
        public ITreeNode FindNextNode(string[] itemFilter)
        {
            var activeNode = ListViewDocument.GetSelection().ActiveNode;
            // With no active node the search starts at the root's first child and does not climb.
            return FindNextNodeInFilter(itemFilter, 0, 
                activeNode != null ? null : ListViewDocument.RootNode, activeNode, false);
        }

        public ITreeNode FindNextNode(string[] itemFilter, int attributeIdx)
        {
            // An invalid column yields null, the same result as finding no match.
            if (attributeIdx < 0 || attributeIdx >= ListViewDocument.ColumnCount)
                return null;
            
            var activeNode = ListViewDocument.GetSelection().ActiveNode;
            return FindNextNodeInFilter(itemFilter, attributeIdx,
                activeNode != null ? null : ListViewDocument.RootNode, activeNode, false);
        }
        
        public ITreeNode FindPreviousNode(string[] itemFilter)
        {
            var activeNode = ListViewDocument.GetSelection().ActiveNode;
            // With no active node, the scan starts from the root's last child.
            return FindPreviousNodeInFilter(itemFilter, 0,
                activeNode != null ? null : ListViewDocument.RootNode, activeNode, (activeNode != null));
        }
        
        public ITreeNode FindPreviousNode(string[] itemFilter, int attributeIdx)
        {
            if (attributeIdx < 0 || attributeIdx >= ListViewDocument.ColumnCount)
                return null;
            
            var activeNode = ListViewDocument.GetSelection().ActiveNode;
            return FindPreviousNodeInFilter(itemFilter, attributeIdx, 
                activeNode != null ? null : ListViewDocument.RootNode, activeNode, (activeNode != null));
        }
        
        public void ClearFilter()
        {
            ListViewDocument.Update = false;
            try
            {
                SetFilterMode(false);
                // Every node is made visible, including nodes holding extra items.
                foreach(var intNode in ListViewDocument.RootNode.GetChilds(true))
                    ((ITreeNode) intNode).Visible = true;
            }
            finally
            {
                ListViewDocument.Update = true;
            }
        }
        
        public void SelectNode(ITreeNode node, bool select)
        {
            // The node is opened to the root in both cases; deselecting only clears its flag.
            node.OpenToRoot(true, false);
            if (select)
            {
                ListViewDocument.SelectNode(node.ID);
                ListViewDocument.EnsureSelectionVisible();
            }
            else
                node.Selected = false;
        }

        /// <summary>
        /// Flags are set directly on each node, and scrolling happens once after the loop.
        /// </summary>
        public void SelectNodes(IList<ITreeNode> nodes, bool select)
        {
            foreach (var node in nodes)
            {
                node.OpenToRoot(true, false);
                    node.Selected = select;
                
            }
            ListViewDocument.EnsureSelectionVisible();
        }

        public void ActivateNode(ITreeNode node)
        {
            node.OpenToRoot(true, false);
            ListViewDocument.SelectNode(node.ID);
            node.Active = true;
        }

        public void CheckNode(ITreeNode node, bool check, bool readOnly, bool selectAndEnsureVisibility = false)
        {
            // Opening happens even when checkboxes are disabled and the method returns early.
            node.OpenToRoot(true, false);

            // do nothing, when not allowed
            if (CheckboxSelectionMode == SelectionMode.None)
                return;

            // de-check all other nodes on check, this is only visual, the other members will be cleaned up in set-member call
            if (check && CheckboxSelectionMode == SelectionMode.One)
            {
                // Checked nodes with a disabled checkbox keep their state. If the target node was
                // already checked, it is unchecked here and rechecked below.
                foreach (ITreeNode checkNode in ListViewDocument.GetCheckedNodes())
                {
                    if (!checkNode.CheckBoxDisabled) // kind of color-palette exception
                        checkNode.CheckState = CheckboxState.Unchecked;
                }
            }

            node.HasCheckBox = true;
            node.CheckState = (check ? CheckboxState.Checked : CheckboxState.Unchecked);
            // ReadOnlySelect forces the checkbox disabled whatever readOnly says.
            node.CheckBoxDisabled = ReadOnlySelect ? true : readOnly;
            if (selectAndEnsureVisibility)
            {
                // The selection is cleared first so the checked node becomes the only selected and
                // active node.
                DeselectAll();
                ActivateNode(node);
                ListViewDocument.EnsureSelectionVisible();
            }
        }

        public void DeselectAll()
        {
            var selNodes = ListViewDocument.GetSelection();
            foreach (ITreeNode node in selNodes)
            {
                node.Selected = false;
            }
        }

        /// <summary>
        /// Only in single-check mode, and only when activeNode is checked, are other enabled
        /// checked nodes unchecked. activeNode must be non-null in that mode.
        /// </summary>
        public void RefreshSelection(ITreeNode activeNode)
        {
            if (CheckboxSelectionMode == SelectionMode.One)
            {
                if (activeNode.CheckState == CheckboxState.Checked)
                {
                    foreach (ITreeNode checkedNode in ListViewDocument.GetCheckedNodes())
                    {
                        if (activeNode != checkedNode)
                        {
                            if (!checkedNode.CheckBoxDisabled) // kind of color-palette replacement
                                checkedNode.CheckState = CheckboxState.Unchecked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without just-in-time loading this always reports success. Otherwise it loads children
        /// only for a parent that has none yet, and the result of LoadChildMembers decides success;
        /// an already loaded branch returns true. The 'as' cast passes null when the node is not an
        /// ITreeNodeExt2.
        /// </summary>
        public bool EnterBranch(ITreeNode parentNode)
        {
            if (!JustInTimeLoading)
                return true;

            bool result = true;
            
            if (parentNode.IsParent && !parentNode.HasChildren)
            {
                result = LoadChildMembers(parentNode as ITreeNodeExt2);
            }
            
            return result;
        }
    }
}
