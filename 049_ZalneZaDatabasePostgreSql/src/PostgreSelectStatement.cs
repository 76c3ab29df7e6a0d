using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.PostgreSql
{
	/// <summary>
	///     Class for an PostgreSQL SELECT statement
	/// </summary>
	internal sealed class PostgreSelectStatement : SelectCommand
	{
		/// <summary>
		/// Adds nothing to SelectCommand; the source table goes straight to the base.
		/// </summary>
		public PostgreSelectStatement(string sourceTable, IDatabaseAccessFactory databaseAccessFactory) :
			base(sourceTable, databaseAccessFactory) { }
	}
}
