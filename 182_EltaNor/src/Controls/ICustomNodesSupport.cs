using QuaneRaControls;

namespace EltaNor.Controls
{
    /// <summary>
    /// This is an interface for components that can support custom nodes.
    /// </summary>
    public interface ICustomNodesSupport
    {

        /// <summary>
        /// Invokes a custom reload for the node passed.
        /// </summary>
        void CustomReload(ITreeNode rootNode);

        /// <summary>
        /// Determines wether the passed node is a custom node or not.
        /// </summary>
        bool IsCustomNode(ITreeNode node);

        /// <summary>
        /// When a custom node was entered, this method is used to invoke any custom reloads.
        /// </summary>
        void CustomEnterBranch(ITreeNode node);

    }

}
