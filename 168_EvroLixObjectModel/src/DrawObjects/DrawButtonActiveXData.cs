/*
 * Holds the stored settings of an ActiveX-style draw button and converts them to and from XML.
 * Public fields go through XmlSerializer. The color properties convert between Color and the
 * stored uint values through OleColors. The action definition in XmlStrActions is kept out of the
 * serializer: Serialize attaches it to the root element, and Deserialize picks it back out of the
 * element tree, but only when its tag matches XMLActionList.ActionsDefinition.
 */
namespace EvroLix.ObjectModel.DrawObjects
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using EltaNor.Common;

    #endregion

    [XmlRoot(ElementName = "DrawButtonActiveX")]
    public class DrawButtonActiveXData : DrawActiveXData
    {
        /// <summary>
        /// Serialized as a byte number; ButtonMode below is an unserialized enum view that casts to
        /// and from it.
        /// </summary>
        public byte Mode;

        [XmlIgnore]
        public ButtonMode ButtonMode
        {
            get
            {
                return (ButtonMode)Mode;
            }
            set
            {
                Mode = (byte)value;
            }
        }

        public string Caption;
        public Guid TextGuid;
        public string Tooltip;
        public Guid TooltipGuid;
        public string PickListDefinition;
        public bool ExecuteWriteback;

        /// <summary>
        /// Raw XML of the action definition; the serializer ignores it, so Serialize and
        /// Deserialize handle it by hand.
        /// </summary>
        [XmlIgnore]
        public string XmlStrActions;

        #region Colors not usable for XMLSerializer

        /// <summary>
        /// Stored only through ForeColor_UInt32; each get and set converts with OleColors, so the
        /// Color value itself is never serialized.
        /// </summary>
        [XmlIgnore]
        public Color ForeColor
        {
            get
            {
                return EvroLix.ObjectModel.DrawObjects.DrawActiveXData.OleColors.FromOle(ForeColor_UInt32);
            }
            set
            {
                ForeColor_UInt32 = EvroLix.ObjectModel.DrawObjects.DrawActiveXData.OleColors.ToOle(value);
            }
        }

        /// <summary>
        /// Written as an element named ForeColor holding the converted OLE value.
        /// </summary>
        [CLSCompliant(false)]
        [XmlElement("ForeColor")]
        public uint ForeColor_UInt32;

        [XmlIgnore]
        public Color BackColor
        {
            get
            {
                return EvroLix.ObjectModel.DrawObjects.DrawActiveXData.OleColors.FromOle(BackColor_UInt32);
            }
            set
            {
                BackColor_UInt32 = EvroLix.ObjectModel.DrawObjects.DrawActiveXData.OleColors.ToOle(value);
            }
        }

        [XmlElement("BackColor")]
        [CLSCompliant(false)]
        public uint BackColor_UInt32;

        #endregion

        [CLSCompliant(false)]
        public uint BorderType;

        public int FitPicToButton;
        public short TextPosition;
        public PictureActiveXData Picture;
        public PictureActiveXData HotSpotPicture;
        public string URL;
        public short HorizontalAlignment;
        public short VerticalAlignment;

        /// <summary>
        /// Sets every string to empty and creates both pictures, so a new button serializes without
        /// null members.
        /// </summary>
        public DrawButtonActiveXData()
        {
            ForeColor = SystemColors.ControlText;
            BackColor = SystemColors.ButtonFace;
            BorderType = 1;
            Picture = new PictureActiveXData();
            HotSpotPicture = new PictureActiveXData();
            URL = String.Empty;
            Mode = 0;
            Caption = String.Empty;
            PickListDefinition = String.Empty;
            XmlStrActions = String.Empty;
            ExecuteWriteback = false;
            Tooltip = String.Empty;
            TooltipGuid = Guid.Empty;

            HorizontalAlignment = 1;
            VerticalAlignment = 1;
        }

        /// <summary>
        /// Returns the XML text, or an empty string if anything throws. Without actions, the
        /// serializer output is returned whole. With actions, the root element's OuterXml is
        /// returned, which leaves out the XML declaration.
        /// </summary>
        public string Serialize()
        {
            try
            {

                string xml = null;
                StringBuilder sb = new StringBuilder("");

                XmlSerializer serializer = new XmlSerializer(typeof(DrawButtonActiveXData));
                TextWriter writer = new StringWriter(sb);
                serializer.Serialize(writer, this);

                writer.Close();
                xml = sb.ToString();

                if (!String.IsNullOrEmpty(xml) && !string.IsNullOrEmpty(this.XmlStrActions))
                {
                    XmlDocument doc = new XmlDocument();
                    // External resolution is off for both documents. Whitespace nodes are
                    // preserved so the serializer's indentation survives the reparse.
                    doc.XmlResolver = null;
                    doc.PreserveWhitespace = true;
                    doc.LoadXml(xml);

                    XmlDocument docActionDefinition = new XmlDocument();
                    docActionDefinition.XmlResolver = null;
                    docActionDefinition.PreserveWhitespace = true;
                    docActionDefinition.LoadXml(this.XmlStrActions);

                    // ImportNode with deep set to true copies the whole action tree into doc;
                    // appending a node owned by another document would throw.
                    XmlNode node = doc.ImportNode(docActionDefinition.DocumentElement, true);
                    doc.DocumentElement.AppendChild(node);
                    // Adds a line break after the appended actions, before the root's closing tag.
                    XmlWhitespace space = doc.CreateWhitespace("\r\n");
                    doc.DocumentElement.InsertAfter(space, doc.DocumentElement.LastChild);

                    xml = doc.DocumentElement.OuterXml;
                }

                return xml;
            }
            catch (System.Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns null on any exception. If the loader finds an m_data element,
        /// RemoveElement(true) is applied and the loader's Xml replaces the input before
        /// deserializing.
        /// </summary>
        public static DrawButtonActiveXData Deserialize(String XmlStr)
        {
            try
            {
                QuateTo.Tools.Xml.XmlLoader xmlLoader = new QuateTo.Tools.Xml.XmlLoader(XmlStr, true);

                if (xmlLoader.SelectElement("m_data"))
                {
                    xmlLoader.RemoveElement(true);

                    XmlStr = xmlLoader.Xml;
                }

                TextReader reader = new StringReader(XmlStr);

                XmlSerializer serializer = new XmlSerializer(typeof(DrawButtonActiveXData));
                // XmlSerializer skips unknown elements such as the action definition, so the text
                // is parsed a second time below to recover them.
                DrawButtonActiveXData DrawButtonActiveXData = (DrawButtonActiveXData)serializer.Deserialize(reader);
                reader.Close();

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XmlStr);

                XmlNodeList list = doc.GetElementsByTagName(EvroLix.ObjectModel.Actions.XMLActionList.ActionsDefinition);

                // Exactly one matching element is accepted; zero or several leave XmlStrActions
                // empty.
                if (list != null && list.Count == 1)
                {
                    DrawButtonActiveXData.XmlStrActions = list[0].OuterXml;
                }
                else
                {
                    DrawButtonActiveXData.XmlStrActions = String.Empty;
                }

                return DrawButtonActiveXData;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
