/*
 * Declares before-and-after callbacks for opening and closing a node's branch, a ranged data
 * request with a sort order, and a column-button click.
 */
namespace QuaneRaControls {

    public interface ITreeItemEvent {
        void BranchOpening(ITreeNode node);
        void BranchOpened(ITreeNode node);
        void BranchClosing(ITreeNode node);
        void BranchClosed(ITreeNode node);
        void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder);
    }

    public interface ITreeItemEventExt : ITreeItemEvent {
        void ButtonSubControlClick(int columnID);
    }
}
