/*
 * Gradient look: buttons, the thumb and the track are filled with vertical gray gradients rather
 * than flat colour. Column headers get gradients of their own. The draw methods cast the scrollbar
 * brushes back to LinearGradientBrush, so those brushes must stay that type. Pushed scrollbar
 * buttons differ only by their pen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneRaControls.Buttons;
using QuaneRaControls.Styles.SafeResources;

namespace QuaneRaControls.Styles
{
    /// <summary>
    /// Visual style with vertical gradient fills for scrollbars and column headers.
    /// </summary>
    internal sealed class GradientGrayStyle : AbstractVisualStyle
    {
        public GradientGrayStyle()
            : base(XPStyle.GradientGray)
        {
            // An angle of 90 degrees runs the gradient from top to bottom, light to darker, over
            // the 20-pixel square it is defined on.
            ScrollbarStdBrush =
                new SafeBrush(new LinearGradientBrush(new Rectangle(0, 0, 20, 20), Color.FromArgb(245, 245, 245),
                                                        Color.FromArgb(190, 190, 190), 90f), true);
            ScrollbarHltBrush =
                new SafeBrush(new LinearGradientBrush(new Rectangle(0, 0, 20, 20), Color.FromArgb(235, 235, 235),
                                                        Color.FromArgb(200, 200, 200), 90f), true);
            // The header brushes are assigned as plain brushes, not wrapped in SafeBrush like the
            // scrollbar brushes.
            HeaderBackgroundBrush = new LinearGradientBrush(new Rectangle(0, 0, 20, 20),
                Color.FromArgb(250, 250, 250), Color.FromArgb(215, 215, 215), 90f);
            HeaderHighlightBackgroundBrush = new LinearGradientBrush(new Rectangle(0, 0, 20, 20),
                Color.FromArgb(235, 235, 235), Color.FromArgb(200, 200, 200), 90f);
        }
    
        public override void DrawButton(Graphics g, ScrollbarButton button)
        {
            // A pushed button gets ScrollbarSelPen; every other state gets the standard pen.
            SafePen spen = button.State == ButtonState.Pushed ? ScrollbarSelPen : ScrollbarStdPen;
            // The pen depends on the pushed state, but the fill always uses the standard gradient.
            DrawButtonWithGradient(g, button, spen.Object, (LinearGradientBrush) ScrollbarStdBrush.Object);

            if (button.IsDisabled) 
                DrawButtonArrow(g, button, ScrollbarArrowBrushDisabled);
            else 
                DrawButtonArrow(g, button, ScrollbarArrowBrush);
        }

        public override void DrawButton(Graphics g, ThumbButton button)
        {
            // The thumb has no pushed look here: it always uses the standard pen and gradient.
            DrawButtonWithGradient(g, button, ScrollbarStdPen.Object, (LinearGradientBrush) ScrollbarStdBrush.Object);
        }

        public override void DrawButton(Graphics g, ComboButton button)
        {
            DrawComboButton(g, button, this);
        }

        public override void DrawBackground(Graphics g, Scrollbar sbar)
        {
            // The track uses the highlight gradient, so it shades slightly differently from the
            // buttons and thumb.
            DrawBackgroundWithGradient(g, sbar, (LinearGradientBrush) ScrollbarHltBrush.Object);
        }

        public override void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol)
        {
            // Unlike the flat style, a column with zero size is not skipped here.
            Rectangle rect = hcol.Rect;

            // Each step may shrink the rectangle, so the order sets what space is left for the
            // images and then the text.
            DrawHeaderColumnSeparators(g, hcol, ref rect);

            // The gradient is drawn on the rectangle as the separators left it.
            DrawHeaderColumnGradient(g, hcol, ref rect);

            DrawHeaderColumnImages(g, hcol, ref rect);

            DrawHeaderText(g, hcol, rect);
        }
    }
}
