/*
 * Event data carrying a browser item, plus a subclass that also reports whether the item is
 * checked.
 */
using System;

namespace EltaNor.Controls.DesignerCommon
{
    public class CustomBrowserItemEventArgs : EventArgs
    {
        public CustomBrowserItem Item{
            get;
            set;
        }
    }

    public class CheckedCustomBrowserItemEventArgs : CustomBrowserItemEventArgs
    {
        public bool Checked
        {
            get;
            set;
        }
    }
}
