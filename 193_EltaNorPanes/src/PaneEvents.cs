namespace EltaNor.Panes
{
    using System;

    /// <summary>
    /// Event for pane selection and other events
    /// </summary>
    /// <typeparam name="TCommand">An <see langword="enum"/> of all commands for the derived pane. </typeparam>
    public class PaneEventArgs<TCommand> : EventArgs where TCommand : struct
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only, so handlers cannot swap the object
        /// the event is about.
        /// </summary>
        private IPaneObjectAccessor<TCommand> paneObject;

        /// <summary>
        /// Creates a new <see cref="PaneEventArgs{TCommand}"/> event.
        /// </summary>
        /// <param name="_paneObject">The selected pane object.</param>
        public PaneEventArgs(IPaneObjectAccessor<TCommand> _paneObject)
        {
            // A null accessor is allowed; FireShowSettings passes null when no node is given.
            paneObject = _paneObject;
        }

        /// <summary>
        /// Gets the selected pane object.
        /// </summary>
        public IPaneObjectAccessor<TCommand> PaneObject
        {
            get
            {
                return paneObject;
            }
        }
    }

    /// <summary>
    /// Cancel Event for pane selection changes
    /// </summary>
    /// <typeparam name="TCommand">An <see langword="enum"/> of all commands for the derived pane. </typeparam>
    public class PaneCancelEventArgs<TCommand> : PaneEventArgs<TCommand> where TCommand : struct
    {
        /// <summary>
        /// Creates a new <see cref="PaneCancelEventArgs{TCommand}"/> event.
        /// </summary>
        /// <param name="paneObject">The selected pane object.</param>
        public PaneCancelEventArgs(IPaneObjectAccessor<TCommand> paneObject)
            : base(paneObject)
        {
        }

        /// <summary>
        /// Gets or set a value indicating whether the selection change should be cancelled.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
