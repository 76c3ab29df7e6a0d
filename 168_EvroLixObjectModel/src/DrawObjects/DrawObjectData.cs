/*
 * Models drawn objects as plain public fields that XmlSerializer turns into XML and back.
 * DrawObjectData carries geometry, vertex lists, style and state. DrawActiveXData adds a class id
 * string, an enabled byte and a font, and DrawListViewActiveXData adds list, variable, display and
 * color settings. Each level's Serialize and Deserialize pair returns an empty string or null
 * instead of throwing. The list-view level also carries an actions XML fragment outside the
 * serializer: Serialize grafts it onto the output and Deserialize cuts it back out, so the
 * fragment survives only when the two are used together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;
using System.IO;
using System.Xml;

namespace EvroLix.ObjectModel.DrawObjects
{
    /// <summary>
    /// Every field is public so XmlSerializer can write and read it. The constructor fills all
    /// seven reference fields, so a new instance serializes without nulls.
    /// </summary>
    [Serializable()]
    public class DrawObjectData
    {
        public string Name;
        public LRectData Obj;
        public LRectData Frame;
        /// <summary>
        /// Vertices and SurVertices are each written as a wrapper element holding one Item element
        /// per point.
        /// </summary>
        [XmlArray(ElementName = "Vertices")]
        [XmlArrayItem(ElementName = "Item")]
        public List<ObjPointData> Vertices;
        [XmlArray(ElementName = "SurVertices")]
        [XmlArrayItem(ElementName = "Item")]
        public List<ObjPointData> SurVertices;
        public DrawStyleData DrawStyle;
        public DrawObjectFormatData State;


        public DrawObjectData()
        {
            Name = string.Empty;
            Obj = new LRectData();
            Frame = new LRectData();
            Vertices = new List<ObjPointData>(2); //Capacity
            SurVertices = new List<ObjPointData>(2); //Capacity
            DrawStyle = new DrawStyleData();
            State = new DrawObjectFormatData();
        }

        /// <summary>
        /// Serializes as DrawObjectData through a StringWriter, so the text is a full document
        /// including the XML declaration. Any exception yields an empty string, which callers must
        /// treat as failure.
        /// </summary>
        public string Serialize()
        {
            try
            {
                StringBuilder sb = new StringBuilder("");
                XmlSerializer xs = new XmlSerializer(typeof(DrawObjectData));
                TextWriter tw = new StringWriter(sb);
                xs.Serialize(tw, this);
                tw.Close();
                return sb.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// Returns null rather than throwing for null input, malformed XML, a root element the
        /// serializer does not accept, or any other failure.
        /// </summary>
        public static DrawObjectData Deserialize(string XmlStr)
        {
            try
            {
                TextReader tr = new StringReader(XmlStr);
                XmlSerializer xs = new XmlSerializer(typeof(DrawObjectData));
                DrawObjectData obj = (DrawObjectData)xs.Deserialize(tr);
                tr.Close();
                return obj;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// DrawActiveX is the root element name when this type is the one being serialized.
    /// </summary>
    [XmlRoot(ElementName = "DrawActiveX")]
    public class DrawActiveXData:DrawObjectData
    {
        public string ClsId;
        public byte Enabled;
        public FontActiveXData Font;

        /// <summary>
        /// The base constructor runs first, so inherited fields are initialized too; Enabled starts
        /// at 1.
        /// </summary>
        public DrawActiveXData()
            : base()
        {
            ClsId = "00000000-0000-0000-0000-000000000000";
            Enabled = 1;
            Font = new FontActiveXData();
        }

        /// <summary>
        /// Converts between System.Drawing colors and the unsigned OLE values that derived classes
        /// keep in their serialized color fields.
        /// </summary>
        [CLSCompliant(false)]
        public class OleColors
        {
            /// <summary>
            /// The cast reinterprets the unsigned value as the signed int that ColorTranslator
            /// takes.
            /// </summary>
            public static Color FromOle(uint value)
            {
                return ColorTranslator.FromOle((int)value);
            }

            /// <summary>
            /// Because of the remapping, the conversion is not symmetric.
            /// ToOle(SystemColors.MenuBar) stores the value for SystemColors.Menu, so a later
            /// FromOle yields the Menu color, not MenuBar.
            /// </summary>
            public static uint ToOle(Color color)
            {
                // convert teh windows color gradient and menu hightlight to
                // diffrent color under ole.
                if (color == SystemColors.GradientActiveCaption)
                {
                    color = SystemColors.ActiveCaption;
                }
                else if (color == SystemColors.GradientInactiveCaption)
                {
                    color = SystemColors.InactiveCaption;
                }
                else if (color == SystemColors.MenuHighlight)
                {
                    color = SystemColors.Highlight;
                }
                else if (color == SystemColors.MenuBar)
                {
                    color = SystemColors.Menu;
                }
                return (uint)ColorTranslator.ToOle(color);
            }
        }
    }

    /// <summary>
    /// DrawListViewActiveX is the root element name. This is the only level that also carries the
    /// actions fragment.
    /// </summary>
    [XmlRoot(ElementName = "DrawListViewActiveX")]
    public class DrawListViewActiveXData : DrawActiveXData
    {
        public short VersionName;
        public SObjectContextId Id;
        public SObjectContextId ListId;
        public bool UseLocalList;
        public short DisplayFormat;
        public bool ShowHierarchy;
        public string Text;
        public string Alias;
        [XmlArray(ElementName = "Attributes")]
        [XmlArrayItem(ElementName = "Attribute")]
        public List<string> Attribute;
        public bool InputVariable;
        public bool OutputVariable;
        public SObjectContextId InputVariableId;
        public SObjectContextId OutputVariableId;
        public bool IsOlapListView;
        public ListSerializationData ListSerialization;

        /// <summary>
        /// XmlSerializer skips both of these strings. XmlStrActions is merged in and extracted by
        /// this class's own Serialize and Deserialize, while PersistentFormulaText is written by
        /// neither.
        /// </summary>
        [XmlIgnore]
        public string XmlStrActions;
        [XmlIgnore]
        public string PersistentFormulaText;

        /// <summary>
        /// The four color fields hold OLE values and are what actually gets serialized, under the
        /// names given in XmlElement. The Color properties below are unserialized views over them.
        /// </summary>
        [XmlElement("FontColor")]
        [CLSCompliant(false)]
        public uint FontColor_UInt32;       
        [CLSCompliant(false)]
        [XmlElement("BackgroundColor")]
        public uint BackgroundColor_UInt32;
        [XmlElement("DropDownButtonArrowColor")]
        [CLSCompliant(false)]
        public uint DropDownButtonArrowColor_UInt32;
        [XmlElement("DropDownButtonBackColor")]
        [CLSCompliant(false)]
        public uint DropDownButtonBackColor_UInt32;
        public byte DropDownButtonDefault;
        public EvroLix.Spreadsheet.Objects.BorderType BorderType;
        public EvroLix.Spreadsheet.Objects.ControlType ControlType;
        public int DisplayLinesCount;
        public byte OutlineVisible;


        /// <summary>
        /// Each get converts the stored value back to a Color. Each set goes through
        /// OleColors.ToOle, so system gradient and menu colors are stored as their remapped
        /// counterparts.
        /// </summary>
        [XmlIgnore]
        public Color FontColor
        {
            get
            {
                return DrawActiveXData.OleColors.FromOle(FontColor_UInt32);
            }
            set
            {
                FontColor_UInt32 = DrawActiveXData.OleColors.ToOle(value);
            }
        }
        [XmlIgnore]
        public System.Drawing.Color BackgroundColor
        {
            get
            {
                return DrawActiveXData.OleColors.FromOle(BackgroundColor_UInt32);
            }
            set
            {
                BackgroundColor_UInt32 = DrawActiveXData.OleColors.ToOle(value);
            }
        }
        [XmlIgnore]
        public System.Drawing.Color DropDownButtonArrowColor
        {
            get
            {
                return DrawActiveXData.OleColors.FromOle(DropDownButtonArrowColor_UInt32);
            }
            set
            {
                DropDownButtonArrowColor_UInt32 = DrawActiveXData.OleColors.ToOle(value);
            }
        }
        [XmlIgnore]
        public System.Drawing.Color DropDownButtonBackColor
        {
            get
            {
                return DrawActiveXData.OleColors.FromOle(DropDownButtonBackColor_UInt32);
            }
            set
            {
                DropDownButtonBackColor_UInt32 = DrawActiveXData.OleColors.ToOle(value);
            }
        }
        /// <summary>
        /// Context ids, text, alias and the attribute list start empty rather than null.
        /// XmlStrActions starts empty, so Serialize skips the merge until actions are set.
        /// </summary>
        public DrawListViewActiveXData()
            : base()
        {
            Id = new SObjectContextId();
            ListId = new SObjectContextId();
            Text = string.Empty;
            Alias = string.Empty; 
            Attribute = new List<string>();
            InputVariableId = new SObjectContextId();
            OutputVariableId = new SObjectContextId();
        
            XmlStrActions = string.Empty;
        }
        

        /// <summary>
        /// This is a separate method from the base Serialize, and a call made through a
        /// DrawObjectData reference picks the base one. It runs XmlSerializer for this type. Only
        /// if both that output and XmlStrActions are non-empty does it parse both and append the
        /// actions root element as the last child of the serialized root.
        /// </summary>
        public string Serialize()
        {
            try
            {
                string retVal = null;

                StringBuilder sb = new StringBuilder("");
                XmlSerializer xs = new XmlSerializer(typeof(DrawListViewActiveXData));
                TextWriter tw = new StringWriter(sb);
                xs.Serialize(tw, this);
                tw.Close();

                
                retVal = sb.ToString();

                if (!string.IsNullOrEmpty(retVal) && !string.IsNullOrEmpty(XmlStrActions))
                {
                    XmlDocument xDoc = new XmlDocument();
                    // Whitespace is preserved so the serializer's indentation survives the
                    // reparse.
                    xDoc.PreserveWhitespace = true;
                    xDoc.LoadXml(retVal);

                    XmlDocument aDoc = new XmlDocument();
                    aDoc.XmlResolver = null;
                    aDoc.PreserveWhitespace = true;
                    aDoc.LoadXml(XmlStrActions);
                    
                    // The deep ImportNode is required because a node owned by aDoc cannot be
                    // appended to xDoc directly.
                    XmlNode importNode = xDoc.ImportNode(aDoc.DocumentElement, true);
                    xDoc.DocumentElement.AppendChild(importNode);

                    // The line break becomes the root's final child, which puts the closing root
                    // tag on its own line after the actions.
                    XmlWhitespace whiteSpaceNode = xDoc.CreateWhitespace("\r\n");
                    xDoc.DocumentElement.InsertAfter(whiteSpaceNode, xDoc.DocumentElement.LastChild);
                
                    // Returning the root's OuterXml drops the XML declaration. Output with actions
                    // therefore lacks it, while output without actions still carries it.
                    retVal = xDoc.DocumentElement.OuterXml;
                }



                return retVal;
            }
            catch ( Exception )
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// Reverses Serialize. It strips an m_data element if the input has one, deserializes the
        /// rest, then recovers the ActionsDefinition fragment in a separate pass. It returns null
        /// on any failure.
        /// </summary>
        public static DrawListViewActiveXData Deserialize(string XmlStr)
        {

            try
            {
                // The input text is replaced only when an m_data element is selected, and every
                // later step works on the replaced text.
                QuateTo.Tools.Xml.XmlLoader xmlloader = new QuateTo.Tools.Xml.XmlLoader(XmlStr,true);
                if (xmlloader.SelectElement("m_data"))
                {                
                    xmlloader.RemoveElement(true);
                    XmlStr = xmlloader.Xml;
                }

                TextReader tr = new StringReader(XmlStr);
                // ActionsDefinition is not a field of this type. XmlSerializer skips unknown
                // elements by default, so the fragment does not stop deserialization.
                XmlSerializer xs = new XmlSerializer(typeof(DrawListViewActiveXData));
                DrawListViewActiveXData obj = (DrawListViewActiveXData)xs.Deserialize(tr);
                tr.Close();

                // The same text is parsed again as a DOM so the actions fragment can be found by
                // tag name anywhere in the document.
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(XmlStr);

                XmlNodeList actionsDefList = xDoc.GetElementsByTagName(Actions.XMLActionList.ActionsDefinition);
                // Exactly one ActionsDefinition element is required. With none, or with two or
                // more, XmlStrActions is left empty.
                if (actionsDefList != null && actionsDefList.Count == 1)
                {
                    obj.XmlStrActions = actionsDefList[0].OuterXml;
                }
                else
                {
                    obj.XmlStrActions = string.Empty;
                }

                return obj;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
