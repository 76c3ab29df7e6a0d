/*
 * Holds a tracking event's status type, status code, date and time, which the handler stores as
 * culture-formatted display strings rather than DateTime values.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class ActivityStatus
    {
        #region Properties
        public string StatusTypeCode { get; set; }
        public string StatusTypeDescription { get; set; }
        public string StatusCode { get; set; }
        public string ActivityDate { get; set; }
        public string ActivityTime { get; set; }
        #endregion
    }
}
