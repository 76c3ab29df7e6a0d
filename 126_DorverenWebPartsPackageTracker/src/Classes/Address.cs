/*
 * A postal address used for the shipper, the recipient and each event location. The constructor
 * sets all six fields to empty strings, so once an Address object exists, any line absent from the
 * response serializes as an empty string rather than null.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class Address
    {
        #region Construcotr
        public Address()
        {
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            ZipCode = string.Empty;
            Country = string.Empty;
        }
        #endregion

        #region Properties
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        #endregion
    }
}
