using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// Provides information about paste events
    /// </summary>
    public sealed class ListControlPasteEventArgs : ListControlCancelEventArgs
    {
        /// <summary>
        /// The clipboard data is passed in as given and may be inspected before a handler cancels
        /// the paste.
        /// </summary>
        private readonly IDataObject _data;

        internal ListControlPasteEventArgs(ITreeNodeExt2 node, IDataObject data)
            : base(node)
        {
            _data = data;
        }

        /// <summary>
        /// Data to paste
        /// </summary>
        public IDataObject ClipboardData
        {
            get { return _data; }
        }
    }
}
