/*
 * Runs an Oracle stored procedure and maps its ref cursor result to typed objects. Both Execute
 * overloads build a stored procedure command through the access factory, copy the context's
 * parameters into it, append an output ref cursor parameter, run it, and convert the DataTable
 * that execution leaves in that parameter with the mapping function.
 */
namespace ZalneZa.Database.Oracle
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    using global::Oracle.DataAccess.Client;
    using global::Oracle.DataAccess.Types;
    using ZalneZa.Common.Database.Commands;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Querying;
    using ZalneZa.Common.Validation;

    internal sealed class OracleStoredProcedureCommand : StoredProcedureCommand
    {
        private readonly IDatabaseAccessFactory _databaseAccessFactory;

        public OracleStoredProcedureCommand(string name, IDatabaseAccessFactory databaseAccessFactory)
            : base(name, databaseAccessFactory)
        {
            _databaseAccessFactory = databaseAccessFactory;
        }

        public override IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mappingFunction)
        {
            ArgumentValidator.IsNotNull("connector", connector);
            
            // The command runs on the caller's connector rather than opening its own.
            using (DatabaseCommand command = _databaseAccessFactory.CreateCommand(connector, GetQuery(Context), CommandType.StoredProcedure))
            {
                // Context parameters are copied in first, so the result parameter added next is
                // the last one on the command.
                Context.ExportParametersInto(command.Parameters);

                // oracle result parameter
                DbParameter result = command.Parameters.Add(
                    new OracleParameter(OracleResultParameterName, OracleDbType.RefCursor, ParameterDirection.Output));

                // ExecuteNonQuery replaces the output cursor with a DataTable; if the procedure
                // returns a null cursor the value stays an OracleRefCursor and the DataTable cast
                // below throws InvalidCastException.
                command.ExecuteNonQuery();

                // the result parameter now holds the ref cursor contents as a DataTable
                return DataConversion.Convert((DataTable)result.Value, mappingFunction);
            }
        }

        public override IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mappingFunction)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);
            
            // Here the command creates its own connector from the connection string.
            using (DatabaseCommand command = _databaseAccessFactory.CreateCommand(connectionString, GetQuery(Context), CommandType.StoredProcedure))
            {
                Context.ExportParametersInto(command.Parameters);

                // oracle result parameter
                DbParameter result = command.Parameters.Add(
                    new OracleParameter(OracleResultParameterName, OracleDbType.RefCursor, ParameterDirection.Output));

                command.ExecuteNonQuery();

                // the result parameter now holds the ref cursor contents as a DataTable
                return DataConversion.Convert((DataTable)result.Value, mappingFunction);
            }
        }
    }
}
