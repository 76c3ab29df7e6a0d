/*
 * Wraps a GenericConnection and runs SQL text through it, returning single values, affected-row
 * counts, the first row, tables or data sets. Every query path builds a GenericCommand on the one
 * shared connection and gives it the instance command timeout. ExecuteNonQuery and ExecuteScalar
 * open a closed connection themselves and close it again afterwards, while the fill paths hand the
 * command to a GenericDataAdapter. Most read overloads end in the five-argument FillTable, which
 * holds the timeout and schema rules. Constructors never open the connection, so a caller who
 * wants it open across several calls or a transaction calls Open first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;

using Ixritra.PM;
using Ixritra.PM.Diagnostics;


namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// Description of the GenericDatabase class. 
	/// </summary>
	public class GenericDatabase
	{
		/// <summary>
		/// The single connection every command here is built on. It is shared by all methods and
		/// exposed unchanged through Connection and GenericConnection.
		/// </summary>
		private GenericConnection _databaseConnection;
		/// <summary>
		/// True by default, so every adapter created here asks for key and schema information
		/// unless a caller turns it off through UseAddWithKey.
		/// </summary>
		private bool _useAddWithKey = true;

		/// <summary>
		/// In seconds. It is copied onto each command and, through the CommandTimeout setter, onto
		/// the connection; the five-argument FillTable can override it per call with a value of
		/// zero or more.
		/// </summary>
		private int _commandTimeout_s = 30;	// 30 seconds is the default

		/// <summary>
		/// Initializes a new instance of the <see cref="GenericDatabase"/> class. 
		/// </summary>
		/// <param name="databaseType">An enumerated type representing the type of database to be accessed.</param>
		/// <param name="userId">A string representing the user name for database access.</param>
		/// <param name="password">A string representing the password for database access.</param>
		/// <param name="securityType">An enumerated type representing the level of security imposed by the database.</param>
		/// <param name="serverName">A string representing the name of the database server to connect to.</param>
		/// <param name="databaseName">A string for the database name.</param>
		/// <remarks>This constructor does not open the database connection.  This must
		/// be accomplished by calling the Open method.</remarks>
		public GenericDatabase(
			DatabaseType databaseType,
			string userId,
			string password,
			SecurityType securityType,
			string serverName,
			string databaseName)
		{
			_databaseConnection = 
				new GenericConnection(
				databaseType, 
				userId, 
				password, 
				securityType, 
				serverName,
				databaseName);
		}
		
		/// <summary>
		/// Stores the given connection object itself, so it is shared with the caller and keeps
		/// whatever state, open or closed, it already has.
		/// </summary>
		public GenericDatabase(GenericConnection connection)
		{
			_databaseConnection = connection;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GenericDatabase"/> class. 
		/// </summary>
		/// <param name="connectionString">A string that specifies a valid database connection.</param>
		/// <remarks>This constructor does not open the database connection.  This must
		/// be accomplished by calling the Open method.</remarks>
		public GenericDatabase(string connectionString)
		{
			_databaseConnection = 
				new GenericConnection(connectionString);
		}

		/// <summary>
		/// A read only property which returns the name of connected database.
		/// </summary>
		public string DatabaseName
		{
			get { return this._databaseConnection.DatabaseName; }
		}

		/// <summary>
		/// The type of database associated with this connection.
		/// </summary>
		public DatabaseType DatabaseType
		{
			get { return this._databaseConnection.DatabaseType; }
		}

		/// <summary>
		/// The underlying database connection object.
		/// </summary>
		public IDbConnection Connection
		{
			get	{ return this._databaseConnection.NativeConnection;	}
		}

		/// <summary>
		/// The underlying database connection object.
		/// </summary>
		public GenericConnection GenericConnection
		{
			get	{ return this._databaseConnection;	}
		}


		/// <summary>
		/// A read only property which returns the database qualifier that must be prefixed onto the database
		/// table name - e.g. "[DatabaseName].[OwnerName]".
		/// </summary>
		public string FullyQualifiedSchema
		{
			get
			{
				string fullyQualifiedSchema = String.Empty;

				switch (this.DatabaseType)
				{
					case DatabaseType.SqlServer:
						fullyQualifiedSchema = this._databaseConnection.Database + "." + this._databaseConnection.Database;
						break;
					case DatabaseType.Oracle:
						// for Oracle, the database will have the same name as the database
						// since no database qualifiers need to be prefixed onto to the table name (like SQL Server),
						// fully qualified schema is exactly the same as the owner schema
						fullyQualifiedSchema = this._databaseConnection.Database;
						break;
					default:
						throw new InvalidEnumValueException("DatabaseType", this.DatabaseType.ToString(), typeof(DatabaseType));
				}
				
				return fullyQualifiedSchema;
			}
		}

		/// <summary>
		/// A read only property which returns the database owner qualifier that must be prefixed onto the database
		/// table name - e.g. "[DatabaseName].[OwnerName]".
		/// </summary>
		public string FullyQualifiedOwnerSchema
		{
			get
			{
				string fullyQualifiedOwnerSchema = String.Empty;

				// Only SqlServer and Oracle are handled; any other value throws
				// InvalidEnumValueException rather than returning an empty qualifier, so a new
				// database type needs a case here.
				switch (this.DatabaseType)
				{
					case DatabaseType.SqlServer:
						// The SQL Server owner is fixed to dbo: a database named Sales gives
						// "Sales.dbo".
						fullyQualifiedOwnerSchema = this._databaseConnection.Database + ".dbo";
						break;
					case DatabaseType.Oracle:
						// for Oracle, the database will have the same name as the database owner 
						// since no database qualifiers need to be prefixed onto to the table name (like SQL Server),
						// fully qualified schema is exactly the same as the owner schema
						fullyQualifiedOwnerSchema = this._databaseConnection.Database;
						break;
					default:
						throw new InvalidEnumValueException("DatabaseType", this.DatabaseType.ToString(), typeof(DatabaseType));
				}
				
				return fullyQualifiedOwnerSchema;
			}
		}

		/// <summary>
		/// Sets or returns whether to set schema information on the
		/// MissingSchemaAction property of the data adapters.
		/// </summary>
		/// <remarks>
		/// Resolves a bug taken from MSDN.
		/// </remarks>
		public bool UseAddWithKey
		{
			get
			{
				return (this._useAddWithKey);
			}
			set
			{
				// Affects only adapters created after the change, because FillTable and
				// FillDataSet read the flag each time they build an adapter.
				this._useAddWithKey = value;
			}
		}

		public int CommandTimeout
		{
			get
			{
				return (this._commandTimeout_s);
			}
			set
			{
				// Commands built later still receive this field value directly, in addition to the
				// connection receiving it below.
				this._commandTimeout_s = value;

				// The connection is null only if a null GenericConnection was passed to the
				// constructor; the field is updated either way.
				if (this._databaseConnection != null)
				{
					this._databaseConnection.CommandTimeout = this._commandTimeout_s;
				}
			}
		}
    
		/// <summary>
		/// This method has been deprecated.  Please use Open instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OpenDatabase()
		{
			this.Open();
		}

		/// <summary>
		/// Open a connection to a database based upon this object's properties.
		/// </summary>
		public void Open()
		{
			// Opening here keeps the connection open across ExecuteNonQuery and ExecuteScalar
			// calls, which close only connections they opened themselves.
			this._databaseConnection.Open();
		}


		/// <summary>
		/// This method has been deprecated.  Please use Close instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CloseDatabase()
		{
			this.Close();
		}

		/// <summary>
		/// Closes the database connection.
		/// </summary>
		public void Close()
		{
			this._databaseConnection.Close();
		}

		///	<summary>
		///		Gets a row from database.
		///	</summary>
		///	<param name="query">
		///		A valid SQL query corresponding to a database row.
		///	</param>
		///	<returns>
		///		A <see cref="DataRow"/> containing a row from the database.  Returns null if no row is found.
		///	</returns>
		public DataRow GetRow(string query)
		{
			// Passes no transaction; the same validation and first-row rule apply as in the
			// two-argument overload.
			DataRow row = this.GetRow(query, null);

			return row;
		}
		
		///	<summary>
		///		Gets a row from database.
		///	</summary>
		///	<param name="query">
		///		A valid SQL query corresponding to a database row.
		///	</param>
		///	<param name="transaction">
		///		A valid transaction for running the specified query against.
		///	</param>
		///	<returns>
		///		A <see cref="DataRow"/> containing a row from the database.  Returns null if no row is found.
		///	</returns>
		public DataRow GetRow(string query, IDbTransaction transaction)
		{
			// A null query raises ArgumentNullException and an empty one ArgumentException;
			// FillTable repeats these checks.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else if (query.Length == 0)
			{
				throw new ArgumentException("The query must be specified.", "query");
			}
			
			// A fresh table for each call, so rows from earlier calls never appear in the result.
			DataTable table = new DataTable();

			this.FillTable(table, query, transaction);

			DataRow row = null;

			// Only the first row is returned and any further rows are discarded; when the query
			// yields no rows the result is null rather than an exception.
			if (table.Rows.Count > 0)
			{
				row = table.Rows[0];
			}

			return row;
		}

		public int ExecuteNonQuery(string query)
		{
			return this.ExecuteNonQuery(query, null);
		}

		public int ExecuteNonQuery(string query, IDbTransaction transaction)
		{
			// Null and empty queries both raise ArgumentNullException here, whereas the GetRow and
			// GetTable paths use ArgumentException for an empty query.
			if (String.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query", "The query must be specified.");
			}

			GenericCommand command = new GenericCommand(query, this._databaseConnection);
			// Always the instance timeout; this path has no per-call override.
			command.CommandTimeout = this._commandTimeout_s;
			// A null transaction runs the command outside any transaction.
			command.Transaction = transaction;

			bool reopenConnection = false;
			int result = 0;
			
			try
			{
				// Only a Closed connection is opened here; a connection in any other state, such
				// as one opened through Open for a transaction, is left as the caller set it.
				if (this._databaseConnection.State == ConnectionState.Closed)
				{
					reopenConnection = true;

				    this._databaseConnection.Open();
				}

				result = command.ExecuteNonQuery();
			}
			finally
			{
				// Closes only what this call opened, and does so even when the command throws, so
				// a connection the caller opened stays open.
				if (reopenConnection)
				{
					this._databaseConnection.Close();
				}
			}
			return result;
		}

		public object ExecuteScalar(string query)
		{
			return this.ExecuteScalar(query, null);
		}

		public object ExecuteScalar(string query, IDbTransaction transaction)
		{
			if (String.IsNullOrEmpty(query))
			{
				throw new ArgumentNullException("query", "The query must be specified.");
			}

			GenericCommand command = new GenericCommand(query, this._databaseConnection);
			command.CommandTimeout = _commandTimeout_s;
			command.Transaction = transaction;

			bool reopenConnection = false;
			object result = 0;
			
			try
			{
				// Same rule as ExecuteNonQuery: open only if closed, and close afterwards only
				// what was opened here.
				if (this._databaseConnection.State == ConnectionState.Closed)
				{
					reopenConnection = true;

				    this._databaseConnection.Open();
				}

				result = command.ExecuteScalar();
			}
			finally
			{
				if (reopenConnection)
				{
					this._databaseConnection.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// This method has been deprecated.  Please use ExecuteScalar instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object GetScalerValue(string query)
		{
			return this.ExecuteScalar(query);
		}
		
		///	<summary>
		///		Gets a table from the database.
		///	</summary>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		///	<returns>
		///		A <see cref="DataTable"/> containing a subset of the database.
		///	</returns>
		public DataTable GetTable(string query)
		{
			// -1 means no override, so the instance CommandTimeout applies.
			DataTable table = this.GetTable(query, -1);
			
			return table;
		}

		/// <summary>
		/// Runs without a transaction but with a per-call timeout in seconds; a negative value
		/// falls back to the instance timeout.
		/// </summary>
		public DataTable GetTable(string query, int commandTimeout)
		{
			DataTable table = this.GetTable(query, null, commandTimeout);

			return table;
		}

		///	<summary>
		///		Gets a table from the database.
		///	</summary>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		///	<returns>
		///		A <see cref="DataTable"/> containing a subset of the database.
		///	</returns>
		public DataTable GetTable(string query, IDbTransaction transaction)
		{
			// FillTable writes its new adapter into this local, which is then dropped; callers who
			// need the adapter use a ref overload.
			GenericDataAdapter dataAdapter = null;
			DataTable table = this.GetTable(query, transaction, ref dataAdapter, -1);
			
			return table;
		}

		public DataTable GetTable(string query, IDbTransaction transaction, int commandTimeout)
		{
			GenericDataAdapter dataAdapter = null;
			DataTable table = this.GetTable(query, transaction, ref dataAdapter, commandTimeout);

			return table;
		}

		///	<summary>
		///		Gets a table from the database.
		///	</summary>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		///	<returns>
		///		A <see cref="DataTable"/> containing a subset of the database.
		///	</returns>
		public DataTable GetTable(string query, IDbTransaction transaction, ref GenericDataAdapter adapter)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else if (query.Length == 0)
			{
				throw new ArgumentException("The query must be specified.", "query");
			}
			
			DataTable table = new DataTable();

			// Passing -1 disables the override, so this overload always uses the instance timeout.
			this.FillTable(table, query, transaction, ref adapter, -1);
			
			return table;
		}

		public DataTable GetTable(string query, IDbTransaction transaction, ref GenericDataAdapter adapter, int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else if (query.Length == 0)
			{
				throw new ArgumentException("The query must be specified.", "query");
			}
			
			DataTable table = new DataTable();

			this.FillTable(table, query, transaction, ref adapter, commandTimeout);
			
			return table;
		}
		
		///	<summary>
		///		Gets a data set from the database.
		///	</summary>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		///	<returns>
		///		A <see cref="DataSet"/> containing a subset of the database.
		///	</returns>
		public DataSet GetDataSet(
			string query)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else if (query.Length == 0)
			{
				throw new ArgumentException("The query must be specified.", "query");
			}
				
			// A new data set is built on every call, and this path offers no way to pass a
			// transaction.
			DataSet dataSet = new DataSet();

			this.FillDataSet(dataSet, query);
			
			return dataSet;
		}

		///	<summary>
		///		Fills a table from the database.
		///	</summary>
		///	<param name="table">
		///		A <see cref="DataTable"/> to receive a subset of the database.
		///	</param>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		public void FillTable(DataTable table, string query)
		{
			this.FillTable(table, query, null);
		}

		///	<summary>
		///		Fills a table from the database.
		///	</summary>
		///	<param name="table">
		///		A <see cref="DataTable"/> to receive a subset of the database.
		///	</param>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		public void FillTable(DataTable table, string query, IDbTransaction transaction)
		{
			GenericDataAdapter dataAdapter = null;
			this.FillTable(table, query, transaction, ref dataAdapter, -1);
		}

		/// <summary>
		/// The shared end point of the GetRow, GetTable and FillTable overloads. The query is
		/// checked before the table, so a null table together with an empty query reports the
		/// query. Whatever adapter the caller passes in is always replaced with a new one.
		/// </summary>
		public void FillTable(
			DataTable table,
			string query, 
			IDbTransaction transaction,
			ref GenericDataAdapter adapter, 
			int commandTimeout)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else if (query.Length == 0)
			{
				throw new ArgumentException("The query must be specified.", "query");
			}
			else if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			GenericCommand command = null;
			
			try
			{
				command = new GenericCommand(query, this._databaseConnection);
				command.Transaction = transaction;
				// The instance timeout is set first and replaced when commandTimeout is zero or
				// more: with CommandTimeout at 30, passing 120 gives 120, -1 keeps 30, and 0 sets
				// 0.
				command.CommandTimeout = this._commandTimeout_s;

				if (commandTimeout >= 0)
				{
					command.CommandTimeout = commandTimeout;
				}
				
				// Assigned through ref before Fill runs, so the caller receives the adapter even
				// if Fill throws.
				adapter = new GenericDataAdapter(command);

				if (this._useAddWithKey)
				{
					// AddWithKey makes Fill add missing columns to the table together with their
					// primary key information.
					adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				}
				
				adapter.Fill(table);
			}
			finally
			{
				// The command is disposed on every path, whether Fill returns or throws.
				if (command != null)
				{
					command.Dispose();
					command = null;
				}
			}			
		}
		///	<summary>
		///		Fills a data set from the database.
		///	</summary>
		///	<param name="dataSet">
		///		A <see cref="DataSet"/> to receive a subset of the database.
		///	</param>
		///	<param name="query">
		///		A valid SQL query corresponding to a database table.
		///	</param>
		public void FillDataSet(DataSet dataSet, string query)
		{
			// Same validation order as FillTable: the query first, then dataSet.
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			else if (query.Length == 0)
			{
				throw new ArgumentException("The query must be specified.", "query");
			}
			else if (dataSet == null)
			{
				throw new ArgumentNullException("dataSet");
			}

			GenericCommand command = null;
			GenericDataAdapter adapter = null;
			
			try
			{
				command = new GenericCommand(query, this._databaseConnection);

				// Only the instance timeout applies here, and no transaction is set on the
				// command.
				command.CommandTimeout = this._commandTimeout_s;
				
				adapter = new GenericDataAdapter(command);

				if (this._useAddWithKey)
				{
					adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				}
				
				adapter.Fill(dataSet);
			}
			finally
			{
				if (command != null)
				{
					command.Dispose();
					command = null;
				}
			}			
		}
	}	
}
