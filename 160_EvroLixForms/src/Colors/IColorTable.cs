/*
 * Declares an indexed, enumerable table of colors. It can be initialized from a list, looked up by
 * index or by Color, and asked for pens and brushes. It can be invalidated, which goes with an
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace EvroLix.Forms.Colors
{
    public interface IColorTableCallback
    {
        IList<Color> GetColors();
    }

    public interface IColorTable
    {
        event EventHandler<EventArgs> Invalidated;

        Color this[int index] { get; set; }

        void Invalidate();

        int GetIndex(Color color);
        Color GetColor(ColorIndex colorIndex);

        Pen GetPen(int index);
        Brush GetBrush(int index);

        IEnumerator GetEnumerator();
        void Initialize(IList<Color> initialColors);
    }
}
