/*
 * Vertical scrollbar laid out from top to bottom as a home button, a thumb track and an end
 * button. When the bar is shorter than both buttons together, they shrink to share its height. The
 * thumb's length and position come from the visible height relative to the Minimum to Maximum
 * range.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Buttons;

namespace QuaneRaControls
{
    internal class VerticalScrollbar : Scrollbar
    {
        public VerticalScrollbar()
        {
            HomeButton = new HomeButton(this, ScrollEventType.SmallDecrement, ScrollButton.Up);
            EndButton = new EndButton(this, ScrollEventType.SmallIncrement, ScrollButton.Down);
            ThumbButton = new VerticalThumbButton(this);

            Size = new Size(NaturalSizeX, NaturalSizeY);
        }

        /// <summary>
        /// How far the content reaches past the bar's height; 0 when Maximum is not positive.
        /// </summary>
        protected override int Excess
        {
            get
            {
                if (Maximum <= 0)
                {
                    return 0;
                }

                return Maximum - Rect.Height;
            }
        }

        internal override float BrushRotation
        {
            get { return -90f; }
        }

        protected override ScrollOrientation Orientation
        {
            get { return ScrollOrientation.VerticalScroll; }
        }

        /// <summary>
        /// Scales the vertical mouse movement since the last point by ConvertRatio into scroll
        /// units; for example, 10 pixels at a ratio of 5.9 gives 59.
        /// </summary>
        protected override int GetMouseMoveDiff(Point pt)
        {
            int diff = (int) (ConvertRatio*(pt.Y - LastMousePoint.Y));
            return diff;
        }

        protected override void UpdateButtonsRect()
        {
            HomeButton.Rect = new Rectangle(0, 0, NaturalSizeX, NaturalSizeY);
            EndButton.Rect = new Rectangle(0, Rect.Bottom - NaturalSizeY, NaturalSizeX, NaturalSizeY);

            // With buttons 16 high and a bar 25 high, newHeight is -7. A delta of 7 takes 3 off
            // each button, and the odd pixel comes off the home button because the heights are
            // equal. Home then spans 0 to 12 and end spans 12 to 25.
            int newHeight = Rect.Height - (HomeButton.Height + EndButton.Height);
            if (newHeight < 0)
            {
                int delta = System.Math.Abs(newHeight);
                int decHomeBtnHt = delta/2;
                int incHomeBtnHt = 0;
                int incEndBtnHt = 0;
                if ((delta % 2) != 0)
                {
                    if (HomeButton.Height <= EndButton.Height)
                    {
                        incHomeBtnHt = 1;
                    }
                    else
                    {
                        incEndBtnHt = 1;
                    }
                }

                HomeButton.Height -= decHomeBtnHt + incHomeBtnHt;
                EndButton.Top += decHomeBtnHt;
                EndButton.Height -= decHomeBtnHt + incEndBtnHt;
            }
        }

        protected override void UpdateThumbPosition()
        {
            Rectangle rect = Rect;
            int height = rect.Height;
            if (Maximum == Minimum || height <= 0)
                return;

            // Example with NaturalSizeY 16, height 200 and range 1000: the thumb is 200*168/1000 =
            // 33, the movable length is 135, and the ratio is 800/135, about 5.9. Position 500
            // then puts the thumb about 84 pixels below the home button.
            int thumbSize = (int) ((float)height*(height - (2*NaturalSizeY))/(Maximum - Minimum));
            // Minimum height is 8.
            if (thumbSize < MinimumThumbSize)
            {
                thumbSize = MinimumThumbSize;
            }

            float movableSize = height - (2*NaturalSizeY) - thumbSize;
            if (movableSize <= 0F)
            {
                ThumbButton.IsVisible = false;
                return;
            }

            ThumbButton.IsVisible = true;
            ConvertRatio = (Maximum - Minimum - height)/movableSize;

            if (ConvertRatio <= 0F)
                return;

            var newThumbButtonRect = new Rectangle(0,
                HomeButton.Bottom + (int) ((Position - Minimum)/ConvertRatio), 
                    NaturalSizeX, thumbSize);
            // Pulls the thumb back up so it never overlaps the end button.
            if (newThumbButtonRect.Bottom >= EndButton.Top)
            {
                newThumbButtonRect.Offset(0, EndButton.Top - newThumbButtonRect.Bottom);
            }

            // Repaints only when the thumb rectangle has changed.
            if (!newThumbButtonRect.Equals(ThumbButton.Rect))
            {
                ThumbButton.Rect = newThumbButtonRect;
                Invalidate();
                Update();
            }
        }
    }
}
