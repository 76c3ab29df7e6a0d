/*
 * Wraps an ODBO data set as an IDataSet, exposing its axes, tuple readers and cell readers, and
 * can write all of it out as XML. Axis data is loaded lazily: each axis accessor, Axes and
 * Serialize call InitializeAxesInfo on first use, which builds the Axis objects and records which
 * list position holds the columns, rows and slicer axes. Cell and tuple readers are created from
 * the underlying data set on request, except CachedCellDataReader, which keeps one reader for
 * reuse. Close and Dispose release the underlying data set, the cached reader and every axis, and
 * after that the readers can no longer be created because the data set reference is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap
{
    internal class DataSetEx : IDataSet, IDisposable
    {
        protected IODBODataSet m_OdboDataSet;
        /// <summary>
        /// Set only at the end of InitializeAxesInfo, so the axis list is built once; if
        /// GetAxisInfo throws, the flag stays false and the next access tries again.
        /// </summary>
        protected bool m_fAxisInfoInitilized;
        protected int m_iAxisCount;
        protected Axes m_Axes;
        /// <summary>
        /// Position of the rows axis inside m_Axes, not its axis number; it stays -1 when the data
        /// set has no such axis, which makes RowAxis return null. The column and slicer ordinals
        /// follow the same rule.
        /// </summary>
        private int m_iRowsOrdinal;
        private int m_iColumnsOrdinal;
        private int m_iSlicerOrdinal;
        /// <summary>
        /// Created on the first CachedCellDataReader access and released in Dispose through
        /// CloseCachedReader rather than a plain close.
        /// </summary>
        private ICellDataReader m_cachedCellDataReader;
        protected EltaNor.Common.IObjectModelRoot m_root;

        public DataSetEx(IODBODataSet odboDataSet, EltaNor.Common.IObjectModelRoot root)
        {
            this.m_Axes = new Axes();
            m_OdboDataSet = odboDataSet;
            m_iRowsOrdinal = -1;
            m_iColumnsOrdinal = -1;
            m_iSlicerOrdinal = -1;
            m_root = root;
        }

        #region IDataSet Members

        public int AxesCount
        {
            get
            {
                if (!this.m_fAxisInfoInitilized)
                {
                    InitializeAxesInfo();
                }
                return m_iAxisCount;
            }
        }

        public IAxis RowAxis
        {
            get 
            {
                if (!this.m_fAxisInfoInitilized)
                {
                    InitializeAxesInfo();
                }
                if (m_iRowsOrdinal == -1)
                {
                    return null;
                }
                else
                {
                    // Indexes by list position. For example, if GetAxisInfo returns the slicer,
                    // columns and rows in that order, m_iRowsOrdinal is 2 and this returns the
                    // third Axis.
                    return (Axis)m_Axes[m_iRowsOrdinal];
                }
            }
        }

        /// <summary>
        /// Unlike the named accessors, this matches on each Axis's Ordinal value rather than on
        /// list position, and returns null when no axis matches.
        /// </summary>
        public IAxis getAxis(int i)
        {
            if (!this.m_fAxisInfoInitilized)
            {
                InitializeAxesInfo();
            }
            foreach (Axis a in m_Axes)
            {
                if (a.Ordinal == i) return a;
            }
            return null;
        }

        public IAxis ColumnAxis
        {
            get 
            {
                if (!this.m_fAxisInfoInitilized)
                {
                    InitializeAxesInfo();
                }
                if (m_iColumnsOrdinal == -1)
                {
                    return null;
                }
                return (Axis)m_Axes[m_iColumnsOrdinal];
            }
        }

        public IAxis SlicerAxis
        {
            get 
            {
                if (!this.m_fAxisInfoInitilized)
                {
                    InitializeAxesInfo();
                }
                if (m_iSlicerOrdinal == -1)
                {
                    return null;
                }
                return (Axis)m_Axes[m_iSlicerOrdinal];
            }
        }

        /// <summary>
        /// Walks the axis descriptions in the order the underlying data set returns them, adds one
        /// Axis per entry, and notes the list index of the columns (axis number 0), rows (1) and
        /// slicer (-1) axes.
        /// </summary>
        protected void InitializeAxesInfo()
        {
            List<EltaNor.DatabaseInterfaces.AxisInfo> l = m_OdboDataSet.GetAxisInfo();
            m_iAxisCount = l.Count;
            //initialize all members
            int i = 0;
            foreach (EltaNor.DatabaseInterfaces.AxisInfo axInfo in l)
            {
                switch (axInfo.AxisNumber)
                {
                    case 0:
                        this.m_iColumnsOrdinal = i;
                        break;
                    case 1:
                        this.m_iRowsOrdinal = i;
                        break;
                    case -1:
                        this.m_iSlicerOrdinal = i;
                        break;
                    // Other axis numbers get no shortcut ordinal and are reachable only through
                    // Axes or getAxis. Numbers of 255 or more are logged at debug level, but the
                    // axis is still added below.
                    default:
                        if (axInfo.AxisNumber >= 255)
                        {
                            m_root.ApplicationLog.Debug(EltaNor.Common.LogId.msgTooManyAxisDimensions, "IDataSet.InitializeAxisInfo : wrong axis index");
                        }
                        break;
                }
                // Each Axis receives a back-reference to this data set together with its own
                // description.
                Axis a = new Axis(this, axInfo);
                m_Axes.Add(a);
                i = checked(i + 1);
            }
            //mark acxis info as initialized
            m_fAxisInfoInitilized = true;
        }

        public IAxes Axes
        {
            get 
            {
                if (!this.m_fAxisInfoInitilized)
                {
                    InitializeAxesInfo();
                }
                return m_Axes;
            }

        }

        /// <summary>
        /// Returns a new wrapper on each call, and the axis's Ordinal selects which underlying
        /// tuple reader is opened.
        /// </summary>
        public ITupleDataReader GetTupleDataReader(Axis axis)
        {
            return new TupleDataReader(axis, m_OdboDataSet.GetTupleDataReader(axis.Ordinal));
        }

        /// <summary>
        /// Builds a new, empty table on every get with seven columns. Columns added by name alone
        /// are typed as string, so callers that fill it are given string-typed columns.
        /// </summary>
        public DataTable CellReaderMandatoryDataTable
        {
            get
	        {
                DataTable dt = new DataTable();
                dt.Columns.Add("VALUE");
                dt.Columns.Add("FORMATTED_VALUE");
                dt.Columns.Add("FORE_COLOR");
                dt.Columns.Add("BACK_COLOR");
                dt.Columns.Add("FONT_SIZE");
                dt.Columns.Add("FONT_NAME");
                dt.Columns.Add("FONT_FLAG");

                return dt;
	        }
        }

        /// <summary>
        /// Each access opens a new reader that is not cached, so Serialize reads cells through its
        /// own reader instead of sharing the cached one.
        /// </summary>
        public ICellDataReader CellDataReader
        {
            get
	        {
                return new CellDataReader(m_OdboDataSet.GetCellDataReader(), m_root);
	        }
        }

        public ICellDataReader CachedCellDataReader
        {
            get
            {
                if (m_cachedCellDataReader == null)
                {
                    m_cachedCellDataReader = new CellDataReader(m_OdboDataSet.GetCellDataReader(), m_root);
                    m_cachedCellDataReader.IsCached = true;
                }

                return m_cachedCellDataReader;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Does the same work as Dispose, so calling either one first and the other afterwards is
        /// harmless.
        /// </summary>
        public void Close()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// All the work is in the disposing branch, and the false branch does nothing. Fields are
        /// nulled and the axis list is cleared, so a second call finds nothing left to close.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_OdboDataSet != null)
                {
                    m_OdboDataSet.Close();
                    m_OdboDataSet = null;
                }

                if (m_cachedCellDataReader != null)
                {
                    m_cachedCellDataReader.CloseCachedReader();
                    m_cachedCellDataReader = null;
                }

                // close the axes as well
                foreach (IAxis axis in m_Axes)
                {
                    // Axes are disposed only after the underlying data set and the cached reader
                    // have been closed.
                    axis.Dispose();
                }
                m_Axes.Clear();
            }
        }

        #endregion

        /// <summary>
        /// Writes the axes, their tuples with member details and properties, and then every cell
        /// with its value and formatting, all to the given writer. It forces the axis list to load
        /// first so that m_iAxisCount is valid.
        /// </summary>
        public void Serialize(System.Xml.XmlWriter writer)
        {
            if (!this.m_fAxisInfoInitilized)
            {
                this.InitializeAxesInfo();
            }
            writer.WriteStartDocument(true);
            writer.WriteStartElement("Root");
            writer.WriteStartElement("Axes");
            // The count written here is the number of entries returned by GetAxisInfo, which is
            // the same as the number of Axis elements written below.
            writer.WriteAttributeString("AxisCount", this.m_iAxisCount.ToString());
            foreach (Axis axs in this.Axes)
            {
                writer.WriteStartElement("Axis");
                writer.WriteAttributeString("Ordinal", axs.Ordinal.ToString());
                writer.WriteAttributeString("DimensionCount", axs.DimensionCount.ToString());
                // The index i runs alongside the DimensionNames enumeration, so the column count
                // requested for each dimension matches the name written beside it.
                int i = 0;
                foreach (string dimName in axs.DimensionNames)
                {
                    writer.WriteStartElement("DimensionName");
                    writer.WriteAttributeString("CountOfColumnsForThisDim",axs.GetColumnCountforDimension(i).ToString());
                    writer.WriteString(dimName);
                    writer.WriteEndElement();
                    i = checked(i + 1);
                }
                writer.WriteEndElement();

                //read all the tuples 
                writer.WriteStartElement("Tuples");
                ITupleDataReader tdr = axs.Tuples;
                // Each Read moves to the next tuple of this axis. For each dimension j of that
                // tuple, the member's attributes are written, followed by its properties k.
                while (tdr.Read())
                {
                    writer.WriteStartElement("Tuple");
                    for (int j = 0; j < tdr.GetDimensionsCount();j = checked(j+1))
                    {
                        writer.WriteStartElement("DimensionMember");
                        writer.WriteAttributeString("MemberCaption", tdr.GetMemberCaption(j));
                        writer.WriteAttributeString("MemberUName", tdr.GetMemberUniqueName(j));
                        writer.WriteAttributeString("ColumnsCountForDim", tdr.GetColumnCountForDimension(j).ToString());
                        writer.WriteAttributeString("ChildrenCount", tdr.GetChildrenCount(j).ToString());
                        writer.WriteAttributeString("DrilledDown", tdr.GetDrilledDown(j).ToString());
                        writer.WriteAttributeString("HasTheSameParentAsPrev", tdr.GetHasTheSameParentAsPrev(j).ToString());
                        writer.WriteAttributeString("LevelNumber", tdr.GetLevelNumber(j).ToString());
                        writer.WriteAttributeString("LevelUniqueName", tdr.GetLevelUniqueName(j));
                        writer.WriteAttributeString("PropertyCount", tdr.GetPropertyCount(j).ToString());

                        for (int k = 0; k < tdr.GetPropertyCount(j); k = checked(k + 1))
                        {
                            writer.WriteStartElement("Property");
                            writer.WriteStartElement("Name");
                            writer.WriteString(tdr.GetPropertyName(j, k));
                            writer.WriteEndElement(); //</Name>
                            writer.WriteStartElement("Value");
                            // A null property value is written as empty text, so every Property
                            // element still contains a Value element.
                            if (tdr.GetPropertyValue(j, k) != null)
                            {
                                writer.WriteString(tdr.GetPropertyValue(j, k).ToString());
                            }
                            else
                            {
                                writer.WriteString("");
                            }
                            writer.WriteEndElement(); //</Value>
                            writer.WriteEndElement(); //Property
                        }
                        writer.WriteEndElement(); //</DimensionMember>
                    }
                    writer.WriteEndElement(); //</Tuple>
                }
                writer.WriteEndElement(); //</Tuples>


                writer.WriteEndElement(); //</Axis>
            }
            writer.WriteStartElement("Cells");
            ICellDataReader cdr = this.CellDataReader;
            // The counter i increases once per cell read, so CellOrdinal is the zero-based
            // position of the cell in read order.
            for (int i = 0; cdr.Read(); i+=1)
            {
                writer.WriteStartElement("Cell");
                writer.WriteAttributeString("CellOrdinal", i.ToString());
                // Only the CellEmpty status writes the real value, or "EMPTY" when that value is
                // null. CellNull writes "NULL", and any other status writes "#N/A". For example, a
                // cell with status CellEmpty and value 5 is written as Value="5".
                if (cdr.GetValueStatus == DataSetCellStatus.CellEmpty)
                {
                    if (cdr.Value == null)
                    {
                        writer.WriteAttributeString("Value", "EMPTY");
                    }
                    else
                    {
                        writer.WriteAttributeString("Value", cdr.Value.ToString());
                    }
                }
                else if (cdr.GetValueStatus == DataSetCellStatus.CellNull)
                {
                    writer.WriteAttributeString("Value", "NULL");
                }
                else
                {
                    writer.WriteAttributeString("Value", "#N/A");
                }
                // The enum's ToString writes the status name, for example CellNull, next to the
                // value chosen above.
                writer.WriteAttributeString("CellStatus", cdr.GetValueStatus.ToString());
                writer.WriteAttributeString("FormattedValue", cdr.FormattedValue);
                writer.WriteAttributeString("FormatString", cdr.FormatString);
                // Colors, font size and the font style flags are written using their ToString
                // form. The font name, formatted value and format string are written as they are.
                writer.WriteAttributeString("BackColor", cdr.BackColor.ToString());
                writer.WriteAttributeString("ForeColor", cdr.ForeColor.ToString());
                writer.WriteAttributeString("FontName", cdr.FontName);
                writer.WriteAttributeString("FontSize", cdr.FontSize.ToString());
                writer.WriteAttributeString("ItalicFont", cdr.ItalicFont.ToString());
                writer.WriteAttributeString("UnderlinedFont", cdr.UnderlineFont.ToString());
                writer.WriteAttributeString("StrikeoutFont", cdr.StrikeOutFont.ToString());
                writer.WriteEndElement(); //</cell>
            }
            writer.WriteEndElement(); //</cells>
            writer.WriteEndElement(); //</Root>
            writer.WriteEndDocument();
        }
    }
}
