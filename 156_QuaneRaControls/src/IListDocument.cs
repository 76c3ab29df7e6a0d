using System;
using System.Collections;
using System.Windows.Forms;

namespace QuaneRaControls;
/// <summary>
/// interface to deal with <see cref="ITreeNode"/> (Base for nodes with columns and nodes for combobox)
/// </summary>
public interface IListBaseDocument
{
    /// <summary>
    /// Returns a new rootnode
    /// </summary>
    ITreeNode RootNode { get; }

    /// <summary>
    /// gets the number of node in the root node
    /// </summary>
    int Count { get; }

    /// <summary>
    ///  gets the number of visible nodes in the root node
    /// </summary>
    int VisibleCount { get; }

    /// <summary>
    /// The data mode could currently be only internal
    /// </summary>
    DocDataMode DataMode { get; }

    /// <summary>
    /// should be setted to true, when the inserted strings are complete.
    /// Using this property avoids redrawing the node tree
    /// </summary>
    bool Update { get; set; }

    /// <summary>
    /// gets or sets the current sorting order
    /// </summary>
    SortOrder SortingOrder { get; set; }

    /// <summary>
    /// automatically generate a node ID when a node is created (<c>Default: </c>true)
    /// </summary>
    bool GenerateNodeID { get; set; }

    /// <summary>
    /// Interface to handle the events.
    /// Description of <see cref="IEventCallback"/>
    /// </summary>
    IEventCallback Events { get; set; }

    /// <summary>
    /// When signaled the document is build after requesting the child nodes.
    /// </summary>
    bool DynamicData { get; set; }

    /// <summary>
    /// when set all Childs of a node are checked / unchecked together with the parent node.
    /// </summary>
    bool AutoCheckChildren { get; set; }

    /// <summary>
    /// when set a node and their childs will disabled / enabled by modifying its parent.
    /// </summary>
    bool AutoDisableChildren { get; set; }

    /// <summary>
    /// Allow or disallow nodes being dragged out of the tree. <c>Default</c>: false
    /// </summary>
    bool AllowNodeDraggingOut { get; set; }

    /// <summary>
    /// Tooltips are produced by <see cref="IEventCallback.NeedTooltip(ITreeNode)"/>
    /// Use this if you wish to do so (set false when you use <see cref="ITreeNode.Tooltip"/>)
    /// </summary>
    bool TooltipViaEvent { get; set; }

    /// <summary>
    /// Gets or sets the sorting mode
    /// </summary>
    SortMode SortingMode { get; set; }

    /// <summary>
    /// Gets or sets the comparer used for sorting
    /// </summary>
    IComparer SortingComparer { get; set; }

    /// <summary>
    /// gets the node where the <i>match</i> function returns true.
    /// Description of <see cref="INode.GetChild(Predicate{INode})"/>
    /// </summary>
    ITreeNode GetNode(Predicate<ITreeNode> match);

    /// <summary>
    /// gets the node where the <i>match</i> function returns true.
    /// Description of <see cref="INode.GetChild(Predicate{INode})"/>
    /// </summary>
    ITreeNode GetNode<TUserData>(Predicate<TUserData> match);

    /// <summary>
    /// gets nodes matching the specified conditions
    /// </summary>
    ITreeNodeCollection GetNodes(Predicate<ITreeNode> match);

    /// <summary>
    /// gets the node with the name <i>name</i>
    /// </summary>
    /// <param name="name">name of searched node</param>
    /// <returns>The node or null</returns>
    ITreeNode GetNode(string name);

    /// <summary>
    /// gets the node to node.ID = <i>id</i>.
    /// </summary>
    /// <param name="id">node ID to search</param>
    /// <returns> the node or null</returns>
    ITreeNode GetNode(int id);

    /// <summary>
    /// gets all nodes with node.Name == <i>name</i>
    /// </summary>
    /// <param name="name">The name of the wanted nodes</param>
    /// <returns>Collection of nodes or null</returns>
    ITreeNodeCollection GetNodes(string name);

    /// <summary>
    /// gets all nodes that are within node.Level >= <i>levelStart</i> and node.Level lesser equals <i>levelEnd</i>
    /// </summary>
    ITreeNodeCollection GetNodes(int levelStart, int levelEnd);

    /// <summary>
    /// gets all current selected nodes and null if there are none.
    /// </summary>
    /// <returns>All selected nodes as a collection or null</returns>
    ITreeNodeCollection GetSelection();

    /// <summary>
    /// gets all checked nodes or null when non are checked.
    /// </summary>
    ITreeNodeCollection GetCheckedNodes();

    /// <summary>
    /// removes the node from the document and all views should access it in the future
    /// <remarks>
    /// When there is no node with this id do nothing.
    /// </remarks>
    /// </summary>
    /// <param name="id">The ID of the node to remove</param>
    /// <param name="recursive">Remove also all childs recursively</param>
    void RemoveNode(int id, bool recursive);

