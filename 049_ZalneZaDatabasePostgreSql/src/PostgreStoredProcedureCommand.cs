/*
 * Supplies a stored procedure command whose query text is just the procedure name.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Commands;

namespace ZalneZa.Database.PostgreSql
{
	internal sealed class PostgreStoredProcedureCommand 
		: StoredProcedureCommand
	{
		public PostgreStoredProcedureCommand(string name, IDatabaseAccessFactory databaseAccessFactory) 
			: base(name, databaseAccessFactory)
		{
		}

        protected override string GetQuery(ExecutionContext context)
	    {
	        // Returns the name unchanged, with no arguments or call syntax added.
	        return base.Name;
	    }
	}
}
