/*
 * Reads an axis rowset one tuple at a time and maps each dimension's member fields to column
 * positions in the wrapped reader. The constructor calls ParseDataTable, which reads the schema
 * once to build per-dimension start offsets, a map from dimension to parent-unique-name column,
 * and a map from qualified column name to column. Every getter adds a fixed field offset and the
 * tuple-ordinal shift to a dimension's start offset. Read and Read(pos) move the reader and track
 * the current row in m_iOrdinal, which GetDrilledDown relies on when it scans ahead and returns.
 * IsCached decides whether Close or CloseCachedReader really closes the reader.
 */
using System;
using System.Collections;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Implements ITupleDataReader for access to the tuples of an axis.
    /// </summary>
    class TupleDataReader : OlapDataReader, ITupleDataReader
    {
        protected Axis m_parentAxis;
        protected ArrayList m_dimensionProperties;
        /// <summary>
        /// Maps a dimension index to the absolute column of its PARENT_UNIQUE_NAME field. A key
        /// exists only for dimensions whose schema has such a column, so GetParentUniqueName's
        /// unboxing throws for any other dimension.
        /// </summary>
        protected Hashtable m_punOffset;
        /// <summary>
        /// Start column of each dimension's block, before the tuple-ordinal shift is added. It
        /// stays null when the axis has no dimensions, and then the getters return empty, 0, false
        /// or null instead of reading.
        /// </summary>
        protected int[] m_dimOffsets;
        /// <summary>
        /// Maps a qualified "[dimension].[column]" name to an absolute column index; the stored
        /// values already include the tuple-ordinal shift.
        /// </summary>
        protected Hashtable m_propertiesOffsets;
        
        /// <summary>
        /// The two flag bits sit above the low 16 bits of the display-info value, which hold the
        /// child count, so they can be tested with a plain AND.
        /// </summary>
        protected int m_bitMaskMDDISPINFO_DRILLED_DOWN = 0x00010000;
        protected int m_bitMaskMDDISPINFO_PARENT_SAME_AS_PREV = 0x00020000;


        /// <summary>
        /// Row position of the reader; it starts at -1 so the first Read makes it 0.
        /// </summary>
        protected int m_iOrdinal;        
        protected int m_iFirstElementShift = 0; // used in case if datatable consist tuple identifier - first column.
        /// <summary>
        /// Number of fixed fields at the start of each dimension block, and so the offset of its
        /// first property column. ParseDataTable raises it to 7 when the schema has the
        /// DISPLAY_INFO layout.
        /// </summary>
        protected int m_iMandatoryColumnsCount = 5;
        protected bool m_fIsCached = false;
        
        /// <summary>
        /// Initializes an instance of the TupleDataReader class.
        /// </summary>
        /// <param name="parentAxis"></param>
        /// <param name="readerIn"></param>
        public TupleDataReader(Axis parentAxis, IODBODataReader readerIn)
        {
            m_parentAxis = parentAxis;
            // The reader must be assigned before ParseDataTable, because parsing reads its schema
            // table.
            m_reader = readerIn;
            m_propertiesOffsets = new Hashtable();
            m_punOffset = new Hashtable();
            m_iOrdinal = -1;
            ParseDataTable();            
            m_fIsCached = false;
        }

        public int Ordinal
        {
            get { return m_iOrdinal; }
        }

        /// <summary>
        /// Close and CloseCachedReader are complementary: each closes only in its own IsCached
        /// state. An owner that sets IsCached must call CloseCachedReader, or the reader stays
        /// open.
        /// </summary>
        public void Close()
        {
            if (!m_fIsCached)
            {
                base.Close();
            }
        }

        public void CloseCachedReader()
        {
            if (m_fIsCached)
            {
                base.Close();
            }
        }

        /// <summary>
        /// The ordinal advances even when the reader returns false, so once the rows run out it
        /// equals the row count.
        /// </summary>
        public override bool Read()
        {
            var _fResult = false;
            if (m_reader.Read())
            {
                _fResult = true;
            }
            m_iOrdinal++;
            return _fResult;
        }

        /// <summary>
        /// This function can be used inside caching cycle over Tuple Data reader.
        /// 
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool Read(int pos)
        {
            bool _fResult = false;
            if (pos == m_iOrdinal)
            {
                return true;
            }
            if (m_reader.Read(pos))
            {
                _fResult = true;
            }
            m_iOrdinal = pos;

            return _fResult;
        }

        public bool IsCached
        {
            get { return m_fIsCached; }
            set { m_fIsCached = value; }
        }

        public int GetDimensionOffset(string dimensionName)
        {
            // Returns the position in the axis's dimension-name list, or -1 for an unknown name.
            return m_parentAxis.DimensionNames.IndexOf(dimensionName);
        }

        public int GetRowCount()
        {
            return m_parentAxis.Coordinates;
        }

        public int GetColumnCountForDimension(string dimName)
        {
            return m_parentAxis.GetColumnCountforDimension(m_parentAxis.DimensionNames.IndexOf(dimName));
        }

        public int GetColumnCountForDimension(int dimOffset)
        {
            return m_parentAxis.GetColumnCountforDimension(dimOffset);
        }

        public string GetMemberUniqueName(string dimName)
        {
            // The list holds names without brackets, so "[Time]" becomes "Time" before the lookup.
            // Each test removes only one character, at the start or at the end.
            if (dimName.IndexOf("[") >= 0)
                dimName = dimName.Remove(0, 1);
            if (dimName.IndexOf("]") >= 0)
                dimName = dimName.Remove(dimName.Length - 1, 1);
            
            int dimOffset = m_parentAxis.DimensionNames.IndexOf(dimName);
            
            if (m_dimOffsets == null)
                return string.Empty;

            // The unique name is field 0 of a dimension's block; caption is field 1, level unique
            // name field 2, level number field 3. For example, with a TUPLE_ORDINAL shift of 1 and
            // a block starting at 7, the caption is read from column 9.
            dimOffset = m_dimOffsets[dimOffset] + m_iFirstElementShift;
            
            return (string)m_reader.GetItem(dimOffset);
        }

        public string GetMemberUniqueName(int dimIndex)
        {
            if (m_dimOffsets == null)
                return string.Empty;

            dimIndex = m_dimOffsets[dimIndex] + m_iFirstElementShift;
            return (string)m_reader.GetItem(dimIndex);
        }

        public string GetMemberCaption(string dimName)
        {
            var _iDimOffset = m_parentAxis.DimensionNames.IndexOf(dimName);

            if (m_dimOffsets == null)
                return string.Empty;

            _iDimOffset = m_dimOffsets[_iDimOffset] + 1 + m_iFirstElementShift;

            return (string)m_reader.GetItem(_iDimOffset);
        }

        public string GetMemberCaption(int dimIndex)
        {
            if (m_dimOffsets == null)
                return string.Empty;

            dimIndex = m_dimOffsets[dimIndex] + 1 + m_iFirstElementShift;
            return (string)m_reader.GetItem(dimIndex);
        }


        /// <summary>
        /// Use this function only after GetMemberUniqueName / GetMemberCaption for extract parent unique name.
        /// </summary>
        /// <param name="dimIndex"></param>
        /// <returns></returns>
        public string GetParentUniqueName(int dimIndex)
        {
            if (m_parentAxis.IsFlattened(dimIndex))
            {
                return "";
            }
            
            int _iDimOffset = (int)m_punOffset[dimIndex];

            return (string)m_reader.GetItem(_iDimOffset);
        }

        public string GetParentUniqueName(string dimName)
        {
            return this.GetParentUniqueName(m_parentAxis.DimensionNames.IndexOf(dimName));
        }


        /// <summary>
        /// Styles 1–2 give the caption, 3–4 the unique name, 5–6 "parent / caption", and any other
        /// value "". In styles 5–6, unique name "[Geo].[City].[Oslo]", caption "Oslo" and parent
        /// "[Geo].[Country].[Norway]" match on the last part. The else branch then strips the
        /// parent's trailing ']' and keeps the text after the last '[', giving "Norway / Oslo".
        /// When the caption differs from the last part, the first branch cuts at the last remaining
        /// ']' and so takes the parent's second-to-last segment, here "Country".
        /// </summary>
        public string GetMemberCaptionByStyle(int dimIndex, int nCaptionStyle)
        {
            string _sResult;

            switch (nCaptionStyle)
            {
                case 1:
                case 2:
                    return GetMemberCaption(dimIndex);

                case 3:
                case 4:
                    return GetMemberUniqueName(dimIndex);

                case 5:
                case 6:
                    string _sCaption = GetMemberCaption(dimIndex);
                    string _sUName = GetMemberUniqueName(dimIndex);

                    var _sArray = _sUName.Split('.');
                    var _sLastPart = _sArray[_sArray.Length - 1].TrimStart('[').TrimEnd(']');

                    try
                    {
                        var _sParentUName = GetParentUniqueName(dimIndex);

                        if (_sParentUName != null)
                        {
                            if (string.Compare(_sLastPart, _sCaption, true) != 0)
                            {
                                _sParentUName = _sParentUName.TrimEnd(']');
                                _sParentUName = _sParentUName.Substring(0, _sParentUName.LastIndexOf(']'));
                                var _iDivider = _sParentUName.LastIndexOf('[');
                                
                                _sParentUName = _sParentUName.Substring(_iDivider + 1, _sParentUName.Length - _iDivider - 1);
                            }
                            else
                            {
                                _sParentUName = _sParentUName.TrimEnd(']');
                                _sParentUName = _sParentUName.Substring(_sParentUName.LastIndexOf('[') + 1);
                            }
                            // An empty parent, such as the "" a flattened dimension returns,
                            // yields just the caption in the else branch.
                            if (_sParentUName != "")
                            {
                                _sResult = _sParentUName + " / " + _sCaption;
                            }
                            else
                            {
                                _sResult = _sCaption;
                            }
                        }
                        else
                        {
                            _sResult = _sCaption;
                        }
                    }
                    catch (Exception)
                    {
                        if (_sArray.Length <= 2)
                        {
                            _sResult = _sCaption;
                        }
                        else
                        {
                            if (string.Compare(_sLastPart, _sCaption, true) != 0)
                            {
                                _sResult = _sCaption;
                            }
                            else
                            {
                                var _sParentUName = _sArray[_sArray.Length - 2].TrimStart('[').TrimEnd(']');

                                _sResult = _sParentUName + " / " + _sCaption;
                            }
                        }
                    }

                    return _sResult;

                default:
                    return "";
            }
        }

        public string GetLevelUniqueName(string dimName)
        {
            var _iDimOffset = m_parentAxis.DimensionNames.IndexOf(dimName);

            if (m_dimOffsets == null)
                return string.Empty;

            _iDimOffset = m_dimOffsets[_iDimOffset] + 2 + m_iFirstElementShift;

            return (string)m_reader.GetItem(_iDimOffset);
        }

        public string GetLevelUniqueName(int dimIndex)
        {
            if (m_dimOffsets == null)
                return string.Empty;

            dimIndex = m_dimOffsets[dimIndex] + 2 + m_iFirstElementShift;
            return (string)m_reader.GetItem(dimIndex);
        }

        public int GetLevelNumber(string dimName)
        {
            return this.GetLevelNumber(m_parentAxis.DimensionNames.IndexOf(dimName));
        }

        public int GetLevelNumber(int dimIndex)
        {
            if (m_parentAxis.IsFlattened(dimIndex))
            {
                return 0;
            }

            if (m_dimOffsets == null)
                return 0;

            dimIndex = m_dimOffsets[dimIndex] + 3 + m_iFirstElementShift; ;
            return System.Convert.ToInt32(m_reader.GetItem(dimIndex));
        }

        public int GetDimensionsCount()
        {
            return m_parentAxis.DimensionCount;
        }

        /// <summary>
        /// In the 7-column layout ParseDataTable adds an empty placeholder to every non-empty list,
        /// so one is subtracted here. Three property columns give a list of 4 and a count of 3.
        /// </summary>
        public int GetPropertyCount(int dimIndex)
        {
            ArrayList _arrTemp = (ArrayList)m_dimensionProperties[dimIndex];
            return _arrTemp.Count - ((m_iMandatoryColumnsCount == 7 && _arrTemp.Count > 0) ? 1 : 0);
        }

        public int GetPropertyCount(string dimName)
        {
            ArrayList _arrTemp = (ArrayList)m_dimensionProperties[m_parentAxis.DimensionNames.IndexOf(dimName)];
            return _arrTemp.Count - ((m_iMandatoryColumnsCount == 7 && _arrTemp.Count > 0) ? 1 : 0);
        }

        public string GetPropertyName(string dimName, int propertyIndex)
        {
            if (m_dimensionProperties == null)
                return string.Empty;

            ArrayList _arrTemp = (ArrayList)m_dimensionProperties[m_parentAxis.DimensionNames.IndexOf(dimName)];
            return (string)_arrTemp[propertyIndex];
        }

        public string GetPropertyName(int dimIndex, int propertyIndex)
        {
            if (m_dimensionProperties == null)
                return string.Empty;

            var _arrTemp = (ArrayList)m_dimensionProperties[dimIndex];
            return (string)_arrTemp[propertyIndex];
        }


        /// <summary>
        /// Property 0 is the first column after the mandatory fields. In the 5-column layout with a
        /// block start of 0 and a shift of 1, property 2 is read from 0+2+5+1=8.
        /// </summary>
        public object GetPropertyValue(int dimIndex, int propertyIndex)
        {
            if (m_dimOffsets == null)
                return null;
            
            int _iDimOffset = m_dimOffsets[dimIndex] + propertyIndex + m_iMandatoryColumnsCount + m_iFirstElementShift;
            return m_reader.GetItem(_iDimOffset);
        }

        public object GetPropertyValue(string dimName, int propertyIndex)
        {
            if (m_dimOffsets == null)
                return null;

            int _iDimOffset = m_dimOffsets[m_parentAxis.DimensionNames.IndexOf(dimName)] + propertyIndex + m_iMandatoryColumnsCount + m_iFirstElementShift;
            return m_reader.GetItem(_iDimOffset);
        }

        /// <summary>
        /// Uses the name map, whose offsets already include the shift, so no per-dimension
        /// arithmetic applies; an unknown name gives null.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            if (m_propertiesOffsets.ContainsKey(propertyName))
                return m_reader.GetItem((int)m_propertiesOffsets[propertyName]);
            else
                return null;
        }


        public string GetPropertyValueAsString(int dimIndex, int propertyIndex)
        {
            if (m_dimOffsets == null)
                return string.Empty;

            int _iDimOffset = m_dimOffsets[dimIndex] + propertyIndex + m_iMandatoryColumnsCount + m_iFirstElementShift;

            object _oValue = m_reader.GetItem(_iDimOffset);
            // DateTime values are formatted with ToString under the current culture; other values
            // go through Convert.ToString.
            if (_oValue is DateTime)
            {
                return ((DateTime)_oValue).ToString();
            }
            else
            {
                return System.Convert.ToString(_oValue);
            }

        }

        public string GetPropertyValueAsString(string dimName, int propertyIndex)
        {
            if (m_dimOffsets == null)
                return string.Empty;

            int _iDimOffset = m_dimOffsets[m_parentAxis.DimensionNames.IndexOf(dimName)] + propertyIndex + m_iMandatoryColumnsCount + m_iFirstElementShift;

            object _oValue = m_reader.GetItem(_iDimOffset);
            if (_oValue is DateTime)
            {
                return ((DateTime)_oValue).ToString();
            }
            else
            {
                return System.Convert.ToString(_oValue);
            }
        }

        /// <summary>
        /// Unlike the offset-based overloads, which return string.Empty, an unknown name returns
        /// null here.
        /// </summary>
        public string GetPropertyValueAsString(string propertyName)
        {
            int _iDimOffset = 0;

            if (m_propertiesOffsets.ContainsKey(propertyName))
                _iDimOffset = (int)m_propertiesOffsets[propertyName];
            else
                return null;

            object _oValue = m_reader.GetItem(_iDimOffset);
            if (_oValue is DateTime)
            {
                return ((DateTime)_oValue).ToString();
            }
            else
            {
                return System.Convert.ToString(_oValue);
            }
        }

        public int GetChildrenCount(string dimName)
        {
            return this.GetChildrenCount(m_parentAxis.DimensionNames.IndexOf(dimName));
        }

        public int GetChildrenCount(int dimIndex)
        {
            if (m_parentAxis.IsFlattened(dimIndex))
            {
                return 0;
            }

            if (m_dimOffsets == null)
                return 0;

            // The display-info column sits at offset 4 in the 7-column layout, otherwise it is the
            // column before the properties. Only its low 16 bits are the child count.
            dimIndex = m_dimOffsets[dimIndex] + (m_iMandatoryColumnsCount == 7 ? 4 : m_iMandatoryColumnsCount - 1) + m_iFirstElementShift;
            int _iChildenCount = System.Convert.ToInt32(m_reader.GetItem(dimIndex));
            // Keeps only the child count. A display-info value of 0x00030005 gives 5, while both
            // flag bits stay set in the full value.
            _iChildenCount &= 0x0000FFFF;
            return _iChildenCount;
        }

        public bool GetHasTheSameParentAsPrev(string dimName)
        {
            return this.GetHasTheSameParentAsPrev(m_parentAxis.DimensionNames.IndexOf(dimName));
        }

        public bool GetHasTheSameParentAsPrev(int dimIndex)
        {
            // A flattened dimension counts as sharing its predecessor's parent.
            if (m_parentAxis.IsFlattened(dimIndex))
            {
                return true;
            }

            if (m_dimOffsets == null)
                return false;

            dimIndex = m_dimOffsets[dimIndex] + (m_iMandatoryColumnsCount == 7 ? 4 : m_iMandatoryColumnsCount - 1) + m_iFirstElementShift;
            return (System.Convert.ToInt32(m_reader.GetItem(dimIndex)) & m_bitMaskMDDISPINFO_PARENT_SAME_AS_PREV) > 0;
        }

        public bool GetDrilledDown(string dimName)
        {
            return this.GetDrilledDown(m_parentAxis.DimensionNames.IndexOf(dimName));
        }

        /// <summary>
        /// The flag alone is not trusted for level-0 members. For those, the reader looks ahead
        /// past rows with the same member and then returns to the current row.
        /// </summary>
        public bool GetDrilledDown(int dimensionIndex)
        {
            if (m_parentAxis.IsFlattened(dimensionIndex))
            {
                return false;
            }

            if (m_dimOffsets == null)
                return false;

            int _iOffset;
            if (m_iMandatoryColumnsCount == 7)
            {
                //PropertyCount + UNIQUE_NAME + CAPTION + LEVEL_NUMBER + DISPLAY_INFO
                _iOffset = m_dimOffsets[dimensionIndex] + 4 + m_iFirstElementShift;
            }
            else
            {
                //PropertyCount + UNIQUE_NAME + CAPTION + LEVEL_NUMBER + DISPLAY_INFO + NAME + KEY + CHILDREN_CARDINALITY
                //----- we do not have NAME, KEY, CHILDREN_CARDINALITY!!!!
                _iOffset = m_dimOffsets[dimensionIndex] + m_iMandatoryColumnsCount - 1 + m_iFirstElementShift;
            }

            bool _fResult = (System.Convert.ToInt32(m_reader.GetItem(_iOffset)) & m_bitMaskMDDISPINFO_DRILLED_DOWN) > 0;

            // Only a level-0 member with the drill flag set triggers the scan. Other members
            // return the flag as read.
            if (_fResult && GetLevelNumber(dimensionIndex) == 0)
            {
                var _sMemberName = GetMemberUniqueName(dimensionIndex);

                var _fFoundNullUName = false;
                // Calls the underlying reader directly, so m_iOrdinal still holds the starting
                // row. The first different member keeps the result true only if it is below level
                // 0; another level-0 member means no children followed.
                while (m_reader.Read())
                {
                    _fFoundNullUName = true;
                    if (GetMemberUniqueName(dimensionIndex).CompareTo(_sMemberName) != 0)
                    {
                        if (GetLevelNumber(dimensionIndex) == 0)
                            _fResult = false;
                        break;
                    }
                }
                // With no row after this one, the member cannot have visible children, so the
                // result is false.
                if (!_fFoundNullUName)
                    _fResult = false;
                // Returns the reader to the starting row. This works only if m_iOrdinal matches
                // the row the caller was on, so callers should move only through this class's Read
                // methods.
                m_reader.Read(m_iOrdinal);
            }

            return _fResult;
        }

        /// <summary>
        /// Runs once, from the constructor. With no dimensions the offset arrays stay null and
        /// every getter takes its empty path.
        /// </summary>
        protected void ParseDataTable()
        {
            m_iFirstElementShift = 0;
            if (m_parentAxis.DimensionCount > 0)
            {
                //
                // Hi7 - implemented TupleOrdinal column
                // limited. 
                //
                if (m_reader.GetSchemaTable().Columns[0].ColumnName == "TUPLE_ORDINAL")
                {
                    // A leading TUPLE_ORDINAL column shifts every member column one place to the
                    // right.
                    m_iFirstElementShift = 1;
                }
                // A DISPLAY_INFO name at schema column 4 in a rowset wider than six columns
                // selects the 7-field layout.
                if ((m_reader.GetSchemaTable().Columns.Count > 6) && m_reader.GetSchemaTable().Columns[4].ColumnName == "DISPLAY_INFO")
                {
                    m_iMandatoryColumnsCount = 7;
                }

                m_dimensionProperties = new ArrayList(m_parentAxis.DimensionCount);
                m_dimOffsets = new int[m_parentAxis.DimensionCount];
                int _iShift = 0;
                int _iShift2 = 0;
                bool _fGenerateDimAttrName = false;

                for (var i = 0; i < m_parentAxis.DimensionCount; ++i)
                {
                    // Property columns are whatever the axis reports beyond the mandatory fields.
                    // In the 7-field layout, dimensions with 7 and 9 columns get starts 0 and 7
                    // and property counts 0 and 2.
                    int _iPropertyCount = m_parentAxis.GetColumnCountforDimension(i) - m_iMandatoryColumnsCount;
                    m_dimOffsets.SetValue(_iShift, i);

                    _iShift2 = _iShift;
                    _iShift += _iPropertyCount + m_iMandatoryColumnsCount;
                    
                    
                    for (var j = m_iFirstElementShift; j < m_parentAxis.GetColumnCountforDimension(i); ++j)
                    {
                        string _sColName = m_reader.GetSchemaTable().Columns[_iShift2 + j + m_iFirstElementShift].ColumnName;

                        if (_sColName.Contains("PARENT_UNIQUE_NAME"))
                        {
                            // Hashtable.Add throws if one dimension has two columns whose names
                            // contain PARENT_UNIQUE_NAME.
                            m_punOffset.Add(i, _iShift2 + j + m_iFirstElementShift);
                        }

                        if (!_sColName.StartsWith("["))
                        {
                            // A bare column name is qualified with the current dimension. From
                            // then on the flag is set, so later bracketed names from another
                            // dimension are renamed as well.
                            _sColName = "[" + m_parentAxis.DimensionNames[i] + "].[" + _sColName + "]";
                            _fGenerateDimAttrName = true;
                        }
                        else
                        {
                            /// Cut dimension name if it contains in the property name.
                            /// For SQL server 2005 Microsoft sends full dimension attribute name, including dimension name.
                            var _sStarts = "[" + m_parentAxis.DimensionNames[i] + "].";
                            if (!_sColName.StartsWith(_sStarts))
                            {
                                if (_fGenerateDimAttrName)
                                {
                                    // IndexOf("].")+1 points at the dot, so under dimension
                                    // "Customer" the name "[Product].[Color]" becomes
                                    // "[Customer].[Color]".
                                    var _iLastSqBrkInd = _sColName.IndexOf("].") + 1;
                                    if (_iLastSqBrkInd > 0)
                                        _sColName = "[" + m_parentAxis.DimensionNames[i] + "]" + _sColName.Substring(_iLastSqBrkInd);
                                }
                            }
                        }

                        // Hashtable.Add throws ArgumentException if two columns resolve to the
                        // same qualified name.
                        m_propertiesOffsets.Add(_sColName, _iShift2 + j + m_iFirstElementShift);
                    }

                    if (_iPropertyCount > 0)
                    {
                        ArrayList _arrTemp = new ArrayList();
                        for (int j = 0; j < _iPropertyCount; ++j)
                        {
                            // Property names come from the columns that follow the mandatory
                            // fields of this dimension's block.
                            _arrTemp.Add(m_reader.GetSchemaTable().Columns[_iShift2 + j + m_iFirstElementShift + m_iMandatoryColumnsCount].ColumnName);
                        }
                        if (m_iMandatoryColumnsCount == 7)
                        {
                            // This empty placeholder is the extra entry that GetPropertyCount
                            // subtracts.
                            _arrTemp.Add(string.Empty);
                        }
                        m_dimensionProperties.Add(_arrTemp);
                    }
                    else
                    {
                        // An empty list keeps list positions aligned with dimension indexes, so
                        // GetPropertyCount can index by dimension.
                        m_dimensionProperties.Add(new ArrayList());
                    }
                }

            }
        }
    }
}
