using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    using RenderData;

    /// <summary>
    /// BarSizeCalculator - class for calculating bars size for rendering
    /// </summary>
    public class BarSizeCalculator
    {
        #region Private constants
        /// <summary>
        /// the indent between bars relating to the whole rectangle need by one bar
        /// </summary>
        protected static readonly double barSpace = 1.0 / (2.0 + 5.0);
        /// <summary>
        /// the height of the bar relating to the whole rectangle need by one bar
        /// </summary>
        protected static readonly double barHeightPercent = 5.0 / (2.0 + 5.0);
        #endregion Private constants

        #region Private fields
        /// <summary>
        /// the indent relating to the size of the rendered rectangle
        /// </summary>
        protected readonly SparklineIndentation indent = new SparklineIndentation();

        /// <summary>
        /// the space between bars
        /// </summary>
        protected double space;
        /// <summary>
        /// the height of the bar
        /// </summary>
        protected float barWidth;
        /// <summary>
        /// holding the render data
        /// </summary>
        protected RenderData renderData;
        /// <summary>
        /// holding the render context
        /// </summary>
        protected RenderContext renderContext;
        /// <summary>
        /// the actual transformation
        /// </summary>
        protected Matrix currentTransform;
        /// <summary>
        /// holds the size of one pixe
        /// used to check if a value is not 0, but cannot be seen because of small size
        /// </summary>
        protected float? onePxSize;
        #endregion Private fields

        #region Internal properties
        /// <summary>
        /// Gets the size of one pixel
        /// </summary>
        internal float OnePxSize
        {
            // Returns 0 when no transform is set or it cannot be inverted, so GetColumnSize never
            // enlarges a bar to a minimum width before CalculateTransform has run.
            get
            {
                if (this.currentTransform == null || this.currentTransform.IsInvertible == false)
                {
                    return 0;
                }

                // The value is cached until CalculateTransform clears it, so it always matches the
                // transform last built there.
                if (this.onePxSize.HasValue == false)
                {
                    // Elements[0] is the x scale of the matrix; it is negated, so one pixel in
                    // data units is 1 / -scale. For example, a scale of -4 gives 0.25.
                    float xScale = -this.currentTransform.Elements[0];

                    this.onePxSize = 1 / xScale;
                }

                return this.onePxSize.Value;
            }
        }
        #endregion Internal properties

        #region Internal methods

        /// <summary>
        /// calculates all needed values to render the bars
        /// </summary>
        /// <param name="renderContext">the render context - holds render data, rendering settings and the display size</param>
        internal void Initialize(RenderContext renderContext)
        {
            // The render context and data must be stored before the indent and bar sizes are
            // worked out, because both are read again in GetColumnSize, CalculateTransform and
            // SetClipRegion.
            this.renderContext = renderContext;
            this.renderData = renderContext.RenderData;

            this.indent.Initialize(renderContext.RenderArea);

            double rectangleHeight = renderContext.RenderArea.Height - this.indent.Top - this.indent.Bottom;
            // Each value gets an equal band of the usable height. With no values this divides by
            // zero and gives infinity rather than throwing.
            double rectanglePerBar = rectangleHeight / this.renderData.Values.Count;

            // Each bar band is split 1:5 between gap and bar (1/7 and 5/7). The gap is doubled, so
            // for a 14 px band the space is 4 px and the bar is 10 px.
            this.space = BarSizeCalculator.barSpace * rectanglePerBar * 2;
            this.barWidth = System.Convert.ToSingle(BarSizeCalculator.barHeightPercent * rectanglePerBar);
        }

        /// <summary>
        /// calculates the size of the column for the given index
        /// </summary>
        /// <param name="index">the index of the column to calculate position and dimensions</param>
        /// <returns>the dimensions of the column as a rectangle</returns>
        internal virtual RectangleF GetColumnSize(int index)
        {
            // A missing render data object or an out-of-range index yields an empty rectangle
            // instead of an exception.
            if (this.renderData == null || index < 0 || index >= this.renderData.Values.Count)
            {
                return RectangleF.Empty;
            }

            // A zero value draws nothing at all, while a tiny non-zero value is widened below.
            if (this.renderData.Values[index] == 0)
            {
                return RectangleF.Empty;
            }

            RectangleF barSize = RectangleF.Empty;

            // the position of the upper left corner
            float xPosition = System.Convert.ToSingle(this.space + (this.space + this.barWidth) * index);
            float barValue = System.Convert.ToSingle(this.renderData.Values[index]);

            // Values smaller than one pixel are widened to exactly one pixel, keeping their sign,
            // so that non-zero bars stay visible.
            if (System.Math.Abs(barValue) < this.OnePxSize)
            {
                if (barValue > 0)
                {
                    barValue = this.OnePxSize;
                }
                else
                {
                    barValue = -this.OnePxSize;
                }
            }

            // The rectangle runs from 0 toward the value on the x axis, with y as the stacking
            // position. A negative value therefore starts at the value and has a positive width.
            if (barValue < 0)
            {
                barSize = new RectangleF(barValue, xPosition, -barValue, this.barWidth);
            }
            else
            {
                barSize = new RectangleF(0, xPosition, barValue, this.barWidth);
            }

            return barSize;
        }

        /// <summary>
        /// calculates transformation matrix for rendering bars
        /// </summary>
        /// <param name="transform">the transformation matrix</param>
        /// <returns>the transformation matrix to use in the renderer</returns>
        internal virtual System.Drawing.Drawing2D.Matrix CalculateTransform(System.Drawing.Drawing2D.Matrix transform)
        {
            double currentWidth;
            double rangeWidth;
            float scaleFactor;

            // Only the width inside the left and right indents is mapped onto the data range.
            Rectangle currentRenderArea = this.renderContext.RenderArea;
            currentWidth = currentRenderArea.Width - this.indent.Left - this.indent.Right;

            // calculate a range - for example if the bars range from -10 to 20, we will calculate with a range of 30 
            rangeWidth = this.renderData.Max - this.renderData.Min;

            // exit calculation if range is infinity
            if (double.IsInfinity(rangeWidth))
            {
                // An infinite range returns an unscaled copy of the input, and currentTransform
                // and onePxSize keep their earlier values.
                return transform.Clone();
            }

            // calculate scale factor from the widht and the range
            scaleFactor = 1;
            // For example, a width of 90 px and values from -10 to 20 (range 30) give a scale of 3
            // px per unit.
            if (rangeWidth != 0)
            {
                // if range is ok, then just devide width through range
                scaleFactor = System.Convert.ToSingle(currentWidth / rangeWidth);
            }
            else if (this.renderData.Max != 0.0)
            {
                // range is 0, but maximum not 0 - devide the width through the maximum
                scaleFactor = System.Convert.ToSingle(currentWidth / this.renderData.Max);
            }
            else
            {
                // maximum is 0 as well
                scaleFactor = 1;
            }

            // reset 1 px size 
            this.onePxSize = null;

            // clone the matrix for transformation
            this.currentTransform = transform.Clone();

            // translate to end of currentWidth
            this.currentTransform.Translate(this.renderContext.RenderArea.Width - this.indent.Left, 0.0f);
            // scale it
            this.currentTransform.Scale(scaleFactor, 1.0f);
            // translate the maximum out of the width
            this.currentTransform.Translate(-System.Convert.ToSingle(this.renderData.Max), 1.0f);

            // The stored matrix itself is returned, not a copy, so changes made by the caller also
            // change what OnePxSize reads.
            return this.currentTransform;
        }

        /// <summary>
        /// sets a clipping region for the bars
        /// </summary>
        /// <param name="graphics">the graphics object to set the clipping region (off the drawing surface of the renderer)</param>
        public void SetClipRegion(Graphics graphics)
        {
            // The offset is -1 when all values are positive, +1 when all are negative, and 0 when
            // values are mixed or a bound is zero. It moves the clip rectangle by one pixel.
            short horzizontalDirection = 0;

            // hack: bars are rendered to left/right, but currently no alignment to left/middle/right is possible
            if (renderData.Max > 0 && renderData.Min > 0)
            {
                // all values are positiv - the bar is rendered to the left - build a clipping region to keep the bar on the right
                horzizontalDirection = -1;
            }
            else if (renderData.Max < 0 && renderData.Min < 0)
            {
                // the bars are rendered to the right - build a clipping region to keep the bar on the left
                horzizontalDirection = 1;
            }

            // set the clipping region
            Rectangle rectangle = Rectangle.Round(new RectangleF(this.indent.Left + horzizontalDirection, this.indent.Top, this.renderContext.RenderArea.Width - this.indent.Left - this.indent.Right, this.renderContext.RenderArea.Height - this.indent.Top - this.indent.Bottom));
            // Rectangle.Round snaps the clip to whole pixels, so a fractional indent can shift it
            // by up to half a pixel.
            graphics.Clip = new Region(rectangle);
        }
        #endregion
    }
}
