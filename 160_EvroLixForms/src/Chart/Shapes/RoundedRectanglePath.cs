/*
 * Builds a closed GraphicsPath for a rectangle with any chosen set of corners rounded. It walks
 * the corners clockwise from top-left, adding a quarter arc for each corner whose flag is set and
 * a single point for each other corner, and lets the path join them into straight edges. A radius
 * that is zero or negative, or a rectangle with no width or height, yields a plain rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.Forms.Chart.Shapes
{
    /// <summary>
    /// Builds the outline of a rectangle whose chosen corners are rounded with the given radius.
    /// </summary>
    internal static class RoundedRectanglePath
    {
        /// <summary>
        /// corners is a flag set; any mix of the four corner flags can be given, and none means
        /// sharp corners with the same path shape as a rectangle.
        /// </summary>
        public static GraphicsPath Create(RectangleF rect, int radius, RectangleCorners corners)
        {
            // The radius cannot exceed half the shorter side.
            float r = Math.Min(radius, Math.Min(rect.Width, rect.Height) / 2);
            // Arcs are drawn in a d x d square. Example: a 100 x 40 rectangle with radius 30 gets
            // r = 20 and d = 40.
            float d = 2 * r;
            GraphicsPath path = new GraphicsPath();
            // Also taken when the rectangle has zero or negative width or height, since r then
            // falls to zero or below.
            if (r <= 0)
            {
                path.AddRectangle(rect);
                return path;
            }

            // Start angles 180, 270, 0 and 90 with 90-degree sweeps trace the corners clockwise;
            // the path joins each corner to the next with a straight edge. A zero-length line
            // keeps a square corner on the outline.
            if ((corners & RectangleCorners.TopLeft) != 0)
                path.AddArc(rect.Left, rect.Top, d, d, 180, 90);
            else
                path.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);

            if ((corners & RectangleCorners.TopRight) != 0)
                path.AddArc(rect.Right - d, rect.Top, d, d, 270, 90);
            else
                path.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);

            if ((corners & RectangleCorners.BottomRight) != 0)
                path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            else
                path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);

            if ((corners & RectangleCorners.BottomLeft) != 0)
                path.AddArc(rect.Left, rect.Bottom - d, d, d, 90, 90);
            else
                path.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);

            // Joins the bottom-left corner back to the top-left start, giving the left edge.
            path.CloseFigure();
            return path;
        }
    }
}
