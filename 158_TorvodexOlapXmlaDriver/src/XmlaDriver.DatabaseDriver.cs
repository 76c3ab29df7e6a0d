/*
 * Implements the database-driver contract for XMLA. It keeps the object-model root and bridge,
 * creates XmlaConnection objects, and changes process-wide ServicePointManager settings in its
 * constructor. The certificate-validation callback added there is removed in Dispose, so the
 * driver must be disposed to detach its validator.
 */
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseInterfaces.Xmla;
using System;
using System.Collections.Generic;

namespace Torvodex.Olap.XmlaDriver
{
    public class XmlaDriver : IDatabaseDriver
    {
        private IObjectModelRoot m_pRoot;
        private IDatabaseDriverBridge m_bridge;
        private ServerValidator m_validator;

        public XmlaDriver(IObjectModelRoot pRoot, IDatabaseDriverBridge pBridge)
        {
            m_pRoot = pRoot;
            m_bridge = pBridge;
            m_validator = new ServerValidator();

            // Both settings are static and apply to every later HTTP connection in the process,
            // not just this driver's.
            System.Net.ServicePointManager.UseNagleAlgorithm = false; // sends multiple packets by default,causes of sending http 100-continue packets
            System.Net.ServicePointManager.Expect100Continue = false; // importantly before 2.0 framework response stream gets closed
            // The callback list is global: each driver instance adds its own validator, which
            // stays referenced until Dispose removes it.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += m_validator.Validate;
        }

        internal ServerValidator Validator { get { return m_validator; } }

        #region IDatabaseDriver implementation
        public IObjectModelRoot Root { get { return m_pRoot; } }
        public DatabaseDriverType Type { get { return DatabaseDriverType.Xmla; } }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public List<string> Servers { get { return null; } }

        public IDatabaseConnection CreateConnection(Guid id, string name)
        {
            XmlaConnection conn = new XmlaConnection(this, id, name);

            if (m_bridge != null)
            {
                IDatabaseConnectionBridge bridge = m_bridge.BridgeConnection(conn);
                // A bridge that refuses the connection makes CreateConnection return null, and the
                // new connection is dropped.
                if (bridge == null) return null;
                // The as cast passes null when the bridge does not implement
                // IXmlaConnectionBridge.
                conn.SetConnectionBridge(bridge as IXmlaConnectionBridge);
            }
            return conn;
        }
        #endregion

        public void Dispose()
        {
            // Removes the same validator's delegate that the constructor added.
            System.Net.ServicePointManager.ServerCertificateValidationCallback -= m_validator.Validate;
        }
    }
}
