/*
 * Event data carrying a MemberData that is fixed at construction and read-only afterwards.
 */
using System;
using EltaNor.DatabaseObjectModel;

namespace EltaNor.Controls {
    public class MemberEventArgs : EventArgs {
        private readonly MemberData _member;
        public MemberData Member {
            get { return _member; }
        }
        public MemberEventArgs(MemberData member) {
            _member = member;
        }
    }
}
