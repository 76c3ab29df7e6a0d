using System.Drawing;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    /// <summary>
    /// Column sizes for the benchmark sparkline: the columns as ColumnSizeCalculator gives them, and the part of a
    /// column between the zero line and the benchmark (or the value, when it is lower).
    /// </summary>
    internal class ColumnSizeCalculatorBenchmark : ColumnSizeCalculator
    {
        internal RectangleF GetUnderBenchmarkColumnSize(int index, double topY)
        {
            RectangleF column = GetColumnSize(index);
            if (column.IsEmpty || double.IsNaN(topY))
            {
                return RectangleF.Empty;
            }
            float top = System.Convert.ToSingle(topY);
            return top < 0
                ? new RectangleF(column.X, top, column.Width, -top)
                : new RectangleF(column.X, 0, column.Width, top);
        }
    }
}
