using System;
using System.Data;
using System.Data.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Commands
{
    /// <summary>
    /// Provides some methods to manipulate a SQL statement in a database. A provider supplies its
    /// own command, parameter collection and data adapter; every call to the server goes through
    /// the connector, which turns provider errors into the code's own exceptions. A connector
    /// that is not shared is owned by the command and disposed with it.
    /// </summary>
    public abstract class DatabaseCommand : IDisposable
    {
        private readonly bool _isSharedConnector;

        protected DatabaseCommand(DatabaseConnector connector, bool isSharedConnector, string statement, CommandType commandType)
        {
            ServerConnector = connector;
            _isSharedConnector = isSharedConnector;
            Command = CreateCommandInstance(statement);
            Command.CommandType = commandType;
            SetSpecificCommandParameters(Command);
            Parameters = CreateParameters();
        }

        protected DatabaseConnector ServerConnector { get; private set; }

        protected DbCommand Command { get; private set; }

        protected DbDataReader DataReader { get; set; }

        protected DbDataAdapter DataAdapter { get; set; }

        /// <summary>
        /// Maximum amount of time to allow for the command to execute, in seconds
        /// </summary>
        public int Timeout
        {
            get { return Command.CommandTimeout; }
            set { Command.CommandTimeout = value; }
        }

        /// <summary>
        /// Stored information about the parameters for this command
        /// </summary>
        public ICommandParameters Parameters { get; protected set; }

        /// <summary>
        /// Sets how the adapter interprets the statement
        /// </summary>
        public CommandType CommandType
        {
            get { return Command.CommandType; }
            set { Command.CommandType = value; }
        }

        /// <summary>
        /// Executes a SELECT statement and returns all its rows in a table. It fails while a reader
        /// opened by BeginRead is still open.
        /// </summary>
        public virtual DataTable RetrieveTable()
        {
            if (DataReader != null)
                throw new InvalidOperationException("The command has an open reader; call EndRead first.");

            var table = new DataTable();
            EnlistCommand();
            var adapter = CreateDataAdapter();
            ServerConnector.CallVoid(() => adapter.Fill(table));
            return table;
        }

        public DataTable RetrieveTable(bool forUpdate)
        {
            return forUpdate ? RetrieveTableForUpdate() : RetrieveTable();
        }

        /// <summary>
        /// Executes a SELECT statement and keeps the adapter, with its update commands, for
        /// UpdateTable.
        /// </summary>
        public abstract DataTable RetrieveTableForUpdate();

        /// <summary>
        /// Saves the changes made to a table returned by RetrieveTableForUpdate.
        /// </summary>
        public virtual void UpdateTable(DataTable table)
        {
            if (DataAdapter == null)
                throw new InvalidOperationException("RetrieveTableForUpdate must be called before UpdateTable.");

            ServerConnector.CallVoid(() => DataAdapter.Update(table));
        }

        /// <summary>
        /// Executes the statement, returning the first column of the first row in the resultset returned
        /// </summary>
        public virtual object ExecuteScalar()
        {
            EnlistCommand();
            return ServerConnector.Call(() => Command.ExecuteScalar());
        }

        /// <summary>
        /// Executes a SQL statement that does not return a value
        /// </summary>
        public virtual void ExecuteNonQuery()
        {
            EnlistCommand();
            ServerConnector.CallVoid(() => Command.ExecuteNonQuery());
        }

        /// <summary>
        /// Start the execution of the command in read mode
        /// </summary>
        public virtual void BeginRead()
        {
            EnlistCommand();
            DataReader = ServerConnector.Call(() => Command.ExecuteReader());
        }

        /// <summary>
        /// Maps the next row of the reader; false when there is none.
        /// </summary>
        public bool ReadNext<T>(Func<IDataRecord, T> mapping, out T result)
        {
            if (ServerConnector.Call(() => DataReader.Read()))
            {
                result = mapping(DataReader);
                return true;
            }

            result = default(T);
            return false;
        }

        /// <summary>
        /// Goes to the next result in the SQL batch execution
        /// </summary>
        public bool GotoNextResult()
        {
            return ServerConnector.Call(() => DataReader.NextResult());
        }

        /// <summary>
        /// Closes the reader opened by BeginRead.
        /// </summary>
        public void EndRead()
        {
            if (DataReader != null)
            {
                DataReader.Dispose();
                DataReader = null;
            }
        }

        public void Dispose()
        {
            EndRead();
            if (DataAdapter != null)
                DataAdapter.Dispose();
            Command.Dispose();
            if (!_isSharedConnector)
                ServerConnector.Dispose();
        }

        protected abstract DbCommand CreateCommandInstance(string statement);

        protected abstract ICommandParameters CreateParameters();

        protected abstract DbDataAdapter CreateDataAdapter();

        /// <summary>
        /// Lets a provider set its own options on a new command.
        /// </summary>
        protected virtual void SetSpecificCommandParameters(DbCommand command)
        {
        }

        /// <summary>
        /// The command runs in the connector's current transaction, which may have begun after
        /// the command was created.
        /// </summary>
        private void EnlistCommand()
        {
            Command.Transaction = ServerConnector.Transaction as DbTransaction;
        }
    }
}
