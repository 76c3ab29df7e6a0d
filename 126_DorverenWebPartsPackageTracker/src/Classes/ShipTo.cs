/*
 * Wraps the recipient address, which stays null until a response supplies one.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class ShipTo
    {
        #region Properties
        public Address ShipToAddress { get; set; }
        #endregion
    }
}
