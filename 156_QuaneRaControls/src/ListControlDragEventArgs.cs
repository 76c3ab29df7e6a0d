/*
 * Event data for drag operations. It carries the dragged node collection, fixed at construction,
 * and an IDataObject that handlers may replace through DragDropData's setter.
 */
using System;
using System.Windows.Forms;

namespace QuaneRaControls
{
    public sealed class ListControlDragEventArgs : EventArgs
    {
        private readonly ITreeNodeCollection _collection;
        private IDataObject _data;


        internal ListControlDragEventArgs(ITreeNodeCollection collection, IDataObject data)
        {
            _collection = collection;
            _data = data;
        }


        public ITreeNodeCollection DragDropNodes
        {
            get { return _collection; }
        }

        public IDataObject DragDropData
        {
            get { return _data; }
            set { _data = value; }
        }
    }
}
