/*
 * Callback interfaces a document uses to report to its client. The base interface covers
 * selection, dragging, tooltips, dynamic loading, branch open and close, and check state. Derived
 * interfaces add combo text and added nodes, column sorting and sizing, and node editing, adding,
 * moving, deleting, dropping and clipboard events. Sender can only be set, so the document hands
 * itself to the implementer.
 */
using System.Windows.Forms;

namespace QuaneRaControls;

/// <summary>
/// Interface to receive the events of a document
/// </summary>
public interface IEventCallback
{
    /// <summary>
    /// The document sending the events
    /// </summary>
    IListBaseDocument Sender { set; }

    bool SelectionChanging(ITreeNode newNode);
    void SelectionChanged(ITreeNode newNode);
    IDataObject NodeDragging(ITreeNodeCollection nodes);
    void NodeDragged(ITreeNodeCollection nodes);
    string NeedTooltip(ITreeNode node);
    void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder);
    int NeedDynamicCount(ITreeNode node);
    void BranchOpening(ITreeNode node);
    void BranchOpened(ITreeNode node);
    void BranchClosing(ITreeNode node);
    void BranchClosed(ITreeNode node);
    void NodeCheckStateChanged(ITreeNode node);
}

/// <summary>
/// Events of a combobox document
/// </summary>
public interface IEventCallbackCombo : IEventCallback
{
    /// <summary>
    /// newText is passed by ref, so the implementer can replace the text the document receives
    /// back.
    /// </summary>
    bool TextChanging(ref string newText);
    void TextChanged(string newText);
    void NodeAdded(ITreeNode node);
}

/// <summary>
/// Events of a document with columns
/// </summary>
public interface IEventCallbackExt : IEventCallback
{
    /// <summary>
    /// Because allowSort is an out parameter, every implementation must assign it before returning.
    /// </summary>
    void ColumnSorting(int idColumn, out bool allowSort);
    void ColumnSorted(int idColumn, SortOrder sortOrder);
    /// <summary>
    /// allowSize is an out parameter and must likewise be assigned in every implementation.
    /// </summary>
    void ColumnSizing(int idColumn, out bool allowSize);
    void ColumnSized(int idColumn);
}

/// <summary>
/// Events of a document with editable nodes and subcontrols
/// </summary>
public interface IEventCallbackExt2 : IEventCallbackExt
{
    bool NodeEditing(ITreeNodeExt2 node, int columnID);
    void NodeEdited(ITreeNodeExt2 node, int columnID);
    /// <summary>
    /// Both out parameters must be assigned on every return path, even when the method returns
    /// false.
    /// </summary>
    bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 newParentNode);
    void NodeAdded(ITreeNodeExt2 node);
    /// <summary>
    /// newValue is passed by ref, so validation can substitute a different value as well as
    /// returning a result.
    /// </summary>
    bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue);
    bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target);
    void NodeMoved(ITreeNodeExt2 node);
    /// <summary>
    /// recursive is passed by ref, so the implementer can change whether the children are deleted
    /// too.
    /// </summary>
    bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive);
    void NodeDeleted(ITreeNodeExt2 node);
    void ButtonSubControlClick(ITreeNodeExt2 node, int columnID);
    bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData);
    bool DataDropping(ITreeNodeExt2 parent, IDataObject data);
    void NodeDropped(ITreeNodeExt2 node);
    IDataObject NodeCopying(ITreeNodeExt2 node);
    bool DataPasting(ITreeNodeExt2 node, IDataObject data);
}
