/*
 * A preview control that draws one arrow from the Arrow settings of a GlobalTrendInfo. Assigning
 * TrendInfo builds an Arrow from those settings and the current color table, sizes it to the
 * control and subscribes to the settings' Changed event. Each change makes the arrow recompute and
 * the control repaint. Resizing refits the arrow, and Dispose detaches the event handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model;
using EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.ChartDrawingObjects;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics
{
	public class ArrowSample : UserControl
	{
		#region privates

		private GlobalTrendInfo _trendInfo;
		private Arrow _arrow;

	    /// <summary>
	    /// Starts as ColorTable.Empty, and SetColorTable maps null back to it, so the field is
	    /// never null.
	    /// </summary>
	    private IColorTable _colorTable = ColorTable.Empty;
		private Brush _bacgroundBrush;

		#endregion

		#region publics

	    /// <summary>
	    /// Sets color table
	    /// </summary>
	    /// <param name="colorTable"></param>
	    public void SetColorTable(IColorTable colorTable)
	    {
	        if (colorTable != null)
	        {
	            _colorTable = colorTable;
	            return;
	        }
	        _colorTable = ColorTable.Empty;
	    }

	    public IColorTable GetColorTable()
		{
			return _colorTable;
		}

		
		/// <summary>
		/// Угол поворота (в градусах)
		/// </summary>
		public double Angle
		{
			get
			{
				if (_arrow == null)
					return 0;

				return _arrow.Angel;
			}
			set
			{
				// Angle can only be set after TrendInfo has been assigned, because the arrow does
				// not exist before then and the value is dropped.
				if (_arrow == null)
					return;

				_arrow.Angel = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Информация о начале отсчета оси, расстоянии между точками и т.д.
		/// </summary>
		public GlobalTrendInfo TrendInfo
		{
			get
			{
				return _trendInfo;
			}
			set
			{
				Invalidate();

				if (_trendInfo != null && _trendInfo != value)
					_trendInfo.Arrow.Changed -= Arrow_Changed;

				if (value == null)
					return;

				this._trendInfo = value;
				// Each assignment builds a new Arrow using the color table that is current at this
				// moment.
				_arrow = new Arrow(_trendInfo.Arrow, _colorTable);
				// The arrow fills the whole control from its top-left corner, and OnSizeChanged
				// keeps this rectangle in step.
				_arrow.Rect = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
				_trendInfo.Arrow.Changed += Arrow_Changed;
			}
		}
		#endregion

		#region ctor

		/// <summary>
		/// Constructor
		/// </summary>
		public ArrowSample()
		{
		    InitializeComponent();
            Initialize();
		}

		public ArrowSample(System.ComponentModel.IContainer container)
		{
		    container.Add(this);
			InitializeComponent();
            Initialize();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				UnbindEvents();

			base.Dispose(disposing);
		}
		
		private void Initialize()
		{
			// Double buffering together with user-only painting lets OnPaint draw every pixel
			// without flicker.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			// The brush is built from BackColor here, and OnBackColorChanged replaces it when the
			// colour changes.
			_bacgroundBrush = new SolidBrush(BackColor);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ResumeLayout(false);
		}

		#endregion

		#region override methods

		protected override void OnPaint(PaintEventArgs e)
		{
			// The background is filled before the null check, so the control is still cleared when
			// there is no trend info.
			e.Graphics.FillRectangle(_bacgroundBrush, e.ClipRectangle);

			if (_trendInfo == null)
				return;

			// The caller's smoothing mode is saved and restored, so anti-aliasing applies only to
			// the arrow.
			SmoothingMode sm = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			DrawingObjects.DrawArrow(e.Graphics, _arrow);

			e.Graphics.SmoothingMode = sm;
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			_bacgroundBrush = new SolidBrush(BackColor);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			if (_arrow != null)
				_arrow.Rect = new Rectangle(0, 0, Bounds.Width, Bounds.Height);
		}

		#endregion

		#region privates
		
		private void Arrow_Changed(object sender)
		{
			// The arrow recomputes its own state first, then the control schedules a repaint.
			_arrow.Invalidate();
			Invalidate();
		}

		/// <summary>
		/// Dispose calls this too, and callers can use it to detach from the settings earlier.
		/// </summary>
		public void UnbindEvents()
		{
		    if (_trendInfo != null)
		    {
		        _trendInfo.Arrow.Changed -= Arrow_Changed;
		    }
		}

		#endregion
	}
}
