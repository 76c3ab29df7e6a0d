using System;

namespace AlnoLix.ObjectModel
{
    [Flags]
    public enum CheckStatus
    {
        /// <summary>
        /// Error is 0, so it cannot be tested with HasFlag; compare for equality instead.
        /// </summary>
        Error = 0,
        CheckedIn = 1,
        CheckedOutByMe = 2,
        CheckedOutByOther = 4,
        /// <summary>
        /// Available for editing: checked out by the current user.
        /// </summary>
        Available = CheckedOutByMe,
        // The names the client forms (186) use.
        CheckedOutByOthers = CheckedOutByOther,
        CheckedOutBySelf = CheckedOutByMe,
        NotUnderVersion = 8,
        UnderCheckOut = CheckedOutByMe,
        // The name the client's report pane (169) filters items that are not checked out under.
        NotCheckedOut = CheckedIn,
        // The other names the client's panes (169) use: checked out to the user (CheckedIn*/Valid name the user's hold there), to another user,
        // or not checked out; checked out through a parent, removed and excluded are states this model does not report.
        CheckedOut = CheckedOutByMe, CheckedOutOwn = CheckedOutByMe, OutIn = CheckedOutByMe, Checked = CheckedOutByMe,
        CheckedInByUser = CheckedOutByMe, Valid = CheckedOutByMe,
        CheckedOutOther = CheckedOutByOther, CheckedOutByOtherUser = CheckedOutByOther, OutOther = CheckedOutByOther, Locked = CheckedOutByOther,
        CheckedInOther = CheckedOutByOther, Invalid = CheckedOutByOther,
        In = CheckedIn, NotChecked = CheckedIn, NotCheckedIn = CheckedIn, New = NotUnderVersion,
        CheckedOutIndirect = 16, Removed = 32, Excluded = 64,
        // The names the application studio admin tool (040) tests: the user's own hold; an item inside checked out, a state this model does not report.
        CheckedOutByUser = CheckedOutByMe, SubitemCheckedOut = 128
    }
}
