// Stand-in for ODP.NET's OracleDataAdapter and OracleCommandBuilder, on System.Data.Common's adapter and builder.
// Filling, and building commands from the schema, open the connection first, so they fail as the stand-in's connection does.
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter()
        {
        }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleDataAdapter(string selectCommandText, OracleConnection connection)
            : this(new OracleCommand(selectCommandText, connection))
        {
        }

        public new OracleCommand SelectCommand
        {
            get { return (OracleCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OracleCommand InsertCommand
        {
            get { return (OracleCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OracleCommand UpdateCommand
        {
            get { return (OracleCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OracleCommand DeleteCommand
        {
            get { return (OracleCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }

    /// <summary>
    /// Builds the insert, update and delete commands of an adapter's select from the schema the server reports for
    /// it, and sets them on the adapter as it is made: its callers read them from there.
    /// </summary>
    public sealed class OracleCommandBuilder : DbCommandBuilder
    {
        public OracleCommandBuilder(OracleDataAdapter adapter)
        {
            DataAdapter = adapter;
            adapter.InsertCommand = GetInsertCommand();
            adapter.UpdateCommand = GetUpdateCommand();
            adapter.DeleteCommand = GetDeleteCommand();
        }

        public new OracleCommand GetInsertCommand()
        {
            return (OracleCommand)base.GetInsertCommand();
        }

        public new OracleCommand GetUpdateCommand()
        {
            return (OracleCommand)base.GetUpdateCommand();
        }

        public new OracleCommand GetDeleteCommand()
        {
            return (OracleCommand)base.GetDeleteCommand();
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return ":p" + parameterOrdinal;
        }

        /// <summary>The built commands are set on the adapter when the builder is made, so no row event is needed.</summary>
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
        }
    }
}
