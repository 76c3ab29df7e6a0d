/*
 * Holds one schema row as a fixed-size list of strings, filled by SetValue and read through typed
 * accessors. Each accessor converts the stored text and falls back to a default when the column is
 * null: empty string, false, 0, DateTime.MinValue or Guid.Empty. Disposing clears the list, so
 * Count then reads 0.
 */
using System;
using EltaNor.DatabaseInterfaces.ODBO;
using System.Collections.Generic;
using EltaNor.Common.Tools;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using EltaNor.Common.Exceptions;
using EltaNor.DatabaseInterfaces.MetadataResult;
using EltaNor.DatabaseInterfaces.Primitives;

namespace EltaNor.ODBODriver
{
    //*******************************************************
    //internal class
    //Respresents set of standard data with patterns from
    //OLE DB for OLAP specification
    //*******************************************************
    internal class ODBOSchemaRow : ISchemaRow, IDisposable
    {
        #region members
        private List<string> m_pColumns;
        #endregion // members

        #region methods
        /// <summary>
        /// Pre-fills count null entries so that SetValue can assign by index. A count of 0 or less
        /// gives an empty row, and an index at or beyond Count throws ArgumentOutOfRangeException
        /// in every accessor.
        /// </summary>
        public ODBOSchemaRow(int count)
        {
            m_pColumns = new List<string>();
            if (count > 0)
            {
                int i = count;
                do
                {
                    m_pColumns.Add(null);
                    --i;
                }
                while (i > 0);
            }
        }

        private void DisposeHandle()
        {
            m_pColumns.Clear();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool p)
        {
            if (p)
            {
                m_pColumns.Clear();
            }
        }

        public virtual int Count
        {
            get
            {
                return m_pColumns.Count;
            }
        }

        public virtual string this[int index]
        {
            get
            {
                if (m_pColumns[index] != null)
                {
                    return m_pColumns[index];
                }
                return String.Empty;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Bool(int index)
        {
            if (m_pColumns[index] != null)
            {
                // Convert.ToBoolean accepts only True or False, in any case, and throws
                // FormatException for text such as 1.
                return Convert.ToBoolean(m_pColumns[index]);
            }
            return false;
        }

        public virtual int Int32(int index)
        {
            if (m_pColumns[index] != null)
            {
                // Non-numeric text throws FormatException and out-of-range text throws
                // OverflowException; parsing follows the current culture.
                return Convert.ToInt32(m_pColumns[index]);
            }
            return 0;
        }

        public virtual long Int64(int index)
        {
            if (m_pColumns[index] != null)
            {
                return Convert.ToInt64(m_pColumns[index]);
            }
            return 0;
        }

        public virtual DateTime Time(int index)
        {
            if (m_pColumns[index] != null)
            {
                // Parsed with the current culture, so the same text may give different dates, or
                // fail, on machines set up differently.
                return Convert.ToDateTime(m_pColumns[index]);
            }
            return DateTime.MinValue;
        }

        public virtual Guid Guid(int index)
        {
            if (m_pColumns[index] != null)
            {
                // The Guid constructor accepts the usual formats, with or without braces or
                // hyphens, and throws FormatException otherwise.
                Guid guid = new Guid(m_pColumns[index]);
                return guid;
            }
            return System.Guid.Empty;
        }

        public void SetValue(int column, string value)
        {
            m_pColumns[column] = value;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
