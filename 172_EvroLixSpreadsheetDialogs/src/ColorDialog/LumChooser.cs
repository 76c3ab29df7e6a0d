using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
namespace EvroLix.SpreadsheetDialogs.ColorDialog
{
	/// <summary>
	/// Vertical brightness slider: the bar shows the current hue and saturation from light at the
	/// top to dark at the bottom, and a triangle pointer to its right marks the current luminance.
	/// </summary>
	public class LumChooser : UserControl
	{
		private System.ComponentModel.Container _components = null;

		private const int TRANGLEHEIGHT = 12;
		private const int TRANGLEWIDTH = 10;
		private const int BORDER_WIDTH = 1;
		private const int DISTANCE = 2;

        private colorEventDelegate _colorChanged;
        private colorEventDelegate _colorPicked;

		private Bitmap _bitmap, _lumbar, _triangle;

		private HLS _hls;

        public LumChooser()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);

			// The pointer bitmap is built once here: a fully transparent background with an
			// anti-aliased black triangle whose tip points left at the bar.
			this._triangle = new Bitmap(
				LumChooser.TRANGLEWIDTH, LumChooser.TRANGLEHEIGHT);
			Graphics g = Graphics.FromImage(
				this._triangle);
			SolidBrush b = new SolidBrush(Color.FromArgb(0, 0, 0, 0));
			Point[] points = new Point[]{
				new Point(0, TRANGLEHEIGHT/2),
				new Point(_triangle.Width, 0),
				new Point(_triangle.Width, TRANGLEHEIGHT)};

			g.FillRectangle(b,
				0, 0, this._triangle.Width, this._triangle.Height);

			b.Color = Color.FromArgb(255, 0, 0, 0);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(b, points);
			g.Dispose();
			b.Dispose();

			//	Create HLS

