/*
 * Carries the object of a properties-selecting event together with a cancel flag. Unlike the
 * selected variant, handlers can set CancelAction, which starts false.
 */
using System;

namespace EltaNor.Panes.Events
{
    public sealed class SelectingPropertiesEventArgs : EventArgs
    {
        #region Private variables
        private object _object;
        private bool _cancel;
        #endregion

        #region Constructors

        internal SelectingPropertiesEventArgs(object @object)
        {
            _object = @object;
            _cancel = false;
        }

        #endregion

        #region Public properties
        public object Object
        {
            get { return _object; }
        }
        /// <summary>
        /// Nothing resets this between handlers, so a true set by one handler is still there for
        /// the next.
        /// </summary>
        public bool CancelAction
        {
            get { return _cancel; }
            set { _cancel = value; }
        } 
        #endregion
    }
}
