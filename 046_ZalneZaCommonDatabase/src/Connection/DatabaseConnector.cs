using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Threading;

using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Exceptions;

namespace ZalneZa.Common.Database.Connection
{
	/// <summary>
	/// General database connector.
	/// </summary>
	public abstract class DatabaseConnector : IDisposable
	{

		#region Private constants

		private const int DeadlockWaitingTime = 500;

		#endregion

		#region Private fields

        private readonly IDbConnection _connection;
		private readonly IDatabaseExceptionFactory _exceptionFactory;
		private readonly ConnectionKeeper _connectionKeeper;
		private bool _externalConnection;
		private bool _handleExceptions;

		#endregion

		protected DatabaseConnector(IDbConnection connection, bool externalConnection, bool handleExceptions, ProviderType providerType)
		{
			_connection = connection;
			_externalConnection = externalConnection;
			_handleExceptions = handleExceptions;
			Transaction = null;
			_exceptionFactory = DatabaseExceptionFactory.Get(providerType);
			_connectionKeeper = ConnectionKeeperFactory.GetKeeper(_connection.ConnectionString, providerType);
			TryOpenConnection(!externalConnection);
		}

		#region Public properties

		public IDbConnection Connection
		{
			get { return _connection; }
		}

		/// <summary>
		/// Transaction associated with the connection.
		/// </summary>
		public IDbTransaction Transaction { get; set; }

		/// <summary>
		/// <para>Gets whether the underlying connection is opened.</para>
		/// </summary>
		public bool IsConnected
		{
			get { return (Connection.State & ConnectionState.Open) == ConnectionState.Open; }
		}

		/// <summary>
		/// Gets whether the connector is in transaction.
		/// </summary>
		/// <returns>True if the connection is already in transaction, false otherwise.</returns>
		public bool InTransaction
		{
			get
			{
				// A transaction with no connection has already been committed or rolled back by
				// someone else, so the stale reference is dropped.
				if (Transaction != null && Transaction.Connection == null)
				{
					Transaction = null;
					return false;
				}
				return (Transaction != null);
			}
		}

		/// <summary>
		/// <para>Gets the connection timeout property of the underlying connection.</para>
		/// </summary>
		public int ConnectionTimeout
		{
			get { return _connection.ConnectionTimeout; }

		}

		#endregion

		#region Public methods

		public string ConnectionString
		{
			get { return _connection.ConnectionString; }
			set { _connection.ConnectionString = value; }
		}

		public void CloseConnection()
		{
			if (this.IsConnected)
			{
				try
				{
					// Pending work is rolled back before closing, so a connector never commits on
					// close.
					RollbackTransaction();
					Connection.Close();
				}
				finally
				{
					Connection.Dispose();
				}
			}
		}

		/// <summary>
		/// Begins a database transaction.
		/// </summary>
		public void BeginTransaction()
		{
			if (this.IsConnected && !InTransaction)
			{
				Transaction = Connection.BeginTransaction();
			}
		}

		/// <summary>
		/// Commits the database transaction if is pending.
		/// </summary>
		public void CommitTransaction()
		{
			if (Transaction != null && this.IsConnected)
			{
				try
				{
					Transaction.Commit();
				}
				finally
				{
					Transaction.Dispose();
					Transaction = null;
				}
			}
		}

		/// <summary>
		/// Rolls back a transaction from a pending state.
		/// </summary>
		public void RollbackTransaction()
		{
			if (Transaction != null && this.IsConnected)
			{
				try
				{
					Transaction.Rollback();
				}
				finally
				{
					Transaction.Dispose();
					Transaction = null;
				}
			}
		}

		/// <summary>
		/// Creates database command used in database queries execution.
		/// </summary>
		/// <param name="statement">Query to create command from.</param>
		/// <param name="commandType">Command type.</param>
		/// <returns>Database command.</returns>
		public abstract DatabaseCommand CreateCommand(string statement, CommandType commandType = CommandType.Text);

		#endregion

		/// <summary>
		/// Execution of all methods that connected with database queries should be called using this method.
		/// When something is about to be executed, the executor matching the connection state is used. It may wait
		/// for the connection to be recovered, or it may throw an exception if the connection is lost.
		/// </summary>
		/// <param name="method">Database query execution method to call.</param>
		/// <returns>Database query return value.</returns>
		public TReturn Call<TReturn>(Func<TReturn> method)
		{
			TReturn result = default(TReturn);

			CallVoid(() => result = method());

			return result;
		}

		public void CallVoid(Action method)
		{
			try
			{
				// Inside a transaction there is no retry loop. A deadlock or lost server has
				// already ended the transaction, so repeating the statement alone would run it
				// outside it.
				if (InTransaction)
				{
					_connectionKeeper.Execute(method);
					return;
				}

				Stopwatch sw = new Stopwatch();
				sw.Start();
				while (true)
				{
					try
					{
						_connectionKeeper.Execute(method);
						return;
					}
					catch (DbException ex)
					{
						if (_handleExceptions == false)
							throw;

						if (_exceptionFactory.IsServerNotRunningException(ex))
						{
							// After recovery returns, the same method is retried. If recovery was
							// refused, the original exception is thrown from there instead.
							_connectionKeeper.TryRecoverConnection(this.Connection, ex);
							continue;
						}

						if (_exceptionFactory.IsDeadlockException(ex) && TryDeadlockRecovery)
						{
							// Deadlock retries every 500 ms are limited to the connection timeout.
							// For example, a 15 s timeout allows about 30 retries.
							if (sw.ElapsedMilliseconds > ConnectionTimeout * 1000)
								throw;
							Thread.Sleep(DeadlockWaitingTime);
							continue;
						}

						throw;
					}
					catch (ConnectionLostException ex)
					{
						if (_handleExceptions == false)
							throw ex.InnerException;
						// With exception handling on, a lost connection is passed on to the
						// provider's exception factory.
						throw;
					}
				}
			}
			catch (DbException ex)
			{
				// Every failure leaving the loop is converted by the provider's exception factory.
				throw _exceptionFactory.Throw(GetType(), ex);
			}
			catch (Exception ex)
			{
				throw _exceptionFactory.Throw(GetType(), ex);
			}
		}

		public void Dispose()
		{
			// A connection that was passed in belongs to the caller and is left open.
			if(_externalConnection == true)
				return;

			CloseConnection();
			Connection.Dispose();
		}

		private void TryOpenConnection(bool tryOpen)
		{
			// A connection whose data source is Lost is opened only when the strategy allows
			// trying lost connections.
			if (tryOpen && _connectionKeeper.CanOpenConnection)
			{
				CallVoid(() =>
				{
					if ((Connection.State & ConnectionState.Open) != ConnectionState.Open)
						Connection.Open();
				});

				if ((Connection.State & ConnectionState.Open) == ConnectionState.Open)
					_connectionKeeper.CheckMode();
			}
		}

		protected abstract bool TryDeadlockRecovery { get; }

	}
}
