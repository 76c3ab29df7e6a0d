/*
 * Event arguments that carry a context browser node's data and let a handler cancel the action
 * through the inherited Cancel flag.
 */
namespace EltaNor.Controls
{
    using System.ComponentModel;

    public class ContextBrowserCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Set once in the constructor. The class exposes it only through the read-only Item
        /// property.
        /// </summary>
        ContextBrowserDocumentBase.NodeData _item;

        public ContextBrowserDocumentBase.NodeData Item
        {
            get
            {
                return _item;
            }
        }

        /// <param name="item"></param>
        public ContextBrowserCancelEventArgs(ContextBrowserDocumentBase.NodeData item)
        {
            _item = item;
        }
    }
}
