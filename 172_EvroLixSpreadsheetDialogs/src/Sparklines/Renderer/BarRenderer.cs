/*
 * Draws a bar sparkline. It saves the graphics state and sets the base transform, then a
 * BarSizeCalculator initialised from the render context supplies an extra transform and one
 * rectangle per axis index. Each rectangle is filled with that index's series brush, and the state
 * is restored in finally.
 */
using EvroLix.SpreadsheetDialogs.Sparklines.Model;
using System;
using EvroLix.Forms.Colors;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{



    public class BarRenderer : ColumnRenderer
    {
        /// <summary>
        /// Created once per renderer but re-initialised on every Render call, so sizes follow the
        /// current context.
        /// </summary>
        protected BarSizeCalculator barSizeCalculator;

        internal BarRenderer(SparklineStyle style, AxisData axisData)
            : base(style, axisData)
        {
            this.barSizeCalculator = new BarSizeCalculator();
        }

        public override void Render(RenderContext renderContext, IColorTable colorTable)
        {
            this.ColorTable = colorTable;
            this.RenderData = renderContext.RenderData;
            this.barSizeCalculator.Initialize(renderContext);

            StoreGraphicsState(renderContext);
            SetInitialTransform(renderContext);

            Graphics graphics = renderContext.Graphics;
            try
            {
                graphics.SmoothingMode = SmoothingMode.None;
                // The calculator's transform is combined with the one SetInitialTransform applied,
                // and GetColumnSize rectangles are drawn in the resulting coordinates.
                graphics.Transform = this.barSizeCalculator.CalculateTransform(renderContext.Graphics.Transform);

                RectangleF r = RectangleF.Empty;
                int index = 0;
                if (style.ShowAxis)
                {
                    // A vertical axis at x = 0 spanning the area's height, drawn with a pen of
                    // width OnePxSize.
                    graphics.DrawLine(AxisPen(barSizeCalculator.OnePxSize), 0, 0, 0, renderContext.RenderArea.Height);
                }
                foreach (object axisValue in axisData)
                {
                    index = axisData.IndexOf(axisValue);
                    if (index < 0)
                    {
                        continue;
                    }
                    r = barSizeCalculator.GetColumnSize(index);
                    graphics.FillRectangle(GetSeriesBrush(index), r);
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when drawing throws, undoing the transform and smoothing changes made
                // above.
                RetoreGraphicsState(renderContext);
            }
        }
    }

}
