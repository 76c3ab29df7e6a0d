using System;
using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls
{
    /// <summary>
    /// Acess to all nodes in the document
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// Members shared by columns and tree nodes, so one navigation model serves both.
        /// </summary>
        IEnumerator GetEnumerator();
        INode Parent { get; }
        bool IsParent { get; set; }
        bool HasChildren { get; }
        bool Visible { get; set; }
        bool Opened { get; set; }
        bool Selected { get; set; }
        bool Active { get; set; }
        bool Disabled { get; set; }
        bool ReadOnly { get; set; }
        /// <summary>
        /// IDs must stay unique in a document; lookups by id return the first match.
        /// </summary>
        int ID { get; set; }
        int Index { get; set; }
        int Level { get; set; }
        int ChildCount { get; }

        /// <summary>
        /// prevents selection of this node but allows selection of its child nodes. Use when building tree folders or levels. <c>Default</c>: false
        /// </summary>
        bool IsSelectable { get; set; }
        INode this[int index] { get; }

        /// <summary>
        /// Searches a the node with a predicate. 
        /// <list type="bullet">
        /// <item>The predicate receives a INode object as parameter.</item>
        /// <item>The first match will be returned</item>
        /// </list>
        /// </summary>
        /// <example>
        /// Example
        /// <code>
        /// ITreeNode nd = null;
        /// //The next line gets the first node where the text "daNode" starts with "da"
        /// nd = root.GetChild( node => node.Name.StartsWith("da"));   
        /// node.RemoveChild( node => object.ReferenceEquals( node, nd));
        /// //The next line gets the first node with all conditions true       
        /// nd = nd.GetChild( node => node.IsParent && (node.IsSelectable) && object.ReferenceEquals (node, nd));
        /// </code>
        /// </example>
        /// <param name="match">See example</param>
        /// <returns>The first match or null</returns>
        INode GetChild(Predicate<INode> match);

        /// <summary>
        /// Searches a the node with a predicate with access to UserData
        /// </summary>
        /// <typeparam name="TUserData">
        ///  TUserData must be the parent class of UserData from this node.
        /// </typeparam>
        /// <param name="match">See example</param>
        /// <returns>The first match or null</returns>
        INode GetChild<TUserData>(Predicate<TUserData> match);

        /// <summary>
        /// Removes matching children; recursive also removes their descendants.
        /// </summary>
        void RemoveChild(Predicate<INode> match, bool recursive);

        /// <summary>
        /// Removes the child at index; recursive also removes its descendants.
        /// </summary>
        void RemoveChild(int index, bool recursive);

        /// <summary>
        /// Sorts the children by the document's sort settings; forced sorts even when no change
        /// asked for it.
        /// </summary>
        void SortChildNodes(bool recursive, bool forced);

        /// <summary>
        /// gets all follwing childnodes.
        /// </summary>
        /// <param name="recursive">whether to retrieve all recursive nodes</param>
        /// <returns>The nodes or null</returns>
        INodeCollection GetChilds(bool recursive);

        /// <summary>
        /// gets all childs with a maximum Level
        /// </summary>
        /// <param name="maxLevel">level of the childs</param>
        /// <returns>all childs or null</returns>
        INodeCollection GetChilds(int maxLevel);

        /// <summary>
        /// gets all childs with minimum index = startIndex and maximum index = endIndex
        /// </summary>
        /// <param name="recursive">whether to retrieve all recursive nodes or only direct childs</param>
        /// <param name="startIndex">Begin index</param>
        /// <param name="endIndex">End index</param>
        /// <returns>specific childnodes or null</returns>
        INodeCollection GetChilds(bool recursive, int startIndex, int endIndex);

        /// <summary>
        /// returns the next node of this node, or the next node in the hierarchy is the node is the last node in a parent.
        /// </summary>
        /// <param name="visible">gets only the next visible node</param>
        /// <param name="opened">gets only the next visible and opened node</param>
        /// <returns>the next node</returns>
        INode GetNextNode(bool visible, bool opened);

        /// <summary>
        /// returns the next node at specified offset.
        /// </summary>
        /// <param name="visible">gets only the next visible node</param>
        /// <param name="opened">gets only the next visible and opened node</param>
        /// <param name="offset"></param>
        /// <returns>the next node at the offset</returns>
        INode GetNextNodeAtOffset(bool visible, bool opened, int offset);

        /// <summary>
        /// returns the next node of this node, or the previous node in the hierarchy is the node is the last node in a parent.
        /// </summary>
        /// <param name="visible">gets only the next visible node</param>
        /// <param name="opened">gets only the previous visible and opened node</param>
        /// <returns>the previous node</returns>
        INode GetPreviousNode(bool visible, bool opened);

        /// <summary>
        /// returns the previous node at specified offset.
        /// </summary>
        /// <param name="visible">gets only the next visible node</param>
        /// <param name="opened">gets only the next visible and opened node</param>
        /// <param name="offset"></param>
        /// <returns>the previous node at the offset</returns>
        INode GetPreviousNodeAtOffset(bool visible, bool opened, int offset);
        /// <summary>
        /// Index ranges are inclusive, matching the GetChilds overload with start and end index.
        /// </summary>
        void RemoveChilds(bool recursive);
        void RemoveChilds(int startIndex, int endIndex, bool recursive);
        void ExpandChildren();
        void ExpandChildren(int uptoLevel);
        void CollapseChildren();
        /// <summary>
        /// Reparents this node under parent at the given child position.
        /// </summary>
        void MoveNode(INode parent, int position);

        /// <summary>
        /// Opens or closes all parent nodes (and self if self is true) of this node and scroll it to visible.
        /// </summary>
        /// <param name="open">Open or close the parent nodes</param>
        /// <param name="self">Also apply the open/close Property to the caller node</param>
        void OpenToRoot(bool open, bool self);
    }

    /// <summary>
    /// A collection of INode
    /// </summary>
    public interface INodeCollection : IEnumerable<INode>
    {
        /// <summary>
        /// Collections may be snapshots; NodesType tells how they were built.
        /// </summary>
        IEnumerator GetEnumerator();
        CollectionType NodesType { get; }
        int Count { get; }

        /// <summary>
        /// at this time always returns false
        /// </summary>
        bool Dynamic { get; }
        bool Selected { set; }
        bool Visible { set; }
        bool Opened { set; }
        int Level { get; }
        INode Parent { get; }
        INode this[int index] { get; }
        void AddNode(INode node);
        void RemoveNode(INode node);
        /// <summary>
        /// valueIsIndex selects whether item is a position in the collection or a node id.
        /// </summary>
        void RemoveNode(int item, bool valueIsIndex);
        void RemoveAll();
        INode GetNode(int id);
        void DeleteAll(bool recursive);
        void Sort(IComparer comparer);
        void Sort(SortType type);

        /// <summary>
        /// All nodes are requested,
        /// so the dynamic key is not used here like in 
        /// <see cref="INode.HasChildren"/>
        /// </summary>
        bool Contains(ITreeNode node);
    }

    /// <summary>
    /// Hidden Interface for acess for all nodes in the document
    /// </summary>
    interface INodeContainer
    {
        /// <summary>
        /// Internal bookkeeping the nodes call back into to keep counts and auto ids in step.
        /// </summary>
        bool IsDynamic { get; }
        /// <summary>
        /// While locked, visible counts are not updated, so callers must unlock to recount.
        /// </summary>
        bool LockCount { get; set; }
        bool Dirty { set; }
        bool DirtyOrder { set; }
        bool ShowChildrensOfInvisibleNode { get; set; }

        void NodeAdded(INode node);
        void NodeRemoved(INode node);
        void NodeIDChanged(INode node, int newID);
        void VisibilityChanged(int count);
        /// <summary>
        /// Returns the next generated node id when GenerateNodeID is on.
        /// </summary>
        int GetAutoID();
    }
}
