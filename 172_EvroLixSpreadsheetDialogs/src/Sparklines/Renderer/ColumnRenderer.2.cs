/*
 * Draws a column sparkline. It stores the graphics state, applies the base transform and then the
 * transform from a ColumnSizeCalculator initialised with the current render context. It fills one
 * rectangle per axis index with that index's series brush and restores the state in finally.
 */
using System;
using EvroLix.Forms.Colors;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{

    public class ColumnRenderer : SparklineRenderer
    {
        /// <summary>
        /// Private, so BarRenderer, which derives from this class, keeps and uses its own
        /// calculator instead.
        /// </summary>
        private ColumnSizeCalculator columnSizeCalculator;

        internal ColumnRenderer(SparklineStyle style, AxisData axisData)
            : base(style, axisData)
        {
            this.columnSizeCalculator = new ColumnSizeCalculator();
        }

        public override void Render(RenderContext renderContext, IColorTable colorTable)
        {
            this.ColorTable = colorTable;
            this.RenderData = renderContext.RenderData;
            this.columnSizeCalculator.Initialize(renderContext);

            StoreGraphicsState(renderContext);
            SetInitialTransform(renderContext);

            Graphics graphics = renderContext.Graphics;
            try
            {
                // No anti-aliasing, so the filled rectangles keep sharp edges.
                graphics.SmoothingMode = SmoothingMode.None;
                graphics.Transform = columnSizeCalculator.CalculateTransform(renderContext.Graphics.Transform);

                RectangleF r = RectangleF.Empty;
                int index = 0;
                if (style.ShowAxis)
                {
                    // A horizontal axis along y = 0 across the area's width, unlike the vertical
                    // axis BarRenderer draws.
                    graphics.DrawLine(AxisPen(columnSizeCalculator.OnePxSize), 0, 0, renderContext.RenderArea.Width, 0);
                }
                foreach (object axisValue in axisData)
                {
                    index = axisData.IndexOf(axisValue);
                    // A value that IndexOf does not place at a valid position draws nothing.
                    if (index < 0)
                    {
                        continue;
                    }
                    r = columnSizeCalculator.GetColumnSize(index);
                    graphics.FillRectangle(GetSeriesBrush(index), r);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                RetoreGraphicsState(renderContext);
            }
        }


    }
}
