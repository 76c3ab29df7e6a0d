/*
 * Wraps one SqlConnection and at most one SqlTransaction behind the replication interfaces: Init
 * opens or adopts the connection, and commands, adapters and statements created afterwards are
 * bound to the current transaction and, for most of them, to a command timeout read once from a
 * settings table. Adapters and command builders are handed out as small proxies around
 * SqlDataAdapter and SqlCommandBuilder so callers work against provider-neutral interfaces. Other
 * members switch identity inserts, fetch the last identity value, call the extended-property
 * procedures and write protocol rows. Init must succeed before the other members, BeginTransaction
 * must come before the work meant to share the transaction, and Dispose closes the connection.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Provider;
using AlnoLix.Resource;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace ZalneZa.Repository.SqlServer
{

	sealed class SqlReplicationConnect : IReplicationConnect, IDatabaseProtocol, IDatabaseCreateExtended, IDisposable
	{

		/// <summary>
		/// Forwards the data-adapter interfaces to a SqlDataAdapter whose select command uses the
		/// connection and the transaction current when the proxy is built; a transaction started
		/// later is not applied to that select command.
		/// </summary>
		internal class SqlDataAdapterProxy : IDataAdapterProxy, IDbDataAdapter, IDataAdapter, IDisposable
		{
			readonly SqlDataAdapter _adapter;

			public SqlDataAdapterProxy(string selectCommand, SqlConnection connect, SqlTransaction transaction)
			{
				SqlCommand cmd = new SqlCommand(selectCommand, connect, transaction);
				_adapter = new SqlDataAdapter(cmd);
			}

			public void Fill(DataSet data, string tableName)
			{
				_adapter.Fill(data, tableName);
			}

			public void Fill(DataTable data)
			{
				_adapter.Fill(data);
			}

			public bool AcceptChangesDuringFill
			{
				get { return _adapter.AcceptChangesDuringFill; }
				set { _adapter.AcceptChangesDuringFill = value; }
			}

			public int Update(DataSet data, string tableName)
			{
				return _adapter.Update(data, tableName);
			}

			/// <summary>
			/// A SqlException with number 2627 is reported through the flag with 0 rows returned;
			/// any other exception propagates unchanged.
			/// </summary>
			public int Update(System.Data.DataSet data, string tableName, out bool wasUniqueConstraintExThrown)
			{
				wasUniqueConstraintExThrown = false;
				try
				{
					return Update(data, tableName);
				}
				catch (SqlException ex)
				{
					if (ex.Number == 2627)
					{
						wasUniqueConstraintExThrown = true;
						return 0;
					}
					throw;
				}
			}

			public object UnderlyingObject
			{
				get { return _adapter; }
			}

			/// <summary>
			/// Only entries mapped to 'System.Byte[]' change anything, setting that insert
			/// parameter to Image; InsertCommand must already be set, e.g. by a command builder,
			/// and contain each such parameter name.
			/// </summary>
			public void SetParameterTypes(System.Collections.Hashtable paramTypes)
			{
				foreach (string param in paramTypes.Keys)
				{
					switch ((string)paramTypes[param])
					{
						case "System.Byte[]":
							((SqlCommand)InsertCommand).Parameters[param].SqlDbType = SqlDbType.Image;
							break;
						default:
							break;

					}
				}
			}

			/// <summary>
			/// Brackets quote column names when callers build statements for SQL Server.
			/// </summary>
			public string LeadingFieldDelimiter
			{
				get {return "[";}
			}

			public string TrailingFieldDelimiter
			{
				get {return "]";}
			}

			#region IDbDataAdapter

			public IDbCommand UpdateCommand
			{
				get { return _adapter.UpdateCommand; }
				set { ((IDbDataAdapter)_adapter).UpdateCommand = value; }
			}

			public IDbCommand SelectCommand
			{
				get { return _adapter.SelectCommand; }
				set { ((IDbDataAdapter)_adapter).SelectCommand = value; }
			}

			public IDbCommand DeleteCommand
			{
				get { return _adapter.DeleteCommand; }
				set { ((IDbDataAdapter)_adapter).DeleteCommand = value; }
			}

			public IDbCommand InsertCommand
			{
				get { return _adapter.InsertCommand; }
				set { ((IDbDataAdapter)_adapter).InsertCommand = value; }
			}

			#endregion


			#region IDataAdapter

			int System.Data.IDataAdapter.Fill(DataSet dataSet)
			{
				return _adapter.Fill(dataSet);
			}

			public ITableMappingCollection TableMappings
			{
				get {return _adapter.TableMappings;}
			}


			public MissingSchemaAction MissingSchemaAction
			{
				get {return _adapter.MissingSchemaAction;}
				set {_adapter.MissingSchemaAction = value;}
			}

			public MissingMappingAction MissingMappingAction
			{
				get {return _adapter.MissingMappingAction;}
				set {_adapter.MissingMappingAction = value;}
			}

			public IDataParameter[] GetFillParameters()
			{
				return _adapter.GetFillParameters();
			}

			public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
			{
				return _adapter.FillSchema(dataSet, schemaType);
			}

			int System.Data.IDataAdapter.Update(DataSet dataSet)
			{
				return _adapter.Update(dataSet);
			}

			#endregion


			#region IDisposable

			public void Dispose()
			{
				_adapter.Dispose();
			}

			#endregion

		}


		/// <summary>
		/// Wraps a SqlCommandBuilder attached to the given adapter, which derives insert, update
		/// and delete commands from the adapter's select command; RefreshSchema makes it read that
		/// schema again.
		/// </summary>
		internal class SqlCommandBuilderProxy : ICommandBuilderProxy, IDisposable
		{
			readonly SqlCommandBuilder _commandBuilder;

			public SqlCommandBuilderProxy(SqlDataAdapter adapter)
			{
				_commandBuilder = new SqlCommandBuilder(adapter);
			}

			#region ICommandBuilderProxy

			public void RefreshSchema()
			{
				_commandBuilder.RefreshSchema();
			}
			#endregion

			#region IDisposable

			/// <summary>
			/// Performs application-defined tasks associated with freeing, releasing, or
			/// resetting unmanaged resources.
			/// </summary>
			public void Dispose()
			{
				_commandBuilder.Dispose();
			}
			#endregion
		}


		#region Fields

		/// <summary>
		/// -1 means not yet loaded; GetCommandTimeout replaces it with the stored setting or 0 and
		/// keeps it for the life of the instance.
		/// </summary>
		int _commandTimeout = -1;
		SqlConnection _connection;
		SqlTransaction _transaction = null;

		/// <summary>
		/// Counts reconnect retries in GetCommandTimeout; it is never reset, so at most one retry
		/// happens per instance.
		/// </summary>
		private int _getCommandTimeoutRecursionCheck = 0;

		#endregion


		#region Constants

		private const string NoLockHint = " with(NOLOCK) ";

		#endregion


		public void Init(string connectString)
		{
			try
			{
				// The string is rebuilt through SqlConnectionStringBuilder before the connection
				// is opened.
				connectString = new SqlConnectionStringBuilder(connectString).ToString(true);
				_connection = new SqlConnection(connectString);
				_connection.Open();
			}
			finally
			{
				// If Open threw, the reference is cleared so IsValid reports false while the
				// exception still reaches the caller.
				if (_connection != null && (_connection.State & ConnectionState.Open) != ConnectionState.Open) {_connection = null;}
			} 
		}

		/// <summary>
		/// Accepts only an exact SqlConnection and opens it if needed; from then on this instance
		/// owns it, so Dispose closes it even though the caller created it.
		/// </summary>
		public void Init(IDbConnection conn)
		{
			if (conn.GetType() != typeof (SqlConnection))
				throw new InvalidConnectionTypeException();
			try
			{
				_connection = (SqlConnection) conn;
				if ((_connection.State & ConnectionState.Open) != ConnectionState.Open) {_connection.Open();}
			}
			finally
			{
				if (_connection != null && (_connection.State & ConnectionState.Open) != ConnectionState.Open) {_connection = null;}
			} 
		}

		public bool IsValid
		{
			get { return (_connection!=null);}
		}

		public void AllowIdentityInsert(string tableName)
		{
			// Table names ending in 'X' or 'Y' are skipped before the connection check, so the
			// call returns silently even when not initialised.
			if(tableName.EndsWith("X") || tableName.EndsWith("Y")) return;

			if (_connection == null)
				throw new ReplicationConnectNotInitializedException();

			using (IDbCommand command=_connection.CreateCommand())
			{
				if (InTransaction) command.Transaction = _transaction;
				command.CommandTimeout = GetCommandTimeout();
				// The table name is placed into the statement text as given.
				command.CommandText = "SET IDENTITY_INSERT " + tableName + " ON";
				command.ExecuteNonQuery();
			}
		}


		#region IReplicatorConnect

		public IDbConnection Connection
		{
			get
			{
				if (_connection == null)
					throw new ReplicationConnectNotInitializedException();

				return _connection;
			}
		}


		/// <summary>
		/// Commands get the cached timeout and the open transaction, if any; a transaction begun
		/// later is not attached to commands already created.
		/// </summary>
		public IDbCommand CreateCommand()
		{
			if (_connection == null)
				throw new ReplicationConnectNotInitializedException();
			SqlCommand cmd = _connection.CreateCommand();
			cmd.CommandTimeout = GetCommandTimeout();
			if (InTransaction) cmd.Transaction = _transaction;
			return cmd;
		}


		public void DisallowIdentityInsert(string tableName)
		{
			if(tableName.EndsWith("X") || tableName.EndsWith("Y")) return;
			if(_connection == null)
				throw new ReplicationConnectNotInitializedException();
			using(IDbCommand command=_connection.CreateCommand())
			{
				if (InTransaction) command.Transaction = _transaction;
				command.CommandTimeout = GetCommandTimeout();
				command.CommandText="SET IDENTITY_INSERT " + tableName + " OFF";
				command.ExecuteNonQuery();
			}
		}

		public ICommandBuilderProxy GetCommandBuilder(IDataAdapterProxy handledAdapter)
		{
			if (_connection == null)
				throw new ReplicationConnectNotInitializedException();
			// Requires the adapter proxy to wrap exactly a SqlDataAdapter.
			if (handledAdapter.UnderlyingObject.GetType() != typeof(SqlDataAdapter))
				throw new InvalidDataAdapterTypeException();
			return new SqlCommandBuilderProxy((SqlDataAdapter) handledAdapter.UnderlyingObject);
		}


		public DatabaseProviderType Type
		{
			get
			{
				if (_connection == null)
					throw new ReplicationConnectNotInitializedException();
				return DatabaseProviderType.SqlServer2000;
			}
		}


		public IDataAdapterProxy GetDataAdapter(string selectCommand)
		{
			if (_connection == null)
				throw new ReplicationConnectNotInitializedException();
			return new SqlDataAdapterProxy(selectCommand, _connection, _transaction);
		}

		#endregion

		public void UpdateSequences()
		{
			// Only verifies initialisation; no sequence work happens for this provider.
			if (_connection == null)
				throw new ReplicationConnectNotInitializedException();
		}


		public bool GetPostRowID(string tableName, ref long id)
		{
			// Always returns false, without touching id or the connection.
			return false;
		}

		public bool GetPastRowID(ref long id)
		{
			if (_connection == null)
				throw new ReplicationConnectNotInitializedException();
			using (IDbCommand command = _connection.CreateCommand())
			{
				if (InTransaction) command.Transaction = _transaction;
				command.CommandTimeout = GetCommandTimeout();
				command.CommandText = "SELECT @@Identity";
				object retVal = command.ExecuteScalar();

				if (retVal is System.DBNull)
					return false;
				
				try
				{
					id = Convert.ToInt64(retVal);
				}
				catch (Exception)
				{
					return false;
				}
			}
			return true;
		}

		public int GetCommandTimeout()
		{
			// The first call reads the setting inside the open transaction, if any; e.g. a stored
			// '30' caches 30, while a missing row or '-5' caches 0.
			if (_commandTimeout < 0)
			{
				try
				{
					string select = "SELECT sObjSetting.Value FROM sObjSetting #NOLOCKHINT# "
					                + "WHERE IDObjSetting='B53370CC-A2E3-4374-A93D-13ED07BAAC2C'";
					select = select.Replace("#NOLOCKHINT#", NoLockHint);
					using (SqlCommand cmd = new SqlCommand(select, _connection))
					{
						if (_transaction != null) cmd.Transaction = _transaction;
						object retVal = cmd.ExecuteScalar();
						// A missing row leaves the field at -1, which the following clamp turns
						// into 0.
						if (retVal != null)
						{
							string timeoutDef = (string) retVal;
							_commandTimeout = Convert.ToInt32(timeoutDef);
						}
						if (_commandTimeout < 0) _commandTimeout = 0;
					}
				}
				catch (SqlException sqlEx)
				{
					// For error numbers 4 and 233 with the connection closed, the connection is
					// reopened and the lookup retried once; other SqlExceptions fall through, the
					// still-negative field is returned, and the query runs again on the next call.
					if (sqlEx.Number == 4 || sqlEx.Number == 233)
					{
						// Could not open. Try it once more.
						if (_connection.State == ConnectionState.Closed
						    && _getCommandTimeoutRecursionCheck == 0)
						{
							// Protect against an infinite recursion.
							_getCommandTimeoutRecursionCheck++;
							_connection.Open();
							return GetCommandTimeout();
						}
					}
				}
				catch (Exception ex)
				{
					// Other failures, such as a setting that is not a string or not a number, are
					// wrapped in DWCoreException.
					DWCoreException wrappedEx = new DWCoreException(ex.Message, ex);
					throw wrappedEx;
				}
			}
			return _commandTimeout;
		}

		public void CreateExtendedProperty(Guid objectTypeId, string columnName, string dataTypeName,
		                                   string propertyName, string description)
		{
			// Calls sfCreateExtProp with null arguments replaced by empty strings; SQL errors are
			// rethrown as DWCoreDatabaseException and others as DWCoreException, and the command
			// is disposed either way; no timeout is set, so the provider default applies.
			string strDescription = string.Empty;
			if (description != null) strDescription = description;
			SqlCommand cmd = new SqlCommand("EXEC sfCreateExtProp @ObjectTypeId,@ColumnName,@DataTypeName,@PropertyName,@Description", _connection);
			cmd.Parameters.AddWithValue("@ObjectTypeId", objectTypeId.ToString());
			cmd.Parameters.AddWithValue("@ColumnName", columnName ?? string.Empty);
			cmd.Parameters.AddWithValue("@DataTypeName", dataTypeName ?? string.Empty);
			cmd.Parameters.AddWithValue("@PropertyName", propertyName ?? string.Empty);
			cmd.Parameters.AddWithValue("@Description", strDescription);
			if (_transaction != null) cmd.Transaction = _transaction;
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (SqlException sqlEx)
			{
				DWCoreDatabaseException wrappedEx = new DWCoreDatabaseException(sqlEx);
				throw wrappedEx;
			}
			catch (Exception ex)
			{
				DWCoreException wrappedEx = new DWCoreException(ex.Message, ex);
				throw wrappedEx;
			}
			finally
			{
				cmd.Dispose();
			}
		}


		public void DropExtendedProperty(Guid objectExtPropId)
		{
			// Runs sfDropExtProp with the id embedded in the command text, using the same error
			// wrapping and disposal as CreateExtendedProperty.
			SqlCommand cmd = new SqlCommand("sfDropExtProp '" + objectExtPropId.ToString() + "'", _connection);
			if (_transaction != null) cmd.Transaction = _transaction;
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (SqlException sqlEx)
			{
				DWCoreDatabaseException wrappedEx = new DWCoreDatabaseException(sqlEx);
				throw wrappedEx;
			}
			catch (Exception ex)
			{
				DWCoreException wrappedEx = new DWCoreException(ex.Message, ex);
				throw wrappedEx;
			}
			finally
			{
				cmd.Dispose();
			}
		}

		public void ProtocolAdministrationAction(string userName, string action, string module, string statusDesc)
		{
			// Inserts one sProtocol row by column position, so the VALUES order must match the
			// table's columns; the id is a new upper-case Guid, the date is local time as
			// 'yyyy-MM-dd HH:mm:ss' text, and a null or empty statusDesc is stored as NULL.
			object statusValue = DBNull.Value;
			if (!string.IsNullOrEmpty(statusDesc))
				statusValue = statusDesc;
			StringBuilder sqlCmd = new StringBuilder();
			sqlCmd.Append("INSERT INTO sProtocol VALUES(@Id,@Action,@Module,@UserName,@Date,@StatusDesc)");
			SqlCommand cmd = new SqlCommand(sqlCmd.ToString(), _connection);
			cmd.Parameters.AddWithValue("@Id", Guid.NewGuid().ToString().ToUpper());
			cmd.Parameters.AddWithValue("@Action", action ?? string.Empty);
			cmd.Parameters.AddWithValue("@Module", module ?? string.Empty);
			cmd.Parameters.AddWithValue("@UserName", userName ?? string.Empty);
			cmd.Parameters.AddWithValue("@Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			cmd.Parameters.AddWithValue("@StatusDesc", statusValue);
			if (_transaction != null) cmd.Transaction = _transaction;
			// Any failure of the insert is discarded, so callers are never interrupted by protocol
			// writes.
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch (SqlException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				cmd.Dispose();
			}
		}

		/// <summary>
		/// Starts a database transaction.
		/// </summary>
		public void BeginTransaction()
		{
			// Transactions do not nest: a call while one is open, or with no connection, does
			// nothing.
			if (_transaction != null) return;
			if (!IsValid) return;
			_transaction = _connection.BeginTransaction();
		}

		/// <summary>
		/// Commits the database transaction.
		/// </summary>
		public void CommitTransaction()
		{
			if (_transaction == null) return;
			if (!IsValid) return;
			_transaction.Commit();
			// Clearing the field lets BeginTransaction start a new transaction and stops later
			// commands from using the finished one.
			_transaction = null;
		}

		/// <summary>
		/// Rolls back a transaction from a pending state.
		/// </summary>
		public void RollbackTransaction()
		{
			if (_transaction == null) return;
			if (!IsValid) return;
			_transaction.Rollback();
			_transaction = null;
		}

		public bool InTransaction
		{
			// True only with both an open transaction and a connection; the command helpers check
			// this to decide whether to attach the transaction.
			get {return _transaction!=null && IsValid;}
		}


		#region IDisposable

		/// <summary>
		/// Releases all resources under the control of this instance.
		/// </summary>
		public void Dispose()
		{
			// The transaction is disposed before the connection closes; disposing an uncommitted
			// SqlTransaction rolls its work back.
			if (_transaction != null)
			{
				_transaction.Dispose();
				_transaction = null;
			}
			if (_connection != null)
			{
				_connection.Close();
				_connection.Dispose();
				_connection = null;
			}
		}

		#endregion

	}
}
