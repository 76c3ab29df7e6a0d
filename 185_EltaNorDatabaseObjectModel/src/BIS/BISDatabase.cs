/*
 * Presents a BIS connection, created by a database driver, as a database. The constructor gets the
 * connection from the driver and starts the descriptor with an uninitialized version. Connect
 * fills in the version from the connection string once the connection succeeds. MetadataService
 * and ExecuteService both return null while disconnected. ExecuteService copies every error the
 * result reports onto the message stack before throwing, and otherwise wraps the result in a
 * BISMemberDataReader. Dispose releases the connection exactly once, guarded by the disposed flag.
 */
using System;
using System.Collections.Generic;

using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.BIS;

namespace EltaNor.DatabaseObjectModel.BIS
{
    using BIS = Dorveren.Reporting.DataProvider;

    class BISDatabase : Database, IBISDatabase
    {
        private IBISConnection connection;

        public BISDatabase(DatabaseFactory _factory, Guid id, string _name, IDatabaseDriver driver)
            : base(_factory, _name)
        {
            // The `as` cast turns a connection of the wrong type into null, so the check below
            // rejects both a missing connection and a non-BIS one.
            connection = driver.CreateConnection(id, _name) as IBISConnection;
            if (connection == null)
            {
                throw new InvalidOperationException("Failed to create connection");
            }
            // The version stays Uninitialized unless Connect later finds BIS83 or BIS84 in the
            // connection string.
            descriptor = new DatabaseDescriptor(ProviderType.BIS, ServerVersion.Uninitialized);
        }

        #region IBISDatabase Members

        public override bool IsConnected
        {
            get { return connection.IsConnected; }
        }

        public BIS.IMetadataService MetadataService
        {
            get
            {
                if (!connection.IsConnected)
                {
                    return null;
                }

                // Yields null when the connection offers no such service or offers it under
                // another type.
                return connection.GetService(typeof(BIS.IMetadataService)) as BIS.IMetadataService;
            }
        }

        public IMemberDataReader ExecuteService(string serviceUName, BISExecutionOption option)
        {
            if (!connection.IsConnected)
            {
                return null;
            }

            // A result that is not an IResultReader is logged with a generic message and aborts
            // the call.
            BIS.IResultReader result = connection.ExecuteService(serviceUName, option) as BIS.IResultReader;
            if (result == null)
            {
                Root.MessageStack.Add(MessageLevel.Error, "Export service execution failed due to an unknown error.");
                throw new InvalidOperationException("List calculation failed.");
            }

            // All reported errors are pushed before the single throw, so the caller sees each one,
            // not just the first.
            if (result.Errors != null && result.Errors.Length > 0)
            {
                foreach (string error in result.Errors)
                {
                    Root.MessageStack.Add(MessageLevel.Error, error);
                }
                throw new InvalidOperationException("List calculation failed.");
            }

            return new BISMemberDataReader(result, option);
        }
        #endregion

        public override bool Connect()
        {
            if (disposed)
            {
                factory.Root.ApplicationLog.Warning(LogId.Unknown, "Trying to connect BIS database while driver already disposed.");
                return false;
            }

            if (connectionString == null || connectionString.IsEmpty)
            {
                factory.Root.ApplicationLog.Warning(LogId.Unknown, "Trying to connect BIS database with empty connection string.");
                return false;
            }

            // An existing connection counts as success and leaves lastLoginTime and the descriptor
            // version untouched.
            if (connection.IsConnected)
            {
                return true;
            }

            // The login time is stamped before the attempt, so it also changes when the connect
            // fails.
            lastLoginTime = System.DateTime.Now;
            if (!connection.Connect(connectionString))
            {
                return false;
            }

            // An absent BISVersion attribute maps to Unknown, which matches neither branch below
            // and leaves the descriptor version as it was.
            BIS.ProviderVersion providerVersion = connectionString[ConnectionString.Attributes.BISVersion] != null
                                                      ? (BIS.ProviderVersion)
                                                        connectionString[ConnectionString.Attributes.BISVersion]
                                                      : BIS.ProviderVersion.Unknown;

            //Setting the descriptor version
            if (providerVersion == BIS.ProviderVersion.BIS83)
            {
                descriptor.setVersion(ServerVersion.BIS83);
            }
            else if (providerVersion == BIS.ProviderVersion.BIS84)
            {
                descriptor.setVersion(ServerVersion.BIS84);
            }


            return true;
        }

        public override bool Disconnect()
        {
            // Disconnecting an already disconnected database reports success without calling the
            // connection.
            if (!IsConnected)
            {
                return true;
            }

            return connection.Disconnect();
        }

        public override void Dispose()
        {
            // The flag makes a second Dispose skip the connection, which has already been
            // disposed.
            if (!disposed)
            {
                connection.Dispose();
                disposed = true;
            }

            GC.SuppressFinalize(this);
        }
    }
}
