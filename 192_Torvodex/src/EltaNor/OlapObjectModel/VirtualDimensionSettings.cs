/*
 * Plain holder for dimension settings: every member is a settable auto-property except Virtual,
 * which returns true for each instance.
 */
namespace EltaNor.OlapObjectModel
{
    internal class VirtualDimensionSettings : IPureDimensionSettings
    {
        public bool Accessible { get; set; }

        public bool UseAttributeCache { get; set; }

        public CacheMode DimensionCacheMode { get; set; }

        public string RefreshMode { get; set; }

        public string PrimaryAttributeCube { get; set; }

        public string PrimaryAttributeField { get; set; }

        public string SecondaryAttributeCube { get; set; }

        public string SecondaryAttributeField { get; set; }

        public bool Virtual { get { return true; } }
    }
}
