/*
 * Builds a grid of row and cell controls inside a TableControl, then fills cells with labels
 * styled by where they sit. Per-index row heights and column widths are stored first and read only
 * while the grid is built; any other cell gets the default size or an even share of Width. Row 0
 * is drawn as a header with a dark background and a thick bottom border, and the body rows
 * alternate between two shades. Adding a label measures its text and widens that column in every
 * row to the widest label so far, then recomputes the table width. Call order matters: set the
 * sizes, call CreateTable, and only then add labels, style cells or read controls, since those
 * index into the built rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace AlnoLix.Controls
{
    public class DWCoreTableLayout
    {
        private int m_Rows;
        private int m_Columns;
        private int m_Width;

        /// <summary>
        /// The header, standard and bold fonts are shared by every label that AddLabel styles, not
        /// copied per label.
        /// </summary>
        private Font m_TableHeaderFont = new Font("Tahoma", 8, FontStyle.Bold);
        private Font m_StandardFont = new Font("Tahoma", 8, FontStyle.Regular);
        private Font m_StandardBoldFont = new Font("Tahoma", 8, FontStyle.Bold);

        private Color m_HeaderBackGroundColor = Color.FromArgb(2, 70, 148);
        private Color m_RowEvenBackGroundColor = Color.FromArgb(248, 248, 250);
        private Color m_RowUnevenBackGroundColor = Color.FromArgb(240, 240, 240);
        private Color m_RowBorderBottomColor = Color.FromArgb(230, 230, 230);
        private int m_DottedBorderWidth = 1;

        /// <summary>
        /// CreateTable returns this same instance; building appends rows to it rather than
        /// replacing it.
        /// </summary>
        private TableControl m_Table = new TableControl();
        private int m_DefaultRowHeight = 25;
        private int m_DefaultColumnWidth = 200;

        /// <summary>
        /// Maps a row index to a height in pixels, and the next field maps a column index to a
        /// width; both are filled by SetRowHeight and SetColumnWidth and read only in
        /// InitializeTable.
        /// </summary>
        private Hashtable m_RowHeight = new Hashtable();
        private Hashtable m_ColumnWidth = new Hashtable();

        /// <summary>
        /// Maps a column index to the widest cell width recorded for that column;
        /// AdjustMaxColumnWidth fills it on that column's first widening.
        /// </summary>
        private Hashtable m_MaxColumnWidth = new Hashtable();


        #region Properties

        public int Rows
        {
            get { return m_Rows; }
            set { m_Rows = value; }
        }

        public int Columns
        {
            get { return m_Columns; }
            set { m_Columns = value; }
        }

        /// <summary>
        /// A value of 0 makes InitializeTable use DefaultColumnWidth per column and sum them; any
        /// other value is split evenly over the columns and becomes the table width as given.
        /// </summary>
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public int DefaultRowHeight
        {
            get { return m_DefaultRowHeight; }
            set { m_DefaultRowHeight = value; }
        }
        public int DefaultColumnWidth
        {
            get { return m_DefaultColumnWidth; }
            set { m_DefaultColumnWidth = value; }
        }

        #endregion

        /// <summary>
        /// Copies only the style values the style object marks as set, so unset values leave the
        /// cell as InitializeTable made it; border widths are copied only when above 0, so a width
        /// of 0 can never clear an existing border.
        /// </summary>
        public void SetColumnStyle(int iRowIndex, int iColumnIndex, ColumnControlStyle oColumnStyle)
        {
            ColumnControl oColumn = GetColumn(iRowIndex, iColumnIndex);
            if (oColumn != null)
            {
                if (oColumnStyle.Font != null)
                {
                    oColumn.Font = oColumnStyle.Font;
                }
                if (oColumnStyle.ForeColorSet == true)
                {
                    oColumn.ForeColor = oColumnStyle.ForeColor;
                }
                if (oColumnStyle.BackColorSet == true)
                {
                    oColumn.BackColor = oColumnStyle.BackColor;
                }
                if (oColumnStyle.BorderTopStyleSet == true)
                {
                    oColumn.BorderTopStyle = oColumnStyle.BorderTopStyle;
                }
                if (oColumnStyle.BorderLeftStyleSet == true)
                {
                    oColumn.BorderLeftStyle = oColumnStyle.BorderLeftStyle;
                }
                if (oColumnStyle.BorderRightStyleSet == true)
                {
                    oColumn.BorderRightStyle = oColumnStyle.BorderRightStyle;
                }
                if (oColumnStyle.BorderBottomStyleSet == true)
                {
                    oColumn.BorderBottomStyle = oColumnStyle.BorderBottomStyle;
                }
                if (oColumnStyle.BorderTopColorSet == true)
                {
                    oColumn.BorderTopColor = oColumnStyle.BorderTopColor;
                }
                if (oColumnStyle.BorderLeftColorSet == true)
                {
                    oColumn.BorderLeftColor = oColumnStyle.BorderLeftColor;
                }
                if (oColumnStyle.BorderRightColorSet == true)
                {
                    oColumn.BorderRightColor = oColumnStyle.BorderRightColor;
                }
                if (oColumnStyle.BorderBottomColorSet == true)
                {
                    oColumn.BorderBottomColor = oColumnStyle.BorderBottomColor;
                }
                if (oColumnStyle.BorderTopWidth > 0)
                {
                    oColumn.BorderTopWidth = oColumnStyle.BorderTopWidth;
                }
                if (oColumnStyle.BorderLeftWidth > 0)
                {
                    oColumn.BorderLeftWidth = oColumnStyle.BorderLeftWidth;
                }
                if (oColumnStyle.BorderRightWidth > 0)
                {
                    oColumn.BorderRightWidth = oColumnStyle.BorderRightWidth;
                }
                if (oColumnStyle.BorderBottomWidth > 0)
                {
                    oColumn.BorderBottomWidth = oColumnStyle.BorderBottomWidth;
                }
            }
        }

        /// <summary>
        /// Indexes straight into the built rows, so an index outside the table is rejected by the
        /// row or column collection, and calling this before CreateTable finds no rows.
        /// </summary>
        public ColumnControl GetColumn(int iRowIndex, int iColumnIndex)
        {
            ColumnControl oColumn = null;
            oColumn = m_Table.Rows[iRowIndex].Columns[iColumnIndex];
            return oColumn;
        }

        public RowControl GetRow(int iRowIndex)
        {
            RowControl oRow = null;
            oRow = m_Table.Rows[iRowIndex];
            return oRow;
        }

        /// <summary>
        /// Styles by position: row 0 gets the white bold header look aligned bottom-left, column 0
        /// of body rows gets bold text, and the rest get the regular font. Header and first-column
        /// text is padded with a space on each side.
        /// </summary>
        public bool AddLabel(Label oLabel, int iRowIndex, int iColumnIndex)
        {
            bool bOk = true;
            try
            {
                ColumnControl oColumn = GetColumn(iRowIndex, iColumnIndex);
                RowControl oRow = GetRow(iRowIndex);

                if (iRowIndex == 0)
                {
                    oLabel.Font = m_TableHeaderFont;
                    oLabel.ForeColor = Color.White;
                    oLabel.TextAlign = ContentAlignment.BottomLeft;
                    oLabel.Text = " " + oLabel.Text + " ";
                }
                else
                {
                    if (iColumnIndex == 0)
                    {
                        oLabel.Font = m_StandardBoldFont;
                        oLabel.Text = " " + oLabel.Text + " ";
                    }
                    else
                    {
                        oLabel.Font = m_StandardFont;
                    }
                    oLabel.TextAlign = ContentAlignment.MiddleLeft;
                }
                // Measured after padding, with 3 percent slack and then rounded down; a text
                // measuring 100.0 pixels needs 103.
                int iColumnWidth = (int)Math.Floor((double)oLabel.CreateGraphics().MeasureString(oLabel.Text, oLabel.Font).Width * (double)1.03);
                // Columns only grow here; a shorter label leaves the cell width unchanged.
                if (iColumnWidth > oColumn.WidthPixel)
                {
                    oColumn.WidthPixel = iColumnWidth;
                    AdjustMaxColumnWidth(iColumnIndex, iRowIndex, iColumnWidth);

                }

                // A transparent background lets the cell's row shade or header color show through
                // the docked label.
                oLabel.BackColor = Color.Transparent;
                oLabel.Dock = DockStyle.Fill;

                oColumn.Controls.Add(oLabel);
            }
            catch (Exception ex)
            {
                bOk = false;
                throw ex;
            }
            return bOk;
        }


        /// <summary>
        /// Makes every cell of a column as wide as its widest cell and keeps the table width in
        /// step. On a column's first call it scans all rows, and that scan already sees the cell
        /// AddLabel just widened. Later calls compare only against the cached maximum: with 120
        /// cached and a new width of 150, the cache and every cell in the column become 150, while
        /// 110 changes nothing.
        /// </summary>
        private void AdjustMaxColumnWidth(int iColumnIndex, int iRowIndex, int iColumnWidth)
        {
            int iMaxColumnWidth = 0;
            bool bAdjust = false;
            ColumnControl oColumn;
            if (!m_MaxColumnWidth.ContainsKey(iColumnIndex))
            {
                foreach (RowControl oRowCurrent in m_Table.Rows)
                {                    
                    oColumn = oRowCurrent.Columns[iColumnIndex];
                    if (oColumn.WidthPixel > iMaxColumnWidth)
                    {
                        iMaxColumnWidth = oColumn.WidthPixel;
                    }
                }

                m_MaxColumnWidth.Add(iColumnIndex, iMaxColumnWidth);
                bAdjust = true;
            }
            else
            {
                iMaxColumnWidth = (int)m_MaxColumnWidth[iColumnIndex];
                if (iColumnWidth > iMaxColumnWidth)
                {
                    iMaxColumnWidth = iColumnWidth;
                    m_MaxColumnWidth[iColumnIndex] = iMaxColumnWidth;
                    bAdjust = true;
                }
            }
            if (bAdjust)
            {
                foreach (RowControl oRowCurrent in m_Table.Rows)
                {                    
                    oColumn = oRowCurrent.Columns[iColumnIndex];
                    oColumn.WidthPixel = iMaxColumnWidth;
                }
                // The total is rebuilt from one row's cells, which is valid because every row
                // holds the same number of cells and this column was just made uniform.
                m_Table.Width = 0;
                foreach (ColumnControl oColumnCurrent in m_Table.Rows[iRowIndex].Columns)
                {
                    m_Table.Width += oColumnCurrent.WidthPixel;
                }
            }
        }

        /// <summary>
        /// Returns the first child control of the cell, as placed by AddLabel; an empty cell makes
        /// the control collection throw, and that exception is rethrown.
        /// </summary>
        public Control GetControl(int iRowIndex, int iColumnIndex)
        {
            Control oControl = null;
            try
            {
                ColumnControl oColumn = GetColumn(iRowIndex, iColumnIndex);
                oControl = oColumn.Controls[0];
            }
            catch (Exception ex)
            {
                oControl = null;
                throw ex;
            }
            return oControl;
        }

        /// <summary>
        /// Takes the width first and the index second; a repeated index overwrites the earlier
        /// value, and it has an effect only if called before the table is built.
        /// </summary>
        public void SetColumnWidth(int iWidth, int iColumnIndex)
        {
            if (m_ColumnWidth.ContainsKey(iColumnIndex))
            {
                m_ColumnWidth[iColumnIndex] = iWidth;
            }
            else
            {
                m_ColumnWidth.Add(iColumnIndex, iWidth);
            }
        }

        public void SetRowHeight(int iHeight, int iRowIndex)
        {
            if(m_RowHeight.ContainsKey(iRowIndex))
            {
                m_RowHeight[iRowIndex] = iHeight;
            }
            else
            {
                m_RowHeight.Add(iRowIndex, iHeight);
            }
        }

        /// <summary>
        /// Sets the dimensions and builds; if building throws, the table field is set to null
        /// before the exception is passed on.
        /// </summary>
        public TableControl CreateTable(int iRows, int iColumns)
        {
            try
            {
                Rows = iRows;
                Columns = iColumns;
                InitializeTable();
            }
            catch (Exception ex)
            {
                m_Table = null;
                throw ex;
            }
            return m_Table;
        }

        /// <summary>
        /// Builds with the Rows and Columns already assigned through the properties; with either
        /// one at 0 the table comes out empty.
        /// </summary>
        public TableControl CreateTable()
        {            
            try
            {
                InitializeTable(); 
            }
            catch (Exception ex)
            {
                m_Table = null;
                throw ex;
            }
            return m_Table;
        }

        /// <summary>
        /// Builds each row with its cells, chooses the size and look of every cell, and sums the
        /// widths and heights to size the table. The locals m_Width and m_Height hide the fields of
        /// the same name, so the configured width is read through this.Width.
        /// </summary>
        private void InitializeTable()
        {
            try
            {
                int m_Width = 0;
                int m_Height = 0;
                // Zeilen erzeugen
                for (int iRow = 0; iRow < this.Rows; iRow++)
                {
                    RowControl row = new RowControl();
                    row.HeightTyp = RowControl.HeightMeasurement.Pixel;
                    ColumnControl col = null;
                    // A stored height wins; otherwise the default of 25 applies, so four unset
                    // rows add up to a table height of 100.
                    if (m_RowHeight.ContainsKey(iRow))
                    {
                        row.HeightPixel = (int)m_RowHeight[iRow];
                    }
                    else
                    {
                        row.HeightPixel = m_DefaultRowHeight;
                    }                    
                    // Spalten erzeugen
                    for (int iCol = 0; iCol < this.Columns; iCol++)
                    {
                        col = new ColumnControl();
                        col.WidthType = ColumnControl.WidthMeasurement.Pixel;
                        if (m_ColumnWidth.ContainsKey(iCol))
                        {
                            col.WidthPixel = (int)m_ColumnWidth[iCol];
                        }
                        else if (this.Width == 0)
                        {
                            col.WidthPixel = m_DefaultColumnWidth;
                        }
                        else
                        {
                            // Integer division with the remainder dropped: a Width of 700 over 3
                            // columns gives 233 each. The Int16 conversion throws
                            // OverflowException for any share above 32767.
                            col.WidthPixel = Convert.ToInt16(this.Width/this.Columns);
                        }
                        // Kopfzeilenzellen
                        if (iRow == 0)
                        {
                            // The header cell in column 0 keeps its default background and has no
                            // right border; from column 1 on, cells get the header color and a
                            // white separator, except the last one.
                            if (iCol > 0)
                            {
                                // Bereich zwischen den einzelnen Spalten in der Kopfzeile                                
                                if (iCol < this.Columns - 1)
                                {
                                    col.BorderRightColor = Color.White;
                                    col.BorderRightStyle = ButtonBorderStyle.Solid;
                                    col.BorderRightWidth = m_DottedBorderWidth;
                                }
                                col.BackColor = m_HeaderBackGroundColor;
                            }

                            // All header cells, column 0 included, get the 4-pixel bottom border
                            // in the header color.
                            col.BorderBottomWidth = 4;
                            col.BorderBottomStyle = ButtonBorderStyle.Solid;
                            col.BorderBottomColor = m_HeaderBackGroundColor;
                            
                        }
                        // restliche Zellen in Body
                        else
                        {
                            // updown
                            if (iRow % 2 == 0)
                            {
                                col.BackColor = m_RowEvenBackGroundColor;
                            }
                            else
                            {
                                col.BackColor = m_RowUnevenBackGroundColor;
                            }
                            if (iCol < this.Columns - 1)
                            {
                                col.BorderRightColor = Color.Black; 
                                col.BorderRightWidth = m_DottedBorderWidth;
                                col.BorderRightStyle = ButtonBorderStyle.Dotted; 
                            }
                        }
                        // Only row 0 is summed, because every row has the same cell widths; 3
                        // columns at the default 200 give 600.
                        if (this.Width == 0 && iRow == 0)
                        {
                            m_Width = m_Width + col.WidthPixel;
                        }
                        row.Columns.Add(col);
                    }
                    m_Height = m_Height + row.HeightPixel;
                    m_Table.Rows.Add(row);
                }

                // With a configured Width, the table takes that value as it is, even when stored
                // column widths or rounding make the cells add up to something else.
                if (this.Width == 0)
                {
                    m_Table.Width = m_Width;
                }
                else
                {
                    m_Table.Width = this.Width;
                }

                m_Table.Height = m_Height;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
