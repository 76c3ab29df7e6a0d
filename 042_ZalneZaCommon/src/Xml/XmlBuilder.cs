using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Xml
{
    /// <summary>
    /// A simple class used to incrementally build XML strings.
    /// </summary>
    /// @remarks Current implementation not thread-safe for intializing tree, but is once initialized.
    public class XmlBuilder
    {
        /// <summary>
        /// The attribute used throughout our app to represent the current version of the XML.
        /// </summary>
        public const string VersionAttribute = "Version";

        /// <summary>
        /// Shared by every instance and every thread. Register and Unregister change it without
        /// locking, so they belong in start-up code only.
        /// </summary>
        private static Dictionary<Type, Func<object, string>> _converters = new Dictionary<Type, Func<object, string>>();
        private readonly XmlSettings _settings;

        static XmlBuilder()
        {
            _converters.Add(typeof(string), (object value) => { return (string)value; });
            
            _converters.Add(typeof(bool), (object value) => { return value.ToString(); });
            _converters.Add(typeof(short), (object value) => { return value.ToString(); });
            _converters.Add(typeof(int), (object value) => { return value.ToString(); });
            _converters.Add(typeof(long), (object value) => { return value.ToString(); });
            _converters.Add(typeof(ushort), (object value) => { return value.ToString(); });
            _converters.Add(typeof(uint), (object value) => { return value.ToString(); });
            _converters.Add(typeof(ulong), (object value) => { return value.ToString(); });
            _converters.Add(typeof(byte), (object value) => { return value.ToString(); });
            _converters.Add(typeof(sbyte), (object value) => { return value.ToString(); });
            _converters.Add(typeof(char), (object value) => { return value.ToString(); });

            // Invariant format keeps the decimal point fixed whatever the thread culture: 1.5 is
            // written as "1.5", never "1,5".
            _converters.Add(typeof(float), (object value) => { return ((float)value).ToString(CultureInfo.InvariantCulture.NumberFormat); });
            _converters.Add(typeof(double), (object value) => { return ((double)value).ToString(CultureInfo.InvariantCulture.NumberFormat); });
            _converters.Add(typeof(decimal), (object value) => { return ((decimal)value).ToString(CultureInfo.InvariantCulture.NumberFormat); });

            // Written as raw ticks, with no kind or offset. For example, 2000-01-01 00:00 gives
            // "630822816000000000".
            _converters.Add(typeof(DateTime), (object value) => { return ((DateTime)value).Ticks.ToString(); });
            _converters.Add(typeof(Guid), (object value) => { return value.ToString(); });

            _converters.Add(typeof(Version), (object value) => { return value.ToString(); });
            _converters.Add(typeof(Uri), (object value) => { return value.ToString(); });

            _converters.Add(typeof(byte[]), (object value) => { return Convert.ToBase64String((byte[])value); });
            // Reads from the start of the stream when it can seek, and the length must fit in an
            // int. Reads repeat until the buffer is full or the stream ends.
            _converters.Add(typeof(Stream), (object value) => { Stream stream = value as Stream; if (stream.CanSeek) { stream.Position = 0; } byte[] buffer = new byte[(int)stream.Length]; int offset = 0; int read; while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0) { offset += read; } return Convert.ToBase64String(buffer); });

            // A null of these types gives an empty string, so the element is left without text.
            _converters.Add(typeof(ObjectId), (object value) => { return value != null ? value.ToString() : String.Empty; });
            _converters.Add(typeof(SessionId), (object value) => { return value != null ? value.ToString() : String.Empty; });
            _converters.Add(typeof(Tenant), (object value) => { return value != null ? value.ToString() : String.Empty; });
        }

        /// <summary>
        /// Creates a new object.
        /// </summary>
        /// <param name="rootElement">Root element to create.</param>
        public XmlBuilder(string rootElement)
        {
            ArgumentValidator.IsNotNullOrEmpty("rootElement", rootElement);

            Init(rootElement);
        }

        /// <summary>
        /// Creates a new object with the given version.
        /// </summary>
        /// <param name="rootElement">Root element to create.</param>
        /// <param name="version">Integer version.</param>
        public XmlBuilder(string rootElement, int version)
        {
            ArgumentValidator.IsNotNullOrEmpty("rootElement", rootElement);

            Init(rootElement);

            // Added after Init so the Version attribute lands on the root element.
            this.AddAttribute<int>(VersionAttribute, version);
        }

        /// <summary>
        /// Creates a new object with the given version.
        /// </summary>
        /// <param name="rootElement">Root element to create.</param>
        /// <param name="version">Object version.</param>
        public XmlBuilder(string rootElement, Version version)
        {
            ArgumentValidator.IsNotNullOrEmpty("rootElement", rootElement);
            ArgumentValidator.IsNotNull("version", version);

            Init(rootElement);

            this.AddAttribute<Version>(VersionAttribute, version);
        }
        /// <summary>
        /// Creates a new object with provided settings.
        /// </summary>
        /// <param name="settings">XML settings.</param>
        /// <param name="rootElement">Root element to create.</param>
        public XmlBuilder(XmlSettings settings, string rootElement)
        {
            ArgumentValidator.IsNotNull("settings", settings);
            ArgumentValidator.IsNotNullOrEmpty("rootElement", rootElement);

            _settings = settings;

            Init(rootElement);
        }

        /// <summary>
        /// Creates a new object with the given version.
        /// </summary>
        /// <param name="settings">XML settings.</param>
        /// <param name="rootElement">Root element to create.</param>
        /// <param name="version">Integer version.</param>
        public XmlBuilder(XmlSettings settings, string rootElement, int version)
        {
            ArgumentValidator.IsNotNull("settings", settings);
            ArgumentValidator.IsNotNullOrEmpty("rootElement", rootElement);

            _settings = settings;

            Init(rootElement);

            this.AddAttribute<int>(VersionAttribute, version);
        }

        /// <summary>
        /// Creates a new object with the given version.
        /// </summary>
        /// <param name="settings">XML settings.</param>
        /// <param name="rootElement">Root element to create.</param>
        /// <param name="version">Object version.</param>
        public XmlBuilder(XmlSettings settings, string rootElement, Version version)
        {
            ArgumentValidator.IsNotNull("settings", settings);
            ArgumentValidator.IsNotNullOrEmpty("rootElement", rootElement);
            ArgumentValidator.IsNotNull("version", version);

            _settings = settings;

            Init(rootElement);

            this.AddAttribute<Version>(VersionAttribute, version);
        }

        /// <summary>
        /// Returns the XML string of the current state of the XmlBuilder.
        /// </summary>
        public string Result
        {
            get
            {
                // With no settings, returns the raw InnerXml: no declaration and no added
                // indentation.
                if (_settings == null)
                {
                    return Document.InnerXml;
                }
                else
                {
                    // With no encoding in the settings, UTF-16 is used, matching a plain
                    // StringWriter.
                    Encoding encoding = _settings.Encoding ?? Encoding.Unicode;

                    // XmlWriter takes the encoding named in the declaration from the TextWriter. A
                    // plain StringWriter always reports UTF-16, so this subclass makes the
                    // declaration match the chosen encoding.
                    using ( StringWriter outputStream = new StringWriterWithEncoding(encoding) )
                    {
                        XmlWriterSettings settings = new XmlWriterSettings();
                        settings.Encoding = encoding;
                        settings.Indent = _settings.Indent;
                        settings.IndentChars = _settings.IndentChars;
                        settings.OmitXmlDeclaration = _settings.OmitXmlDeclaration;
                        // Line breaks follow the platform, not the settings.
                        settings.NewLineChars = System.Environment.NewLine;
                        using (XmlWriter writer = XmlWriter.Create(outputStream, settings))
                        {
                            Document.Save(writer);
                        }
                        // The text itself is a .NET string whatever encoding is used; only the
                        // declaration names it.
                        return outputStream.GetStringBuilder().ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The current position in the XML node tree expressed as a slash-delimited string.
        /// </summary>
        public string Position
        {
            get
            {
                StringBuilder builder = new StringBuilder("/");
                
                // A Stack enumerates from the top, so it is reversed to go root first. With Report
                // holding Item, this builds "/Report/Item/" and then trims it to "/Report/Item".
                foreach (XmlNode node in Stack.Reverse())
                {
                    builder.Append(node.Name);
                    builder.Append("/");

                }
                // An empty stack leaves just "/", which is not trimmed.
                if (builder.Length > 1)
                {
                    builder.Remove(builder.Length - 1, 1);
                }

                return builder.ToString();
            }
        }
        /// <summary>
        /// Adds a new element to the current element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        public void AddElement<T>(string name, T value)
        {
            AddElementInt<T>(name, value, false);
        }

        /// <summary>
        /// Adds a new element to the current element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public void AddElement<T>(string name, string attribute, T value)
        {
            // The element carries no text, only the attribute.
            AddAttributeInt<T>(AddElementInt<string>(name, String.Empty, false), attribute, value, false);
        }

        /// <summary>
        /// Adds a new element to the current element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="elementValue">Element value.</param>
        /// <param name="attributeValue">Attribute value.</param>
        public void AddElement<TE, TA>(string name, string attribute, TE elementValue, TA attributeValue)
        {
            AddAttributeInt<TA>(AddElementInt<TE>(name, elementValue, false), attribute, attributeValue, false);
        }

        /// <summary>
        /// Adds a new encrypted element to the current element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        public void AddSecuredElement<T>(string name, T value)
        {
            AddElementInt<T>(name, value, true);
        }

        /// <summary>
        /// Adds a new encrypted element to the current element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public void AddSecuredElement<T>(string name, string attribute, T value)
        {
            // Both the empty element and the attribute go through encryption, but an empty text is
            // never encrypted.
            AddAttributeInt<T>(AddElementInt<string>(name, String.Empty, true), attribute, value, true);
        }

        /// <summary>
        /// Adds a new element to the current element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="elementValue">Element value.</param>
        /// <param name="attributeValue">Attribute value.</param>
        public void AddSecuredElement<TE, TA>(string name, string attribute, TE elementValue, TA attributeValue)
        {
            AddAttributeInt<TA>(AddElementInt<TE>(name, elementValue, true), attribute, attributeValue, true);
        }

        /// <summary>
        /// Adds an attribute to the current element.
        /// </summary>
        /// <param name="name">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public void AddAttribute<T>(string name, T value)
        {
            // Adds to the element on top of the stack, which is the root when no element has been
            // begun.
            AddAttributeInt<T>(Stack.Peek(), name, value, false);
        }

        /// <summary>
        /// Adds an existing encrypted attribute to the current element.
        /// </summary>
        /// <param name="name">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public void AddSecuredAttribute<T>(string name, T value)
        {
            AddAttributeInt<T>(Stack.Peek(), name, value, true);
        }

        /// <summary>
        /// Adds an existing XML fragment to the docament.
        /// </summary>
        /// <param name="name">element name.</param>
        /// <param name="fragment">XML fragment.</param>
        public void AddXmlFragment(string name, XmlNode fragment)
        {
            XmlNode node = Document.CreateElement(name);
            // The fragment is re-parsed as markup under the new element, so nodes from another
            // document can be added without importing them.
            node.InnerXml = fragment.OuterXml;
            Stack.Peek().AppendChild(node);
        }

        /// <summary>
        /// Adds an existing XML fragment to the docament.
        /// </summary>
        /// <param name="name">element name.</param>
        /// <param name="fragment">XML fragment.</param>
        public void AddXmlFragment(string name, string fragment)
        {
            XmlNode node = Document.CreateElement(name);
            node.InnerXml = fragment;
            Stack.Peek().AppendChild(node);
        }

        /// <summary>
        /// Adds an existing XML fragment to the docament.
        /// </summary>
        /// <param name="fragment">XML fragment.</param>
        public void AddXmlFragment(string fragment)
        {
            // Replaces every existing child of the current element with the parsed fragment.
            Stack.Peek().InnerXml = fragment;
        }

        /// <summary>
        /// Begins an element and defers the element closure to when the returned object is disposed.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <returns>Will end the element when disposed.</returns>
        /// @code
        /// using( builder.BeginAutoElement("MyElement") )
        /// {
        ///     // Do nothing.
        /// }
        /// @endcode
        public IDisposable BeginAutoElement(string name)
        {
            Stack.Push(AddElementInt<string>(name, String.Empty, false));
            // Disposing pops whatever is on top of the stack, so nested scopes must be disposed in
            // reverse order.
            return new EasyDispose(EndElement);
        }

        /// <summary>
        /// Begins an element and defers the element closure to when the returned object is disposed.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        /// <returns>Will end the element when disposed.</returns>
        /// @code
        /// using( builder.BeginAutoElement("MyElement", "Value") )
        /// {
        ///     // Do nothing.
        /// }
        /// @endcode
        public IDisposable BeginAutoElement<T>(string name, T value)
        {
            Stack.Push(AddElementInt<T>(name, value, false));
            return new EasyDispose(EndElement);
        }

        /// <summary>
        /// Begins an element and defers the element closure to when the returned object is disposed.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        /// <returns>Will end the element when disposed.</returns>
        /// @code
        /// using( builder.BeginAutoElement("MyElement", "MyAttribute", "Value") )
        /// {
        ///     // Do nothing.
        /// }
        /// @endcode
        public IDisposable BeginAutoElement<T>(string name, string attribute, T value)
        {
            // The attribute's OwnerElement is the element just created, so that element becomes
            // current.
            Stack.Push(AddAttributeInt<T>(AddElementInt<string>(name, String.Empty, false), attribute, value, 
                false).OwnerElement);
            return new EasyDispose(EndElement);
        }

        /// <summary>
        /// Begins an element and defers the element closure to when the returned object is disposed.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        /// <returns>Will end the element when disposed.</returns>
        /// @code
        /// using( builder.BeginAutoElement("MyElement", "Value") )
        /// {
        ///     // Do nothing.
        /// }
        /// @endcode
        public IDisposable BeginAutoSecuredElement<T>(string name, T value)
        {
            Stack.Push(AddElementInt<T>(name, value, true));
            return new EasyDispose(EndElement);
        }

        /// <summary>
        /// Begins an element and defers the element closure to when the returned object is disposed.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        /// <returns>Will end the element when disposed.</returns>
        /// @code
        /// using( builder.BeginAutoElement("MyElement", "MyAttribute", "Value") )
        /// {
        ///     // Do nothing.
        /// }
        /// @endcode
        public IDisposable BeginAutoSecuredElement<T>(string name, string attribute, T value)
        {
            Stack.Push(AddAttributeInt<T>(AddElementInt<string>(name, String.Empty, true), attribute, value, 
                true).OwnerElement);
            return new EasyDispose(EndElement);
        }
        /// <summary>
        /// Begins a new element.
        /// </summary>
        /// <param name="name">Element name.</param>
        public void BeginElement(string name)
        {
            Stack.Push(AddElementInt<string>(name, String.Empty, false));
        }

        /// <summary>
        /// Begins a new element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        public void BeginElement<T>(string name, T value)
        {
            Stack.Push(AddElementInt<T>(name, value, false));
        }

        /// <summary>
        /// Begins a new element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public void BeginElement<T>(string name, string attribute, T value)
        {
            Stack.Push(AddAttributeInt<T>(AddElementInt<string>(name, String.Empty, false), attribute, value,
                false).OwnerElement);
        }

        /// <summary>
        /// Begins an element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="value">Element value.</param>
        public void BeginSecuredElement<T>(string name, T value)
        {
            Stack.Push(AddElementInt<T>(name, value, true));
        }

        /// <summary>
        /// Begins a new element.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="attribute">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public void BeginSecuredElement<T>(string name, string attribute, T value)
        {
            Stack.Push(AddAttributeInt<T>(AddElementInt<string>(name, String.Empty, true), attribute, value,
                true).OwnerElement);
        }
        
        /// <summary>
        /// Ends the current element.
        /// </summary>
        public void EndElement()
        {
            // Closes the current element, so later additions go to its parent.
            Stack.Pop();
        }

        protected XmlDocument Document { get; private set; }
        protected Stack<XmlNode> Stack { get; private set; }

        /// <summary>
        /// Registers an encoding function for a given value type.
        /// </summary>
        /// <param name="type">The value type.</param>
        /// <param name="converter">The encoding function.</param>
        /// @remarks Should only be used to initialize the class.
        protected static void RegisterConverter(Type type, Func<object, string> converter)
        {
            // Each type may have only one converter; a second registration throws rather than
            // replacing the first.
            if (_converters.ContainsKey(type))
            {
                throw new InvalidOperationException("Converter already registered.");
            }

            _converters.Add(type, converter);
        }

        /// <summary>
        /// Unregisters an encoding function for a given value type.
        /// </summary>
        /// <param name="type">The value type.</param>
        /// @remarks Should only be used to initialize the class.
        protected static void UnregisterConverter(Type type)
        {
            // Removing a built-in type makes values of that type convert to null from then on.
            if (!_converters.ContainsKey(type))
            {
                throw new InvalidOperationException("No such converter registered.");
            }

            _converters.Remove(type);
        }

        /// <summary>
        /// Internal initialization of the object.
        /// </summary>
        /// <param name="rootElement">Name of root element.</param>
        private void Init(string rootElement)
        {
            Document = new XmlDocument();
            Stack = new Stack<XmlNode>();

            // Keeps whitespace inside element text exactly as given; without it, whitespace-only
            // values could be dropped on load or save.
            Document.PreserveWhitespace = true;
            Document.AppendChild(Document.CreateElement(rootElement));
            // The root stays at the bottom of the stack. Popping it with an extra EndElement
            // leaves the stack empty, and the next Add or Peek throws InvalidOperationException.
            Stack.Push(Document.DocumentElement);
        }

        /// <summary>
        /// Internal function to add an element.
        /// </summary>
        private XmlNode AddElementInt<T>(string name, T value, bool isEncrypted)
        {
            XmlNode node = Document.CreateElement(name);
            string valueAsString = ConvertValue<T>(value, isEncrypted);
            // A null or empty value, including one a converter could not produce, leaves an empty
            // element such as <Name/>.
            if (!String.IsNullOrEmpty(valueAsString))
            {
                node.InnerText = valueAsString;
            }
            // Appends to the element on top of the stack; the new node is not pushed here.
            Stack.Peek().AppendChild(node);
            return node;
        }

        /// <summary>
        /// Internal function to add an attribute.
        /// </summary>
        private XmlAttribute AddAttributeInt<T>(XmlNode element, string name, T value, bool isEncrypted)
        {
            XmlAttribute attribute = Document.CreateAttribute(name);
            attribute.Value = ConvertValue<T>(value, isEncrypted);
            element.Attributes.Append(attribute);
            return attribute;
        }

        /// <summary>
        /// Internal function to convert values to XML-convertable values.
        /// </summary>
        /// <param name="T">Value type</param>
        /// <param name="value">The value.</param>
        /// <param name="isEncrypted">Whether or not to encrypt the value.</param>
        /// <returns>String value which may be null if the type is not convertable.</returns>
        private string ConvertValue<T>(T value, bool isEncrypted)
        {
            // Lookup uses the static type T, not the runtime type. A MemoryStream passed as T =
            // MemoryStream finds no Stream converter and yields null.
            Type type = typeof(T);
            try
            {
                Func<object, string> encoder;
                string result = null;
                if (_converters.TryGetValue(type, out encoder))
                {
                    result = encoder(value);
                }
                else if (type.BaseType == typeof(Enum))
                {
                    result = value.ToString();
                }

                // Empty or null values are never encrypted, so an empty secured element stays
                // empty.
                if (isEncrypted && !String.IsNullOrEmpty(result))
                {
                    result = Cryptography.Encrypt(result);
                }
                return result;
            }
            catch (Exception)
            {
            }
            return null;
        }

        private sealed class StringWriterWithEncoding : StringWriter
        {
            private readonly Encoding _encoding;

            /// <summary>
            /// The encoding only changes what Encoding reports; the characters are still held as
            /// .NET strings.
            /// </summary>
            internal StringWriterWithEncoding(Encoding encoding)
            {
                _encoding = encoding;
            }
            public override Encoding Encoding
            {
                get { return _encoding; }
            }
        }
    }
}
