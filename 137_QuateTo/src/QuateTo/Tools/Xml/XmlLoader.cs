using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using ZalneZa.Common;

namespace QuateTo.Tools.Xml
{
    /// <summary>
    /// Reads typed values from an XML document through a stack of selected nodes. The top of the
    /// stack is the context for every read and lookup, and construction always leaves the document
    /// element at the bottom.
    /// </summary>
    public class XmlLoader
    {
        #region Member variables

        protected XmlDocument document;
        protected XmlNamespaceManager nsManager;
        protected Stack<XmlNode> stack = new Stack<XmlNode>();
        private int version = -1;

        #endregion // Member variables

        #region Constructor

        /// <summary>
        /// Reads Xml document from text specified as <paramref name="xml"/>.
        /// </summary>
        /// <param name="xml">Text of Xml document</param>
        public XmlLoader(string xml)
        {
            document = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the text
            // refers to.
            document.XmlResolver = null;
            document.LoadXml(xml);
            // With version loading on, a missing or unparsable Version attribute sets
            // CustomVersion to 0, not -1. The read falls back to default(int). CustomVersion stays
            // -1 only when loadVersion is false.
            Init(true);
        }

        /// <summary>
        /// Reads Xml document from text specified as <paramref name="xml"/>.
        /// </summary>
        /// <param name="xml">Text of Xml document</param>
        /// <param name="loadVersion">Tells whether <see cref="CustomVersion"/> should be loaded from document.</param>
        public XmlLoader(string xml, bool loadVersion)
        {
            document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            Init(loadVersion);
        }

        /// <summary>
        /// Uses specified Xml document to read data from <paramref name="doc"/>.
        /// </summary>
        /// <param name="doc">Xml document which data will be transfered to corresponding object.</param>
        public XmlLoader(XmlDocument doc)
        {
            document = doc;
            Init(true);
        }

