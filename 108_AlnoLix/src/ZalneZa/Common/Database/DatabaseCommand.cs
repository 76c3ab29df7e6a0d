using System;
using System.Data;

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Provides a generic class for commands to be executed against a database.
	/// Commands can be created through the <see cref="IDatabaseAccess.CreateCommand(CommandType, string)"/> method.
	/// </summary>
	public abstract class DatabaseCommand : IDisposable
	{
		/// <summary>
		/// The timeout to use when executing the command.
		/// </summary>
		public abstract int Timeout { get; set; }
        
		/// <summary>
		/// The parameters attached to the command.
		/// </summary>
		public abstract ICommandParameters Parameters { get; protected set; }
        
		/// <summary>
		/// The type of command to execute.
		/// </summary>
		public abstract CommandType CommandType { get; set; }
        
		/// <summary>
		/// Execute the current command as a select retrieving all the rows in a datatable.
		/// </summary>
		/// <returns>DataTable containing all retrieved data.</returns>
		public abstract DataTable RetrieveTable();

		/// <summary>
		/// Execute the current command as a select retrieving all the rows in a datatable, with support for updating the table.
		/// </summary>
		/// <returns>DataTable containing all retrieved data.</returns>
		public abstract DataTable RetrieveTableForUpdate();

		/// <summary>
		/// Execute the command to modify the database, using a datatable.
		/// The select statement should have been ran using <see cref="RetrieveTableForUpdate"/>.
		/// <remarks>
		/// Note that this method is not supported using the old .Net Oracle versions (10g + 11g).
		/// Using this method, will thrown a NotSupportedException.
		/// </remarks>
		/// </summary>
		/// <param name="table">Datatable to update with.</param>
		public abstract void UpdateTable(DataTable table);

		/// <summary>
		/// Execute the current command, and return the result.
		/// </summary>
		/// <returns>Result of executing the command.</returns>
		public abstract object ExecuteScalar();
        
		/// <summary>
		/// Execute the current command, not expecting a resultset.
		/// </summary>
		public abstract void ExecuteNonQuery();
        
		/// <summary>
		/// Prepare a command for returning a data reader, which can be read using <see cref="ReadNext{T}(Func{IDataRecord, T}, out T)"/>.
		/// <remarks>
		/// Always call BeginRead before calling ReadNext, and always call EndRead after finished reading. 
		/// Doing so, will make sure it is always done regardless of whether any exceptions are thrown.
		/// </remarks>
		/// <remarks>
		/// Attempting to use <see cref="RetrieveTable"/> while a reader is available, will result in an exception.
		/// </remarks>
		/// </summary>
		public abstract void BeginRead();
        
		/// <summary>
		/// Read the next row in the reader, and using the provided mapping function to map the data into a result object.
		/// </summary>
		/// <typeparam name="T">Result type.</typeparam>
		/// <param name="mapping">Mapping function used to map an IDataReader into an object.</param>
		/// <param name="result">Result of mapping, if read was possible.</param>
		/// <returns>True if read was possible, otherwise false.</returns>
		public abstract bool ReadNext<T>(Func<IDataRecord, T> mapping, out T result);
        
		/// <summary>
		/// Move to the next result in the reader, continuing the reading operation using <see cref="ReadNext{T}(Func{IDataRecord,T},out T)"/>.
		/// </summary>
		/// <returns>True if there are another result set.</returns>
		public abstract bool GotoNextResult();
        
		/// <summary>
		/// Closes the reader opened by BeginRead. Call it in a finally block so it runs even when
		/// ReadNext or the mapping throws. RetrieveTable fails while a reader is still open.
		/// </summary>
		public abstract void EndRead();
        
		/// <summary>
		/// To support pooling. DO NOT USE.
		/// </summary>
		public abstract void Dispose();
	}
}
