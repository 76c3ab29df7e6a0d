namespace ZalneZa.Common.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Abstracts the call to a stored procedure on the database.
    /// </summary>
    public abstract class StoredProcedureCommand
    {
        /// <summary>
        /// The underlying database access system.
        /// </summary>
        private readonly IDatabaseAccessFactory _databaseAccessFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="StoredProcedureCommand"/> class.
        /// </summary>
        /// <param name="name">The name of the stored procedure.</param>
        /// <param name="databaseAccessFactory">The underlying database access system.</param>
        protected StoredProcedureCommand(string name, IDatabaseAccessFactory databaseAccessFactory)
        {
            Name = name;
            // Parameters are kept here and copied onto each command at execution, so the same
            // parameter objects are added to every command this instance runs.
            Parameters = new List<DbParameter>();
            _databaseAccessFactory = databaseAccessFactory;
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
        /// Gets the internal collection of <see cref="DbParameter"/>
        /// </summary>
        protected List<DbParameter> Parameters { get; private set; }

        /// <summary>
        /// Adds a parameter to be submitted to the stored procedure.
        /// </summary>
        /// <param name="name">The name of the database parameter.</param>
        /// <param name="value">The value of the database parameter.</param>
        /// <param name="direction">The direction of the database parameter.</param>
        /// <returns>The result database parameter.</returns>
        public DbParameter AddParameter(string name, Object value, ParameterDirection direction = ParameterDirection.Input)
        {
            var parameter = _databaseAccessFactory.CreateCommandParameter(name, value);
            // Output or return parameters can be read from the returned object after execution.
            parameter.Direction = direction;
            Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Executes the stored procedure and discards any result data.
        /// </summary>
        /// <param name="connectionString">The database connection string.</param>
        public void ExecuteNonQuery(string connectionString)
        {
            // The command is disposed as soon as the call ends, whether it succeeds or throws.
            using (var command = _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.StoredProcedure))
            {
                ExecuteInternalNonQuery(command);
            }
        }

        /// <summary>
        /// Executes the stored procedure and discards any result data.
        /// </summary>
        /// <param name="connector">The database connector instance.</param>
        public void ExecuteNonQuery(DatabaseConnector connector)
        {
            using (var command = connector.CreateCommand(ConvertToString(), CommandType.StoredProcedure))
            {
                ExecuteInternalNonQuery(command);
            }
        }

        /// <summary>
        /// Executes the stored procedure and returns the result data.
        /// </summary>
        /// <typeparam name="T">The kind of result data.</typeparam>
        /// <param name="connector">The database connector instance.</param>
        /// <param name="mappingFunction">Deserialize table row into T.</param>
        /// <returns>A collection of all result records.</returns>
        public IEnumerable<T> Execute<T>(DatabaseConnector connector, Func<IDataRecord, T> mappingFunction)
        {
            var result = new List<T>();

            using (var command = connector.CreateCommand(ConvertToString(), CommandType.StoredProcedure))
            {
                // All rows are read into the list before the command is disposed, so the result
                // can be used after the connection is gone.
                ExecuteInternal(command, result, mappingFunction);
            }

            return result;
        }

        /// <summary>
        /// Converts stored procedure to DbCommand.
        /// </summary>
        /// <param name="connectionString">The database connection string.</param>
        /// <returns>DbCommand instance.</returns>
        public DatabaseCommand ConvertToDbCommand(string connectionString)
        {
            // Uses CommandType.Text, not StoredProcedure, with the same text; the Parameters list
            // is not attached here.
            return _databaseAccessFactory.CreateCommand(connectionString, ConvertToString(), CommandType.Text);
        }

        /// <summary>
        /// Converts stored procedure to DbCommand.
        /// </summary>
        /// <param name="connector">The database connector instance.</param>
        /// <returns>DbCommand instance.</returns>
        public DatabaseCommand ConvertToDbCommand(DatabaseConnector connector)
        {
            return connector.CreateCommand(ConvertToString(), CommandType.Text);
        }

        /// <summary>
        /// Converts the instance into a string with proper keyword and format
        /// </summary>
        /// <returns>The stored procedure name, prefixed with the package name if one is set.</returns>
        protected virtual string ConvertToString()
        {
            // With a package set the text is Package.Name, e.g. PKG.PROC; with none it is just
            // Name.
            return string.IsNullOrEmpty(Package) ? Name : Package + "." + Name;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return ConvertToString();
        }

        /// <summary>
        /// Executes the stored procedure.
        /// </summary>
        /// <param name="command">The underlying database command.</param>
        private void ExecuteInternalNonQuery(DatabaseCommand command)
        {
            // add all arguments
            foreach (var parameter in Parameters)
            {
                command.Parameters.Add(parameter);
            }

            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes the stored procedure.
        /// </summary>
        /// <typeparam name="T">The kind of result data.</typeparam>
        /// <param name="command">The underlying database command.</param>
        /// <param name="result">Results</param>
        /// <param name="mappingFunction">Results mapping</param>
        private void ExecuteInternal<T>(DatabaseCommand command, List<T> result, Func<IDataRecord, T> mappingFunction)
        {
            // add all arguments
            foreach (var parameter in Parameters)
            {
                command.Parameters.Add(parameter);
            }

            // Every row goes through mappingFunction until ReadNext returns false; EndRead is
            // skipped if the mapping throws.
            command.BeginRead();
            {
                T val;
                while (command.ReadNext(mappingFunction, out val))
                {
                    result.Add(val);
                }

                command.EndRead();
            }
        }
    }
}
