namespace QuaneRaControls
{
    /// <summary>
    /// Provide data for ListView.OnDeleting event.
    /// </summary>
    public sealed class ListControlDeletingEventArgs : ListControlCancelEventArgs
    {
        #region Field/Property

        /// <summary>
        /// The first/last flags are fixed when the event is created; only MakeRecursive may be
        /// changed by handlers.
        /// </summary>
        private readonly bool _nodeIsFirst;
        private readonly bool _nodeIsLast;
        private bool _recursive;

        /// <summary>
        /// Set by a handler to ask for the node's subtree to be deleted as well.
        /// </summary>
        public bool MakeRecursive
        {
            set { _recursive = value; }
            get { return _recursive; }
        }
        public bool IsFirst
        {
            get { return _nodeIsFirst; }
        }
        public bool IsLast
        {
            get { return _nodeIsLast; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the ListControlDeletingEventArgs class.
        /// </summary>
        /// <param name="node">Node that are been deleted.</param>
        /// <param name="nodeIsFirst">Whether node is firt node.</param>
        /// <param name="nodeIsLast">Whether node is last node.</param>
        internal ListControlDeletingEventArgs(ITreeNodeExt2 node, bool nodeIsFirst, bool nodeIsLast)
            :
                base(node)
        {
            _nodeIsFirst = nodeIsFirst;
            _nodeIsLast = nodeIsLast;
        }

        #endregion
    }
}
