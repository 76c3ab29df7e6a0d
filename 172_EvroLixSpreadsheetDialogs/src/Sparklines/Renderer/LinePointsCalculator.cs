/*
 * Maps sparkline values to line points. Initialize must run first to compute the horizontal step
 * and vertical scale from the render area less its indents. GetPoint then gives x from the index
 * and y as value times scale, and CalculateTransform supplies the matrix that flips and shifts
 * those y values so the minimum sits at the baseline and larger values rise.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using EvroLix.SpreadsheetDialogs.Sparklines.RenderData;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
	/// <summary>
	/// Calculates points of the LineSparklineStyle 
	/// </summary>
	internal class LinePointsCalculator
	{
		protected readonly SparklineIndentation _indent = new SparklineIndentation();
		private RenderContext _renderContext;
		private RenderData.RenderData _renderData;

		private float _step = 0;
		private float _scaleY = 0;
		public float ScaleY { get { return _scaleY; } }


		internal void Initialize(RenderContext renderContext)
		{
			_renderContext = renderContext;
			_renderData = renderContext.RenderData;
			_indent.Initialize(renderContext.RenderArea);

			// One value or none has no gap to divide, so the step defaults to 1.
			if (_renderData.Values.Count <= 1)
				_step = 1;
			else
				_step = Convert.ToSingle(renderContext.RenderArea.Width - _indent.Left - _indent.Right) /
					Convert.ToSingle(_renderData.Values.Count - 1);

			double _yMaxLine = renderContext.RenderArea.Height - _indent.Top - _indent.Bottom;
			double diff = _renderData.Max - _renderData.Min;
			if (double.IsInfinity(diff))
			{
				_scaleY = 1;
				return;
			}

			// standard situation: real difference
			if (diff != 0)
			{
				// Example: usable height 20, Max 8 and Min 3 give a scale of 4.
				_scaleY = Convert.ToSingle(_yMaxLine / diff);
				return;
			}

			// when the difference is zero, use max value to calculate scale
			if (_renderData.Max != 0)
			{
				_scaleY = Convert.ToSingle(_yMaxLine / _renderData.Max);
				return;
			}

			_scaleY = 1;
		}

		internal PointF GetPoint(int index)
		{
			// Before Initialize, or for an out-of-range index, this returns the origin point.
			if (_renderData == null || index < 0 || index >= _renderData.Values.Count)
				return PointF.Empty;

			return new PointF
			{
				X = _indent.Left + _step * index,
				Y = Convert.ToSingle(_renderData.Values[index] * _scaleY)
			};
		}

		internal Matrix CalculateTransform(Matrix transform)
		{
			// Works on a copy so the caller's matrix stays untouched; invalid data gets the plain
			// copy.
			Matrix result = transform.Clone();

			if (_renderData.IsValid)
			{
				// With prepended operations a value v ends at pixel y = (Height - Top) - (v - Min)
				// * scale.
				result.Translate(0, _renderContext.RenderArea.Height - _indent.Top);
				result.Scale(1, -1); // Vertual flip
				result.Translate(0, Convert.ToSingle(-_renderData.Min * _scaleY));
			}
			return result;
		}
	}
}
