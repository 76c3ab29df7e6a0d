using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// Interface for direct access to a ListTreeControl
    /// </summary>
    public interface IDocViewInterOp
    {
        /// <summary>
        /// Gets or sets the size of the data buffer. Setting a larger buffer decreases potential data reload for large trees.
        /// </summary>
        int DataBufferSize { get; set; }
        /// <summary>
        /// Returns count visible nodes from offset after node; inverse walks the hierarchy
        /// reversed.
        /// </summary>
        ITreeNodeCollection GetVisibleNodes(ITreeNode node, int count, int offset, bool inverse);
        ITreeNode GetNextVisibleNode(ITreeNode current, bool enabled, bool inverse);
        ITreeNode GetPreviousVisibleNode(ITreeNode current, bool enabled, bool inverse);
        ITreeNode GetVisibleNodeAtOffset(ITreeNode current, int offset, bool enabled, bool inverse);
        ITreeNode GetFirstVisibleNode(bool inverse);
        ITreeNode GetLastVisibleNode(bool inverse);
        /// <summary>
        /// Starts dragging the nodes held in the data object.
        /// </summary>
        void DragNodes(IDataObject data);
    }
}
