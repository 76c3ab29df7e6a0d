using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Querying;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// This class represents a T-SQL statement that can be executed.
    /// </summary>
    public abstract class SelectCommand : CommandBase, ICommandSelectExecutor
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="sourceTable">
        ///     Table name, from where data is going to be retrieved.
        /// </param>
        /// <param name="databaseAccessFactory">
        ///     Instance used to create command
        /// </param>
        protected SelectCommand(string sourceTable, IDatabaseAccessFactory databaseAccessFactory)
            : base(databaseAccessFactory, databaseAccessFactory.DatabaseGlobals)
        {
            // The statement always selects from at least the constructor table, so FROM is never
            // empty; further tables and joins are only appended.
            ResultColumns = new List<ColumnName>();
            SourceTables = new List<string>();
            Join = new List<Join>();
            SourceTables.Add(sourceTable);
        }

        /// <summary>
        ///     Gets or sets where section of the T-SQL statement.
        /// </summary>
        public Query Where { get; set; }

        /// <summary>
        ///     Gets or sets order by section of the T-SQL statement.
        /// </summary>
        public OrderByClause OrderBy { get; set; }

        /// <summary>
        ///     Gets list of the columns included in the T-SQL statement.
        /// </summary>
        protected List<ColumnName> ResultColumns { get; private set; }

        /// <summary>
        ///     Gets list of the tables included in the T-SQL statement.
        /// </summary>
        protected List<string> SourceTables { get; private set; }

        /// <summary>
        ///     Gets list of the join's included in the T-SQL statement.        
        /// </summary>
        protected List<Join> Join { get; private set; }

        /// <summary>
        ///     Adds columns from the table to the T-SQL statement.
        /// </summary>
        /// <param name="columns">
        ///     List of columns (<see cref="ColumnName"/>).
        /// </param>
        public void AddResultColumns(params ColumnName[] columns)
        {
            ResultColumns.AddRange(columns);
        }

        /// <summary>
        ///     Adds tables used to retrieve data to the T-SQL statement.
        /// </summary>
        /// <param name="tables">
        ///     Name of the tables used by the query (list of strings.)
        /// </param>
        public void AddSourceTables(params string[] tables)
        {
            SourceTables.AddRange(tables);
        }

        /// <summary>
        ///     Adds join part to the T-SQL statement.
        /// </summary>
        /// <param name="join">
        ///     Join object <see cref="Join"/>
        /// </param>
        public void AddJoin(Join join)
        {
            Join.Add(join);
        }

        /// <summary>
        ///     Executes T-SQL statement.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="connectionString">
        ///      Connection string to database, on which the command will by executed.
        /// </param>
        /// <param name="mappingFunction">
        ///      Function that returns mapped object read from DB. <see cref="IDataRecord"/>
        /// </param>
        /// <returns></returns>
        public virtual IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mappingFunction)
        {
            // The command is disposed as soon as all rows are read, so the returned list is fully
            // built before it leaves this method rather than being streamed.
            return Execute(connectionString, mappingFunction, null, CommandType.Text);
        }

        /// <summary>
        ///     Executes T-SQL statement.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="connector">
        ///      Database connector object <see cref="DatabaseConnector"/>.
        /// </param>
        /// <param name="mappingFunction">
        ///      Function that returns mapped object read from DB. <see cref="IDataRecord"/>
        /// </param>
        /// <returns></returns>
        public virtual IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mappingFunction)
        {
            // Unlike the connection-string overload, the command comes from the caller's
            // connector, so it runs inside whatever connection and transaction that connector
            // holds.
            return Execute(connector, mappingFunction, null, CommandType.Text);
        }

        /// <summary>
        /// Converts T-SQL clause into a string
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the full T-SQL statement.</returns>
        protected override string GetQuery(ExecutionContext context)
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(ConvertColumnsSection(context));
            sb.Append(" FROM ");
            sb.Append(ConvertFromSection(context));
            // Only a non-null Where adds a WHERE clause; its parameters are registered on the
            // context, which binds them to the command.
            if (Where != null)
            {
                sb.Append(" WHERE ");
                sb.Append(Where.Build(context));
            }
            if (OrderBy != null)
            {
                sb.Append(" ORDER BY ");
                sb.Append(OrderBy.PropertyName);
                if (OrderBy.Descending)
                {
                    sb.Append(" DESC");
                }
            }
            return sb.ToString();
        }

        protected virtual string ConvertColumnsSection(ExecutionContext context)
        {
            // With no result columns the statement selects every column, e.g. "SELECT * FROM T".
            if (ResultColumns.Count <= 0)
            {
                return "*";
            }            
            return string.Join(",", ResultColumns.Select(context.FormatColumn));
        }

        protected virtual string ConvertFromSection(ExecutionContext context)
        {
            // Tables are comma separated and joins follow after a space.
            if (Join.Count == 0)
            {
                return string.Join(",", SourceTables);
            }
            return string.Join(",", SourceTables) + " " + string.Join(" ", Join.Select(j => j.GetQuery(context)));
        }
    }       
}
