/*
 * Holds the settings of one page header or footer and maps them to and from XML through the
 * XmlLoader and XmlBuilder helpers, while the DataContract attributes expose the same properties
 * to data contract serialization. Load reads the attributes and elements found on the currently
 * selected node, and Save writes the same layout but skips empty text, an empty color and a null
 * font.
 */
using System.Runtime.Serialization;
using System.Drawing;
using System.Globalization;

using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Books
{
	[DataContract]
	public class PageCaption
	{
		[DataMember]
		public bool Enabled { get; set; }

		[DataMember]
		public string Text { get; set; }

		[DataMember]
		public TextHAlignment Alignment { get; set; }

		[DataMember]
		public Color Color { get; set; }

		[DataMember]
		public Font Font { get; set; }

		[DataMember]
		public bool UseLineSeparator { get; set; }

		public PageCaption()
		{
			Alignment = TextHAlignment.Left;
			// Color.Empty stands for no color, and Save leaves out the Color element in that case.
			Color = Color.Empty;
		}

		internal void Load(XmlLoader loader)
		{
			loader.ReadAttribute<bool>("Enabled", value => Enabled = value);

			loader.ReadElement<string>("Text", value => Text = value);
			loader.ReadElement<TextHAlignment>("Alignment", value => Alignment = value);
			loader.ReadElement<bool>("UseLineSeparator", value => UseLineSeparator = value);

			string color;
			if (loader.ReadElement<string>("Color", out color))
			{
				System.Drawing.Color parsed = System.Drawing.Color.FromName(color);
				int argb;
				// A value that is not a known color name is tried as hex ARGB, which is the form
				// Color.Name takes for colors built with FromArgb. For example, "FF0000FF" parses
				// to opaque blue. If the hex parse fails, the result of FromName is kept.
				if (!parsed.IsKnownColor && int.TryParse(color, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
				{
					parsed = System.Drawing.Color.FromArgb(argb);
				}
				Color = parsed;
			}

			// The font is a child element, so it is unselected after loading and later reads go
			// back to the caption node.
			if (loader.SelectElement("Font"))
			{
				Font = new Font();
				Font.Load(loader);
				loader.UnselectElement();
			}
		}

		internal void Save(XmlBuilder builder)
		{
			builder.AddAttribute("Enabled", Enabled);

			if (!string.IsNullOrEmpty(Text))
			{
				builder.AddElement("Text", Text);
			}

			builder.AddElement("Alignment", Alignment);

			if (Color != Color.Empty)
			{
				builder.AddElement("Color", Color.Name);
			}

			builder.AddElement("UseLineSeparator", UseLineSeparator);

			if (Font != null)
			{
				builder.BeginElement("Font");
				Font.Save(builder);
				builder.EndElement();
			}
		}
	}
}