			this._hls = new HLS(0.5, 0.5, 0.5);
			// The control subscribes to its own ColorChanged event, so every change, whether from
			// the mouse or the hls setter, stores the new value and redraws.
			ColorChanged += new colorEventDelegate(this.myColorChanged);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this._components != null)
			{
				this._components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rebuilds the gradient bitmap from the current hue and saturation; it has to run before
		/// ReDraw, which copies this bitmap.
		/// </summary>
		protected virtual void ReDrawLumBitmap()
		{
			if(this._lumbar != null)
			{
				this._lumbar.Dispose();
				this._lumbar = null;
			}

			//	Draw Luminance bar

			this._lumbar = new Bitmap(this.lumColorBarWidth, this.lumColorBarHeight);
			Graphics g = Graphics.FromImage(this._lumbar);
			g.DrawImage(this._triangle, this.lumColorBarWidth,
				this.YPos);
			HLS hls = new HLS(this._hls.H, 0.5, this._hls.S);
			Pen pen = new Pen(Color.Red);
			for(int i=0; i<this.lumColorBarHeight; i++)
			{
				// Row 0 gets L = 1.0 and the last row is just above 0; with a bar height of 100,
				// row 25 gets L = 0.75.
				hls.L = 1.0 - (double)i / this.lumColorBarHeight;
				pen.Color = hls.getColor();
				g.DrawLine(pen,
					1, i, this.lumColorBarWidth - 1, i);
			}

			//	Draw border

			Graphics g2 = Graphics.FromImage(this._lumbar);
			pen.Color = SystemColors.ControlDark;
			g2.DrawLine(pen, 0, 0, 0, this.lumColorBarHeight - 1);
			g2.DrawLine(pen, 0, this.lumColorBarHeight - 1,
				this.lumColorBarWidth - 1, this.lumColorBarHeight - 1);
			g2.DrawLine(pen, 0, 0, this.lumColorBarWidth - 1, 0);
			g2.DrawLine(pen, this.lumColorBarWidth - 1, 0,
				this.lumColorBarWidth - 1, this.lumColorBarHeight - 1);

			this.Invalidate();
		}

		protected virtual void ReDraw()
		{
			if(this._bitmap != null)
			{
				this._bitmap.Dispose();
				this._bitmap = null;
			}

			this._bitmap = new Bitmap(this.Width, this.Height);

			Graphics g = Graphics.FromImage(this._bitmap);
			g.DrawImage(this._lumbar,
				0, padding);

			g.DrawImage(this._triangle,
				this.lumColorBarWidth + DISTANCE, this.YPos);

			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			this.ReDrawLumBitmap();
			this.ReDraw();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if(this._bitmap != null)
				e.Graphics.DrawImage(this._bitmap, 0, 0);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			if (e.Button == MouseButtons.Left)
				this.handleMouseEvent();
		}

		/// <summary>
		/// Maps the cursor to a luminance, clamped to the bar, and raises ColorChanged first and
		/// colorPicked second with a fresh HLS, leaving the current one untouched.
		/// </summary>
		protected void handleMouseEvent()
		{
			if (this._bitmap != null)
			{
				//	calculate Point in Control
				Point p = this.PointToClient(Cursor.Position);

				if(p.X > lumColorBarWidth - 1)
					p.X = lumColorBarWidth-1;
				if(p.X < 1)
					p.X = 1;
				if(p.Y < padding)
					p.Y = padding;
				// Y may reach lumColorBarHeight + padding, so L can be exactly 0; a Y at padding
				// gives 1.0.
				if(p.Y > lumColorBarHeight + padding)
					p.Y = lumColorBarHeight + padding;
		
				//	luminance selected
				HLS newHLS = new HLS(this.hls.H, 0.5, this.hls.S);

				newHLS.L = 1.0 - (double)(p.Y - this.padding)
					/ this.lumColorBarHeight;
				if (_colorChanged != null)
				{
					_colorChanged(newHLS);
				}

				if (this._colorPicked != null)
				{
					this._colorPicked(newHLS);
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			this.handleMouseEvent();
		}

		/// <summary>
		/// Top edge of the pointer, centred on the row for the current luminance; with L = 0.5 and
		/// a bar height of 100, y = 49 and the result is 5 + 1 + 43 = 49.
		/// </summary>
		private int YPos
		{
            get
            {
                int y = (int)((1.0 - this._hls.L) * this.lumColorBarHeight) - 1;
                return padding + 1 + (y - LumChooser.TRANGLEHEIGHT / 2);
            }
		}

		private void myColorChanged(HLS _hls)
		{
			this._hls = _hls;

			this.ReDrawLumBitmap();
			this.ReDraw();
		}

		public event colorEventDelegate ColorChanged
		{ add {this._colorChanged = (colorEventDelegate) Delegate.Combine(this._colorChanged, value);}
			remove {this._colorChanged = (colorEventDelegate) Delegate.Remove(this._colorChanged, value);}
		}
		public event colorEventDelegate colorPicked
		{ add {this._colorPicked = (colorEventDelegate) Delegate.Combine(this._colorPicked, value);}
			remove {this._colorPicked = (colorEventDelegate) Delegate.Remove(this._colorPicked, value);}
		}
		/// <summary>
		/// The bar takes the control's width minus the pointer width and the gap; a 40-pixel
		/// control gives a 28-pixel bar.
		/// </summary>
		private int lumColorBarWidth
		{
			get
			{
				return
					this.Width -  LumChooser.TRANGLEWIDTH - DISTANCE;
			}
		}

		private int padding {get {return 5;}}

		/// <summary>
		/// The padding and the one-pixel border are taken off both top and bottom; a 120-pixel
		/// control gives a 108-pixel bar.
		/// </summary>
		private int lumColorBarHeight
		{
			get
			{
				return this.Height - (this.padding + BORDER_WIDTH) * 2;
			}
		}

		////	Getter and Setter

		public HLS hls
		{
			get {return this._hls;}
			// A different value is not stored here directly; it is passed to ColorChanged, whose
			// own handler stores it, and that handler is registered in the constructor.
			set
			{
				if (this._hls != value)
					this._colorChanged(value);
			}
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this._components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
