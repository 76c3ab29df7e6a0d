namespace ZalneZa.Common.Database.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using ZalneZa.Common.Database.Common;
    using ZalneZa.Common.Database.Connection;

    /// <summary>
    /// Abstracts the call to a stored procedure on the database.
    /// </summary>
    public abstract class StoredProcedureCommand : CommandBase
    {
        /// <summary>
        /// Name of the output parameter an Oracle procedure returns its ref cursor in.
        /// </summary>
        protected const string OracleResultParameterName = "pResult";

        /// <summary>
        /// Initializes a new instance of the <see cref="StoredProcedureCommand"/> class.
        /// </summary>
        /// <param name="name">The name of the stored procedure.</param>
        /// <param name="databaseAccessFactory">The underlying database access system.</param>
        protected StoredProcedureCommand(string name, IDatabaseAccessFactory databaseAccessFactory)
            : base(databaseAccessFactory, databaseAccessFactory.DatabaseGlobals)
        {
            Name = name;
            // Parameters are kept in the context and copied onto each command at execution, so the
            // same parameter objects are added to every command this instance runs.
            Context = base.CreateDefaultContext();
        }

        /// <summary>
        /// Gets or sets the package name that the stored procedures resides in (only on Oracle DB)
        /// </summary>
        public string Package { get; set; }

        /// <summary>
        /// Gets the name of the stored procedure.
        /// </summary>
        protected string Name { get; private set; }

        /// <summary>
        /// Gets the context holding the parameters of the procedure.
        /// </summary>
        protected ExecutionContext Context { get; private set; }

        /// <summary>
        /// Adds a parameter to be submitted to the stored procedure.
        /// </summary>
        /// <param name="name">The name of the database parameter.</param>
        /// <param name="value">The value of the database parameter.</param>
        /// <param name="direction">The direction of the database parameter.</param>
        /// <returns>The result database parameter.</returns>
        public DbParameter AddParameter(string name, Object value, ParameterDirection direction = ParameterDirection.Input)
        {
            DbParameter parameter;
            // Output or return parameters can be read from the returned object after execution.
            Context.AddParameter(name, value, out parameter, direction);
            return parameter;
        }

        /// <summary>
        /// Adds a parameter the caller has made for the provider.
        /// </summary>
        public DbParameter AddParameter(DbParameter parameter)
        {
            Context.AddParameter(parameter);
            return parameter;
        }

        /// <summary>
        /// Executes the stored procedure and discards any result data.
        /// </summary>
        /// <param name="connectionString">The database connection string.</param>
        public void ExecuteNonQuery(string connectionString)
        {
            // The command is disposed as soon as the call ends, whether it succeeds or throws.
            ExecuteNonQuery(connectionString, Context, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Executes the stored procedure and discards any result data.
        /// </summary>
        /// <param name="connector">The database connector instance.</param>
        public void ExecuteNonQuery(DatabaseConnector connector)
        {
            ExecuteNonQuery(connector, Context, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Executes the stored procedure and returns the result data.
        /// </summary>
        /// <typeparam name="T">The kind of result data.</typeparam>
        /// <param name="connector">The database connector instance.</param>
        /// <param name="mappingFunction">Deserialize table row into T.</param>
        /// <returns>A collection of all result records.</returns>
        public virtual IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mappingFunction)
        {
            // All rows are read into the list before the command is disposed, so the result
            // can be used after the connection is gone.
            return Execute(connector, mappingFunction, Context, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Executes the stored procedure and returns the result data.
        /// </summary>
        public virtual IEnumerable<T> Execute<T>(string connectionString, Func<IDataRecord, T> mappingFunction)
        {
            return Execute(connectionString, mappingFunction, Context, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Converts the instance into a string with proper keyword and format
        /// </summary>
        /// <returns>The stored procedure name, prefixed with the package name if one is set.</returns>
        protected override string GetQuery(ExecutionContext context)
        {
            // With a package set the text is Package.Name, e.g. PKG.PROC; with none it is just
            // Name.
            return string.IsNullOrEmpty(Package) ? Name : Package + "." + Name;
        }

        /// <summary>
        /// Every execution without a context of its own, ConvertToDbCommand included, uses the
        /// procedure's parameters.
        /// </summary>
        protected override ExecutionContext CreateDefaultContext()
        {
            return Context ?? base.CreateDefaultContext();
        }
    }
}