    /// <summary>
    /// removes the node from the document and all views should access it in the future
    /// </summary>
    /// <param name="name">The name of the node to remove</param>
    /// <param name="recursive">Remove also all childs recursively</param>
    void RemoveNode(string name, bool recursive);

    /// <summary>
    /// deletes all data of the document and all views should handle this
    /// </summary>
    void RemoveAll();

    /// <summary>
    /// selects/activates the node (it has focus) and deselects all other nodes.
    /// </summary>
    /// <param name="id">The node ID to select. Must exist in the document.</param>
    /// <returns>The newly selected node</returns>
    ITreeNode SelectNode(int id);

    /// <summary>
    /// selects the node and sets the focus to the specified column
    /// (the added editable control will have the focus)
    /// </summary>
    ITreeNode SelectNode(int id, bool activate, int columnID);

    /// <summary>
    /// ensures the visibility of the node, while opening all parent nodes
    /// </summary>
    void EnsureNodeVisible(int id);

    /// <summary>
    /// ensures the visibility of the node, while opening all parent nodes
    /// </summary>
    void EnsureNodeVisible(string name);

    /// <summary>
    /// call this when the selection and/or focus changed but the document was not informed
    /// </summary>
    void EnsureSelectionVisible();

    #region Fill-Methods



    /// <summary>
    /// fill the document with additional data provided by the enumerator
    /// </summary>
    /// <param name="enumerator">The enumerator with the same returned TreeItemData</param>
    void Fill(IEnumerator enumerator);

    /// <summary>
    /// Fills the document with nodes
    /// <remarks>
    /// The root containes following dummy nodes respecting to the ID's which are interpreted as follows:
    /// <c>-3</c> Normal Treenode with columns, <c>-4</c> Combonode, <c>-5</c> Treenode with extended columns,
    /// <c>-6</c> Combonode with child node support, <c>-11</c> - <c>-1</c> the level of the parent defining the levelrange -11 to -1 starting at level 0  
    /// After <c>OptimizeDocument()</c> is called all dummy nodes will be removed and the nodes reparented.
    /// </remarks>
    /// </summary>
    /// <param name="items">an array of ITreeItemData with ID's to structure the document</param>
    /// <returns>true if the item was added in the right order</returns>
    bool AddNodesStructure(TreeItemData[] items);

    /// <summary>
    /// Call this to optimize a document generated with <see cref="AddNodesStructure(TreeItemData[])"/>.
    /// </summary>
    /// <remarks>
    /// Could also be accessed with <c>OptimizeDocument()</c>. 
    /// <see cref="AddNodesStructure(TreeItemData[])"/> for additional information
    /// </remarks>
    void OptimizeDocument();

    #endregion

    /// <summary>
    /// adds an errornode, this can be used to signal errors during opening of a document
    /// </summary>
    /// <param name="text">the error text</param>
    void AddError(string text);

    /// <summary>
    /// removes the error note and other errornodes
    /// </summary>
    void RemoveError();

}
/// <summary>
/// Document for list views with data columns; one document can serve several registered views.
/// </summary>
public interface IListBoxDocument : IListBaseDocument
{
    /// <summary>
    /// Sets or returns the id of the column, to use for sorting
    /// </summary>
    int SortColumnID { get; set; }

    /// <summary>
    /// The number of column in this document
    /// </summary>
    int ColumnCount { get; }

    /// <summary>
    /// An active View can react on movement to another node.
    /// Other registered views will not react.
    /// <remarks>
    /// Perhaps it is advisable to move away from this concept,
    /// because we use multiple documents for a view (see ListViewCombo's insideDoc).
    /// </remarks>
    /// </summary>
    ListViewBox CurrentView { get; set; }

    /// <summary>
    /// When <c>True</c> an autogenerated id is assigned to all new datacolumns.
    /// like <see cref="IListBaseDocument.GenerateNodeID"/>
    /// </summary>
    bool GenerateColumnID { get; set; }

    /// <summary>
    /// Call this for every ListView which uses this document.
    /// The Initial <c>TreeItemData</c> should be a clone.
    /// </summary>
    /// <param name="listView">The ListView to register</param>
    /// <param name="initialView">Use this when the view should react to movement in the document</param>
    void RegisterView(ListViewBox listView, ListViewBox initialView);

    /// <summary>
    /// The inverse of <c>RegisterView</c>
    /// </summary>
    /// <param name="idListView">The ListView to unregister</param>
    void UnregisterView(ListViewBox idListView);

