using System;
using System.Data;
using System.Collections;
using System.Xml;
using EltaNor.DatabaseInterfaces;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Parses the XML and returns a DataTable. Contains the common Parse functions
    /// which will be overridden by the derived classes.
    /// </summary>
    internal abstract class Parser : IDisposable
    {
        protected const string NameAttribute = "name";
        protected const string TypeAttribute = "type";

        // for XmlNodeReader - R/O, forward-only cursor to the XML
        protected XmlNodeReader m_reader;

        // for the IList - R/W, forward-only cursor to the results being constructed by the parser
        protected ArrayList m_result;

        // for available columns
        protected DataTable m_TableAvailableColumns;
        protected DataTable m_tableIn;


        /// <summary>
        /// States of the per-pass parse; the derived parsers move between them from element
        /// callbacks.
        /// </summary>
        protected enum ReadStatus
        {
            Started,            // opening tag done, data elements not found yet
            ReadingColumns,     // reading the columns
            FixingColumns,      // fixing the columns
            ReadingRows,        // reading the rows
            Done                // after the first end tag    
        }

        
        /// <summary>
        /// The reader is a forward-only cursor over the given element, so a parser instance can
        /// walk the XML only once.
        /// </summary>
        protected internal Parser(XmlElement data, DataTable tableIn, ArrayList rows)
        {
            m_reader = new XmlNodeReader(data);
            m_tableIn = tableIn;
            m_result = rows;
        }

      
        /// <summary>
        /// Reads to the end of the XML or until a derived parser sets Done; whitespace nodes are
        /// skipped so they never reach the callbacks.
        /// </summary>
        protected internal void ParseResult()
        {
            ReadStatus ps = ReadStatus.Started; // parsing status
            object[] rowData = null; // current row being parsed

            // A derived parser may already have created this table; it is only created when still
            // missing.
            if (m_TableAvailableColumns == null)
            {
                m_TableAvailableColumns = new DataTable();
            }
            
            while (m_reader.Read())
            {
                if (m_reader.NodeType != XmlNodeType.Whitespace)
                {
                    if (m_reader.NodeType == XmlNodeType.Element)
                    {
                        ProcessStartElement(ref ps, ref rowData);
                        
                    }
                    else if (m_reader.NodeType == XmlNodeType.EndElement)
                    {
                        ProcessEndElement(ref ps, ref rowData);
                        if (ps == ReadStatus.Done)
                        {
                            return;
                        }
                    }
                }
            }
        }

      
        /// <summary>
        /// Parses lazily on first access. Because the reader is forward-only, a later ParseResult
        /// call on the same instance finds nothing left to read.
        /// </summary>
        internal DataTable AvailableColumns
        {
            get
            {
                if (m_TableAvailableColumns == null)
                {
                    ParseResult();
                }
                return m_TableAvailableColumns;
            }
        }

        
        abstract protected void ProcessStartElement(ref ReadStatus readingFlag, ref object[] rowData);
        
        abstract protected void ProcessEndElement(ref ReadStatus readingFlag, ref object[] rowData);


       
        /// <summary>
        /// Returns null when the current node is not the named element or reading fails. If the
        /// attribute is missing, MoveToAttribute leaves the reader where it was and the current
        /// node's Value is returned.
        /// </summary>
        protected internal string GetAttributeValue(string elementName, string attributeName)
        {
            string returnValue = null;

            try
            {
                if (m_reader.Name.CompareTo(elementName) == 0)
                {
                    m_reader.MoveToAttribute(attributeName);
                    returnValue = m_reader.Value;
                }
            }
            catch (Exception)
            {
            }
            return returnValue;
        }


        #region IDisposable Members

        /// <summary>
        /// Public dispose function.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Base dispose function.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Closes the reader only once; a second Dispose call does nothing.
            if (!disposed)
            {
                if (m_reader.ReadState != ReadState.Closed) m_reader.Close();
                m_reader = null;
            }
            disposed = true;
        }

        protected bool disposed = false;
        #endregion
    }
}
