using System;
using AlnoLix.Tools;
using System.Drawing;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Contract for walking the cells of a cell set; GetCell positions the reader on one ordinal,
    /// Read steps to the next, and the properties below describe that current cell.
    /// </summary>
    public interface ICellDataReader
    {
        /// <summary>
        /// Makes Current Cell object refer to Cell with selected 
        /// index to make query for information about it 
        /// </summary>
        /// <param name="cellIndex">Index of the Cell to be retrieved</param>
        void GetCell(int cellIndex);
        /// <summary>
        /// Advances to the next cell.
        /// </summary>
        bool Read();
        /// <summary>
        /// Closes the reader.
        /// </summary>
        void Close();
        /// <summary>
        /// Closes the memory shared cached reader.
        /// </summary>
        void CloseCachedReader();
        /// <summary>
        /// Gets a value indicating whether this instance
        /// has a cell ordinal.
        /// </summary>
        bool HasCellOrdinal { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance
        /// is Cached.
        /// </summary>
        bool IsCached { get; set; }

        /// <summary>
        /// Returns the Cell's 'Value' property. The result must be cast to the
        /// type corresponding to the cell datatype.
        /// </summary>
        object Value { get; }

        /// <summary>
        /// Int-typed version of 'Value'
        /// </summary>
        int IntValue { get; }

        /// <summary>
        /// String-typed version of Value for the current cell.
        /// </summary>
        string StringValue { get; }

        /// <summary>
        /// Double-typed version of Value for the current cell.
        /// </summary>
        double DoubleValue { get; }

        /// <summary>
        /// Formatted version of 'Value' property converted to string
        /// </summary>
        string FormattedValue { get; }

        /// <summary>
        /// Font properties
        /// </summary>
        bool BoldFont { get; }

        /// <summary>
        /// Further font flags of the current cell; check HasFontFlags before relying on them.
        /// </summary>
        bool ItalicFont { get; }

        bool StrikeOutFont { get; }

        bool UnderlineFont { get; }

        /// <summary>
        /// Text and fill colours of the current cell; check HasForeColor and HasBackColor first.
        /// </summary>
        Color ForeColor { get; }

        Color BackColor { get; }

        /// <summary>
        /// Font size and name of the current cell are only meaningful when HasFontSize and
        /// HasFontName are true.
        /// </summary>
        int FontSize { get; }

        /// <summary>
        /// Format of formatted value. Concerning this, please refer to MSDN
        /// </summary>
        string FormatString { get; }

        /// <summary>
        /// Name of the font used to render the current cell.
        /// </summary>
        string FontName { get; }

        /// <summary>
        /// Internal list of evaluation order of cells - needed to use aggregation or
        /// multiplication/division on-the-run by the client but not on the provider side.
        /// It represents the order in which one Cell is evaluated when we move along all of the
        /// Axes retrieving Cell information, as with 2D-matrix as we move horizontally then vertically,
        /// type 2,0 follows 1,2. In case of three axes, similarly
        /// 1,2,3 - 1,2,4 - 1,3,2 -1,3,3 - 1,3,4 - ... 3,2,1 - 3,2,2 - 3,2,3 - 3,3,1 - 3,3,2 - 3,3,3
        /// and so on for 4 axes, etc..
        /// </summary>
        string CellEvaluationList { get; }

        /// <summary>
        /// Various HasXXXXXX properties
        /// </summary>
        bool HasValue { get; }
        /// <summary>
        /// Each Has flag tells whether the matching property was returned for the current cell;
        /// when it is false the matching status explains why.
        /// </summary>
        bool HasFormattedValue { get; }
        bool HasFormatString { get; }
        bool HasForeColor { get; }
        bool HasBackColor { get; }
        bool HasFontName { get; }
        bool HasFontSize { get; }
        bool HasFontFlags { get; }
        bool HasCellEvaluationList { get; }

        /// <summary>
        /// Statuses for those who want to check why some value can be null
        /// </summary>
        DataSetCellStatus GetValueStatus { get; }
        /// <summary>
        /// Each status pairs with the Has flag of the same name.
        /// </summary>
        DataSetCellStatus GetFormattedValueStatus { get; }
        DataSetCellStatus GetFormatStringStatus { get; }
        DataSetCellStatus GetForeColorStatus { get; }
        DataSetCellStatus GetBackColorStatus { get; }
        DataSetCellStatus GetFontNameStatus { get; }
        DataSetCellStatus GetFontSizeStatus { get; }
        DataSetCellStatus GetFontFlagsStatus { get; }
        DataSetCellStatus GetCellEvaluationListStatus { get; }
    }
}
