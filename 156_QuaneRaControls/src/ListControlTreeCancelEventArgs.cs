/*
 * Holds two event-data classes for tree edits. ListControlTreeCancelEventArgs passes
 * ClickArea.None to its base and adds a writable CancelAction flag that starts false.
 * ListControlValidateEventArgs adds the proposed new value, which handlers may read or replace.
 */
namespace QuaneRaControls
{
    public class ListControlTreeCancelEventArgs : ListControlTreeEventArgs
    {
        private bool _cancel = false;


        internal ListControlTreeCancelEventArgs(ITreeNodeExt2 node, int columnID)
        : base(node, columnID, ClickArea.None)
        {
        }


        public bool CancelAction
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }


    public sealed class ListControlValidateEventArgs : ListControlTreeCancelEventArgs
    {
        /// <summary>
        /// The false initializer never survives, because the only constructor overwrites it with
        /// newValue.
        /// </summary>
        private object _newValue = false;


        internal ListControlValidateEventArgs(ITreeNodeExt2 node, int columnID, object newValue)
        : base(node, columnID)
        {
            _newValue = newValue;
        }


        public object NewObject
        {
            get { return _newValue; }
            set { _newValue = value; }
        }
    }

}