        /// <summary>
        /// Uses specified Xml document to read data from <paramref name="doc"/>.
        /// </summary>
        /// <param name="doc">Xml document which data will be transfered to corresponding object.</param>
        /// <param name="loadVersion">Tells whether <see cref="CustomVersion"/> should be loaded from document.</param>
        public XmlLoader(XmlDocument doc, bool loadVersion)
        {
            document = doc;
            Init(loadVersion);
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Version describes version of Xml document read by loader.
        /// </summary>
        public int CustomVersion
        {
            get { return version; }
            set { version = value; }
        }

        #region Positional properties

        /// <summary>
        /// Position property defines element in Xml document that is used as method caller context.
        /// </summary>
        /// <remarks>For instance if SelectElement method is invoked with parameter <see cref="NodeName"/> will be equal to specified one.
        /// Position will be updated to maintain root-node path.</remarks>
        public string Position
        {
            get
            {
                // Lists the stack from the root down. Example: with Config selected and then Item,
                // this gives "/Config/Item". An empty stack gives "/".
                StringBuilder textBuffer = new StringBuilder("/");

                foreach (XmlNode node in stack.Reverse())
                {
                    textBuffer.Append(node.Name);
                    textBuffer.Append("/");
                }

                // Drops the trailing slash, but only when at least one name was appended.
                if (textBuffer.Length > 1)
                    textBuffer.Remove(textBuffer.Length - 1, 1);

                return textBuffer.ToString();
            }
        }

        /// <summary>
        /// NodeName describes name of currently viewed element.
        /// </summary>
        /// <remarks>For instance if SelectElement method is invoked with parameter <see cref="NodeName"/> will be equal to specified one.</remarks>
        public string NodeName
        {
            // Throws InvalidOperationException once the root itself has been unselected and the
            // stack is empty.
            get { return stack.Peek().Name; }
        }

        /// <summary>
        /// NodesCount is number of child nodes for currently viewed node.
        /// </summary>
        public int NodesCount { get { return stack.Peek().ChildNodes.Count; } }

        /// <summary>
        /// The XML of the current node's content.
        /// </summary>
        public string NodeInnerXml { get { return stack.Peek().InnerXml; } }

        #endregion // Positional properties

        #endregion // Properties

        /// <summary>
        /// The manager is created on first use. From then on every named lookup passes it, so
        /// prefixes must be added before any prefixed name is selected or read.
        /// </summary>
        public void AddNamespacePrefix(string prefix, string nameSpace)
        {
            if (nsManager == null) nsManager = new XmlNamespaceManager(document.NameTable);
            nsManager.AddNamespace(prefix, nameSpace);
        }

        /// <summary>
        /// Overloads without a name read the InnerText of the current node. Overloads with a name
        /// evaluate it as XPath relative to the current node. All return false when the node is
        /// missing or conversion fails, and the value is then the given default.
        /// </summary>
        public bool ReadElement<T>(out T value)
        {
            return ConvertValue<T>(GetNodeValue(null), out value, default(T));
        }

        public bool ReadElement<T>(out T value, T defaultValue)
        {
            return ConvertValue<T>(GetNodeValue(null), out value, defaultValue);
        }

        /// <summary>
        /// The setter is called even when the read fails. A failed read therefore overwrites the
        /// target with the default.
        /// </summary>
        public bool ReadElement<T>(SetValue<T> setter)
        {
            return ConvertValue<T>(GetNodeValue(null), setter, default(T));
        }

        public bool ReadElement<T>(SetValue<T> setter, T defaultValue)
        {
            return ConvertValue<T>(GetNodeValue(null), setter, defaultValue);
        }

        public bool ReadElement<T>(string name, out T value)
        {
            return ConvertValue<T>(GetNodeValue(name), out value, default(T));
        }

        public bool ReadElement<T>(string name, out T value, T defaultValue)
        {
            return ConvertValue<T>(GetNodeValue(name), out value, defaultValue);
        }

        public bool ReadElement<T>(string name, SetValue<T> setter)
        {
            return ConvertValue<T>(GetNodeValue(name), setter, default(T));
        }

        public bool ReadElement<T>(string name, SetValue<T> setter, T defaultValue)
        {
            return ConvertValue<T>(GetNodeValue(name), setter, defaultValue);
        }

        public bool ReadAttribute<T>(string name, out T value)
        {
            return ConvertValue<T>(GetAttributeValue(name), out value, default(T));
        }

        public bool ReadAttribute<T>(string name, out T value, T defaultValue)
        {
            return ConvertValue<T>(GetAttributeValue(name), out value, defaultValue);
        }

        public bool ReadAttribute<T>(string name, SetValue<T> setter)
        {
            return ConvertValue<T>(GetAttributeValue(name), setter, default(T));
        }

        public bool ReadAttribute<T>(string name, SetValue<T> setter, T defaultValue)
        {
            return ConvertValue<T>(GetAttributeValue(name), setter, defaultValue);
        }

        /// <summary>
        /// Always succeeds, because the current node itself is used.
        /// </summary>
        public bool GetXmlFragment(SetValue<string> setter)
        {
            setter(stack.Peek().InnerXml);
            return true;
        }

        public bool GetXmlFragment(out string value)
        {
            value = stack.Peek().InnerXml;
            return true;
        }

        public bool GetXmlFragment(string name, SetValue<string> setter)
        {
            XmlNode node = GetNode(name);
            if (node != null) setter(node.InnerXml);
            return (node != null);
        }

        public bool GetXmlFragment(string name, out string value)
        {
            value = null;
            XmlNode node = GetNode(name);
            if (node != null) value = node.InnerXml;
            return (node != null);
        }

        /// <summary>
        /// Meant for a using block: disposing pops the selected node. When nothing matches, nothing
        /// is pushed and null is returned, which a using statement accepts without calling Dispose.
        /// </summary>
        public IDisposable SelectAutoElement(string name)
        {
            XmlNode node = GetNode(name);
            if (node != null)
            {
                stack.Push(node);
                return new EasyDispose(UnselectElement);
            }

            return null;
        }

        public IDisposable SelectAutoElement(string name, out bool result)
        {
            result = false;
            XmlNode node = GetNode(name);
            if (node != null)
            {
                stack.Push(node);
                result = true;
                return new EasyDispose(UnselectElement);
            }

            return null;
        }

        /// <summary>
        /// A true result must be paired with exactly one UnselectElement. A false result pushes
        /// nothing.
        /// </summary>
        public bool SelectElement(string name)
        {
            XmlNode node = GetNode(name);
            if (node != null) stack.Push(node);
            return (node != null);
        }

        public void UnselectElement()
        {
            // Nothing stops this from popping the document element. Every later read would then
            // throw.
            stack.Pop();
        }

        /// <summary>
        /// Executes action for each child node of currently viewed node and stops processing when action returns false.
        /// </summary>
        public bool ForEachChildElement(Func<bool> action)
        {
            // ChildNodes holds text and comment nodes as well as elements; only the elements
            // become the current node in turn.
            XmlNodeList nodes = stack.Peek().ChildNodes;
            foreach (XmlNode node in nodes.OfType<XmlElement>())
                try
                {
                    stack.Push(node);
                    if (!action()) return false;
                }
                finally
                {
                    stack.Pop();
                }

            return true;
        }

        /// <summary>
        /// Executes action passed as parameter for each node in currently viewd node.
        /// </summary>
        /// <param name="action">
        /// Action will be executed for given nodes.
        /// Each child node is selected while action runs and unselected internally afterwards.
        /// </param>
        /// <remarks>Method will never stop processing. To stop iterating over document use other <see cref="ForEachChildElement(Func{bool})">overloaded ForEachChildElement method</see>.</remarks>
        public bool ForEachChildElement(Action action)
        {
            XmlNodeList nodes = stack.Peek().ChildNodes;
            foreach (XmlNode node in nodes.OfType<XmlElement>())
                try
                {
                    stack.Push(node);
                    action();
                }
                finally
                {
                    stack.Pop();
                }

            return true;
        }

        /// <summary>
        /// The elements that <paramref name="name"/> (XPath, relative to the current node) finds, to be selected one by one.
        /// </summary>
        public Nodes FindElements(string name)
        {
            XmlNodeList found = nsManager == null ? stack.Peek().SelectNodes(name) : stack.Peek().SelectNodes(name, nsManager);
            return new Nodes(this, found.Cast<XmlNode>().ToList());
        }

        /// <summary>
        /// Elements found by FindElements: each SelectNextNode selects the next one in the loader; pair a true
        /// result with one UnselectElement.
        /// </summary>
        public class Nodes
        {
            private readonly XmlLoader loader;
            private readonly List<XmlNode> nodes;
            private int next;

            internal Nodes(XmlLoader loader, List<XmlNode> nodes)
            {
                this.loader = loader;
                this.nodes = nodes;
            }

            public bool SelectNextNode()
            {
                if (next >= nodes.Count)
                    return false;
                loader.stack.Push(nodes[next++]);
                return true;
            }
        }

        #region Write methods

        /// <summary>
        /// Appends an empty element named <paramref name="newName"/> to the current node and selects it;
        /// pair a true result with one UnselectElement.
        /// </summary>
        public bool InsertElement(string newName)
        {
            if (String.IsNullOrEmpty(newName))
                return false;
            stack.Push(stack.Peek().AppendChild(document.CreateElement(newName)));
            return true;
        }

        /// <summary>
        /// Appends an element named <paramref name="newName"/>, moves under it the current node's children whose
        /// names <paramref name="moveAsChild"/> picks, and selects it; pair a true result with one UnselectElement.
        /// </summary>
        public bool InsertElement(string newName, Predicate<string> moveAsChild)
        {
            if (!InsertElement(newName))
                return false;
            XmlNode newElement = stack.Peek();
            foreach (XmlNode node in newElement.ParentNode.ChildNodes.Cast<XmlNode>().Where(n => n != newElement && moveAsChild(n.Name)).ToList())
                newElement.AppendChild(node);
            return true;
        }

        /// <summary> Renames the current node with a new name preserving its content and childs </summary>
        public bool RenameElement(string newName)
        {
            XmlElement newElement = document.CreateElement(newName);
            XmlAttributeCollection attribCollection = stack.Peek().Attributes;

            while (stack.Peek().HasChildNodes)
                newElement.AppendChild(stack.Peek().FirstChild);
            while (attribCollection.Count > 0)
                newElement.Attributes.Append(attribCollection[0]);

            XmlNode parentNode = stack.Peek().ParentNode;
            parentNode.InsertBefore(newElement, stack.Peek());
            parentNode.RemoveChild(stack.Peek());
            stack.Pop();

            stack.Push(newElement);
            return true;
        }

        /// <summary>
        /// Puts a new element named <paramref name="newName"/> in the place of the current node and moves
        /// the current node under it; the current node stays selected.
        /// </summary>
        public void MoveElementUnderNewElement(string newName)
        {
            XmlNode node = stack.Peek();
            XmlElement newElement = document.CreateElement(newName);
            node.ParentNode.InsertBefore(newElement, node);
            newElement.AppendChild(node);
        }

        public void WriteElementValue(string value)
        {
            stack.Peek().InnerText = value;
        }

        /// <summary>Sets (or adds) the attribute <paramref name="name"/> of the current node.</summary>
        public void WriteAttributeValue(string name, string value)
        {
            XmlAttribute attribute = stack.Peek().Attributes[name] ?? stack.Peek().Attributes.Append(document.CreateAttribute(name));
            attribute.Value = value;
        }

        /// <summary>Replaces the content of the current node with the given XML fragment.</summary>
        public void WriteElementXml(string xml)
        {
            stack.Peek().InnerXml = xml;
        }

        /// <summary>Removes the current node from the document and unselects it.</summary>
        public void RemoveElement()
        {
            XmlNode node = stack.Pop();
            node.ParentNode.RemoveChild(node);
        }

        /// <summary>Removes the current node and unselects it; with keepChildren its child nodes take its place.</summary>
        public void RemoveElement(bool keepChildren)
        {
            XmlNode node = stack.Peek();
            while (keepChildren && node.FirstChild != null)
                node.ParentNode.InsertBefore(node.FirstChild, node);
            RemoveElement();
        }

        /// <summary>The text of the whole document.</summary>
        public string Xml { get { return document.OuterXml; } }

        #endregion // Write methods

        #region Handling of type converters

        /// <summary>
        /// The table is static, so a registration applies to every loader in the process.
        /// Registering a type twice throws.
        /// </summary>
        protected static void RegisterConverter(Type type, Func<string, object> converter)
        {
            if (converters.ContainsKey(type)) throw new InvalidOperationException("Converter already registered.");
            converters.Add(type, converter);
        }

        protected static void UnregisterConverter(Type type)
        {
            if (!converters.ContainsKey(type)) throw new InvalidOperationException("No such converter registered.");
            converters.Remove(type);
        }

        #endregion // Handling of type converters

        #region Auxiliary routines

        private void Init(bool loadVersion)
        {
            // The root goes on first, so every relative lookup starts at the document element.
            stack.Push(document.DocumentElement);
            if (loadVersion) ReadAttribute<int>(XmlDefines.VersionAttribute, out version);
        }

        private XmlNode GetNode(string name)
        {
            if (name != null)
                if (nsManager == null)
                    return stack.Peek().SelectSingleNode(name);
                else
                    return stack.Peek().SelectSingleNode(name, nsManager);
            else
                return stack.Peek();
        }

        private string GetNodeValue(string name)
        {
            XmlNode node = GetNode(name);
            if (node == null) return null;
            else return node.InnerText;
        }

        private string GetAttributeValue(string name)
        {
            // Only attributes of the current node are searched. Other node kinds than elements
            // have no attribute collection and give no value.
            XmlAttributeCollection attribs = stack.Peek().Attributes;
            if (attribs == null) return null;
            XmlAttribute attrib = attribs[name];
            if (attrib == null) return null;
            else return attrib.Value;
        }

        private bool ConvertValue<T>(string text, SetValue<T> setter, T defaultValue)
        {
            T value;
            bool ret = ConvertValue<T>(text, out value, defaultValue);
            setter(value);
            return ret;
        }

        private bool ConvertValue<T>(string text, out T value, T defaultValue)
        {
            // Set first so that every false return leaves the caller's default.
            value = defaultValue;
            if (text == null) return false;
            
            Type t = typeof (T);
            try
            {
                Func<string, object> converter;
                // Only exact type matches are found. An unregistered type such as a nullable int
                // returns false without an exception.
                if (converters.TryGetValue(t, out converter))
                {
                    value = (T) converter(text);
                    return true;
                }
                else if (t.BaseType == typeof (Enum))
                {
                    // Enum.Parse is case-sensitive here. It accepts member names, numeric text,
                    // and comma-separated flag names.
                    value = (T) Enum.Parse(t, text);
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                // Any parse failure, such as "300" read as Byte, becomes false with the default
                // value.
                return false;
            }
        }

        #endregion // Auxiliary routines

        #region Default converters table

        /// <summary>
        /// Integer types parse with the current culture, while Single, Double and Decimal use the
        /// invariant culture, so "1.5" reads the same on any machine. DateTime is stored as a tick
        /// count, so "0" gives midnight on 1 January of year 1. A Stream is returned rewound to its
        /// start, ready to read.
        /// </summary>
        private static Dictionary<Type, Func<string, object>> converters = new Dictionary<Type, Func<string, object>>()
        {
            { typeof (string), value => value },
            { typeof (Boolean), value => Boolean.Parse(value) },
            { typeof (Int16), value => Int16.Parse(value) },
            { typeof (Int32), value => Int32.Parse(value) },
            { typeof (Int64), value => Int64.Parse(value) },
            { typeof (UInt16), value => UInt16.Parse(value) },
            { typeof (UInt32), value => UInt32.Parse(value) },
            { typeof (UInt64), value => UInt64.Parse(value) },
            { typeof (Byte), value => Byte.Parse(value) },
            { typeof (SByte), value => SByte.Parse(value) },
            { typeof (Char), value => Char.Parse(value) },
            { typeof (Single), value => Single.Parse(value, NumberFormatInfo.InvariantInfo) },
            { typeof (Double), value => Double.Parse(value, NumberFormatInfo.InvariantInfo) },
            { typeof (Decimal), value => Decimal.Parse(value, NumberFormatInfo.InvariantInfo) },
            { typeof (DateTime), value => new DateTime(Int64.Parse(value)) },
            { typeof (Guid), value => Guid.Parse(value) },
            { typeof (Stream), value => { byte[] bytes = Convert.FromBase64String(value); MemoryStream ms = new MemoryStream(); ms.Write(bytes, 0, bytes.Length); ms.Position = 0; return ms; }}
        };

        #endregion // Default converters table
    }
}
