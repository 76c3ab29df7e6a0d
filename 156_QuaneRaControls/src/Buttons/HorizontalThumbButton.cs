/*
 * Horizontal scrollbar thumb: a point left of the thumb's rectangle means decreasing.
 */
using System.Drawing;

namespace QuaneRaControls.Buttons;

internal class HorizontalThumbButton : ThumbButton
{
    public HorizontalThumbButton(Scrollbar parent) : base(parent)
    {
    }

    protected override bool IsDecreasing(Point pt)
    {
        return pt.X < Rect.Left;
    }
}
