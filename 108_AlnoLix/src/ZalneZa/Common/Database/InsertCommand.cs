namespace ZalneZa.Common.Database.Commands
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using ZalneZa.Common.Database.Common;
	using ZalneZa.Common.Database.Connection;

	public abstract class InsertCommand : CommandBase, ICommandExecutor
	{
		protected InsertCommand(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
			: base(databaseAccessFactory, databaseGlobals)
		{
			Parameters = new List<Tuple<ColumnName, Object>>();
		}

		public ColumnName TimestampColumn { get; set; }

		protected List<Tuple<ColumnName, Object>> Parameters { get; private set; }

		public void AddParameter(ColumnName column, Object value)
		{
			Parameters.Add(new Tuple<ColumnName, Object>(column, value));
		}

		public void Execute(string connectionString)
		{
			ExecuteNonQuery(connectionString, null, CommandType.Text);
		}

		/// <summary>
		/// Executes the current insert command using the supplied connector.
		/// </summary>
		/// <param name="connector"></param>
		public void Execute(DatabaseConnector connector)
		{
			ExecuteNonQuery(connector, null, CommandType.Text);
		}

		/// <summary>
		/// The values are registered on the context as parameters; the columns are written
		/// without their table, which an INSERT column list does not take.
		/// </summary>
		protected override string GetQuery(ExecutionContext context)
		{
			using (new ExecutionContextForInsertOrUpdate(context))
			{
				return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", ConvertTableName(), ConvertColumns(context), ConvertValues(context));
			}
		}

		protected virtual string ConvertTableName()
		{
			// The table name comes from the first parameter only. With no parameters this indexer
			// throws, and columns of other tables are not checked.
			return Parameters[0].Item1.Table;
		}

		protected virtual string ConvertColumns(ExecutionContext context)
		{
			var columns = string.Join(",", Parameters.ConvertAll(p => context.FormatColumn(p.Item1)));
			if (TimestampColumn != null)
			{
				columns += ("," + context.FormatColumn(TimestampColumn));
			}

			return columns;
		}

		protected virtual string ConvertValues(ExecutionContext context)
		{
			// Each value becomes a "BI_"-prefixed parameter of the context, which marks it for the
			// provider.
			var values = string.Join(",", Parameters.ConvertAll(p => context.AddParameter(p.Item1, p.Item2)));
			if (TimestampColumn != null)
			{
			    // The timestamp is a database-side expression rather than a bound parameter. It is
			    // appended last here and in ConvertColumns, which keeps columns and values
			    // aligned.
			    values += ("," + DatabaseGlobals.TimestampCommand());
			}

			return values;
		}
	}
}
