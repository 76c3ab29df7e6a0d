/*
 * Keeps the rectangle and state of a clickable area that a parent control paints; the button is
 * not a control itself. Changes to the pushed, disabled or highlighted state, or a new Rect, call
 * Invalidate, which asks the parent to repaint just the button's rectangle. The parent's painting
 * then calls Paint, which skips hidden or empty buttons and otherwise hands off to the subclass's
 * PaintImpl. The parent forwards mouse enter, leave and down events, and subclasses decide in
 * OnMouseDown whether a point pushes the button.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuaneRaControls.Buttons
{
	internal abstract class AbstractButton : IDisposable
	{
        private readonly Control parent;
	    private readonly Region buttonArrow;

	    private Rectangle _rect;
	    private bool _isVisible;
        private bool _isHighlighted;
	    private ButtonState _state;

        protected abstract void PaintImpl(Graphics g);
        public abstract bool OnMouseDown(Point pt);

        protected AbstractButton(Control parent, Region buttonArrow)
        {
            this.parent = parent;
            this.buttonArrow = buttonArrow;
            
            _isVisible = true;
            _state = ButtonState.Normal;
        }

        /// <summary>
        /// Releases nothing, and the arrow region is left alone; ScrollbarButton shares static
        /// arrow regions among its instances.
        /// </summary>
        public void Dispose()
        {
        }

        public Rectangle Rect
        {
            get { return _rect; }
            set
            {
                // Invalidating before and after the change repaints both the old area, erasing the
                // button there, and the new one.
                Invalidate();
                _rect = value;
                Invalidate();
            }
        }

        public int Width
        {
            get { return _rect.Width; }
        }

        public int Height
        {
            get { return _rect.Height; }
            // Unlike Rect, the Height and Top setters change the rectangle without requesting a
            // repaint.
            set { _rect.Height = value; }
        }

        public int Left
        {
            get { return _rect.Left; }
        }

        public int Right
        {
            get { return _rect.Right; }
        }

        public int Top
        {
            get { return _rect.Top; }
            set { _rect.Y = value; }
        }

        public int Bottom
        {
            get { return _rect.Bottom; }
        }

        public Region ButtonArrow
        {
            get
            {
                return buttonArrow;
            }
        }

        #region State

        public ButtonState State
        {
            get { return _state; }
        }

        internal bool IsPushed
        {
            get { return _state.HasFlag(ButtonState.Pushed); }
            set
            {
                // A disabled button ignores this setter, and assigning the current value is a
                // no-op with no repaint.
                if (value != IsPushed && !IsDisabled)
                {
                    if (value)
                        _state |= ButtonState.Pushed;
                    else _state &= ~ButtonState.Pushed;

                    Invalidate();
                }
            }
        }

        internal bool IsDisabled
        {
            get { return _state.HasFlag(ButtonState.Inactive); }
            set
            {
                if (value != IsDisabled)
                {
                    // Disabling replaces the whole state with Inactive, so a Pushed flag is
                    // dropped; enabling again leaves Normal, not the earlier pushed state.
                    if (value)
                        _state = ButtonState.Inactive;
                    else _state &= ~ButtonState.Inactive;

                    Invalidate();
                }
            }
        }

        internal bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }
        internal bool IsHighlighted
        {
            get { return _isHighlighted; }
            set
            {
                if (_isHighlighted != value)
                {
                    _isHighlighted = value;
                    Invalidate();
                }
            }
        }
        #endregion
        #region Public methods

        public bool Contains(Point pt)
        {
            return _rect.Contains(pt);
        }

        protected void Invalidate()
        {
            if (parent != null)
            {
                parent.Invalidate(_rect);
            }
        }

        public void Paint(Graphics g)
        {
            // A zero or negative size draws nothing, e.g. the default empty rectangle before Rect
            // is first assigned.
            if (_isVisible && _rect.Width > 0 && _rect.Height > 0)
            {
                PaintImpl(g);
            }
        }

        public virtual void OnMouseEnter()
        {
            IsHighlighted = true;
        }

        public virtual void OnMouseLeave()
        {
            IsHighlighted = false;
        }
        #endregion
    }
}
