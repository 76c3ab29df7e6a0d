using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace EvroLix.ConvertorWizard.Conversion
{
	/// <summary>
	/// The print layout object serializable to xml. It splits some info from quite severeal objects into one place to ease saving and loading.
	/// </summary>
	[Serializable]
	public class PrintLayout
	{
		/// <summary>
		/// Gets or sets whether the page numbering should be displayed.
		/// </summary>
		public bool PageNumbering { get; set; }

		/// <summary>
		/// Gets or sets the header definition.
		/// </summary>
		public PageCaption Header { get; set; }

		/// <summary>
		/// Gets or sets the footer definition.
		/// </summary>
		public PageCaption Footer { get; set; }

		/// <summary>
		/// Gets or sets the cover page definition.
		/// </summary>
		public SimplePage CoverPage { get; set; }

		/// <summary>
		/// Gets or sets the index page definition.
		/// </summary>
		public SimplePage IndexPage { get; set; }

		/// <summary>
		/// Loads print layout object from xml string.
		/// </summary>
		/// <param name="xml">The print layout.</param>
		/// <returns>The PrintLayout instance.</returns>
		public static PrintLayout Load(string xml)
		{
			// A failed parse or deserialize gives null, never an exception; the cleared resolver
			// keeps external DTDs and entities from being fetched.
			try
			{
				XmlTextReader reader = new XmlTextReader(xml, XmlNodeType.Document, null);
				reader.XmlResolver = null;
				XmlSerializer xmls = new XmlSerializer(typeof(PrintLayout));

				return xmls.Deserialize(reader) as PrintLayout;

			}
			catch (Exception)
			{
			}

			return null;
		}
	}

	/// <summary>
	/// The serializable class to hold page caption (header, footer).
	/// </summary>
	[Serializable]
	public class PageCaption
	{
		/// <summary>
		/// Gets or sets the caption text.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets whether the separator line should be drawn.
		/// </summary>
		public bool SeparatorLine { get; set; }

		/// <summary>
		/// Gets or sets the caption alignment.
		/// </summary>
		public HorizontalAlignment Alignment { get; set; }

		/// <summary>
		/// Gets or sets unparsed header text with alignment as prefix.
		/// </summary>
		public string CodedText
		{
			get
			{
				string text;
				// Any alignment that is neither Left nor Center is written as right. Example:
				// Center with "Page" gives "&CPage". A null Text still yields the bare prefix.
				if (Alignment == HorizontalAlignment.Left)
					text = "&L";
				else if (Alignment == HorizontalAlignment.Center)
					text = "&C";
				else
					text = "&R";

				text += Text;

				return text;
			}
			set
			{
				// A null or empty input clears Text but leaves Alignment as it was.
				if ((value == null) || (value.Length == 0))
				{
					Text = null;
					return;
				}

				// Codes are looked for in the order L, C, R, and the code is taken out wherever it
				// sits, not only at the start. Only the first match is removed. Without any code,
				// Text is kept whole and Alignment stays as it was.
				Text = value;

				// find the ordering char and save text without it, seek specified alignments
				if (Text.IndexOf("&L") >= 0)
				{
					Alignment = HorizontalAlignment.Left;
					Text = Text.Remove(Text.IndexOf("&L"), 2);
				}
				else if (Text.IndexOf("&C") >= 0)
				{
					Alignment = HorizontalAlignment.Center;
					Text = Text.Remove(Text.IndexOf("&C"), 2);
				}
				else if (Text.IndexOf("&R") >= 0)
				{
					Alignment = HorizontalAlignment.Right;
					Text = Text.Remove(Text.IndexOf("&R"), 2);
				}
			}
		}
	}

	/// <summary>
	/// The serializable object that holds definition for the simple one page report.
	/// </summary>
	[Serializable]
	public class SimplePage
	{
		/// <summary>
		/// Gets or sets the object definition as xml string.
		/// </summary>
		public string XmlReport { get; set; }

		/// <summary>
		/// Gets or sets the caption for the report. With enabled dynamic caption its value identificator (formName).
		/// </summary>
		public string Caption { get; set; }

		/// <summary>
		/// Gets or sets the xml encoded description in primitive fileds of the font.
		/// </summary>
		public XmlFont XmlFont { get; set; }

		/// <summary>
		/// Gets or sets the caption color.
		/// </summary>
		public string XmlCaptionColor { get; set; }

		/// <summary>
		/// Gets or sets the caption valignment.
		/// </summary>
		public System.Windows.Forms.VisualStyles.VerticalAlignment VAlign { get; set; }

		/// <summary>
		/// Gets or sets the caption alignment.
		/// </summary>
		public HorizontalAlignment HAlign { get; set; }
	}
}
