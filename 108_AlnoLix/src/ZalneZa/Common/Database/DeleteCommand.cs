using System.Text;

#pragma warning disable 1591

namespace ZalneZa.Common.Database
{
	/// <summary>
	/// Builds "DELETE FROM &lt;Table&gt;" plus an optional WHERE. With Where left null, every row
	/// in the table is deleted.
	/// </summary>
	public abstract class DeleteCommand
	{
		private readonly IDatabaseAccessFactory _databaseAccessFactory;
        
		public Query Where { get; set; }
        
		protected string Table { get; private set; }
        
		protected DeleteCommand(string tableName, IDatabaseAccessFactory databaseAccessFactory)
		{
			_databaseAccessFactory = databaseAccessFactory;
			Table = tableName;
		}
        
		/// <summary>
		/// Execute the 'DELETE' command against the provided connection string.
		/// </summary>
		/// <param name="connectionString">Connection string to use when executing the command.</param>
		public void Execute(string connectionString)
		{
			// The command is disposed once it has run.
			using (DatabaseCommand command = _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), System.Data.CommandType.Text))
			{
				ExecuteInternal(command);
			}
		}
        
		/// <summary>
		/// Execute the 'DELETE' command using the provided connector.
		/// </summary>
		/// <param name="connector">Connector to use when executing the command.</param>
		public void Execute(DatabaseConnector connector)
		{
			using (DatabaseCommand command = connector.CreateCommand(ConvertToString(), System.Data.CommandType.Text))
			{
				ExecuteInternal(command);
			}
		}

		/// <summary>
		/// The caller owns and must dispose the returned command. Parameters of Where are not
		/// exported into it here.
		/// </summary>
		public DatabaseCommand ConvertToDbCommand(string connectionString)
		{
			DatabaseCommand command = _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), System.Data.CommandType.Text);
			return command;
		}

		public DatabaseCommand ConvertToDbCommand(DatabaseConnector connector)
		{
			DatabaseCommand command = connector.CreateCommand(ConvertToString(), System.Data.CommandType.Text);
			return command;
		}
        
		/// <summary>
		/// Table is inserted verbatim. Table "ORDERS" gives "DELETE FROM ORDERS WHERE " followed by
		/// the translated Where.
		/// </summary>
		protected virtual string ConvertToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("DELETE FROM ");
			builder.Append(Table);
			if (Where != null)
			{
				builder.Append(" WHERE ");
				builder.Append(ConvertWhere());
			}

			return builder.ToString();
		}
        
		protected virtual string ConvertTableName()
		{
			return Table;
		}
        
		protected virtual string ConvertWhere()
		{
			return QueryTranslator.Translate(Where);
		}
        
		/// <summary>
		/// Returns the SQL text only; parameter values are not included.
		/// </summary>
		public override string ToString()
		{
			return ConvertToString();
		}
        
		protected abstract QueryTranslator QueryTranslator { get; }
        
		/// <summary>
		/// Parameters come from Where at execution time. Where must be the same object used to
		/// build the text, or the placeholders and parameters will not match.
		/// </summary>
		private void ExecuteInternal(DatabaseCommand command)
		{
			if (Where != null)
			{
				Where.ExportParametersInto(command.Parameters);
			}
            
			command.ExecuteNonQuery();
		}
	}
}
#pragma warning restore 1591
