/*
 * Bit flags for corners, one bit each; sides are pairs, so Left is TopLeft 1 | BottomLeft 4 = 5,
 * and All = 15.
 */
using System;

namespace EvroLix.Forms.Chart.Shapes
{
    [Flags]
    public enum RectangleCorners
    {
        None = 0,
        TopLeft = 1 << 0,
        TopRight = 1 << 1,
        BottomLeft = 1 << 2,
        BottomRight = 1 << 3,

        Left = BottomLeft | TopLeft,
        Right = BottomRight | TopRight,
        Top = TopLeft | TopRight,
        Bottom = BottomLeft | BottomRight,
        All = Left | Right | Top | Bottom
    }
}
