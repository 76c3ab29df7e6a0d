/*
 * Wraps one border implementation picked by BorderStyle and passes every property and Draw call
 * through to it. Create builds the first implementation, and SetBorder can later swap it for
 * another, disposing the one it replaces. Because the wrapper owns the wrapped border, disposing
 * the wrapper disposes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Borders
{
    public class Border : IBorder, IDisposable
    {
        private AbstractBorder _border;

        private Border(AbstractBorder border)
        {
            _border = border;
        }

        public void Dispose()
        {
            _border.Dispose();
        }

        /// <summary>
        /// Throws ArgumentException for any value other than None, Fixed3D or FixedSingle.
        /// </summary>
        public static Border Create(BorderStyle style)
        {
            AbstractBorder border = style switch
            {
                BorderStyle.None => new BorderNone(),
                BorderStyle.Fixed3D => new Border3D(),
                BorderStyle.FixedSingle => new BorderSingle(),
                _ => throw new ArgumentException("Unsupported value"),
            };

            Border b = new Border(border);
            return b;
        }

        public BorderStyle Name => _border.Name;

        public int Width => _border.Width;

        public Color LineColor
        {
            get => _border.LineColor;
            set => _border.LineColor = value;
        }

        public Color DefaultLineColor => _border.DefaultLineColor;

        /// <summary>
        /// Returns false and creates nothing when the style already matches. Otherwise the new
        /// border is built before the old one is disposed, so a style that throws
        /// NotImplementedException leaves the current border in place.
        /// </summary>
        internal bool SetBorder(BorderStyle style)
        {
            if (_border.Name == style)
            {
                return false;
            }

            AbstractBorder newBorder = style switch
            {
                BorderStyle.Fixed3D => new Border3D(),
                BorderStyle.FixedSingle => new BorderSingle(),
                BorderStyle.None => new BorderNone(),
                _ => throw new NotImplementedException(string.Format("BorderStyle '{0}' not implemented.", style)),
            };

            // The old border is disposed here because nothing else holds it once the field is
            // reassigned.
            _border.Dispose();
            _border = newBorder;

            return true;
        }

        public void Draw(Graphics g, Rectangle clientRect, bool highlight)
        {
            _border.Draw(g, clientRect, highlight);
        }
    }
}
