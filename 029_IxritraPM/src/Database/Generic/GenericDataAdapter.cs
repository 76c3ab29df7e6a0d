/*
 * Wraps a SqlDataAdapter or an OracleDataAdapter behind IDbDataAdapter. The provider is chosen
 * either from a DatabaseType value or from the connection class of a GenericCommand. Each
 * interface member is passed on to that native adapter. The command setters unwrap a
 * GenericCommand to the native command it holds. The DataSet overloads of Fill, FillSchema and
 * Update log through TraceFormat.Verbose and then rethrow. The DataTable overloads, and FillSchema
 * with a table name, cast the adapter to its concrete class, which works because _databaseType and
 * _adapter are set together and never change afterwards.
 */
using System;
using System.Data;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// Create a data adapter that is not tied to a particular database.<para>
	/// Example:</para>
	/// <code> IDbDataAdapter adapter = new GenericDataAdapter(DatabaseType.SqlServer);</code>
	/// </summary>
	public class GenericDataAdapter : IDbDataAdapter
	{
		/// <summary>
		/// Decides which concrete adapter class the DataTable overloads cast _adapter to, so it
		/// must match the class CreateAdapter built.
		/// </summary>
		private DatabaseType _databaseType;
		IDbDataAdapter _adapter;

		// Create a data adapter for the database type requested.
		public GenericDataAdapter(DatabaseType databaseType)
		{
			// This assignment must come first, because CreateAdapter switches on _databaseType.
			_databaseType = databaseType;
			_adapter = CreateAdapter();
		}

		// Create a data adapter for the database type requested that has a command started
		public GenericDataAdapter(GenericCommand command)
		{
			if(command == null)
			{
				throw new ArgumentNullException("command");
			}
			if(command.Connection == null)
			{
				throw new ArgumentNullException("command", "The command must have a connection so the database type can be determined.");
			}
			// The flag, not the initial value, records whether the connection matched a supported
			// class. A connection of any other class throws instead of defaulting to SQL Server.
			DatabaseType commandsDbType = DatabaseType.SqlServer;
			bool commandsDbTypeHasBeenSet = false;
			if(command.Connection is System.Data.OracleClient.OracleConnection)
			{
				commandsDbType = DatabaseType.Oracle;
				commandsDbTypeHasBeenSet = true;
			}
			if(command.Connection is System.Data.SqlClient.SqlConnection)
			{
				commandsDbType = DatabaseType.SqlServer;
				commandsDbTypeHasBeenSet = true;
			}

			if(commandsDbTypeHasBeenSet == false)
			{
				throw new ArgumentNullException("command", "The connection on the command object must be a supported type such as SqlConnection or OracleConnection.");
			}
			_databaseType = commandsDbType;
 			// The cast in CreateAdapter(command) requires the wrapped native command to belong to
 			// the same provider as its connection.
 			_adapter = CreateAdapter(command);
		}

		#region IDbDataAdapter Members

		public MissingMappingAction MissingMappingAction
		{
			get { return _adapter.MissingMappingAction; }
			set { _adapter.MissingMappingAction = value; }
		}

		public MissingSchemaAction MissingSchemaAction
		{
			get { return _adapter.MissingSchemaAction; }
			set { _adapter.MissingSchemaAction = value; }
		}

		public ITableMappingCollection TableMappings
		{
			// The mappings live on the native adapter, so mappings added here apply to its fills.
			get	{ return _adapter.TableMappings; } // Automatically allocated.
		}

		#endregion

		#region IDataAdapter Members

		public IDbCommand DeleteCommand
		{
			// The getter returns the native command, not a GenericCommand that was assigned.
			get { return _adapter.DeleteCommand; }
			set
			{
				// The native adapter works with its own provider's command class, so a
				// GenericCommand is replaced by the command it wraps. Any other value, including
				// null, is passed through unchanged.
				if(value is GenericCommand)
				{
					GenericCommand command = (GenericCommand) value;
					value = command.NativeCommand;
				}
				_adapter.DeleteCommand = value;
			}
		}

		public IDbCommand InsertCommand
		{
			get { return _adapter.InsertCommand; }
			// Unwraps a GenericCommand the same way DeleteCommand does.
			set
			{
				if(value is GenericCommand)
				{
					GenericCommand command = (GenericCommand) value;
					value = command.NativeCommand;
				}
				_adapter.InsertCommand = value;
			}
		}

		public IDbCommand SelectCommand
		{
			get { return _adapter.SelectCommand; }
			// Unwraps a GenericCommand the same way DeleteCommand does. Fill uses this command.
			set
			{
				if(value is GenericCommand)
				{
					GenericCommand command = (GenericCommand) value;
					value = command.NativeCommand;
				}
				_adapter.SelectCommand = value;
			}
		}

		public IDbCommand UpdateCommand
		{
			get { return _adapter.UpdateCommand; }
			// Unwraps a GenericCommand the same way DeleteCommand does.
			set
			{
				if(value is GenericCommand)
				{
					GenericCommand command = (GenericCommand) value;
					value = command.NativeCommand;
				}
				_adapter.UpdateCommand = value;
			}
		}

		internal IDbDataAdapter NativeDataAdapter
		{
			get	{ return _adapter; }
		}

		public int Fill(DataSet dataSet)
		{
			if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet");
			}
			// On failure the four commands and the error message are logged. The bare throw then
			// rethrows the original exception with its stack trace.
			try
			{
				int result = _adapter.Fill(dataSet);
				return result;
			}
			catch(Exception exc)
			{
				TraceFormat.Verbose("Unable to fill a dataset.  The SQL select command was [" + _adapter.SelectCommand + "]. The SQL update command was [" + _adapter.UpdateCommand + "]. The SQL insert command was [" + _adapter.InsertCommand + "]. The SQL delete command was [" + _adapter.DeleteCommand + "].  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		public DataTable[] FillSchema(DataSet dataSet, SchemaType schema)
		{
			if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet");
			}
			try
			{
				// The schema argument chooses whether the adapter's table mappings are applied to
				// the created tables.
				DataTable[] result = _adapter.FillSchema(dataSet, schema);
				return result;
			}
			catch(Exception exc)
			{
				TraceFormat.Verbose("Unable to fill a dataset with schema.  The SQL select command was [" + _adapter.SelectCommand + "]. The SQL update command was [" + _adapter.UpdateCommand + "]. The SQL insert command was [" + _adapter.InsertCommand + "]. The SQL delete command was [" + _adapter.DeleteCommand + "].  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		/// <summary>
		/// Unlike the calls around it, this one is not wrapped in logging.
		/// </summary>
		public IDataParameter[] GetFillParameters()
		{
			IDataParameter[] parameters = _adapter.GetFillParameters();
			return parameters;
		}

		/// <summary>
		/// Update data that has changed in the database that was brought in with a fill.
		/// </summary>
		/// <param name="dataSet">The set of data to base the update on.</param>
		/// <returns></returns>
		public int Update(DataSet dataSet)
		{
			if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet");
			}
			try
			{
				// Writes the DataSet's added, changed and deleted rows through the matching
				// commands and returns the number of rows affected.
				int result = _adapter.Update(dataSet);
				return result;
			}
			catch(Exception exc)
			{
				TraceFormat.Verbose("Unable to fill a dataset with schema.  The SQL select command was [" + _adapter.SelectCommand + "]. The SQL update command was [" + _adapter.UpdateCommand + "]. The SQL insert command was [" + _adapter.InsertCommand + "]. The SQL delete command was [" + _adapter.DeleteCommand + "].  The reason it failed was [" + exc.Message + "]", "GenDatabase");
				throw;
			}
		}

		#endregion

		#region SqlDataAdapter Members

		/// <summary>
		/// Update a single DataTable.
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		public int Update(DataTable table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}
			int result = 0;
			// IDbDataAdapter offers only DataSet overloads, so the adapter is cast to the concrete
			// class that _databaseType names. These DataTable overloads do not log failures.
			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					System.Data.SqlClient.SqlDataAdapter sqlAdapter = (System.Data.SqlClient.SqlDataAdapter) _adapter;
					result = sqlAdapter.Update(table);
					break;
				case DatabaseType.Oracle:
					System.Data.OracleClient.OracleDataAdapter oracleAdapter = (System.Data.OracleClient.OracleDataAdapter) _adapter;
					result = oracleAdapter.Update(table);
					break;
				// The constructors have already thrown for any type this switch does not handle,
				// so this branch is reached only if the two switches disagree.
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return result;
		}

		/// <summary>
		/// Fill a single DataTable.
		/// </summary>
		/// <param name="table"></param>
		/// <returns></returns>
		public int Fill(DataTable table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}
			int result = 0;
			// Fills only the given table through SelectCommand and returns the number of rows
			// added or refreshed.
			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					System.Data.SqlClient.SqlDataAdapter sqlAdapter = (System.Data.SqlClient.SqlDataAdapter) _adapter;
					result = sqlAdapter.Fill(table);
					break;
				case DatabaseType.Oracle:
					System.Data.OracleClient.OracleDataAdapter oracleAdapter = (System.Data.OracleClient.OracleDataAdapter) _adapter;
					result = oracleAdapter.Fill(table);
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return result;
		}

		/// <summary>
		/// Fill a set of tables within a dataset.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="schema"></param>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public DataTable[] FillSchema(DataSet dataSet, SchemaType schema, string tableName)
		{
			if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet");
			}
			DataTable[] result = null;
			// The tableName argument names the table that is created or updated in dataSet.
			switch (_databaseType)
			{
				case DatabaseType.SqlServer:
					System.Data.SqlClient.SqlDataAdapter sqlAdapter = (System.Data.SqlClient.SqlDataAdapter) _adapter;
					result = sqlAdapter.FillSchema(dataSet, schema, tableName);
					break;
				case DatabaseType.Oracle:
					System.Data.OracleClient.OracleDataAdapter oracleAdapter = (System.Data.OracleClient.OracleDataAdapter) _adapter;
					result = oracleAdapter.FillSchema(dataSet, schema, tableName);
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return result;
		}
        #endregion

		// Create an adapter that we are going to use in our implementation.
		private IDbDataAdapter CreateAdapter()
		{
			// Builds an adapter with no commands; the callers set them later through the command
			// properties.
			IDbDataAdapter newAdapter;
			switch(_databaseType)
			{
				case DatabaseType.SqlServer:
					newAdapter = new System.Data.SqlClient.SqlDataAdapter();
					break;
                case DatabaseType.Oracle:
					newAdapter = new System.Data.OracleClient.OracleDataAdapter();
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return newAdapter;
		}

		// Create an adapter that we are going to use in our implementation.
		private IDbDataAdapter CreateAdapter(GenericCommand command)
		{
			// Passing the native command to the adapter's constructor makes it the adapter's
			// SelectCommand.
			IDbDataAdapter newAdapter;
			switch(_databaseType)
			{
				case DatabaseType.SqlServer:
					newAdapter = new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand) command.NativeCommand);
					break;
                
                case DatabaseType.Oracle:
                    newAdapter = new System.Data.OracleClient.OracleDataAdapter((System.Data.OracleClient.OracleCommand)command.NativeCommand);
					break;
				default:
					throw new InvalidEnumValueException("DatabaseType", _databaseType.ToString(), typeof(DatabaseType));
			}
			return newAdapter;
		}
	} 
}
