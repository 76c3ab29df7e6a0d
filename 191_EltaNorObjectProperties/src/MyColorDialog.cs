/*
 * Shows a fixed-size popup palette of 56 color swatches, each a Panel whose BackColor is its
 * color: 40 in an upper grid and 16 in two rows below a separator line. The constructor orders the
 * caller's 56-entry array or uses the built-in table, places the form near a screen point, and
 * then calls BuildPalette to create the panels and wire their mouse and paint handlers. Releasing
 * the mouse on a swatch stores its color, sets panelClick and hides the form. When focus is later
 * lost, OnLostFocus raises OnColorSelected with that color, sets DialogResult from panelClick and
 * closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EltaNor.ObjectProperties
{
    // ReSharper disable InconsistentNaming
	public class MyColorDialog : Form
	// ReSharper restore InconsistentNaming
	{
		/// <summary>
		/// Number of swatches in total; the second loop in BuildPalette runs from 40 up to this
		/// value, so it must not exceed the 56-element panel and color arrays.
		/// </summary>
		private byte max = 56;
		/// <summary>
		/// One Panel per swatch, filled by BuildPalette; the panel at index i shows color[i].
		/// </summary>
		private Panel[] panel = new Panel[56];
		/// <summary>
		/// Colors in display order: indices 0–39 fill the upper grid and indices 40–55 fill the
		/// extra rows.
		/// </summary>
		private Color[] color = new Color[56];
        /// <summary>
        /// Multicast delegate behind OnColorSelected; it is null until a handler is added.
        /// </summary>
        private colorSelected colorSelectedHandler;
		/// <summary>
		/// Palette used when the constructor receives null. The constructor assigns this array
		/// itself, not a copy, so color and colordefault then share one array. Its last 16 entries
		/// are white.
		/// </summary>
		private Color[] colordefault = new Color[]{
                                                    Color.FromArgb(0,0,0),Color.FromArgb(153,51,0),Color.FromArgb(51,51,0),
                                                    Color.FromArgb(0,51,0),Color.FromArgb(0,51,102),Color.FromArgb(0,0,128),
                                                    Color.FromArgb(51,51,153),Color.FromArgb(51,51,51),Color.FromArgb(128,0,0),
                                                    Color.FromArgb(255,102,0),Color.FromArgb(128,128,0),Color.FromArgb(0,128,0),
                                                    Color.FromArgb(0,128,128),Color.FromArgb(0,0,255),Color.FromArgb(102,102,153),
                                                    Color.FromArgb(128,128,128),Color.FromArgb(255,0,0),Color.FromArgb(255,153,0),
                                                    Color.FromArgb(153,204,0),Color.FromArgb(51,153,102),Color.FromArgb(51,204,204),
                                                    Color.FromArgb(51,102,255),Color.FromArgb(128,0,128),Color.FromArgb(153,153,153),
                                                    Color.FromArgb(255,0,255),Color.FromArgb(255,204,0),Color.FromArgb(255,255,0),
                                                    Color.FromArgb(0,255,0),Color.FromArgb(0,255,255),Color.FromArgb(0,204,255),
                                                    Color.FromArgb(153,51,102),Color.FromArgb(192,192,192),Color.FromArgb(255,153,204),
                                                    Color.FromArgb(255,204,153),Color.FromArgb(255,255,153),Color.FromArgb(204,255,204),
                                                    Color.FromArgb(204,255,255),Color.FromArgb(153,204,255),Color.FromArgb(204,153,255),
                                                    Color.FromArgb(255,255,255),
                                                    Color.White,Color.White,Color.White,Color.White,
                                                    Color.White,Color.White,Color.White,Color.White,
                                                    Color.White,Color.White,Color.White,Color.White,
                                                    Color.White,Color.White,Color.White,Color.White
		                                    };
		/// <summary>
		/// Color of the last swatch released; it stays Color.Empty until then, and OnLostFocus
		/// skips the event while it is empty.
		/// </summary>
		private Color selectedColor;
		/// <summary>
		/// Set by a swatch click and then read and cleared in OnLostFocus to choose between OK and
		/// Cancel.
		/// </summary>
		private bool panelClick;

		// Events
        public event colorSelected OnColorSelected
		{
			add
			{
				// The custom accessors keep subscribers in colorSelectedHandler so OnLostFocus can
				// invoke them directly; Delegate.Combine with a null first operand returns the
				// added handler.
				colorSelectedHandler = (colorSelected)System.Delegate.Combine(colorSelectedHandler, value);
			}
			remove
			{
                // Delegate.Remove returns null once the last handler is gone, which OnLostFocus
                // checks before invoking.
                colorSelectedHandler = (colorSelected)System.Delegate.Remove(colorSelectedHandler, value);
			}
		}

		/// <summary>
		/// x and y are the screen point to open near. When colors is given it must hold at least 56
		/// entries, because indices up to 55 are read. A palette color equal to selected is
		/// outlined.
		/// </summary>
		public MyColorDialog(int x, int y, Color[] colors, Color selected)
		{
			// Size is set before SetDialogLocation because that method uses Width and Height to
			// position the form.
			this.Size = new Size(158,151);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = this.MaximizeBox = this.ControlBox = false;
            // The first 40 slots take input indices 0–15 and 32–55 in a fixed permuted order, and
            // the last 16 take 16–31, so every input entry appears exactly once.
            if (colors != null)
            {
                color[0] = colors[0];
                color[1] = colors[52];
                color[2] = colors[51];
                color[3] = colors[50];
                color[4] = colors[48];
                color[5] = colors[10];
                color[6] = colors[54];
                color[7] = colors[55];
                color[8] = colors[8];
                color[9] = colors[45];
                color[10] = colors[11];
                color[11] = colors[9];
                color[12] = colors[13];
                color[13] = colors[4];
                color[14] = colors[46];
                color[15] = colors[15];
                color[16] = colors[2];
                color[17] = colors[44];
                color[18] = colors[42];
                color[19] = colors[49];
                color[20] = colors[41];
                color[21] = colors[40];
                color[22] = colors[12];
                color[23] = colors[47];
                color[24] = colors[6];
                color[25] = colors[43];
                color[26] = colors[5];
                color[27] = colors[3];
                color[28] = colors[7];
                color[29] = colors[32];
                color[30] = colors[53];
                color[31] = colors[14];
                color[32] = colors[37];
                color[33] = colors[39];
                color[34] = colors[35];
                color[35] = colors[34];
                color[36] = colors[33];
                color[37] = colors[36];
                color[38] = colors[38];
                color[39] = colors[1];
                // color[i] = colors[i − 24], so i = 40 reads colors[16] and i = 55 reads
                // colors[31].
                for (int i = 40; i < 56; i++)
                {
                    color[i] = colors[i - 24];
                }
            }
            else
                this.color = colordefault;

			this.ShowInTaskbar = false;
            // Manual start position makes the Location set by SetDialogLocation take effect.
            StartPosition = FormStartPosition.Manual;
            // Places the dialog on the screen that holds the requested point (multi-monitor support)
            SetDialogLocation(x, y);

			this.SuspendLayout();
			// User painting with double buffering lets the borders that DrawPanel draws appear
			// without flicker, while layout stays suspended as BuildPalette adds 57 controls (56
			// swatches and the separator).
			this.SetStyle(ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
			BuildPalette(selected);
			this.ResumeLayout(false);
		}

        // Positions the picker relative to the given point on the current monitor
        public void SetDialogLocation(int locationX, int locationY)
        {
            var item = new Point(locationX, locationY);
            // Screen.FromPoint returns the monitor that contains the point, or the nearest one.
            var currentScreen = Screen.FromPoint(item);

            // currentX sums the working-area widths of the screens listed before the current one
            // in AllScreens. For example, with two 1920-wide screens and the point on the second,
            // it is 1920.
            var currentX = 0;

            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                if (currentScreen.Equals(Screen.AllScreens[i]))
                {
                    break;
                }
                currentX += Screen.AllScreens[i].WorkingArea.Width;
            }

            var screenHeight = currentScreen.WorkingArea.Height;

            // If more than the dialog's height remains below the point within the working-area
            // height, the dialog opens below the point; otherwise its bottom edge goes to the
            // point. For example, with height 151, screen height 1040 and y = 950, the gap of 90
            // is not greater than 151, so y becomes 799.
            locationY = screenHeight - locationY > this.Height ? locationY : locationY - this.Height;
            // The dialog's right edge is aligned to the point.
            locationX = locationX - this.Width;

            // A negative x is clamped to 0, and an x left of currentX becomes currentX + 1. For
            // example, x = 2000 on the second 1920-wide screen gives 2000 − 158 = 1842, which is
            // moved to 1921.
            if (locationX < 0)
            {
                locationX = 0;
            }
            else if (locationX < currentX)
            {
                locationX = currentX + 1;
            }

            this.Location = new Point(locationX, locationY);
        }
            
        /// <summary>
        /// Color of the last swatch clicked, or Color.Empty if none has been.
        /// </summary>
        public Color Color
        {
            get { return selectedColor; }
        }

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Escape only hides the form; it leaves selectedColor and DialogResult unchanged.
			if (e.KeyCode == Keys.Escape)
			{
				this.Hide();
			}
		}

		#region Events

		/// <summary>
		/// Hovering draws a raised border (state 1), pressing draws a sunken one (state 2), and
		/// leaving or repainting restores the flat border (state 0).
		/// </summary>
		private void OnMouseEnterPanel(object sender, EventArgs e)
		{
			this.DrawPanel(sender, 1);
		}

		private void OnMouseLeavePanel(object sender, EventArgs e)
		{
			this.DrawPanel(sender, 0);
		}

		private void OnMouseDownPanel(object sender, MouseEventArgs e)
		{
			this.DrawPanel(sender, 2);
		}

		/// <summary>
		/// Releasing the mouse on a swatch takes its BackColor and hides the form; the event is
		/// raised and the form closed later, in OnLostFocus.
		/// </summary>
		private void OnMouseUpPanel(object sender, MouseEventArgs e)
		{
			Panel p = (Panel)sender;
			selectedColor = p.BackColor;
			this.DialogResult = DialogResult.OK;
			panelClick = true;
			this.Hide();
		}

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
			DrawPanel(sender, 0);
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

            try
            {
                // The event is raised only when a subscriber exists and a color has been picked.
                if (colorSelectedHandler != null && selectedColor != Color.Empty)
                {
                    colorSelectedHandler(selectedColor);
                }
                // OK is reported only if a swatch was clicked since the last focus loss; the flag
                // is then reset before closing.
                this.DialogResult = panelClick == true ? DialogResult.OK : DialogResult.Cancel;
                this.panelClick = false;
                this.Close();
            }

            catch (Exception)
            {
                // Any exception while notifying or closing is caught and shown in a message box
                // instead of propagating.
                MessageBox.Show("Error ... colorPicker");
            }
		}
		#endregion

		/// <summary>
		/// State 0 draws all four edges in ControlDark, state 1 draws light top and left edges with
		/// dark right and bottom edges (raised), and state 2 draws the reverse (sunken); any other
		/// value acts like 0. Lines are drawn through CreateGraphics, so OnPanelPaint must redraw
		/// them on each Paint.
		/// </summary>
		private void DrawPanel(object sender, Byte state)
		{
			Panel p = (Panel)sender;
			Graphics g = p.CreateGraphics();
		    Pen p1;
            Pen p2;
            if (state == 1)
			{
                p1 = new Pen(SystemColors.ControlLightLight);
                p2 = new Pen(SystemColors.ControlDarkDark);
			}
			else if (state == 2)
			{
                p1 = new Pen(SystemColors.ControlDarkDark);
                p2 = new Pen(SystemColors.ControlLightLight);
			}
			else
			{
                p1 = new Pen(SystemColors.ControlDark);
                p2 = new Pen(SystemColors.ControlDark);
			}
			Rectangle bounds = p.ClientRectangle;
		    // The corner points are l at top-left, t at top-right, r at bottom-left and b at
		    // bottom-right, inset one pixel on the right and bottom so the lines stay inside the
		    // client area.
		    var l = new Point(bounds.Left, bounds.Top);
            var t = new Point(bounds.Right - 1, bounds.Top);
            var r = new Point(bounds.Left, bounds.Bottom - 1);
            var b = new Point(bounds.Right - 1, bounds.Bottom - 1);
            g.DrawLine(p1, l, t);
            g.DrawLine(p1, l, r);
            g.DrawLine(p2, t, b);
            g.DrawLine(p2, r, b);
		}

		/// <summary>
		/// Creates the swatches in rows of eight with an 18-pixel step (16-pixel box plus 2-pixel
		/// gap), starting at (5, 5).
		/// </summary>
		private void BuildPalette(Color selected)
		{
			byte BoxHeight = 16;
			byte BoxWidth = 16;
			byte BorderWidth = 2;
			byte x = 5;
			byte TopValue = 5;
			byte size = (byte)(BoxHeight + BorderWidth);
			int LeftValue = TopValue;

			ToolTip tip = new System.Windows.Forms.ToolTip();
			
			//Basic palette, 8 per line

			for (int i = 0; i < 40; i++)
			{
				panel[i] = new Panel();
				panel[i].SuspendLayout();
				panel[i].Height = BoxHeight;
				panel[i].Width = BoxWidth;
				// After each panel, x advances by 18 while it is below 7 × 18 = 126, so panels sit
				// at x = 5, 23, …, 131; the panel at 131 wraps the next one to x = 5 one row
				// lower. The 40 basic colors fill five rows, leaving TopValue at 95.
				panel[i].Location = new Point(LeftValue, TopValue);
				//calculate position
				if (LeftValue < 7 * size)
					LeftValue += size;
				else
				{
					LeftValue = x;
					TopValue += (byte)(BoxWidth + BorderWidth);
				}
				panel[i].MouseEnter += new System.EventHandler(this.OnMouseEnterPanel);
				panel[i].MouseLeave += new System.EventHandler(this.OnMouseLeavePanel);
				panel[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownPanel);
				panel[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpPanel);
				panel[i].Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelPaint);
				panel[i].BackColor = color[i];
				panel[i].ForeColor = color[i];
				// A swatch whose color equals selected gets a single-line border and Tag 1; the
				// others get no border and Tag 0.
				if (selected == color[i])
				{
					panel[i].BorderStyle = BorderStyle.FixedSingle;
					panel[i].Tag = (byte)1;
				}
				else
				{
					panel[i].BorderStyle = BorderStyle.None;
					panel[i].Tag = (byte)0;
				}
				this.Controls.Add(panel[i]);
				panel[i].ResumeLayout(false);
				// Draws the flat border at once; later Paint events redraw it.
				DrawPanel(panel[i], 0);
			}
			// A 1-pixel black separator, 142 wide, placed at y = 100; the extra colors then start
			// at y = 107 in two rows of eight.
			Panel p = new Panel();
			p.Height = 1;
			p.Width = 142;
			TopValue = (byte)(TopValue + 5);
			p.Location = new Point(LeftValue, TopValue);
			p.BackColor = Color.Black;
			this.Controls.Add(p);
			TopValue = (byte)(TopValue + 7);
			//Extra Colors
			for (int i = 40; i < max; i++)
			{
				// Same layout, selection marking and wiring as the basic loop, except that here
				// the panel is added to Controls before the position step.
				panel[i] = new Panel();
				panel[i].SuspendLayout();
				panel[i].Height = BoxHeight;
				panel[i].Width = BoxWidth;
				panel[i].Location = new Point(LeftValue, TopValue);
				this.Controls.Add(panel[i]);
				//calculate position
				if (LeftValue < 7 * size)
					LeftValue += size;
				else
				{
					LeftValue = x;
					TopValue += (byte)(BoxWidth + BorderWidth);
				}
				panel[i].BackColor = color[i];
				panel[i].ForeColor = color[i];
				if (selected == color[i])
				{
					panel[i].BorderStyle = BorderStyle.FixedSingle;
					panel[i].Tag = (byte)1;
				}
				else
				{
					panel[i].BorderStyle = BorderStyle.None;
					panel[i].Tag = (byte)0;
				}
				panel[i].MouseEnter += new System.EventHandler(this.OnMouseEnterPanel);
				panel[i].MouseLeave += new System.EventHandler(this.OnMouseLeavePanel);
				panel[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownPanel);
				panel[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpPanel);
				panel[i].Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelPaint);
				panel[i].ResumeLayout(false);
				DrawPanel(panel[i], 0);
			}
		}
	}
}
