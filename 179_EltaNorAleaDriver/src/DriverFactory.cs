/*
 * Builds the list of drivers offered to the host, which holds one AleaNativeDriver made from the
 * root and the bridge. If the constructor throws, the error is added to the root's message stack
 * and null is returned instead of a list, so callers must expect null.
 */
using System;
using System.Collections.Generic;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.AleaDriver
{
    /// <summary>
    /// Class that allows client to use the driver.
    /// </summary>
    public static class DriverFactory
    {
        /// <summary>
        /// Creates the driver.
        /// </summary>
        /// <returns>The driver.</returns>
        public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
        {
            List<IDatabaseDriver> drivers = new List<IDatabaseDriver>();
            try
            {
                AleaNativeDriver driver = new AleaNativeDriver(root, bridge);
                drivers.Add(driver);
            }
            catch (Exception ex)
            {
                root.MessageStack.Add(Resources.Strings.ERROR_NATIVE_DRIVER_NOT_FOUND, ex.Message);
                return null;
            }
            return drivers;
        }
    }
}
