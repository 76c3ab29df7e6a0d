/*
 * Holds the shipper's account number and address; the address stays null unless the response
 * includes one.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class Shipper
    {
        #region Properties
        public string ShipperNumber { get; set; }
        public Address ShipperAddress { get; set; }
        #endregion
    }
}
