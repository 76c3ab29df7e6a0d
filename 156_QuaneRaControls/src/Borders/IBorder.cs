/*
 * Declares a disposable border that reports its style and width and draws itself into a client
 * rectangle, highlighted or not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Borders {

    internal interface IBorder : IDisposable {
        BorderStyle Name { get; }
        int Width { get; }
        Color LineColor { get; set; }
        void Draw(Graphics g, Rectangle clientRect, bool highlight);
    }
}
