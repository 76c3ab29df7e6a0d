using System.Text;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

#pragma warning disable 1591

namespace ZalneZa.Common.Database.Commands
{
	/// <summary>
	/// Builds "DELETE FROM &lt;Table&gt;" plus an optional WHERE. With Where left null, every row
	/// in the table is deleted.
	/// </summary>
	public abstract class DeleteCommand : CommandBase, ICommandExecutor
	{
		public Query Where { get; set; }
        
		protected string Table { get; private set; }
        
		protected DeleteCommand(string tableName, IDatabaseAccessFactory databaseAccessFactory)
			: base(databaseAccessFactory, databaseAccessFactory.DatabaseGlobals)
		{
			Table = tableName;
		}
        
		/// <summary>
		/// Execute the 'DELETE' command against the provided connection string.
		/// </summary>
		/// <param name="connectionString">Connection string to use when executing the command.</param>
		public void Execute(string connectionString)
		{
			// The command is disposed once it has run.
			ExecuteNonQuery(connectionString, null, System.Data.CommandType.Text);
		}
        
		/// <summary>
		/// Execute the 'DELETE' command using the provided connector.
		/// </summary>
		/// <param name="connector">Connector to use when executing the command.</param>
		public void Execute(DatabaseConnector connector)
		{
			ExecuteNonQuery(connector, null, System.Data.CommandType.Text);
		}
        
		/// <summary>
		/// Table is inserted verbatim. Table "ORDERS" gives "DELETE FROM ORDERS WHERE " followed by
		/// the translated Where.
		/// </summary>
		protected override string GetQuery(ExecutionContext context)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("DELETE FROM ");
			builder.Append(Table);
			if (Where != null)
			{
				builder.Append(" WHERE ");
				builder.Append(ConvertWhere(context));
			}

			return builder.ToString();
		}
        
		protected virtual string ConvertTableName()
		{
			return Table;
		}
        
		/// <summary>
		/// The Where parameters are registered on the context that builds the text, so the
		/// placeholders and parameters always match.
		/// </summary>
		protected virtual string ConvertWhere(ExecutionContext context)
		{
			return Where.Build(context);
		}
	}
}
#pragma warning restore 1591
