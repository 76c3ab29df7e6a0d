/*
 * Describes a pending selection change with both the old and the new value. It inherits Cancel
 * from CancelEventArgs, whose parameterless base constructor sets it to false.
 */
using System.ComponentModel;

namespace EltaNor.Panes.Events
{
    public sealed class SelectionChangingEventArgs : CancelEventArgs
    {
        #region Private variables
        private object oldSelection;
        private object newSelection;

        #endregion
        #region Constructors

        internal SelectionChangingEventArgs(object oldSelection, object newSelection)
        {
            this.oldSelection = oldSelection;
            this.newSelection = newSelection;
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Returns the value passed in as oldSelection, which is the selection still in place while
        /// the change is pending.
        /// </summary>
        public object CurrentSelection
        {
            get { return oldSelection; }
        }
        public object NewSelection
        {
            get { return newSelection; }
        } 
        #endregion
    }
}
