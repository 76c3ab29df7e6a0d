/*
 * Builds Oracle insert commands; all statement logic comes from InsertCommand, which receives the
 * access factory and the Oracle database globals.
 */
namespace ZalneZa.Database.Oracle
{
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;

    internal sealed class OracleInsertStatement : InsertCommand
    {
        public OracleInsertStatement(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
            : base(databaseAccessFactory, databaseGlobals)
        {
        }
    }
}
