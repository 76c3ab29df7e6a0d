/*
 * Serves member rows for an OLAP hierarchy from an in-memory DataSet through the IMemberDataReader
 * interface, instead of from a live query. One constructor wraps a DataSet that is already filled.
 * The other drains an IODBODataReader into a new one-table DataSet, estimating its byte size as it
 * goes, and then closes the source. Both constructors look up the standard member columns by name
 * once and keep their ordinals. A DataTableReader over the set is the shared cursor: Read advances
 * it and the property getters read from its current row.
 */
namespace EltaNor.DatabaseObjectModel.Cache
{
    #region Using Directives


    using System;
    using System.Collections.Generic;
    using System.Data;

    using EltaNor.Common;
    using EltaNor.DatabaseInterfaces;
    using EltaNor.DatabaseInterfaces.ODBO;

    #endregion

    /// <summary>
    /// Holds member rows in memory; callers must call Read before reading any member property,
    /// because every getter indexes the current row of dataTableReader.
    /// </summary>
    class CachedMemberDataReader : IMemberDataReader
    {
        #region Construction

        /// <summary>
        /// Wraps the given DataSet without copying it, so its first table must hold the member
        /// rows. DataSetSize stays zero for readers built this way.
        /// </summary>
        public CachedMemberDataReader(DataSet dataSet)
        {
            _dataSet = dataSet;
            // The cursor starts before the first row; IndexOf returns -1 for any column the table
            // lacks, and the getters treat -1 as a missing column.
            dataTableReader = dataSet.CreateDataReader();
            m_iMEMBER_CAPTION = dataSet.Tables[0].Columns.IndexOf("MEMBER_CAPTION");
            m_iMEMBER_UNIQUE_NAME = dataSet.Tables[0].Columns.IndexOf("MEMBER_UNIQUE_NAME");
            m_iLEVEL_UNIQUE_NAME = dataSet.Tables[0].Columns.IndexOf("LEVEL_UNIQUE_NAME");
            m_iLEVEL_NUMBER = dataSet.Tables[0].Columns.IndexOf("LEVEL_NUMBER");
            m_iPARENT_UNIQUE_NAME = dataSet.Tables[0].Columns.IndexOf("PARENT_UNIQUE_NAME");
            m_iPARENT_LEVEL = dataSet.Tables[0].Columns.IndexOf("PARENT_LEVEL");
            m_iCHILDREN_CARDINALITY = dataSet.Tables[0].Columns.IndexOf("CHILDREN_CARDINALITY");
            m_iDESCRIPTION = dataSet.Tables[0].Columns.IndexOf("DESCRIPTION");
            m_iMEMBER_TYPE = dataSet.Tables[0].Columns.IndexOf("MEMBER_TYPE");
            m_flatten = false;
        }

