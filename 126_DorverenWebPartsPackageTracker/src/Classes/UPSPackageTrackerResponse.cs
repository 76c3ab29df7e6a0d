/*
 * Collects everything parsed from one tracking response; the handler serializes it to JSON. The
 * constructor fills every property, so no top-level member is null: strings start empty, the
 * activity list starts empty, and the shipper, recipient and weight objects exist, although their
 * own members may remain null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class UPSPackageTrackerResponse
    {
        #region Contructor
        public UPSPackageTrackerResponse()
        {
            PackageResponseStatusCode = string.Empty;
            PackageResponseStatusDescription = string.Empty;
            PackageShipmentShipper = new Shipper();
            PackageShipmentShipTo = new ShipTo();
            PackageShipmentWeight = new ShipmentWeight();
            PackageShipmentIdentificationNumber = string.Empty;
            PackageDeliveryDate = string.Empty;
            PackagePickupDate = string.Empty;
            PackageTrackingNumber = string.Empty;
            // Starts empty; the handler appends one entry per Activity element, and an entry may
            // be null.
            PackageActivity = new List<Activity>();
        }
        #endregion

        #region Properties
        public string PackageResponseStatusCode { get; set; }
        public string PackageResponseStatusDescription { get; set; }
        public Shipper PackageShipmentShipper { get; set; }
        public ShipTo PackageShipmentShipTo { get; set; }
        public ShipmentWeight PackageShipmentWeight { get; set; }
        public string PackageShipmentIdentificationNumber { get; set; }
        public string PackagePickupDate { get; set; }
        public string PackageDeliveryDate { get; set; }
        public string PackageTrackingNumber { get; set; }
        public List<Activity> PackageActivity { get; set; }
        #endregion
    }
}
