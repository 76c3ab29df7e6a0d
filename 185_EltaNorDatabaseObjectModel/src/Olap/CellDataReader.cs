/*
 * Adapts an OLAP cell reader into an ICellDataReader that steps through cells by ordinal and
 * exposes each cell's value, formatted value, format string, colors, font settings and evaluation
 * list. Read moves the ordinal forward and asks the wrapped reader to position on that cell. On
 * the first cell it finds, Read looks up each property's column index in the schema table once,
 * and the typed getters then read those columns from the current cell. Any getter whose column is
 * missing (index -1) returns a default instead. The Has* properties query the schema directly, the
 * Get*Status properties translate the wrapped reader's cell status, and closing releases the
 * wrapped reader unless the instance is flagged as cached.
 */
using System;

using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common;
using System.Drawing;


namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Every column index uses -1 to mean the column is absent; getters test for "&gt;= 0" before
    /// touching the wrapped reader.
    /// </summary>
    internal class CellDataReader : ICellDataReader
    {
        /// <summary>
        /// Ordinal of the current cell; it starts at -1 so the first Read increments it to 0.
        /// </summary>
        protected Int32 m_iOrdinal; 

        /// <summary>
        /// Index of the VALUE column. The constructor leaves this one and m_iFormattedValue at the
        /// field default of 0, not -1, until the first successful Read sets them.
        /// </summary>
        protected Int32 m_iValue;
        protected Int32 m_iFormattedValue;

        /// <summary>
        /// Wrapped reader; non-cached disposal sets it to null, which is why several getters and
        /// GetCellStatus check it before use.
        /// </summary>
        protected IOlapCellDataReader m_reader;

        /// <summary>
        /// Schema indexes found by the first successful Read; DataColumnCollection.IndexOf returns
        /// -1 for a name that is not present.
        /// </summary>
        protected Int32 m_iFormatString;

        protected Int32 m_iForeColor;
		protected Int32 m_iBackColor;
		protected Int32 m_iFontName;
		protected Int32 m_iFontSize;
		protected Int32 m_iFontFlags;

        /// <summary>
        /// Index of CELL_EVALUATION_LIST, following the same -1 convention.
        /// </summary>
        protected Int32 m_iCellEvaluationList;

        /// <summary>
        /// Set once the column indexes have been looked up, so later Reads skip the schema lookups.
        /// </summary>
        protected bool m_bInitialized;

        /// <summary>
        /// Makes Dispose(bool) run its body only once per instance.
        /// </summary>
        protected bool m_disposed;

        /// <summary>
        /// When true, Dispose leaves m_reader open so the wrapped reader outlives this wrapper.
        /// </summary>
        protected bool m_fIsCached;

        /// <summary>
        /// Used only for the application log when Read runs past the last cell.
        /// </summary>
        protected IObjectModelRoot m_root;

        #region Constructor

        /// <summary>
        /// Stores the reader and root and resets the cursor and optional-column indexes to -1; no
        /// cell is read until Read or GetCell is called.
        /// </summary>
        public CellDataReader(IOlapCellDataReader readerIn,  IObjectModelRoot root)
        {
            m_reader = readerIn;

            m_iOrdinal = -1; 
            m_bInitialized = false;
            m_iFormatString = -1;
            m_iForeColor = -1;
            m_iBackColor = -1;
            m_iFontName = -1;
            m_iFontSize = -1;
            m_iFontFlags = -1;
            m_iCellEvaluationList = -1;
            m_fIsCached = false;

            m_root = root;
        }
         
        #endregion

        #region Close

        /// <summary>
        /// Behaves like Dispose, so for a cached instance the wrapped reader stays open.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        #endregion
        
        #region CloseCachedReader

        /// <summary>
        /// Clears the cached flag before Dispose so that Dispose closes the wrapped reader. If
        /// Close or Dispose has already run on this instance, the once-only guard in Dispose(bool)
        /// stops this call from closing anything.
        /// </summary>
        public void CloseCachedReader()
        {
            if (m_fIsCached)
            {
                m_fIsCached = false;
                Dispose();
            }
        }
        #endregion
        
        #region Dispose

        /// <summary>
        /// Calls Dispose(true) to do the real work.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        
        #region IsCached
        /// <summary>
        /// The caller sets this to decide whether disposal closes the wrapped reader;
        /// CloseCachedReader also clears it.
        /// </summary>
        public bool IsCached
        {
            get
            {
                return m_fIsCached;
            }
            set
            {
                m_fIsCached = value;
            }
        }

        #endregion

        #region Read

        /// <summary>
        /// Returns true while the wrapped reader can position on the next ordinal. The ordinal is
        /// incremented even when positioning fails, so after the last cell Ordinal is one past it.
        /// </summary>
        public bool Read()
        {
            m_iOrdinal++;      

            //this check is needed to see if we have more data to read
            if (m_reader.GetCell(m_iOrdinal))  // there is another record to read
            {
                //set the indexes for the column only for the first time
                if (!m_bInitialized)
                {
                    // Each lookup fetches the schema table again; any name the schema lacks yields
                    // -1 and that property falls back to its default.
                    m_iValue = m_reader.GetSchemaTable().Columns.IndexOf("VALUE");
                    m_iFormattedValue = m_reader.GetSchemaTable().Columns.IndexOf("FORMATTED_VALUE");

                    m_iFormatString = m_reader.GetSchemaTable().Columns.IndexOf("FORMAT_STRING");
                    m_iForeColor = m_reader.GetSchemaTable().Columns.IndexOf("FORE_COLOR");
                    m_iBackColor = m_reader.GetSchemaTable().Columns.IndexOf("BACK_COLOR");
                    m_iFontName = m_reader.GetSchemaTable().Columns.IndexOf("FONT_NAME");
                    m_iFontSize = m_reader.GetSchemaTable().Columns.IndexOf("FONT_SIZE");
                    m_iFontFlags = m_reader.GetSchemaTable().Columns.IndexOf("FONT_FLAGS");

                    m_iCellEvaluationList = m_reader.GetSchemaTable().Columns.IndexOf("CELL_EVALUATION_LIST");

                    m_bInitialized = true;
                    // For a fresh reader, -1 incremented to 0 is already 0 here, so the normal
                    // first call leaves the cursor on cell 0.
                    m_iOrdinal=           0;
                }
                return true;
            }
            else
            {
                // Failure is only logged at debug level; the caller learns of it through the false
                // return.
                m_root.ApplicationLog.Debug((LogId)30103,
                   "ICellDataReader.Read() - cell index {0} out of the range", m_iOrdinal);
                return false;
            }
        }
        #endregion

        #region GetCellStatus

        /// <summary>
        /// Maps the wrapped reader's CellStatus for column iCol to DataSetCellStatus. A released
        /// reader (null) reports CellOK, and any status not listed maps to CellError.
        /// </summary>
        protected DataSetCellStatus GetCellStatus(Int32 iCol)
        {
            if ( m_reader == null )
                return  DataSetCellStatus.CellOK;

            switch ( m_reader.GetCellStatus(iCol))
            {
                case CellStatus.CellError:
                    return   DataSetCellStatus.CellError;
                case CellStatus.CellNull:
                    return   DataSetCellStatus.CellNull;
                case CellStatus.CellOK:
                    return  DataSetCellStatus.CellOK;
                case CellStatus.CellTruncated:
                    return   DataSetCellStatus.CellTruncated;
                default:
                    return  DataSetCellStatus.CellError;
            }
        }
        #endregion


        #region GetCell
        /// <summary>
        /// Random access by index: sets the ordinal one below the target so that Read's increment
        /// lands on it. For example, on cell 2, GetCell(7) sets 6, then Read moves to 7. It does
        /// nothing if the reader is already on that index, and Read's result is discarded, so an
        /// out-of-range index only produces the log entry.
        /// </summary>
        public void GetCell(Int32 cellIndex)
        {
            if (m_iOrdinal != cellIndex)
            {
                m_iOrdinal = (cellIndex - 1);
                Read();
            }
        }
        #endregion

        #region IntValue
        /// <summary>
        /// Converts VALUE with Convert.ToInt32, so a null item gives 0; without a VALUE column it
        /// also returns 0. Unlike Value, it does not check for a released reader.
        /// </summary>
        public Int32 IntValue
        {
            get
            {
                if (m_iValue >= 0)
                {
                    return   Convert.ToInt32(m_reader.GetItem(m_iValue));
                }

                return 0;
            }
        }
        #endregion

        #region Value
        /// <summary>
        /// Raw VALUE object. Returns null when the column is absent or the wrapped reader has been
        /// released.
        /// </summary>
        public Object Value
        {
            get
            {
                if (m_iValue >= 0 && m_reader != null )
                {
                    return m_reader.GetItem(m_iValue);
                }

                return null;
            }
        }
        #endregion

        #region StringValue

        /// <summary>
        /// Converts VALUE with Convert.ToString and returns an empty string when there is no VALUE
        /// column.
        /// </summary>
        public String StringValue
        {
            get
            {
                if (m_iValue >= 0)
                {
                    return  Convert.ToString(m_reader.GetItem(m_iValue));
                }

                return "";
            }

        }
        #endregion

        #region DoubleValue

        public Double DoubleValue
        {
            get
            {
                if (m_iValue >= 0)
                {
                    return Convert.ToDouble(m_reader.GetItem(m_iValue));
                }

                return 0;
            }
        }
        #endregion

        #region FormattedValue

        /// <summary>
        /// Uses a direct cast, so a null item yields null and a non-string item throws
        /// InvalidCastException. Returns an empty string when the column is absent.
        /// </summary>
        public String FormattedValue
        {
            get
            {
                if (m_iFormattedValue >= 0)
                {
                    return (String)m_reader.GetItem(m_iFormattedValue);
                }
                return "";

            }
        }

        #endregion

        #region Ordinal

        public Int32 Ordinal
        {
            get
            {
                return m_iOrdinal;
            }
        }


        #endregion

        #region BackColor

        /// <summary>
        /// Unpacks the integer with red in the low byte, then green, then blue. For example,
        /// 0x00FF8000 gives r=0x00, g=0x80, b=0xFF. Any bits above the third byte are ignored.
        /// </summary>
        public Color BackColor
        {
            get
            {
                if (m_iBackColor >= 0 && m_reader != null )
                {
                    Int32 i =   Convert.ToInt32( m_reader.GetItem(m_iBackColor));

                    Int32 r = (i & 0xFF);
                    i >>= 8;
                    Int32 g = (i & 0xFF);
                    i >>= 8;
                    Int32 b = (i & 0xFF);

                    return  Color.FromArgb(r, g, b);
                }

                // Black when the column is absent or the reader has been released.
                return   Color.FromArgb(0x0, 0x0, 0x0);
            }
        }

        #endregion

        #region ForeColor

        /// <summary>
        /// Uses the same byte unpacking as BackColor: red from the low byte, green next, blue from
        /// the third byte.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                if (m_iForeColor >= 0 && m_reader != null )
                {
                    Int32 i = Convert.ToInt32( m_reader.GetItem(m_iForeColor));
                    
                    Int32 r = (i & 0xFF);
                    i >>= 8;
                    Int32 g = (i & 0xFF);
                    i >>= 8;
                    Int32 b = (i & 0xFF);

                    return   Color.FromArgb(r, g, b);
                }

                // White when the column is absent or the reader has been released.
                return   Color.FromArgb(0xFF, 0xFF, 0xFF);
            }
        }

        #endregion

        #region BoldFont

        /// <summary>
        /// FONT_FLAGS is a bit set: 1 means bold, 2 italic, 4 underline and 8 strikeout. For
        /// example, flags 5 make BoldFont and UnderlineFont true and ItalicFont and StrikeOutFont
        /// false. A null item or a missing column gives false.
        /// </summary>
        public Boolean BoldFont
        {
            get
            {
                if (m_iFontFlags >= 0 && m_reader.GetItem(m_iFontFlags) != null )
                {
                    Int32 i = Convert.ToInt32(m_reader.GetItem(m_iFontFlags));

                    if ((i & 1) > 0)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region ItalicFont

        /// <summary>
        /// Tests bit 2 of FONT_FLAGS.
        /// </summary>
        public Boolean ItalicFont
        {
            get
            {
                if (m_iFontFlags >= 0 && m_reader.GetItem(m_iFontFlags) != null )
                {
                    Int32 i =   Convert.ToInt32(m_reader.GetItem(m_iFontFlags));
                    if ((i & 2) > 0)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region UnderlineFont

        /// <summary>
        /// Tests bit 4 of FONT_FLAGS.
        /// </summary>
        public Boolean UnderlineFont
        {
            get
            {
                if (m_iFontFlags >= 0 && m_reader.GetItem(m_iFontFlags) != null )
                {
                    Int32 i =   Convert.ToInt32(m_reader.GetItem(m_iFontFlags));

                    if ((i & 4) > 0)
                        return true;
                }
                return false;
            }
        }

        #endregion

        #region StrikeOutFont

        /// <summary>
        /// Tests bit 8 of FONT_FLAGS.
        /// </summary>
        public Boolean StrikeOutFont
        {
            get
            {
                if (m_iFontFlags >= 0 && m_reader.GetItem(m_iFontFlags) != null )
                {
                    Int32 i =  Convert.ToInt32(m_reader.GetItem(m_iFontFlags));

                    if ((i & 8) > 0)
                        return true;
                }
                return false;
            }
        }
        #endregion

        #region FontSize

        /// <summary>
        /// Returns 0 both when the column is absent and when the cell's item is null.
        /// </summary>
        public Int32 FontSize
        {
            get
            {
                if (m_iFontSize >= 0 && m_reader.GetItem(m_iFontSize) != null )
                {
                    return Convert.ToInt32( m_reader.GetItem(m_iFontSize)) ;

                }
                return 0;
            }
        }

        #endregion
        #region FontName

        /// <summary>
        /// Returns an empty string for a missing column or a null item; a non-string item throws on
        /// the cast.
        /// </summary>
        public String FontName
        {
            get
            {
                if (m_iFontName >= 0 && m_reader.GetItem(m_iFontName) != null )
                {
                    return (String)m_reader.GetItem(m_iFontName);
                }

                return "";
            }
        }
        #endregion

        #region FormatString

        /// <summary>
        /// Three outcomes: null if the column exists but the reader has been released, an empty
        /// string if the column is absent or the item is null, and otherwise the string cast.
        /// </summary>
        public String FormatString
        {
            get
            {
                if (m_iFormatString >= 0)
                {
                    if (m_reader == null)
                        return null;

                    if (m_reader.GetItem(m_iFormatString) != null)
                      {
                        return (String)m_reader.GetItem(m_iFormatString);
                    }
                }
                return "";
            }
        }
        #endregion

        #region CellEvaluationList

        /// <summary>
        /// Follows the same null / empty-string / cast rules as FormatString, applied to
        /// CELL_EVALUATION_LIST.
        /// </summary>
        public String CellEvaluationList
        {
            get
            {
                if (m_iCellEvaluationList >= 0)
                {
                    if (m_reader == null)
                        return null;

                    if (m_reader.GetItem(m_iCellEvaluationList) != null)
                    {
                        return (String)m_reader.GetItem(m_iCellEvaluationList);
                    }
                }
                return "";
            }    
        }
        #endregion
        
        #region HasCellOrdinal

        /// <summary>
        /// The Has* properties query the schema on every call and do not depend on Read's cached
        /// indexes, so they work before the first Read. They need the wrapped reader still open.
        /// </summary>
        public bool HasCellOrdinal
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("CELL_ORDINAL");
            }

        }
        #endregion
        
        #region HasValue
        /// <summary>
        /// Checks the schema for a VALUE column.
        /// </summary>
        public bool HasValue
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("VALUE");
            }
        }
        #endregion

        #region HasFormattedValue
        /// <summary>
        /// Checks the schema for a FORMATTED_VALUE column.
        /// </summary>
        public bool HasFormattedValue
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("FORMATTED_VALUE");
            }

        }
        #endregion

        #region HasFormatString
        /// <summary>
        /// Checks the schema for a FORMAT_STRING column.
        /// </summary>
        public bool HasFormatString
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("FORMAT_STRING");
            }

        }
        #endregion

        #region HasForeColor

        /// <summary>
        /// Checks the schema for a FORE_COLOR column.
        /// </summary>
        public bool HasForeColor
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("FORE_COLOR");
            }
        }

        #endregion

        #region HasBackColor

        /// <summary>
        /// Checks the schema for a BACK_COLOR column.
        /// </summary>
        public bool HasBackColor
        {
            get
            {
                return  m_reader.GetSchemaTable().Columns.Contains("BACK_COLOR");
            }
        }
        #endregion

        #region HasFontName

        /// <summary>
        /// Checks the schema for a FONT_NAME column.
        /// </summary>
        public bool HasFontName
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("FONT_NAME");
            }
        }

        #endregion
        
        #region HasFontSize
        /// <summary>
        /// Checks the schema for a FONT_SIZE column.
        /// </summary>
        public bool HasFontSize
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("FONT_SIZE");
            }
        }
        #endregion
        
        #region HasFontFlags

        /// <summary>
        /// Checks the schema for a FONT_FLAGS column.
        /// </summary>
        public bool HasFontFlags
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("FONT_FLAGS");
            }
        }
        #endregion
        
        #region HasCellEvaluationList
        /// <summary>
        /// Checks the schema for a CELL_EVALUATION_LIST column.
        /// </summary>
        public bool HasCellEvaluationList
        {
            get
            {
                return m_reader.GetSchemaTable().Columns.Contains("CELL_EVALUATION_LIST");
            }
        }
        #endregion

        #region GetValueStatus
        /// <summary>
        /// A missing column reports CellError rather than CellNull. Before the first Read, m_iValue
        /// is still 0, so this reports the status of column 0.
        /// </summary>
        public DataSetCellStatus GetValueStatus
        {
            get
            {
                if (m_iValue >= 0)
                {
                    return GetCellStatus(m_iValue);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetFormattedValueStatus
        /// <summary>
        /// Reports CellError when the FORMATTED_VALUE column is absent; otherwise passes through
        /// GetCellStatus.
        /// </summary>
        public DataSetCellStatus GetFormattedValueStatus
        {
            get
            {
                if (m_iFormattedValue >= 0)
                {
                    return GetCellStatus(m_iFormattedValue);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetFormatStringStatus
        /// <summary>
        /// Reports CellError when the FORMAT_STRING column is absent.
        /// </summary>
        public DataSetCellStatus GetFormatStringStatus
        {
            get
            {
                if (m_iFormatString >= 0)
                {
                    return GetCellStatus(m_iFormatString);
                }
                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetForeColorStatus
        /// <summary>
        /// Reports CellError when the FORE_COLOR column is absent.
        /// </summary>
        public DataSetCellStatus GetForeColorStatus
        {
            get
            {
                if (m_iForeColor >= 0)
                {
                    return GetCellStatus(m_iForeColor);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetBackColorStatus
        /// <summary>
        /// Reports CellError when the BACK_COLOR column is absent.
        /// </summary>
        public DataSetCellStatus GetBackColorStatus
        {
            get
            {
                if (m_iBackColor >= 0)
                {
                    return GetCellStatus(m_iBackColor);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetFontNameStatus
        /// <summary>
        /// Reports CellError when the FONT_NAME column is absent.
        /// </summary>
        public DataSetCellStatus GetFontNameStatus
        {
            get
            {
                if (m_iFontName >= 0)
                {
                    return GetCellStatus(m_iFontName);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetFontSizeStatus
        /// <summary>
        /// Reports CellError when the FONT_SIZE column is absent.
        /// </summary>
        public DataSetCellStatus GetFontSizeStatus
        {
            get
            {
                if (m_iFontSize >= 0)
                {
                    return GetCellStatus(m_iFontSize);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetFontFlagsStatus
        /// <summary>
        /// Reports CellError when the FONT_FLAGS column is absent.
        /// </summary>
        public DataSetCellStatus GetFontFlagsStatus
        {
            get
            {
                if (m_iFontFlags >= 0)
                {
                    return GetCellStatus(m_iFontFlags);
                }

                return DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region GetCellEvaluationListStatus
        /// <summary>
        /// Reports CellError when the CELL_EVALUATION_LIST column is absent.
        /// </summary>
        public DataSetCellStatus GetCellEvaluationListStatus
        {
            get
            {
                if (m_iCellEvaluationList >= 0)
                {
                    return GetCellStatus(m_iCellEvaluationList);
                }

                return   DataSetCellStatus.CellError;
            }
        }
        #endregion
        
        #region Dispose
        /// <summary>
        /// The disposed flag is set before the cached check, so disposing a cached instance marks
        /// it disposed without closing m_reader, and every later call does nothing.
        /// </summary>
        protected void Dispose(Boolean disposing)
        {
            // Check to see if Dispose has already been called.
            if (!m_disposed)
            {
                m_disposed = true;
                if (disposing)
                {
                    if (!m_fIsCached)
                    {
                        // After closing, m_reader is set to null so that the null-checking getters
                        // return their defaults instead of using a closed reader.
                        m_reader.Close();
                        m_reader = null;
                    }
                }
            }
        }
        #endregion
    }
}
