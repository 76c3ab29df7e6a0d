/*
 * Reads and writes WebServiceSetting objects as XML with a fixed layout: a WebServiceSetting root
 * in the empty namespace, scalar child elements, and two lists of <string> items. The serializer
 * uses the reader or writer passed to its constructor, or else gets a fresh BaseReader or
 * BaseWriter from the base class. BaseWriter always writes the children in one fixed order.
 * BaseReader accepts them in any order, and each scalar element counts only once.
 * XmlSerializerContract maps the type to this serializer. WebServiceSettingReader reports each
 * object it reads through an event.
 */
namespace AlnoLix.Tools.WebServices_Classes {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    internal sealed class WebServiceSettingSerializer : WebServiceSettingSerializerBase {
        
        /// <summary>
        /// When set, CreateReader hands out this instance instead of a new BaseReader, so a
        /// caller's WebServiceSettingReader and its event handlers take part in Deserialize.
        /// </summary>
        private WebServiceSettingReader _reader;
        
        private WebServiceSettingWriter _writer;
        
        /// <summary>
        /// With no reader or writer supplied, both Create methods fall back to the base class and
        /// create new instances on each call.
        /// </summary>
        public WebServiceSettingSerializer() {
        }
        
        public WebServiceSettingSerializer(WebServiceSettingReader reader) {
            _reader = reader;
        }
        
        public WebServiceSettingSerializer(WebServiceSettingWriter writer) {
            _writer = writer;
        }
        
