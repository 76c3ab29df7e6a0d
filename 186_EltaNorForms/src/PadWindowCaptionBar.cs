/*
 * Draws a thin caption bar docked to the top of its parent, with a title on the left and a close
 * glyph on the right, and raises CloseButtonClick when the mouse is released over that glyph. The
 * glyph's square is computed in OnPaint and computed again after each resize, so the mouse
 * handlers test against the rectangle from the last paint. The mouse handlers keep hover and
 * pressed flags and repaint on each change. The border around the glyph, raised or sunken, is
 * drawn only while the mouse is over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using EltaNor.Controls;

namespace EltaNor.Forms
{
	/// <summary>
	/// A simple title bar for tool windows
	/// </summary>
	[DesignTimeVisible(false),ToolboxBitmap(typeof(Control))]
	public class PadWindowCaptionBar:System.Windows.Forms.Control
	{
		#region Constants
		/// <summary>
		/// Side of the square close-button area, in pixels; the glyph itself is drawn 2 pixels
		/// inside each edge.
		/// </summary>
		const int CloseButtonWidth=14;
		const int MarginWidth=2;
		#endregion

		#region Fields
		private string _windowTitle=String.Empty;
		/// <summary>
		/// Stays true until the next paint recomputes _closeButtonArea; OnResize sets it again.
		/// </summary>
		private bool _updateLayout=true;
		private bool _mouseOverCloseButton=false;
		/// <summary>
		/// Empty until the first paint, so before then no mouse position counts as over the close
		/// button.
		/// </summary>
		private Rectangle _closeButtonArea=new Rectangle();
		/// <summary>
		/// False from a mouse press anywhere on the bar until the next release; it only changes how
		/// the border is drawn.
		/// </summary>
		private bool _closeButtonUp=true;
		#endregion

		#region Events
		/// <summary>
		/// Published to notify user interface action
		/// </summary>
		public event EventHandler CloseButtonClick;
		#endregion

		#region Methods
		#region Constructor
		public PadWindowCaptionBar()
		{
			Height=19;
			ForeColor=SystemColors.ControlText;
			BackColor=SystemColors.Control;
			Dock=DockStyle.Top;
			Location=new Point(0,0);
			Font=new Font("Microsoft Sans Serif", 8.0F,FontStyle.Regular);
			SetStyle(ControlStyles.ResizeRedraw,true);
			SetStyle(ControlStyles.AllPaintingInWmPaint,true);
			SetStyle(ControlStyles.UserPaint,true);
			this.DoubleBuffered=true;
		}
		#endregion

		#region OnCloseButtonClick
		protected virtual void OnCloseButtonClick(EventArgs e)
		{
			if (CloseButtonClick!=null)
				CloseButtonClick(this,e);
		}
		#endregion

		#region OnMouseMove
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// Invalidates only when the hover state flips, so moving within or outside the button
			// does not repaint on every move.
			if (_closeButtonArea.Contains(e.Location))
			{
				if (!_mouseOverCloseButton)
				{
					_mouseOverCloseButton=true;
					Invalidate();
				}
			}
			else
			{
				if (_mouseOverCloseButton)
				{
					_mouseOverCloseButton=false;
					Invalidate();
				}
			}
		}
		#endregion
		#region OnMouseLeave
		protected override void OnMouseLeave (EventArgs e)
		{
			base.OnMouseLeave (e);
			if (_mouseOverCloseButton)
			{
				_mouseOverCloseButton=false;
				Invalidate();
			}
		}
		#endregion

		#region OnMouseDown
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Any press on the bar, not only on the button, puts the button into its pressed look.
			if (_closeButtonUp)
			{
				_closeButtonUp=false;
				Invalidate();
			}
		}
		#endregion
		#region OnMouseUp
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// The click is raised on release while the hover flag is set; the flag reflects the
			// last move inside the bar.
			if (_mouseOverCloseButton&&(CloseButtonClick!=null))
			{
				CloseButtonClick(this,new EventArgs());
			}
			if (!_closeButtonUp)
			{
				_closeButtonUp=true;
				Invalidate();
			}
		}
		#endregion
		#region OnResize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			_updateLayout=true;
		}
		#endregion
		#region OnPaint
		protected override void OnPaint (PaintEventArgs e)
		{
			base.OnPaint (e);
			if (_updateLayout)
			{
				// For a Width of 200 this gives X=200-14-2-1=183, Y=2, 14 by 14, so the square
				// sits inside the outer border line plus the margin.
				_closeButtonArea.X=this.Width-CloseButtonWidth-MarginWidth-1;
				_closeButtonArea.Y=MarginWidth;
				_closeButtonArea.Width=CloseButtonWidth;
				_closeButtonArea.Height=CloseButtonWidth;
				_updateLayout=false;
			}
			Graphics g=e.Graphics;
			g.DrawRectangle(SystemPens.GrayText,0,0,this.Width-1,this.Height-1);
			if (this._mouseOverCloseButton)
			{
				// Unpressed uses light top and left edges with dark bottom and right edges for a
				// raised look; pressed swaps the pens for a sunken look.
				Pen top=(_closeButtonUp)?SystemPens.ControlLightLight:SystemPens.ControlDarkDark;
				Pen bottom=(_closeButtonUp)?SystemPens.ControlDarkDark:SystemPens.ControlLightLight;
				g.DrawLine(top,_closeButtonArea.Left,_closeButtonArea.Top,_closeButtonArea.Right,_closeButtonArea.Top);
				g.DrawLine(top,_closeButtonArea.Left,_closeButtonArea.Top,_closeButtonArea.Left,_closeButtonArea.Bottom);
				g.DrawLine(bottom,_closeButtonArea.Left,_closeButtonArea.Bottom,
					_closeButtonArea.Right,_closeButtonArea.Bottom);
				g.DrawLine(bottom,_closeButtonArea.Right,_closeButtonArea.Bottom,
					_closeButtonArea.Right,_closeButtonArea.Top);
			}
			// The 16 by 16 source image is scaled into the inner 10 by 10 square, which lies at
			// 185,4 for a Width of 200.
			RectangleF sourceRectangle=new RectangleF(0,0,16,16);
			RectangleF destRectangle=new RectangleF(_closeButtonArea.X+2,_closeButtonArea.Y+2,_closeButtonArea.Width-4,_closeButtonArea.Height-4);
			Image image=ImageManager.Singleton.GetImage(Common.Images.Close);
			e.Graphics.DrawImage(image,destRectangle,sourceRectangle,GraphicsUnit.Pixel);
			// The title gets the space left of the button; for a Width of 200 that is 2,1 with
			// width 183-4=179 and height 17, both clamped at zero, and text too long for it ends
			// in an ellipsis.
			Rectangle textRectangle=new Rectangle(MarginWidth,1,Math.Max(0,_closeButtonArea.X-2*MarginWidth),Math.Max(0,this.Height-2));
			TextRenderer.DrawText(g,(_windowTitle!=null)?_windowTitle:String.Empty,this.Font,textRectangle,this.ForeColor,TextFormatFlags.EndEllipsis|TextFormatFlags.VerticalCenter);
		}
		#endregion
		#endregion

		public string WindowTitle
		{
			get
			{
				return _windowTitle;
			}
			set
			{
				// Repaints so the new title shows; a null title is drawn as empty text.
				_windowTitle=value;
				Invalidate();
			}
		}

	}
}
