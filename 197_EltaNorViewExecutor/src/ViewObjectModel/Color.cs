/*
 * Stores an RGB colour as three hex strings, one per channel, and serializes it to XML as a single
 * six-digit Value attribute. The integer channel properties parse and format those strings,
 * SystemColor converts to and from System.Drawing.Color, and the operators compare the parsed
 * integer channels, so leading-zero padding does not affect equality.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Globalization;

namespace EltaNor.ViewExecutor.ViewObjectModel
{
    public class Color
    {
        /// <summary>
        /// Hex digits per channel; the integer setters can leave a single digit here, which the
        /// Value getter later pads.
        /// </summary>
        private string red;
        private string green;
        private string blue;


        /// <summary>
        /// Starts as black, with every channel "00".
        /// </summary>
        public Color()
        {
            red = new string('0', 2);
            green = new string('0', 2);
            blue = new string('0', 2);
        }

        [XmlAttribute("Value")]
        public string Value
        {
            get
            {
                // Pads the fields in place, so later reads see the two-digit form; e.g. Red = 10
                // stores "A", and Value then returns "0A" for red.
                if (red.Length < 2)
                    red = "0" + red;
                if (green.Length < 2)
                    green = "0" + green;
                if (blue.Length < 2)
                    blue = "0" + blue;

                return red + green + blue;
            }
            set
            {
                // Reads two characters per channel in red, green, blue order; a string shorter
                // than six characters makes Substring throw ArgumentOutOfRangeException.
                red = value.Substring(0, 2);
                green = value.Substring(2, 2);
                blue = value.Substring(4, 2);
            }
        }

        [XmlIgnore]
        public int Red
        {
            get
            {
                // Parses hex, so "A" and "0A" both give 10; non-hex text stored through Value
                // fails only here, with a FormatException.
                return int.Parse(red, NumberStyles.HexNumber);
            }
            set
            {
                // Uppercase hex without padding: 255 becomes "FF" and 5 becomes "5".
                red = value.ToString("X");
            }
        }

        [XmlIgnore]
        public int Green
        {
            get
            {
                return int.Parse(green, NumberStyles.HexNumber);
            }
            set
            {
                green = value.ToString("X");
            }
        }

        [XmlIgnore]
        public int Blue
        {
            get
            {
                return int.Parse(blue, NumberStyles.HexNumber);
            }
            set
            {
                blue = value.ToString("X");
            }
        }

        [XmlIgnore]
        public System.Drawing.Color SystemColor
        {
            // Three-argument FromArgb returns an opaque colour; the setter copies only R, G and B,
            // so any alpha is dropped.
            get { return System.Drawing.Color.FromArgb(this.Red, this.Green, this.Blue); }
            set { this.Red = value.R; this.Green = value.G; this.Blue = value.B; }
        }

        /// <summary>
        /// Compares channels only, so the alpha of the System.Drawing.Color side plays no part.
        /// </summary>
        public static bool operator ==(Color color1, System.Drawing.Color color2)
        {
            if (System.Object.ReferenceEquals(color1, null) && System.Object.ReferenceEquals(color2, null))
                return true;
            if (System.Object.ReferenceEquals(color1, null) || System.Object.ReferenceEquals(color2, null))
                return false;

            return (color1.Red == color2.R) && (color1.Green == color2.G) && (color1.Blue == color2.B);
        }

        public static bool operator !=(Color color1, System.Drawing.Color color2)
        {
            if (System.Object.ReferenceEquals(color1, null) && System.Object.ReferenceEquals(color2, null))
                return false;
            if (System.Object.ReferenceEquals(color1, null) || System.Object.ReferenceEquals(color2, null))
                return true;

            return (color1.Red != color2.R) || (color1.Green != color2.G) || (color1.Blue != color2.B);
        }

        public static bool operator ==(Color color1, Color color2)
        {
            if (System.Object.ReferenceEquals(color1, null) && System.Object.ReferenceEquals(color2, null))
                return true;
            if (System.Object.ReferenceEquals(color1, null) || System.Object.ReferenceEquals(color2, null))
                return false;

            return (color1.Red == color2.Red) && (color1.Green == color2.Green) && (color1.Blue == color2.Blue);
        }

        public static bool operator !=(Color color1, Color color2)
        {
            if (System.Object.ReferenceEquals(color1, null) && System.Object.ReferenceEquals(color2, null))
                return false;
            if (System.Object.ReferenceEquals(color1, null) || System.Object.ReferenceEquals(color2, null))
                return true;

            return (color1.Red != color2.Red) || (color1.Green != color2.Green) || (color1.Blue != color2.Blue);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Requires the same runtime type, so a boxed System.Drawing.Color or a subclass
            // instance compares unequal here.
            if (obj == null || obj.GetType() != GetType())
                return false;
            return this == obj as Color;
        }
    }
}
