/*
 * Builds the list of drivers this assembly offers: exactly one ODBODriver, bound to the given
 * object-model root and driver bridge.
 */
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.ODBODriver
{
    internal class DriverFactory
    {
        public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
        {
            var drivers = new List<IDatabaseDriver>();

            var odboDriver = new ODBODriver(root, bridge);
            drivers.Add(odboDriver);

            return drivers;
        }
    }
}
