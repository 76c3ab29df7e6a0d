/*
 * Defines the event argument types a list or tree control passes to its handlers. Each type adds
 * fields to the one it derives from: first a node and click area, then a column id, then either a
 * pressed key or a cancel flag, and finally drag-and-drop data. Handlers can write back only
 * through DefaultAction, CancelAction and DragDropData.
 */
using System;
using System.Windows.Forms;

namespace QuaneRaControls
{
    public class ListControlEventArgs : EventArgs
    {
        private readonly ClickArea clickArea;
        private readonly ITreeNode node;

        internal ListControlEventArgs(ITreeNode node, ClickArea clickArea)
        {
            this.node = node;
            this.clickArea = clickArea;
        }

        internal ListControlEventArgs(ITreeNode node)
        {
            this.node = node;
            this.clickArea = ClickArea.None;
        }

        public ITreeNode Node { get { return node; } }
        public ClickArea ClickArea { get { return clickArea; } }
    }

    public class ListControlTreeEventArgs : ListControlEventArgs
    {
        /// <summary>
        /// Both constructors replace the -1 initializer, so CurrentColumnID always holds the value
        /// the caller passed.
        /// </summary>
        private readonly int _columnID = -1;

        public ListControlTreeEventArgs(ITreeNodeExt2 node, int columnID)
            : base(node)
        {
            _columnID = columnID;
        }

        internal ListControlTreeEventArgs(ITreeNodeExt2 node, int columnID, ClickArea clickArea)
            : base(node, clickArea)
        {
            _columnID = columnID;
        }

        public int CurrentColumnID { get { return _columnID; } }
    }

    public sealed class ListControlSpecialKeyDownEventArgs : ListControlTreeEventArgs
    {
        private Keys _key;
        /// <summary>
        /// Starts true, so it stays true unless a handler sets it to false.
        /// </summary>
        private bool _defaultAction = true;

        internal ListControlSpecialKeyDownEventArgs(ITreeNodeExt2 node, int columnID, Keys key)
            : base(node, columnID, ClickArea.None)
        {
            _key = key;
        }

        public Keys Key { get { return _key; } }
        public bool DefaultAction { get { return _defaultAction; } set { _defaultAction = value; } }
    }

    public class ListControlCancelEventArgs : ListControlEventArgs
    {
        /// <summary>
        /// Stays false until a handler sets CancelAction.
        /// </summary>
        private bool _cancel;

        internal ListControlCancelEventArgs(ITreeNode node)
            : base(node)
        {
        }

        public bool CancelAction { get { return _cancel; } set { _cancel = value; } }
    }

    public sealed class ListControlDropEventArgs : ListControlCancelEventArgs
    {
        private readonly ITreeNodeExt2 _nodeOver;
        private readonly DragDropPosition _position;
        /// <summary>
        /// Unlike the other fields it is not readonly, so a handler can swap the dropped data
        /// through DragDropData.
        /// </summary>
        private IDataObject _data;

        /// <summary>
        /// Only the first node reaches the base class as Node; the node under the pointer and the
        /// drop position are kept separately in NodeOver and Position.
        /// </summary>
        internal ListControlDropEventArgs(ITreeNodeExt2 node, IDataObject data, ITreeNodeExt2 nodeOver,
            DragDropPosition position)
            : base(node)
        {
            _data = data;
            _nodeOver = nodeOver;
            _position = position;
        }

        public IDataObject DragDropData { get { return _data; } set { _data = value; } }
        public ITreeNodeExt2 NodeOver { get { return _nodeOver; } }
        public DragDropPosition Position { get { return _position; } }
    }
}
