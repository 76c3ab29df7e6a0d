using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;


namespace Torvodex.Dorveren.Security
{
    /// <summary> Class utilized to build xml files </summary>
    public class XmlBuilder
    {
        private XmlDocument document;
        /// <summary>
        /// The bottom entry is the root element. EndElement must not pop it, or every later Peek
        /// throws InvalidOperationException.
        /// </summary>
        private Stack<XmlNode> stack;

        /// <summary> Constructor with the name of the root element </summary>
        public XmlBuilder(string rootElement)
        {
            document = new XmlDocument();
            stack = new Stack<XmlNode>();

            document.AppendChild(document.CreateElement(rootElement));
            // The root must be pushed before any Add call, because every Add call appends to
            // stack.Peek().
            stack.Push(document.DocumentElement);
        }
        //---------------------------------------------------------------------

        /// <summary> Constructor with custom version attribute on rootnode </summary>
        public XmlBuilder(string rootElement, int version)
        {
            document = new XmlDocument();
            stack = new Stack<XmlNode>();

            document.AppendChild(document.CreateElement(rootElement));
            stack.Push(document.DocumentElement);

            // The attribute goes onto the root, because the root is the only entry on the stack at
            // this point. XmlLoader reads it back through LoadVersion.
            AddAttribute("Version", version);
        }
        //---------------------------------------------------------------------

        /// <summary> Method which written xml and return result xml string </summary>
        public string Result
        {
            // The output has no XML declaration, because none is ever added to the document.
            get { return document.InnerXml; }
        }
        //---------------------------------------------------------------------

