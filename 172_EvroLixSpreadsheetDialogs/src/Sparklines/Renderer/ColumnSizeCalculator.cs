/*
 * Turns sparkline values into column rectangles in data space and builds a Matrix that maps that
 * space into the render area. Initialize must run first: it stores the render context and splits
 * the indented width into one slot per value. CalculateTransform then builds the view matrix and
 * clears the cached pixel size. OnePxSize recomputes that size lazily from the matrix, and
 * GetColumnSize uses it to give tiny values at least one pixel of height.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.SpreadsheetDialogs.Sparklines.RenderData;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    /// <summary>
    /// Calculator for column rectangles and position in clients coordinates (view space).
    /// </summary>
    public class ColumnSizeCalculator
    {
        #region Fields

        /// <summary>
        /// Horizontal distance between columns
        /// </summary>
        protected double space;

        /// <summary>
        /// Width of a column
        /// </summary>
        protected float columnWidth;

        /// <summary>
        /// Render data from sparkline
        /// </summary>
        protected RenderData.RenderData renderData;

        /// <summary>
        /// Render context with render area size
        /// </summary>
        protected RenderContext renderContext;

        #endregion // Fields

        #region Instance helper

        protected readonly SparklineIndentation indent = new SparklineIndentation();

        #endregion // Instance helper

        #region Protected members

        /// <summary>
        /// Each slot is split into 1/7 space and 5/7 column. Initialize doubles the space to 2/7,
        /// so one step of space plus column is exactly one slot.
        /// </summary>
        protected static readonly double barSpace = 1.0 / 7;
        protected static readonly double barWidth = 5.0 / 7;

        #endregion // Protected members

        #region Properties

        internal float OnePxSize
        {
            get
            {
                // Without a usable transform the size is 0, which switches off the minimum-height
                // clamp in GetColumnSize.
                if (currentTransform == null || !currentTransform.IsInvertible)
                {
                    return 0;
                }

                if (onePxSize == null /*
                                         * It's intentionally so because 0 value may be updated after first calculation,
                                         * e.g. when for new data view transform is calculated newly!
                                         * 
                                         * (it doesn't updates each time because some sparkline may use this method
                                         * many times and updating it time-expensive operation!)
                                         */)
                {
                    // Elements[3] is the matrix's Y scale (M22). After CalculateTransform scales Y
                    // by the negative height scale, negating it gives pixels per data unit, and
                    // its inverse gives data units per pixel. For example, an identity input
                    // matrix and a scale of 4 give 0.25.
                    float yFactor = -currentTransform.Elements[3];
                    onePxSize = 1.0f / yFactor;
                }
                return onePxSize.Value;
            }
        }

        #endregion

        #region Methods

        internal void Initialize(RenderContext renderContext)
        {
            this.renderContext = renderContext;
            this.renderData = renderContext.RenderData;
            indent.Initialize(renderContext.RenderArea);
            // Example: a width of 80 with 5 left and 5 right indent and 10 values gives 7 per
            // slot, so the space is 1 (later doubled to 2) and columns are 5 wide. With no values,
            // this double division yields infinity or NaN instead of throwing.
            double widthWithEmptySpaces = ((double)(renderContext.RenderArea.Width - indent.Left - indent.Right)/renderData.Values.Count);
            space = widthWithEmptySpaces*barSpace;
            columnWidth = System.Convert.ToSingle(widthWithEmptySpaces*barWidth);

            space *= 2;
        }

        internal virtual RectangleF GetColumnSize(int index)
        {
            if (this.renderData == null ||
                index < 0 ||
                index >= renderData.Values.Count)
            {
                return RectangleF.Empty;
            }

            RectangleF result = RectangleF.Empty;

            // skip empty and NaN values while rendering
            if (renderData.Values[index] == 0d || double.IsNaN(renderData.Values[index]))
            {
                return RectangleF.Empty;
            }

            // Continuing the example, index 3 starts at 2 + (2 + 5) * 3 = 23.
            float left = System.Convert.ToSingle(space + (space + columnWidth) * index);
            float height = System.Convert.ToSingle(renderData.Values[index]);

            // Heights are in data units. With OnePxSize at 0.05, a value of 0.01 is raised to 0.05
            // and -0.02 is lowered to -0.05.
            if (Math.Abs(height) < OnePxSize)
            {
                if (height > 0)
                {
                    height = OnePxSize;
                }
                else
                {
                    height = -OnePxSize;
                }
            }

            // Negative bars start at their value and extend up to 0, so the rectangle height stays
            // positive.
            if (height < 0)
            {
                result = new RectangleF(left, height, columnWidth, -height);
            }
            else
            {
                result = new RectangleF(left, 0, columnWidth, height);    
            }

            return result;
        }

        
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        internal virtual Matrix CalculateTransform(Matrix transform)
        {
            double renderSpace = 0, yDataSpaceSize = 0, heightScale = 1;

            renderSpace = renderContext.RenderArea.Height - indent.Top - indent.Bottom;
            yDataSpaceSize = renderData.Max - renderData.Min;
            heightScale = 1;

            // A zero or infinite data range returns an unchanged copy of the input and leaves
            // currentTransform and the cached pixel size as they were.
            if (
                Double.IsInfinity(yDataSpaceSize) 
                || yDataSpaceSize == 0
                )
            {
                return transform.Clone();
            }

            if (yDataSpaceSize != 0)
            {
                heightScale = (double)(renderSpace / yDataSpaceSize);
            }
            else
            {
                if (renderData.Max != 0)
                {
                    heightScale = (double)(renderSpace / renderData.Max);
                }
                else
                {
                    heightScale = 1;
                }
            }

            // Matrix.Translate and Scale prepend by default, so a point is first shifted by (1,
            // -Min), then flipped and scaled, then moved down to Height - indent.Top. Example:
            // height 40, top and bottom indent 2, Min -2 and Max 10 give scale 3, so -2 maps to 38
            // and 10 maps to 2.
            onePxSize = null;
            currentTransform = transform.Clone();
            currentTransform.Translate(0, renderContext.RenderArea.Height - indent.Top);
            currentTransform.Scale(1, -System.Convert.ToSingle(heightScale));
            currentTransform.Translate(1, -System.Convert.ToSingle(renderData.Min));

            return currentTransform;
        }

        public void SetClipRegion(Graphics graphics)
        {
            // When all values are positive, the clip top is offset by +1; when all are negative,
            // by -1. Mixed data, or data that touches zero, keeps it at indent.Top.
            short doZeroline = 0;

            if (renderData.Max > 0 && renderData.Min > 0)
                doZeroline = 1;
            else if (renderData.Max < 0 && renderData.Min < 0)
                doZeroline = -1;

            Rectangle visibleRectangle = Rectangle.Round(new RectangleF(indent.Left, indent.Top + doZeroline, renderContext.RenderArea.Width - indent.Left - indent.Right, renderContext.RenderArea.Height - indent.Top - indent.Bottom));

            graphics.Clip = new Region(visibleRectangle);
        }

        protected Matrix currentTransform;
        protected float? onePxSize = null;
        #endregion // Methods
    }
}
