/*
 * An owner-drawn list box that offers nine fixed line widths, where each row shows a fraction
 * label, the "px" symbol and a horizontal line drawn at that width. The constructor fills Items
 * with one placeholder object per width and builds one pen per width. OnDrawItem then picks the
 * label and pen by row index alone. LineWidth converts between the selected index and a width
 * value, and selection-change events reach handlers only for indexes 0 to 8.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace EvroLix.SpreadsheetDialogs.Common
{
    public class LineWidthListBox : ListBox
    {
        /// <summary>
        /// Row labels, kept in step with widths by index: for example, "2¼" labels 2.25f.
        /// </summary>
        private static readonly string[] texts = 
        { 
            "¼",
            "½",
            "¾",
            "1",
            "1½",
            "2¼",
            "3",
            "4½",
            "6"
        };
        private static readonly string pixelSymbol = "px";
        /// <summary>
        /// Pen widths, one per row. Their order and count must match texts and the hard-coded 9 in
        /// OnSelectedIndexChanged and LineWidth.
        /// </summary>
        private static readonly float[] widths = 
        { 
            0.25f, 
            0.5f, 
            0.75f, 
            1.0f,
            1.5f, 
            2.25f, 
            3f, 
            4.5f, 
            6f 
        };

        private Pen _selectionRectPen;
        private Color _selectionBackColor;
        private Brush _textBrush;
        private Pen[] _pens;

        public LineWidthListBox()
        {
            // With OwnerDrawFixed and 20-pixel rows, OnDrawItem paints every row itself.
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 20;
            _selectionRectPen = new Pen(
                Color.FromKnownColor(
                KnownColor.ActiveBorder),
                2f);
            SelectionBackgroundColor =
                Color.FromKnownColor(KnownColor.ButtonFace);

            Items.Clear();
            _pens = new Pen[widths.Length];
            for (int i = 0; i < widths.Length; ++i)
            {
                // Items are blank placeholders, so the row index is the only link to a label and a
                // pen.
                Items.Add(new object());
                // Each pen takes ForeColor as it is at construction, and the pens are not rebuilt
                // later.
                _pens[i] = new Pen(ForeColor, widths[i]);
            }
            _textBrush = new SolidBrush(ForeColor);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Skips indexes outside the width table, such as -1.
            if (e.Index < 0 || e.Index >= widths.Length)
                return;

            e.DrawBackground();
            e.DrawFocusRectangle();

            // Layout: the label sits at X+4 and "px" at X+20, and the line runs from X+36 to 4
            // pixels before the right edge at mid-height. For bounds X=0, Y=40, width 120, height
            // 20, the line goes from 36 to 116 at y=50.
            const int marginToLine = 36;
            int x1 = e.Bounds.X + marginToLine;
            int x2 = e.Bounds.Right - 4;
            int y = e.Bounds.Y + e.Bounds.Height / 2;

            // Anti-aliasing is switched on for this row only, and the previous mode is put back
            // afterwards, so the shared Graphics is left as it was found.
            var oldmode = e.Graphics.SmoothingMode;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawString(
                texts[e.Index],
                e.Font,
                _textBrush,
                e.Bounds.X + 4,
                e.Bounds.Y + 4);
            e.Graphics.DrawString(
                pixelSymbol,
                e.Font,
                _textBrush,
                e.Bounds.X + 20,
                e.Bounds.Y + 4);
            e.Graphics.DrawLine(_pens[e.Index], x1, y, x2, y);
            e.Graphics.SmoothingMode = oldmode;
        }

        /// <summary>
        /// Fire only when a valid item is selected.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if ((this.SelectedIndex >= 0) && (this.SelectedIndex < 9))
            {
                base.OnSelectedIndexChanged(e);
            }
        } // OnSelectedIndexChanged()

        #region Properties

        [Browsable(true)]
        [Description("Specifies the color of the selected item rectangle.")]
        public Color SelectionRectangleColor
        {
            get { return _selectionRectPen.Color; }
            // The colour lives in the pen itself, so setting it replaces the pen with a new one of
            // width 1.5.
            set { _selectionRectPen = new Pen(value, 1.5f); }
        }

        [Browsable(true)]
        [Description("Specifies the color of the selected item background.")]
        public Color SelectionBackgroundColor
        {
            get { return _selectionBackColor; }
            set { _selectionBackColor = value; }
        }

        public float LineWidth
        {
            // Returns -1 when no row in range 0 to 8 is selected.
            get { return ((this.SelectedIndex >= 0) && (this.SelectedIndex < 9)) ? widths[this.SelectedIndex] : -1; }
            set
            {
                // Every entry that doesn't match sets SelectedIndex to -1, and an exact float
                // match selects its row and stops. For 1.5f, entries 0 to 3 clear the selection
                // and entry 4 selects it; 2.0f leaves -1.
                for (int i = 0; i < widths.Length; i++)
                {
                    if (value == widths[i])
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                    else
                        this.SelectedIndex = -1;
                }
            }
        }
        [DefaultValue(null)]
        [Browsable(false)]
        [DesignOnly(true)]
        public new ObjectCollection Items
        {
            get { return base.Items; }
        }
        #endregion
    }

}
