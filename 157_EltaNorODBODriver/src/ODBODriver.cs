/*
 * Serves as the driver entry point for OLE DB for OLAP databases. It reports its type as
 * DATABASE_ODBO and exposes the object-model root from which each connection builds its exception
 * builder. It creates ODBOConnection objects and wraps each one in the optional driver bridge.
 */
using System;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.CBinding;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.ODBO;

using System.Runtime.InteropServices;

using EltaNor.Common.Tools;

using EltaNor.DatabaseInterfaces.Query.Exceptions;

namespace EltaNor.ODBODriver
{
    public class ODBODriver : IDatabaseDriver, IDisposable
    {
        private IObjectModelRoot m_pRoot;
        private IDatabaseDriverBridge m_pBridge = null;

        public ODBODriver(IObjectModelRoot pRoot, IDatabaseDriverBridge pBridge)
        {
            m_pRoot = pRoot;
            m_pBridge = pBridge;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool p)
        {
        }

        private void DisposeHandle()
        {
        }

        public virtual DatabaseDriverType Type
        {
            get
            {
                return DatabaseDriverType.DATABASE_ODBO;
            }
        }

        public virtual IObjectModelRoot Root
        {
            get
            {
                return m_pRoot;
            }
        }

        public virtual List<string> Servers
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Each call makes a new connection with the given id and name. Without a driver bridge,
        /// the bare connection is returned. Otherwise a null connection bridge makes the method
        /// assert in debug builds and return null, so callers must handle null.
        /// </summary>
        public virtual IDatabaseConnection CreateConnection(Guid id, string name)
        {
            ODBOConnection pConnection = new ODBOConnection(this, id, name);
            if (m_pBridge != null)
            {
                IDatabaseConnectionBridge pBridge = m_pBridge.BridgeConnection(pConnection);
                if (pBridge == null)
                {
                    System.Diagnostics.Debug.Assert(false, "ODBODriver: Cannot create connection bridge.");
                    return null;
                }
                pConnection.SetConnectionBridge(pBridge as IODBOConnectionBridge);
            }
            return pConnection;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
