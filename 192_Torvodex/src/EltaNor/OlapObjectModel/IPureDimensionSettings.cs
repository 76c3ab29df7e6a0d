/*
 * Editable dimension values: access, attribute cache, cache mode and refresh mode. There are
 * primary and secondary attribute sources, each given as a cube name plus a field name. Virtual is
 * read-only.
 */
namespace EltaNor.OlapObjectModel
{
	public interface IPureDimensionSettings
	{
		bool Accessible { get; set; }
		bool UseAttributeCache { get; set; }
		CacheMode DimensionCacheMode { get; set; }
		string RefreshMode { get; set; }
		string PrimaryAttributeCube { get; set; }
		string PrimaryAttributeField { get; set; }
		string SecondaryAttributeCube { get; set; }
		string SecondaryAttributeField { get; set; }
		bool Virtual { get; }
	}
}
