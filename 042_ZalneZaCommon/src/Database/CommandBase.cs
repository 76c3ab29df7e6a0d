/*
 * Provides a base for database commands whose SQL text a subclass builds from an ExecutionContext.
 * Every execute and convert method takes the same path: check the target, replace a null context
 * with a default built from the factory and globals, and ask GetQuery for the text. It then
 * creates a command, either through the factory from a connection string or through a connector
 * the caller holds, and copies the context's parameters onto it. GetQuery runs before the
 * parameters are exported, so any parameters it places on the context are included.
 */
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database
{
    public abstract class CommandBase
    {
        /// <summary>
        /// Both dependencies are required. The factory stays private and serves only the
        /// connection-string overloads and default contexts, while subclasses can read the globals.
        /// </summary>
        protected CommandBase(IDatabaseAccessFactory databaseAccessFactory, IDatabaseGlobals databaseGlobals)
        {
            ArgumentValidator.IsNotNull("databaseAccessFactory", databaseAccessFactory);
            ArgumentValidator.IsNotNull("databaseGlobals", databaseGlobals);
            DatabaseGlobals = databaseGlobals;
            _databaseAccessFactory = databaseAccessFactory;
        }

        protected IDatabaseGlobals DatabaseGlobals { get; private set; }

        private readonly IDatabaseAccessFactory _databaseAccessFactory;

        /// <summary>
        /// Called once for each execution and also by ToString, which passes a freshly created
        /// default context, so an implementation has to accept that case as well.
        /// </summary>
        protected abstract string GetQuery(ExecutionContext context);

        #region DB Connector
        /// <summary>
        /// The command is built from the connection string through the factory, and the using block
        /// disposes it once the statement returns.
        /// </summary>
        protected void ExecuteNonQuery(string connectionString, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);

            // A null context is replaced here so that ExportParametersInto always has something to
            // read from.
            if (context == null)
                context = CreateDefaultContext();

            using (DatabaseCommand cmd = _databaseAccessFactory.CreateCommand(connectionString, GetQuery(context), type))
            {
                context.ExportParametersInto(cmd.Parameters);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same flow as the connection-string overload, but the command comes from the caller's
        /// connector rather than from the factory.
        /// </summary>
        protected void ExecuteNonQuery(DatabaseConnector connector, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNull("connector", connector);

            if (context == null)
                context = CreateDefaultContext();


            using (DatabaseCommand cmd = connector.CreateCommand(GetQuery(context), type))
            {
                context.ExportParametersInto(cmd.Parameters);
                cmd.ExecuteNonQuery();
            }
        }

        protected object ExecuteScalar(DatabaseConnector connector, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNull("connector", connector);

            if (context == null)
                context = CreateDefaultContext();

            using (DatabaseCommand cmd = connector.CreateCommand(GetQuery(context), type))
            {
                context.ExportParametersInto(cmd.Parameters);
                // The scalar is returned exactly as the command yields it, and the command is
                // disposed after the value has been obtained.
                return cmd.ExecuteScalar();
            }
        }

        protected object ExecuteScalar(string connectionString, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);

            if (context == null)
                context = CreateDefaultContext();

            using (DatabaseCommand cmd = _databaseAccessFactory.CreateCommand(connectionString, GetQuery(context), type))
            {
                context.ExportParametersInto(cmd.Parameters);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The table's CreateObject becomes the row mapping, so the Table&lt;T&gt; decides how each
        /// IDataRecord turns into a T.
        /// </summary>
        protected IEnumerable<T> Execute<T>(DatabaseConnector connector, Table<T> table, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return Execute(connector, table.CreateObject, context, type);
        }

        protected IEnumerable<T> Execute<T>(string connectionString, Table<T> table, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            return Execute(connectionString, table.CreateObject, context, type);
        }

        /// <summary>
        /// Every row is read into a list before returning, so reading has finished and the command
        /// is disposed before the caller enumerates. An empty result gives an empty list, not null.
        /// </summary>
        protected virtual IEnumerable<T> Execute<T>(DatabaseConnector connector, System.Func<IDataRecord, T> mapping, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNull("connector", connector);

            if (context == null)
                context = CreateDefaultContext();

            List<T> results = new List<T>();

            using (DatabaseCommand cmd = connector.CreateCommand(GetQuery(context), type))
            {
                context.ExportParametersInto(cmd.Parameters);
                // BeginRead, the ReadNext loop and EndRead run in this order. Each ReadNext call
                // passes the mapping and hands back one mapped item, and the loop ends when it
                // returns false.
                cmd.BeginRead();
                T item;
                while (cmd.ReadNext(mapping, out item))
                    results.Add(item);
                cmd.EndRead();
            }

            return results;
        }

        protected IEnumerable<T> Execute<T>(string connectionString, System.Func<IDataRecord, T> mapping, ExecutionContext context = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);

            if (context == null)
                context = CreateDefaultContext();

            List<T> results = new List<T>();

            using (DatabaseCommand cmd = _databaseAccessFactory.CreateCommand(connectionString, GetQuery(context), type))
            {
                context.ExportParametersInto(cmd.Parameters);
                cmd.BeginRead();
                T item;
                while (cmd.ReadNext(mapping, out item))
                    results.Add(item);
                cmd.EndRead();
            }

            return results;
        }
        #endregion

        /// <summary>
        /// Builds a ready command without running it. No using block wraps it, so the caller owns
        /// the returned command and must dispose it.
        /// </summary>
        public DatabaseCommand ConvertToDbCommand(string connectionString, ExecutionContext executionContext = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNullOrWhiteSpace("connectionString", connectionString);

            if (executionContext == null)
                executionContext = CreateDefaultContext();

            DatabaseCommand result = _databaseAccessFactory.CreateCommand(connectionString, GetQuery(executionContext), type);
            executionContext.ExportParametersInto(result.Parameters);
            return result;
        }

        public virtual DatabaseCommand ConvertToDbCommand(DatabaseConnector connector, ExecutionContext executionContext = null, CommandType type = CommandType.Text)
        {
            ArgumentValidator.IsNotNull("connector", connector);

            if (executionContext == null)
                executionContext = CreateDefaultContext();

            DatabaseCommand result = connector.CreateCommand(GetQuery(executionContext), type);
            executionContext.ExportParametersInto(result.Parameters);
            return result;
        }

        /// <summary>
        /// Overriding this changes the context that every method above uses whenever the caller
        /// passes null.
        /// </summary>
        protected virtual ExecutionContext CreateDefaultContext()
        {
            return new ExecutionContext(_databaseAccessFactory, DatabaseGlobals);
        }

        /// <summary>
        /// Returns only the query text built for a default context, without running anything.
        /// </summary>
        public override string ToString()
        {
            string result = GetQuery(CreateDefaultContext());
            return result;
        }
    }
}
