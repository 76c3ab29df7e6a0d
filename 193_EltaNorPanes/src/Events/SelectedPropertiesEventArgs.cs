/*
 * Wraps the object of a properties-selected event. The value is stored without any check or
 * conversion and exposed read-only as object, so handlers must cast it themselves.
 */
using System;

namespace EltaNor.Panes.Events
{
    public sealed class SelectedPropertiesEventArgs : EventArgs
    {
        #region Private variables
        private object _object;
        #endregion

        #region Constructors

        internal SelectedPropertiesEventArgs(object @object)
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