        public WebServiceSettingSerializer(WebServiceSettingReader reader, WebServiceSettingWriter writer) {
            _reader = reader;
            _writer = writer;
        }
        
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            if ((_reader != null)) {
                return _reader;
            }
            return base.CreateReader();
        }
        
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            if ((_writer != null)) {
                return _writer;
            }
            return base.CreateWriter();
        }
        
        /// <summary>
        /// IsStartElement first moves past whitespace, comments and the declaration, so leading
        /// content before the root does not make this false; the root must be WebServiceSetting
        /// with no namespace.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("WebServiceSetting", string.Empty);
        }
        
        /// <summary>
        /// The cast needs a BaseWriter, which CreateWriter always returns, either directly or as a
        /// WebServiceSettingWriter.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((BaseWriter)(writer)).Write3_WebServiceSetting(objectToSerialize);
        }
        
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((BaseReader)(reader)).Read3_WebServiceSetting();
        }
        
        internal class BaseWriter : System.Xml.Serialization.XmlSerializationWriter {
            
            /// <summary>
            /// A null object becomes a nil WebServiceSetting element rather than an empty document.
            /// Otherwise the root is written as not nullable and without an xsi:type attribute.
            /// </summary>
            protected internal void Write3_WebServiceSetting(object o) {
                this.WriteStartDocument();
                if ((o == null)) {
                    this.WriteNullTagLiteral("WebServiceSetting", string.Empty);
                    return;
                }
                this.TopLevelElement();
                this.Write2_WebServiceSetting("WebServiceSetting", string.Empty, ((WebServiceSetting)(o)), true, false);
            }
            
            /// <summary>
            /// With needType false, only the exact WebServiceSetting type is accepted; an instance
            /// of a derived type throws instead of being written as its base.
            /// </summary>
            private void Write2_WebServiceSetting(string n, string ns, WebServiceSetting o, bool isNullable, bool needType) {
                if ((o == null)) {
                    if (isNullable) {
                        this.WriteNullTagLiteral(n, ns);
                    }
                    return;
                }
                if ((needType == false)) {
                    System.Type t;
                    t = o.GetType();
                    if ((t != typeof(WebServiceSetting))) {
                        throw this.CreateUnknownTypeException(o);
                    }
                }
                this.WriteStartElement(n, ns, o, false, null);
                if ((needType == true)) {
                    this.WriteXsiType("WebServiceSetting", "");
                }
                // Ints and bools are written through XmlConvert, so they come out in invariant
                // form, such as Version 3 giving <Version>3</Version> and true giving "true".
                this.WriteElementStringRaw("Version", "", System.Xml.XmlConvert.ToString(o.Version));
                this.WriteElementStringRaw("UseDispatcher", "", System.Xml.XmlConvert.ToString(o.UseDispatcher));
                this.WriteElementStringRaw("SingleCOSLogIn", "", System.Xml.XmlConvert.ToString(o.SingleCOSLogIn));
                // WriteElementString writes nothing for a null string, so a null property has no
                // element and is left at its default on reading.
                this.WriteElementString("CurrentCulture", "", o.CurrentCulture);
                this.WriteElementString("DispatcherURL", "", o.DispatcherURL);
                this.WriteElementString("COSName", "", o.COSName);
                this.WriteElementString("ProjectName", "", o.ProjectName);
                this.WriteElementString("ReportCatalogName", "", o.ReportCatalogName);
                // A null list writes no element at all. Each item becomes a <string> child, and a
                // null item becomes a nil <string>. For example, ["A", null] gives one
                // <string>A</string> and one <string> marked xsi:nil.
                global::System.Collections.Generic.List<string> a_10 = o.AvailableCOS;
                if ((a_10 != null)) {
                    this.WriteStartElement("AvailableCOS", "", null, false);
                    for (int ia_10 = 0; (ia_10 < a_10.Count); ia_10 = (ia_10 + 1)) {
                        this.WriteNullableStringLiteral("string", "", a_10[ia_10]);
                    }
                    this.WriteEndElement();
                }
                // The array is written in the same way as AvailableCOS: nothing when it is null,
                // otherwise one <string> per slot, with nulls kept as nil elements.
                string[] a_11 = o.Cultures;
                if ((a_11 != null)) {
                    this.WriteStartElement("Cultures", "", null, false);
                    for (int ia_11 = 0; (ia_11 < a_11.Length); ia_11 = (ia_11 + 1)) {
                        this.WriteNullableStringLiteral("string", "", a_11[ia_11]);
                    }
                    this.WriteEndElement();
                }
                this.WriteElementStringRaw("UseAllAvailableCOS", "", System.Xml.XmlConvert.ToString(o.UseAllAvailableCOS));
                this.WriteElementStringRaw("ShowInLogInPage", "", System.Xml.XmlConvert.ToString(o.ShowInLogInPage));
                this.WriteElementStringRaw("AllowManualLogon", "", System.Xml.XmlConvert.ToString(o.AllowManualLogon));
                this.WriteEndElement(o);
            }
            
            /// <summary>
            /// No callbacks are registered, because every member is a primitive, a string or a list
            /// of strings.
            /// </summary>
            protected override void InitCallbacks() {
            }
        }
        
        internal class BaseReader : System.Xml.Serialization.XmlSerializationReader {
            
            /// <summary>
            /// These fields hold names added to the reader's NameTable in InitIDs. Since the reader
            /// returns the same string instances, the reads below compare names by reference with
            /// == against (object) casts.
            /// </summary>
            private string id6_CurrentCulture;
            
            private string id14_UseAllAvailableCOS;
            
            private string id8_COSName;
            
            private string id7_DispatcherURL;
            
            private string id9_ProjectName;
            
            private string id10_ReportCatalogName;
            
            private string id15_ShowInLogInPage;
            
            private string id16_AllowManualLogon;
            
            private string id4_UseDispatcher;
            
            private string id2_Item;
            
            private string id3_Version;
            
            private string id11_AvailableCOS;
            
            private string id5_SingleCOSLogIn;
            
            private string id13_Cultures;
            
            private string id1_WebServiceSetting;
            
            private string id12_string;
            
            /// <summary>
            /// MoveToContent skips to the first content node. A root element other than
            /// WebServiceSetting in the empty namespace throws. If no element is found, the node
            /// goes to UnknownNode and the result is null.
            /// </summary>
            protected internal object Read3_WebServiceSetting() {
                object o = null;
                this.Reader.MoveToContent();
                if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    if ((this.Reader.LocalName == (object)(this.id1_WebServiceSetting))
                                && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                        o = this.Read2_WebServiceSetting(true, true);
                    }
                    else {
                        throw this.CreateUnknownNodeException();
                    }
                }
                else {
                    this.UnknownNode(null, ":WebServiceSetting");
                }
                return o;
            }
            
            /// <summary>
            /// The method is virtual so WebServiceSettingReader can act after each object is built.
            /// With checkType, an xsi:type other than WebServiceSetting in the empty namespace
            /// throws. With isNullable, an xsi:nil root returns null before any children are read.
            /// </summary>
            protected virtual WebServiceSetting Read2_WebServiceSetting(bool isNullable, bool checkType) {
                System.Xml.XmlQualifiedName xsiType = checkType ? this.GetXsiType() : null;
                bool isNull = false;
                if (isNullable) {
                    isNull = this.ReadNull();
                }
                if (((checkType == true) 
                            && ((xsiType == null) == false))) {
                    if ((xsiType.Name != (object)(this.id1_WebServiceSetting))
                                || (xsiType.Namespace != (object)(this.id2_Item))) {
                        throw this.CreateUnknownTypeException(xsiType);
                    }
                }
                if (isNull) {
                    return null;
                }
                WebServiceSetting o;
                o = new WebServiceSetting();
                // The list is created only if the new object lacks one, so <string> items are
                // appended to whatever list the object already holds.
                if ((o.AvailableCOS == null)) {
                    o.AvailableCOS = new System.Collections.Generic.List<string>();
                }
                global::System.Collections.Generic.List<string> a_10 = o.AvailableCOS;
                // There is one flag per member, in write order. Slots 8 and 9 (AvailableCOS,
                // Cultures) are never set, so repeated collection elements are all processed. A
                // second <Version> or other scalar element finds its flag set and falls through to
                // UnknownNode.
                bool[] paramsRead = new bool[13];
                // Any attribute on the root other than an xmlns declaration is passed to
                // UnknownNode.
                while (this.Reader.MoveToNextAttribute()) {
                    if (!this.IsXmlnsAttribute(this.Reader.Name)) {
                        this.UnknownNode(o);
                    }
                }
                this.Reader.MoveToElement();
                // An empty <WebServiceSetting/> returns an object with its constructor defaults
                // and an empty AvailableCOS.
                if (this.Reader.IsEmptyElement) {
                    this.Reader.Skip();
                    return o;
                }
                this.Reader.ReadStartElement();
                this.Reader.MoveToContent();
                // The counters are passed to CheckReaderCount on each pass so the base class can
                // detect a loop that no longer moves the reader forward.
                int whileIterations0 = 0;
                int readerCount0 = this.ReaderCount;
                // Children are read until the closing tag or the end of input. Their order does
                // not matter, even though the writer always uses one fixed order.
                while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                            && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        if (((paramsRead[0] == false) 
                                    && (this.Reader.LocalName == (object)(this.id3_Version)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            // XmlConvert.ToInt32 throws a FormatException on text that is not an
                            // integer. ToBoolean accepts "true", "false", "1" and "0".
                            o.Version = System.Xml.XmlConvert.ToInt32(this.Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if (((paramsRead[1] == false) 
                                    && (this.Reader.LocalName == (object)(this.id4_UseDispatcher)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.UseDispatcher = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else if (((paramsRead[2] == false) 
                                    && (this.Reader.LocalName == (object)(this.id5_SingleCOSLogIn)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.SingleCOSLogIn = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if (((paramsRead[3] == false) 
                                    && (this.Reader.LocalName == (object)(this.id6_CurrentCulture)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            // ReadElementString returns an empty string for an empty element, so
                            // <CurrentCulture/> gives "" rather than null.
                            o.CurrentCulture = this.Reader.ReadElementString();
                            paramsRead[3] = true;
                        }
                        else if (((paramsRead[4] == false) 
                                    && (this.Reader.LocalName == (object)(this.id7_DispatcherURL)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.DispatcherURL = this.Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if (((paramsRead[5] == false) 
                                    && (this.Reader.LocalName == (object)(this.id8_COSName)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.COSName = this.Reader.ReadElementString();
                            paramsRead[5] = true;
                        }
                        else if (((paramsRead[6] == false) 
                                    && (this.Reader.LocalName == (object)(this.id9_ProjectName)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.ProjectName = this.Reader.ReadElementString();
                            paramsRead[6] = true;
                        }
                        else if (((paramsRead[7] == false) 
                                    && (this.Reader.LocalName == (object)(this.id10_ReportCatalogName)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.ReportCatalogName = this.Reader.ReadElementString();
                            paramsRead[7] = true;
                        }
                        else if ((this.Reader.LocalName == (object)(this.id11_AvailableCOS))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            // A nil AvailableCOS leaves the list unchanged. Otherwise each
                            // <string> child is appended, so two AvailableCOS elements with one
                            // item each add two entries.
                            if ((this.ReadNull() == false)) {
                                if ((o.AvailableCOS == null)) {
                                    o.AvailableCOS = new System.Collections.Generic.List<string>();
                                }
                                global::System.Collections.Generic.List<string> a_10_0 = o.AvailableCOS;
                                if (this.Reader.IsEmptyElement) {
                                    this.Reader.Skip();
                                }
                                else {
                                    this.Reader.ReadStartElement();
                                    this.Reader.MoveToContent();
                                    int whileIterations5 = 0;
                                    int readerCount5 = this.ReaderCount;
                                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                            // Only <string> children in the empty namespace are
                                            // kept; other nodes go to UnknownNode, and a nil
                                            // <string> adds a null entry.
                                            if ((this.Reader.LocalName == (object)(this.id12_string))
                                                        && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                                                if (this.ReadNull()) {
                                                    a_10_0.Add(null);
                                                }
                                                else {
                                                    a_10_0.Add(this.Reader.ReadElementString());
                                                }
                                            }
                                            else {
                                                this.UnknownNode(null, ":string");
                                            }
                                        }
                                        else {
                                            this.UnknownNode(null, ":string");
                                        }
                                        this.Reader.MoveToContent();
                                        this.CheckReaderCount(ref whileIterations5, ref readerCount5);
                                    }
                                    this.ReadEndElement();
                                }
                            }
                        }
                        else if ((this.Reader.LocalName == (object)(this.id13_Cultures))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            // A nil Cultures leaves the property unchanged. Otherwise the items
                            // are gathered into a local array that replaces Cultures, so a later
                            // Cultures element overwrites an earlier one.
                            if ((this.ReadNull() == false)) {
                                string[] a_11_0 = null;
                                int ia_11_0 = 0;
                                if (this.Reader.IsEmptyElement) {
                                    this.Reader.Skip();
                                }
                                else {
                                    this.Reader.ReadStartElement();
                                    this.Reader.MoveToContent();
                                    int whileIterations6 = 0;
                                    int readerCount6 = this.ReaderCount;
                                    while (((this.Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                && (this.Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                        if ((this.Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                            if ((this.Reader.LocalName == (object)(this.id12_string))
                                                        && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                                                if (this.ReadNull()) {
                                                    // EnsureArrayIndex returns a larger copy when the
                                                    // index reaches the buffer length, so the buffer may
                                                    // end up longer than the number of items read.
                                                    a_11_0 = ((string[])(this.EnsureArrayIndex(a_11_0, ia_11_0, typeof(string))));
                                                    a_11_0[ia_11_0++] = null;
                                                }
                                                else {
                                                    a_11_0 = ((string[])(this.EnsureArrayIndex(a_11_0, ia_11_0, typeof(string))));
                                                    a_11_0[ia_11_0++] = this.Reader.ReadElementString();
                                                }
                                            }
                                            else {
                                                this.UnknownNode(null, ":string");
                                            }
                                        }
                                        else {
                                            this.UnknownNode(null, ":string");
                                        }
                                        this.Reader.MoveToContent();
                                        this.CheckReaderCount(ref whileIterations6, ref readerCount6);
                                    }
                                    this.ReadEndElement();
                                }
                                // ShrinkArray trims the buffer to the count read: three <string>
                                // items give a 3-element array. An empty <Cultures/> leaves the
                                // buffer null, and with isNullable false that gives an empty array
                                // rather than null.
                                o.Cultures = ((string[])(this.ShrinkArray(a_11_0, ia_11_0, typeof(string), false)));
                            }
                        }
                        else if (((paramsRead[10] == false) 
                                    && (this.Reader.LocalName == (object)(this.id14_UseAllAvailableCOS)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.UseAllAvailableCOS = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[10] = true;
                        }
                        else if (((paramsRead[11] == false) 
                                    && (this.Reader.LocalName == (object)(this.id15_ShowInLogInPage)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.ShowInLogInPage = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[11] = true;
                        }
                        else if (((paramsRead[12] == false) 
                                    && (this.Reader.LocalName == (object)(this.id16_AllowManualLogon)))
                                    && (this.Reader.NamespaceURI == (object)(this.id2_Item))) {
                            o.AllowManualLogon = System.Xml.XmlConvert.ToBoolean(this.Reader.ReadElementString());
                            paramsRead[12] = true;
                        }
                        else {
                            // Unknown elements, and second copies of scalar elements, go to
                            // UnknownNode, which skips them so that parsing continues with the
                            // next sibling.
                            this.UnknownNode(o, ":Version, :UseDispatcher, :SingleCOSLogIn, :CurrentCulture, :DispatcherURL, :COSName, :ProjectName, :ReportCatalogName, :AvailableCOS, :Cultures, :UseAllAvailableCOS, :ShowInLogInPage, :AllowManualLogon");
                        }
                    }
                    else {
                        this.UnknownNode(o, ":Version, :UseDispatcher, :SingleCOSLogIn, :CurrentCulture, :DispatcherURL, :COSName, :ProjectName, :ReportCatalogName, :AvailableCOS, :Cultures, :UseAllAvailableCOS, :ShowInLogInPage, :AllowManualLogon");
                    }
                    this.Reader.MoveToContent();
                    this.CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes the closing WebServiceSetting tag, so the reader ends past the whole
                // element.
                this.ReadEndElement();
                return o;
            }
            
            protected override void InitCallbacks() {
            }
            
            /// <summary>
            /// The names are added to the reader's own NameTable so the reference comparisons in
            /// the read methods match; id2_Item is the empty string used for the namespace.
            /// </summary>
            protected override void InitIDs() {
                this.id6_CurrentCulture = Reader.NameTable.Add("CurrentCulture");
                this.id14_UseAllAvailableCOS = Reader.NameTable.Add("UseAllAvailableCOS");
                this.id8_COSName = Reader.NameTable.Add("COSName");
                this.id7_DispatcherURL = Reader.NameTable.Add("DispatcherURL");
                this.id9_ProjectName = Reader.NameTable.Add("ProjectName");
                this.id10_ReportCatalogName = Reader.NameTable.Add("ReportCatalogName");
                this.id15_ShowInLogInPage = Reader.NameTable.Add("ShowInLogInPage");
                this.id16_AllowManualLogon = Reader.NameTable.Add("AllowManualLogon");
                this.id4_UseDispatcher = Reader.NameTable.Add("UseDispatcher");
                this.id2_Item = Reader.NameTable.Add("");
                this.id3_Version = Reader.NameTable.Add("Version");
                this.id11_AvailableCOS = Reader.NameTable.Add("AvailableCOS");
                this.id5_SingleCOSLogIn = Reader.NameTable.Add("SingleCOSLogIn");
                this.id13_Cultures = Reader.NameTable.Add("Cultures");
                this.id1_WebServiceSetting = Reader.NameTable.Add("WebServiceSetting");
                this.id12_string = Reader.NameTable.Add("string");
            }
        }
        
        /// <remarks/>
        internal class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
            
            private System.Collections.Hashtable readMethods;
            
            private System.Collections.Hashtable writeMethods;
            
            private System.Collections.Hashtable typedSerializers;
            
            /// <summary>
            /// Each access returns a new reader; the Writer property likewise returns a new writer
            /// each time.
            /// </summary>
            public override System.Xml.Serialization.XmlSerializationReader Reader {
                get {
                    return new WebServiceSettingSerializer.BaseReader();
                }
            }
            
            public override System.Xml.Serialization.XmlSerializationWriter Writer {
                get {
                    return new WebServiceSettingSerializer.BaseWriter();
                }
            }
            
            /// <summary>
            /// The table is built once on first access, and the field is assigned only if it is
            /// still null after the table is filled.
            /// </summary>
            public override System.Collections.Hashtable ReadMethods {
                get {
                    if ((this.readMethods == null)) {
                        System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                        _tmp["AlnoLix.Tools.WebServiceSetting::"] = "Read3_WebServiceSetting";
                        if ((this.readMethods == null)) {
                            this.readMethods = _tmp;
                        }
                    }
                    return this.readMethods;
                }
            }
            
            public override System.Collections.Hashtable WriteMethods {
                get {
                    if ((this.writeMethods == null)) {
                        System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                        _tmp["AlnoLix.Tools.WebServiceSetting::"] = "Write3_WebServiceSetting";
                        if ((this.writeMethods == null)) {
                            this.writeMethods = _tmp;
                        }
                    }
                    return this.writeMethods;
                }
            }
            
            public override System.Collections.Hashtable TypedSerializers {
                get {
                    if ((this.typedSerializers == null)) {
                        System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                        _tmp.Add("AlnoLix.Tools.WebServiceSetting::", new WebServiceSettingSerializer());
                        if ((this.typedSerializers == null)) {
                            this.typedSerializers = _tmp;
                        }
                    }
                    return this.typedSerializers;
                }
            }
            
            /// <summary>
            /// Only the exact WebServiceSetting type is accepted; derived types return false.
            /// </summary>
            public override bool CanSerialize(System.Type type) {
                if ((type == typeof(WebServiceSetting))) {
                    return true;
                }
                return false;
            }
            
            /// <summary>
            /// Returns a new serializer on each call, and null for any other type.
            /// </summary>
            public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                if ((type == typeof(WebServiceSetting))) {
                    return new WebServiceSettingSerializer();
                }
                return null;
            }
        }
    }
    
    /// <remarks/>
    internal class WebServiceSettingReader : WebServiceSettingSerializer.BaseReader {
        
        private WebServiceSettingDeserializedHandler bo;
        
        /// <summary>
        /// The handler runs after the base read, including when that read returns null for a nil
        /// element.
        /// </summary>
        protected override WebServiceSetting Read2_WebServiceSetting(bool isNullable, bool checkType) {
            WebServiceSetting o = base.Read2_WebServiceSetting(isNullable, checkType);
            if ((this.bo != null)) {
                this.bo(o);
            }
            return o;
        }
        
        /// <summary>
        /// Reads from the root through Read3_WebServiceSetting and casts the result.
        /// </summary>
        internal WebServiceSetting Read() {
            return ((WebServiceSetting)(this.Read3_WebServiceSetting()));
        }
        
        /// <summary>
        /// Updates the handler field without a lock. The loop combines the current delegate with
        /// the new one and stores the result with CompareExchange only if the field still holds the
        /// delegate it read; otherwise it retries with the newer value.
        /// </summary>
        public event WebServiceSettingDeserializedHandler WebServiceSettingDeserialized {
            add {
                WebServiceSettingDeserializedHandler h;
                h = this.bo;
                for (;;) {
                    WebServiceSettingDeserializedHandler i;
                    i = h;
                    WebServiceSettingDeserializedHandler j;
                    j = ((WebServiceSettingDeserializedHandler)(System.Delegate.Combine(i, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.bo, j, i);
                    if ((h == (object)(i))) {
                        return;
                    }
                }
            }
            // Uses the same retry loop as add, but with Delegate.Remove to take the handler out.
            remove {
                WebServiceSettingDeserializedHandler h;
                h = this.bo;
                for (;;) {
                    WebServiceSettingDeserializedHandler i;
                    i = h;
                    WebServiceSettingDeserializedHandler j;
                    j = ((WebServiceSettingDeserializedHandler)(System.Delegate.Remove(i, value)));
                    h = System.Threading.Interlocked.CompareExchange(ref this.bo, j, i);
                    if ((h == (object)(i))) {
                        return;
                    }
                }
            }
        }
    }
    
    /// <remarks/>
    internal class WebServiceSettingWriter : WebServiceSettingSerializer.BaseWriter {
        
        internal void Write(WebServiceSetting value) {
            this.Write3_WebServiceSetting(value);
        }
    }
}
