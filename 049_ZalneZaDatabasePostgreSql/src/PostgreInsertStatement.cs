using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Database.PostgreSql
{
	/// <summary>
	///     Class for an PostgreSQL INSERT statement
	/// </summary>
	internal sealed class PostgreInsertStatement : InsertCommand
	{
		/// <summary>
		/// Unlike the delete and select statements, no table is given at construction.
		/// </summary>
		public PostgreInsertStatement(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals) :
			base(databaseAccessFactory, databaseGlobals) { }
	}
}
