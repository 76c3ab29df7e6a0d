/*
 * Draws a win/loss sparkline as filled columns with smoothing off. Render stores the colour table
 * and data and initializes ColumnSizeCalculatorWinLoss, which then supplies the vertical transform
 * and each column rectangle. The graphics state is saved before any change and restored in
 * finally. Column colour comes from the series or negative brush, or from GetSeriesBrush for
 * points with other markers. Any exception stops drawing silently.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    public class WinLossRenderer : SparklineRenderer
    {
        private readonly ColumnSizeCalculatorWinLoss _columnSizeCalculator;

        internal WinLossRenderer(SparklineStyle style, AxisData axisData) : base(style, axisData)
        {
            _columnSizeCalculator = new ColumnSizeCalculatorWinLoss();
        }

        public override void Render(RenderContext renderContext, Forms.Colors.IColorTable colorTable)
        {
            ColorTable = colorTable;
            RenderData = renderContext.RenderData;
            // Initialize must run before CalculateTransform, OnePxSize and GetColumnSize are used
            // below.
            _columnSizeCalculator.Initialize(renderContext);
            StoreGraphicsState(renderContext);
            SetInitialTransform(renderContext);
            Graphics g = renderContext.Graphics;
            try
            {
                g.SmoothingMode = SmoothingMode.None;

                // Scale vertically for all the coordinates
                g.Transform = _columnSizeCalculator.CalculateTransform(g.Transform);

                RectangleF columnSize = RectangleF.Empty;
                int index = 0;
                Brush brush = Brushes.Transparent;
                
                MarkerType markerType = MarkerType.None;

                if (style.ShowAxis)
                {
                    // The axis is drawn at y=0 across the full render width, using a pen width
                    // taken from the calculator's OnePxSize.
                    g.DrawLine(
                        AxisPen(_columnSizeCalculator.OnePxSize),
                            0,
                            0,
                            renderContext.RenderArea.Width,
                            0
                            );
                }

                foreach (var value in axisData)
                {
                    // Values are drawn only if IndexOf finds them. That index chooses both the
                    // column rectangle and the RenderData.Values entry.
                    index = axisData.IndexOf(value);
                    if (index >= 0)
                    {
                        columnSize = _columnSizeCalculator.GetColumnSize(index);
                        markerType = GetMarkerType(index);
                        
                        if(markerType == MarkerType.None || markerType == MarkerType.Negative)
                        {
                            // Only values above zero count as wins. A value of 0 with
                            // Negative.Display on gets the negative brush, and with it off gets
                            // the series brush.
                            if (RenderData.Values[index] > 0)
                            {
                                brush = SeriesBrush;
                            }
                            else
                            {
                                if (style.Negative.Display)
                                {
                                    brush = NegativeBrush;
                                }
                                else
                                {
                                    brush = SeriesBrush;
                                }
                            }
                            g.FillRectangle(brush, columnSize);
                        }
                        else
                        {
                            // Other marker types take their brush from GetSeriesBrush for that
                            // index.
                            brush = GetSeriesBrush(index);
                            g.FillRectangle(brush, columnSize);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after success or failure, undoing the smoothing and transform changes.
                RetoreGraphicsState(renderContext);
            }
        }
    }
}
