/*
 * XML serialization for WebServiceSetting, built on the framework's XmlSerializationReader and
 * XmlSerializationWriter. WebServiceSettingSerializer sends Serialize to BaseWriter.Write3 and
 * Deserialize to BaseReader.Read3. It uses an injected reader or writer when one is given, which
 * is how WebServiceSettingReader's event and WebServiceSettingWriter plug in. The reader matches
 * element names by reference against strings that InitIDs adds to the reader's name table, so
 * those ids must be set before any Read method runs. XmlSerializerContract exposes the same
 * reader, writer and serializer to the framework for this one type.
 */
namespace AlnoLix.Tools.WebServices_Classes {
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Serializer for WebServiceSetting. When no reader or writer is supplied, it falls back on the
    /// base class's defaults.
    /// </summary>
    internal sealed class WebServiceSettingSerializer : WebServiceSettingSerializerBase {
        /// <summary>
        /// Reader handed out by CreateReader. It stays null under the parameterless and writer-only
        /// constructors.
        /// </summary>
        private WebServiceSettingReader _reader;
        /// <summary>
        /// Writer handed out by CreateWriter. Any object stored here must be a BaseWriter, because
        /// Serialize casts to that type.
        /// </summary>
        private WebServiceSettingWriter _writer;
        
        /// <summary>
        /// Leaves both fields null, so CreateReader and CreateWriter defer to the base class.
        /// </summary>
        public WebServiceSettingSerializer() { }
        
        /// <summary>
        /// Use this to deserialize through a WebServiceSettingReader and receive its
        /// WebServiceSettingDeserialized event.
        /// </summary>
        public WebServiceSettingSerializer(WebServiceSettingReader reader) {
            this._reader = reader;
        }
        
        /// <summary>
        /// Use this to serialize through a supplied WebServiceSettingWriter.
        /// </summary>
        public WebServiceSettingSerializer(WebServiceSettingWriter writer) {
            this._writer = writer;
        }
        
        /// <summary>
        /// Either argument may be null, and that direction then falls back to the base class.
        /// </summary>
        public WebServiceSettingSerializer(WebServiceSettingReader reader, WebServiceSettingWriter writer) {
            this._reader = reader;
            this._writer = writer;
        }
        
        /// <summary>
        /// Returns the same injected reader object on every call rather than a new one, so one
        /// serializer instance reuses that reader for each deserialization.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationReader CreateReader() {
            if ((_reader != null)) {
                return _reader;
            }
            return base.CreateReader();
        }
        
        /// <summary>
        /// Follows the same rule as CreateReader: the injected writer wins, and otherwise the base
        /// class supplies one.
        /// </summary>
        protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter() {
            if ((_writer != null)) {
                return _writer;
            }
            return base.CreateWriter();
        }
        
        /// <summary>
        /// Returns true only when the next content node is a start element named WebServiceSetting
        /// in the empty namespace. Any other name, or any non-empty namespace, gives false.
        /// IsStartElement first moves past whitespace and comments.
        /// </summary>
        public override bool CanDeserialize(System.Xml.XmlReader xmlReader) {
            return xmlReader.IsStartElement("WebServiceSetting", "");
        }
        
        /// <summary>
        /// The cast requires a BaseWriter; both BaseWriter and WebServiceSettingWriter qualify.
        /// </summary>
        protected override void Serialize(object objectToSerialize, System.Xml.Serialization.XmlSerializationWriter writer) {
            ((BaseWriter)(writer)).Write3_WebServiceSetting(objectToSerialize);
        }
        
        /// <summary>
        /// Read3 calls the virtual Read2, so a WebServiceSettingReader passed in here raises its
        /// event before the result is returned.
        /// </summary>
        protected override object Deserialize(System.Xml.Serialization.XmlSerializationReader reader) {
            return ((BaseReader)(reader)).Read3_WebServiceSetting();
        }
        
        /// <summary>
        /// Parses the element layout that BaseWriter produces. The id fields hold name-table
        /// strings so that names can be matched by reference comparison.
        /// </summary>
        internal class BaseReader : System.Xml.Serialization.XmlSerializationReader {
            
            /// <summary>
            /// Each id field holds the name table's own instance of one name. InitIDs fills them
            /// all, and until it runs they are null and no name matches.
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
            
