namespace ZalneZa.Common.Database
{
	using System;
	using System.Collections.Generic;
	using System.Data;

	public abstract class InsertCommand
	{
		private readonly IDatabaseAccessFactory _databaseAccessFactory;
		private readonly IDatabaseGlobals _databaseGlobals;

		protected InsertCommand(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
		{
			Parameters = new List<Tuple<ColumnName, Object>>();
			_databaseAccessFactory = databaseAccessFactory;
			_databaseGlobals = databaseGlobals;
		}

		public ColumnName TimestampColumn { get; set; }

		protected List<Tuple<ColumnName, Object>> Parameters { get; private set; }

		public void AddParameter(ColumnName column, Object value)
		{
			Parameters.Add(new Tuple<ColumnName, Object>(column, value));
		}

		public void Execute(string connectionString)
		{
			using (var command = _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text))
			{
				ExecuteInternal(command);
			}
		}

		/// <summary>
		/// Executes the current insert command using the supplied connector.
		/// </summary>
		/// <param name="connector"></param>
		public void Execute(DatabaseConnector connector)
		{
			using (var command = connector.CreateCommand(ConvertToString(), CommandType.Text))
			{
				ExecuteInternal(command);
			}
		}

		/// <summary>
		/// The returned command has no parameters bound, and the caller owns it and must dispose
		/// it.
		/// </summary>
		public DatabaseCommand ConvertToDbCommand(string connectionString)
		{
			return _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text);
		}

		/// <summary>
		/// Converts the current insert command to a database command having the supplied connector.
		/// </summary>
		/// <param name="connector"></param>
		public DatabaseCommand ConvertToDbCommand(DatabaseConnector connector)
		{
			return connector.CreateCommand(ConvertToString(), CommandType.Text);
		}

		protected virtual string ConvertToString()
		{
			return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", ConvertTableName(), ConvertColumns(), ConvertValues());
		}

		protected virtual string ConvertTableName()
		{
			// The table name comes from the first parameter only. With no parameters this indexer
			// throws, and columns of other tables are not checked.
			return Parameters[0].Item1.Table;
		}

		protected virtual string ConvertColumns()
		{
			var columns = string.Join(",", Parameters.ConvertAll(p => p.Item1.ToString()));
			if (TimestampColumn != null)
			{
				columns += ("," + TimestampColumn);
			}

			return columns;
		}

		protected virtual string ConvertValues()
		{
			// The "BI_" prefix must match the one used when binding in ExecuteInternal, or the
			// values will not bind to these marks.
			var values = string.Join(",", Parameters.ConvertAll(p => _databaseGlobals.AddParameterMark("BI_" + p.Item1.Column)));
			if (TimestampColumn != null)
			{
			    // The timestamp is a database-side expression rather than a bound parameter. It is
			    // appended last here and in ConvertColumns, which keeps columns and values
			    // aligned.
			    values += ("," + _databaseGlobals.TimestampCommand());
			}

			return values;
		}

		public override String ToString()
		{
			return ConvertToString();
		}

		private void ExecuteInternal(DatabaseCommand command)
		{
			foreach (var parameter in Parameters)
			{
				command.Parameters.AddWithValue("BI_" + parameter.Item1.Column, parameter.Item2);
			}

			command.ExecuteNonQuery();
		}
	}
}
