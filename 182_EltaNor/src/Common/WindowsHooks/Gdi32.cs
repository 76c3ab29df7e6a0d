namespace EltaNor.WindowsHooks
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The gdi32 functions the drag rectangle of the collapsible panels (034) calls.
    /// </summary>
    public static class Gdi32
    {
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateBrushIndirect(ref LOGBRUSH lplb);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern int CombineRgn(IntPtr hrgnDest, IntPtr hrgnSrc1, IntPtr hrgnSrc2, CombineFlags fnCombineMode);

        [DllImport("gdi32.dll")]
        public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);

        [DllImport("gdi32.dll")]
        public static extern int GetClipBox(IntPtr hdc, ref RECT lprc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool PatBlt(IntPtr hdc, int nXLeft, int nYLeft, int nWidth, int nHeight, RasterOperations dwRop);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateRectRgnIndirect(ref RECT lprc);
    }

    /// <summary>
    /// How CombineRgn joins two regions.
    /// </summary>
    public enum CombineFlags
    {
        RGN_XOR = 3
    }

    /// <summary>
    /// The raster operation PatBlt applies.
    /// </summary>
    public enum RasterOperations : uint
    {
        PATINVERT = 0x005A0049
    }

    /// <summary>
    /// The style of a brush LOGBRUSH describes.
    /// </summary>
    public enum BrushStyles : uint
    {
        BS_PATTERN = 3
    }

    /// <summary>
    /// A brush as CreateBrushIndirect reads it; for BS_PATTERN, lbHatch holds the pattern bitmap's handle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LOGBRUSH
    {
        public BrushStyles lbStyle;
        public uint lbColor;
        public long lbHatch;
    }

    /// <summary>
    /// A rectangle by its edges, as the region and clip functions read and write it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width { get { return Right - Left; } }

        public int Height { get { return Bottom - Top; } }

        public static RECT empty()
        {
            return new RECT();
        }

        public static RECT Convert(Rectangle rect)
        {
            return new RECT { Left = rect.Left, Top = rect.Top, Right = rect.Right, Bottom = rect.Bottom };
        }

        /// <summary>
        /// Grows the rectangle by dx on the left and right and by dy on the top and bottom (shrinks it for negative values).
        /// </summary>
        public void Inflate(int dx, int dy)
        {
            Left -= dx;
            Top -= dy;
            Right += dx;
            Bottom += dy;
        }
    }
}
