/*
 * Describes where one tracking event happened: an optional address plus the location code and
 * description text read from the response.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class ActivityLocation
    {
        #region Properties
        public Address ActivityAddress { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        #endregion
    }
}
