using System;
using System.Drawing;

namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// Contains data for Expand and Collapse events.
    /// </summary>
    public class CollapsiblePanelEventArgs : EventArgs
    {
        /// <summary>
        /// The panel passed to the constructor must not be null, because its Size is read right
        /// away.
        /// </summary>
        CollapsiblePanel panel;
        Size size;
        /// <summary>
        /// Creates a new instance of <see cref="CollapsiblePanelEventArgs"/> class.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        public CollapsiblePanelEventArgs(CollapsiblePanel sender)
        {
            panel = sender;
            // The size is copied when the arguments are built, so it stays the size at event time
            // even if the panel resizes later.
            size = sender.Size;
        }
        /// <summary>
        /// Gets the source of the event.
        /// </summary>
        public CollapsiblePanel GetPanel
        {
            get
            {
                return panel;
            }
        }
        /// <summary>
        /// Gets <see cref="Size"/> of the source at the time of the event.
        /// </summary>
        public Size GetSize
        {
            get
            {
                return size;
            }
        }
    }

    /// <summary>
    /// Cancellable <see cref="CollapsiblePanelEventArgs"/>.
    /// </summary>
    public class CollapsiblePanelCancelEventArgs : CollapsiblePanelEventArgs
    {
        /// <summary>
        /// Creates a new instance of <see cref="CollapsiblePanelCancelEventArgs"/> class.
        /// </summary>
        /// <param name="cancel">Value to which the <see cref="Cancel"/> is initialized.</param>
        /// <param name="sender">The source of the event.</param>
        public CollapsiblePanelCancelEventArgs(bool cancel, CollapsiblePanel sender)
            :base(sender)
        {
            // The handler sets Cancel to stop the expand or collapse; the constructor argument is
            // only the starting value.
            this.Cancel = cancel;
        }
        /// <summary>
        /// Gets or sets a value indicating whether 
        /// the <see cref="CollapsiblePanel.Expand"/> and
        /// <see cref="CollapsiblePanel.Collapse"/> event should be canceled.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
