/*
 * Event data that adds a member unique name to the Cancel flag inherited from CancelEventArgs, so
 * a handler can cancel the action on that member.
 */
using System;
using System.ComponentModel;

namespace EltaNor.Controls {
    public class MemberBrowserCancelEventArgs : CancelEventArgs {
        #region -- Поля --
        private String _memberUniqueName;
        #endregion // -- Поля --

        #region -- Свойства --
        /// <summary>
        /// Settable, so the name can be changed after construction.
        /// </summary>
        public String MemberUniqueName {
            set { _memberUniqueName = value; }
            get { return _memberUniqueName; }
        }
        #endregion // -- Свойства --
        #region -- Конструкторы --
        public MemberBrowserCancelEventArgs(String memberUniqueName) {
            _memberUniqueName = memberUniqueName;
        }
        #endregion // -- Конструкторы --
    }
}
