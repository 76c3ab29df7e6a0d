/*
 * Base for control borders: each subclass fixes its BorderStyle through the constructor, reported
 * back by Name, and supplies its own Width and Draw. Dispose does nothing unless overridden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.Borders
{
	public abstract class AbstractBorder: IBorder, IDisposable
	{
	    private readonly BorderStyle _style;

	    protected AbstractBorder(BorderStyle style)
        {
            _style = style;
        }

        public abstract int Width { get;}
        public abstract void Draw(Graphics g, Rectangle clientRect, bool highlight);
	    public virtual void Dispose()
        {
            
        }

        public BorderStyle Name
        {
            get { return _style; }
        }
        //Interface IBorder
        public virtual Color LineColor
	    {
            get { return DefaultLineColor; }
            // Assignments are dropped here, so the getter keeps returning DefaultLineColor
            // (Color.Empty) unless a subclass overrides both.
            set{}
	    }
          
        public virtual Color DefaultLineColor
        {
          get{ return Color.Empty; }
        }
	}
}
