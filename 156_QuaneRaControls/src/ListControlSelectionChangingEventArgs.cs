/*
 * Cancelable selection-change event data that adds a target column id. When the object is built
 * from a node alone, NewColumnID is -1.
 */
namespace QuaneRaControls
{
    public sealed class ListControlSelectionChangingEventArgs : ListControlCancelEventArgs
    {
        private readonly int _newColumnID;


        internal ListControlSelectionChangingEventArgs(ITreeNode node) : base(node)
        {
            _newColumnID = -1;
        }

        internal ListControlSelectionChangingEventArgs(ITreeNode node, int newColumnID) : base(node)
        {
            _newColumnID = newColumnID;
        }


        public int NewColumnID 
        { 
            get { return _newColumnID; } 
        }
    }
}
