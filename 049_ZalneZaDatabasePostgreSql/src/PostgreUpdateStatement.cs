/*
 * Wraps the base update command in a sealed internal type that overrides none of its behaviour.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Database.PostgreSql
{
    internal sealed class PostgreUpdateStatement 
        : UpdateCommand
    {
        /// <summary>
        /// Forwards all three arguments to the base unchanged.
        /// </summary>
        public PostgreUpdateStatement(Query where, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals) : base(
            where, databaseAccessFactory, databaseGlobals)
        {
        }
    }
}
