/*
 * Draws XOR-inverted frame outlines straight onto the screen as drag feedback. Each rectangle
 * becomes a frame region, the outer rectangle minus an inset copy. The frame regions are XORed
 * into one region, which becomes the clip region of the screen DC. That area is then filled with a
 * checkerboard pattern brush using PATINVERT. Since the fill inverts pixels, drawing the same
 * rectangles again over an unchanged screen restores it.
 */
using System;
using System.Text;
using System.Drawing;

using EltaNor.WindowsHooks;
using System.Drawing.Imaging;

namespace EltaNor.CollapsiblePanels
{
    /// <summary>
    /// Class for drawing a drag-rectangle.
    /// </summary>
    public sealed class DragRectangle
    {
        /// <summary>
        /// One pattern brush, created when the type is initialized and shared by every draw call.
        /// </summary>
        static Rubber _rubber = new Rubber();

        internal class Rubber : IDisposable
        {
            IntPtr _hbrRubber;

            internal Rubber()
            {
                //now let's create the brush we use to draw one of our rectangles
                Bitmap pattern = new Bitmap(8, 8, PixelFormat.Format32bppArgb);
                Color White = Color.FromArgb(255, 255, 255, 255);
                Color Black = Color.FromArgb(255, 0, 0, 0);
                // Flipping after every pixel and again after every column makes pixel (x,y) white
                // when x+y is even: (0,0) white, (0,1) and (1,0) black, a one-pixel checkerboard.
                bool alternate = true; //only used to change the pattern
                for (int x = 0; x < 8; ++x)
                {
                    for (int y = 0; y < 8; ++y)
                    {
                        pattern.SetPixel(x, y, alternate ? White : Black);
                        alternate = !alternate;
                    }
                    alternate = !alternate;
                }
                // The GDI bitmap handle is passed through lbHatch, which BS_PATTERN reads as the
                // brush's pattern bitmap.
                IntPtr hPattern = pattern.GetHbitmap();
                LOGBRUSH lBrush = new LOGBRUSH() { lbStyle = BrushStyles.BS_PATTERN, lbHatch = hPattern.ToInt64() };
                _hbrRubber = Gdi32.CreateBrushIndirect(ref lBrush);
            }

            /// <summary>
            /// Runs only if Dispose was not called; both paths zero the handle, so the brush is
            /// deleted at most once.
            /// </summary>
            ~Rubber()
            {
                if (_hbrRubber != IntPtr.Zero)
                {
                    Gdi32.DeleteObject(_hbrRubber);
                    _hbrRubber = IntPtr.Zero;
                }
            }

            internal IntPtr Handle
            {
                get
                {
                    return _hbrRubber;
                }
            }

            #region IDisposable Members

            public void Dispose()
            {
                if (_hbrRubber != IntPtr.Zero)
                {
                    Gdi32.DeleteObject(_hbrRubber);
                    _hbrRubber = IntPtr.Zero;
                }
                GC.SuppressFinalize(this);
            }

            #endregion
        }

        /// <summary>
        /// Draws a drag rictangle on the screen.
        /// </summary>
        /// <param name="rcDragRect">A rectangle to be drawn.</param>
        /// <param name="nFrameWidth"></param>
        public static void DrawDragRectangle(Rectangle rcDragRect, int nFrameWidth)
        {
            DrawDragRectangles(new Rectangle[] { rcDragRect }, nFrameWidth);
        }

        /// <summary>
        /// Draws the drags rectagles on the screen.
        /// </summary>
        /// <param name="rcDragRects">An array of rectangles to be drawn</param>
        /// <param name="nFrameWidth"></param>
        public static void DrawDragRectangles(Rectangle[] rcDragRects, int nFrameWidth)
        {
            // An empty array draws nothing.
            if (rcDragRects.Length <= 0)
            {
                return;
            }

            IntPtr hRegion = CreateFrameRegion(rcDragRects[0], nFrameWidth);

            for (int i = 1; i < rcDragRects.Length; ++i)
            {
                IntPtr hCurrent = CreateFrameRegion(rcDragRects[i], nFrameWidth);
                // XOR drops the overlap of two frames from the region, so overlapping parts are
                // not inverted.
                Gdi32.CombineRgn(hRegion, hRegion, hCurrent, CombineFlags.RGN_XOR);
                Gdi32.DeleteObject(hCurrent);
            }

            IntPtr hdc = User32.GetDC(IntPtr.Zero);
            Gdi32.SelectClipRgn(hdc, hRegion);

            // get the clipping box to make drawing quicker
            RECT clipBox = RECT.empty();
            // The bounding box of the clip region limits PatBlt to the frames' extent, and
            // clipping keeps the inversion on frame pixels only.
            Gdi32.GetClipBox(hdc, ref clipBox);

            IntPtr hOldBrush = Gdi32.SelectObject(hdc, _rubber.Handle);
            Gdi32.PatBlt(hdc, clipBox.Left, clipBox.Top, clipBox.Width, clipBox.Height, RasterOperations.PATINVERT);

            // The clip region and the previous brush are restored before the shared screen DC is
            // released.
            Gdi32.SelectClipRgn(hdc, IntPtr.Zero);
            Gdi32.SelectObject(hdc, hOldBrush);
            Gdi32.DeleteObject(hRegion);
            User32.ReleaseDC(IntPtr.Zero, hdc);
        }

        static IntPtr CreateFrameRegion(Rectangle rect, int nFrameWidth)
        {
            RECT tmpRect = RECT.Convert(rect);
            IntPtr hRegion = Gdi32.CreateRectRgnIndirect(ref tmpRect);

            // With a non-positive width, or a frame at least as wide or tall as the rectangle
            // (width 10, frame 10), the whole rectangle is used.
            if (nFrameWidth <= 0 || rect.Width <= nFrameWidth || rect.Height <= nFrameWidth)
            {
                return hRegion;
            }

            // Insetting a 100x50 rectangle by 4 on each side leaves 92x42; XOR with the outer
            // leaves a 4-pixel border.
            tmpRect.Inflate(-nFrameWidth, -nFrameWidth);
            IntPtr hInner = Gdi32.CreateRectRgnIndirect(ref tmpRect);

            RECT emptyRect = RECT.empty();
            IntPtr hFrame = Gdi32.CreateRectRgnIndirect(ref emptyRect);
            Gdi32.CombineRgn(hFrame, hRegion, hInner, CombineFlags.RGN_XOR);
            Gdi32.DeleteObject(hRegion);
            Gdi32.DeleteObject(hInner);

            return hFrame;
        }
    }
}
