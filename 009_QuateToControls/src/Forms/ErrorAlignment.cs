using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTo.Controls.Forms
{
    /// <summary>
    /// Error alignment flags.
    /// </summary>
    [Flags]
    enum ErrorAlignment
    {
        /* X-Alignment */
        // StringAlignmentNear
        Left = 0x1,
        // StringAlignmentCenter
        HCenter = 0x20,
        // StringAlignmentFar
        Right = 0x4,
        /* Y-Alignment */
        // StringAlignmentNear
        Top = 0x40,
        // StringAlignmentCenter
        VCenter = 0x2,
        // StringAlignmentFar
        Bottom = 0x10,
        // StringAlignment*Outside
        Outer = 0x200,
        // StringAlignment*Inside
        Inner = 0x100,
    }
}
