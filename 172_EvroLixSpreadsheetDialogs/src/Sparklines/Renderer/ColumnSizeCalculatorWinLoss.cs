/*
 * Computes column rectangles and the view matrix for win/loss sparklines, where every non-zero
 * value draws a bar of the same height and only its sign matters. It reuses the slot layout from
 * Initialize and fixes the data range at -1 to 1 in CalculateTransform.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    /// <summary>
    /// Provides calculation input for column rectangles and position
    /// for win loss sparkline.
    /// </summary>
    internal class ColumnSizeCalculatorWinLoss : ColumnSizeCalculator
    {
        #region Protected members

        internal override RectangleF GetColumnSize(int index)
        {
            if (renderData == null ||
                index < 0 ||
                index >= renderData.Values.Count)
            {
                return RectangleF.Empty;
            }

            RectangleF result = RectangleF.Empty;

            float left = System.Convert.ToSingle(space + (space + columnWidth) * index);

            // skip empty and NaN values while rendering
            if(renderData.Values[index] > 0D)
            {
                result = new RectangleF(left, 0, columnWidth, 1f);
            }
            else if(renderData.Values[index] < 0D)
            {
                result = new RectangleF(left, -1f, columnWidth, 1f);
            }

            return result;
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        internal override Matrix CalculateTransform(Matrix transform)
        {
            float renderSpace;
            // The fixed span covers -1 to 1, and Translate(1, 1f) shifts y so that -1 sits at the
            // origin. Example: a render space of 36 gives scale 18, so y = 1 lands at Height -
            // indent.Top - 36. A zero scale is replaced by 1 before use.
            const double yDataSpaceSize = 2;
            float columnHeightScale;

            renderSpace = renderContext.RenderArea.Height - indent.Top - indent.Bottom;

            columnHeightScale = System.Convert.ToSingle(renderSpace / yDataSpaceSize);

            currentTransform = transform.Clone();

            if (columnHeightScale == 0)
            {
                columnHeightScale = 1;
            }

            currentTransform.Translate(0, renderContext.RenderArea.Height - indent.Top);
            currentTransform.Scale(1, -columnHeightScale);
            currentTransform.Translate(1, 1f);
            return currentTransform;
        }

        #endregion // Protected members
    }
}
