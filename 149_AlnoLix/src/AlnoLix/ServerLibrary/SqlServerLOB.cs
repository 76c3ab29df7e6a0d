/*
 * Reads a binary column of one row by loading the whole value into memory and handing it out in
 * chunks, or writes it by emptying the column and appending chunks. The row is chosen by a
 * caller-supplied WHERE condition that is put into the SQL text as given. Call InitConnection
 * first, then either InitRead followed by ReadCunk until it returns an empty array, or InitWrite
 * followed by WriteChunk calls; Close ends either mode.
 */
namespace AlnoLix.ServerLibrary
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using AlnoLix.ServerAPI.Provider;

    /// <summary>
    /// Reads and writes a binary column of one row on SQL Server in chunks (SQLServerConnector's
    /// IDatabaseLOB, the counterpart of the Oracle driver's OracleLOB).
    /// </summary>
    internal class SqlServerLOB : IDatabaseLOB, IDisposable
    {
        private SqlConnection m_Connection;
        private string m_ConnectionString = string.Empty;
        /// <summary>
        /// True only when GetConnection built the connection from the string; Close disposes the
        /// connection only in that case.
        /// </summary>
        private bool m_OwnConnection;
        private string m_TableName = string.Empty;
        private string m_FieldName = string.Empty;
        /// <summary>
        /// Kept from InitWrite so every WriteChunk targets the same column and row.
        /// </summary>
        private string m_Query = string.Empty;
        private byte[] m_Data;
        private int m_Offset;
        private bool m_Write;
        /// <summary>
        /// Default chunk of 86016 bytes.
        /// </summary>
        private int m_MAX_CHUNK_SIZE = 1024 * 84;

        public void InitConnection(string connectionstring)
        {
            this.Close();
            m_ConnectionString = connectionstring;
        }

        public void InitConnection(IDbConnection connection)
        {
            this.Close();
            m_Connection = (SqlConnection)connection;
        }

        public void SetMaxChunkSizeForRead(int size)
        {
            m_MAX_CHUNK_SIZE = size;
        }

        private SqlConnection GetConnection()
        {
            // A connection handed in by InitConnection is used as is, and opened here when it is
            // not open.
            if (m_Connection == null)
            {
                m_Connection = new SqlConnection(m_ConnectionString);
                m_OwnConnection = true;
            }
            if (m_Connection.State != ConnectionState.Open)
                m_Connection.Open();
            return m_Connection;
        }

        public bool InitRead(string tablename, string lobfieldname, string primaryquery)
        {
            using (SqlCommand cmd = new SqlCommand(string.Format("SELECT {0} FROM {1} WHERE {2}", lobfieldname, tablename, primaryquery), GetConnection()))
            {
                object value = cmd.ExecuteScalar();
                // The whole value is read at once; no row, DBNull or a non-binary value leave
                // m_Data null, and InitRead then returns false.
                m_Data = value as byte[];
            }
            m_Offset = 0;
            m_Write = false;
            return m_Data != null && m_Data.Length > 0;
        }

        public long GetReadLength()
        {
            return (!m_Write && m_Data != null) ? m_Data.Length : -1;
        }

        public byte[] ReadCunk()
        {
            if (m_Write || m_Data == null || m_Offset >= m_Data.Length)
                return new byte[0];
            // A 200000-byte value gives 86016, 86016 and 27968 bytes, then an empty array.
            int chunksize = Math.Min(m_MAX_CHUNK_SIZE, m_Data.Length - m_Offset);
            byte[] buffer = new byte[chunksize];
            Array.Copy(m_Data, m_Offset, buffer, 0, chunksize);
            m_Offset += chunksize;
            return buffer;
        }

        public bool InitWrite(string tablename, string lobfieldname, string primaryquery)
        {
            m_TableName = tablename;
            m_FieldName = lobfieldname;
            m_Query = primaryquery;
            // The column is set to empty binary first because .WRITE cannot extend a NULL value,
            // and each later chunk is appended after the previous one.
            using (SqlCommand cmd = new SqlCommand(string.Format("UPDATE {0} SET {1}=0x WHERE {2}", tablename, lobfieldname, primaryquery), GetConnection()))
            {
                cmd.ExecuteNonQuery();
            }
            m_Write = true;
            return true;
        }

        public int WriteChunk(byte[] data)
        {
            // Returns 0 when InitWrite has not run or the chunk is empty; a null chunk throws
            // NullReferenceException.
            if (!m_Write || data.Length == 0)
                return 0;
            // .WRITE with a NULL offset appends the chunk to the end of the current value.
            using (SqlCommand cmd = new SqlCommand(string.Format("UPDATE {0} SET {1}.WRITE(@data, NULL, 0) WHERE {2}", m_TableName, m_FieldName, m_Query), GetConnection()))
            {
                cmd.Parameters.Add("@data", SqlDbType.VarBinary, data.Length).Value = data;
                cmd.ExecuteNonQuery();
            }
            return data.Length;
        }

        public void Close()
        {
            // Ends read or write mode and drops the held data; a connection supplied by the caller
            // is left open for its owner.
            if (m_OwnConnection && m_Connection != null)
                m_Connection.Dispose();
            m_Connection = null;
            m_OwnConnection = false;
            m_Data = null;
            m_Write = false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
