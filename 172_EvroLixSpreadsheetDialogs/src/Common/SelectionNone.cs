using System.Windows.Forms;
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.Common
{
    /// <summary>
    /// Provides an implementation of a selection control which represents the 'none' choice.
    /// It is filled with a gray checkerboard hatch.
    /// </summary>
    public class SelectionNone:TextSelection
    {
        /// <summary>
        /// A single static brush is shared by every instance and is never disposed.
        /// </summary>
        private static readonly Brush HatchBrush = new
            System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard,
            Color.Gray, Color.White);

        /// <summary>
        /// Overridden OnPaint method.
        /// </summary>
        /// <param name="e">PaintEventArgs from the owner dialog.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The background is filled only over the clip area, which is the part being repainted.
            e.Graphics.FillRectangle(BrushBackground, e.ClipRectangle);

            // One pixel is taken off each side so that DrawRectangle's right and bottom edges stay
            // inside the control.
            Rectangle innerRectangle = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            //Selection setup
            if (Selected)
            {
                if (Highlighted)
                {
                    e.Graphics.FillRectangle(HatchBrush, innerRectangle);
                    e.Graphics.DrawRectangle(SelectionBorder, innerRectangle);
                }
                else
                {
                    e.Graphics.FillRectangle(HatchBrush, innerRectangle);
                    e.Graphics.DrawRectangle(SelectionBorder, innerRectangle);
                }
            }
            else
            {
                if (Highlighted)
                {
                    e.Graphics.FillRectangle(HatchBrush, innerRectangle);
                    e.Graphics.DrawRectangle(SelectionBorder, innerRectangle);
                }
                else
                {
                    // The hatch is always drawn. The selection border is left out only when the
                    // control is neither selected nor highlighted.
                    e.Graphics.FillRectangle(HatchBrush, innerRectangle);
                }
            }
            //Custom color setup
            if (CustomColor != Color.Empty)
            {
                // A custom colour swatch is drawn over the hatch when one is set.
                e.Graphics.FillRectangle(BrushCustomColor, ColorRectangle);
                e.Graphics.DrawRectangle(PenSeparator, ColorRectangle);
            }

            //Draw the focus rectangle.
            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, e.ClipRectangle);
            }
        }
    }
}
