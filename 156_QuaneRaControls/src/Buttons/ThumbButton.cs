using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Buttons
{
	/// <summary>
	/// Thumb button.
	/// </summary>
	internal abstract class ThumbButton : ScrollbarButton
	{
		private int _scrollChange;

		#region Abstract methods

		/// <summary>
		/// Determines whether the click occured on the left or right side of this thumb control.
		/// </summary>
		/// <param name="pt">Click point.</param>
		/// <returns>True if the click occured on left side, false otherwise.</returns>
		protected abstract bool IsDecreasing(Point pt);

		#endregion Abstract methods


		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ThumbButton"/> class.
		/// </summary>
		/// <param name="parent">Parent Scollbar.</param>
		protected ThumbButton(Scrollbar parent)
			: base(parent)
		{
		}

		#endregion Construction


		#region Public methods

		public override int ScrollChange
		{
			get { return _scrollChange; }
		}

		/// <summary>
		/// Acts only on clicks outside the thumb, which page by LargeChange toward the click side.
		/// A click on the thumb itself returns false and leaves _scrollChange unchanged.
		/// </summary>
		public override bool OnMouseDown(Point pt)
		{
			bool invalidate = false;

			if (!Rect.Contains(pt))
			{
				if (IsDecreasing(pt))
				{
					_scrollChange = 0 - Parent.LargeChange;
					ScrollType = ScrollEventType.LargeDecrement;
				}
				else
				{
					_scrollChange = Parent.LargeChange;
					ScrollType = ScrollEventType.LargeIncrement;
				}
				invalidate = true;
			}

			return invalidate;
		}

		#endregion Public methods


		#region Paint methods

		protected override void PaintImpl(Graphics g)
		{
			Parent.ActiveStyle.DrawButton(g, this);
		}
		#endregion Paint methods
	}
}
