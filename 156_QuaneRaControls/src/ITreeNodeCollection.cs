/*
 * Extends INodeCollection with lookup by index and name and write-only HasCheckBox, CheckState and
 * Disabled properties.
 */
namespace QuaneRaControls {


    public interface ITreeNodeCollection : INodeCollection {
        bool HasCheckBox { set; }
        CheckboxState CheckState { set; }
        bool Disabled { set; }
        ITreeNode ActiveNode { get; }
        ITreeNode this[int index] { get; }
        void RemoveNode(string name);
        ITreeNode GetNode(string name);
    }
}
