using System;
using System.Data;

namespace ZalneZa.Common.Database
{
    /// <summary>
    ///     Database objects connector
    /// </summary>
    public abstract class DatabaseConnector : IDisposable
    {	
		protected DatabaseConnector()
		{
			// Defaults: retry every 1000 ms, giving up after 2*60*1000 = 120000 ms, so about 120
			// attempts.
			ReconnectInterval = 1000;
			ReconnectTimeout = 2*60*1000;
		}
					
		/// <summary>
		///		Gets or sets interval (in miliseconds) between connection retry.
		/// </summary>
		public int ReconnectInterval { get; set; }
				
		/// <summary>
		///		Gets or sets reconection timeout (in miliseconds) while trying to re-connect.
		/// </summary>
		public int ReconnectTimeout { get; set; }	
		
        /// <summary>
        ///     Get connection to database.
        /// </summary>
        public abstract IDbConnection Connection { get; }

        /// <summary>
        ///     Gets current transaction
        /// </summary>
        public abstract IDbTransaction Transaction { get; }

        /// <summary>
        ///     Gets DB connection timeout
        /// </summary>
        public abstract int ConnectionTimeout { get; }

		/// <summary>
        ///     Gets connection string to database.
		/// </summary>
		public abstract string ConnectionString { get; set; }
		
		/// <summary>
		///		Gets Database connection status.
		/// </summary>
		public abstract bool IsConnected { get; }

        /// <summary>
        ///     Gets status of transaction.
        /// </summary>
        public abstract bool InTransaction { get; }

        /// <summary>
        ///     Closes the connection to the database
        /// </summary>
        public abstract void CloseConnection();				

        /// <summary>
        ///     Starts a new transaction. Calling this method whilst a transaction is already active should have no effect.
        /// </summary>
        public abstract void BeginTransaction();

        /// <summary>
        ///     Commits the transaction.
        /// </summary> 
        public abstract void CommitTransaction();

        /// <summary>
        ///     Rolls back a transaction from a pending state.
        /// </summary>
        public abstract void RollbackTransaction();

		/// <summary>
		///		Gets database command
		/// </summary>
		/// <returns>
		///		Created command object <see cref="DatabaseCommand"/>.
		/// </returns>			
		public abstract DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text);

	    public abstract void Dispose();
    }    
}
