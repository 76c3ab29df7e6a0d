/*
 * Horizontal scrollbar built from 18-pixel left and right arrow buttons with a thumb between them.
 * UpdateThumbPosition sizes the thumb in proportion to the visible part of the range and computes
 * ConvertRatio, the number of value units per thumb pixel. GetMouseMoveDiff uses ConvertRatio to
 * turn a drag into a value change. All the arithmetic is checked, so an overflow throws
 * OverflowException.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Buttons;

namespace QuaneRaControls {
	class HorizontalScrollbar: Scrollbar {
		public HorizontalScrollbar() {
			HomeButton = new HomeButton(this, ScrollEventType.SmallDecrement, ScrollButton.Left);
			EndButton = new EndButton(this, ScrollEventType.SmallIncrement, ScrollButton.Right);
			ThumbButton = new HorizontalThumbButton(this);
			Size = new Size(18, 18);
		}

		protected override int Excess {
			get {
				if(Maximum <= 0) return 0;
				return checked(Maximum - Rect.Width);
			}
		}

		internal override float BrushRotation {
			get {
				return 0;
			}
		}

		protected override ScrollOrientation Orientation {
			get {
				return ScrollOrientation.HorizontalScroll;
			}
		}

		protected override int GetMouseMoveDiff(Point pt) {
			return checked((int)((pt.X - LastMousePoint.X) * ConvertRatio));
		}

		protected override void UpdateButtonsRect() {
			HomeButton.Rect = new Rectangle(0, 0, 18, 18);
			EndButton.Rect = new Rectangle(Rect.Right - 18, 0, 18, 18);
		}

		protected override void UpdateThumbPosition() {
			int rectWidth = Rect.Width;

			if(Maximum == Minimum || rectWidth <= 0 || !Visible) return;

			const int DEFAULT_THUMB_WIDTH = 8;
			const int CornerWidth = 18;
			const int CornersWidth = 36;

			// Calc width of thumb button
			float thumbWidth = (float)rectWidth * checked(rectWidth - CornersWidth) / (Maximum - Minimum);
			if(thumbWidth < DEFAULT_THUMB_WIDTH) {
				thumbWidth = DEFAULT_THUMB_WIDTH;
			}

			float maxThumbLeft = checked(rectWidth - CornersWidth) - thumbWidth;
			// When no room is left between the arrow buttons, the thumb is hidden and nothing else
			// is updated.
			if(maxThumbLeft <= 0) {
				ThumbButton.IsVisible = false;
				return;
			}
			ThumbButton.IsVisible = true;

			// Continuing the example with Minimum 0, (1000 - 200) / 131.2 is about 6.1 units per
			// pixel, so Position 305 puts the thumb 50 pixels past the left button, at 68.
			ConvertRatio = checked(Maximum - Minimum - rectWidth) / maxThumbLeft;
			if(ConvertRatio <= 0) return;

			int thumbLeft = checked((int)((Position - Minimum) / ConvertRatio));
			thumbLeft = checked(HomeButton.Right + thumbLeft);
			thumbLeft = thumbLeft < CornerWidth ? CornerWidth : thumbLeft;

			Rectangle ntr = new Rectangle(thumbLeft, 0, (int) thumbWidth, CornerWidth);
			if(ntr.Right >= EndButton.Left)
				ntr.Offset(EndButton.Left - ntr.Right, 0);

			ThumbButton.Rect = ntr;

			Invalidate();
			Update();
		}
	}
}
