/*
 * Provides provider-independent administration of one database: running scripts and ad hoc SQL,
 * listing and checking tables, reading and checking the server version, and testing the
 * connection. Every operation goes through a DatabaseConnector from the subclass's CreateConnector
 * overloads. That connector is built either over a caller-supplied DbConnection with an optional
 * transaction, or over a connection string. Subclasses also supply the query texts, statement
 * splitting, the version string and pool clearing. DisableConnectionRecovery decides the
 * handleExceptions flag passed when connectors are created.
 */
namespace ZalneZa.Common.Database.Common
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Commands;
	using Connection;
	using Exceptions;
	using ZalneZa.Common.Extenders;

	public abstract class DatabaseManagerBase : IDatabaseManager
	{
		protected const int LongOperationTimeout = 0;

		public abstract ProviderType ProviderType { get; }

		private readonly DbConnection _connection;
		private readonly DbTransaction _transaction;
		private readonly string _connectionString;
		private readonly IConnectionStringBuilder _connectionStringBuilder;

		protected DatabaseManagerBase(DbConnection connection, DbTransaction transaction = null)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("connection", connection);

			_connection = connection;
			_transaction = transaction;

			// ProviderType is abstract and is read here, in the base constructor, so a subclass
			// override must not depend on fields its own constructor sets.
			_connectionStringBuilder = ProviderType.ToBuilder(connection.ConnectionString);
		}

		protected DatabaseManagerBase(string connectionString)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);
			_connectionString = connectionString;
			_connectionStringBuilder = ProviderType.ToBuilder(_connectionString);
		}

		protected abstract string GetVersionString();

		public bool ClearAllPools()
		{
			try
			{
				DoClearAllPools();
				return true;
			}
			catch (Exception e)
			{
				// Failures are written to the console and reported as false instead of being
				// thrown.
				Console.WriteLine("Failed to clear pools for {0}. Error: {1}", ProviderType, e);
			}
			return false;
		}

		IConnectionStringBuilder IDatabaseManager.ConnectionString
		{
			get
			{
				return _connectionStringBuilder;
			}
		}

		public Version Version
		{
			get
			{
				string str;
				// Recovery is switched off while the version string is read and restored
				// afterwards, even when reading throws.
				var wasDisabled = DisableConnectionRecovery;
				try
				{
					DisableConnectionRecovery = true;
					str = GetVersionString();
				}
				finally
				{
					DisableConnectionRecovery = wasDisabled;
				}

				if (!string.IsNullOrEmpty(str))
				{
					// Keeps the first number with two to four dotted parts, so "Server 12.0.2000.8
					// RTM" gives 12.0.2000.8; text with no such number yields 0.0.0.0.
					str = Regex.Match(str, @"\d+(\.\d+){1,3}").Value;
				}
				if (string.IsNullOrEmpty(str))
					return new Version(0, 0, 0, 0);

				return new Version(str);
			}
		}

		public bool IsSupported
		{
			get
			{
				// Version queries the server on each read, so VerifyIsSupported reads it again
				// when building its exception.
				return Version >= CommonDatabase.GetMinimumSupportedServerVersion(ProviderType);
			}
		}

		public void VerifyIsSupported()
		{
			if (!IsSupported)
			{
				throw new UnsupportedServerVersionException(GetType(), Version, ProviderType);
			}
		}

		protected abstract IDatabaseAccessFactory DatabaseAccessFactory { get; }

		protected abstract IEnumerable<string> PrepareStatements(string sql);

		/// <summary>
		/// Null when the manager was built from a DbConnection.
		/// </summary>
		protected string ConnectionString
		{
			get
			{
				return _connectionString;
			}
		}

		public void ExecuteScript(string script) { ExecuteScript(script, false); }

		public void ExecuteScript(string script, bool inTransaction)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNullOrWhiteSpace("script", script);

			using (var connector = CreateConnector())
			{
				// The script is split before any transaction starts, and each statement runs as
				// its own command.
				var statements = PrepareStatements(script);
				if (inTransaction)
				{
					connector.BeginTransaction();
				}

				foreach (var sql in statements)
				{
					try
					{
						using (var command = connector.CreateCommand(sql, CommandType.Text))
						{
							command.Timeout = LongOperationTimeout;
							command.ExecuteNonQuery();
						}
					}
					catch (Exception)
					{
						// On the first failing statement the transaction, if one was started, is
						// rolled back and the error rethrown; without a transaction, statements
						// that already ran stay applied.
						if (inTransaction)
						{
							connector.RollbackTransaction();
						}
						throw;
					}
				}

				if (inTransaction)
				{
					connector.CommitTransaction();
				}
			}
		}

		protected abstract string GetTablesQueryFormat { get; }

		protected abstract string HasTablesQueryFormat { get; }

		protected abstract string CheckDatabaseIsEmptyQueryFormat { get; }

		public DataTable ExecuteQuery(string query)
		{
			var table = RetrieveTable(query);
			return table;
		}

		public object ExecuteScalar(string query)
		{
			using (var connector = CreateConnector())
			{
				using (var command = connector.CreateCommand(query, CommandType.Text))
				{
					return command.ExecuteScalar();
				}
			}
		}

		public void ExecuteNonQuery(string sql)
		{
			using (var connector = CreateConnector())
			{
				using (var command = connector.CreateCommand(sql, CommandType.Text))
				{
					command.Timeout = LongOperationTimeout;
					command.ExecuteNonQuery();
				}
			}
		}

		public IEnumerable<string> GetTables()
		{
			using (var tablesTable = RetrieveTable(GetTablesQueryFormat))
			{
				var tables = tablesTable.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
				return tables;
			}
		}

		public bool HasTables(IEnumerable<string> tables)
		{
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("tables", tables);
			var tableList = tables.ToList();
			if (tableList.Count == 0)
			{
				throw new ArgumentException("No tables specified.");
			}

			// Names are upper-cased and their single quotes doubled before being put into the
			// subclass's query format.
			var sql = string.Format(HasTablesQueryFormat, tableList.Select(t => t.ToUpperInvariant().Replace("'", "''")).ToDecoratedList("'", "'", ","));
			using (var tablesTable = RetrieveTable(sql))
			{
				var returnedTables = tablesTable.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();

				// Compares counts of distinct names, so requesting A, A and B needs only A and B
				// to be returned.
				return returnedTables.Distinct().Count() == tableList.Distinct().Count();
			}
		}

		protected bool TryReadSingleValue(DataRow row, out string value)
		{
			bool res = false;
			value = null;
			if (row.ItemArray.Length > 0)
			{
				var obj = row.ItemArray[0];
				// Only a string in the first cell counts; DBNull or other types give false with
				// value null.
				if (obj != null && obj is string)
				{
					value = Convert.ToString(obj);
					res = true;
				}
			}
			return res;
		}

		public void VerifyDatabaseInfo(Version requiredVersion, ApplicationDescriptor application)
		{
			// Uses the stored connection string, or the connection's own string when built from a
			// DbConnection.
			DatabaseAccessFactory.VerifyDatabaseInfo(_connectionString ?? _connection.ConnectionString, requiredVersion, application);
		}

		public virtual bool TryConnection(bool throwException)
		{
			try
			{
				// Passes false for handleExceptions whatever DisableConnectionRecovery says;
				// creating and disposing the connector is the whole test.
				using (CreateConnector(false))
					return true;
			}
			catch (Exception)
			{
				if (throwException)
					throw;
				return false;
			}
		}

		public bool DisableConnectionRecovery { get; set; }

		public bool CheckDatabaseIsEmpty()
		{
			var result = ExecuteScalar(CheckDatabaseIsEmptyQueryFormat);
			// The subclass query must return a single count; zero means empty.
			var count = Convert.ToInt64(result);
			return count == 0;
		}

		protected DatabaseConnector CreateConnector()
		{
			return CreateConnector(!DisableConnectionRecovery);
		}

		protected DatabaseConnector CreateConnector(bool handleExceptions)
		{
			if (_connection != null)
			{
				// An open connection is reused with the stored transaction. A closed one only
				// lends its connection string, and that connector always has exception handling
				// off.
				if (_connection.State == ConnectionState.Open)
				{
					return CreateConnector(_connection, _transaction, handleExceptions);
				}
				return CreateConnector(_connection.ConnectionString, false);
			}

			return CreateConnector(_connectionString, handleExceptions);
		}

		protected abstract DatabaseConnector CreateConnector(DbConnection connection, DbTransaction transaction, bool handleExceptions);
		protected abstract DatabaseConnector CreateConnector(string connectionString, bool handleExceptions);

		protected DataTable RetrieveTable(string sql)
		{
			using (var connector = CreateConnector())
			{
				using (var command = connector.CreateCommand(sql, CommandType.Text))
				{
					return command.RetrieveTable(false);
				}
			}
		}

		protected abstract void DoClearAllPools();
	}
}