        /// <summary>
        /// Copies every remaining row of the reader into a new DataSet, summing an estimated byte
        /// size, then closes the reader, so the source cannot be reused afterwards.
        /// </summary>
        public CachedMemberDataReader(IODBODataReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            _dataSetSize = 0;
            _dataSet = new DataSet();
            // The reader's schema table itself becomes the table that receives the copied rows,
            // which is why its columns are looked up for the ordinals below.
            DataTable dataTable = reader.GetSchemaTable();
            dataTable.TableName = "Table";
            _dataSet.Tables.Add(dataTable);
            // The ordinals are looked up only once a first row has been read; an empty reader
            // leaves the table without rows.
            if (reader.Read())
            {
                m_iMEMBER_CAPTION = reader.GetSchemaTable().Columns.IndexOf("MEMBER_CAPTION");
                m_iMEMBER_UNIQUE_NAME = reader.GetSchemaTable().Columns.IndexOf("MEMBER_UNIQUE_NAME");
                m_iLEVEL_UNIQUE_NAME = reader.GetSchemaTable().Columns.IndexOf("LEVEL_UNIQUE_NAME");
                m_iLEVEL_NUMBER = reader.GetSchemaTable().Columns.IndexOf("LEVEL_NUMBER");
                m_iPARENT_UNIQUE_NAME = reader.GetSchemaTable().Columns.IndexOf("PARENT_UNIQUE_NAME");
                m_iPARENT_LEVEL = reader.GetSchemaTable().Columns.IndexOf("PARENT_LEVEL");
                m_iCHILDREN_CARDINALITY = reader.GetSchemaTable().Columns.IndexOf("CHILDREN_CARDINALITY");
                m_iDESCRIPTION = reader.GetSchemaTable().Columns.IndexOf("DESCRIPTION");
                m_iMEMBER_TYPE = reader.GetSchemaTable().Columns.IndexOf("MEMBER_TYPE");

                do
                {
                    DataRow newRow = reader.GetRow();
                    // The size estimate adds a fixed cost per value by type. For example, the
                    // string "Sales" adds 10, because it counts 2 bytes per character, and a
                    // Decimal adds 16. Values of types not listed here, DBNull included, add
                    // nothing.
                    foreach (object item in newRow.ItemArray)
                    {
                        if ((item is string)) // Unicode
                        {
                            _dataSetSize += 2 * ((string)item).Length;
                        }
                        else if ((item is Int16) || (item is UInt16))
                        {
                            _dataSetSize += 4;
                        }
                        else if ((item is Int32) || (item is UInt32))
                        {
                            _dataSetSize += 4;
                        }
                        else if ((item is Int64) || (item is UInt64))
                        {
                            _dataSetSize += 8;
                        }
                        else if ((item is Single))
                        {
                            _dataSetSize += 4;
                        }
                        else if ((item is double))
                        {
                            _dataSetSize += 8;
                        }
                        else if ((item is Byte) || (item is SByte) || (item is Boolean))
                        {
                            _dataSetSize += 1;
                        }
                        else if ((item is Decimal))
                        {
                            _dataSetSize += 16;
                        }
                        else if ((item is DateTime))
                        {
                            _dataSetSize += 8;
                        }
                    }
                    // GetRow supplies a DataRow that is added to the cached table as it stands.
                    dataTable.Rows.Add(newRow);
                }
                while (reader.Read());
            }
            reader.Close();
            // The cursor is created only after all rows are copied, so it sees the complete table.
            dataTableReader = _dataSet.CreateDataReader();
            m_flatten = false;
        }

        /// <summary>
        /// The finalizer only forwards to Dispose.
        /// </summary>
        ~CachedMemberDataReader()
        {
            Dispose();
        }

        #endregion Construction

