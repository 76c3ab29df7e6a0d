/*
 * Paints a Label with its own background and text. OnPaint fills the whole control with a
 * left-to-right brush from BeginColor to EndColor, then draws Text with a brush from
 * BeginColorText to EndColorText. When IsGradient is false, each brush uses its begin color at
 * both ends, so the fill and the text come out solid. The color setters only store values, so
 * changes show at the next paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Label that paints its background and text with optional horizontal gradients.
    /// </summary>
    public class GradientLabel : Label
    {
        /// <summary>
        /// The right-hand colors (cRight, tRight) are used only while isGradient is true.
        /// </summary>
        private Color cLeft;
        private Color cRight;
        private Color tLeft;
        private Color tRight;
        private bool isGradient;

        public bool IsGradient
        {
            set
            {
                // Both branches assign the same text, so setting IsGradient always replaces Text
                // with "Preview", whatever the old or new value.
                if (isGradient)
                {
                    Text = "Preview";
                }
                else
                {
                    Text = "Preview";
                }
                isGradient = value;
            }
            get
            {
                return isGradient;
            }
        }

        public Color BeginColor
        {
            set
            {
                cLeft = value;
            }
            get
            {
                return cLeft;
            }
        }

        public Color EndColor
        {
            get
            {
                return cRight;
            }
            set
            {
                cRight = value;
            }
        }

        public Color BeginColorText
        {
            get
            {
                return tLeft;
            }
            set
            {
                tLeft = value;
            }
        }

        public Color EndColorText
        {
            get
            {
                return tRight;
            }
            set
            {
                tRight = value;
            }
        }

        public GradientLabel()
        {
            // With these defaults a new label paints as a white box with black text.
            cLeft = Color.White;
            cRight = Color.White;
            tLeft = Color.Black;
            tRight = Color.Black;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Both points lie on y=0 and span 0 to Width, so the color changes only horizontally.
            LinearGradientBrush lgb =
                new LinearGradientBrush(new Point(0, 0),
                new Point(Width, 0), cLeft,
                isGradient ? cRight : cLeft);
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            pe.Graphics.FillRectangle(lgb, rect);
            LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0),
                new Point(Width, 0), tLeft,
                isGradient ? tRight : tLeft);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            // This centres the text line vertically, for example Height 30 and Font.Height 13 give
            // 15 - 6 = 9 pixels from the top.
            int nHeightCorection = Height / 2 - Font.Height / 2;
            // The rectangle starts at that offset but keeps the full Height, so it reaches past
            // the bottom edge, and the control clips anything drawn there.
            RectangleF rect2 = new Rectangle(0, nHeightCorection, Width, Height);
            pe.Graphics.DrawString(Text, this.Font, brush, rect2, format);
        }
    }
}
