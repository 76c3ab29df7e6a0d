/*
 * Vertical scrollbar thumb: a point above the thumb's top edge counts as scrolling towards the
 * start.
 */
using System.Drawing;

namespace QuaneRaControls.Buttons
{
    internal class VerticalThumbButton: ThumbButton
    {
        public VerticalThumbButton(Scrollbar parent): base(parent)
        { }

        protected override bool IsDecreasing(Point pt)
        {
            return pt.Y < Rect.Top;
        }
    }
}
