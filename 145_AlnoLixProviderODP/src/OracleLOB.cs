/*
 * Streams one BLOB column value between an Oracle row and a caller in chunks. The connection comes
 * either from a connection string, which GetConnection opens on first use, or from a connection
 * passed in. To read, call InitRead once to fetch the LOB locator through an anonymous PL/SQL
 * block, then call ReadCunk until it returns an empty array. To write, call InitWrite to reset the
 * field, then WriteChunk once per chunk; each call locks the row, appends at m_Offset and commits.
 * Close resets the offset, mode and LOB so the instance can be initialised again.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;

using AlnoLix.ServerAPI.Provider;

using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;


namespace AlnoLix.ProviderODP
{
	#region class OracleLOB
	class OracleLOB : IDatabaseLOB, IDisposable
	{
		/// <summary>
		/// Records which init ran last; ReadCunk and GetReadLength act only in read mode, and Close
		/// returns it to undefined.
		/// </summary>
		private enum InitType
		{
			undefined,
			read,
			write
		}

		#region Private Variables

		private OracleConnection m_Connection;
		private string m_ConnectionString = String.Empty;
		

		private InitType m_InitType;

		private string m_TableName = String.Empty;
		private string m_FieldName = String.Empty;
		private string m_Query = String.Empty;

		private OracleCommand m_cmdGetBlob = null;
		private OracleParameter m_prmGetBlob = null;

		private OracleBlob m_OracleBlob = null;
		private OracleTransaction m_Transaction;

		private bool m_WriteInitialized = false;
		private int m_Offset = 0;
		/// <summary>
		/// Largest chunk ReadCunk returns, 86016 bytes by default; WriteChunk accepts whatever size
		/// the caller passes.
		/// </summary>
		private int m_MAX_CHUNK_SIZE = 1024 * 84;
		#endregion

		public OracleLOB()
		{
		}

		public void Dispose()
		{
			Dispose(true); // true: safe to free managed resources
			GC.SuppressFinalize(this);
		}

		private bool disposed = false;

		/// <summary>
		/// The flag is set even when disposing is false, so a later Dispose(true) skips Close.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
					Close();
			}
			disposed = true;
		}

		public void InitConnection(string connectionstring)
		{
			this.Close();

			m_ConnectionString = connectionstring;
		}

		public void InitConnection(IDbConnection connection)
		{

			// Close nulls the stored connection string, so Close never closes a connection passed
			// here later, and the caller keeps ownership of it.
			this.Close();
			m_Connection = (OracleConnection)connection;
		}

		/// <summary>
		/// Sets max chunk size
		/// </summary>
		/// <param name="size"></param>
		public void SetMaxChunkSizeForRead(int size)
		{
			m_MAX_CHUNK_SIZE = size;
		}

		#region Read

		/// <summary>
		/// Gets blob from database, prepars for writing iin to stream
		/// </summary>
		/// <param name="tablename">table</param>
		/// <param name="lobfieldname">field</param>
		/// <param name="primaryquery">query argument</param>
		/// <returns>success</returns>
		public bool InitRead(string tablename, string lobfieldname, string primaryquery)
		{
			// The block selects the locator into the output bind :1; primaryquery is a WHERE
			// clause fragment meant to match a single row.
			string strCmdGetBlob = String.Format("BEGIN SELECT {0} into :1  FROM {1} WHERE {2}; END;", lobfieldname, tablename, primaryquery);

			m_cmdGetBlob = new OracleCommand(strCmdGetBlob, GetConnection());
			m_cmdGetBlob.CommandType = CommandType.Text;
			m_prmGetBlob = m_cmdGetBlob.Parameters.Add("blobfromdb", OracleDbType.Blob);
			m_prmGetBlob.Direction = ParameterDirection.Output;
			m_cmdGetBlob.ExecuteNonQuery();

			// A NULL column or an empty LOB returns false and leaves the mode unchanged, so
			// ReadCunk keeps returning an empty array.
			if (m_prmGetBlob.Value is DBNull || m_prmGetBlob.Value == null)
				return false;

			m_cmdGetBlob.Dispose();
			m_cmdGetBlob = null;

			m_OracleBlob = (OracleBlob)m_prmGetBlob.Value;

			long totalsize = m_OracleBlob.Length;

			if ( totalsize == 0) return false;

			m_Offset = 0;
			m_InitType = InitType.read;
			return true;

		}

		public long GetReadLength()
		{
			if (m_InitType == InitType.read)
			{
				if (m_OracleBlob != null)
				{
					return m_OracleBlob.Length;
				}
			}
			return -1;
		}

		public byte[] ReadCunk()
		{
			if (m_InitType == InitType.read)
			{
				if (m_OracleBlob != null)
				{
					long blobLen = m_OracleBlob.Length ;
					if (m_Offset < blobLen)
					{
						// The last chunk is cut to what remains: for a 200000-byte LOB at the
						// 86016 default, calls return 86016, 86016 and 27968 bytes, then an empty
						// array.
						int chunksize = m_MAX_CHUNK_SIZE;
						if ((m_Offset + m_MAX_CHUNK_SIZE) > m_OracleBlob.Length)
							chunksize = (int)m_OracleBlob.Length - m_Offset;

						byte[] buffer = new byte[chunksize];
						int bytesRead = m_OracleBlob.Read(buffer, 0, chunksize);

						m_Offset = m_Offset + bytesRead;

						return buffer;
					}
				}
			}
			return new byte[0];
		}
		#endregion

		#region Write
		/// <summary>
		/// Initializes blob in database, prepars for writing from stream
		/// </summary>
		/// <param name="tablename">table</param>
		/// <param name="lobfieldname">field</param>
		/// <param name="primaryquery">query argument</param>
		/// <returns>success</returns>
		public bool InitWrite(string tablename, string lobfieldname, string primaryquery)
		{
			this.m_TableName = tablename;
			this.m_FieldName = lobfieldname;
			this.m_Query = primaryquery;
			// Replaces the current value with a short placeholder so the row holds a non-null LOB
			// that WriteChunk can lock and write into; the old content is lost.
			string strCmdInit = String.Format("UPDATE {0} SET {1}='00' WHERE {2}", tablename, lobfieldname, primaryquery);

			m_cmdGetBlob = new OracleCommand(strCmdInit, GetConnection());
			m_cmdGetBlob.ExecuteNonQuery();
			m_cmdGetBlob.Dispose();
			m_cmdGetBlob = null;


			m_Offset = 0;
			m_InitType = InitType.write;
			m_WriteInitialized = true;
			return true;

		}

		public int WriteChunk(byte[] data )
		{
			// An empty array returns 0 without touching the database or the offset.
			if (data.Length > 0)
			{
				if (m_InitType == InitType.write || m_WriteInitialized == true)
				{
					// FOR UPDATE locks the row so the returned locator can be written; the Commit
					// below releases the lock.
					string strCmdGetBlob = String.Format("BEGIN SELECT {0} into :1  FROM {1} WHERE {2} FOR UPDATE; END;", m_FieldName, m_TableName, m_Query);

					m_cmdGetBlob = new OracleCommand(strCmdGetBlob, GetConnection());
					m_cmdGetBlob.CommandType = CommandType.Text;
					// Each chunk runs in its own transaction, so chunks already committed stay
					// stored if a later call fails.
					m_Transaction = m_cmdGetBlob.Connection.BeginTransaction();

					m_prmGetBlob = m_cmdGetBlob.Parameters.Add("blobtodb", OracleDbType.Blob);
					m_prmGetBlob.Direction = ParameterDirection.Output;
					m_cmdGetBlob.ExecuteNonQuery();

					m_OracleBlob = (OracleBlob)m_prmGetBlob.Value;
					// Chunks are appended at m_Offset, which InitWrite resets to 0. For example,
					// two 86016-byte chunks put the third at 172032.
					m_OracleBlob.Seek(m_Offset, SeekOrigin.Begin);
					m_OracleBlob.Write(data, 0, data.Length);
					m_Transaction.Commit();
					m_Transaction.Dispose();
					m_Transaction = null;
					m_cmdGetBlob.Dispose();
					m_cmdGetBlob = null;

					m_Offset = m_Offset + data.Length;
					return data.Length;
				}
			}
			return 0;
		}
		#endregion
		


		/// <summary>
		/// Close writing/reading.
		/// Destroy all
		/// </summary>
		public void Close()
		{
			// Both InitConnection overloads and Dispose call this, so it must handle an instance
			// that was never initialised.
			m_Offset = 0;
			m_prmGetBlob = null;

			m_cmdGetBlob = null;
			if (m_OracleBlob != null)
			{
				m_OracleBlob.Flush();
				m_OracleBlob.Close();
				m_OracleBlob.Dispose();
				m_OracleBlob = null;
			}

			if (m_cmdGetBlob != null)
			{
				m_cmdGetBlob.Dispose();
				m_cmdGetBlob = null;
			}

			// Only a connection opened from a connection string is closed here; a connection
			// passed to InitConnection(IDbConnection) is left open.
			if (m_Connection != null && m_ConnectionString !=null)
			{
				m_Connection.Close();
				m_Connection = null;
			}

			m_ConnectionString = null;
			m_InitType = InitType.undefined;
			m_WriteInitialized = false;
			
			

		}


		/// <summary>
		/// Gets open connection
		/// </summary>
		/// <returns></returns>
		private OracleConnection GetConnection()
		{
			// The connection is created and opened on first use and reused by every later command
			// until Close.
			if (m_Connection == null)
			{
				m_Connection = new OracleConnection(m_ConnectionString);
				m_Connection.Open();

			}

			return m_Connection;
		}
	}
	#endregion
}
