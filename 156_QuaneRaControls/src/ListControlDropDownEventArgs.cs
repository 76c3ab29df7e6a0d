/*
 * Read-only event data for a drop-down change, recording whether it opened and whether it was
 * cancelled. Both flags come only from the internal constructor.
 */
using System;

namespace QuaneRaControls
{
    public sealed class ListControlDropDownEventArgs : EventArgs
    {
        private readonly bool _cancelled;
        private readonly bool _opened;


        internal ListControlDropDownEventArgs(bool opened, bool cancelled)
        {
            _opened     = opened;
            _cancelled  = cancelled;
        }


        public bool Opened
        {
            get { return _opened; }
        }

        public bool Cancelled
        {
            get { return _cancelled; }
        }
    }
}
