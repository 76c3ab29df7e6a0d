using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ZalneZa.Common.Database
{
    /// <summary>
    /// Builds and runs a parameterized UPDATE. Every SET value is bound as a parameter named "BI_"
    /// plus its column, and the WHERE clause comes from the query translator.
    /// </summary>
    public abstract class UpdateCommand
    {
        protected UpdateCommand(Query where, IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
        {
            Parameters = new List<System.Tuple<ColumnName, object>>();
            Where = where;
            _databaseAccessFactory = databaseAccessFactory;
            _databaseGlobals = databaseGlobals;
        }

        private readonly IDatabaseAccessFactory _databaseAccessFactory;
        private readonly IDatabaseGlobals _databaseGlobals;

        public ColumnName TimestampColumn { get; set; }
        protected Query Where { get; private set; }
        protected List<System.Tuple<ColumnName, object>> Parameters { get; private set; }

        protected abstract QueryTranslator QueryTranslator { get; }

        public void AddParameter(ColumnName column, object value)
        {
            Parameters.Add(new System.Tuple<ColumnName, object>(column, value));
        }

        /// <summary>
        /// The SQL text is generated before parameters are bound, so names in ConvertValues and
        /// ExecuteInternal must match.
        /// </summary>
        public void Execute(string connectionString)
        {
            using (var command = _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text))
            {
                ExecuteInternal(command);
            }
        }

        public void Execute(DatabaseConnector connector)
        {
            using (var command = connector.CreateCommand(ConvertToString(), CommandType.Text))
            {
                ExecuteInternal(command);
            }
        }

        public DatabaseCommand ConvertToDbCommand(string connectionString)
        {
            return _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text);
        }

        public DatabaseCommand ConvertToDbCommand(DatabaseConnector connector)
        {
            return connector.CreateCommand(ConvertToString(), CommandType.Text);
        }

        protected virtual string ConvertToString()
        {
            var sb = new StringBuilder();
            sb.Append("UPDATE ");
            sb.Append(ConvertTableName());
            sb.Append(" SET ");
            sb.Append(ConvertValues());
            sb.Append(" WHERE ");
            sb.Append(ConvertWhere());
            return sb.ToString();
        }

        protected virtual string ConvertTableName()
        {
            // The target table is taken from the first parameter; with no parameters added this
            // throws. All columns are assumed to belong to that table.
            return Parameters[0].Item1.Table;
        }

        protected virtual string ConvertValues()
        {
            // For example, columns A and B give "A = <mark>BI_A,B = <mark>BI_B", with the mark
            // decided by the database globals.
            string values = string.Join(
                                  ",",
                                  Parameters.ConvertAll(p => string.Format("{0} = {1}", p.Item1, _databaseGlobals.AddParameterMark("BI_" + p.Item1.Column)))
                                  );
            if (TimestampColumn != null)
            {
                // The timestamp is set by a database expression, not a bound parameter.
                values += string.Format(",{0}={1}", TimestampColumn, _databaseGlobals.TimestampCommand());
            }
            return values;
        }

        protected virtual string ConvertWhere()
        {
            return QueryTranslator.Translate(Where);
        }

        public override string ToString()
        {
            return ConvertToString();
        }

        /// <summary>
        /// Binds SET values first, then the WHERE parameters, into the same collection before
        /// executing.
        /// </summary>
        private void ExecuteInternal(DatabaseCommand command)
        {
            foreach (var parameter in Parameters)
            {
                command.Parameters.AddWithValue("BI_" + parameter.Item1.Column, parameter.Item2);
            }
            Where.ExportParametersInto(command.Parameters);
            command.ExecuteNonQuery();
        }
    }
}
