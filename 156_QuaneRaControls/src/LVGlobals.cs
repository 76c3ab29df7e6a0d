/*
 * Holds the shared brushes, pens and triangle regions for painting arrow buttons, plus
 * DrawArrowButton, which paints one button. System style is handed to ControlPaint; other styles
 * fill the rectangle with a solid or gradient background, an optional highlight and a black
 * triangle. The triangles are built once around the origin, moved to the button's centre for each
 * draw and moved back afterwards, so every call reuses the same Region objects.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuaneRaControls
{
    internal static class LVGlobals
    {
        /// <summary>
        /// Static, so setting GrayStyle changes the gradients for every control in the process; it
        /// starts true, so the gray pair is used until it is cleared.
        /// </summary>
        private static bool _colorStyleGray = true;

        private static readonly SolidBrush buttonBrush = new SolidBrush(Color.Black);
        private static readonly SolidBrush stdSolidBrush = new SolidBrush(SystemColors.Control);
        private static readonly SolidBrush hltSolidBrush = new SolidBrush(Color.FromArgb(100, SystemColors.ControlDark));
        /// <summary>
        /// Each gradient spans a fixed 20 by 20 rectangle at the origin with angle 90, so it runs
        /// from the first colour at the top to the second 20 pixels lower, wherever the button is
        /// drawn.
        /// </summary>
        private static readonly LinearGradientBrush stdGradBrush = new LinearGradientBrush(new Rectangle(0, 0, 20, 20),
            Color.FromArgb(235, 235, 254), Color.FromArgb(129, 169, 226),
            90f);
        private static readonly LinearGradientBrush hltGradBrush = new LinearGradientBrush(new Rectangle(0, 0, 20, 20),
            Color.FromArgb(255, 242, 200), Color.FromArgb(255, 210, 148),
            90f);
        private static readonly LinearGradientBrush stdGradBrushGray = new LinearGradientBrush(new Rectangle(0, 0, 20, 20),
            Color.FromArgb(236, 232, 235), Color.FromArgb(203, 199, 184),
            90f);
        private static readonly LinearGradientBrush hltGradBrushGray = new LinearGradientBrush(new Rectangle(0, 0, 20, 20),
            Color.FromArgb(234, 234, 234), Color.FromArgb(250, 248, 243),
            90f);
        private static readonly Pen borderPen = new Pen(SystemColors.ControlDark);
        private static readonly Pen borderSelPen = new Pen(SystemColors.ControlDarkDark);

        private static readonly Region rgnDown;
        private static readonly Region rgnUp;
        private static readonly Region rgnLeft;
        private static readonly Region rgnRight;

        public static bool GrayStyle
        {
            set { _colorStyleGray = value; }
            get { return _colorStyleGray; }
        }

        public static Brush StandardBrush
        {
            get { return stdSolidBrush; }
        }

        public static Brush StandardGradientBrush
        {
            get 
            {
                return _colorStyleGray
                    ? stdGradBrushGray
                    : stdGradBrush;
            }            
        }

        public static Brush HighlightBrush
        {
            get { return hltSolidBrush; }
        }

        public static Brush HighlightGradientBrush
        {
            get
            {
                return _colorStyleGray
                    ? hltGradBrushGray
                    : hltGradBrush;
            }
        }

        /// <summary>
        /// Always the gray gradient, whatever GrayStyle says; DrawArrowButton uses it for every
        /// arrow except Combo.
        /// </summary>
        private static Brush StandardGrayGradientBrush
        {
            get { return stdGradBrushGray; }
        }

        public static Pen StandardPen
        {
            get { return borderPen; }
        }

        public static Pen SelectionPen
        {
            get { return borderSelPen; }
        }

        static LVGlobals()
        {
            checked
            {
                GraphicsPath p = new GraphicsPath();

                // With y growing downward, a flat edge at y = -1 and a tip at (0, 3) make a
                // triangle pointing down.
                p.AddPolygon(new Point[]
                    {
                        new Point(-3, -1),
                        new Point(3 + 1, -1),
                        new Point(0, 3)
                    });
                rgnDown = new Region(p);

                p.Reset();
                p.AddPolygon(new Point[]
                    {
                        new Point(-4, 2),
                        new Point(4, 2),
                         new Point(0, -3)
                    });
                rgnUp = new Region(p);

                p.Reset();
                p.AddPolygon(new Point[]
                    {
                        new Point(-2, 0),
                        new Point(2, -4),
                        new Point(2, 4)
                    });
                rgnLeft = new Region(p);

                p.Reset();
                p.AddPolygon(new Point[]
                    {
                        new Point(2, 0),
                        new Point(-2, -4),
                        new Point(-2, 4)
                    });
                rgnRight = new Region(p);
            }
        }

        public static void DrawArrowButton(
            Graphics g,
            Rectangle r,
            ArrowButton button,
            XPStyle style,
            ButtonState state,
            bool highlight)
        {
            // The cast passes the ArrowButton value unchanged as a ScrollButton, so Up, Down, Left
            // and Right must share their numeric values with ScrollButton.
            if (style == XPStyle.System)
            {
                if (button == ArrowButton.Combo)
                    ControlPaint.DrawComboButton(g, r, state);
                else
                    ControlPaint.DrawScrollButton(g, r, (ScrollButton)button, state);
                return;
            }

            LinearGradientBrush linBrush = null;
            Region reg = null;
            // For Standard style linBrush stays null, which does no harm because StandardBrush is
            // chosen for the fill below.
            if ((style == XPStyle.Gradient) || (style == XPStyle.GradientGray))
            {
                if (button == ArrowButton.Combo)
                    linBrush = StandardGradientBrush as LinearGradientBrush;
                else
                    linBrush = StandardGrayGradientBrush as LinearGradientBrush;
            }
            switch (button)
            {
                case ArrowButton.Down:
                case ArrowButton.Combo:
                    reg = rgnDown;
                    break;

                case ArrowButton.Up:
                    reg = rgnUp;
                    break;

                case ArrowButton.Left:
                    reg = rgnLeft;
                    break;

                case ArrowButton.Right:
                    reg = rgnRight;
                    break;
            }

            Region arrowExtReg = null;
            checked
            {
                // Centres the shared triangle in r using integer halves; for r at (30, 5) sized 16
                // by 20 it moves by (38, 15).
                reg.Translate(r.X + r.Width / 2, r.Y + r.Height / 2);
            }

            if ((r.X > 20) || (r.Y > 20))
                arrowExtReg = reg.Clone();

            g.FillRectangle(
                (style == XPStyle.Standard) ? StandardBrush : linBrush,
                r);

            if (highlight)
                g.FillRectangle(
                    (style == XPStyle.Standard) ? HighlightBrush : HighlightGradientBrush,
                    r);

            // Drawn after both fills so the arrow stays on top; the copy is filled when one was
            // made, otherwise the shared region.
            g.FillRegion(buttonBrush, arrowExtReg ?? reg);

            checked
            {
                // Moves the shared region back by the same amounts; without this the offsets would
                // pile up and the next call would draw the arrow in the wrong place.
                reg.Translate(0 - r.X - r.Width / 2, 0 - r.Y - r.Height / 2);
            }

            // Shrinking by one keeps the outline inside r, because DrawRectangle with a one-pixel
            // pen also paints the column at X + Width and the row at Y + Height; r is a copy, so
            // the caller's rectangle is unchanged.
            if (style == XPStyle.Standard || button != ArrowButton.Combo)
            {
                --r.Width;
                --r.Height;
                g.DrawRectangle(borderPen, r);
            }
        }
    }
}
