/*
 * Event data that pairs a MemberData, held by MemberEventArgs, with a Checked flag that handlers
 * can change.
 */
using System;
using EltaNor.DatabaseObjectModel;

namespace EltaNor.Controls {
    public class MemberCheckedEventArgs : MemberEventArgs {
        private Boolean _checked;

        public MemberCheckedEventArgs(MemberData member, Boolean @checked)
            : base(member) {
            _checked = @checked;
        }
        public Boolean Checked {
            get { return _checked; }
            set { _checked = value; }
        }
    }
}
