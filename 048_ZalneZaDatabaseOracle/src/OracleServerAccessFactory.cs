/*
 * Serves as the Oracle entry point for the shared database layer, creating connectors, commands,
 * parameters, statement builders and managers, all wired to Oracle types and to one
 * OracleDatabaseGlobals instance. Stored procedure commands receive the factory itself and call
 * back into CreateCommand, so they run as OracleServerCommand objects. Database errors are routed
 * to the single OracleExceptionFactory instance.
 */
namespace ZalneZa.Database.Oracle
{
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    using global::Oracle.DataAccess.Client;

    using ZalneZa.Common;
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Querying;

    internal sealed class OracleServerAccessFactory : DatabaseAccessFactoryBase
    {
        public static readonly OracleServerAccessFactory Instance = new OracleServerAccessFactory();

        public OracleServerAccessFactory()
        {
            // DatabaseGlobals must be set here because CreateCommandParameter reads its default
            // conversion options and its ConvertValue method.
            this.DatabaseGlobals = new OracleDatabaseGlobals();
        }

        public override ProviderType ProviderType
        {
            get
            {
                return ProviderType.Oracle;
            }
        }

        public override DatabaseConnector CreateConnector(string connectionString, bool handleExceptions = true)
        {
            return new OracleServerConnector(connectionString, handleExceptions);
        }

        public override DatabaseCommand CreateCommand(string connectionString, string statement, CommandType commandType = CommandType.Text)
        {
            return new OracleServerCommand(connectionString, statement, commandType);
        }

        public override DatabaseCommand CreateCommand(DatabaseConnector connector, string statement, CommandType commandType = CommandType.Text)
        {
            return new OracleServerCommand(connector, statement, commandType);
        }

        public override DbParameter CreateCommandParameter(
            string name, 
            object value, 
            ParameterDirection direction = ParameterDirection.Input,
            ConversionOptions? conversionOptions = null)
        {
            // A missing conversion option falls back to the globals' default before the value is
            // converted.
            if (conversionOptions == null)
            {
                conversionOptions = this.DatabaseGlobals.DefaultConversionOptions;
            }

            // A DataTable value marks a ref cursor parameter; for the output direction the value
            // is left null for the provider to fill, and otherwise the table is passed as given
            // without conversion.
            if (value is DataTable)
            {
                return new OracleParameter(name, OracleDbType.RefCursor, direction == ParameterDirection.Output ? null : value, direction);
            }

            var parameter = new OracleParameter(name, this.DatabaseGlobals.ConvertValue(value, conversionOptions.Value)) { Direction = direction };

            // Output ObjectId parameters get a fixed Size of 72, which bounds the value the
            // provider returns into them.
            if ((value is ObjectId) && (direction == ParameterDirection.Output))
            {
                parameter.Size = 72;
            }

            return parameter;
        }

        public override SelectCommand CreateSelectCommand(string sourceTable)
        {
            return new OracleSelectStatement(sourceTable, this, this.DatabaseGlobals);
        }

        public override InsertCommand CreateInsertCommand()
        {
            return new OracleInsertStatement(this, this.DatabaseGlobals);
        }

        public override UpdateCommand CreateUpdateCommand(Query where)
        {
            return new OracleUpdateStatement(where, this, this.DatabaseGlobals);
        }

        public override DeleteCommand CreateDeleteCommand(string tableName)
        {
            return new OracleDeleteStatement(tableName, this);
        }

        public override StoredProcedureCommand CreateStoredProcedureCommand(string name)
        {
            return new OracleStoredProcedureCommand(name, this);
        }

        public override StoredProcedureCommand CreateStoredProcedureCommand(
            string name, IDictionary<ColumnName, object> parameters)
        {
            var spc = new OracleStoredProcedureCommand(name, this);

            // Each key's Column text becomes the parameter name; a null dictionary makes the
            // foreach throw NullReferenceException.
            foreach (var pair in parameters)
            {
                spc.AddParameter(pair.Key.Column, pair.Value);
            }

            return spc;
        }

        public override IDatabaseManager GetDatabaseManager(string connectionString)
        {
            // Each call returns a new Manager bound to the given connection string.
            return new Manager(connectionString);
        }

        public override IDatabaseExceptionFactory DatabaseExceptionFactory
        {
            get
            {
                return OracleExceptionFactory.Instance;
            }
        }

        protected override bool UseQuotesInColumnName
        {
            get
            {
                return true;
            }
        }
    }
}
