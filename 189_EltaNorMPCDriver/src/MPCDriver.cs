using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.MPC;

namespace EltaNor.MPCDriver
{
	/// <summary>
	/// MPC driver: creates MPCConnections, which reach the planning server through the
	/// DatasourceConnector library, and lets the host bridge each one.
	/// </summary>
	public class MPCDriver : IDatabaseDriver, IDisposable
	{
		private IObjectModelRoot m_root;
		private IDatabaseDriverBridge m_bridge;

		public MPCDriver(IObjectModelRoot root, IDatabaseDriverBridge bridge)
		{
			m_root = root;
			m_bridge = bridge;
		}

		public DatabaseDriverType Type
		{
			get { return DatabaseDriverType.MPC; }
		}

		public IObjectModelRoot Root
		{
			get { return m_root; }
		}

		public List<string> Servers
		{
			get { return null; }
		}

		/// <summary>
		/// Without a driver bridge the connection is returned with no bridge. If the bridge factory
		/// returns null, the connection is dropped and null is returned.
		/// </summary>
		public IDatabaseConnection CreateConnection(Guid id, string name)
		{
			MPCConnection connection = new MPCConnection(this, id, name);
			if (m_bridge != null)
			{
				IDatabaseConnectionBridge bridge = m_bridge.BridgeConnection(connection);
				if (bridge == null)
					return null;
				connection.SetConnectionBridge(bridge as IMPCConnectionBridge);
			}
			return connection;
		}

		public void Dispose()
		{
		}
	}
}
