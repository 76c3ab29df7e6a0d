/*
 * Exposes a Query as a runnable command. CommandBase asks for the statement text through GetQuery,
 * and this class answers by building the Query against the execution context of that run. Every
 * public Execute, ExecuteNonQuery and ExecuteScalar member redeclares a CommandBase member with
 * new and passes its arguments on unchanged. Their behaviour is therefore exactly that of the base
 * class, reached through this type's own public signatures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Runs the SQL a Query builds. The query's values become parameters of the context the
    /// statement is built with, which are then bound to the command.
    /// </summary>
    public class QueryCommand : CommandBase
    {
        /// <summary>
        /// Assigned once, in the constructor. Every GetQuery call builds from it again, because no
        /// statement text is cached on this command.
        /// </summary>
        private readonly Query _query;

        public QueryCommand(Query query, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
            : base(databaseAccessFactory, databaseGlobals)
        {
            // The check runs before the field is assigned, so GetQuery can call Build without
            // testing for null.
            Validation.ArgumentValidator.IsNotNull("query", query);
            _query = query;
        }

        protected override string GetQuery(ExecutionContext context)
        {
            // The Query is built against the same context object the base class runs with, so any
            // values Build places in it belong to this run.
            return _query.Build(context);
        }

        /// <summary>
        /// Like the overloads below, this forwards context and type exactly as given, including a
        /// null context and the Text default.
        /// </summary>
        public new void ExecuteNonQuery(string connectionString, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            base.ExecuteNonQuery(connectionString, context, type);
        }

        public new void ExecuteNonQuery(DatabaseConnector connector, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            base.ExecuteNonQuery(connector, context, type);
        }

        public new object ExecuteScalar(string connectionString, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return base.ExecuteScalar(connectionString, context, type);
        }

        public new object ExecuteScalar(DatabaseConnector connector, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return base.ExecuteScalar(connector, context, type);
        }

        /// <summary>
        /// Rows are turned into T by the caller's mapping delegate, which is handed to the base
        /// unchanged.
        /// </summary>
        public new IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mapping, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return base.Execute(connectionString, mapping, context, type);
        }

        public new IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mapping, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return base.Execute(connector, mapping, context, type);
        }

        /// <summary>
        /// Maps rows through a Table&lt;T&gt; instead of a delegate. As with the others, nothing is
        /// added to the base call.
        /// </summary>
        public new IEnumerable<T> Execute<T>(string connectionString, Table<T> table, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return base.Execute(connectionString, table, context, type);
        }
    }
}
