using System;
using System.Data;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// Create a command object that is not tied to a particular database.<para>
	/// Example:</para>
	/// <code> IDbCommand command = new GenericCommand(DatabaseType.SqlServer);</code>
	/// </summary>
	public class GenericCommand : IDbCommand
	{
		private bool disposed;
		private DatabaseType _databaseType;
		/// <summary>
		/// The provider command every member relays to. Each constructor creates it and Dispose
		/// sets it to null, so any member used after Dispose throws NullReferenceException.
		/// </summary>
		IDbCommand _command;

		// Create a command object for the database type requested.
		public GenericCommand(DatabaseType databaseType)
		{
			_databaseType = databaseType;
			_command = CreateCommand();
		}


		public GenericCommand(string commandText, DatabaseType databaseType)
		{
			_databaseType = databaseType;
			_command = CreateCommand();
			_command.CommandText = commandText;
		}

		public GenericCommand(string commandText, GenericConnection connection)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection", "The connection must be specified so the database type can be determined.");
			}

			_databaseType = connection.DatabaseType;
			_command = CreateCommand();
			_command.CommandText = commandText;
			// The native connection is assigned, not the wrapper, because a provider command only
			// accepts its own provider's connection type.
			_command.Connection = connection.NativeConnection;
		}


		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Only the first call disposes the native command; later calls do nothing.
			if(!disposed)
			{
				if(disposing && _command != null)
				{
					_command.Dispose();
					_command = null;
				}
			}
			disposed = true;
		}

		#endregion

		#region IDbCommand members

        // Property relay to our internal command.
		public string CommandText
		{
			get { return _command.CommandText; }
			set { _command.CommandText = value; }
		}

		// Property relay to our internal command.
		public int CommandTimeout
		{
			get { return _command.CommandTimeout; }
			set { _command.CommandTimeout = value; }
		}

		// Property relay to our internal command.
		public System.Data.CommandType CommandType
		{
			get { return _command.CommandType; }
			set { _command.CommandType = value; }
		}

		// Property relay to our internal command.
		public IDbConnection Connection
		{
			get { return _command.Connection; }
			set { _command.Connection = value; }
		}

		// Property relay to our internal command.
		public IDataParameterCollection Parameters
		{
			get	{ return _command.Parameters;} // Automatically allocated.
		}

		// Property relay to our internal command.
		public IDbTransaction Transaction
		{
			get { return _command.Transaction; }
			set { _command.Transaction = value; }
		}

		// Property relay to our internal command.
		public UpdateRowSource UpdatedRowSource
		{
			get { return _command.UpdatedRowSource; }
			set { _command.UpdatedRowSource = value; }
		}

		#endregion

		/// <summary>
		/// Lets GenericDataAdapter hand the provider command to a provider adapter, which will not
		/// take this wrapper.
		/// </summary>
		internal IDbCommand NativeCommand
		{
			get { return _command; }
		}


		#region IDbCommand Members

		// Method relay to our internal command.
		public void Cancel()
		{
			_command.Cancel();
		}

		// Method relay to our internal command.
		public IDbDataParameter CreateParameter()
		{
			IDbDataParameter param = _command.CreateParameter();
			return param;
		}

		// Method relay to our internal command.
		public int ExecuteNonQuery()
		{
			try
			{
				int result = _command.ExecuteNonQuery();
				return result;
			}
			catch(Exception exc)
			{
                // Only the command text and the message are traced, not parameter values. throw;
                // rethrows the original exception with its stack trace unchanged.
                TraceFormat.Verbose("The following SQL failed to execute.  SQL=[" + this._command.CommandText + "]  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		// Method relay to our internal command.
		public System.Data.IDataReader ExecuteReader()
		{
			try
			{
				// The caller owns the returned reader and must close it; this wrapper keeps no
				// reference to it.
				IDataReader reader = _command.ExecuteReader();
				return reader;
			}
			catch(Exception exc)
			{
                TraceFormat.Verbose("The following SQL failed to execute.  SQL=[" + this._command.CommandText + "]  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		// Method relay to our internal command.
		public System.Data.IDataReader ExecuteReader(System.Data.CommandBehavior behavior)
		{
			try
			{
				IDataReader reader = _command.ExecuteReader(behavior);
				return reader;
			}
			catch(Exception exc)
			{
                TraceFormat.Verbose("The following SQL failed to execute.  SQL=[" + this._command.CommandText + "]  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		// Method relay to our internal command.
		public object ExecuteScalar()
		{
			try
			{
				object result = _command.ExecuteScalar();
				return result;
			}
			catch(Exception exc)
			{
                TraceFormat.Verbose("The following SQL failed to execute.  SQL=[" + this._command.CommandText + "]  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		// Method relay to our internal command.
		public void Prepare()
		{
			_command.Prepare();
		}

		#endregion

		#region CreateParameter Members
		// Make parameter creation easier to code.
		public IDbDataParameter CreateParameter(string name, object value)
		{
			// Parameters are made by the native command, so their type matches what the native
			// Parameters collection accepts.
			IDbDataParameter newParam = _command.CreateParameter();
			newParam.ParameterName = name;
			newParam.Value = value;
			return newParam;
		}

		// Make parameter creation easier to code.
		public IDbDataParameter CreateParameter(string name, DbType type)
		{
			IDbDataParameter newParam = _command.CreateParameter();
			newParam.ParameterName = name;
			newParam.DbType = type;
			return newParam;
		}

		// Make parameter creation easier to code.
		public IDbDataParameter CreateParameter(string name, DbType type, int size)
		{
			IDbDataParameter newParam = _command.CreateParameter();
			newParam.ParameterName = name;
			newParam.DbType = type;
			newParam.Size = size;
			return newParam;
		}

		// Make parameter creation easier to code.
		public IDbDataParameter CreateParameter(string name, DbType type, int size, string sourceColumnName)
		{
			IDbDataParameter newParam = _command.CreateParameter();
			newParam.ParameterName = name;
			newParam.DbType = type;
			newParam.Size = size;
			newParam.SourceColumn = sourceColumnName;
			return newParam;
		}

		/// <summary>
		/// Make parameter creation easier to code. Value is the current value associated with this parameter,
		/// AKA "Original".
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value"></param>
		public void AddParameter(string name, object value)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}
			if(value == null)
			{
				// Providers treat a parameter whose Value is null as not supplied, so null becomes
				// DBNull to send SQL NULL instead.
				value = System.DBNull.Value;
			}
			IDbDataParameter newParam = CreateParameter(name, value);
			this.Parameters.Add(newParam);
		}

		/// <summary>
		/// Make parameter creation easier to code. Value is the current value associated with this parameter.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="value"></param>
		public void AddParameter(string name, DbType type, object value)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}
			if(value == null)
			{
				value = System.DBNull.Value;
			}
			IDbDataParameter newParam = CreateParameter(name, type);
			newParam.Value = value;
			this.Parameters.Add(newParam);
		}

		/// <summary>
		/// Make parameter creation easier to code. The value is taken from the source column.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="type"></param>
		/// <param name="sourceColumn"></param>
		public void AddParameterWithSourceColumn(string name, DbType type, string sourceColumn)
		{
			if(name == null)
			{
				throw new ArgumentNullException("name");
			}
			if(sourceColumn == null)
			{
				throw new ArgumentNullException("sourceCouumn");
			}
			IDbDataParameter newParam = CreateParameter(name, type);
			newParam.SourceColumn = sourceColumn;
			this.Parameters.Add(newParam);
		}
		#endregion

		// Create a command that we are going to use in our implementation.
		private IDbCommand CreateCommand()
		{
			IDbCommand newCommand;
			switch(_databaseType)
			{
				case DatabaseType.SqlServer:
					newCommand = new System.Data.SqlClient.SqlCommand();
					break;
                case DatabaseType.Oracle:
      			    newCommand = new System.Data.OracleClient.OracleCommand();
					break;
				default:
					// Any DatabaseType other than SqlServer or Oracle throws here, so construction
					// fails before any member can be used.
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return newCommand;
		}

	} 
}
