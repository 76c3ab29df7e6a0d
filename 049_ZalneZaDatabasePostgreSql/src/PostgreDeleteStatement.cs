using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.PostgreSql
{
	/// <summary>
	///     Class for a PostgreSQL DELETE statement
	/// </summary>
	internal sealed class PostgreDeleteStatement : DeleteCommand
	{
		/// <summary>
		/// Adds nothing to DeleteCommand; the table name is fixed at construction.
		/// </summary>
		public PostgreDeleteStatement(string tableName, IDatabaseAccessFactory databaseAccessFactory) :
			base(tableName, databaseAccessFactory) { }
	}
}
