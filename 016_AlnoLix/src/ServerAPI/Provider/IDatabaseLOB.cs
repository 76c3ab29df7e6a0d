using System.Data;

namespace AlnoLix.ServerAPI.Provider
{
	/// <summary>
	/// This interface provides operations to read and write LOB-fields.
	/// </summary>
	public interface IDatabaseLOB
	{
		/// <summary>
		/// Chunked access to large-object fields. Call InitConnection, then InitRead or InitWrite,
		/// then move chunks, then Close.
		/// </summary>
		void Close();
		long GetReadLength();
		/// <summary>
		/// Limits how many bytes each ReadCunk call returns.
		/// </summary>
		void SetMaxChunkSizeForRead(int size);
		void InitConnection(string connectionstring);
		void InitConnection(IDbConnection connection);
		/// <summary>
		/// Returns false when no matching row or field could be opened for reading.
		/// </summary>
		bool InitRead(string tablename, string lobfieldname, string primaryquery);
		bool InitWrite(string tablename, string lobfieldname, string primaryquery);
		byte [] ReadCunk();
		/// <summary>
		/// Returns the number of bytes written from data.
		/// </summary>
		int WriteChunk(byte [] data);
	}
}
