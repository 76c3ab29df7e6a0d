/*
 * Keeps one colour per MDX symbol type and turns them, together with a font, into the RTF header
 * that starts the coloured output. SetForeGroundColor stores a colour, rebuilds the header and
 * raises OnRftHeaderChange with the changed type and the new header. GenerateRtfHeader also
 * assigns each coloured type its \cf tag, so GetForeGroundColorTag returns null until a header has
 * been built.
 */
namespace EltaNor.MdxEditor.Document
{
	using System;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms ;
	using System.Collections;

	internal class FormatStore
	{

		private Color backGroundColor;

		/// <summary>
		/// Seeded in the constructor for nine symbol types; only these have a colour to read.
		/// </summary>
		private Hashtable foreGraundColors;
		/// <summary>
		/// Filled only by GenerateRtfHeader, which maps each coloured type to its \cf tag string.
		/// </summary>
		private Hashtable foreGraundColorsTag;

		private string rtfHeader;

		internal event DelegateRtfHeaderChange OnRftHeaderChange;

		internal string RtfHeader
		{
			get{return rtfHeader;}
		}

		internal FormatStore()
		{
			this.backGroundColor = SystemColors.Window;

			this . foreGraundColors = new Hashtable ();
			foreGraundColorsTag = new Hashtable();
			this.foreGraundColors [  ESymbolType.eFunction] = SystemColors.WindowText ;
			this.foreGraundColors [	 ESymbolType.eIdentifier] = SystemColors.WindowText ;
			this.foreGraundColors [	 ESymbolType.eKeyword] = SystemColors.WindowText ;
			this.foreGraundColors [  ESymbolType.eNumber] = SystemColors.WindowText ;
			this.foreGraundColors [  ESymbolType.eProperties] = SystemColors.WindowText ;
			this.foreGraundColors [	 ESymbolType.eString] = SystemColors.WindowText ;
			this.foreGraundColors [	 ESymbolType.eSymbol] =SystemColors.WindowText ;
			this.foreGraundColors [	 ESymbolType.eUnknown] = SystemColors.Window ;
			this.foreGraundColors [  ESymbolType.eWhiteSpace ] = SystemColors.Window ;
		}

		internal string GetForeGroundColorTag(ESymbolType symbolType)
		{
			return ((string)this.foreGraundColorsTag[symbolType]);
		}

		internal Color GetForeGroundColor(ESymbolType symbolType)
		{
			return ( (Color) this.foreGraundColors[symbolType]);
		}

		internal void SetForeGroundColor(ESymbolType symbolType,Color newColor,Font textFont)
		{
			this.foreGraundColors[symbolType]= newColor;
			GenerateRtfHeader(textFont);
			if(OnRftHeaderChange != null)
			{
				ArgsOfRtfHeaderChange argsOfRtfHeaderChange =
					new ArgsOfRtfHeaderChange(symbolType,this.rtfHeader);
				this.OnRftHeaderChange(this,argsOfRtfHeaderChange);
			}
		}

		internal void GenerateRtfHeader(Font textFont)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Length = 0;

			// The header embeds the font's family name and size, so a font is required.
			if(textFont==  null)
				throw new System.ArgumentNullException("textFont isn't set");
			
			builder.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fnil\\fprq1\\fcharset0 ");
			builder.Append ( textFont.FontFamily.GetName(0) );
			builder.Append(";}}");
			builder.Append("{\\colortbl ;");

			Color colour =Color.Red;
			string colourString;
			string temp;
			int tagIndex = 1;
			// Tags are numbered from 1 in Hashtable enumeration order and skip eUnknown and
			// eWhiteSpace. The other seven types get \cf1 to \cf7, in the same order their colours
			// are appended, with the leading empty entry as colour 0.
			foreach (ESymbolType key in this.foreGraundColors.Keys )
			{
				switch(key)
				{
					case ESymbolType.eUnknown:
					case ESymbolType.eWhiteSpace:
						continue;
					default:
						temp = "\\cf" + tagIndex ++ +" "  ;
						this.foreGraundColorsTag[key] = temp;
						colour = (Color)foreGraundColors[key];

						colourString =  "\\red"+colour.R +"\\green"  +colour.G +"\\blue" +colour.B + ";";
						builder.Append (colourString );
						break ;
				}
			}
			builder.Append("}");
			// \fs takes half-points, so a 10-point font is written as \fs20.
			builder.Append("\\viewkind4\\uc1\\pard\\cf0\\lang1033\\f0\\fs");
			double fontSize = textFont.SizeInPoints * 2;
			fontSize = Math.Round (fontSize);
			builder.Append(fontSize.ToString());
			builder.Append(" ");
			this.rtfHeader =  builder.ToString();
		}
	}

	/// <summary>
	/// Carries the symbol type whose colour changed and the rebuilt header to OnRftHeaderChange
	/// handlers.
	/// </summary>
	internal class ArgsOfRtfHeaderChange : System.EventArgs
	{
		internal ESymbolType colorOfSymbol;
		internal string newRtf;

		internal ArgsOfRtfHeaderChange(ESymbolType colorOfSymbol,string newRtf)
		{
			this.colorOfSymbol = colorOfSymbol;
			this.newRtf = newRtf;
		}
	}

	internal delegate void DelegateRtfHeaderChange(object source,ArgsOfRtfHeaderChange e);

}
