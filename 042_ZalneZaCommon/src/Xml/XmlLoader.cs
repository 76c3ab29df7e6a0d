namespace ZalneZa.Common.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;

    using Extenders;
    using Utils;
    using Validation;

    /// <exclude />
    /// <summary>
    ///   Provides an easy to use API for loading system XML documents.
    /// </summary>
    /// <remarks>
    ///   <para>This helper class can be used when deseriazing system XML documents with a fixed structure, where usage of the
    ///   standard <see cref = "System.Xml.Serialization.XmlSerializer" /> is not desirable for particular reasons.</para>
    ///   <para>The loader itself is nothing more than a convenience wrapper around <see
    ///    cref = "System.Xml.XmlDocument" />. Unlike the base class, it provides an easy to use API, and automatically guards you from disasters
    ///   caused by typos in XML path expressions (at the cost of adding an extra level of indentation). If <c>XPath</c>
    ///   expressions do not contain errors, you can safely extract individual nodes or attributes from the document and
    ///   set object properties directly without worrying about incapsulation, since you will simply receive
    ///   <see langword = "false" />.</para>
    ///   <para>Another benefit of using the loader class is the option of converting basic <c>.NET</c> types without extra work.
    ///   Four methods to read one node are provided: <see cref = "ReadElement{T}(out T)" /> and <see
    ///    cref = "ReadElement{T}(out T,T)" /> allow reading values of different types and supply a default value in case the
    ///   requested node is either not present in document or contains an invalid value (in latter case, a conversion
    ///   error handler would be also invoked). The first two methods accept a default value and a <see
    ///    cref = "SetValue{T}" /> delegate correspondingly. The supplied delegate will be invoked when the node is
    ///   read. While value types can be also treated with these two, the delegates are more useful when dealing with
    ///   complex structures such as collections.</para>
    /// </remarks>
    public class XmlLoader
    {
        /// <summary>
        /// Maps a target type to the routine that turns node or attribute text into that type. It
        /// is shared by every loader instance, and the static register and unregister methods
        /// change it for all of them.
        /// </summary>
        private static readonly Dictionary<Type, Func<string, object>> _converters;

        /// <summary>
        /// Only exact type matches are found in this table. Enums are handled separately by
        /// ConvertValue, and any other unregistered type makes the read fail.
        /// </summary>
        static XmlLoader()
        {
            _converters = new Dictionary<Type, Func<string, object>>();
            _converters.Add(typeof(String), value => value);
            // The integer and boolean parsers below use the current culture, while the
            // floating-point ones further down are pinned to the invariant culture.
            _converters.Add(typeof(Boolean), value => Boolean.Parse(value));
            _converters.Add(typeof(Int16), value => Int16.Parse(value));
            _converters.Add(typeof(Int32), value => Int32.Parse(value));
            _converters.Add(typeof(Int64), value => Int64.Parse(value));
            _converters.Add(typeof(UInt16), value => UInt16.Parse(value));
            _converters.Add(typeof(UInt32), value => UInt32.Parse(value));
            _converters.Add(typeof(UInt64), value => UInt64.Parse(value));
            _converters.Add(typeof(Byte), value => Byte.Parse(value));
            _converters.Add(typeof(SByte), value => SByte.Parse(value));
            _converters.Add(typeof(Char), value => Char.Parse(value));
            // The invariant number format makes "1.5" read the same way under any thread culture.
            // Without it, a comma-decimal culture would reject the text or misread it.
            _converters.Add(typeof(Single), value => Single.Parse(value, CultureInfo.InvariantCulture.NumberFormat));
            _converters.Add(typeof(Double), value => Double.Parse(value, CultureInfo.InvariantCulture.NumberFormat));
            _converters.Add(typeof(Decimal), value => Decimal.Parse(value, CultureInfo.InvariantCulture.NumberFormat));
            // DateTime is stored as a tick count rather than as formatted text. For example, "0"
            // reads as 0001-01-01 00:00:00, and any non-integer text fails the read.
            _converters.Add(typeof(DateTime), value => new DateTime(Int64.Parse(value)));
            _converters.Add(typeof(Guid), value => Guid.Parse(value));
            _converters.Add(typeof(Version), Version.Parse);
            _converters.Add(typeof(Uri), UriExtender.SafeUri);
            _converters.Add(typeof(Byte[]), Convert.FromBase64String);
            // The caller receives a new MemoryStream rewound to position 0, so it can be read
            // straight away. The caller owns the stream.
            _converters.Add(
                typeof(Stream), value =>
                {
                    var data = Convert.FromBase64String(value);
                    var stream = new MemoryStream();
                    stream.Write(data, 0, data.Length);
                    stream.Seek(0, SeekOrigin.Begin);
                    return stream;
                });
            // Both null and empty text map to ObjectId.Empty instead of reaching the ObjectId
            // constructor.
            _converters.Add(typeof(ObjectId), value => String.IsNullOrEmpty(value) ? ObjectId.Empty : new ObjectId(value));
            _converters.Add(typeof(SessionId), value => new SessionId(value));
            _converters.Add(typeof(Tenant), Tenant.Create);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "XmlLoader" /> class.
        /// </summary>
        /// <param name = "xml">The XML structure to load.</param>
        public XmlLoader(string xml)
        {
            // Null or empty input is rejected before LoadXml is called.
            ArgumentValidator.IsNotNullOrEmpty("xml", xml);
            Document = new XmlDocument();
            // With a null resolver the document resolves no external resources such as a DTD.
            Document.XmlResolver = null;
            // Whitespace is kept as XmlWhitespace nodes, which ForEachChildElement then skips
            // explicitly.
            Document.PreserveWhitespace = true;
            Document.LoadXml(xml);
            // The Stack is created inside Init, so every constructor must call Init before the
            // loader is used.
            Init(true);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "XmlLoader" /> class.
        /// </summary>
        /// <param name = "xml">The XML structure to load.</param>
        /// <param name = "loadVersion">If true, custom version will be loaded from the <c>Version</c> attribute.</param>
        public XmlLoader(string xml, bool loadVersion)
        {
            ArgumentValidator.IsNotNullOrEmpty("xml", xml);
            // Init replaces this stack, so this line only matters before Init runs.
            Stack = new Stack<XmlNode>();
            Document = new XmlDocument();
            Document.XmlResolver = null;
            Document.PreserveWhitespace = true;
            Document.LoadXml(xml);
            Init(loadVersion);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "XmlLoader" /> class.
        /// </summary>
        /// <param name = "doc">An XML document to load.</param>
        public XmlLoader(XmlDocument doc)
        {
            ArgumentValidator.IsNotNull("doc", doc);
            Document = doc;
            // This changes the caller's document, because the document object is shared rather
            // than copied.
            Document.PreserveWhitespace = true;
            Init(true);
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "XmlLoader" /> class.
        /// </summary>
        /// <param name = "doc">An XML document to load.</param>
        /// <param name = "loadVersion">If true, custom version will be loaded from the <c>Version</c> attribute.</param>
        public XmlLoader(XmlDocument doc, bool loadVersion)
        {
            ArgumentValidator.IsNotNull("doc", doc);
            Document = doc;
            Document.PreserveWhitespace = true;
            Init(loadVersion);
        }

        /// <summary>
        ///   Gets the new style version of the file.
        /// </summary>
        public int CustomVersion { get; set; }

        /// <summary>
        ///   Gets the new style version of the file.
        /// </summary>
        public Version CustomVersionFull { get; set; }

        /// <summary>
        ///   Gets current XML node position as a <c>XPath</c> expression.
        /// </summary>
        public String Position
        {
            // This builds the path from root to current node. For example, a stack holding
            // Settings and then Db gives "/Settings/Db", and an empty stack gives "/".
            get
            {
                var result = new StringBuilder("/");
                // Enumerating a Stack yields the top item first, so the sequence is reversed to
                // put the root first.
                foreach (var node in Stack.Reverse())
                {
                    result.Append(node.Name);
                    result.Append("/");
                }

                if (result.Length > 1)
                {
                    result.Remove(result.Length - 1, 1);
                }

                return result.ToString();
            }
        }

        /// <summary>
        ///   Gets the name of the current node.
        /// </summary>
        public String NodeName
        {
            get { return Stack.Peek().Name; }
        }

        /// <summary>
        ///   Gets the number of child nodes in the current node.
        /// </summary>
        public Int32 NodesCount
        {
            get { return Stack.Peek().ChildNodes.Count; }
        }

        /// <summary>
        ///   Validates if the given node name equals to the name of the current node.
        /// </summary>
        /// <param name = "nodeName">The name of the node to validate.</param>
        public bool IsAtNode(String nodeName)
        {
            // The name comparison ignores case, unlike XPath lookups, which are case-sensitive.
            return String.Equals(Stack.Peek().Name, nodeName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        ///   Associates an XML namespace prefix with a namespace.
        /// </summary>
        /// <remarks>
        ///   If the loaded XML document as namespaces used, they have to be registered
        ///   before loading attributes and elements.
        /// </remarks>
        public void AddNamespacePrefix(String prefix, String nameSpace)
        {
            // The manager is created lazily. Until it exists, lookups use the overload of
            // SelectSingleNode that takes no namespace manager.
            if (NamespaceManager == null)
            {
                NamespaceManager = new XmlNamespaceManager(Document.NameTable);
            }

            NamespaceManager.AddNamespace(prefix, nameSpace);
        }

        /// <summary>
        ///   Reads the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "value">The output loaded value.</param>
        public bool ReadElement<T>(out T value)
        {
            // A null name reads the current node itself.
            return ConvertValue(GetNodeValue(null), out value, default(T), false);
        }

        /// <summary>
        ///   Reads the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "value">The output loaded value.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadElement<T>(out T value, T defaultValue)
        {
            return ConvertValue(GetNodeValue(null), out value, defaultValue, false);
        }

        /// <summary>
        ///   Reads the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        public bool ReadElement<T>(SetValue<T> setter)
        {
            return ConvertValue(GetNodeValue(null), setter, default(T), false);
        }

        /// <summary>
        ///   Reads the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadElement<T>(SetValue<T> setter, T defaultValue)
        {
            return ConvertValue(GetNodeValue(null), setter, defaultValue, false);
        }

        /// <summary>
        ///   Reads a named element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        public bool ReadElement<T>(String name, out T value)
        {
            return ConvertValue(GetNodeValue(name), out value, default(T), false);
        }

        /// <summary>
        ///   Reads a named element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadElement<T>(String name, out T value, T defaultValue)
        {
            return ConvertValue(GetNodeValue(name), out value, defaultValue, false);
        }

        /// <summary>
        ///   Reads a named element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        public bool ReadElement<T>(String name, SetValue<T> setter)
        {
            return ConvertValue(GetNodeValue(name), setter, default(T), false);
        }

        /// <summary>
        ///   Reads a named element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadElement<T>(String name, SetValue<T> setter, T defaultValue)
        {
            return ConvertValue(GetNodeValue(name), setter, defaultValue, false);
        }

        /// <summary>
        ///   Reads the current encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "value">The output loaded value.</param>
        public bool ReadSecuredElement<T>(out T value)
        {
            return ConvertValue(GetNodeValue(null), out value, default(T), true);
        }

        /// <summary>
        ///   Reads the current encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "value">The output loaded value.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadSecuredElement<T>(out T value, T defaultValue)
        {
            return ConvertValue(GetNodeValue(null), out value, defaultValue, true);
        }

        /// <summary>
        ///   Reads the current encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        public bool ReadSecuredElement<T>(SetValue<T> setter)
        {
            return ConvertValue(GetNodeValue(null), setter, default(T), true);
        }

        /// <summary>
        ///   Reads the current encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadSecuredElement<T>(SetValue<T> setter, T defaultValue)
        {
            return ConvertValue(GetNodeValue(null), setter, defaultValue, true);
        }

        /// <summary>
        ///   Reads a named encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        public bool ReadSecuredElement<T>(String name, out T value)
        {
            return ConvertValue(GetNodeValue(name), out value, default(T), true);
        }

        /// <summary>
        ///   Reads a named encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadSecuredElement<T>(String name, out T value, T defaultValue)
        {
            return ConvertValue(GetNodeValue(name), out value, defaultValue, true);
        }

        /// <summary>
        ///   Reads a named encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        public bool ReadSecuredElement<T>(String name, SetValue<T> setter)
        {
            return ConvertValue(GetNodeValue(name), setter, default(T), true);
        }

        /// <summary>
        ///   Reads a named encrypted element and decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadSecuredElement<T>(String name, SetValue<T> setter, T defaultValue)
        {
            return ConvertValue(GetNodeValue(name), setter, defaultValue, true);
        }

        /// <summary>
        ///   Reads a named attribute of the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        public bool ReadAttribute<T>(String name, out T value)
        {
            return ConvertValue(GetAttributeValue(name), out value, default(T), false);
        }

        /// <summary>
        ///   Reads a named attribute of the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadAttribute<T>(String name, out T value, T defaultValue)
        {
            return ConvertValue(GetAttributeValue(name), out value, defaultValue, false);
        }

        /// <summary>
        ///   Reads a named attribute of the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        public bool ReadAttribute<T>(String name, SetValue<T> setter)
        {
            return ConvertValue(GetAttributeValue(name), setter, default(T), false);
        }

        /// <summary>
        ///   Reads a named attribute of the current element.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadAttribute<T>(String name, SetValue<T> setter, T defaultValue)
        {
            return ConvertValue(GetAttributeValue(name), setter, defaultValue, false);
        }

        /// <summary>
        ///   Reads a named encrypted attribute decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        public bool ReadSecuredAttribute<T>(String name, out T value)
        {
            return ConvertValue(GetAttributeValue(name), out value, default(T), true);
        }

        /// <summary>
        ///   Reads a named encrypted attribute decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "value">The output loaded value.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadSecuredAttribute<T>(String name, out T value, T defaultValue)
        {
            return ConvertValue(GetAttributeValue(name), out value, defaultValue, true);
        }

        /// <summary>
        ///   Reads a named encrypted attribute decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        public bool ReadSecuredAttribute<T>(String name, SetValue<T> setter)
        {
            return ConvertValue(GetAttributeValue(name), setter, default(T), true);
        }

        /// <summary>
        ///   Reads a named encrypted attribute decrypts it.
        /// </summary>
        /// <typeparam name = "T">The type of currently loaded val.</typeparam>
        /// <param name = "name">The name of the attribute to lookup.</param>
        /// <param name = "setter">The delegate invoked when the value has been successfully loaded.</param>
        /// <param name = "defaultValue">The default value to set in case of reading error occurs.</param>
        public bool ReadSecuredAttribute<T>(String name, SetValue<T> setter, T defaultValue)
        {
            return ConvertValue(GetAttributeValue(name), setter, defaultValue, true);
        }

        /// <summary>
        ///   Gets the whole XML structure of the current node.
        /// </summary>
        /// <param name = "setter">Callback to save value retrieved from node</param>
        public bool GetXmlFragment(SetValue<String> setter)
        {
            // This always returns true, because the current node always exists.
            var loadElementResult = Stack.Peek().InnerXml;
            setter.Invoke(loadElementResult);

            return true;
        }

        /// <summary>
        ///   Gets the whole XML structure of the current node.
        /// </summary>
        public bool GetXmlFragment(out string value)
        {
            value = Stack.Peek().InnerXml;
            return true;
        }

        /// <summary>
        ///   Gets the particular element of XML structure in the current node.
        /// </summary>
        /// <param name = "name">The name of the element to lookup</param>
        /// <param name = "setter">Callback to save value retrieved from node</param>
        public bool GetXmlFragment(String name, SetValue<String> setter)
        {
            // The name is an XPath expression evaluated relative to the current node.
            var xmlFragmentNode = GetNode(name);
            if (xmlFragmentNode != null)
            {
                var xmlFragment = xmlFragmentNode.InnerXml;
                setter.Invoke(xmlFragment);
            }

            return (xmlFragmentNode != null);
        }

        /// <summary>
        ///   Gets the particular element of XML structure in the current node.
        /// </summary>
        /// <param name = "name">The name of the element to lookup</param>
        public bool GetXmlFragment(String name, out string value)
        {
            value = null;
            var xmlFragmentNode = GetNode(name);
            if (xmlFragmentNode != null)
            {
                value = xmlFragmentNode.InnerXml;
            }

            return (xmlFragmentNode != null);
        }

        /// <summary>
        ///   Selects a child element, which happens to be in the same namespace as parent one.
        /// </summary>
        /// <param name = "name">The name of the element to lookup.</param>
        public IDisposable SelectAutoElement(String name)
        {
            // Disposing the returned object pops the node that was pushed here. A null return
            // means nothing was pushed, so callers must check for null before a using block.
            var node = GetNode(name);
            if (node != null)
            {
                Stack.Push(node);
                return new EasyDispose(UnselectElement);
            }

            return null;
        }

        /// <summary>
        ///   Selects a child element, which happens to be in the same namespace as parent one.
        /// </summary>
        /// <param name = "name">The name of the element to lookup.</param>
        /// <param name = "result">Return true when node with given name has been found. Otherwise return false.</param>
        public IDisposable SelectAutoElement(String name, out bool result)
        {
            result = false;
            var node = GetNode(name);
            if (node != null)
            {
                Stack.Push(node);
                result = true;
                return new EasyDispose(UnselectElement);
            }

            return null;
        }

        /// <summary>
        ///   Selects a child element, which happens to be in the same namespace as parent one.
        /// </summary>
        /// <param name = "name">The name of the element to lookup.</param>
        public bool SelectElement(String name)
        {
            // Returns false and leaves the stack unchanged when no node matches. A true result
            // must be paired with exactly one UnselectElement call.
            var node = GetNode(name);
            if (node != null)
            {
                Stack.Push(node);
            }

            return node != null;
        }

        /// <summary>
        ///   Spawns from a child node the upper level in document.
        /// </summary>
        /// <remarks>
        ///   This is a destructive operation. Make sure a child node is selected, otherwise incorrect document state will be
        ///   observed.
        /// </remarks>
        public void UnselectElement()
        {
            // There is no guard against popping the root. After that, every member that calls Peek
            // throws.
            Stack.Pop();
        }

        /// <summary>
        ///   Iterates over every child element of a given XML node, passing control to given callback.
        /// </summary>
        /// <param name = "action">The callback, which will be invoked for every child node.</param>
        /// <remarks>
        ///   This is a convenience method. It assumes current node is selected, optionally selects a child node for every next
        ///   step and invokes a callback on it. When callback returns, the child node is unselected.
        /// </remarks>
        public bool ForEachChildElement(Func<bool> action)
        {
            // Only element children are pushed and passed to the callback. Whitespace, comments,
            // text and CDATA children are skipped.
            XmlNodeList list = Stack.Peek().ChildNodes;
            foreach (XmlNode node in list)
            {
                if (node is XmlElement)
                {
                    try
                    {
                        Stack.Push(node);
                        // A false result from the callback stops the iteration. The finally block
                        // still pops the child, so the stack is left balanced even on an early
                        // return or an exception.
                        if (!action())
                        {
                            return false;
                        }
                    }
                    finally
                    {
                        Stack.Pop();
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///   Iterates over every child element of a given XML node, passing control to given callback.
        /// </summary>
        /// <param name = "action">The callback, which will be invoked for every child node.</param>
        /// <remarks>
        ///   This is a convenience method. It assumes current node is selected, optionally selects a child node for every next
        ///   step and invokes a callback on it. When callback returns, the child node is unselected.
        /// </remarks>
        public bool ForEachChildElement(Action action)
        {
            XmlNodeList list = Stack.Peek().ChildNodes;
            foreach (XmlNode node in list)
            {
                if (node is XmlElement)
                {
                    try
                    {
                        Stack.Push(node);
                        action();
                    }
                    finally
                    {
                        Stack.Pop();
                    }
                }
            }

            // This overload always returns true, because the callback cannot stop the iteration.
            return true;
        }

        /// <summary>
        ///   Sets the value of the element.
        /// </summary>
        /// <param name = "name">Element name.</param>
        /// <param name = "value">Element value.</param>
        public bool SetElementValue(String name, String value)
        {
            // This sets the text content of a selected element, and Value on any other selected
            // node kind.
            var node = GetNode(name);
            if (node is XmlElement)
            {
                node.InnerText = value;
            }
            else if (node != null)
            {
                node.Value = value;
            }

            return node != null;
        }

        /// <summary>
        ///   Sets the value of the attribute.
        /// </summary>
        /// <param name = "name">Attribute name.</param>
        /// <param name = "value">Attribute value.</param>
        public bool SetAttributeValue(String name, String value)
        {
            // The attribute is looked up by name on the current node only, without XPath or
            // namespaces.
            var attribute = Stack.Peek().Attributes[name];
            if (attribute != null)
            {
                attribute.Value = value;
            }

            return attribute != null;
        }

        /// <summary>
        ///   Gets the XML document being loaded.
        /// </summary>
        protected XmlDocument Document { get; private set; }

        /// <summary>
        ///   Gets the XML namespace manager associated with the document.
        /// </summary>
        protected XmlNamespaceManager NamespaceManager { get; private set; }

        /// <summary>
        ///   Gets a stack of document levels.
        /// </summary>
        protected Stack<XmlNode> Stack { get; private set; }

        /// <summary>
        ///   Registers a custom conversion routine for the given type.
        /// </summary>
        /// <param name = "type">The type to register converter for.</param>
        /// <param name = "converter">The custom type converter.</param>
        protected static void RegisterConverter(Type type, Func<string, object> converter)
        {
            // A duplicate registration throws instead of overwriting, so a built-in converter can
            // only be replaced by unregistering it first.
            if (_converters.ContainsKey(type))
            {
                throw new InvalidOperationException("Converter already registered.");
            }

            _converters.Add(type, converter);
        }

        /// <summary>
        ///   Unregisters a converter for the given type.
        /// </summary>
        /// <param name = "type">The registered type.</param>
        protected static void UnregisterConverter(Type type)
        {
            if (!_converters.ContainsKey(type))
            {
                throw new InvalidOperationException("No such converter registered.");
            }

            _converters.Remove(type);
        }

        private void Init(bool loadVersion)
        {
            // The stack is always reset to the document element, so this also clears any state
            // left by the constructor.
            Stack = new Stack<XmlNode>();
            Stack.Push(Document.DocumentElement);

            if (loadVersion)
            {
                // A value of -1 and null mean that no usable version was found. These are set
                // before reading so that a missing attribute leaves them in that state.
                CustomVersion = -1;
                CustomVersionFull = null;
                String version;
                if (ReadAttribute("Version", out version))
                {
                    // Text containing a dot is treated as a full Version. For example, "2.1" sets
                    // CustomVersionFull to 2.1, "3" sets CustomVersion to 3, and unparseable
                    // dotted text leaves both unset.
                    if (version.IndexOf('.') > 0)
                    {
                        Version versionFull;
                        if (Version.TryParse(version, out versionFull))
                        {
                            CustomVersionFull = versionFull;
                            return;
                        }
                    }
                    else
                    {
                        // The result of ToIntSafe is stored as is, so whatever it yields for
                        // non-numeric text ends up in CustomVersion.
                        CustomVersion = version.ToIntSafe();
                    }
                }
            }
        }

        /// <summary>
        /// A null name returns the current node. Any other name is an XPath query that returns the
        /// first match or null.
        /// </summary>
        private XmlNode GetNode(String name)
        {
            if (name == null)
            {
                return Stack.Peek();
            }

            return NamespaceManager == null
                       ? Stack.Peek().SelectSingleNode(name)
                       : Stack.Peek().SelectSingleNode(name, NamespaceManager);
        }

        private string GetNodeValue(String name)
        {
            var xmlNode = GetNode(name);
            // InnerText joins all the descendant text. For an empty element it gives an empty
            // string, which string reads accept but most parsers reject.
            return xmlNode == null ? null : xmlNode.InnerText;
        }

        private string GetAttributeValue(String name)
        {
            var attribute = Stack.Peek().Attributes[name];
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// The setter is always invoked, with the default value when the read fails. A false return
        /// therefore does not mean the target was left untouched.
        /// </summary>
        private bool ConvertValue<T>(String text, SetValue<T> setter, T defaultValue, bool isEncrypted)
        {
            T val;
            bool result = ConvertValue(text, out val, defaultValue, isEncrypted);
            setter(val);
            return result;
        }

        private bool ConvertValue<T>(String text, out T value, T defaultValue, bool isEncrypted)
        {
            // The default value is set first, so every failure path returns it.
            value = defaultValue;
            if (text == null)
            {
                return false;
            }

            // Empty text is not decrypted and goes straight to conversion.
            if (isEncrypted && !string.Equals(text, string.Empty))
            {
                // Decryption runs outside the try block, so an exception from Decrypt reaches the
                // caller instead of producing a false result.
                text = Cryptography.Decrypt(text);
            }

            var type = typeof(T);
            try
            {
                Func<string, object> converter;
                if (_converters.TryGetValue(type, out converter))
                {
                    value = (T)converter(text);
                    return true;
                }

                // Enum.Parse is case-sensitive here and also accepts numeric text.
                if (type.BaseType == typeof(Enum))
                {
                    value = (T)Enum.Parse(type, text);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