    /// <summary>
    /// Adds a lookup id for looking up data text with <i>id</i> for node with data id <i>id</i>(<c>AddDataColumn (2)</c> looks up node "Data(2,x)" on columns configured with column id 1 and 3)
    /// </summary>
    /// <param name="id">the (column/node)id ("Column" id + 1, could be automatically generated)</param>
    /// <returns>returns the added column id.</returns>
    int AddDataColumn(int id);

    /// <summary>
    /// Removes an existing data column id.
    /// If there are data nodes, this columns will never be accessed anymore
    /// </summary>
    /// <param name="columnId">The column id</param>
    void RemoveDataColumn(int columnId);

    #region Fill-Methods

    /// <summary>
    /// dummy ID see <see cref="IListBaseDocument.AddNodesStructure(TreeItemData[])"/>
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    bool AddNodesStructure(TreeItemDataExt[] items);

    #endregion
}

/// <summary>
/// Document settings for tree views with editable nodes and subcontrols; the Allow and Add
/// properties mirror flags in NodeEditMode.
/// </summary>
public interface IListTreeDocument
{
    /// <summary>
    /// Specifies that this document uses ExtendedControls as SubControls
    /// </summary>
    bool AllowSubControls { get; set; }

    /// <summary>
    /// If true, all SubControls are shared between columns and nodes with the same id, otherwise each column has its own instance
    /// </summary>
    bool ShareSubControls { get; set; }

    /// <summary>
    /// When <c>True</c> an autogenerated id is assigned to all new subcontrols (not shared)
    /// </summary>
    bool GenerateSubControlID { get; set; }

    /// <summary>
    /// Sets or gets the behavior of the document for editing, adding and deleting nodes
    /// </summary>
    EditMode NodeEditMode { get; set; }

    /// <summary>
    /// returns true when <see cref="NodeEditMode"/> has the edit flag
    /// </summary>
    bool AllowNodeEdit { get; set; }

    /// <summary>
    /// returns true when column <see cref="NodeEditMode"/> has the flag
    /// </summary>
    bool AllowColumnEdit { get; set; }

    /// <summary>
    /// <c>True</c> when <see cref="NodeEditMode"/> has the add flag
    /// </summary>
    bool AllowNodeAdding { get; set; }

    /// <summary>
    /// <c>True</c> when <see cref="NodeEditMode"/> has the delete flag
    /// </summary>
    bool AllowNodeDeleting { get; set; }

    /// <summary>
    /// when true adding a new node uses <see cref="IEventCallbackExt2.NodeAdding"/>
    /// </summary>
    bool AddNodeExternal { get; set; }

    /// <summary>
    /// When true a added node is added as child of a node otherwise the node is added as parent.
    /// </summary>
    bool AddNodeAsChild { get; set; }

    /// <summary>
    /// When true added parent nodes / child nodes are copied from the source changing only the text of the node.
    /// </summary>
    bool AddNodeInheritColumns { get; set; }

    /// <summary>
    /// When true a newly added node starts editing.
    /// </summary>
    bool AddNodeAndEdit { get; set; }

    /// <summary>
    /// Default text used when adding a node
    /// </summary>
    string DefaultAddedNodeName { get; set; }

    /// <summary>
    /// When true nodes are able to dragged outside the this listview.
    /// </summary>
    bool AllowNodeDraggingOut { get; set; }

    /// <summary>
    /// When true nodes are able to dragged in the this listview.
    /// </summary>
    bool AllowNodeDraggingIn { get; set; }

    /// <summary>
    /// When true nodes can moved inside this listview by dragging them.
    /// </summary>
    bool AllowNodeMoving { get; set; }

    /// <summary>
    /// When true nodes can copied and moved like moving inside this listview by dragging them.
    /// </summary>
    bool AllowNodeCopyAndMove { get; set; }

    /// <summary>
    /// Specifies if there is an errornode added
    /// </summary>
    /// <see cref="IListBaseDocument.AddError(string)"/>
    bool HasErrors { get; }

    /// <summary>
    /// Get all shared controls.
    /// See <see cref="IListViewTree.AttachSubControlData(ISubControl)"/>
    /// </summary>
    /// <returns>returns a collection of the shared subcontrols</returns>
    ISubControlCollection GetSharedControls();

    /// <summary>
    /// Call this before opening a document to assign the shared controls to a TreeViewBox.
    /// When using <see cref="IListViewTree.SetDocument(IListBaseDocument)"/> this is already done.
    /// </summary>
    /// <param name="controlData">The ISubControl containing the shared control to attach</param>
    void AttachSubControlData(ISubControl controlData);

    #region Fill-Methods

    /// <summary>
    /// dummy ID see <see cref="IListBaseDocument.AddNodesStructure(TreeItemData[])"/>
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    bool AddNodesStructure(TreeItemDataExt2[] items);
    #endregion
}
