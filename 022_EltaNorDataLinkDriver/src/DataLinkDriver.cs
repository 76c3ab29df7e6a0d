/*
 * Creates DatalinkConnection objects for the database layer and, outside web apps, wires each to a
 * connection bridge obtained from the bridge given to the constructor. Construction first
 * references the csAgora type, so an exception there stops the driver from being built.
 */
using System;
using System.Collections.Generic;
using Agora.Gateway;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.DataLink;

namespace EltaNor.DataLinkDriver
{
    class DataLinkDriver : IDatabaseDriver
    {
        private readonly IObjectModelRoot root;
        readonly IDatabaseDriverBridge bridge;

        public DataLinkDriver(IObjectModelRoot _root, IDatabaseDriverBridge _bridge)
        {
            root = _root;
            bridge = _bridge;

            TestDataLinksAvailability();
        }

        public DatabaseDriverType Type
        {
            get { return DatabaseDriverType.DataLink; }
        }

        public System.Collections.Generic.List<string> Servers
        {
            // No server list is offered; callers get null.
            get { return null; }
        }

        public IDatabaseConnection CreateConnection(Guid id, string name)
        {
            // Outside web apps a null bridge means no connection is returned. The as cast turns a
            // bridge of another type into null, and Connect then returns false.
            DatalinkConnection connection = new DatalinkConnection(this, id, name);

            if (Root.ApplicationInfo.Type != ApplicationType.WebApp)
            {
                IDatabaseConnectionBridge databaseConnectionBridge = bridge.BridgeConnection(connection);
                if (databaseConnectionBridge == null)
                    return null;

                connection.SetConnectionBridge(databaseConnectionBridge as IDataLinkConnectionBridge);
            }

            return connection;
        }

        public void Dispose()
        {
        }

        public IObjectModelRoot Root
        {
            get { return root; }
        }

        private static void TestDataLinksAvailability()
        {
            Type type = typeof (csAgora);
            if (type == null)
                throw new InvalidOperationException();  
        }
    }
}
