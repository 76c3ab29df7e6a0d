/*
 * Owner-drawn scroll bar base class: derived classes supply the scrollable excess, the
 * orientation, where the buttons and thumb sit, and how a mouse move turns into scroll units.
 * Position always stays between Minimum and Minimum plus the non-negative Excess. Setting Minimum,
 * Maximum or Position, or resizing, re-clamps it and moves the thumb. A press on the home or end
 * button, or on the track beside the thumb, scrolls by that button's step. A press on the thumb
 * starts a drag that turns each mouse move into a ThumbTrack scroll until the button is released.
 * The Scroll event is raised only by ScrollBy, and only when the position really moved; painting
 * is left to the active style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls.Buttons;
using QuaneRaControls.Styles;

namespace QuaneRaControls
{
	/// <summary>
	/// Owner-drawn scroll bar of the list views: a home and an end arrow button and a thumb,
	/// drawn by the active visual style. Position runs from Minimum to Minimum + Excess.
	/// </summary>
	internal abstract class Scrollbar : Control
	{
		protected const int NaturalSizeX = 17;
		protected const int NaturalSizeY = 17;
		protected const int MinimumThumbSize = 8;

		private ScrollbarButton _homeButton = ScrollbarButton.Empty;
		private ScrollbarButton _endButton = ScrollbarButton.Empty;
		private ThumbButton _thumbButton;
		private IVisualStyle _style;
		private int _minimum;
		private int _maximum;
		private int _position;
		private int _smallChange = 1;
		private int _largeChange = 10;
		private bool _dragging;

		public event ScrollEventHandler Scroll;

		protected Scrollbar()
		{
			// All drawing happens in OnPaint into a double buffer, so the style's several fills do
			// not flicker.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			// The bar cannot take focus, so clicking it leaves focus on the owning view.
			SetStyle(ControlStyles.Selectable, false);
		}

		protected abstract int Excess { get; }
		internal abstract float BrushRotation { get; }
		protected abstract ScrollOrientation Orientation { get; }
		protected abstract int GetMouseMoveDiff(Point pt);
		protected abstract void UpdateButtonsRect();
		protected abstract void UpdateThumbPosition();

		/// <summary>Style that draws the bar; the owning view sets it.</summary>
		internal IVisualStyle ActiveStyle
		{
			get { return _style; }
			set { _style = value; Invalidate(); }
		}

		public Rectangle Rect
		{
			get { return new Rectangle(0, 0, Width, Height); }
		}

		protected ScrollbarButton HomeButton { get { return _homeButton; } set { _homeButton = value; } }
		protected ScrollbarButton EndButton { get { return _endButton; } set { _endButton = value; } }
		protected ThumbButton ThumbButton { get { return _thumbButton; } set { _thumbButton = value; } }
		internal ScrollbarButton Thumb { get { return _thumbButton; } }

		/// <summary>Scroll units per pixel of thumb travel.</summary>
		protected float ConvertRatio { get; set; }

		protected Point LastMousePoint { get; set; }

		public int Minimum
		{
			get { return _minimum; }
			// Re-assigning Position re-clamps it into the new range; UpdateThumbPosition is called
			// as well because the setter returns early when the clamped value is unchanged, yet
			// the thumb must still move for the new range.
			set { _minimum = value; Position = _position; UpdateThumbPosition(); }
		}

		/// <summary>Size of the whole content in pixels.</summary>
		public int Maximum
		{
			get { return _maximum; }
			set
			{
				if (_maximum == value)
					return;
				_maximum = value;
				Position = _position;
				UpdateThumbPosition();
				Invalidate();
			}
		}

		public int SmallChange { get { return _smallChange; } set { _smallChange = value; } }
		public int LargeChange { get { return _largeChange; } set { _largeChange = value; } }

		public int Position
		{
			get { return _position; }
			set
			{
				// Example: Minimum 0, Excess 50, value 70 gives 50, and value -5 gives 0; a
				// negative Excess counts as 0, which pins the position to Minimum.
				int pos = Math.Max(_minimum, Math.Min(value, _minimum + Math.Max(0, Excess)));
				// When nothing changed, the thumb update and the repaint are skipped.
				if (pos == _position)
					return;
				_position = pos;
				UpdateThumbPosition();
				Invalidate();
			}
		}

		/// <summary>Moves the position by delta and raises Scroll when it changed.</summary>
		public void ScrollBy(int delta)
		{
			ScrollBy(delta, delta < 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement);
		}

		private void ScrollBy(int delta, ScrollEventType type)
		{
			// The old value is kept so the event reports it; a move clamped at either end leaves
			// the position unchanged and raises nothing.
			int oldPos = _position;
			Position = _position + delta;
			if (oldPos != _position && Scroll != null)
				Scroll(this, new ScrollEventArgs(type, oldPos, _position, Orientation));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Button rectangles are refreshed first, then the position is re-clamped for the new
			// size and the thumb placed.
			UpdateButtonsRect();
			Position = _position;
			UpdateThumbPosition();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Without a style nothing is drawn, not even the background.
			if (_style == null)
				return;
			_style.DrawBackground(e.Graphics, this);
			_homeButton.Paint(e.Graphics);
			_endButton.Paint(e.Graphics);
			if (_thumbButton != null)
				_thumbButton.Paint(e.Graphics);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			// Home, end and thumb are tried in that order and the first hit wins; a press outside
			// the thumb goes to the thumb button, whose ScrollChange and ScrollType give the step.
			if (_homeButton.OnMouseDown(e.Location))
				ScrollBy(_homeButton.ScrollChange, _homeButton.ScrollType);
			else if (_endButton.OnMouseDown(e.Location))
				ScrollBy(_endButton.ScrollChange, _endButton.ScrollType);
			else if (_thumbButton != null && _thumbButton.IsVisible)
			{
				if (_thumbButton.Contains(e.Location))
				{
					_dragging = true;
					// LastMousePoint moves on only when a mouse move produced a nonzero diff.
					LastMousePoint = e.Location;
				}
				else if (_thumbButton.OnMouseDown(e.Location))
					ScrollBy(_thumbButton.ScrollChange, _thumbButton.ScrollType);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!_dragging)
				return;
			int diff = GetMouseMoveDiff(e.Location);
			if (diff != 0)
			{
				ScrollBy(diff, ScrollEventType.ThumbTrack);
				LastMousePoint = e.Location;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Any button release ends the drag and releases all three buttons, whichever one was
			// pressed.
			_dragging = false;
			_homeButton.ProcessMouseUp();
			_endButton.ProcessMouseUp();
			if (_thumbButton != null)
				_thumbButton.ProcessMouseUp();
		}
	}
}
