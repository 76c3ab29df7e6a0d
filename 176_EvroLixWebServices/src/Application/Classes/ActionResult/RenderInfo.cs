/*
 * Builds an indented XML description of how a report is rendered. The result is a RenderInfo
 * element holding the output format and the exported items as integer text, followed by whatever
 * the render region writes. The public SerializeToXML wraps a StringBuilder in an XmlWriter and
 * hands it to the private overload, which writes the elements in a fixed order.
 */
using System;
using System.Text;
using System.Xml;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    internal class RenderInfo
    {
        static readonly string ELEM_RENDER_INFO = "RenderInfo";
        static readonly string ELEM_REPORT_OUTPUT_FORMAT = "ReportOutputFormat";
        static readonly string ELEM_EXPORTED_ITEMS = "ExportedItems";

        RenderRegion _renderRegion;
        ReportOutputFormat _outputFormat;
        ExportedItems _exportedItems;

        internal RenderRegion RenderRegion
        {
            get
            {
                return _renderRegion;
            }
            set
            {
                _renderRegion = value;
            }
        }

        internal ReportOutputFormat OutputFormat
        {
            get { return _outputFormat; }
            set { _outputFormat = value; }
        }

        internal ExportedItems ExportedItems
        {
            get { return _exportedItems; }
            set { _exportedItems = value; }
        }

        internal string SerializeToXML()
        {
            StringBuilder sb = new StringBuilder(256);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xmlWriter = XmlWriter.Create(sb, settings))
            {
                this.SerializeToXML(xmlWriter);
            }
            // The using block has already disposed the writer here, which flushes its buffered
            // output into sb. Reading sb inside the block could return incomplete XML.
            return sb.ToString();
        }

        void SerializeToXML(XmlWriter writer)
        {
            writer.WriteStartElement(ELEM_RENDER_INFO);
            writer.WriteStartElement(ELEM_REPORT_OUTPUT_FORMAT);
            // The value is written as its integer, not its name, so a value of 2 is written as
            // "2".
            writer.WriteString(Convert.ToInt32(_outputFormat).ToString());
            writer.WriteEndElement();
            writer.WriteStartElement(ELEM_EXPORTED_ITEMS);
            writer.WriteString(Convert.ToInt32(_exportedItems).ToString());
            writer.WriteEndElement();
            // The render region must be set before serializing, or this call throws. Its elements
            // are nested inside RenderInfo, after the format and exported items.
            _renderRegion.SerializeToXML(writer);
            writer.WriteEndElement();
        }
    }
}
