/*
 * Exposes a ListViewCombo's icon and edit options to callers: every property reads or writes the
 * same-named property on the combo handed to the internal constructor, so this wrapper holds no
 * copy of those values.
 */
namespace QuaneRaControls
{

    public abstract class InnerComboBase
    {
        private readonly ListViewCombo _combo;


        internal InnerComboBase(ListViewCombo combo)
            : base()
        {
            _combo = combo;
        }


        protected ListViewCombo Combo
        {
            get { return _combo; }
        }


        public bool ShowNodeIcon
        {
            get { return Combo.ShowNodeIcon; }
            set { Combo.ShowNodeIcon = value; }
        }

        public bool ShowNodeIconEdit
        {
            get { return Combo.ShowNodeIconEdit; }
            set { Combo.ShowNodeIconEdit = value; }
        }

        public bool AllowEdit
        {
            get { return Combo.AllowEdit; }
            set { Combo.AllowEdit = value; }
        }
    }

}
