/*
 * Holds one page header or footer caption: its text, font, color, horizontal alignment and
 * separator flag. It reads and writes them as child elements of whatever element the caller has
 * selected or begun. The constructor sets the system default font, black, left alignment and no
 * separator, and text starts null. LoadXml assigns the fields directly, so it bypasses the null
 * check on Font and the named-color check on Color.
 */
using QuateTo.Tools.Xml;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using System.Drawing;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class PageCaption : IPageCaption
    {
        private string text;
        private Font font;
        private Color color;
        private TextHAlignment alignment;
        private bool separator;

        public PageCaption()
        {
            // Default settings
            font = SystemFonts.DefaultFont;
            color = Color.Black;
            alignment = TextHAlignment.Left;

            separator = false;
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Font cannot be null.");
                }
                font = value;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                // A color that is not named is ignored without error and the previous color stays,
                // so SaveXml writes a name that LoadXml can pass to Color.FromName.
                if (value.IsNamedColor)
                {
                    color = value;
                }
            }
        }
        public TextHAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }

        public bool Separator
        {
            get
            {
                return separator;
            }
            set
            {
                separator = value;
            }
        }

        // Xml methods -------------------------------------------------------

        public bool LoadXml(XmlLoader loader)
        {
            string valueStr;

            loader.ReadElement<string>("Text", out text);

            if (loader.SelectElement("Font") == true)
            {
                loader.ReadElement<string>("Name", out valueStr);
                float valueFloat;
                loader.ReadElement<float>("Size", out valueFloat);
                FontStyle valueEnum;
                loader.ReadElement<FontStyle>("Style", out valueEnum);
                // Name, size and style are read into locals, and the font is replaced in one step
                // only when a Font element is selected. Otherwise the current font stays.
                font = new Font(valueStr, valueFloat, valueEnum, GraphicsUnit.Point);
                loader.UnselectElement();
            }

            loader.ReadElement<string>("Color", out valueStr);
            color = Color.FromName(valueStr);

            loader.ReadElement<TextHAlignment>("Alignment", out alignment);
            loader.ReadElement<bool>("Separator", out separator);

            return true;
        }

        public void SaveXml(XmlBuilder builder)
        {
            builder.AddElement<string>("Text", text);

            builder.BeginElement("Font");
            builder.AddElement<string>("Name", font.Name);
            // SizeInPoints is written because LoadXml rebuilds the font with GraphicsUnit.Point. A
            // font created in another unit is therefore restored at the same point size.
            builder.AddElement<float>("Size", font.SizeInPoints);
            builder.AddElement<FontStyle>("Style", font.Style);
            builder.EndElement();

            builder.AddElement<string>("Color", color.Name);
            builder.AddElement<TextHAlignment>("Alignment", alignment);
            builder.AddElement<bool>("Separator", separator);
        }
    }
}
