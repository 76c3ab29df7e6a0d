/*
 * Holds the font and seven colours used to colour XML as RTF, and builds the RTF header that
 * declares them. Each public tag field selects one colour by its position in the colour table, so
 * the fields and the order of the colour appends in GenerateRtfHeader must stay in step. The
 * constructor and every setter rebuild the header immediately, so RtfHeader reflects the latest
 * values.
 */
using System;
using System.Drawing;
namespace EltaNor.XMLViewer.Document
{
	public class FormatStore
	{
		/* The RTF header defines all the colours and things to be used.
		* The string \\cfX has to match order with the colours defined
		* intrinsically. \\cf1 for example, selects the 2nd colour in
		* the list (as \\cf0 is automatically added by RichTextBox).
		* So make sure if you change one it is reflected in the other.
		* The \\cfX flags are used in the parser.
		*/
		public string AttributeTag = "\\cf1 ";
		public string AttributeTextTag = "\\cf2 ";
		public string SymbolTag = "\\cf3 ";
		public string TagTag = "\\cf4 ";
		public string TagTextTag = "\\cf5 ";
		public string CommentTag = "\\cf6 ";
		public string CdataTag = "\\cf7 ";
		private Font font;
		private string rtfHeader;
		private Color attribute;
		private Color attributeText;
		private Color symbol;
		private Color tag;
		private Color tagText;
		private Color comment;
		private Color cdata;

		/// <summary>
		/// Setting the font rebuilds the header, because the font's family name and size are
		/// written into it.
		/// </summary>
		public Font Font 
		{
			get{ return font; }
			set { this.font = value; GenerateRtfHeader();}
		}

		public string RtfHeader 
		{ 
			get
			{
				// Rebuilds the header first if it is null or empty.
				if(rtfHeader == null || rtfHeader.Length == 0)
				{
					GenerateRtfHeader();
				}
				return rtfHeader; 
			}
		}

		public Color Attribute
		{
			get{ return attribute;}
			set{ attribute = value; GenerateRtfHeader();}
		}

		public Color AttributeText
		{
			get{ return attributeText;}
			set{ attributeText = value; GenerateRtfHeader();}
		}

		public Color Symbol
		{
			get{ return symbol;}
			set
			{ 
				symbol = value; GenerateRtfHeader();
			}
		}

		public Color Tag
		{
			get{ return tag;}
			set {tag=value; GenerateRtfHeader();}
		}

		public Color TagText
		{
			get{ return tagText;}
			set{tagText=value; GenerateRtfHeader();}
		}

		public Color Comment
		{
			get{ return comment;}
			set{comment=value; GenerateRtfHeader();}
		}

		public Color Cdata
		{
			get{ return cdata;}
			set{cdata=value; GenerateRtfHeader();}
		}
		public FormatStore()
		{
			// Defaults: Courier New at 10 points, with a fixed colour for each kind of XML piece.
			font = new Font("Courier New",10);
			symbol = System.Drawing.Color.Blue;
			attribute = System.Drawing.Color.Red;
			attributeText = System.Drawing.Color.Blue;
			tag = System.Drawing.Color.Maroon;
			tagText = System.Drawing.Color.Black;
			comment = System.Drawing.Color.Gray;
			cdata = System.Drawing.Color.Black;

			GenerateRtfHeader();
		}

		private void GenerateRtfHeader()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Length = 0;
			builder.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fnil\\fprq1\\fcharset0 ");
			builder.Append(this.font.FontFamily.GetName(0));
			builder.Append(";}}");
			builder.Append("{\\colortbl ;");

			// Colours are appended in tag order: attribute is entry 1 (\cf1) and cdata is entry 7
			// (\cf7).
			string colour = "\\red" + attribute.R + "\\green" + attribute.G + "\\blue" + attribute.B + ";";
			builder.Append(colour);

			colour = "\\red" + attributeText.R + "\\green" + attributeText.G + "\\blue" + attributeText.B + ";";
			builder.Append(colour);

			colour = "\\red" + symbol.R + "\\green" + symbol.G + "\\blue" + symbol.B + ";";
			builder.Append(colour);

			colour = "\\red" + tag.R + "\\green" + tag.G + "\\blue" + tag.B + ";";
			builder.Append(colour);

			colour = "\\red" + tagText.R + "\\green" + tagText.G + "\\blue" + tagText.B + ";";
			builder.Append(colour);

			colour = "\\red" + comment.R + "\\green" + comment.G + "\\blue" + comment.B + ";";
			builder.Append(colour);

			colour = "\\red" + cdata.R + "\\green" + cdata.G + "\\blue" + cdata.B + ";";
			builder.Append(colour);

			builder.Append("}");

			builder.Append("\\viewkind4\\uc1\\pard\\cf0\\lang1033\\f0\\fs");
			// \fs takes half-points, so the default 10 points is written as \fs20.
			double fontSize = this.font.SizeInPoints * 2;
			fontSize = Math.Round(fontSize);
			builder.Append(fontSize.ToString());
			this.rtfHeader = builder.ToString();
		}
	}
}
