using System;
using System.Collections.Generic;
using Torvodex.Alea.NetAPI;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.AleaNative;

namespace EltaNor.AleaDriver
{
    /// <summary>
    /// Driver over the Alea client's store: it lists the registered servers and creates
    /// AleaNativeConnections, each bridged by the host.
    /// </summary>
    internal class AleaNativeDriver : IDatabaseDriver
    {
        private IObjectModelRoot root;
        private IDatabaseDriverBridge bridge;
        private AleaStore aleaStore;

        /// <summary>
        /// Opens the Alea client's store; throws when the Alea API cannot be loaded.
        /// </summary>
        public AleaNativeDriver(IObjectModelRoot _root, IDatabaseDriverBridge _bridge)
        {
            root = _root;
            bridge = _bridge;
            aleaStore = new AleaStore();
        }

        public DatabaseDriverType Type
        {
            get { return DatabaseDriverType.NativeAlea; }
        }

        /// <summary>
        /// The names of the servers registered in the store, each once.
        /// </summary>
        public List<string> Servers
        {
            get
            {
                List<string> servers = new List<string>();
                foreach (IServer server in aleaStore.Servers)
                {
                    if (!servers.Contains(server.ServerName))
                        servers.Add(server.ServerName);
                }
                return servers;
            }
        }

        public IObjectModelRoot Root
        {
            get { return root; }
        }

        public AleaStore AleaStore
        {
            get { return aleaStore; }
        }

        /// <summary>
        /// Without a driver bridge the connection is returned with no bridge (it cannot connect).
        /// If the bridge factory returns null, null is returned.
        /// </summary>
        public IDatabaseConnection CreateConnection(Guid id, string name)
        {
            AleaNativeConnection connection = new AleaNativeConnection(this, id, name);
            if (bridge != null)
            {
                IDatabaseConnectionBridge connectionBridge = bridge.BridgeConnection(connection);
                if (connectionBridge == null)
                    return null;
                connection.SetConnectionBridge(connectionBridge as IAleaConnectionBridge);
            }
            return connection;
        }

        public void Dispose()
        {
        }
    }
}
