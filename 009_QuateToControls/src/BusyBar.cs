using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace QuateTo.Controls
{
	/// <summary>
	/// Summary description for BusyBar.
	/// </summary>
	/// 
	public class BusyBar : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Timer timTimer;
		private System.Windows.Forms.Label lblBar;
        private System.ComponentModel.IContainer components;
		
		private uint                  m_uintChange  = 1;
		private bool                  m_blnPercentageChange;
		private BusyBarBase           m_refBusyBar;
		private BusyBarStyle          m_enmBusyBarStyle;

        private bool m_Disposed = false;

		private bool m_Stop = true;

        public BusyBar()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			Initialize();
        }

		private void Initialize()
		{
			lblBar.Dock                   = DockStyle.Fill;
			lblBar.BorderStyle            = BorderStyle.Fixed3D;
			m_uintChange                  = 1;
			m_blnPercentageChange         = false;
			// 20 ms is the default step interval; the Tick setter also falls back to it when given
			// 0.
			timTimer.Interval                 = 20;
			m_enmBusyBarStyle             = BusyBarStyle.Solid;

			timTimer.Tick                 += new EventHandler(timTimer_Tick);

			// Only the style object created here draws the bar. Setting BusyBarStyle later stores
			// the value but does not replace this object.
			m_refBusyBar = BusyBarBase.CreateBarStyle(BusyBarStyle.Solid, this);
		}

		/// <summary>
		/// Starts the BusyBar using the specified operations.
		/// </summary>
		public void Start()
		{
			// After KillTimer there is no timer, so Start and Stop only change the flag and
			// nothing animates.
			m_Stop = false;

			if (timTimer != null)
			{
				timTimer.Start();
			}
		}

		/// <summary>
		/// Stops the BusyBar.
		/// </summary>
		public void Stop()
		{
			m_Stop = true;

			if (timTimer != null)
			{
				timTimer.Stop();
			}
		}

		/// <summary>
		/// Kills the BusyBar's timer (from which it operates), stopping all execution.
		/// </summary>
		public void KillTimer()
		{
			// After this call the Tick property must not be used, because it reads the timer
			// directly.
			if (timTimer != null)
			{
				timTimer.Dispose();
				timTimer = null;
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			// The flag makes repeated Dispose calls do nothing, and it also stops later ticks and
			// paints from drawing.
			if (!this.m_Disposed)
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
            
				base.Dispose(disposing);

				this.m_Disposed = true;
			}
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblBar = new System.Windows.Forms.Label();
            this.timTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblBar
            // 
            this.lblBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBar.Location = new System.Drawing.Point(0, 0);
            this.lblBar.Name = "lblBar";
            this.lblBar.Size = new System.Drawing.Size(312, 48);
            this.lblBar.TabIndex = 0;
            this.lblBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BusyBar
            // 
            this.Controls.Add(this.lblBar);
            this.Name = "BusyBar";
            this.Size = new System.Drawing.Size(312, 48);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BusyBar_Paint);
            this.ResumeLayout(false);

        }
        #endregion

		/// <summary>
		/// Gets a value indicating the time in milliseconds between increments of the bar's progress.
		/// Higher values mean a slower progression.  This is the same as the
		/// timer's Interval property.
		/// </summary>
		public int Tick
		{
			set
			{
				// Timer.Interval rejects negative values, so only zero is mapped to the default.
				if (value != 0)
				{
					timTimer.Interval = value;
				}
				else
				{
					timTimer.Interval = 20;
				}
			}

			get
			{
				return timTimer.Interval;
			}
		}

		/// <summary>
		/// Gets a value indicating the illusion of how quickly the BusyBar progresses.
		/// What this means is that if the BusyBar's Tick interval is 30 and its change is 5, the
		/// BusyBar will progress 5 points at a time spaced 30 milliseconds apart.
		/// </summary>
		public int Change
		{
			get
			{
				return (int)m_uintChange;
			}

			set
			{
				// Percentage mode allows 1 to 99, and pixel mode only has a floor of 1. A value
				// stored in one mode is not re-clamped when PercentageChange is switched later.
				if (m_blnPercentageChange)
				{
					if (value <= 0)
					{
						m_uintChange = 1;
					}
					else if (value > 99)
					{
						m_uintChange = 99;
					}
					else
					{
						m_uintChange = (uint)value;
					}
				}
				else
				{
					if (value <= 0)
					{
						m_uintChange = 1;
					}
					else
					{
						m_uintChange = (uint)value;
					}
				}
			}
		}
		
		/// <summary>
		/// Gets a value indicating if BusyBar should use a percentage change amount based on the width of the control
		/// rather than a regular change amount in pixels.
		/// </summary>
		public bool PercentageChange
		{
			get
			{
				return m_blnPercentageChange;
			}

			set
			{
				m_blnPercentageChange = value;
			}
		}

		/// <summary>
		/// Gets a value indicating the border style of the control.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get
			{
				return lblBar.BorderStyle;
			}

			set
			{
				lblBar.BorderStyle = value;
			}
		}

		/// <summary>
		/// Gets a value indicating the busy bar style of the control.
		/// </summary>
		public BusyBarStyle BusyBarStyle
		{
			set
			{
				m_enmBusyBarStyle = value;
			}

			get
			{
				return m_enmBusyBarStyle;
			}
		}

		#region Events

		/// <summary>
		/// Performs all of the operations for the busy bar.
		/// </summary>
		private void timTimer_Tick(object sender, EventArgs e)
		{
			// Ticks that arrive after Stop or Dispose are ignored.
			if (m_Stop == false && !m_Disposed)
			{
				m_refBusyBar.Increment();
			}
		}

		#endregion

		/// <summary>
		/// Redraws from the saved width, so a repaint of the control keeps the bar's current
		/// progress.
		/// </summary>
		private void BusyBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!m_Disposed)
			{
				m_refBusyBar.Paint();
			}
		}

		#region Classes

		internal abstract class BusyBarBase
		{	
			protected BusyBar            m_refBusyBarControl;
			protected Graphics           m_refGraphics;
			protected int                m_intBarHeight;
			protected int                m_intCurrentWidth;

			public abstract void Increment();
			public abstract void Paint();

			public BusyBarBase(BusyBar busyBarControl)
			{
				m_refBusyBarControl = busyBarControl;
			}

			public static BusyBarBase CreateBarStyle(BusyBarStyle style, BusyBar barControl)
			{
				switch(style)
				{
					case BusyBarStyle.Solid  :  return new SolidBusyBar(barControl);

					// Any style other than Solid throws.
					default                  :  throw new Exception();
				}
			}

			protected int GetWidthChangeInPixel()
			{
				if(m_refBusyBarControl.m_blnPercentageChange)
				{
					// A label width of 300 with change 2 gives 6 pixels, and a width of 40 gives
					// 0.8, which is raised to 1. Convert.ToInt32 rounds halves to even, so 2.5
					// becomes 2.
					float value = (m_refBusyBarControl.lblBar.ClientSize.Width * m_refBusyBarControl.m_uintChange) / 100.0F;

					if(value < 1)
					{
						return 1;
					}
					else
					{
						return Convert.ToInt32(value);
					}
				}
				else
				{
					return (int)m_refBusyBarControl.m_uintChange;
				}
			}	
		}
		
		internal class SolidBusyBar : BusyBarBase
		{
			private Brush            m_refCurrentBrush;

			public SolidBusyBar (BusyBar busyBarControl) : base (busyBarControl)
			{
				// The height is read once, when the style object is created.
				m_intBarHeight = m_refBusyBarControl.lblBar.ClientSize.Height;
				m_intCurrentWidth = 0;
				
				m_refCurrentBrush = SystemBrushes.Highlight;
			}

			/// <summary>
			/// Increments the progress of the bar that is displayed.
			/// </summary>
			public override void Increment()
			{
				try
				{
					// The last step stops exactly at full width. For example, at width 100 with
					// current 99 and step 2, the result is 100, not 101.
					if (m_intCurrentWidth + GetWidthChangeInPixel() < m_refBusyBarControl.lblBar.ClientSize.Width)
					{
						m_intCurrentWidth += GetWidthChangeInPixel();
					}
					else
					{
						m_intCurrentWidth = m_refBusyBarControl.lblBar.ClientSize.Width;
					}

					DrawBusyBar();

                    // After a full sweep the width restarts at 0 and the colours swap. The next
                    // sweep then paints Control over Highlight from the left, so the bar appears
                    // to empty and refill.
                    if (m_intCurrentWidth >= m_refBusyBarControl.lblBar.ClientSize.Width)
					{
						m_intCurrentWidth = 0;

						// Swap bar color.
						if (m_refCurrentBrush == SystemBrushes.Highlight)
						{
							m_refCurrentBrush = SystemBrushes.Control;
						}
						else
						{
							m_refCurrentBrush = SystemBrushes.Highlight;
						}
					}
				}
				catch (System.Exception)
				{}
			}

			/// <summary>
			/// Redraws the bar in its current state.
			/// </summary>
			public override void Paint()
			{
				DrawBusyBar();
			}

			/// <summary>
			/// Draws the boxes for the busybar.
			/// </summary>
			private void DrawBusyBar()
			{
				try
				{
					m_refGraphics = m_refBusyBarControl.lblBar.CreateGraphics();

					// The two rectangles always cover the whole label width: the swept part in the
					// current colour and the rest in the other.
					if (m_refCurrentBrush == SystemBrushes.Highlight)
					{
						m_refGraphics.FillRectangle(SystemBrushes.Highlight, 0, 
                            0, 
                            m_intCurrentWidth, 
                            m_intBarHeight);
						m_refGraphics.FillRectangle(SystemBrushes.Control, m_intCurrentWidth, 0, 
                            m_refBusyBarControl.lblBar.ClientSize.Width - m_intCurrentWidth, 
                            m_intBarHeight);
					}
					else
					{
						m_refGraphics.FillRectangle(SystemBrushes.Control, 0, 0, 
                            m_intCurrentWidth, 
                            m_intBarHeight);
						m_refGraphics.FillRectangle(SystemBrushes.Highlight, m_intCurrentWidth, 0, 
                            m_refBusyBarControl.lblBar.ClientSize.Width - m_intCurrentWidth, 
                            m_intBarHeight);
					}
				}
				catch (System.Exception)
				{}
				finally
				{
					if (m_refGraphics != null)
					{
						m_refGraphics.Dispose();
						m_refGraphics = null;
					}
				}
			}
		}
		#endregion Classes
	}
}
