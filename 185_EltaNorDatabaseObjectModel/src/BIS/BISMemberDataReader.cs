/*
 * Adapts a BIS result reader to the member-reader interface by treating every result row as a flat
 * member. The unique name and caption come from column 0, or from the row position when
 * RowNumberAsIndex is set. Level, parent, cardinality and type return fixed empty values. When
 * ShowColumnNames is set, the first Read before any row produces a synthetic header row, and on
 * that row every value lookup returns the column name instead of data. Seek and the paging
 * properties pass through to the underlying reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dorveren.Reporting.DataProvider;

using QuateTo.Tools;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.BIS;

namespace EltaNor.DatabaseObjectModel.BIS
{
    class BISMemberDataReader : IMemberDataReader
    {
        private IResultReader reader;
        private BISExecutionOption option;
        private bool readingColumnNames;

        public BISMemberDataReader(IResultReader _reader, BISExecutionOption _option)
        {
            reader = _reader;
            option = _option;
            // Automatic page flowing is switched off, so moving between pages happens only through
            // Seek.
            reader.PageFlowing = false;
        }

        public string MEMBER_CAPTION
        {
            get { return MEMBER_UNIQUE_NAME; }
        }

        public string MEMBER_UNIQUE_NAME
        {
            get
            {
                if (option.RowNumberAsIndex)
                {
                    // Position is zero-based, so the first data row yields "1". On the header row,
                    // Position is still -1 and this yields "0".
                    return (reader.Position + 1).ToString();
                }

                return GetValue(0);
            }
        }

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

        public string DIMENSION_PROPERTY(string name)
        {
            return GetValue(name);
        }

        public MemberPropertyValue GetMemberPropertyValue(string name)
        {
            return new MemberPropertyValue(GetValue(name));
        }

        public List<List<string>> PropertiesAndLevels
        {
            get { return null; }
            set { }
        }

        public IEnumerable<string> Columns
        {
            get { foreach (string column in reader.Columns) yield return column; }
        }

        public bool BreakHierarchy
        {
            set {}
        }

        public bool Flatten
        {
            set { throw new NotSupportedException(); }
        }
        public bool Read()
        {
            // The header row is produced only once, and only before the reader has moved (Position
            // -1). Returning true without reading leaves the reader in place, so the next call
            // clears the flag and reads the first real row.
            if (!readingColumnNames && option.ShowColumnNames && reader.Position == -1)
            {
                readingColumnNames = true;
                return true;
            }

            readingColumnNames = false;
            return reader.Read();
        }

        public int PageSize
        {
            get { return reader.PageSize; }
        }

        public int PageCount
        {
            get { return (int)reader.PageCount; }
        }

        /// <summary>
        /// Position 0 rewinds the reader. Any other position is converted to a page by integer
        /// division: position 250 with page size 100 seeks page 2.
        /// </summary>
        public bool Seek(long position)
        {
            if (position == 0)
            {
                reader.Reset();
                return true;
            }

            // -- read from database
            if (reader.SeekPage((int)(position / reader.PageSize)))
                return true;

            return false;
        }

        public void Close()
        {
            reader.Close();
        }

        public void Dispose()
        {
            // Only drops the reference; closing the underlying reader is done by Close.
            reader = null;
        }

        private string GetValue(int index)
        {
            if (readingColumnNames)
            {
                // On the header row, index 0 gives the first column name, so MEMBER_UNIQUE_NAME
                // shows that name.
                return reader.Columns[index];
            }

            return reader.GetStringValue(index);
        }

        private string GetValue(string name)
        {
            if (readingColumnNames)
            {
                // On the header row, the requested property name is returned as its own value.
                return name;
            }

            return reader.GetStringValue(name);
        }
    }
}
