/*
 * Builds the list holding the one BIS driver. A missing proxy assembly is reported but the driver
 * is still created; a constructor exception is logged and leaves the list empty.
 */
using System;
using System.Collections.Generic;
using QuateTo.Tools;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.BISDriver
{
    public static class DriverFactory
    {
        public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
        {
            List<IDatabaseDriver> list = new List<IDatabaseDriver>();

            try
            {
                BISDriver.TestBISProxyAvailability();
            }
            catch (Exception)
            {
                root.MessageStack.Add(MessageLevel.Error, "BIS connection support is not installed.");
            }

            try
            {
                BISDriver driver = new BISDriver(root, bridge);
                list.Add(driver);
            }
            catch (Exception e)
            {
                root.MessageStack.Add(e);
            }

            return list;
        }
    }
}
