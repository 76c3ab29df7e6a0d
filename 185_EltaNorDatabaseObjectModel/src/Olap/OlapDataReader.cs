/*
 * OlapDataReader implements IOlapDataReader by forwarding calls to an IODBODataReader held in
 * m_reader, which derived classes must supply. Read moves the inner reader to the next row. Values
 * are fetched by column index through GetItem, and column names, types and ordinals come from the
 * inner reader's schema table. Most typed getters unbox the fetched value with a direct cast, so a
 * value of a different boxed type throws InvalidCastException; the Int32 and Int64 getters go
 * through Convert instead. Close and Dispose follow the same path: they close the inner reader and
 * drop the reference, after which IsClosed reports true.
 */
using System;
using System.Data;
using System.Diagnostics;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// This class is a generic data reader. It is named OlapDataReader because
    /// the namespace name of its derivatives will be Olap.
    /// The derivatives of this class are responsible for providing the 
    /// schemaTable and operations for the base class.
    /// </summary>
    internal class OlapDataReader : IOlapDataReader
    {
        private bool m_disposed;

        // this member should be accessible by all the derivatives

        protected IODBODataReader m_reader;

        /// <summary>
        /// Default Constructor
        /// </summary>
        protected OlapDataReader(){}
        /// <summary>
        /// default indexer
        /// </summary>
        /// <param name="name"></param>
        public object this[string name]
        {
            get
            {
                // The name is resolved by the inner reader's own lookup, whereas GetOrdinal
                // searches the schema table instead.
                int i = m_reader.GetColumnIndex( name );
                return m_reader.GetItem( i );
            }
        }

        public void AddColumn( DataColumn dataColumn )
        {
            // A column whose name is already in the schema table is skipped, so the first column
            // added under that name stays.
            if ( !m_reader.GetSchemaTable().Columns.Contains( dataColumn.ColumnName ) )
            {
                m_reader.GetSchemaTable().Columns.Add( dataColumn );
            }
        }
        /// <summary>
        /// default indexer
        /// </summary>
        /// <param name="index"></param>
        public object this[int index]
        {
            get{ return m_reader.GetItem( index );}
        }

        /// <summary>
        /// Depth dependent.
        /// </summary>
        public int Depth
        {
            get {
                // The nesting depth is fixed at 0.
                return 0;
            }
        }

        /// <summary>
        /// isClosed
        /// </summary>
        public bool IsClosed
        {
            get { return m_reader == null || m_reader.IsClosed;}
        }

        /// <summary>
        /// NextResult
        /// </summary>
        public bool NextResult()
        {
            // There is only ever one result set, so moving to the next one always fails.
            return false;
        }

        /// <summary>
        /// Read
        /// </summary>
        public virtual bool Read()
        {
             // Read is virtual so derived classes can change how rows are advanced.
             return m_reader.Read();
        }

        /// <summary>
        /// RecordsAffected
        /// </summary>
        public int RecordsAffected
        {
            get { return 0; }
        }

        /// <summary>
        /// Close
        /// </summary>
        [DebuggerStepThrough]
        public void Close()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// GetSchemaTable
        /// </summary>
        [DebuggerStepThrough]
        public DataTable GetSchemaTable()
        {
            return m_reader.GetSchemaTable();
        }

        #region IDataRecord Members

        public int FieldCount
        {
            get { return m_reader.ColumnCount; }
        }

        [DebuggerStepThrough]
        public bool GetBoolean(int i)
        {
             // This is a direct unbox, so the value must already be a bool; for example, a boxed
             // int 1 throws InvalidCastException.
             return ( bool )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public byte GetByte(int i)
        {
             return ( byte )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            // Streaming byte access is not offered, and neither is streaming char access nor
            // nested readers.
            throw new System.NotSupportedException();
        }

        [DebuggerStepThrough]
        public char GetChar(int i)
        {
            return ( char )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            throw new System.NotSupportedException();
        }

        [DebuggerStepThrough]
        public System.Data.IDataReader GetData(int i)
        {
            throw new System.NotSupportedException();
        }

        [DebuggerStepThrough]
        public string GetDataTypeName(int i)
        {
            return this.m_reader.GetSchemaTable().Columns[i].GetType().ToString();
        }

        [DebuggerStepThrough]
        public DateTime GetDateTime(int i)
        {
            return ( DateTime )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public decimal GetDecimal(int i)
        {
            return ( decimal )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public double GetDouble(int i)
        {
             return ( double )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public Type GetFieldType(int i)
        {
            // The type is the DataType of the matching column in the schema table.
            return this.m_reader.GetSchemaTable().Columns[i].DataType;
        }

        [DebuggerStepThrough]
        public float GetFloat(int i)
        {
            return ( float )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public Guid GetGuid(int i)
        {
            return ( Guid )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public Int16 GetInt16(int i)
        {
            return ( Int16 )m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public int GetInt32(int i)
        {
            // Convert accepts any convertible value. For example, a boxed double 3.6 becomes 4,
            // and null becomes 0.
            return Convert.ToInt32( this.m_reader.GetItem( i ) );
        }

        [DebuggerStepThrough]
        public Int64 GetInt64(int i)
        {
            return Convert.ToInt64( this.m_reader.GetItem( i ) );
        }

        [DebuggerStepThrough]
        public string GetName(int i)
        {
            return this.m_reader.GetSchemaTable().Columns[i].ColumnName;
        }

        [DebuggerStepThrough]
        public int GetOrdinal(string name)
        {
            // Returns -1 when no column has that name instead of throwing.
            return this.m_reader.GetSchemaTable().Columns.IndexOf( name );
        }

        [DebuggerStepThrough]
        public string GetString(int i)
        {
            object o = m_reader.GetItem( i );
            // A null value maps to an empty string, while a value that is not a string throws
            // InvalidCastException at the cast.
            if ( o != null )
            {
                return ( string )o;
            }
            else
            {
                return "";
            }
        }

        [DebuggerStepThrough]
        public object GetValue(int i)
        {
             return  m_reader.GetItem( i );
        }

        [DebuggerStepThrough]
        public int GetValues(object[] values)
        {
            return 0;
        }

        [DebuggerStepThrough]
        public bool IsDBNull(int i)
        {
            return false;
        }
        #endregion

        #region IDisposable Members
        [DebuggerStepThrough]
        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion

        [DebuggerStepThrough]
        protected void Dispose( bool disposing )
        {
           if ( !m_disposed )
           {
              // If disposing equals true, dispose all managed
              // and unmanaged resources.
              // Dispose managed resources.
              if( disposing && m_reader.IsClosed == false )
              {
                  // Clearing the reference after closing makes IsClosed report true through its
                  // null check.
                  m_reader.Close();
                  m_reader = null;
              }
           }
           // The flag is set even when the inner reader was already closed, so later calls skip
           // the whole block.
           m_disposed = true;
        }
    } // end of DataReader
}
