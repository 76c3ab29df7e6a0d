/*
 * Draws an etched horizontal line across a small user-painted, double-buffered control that is 100
 * by 8 pixels by default.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.Common
{
	public class Separator : System.Windows.Forms.Control
	{		
		public Separator()
		{			
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			_brushBackground = new SolidBrush(BackColor);
			
			_penSeparator = new Pen(System.Drawing.Color.FromArgb(132,130,132));

            this.Size = new System.Drawing.Size(100, 8);
		}
		
		protected override void OnBackColorChanged(System.EventArgs e)
		{
			base.OnBackColorChanged (e);
			
			_brushBackground = new SolidBrush(BackColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            // Two lines are drawn at mid-height: a dark one from x=2 to width-4, and a light gray
            // one a pixel lower from x=3 to width-6. At the default 8-pixel height they fall on
            // rows 4 and 5.
            int height = this.Size.Height / 2;			
            e.Graphics.DrawLine(_penSeparator, 2, height, this.Size.Width - 4, height);            
            e.Graphics.DrawLine(Pens.LightGray, 3, height + 1, this.Size.Width - 6, height + 1);	
		}
		
		
		Brush _brushBackground;
		Pen _penSeparator;
	}
}
