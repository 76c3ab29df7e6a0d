/*
 * Exposes the wrapped combo's document, tree-line flags and icon as public properties; every
 * getter and setter passes straight to the base class's Combo, so nothing is stored here.
 */
namespace QuaneRaControls
{
    /// <summary>
    /// Inner ComboBox class wrapping ListViewCombo.
    /// </summary>
    public class InnerExtendedCombo : InnerComboBase
    {
        /// <summary>
        /// Internal, so only this assembly can wrap a ListViewCombo this way.
        /// </summary>
        internal InnerExtendedCombo(ListViewCombo combo) : base(combo)
        {
        }

        public IListBaseDocument Document
        {
            get { return Combo.UsedDocument; }
            set { Combo.UsedDocument = value; }
        }

        public bool TreeLines
        {
            get { return Combo.TreeLines; }
            set { Combo.TreeLines = value; }
        }

        public bool TreeLinesForRootItem
        {
            get { return Combo.TreeLinesForRootItem; }
            set { Combo.TreeLinesForRootItem = value; }
        }

        public int Icon
        {
            get { return Combo.Icon; }
            set { Combo.Icon = value; }
        }
    }
}
