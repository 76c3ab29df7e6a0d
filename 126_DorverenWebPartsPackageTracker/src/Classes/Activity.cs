/*
 * Holds one tracking event, pairing where it happened with its status; both stay null until the
 * handler sets them.
 */
using System;
using System.Xml.Serialization;

namespace Dorveren.WebParts.PackageTracker.Classes
{
    [Serializable]
    public class Activity
    {
        #region Properties
        public ActivityLocation PackageActivityLocation { get; set; }
        public ActivityStatus PackageActivityStatus { get; set; }
        #endregion
    }
}
