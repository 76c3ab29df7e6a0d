/*
 * Builds a parameterized UPDATE from column/value pairs and a WHERE query, and runs it as a
 * non-query. Callers add pairs with AddParameter, may set TimestampColumn, then call Execute.
 * GetQuery, overriding the base's hook, receives the execution context and writes the table, the
 * SET list and the WHERE clause in that order. The SET values therefore reach the context before
 * any WHERE values.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Builds and runs a parameterized UPDATE. Every SET value is bound as a parameter named "BI_"
    /// plus its column, and the WHERE clause is built from the query.
    /// </summary>
    public abstract class UpdateCommand : CommandBase, ICommandExecutor
    {
        protected UpdateCommand(Query where, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
            : base(databaseAccessFactory, databaseGlobals)
        {
            Parameters = new List<System.Tuple<ColumnName, object>>();
            Where = where;
        }

        public ColumnName TimestampColumn { get; set; }
        protected Query Where { get; private set; }
        protected List<System.Tuple<ColumnName, object>> Parameters { get; private set; }

        public void AddParameter(ColumnName column, object value)
        {
            Parameters.Add(new System.Tuple<ColumnName, object>(column, value));
        }

        /// <summary>
        /// The SET values are bound first, then the WHERE parameters, all through the context.
        /// </summary>
        public void Execute(string connectionString)
        {
            ExecuteNonQuery(connectionString, null, CommandType.Text);
        }

        public void Execute(DatabaseConnector connector)
        {
            ExecuteNonQuery(connector, null, CommandType.Text);
        }

        protected override string GetQuery(ExecutionContext context)
        {
            var sb = new StringBuilder();
            sb.Append("UPDATE ");
            sb.Append(ConvertTableName());
            sb.Append(" SET ");
            sb.Append(ConvertValues(context));
            sb.Append(" WHERE ");
            sb.Append(ConvertWhere(context));
            return sb.ToString();
        }

        protected virtual string ConvertTableName()
        {
            // The table comes from the first added column, so at least one parameter must be added
            // before executing; the other columns' tables are not checked.
            return Parameters[0].Item1.Table;
        }

        protected virtual string ConvertValues(ExecutionContext context)
        {
            // SET parameters are added to the context inside this scope, which ends before the
            // WHERE clause is built.
            using (new ExecutionContextForInsertOrUpdate(context))
            {
                string values = string.Join(
                                      ",",
                                      Parameters.ConvertAll(p => string.Format("{0} = {1}", context.FormatColumn(p.Item1), context.AddParameter(p.Item1, p.Item2)))
                                      );
                if (TimestampColumn != null)
                {
                    // The timestamp value is SQL text from DatabaseGlobals, not a bound parameter.
                    // Example: pairs (Name, "x") and (Age, 3) with timestamp column Modified give
                    // "Name = p1,Age = p2,Modified=<timestamp>", where p1 and p2 stand for
                    // whatever names the context returns.
                    values += string.Format(",{0}={1}", context.FormatColumn(TimestampColumn), DatabaseGlobals.TimestampCommand());
                }
                return values;
            }
        }

        protected virtual string ConvertWhere(ExecutionContext context)
        {
            return Where.Build(context);
        }
    }
}
