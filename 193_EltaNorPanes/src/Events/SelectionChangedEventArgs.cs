/*
 * Reports the selection after a change as a plain object. Unlike the changing variant, it holds no
 * previous value and offers no cancel flag.
 */
using System;

namespace EltaNor.Panes.Events
{
    public sealed class SelectionChangedEventArgs : EventArgs
    {
        #region Private variables
        private object selection;

        #endregion
        #region Constructors

        internal SelectionChangedEventArgs(object selection)
        {
            this.selection = selection;
        }

        #endregion

        #region Public properties
        public object Selection
        {
            get { return selection; }
        } 
        #endregion
    }
}
