/*
 * Builds this assembly's driver list, which holds one XmlaDriver wired to the given object-model
 * root and bridge.
 */
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using System;
using System.Collections.Generic;

namespace Torvodex.Olap.XmlaDriver
{
    public static class DriverFactory
    {
        public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
        {
            List<IDatabaseDriver> drivers = new List<IDatabaseDriver>();

            try
            {
                IDatabaseDriver driver = new XmlaDriver(root, bridge);
                drivers.Add(driver);
            }
            catch (Exception)
            {
                // An exception from the constructor yields null rather than an empty list, so
                // callers must check for null.
                drivers = null;
            }

            return drivers;
        }
    }
}
