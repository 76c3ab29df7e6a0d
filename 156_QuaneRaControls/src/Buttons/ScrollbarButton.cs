/*
 * Adapts the button for a scrollbar: it carries the scroll event type and button kind it stands
 * for, a step size from ScrollChange, and one of four shared arrow regions. Painting goes to the
 * parent scrollbar's ActiveStyle, which receives the button itself. OnMouseDown sets the pushed
 * state for a press inside Rect, and ProcessMouseUp clears it. Empty is a shared instance with no
 * parent, a zero step, and no painting or mouse reaction.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace QuaneRaControls.Buttons
{
	/// <summary>
	/// Represents the scrollbar button, that is known to react on mouse-ups, 
	/// -downs and -moves to give the user a visual feedback about the component
	/// state (AKA "pressed by user" and so on). 
	/// It is logically assosciated with a command to be executed when the user clicks 
	/// on the button.
	/// </summary>
	internal abstract class ScrollbarButton: AbstractButton
	{
        /// <summary>
        /// The field initializer runs before the static constructor body, so the arrow regions are
        /// still null here; EmptyButton never reads them.
        /// </summary>
        public static readonly ScrollbarButton Empty = new EmptyButton();
        
        protected static readonly Region ArrowUp;
        protected static readonly Region ArrowDown;
        protected static readonly Region ArrowLeft;
        protected static readonly Region ArrowRight;

        private readonly Scrollbar _parent;
	    private readonly ScrollButton type;
        private ScrollEventType _scrollType;
        
        /// <summary>
        /// Leaves type and scroll type at their enum defaults and gives the button a new Region of
        /// its own instead of a shared arrow.
        /// </summary>
        protected ScrollbarButton(Scrollbar parent): base(parent, new Region())
		{
		    _parent = parent;
		}

        protected ScrollbarButton(Scrollbar parent, ScrollEventType scrollType, ScrollButton type, Region buttonArrow) : base(parent, buttonArrow)
		{
            _parent = parent;
            _scrollType = scrollType;
            this.type = type;
		}

        static ScrollbarButton()
        {
            // One path is reused: each polygon becomes a Region, then Reset clears the points
            // before the next arrow. All points lie around (0,0).
            GraphicsPath path = new GraphicsPath();
            
            path.AddPolygon(new[] { new Point(-3, -1), new Point(4, -1), new Point(0, 3) });
            ArrowDown = new Region(path);
            path.Reset();
            path.AddPolygon(new[] { new Point(-4, 2), new Point(4, 2), new Point(0, -3) });
            ArrowUp = new Region(path);
            path.Reset();
            path.AddPolygon(new[] { new Point(-2, 0), new Point(2, -4), new Point(2, 4) });
            ArrowLeft = new Region(path);
            path.Reset();
            path.AddPolygon(new[] { new Point(2, 0), new Point(-2, -4), new Point(-2, 4) });
            ArrowRight = new Region(path);

        }

		public Scrollbar Parent 
		{ get { return _parent; }	}

        public ScrollButton Type 
		{ get { return type; } }

        public ScrollEventType ScrollType { get { return _scrollType; } protected set { _scrollType = value; } }

        public abstract int ScrollChange { get; }

        #region AbstractButton Members

        protected override void PaintImpl(Graphics g)
        {
            _parent.ActiveStyle.DrawButton(g, this);
        }

		public override bool OnMouseDown(Point pt)
		{
		    bool result = false;
            // Returns true for any hit inside Rect, even on a disabled button where IsPushed
            // ignores the change.
            if (Rect.Contains(pt))
            {
                IsPushed = true;
                result = true;
            }

		    return result;
		}

        #endregion //AbstractButton

        public void ProcessMouseUp()
		{
            if (IsPushed)
            {
                IsPushed = false;
                Invalidate();
            }
        }

        #region Nested classes

        private class EmptyButton : ScrollbarButton
        {
            /// <summary>
            /// A null parent makes Invalidate a no-op, and the empty PaintImpl never touches
            /// ActiveStyle.
            /// </summary>
            public EmptyButton()
                : base(null)
            {
                
            }

            public override int ScrollChange
            {
                get { return 0; }
            }

            protected override void PaintImpl(Graphics g)
            {
                
            }

            public override bool OnMouseDown(Point pt)
            {
                return false;
            }

            public override void OnMouseEnter()
            {
                
            }

            public override void OnMouseLeave()
            {
                
            }
        }

        #endregion //Nested classes
    }
}
