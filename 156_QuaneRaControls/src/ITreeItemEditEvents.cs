/*
 * Declares callbacks around editing, adding, validating, moving, deleting and double-clicking
 * nodes; every method ending in -ing, and ValidateNodeChange, returns bool, and each out parameter
 * must be assigned by the implementer before returning.
 */
namespace QuaneRaControls {

    public interface ITreeItemEditEvents {
        bool NodeEditing(int columnID);
        void NodeEdited(int columnID);
        bool NodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 newParentNode);
        void NodeAdded(ITreeNodeExt2 node);
        bool ValidateNodeChange(int columnID, ref object newValue);
        bool NodeMoving(ITreeNodeExt2 targetNode);
        bool NodeDataMoving(ITreeNodeExt2 targetNode, int targetPosition, ref ITreeItemData newProvider);
        void NodeMoved();
        bool NodeDeleting(ref bool recursive);
        bool NodeDataDeleting(ref bool recursive);
        void NodeDeleted();
        void NodeDoubleClicked(out ListViewCommands command);
    }
}
