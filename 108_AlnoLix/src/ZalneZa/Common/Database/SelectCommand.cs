using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// This class represents a T-SQL statement that can be executed.
    /// </summary>
    public abstract class SelectCommand
    {
        private readonly IDatabaseAccessFactory _databaseAccessFactory;
 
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
        {
            // The statement always selects from at least the constructor table, so FROM is never
            // empty; further tables and joins are only appended.
            ResultColumns = new List<ColumnName>();
            SourceTables = new List<string>();
            Join = new List<Join>();
            SourceTables.Add(sourceTable);
            _databaseAccessFactory = databaseAccessFactory;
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

        protected abstract QueryTranslator QueryTranslator { get; }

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
            var result = new List<T>();

            // The command is disposed as soon as all rows are read, so the returned list is fully
            // built before it leaves this method rather than being streamed.
            using (var command = _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text))
            {
                ExecuteInternal(command, result, mappingFunction);
            }

            return result;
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
            var result = new List<T>();

            // Unlike the connection-string overload, the command comes from the caller's
            // connector, so it runs inside whatever connection and transaction that connector
            // holds.
            using (var command = connector.CreateCommand(ConvertToString(), CommandType.Text))
            {
                ExecuteInternal(command, result, mappingFunction);
            }

            return result;
        }

        /// <summary>
        ///     Converts T-SQL statement into db command object.
        /// </summary>
        /// <param name="connectionString">
        ///      Connection string to database, on which the command will by executed.
        /// </param>
        /// <returns></returns>
        public virtual DatabaseCommand ConvertToDbCommand(string connectionString)
        {
            // The caller owns and must dispose the returned command; Where parameters are not
            // exported here, only in ExecuteInternal.
            return _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text);
        }

        /// <summary>
        ///     Converts T-SQL statement into db command object.
        /// </summary>
        /// <param name="connector">
        ///      Database connector object <see cref="DatabaseConnector"/>.
        /// </param>
        /// <returns></returns>
        public virtual DatabaseCommand ConvertToDbCommand(DatabaseConnector connector)
        {
            return connector.CreateCommand(ConvertToString(), CommandType.Text);
        }

        /// <summary>
        /// Converts T-SQL clause into a string
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the full T-SQL statement.</returns>
        protected virtual string ConvertToString()
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            sb.Append(ConvertColumnsSection());
            sb.Append(" FROM ");
            sb.Append(ConvertFromSection());
            // OrderBy and the join list are not part of the WHERE check; only a non-null Where
            // adds a WHERE clause.
            if (Where != null)
            {
                sb.Append(" WHERE ");
                sb.Append(ConvertWhereSection());
            }
            return sb.ToString();
        }

        protected virtual string ConvertColumnsSection()
        {
            // With no result columns the statement selects every column, e.g. "SELECT * FROM T".
            if (ResultColumns.Count <= 0)
            {
                return "*";
            }            
            return string.Join(",", ResultColumns);
        }

        protected virtual string ConvertFromSection()
        {
            // Tables are comma separated and joins follow after a space; with no joins the section
            // ends in a trailing space, e.g. "A,B ".
            return string.Join(",", SourceTables) + " " + string.Join(" ", Join);
        }

        protected virtual string ConvertWhereSection()
        {
            // Translation depends on the subclass's QueryTranslator, so the SQL dialect is decided
            // by the concrete command.
            return QueryTranslator.Translate(Where);
        }

        /// <see cref="ConvertToString"/>
        public override string ToString()
        {
            return ConvertToString();
        }

        private void ExecuteInternal<T>(DatabaseCommand command, List<T> result, Func<IDataRecord, T> mappingFunction)
        {
            // Parameters must be exported before reading starts, because the translated WHERE text
            // refers to them by name.
            if (Where != null)
            {
                Where.ExportParametersInto(command.Parameters);
            }
            command.BeginRead();
            T item;
            // Each row is mapped as it is read; an exception from the mapping function leaves
            // EndRead uncalled and propagates after the command is disposed.
            while (command.ReadNext(mappingFunction, out item))
            {
                result.Add(item);
            }
            command.EndRead();
        }
    }       
}
