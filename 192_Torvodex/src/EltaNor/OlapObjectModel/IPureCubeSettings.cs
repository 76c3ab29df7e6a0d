/*
 * Editable cube values: an access flag, a default view held as an XmlDocument, value and attribute
 * cache flags, a cache mode and a refresh mode. Virtual is read-only.
 */
using System.Xml;

namespace EltaNor.OlapObjectModel
{
	public interface IPureCubeSettings
	{
		bool Accessible { get; set; }
		XmlDocument DefaultView { get; set; }
		bool UseValueCache { get; set; }
		bool UseAttributeCache { get; set; }
		CacheMode DimensionCacheMode { get; set; }
		string RefreshMode { get; set; }
		bool Virtual { get; }
	}
}
