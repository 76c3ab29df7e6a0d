/*
 * Stores a font as serializable fields and rebuilds a System.Drawing Font from them. The style is
 * kept as four flags, and the size is scaled by 10,000 so that a long can hold fractional points.
 */
namespace EvroLix.ObjectModel.DrawObjects
{
    #region Using Directives

    using System.Drawing;

    using System.Xml.Serialization;

    #endregion

    [XmlRoot(ElementName = "FontActiveX")]
    public class FontActiveXData
    {
        public string Name;
        public long Size;

        public bool Bold;
        public bool Italic;
        public bool Underline;
        public bool Strikethrough;

        public short Charset;

        [XmlIgnore]
        public FontStyle Style
        {
            get
            {
                // The bit values match FontStyle: Bold 1, Italic 2, Underline 4, Strikeout 8. For
                // example, Bold plus Underline gives 5.
                FontStyle style = (FontStyle)((Bold ? 1 : 0) |
                                                (Italic ? 2 : 0) |
                                                (Underline ? 4 : 0) |
                                                (Strikethrough ? 8 : 0));

                return style;
            }

            set
            {
                Bold = ((((int)value & (int)FontStyle.Bold) > 0) ? true : false);
                Italic = ((((int)value & (int)FontStyle.Italic) > 0) ? true : false);
                Underline = ((((int)value & (int)FontStyle.Underline) > 0) ? true : false);
                Strikethrough = ((((int)value & (int)FontStyle.Strikeout) > 0) ? true : false);
            }
        }

        [XmlIgnore]
        public Font Font
        {
            get
            {
                // Size is read in ten-thousandths of a point, so 82500 becomes 8.25 pt. The
                // charset is narrowed to a byte.
                return new Font(Name, (Size / 10000f), Style, GraphicsUnit.Point, (byte)Charset);
            }

            set
            {
                Name = value.Name;
                // The cast drops anything past four decimal places; 8.25 is stored as 82500.
                Size = (long)(value.Size * 10000);
                Style = value.Style;
                Charset = value.GdiCharSet;
            }
        }

        public FontActiveXData()
        {            
        }
    }
}