        /// <summary>
        /// This is the cached DataSet itself, not a copy, so changes made through it are seen by
        /// this reader's table.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                return _dataSet;
            }
        }

        /// <summary>
        /// The estimated byte total of the cached values; it is nonzero only when the
        /// reader-copying constructor found rows.
        /// </summary>
        public int DataSetSize
        {
            get
            {
                return _dataSetSize;
            }
        }

        #region IMemberDataReader Members

        /// <summary>
        /// Each inner list names a property in item 0, followed by the level unique names whose
        /// columns may carry that property. GetMemberProperty searches these lists after the
        /// current level.
        /// </summary>
        public List<List<string>> PropertiesAndLevels
        {
            get { return m_listPropertiesAndLevels; }
            set { m_listPropertiesAndLevels = value; }
        }
        public bool BreakHierarchy
        {
            set { m_breakHierarchy = value; }
        }

        /// <summary>
        /// When set, the level, parent and cardinality getters report every member as a childless
        /// top-level member.
        /// </summary>
        public bool Flatten
        {
            set { m_flatten = value; }
        }

        public String MEMBER_CAPTION
        {
            get
            {
                if (m_iMEMBER_CAPTION < 0)
                {
                    return null;
                }
                // The `as string` cast turns DBNull into null, so a null, DBNull or empty caption
                // comes back as a single space rather than an empty string.
                string member_caption = dataTableReader[m_iMEMBER_CAPTION] as string;
                if (member_caption == null || member_caption.Length == 0)
                {
                    member_caption = " ";
                }
                return member_caption;
            }
        }

        public String MEMBER_UNIQUE_NAME
        {
            get
            {
                if (m_iMEMBER_UNIQUE_NAME < 0)
                {
                    return null;
                }
                object value = dataTableReader[m_iMEMBER_UNIQUE_NAME];
                // A missing column yields null, while a DBNull value in a present column yields an
                // empty string; the other string getters follow the same rule.
                return value != null && !(value is DBNull) ? (string)value : "";
            }
        }

        public String LEVEL_UNIQUE_NAME
        {
            get
            {
                if (m_iLEVEL_UNIQUE_NAME < 0)
                {
                    return null;
                }
                object value = dataTableReader[m_iLEVEL_UNIQUE_NAME];
                return value != null && !(value is DBNull) ? (string)value : "";
            }
        }

        public int LEVEL_NUMBER
        {
            get
            {
                // Flatten is checked before the column, so it forces 0 even when a LEVEL_NUMBER
                // column exists.
                if (m_flatten) return 0;
                if (m_iLEVEL_NUMBER < 0)
                {
                    return 0;
                }
                object value = dataTableReader[m_iLEVEL_NUMBER];
                // Convert.ToInt32 accepts any numeric column type the provider returns, such as
                // Int16 or UInt32.
                return value != null && !(value is DBNull) ? Convert.ToInt32(value) : 0;
            }
        }

        public String PARENT_UNIQUE_NAME
        {
            get
            {
                // Under Flatten an empty parent name is returned even when the column is missing,
                // instead of the null returned below.
                if (m_flatten) return "";
                if (m_iPARENT_UNIQUE_NAME < 0)
                {
                    return null;
                }
                object value = dataTableReader[m_iPARENT_UNIQUE_NAME];
                return value != null && !(value is DBNull) ? (string)value : "";
            }
        }

        public int PARENT_LEVEL
        {
            get
            {
                if (m_flatten) return 0;
                if (m_iPARENT_LEVEL < 0)
                {
                    return 0;
                }
                object value = dataTableReader[m_iPARENT_LEVEL];
                return value != null && !(value is DBNull) ? Convert.ToInt32(value) : 0;
            }
        }

        public int CHILDREN_CARDINALITY
        {
            get
            {
                if (m_flatten) return 0;
                if (m_iCHILDREN_CARDINALITY < 0)
                {
                    return 0;
                }
                object value = dataTableReader[m_iCHILDREN_CARDINALITY];
                return value != null && !(value is DBNull) ? Convert.ToInt32(value) : 0;
            }
        }

        public String DESCRIPTION
        {
            get
            {
                if (m_iDESCRIPTION < 0)
                {
                    return null;
                }
                object value = dataTableReader[m_iDESCRIPTION];
                return value != null && !(value is DBNull) ? (string)value : "";
            }
        }

        public MemberType MEMBER_TYPE
        {
            get
            {
                if (m_iMEMBER_TYPE < 0)
                {
                    return MemberType.Unknown;
                }
                object value = dataTableReader[m_iMEMBER_TYPE];
                // The integer is cast straight to MemberType, so a number with no matching enum
                // member passes through unchanged.
                return value != null && !(value is DBNull) ? (MemberType)Convert.ToInt32(value) : MemberType.Unknown;
            }
        }

        /// <summary>
        /// Yields the first table's column names in schema order, lazily, on each enumeration.
        /// </summary>
        public IEnumerable<String> Columns
        {
            get
            {
                foreach (DataColumn column in _dataSet.Tables[0].Columns)
                    yield return column.ColumnName;
            }

        }

        #region private members ...
        /// <summary>
        /// Returns the MDX member property
        /// </summary>
        /// 
        private object GetMemberProperty(string name, ref string stringValue)
        {
            // The out string is reset first, so callers see null whenever no lookup succeeds.
            stringValue = null;

            if (name == null || name.Length == 0)
            {
                return null;
            }

            string colName;
            // A name that already starts with '[' is appended as given, while a bare name is
            // bracketed. For example, level "[Geo].[City]" with "Population" gives
            // "[Geo].[City].[Population]", the same as with "[Population]".
            if (name[0] == '[')
            {
                colName = LEVEL_UNIQUE_NAME + "." + name;
            }
            else
            {
                colName = LEVEL_UNIQUE_NAME + ".[" + name + "]";
            }
            // try attribute
            int index = _dataSet.Tables[0].Columns.IndexOf(colName);

            object value;
            if (index >= 0)
            {
                value = dataTableReader[index];
                if (value != null && !(value is DBNull))
                {
                    if ((value is string))
                    {
                        stringValue = (string)value;
                    }
                    else if ((value is Decimal))
                    {
                        stringValue = ((decimal)value).ToString();
                    }
                    else
                    {
                        stringValue = value.ToString();
                    }
                    // A value whose text form is empty does not count as found, so the search
                    // moves on to the next candidate column.
                    if (stringValue != null && stringValue.Length > 0)
                    {
                        return value;
                    }
                }
            }
            if (m_listPropertiesAndLevels != null && m_listPropertiesAndLevels.Count > 0)
            {
                for (int i = 0; i < m_listPropertiesAndLevels.Count; i++)
                {
                    List<string> plStrings = m_listPropertiesAndLevels[i];
                    // Only lists with at least one level after the name are searched, and the name
                    // must match item 0 exactly and case-sensitively.
                    if (plStrings != null && plStrings.Count > 1 && plStrings[0].CompareTo(name) == 0)
                    {
                        // Levels are tried in list order, and the first one with a non-empty value
                        // wins.
                        for (int l = 1; l < plStrings.Count; l++)
                        {
                            if (name[0] == '[')
                            {
                                colName = plStrings[l] + "." + name;
                            }
                            else
                            {
                                colName = plStrings[l] + ".[" + name + "]";
                            }
                            index = _dataSet.Tables[0].Columns.IndexOf(colName);
                            if (index >= 0)
                            {
                                value = dataTableReader[index];
                                if (value != null && !(value is DBNull))
                                {
                                    if ((value is string))
                                    {
                                        stringValue = (string)value;
                                    }
                                    else if ((value is Decimal))
                                    {
                                        stringValue = ((decimal)value).ToString();
                                    }
                                    else
                                    {
                                        stringValue = value.ToString();
                                    }
                                    if (stringValue != null && stringValue.Length > 0)
                                    {
                                        return value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // try default
            index = _dataSet.Tables[0].Columns.IndexOf(name);

            // MEMBER_NAME falls back to the caption column when the table has no MEMBER_NAME
            // column.
            if (index < 0 && name.CompareTo("MEMBER_NAME") == 0)
            {
                index = _dataSet.Tables[0].Columns.IndexOf("MEMBER_CAPTION");
            }

            // When the plain column exists but is empty or DBNull, the method returns null; the
            // derived fallbacks below apply only when the column is absent.
            if (index >= 0)
            {
                value = dataTableReader[index];
                if (value != null && !(value is DBNull))
                {
                    if ((value is string))
                    {
                        stringValue = (string)value;
                    }
                    else if ((value is Decimal))
                    {
                        stringValue = ((decimal)value).ToString();
                    }
                    else
                    {
                        stringValue = value.ToString();
                    }
                    if (stringValue != null && stringValue.Length > 0)
                    {
                        return value;
                    }
                }
            }
            else 
            {
                // With no PARENT_LEVEL column, the value is derived from LEVEL_NUMBER.
                if (name.CompareTo("PARENT_LEVEL") == 0)
                {

                    index = _dataSet.Tables[0].Columns.IndexOf("LEVEL_NUMBER");
                    if (index >= 0)
                    {

                        value = dataTableReader[index];

                        // DBNull is not null here, but its text is empty, so Int32.Parse throws;
                        // the catch swallows that, and the method returns null.
                        if (value != null)
                        {
                            try
                            {
                                int iValue;
                                if (value is Int32)
                                {
                                    iValue = (int)value;
                                }
                                else
                                {
                                    iValue = Int32.Parse(value.ToString());
                                }
                                stringValue = (iValue > 0 ? iValue - 1 : iValue).ToString();
                                if (iValue > 0)
                                {
                                    // PARENT_LEVEL is derived as one less than LEVEL_NUMBER, never
                                    // below zero: level 3 gives 2, level 0 gives 0. stringValue
                                    // carries the same number as text.
                                    return iValue - 1;
                                }
                                else
                                {
                                    return iValue;
                                }
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
                else if (name.CompareTo("MEMBER_TYPE") == 0)
                {
                    // This empty string is a non-null object with a null stringValue. As a result,
                    // DIMENSION_PROPERTY gives null for it while GetMemberPropertyValue wraps the
                    // empty string.
                    return String.Empty;
                }
            }
            return null;
        }
        #endregion ... private members

        /// <summary>
        /// Returns the property's text form, or null when no column produced a value.
        /// </summary>
        public String DIMENSION_PROPERTY(String name)
        {
            string stringValue = null;
            object value = GetMemberProperty(name, ref stringValue);
            return (value != null) ? stringValue : null;
        }

        /// <summary>
        /// Wraps the raw value as found, which may be null, a number or a string.
        /// </summary>
        public MemberPropertyValue GetMemberPropertyValue(String name)
        {
            string value = null;
            return new MemberPropertyValue(GetMemberProperty(name, ref value));
        }


        List<List<string>> m_listPropertiesAndLevels;

        bool m_breakHierarchy;

        bool m_flatten;

        /// <summary>
        /// Advances the data reader to the next record.
        /// </summary>
        /// <returns>True if the reader has been advanced to a valid record, false if
        /// there are no more valid records in the result set.  </returns>
        public bool Read()
        {
            // Reports no row for a table without rows or columns before asking the cursor to
            // advance.
            if (!dataTableReader.HasRows)
            {
                return false;
            }
            if (dataTableReader.FieldCount == 0)
            {
                return false;
            }
            
            // Each call moves the shared cursor forward one row; the rows cannot be re-read from
            // the start, because Seek is unsupported.
            return dataTableReader.Read();
        }

        public int PageSize
        {
            get
            {
                // Cache must return -1 to disable paging since paging is only a feature of realtime queries.
                return -1;
            }
        }

        public int PageCount
        {
            get
            {
                // Cache must return -1 to disable paging since paging is only a feature of realtime queries.
                return -1;
            }
        }

        /// <summary>
        /// Seeking is not supported by the cache.
        /// </summary>
        /// <param name="position">The position of the record to seek to.</param>
        public bool Seek(long position)
        {
            // No seeking
            throw new NotSupportedException();
        }


        /// <summary>
        /// The single table that every lookup uses is Tables[0].
        /// </summary>
        DataSet _dataSet;
        int _dataSetSize;
        DataTableReader dataTableReader;

        /// <summary>
        /// Close and Dispose do nothing, so the cached DataSet and cursor stay usable after either
        /// call.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Ordinals of the standard member columns. A value of -1 means the column was not found,
        /// and the getters then return null, 0 or Unknown.
        /// </summary>
        int m_iMEMBER_CAPTION;
        int m_iMEMBER_UNIQUE_NAME;
        int m_iLEVEL_UNIQUE_NAME;
        int m_iLEVEL_NUMBER;
        int m_iPARENT_UNIQUE_NAME;
        int m_iPARENT_LEVEL;

        int m_iCHILDREN_CARDINALITY;
        int m_iDESCRIPTION;
        int m_iMEMBER_TYPE;
        #endregion IMemberDataReader Members
    }
}
