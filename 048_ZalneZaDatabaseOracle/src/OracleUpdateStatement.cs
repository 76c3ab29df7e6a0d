/*
 * Builds Oracle update commands filtered by a Query, passing the filter, access factory and
 * database globals unchanged to UpdateCommand, which does all the work.
 */
namespace ZalneZa.Database.Oracle
{
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Querying;

    internal sealed class OracleUpdateStatement : UpdateCommand
    {
        public OracleUpdateStatement(Query where, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
            : base(where, databaseAccessFactory, databaseGlobals)
        {
        }
    }
}
