/*
 * Holds the unit and the weight as strings; the handler stores the weight re-rendered from a
 * parsed number.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class ShipmentWeight
    {
        #region Properties
        public string UOM { get; set; }
        public string Weight { get; set; }
        #endregion
    }
}
