/*
 * Base for sparkline renderers that holds a style, axis data and the current render data, and
 * lazily builds GDI+ pens and brushes cached per marker type, coloured through a color table and
 * scaled by vertical DPI. A subclass sets ColorTable and RenderData while rendering, then asks for
 * pens and brushes by point index; GetMarkerType decides which marker kind a point gets, and that
 * kind picks the cache entry and its color. Changing the color table, the table raising
 * Invalidated, or changing DpiY disposes every cached pen and brush, so the next request rebuilds
 * them with the new colors or widths. StoreGraphicsState and RetoreGraphicsState share the single
 * graphicsState field around the transform and clip set by SetInitialTransform.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using EvroLix.SpreadsheetDialogs.Sparklines.RenderData;


namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
	public abstract class SparklineRenderer : IDisposable
	{
        /// <summary>
        /// Reference DPI for pen widths: at DpiY 96 widths stay as given, at 144 a width of 2
        /// becomes 3.
        /// </summary>
        private const float ScreenDpi = 96F;

        private float _dpiY = ScreenDpi;
        /// <summary>
        /// Starts as the shared empty table, so the ColorTable setter has an instance to detach its
        /// handler from before the first real assignment.
        /// </summary>
        private IColorTable _colorTable = EvroLix.Forms.Colors.ColorTable.Empty;

		protected bool disposed;
		/// <summary>
		/// Only one saved state is held, so a second StoreGraphicsState before a restore replaces
		/// the first.
		/// </summary>
		protected GraphicsState graphicsState;	 
		protected readonly SparklineStyle style;
		protected readonly AxisData axisData;

        /// <summary>
        /// Each entry is created on first request for its marker type and disposed only by
        /// ClearPensAndBrushes or Dispose.
        /// </summary>
        private readonly Dictionary<MarkerType, Brush> _seriesBrushes;
		private readonly Dictionary<MarkerType, Pen> _seriesPens;
		private readonly Dictionary<MarkerType, Pen> _markerPens;
		private Pen _axisPen;
        private Brush _negativeBrush;
		private RenderData.RenderData _renderData;

        public abstract void Render(RenderContext renderContext, IColorTable ColorTable);

        protected IColorTable ColorTable
        {
            get { return _colorTable; }
            set
            {
                // Only a different instance triggers the swap: the handler moves to the new table
                // and the cached pens and brushes are dropped, because their colors came from the
                // old table.
                if (!ReferenceEquals(_colorTable, value))
                {
                    _colorTable.Invalidated -= _colorTable_Invalidated;
                    _colorTable = value;
                    _colorTable.Invalidated += _colorTable_Invalidated;
                    ClearPensAndBrushes();
                }
            }
        }

        public float DpiY
        {
            get { return _dpiY; }
            set
            {
                // Cached pens carry widths computed from the old DPI, so they are dropped before
                // the new value is stored.
                if (_dpiY != value)
                {
                    ClearPensAndBrushes();
                    _dpiY = value;
                }
            }
        }

        /// <summary>
        /// Dropping the caches here makes the next pen or brush request read the table's current
        /// colors.
        /// </summary>
        private void _colorTable_Invalidated(object sender, EventArgs e)
        {
            ClearPensAndBrushes();
        }

        internal Brush NegativeBrush
        {
            get
            {
                // Built on first use from the negative style color, whether or not negative
                // display is on, and reused until the caches are cleared.
                if (_negativeBrush == null)
                {
                    _negativeBrush = new SolidBrush(_colorTable.GetColor(style.Negative.Color));
                }
                return _negativeBrush;
            }
        }

        protected RenderData.RenderData RenderData
        {
            get { return _renderData; }
            set 
            { 
                // Axis data gets the same render data, so axis calculations and the Last check in
                // GetMarkerType work from the same set.
                _renderData = value;
                axisData.RenderData = value;
            }
        }

        protected Brush SeriesBrush
        {
            get { return GetSeriesBrush(MarkerType.Series); }
        }

        protected Pen SeriesPen
        {
            get { return GetSeriesPen(MarkerType.Series); }
        }

        protected Pen AxisPen(float width)
        {
            // The width is used only when the pen is first created; later calls with another width
            // get the cached pen unchanged until the caches are cleared. Math.Abs turns a negative
            // width positive.
            if (_axisPen == null)
            {
                _axisPen = new Pen(_colorTable.GetColor(style.ColorAxis));
				_axisPen.Width = Math.Abs(TransformPenWidthAcordingCurrentDpi(width));
            }
            return _axisPen;
        }

        /// <summary>
        /// Scales by DpiY/96, e.g. a width of 1.5 at 192 DPI gives 3.
        /// </summary>
        protected float TransformPenWidthAcordingCurrentDpi(float penWidth)
        {
            return penWidth * (_dpiY / ScreenDpi);
        }

        public SparklineRenderer(SparklineStyle style, AxisData axisData)
        {
            this.style = style;
            this.axisData = axisData;
            _axisPen = null;
            _seriesBrushes = new Dictionary<MarkerType, Brush>(9);
			_seriesPens = new Dictionary<MarkerType, Pen>(9);
			_markerPens = new Dictionary<MarkerType, Pen>(9);	
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag makes repeated calls do nothing; pens, brushes and the event
			// subscription are released only when called with disposing true.
			if (!disposed)
			{
				if (disposing)
				{
					ClearPens();
					ClearBrushes();
                    if (_colorTable != null)
                    {
                        // Detaching keeps the color table from holding this renderer through its
                        // event and from clearing caches after disposal.
                        _colorTable.Invalidated -= _colorTable_Invalidated;
                        _colorTable = null;
                    }
				}
				disposed = true;
			}
		}

		private void ClearPens()
		{
			if (_axisPen != null)
			{
                _axisPen.Dispose();
				_axisPen = null;
			}
			foreach (Pen p in _seriesPens.Values)
			{
				p.Dispose();
			}
			_seriesPens.Clear();
			foreach (Pen p in _markerPens.Values)
			{
                p.Dispose();
			}
			_markerPens.Clear();
		}

		private void ClearBrushes()
		{
			foreach (Brush brush in _seriesBrushes.Values)
			{
				brush.Dispose();
			}
            _seriesBrushes.Clear();
            if (_negativeBrush != null)
            {
                _negativeBrush.Dispose();
                _negativeBrush = null;
            }
		}

		/// <summary>
		/// Index overloads first map a point to its marker type; a point with no special marker
		/// falls back to Marker for marker pens and to Series for series pens and brushes.
		/// </summary>
		protected Pen GetMarkerPen(int index)
		{
			return GetMarkerPen(GetMarkerMarkerType(index));
		}

        protected Brush GetSeriesBrush(int index)
        {
            return GetSeriesBrush(GetSeriesMarkerType(index));
        }

		protected Pen GetSeriesPen(int index)
		{
			return GetSeriesPen(GetSeriesMarkerType(index));
		}

        protected Brush GetSeriesBrush(MarkerType marker)
        {
            // The brush color comes from GetColor, which gives Color.Empty for a marker kind whose
            // display is off.
            if (_seriesBrushes.ContainsKey(marker)) return _seriesBrushes[marker];
            Brush res = new SolidBrush(GetColor(marker));
            _seriesBrushes[marker] = res;
            return res;
        }

		protected Pen GetSeriesPen(MarkerType marker)
		{
			if (_seriesPens.ContainsKey(marker)) return _seriesPens[marker];
			Pen res = new Pen(GetColor(marker));
			// Series pens use the style line weight scaled for DPI, with round caps at both ends.
			res.Width = TransformPenWidthAcordingCurrentDpi(style.LineWeight);
			res.StartCap = LineCap.Round;
			res.EndCap = LineCap.Round;
			_seriesPens[marker] = res;
			return res;
		}

		protected Pen GetMarkerPen(MarkerType marker)
		{
			if (_markerPens.ContainsKey(marker)) return _markerPens[marker];
			Pen res = new Pen(GetColor(marker));
			// Marker pens differ from series pens in their SquareAnchor start cap and default end
			// cap, and live in their own cache, so one marker type can have both kinds.
			res.Width = TransformPenWidthAcordingCurrentDpi(style.LineWeight);
			res.StartCap = LineCap.SquareAnchor;
			_markerPens[marker] = res;
			return res;
		}

		private MarkerType GetSeriesMarkerType(int index)
		{
			MarkerType result = GetMarkerType(index);
			if (result != MarkerType.None) return result;
			return MarkerType.Series;
		}

		public MarkerType GetMarkerMarkerType(int index)
		{
			MarkerType result = GetMarkerType(index);
			if (result != MarkerType.None) return result;
			return MarkerType.Marker;
		}

		protected MarkerType GetMarkerType(int index)
		{
			// A missing render data set or an out-of-range index gives None. The checks run in
			// order and a later match overwrites an earlier one, so Low wins over High, High over
			// Last, Last over First, First over Negative. Example: index 0 holding -2 that equals
			// DisplayMin, with First and Low displayed, becomes First and then Low.
			if (_renderData == null || index < 0 || index >= _renderData.Values.Count) return MarkerType.None;
			MarkerType result = MarkerType.None;
			if (style.Negative.Display && _renderData.Values[index] < 0) result = MarkerType.Negative;
			if (style.First.Display && index == 0) result = MarkerType.First;
			// Last is tested against axisData.Count, not the length of the value list.
			if (style.Last.Display && index == axisData.Count - 1) result = MarkerType.Last;
			// High and Low need exact equality with the display bounds; a value only near
			// DisplayMax is not High.
			if (style.High.Display && _renderData.Values[index] == _renderData.DisplayMax) result = MarkerType.High;
			if (style.Low.Display && _renderData.Values[index] == _renderData.DisplayMin) result = MarkerType.Low;
			return result;
		}
		
		private Color GetColor(MarkerType marker)
		{
			// Marker kinds take their style color only when displayed, otherwise Color.Empty;
			// Series always uses the series color; None and any other value give Color.Empty.
			switch (marker)
			{
				case MarkerType.First:			return GetColorFromEsentialData(style.First);
				case MarkerType.Last:			return GetColorFromEsentialData(style.Last);
				case MarkerType.High:			return GetColorFromEsentialData(style.High);
				case MarkerType.Low:			return GetColorFromEsentialData(style.Low);
				case MarkerType.Negative:		return GetColorFromEsentialData(style.Negative);
				case MarkerType.Marker:			return GetColorFromEsentialData(style.Markers);
				case MarkerType.Series:			return _colorTable.GetColor(style.ColorSeries);
				default:						return Color.Empty;
			}			
		}

        private Color GetColorFromEsentialData(EssentialData essentialData)
        {
            if (essentialData.Display) return _colorTable.GetColor(essentialData.Color);
            return Color.Empty;
		} 

		protected void StoreGraphicsState(RenderContext renderContext)
		{
			// Pair with RetoreGraphicsState on the same context to undo the transform and clip set
			// afterwards.
			graphicsState = renderContext.Graphics.Save();
		}

		protected void RetoreGraphicsState(RenderContext renderContext)
		{
			renderContext.Graphics.Restore(graphicsState);
		}

		protected void SetInitialTransform(RenderContext renderContext)
		{
			Graphics g = renderContext.Graphics;
			// Moves the origin to the top-left of RenderArea in pixels and clips to its size, so
			// drawing runs from (0,0) to (Width,Height). Example: an area at (100,20) sized 50x15
			// maps (0,0) to (100,20) and clips everything outside that 50x15 box. The clip is set
			// after the transform, so its rectangle is given in the translated space.
			g.PageUnit = GraphicsUnit.Pixel;
			Matrix m = g.Transform.Clone();
			m.Translate(Convert.ToSingle(renderContext.RenderArea.Left), Convert.ToSingle(renderContext.RenderArea.Top));
			g.Transform = m;
			g.Clip = new Region(new Rectangle(0, 0, renderContext.RenderArea.Width, renderContext.RenderArea.Height));
		}

        /// <summary>
        /// Virtual so a subclass can drop its own cached drawing objects too; called by the
        /// ColorTable and DpiY setters and by the Invalidated handler.
        /// </summary>
        protected virtual void ClearPensAndBrushes()
        {
            ClearPens();
            ClearBrushes();
        }

        /// <summary>
        /// Calls are kept only when DEBUG is defined; it fills the area inset by one pixel with
        /// white and draws a red border and both red diagonals.
        /// </summary>
        [Conditional("DEBUG")]
        protected void TestCodeFillAndMarkPlotArea(RenderContext renderContext)
		{
			Rectangle area = renderContext.RenderArea;
			Graphics g = renderContext.Graphics;
			area.Inflate(-1, -1);
			g.FillRectangle(Brushes.White, area);
			g.DrawRectangle(Pens.Red, area);
			g.DrawLine(Pens.Red, area.Left, area.Top, area.Left + area.Width, area.Top + area.Height);
			g.DrawLine(Pens.Red, area.Left, area.Top + area.Height, area.Left + area.Width, area.Top);
		}               
	}
}
