using System;
using System.Data;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Provides some methods to wrap the connection to a database
    /// </summary>
    public abstract class DatabaseConnector : IDisposable
    {
        #region constructor(s)

        protected DatabaseConnector()
        {
            // Defaults are in milliseconds: one second between attempts and a two minute overall
            // limit, so 120 attempts at most.
            this.ReconnectInterval = 1000;
            this.ReconnectTimeout = 120000;
        }

        #endregion
        /// <summary>
        /// Connection to the database
        /// </summary>
        public abstract IDbConnection Connection { get; }

        /// <summary>
        /// Current database transaction
        /// </summary>
        public abstract IDbTransaction Transaction { get; }

        /// <summary>
        /// Gets the time to wait while trying to establish a connection before terminating the attempt and generating an error
        /// </summary>
        public abstract int ConnectionTimeout { get; }

        /// <summary>
        /// Gets or sets the string used to open a database
        /// </summary>
        public abstract String ConnectionString { get; set; }

        /// <summary>
        /// Gets the idle milliseconds between reconnect attempts
        /// </summary>
        public int ReconnectInterval
        {
            // Value is in milliseconds, unlike command Timeout, which is in seconds.
            get; set;
        }

        /// <summary>
        /// Gets the time to wait while trying to reconnect before terminating the attempt and generating an error
        /// </summary>
        public int ReconnectTimeout { get; set; }

        /// <summary>
        /// Checks if there is an existing connection to the database
        /// </summary>
        public abstract Boolean IsConnected { get; }

        /// <summary>
        /// Checks if there is an active transaction
        /// </summary>
        public abstract Boolean InTransaction { get; }

        /// <summary>
        /// Closes the connection to the database
        /// </summary>
        public abstract void CloseConnection();

        /// <summary>
        /// Begins a database transaction with the current connection
        /// </summary>
        public abstract void BeginTransaction();

        /// <summary>
        /// Commits the database transaction
        /// </summary>
        public abstract void CommitTransaction();

        /// <summary>
        /// Rolls a transaction back from a pending state
        /// </summary>
        public abstract void RollbackTransaction();

        /// <summary>
        /// Creates a new command to execute on the server
        /// </summary>
        /// <param name="statement">String representing the command to execute</param>
        /// <param name="commandType">Indicates how the CommandText property is to be interpreted</param>
        /// <returns>An object to represent the command that was just created</returns>
        public abstract DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text);

        #region IDisposable Members

        /// <summary>
        /// Implementations own the connection and transaction, so disposing ends both.
        /// </summary>
        public abstract void Dispose();

        #endregion
    }
}
