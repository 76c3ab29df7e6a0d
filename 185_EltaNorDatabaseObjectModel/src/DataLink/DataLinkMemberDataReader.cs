/*
 * Adapts an IDataLinkDataReader to IMemberDataReader, so rows from a data link can be walked as a
 * flat list of members. Each row is a member with no level, parent or children, named by the
 * wrapped reader's current index. Read moves the wrapped reader to its next row, and the index and
 * property lookups read whatever row it is on. Dispose releases the wrapped reader and drops the
 * reference to it.
 */
namespace EltaNor.DatabaseObjectModel.DataLink
{
    internal class DataLinkMemberDataReader : IMemberDataReader, System.IDisposable
    {
        private EltaNor.DatabaseInterfaces.IDataLinkDataReader reader;
        public DataLinkMemberDataReader(EltaNor.DatabaseInterfaces.IDataLinkDataReader _reader)
        {
            reader = _reader;
        }
        #region IMemberDataReader Members
        /// <summary>
        /// The caption has no source of its own and repeats the unique name, so the row at index 3
        /// gets the caption "3".
        /// </summary>
        public string MEMBER_CAPTION
        {
            get { return MEMBER_UNIQUE_NAME; }
        }
        public string MEMBER_UNIQUE_NAME
        {
            get
            {
                // The unique name is the wrapped reader's current index as text, so it changes
                // with every successful Read.
                return reader.GetIndex().ToString();
            }
        }
        /// <summary>
        /// Rows form a flat list, so the level, parent, children, description and member type
        /// members return fixed empty or zero values.
        /// </summary>
        public string LEVEL_UNIQUE_NAME
        {
            get { return string.Empty; }
        }
        public int LEVEL_NUMBER
        {
            get { return 0; }
        }
        public string PARENT_UNIQUE_NAME
        {
            get { return string.Empty; }
        }
        public int PARENT_LEVEL
        {
            get { return 0; }
        }
        public int CHILDREN_CARDINALITY
        {
            get { return 0; }
        }
        public string DESCRIPTION
        {
            get { return string.Empty; }
        }
        public MemberType MEMBER_TYPE
        {
            get { return MemberType.Unknown; }
        }
        /// <summary>
        /// Reading this gives null, and any value set is discarded.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<string>> PropertiesAndLevels
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        public System.Collections.Generic.IEnumerable<string> Columns
        {
            get
            {
                return reader.Columns;
            }
        }
        /// <summary>
        /// Setting this has no effect.
        /// </summary>
        public bool BreakHierarchy
        {
            set { }
        }
        public bool Flatten
        {
            set { throw new System.NotImplementedException(); }
        }
        public bool Read()
        {
            return reader.Read();
        }
        public int PageSize
        {
            get { return -1; }
        }
        public int PageCount
        {
            get { return -1; }
        }
        public bool Seek(long position)
        {
            throw new System.NotImplementedException();
        }
        /// <summary>
        /// Maps the column name to its index first; GetColumnIndex returning -1 means there is no
        /// such column, so null is returned without reading the row.
        /// </summary>
        private object GetMemberProperty(string name)
        {
            int i = reader.GetColumnIndex(name);
            if (i == -1)
            {
                return null;
            }
            else
            {
                return reader.GetItem(i);
            }
        }
        /// <summary>
        /// Returns null both when the column is missing and when its value is null; otherwise it
        /// returns the value's ToString text.
        /// </summary>
        public string DIMENSION_PROPERTY(string name)
        {
            object o = GetMemberProperty(name);
            if (o != null)
                return o.ToString();
            else
                return null;
        }
        /// <summary>
        /// Wraps the raw value in a MemberPropertyValue, including null for a missing column.
        /// </summary>
        public MemberPropertyValue GetMemberPropertyValue(string name)
        {
            return new MemberPropertyValue(GetMemberProperty(name));
        }
        public void Close()
        {
            reader.Close();
        }
        #endregion
        /// <summary>
        /// Once the field is null, a call that uses the reader, including a second Dispose, throws
        /// a NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            reader.Dispose();
            reader = null;
        }
    }
}
