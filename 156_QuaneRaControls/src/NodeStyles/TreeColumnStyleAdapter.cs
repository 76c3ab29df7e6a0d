/*
 * Presents a TreeColumn's item settings as a node style. Font, text brush and alignment come from
 * the column, while the background, selected and disabled brushes are null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.NodeStyles
{
    internal class TreeColumnStyleAdapter: AbstractNodeStyle
    {
        readonly TreeColumn _column;

        public TreeColumnStyleAdapter(TreeColumn column)
        {
            _column = column;
        }

        public override bool IsValid
        {
            // The other members read _column without a null check, so they can be used only while
            // this returns true.
            get { return !(_column == null); }
        }

        #region Properties

        public override Brush Background
        {
            get { return null; }
        }

        public override Font Font
        {
            get { return _column.ItemFont; }
        }

        public override SolidBrush TextBrush
        {
            get { return _column.ItemBrush; }
        }

        public override SolidBrush TextBrushSelected
        {
            get { return null; }
        }

        public override SolidBrush TextBrushDisabled
        {
            get { return null; }
        }
        public override HorizontalAlignment TextHorizontalAlignment
        {
            get { return _column.ItemAlignment; }
        }

        #endregion
    }
}
