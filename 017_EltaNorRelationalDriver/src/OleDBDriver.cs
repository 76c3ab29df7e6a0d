/*
 * Relational driver that creates connections and links each one to a bridge on the application
 * side. CreateConnection builds an OleDBConnection, asks the driver bridge for a connection bridge
 * and passes it in. The bridge is cast with as, so one that is not a relational bridge leaves the
 * connection unbridged. Without a driver bridge, or when no connection bridge comes back, it
 * returns null.
 */
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using System;

namespace EltaNor.RelationalDriver
{
    class OleDBDriver : IDatabaseDriver
    {
        private IObjectModelRoot root;
        private IDatabaseDriverBridge bridge;

        public OleDBDriver(IObjectModelRoot _root, IDatabaseDriverBridge _bridge)
        {
            this.root = _root;
            this.bridge = _bridge;
        }

        #region IDatabaseDriver Members

        public DatabaseDriverType Type
        {
            get { return DatabaseDriverType.Relational; }
        }

        public List<string> Servers
        {
            get { return null; }
        }

        public IDatabaseConnection CreateConnection(Guid id, string name)
        {
            // A driver built without a bridge can never produce connections.
            if (this.bridge == null)
                return null;

            // Create instance of driver specific connection.
            OleDBConnection db = new OleDBConnection(this, id, name);

            // Ask driver bridge (in application code) to bridge connection.
            IDatabaseConnectionBridge bridge = this.bridge.BridgeConnection(db);
            // A connection without its bridge could not connect or list anything, so null is
            // returned instead of the half-built object.
            if (bridge == null)
                return null;

            // Set bridge.
            db.SetConnectionBridge(bridge as EltaNor.DatabaseInterfaces.Relational.IRelationalConnectionBridge);

            return db;
        }

        public void Dispose()
        {}

        #endregion
    }
}
