/*
 * Represents one relational connection whose real work is handed to a connection bridge supplied
 * after construction. The driver creates the object, obtains a bridge for it and passes it in
 * through SetConnectionBridge. Until then the table and view lists return null and Connect and
 * Disconnect return false. Connect and Disconnect keep a local connected flag in step with what
 * the bridge reports. Dispose closes the bridge and drops it, which returns the object to its
 * unbridged state.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Relational;

namespace EltaNor.RelationalDriver
{
    class OleDBConnection : IRelationalConnection
    {
        private OleDBDriver parent;
        private Guid id;
        private string name;
        private IRelationalConnectionBridge bridge;
        private bool connected;

        public OleDBConnection(OleDBDriver _parent, Guid _id, string _name)
        {
            this.parent = _parent;
            this.id = _id;
            this.name = _name;
        }

        #region IDatabaseConnection Members

        public Guid ID 
        {
            get { return this.id; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public IDatabaseDriver Driver
        {
            get { return this.parent; }
        }

        public bool IsConnected
        {
            get { return this.connected; }
        }

        public StringCollection Tables
        {
            get
            {
                if (this.bridge == null)
                    return null;

                return this.bridge.GetTables();
            }
        }

        public StringCollection Views
        {
            get 
            {
                if (this.bridge == null)
                    return null;

                return this.bridge.GetViews();
            }
        }

        public bool Connect(ConnectionString connectionString)
        {
            if (this.bridge == null)
                return false;

            // A second Connect while connected returns true without calling the bridge, so a
            // different connection string has no effect until Disconnect succeeds.
            if (this.connected)
                return true;

            this.connected = this.bridge.Connect(connectionString.FullString);
            return this.connected;
        }

        public bool  Disconnect()
        {
            if (this.bridge == null)
                return false;

            // The flag is the inverse of the bridge result: a successful disconnect clears it and
            // a failed one sets it, even if it was false before; the return value reports success.
            this.connected = !this.bridge.Disconnect();
            return !this.connected;
        }

        public EltaNor.DatabaseInterfaces.IDataReader ExecuteQuery(string query)
        {
            return null;
        }

        public bool ExecuteQueryNoResult(string query)
        {
            return false;
        }

        public DataTable GetTable(string name)
        {
            throw new NotImplementedException("Do not use this method.");
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (this.bridge != null)
                this.bridge.Close();

            this.bridge = null;
        }

        #endregion

        /// <summary>
        /// OleDBDriver.CreateConnection calls this once after building the connection; passing null
        /// leaves the connection behaving as unbridged.
        /// </summary>
        public void SetConnectionBridge(IRelationalConnectionBridge _bridge)
        {
            this.bridge = _bridge;
        }
    }
}