        /// <summary> Adds nested child element </summary>
        public XmlNode AddElement(string name)
        {
            // The element is appended but not pushed, so later calls keep writing into the same
            // parent.
            XmlNode node = document.CreateElement(name);
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, string value)
        {
            XmlNode node = document.CreateElement(name);
            // InnerText escapes markup characters, so a value such as "<a>" is stored as text, not
            // as child elements.
            node.InnerText = value;
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, int value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, float value)
        {
            XmlNode node = document.CreateElement(name);
            // Float values are written with "." whatever the current culture is. For example,
            // under a culture that uses "," the value 1.5 first formats as "1,5" and is then
            // written as "1.5".
            string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // XmlLoader reverses this by turning "." back into the current separator before it
            // parses.
            node.InnerText = value.ToString().Replace(separator, ".");
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, bool value)
        {
            XmlNode node = document.CreateElement(name);
            // A bool is written as "True" or "False", which Convert.ToBoolean in XmlLoader reads
            // back.
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, Guid value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, Enum value)
        {
            XmlNode node = document.CreateElement(name);
            // An enum is written by name, so readers must use the asString overloads of XmlLoader
            // to read it.
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, string attribute, string value)
        {
            // The element gets only the attribute and has no text content.
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            attrib.Value = value;
            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, string attribute, string value, string attributeValue)
        {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            // The text and the attribute value are set separately. The element name, attribute
            // name, text and attribute value are the four arguments, in that order.
            node.InnerText = value;
            attrib.Value = attributeValue;
            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, string attribute, string value, Enum attributeValue)
        {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            node.InnerText = value;
            attrib.Value = attributeValue.ToString();
            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------
        
        /// <summary> Adds child element containing the specified value </summary>
        public XmlNode AddElement(string name, Stream value)
        {
            XmlNode node = document.CreateElement(name);
            // The buffer is sized from the stream's full Length, so the stream must support
            // Length.
            byte[] bytes = new byte[value.Length];
            int total = 0, read;
            while (total < bytes.Length && (read = value.Read(bytes, total, bytes.Length - total)) > 0)
                total += read;
            if (total < bytes.Length)
                Array.Resize(ref bytes, total);
            // The bytes are stored as Base64 text. XmlLoader.ReadElement(string, Stream) decodes
            // it.
            node.InnerText = Convert.ToBase64String(bytes);
            stack.Peek().AppendChild(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds nested child element and makes it as stack top </summary>
        public XmlNode BeginElement(string name)
        {
            // BeginElement differs from AddElement only by pushing the new node. Every call needs
            // a matching EndElement.
            XmlNode node = document.CreateElement(name);
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value and makes it as stack top </summary>
        public XmlNode BeginElement(string name, string value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value;
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value and makes it as stack top </summary>
        public XmlNode BeginElement(string name, int value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value and makes it as stack top </summary>
        public XmlNode BeginElement(string name,float value)
        {
            XmlNode node = document.CreateElement(name);
            string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // The decimal separator is written as ".", the same as in the float overload of
            // AddElement.
            node.InnerText = value.ToString().Replace(separator, ".");
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value and makes it as stack top </summary>
        public XmlNode BeginElement(string name, bool value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value and makes it as stack top </summary>
        public XmlNode BeginElement(string name, Guid value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified value and makes it as stack top </summary>
        public XmlNode BeginElement(string name, Enum value)
        {
            XmlNode node = document.CreateElement(name);
            node.InnerText = value.ToString();
            stack.Peek().AppendChild(node);
            stack.Push(node);
            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified attribute and makes it as stack top </summary>
        public XmlNode BeginElement(string name, string attribute, string value)
        {
            // The attribute is attached before the node is pushed, so further AddAttribute calls
            // add to this same node.
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            attrib.Value = value;

            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            stack.Push(node);

            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified attribute and makes it as stack top </summary>
        public XmlNode BeginElement(string name, string attribute, int value)
        {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            attrib.Value = value.ToString();

            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            stack.Push(node);

            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified attribute and makes it as stack top </summary>
        public XmlNode BeginElement(string name, string attribute, bool value)
        {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            attrib.Value = value.ToString();

            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            stack.Push(node);

            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds child element containing the specified attribute and makes it as stack top </summary>
        public XmlNode BeginElement(string name, string attribute, Guid value)
        {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            attrib.Value = value.ToString();

            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            stack.Push(node);

            return node;
        }
        //---------------------------------------------------------------------
        
        /// <summary> Adds child element containing the specified attribute and makes it as stack top </summary>
        public XmlNode BeginElement(string name, string attribute, Enum value)
        {
            XmlNode node = document.CreateElement(name);
            XmlAttribute attrib = document.CreateAttribute(attribute);
            attrib.Value = value.ToString();

            node.Attributes.Append(attrib);
            stack.Peek().AppendChild(node);
            stack.Push(node);

            return node;
        }
        //---------------------------------------------------------------------

        /// <summary> Pops node from stack </summary>
        public void EndElement()
        {
            // This closes the element opened by the last BeginElement.
            stack.Pop();
        }
        //---------------------------------------------------------------------

        /// <summary> Adds attribute with the specified value </summary>
        public XmlAttribute AddAttribute(string name, string value)
        {
            // The attribute goes onto the current stack top, not onto the last element added with
            // AddElement.
            XmlAttribute attrib = document.CreateAttribute(name);
            attrib.Value = value;
            stack.Peek().Attributes.Append(attrib);
            return attrib;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds attribute with the specified value </summary>
        public XmlAttribute AddAttribute(string name, int value)
        {
            XmlAttribute attrib = document.CreateAttribute(name);
            attrib.Value = value.ToString();
            stack.Peek().Attributes.Append(attrib);
            return attrib;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds attribute with the specified value </summary>
        public XmlAttribute AddAttribute(string name, bool value)
        {
            XmlAttribute attrib = document.CreateAttribute(name);
            attrib.Value = value.ToString();
            stack.Peek().Attributes.Append(attrib);
            return attrib;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds attribute with the specified value </summary>
        public XmlAttribute AddAttribute(string name, Guid value)
        {
            XmlAttribute attrib = document.CreateAttribute(name);
            attrib.Value = value.ToString();
            stack.Peek().Attributes.Append(attrib);
            return attrib;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds attribute with the specified value </summary>
        public XmlAttribute AddAttribute(string name, Enum value)
        {
            XmlAttribute attrib = document.CreateAttribute(name);
            attrib.Value = value.ToString();
            stack.Peek().Attributes.Append(attrib);
            return attrib;
        }
        //---------------------------------------------------------------------

        /// <summary> Adds xml fragment to the current parent node </summary>
        public void AddXmlFragment(XmlNode fragment, bool clone)
        {
            // The fragment is appended after any existing children of the current node. A node
            // from another document is imported.
            XmlNode node = fragment.OwnerDocument == document
                ? (clone ? fragment.CloneNode(true) : fragment)
                : document.ImportNode(fragment, true);
            stack.Peek().AppendChild(node);
        }
        //---------------------------------------------------------------------

        /// <summary> Adds xml fragment to the current parent node </summary>
        public void AddXmlFragment(string fragment, bool clone)
        {
            // The string must be well-formed XML content, or setting InnerXml throws. It is
            // appended after any existing children.
            XmlDocumentFragment frag = document.CreateDocumentFragment();
            frag.InnerXml = fragment;
            stack.Peek().AppendChild(frag);
        }
        //---------------------------------------------------------------------
    }
}

//-----------------------------------------------------------------------------
