/*
 * Builds the list of drivers this assembly offers: one DataLinkDriver, or an empty list when its
 * constructor throws, for example because the csAgora type cannot be resolved.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.DataLinkDriver
{
    public static class DriverFactory
    {
        public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
        {
            List<IDatabaseDriver> drivers = new List<IDatabaseDriver>();

            try
            {
                DataLinkDriver dataLinkDriver = new DataLinkDriver(root, bridge);
                drivers.Add(dataLinkDriver);
            }
            catch (Exception)
            {
            }

            return drivers;
        }
    }
}
