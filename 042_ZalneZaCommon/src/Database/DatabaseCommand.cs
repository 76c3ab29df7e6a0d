using System;
using System.Data;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Provides some methods to manipulate a SQL statement in a database
    /// </summary>
    public abstract class DatabaseCommand : IDisposable
    {
        /// <summary>
        /// Maximum amount of time to allow for the command to execute, in seconds
        /// </summary>
        public abstract int Timeout { get; set; }

        /// <summary>
        /// Stored information about the parameters for this command
        /// </summary>
        public abstract ICommandParameters Parameters { get; protected set; }
        
        /// <summary>
        /// Sets how the adapter interprets the statement
        /// </summary>
        public abstract CommandType CommandType { get; set; }

        /// <summary>
        /// Executes a SELECT statement that returns a table as the result, filling the table, 
        /// and returning it as the result
        /// </summary>
        /// <returns>DataTable filled with the queried data</returns>
        public abstract DataTable RetrieveTable();

        /// <summary>
        /// Executes a SELECT statement that returns a table as the result, filling the table
        /// and configuring an update command to be used if the table gets updated,
        /// and returning it as the result
        /// </summary>
        /// <returns>DataTable filled with the queried data</returns>
        public abstract DataTable RetrieveTableForUpdate();

        /// <summary>
        /// Saves the changes made to a DataTable object in the database
        /// </summary>
        /// <param name="table">DataTable to be updated in the database</param>
        public abstract void UpdateTable(DataTable table);

        /// <summary>
        /// Executes the statement, returning the first column of the first row in the resultset returned
        /// </summary>
        /// <returns>Object with the value returned</returns>
        public abstract Object ExecuteScalar();

        /// <summary>
        /// Executes a SQL statement that does not return a value
        /// </summary>
        public abstract void ExecuteNonQuery();

        /// <summary>
        /// Start the execution of the command in read mode
        /// </summary>
        public abstract void BeginRead();

        /// <summary>
        /// Gets the next row from the results, applying a mapping function to it.
        /// </summary>
        /// <typeparam name="T">Type to be mapped; Usually some kind of a Tuple type</typeparam>
        /// <param name="mapping">Function responsible for mapping the IDataRecord to the specified type</param>
        /// <param name="result">Data type of the retrieved data</param>
        /// <returns>True if there is more data ot be read, false otherwise</returns>
        public abstract Boolean ReadNext<T>(Func<IDataRecord, T> mapping, out T result);

        /// <summary>
        /// Goes to the next result in the SQL batch execution
        /// </summary>
        /// <returns>True if there is a new result, false if there are no more reults</returns>
        public abstract Boolean GotoNextResult();

        /// <summary>
        /// Finishes the execution of the command
        /// </summary>
        public abstract void EndRead();

        #region IDisposable Members

        /// <summary>
        /// Implementations release the underlying command and any open reader; EndRead is the
        /// matching call for BeginRead.
        /// </summary>
        public abstract void Dispose();

        #endregion
    }
}
