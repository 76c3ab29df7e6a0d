using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.MPCDriver
{
	/// <summary>
	/// Class that allows client to use the driver.
	/// </summary>
	public static class DriverFactory
	{
		/// <summary>
		/// Each call builds a new list holding one new MPC driver bound to the given root and
		/// bridge.
		/// </summary>
		public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
		{
			List<IDatabaseDriver> drivers = new List<IDatabaseDriver>();
			drivers.Add(new MPCDriver(root, bridge));
			return drivers;
		}
	}
}
