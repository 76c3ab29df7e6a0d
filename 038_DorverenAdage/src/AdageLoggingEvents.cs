using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.Adage
{
    /// <summary>
    /// Enum that will hold the Logging Events IDS generated in the ULS Logs for all the Feature receivers
    /// </summary>
    public enum AdageLoggingEvents
    {
        /// <summary>
        /// Values are used as event IDs in the ULS logs, so existing numbers should stay unchanged.
        /// </summary>
        AdageSiteCollectionFeatureReceiverIssue = 0,
        AdageWebFeatureReceiverIssue = 1

    }
}
