using System;
using System.Data;
using System.Collections;
using System.Xml;
using EltaNor.DatabaseInterfaces;


namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Callback routines for Schema Rowsets
    /// </summary>
    internal class SchemaRowsetParser : Parser
    {
        /// <summary>
        /// The row schema is found as the XSD complexType whose name attribute is "row"; its
        /// xsd:element children become the columns.
        /// </summary>
        private string m_XsdStartElement = "xsd:complexType";
        private string m_XsdStartAttribute = "row";
        private string m_XsdColumnElement = "xsd:element";
        private string m_XsdColumnTypeAttribute = "type";

        protected internal SchemaRowsetParser(
            XmlElement data,
            DataTable tableIn,
            ArrayList result) :
            base(data, tableIn, result)
        {
        }

        /// <summary>
        /// Constructor for deferring the addition of rows until after the AvailableColumns table is filled
        /// </summary>
        protected internal SchemaRowsetParser(XmlElement data) :
            base(data, null, null)
        {
        }

        /// <summary>
        /// Started looks for the row complexType, ReadingColumns adds an XSD column for each
        /// element, and ReadingRows fills in row values.
        /// </summary>
        override protected void ProcessStartElement(
            ref ReadStatus currentStatus,
            ref object[] rowData)
        {
            switch (currentStatus)
            {
                // look for <row>
                case ReadStatus.Started:
                    {
                        try
                        {
                            // GetAttributeValue returns null for elements other than
                            // xsd:complexType, so only a complexType named "row" starts the column
                            // read.
                            string nameValue = GetAttributeValue
                                (m_XsdStartElement, NameAttribute);
                            if (nameValue != null
                                && nameValue.CompareTo(m_XsdStartAttribute) == 0)
                            {
                                currentStatus = ReadStatus.ReadingColumns;
                            }
                        }
                        catch (System.NullReferenceException)
                        {
                        }
                        break;
                    }

                case ReadStatus.ReadingColumns:
                    AddColumn();
                    break;

                case ReadStatus.ReadingRows:
                    AddResult(ref rowData);
                    break;

                case ReadStatus.FixingColumns:
                    break;

            }
        }

        /// <summary>
        /// Closing the complexType ends the column list. After that, each closing row element
        /// copies the finished row into the result list.
        /// </summary>
        override protected void ProcessEndElement(
            ref ReadStatus readingFlag,
            ref object[] rowData)
        {
            switch (readingFlag)
            {
                // look for the </xsd:complexType>; set reading columns = false
                case ReadStatus.ReadingColumns:
                    // Nested XSD end tags do not match this name and are ignored, so only the
                    // outer complexType close switches to rows.
                    if (m_reader.Name.CompareTo(m_XsdStartElement) == 0)
                    {
                        readingFlag = ReadStatus.ReadingRows;
                    }
                    break;

                    // add the row to the result list
                case ReadStatus.ReadingRows:
                    {
                        // The row is copied into a fresh ArrayList, so later changes to rowData do
                        // not touch rows already stored.
                        if (m_result != null
                            && rowData != null
                            && m_reader.Name.CompareTo(m_XsdStartAttribute) == 0)
                        {
                            ArrayList tmpData = new ArrayList();
                            tmpData.InsertRange(0, rowData);
                            m_result.Add(tmpData);
                        }
                        break;
                    }
                case ReadStatus.FixingColumns:
                    break;


            }
        }

        /// <summary>
        /// Add the column to the DataTableCollection
        /// @conversiontype="hash1InDual"
        /// @conversionname="addToDataColumnOutOfXsd"
        /// </summary>
        private bool AddColumn()
        {
            bool returnValue = false;

            if (m_reader.Name.CompareTo(m_XsdColumnElement) == 0)
            {
                if (m_TableAvailableColumns == null)
                {
                    m_TableAvailableColumns = new DataTable();
                }
                try
                {
                    m_reader.MoveToAttribute(NameAttribute);
                    string colName = m_reader.Value;

                    m_reader.MoveToAttribute(m_XsdColumnTypeAttribute);
                    Type colType = XsdHelper.ConvertFromXsdType(m_reader.Value);

                    // @hashConversion
                    m_TableAvailableColumns.Columns.Add(colName, colType);

                    returnValue = true;
                }
                catch (Exception)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Add a result to a row
        /// </summary>
        /// <param name="rowData"></param>
        private void AddResult(ref object[] rowData)
        {
            if (m_result == null)
            {
                return;
            }

            // sometimes we need to build the table from XSD
            int columnCount = (m_tableIn == null)
                ? m_TableAvailableColumns.Columns.Count
                : m_tableIn.Columns.Count;

            // New row
            if (m_reader.Name.CompareTo(m_XsdStartAttribute) == 0)
            {
                rowData = new object[columnCount];
            }

            // New column data
            else if (rowData != null && m_TableAvailableColumns != null)
            {
                // look in the XSD table for a row matching the name
                // NOTE: if we didn't pass in a table but had to build the columns up from a schema file, we need to look up
                //       columns in the available column list because they may be out of order.  When we make this change
                //       dynamic though, we will have to change this logic.
                int colIndex = m_TableAvailableColumns.Columns.IndexOf(m_reader.Name);
                if (colIndex >= 0)
                {
                    Type colType = m_TableAvailableColumns.Columns[colIndex].DataType;

                    // ... if we have an already constructed output table, we should check to see if
                    // the types mach and set if they are coming up empty.  This creates problems with
                    // fewer hierarchies on some rows that do on others causing errors when you try to write
                    // a string in a Decimal column

                    // @conversiontype="hash2"
                    if (m_tableIn != null)
                    {
                        // The index is looked up again in the output table, so the value lands in
                        // that table's order, not the XSD order.
                        colIndex = m_tableIn.Columns.IndexOf(m_reader.Name);
                        if (colIndex >= 0)
                        {
                            // The output column takes the XSD type so the converted value can be
                            // stored in it.
                            if (colType != m_tableIn.Columns[colIndex].DataType)
                            {
                                // @conversiontype = "set"
                                m_tableIn.Columns[colIndex].DataType = colType;
                            }
                            // ReadString returns the element text and moves the reader forward, so
                            // this element's attributes are no longer available after this call.
                            string data = m_reader.ReadString();
                            // PATCH - if the column is empty, it can't have the type set first.
                            // once the column has the type set, you can't convert back to text.
                            if (string.IsNullOrEmpty(data) && colType == typeof(string) && string.Compare(m_reader.Name, "Alea:Document", true)== 0)
                            {
                                // For a string column named "Alea:Document" whose text is empty,
                                // the inner XML is kept as the value instead.
                                data = m_reader.ReadInnerXml();
                                rowData[colIndex] = XsdHelper.ObjectFromXML(colType, data);
                            }
                            else
                            {
                                rowData[colIndex] = XsdHelper.ObjectFromXML(colType, data);
                                // @conversiontype = "set"
                            }

                        }
                    }
                    // @conversiontype="set"
                    else
                    {
                        rowData[colIndex] = XsdHelper.ObjectFromXML(colType, m_reader.ReadString());
                    }
                }
            }
        }
    }
}
