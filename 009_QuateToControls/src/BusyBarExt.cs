/*
 * Paints a marching busy indicator: a Windows Forms timer advances a position by one point width
 * per tick and invalidates, and OnPaint stretches the background over the control and draws the
 * point there while the timer runs. Start and Stop only switch the timer, so the picture follows
 * from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTo.Controls
{
	/// <summary>
	/// A busy bar drawn from two images: the background (NormalImage) and the point (PointImage) that
	/// the timer moves across it.
	/// </summary>
	public class BusyBarExt : UserControl
	{
		public enum BusyBarExtTypeConstants { typeAutoProgress, PROGRESS_TYPE_AUTOCYLE = typeAutoProgress, CC99 = typeAutoProgress }
		public enum BusyBarExtStyleConstants { styleFlowing, PROGRESS_STYLE_SEVEN = styleFlowing, Explorer = styleFlowing }

		private Timer m_Timer = new Timer();
		private int m_Position;
		private int m_AutoProgressSpeed = 128;
		private bool m_ShowBorder = true;

		public Image NormalImage;
		public Image PointImage;
		public BusyBarExtTypeConstants ProgressType;
		public BusyBarExtStyleConstants ProgressStyle;

		public BusyBarExt()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			m_Timer.Tick += new EventHandler(Timer_Tick);
			// Runs the setter so the default speed reaches the timer interval; the field
			// initializer alone leaves the timer at its own default.
			AutoProgressSpeed = m_AutoProgressSpeed;
		}

		/// <summary>
		/// 1 (slowest) to 255 (fastest).
		/// </summary>
		public int AutoProgressSpeed
		{
			get { return m_AutoProgressSpeed; }
			set
			{
				m_AutoProgressSpeed = Math.Max(1, Math.Min(255, value));
				// The interval in milliseconds falls as speed rises: 1 gives 265, the default 128
				// gives 138, 255 gives 11.
				m_Timer.Interval = 256 - m_AutoProgressSpeed + 10;
			}
		}

		public bool ShowBorder
		{
			get { return m_ShowBorder; }
			set { m_ShowBorder = value; Invalidate(); }
		}

		public void Start()
		{
			m_Position = 0;
			m_Timer.Start();
		}

		public void Stop()
		{
			m_Timer.Stop();
			Invalidate();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			int iStep = PointImage != null ? PointImage.Width : Math.Max(1, Height);
			// Wraps when the next step would pass the right edge: with Width 100 and a 32-pixel
			// point the position runs 0, 32, 64, 96, then 0.
			m_Position = m_Position + iStep > Width ? 0 : m_Position + iStep;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (NormalImage != null)
				e.Graphics.DrawImage(NormalImage, ClientRectangle);
			// The point is painted only while the timer is enabled, which is why Stop invalidates:
			// the repaint leaves just background and border.
			if (m_Timer.Enabled)
			{
				if (PointImage != null)
					e.Graphics.DrawImage(PointImage, m_Position, (Height - PointImage.Height) / 2, PointImage.Width, PointImage.Height);
				else
					e.Graphics.FillRectangle(SystemBrushes.Highlight, m_Position, 0, Height, Height);
			}
			if (m_ShowBorder)
				ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.SunkenOuter);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_Timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
