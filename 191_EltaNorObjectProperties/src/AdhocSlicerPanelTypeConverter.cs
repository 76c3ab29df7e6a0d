/*
 * Declares a converter that overrides nothing, so every behavior comes from TypeConverter itself.
 */
using System.ComponentModel;

namespace EltaNor.ObjectProperties
{
	internal sealed class AdhocSlicerPanelTypeConverter : TypeConverter
	{
	
	}
}
