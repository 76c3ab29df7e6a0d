/*
 * Adapts the data-link connection that a driver creates to the Database base class, forwarding
 * connection state, catalog listing, connect, disconnect, queries, services and disposal to that
 * single connection. The constructor throws when the driver does not return an
 * IDataLinkConnection, so the other members use the field without null checks. Connect also
 * depends on the base class's disposed flag and connectionString, and Dispose sets that flag.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.DataLink;
using EltaNor.Common;

namespace EltaNor.DatabaseObjectModel.DataLink
{
    class DataLinkDatabase : Database, IDataLinkDatabase
    {
        private IDataLinkConnection connection;
        
        public DataLinkDatabase(DatabaseFactory _factory, Guid id, string _name, IDatabaseDriver driver)
            : base(_factory, _name)
        {
            // The as cast yields null for any other connection type, which the check below turns
            // into an exception.
            this.connection = driver.CreateConnection(id, _name) as IDataLinkConnection;

            if (this.connection == null)
            {
                throw new InvalidOperationException("Failed to create connection");
            }

            this.descriptor = new DatabaseDescriptor(ProviderType.Torvodex_DataLink, ServerVersion.Unknown);
        }

        #region Inherited Connection methods

        public override bool IsConnected
        {
            get { return connection.IsConnected; }
        }

        /// <summary>
        /// Returns null when the connection reports no list; otherwise each data-link name becomes
        /// a CatalogDescriptor with a null second argument, in sorted order.
        /// </summary>
        public override List<CatalogDescriptor> CatalogNames
        {
            get
            {
                List<string> datalinks = connection.AvailableDatalinks;

                if (datalinks == null)
                {
                    return null;
                }

                // Sorts, in place, the list object the connection returned.
                datalinks.Sort();

                List<CatalogDescriptor> descriptors = new List<CatalogDescriptor>(datalinks.Count);

                foreach (string datalink in datalinks)
                {
                    descriptors.Add(new CatalogDescriptor(datalink, null));
                }

                return descriptors;
            }
        }

        /// <summary>
        /// Returns false with a logged warning when disposed or without a connection string, and
        /// true without reconnecting when already connected.
        /// </summary>
        public override bool Connect()
        {
            if (disposed)
            {
                factory.Root.ApplicationLog.Warning(LogId.DatabaseConnectionInvalidOperation, "Trying to connect datalink database while driver already disposed.");
                return false;
            }

            if (connectionString == null || connectionString.IsEmpty)
            {
                factory.Root.ApplicationLog.Warning(LogId.DatabaseConnectionInvalidOperation, "Trying to connect datalink database with empty connection string.");
                return false;
            }

            if (connection.IsConnected)
            {
                // Driver already connected
                return true;
            }

            // The login time is recorded before the attempt, so it is updated even when Connect
            // fails.
            lastLoginTime = DateTime.Now;

            return connection.Connect(connectionString);
        }

        public override bool Disconnect()
        {
            if (!this.IsConnected)
            {
                return true;
            }

            return connection.Disconnect();
        }

        #endregion

        /// <summary>
        /// Returns null when not connected or when the connection yields no reader; otherwise the
        /// reader is wrapped for the IMemberDataReader interface.
        /// </summary>
        public IMemberDataReader ExecuteQuery(string query, int rowLimit, bool rowNumberAsIndex, bool showColumnNames)
        {
            if (!this.IsConnected)
            {
                return null;
            }

            IDataLinkDataReader reader = connection.ExecuteQuery(query, rowLimit, rowNumberAsIndex, showColumnNames);

            if (reader == null)
            {
                return null;
            }

            DataLinkMemberDataReader memberReader = new DataLinkMemberDataReader(reader);

            return memberReader;
        }

        public override void Dispose()
        {
            // The disposed flag stops the connection from being disposed twice; SuppressFinalize
            // runs on every call.
            if (!disposed)
            {
                connection.Dispose();
            
                disposed = true;
            }
            
            GC.SuppressFinalize(this);
        }

        public object GetService(System.Type serviceType)
        {
            if (this.connection != null)
            {
                return connection.GetService(serviceType);
            }

            return null;
        }
    }
}
