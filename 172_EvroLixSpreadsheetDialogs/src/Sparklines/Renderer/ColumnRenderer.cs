/*
 * Draws a column sparkline. The size calculator is initialised from the render context and sets
 * the clip and a transformed coordinate space, then each axis item is filled as one rectangle with
 * its series brush. The graphics state is saved before any change and restored in finally, so the
 * caller's clip and transform survive even when drawing throws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
	/// <summary>
	/// SparklineRenderer for columns
	/// </summary>
	public class ColumnRenderer : SparklineRenderer
	{
		#region Fields

		/// <summary>
		/// Column size
		/// </summary>
		protected ColumnSizeCalculator columnSizeCalculator;

		#endregion

		#region Constructor

		internal ColumnRenderer(SparklineStyle style, AxisData axisData)
			: base(style, axisData)
		{
			columnSizeCalculator = new ColumnSizeCalculator();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Renders sparkline
		/// </summary>
		/// <param name="renderContext">Render context.</param>
		public override void Render(RenderContext renderContext, Forms.Colors.IColorTable colorTable)
		{
			ColorTable = colorTable;
			this.RenderData = renderContext.RenderData;
			columnSizeCalculator.Initialize(renderContext);

			StoreGraphicsState(renderContext);
			SetInitialTransform(renderContext);

			Graphics graphics = renderContext.Graphics;
			try
			{
				columnSizeCalculator.SetClipRegion(graphics);

				// Antialiasing off keeps column edges on whole pixels.
				graphics.SmoothingMode = SmoothingMode.None;
				graphics.Transform = columnSizeCalculator.CalculateTransform(
					renderContext.Graphics.Transform
				);

				RectangleF columnSize = RectangleF.Empty;

				int index = 0;

				// The axis is a horizontal line at y = 0 in the calculator's coordinate space,
				// drawn with a pen one device pixel wide.
				if (style.ShowAxis)
					graphics.DrawLine(AxisPen(columnSizeCalculator.OnePxSize), 0, 0, renderContext.RenderArea.Width, 0);
				
				foreach (object item in axisData)
				{
					// The item's position in axisData, not a loop counter, selects the column and
					// the brush; a negative result is skipped.
					index = axisData.IndexOf(item);
					if (index >= 0)
					{
						columnSize = columnSizeCalculator.GetColumnSize(index);

                        graphics.FillRectangle(GetSeriesBrush(index), columnSize);
					}

				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Runs after success or a caught exception, undoing the clip and transform set
				// above.
				graphics.Restore(graphicsState);
			}
		}
		#endregion
	}
}
