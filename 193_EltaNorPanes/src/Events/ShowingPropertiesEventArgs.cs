/*
 * Wraps the object whose properties are to be shown. It has the same shape as the selected
 * variant: a read-only value set by the internal constructor, with no cancel flag.
 */
using System;

namespace EltaNor.Panes.Events
{
    public sealed class ShowingPropertiesEventArgs : EventArgs
    {
        #region Private variables
        private object _object;
        #endregion

        #region Constructors

        internal ShowingPropertiesEventArgs(object @object)
        {
            _object = @object;
        }

        #endregion

        #region Public properties
        public object Object
        {
            get { return _object; }
        }
        #endregion
    }
}
