using System;
using System.Diagnostics;
using System.Drawing;

using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;

namespace EvroLix.Forms.Colors
{
    #region Color index solution

    #region Docs

    // Solution for the following problem: Palettes.
    // We want to have control over the entries of the palette individually.
    // It ist not possible simply to change the color of one index value
    // depending on its usage in the report. For example in a color gradient -
    // one way could be to create a new gradient. But if we need values with
    // discontinuous index values, this is not possible. Another reason for
    // creating a solution is that the communication with inter product components
    // makes it impossible to Edit a series of consecutive index values.
    //
    // The solution is to have a color class which can be defined in two different ways:
    // 1.) through a color constant or
    // 2.) through an index value.

    #endregion

    #region ColorIndex class definition

    [Serializable, DataContract]
    public class ColorIndex
    {
        #region Static value
        //  We use this value, since -1 is our start index for invalid indices
        //  and our error reporting.
        public static readonly int InvalidColorIndex = -1;

        #endregion

        #region ColorIndex's members

        /// <summary>
        /// Holds the direct color with its alpha already taken from the transparency byte. It is
        /// Color.Empty while the value is an index.
        /// </summary>
        [DataMember(Name="Color")]
        private Color _color;

        [DataMember(Name="Index")]
        private int _index;

        /// <summary>
        /// 255 means fully opaque and 0 fully transparent. Index colors keep it too, and for them
        /// it is the only record of transparency.
        /// </summary>
        [DataMember(Name="Transparency")]
        private byte _transparencyByte = 255;

        #endregion

        #region Public read/write interface
        [XmlAttribute("color"), DefaultValue(0)]
        public int ARGBColor
        {
            get { return _color.ToArgb(); }
            // The alpha of the given value is not kept: SetColor applies transparency 0, so the
            // stored color always ends with alpha 255.
            set { SetColor(Color.FromArgb(value)); }
        }

        [XmlAttribute("index"), DefaultValue(-1)]
        public int Index
        {
            get { return _index; }
            // Switching to an index drops any direct color but keeps the transparency byte.
            // Setting -1 leaves the value empty.
            set
            {
                _index = value;
                _color = Color.Empty;

                Validate();
            }
        }

        [XmlAttribute("trans"), DefaultValue(0f)]
        public float Transparency
        {
            // This is the inverse of the byte: byte 255 gives 0 (opaque) and byte 0 gives 1 (fully
            // transparent).
            get { return (255 - _transparencyByte) / 255f; }
            set
            {
                // Out-of-range input is clamped to 0..1 first. Example: 0.5 gives (byte)(255 -
                // 127.5) = 127, which reads back as 128/255, about 0.502.
                var trans = Chart.NumericHelpers.EnsureBoundaries(value, 0, 1);
                _transparencyByte = (byte) (255 - trans * 255f);

                // Only a direct color carries alpha itself. For an index only the byte is stored.
                if (_color != Color.Empty)
                {
                    _color = Color.FromArgb(_transparencyByte, _color);
                    Validate();
                }
            }
        }

        public byte TransparencyByte { get { return _transparencyByte; } }

        #endregion

        #region Public read only interface

        [XmlIgnore]
        public Color DirectColor { get { return _color; } }

        #endregion

        #region Constructors

        /// <summary>
        /// A new instance is empty: no index, no direct color, and opaque.
        /// </summary>
        public ColorIndex()
        {
            SetIndex(InvalidColorIndex);
        }

        /// <summary>
        /// Initversions the ColorIndex class with a color index.
        /// </summary>
        /// <param name="index">
        /// the index of the color
        /// </param>
        public ColorIndex(int index)
        {
            SetIndex(index);
        }

        public ColorIndex(int index, float transparency)
        {
            SetIndex(index, transparency);
        }

        /// <summary>
        /// Creates a direct color.
        /// </summary>
        /// <param name="color">
        /// direct color value to use
        /// </param>
        public ColorIndex(Color color)
        {
            // Unlike SetColor(Color), this keeps the color's own alpha and derives the
            // transparency byte from it.
            _index = InvalidColorIndex;

            _transparencyByte = color.A;
            _color = Color.FromArgb(_transparencyByte, color);

            Validate();
        }

        public ColorIndex(Color color, float transparency)
        {
            SetColor(color, transparency);
        }

        public ColorIndex(ColorIndex other)
        {
            CopyFrom(other);
        }
        #endregion

        #region Accessors for creating a direct or index color

        /// <summary>
        /// Transparency 0 stores the color fully opaque, whatever its own alpha.
        /// </summary>
        public void SetColor(Color color)
        {
            SetColor(color, 0);
        }

        public void SetColor(Color color, float transparency)
        {
            // This must run first because the next line reads _transparencyByte. Any previous
            // direct color briefly gets the new alpha here before it is replaced.
            Transparency = transparency;
            _color = Color.FromArgb(_transparencyByte, color);
            _index = InvalidColorIndex;

            Validate();
        }
        public void SetIndex(int index)
        {
            SetIndex(index, 0);
        }

        public void SetIndex(int index, float transparency)
        {
            Transparency = transparency;
            _index = index;
            _color = Color.Empty;

            Validate();
        }

        #endregion

        #region CopyFrom

        /// <summary>
        /// Throws on null. Returns this so the call can be chained.
        /// </summary>
        public ColorIndex CopyFrom(ColorIndex copied)
        {
            _index = copied._index;
            _color = copied._color;
            _transparencyByte = copied._transparencyByte;
            Validate();
            return this;
        }

        #endregion

        #region Querying appearance of object

        public Boolean IsEmpty
        {
            get
            {
                return ((_index == InvalidColorIndex)
                           && (_color == Color.Empty));
            }
        }

        public Boolean IsTransparent
        {
            get 
            {
                // Index colors are judged by the stored byte, direct colors by the alpha inside
                // the color.
                if (_index != InvalidColorIndex)
                    return _transparencyByte != 255;
                else
                    return _color.A != 255; 
            }
        }

        public Boolean IsIndex
        {
            get
            {
                return (_index != InvalidColorIndex);
            }
        }

        #endregion

        #region Object overrids

        public override bool Equals(Object obj)
        {
            ColorIndex objAsPoint = obj as ColorIndex;
            return Equals(objAsPoint);
        }

        public bool Equals(ColorIndex other)
        {
            if ((object)other == null)
                return false;

            return (this._index == other._index)
                && (this._color == other._color)
                && (this._transparencyByte == other._transparencyByte);
        }

        public static bool operator ==(ColorIndex left, ColorIndex right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before calling the
            // virtual Equals.
            return object.Equals(left, right);
        }

        public static bool operator !=(ColorIndex left, ColorIndex right)
        {
            return !object.Equals(left, right);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = _index;
                hash = (hash * 397) ^ _color.GetHashCode();
                hash = (hash * 397) ^ _transparencyByte;
                return hash;
            }
        }

        #endregion

        #region Validation

        [Conditional("DEBUG")]
        private void Validate()
        {
            if ((_index == InvalidColorIndex) 
                && (_color == Color.Empty))
                return;

            int index = _index;
            int intert = InvalidColorIndex;
        }

        #endregion

    }    
#endregion

    #endregion

}
