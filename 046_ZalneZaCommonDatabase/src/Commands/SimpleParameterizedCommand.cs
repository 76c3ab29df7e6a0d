/*
 * Runs one fixed statement text with parameters gathered before the run. The constructor makes one
 * ExecutionContext and keeps it, and AddParameter writes every parameter into that context. Each
 * Execute or ExecuteScalar call passes a null context, and CreateDefaultContext is overridden to
 * return the stored context. Parameters must therefore be added before a run, and they stay in
 * place for later runs of the same command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// A statement given as text, whose values are bound as parameters: the text names each
    /// parameter with the provider's parameter mark, and AddParameter binds its value.
    /// </summary>
    public class SimpleParameterizedCommand : CommandBase, ICommandExecutor, ICommandScalarExecutor, ICommandSelectExecutor
    {
        /// <summary>
        /// Returned as it is by GetQuery on every run. The constructor validates it before storing
        /// it.
        /// </summary>
        private readonly string _definition;
        /// <summary>
        /// One context shared by every run of this command. AddParameter fills it and the
        /// CreateDefaultContext override hands it out.
        /// </summary>
        private readonly ExecutionContext _context;

        public SimpleParameterizedCommand(string definition, IDatabaseAccessFactory databaseAccessFactory)
            : base(databaseAccessFactory, databaseAccessFactory.DatabaseGlobals)
        {
            Validation.ArgumentValidator.IsNotNullOrWhiteSpace("definition", definition);
            _definition = definition;
            // The base version is called directly, so the stored context is the one CommandBase
            // makes. The override below returns _context only after this assignment.
            _context = base.CreateDefaultContext();
        }

        public DbParameter AddParameter(string name, object value, ParameterDirection direction = ParameterDirection.Input)
        {
            DbParameter parameter;
            // The context creates the provider parameter and returns it through the out argument.
            // The caller can keep it and read it after a run that uses an output direction.
            _context.AddParameter(name, value, out parameter, direction);
            return parameter;
        }

        /// <summary>
        /// Adds a parameter the caller has made for the provider.
        /// </summary>
        public DbParameter AddParameter(DbParameter parameter)
        {
            // The same instance the caller passed in is returned, so calls can be chained or the
            // parameter read later.
            _context.AddParameter(parameter);
            return parameter;
        }

        public void Execute(string connectionString)
        {
            // Passes null rather than _context. The stored context reaches the run through the
            // CreateDefaultContext override.
            ExecuteNonQuery(connectionString, null, CommandType.Text);
        }

        public void Execute(DatabaseConnector connector)
        {
            ExecuteNonQuery(connector, null, CommandType.Text);
        }

        public object ExecuteScalar(string connectionString)
        {
            return ExecuteScalar(connectionString, null, CommandType.Text);
        }

        public object ExecuteScalar(DatabaseConnector connector)
        {
            return ExecuteScalar(connector, null, CommandType.Text);
        }

        public IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mapping)
        {
            return Execute(connectionString, mapping, null, CommandType.Text);
        }

        public IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mapping)
        {
            return Execute(connector, mapping, null, CommandType.Text);
        }

        protected override string GetQuery(ExecutionContext context)
        {
            return _definition;
        }

        protected override ExecutionContext CreateDefaultContext()
        {
            // _context is null only before the constructor assigns it. After that, every call
            // returns the same instance.
            return _context ?? base.CreateDefaultContext();
        }
    }
}
