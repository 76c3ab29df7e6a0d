/*
 * Base for provider-specific database administration connections built from command-line
 * arguments. Subclasses supply the provider type and an ISqlExec, and they implement the script,
 * schema and attach/detach operations. CreateConnection turns this object's own arguments into a
 * connection string and an administration object. Disposing calls the subclass Close, and the
 * shared helpers send statements and queries through SqlExecConnection.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Logging;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Jobs.Execution;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Configuration;
using AlnoLix.Global;
using System.Data;

namespace SolviTix.Repository.AdminTools.Jobs.AdminConnection
{
    abstract class DbAdminConnection : ArgumentProvider, IDisposable
    {
        protected abstract DatabaseProviderType Provider
        {
            get;
        }

        protected abstract ISqlExec SqlExecConnection
        {
            get;
        }

        protected DbAdminConnection(IArgumentProvider arguments)
            : base(arguments)
        { }

        protected abstract void Close();

        public abstract void RunSqlScript(string scriptFile);

        public abstract void CreateSchema(string scriptFile);

        public abstract void DropSchema();

        public abstract void AttachDatabase();

        public abstract void DetachDatabase();

        /// <summary>
        /// The library's administration object is cast directly, so if it does not implement T this
        /// throws InvalidCastException rather than returning null.
        /// </summary>
        protected T CreateConnection<T>()
            where T : class, AlnoLix.ServerAPI.Administration.IDatabaseAdministration
        {
            var connectionBuilder = Common.ConnectionStringBuilder.Create(this);
            var connstring = connectionBuilder.ConnectionString;
            var conn = AlnoLix.ServerLibrary.Administration.DatabaseAdministration(connstring, Provider, string.Empty);
            return (T)conn;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Runs each command in order on the same ISqlExec. There is no catch, so the first failing
        /// command stops the rest.
        /// </summary>
        public void RunSqlScript(IEnumerable<string> script)
        {
            var sqlExec = SqlExecConnection;
            foreach (var cmd in script)
            {
                sqlExec.ExecuteNonQuery(cmd);
            }
        }

        public DataTable ExecuteReader(string query)
        {
            var table = SqlExecConnection.Execute(query);
            return table;
        }

        /// <summary>
        /// Succeeds only for a one-column row that holds an int, decimal or long; DBNull, strings
        /// and wider rows return false with value -1. Decimals round to the nearest integer (2.5
        /// becomes 2, 3.5 becomes 4). A long outside the int range throws OverflowException instead
        /// of returning false.
        /// </summary>
        public static bool TryReadSingleValue(DataRow row, out int value)
        {
            var success = false;
            value = -1;
            if (row.ItemArray.Length == 1)
            {
                var cell = row.ItemArray[0];
                if (cell != null)
                {
                    if (cell is int)
                    {
                        value = Convert.ToInt32(cell);
                        success = true;
                    }
                    else if (cell is decimal)
                    {
                        value = Convert.ToInt32(cell);
                        success = true;
                    }
                    else if (cell is long)
                    {
                        value = Convert.ToInt32(cell);
                        success = true;
                    }
                }
            }
            return success;
        }
    }
}
