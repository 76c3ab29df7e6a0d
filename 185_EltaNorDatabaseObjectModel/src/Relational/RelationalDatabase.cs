/*
 * Database for the relational provider that holds one IRelationalConnection created by the driver
 * and passes connect, disconnect and dispose on to it. Connect refuses after dispose or without a
 * connection string, and reports success at once when already connected.
 */
using System;

namespace EltaNor.DatabaseObjectModel.Relational
{
    using Common;
    using DatabaseInterfaces;
    using DatabaseInterfaces.ODBO;
    using DatabaseInterfaces.Relational;

    internal class RelationalDatabase: Database, IRelationalDatabase
    {
        IRelationalConnection connection;

        public RelationalDatabase(DatabaseFactory _factory, Guid id, string _name, IDatabaseDriver driver, ProviderDriver relDriver)
            : base(_factory, _name)
        {
            // The "as" cast gives null when the driver's connection is not relational, and the
            // constructor then throws.
            this.connection = driver.CreateConnection(id, _name) as IRelationalConnection;
            if(this.connection == null)
                throw new InvalidOperationException("Failed to create connection");
            this.descriptor = new DatabaseDescriptor(ProviderType.Relational, relDriver, ServerVersion.Invalid);
        }

        #region IDatabase interface

        public override bool IsConnected { get { return connection.IsConnected; } }

        public override bool Connect()
        {
            if(disposed)
            {
                factory.Root.ApplicationLog.Warning(LogId.RelationalDatabaseInvalidConnectionState, "Trying to connect relational database while driver already disposed.");
                return false;
            }

            if(this.connectionString == null || this.connectionString.IsEmpty)
            {
                factory.Root.ApplicationLog.Warning(LogId.RelationalDatabaseInvalidConnectionState, "Trying to connect relational database with empty connection string.");
                return false;
            }

            // An open connection returns true without updating the login time.
            if(this.connection.IsConnected)
                return true;

            // The login time is set before the attempt, so it changes even when Connect fails.
            this.lastLoginTime = DateTime.Now;

            return this.connection.Connect(this.connectionString);
        }

        public override bool Disconnect()
        {
            // A closed connection counts as a successful disconnect.
            if(this.connection.IsConnected == false)
                return true;
            return this.connection.Disconnect();
        }

        public override void Dispose()
        {
            // The flag makes a second Dispose skip the connection, which is disposed only once.
            if(!disposed)
            {
                this.connection.Dispose();

                disposed = true;
            }
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
