/*
 * Holds the XML-serializable building blocks of drawn objects: brush and pen style, a format state
 * packed into one flag word, rectangles, points, font and index values, context ids and an
 * embedded list payload. DrawObjectFormatData keeps only the raw uint in XML and derives Flags,
 * Position and Layer from it, so every setter rewrites that single word. SObjectContextId converts
 * between stored text and ContextObjectID. ListSerializationData writes and reads a raw XML
 * fragment by hand through IXmlSerializable.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace EvroLix.ObjectModel.DrawObjects
{
    /// <summary>
    /// The constructor creates both members, so a new style always serializes with brush and pen
    /// elements.
    /// </summary>
    public class DrawStyleData
    {
        public GrBrushData Brush;
        public GrPenData Pen;
        public DrawStyleData()
        {
            Brush = new GrBrushData();
            Pen = new GrPenData();
        }
    }

    public class DrawObjectFormatData
    {
        /// <summary>
        /// Only this raw word is written, as a Flags element; Flags, Position and Layer are
        /// XmlIgnore views over it.
        /// </summary>
        [XmlElement(ElementName="Flags")]
        [CLSCompliant(false)]
        public uint FlagsData;

        [XmlIgnore]
        [CLSCompliant(false)]
        public DrawObjectFlags Flags
        {
            get 
            {
                return (DrawObjectFlags)this.FlagsData; 
            }
            set
            {
                FlagsData = (uint)value;
            }
        }
        /// <summary>
        /// Reads as 0 when both relative flags and both size-dependent flags are set. It reads as 1
        /// when both relative flags are set but not both size-dependent ones, and as 2 otherwise.
        /// </summary>
        [XmlIgnore]
        public short Position
        {
            get
            {
                if (Flags.HasFlag(DrawObjectFlags.RowRelative) && Flags.HasFlag(DrawObjectFlags.ColumnRelative) && Flags.HasFlag(DrawObjectFlags.RowSizeDependent) && Flags.HasFlag(DrawObjectFlags.ColumnSizeDependent))
                    return 0;

                if (Flags.HasFlag(DrawObjectFlags.RowRelative) && Flags.HasFlag(DrawObjectFlags.ColumnRelative))
                    return 1;

                return 2;

            }
            set 
            {

                // Values other than 0, 1 and 2 leave the flags untouched. Case 0 only sets bits
                // and never clears any.
                switch (value)
                {
                    case 0:
                        Flags |= (DrawObjectFlags.RowRelative | DrawObjectFlags.ColumnRelative | DrawObjectFlags.RowSizeDependent | DrawObjectFlags.ColumnSizeDependent);
                        break;

                    case 1:
                        Flags |= DrawObjectFlags.RowRelative | DrawObjectFlags.ColumnRelative;
                        // Keeps every bit except those of value 4 and 8; for example, a word of
                        // 0x0000000F becomes 0x00000003.
                        Flags &= (DrawObjectFlags)((int)Flags & 0xFFFFFFF3); //mask 1111 1111 1111 1111 1111 1111 1111 0011
                        break;

                    case 2:
                        // Clears the low four bits and keeps the higher ones such as the layer;
                        // for example, 0x1000000F becomes 0x10000000.
                        Flags &= (DrawObjectFlags)((int)Flags & 0xFFFFFFF0);  //mask 1111 1111 1111 1111 1111 1111 1111 0000
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Layer occupies bits 28 to 30, giving 0 to 7; for example, a flag word of 0x30000005
        /// reads as 3.
        /// </summary>
        [XmlIgnore]
        public short Layer
        {
            get
            {
                return (short)(((uint)Flags & 0x70000000) >> 28); //mask 0111 0000 0000 0000 0000 0000 0000 0000
            }
            set
            {
                // The value is shifted into bits 28 to 30 and masked, so only its low three bits
                // count: 9 is stored as layer 1. The result is ORed with the current flags with
                // ThreeD cleared, so every other set bit stays set.
                Flags = (DrawObjectFlags) ((value << 28 & 0x70000000) | (uint)(Flags & ~DrawObjectFlags.ThreeD));
            }
        }
        
    }

    /// <summary>
    /// Only the four edges are serialized; Width and Height are derived from them.
    /// </summary>
    public class LRectData
    {
        public int LeftCoordinate;
        public int TopCoordinate;
        public int RightCoordinate;
        public int BottomCoordinate;
        
        [XmlIgnore]
        public int Width
        {
            get
            {
                return RightCoordinate - LeftCoordinate;
            }
            // Setting keeps the left edge and moves the right one: Left 10 with Width 25 gives
            // Right 35. Changing LeftCoordinate later alters Width instead of shifting the
            // rectangle.
            set
            {
                RightCoordinate = LeftCoordinate + value;
            }
        }
        [XmlIgnore]
        public int Height
        {
            get
            {
                return BottomCoordinate - TopCoordinate;
            }
            set
            {
                BottomCoordinate = TopCoordinate + value;
            }
        }
    }

    public class GrPenData
    {
        [CLSCompliant(false)]
        public uint Color;
        public short Width;
        public short EndWidth;
        public byte Head;
        public byte End;
        public byte Style;
        public short Distance;
        public short Length;
        /// <summary>
        /// Width starts at 1 and Style at 16; every other pen field defaults to zero.
        /// </summary>
        public GrPenData()
        {
            Width = 1;
            Style = 16;
        }
    }

    public class GrBrushData
    {
        public byte Type;
        [CLSCompliant(false)]
        public uint Color;
        [CLSCompliant(false)]
        public uint ColorBackground;
        public short Distance;
        public byte Style;
        public byte CenterX;
        public byte CenterY;
        public byte Margin;
        public short LineWidth;
        
        /// <summary>
        /// Only Color gets a non-zero default; every other brush field starts at zero.
        /// </summary>
        public GrBrushData()
        {
            Color = 0xFFFFFF;
        }
    }

    public class GrFontData
    {
        public string FaceName;
        [CLSCompliant(false)]
        public uint Angle;
        [CLSCompliant(false)]
        public uint Escapement;
        [CLSCompliant(false)]
        public uint Orientation;
        public byte CharSet;
        public byte OutPrecision;
        public byte ClipPrecision;
        public byte Quality;
        public byte PitchAndFamily;
    }

    public class IndexData
    {
        [CLSCompliant(false)]
        public ushort Idx;
    }

    public class IdxFormatData : IndexData
    {

    }
    public class ObjPointData
    {
        public int XCoordinate;
        public int YCoordinate;
        public int RCoordinate;
        public int CCoordinate;
    }

    /// <summary>
    /// The id is serialized as the element's text content, with no child element.
    /// </summary>
    public class SObjectContextId
    {
        [XmlText]
        public string ID = string.Empty;

        public SObjectContextId()
        {

        }

        /// <summary>
        /// Null and ContextObjectID.Empty both become an empty string, which GetContexID turns back
        /// into Empty, so emptiness survives the round trip.
        /// </summary>
        public SObjectContextId(EltaNor.Common.ContextObjectID id)
        {
            if (id != null && id != EltaNor.Common.ContextObjectID.Empty)
                this.ID = id.ToString();
            else
                ID = string.Empty;

        }

        /// <summary>
        /// Any non-empty ID goes to the ContextObjectID constructor, and errors raised there are
        /// not caught here.
        /// </summary>
        public EltaNor.Common.ContextObjectID GetContexID()
        {
            if (string.IsNullOrEmpty(ID))
                return EltaNor.Common.ContextObjectID.Empty;
            else
                return new  EltaNor.Common.ContextObjectID(ID);
        }
    }

    /// <summary>
    /// Implements IXmlSerializable so the list XML in XmlStrList is written as real child markup
    /// instead of escaped text.
    /// </summary>
    public class ListSerializationData : System.Xml.Serialization.IXmlSerializable
    {
        public bool IsClientSerialization;

        /// <summary>
        /// Writes nothing, not even the attribute, when XmlStrList is empty. The string is parsed
        /// before any output, so malformed XML writes nothing and the exception is swallowed. Only
        /// the root element is re-emitted, which drops any declaration.
        /// </summary>
        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            try
            {
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.PreserveWhitespace = true;
                if (!(string.IsNullOrEmpty(this.XmlStrList)))
                {
                    xDoc.LoadXml(this.XmlStrList);
                    // The attribute has to come before the raw content because an attribute cannot
                    // follow element content.
                    writer.WriteAttributeString("IsClientSerialization", (this.IsClientSerialization ? "True" : "False"));
                    writer.WriteRaw("\r\n\t");
                    writer.WriteRaw(xDoc.DocumentElement.OuterXml);
                    writer.WriteRaw("\r\n");
                }
                xDoc = null;
            }
            catch ( Exception )
            {
            }

        }
        

        /// <summary>
        /// The attribute is read before ReadInnerXml because that call moves the reader past the
        /// element. The comparison ignores case, so True and TRUE both give true. With empty
        /// content, IsClientSerialization keeps its prior value.
        /// </summary>
        public virtual void ReadXml(System.Xml.XmlReader reader)
        {
            try
            {
                string isClientSerializationAttribute = reader["IsClientSerialization"];
                this.XmlStrList = reader.ReadInnerXml();
                if (!string.IsNullOrEmpty(this.XmlStrList))
                {
                    if (isClientSerializationAttribute != null)
                    {
                        this.IsClientSerialization = (isClientSerializationAttribute.ToLower() == "true");
                    }
                    else
                    {
                        this.IsClientSerialization = false;
                    }

                }
            }
            catch ( Exception)
            {
            }
        }


        
        /// <summary>
        /// No schema is supplied, so null is returned.
        /// </summary>
        public virtual System.Xml.Schema.XmlSchema GetSchema() { return null; }

        public string XmlStrList;
    }
}
