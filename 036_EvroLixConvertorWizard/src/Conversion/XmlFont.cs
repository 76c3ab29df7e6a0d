using System.Xml.Serialization;
using System.Drawing;

namespace EvroLix.ConvertorWizard.Conversion
{
	/// <summary>
	/// This structure is to keep and serialize font details to xml. It is used when serializing print macros and dmcol file needs to be created.
	/// </summary>
	public class XmlFont
	{
		/// <summary>
		/// Gets or sets the font's name (typeface) as string data type.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the font's size as float data type.
		/// </summary>
		public float Size { get; set; }

		/// <summary>
		/// Gets or sets the font's style as FontStyle enumeration.
		/// </summary>
		public FontStyle Style { get; set; }
	}
}
