/*
 * Builds Oracle select commands against one source table, with all querying behavior inherited
 * from SelectCommand, which is given only the table and the access factory.
 */
namespace ZalneZa.Database.Oracle
{
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Querying;

    public class OracleSelectStatement : SelectCommand
    {
        public OracleSelectStatement(string sourceTable, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
            : base(sourceTable, databaseAccessFactory)
        {
        }
    }
}
