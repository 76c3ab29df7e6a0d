using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// Internal custom class used for displaying a button.
    /// </summary>
    public class SubButton : Button
    {
        #region Private Variables

        private readonly ListViewTree _view;
        private SolidBrush _textBrush;
        private bool _highlightControl;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SubButton class.
        /// </summary>
        /// <param name="view">Owning ListViewTree.</param>
        public SubButton(ListViewTree view)
        {
            // Remember parent control
            _view = view;

            // Set default state
            _textBrush = null;
            _highlightControl = false;

            // No point being selectable, just looks messy.
            TabStop = false;

            // Want to ignore margins so bounds remain correct
            Margin = Padding.Empty;

            // System appearance hands drawing to the OS; every other appearance is painted by
            // OnPaint.
            if (view.Appearance == XPStyle.System)
            {
                // We want the normal appearance
                FlatStyle = FlatStyle.System;
                SetStyle(ControlStyles.UserPaint, false);
            }
            else
            {
                SetStyle(ControlStyles.UserPaint, true);
                FlatStyle = FlatStyle.Flat;
            }

            // We don't want the mouse taking control and focus from the main control.
            // By making the control not selectable we ensure it doesn't happen. The
            // main control keeps the focus and thus any mouse hover activation etc.
            SetStyle(ControlStyles.Selectable, false);
        }

        #endregion
        
        #region Protected Overrides

        protected override void WndProc(ref Message msg)
        {
            base.WndProc(ref msg);

            // Include standard key inputs
            if (msg.Msg == 0x0087)
            {
                // Include Return, Left, Right, Up and Down as being standard keys
                msg.Result = new IntPtr(0x0081 | msg.Result.ToInt32());
            }
        }
        
        protected override void OnPaint(PaintEventArgs pe)
        {
            var g = pe.Graphics;
            var outer = ClientRectangle;
            // Shrunk by one pixel so DrawRectangle's right and bottom edges stay inside the client
            // area.
            outer.Height -= 1;
            outer.Width -= 1;

            // Convert text alignment to a text flags value
            var flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            flags |= AlignmentToFlags(TextAlign);

            switch (_view.Appearance)
            {
                case XPStyle.System:
                    // The background is cleared in the view's colour first so the corners the
                    // renderer leaves bare match the list.
                    g.Clear(_view.ActiveStyle.BackColor);
                    ButtonRenderer.DrawButton(g, ClientRectangle, Text, Font, flags, true, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
                    break;
                case XPStyle.Gradient:
                case XPStyle.GradientGray:
                    // Draw the background
                    g.FillRectangle(_highlightControl ? LVGlobals.HighlightGradientBrush : LVGlobals.StandardGradientBrush, ClientRectangle);
                    g.DrawRectangle(_highlightControl ? LVGlobals.SelectionPen : LVGlobals.StandardPen, outer);
                    break;
                default:
                    // Fill entire background
                    if (_highlightControl)
                        g.FillRectangle(LVGlobals.StandardBrush, ClientRectangle);
                    // When highlighted the standard fill is painted and then fully covered by the
                    // highlight fill.
                    g.FillRectangle(_highlightControl ? LVGlobals.HighlightBrush : LVGlobals.StandardBrush, ClientRectangle);
                    
                    // Draw border around background
                    g.DrawRectangle(_highlightControl ? LVGlobals.SelectionPen : LVGlobals.StandardPen, outer);
                    break;
            }

            if (_view.Appearance != XPStyle.System)
            {
                // Draw the text
                outer.Height++;
                outer.Width++;
                // TextBrush starts as null and has to be assigned before any non-System appearance
                // paints, or this line throws.
                TextRenderer.DrawText(g, Text, Font, outer, TextBrush.Color, flags);
            }
        }
        
        protected override void OnMouseEnter(EventArgs e)
        {
            _highlightControl = true;
            Invalidate();
        }
        
        protected override void OnMouseLeave(EventArgs e)
        {
            _highlightControl = false;
            Invalidate();
        }

        /// <summary>
        /// Keyboard entry highlights the button the same way mouse hover does.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            _highlightControl = true;
            Invalidate();
        }
        
        protected override void OnLeave(EventArgs e)
        {
            _highlightControl = false;
            Invalidate();
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Intercept certain keys before they reach base control
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    // The arrow keys hand control back to the view, which gets the key to decide
                    // the next move.
                    _view.HideEditingSubControl(e.KeyCode);
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // We do not want the received focus, the parent should always should have it
            _view.Focus();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // Remove focus rectangle from parent control
            _view.Invalidate();
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets and sets the colour used for drawing the text.
        /// </summary>
        public SolidBrush TextBrush
        {
            get { return _textBrush; }
            set { _textBrush = value; }
        }

        #endregion
        #region Private Methods

        private static TextFormatFlags AlignmentToFlags(ContentAlignment alignment)
        {
            // Default adds no flags, so the top and left alignments need no bits of their own.
            var flags = TextFormatFlags.Default;

            switch (alignment)
            {
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    break;
            }

            // Left alignment adds no flag, which is why this branch is left empty.
            if ((alignment == ContentAlignment.BottomLeft) ||
                (alignment == ContentAlignment.MiddleLeft) ||
                (alignment == ContentAlignment.TopLeft))
                // left = left
            {
            }
            else if ((alignment == ContentAlignment.BottomCenter) ||
                     (alignment == ContentAlignment.MiddleCenter) ||
                     (alignment == ContentAlignment.TopCenter))
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            else if ((alignment == ContentAlignment.BottomRight) ||
                     (alignment == ContentAlignment.MiddleRight) ||
                     (alignment == ContentAlignment.TopRight))
            {
                flags |= TextFormatFlags.Right;
            }

            return flags;
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Calculate the width required for a button at least as big as one and a half
        /// times the size of the parent. This is so all three way gradient buttons have
        /// a big enough middle to intercept mouse clicks. Normal button are symmetrical.
        /// </summary>
        /// <param name="rect">Parents bounding rectangle.</param>
        /// <returns>Width of the button needed.</returns>
        public static int CalculateWidth(Rectangle rect)
        {
            // One and a half times the height, using integer division: a height of 15 gives 22.
            return (rect.Height * 3) / 2;
        }

        #endregion
    }
}
