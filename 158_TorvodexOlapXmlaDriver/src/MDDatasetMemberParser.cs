/*
 * Reads one axis of an XMLA multidimensional dataset into column definitions and row arrays. The
 * base Parser's element loop calls ProcessStartElement and ProcessEndElement and carries the
 * ReadStatus state between them. Columns come from the matching AxisInfo section: each child of a
 * HierarchyInfo becomes a column in m_tableIn and, under its name attribute, in the
 * available-columns table. m_convertTable maps XML element names to column indexes; when a caller
 * supplies a table, its column names are turned into element names instead, and a fixing pass can
 * correct them from AxisInfo. Rows come from the matching Axis section, where each Tuple yields
 * one object array appended to the result list.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EltaNor.DatabaseInterfaces;


namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Callback routines for MD DataSets
    /// </summary>
    internal class MDDatasetMemberParser : Parser
    {
        /// <summary>
        /// In the row section, Axis holds Tuples, a Tuple holds Members, and each Member names its
        /// hierarchy in the Hierarchy attribute.
        /// </summary>
        private const string m_RowStartElement = "Axis";
        private const string m_RowValueElement = "Member";
        private const string m_RowValueTuple = "Tuple";
        private const string m_RowValueAttribute = "Hierarchy";

        /// <summary>
        /// Column metadata lives under AxisInfo. HierarchyInfo elements are not columns; they only
        /// supply the hierarchy prefix for their children.
        /// </summary>
        private const string m_ColumnStartElement = "AxisInfo";
        private const string m_ColumnSkipElement = "HierarchyInfo";

        /// <summary>
        /// Matched instead of an AxisN name when AxisOrdinal is set to -1.
        /// </summary>
        private const string m_SlicerAxisName = "SlicerAxis";

        // if the passed in DataTable has different columns, we should establish a mapping table 
        private Dictionary<string, int> m_convertTable;

        /// <summary>
        /// Limits a non-slicer axis to rows started by Members of this hierarchy. When it is left
        /// null, IsNewRow adopts the hierarchy of the first Member it meets.
        /// </summary>
        public string HierarchyName
        {
            set
            {
                m_hierarchyName = value;
            }
        }

        /// <summary>
        /// Chooses the axis by setting the name matched against AxisInfo and Axis: 1 gives "Axis1"
        /// and -1 gives "SlicerAxis". It must be set before parsing.
        /// </summary>
        internal int AxisOrdinal
        {
            set
            {
                int o = value;
                if (o == -1) m_StartAttributeValue = m_SlicerAxisName;
                else m_StartAttributeValue = "Axis" + value.ToString();
            }
        }

        /// <summary>
        /// The first axis is read when AxisOrdinal is never set.
        /// </summary>
        private string m_StartAttributeValue = "Axis0";
        /// <summary>
        /// Stays true only when the parser builds its own table. Column keys then read as
        /// "Hierarchy.Element", so values from Members of different hierarchies land in separate
        /// columns.
        /// </summary>
        private bool m_addHierarchyNameInColumn = true;
        private string m_hierarchyName;
        private bool m_readColumns;
        private bool m_fixColumns;
        /// <summary>
        /// Holds the current HierarchyInfo name while columns are read, and the current Member's
        /// Hierarchy attribute while rows are read; both serve as the key prefix.
        /// </summary>
        private string m_tupleHierarchyName;


        ///<summary>
        /// Callback routines for MD DataSets
        ///</summary>
        ///<param name="tableIn">Since we call this parser twice (read columns/read rows), the first pass through has no table, the later pass gets one (for reading rows)</param>
        protected internal MDDatasetMemberParser(
            XmlElement data,
            DataTable tableIn,
            ArrayList result,
            bool fixColumns) :
            base(data, tableIn, result)
        {
            // With a caller table, column keys come from that table's column names and carry no
            // hierarchy prefix. If fixColumns is set, a later AxisInfo pass renames them.
            m_fixColumns = fixColumns;
            if (m_tableIn != null)
            {
                m_convertTable = ConvertColumnsToXmlNodeNames(tableIn);
                m_addHierarchyNameInColumn = false;
            }
            else
            {
                // Without a table this is the column-reading pass: the parser builds its own
                // table, and fixing has nothing to correct, so it is switched off.
                m_tableIn = new DataTable();
                m_convertTable = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                m_readColumns = true;
                m_fixColumns = false;
            }

        }

        /// <summary>
        /// Constructor deferring adding the rows until after the AvailableColumns are filled
        /// Like we do for the SchemaRowsetCollection
        /// </summary>
        protected internal MDDatasetMemberParser(XmlElement data) :
            base(data, null, null)
        {
            // The result list is null here, so ReadingRows collects nothing; parsing only gathers
            // columns for AvailableColumns and ends at the closing Axis.
            m_tableIn = new DataTable();
            m_convertTable = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            m_readColumns = true;
        }


        override protected void ProcessStartElement( ref ReadStatus currentStatus, ref object[] rowData)
        {
            switch (currentStatus)
            {
                // look for <Axis name=m_StartAttributeValue>
                case ReadStatus.Started:
                    {
                        bool emptyElement;
                        string nameValue;

                        // first pass
                        if (m_readColumns && m_reader.Name.CompareTo(m_ColumnStartElement) == 0)
                        {
                            // An empty <AxisInfo/> raises no end-element event, so entering
                            // ReadingColumns on it would never return to Started. The flag is
                            // cleared either way, so no later AxisInfo is read as columns.
                            emptyElement = m_reader.IsEmptyElement;
                            nameValue = GetAttributeValue(m_ColumnStartElement, NameAttribute);

                            if (nameValue != null && nameValue.CompareTo(m_StartAttributeValue) == 0)
                            {
                                if (!emptyElement)
                                    currentStatus = ReadStatus.ReadingColumns;
                                m_readColumns = false;
                            }
                        }

                        // second pass
                        else if (m_fixColumns && m_reader.Name.CompareTo(m_ColumnStartElement) == 0)
                        {
                            // Reached only when no column read is pending, which means a caller
                            // table was given with fixColumns; the same empty-element rule
                            // applies.
                            emptyElement = m_reader.IsEmptyElement;
                            nameValue = GetAttributeValue(m_ColumnStartElement, NameAttribute);

                            if (nameValue != null && nameValue.CompareTo(m_StartAttributeValue) == 0)
                            {
                                if (!emptyElement)
                                    currentStatus = ReadStatus.FixingColumns;
                                m_fixColumns = false;
                            }
                        }

                        // third pass
                        else
                        {
                            // GetAttributeValue returns null unless the current element is Axis,
                            // so other elements leave the state at Started. Every non-AxisInfo
                            // element also reaches this branch while a column flag is still set,
                            // so the axis rows are read in the same pass.
                            nameValue = GetAttributeValue(m_RowStartElement, NameAttribute);
                            if (nameValue != null && nameValue.CompareTo(m_StartAttributeValue) == 0)
                            {
                                currentStatus = ReadStatus.ReadingRows;
                            }
                        }
                    }
                    break;

                // if reading columns, use the "wrong" columns so the values are correct
                case ReadStatus.FixingColumns:
                    if (m_reader.Name.CompareTo(m_ColumnSkipElement) == 0)
                    {
                        // HierarchyInfo only sets the prefix for the column elements that follow
                        // it.
                        m_tupleHierarchyName = GetAttributeValue(m_reader.Name, NameAttribute);
                    }
                    else
                    {
                        string columnName = string.Empty;
                        if (m_addHierarchyNameInColumn)
                        {
                            columnName += m_tupleHierarchyName + '.';
                        }
                        columnName += m_reader.Name;

                        // The element's name attribute is looked up as a column of the caller
                        // table. If found, the convert-table key that points at that index is
                        // replaced by the element name. Example: caller column "X" at index 2,
                        // keyed "X", plus an element <Caption name="X"/> leaves the key "Caption"
                        // mapped to 2.
                        string axisName = GetAttributeValue(m_reader.Name, NameAttribute);
                        if (m_tableIn.Columns.Contains(axisName))
                        {
                            int colIndex = m_tableIn.Columns.IndexOf(axisName);

                            // @conversiontype="hashDual"  (remove, add)
                            foreach (KeyValuePair<string, int> q in m_convertTable.Where(pair => pair.Value == colIndex))
                            {
                                // The loop breaks right after changing the dictionary, so its
                                // enumerator is never advanced after the change, and only the
                                // first key for that index is replaced.
                                m_convertTable.Add(columnName, q.Value);
                                m_convertTable.Remove(q.Key);
                                break;
                            }
                        }
                    }
                    break;

                // read Columns
                case ReadStatus.ReadingColumns:
                    {
                        if (m_reader.Name.CompareTo(m_ColumnSkipElement) == 0)
                        {
                            m_tupleHierarchyName = GetAttributeValue(m_reader.Name, NameAttribute);
                        }
                        else
                        {
                            // Example: HierarchyInfo name H and element UName give the key
                            // "H.UName", the same key AddItem later builds from a Member whose
                            // Hierarchy is H.
                            string columnName = string.Empty;
                            if (m_addHierarchyNameInColumn)
                            {
                                columnName += m_tupleHierarchyName + '.';
                            }
                            columnName += m_reader.Name;

                            // OLAP always has an attribute for the element value
                            string colCaption = GetAttributeValue(m_reader.Name, NameAttribute);

                            // SSAS also has a Type attribute for the data type
                            string colTypeAttrib = m_reader.GetAttribute(TypeAttribute);

                            // init type value
                            Type colType = typeof(string);
                            string strType = String.Empty;

                            // set column type to the type attribute if it's contained
                            if (colTypeAttrib != null)
                            {
                                // A recognised type attribute replaces string, and its full name,
                                // such as System.Int32, becomes the column Caption. Without the
                                // attribute, the Caption stays empty.
                                colType = XsdHelper.ConvertFromXsdType(colTypeAttrib);
                                if (colType != null) strType = colType.ToString();
                            }

                            // @conversiontype="hashDual"  (add)
                            DataColumn tableColumn = m_tableIn.Columns.Add(columnName, colType);
                            // The index is taken right after the Add, so the key points at the new
                            // last column.
                            m_convertTable.Add(columnName, m_tableIn.Columns.IndexOf(columnName));
                            tableColumn.Caption = strType;

                            // @conversiontype="hashDual"  (check, add)
                            if (!m_TableAvailableColumns.Columns.Contains(colCaption))
                            {
                                // add the new column to the DataTable
                                DataColumn availableColumn = m_TableAvailableColumns.Columns.Add(colCaption, colType);
                                // The available-columns table is keyed by the name attribute and
                                // keeps the type of the first occurrence; later repeats of the
                                // same caption are skipped.
                                availableColumn.Caption = strType;
                            }
                        }
                    }
                    break;

                // read rows
                case ReadStatus.ReadingRows:
                    if (m_result != null)
                    {
                        // IsNewRow returns true for Member elements. For a Tuple it clears the row
                        // and returns false, and AddItem then does nothing because the row is
                        // null; any other element is taken as a value.
                        if (!IsNewRow(ref rowData))
                        {
                            AddItem(ref rowData);
                        }
                    }
                    break;
            }
        }

        override protected void ProcessEndElement( ref ReadStatus currentStatus, ref object[] rowData)
        {
            switch (currentStatus)
            {
                // look for the </AxisInfo> in the columns
                case ReadStatus.ReadingColumns:
                    // Closing AxisInfo returns to Started so that the Axis element holding the
                    // rows can be found.
                    if (m_reader.Name.CompareTo(m_ColumnStartElement) == 0)
                    {
                        currentStatus = ReadStatus.Started;
                    }
                    break;

                // look for the </AxisInfo> in the columns
                case ReadStatus.FixingColumns:
                    if (m_reader.Name.CompareTo(m_ColumnStartElement) == 0)
                    {
                        currentStatus = ReadStatus.Started;
                    }
                    break;

                // look for ending Tuple in the rows
                case ReadStatus.ReadingRows:
                    // A closed Tuple appends a copy of the current row as an ArrayList. If the
                    // Tuple never reached a Member that opens a row, rowData is null and nothing
                    // is added.
                    if (m_result != null && rowData != null
                        && m_reader.Name.CompareTo(m_RowValueTuple) == 0)
                    {
                        ArrayList tmpData = new ArrayList();
                        tmpData.InsertRange(0, rowData);
                        m_result.Add(tmpData);
                    }
                    else if (m_reader.Name.CompareTo(m_RowStartElement) == 0)
                    {
                        // Closing Axis ends parsing, because the base loop returns on Done.
                        currentStatus = ReadStatus.Done;
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets row boundaries: a Member either opens a new row array or joins the open one, and a
        /// Tuple start resets the row. It returns true for every Member, so the caller does not
        /// store the Member itself as a value.
        /// </summary>
        private bool IsNewRow(ref object[] rowData)
        {
            bool returnValue = false;

            if (m_result != null && m_reader.Name.CompareTo(m_RowValueElement) == 0)
            {
                // slicer axis is a special case
                if (m_StartAttributeValue.CompareTo(m_SlicerAxisName) == 0)
                {
                    m_tupleHierarchyName = GetAttributeValue(m_RowValueElement, m_RowValueAttribute);
                    // On the slicer axis all Members of a Tuple share one row, created by the
                    // first Member after the reset.
                    if (rowData == null)
                        rowData = new object[m_tableIn.Columns.Count];
                    returnValue = true;
                }

                // other axis
                else
                {
                    m_tupleHierarchyName = GetAttributeValue(m_RowValueElement, m_RowValueAttribute);
                    // Example: with no HierarchyName and a first Member of hierarchy H, later rows
                    // open only at Members of H. Members of other hierarchies add values to the
                    // row already open, or to none if no Member of H has appeared yet in that
                    // Tuple.
                    if (m_hierarchyName == null) m_hierarchyName = m_tupleHierarchyName;
                    if (m_hierarchyName.CompareTo(m_tupleHierarchyName) == 0)
                    {
                        rowData = new object[m_tableIn.Columns.Count];
                        returnValue = true;
                    }
                    else
                    {
                        returnValue = true;
                    }
                }
            }
            else if (m_reader.Name.CompareTo(m_RowValueTuple) == 0)
            {
                rowData = null;
            }
            return returnValue;
        }

        /// <summary>
        /// Stores the current child element's text in the row, at the index found in
        /// m_convertTable; elements without a key are ignored. The element's xsi:type attribute, or
        /// else its type attribute, updates the column type before the text is converted.
        /// </summary>
        private void AddItem(ref object[] rowData)
        {
            if (rowData != null)
            {
                string columnName = "";

                // SSAS doesn't know about multiple hierarchy dimensions
                if (m_addHierarchyNameInColumn)
                {
                    columnName += m_tupleHierarchyName + '.';
                }
                columnName += m_reader.Name;
                
                int columnIndex;

                // If pass 2, use the m_convertTable
                if (m_convertTable.TryGetValue(columnName, out columnIndex))
                {
                    // @conversiontype="get"
                    Type colType = m_tableIn.Columns[columnIndex].DataType;

                    // XSI Type ... I don't know why different
                    string colTypeAttrib = m_reader.GetAttribute("xsi:type");
                    if (colTypeAttrib == null) colTypeAttrib = m_reader.GetAttribute(TypeAttribute);
                    if (colTypeAttrib != null)
                    {
                        Type xType = XsdHelper.ConvertFromXsdType(colTypeAttrib);

                        if (xType != null)
                        {
                            // @conversiontype="set"

                            m_tableIn.Columns[columnIndex].DataType = xType;
                            colType = xType;
                        }
                    }
                    // ReadString consumes the element's text content before the base loop reads
                    // on.
                    rowData[columnIndex] = XsdHelper.ObjectFromXML(colType, m_reader.ReadString());
                }
            }
        }

        /// <summary>
        /// Turns caller column names into the element names found under a Member. The four MEMBER
        /// and LEVEL names have fixed short forms, names ending in .[ID], .[KEY] or .[NAME] map to
        /// those bare words, and any other name is XML-encoded: "Unit Price" becomes
        /// "Unit_x0020_Price".
        /// </summary>
        private Dictionary<string, int> ConvertColumnsToXmlNodeNames(DataTable tableIn)
        {
            var convertTable = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int idx = 0; idx < tableIn.Columns.Count; ++idx)
            {
                string colName = string.Empty;
                switch (tableIn.Columns[idx].ColumnName)	// @hashConversion
                {
                    case "MEMBER_UNIQUE_NAME": colName = "UName"; break;
                    case "MEMBER_CAPTION": colName = "Caption"; break;
                    case "LEVEL_UNIQUE_NAME": colName = "LName"; break;
                    case "LEVEL_NUMBER": colName = "LNum"; break;
                        
                        // SSAS does add uBound ID, NAME an all that jazz to the end, so we need these
                        // checks to get the xPath right for the reader.
                    default:
                        if (tableIn.Columns[idx].ColumnName.EndsWith(".[ID]")) { colName = "ID"; }
                        else if (tableIn.Columns[idx].ColumnName.EndsWith(".[KEY]")) { colName = "KEY"; }
                        else if (tableIn.Columns[idx].ColumnName.EndsWith(".[NAME]")) { colName = "NAME"; }
                        else {colName = XmlConvert.EncodeName(tableIn.Columns[idx].ColumnName);}
                        break;
                }
                if (!String.IsNullOrEmpty(colName))
                {
                    // Add throws if two columns yield the same key under case-insensitive
                    // comparison, for example two names ending in .[ID].
                    convertTable.Add(colName, idx); // @hashConversion
                }
            }
            return convertTable;
        }

    }
}
