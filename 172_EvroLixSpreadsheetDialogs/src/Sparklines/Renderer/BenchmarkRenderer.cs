/*
 * Draws a benchmark sparkline: one column for each axis value, a horizontal benchmark line, an
 * optional axis line, and an extra fill for the part of each column at or under the benchmark.
 * Render saves the graphics state, applies the column size calculator's transform, draws
 * everything and restores the state in a finally block. The brush and pen are built lazily from
 * the style's under-benchmark color and released through ClearPensAndBrushes.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

using EltaNor.Common;

using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer {
	public class BenchmarkRenderer : SparklineRenderer {
		private ColumnSizeCalculatorBenchmark _columnSizeCalculator;

		private Brush _underBenchmarkColor;
		private Brush UnderBenchmarkColor {
			get {
				if (_underBenchmarkColor == null) {
					_underBenchmarkColor = new SolidBrush(ColorTable.GetColor(style.ColorUnderBenchmark));
				}
				return _underBenchmarkColor;
			}
		}

		private Pen _benchmarkPen;
		private Pen BenchmarkPen {
			get {
				if (_benchmarkPen == null) {
					_benchmarkPen = new Pen(ColorTable.GetColor(style.ColorUnderBenchmark));
					// The width starts at 1 and is scaled to the current DPI.
					_benchmarkPen.Width = TransformPenWidthAcordingCurrentDpi(1f);
				}
				return _benchmarkPen;
			}
		}

		internal BenchmarkRenderer(SparklineStyle style, AxisData axisData)
			: base(style, axisData) {
			_columnSizeCalculator = new ColumnSizeCalculatorBenchmark();
		}

		protected override void ClearPensAndBrushes() {
			base.ClearPensAndBrushes();
			_underBenchmarkColor = null;
			if (_benchmarkPen != null) {
				_benchmarkPen.Dispose();
			}
			_benchmarkPen = null;
		}

		public override void Render(RenderContext renderContext, IColorTable colorTable) {
			this.ColorTable = colorTable;
			this.RenderData = renderContext.RenderData;

			// The calculator must be initialized with this context before its transform and column
			// rectangles are used below.
			_columnSizeCalculator.Initialize(renderContext);

			StoreGraphicsState(renderContext);

			SetInitialTransform(renderContext);

			var graphics = renderContext.Graphics;

			try {
				graphics.SmoothingMode = SmoothingMode.None;

				graphics.Transform = _columnSizeCalculator.CalculateTransform(graphics.Transform);

				var idx = 0;

				// Draw Axis
				if (style.ShowAxis) {
					graphics.DrawLine(AxisPen(_columnSizeCalculator.OnePxSize), 0, 0, renderContext.RenderArea.Width, 0);
				}

				// The benchmark value is used directly as a y coordinate in the calculator's
				// transformed space, just as 0 is used for the axis line.
				var benchmarkY = System.Convert.ToSingle(this.RenderData.BenchmarkValue);
				graphics.DrawLine(BenchmarkPen, 0f, benchmarkY, renderContext.RenderArea.Width, benchmarkY);

				// Draw columns
				foreach (var val in this.axisData) {
					// Each value's index comes from the axis data; values it cannot place get -1
					// and are skipped.
					idx = this.axisData.IndexOf(val);
					if (idx >= 0) {
						DrawColumn(graphics, idx);
						DrawUnderBenachmarkColumn(graphics, idx);
					}
				}
			}
			catch (Exception) {
			}
			finally {
				RetoreGraphicsState(renderContext);
			}
		}

		private void DrawColumn(Graphics graphics, int index) {
			var bench = this.RenderData.BenchmarkValue;
			var val = this.RenderData.Values[index];

			var columnRectangle = _columnSizeCalculator.GetColumnSize(index);
			
			var brush = Brushes.Transparent;
			var variationType = GetMarkerType(index);

			// draw a column
			if (variationType == MarkerType.None || variationType == MarkerType.Negative) {

				brush = SeriesBrush;
				// modify negative brush if the actual value is smaller that benchmark
				if (val <= bench && style.Negative.Display) {
					brush = NegativeBrush;
				}
			} else {
				// draw special marker
				brush = GetSeriesBrush(index);
			}

			graphics.FillRectangle(brush, columnRectangle);
		}

		private void DrawUnderBenachmarkColumn(Graphics graphics, int index) {
			var bench = this.RenderData.BenchmarkValue;
			var val = this.RenderData.Values[index];

			var columnRectangle = RectangleF.Empty;
			var variationType = GetMarkerType(index);

			if (variationType == MarkerType.Negative && variationType == MarkerType.Negative) {
				return;
			}

			var topY = bench;

			// The fill tops out at the benchmark; for a value below it, the fill is skipped when
			// negative display is on and otherwise tops out at the value: a benchmark of 5 with a
			// value of 3 gives topY 3, and a value of 7 gives 5.
			if (val < bench) {
				if (style.Negative.Display) {
					return;
				}
				topY = val;
			}

			columnRectangle = _columnSizeCalculator.GetUnderBenchmarkColumnSize(index, topY);

			graphics.FillRectangle(UnderBenchmarkColor, columnRectangle);
		}

	}
}
