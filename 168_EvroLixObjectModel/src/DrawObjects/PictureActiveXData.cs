/*
 * Stores a picture as base64 text inside a PicData element tagged with a datatypes namespace
 * attribute. The Image property encodes an assigned image into the bytes held in binBase64.Data
 * and decodes them into a new Image on each read. ImageData gives direct access to those same
 * bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace EvroLix.ObjectModel.DrawObjects
{
    [XmlRoot(ElementName = "PictureActiveX")]
    public class PictureActiveXData
    {
        private void Reset()
        {
            this.ImageData = null;
        }

        [XmlIgnore]
        public byte[] ImageData
        {
            get
            {
                return this.binBase64.Data;
            }
            set
            {
                this.binBase64.Data = value;
            }
        }
        [XmlIgnore]
        public Image Image
        {
            // Each get builds a fresh Image. The memory stream is left open because an Image read
            // from a stream needs that stream for its whole lifetime.
            get
            {
                if (this.ImageData == null)
                    return null;

                MemoryStream memstream = new MemoryStream(this.ImageData, 0, this.ImageData.Length);
                Image image = Image.FromStream(memstream, true);

                return image;
            }
            set
            {
                using (MemoryStream memstream = new MemoryStream())
                {
                    // Assigning null clears the stored bytes, so a later get returns null.
                    if (value == null)
                    {
                        Reset();
                        return;
                    }

                    // Saving in the image's own RawFormat keeps its original encoding instead of
                    // converting it.
                    // In-memory bitmaps have no encoder of their own, so they are stored as PNG.
                    System.Drawing.Imaging.ImageFormat format = value.RawFormat;
                    if (format.Guid == System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid)
                        format = System.Drawing.Imaging.ImageFormat.Png;

                    value.Save(memstream, format);

                    this.ImageData = memstream.ToArray();
                }
            }

        }

        [XmlElement("PicData")]
        public binBase64 binBase64 = new binBase64();
    }

    /// <summary>
    /// The constructor registers the dt prefix, so the attribute is written as dt:dt with value
    /// bin.base64 and Data as base64 element text.
    /// </summary>
    public class binBase64
    {
        public binBase64()
        {
            xmlns = new XmlSerializerNamespaces();
            xmlns.Add("dt", "urn:schemas-microsoft-com:datatypes");
        }
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces xmlns;

        [XmlAttribute(Namespace = "urn:schemas-microsoft-com:datatypes")]
        public string dt = "bin.base64";

        [XmlText(DataType = "base64Binary", Type = typeof(byte[]))]
        public byte[] Data;

        
    }
}
