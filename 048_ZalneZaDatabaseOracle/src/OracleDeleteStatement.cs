/*
 * Builds Oracle delete commands for one table, relying entirely on the shared DeleteCommand
 * behavior and the supplied access factory.
 */
namespace ZalneZa.Database.Oracle
{
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;

    internal sealed class OracleDeleteStatement : DeleteCommand
    {
        public OracleDeleteStatement(string tableName, IDatabaseAccessFactory databaseAccessFactory)
            : base(tableName, databaseAccessFactory)
        {
        }
    }
}
