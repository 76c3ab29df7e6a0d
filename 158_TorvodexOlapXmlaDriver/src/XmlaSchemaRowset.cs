using System.Collections.Generic;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// XmlaSchemaRow contains the information about one Row from a xmla schema rowset.
    /// As xmla is not typed, all values are represented internally as strings and converted
    /// on the fly when being accessed.
    /// </summary>

    public class XmlaSchemaRow : EltaNor.DatabaseInterfaces.ODBO.ISchemaRow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSchemaRow"/> class.
        /// </summary>
        /// <param name="count">Expected number of elements.</param>

        public XmlaSchemaRow(int count)
        {
            // Every slot starts as null, so columns the server omits read back as defaults rather
            // than throwing.
            m_columns = new List<string>();
            for (int index = 0; index < count; ++index)
            {
                m_columns.Add(null);
            }
        }

        #region ISchemaRow Members

        /// <summary>
        /// Clears the data from this instance.
        /// </summary>
        public void Dispose()
        {
            m_columns.Clear();
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return m_columns.Count;
            }
        }

        /// <summary>
        /// Gets the <see cref="System.String"/> at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public string this[int index]
        {
            get
            {
                if (m_columns[index] != null)
                    return m_columns[index];

                // A missing value reads as an empty string, never null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Represents the value of this column as a bool.
        /// </summary>
        /// <param name="index">Element to retrieve from.</param>
        /// <returns>bool value</returns>

        public bool Bool(int index)
        {
            // In these accessors, a null column yields the type's default. A value that is present
            // but badly formatted throws from Convert or from the Guid constructor.
            if (m_columns[index] != null)
                return System.Convert.ToBoolean(m_columns[index]);

            return false;
        }

        /// <summary>
        /// Represents the value of this column as an Int32.
        /// </summary>
        /// <param name="index">Element to retrieve from.</param>
        /// <returns>Int32 value</returns>

        public int Int32(int index)
        {
            if (m_columns[index] != null)
                return System.Convert.ToInt32(m_columns[index]);

            return 0;
        }

        /// <summary>
        /// Represents the value of this column as an Int64.
        /// </summary>
        /// <param name="index">Element to retrieve from.</param>
        /// <returns>Int64 value</returns>

        public long Int64(int index)
        {
            if (m_columns[index] != null)
                return System.Convert.ToInt64(m_columns[index]);

            return 0;
        }

        /// <summary>
        /// Represents the value of this column as a DateTime.
        /// </summary>
        /// <param name="index">Element to retrieve from.</param>
        /// <returns>DateTime value</returns>

        public System.DateTime Time(int index)
        {
            // Convert.ToDateTime parses using the current culture.
            if (m_columns[index] != null)
                return System.Convert.ToDateTime(m_columns[index]);

            return System.DateTime.MinValue;
        }

        /// <summary>
        /// Represents the value of this column as a Guid.
        /// </summary>
        /// <param name="index">Element to retrieve from.</param>
        /// <returns>Guid value</returns>

        public System.Guid Guid(int index)
        {
            if (m_columns[index] != null)
                return new System.Guid(m_columns[index]);

            return System.Guid.Empty;
        }
        #endregion

        /// <summary>
        /// Internal function used to set the value of this element.
        /// </summary>
        /// <param name="column">Which index (0 base) to store in.</param>
        /// <param name="value">The value to set.</param>

        public void SetValue(int column, string value)
        {
            // The column must be below the count given to the constructor, because the list never
            // grows.
            m_columns[column] = value;
        }

        /// <summary>
        /// Internal store of the column values in string format.
        /// We'll convert to actual in the Accessor functions.
        /// </summary>

        private List<string> m_columns;
    }

    /// <summary>
    /// XmlaSchemaRows represents the output from a schema row rowset query. It contains
    /// a collection of XmlaSchemaRow objects.
    /// </summary>
    public class XmlaSchemaRows : EltaNor.DatabaseInterfaces.ODBO.ISchemaRows, IEnumerable<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSchemaRows"/> class.
        /// </summary>
        /// <param name="columnCount">Count of the number of columns in the rowset.</param>

        public XmlaSchemaRows(int columnCount)
        {
            m_iColumnCount = columnCount;
            m_rows = new List<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow>();
        }

        /// <summary>
        /// Gets the count of the number of rows in this object.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                return m_rows.Count;
            }
        }

        /// <summary>
        /// Gets the row object at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public EltaNor.DatabaseInterfaces.ODBO.ISchemaRow this[int index]
        {
            get
            {
                return m_rows[index];
            }
        }

        /// <summary>
        /// Returns an object that can enumerate the object.
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IEnumerator<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow> GetEnumerator()
        {
            return new EnumeratorImp(m_rows);
        }

        /// <summary>
        /// Enumerator wrapper around our collection of rows...
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new EnumeratorImp(m_rows);
        }

        /// <summary>
        /// Internal function to add a new row. Object created here is deleted
        /// when this collection instance is deleted.
        /// </summary>

        public void AddRow()
        {
            // Rows are filled only through m_lastRow. SetRowValue before the first AddRow throws a
            // NullReferenceException.
            m_lastRow = new XmlaSchemaRow(m_iColumnCount);

            m_rows.Add(m_lastRow);
        }

        /// <summary>
        /// Internal function used to set the value of an element in the last
        /// row we created.
        /// </summary>
        /// <param name="column">Which index (0 based) to store in.</param>
        /// <param name="value">The value to set.</param>

        public void SetRowValue(int column, object value)
        {
            // Null values are skipped, so the column keeps its null default.
            if (value != null)
                m_lastRow.SetValue(column, value.ToString());
        }

        private int m_iColumnCount;
        private List<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow> m_rows;

        private XmlaSchemaRow m_lastRow;
    }

    /// <summary>
    /// Enumerator over a list of schema rows.
    /// </summary>

    public class EnumeratorImp : System.Collections.Generic.IEnumerator<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow>
    {
        public EnumeratorImp(List<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow> rows)
        {
            // The enumerator shares the live list, so rows added during enumeration become visible
            // to it.
            m_rows = rows;
            m_iCurrent = -1;
        }
        #region IEnumerator<XmlaSchemaRow> Members

        public EltaNor.DatabaseInterfaces.ODBO.ISchemaRow Current
        {
            // Reading Current before MoveNext, or after it returns false, throws
            // ArgumentOutOfRangeException.
            get { return m_rows[m_iCurrent]; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {

        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            get { return m_rows[m_iCurrent]; }
        }

        #endregion

        #region IEnumerator Members

        public bool MoveNext()
        {
            // The index keeps growing past the end on repeated MoveNext calls; Reset returns it to
            // -1.
            m_iCurrent++;

            if (m_iCurrent >= m_rows.Count)
                return false;

            return true;
        }

        #endregion

        #region IEnumerator Members

        public void Reset()
        {
            m_iCurrent = -1;
        }

        #endregion

        private List<EltaNor.DatabaseInterfaces.ODBO.ISchemaRow> m_rows;
        private int m_iCurrent;
    }
}
