/*
 * Holds the settings of a virtual cube as plain read-write properties, with Virtual fixed to true.
 */
using System.Xml;

namespace EltaNor.OlapObjectModel
{
    internal class VirtualCubeSettings : IPureCubeSettings
    {
        public bool Accessible { get; set; }
        public XmlDocument DefaultView { get; set; }
        public bool UseValueCache  { get; set; }
        public bool UseAttributeCache { get; set; }
        public CacheMode DimensionCacheMode { get; set; }
        public string RefreshMode { get; set; }
        /// <summary>
        /// Has no setter and is hard-wired to true, unlike the other settings.
        /// </summary>
        public bool Virtual { get { return true; } }
    }
}
