/*
 * Builds the drivers this assembly provides: a new list holding one OleDB driver that shares the
 * caller's object model root and driver bridge.
 */
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.RelationalDriver
{
    public static class DriverFactory
    {
        #region Methods

        /// <summary>
        /// Each call makes a new list and a new driver instance, so nothing is cached between
        /// calls.
        /// </summary>
        public static IEnumerable<IDatabaseDriver> CreateDrivers(IObjectModelRoot root, IDatabaseDriverBridge bridge)
        {
            List<IDatabaseDriver> list = new List<IDatabaseDriver>();
            OleDBDriver db = new OleDBDriver(root, bridge);
            list.Add(db);
            return list;
        }

        #endregion
    }
}
