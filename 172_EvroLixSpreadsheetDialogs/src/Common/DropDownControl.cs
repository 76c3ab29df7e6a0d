/*
 * Base user control with overridable closing flags. By default, deactivation and auto-hide are
 * allowed, Esc and Return report true, and Space and Up Arrow report false.
 */
using System.Windows.Forms;
using QuateTo.Tools;

namespace EvroLix.SpreadsheetDialogs.Common
{
    public class DropDownControl : UserControl
    {
        public virtual bool CanDeactivate
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanAutoHide
        {
            get
            {
                return true;
            }
            // The setter discards its value, so CanAutoHide stays true unless a subclass overrides
            // both accessors.
            set
            {
            }
        }

        public virtual bool HideByEsc
        {
            get
            {
                return true;
            }
        }

        public virtual bool HideByReturn
        {
            get
            {
                return true;
            }
        }

        public virtual bool HideBySpace
        {
            get
            {
                return false;
            }
        }

        public virtual bool HideByUpArrow
        {
            get
            {
                return false;
            }
        }
    }
}