            /// <summary>
            /// The empty namespace string, which every element's NamespaceURI is compared against.
            /// </summary>
            private string id2_Item;
            
            private string id3_Version;
            
            private string id11_AvailableCOS;
            
            private string id5_SingleCOSLogIn;
            
            private string id13_Cultures;
            
            private string id1_WebServiceSetting;
            
            private string id12_string;
            
            /// <summary>
            /// Entry point for a whole document. It moves to the first content node and expects the
            /// WebServiceSetting root in the empty namespace.
            /// </summary>
            protected internal object Read3_WebServiceSetting() {
                object o = null;
                Reader.MoveToContent();
                if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    // Reference equality works because the reader returns names from the same name
                    // table InitIDs filled. A root with another name, or in any namespace, takes
                    // the throw branch.
                    if (((object)(Reader.LocalName) == (object)(id1_WebServiceSetting) && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                        o = Read2_WebServiceSetting(true, true);
                    }
                    else {
                        throw CreateUnknownNodeException();
                    }
                }
                else {
                    // When the first content is not an element, as at the end of an empty input,
                    // UnknownNode handles the node and the method returns null.
                    UnknownNode(null, ":WebServiceSetting");
                }
                return ((object)(o));
            }

            /// <summary>
            /// Parses one WebServiceSetting element into a new object, with the reader on its start
            /// tag. Child elements may come in any order, since every loop pass tests all the
            /// names.
            /// </summary>
            protected virtual WebServiceSetting Read2_WebServiceSetting(bool isNullable, bool checkType) {
                // With checkType set, any xsi:type must be absent or name WebServiceSetting in the
                // empty namespace; otherwise CreateUnknownTypeException is thrown.
                System.Xml.XmlQualifiedName xsiType = checkType ? GetXsiType() : null;
                bool isNull = false;
                // ReadNull detects xsi:nil="true". The type check below still runs before a nil
                // element returns null.
                if (isNullable) isNull = ReadNull();
                if ((checkType && !(((object)(xsiType) == null) || (((object)(xsiType.Name) == (object)(id1_WebServiceSetting)) && ((object)(xsiType.Namespace) == (object)(id2_Item)))))) {
                    throw CreateUnknownTypeException(xsiType);
                }
                if (isNull) return null;
                AlnoLix.Tools.WebServices_Classes.WebServiceSetting target = new AlnoLix.Tools.WebServices_Classes.WebServiceSetting();
                // Creating the list up front means AvailableCOS is never null on a returned
                // object, even when the element is absent. Cultures, by contrast, stays null when
                // absent.
                if ((target.AvailableCOS == null)) {
                    target.AvailableCOS = new System.Collections.Generic.List<string>();
                }
                // One flag per field, in declaration order. A scalar element seen a second time no
                // longer matches its branch and falls through to UnknownNode, so the first
                // occurrence wins.
                bool[] paramsRead = new bool[13];
                // Attributes other than namespace declarations are passed to UnknownNode and do
                // not affect the object.
                while (Reader.MoveToNextAttribute()) {
                    if (!IsXmlnsAttribute(Reader.Name)) {
                        UnknownNode(((object)(target)));
                    }
                }
                // Returns from the attributes to the element node, so IsEmptyElement and
                // ReadStartElement see the element itself.
                Reader.MoveToElement();
                // A self-closing <WebServiceSetting/> yields an object with default field values
                // and an empty AvailableCOS list.
                if (Reader.IsEmptyElement) {
                    Reader.Skip();
                    return target;
                }
                Reader.ReadStartElement();
                Reader.MoveToContent();
                // These counters feed CheckReaderCount, which throws if a pass leaves the reader
                // where it was instead of looping forever.
                int whileIterations0 = 0;
                int readerCount0 = ReaderCount;
                // Loops over the children until the closing tag, or until input ends (NodeType
                // None).
                while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                            && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                    if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                        if ((!paramsRead[0] && ((object)(Reader.LocalName) == (object)(id3_Version)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            // XmlConvert.ToInt32 throws on text that is not a 32-bit integer, such
                            // as "12a" or "3000000000".
                            target.Version = System.Xml.XmlConvert.ToInt32(Reader.ReadElementString());
                            paramsRead[0] = true;
                        }
                        else if ((!paramsRead[1] && ((object)(Reader.LocalName) == (object)(id4_UseDispatcher)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            // XmlConvert.ToBoolean accepts only "true", "false", "1" and "0" after
                            // trimming whitespace; any other text throws.
                            target.UseDispatcher = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[1] = true;
                        }
                        else if ((!paramsRead[2] && ((object)(Reader.LocalName) == (object)(id5_SingleCOSLogIn)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.SingleCOSLogIn = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[2] = true;
                        }
                        else if ((!paramsRead[3] && ((object)(Reader.LocalName) == (object)(id6_CurrentCulture)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            // String fields take the element's text, so an empty element gives an
                            // empty string, not null.
                            target.CurrentCulture = Reader.ReadElementString();
                            paramsRead[3] = true;
                        }
                        else if ((!paramsRead[4] && ((object)(Reader.LocalName) == (object)(id7_DispatcherURL)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.DispatcherURL = Reader.ReadElementString();
                            paramsRead[4] = true;
                        }
                        else if ((!paramsRead[5] && ((object)(Reader.LocalName) == (object)(id8_COSName)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.COSName = Reader.ReadElementString();
                            paramsRead[5] = true;
                        }
                        else if ((!paramsRead[6] && ((object)(Reader.LocalName) == (object)(id9_ProjectName)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.ProjectName = Reader.ReadElementString();
                            paramsRead[6] = true;
                        }
                        else if ((!paramsRead[7] && ((object)(Reader.LocalName) == (object)(id10_ReportCatalogName)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.ReportCatalogName = Reader.ReadElementString();
                            paramsRead[7] = true;
                        }
                        else if (((object)(Reader.LocalName) == (object)(id11_AvailableCOS) 
                                    && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                            // xsi:nil on AvailableCOS leaves the existing list untouched. This
                            // branch has no read flag, so a second AvailableCOS element appends
                            // its items to the same list.
                            if (!ReadNull()) {
                                if ((target.AvailableCOS == null)) {
                                    target.AvailableCOS = new System.Collections.Generic.List<string>();
                                }
                                System.Collections.Generic.List<string> a_6_0 = target.AvailableCOS;
                                // <AvailableCOS/> adds nothing and leaves the list empty.
                                if ((Reader.IsEmptyElement)) {
                                    Reader.Skip();
                                }
                                else {
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations3 = 0;
                                    int readerCount3 = ReaderCount;
                                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                            if (((object)(Reader.LocalName) == (object)(id12_string) 
                                                        && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                                                // A nil item adds a null entry, which restores the
                                                // null that WriteNullableStringLiteral wrote as
                                                // <string xsi:nil="true"/>.
                                                if (ReadNull()) {
                                                    a_6_0.Add(null);
                                                }
                                                else {
                                                    a_6_0.Add(Reader.ReadElementString());
                                                }
                                            }
                                            else {
                                                // Children other than <string> go to UnknownNode,
                                                // and reading of the list continues.
                                                UnknownNode(null, ":string");
                                            }
                                        }
                                        else {
                                            UnknownNode(null, ":string");
                                        }
                                        Reader.MoveToContent();
                                        // Stops the loop with an exception if the reader did not
                                        // advance during this pass.
                                        CheckReaderCount(ref whileIterations3, ref readerCount3);
                                    }
                                    // Consumes </AvailableCOS> before the outer loop continues.
                                    ReadEndElement();
                                }
                            }
                        }
                        else if (((object)(Reader.LocalName) == (object)(id13_Cultures) 
                                    && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                            // Unlike AvailableCOS, the items go into a fresh array that replaces
                            // Cultures, so a second Cultures element discards the first one's
                            // items.
                            if (!ReadNull()) {
                                string[] a_3_0 = null;
                                // Number of items stored so far, which is also the next index to
                                // fill.
                                int readotrue = 0;
                                // For <Cultures/> the array stays null and the count stays 0.
                                // ShrinkArray below then returns an empty array, not null.
                                if ((Reader.IsEmptyElement)) {
                                    Reader.Skip();
                                }
                                else {
                                    Reader.ReadStartElement();
                                    Reader.MoveToContent();
                                    int whileIterations4 = 0;
                                    int readerCount4 = ReaderCount;
                                    while (((Reader.NodeType != System.Xml.XmlNodeType.EndElement) 
                                                && (Reader.NodeType != System.Xml.XmlNodeType.None))) {
                                        if ((Reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                            if (((object)(Reader.LocalName) == (object)(id12_string) 
                                                        && (object)(Reader.NamespaceURI) == (object)(id2_Item))) {
                                                if (ReadNull()) {
                                                    // EnsureArrayIndex returns an array long enough for
                                                    // index readotrue, reallocating when needed, so the
                                                    // buffer can be longer than the item count.
                                                    a_3_0 = ((string[])(EnsureArrayIndex(a_3_0, readotrue, typeof(string))));
                                                    a_3_0[readotrue++] = null;
                                                }
                                                else {
                                                    a_3_0 = ((string[])(EnsureArrayIndex(a_3_0, readotrue, typeof(string))));
                                                    a_3_0[readotrue++] = Reader.ReadElementString();
                                                }
                                            }
                                            else {
                                                UnknownNode(null, ":string");
                                            }
                                        }
                                        else {
                                            UnknownNode(null, ":string");
                                        }
                                        Reader.MoveToContent();
                                        CheckReaderCount(ref whileIterations4, ref readerCount4);
                                    }
                                    ReadEndElement();
                                }
                                // Trims the buffer to exactly readotrue entries: three <string>
                                // items give a three-element array, whatever capacity the buffer
                                // had grown to.
                                target.Cultures = ((string[])(ShrinkArray(a_3_0, readotrue, typeof(string), false)));
                            }
                        }
                        else if ((!paramsRead[10] && ((object)(Reader.LocalName) == (object)(id14_UseAllAvailableCOS)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            // Uses the same boolean parsing and first-occurrence rule as
                            // UseDispatcher.
                            target.UseAllAvailableCOS = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[10] = true;
                        }
                        else if ((!paramsRead[11] && ((object)(Reader.LocalName) == (object)(id15_ShowInLogInPage)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.ShowInLogInPage = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[11] = true;
                        }
                        else if ((!paramsRead[12] && ((object)(Reader.LocalName) == (object)(id16_AllowManualLogon)) 
                                    && ((object)(Reader.NamespaceURI) == (object)(id2_Item)))) {
                            target.AllowManualLogon = System.Xml.XmlConvert.ToBoolean(Reader.ReadElementString());
                            paramsRead[12] = true;
                        }
                        else {
                            // An element with an unexpected name, or a repeated scalar, goes to
                            // UnknownNode along with the list of expected names.
                            UnknownNode(((object)(target)), ":Version, :UseDispatcher, :SingleCOSLogIn, :CurrentCulture, :DispatcherURL, :COSName, :ProjectName, :ReportCatalogName, :AvailableCOS, :Cultures, :UseAllAvailableCOS, :ShowInLogInPage, :AllowManualLogon");
                        }
                    }
                    else {
                        // Text, comments and other non-element nodes between the fields get the
                        // same UnknownNode treatment.
                        UnknownNode(((object)(target)), ":Version, :UseDispatcher, :SingleCOSLogIn, :CurrentCulture, :DispatcherURL, :COSName, :ProjectName, :ReportCatalogName, :AvailableCOS, :Cultures, :UseAllAvailableCOS, :ShowInLogInPage, :AllowManualLogon");
                    }
                    // Skips whitespace so that the loop test sees the next element or the end tag.
                    Reader.MoveToContent();
                    CheckReaderCount(ref whileIterations0, ref readerCount0);
                }
                // Consumes </WebServiceSetting>. Scalar elements that never appeared keep their
                // default values.
                ReadEndElement();
                return target;
            }

            protected override void InitCallbacks() {
            }

            /// <summary>
            /// Adds every name the reader compares against to the reader's name table and keeps the
            /// returned instances. The reference comparisons in Read2 and Read3 depend on these
            /// being the table's own strings.
            /// </summary>
            protected override void InitIDs() {
                id6_CurrentCulture = Reader.NameTable.Add("CurrentCulture");
                id14_UseAllAvailableCOS = Reader.NameTable.Add("UseAllAvailableCOS");
                id8_COSName = Reader.NameTable.Add("COSName");
                id7_DispatcherURL = Reader.NameTable.Add("DispatcherURL");
                id9_ProjectName = Reader.NameTable.Add("ProjectName");
                id10_ReportCatalogName = Reader.NameTable.Add("ReportCatalogName");
                id15_ShowInLogInPage = Reader.NameTable.Add("ShowInLogInPage");
                id16_AllowManualLogon = Reader.NameTable.Add("AllowManualLogon");
                id4_UseDispatcher = Reader.NameTable.Add("UseDispatcher");
                // The empty namespace.
                id2_Item = Reader.NameTable.Add("");
                id3_Version = Reader.NameTable.Add("Version");
                id11_AvailableCOS = Reader.NameTable.Add("AvailableCOS");
                id5_SingleCOSLogIn = Reader.NameTable.Add("SingleCOSLogIn");
                id13_Cultures = Reader.NameTable.Add("Cultures");
                id1_WebServiceSetting = Reader.NameTable.Add("WebServiceSetting");
                id12_string = Reader.NameTable.Add("string");
            }
        }
        
        /// <summary>
        /// Writes the XML that BaseReader parses, with the fields in WebServiceSetting's
        /// declaration order.
        /// </summary>
        internal class BaseWriter : System.Xml.Serialization.XmlSerializationWriter {
                        
            /// <summary>
            /// Top-level write. It starts the document, and a null object is written as a nil
            /// WebServiceSetting element rather than rejected.
            /// </summary>
            protected internal void Write3_WebServiceSetting(object o) {
                WriteStartDocument();
                if ((o == null)) {
                    WriteNullTagLiteral("WebServiceSetting", "");
                    return;
                }
                TopLevelElement();
                // needType is false here, so only the exact WebServiceSetting type is accepted and
                // no xsi:type is written.
                Write2_WebServiceSetting("WebServiceSetting", "", ((AlnoLix.Tools.WebServices_Classes.WebServiceSetting)(o)), true, false);
            }
            
            /// <summary>
            /// Writes one element named n in namespace ns. For a null object, isNullable decides
            /// between a nil tag and writing nothing.
            /// </summary>
            private void Write2_WebServiceSetting(string n, string ns, AlnoLix.Tools.WebServices_Classes.WebServiceSetting o, bool isNullable, bool needType) {
                if ((o == null)) {
                    if (isNullable) WriteNullTagLiteral(n, ns);
                    return;
                }
                // Without needType, any runtime type other than exactly WebServiceSetting,
                // including a subclass, throws.
                if (!needType) {
                    System.Type t = o.GetType();
                    if ((t != typeof(AlnoLix.Tools.WebServices_Classes.WebServiceSetting))) {
                        throw CreateUnknownTypeException(o);
                    }
                }
                WriteStartElement(n, ns, o, false, null);
                if (needType) WriteXsiType("WebServiceSetting", "");
                // Value-type fields are always written as XmlConvert text (Version 5 becomes "5",
                // true becomes "true"), which the reader's XmlConvert parsing accepts.
                WriteElementStringRaw("Version", "", System.Xml.XmlConvert.ToString(((int)(o.Version))));
                WriteElementStringRaw("UseDispatcher", "", System.Xml.XmlConvert.ToString(((bool)(o.UseDispatcher))));
                WriteElementStringRaw("SingleCOSLogIn", "", System.Xml.XmlConvert.ToString(((bool)(o.SingleCOSLogIn))));
                // WriteElementString writes nothing for a null string, so the element is omitted
                // and the reader leaves the field null. An empty string is written as an empty
                // element and reads back as an empty string.
                WriteElementString("CurrentCulture", "", ((string)(o.CurrentCulture)));
                WriteElementString("DispatcherURL", "", ((string)(o.DispatcherURL)));
                WriteElementString("COSName", "", ((string)(o.COSName)));
                WriteElementString("ProjectName", "", ((string)(o.ProjectName)));
                WriteElementString("ReportCatalogName", "", ((string)(o.ReportCatalogName)));
                // A null list omits the AvailableCOS element entirely, and the reader then still
                // produces an empty list, so null reads back as empty.
                System.Collections.Generic.List<string> a_6 = ((System.Collections.Generic.List<string>)(o.AvailableCOS));
                if ((a_6 != null)) {
                    WriteStartElement("AvailableCOS", "", null, false);
                    for (int ia_6 = 0; (ia_6 < ((System.Collections.Generic.List<string>)(a_6)).Count); ia_6++) {
                        // Null items are written with xsi:nil so that the reader restores them as
                        // null entries.
                        WriteNullableStringLiteral("string", "", ((string)(a_6[ia_6])));
                    }
                    WriteEndElement();
                }
                // A null array omits Cultures and reads back as null. An empty array is written as
                // <Cultures /> and reads back as an empty array.
                string[] a_3 = ((string[])(o.Cultures));
                if ((a_3 != null)) {
                    WriteStartElement("Cultures", "", null, false);
                    for (int ia_3 = 0; (ia_3 < a_3.Length); ia_3++) {
                        WriteNullableStringLiteral("string", "", ((string)(a_3[ia_3])));
                    }
                    WriteEndElement();
                }
                WriteElementStringRaw("UseAllAvailableCOS", "", System.Xml.XmlConvert.ToString(((bool)(o.UseAllAvailableCOS))));
                WriteElementStringRaw("ShowInLogInPage", "", System.Xml.XmlConvert.ToString(((bool)(o.ShowInLogInPage))));
                WriteElementStringRaw("AllowManualLogon", "", System.Xml.XmlConvert.ToString(((bool)(o.AllowManualLogon))));
                // Closes the WebServiceSetting element opened above.
                WriteEndElement(o);
            }
            
            protected override void InitCallbacks() {
            }
        }
        
        /// <summary>
        /// Lets the framework's XmlSerializer find this serializer, reader and writer for
        /// WebServiceSetting.
        /// </summary>
        internal class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation {
            
            /// <summary>
            /// Built lazily on first access; each table maps a type key to the name of the reader's
            /// top-level method.
            /// </summary>
            private System.Collections.Hashtable readMethods;
            
            private System.Collections.Hashtable writeMethods;
            
            private System.Collections.Hashtable typedSerializers;
            
            /// <summary>
            /// Returns a new BaseReader on every access, unlike the serializer, which reuses its
            /// injected reader.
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
            
            public override System.Collections.Hashtable ReadMethods {
                get {
                    // Builds the table in a local and publishes it only if the field is still
                    // null. Concurrent first calls may each build one, and the tables have the
                    // same content.
                    if ((readMethods == null)) {
                        System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                        _tmp["AlnoLix.Tools.WebServiceSetting::"] = "Read3_WebServiceSetting";
                        if ((readMethods == null)) {
                            readMethods = _tmp;
                        }
                    }
                    return readMethods;
                }
            }
            
            /// <summary>
            /// Built the same way as ReadMethods, pointing at the writer's top-level method.
            /// </summary>
            public override System.Collections.Hashtable WriteMethods {
                get {
                    if ((writeMethods == null)) {
                        System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                        _tmp["AlnoLix.Tools.WebServiceSetting::"] = "Write3_WebServiceSetting";
                        if ((writeMethods == null)) {
                            writeMethods = _tmp;
                        }
                    }
                    return writeMethods;
                }
            }
            
            /// <summary>
            /// On first access, builds one WebServiceSettingSerializer with no injected reader or
            /// writer.
            /// </summary>
            public override System.Collections.Hashtable TypedSerializers {
                get {
                    if ((typedSerializers == null)) {
                        System.Collections.Hashtable _tmp = new System.Collections.Hashtable();
                        _tmp.Add("AlnoLix.Tools.WebServiceSetting::", new WebServiceSettingSerializer());
                        if ((typedSerializers == null)) {
                            typedSerializers = _tmp;
                        }
                    }
                    return typedSerializers;
                }
            }

            /// <summary>
            /// Matches only the exact WebServiceSetting type, not a subclass.
            /// </summary>
            public override bool CanSerialize(System.Type type) {
                if ((type == typeof(WebServices_Classes.WebServiceSetting))) {
                    return true;
                }
                return false;
            }
            
            /// <summary>
            /// Returns a new plain serializer on each call for that type, and null for any other
            /// type.
            /// </summary>
            public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type) {
                if ((type == typeof(WebServices_Classes.WebServiceSetting))) {
                    return new WebServiceSettingSerializer();
                }
                return null;
            }
        }
    }
    
    /// <summary>
    /// Signature of WebServiceSettingReader's event. It receives the parsed object, which is null
    /// for a nil element.
    /// </summary>
    internal delegate void WebServiceSettingDeserializedHandler(WebServiceSetting o);
}
