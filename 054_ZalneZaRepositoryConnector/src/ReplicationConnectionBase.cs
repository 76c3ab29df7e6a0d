/*
 * Base for replication connections that wraps a DatabaseConnector, forwards the transaction calls
 * to it, and creates commands with a timeout read from the settings table. The timeout is loaded
 * by a query on the same connector the first time it is needed and then cached. Disposing releases
 * only the connection lock handed to the constructor, never the connector, and that lock may be
 * null.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Connector
{
    public abstract class ReplicationConnectionBase : IDisposable
    {
        protected ReplicationConnectionBase(DatabaseConnector connector, IDisposable connectionLock)
        {
            ArgumentValidator.IsNotNull("connector", connector);
            Connector = connector;
            _connectionLock = connectionLock;
        }

        protected DatabaseConnector Connector { get; private set; }

        public DatabaseCommand CreateCommand(string statement, System.Data.CommandType commandType = System.Data.CommandType.Text)
        {
            var command = Connector.CreateCommand(statement, commandType);
            // The first command created also triggers the settings query inside GetCommandTimeout.
            command.Timeout = GetCommandTimeout();
            return command;
        }

        public void BeginTransaction()
        {
            Connector.BeginTransaction();
        }

        public void CommitTransaction()
        {
            Connector.CommitTransaction();
        }

        public void RollbackTransaction()
        {
            Connector.RollbackTransaction();
        }

        public bool InTransaction
        {
            get { return Connector.InTransaction; }
        }

        public void Dispose()
        {
            if (_connectionLock != null)
            {
                _connectionLock.Dispose();
                // Cleared so that a second Dispose call does nothing.
                _connectionLock = null;
            }
        }


        /// <summary>
        /// -1 means not loaded yet; after the first GetCommandTimeout call the value is always 0 or
        /// more, so the settings query runs at most once per instance.
        /// </summary>
        private int _commandTimeout = -1;
        private IDisposable _connectionLock;

        protected int GetCommandTimeout()
        {
            if (_commandTimeout < 0)
            {
                try
                {
                    // The empty {0} leaves no extra text between the table name and WHERE in the
                    // select template.
                    var sql = string.Format(ConnectorConstants.SystemSettingSelectCommand, "", ConnectorConstants.CommandTimeoutSetting);
                    using (var cmd = Connector.CreateCommand(sql, System.Data.CommandType.Text))
                    {
                        // Get the actual value for the modelpublishing command timeout from the settings table
                        var storedTimeout = cmd.ExecuteScalar();
                        if (storedTimeout != null)
                        {
                            // The cast expects the stored value to be a string; a value of another
                            // type or text that is not numeric throws, and the catch below then
                            // sets 0.
                            var storedValue = (string)storedTimeout;
                            _commandTimeout = Convert.ToInt32(storedValue);
                        }
                        // Covers both a missing setting (still -1) and a negative stored value;
                        // for example, "-5" becomes 0.
                        if (_commandTimeout < 0)
                        {
                            _commandTimeout = 0;
                        }
                    }
                }
                catch
                {
                    // In case of any error make sure the command timeout is not affected..
                    _commandTimeout = 0;
                }
            }
            return _commandTimeout;
        }
    }
}
